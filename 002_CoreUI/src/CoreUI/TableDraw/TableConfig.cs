/*
 * Serializable table settings read from and written to an XML file under the run path. CreateDef
 * loads the file. When the result has no shrink bar, it builds defaults through a supplied
 * factory, such as CreateTilesDisk or CreateTrade, and saves them. The file path is kept in a
 * private field that Save writes to, so Save works only on instances returned by CreateDef.
 */
using System;
using System.Collections.Generic;
namespace CoreUI.TableDraw
{
    [Serializable]
    public class TableConfig
    {
        #region Public Fields

        public bool headeIsVis = false;

        /// <summary>
        /// Fractions of the usable header width, one per column except the last, which gets the
        /// remainder.
        /// </summary>
        public List<double> heade;
        public ShrinkBar exp;
        public ScrollBar bar;

        public ARGB backColor;
        public ARGB bkColor;
        public ARGB lineColor;
        

        public int CellHeight;


        #endregion
        #region Constructors and Destructors

        public TableConfig()
        {
        }

        #endregion



        public static TableConfig CreateDef(string name, CreateConfig FunCreate)
        {
            string path = CoreSYS.OSEnvironment.RunPath + "" + name + "";
            TableConfig t;

            t = (TableConfig)CoreSYS.XmlIO<TableConfig>.XmlToObj(path);

            // A null shrink bar is taken to mean the file held no usable settings.
            if (t.exp == null)
            {
                t = (TableConfig)FunCreate(name);
                // path must be set before Save, because Save writes to it.
                t.path = path;
                t.Save();
            }

            // Set on both branches, because a loaded object does not arrive with this private
            // field filled.
            t.path = path;
            return t;
        }

        public delegate TableConfig CreateConfig(string name);

        public static TableConfig CreateTilesDisk(string name)
        {

            TableConfig config = new TableConfig();

            config.exp = new ShrinkBar();

            config.bar = new ScrollBar();
            // Tile layout hides the scroll bar and leaves the header hidden by default.
            config.bar.isVis = false;
            config.backColor = new ARGB(0, 255, 255, 255);
            config.bkColor = new ARGB(0, 255, 255, 255);
            config.lineColor = new ARGB(0, 255, 255, 255);
            config.CellHeight = 10;

            return config;
        }

        public static TableConfig CreateTrade(string name)

		{
			TableConfig config = new TableConfig ();

			config.headeIsVis = true;
			// These fractions sum to 1.0. TabHeader uses only the first four, and the last column
			// gets what remains, about 0.1.
			config.heade = new List<double> ();
			config.heade.Add (0.1);
			config.heade.Add (0.3);
			config.heade.Add (0.2);
			config.heade.Add (0.3);
			config.heade.Add (0.1);
			config.backColor = CC.back;
			config.bkColor = CC.Back2;
			config.lineColor = new ARGB (0, 255, 255);
			config.CellHeight = 18;

			config.exp = new ShrinkBar ();
			config.exp.isVis = true;

			config.bar = new ScrollBar ();
			config.bar.isVis = true;
			config.bar.backColor = CC.Back2;
			config.bar.ButColor = CC.Back3;
			config.bar.ButFire = CC.Text3;

			config.bar.width = 12;

			return config;
		}


        /// <summary>
        /// Overwrites the file at path; an instance built directly has a null path.
        /// </summary>
        public void Save()
        {

            CoreSYS.XmlIO<TableConfig>.ObjToXml(this, path);

        }


        string path;
    }


}
