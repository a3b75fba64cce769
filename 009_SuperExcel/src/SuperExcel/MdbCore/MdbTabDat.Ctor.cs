using System.Collections.Generic;

namespace SuperExcel.MdbCore
{
    public partial class MdbTabDat
    {
        /// <summary>
        /// 读取表的字段名及类型
        /// </summary>
        public MdbTabDat(MdbOp mop, string name)
        {
            this.name = name;
            zds = new List<MdbZDDat>();
            List<string> names = mop.zd.AllZdName(name);
            if (names == null)
            {
                return;
            }
            foreach (string zd in names)
            {
                zds.Add(new MdbZDDat(zd, mop.zd.GetZdType(name, zd)));
            }
        }
    }
}
