/*
 * Holds a schema snapshot of tables and their columns, filled in the constructor from the table
 * names that mop.tab.GetTbName returns. Lookups scan the lists in order, using exact string
 * comparison, and return the first match. A missing table or column gives null, 失败 from GetZDType,
 * or false from GetZDIsNum. AddOp relies on that false result to decide whether a value gets
 * quoted.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace SuperExcel.MdbCore
{
    public class MdbDat
    {
        public List<MdbTabDat> tabs;
        public MdbTabDat GetTab(string tabName)
        {
            foreach (MdbTabDat tab in tabs)
            {
                if (tab.name == tabName)
                {
                    return tab;
                }
            }
            return null;
        }
        public MdbZDDat GetZD(string tabName, string zdName)
        {
            MdbTabDat tab = GetTab(tabName);
            if (tab != null)
            {
                return tab.GetZD(zdName);
            }
            return null;
        }
        public ZDType GetZDType(string tabName, string zdName)
        {
            MdbZDDat zd = GetZD(tabName, zdName);
            if (zd != null) return zd.type;
            return ZDType.失败;
        }
        /// <summary>
        /// Returns false for a missing table or column, as well as for a non-numeric type.
        /// </summary>
        public bool GetZDIsNum(string tabName, string zdName)
        {
            MdbZDDat zd = GetZD(tabName, zdName);
            if (zd == null) return false;
            return zd.isNum;
        }
        public MdbDat(MdbOp mop)
        {
            // Each MdbTabDat is built from the same mop, with one entry per table name, in the
            // order the names are returned.
            List<string> tbns = mop.tab.GetTbName();
            tabs = new List<MdbTabDat>();
            foreach (string tn in tbns)
            {
                tabs.Add(new MdbTabDat(mop, tn));
            }
        }
    }
    public partial class MdbTabDat
    {
        public string name;
        public List<MdbZDDat> zds;
        public MdbZDDat GetZD(string zdName)
        {
            foreach (MdbZDDat zd in zds)
            {
                if (zd.name == zdName)
                {
                    return zd;
                }
            }
            return null;
        }
    }

    public class MdbZDDat
    {
        public string name;
        public ZDType type;

        public MdbZDDat(string name, ZDType type)
        {
            this.name = name;
            this.type = type;
        }

        public override string ToString()
        {
            return string.Format("{0}:{1}", this.name, this.type.ToString());
        }

        /// <summary>
        /// True only for the seven listed types; any other type, including 失败, counts as
        /// non-numeric.
        /// </summary>
        public bool isNum
        {
            get
            {
                if (type == ZDType.整型 || type == ZDType.单精度 || type == ZDType.双精度 || type == ZDType.自动编号 || type == ZDType.长整型 || type == ZDType.货币 || type == ZDType.小数型可设置小数位数)
                {
                    return true;
                }
                return false;
            }
        }
    }
}
