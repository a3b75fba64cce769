/*
 * Holds a named screen layout: a list of UIDat entries plus the form size, loaded from and saved
 * to an XML file under the run directory's Data folder. GetSortZDName reorders the shared uis list
 * before reading names from it, so it changes the order later callers see.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CoreSYS;
namespace HelpEditLib
{
    [Serializable]
    public class UIConfig : XmlBase
    {
        public List<UIDat> uis = new List<UIDat>();

        public int formWidth;
        public int formHeight;

        public List<string> GetSortZDName(params string [] NoName)
        {
            // The predicate is true when a has a larger y, or the same y and a larger x, so
            // entries are ordered by row, then column.
            LinqExp.SortSky(uis,
                (a, b) => 
                   a.y > b.y
                || (a.y == b.y && a.x > b.x)
                );

            List<string> names = new List<string>();
            foreach (UIDat ui in uis)
                if (NoName.Where(t => t == ui.name).Count() == 0)
                if(ui.name!="")
                names.Add(ui.name);

            return names;
        }
        public UIDat GetObj(string name)
        {
            // A linear scan that returns the first entry with a matching name, or null if none
            // matches.
            foreach (UIDat ui in uis)
                if (ui.name == name)
                    return ui;
            return null;
        }


        public static UIConfig Read(string name)
        {
            string path = OSEnvironment.RunPath_Dir() + OSEnvironment.PathSeparator() + "Data" + OSEnvironment.PathSeparator() + name +".xml";
            UIConfig c = XmlBase.Read(path, XmlIO<UIConfig>.GetType(), () => new UIConfig()) as UIConfig;
            // Whatever came back, whether read from the file or built by the factory, is saved
            // straight back to disk.
            c.Save();
            return c;
        }
    }
    [Serializable]
    public class UIDat 
    {
        public string name;

        public int x, y, width, height;

        public bool isWrap;

        public string YZText;
        public string HelpTextName;
        public bool isList;

        public UIDat()
        {
        }

        public UIDat(string name, int x, int y, int width, int height, bool isWrap)
        {
            this.name = name;
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
            this.isWrap = isWrap;
        }

        public override string ToString()
        {
            // Reports the name with its HelpTextName and YZText values.
            return string.Format(@"显示名:{0},键值对HelpTextName:{1} YZText:{2}", name, HelpTextName, YZText);
        }
    }
}
