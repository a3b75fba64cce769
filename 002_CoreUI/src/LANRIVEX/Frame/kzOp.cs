/*
 * Keeps shortcut-key definitions. The shared instance k is loaded from XML by the static
 * constructor and holds KZSX sets, each a named list of kzdat name/code pairs. GetObj picks a set
 * by name, and SetHelpCon copies a set into a help text box's data.
 */
using System.Collections.Generic;
using System.Linq;

namespace LANRIVEX.Frame
{
    /// <summary>
    /// 快捷键定义操作对象
    /// </summary>
    public class kzOp
    {
        public static kzOp k;
        //定义列表
        public List<KZSX> sxs;
        //get by name from list 
        public KZSX GetObj(string name)
        {
            // Linear scan that returns the first set whose name matches exactly, or null when none
            // does.
            foreach (var item in sxs)
            {
                if (item.name == name)
                    return item;
            }
            return null;
        }
        public kzOp()
        {
            sxs = new List<KZSX>();
        }
        /// <summary>
        /// Runs once before first use: k holds the sets saved in Data\kzOp.xml beside the program,
        /// or an empty list when there is no such file.
        /// </summary>
        static kzOp()
        {
            if (k == null)
                k = CoreSYS.XmlIO<kzOp>.XmlToObj(System.IO.Path.Combine(CoreSYS.OSEnvironment.RunPath, "Data", "kzOp.xml"));
        }
    }
    public class kzdat
    {       
        public string name;
        public string code;
        public kzdat()
        {
        }
        /// <summary>
        /// code defaults to "", which isHaveNoCtrl counts as an entry with no shortcut. The
        /// parameterless constructor leaves code null, which that check does not match.
        /// </summary>
        public kzdat(string name, string code = "")
        {
            this.name = name;
            this.code = code;
        }
    }
    /// <summary>
    /// 快捷键定义:每个键必须加上2个标记Ctrl,Shift
    /// </summary>
    public class KZSX
    {
        public List<kzdat> names;
        //仅编辑器用
        public string name;
        public override string ToString()
        {
            return name;
        }
        //是否存在未设快捷键的项
        private bool isHaveNoCtrl()
        {
            foreach (var item in names)
            {
                if (item.code == "")
                    return true;
            }
            return false;
        }
        public void SetHelpCon(HelpEditLib.HelpTextBox hb)
        {
            hb.hdd.tagText = name;
            hb.hdd.hop.list = new List<PublicLib.HelpTextDat>();
            // If any entry lacks a code, every entry is added by name only, so the list never
            // mixes forms. With ("Save","Ctrl+S") and ("Open",""), both become name-only entries.
            var isH = isHaveNoCtrl();
            for (int i = 0; i < names.Count; i++)
            {
                if (isH)
                    hb.hdd.hop.list.Add(new PublicLib.HelpTextDat(names[i].name));
                else
                    hb.hdd.hop.list.Add(new PublicLib.HelpTextDat(names[i].name, names[i].code));
            }
        }
    }
}
