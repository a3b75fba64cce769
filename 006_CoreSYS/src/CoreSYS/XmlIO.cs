using System;

namespace CoreSYS
{
    /// <summary>
    /// T 类型对象与 XML 文本、XML 文件之间的转换；读不出时给出新的 T
    /// </summary>
    public static class XmlIO<T>
    {
        public static new Type GetType()
        {
            return typeof(T);
        }

        public static T XmlToObjText(string xml)
        {
            return (T)(XmlBase.ReadXmlText(xml, typeof(T)) ?? Activator.CreateInstance(typeof(T)));
        }

        public static string ObjToXmlText(T obj)
        {
            return XmlBase.WriteXmlText(obj, typeof(T));
        }

        public static T XmlToObj(string path)
        {
            return (T)(XmlBase.ReadXml(path, typeof(T)) ?? Activator.CreateInstance(typeof(T)));
        }

        public static void ObjToXml(T obj, string path)
        {
            XmlBase.WriteXml(obj, typeof(T), path);
        }
    }
}
