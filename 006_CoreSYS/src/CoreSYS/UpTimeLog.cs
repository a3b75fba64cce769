/*
 * Holds an update record made of a Time and three progress flags. Read() loads cachetime.xml from
 * the run directory and Read(path) loads a given file. Both pass XmlBase.Read a factory that
 * builds a default record holding Time(1).
 */
using System;
using System.Xml.Serialization;
using System.Runtime.CompilerServices;
using update;

namespace CoreSYS
{
    [Serializable]
    public partial class UpTimeLog : XmlBase
    {
        public Time time;
        /// <summary>
        /// Each factory delegate is created on its first use and kept in these statics, so later
        /// reads reuse it.
        /// </summary>
        private static XmlBase.VoidFun defaultFactory;
        private static XmlBase.VoidFun defaultFactoryForPath;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static UpTimeLog Read()
        {

            // Joins the run directory and the fixed name cachetime.xml with the platform's path
            // separator.
            string path = OSEnvironment.RunPath_Dir() + OSEnvironment.PathSeparator() + "cachetime.xml";
            Type type = XmlIO<UpTimeLog>.GetType();
            XmlBase.VoidFun voidFun;
            if ((voidFun = defaultFactory) == null)
            {
                voidFun = (defaultFactory = new XmlBase.VoidFun(UpTimeLog.CreateDefault));
            }
            return XmlBase.Read(path, type, voidFun) as UpTimeLog;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static UpTimeLog Read(string path)
        {
            string path2 = path;
            Type type = XmlIO<UpTimeLog>.GetType();
            if (defaultFactoryForPath == null)
            {
                defaultFactoryForPath = new XmlBase.VoidFun(UpTimeLog.CreateDefaultForPath);
            }
            return XmlBase.Read(path2, type, defaultFactoryForPath) as UpTimeLog;
        }

        /// <summary>
        /// These public flags start false and are stored with the record.
        /// </summary>
        public bool isUpdate = false;

        public bool isUpdateOK = false;

        public bool isUpdateOKOK = false;
        /// <summary>
        /// Leaves time null and all three flags false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public UpTimeLog()
        {

        }

        public UpTimeLog(Time time)
        {
            this.time = time;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static object CreateDefault()
        {
            // Both factories build identical records with Time(1L); only the cached delegate that
            // refers to each differs.
            return new UpTimeLog(new Time(1L));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static object CreateDefaultForPath()
        {
            return new UpTimeLog(new Time(1L));
        }
    }
}
