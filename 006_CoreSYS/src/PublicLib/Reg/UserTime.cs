/*
 * Keeps an XML-saved list of the days the program was used and decides from it whether a time
 * window has lapsed. read loads the list and writes it back. isOutTime adds today through AddTime,
 * which dates entries from a web server's Date header or the local clock, and then checks the
 * stored dates against the window. When the window has lapsed and isGO is set, a hardware token is
 * opened, verified and written to; otherwise OutTime is set and saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml.Serialization;
using System.Web;
using System.Net;
using ET99Tools;

namespace PublicLib.Reg
{
    public class UserTime
    {
        /// <summary>
        /// Cap on stored dates: AddTime drops the oldest entry once three are kept, and isOutTime
        /// treats fewer than this as not lapsed.
        /// </summary>
        public static int num = 3;
        /// <summary>
        /// 使用记录
        /// </summary>
        public List<DateTime> times;
        public bool OutTime;
        static Uri uri = new Uri("http://www.baidu.com");
        /// <summary>
        /// One request object is shared by every ReadHttpTime call.
        /// </summary>
        static HttpWebRequest hwr = WebRequest.Create(uri) as HttpWebRequest;
        static bool showMag = false;
        /// <summary>
        /// 初始时间
        /// </summary>
        static DateTime initTime;
        static DateTime OutTime_MSG;
        public static string licePath = Path.Combine(CoreSYS.OSEnvironment.RunPath_Dir(), "usertime.xml");
        static string user_str = "USER_PIN_PLACEHOLDER";
        static string sys_str = "ADMIN_PIN_PLACEHOLDER";
        /// <summary>
        /// Filled by OpenToken and then used by et_Verify, et_Write and CloseToken.
        /// </summary>
        static IntPtr hid;//锁句柄
        //读取网络时间
        public static DateTime ReadHttpTime()
        {
            //当在中国访问国外的网站时由于网速问题有可能超时，修改下面这个参数。
            try
            {
                // Timeout is in milliseconds, so a response must arrive within three seconds.
                hwr.Timeout = 3000;
                WebResponse wResp = hwr.GetResponse();
                string time = wResp.Headers["Date"];
                initTime = DateTime.Parse(time);
                OutTime_MSG = DateTime.Now;
                showMag = true;
                return initTime;
            }
            catch (Exception)
            {
                // Any failure, such as a timeout or an unparsable header, falls back to the local
                // clock.
                return DateTime.Now;
            }
        }
        /// <summary>
        /// 增加使用记录
        /// </summary>
        public void AddTime()
        {
            if (times == null)
            {
                times = new List<DateTime>();
                times.Add(DateTime.Now);
                save();
                return;
            }
            foreach (DateTime t in times)
            {
                DateTime date = t.Date;
                // Network time is fetched again for each stored entry. Only the calendar day is
                // compared, so entries at 09:00 and 18:00 on the same day match and nothing is
                // added.
                if (date.ToString() == ReadHttpTime().Date.ToString())
                {
                    return;
                }
            }
            // With num 3 and entries [d1, d2, d3], d1 is removed before the new date goes in, so
            // the count stays at three.
            if (times.Count >= num)
            {
                times.RemoveAt(0);
            }
            times.Add(ReadHttpTime());
            save();
        }
        public void DelLice()
        {
            File.Delete(licePath);
        }
        /// <summary>
        /// 保存
        /// </summary>
        public void save()
        {
            CoreSYS.OSEnvironment.CreateDirectory(CoreSYS.OSEnvironment.GetDir(licePath));
            CoreSYS.XmlIO<UserTime>.ObjToXml(this,licePath);
        }

        /// <summary>
        /// 获取最近的使用时间
        /// </summary>
        /// <returns></returns>
        public DateTime GetTime()
        {
            DateTime thisTIme = DateTime.Now;
            for (int i = 0; i < times.Count; i++)
            {
                // When i is 0, Now is replaced by the first entry, so the result is the latest
                // stored date. An empty list returns Now.
                if (i == 0 || thisTIme < times[i])
                {
                    thisTIme = times[i];
                }
            }
            return thisTIme;
        }
        public bool isOutTime(DateTime endTime, DateTime startTime)
        {
            bool r = true;
            if (RegSoft.UserReg.isGO)
            {
                // A failed registration check marks this record as lapsed before the dates are
                // examined.
                OutTime = !RegSoft.UserReg.ISOK;
            }
            AddTime();
            foreach (DateTime date in this.times)
            {
                // The comparisons are strict, so a date exactly equal to startTime or endTime is
                // not inside the window.
                if (date > startTime && date < endTime)
                {
                    r = false;
                    break;
                }
            }
            // Fewer than three recorded days always counts as not lapsed.
            if (times.Count < num)
            {
                r = false;
            }
            if (!r)
            {
                return false;
            }
            if (RegSoft.UserReg.isGO)
            {
                if (OpenToken(sys_str))
                {
                    if (VerifyToken(user_str))
                    {
                        byte[] status = new byte[1];
                        status[0] = 0;
                        // Writes a single zero byte at offset 0 while the PIN is verified, before
                        // the token is closed.
                        ET99Tools.ET99_API.et_Write(hid, 0, 1, status);
                    }
                    CloseToken();
                }
                return true;
            }
            OutTime = true;
            save();
            return true;
        }
        /// <summary>
        /// 软件重置验证模块
        /// </summary>
        /// <param name="Data"></param>
        /// <returns></returns>
        private static bool VerifyToken(string Data)
        {

            byte[] wBuf = Encoding.ASCII.GetBytes(Data);

            uint err;

            do
            {

                // The do/while(false) body runs exactly once.
                err = ET99Tools.ET99_API.et_Verify(hid, 0, wBuf);

            }

            while (false);

            if (err == 0)

                return true;

            else
                return false;
        }

        private static bool OpenToken(string Data)
        {

            byte[] pf = null;

            uint err;

            do
            {

                pf = Encoding.ASCII.GetBytes(Data);

                // Opens token number 1 with the given bytes and stores its handle in hid.
                err = ET99Tools.ET99_API.et_OpenToken(ref hid, pf, 1);


            }

            while (false);

            if (err == 0)

                return true;

            else

                return false;

        }

        private static bool CloseToken()
        {
            uint err = ET99Tools.ET99_API.et_CloseToken(hid);

            if (err == 0)
                return true;
            else
                return false;
        }

        public static UserTime read()
        {
            UserTime t = null;

            t = CoreSYS.XmlIO<UserTime>.XmlToObj(licePath);
            // A file without a times element gets an empty list and a cleared OutTime flag.
            if (t.times == null)
            {
                t.times = new List<DateTime>();
                t.OutTime = false;
            }
            // The record is written back at once, so the file always reflects the loaded state.
            t.save();
            return t;
        }
    }
}
