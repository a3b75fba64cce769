/*
 * Holds a logged time and three update-status flags, stored as XML through XmlBase. The two Read
 * helpers pass the inherited Read a file path, the type from XmlIO and a delegate that builds a
 * default log.
 */
using System;
using System.Xml.Serialization;
using CoreSYS;
namespace update
{
    /// <summary>
    /// 项目日志
    /// </summary>
    [Serializable]
    public class UpTimeLog : XmlBase
    {
        /// <summary>
        /// 日志时间
        /// </summary>
        public Time time;
        /// <summary>
        /// 是否下载
        /// </summary>
        public bool isUpdate;
        /// <summary>
        /// 是否下载ok
        /// </summary>
        public bool isUpdateOK;
        /// <summary>
        /// 是否更新完成
        /// </summary>
        public bool isUpdateOKOK;
        /// <summary>
        /// Builds a fallback log stamped one second after the epoch with all three flags false;
        /// both Read overloads pass it.
        /// </summary>
        static VoidFun xzup = delegate { return new UpTimeLog(new Time(1)) ; };//默认
        public static UpTimeLog Read()
        {
            // Reads upTime.xml from the update folder under OSEnvironment.RunPath.
            return (UpTimeLog)UpTimeLog.Read(OSEnvironment.RunPath + "\\update\\upTime.xml", XmlIO<UpTimeLog>.GetType(), xzup );
        }
        public static UpTimeLog Read(string path)
        {
            return (UpTimeLog)UpTimeLog.Read(path, XmlIO<UpTimeLog>.GetType(), xzup );
        }

        public UpTimeLog()
        {

        }
        //初始化日志信息
        public UpTimeLog(Time time)
        {
            this.time = time;
        }
    }
}
