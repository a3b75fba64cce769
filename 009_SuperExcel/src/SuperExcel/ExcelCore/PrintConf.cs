/*
 * Holds the print settings that ShowPrintConfig consumes and persists them as XML through XmlIO,
 * remembering the file they were read from.
 */
using CoreSYS;
using System;


namespace SuperExcel.ExcelCore
{
    [Serializable]
    public class PrintConf
    {
        // 默认
        public string defPrintName;

        // 是工作表时有效
        public bool isWorkName;
        public string workName;
        public string WorkNameInf;

        // 页码范围
        public PageType pageType;
        public string sPage;
        public string ePage;

        public int fenNum;
        public bool 逐份打印;

        // 配置文件位置
        private string confPath;

        // 从文件读取配置,构造对象

        public static PrintConf Read(string path)
        {
            var pc = XmlIO<PrintConf>.XmlToObj(path);
            // Save writes back to this path, so only instances created by Read know where to save.
            pc.confPath = path;
            return pc;
        }

        public void Save()
        {
            XmlIO<PrintConf>.ObjToXml(this, confPath);
        }
    }
}
