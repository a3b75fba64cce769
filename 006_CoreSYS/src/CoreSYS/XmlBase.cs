using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace CoreSYS
{
    /// <summary>
    /// 以 XML 文件保存的对象的基类：Read 读出对象并记住文件位置，Save 写回同一文件
    /// </summary>
    [Serializable]
    public class XmlBase
    {
        /// <summary> 文件不存在或无法读出时，创建默认对象 </summary>
        public delegate object VoidFun();

        /// <summary> 读出时的文件位置，Save 写回这里 </summary>
        [XmlIgnore]
        public string xmlPath;

        /// <summary>
        /// 从 path 读出 type 类型的对象；文件不存在或无法读出时用 def 创建
        /// </summary>
        public static object Read(string path, Type type, VoidFun def)
        {
            object obj = ReadXml(path, type) ?? def();
            if (obj is XmlBase xb)
            {
                xb.xmlPath = path;
            }
            return obj;
        }

        /// <summary>
        /// 保存到读出时的文件
        /// </summary>
        public void Save()
        {
            WriteXml(this, GetType(), xmlPath);
        }

        internal static object ReadXml(string path, Type type)
        {
            if (!File.Exists(path))
            {
                return null;
            }
            try
            {
                using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    return new XmlSerializer(type).Deserialize(fs);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        internal static object ReadXmlText(string xml, Type type)
        {
            try
            {
                using (StringReader reader = new StringReader(xml))
                {
                    return new XmlSerializer(type).Deserialize(reader);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        internal static void WriteXml(object obj, Type type, string path)
        {
            OSEnvironment.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                new XmlSerializer(type).Serialize(fs, obj);
            }
        }

        internal static string WriteXmlText(object obj, Type type)
        {
            using (StringWriter writer = new Utf8StringWriter())
            {
                new XmlSerializer(type).Serialize(writer, obj);
                return writer.ToString();
            }
        }

        class Utf8StringWriter : StringWriter
        {
            public override Encoding Encoding => Encoding.UTF8;
        }
    }
}
