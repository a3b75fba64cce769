/*
 * Holds a program file's version-resource fields, which the filename constructor fills, and
 * formats them into a multi-line title block and a one-line name-plus-version caption.
 */
using System;
using System.Diagnostics;

namespace VelviLin
{
    public class Product
    {
        public string GetTitleText
        {
            get
            {
                return string.Format("{0}\r\nVersion {1}\r\n{2}", name, ProVer, copy);
            }
        }

        public string TitleText
        {
            get
            {
                return string.Format("{0} {1}", name, ProVer);
            }
        }

        public string path;
        public string name;
        public string FileVer;
        public string ProVer;
        public string copy;
        public string lang;

        public Product()
        {
        }

        public Product(string filename)
        {
            // Any exception, such as one for a missing file, is swallowed and every field stays
            // null.
            try
            {
                FileVersionInfo info = FileVersionInfo.GetVersionInfo(filename);
                if (info != null)
                {
                    path = info.FileName;
                    name = info.ProductName;
                    FileVer = info.FileVersion;
                    ProVer = info.ProductVersion;
                    copy = info.LegalCopyright;
                    lang = info.Language;
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
