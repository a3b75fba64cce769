/*
 * Wraps a DateTime and treats it as a count of whole seconds since the Unix epoch as seen in the
 * current time zone. Each operator converts its operands through TimeToUnix and does integer
 * arithmetic or comparison on those seconds. Where an operator returns a Time, it converts back
 * through UnixToTime, so sub-second parts are lost. The remaining members format the stored value
 * as text, expose its parts as strings or ints, and build instances from a stamp, a DateTime or a
 * parsed string.
 */
using System;
using CoreSYS;

namespace update {

    /// <summary>
    /// 时间结构
    /// </summary>
    [Serializable]
   public class Time
    {
       /// <summary>
       /// 时间
       /// </summary>
        public DateTime time;

        #region 运算符
        //运算符重载
        public static int operator /(Time t1, int s2)
        {
            // Divides the seconds stamp, so t / 60 gives whole minutes since the epoch; % gives
            // the matching remainder in the same way.
            long times = Time.TimeToUnix(t1.time);

            return (int)(times / s2);
        }
        public static int operator %(Time t1, int s2)
        {
            long times = Time.TimeToUnix(t1.time);

            return (int)(times % s2);
        }
        public static int operator -(Time t1, Time t2)
        {
            long times1 = Time.TimeToUnix(t1.time);

            long times2 = Time.TimeToUnix(t2.time);

            // Difference in seconds, e.g. 10:01:30 minus 10:00:00 gives 90.
            return (int)(times1 - times2);
        }
        public static Time operator -(Time t1, int t2)
        {
            long times1 = Time.TimeToUnix(t1.time);

            return new Time(UnixToTime(times1 - t2));
        }
        public static Time operator +(Time t1, int t2)
        {
            long times1 = Time.TimeToUnix(t1.time);

            // Shifts by t2 seconds, e.g. t + 3600 is one hour later; the int overload of - shifts
            // backward in the same way.
            return new Time(UnixToTime(times1 + t2));
        }


        public static Time operator +(Time t1,Time t2)
        {
            long times1 = Time.TimeToUnix(t1.time);

            long times2 = Time.TimeToUnix(t2.time);

            // Adds both stamps, so the second operand acts as a length of time counted from the
            // epoch rather than as a point in time.
            return new Time(UnixToTime(times1 + times2));
        }
        public static bool operator ==(Time t1, Time t2)
        {
            // Equality is on whole seconds, so values that differ only in milliseconds are equal;
            // two nulls are equal and a single null is not.
            if (((object)t1) == null && ((object)t2) == null) return true;
            else if (((object)t1) == null || ((object)t2) == null) return false;
            long times1 = Time.TimeToUnix(t1.time);

            long times2 = Time.TimeToUnix(t2.time);

            return times1 == times2;
        }
        public static bool operator !=(Time t1, Time t2)
        {
            if (((object)t1) == null && ((object)t2) == null) return false;
            else if (((object)t1) == null || ((object)t2) == null) return true;

            long times1 = Time.TimeToUnix(t1.time);

            long times2 = Time.TimeToUnix(t2.time);

            return !(times1 == times2);
        }
        public static bool operator >(Time t1, Time t2)
        {
            long times1 = Time.TimeToUnix(t1.time);

            long times2 = Time.TimeToUnix(t2.time);

            return times1 > times2;
        }
        public static bool operator <(Time t1, Time t2)
        {
            long times1 = Time.TimeToUnix(t1.time);

            long times2 = Time.TimeToUnix(t2.time);

            return times1 < times2;
        }
        public static bool operator >=(Time t1, Time t2)
        {
            long times1 = Time.TimeToUnix(t1.time);

            long times2 = Time.TimeToUnix(t2.time);

            return times1 >= times2;
        }
        public static bool operator <=(Time t1, Time t2)
        {
            long times1 = Time.TimeToUnix(t1.time);

            long times2 = Time.TimeToUnix(t2.time);

            return times1 <= times2;
        }
        #endregion

        //时间戳转换成标准时间
        public static DateTime UnixToTime(long timeStamp)
        {
            return Time.UnixToTime(timeStamp.ToString());
        }
        //时间戳转换成标准时间(多一位)
        public static DateTime UnixToTime000(long timeStamp)
        {
            return Time.UnixToTime000(timeStamp.ToString());
        }
        //时间戳转换成标准时间
        public static DateTime UnixToTime(string timeStamp)
        {

            DateTime time = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1)); // 当地时区
            // Appending seven zeros multiplies seconds by 10^7 to give 100 ns DateTime ticks, e.g.
            // "90" becomes 900000000 ticks, ninety seconds after the epoch; input that is not an
            // integer makes long.Parse throw.
            long times = long.Parse(timeStamp+"0000000");//C#时间戳要比php时间戳多一个十进制位
            TimeSpan toNow = new TimeSpan(times); // 你 可以直接用这个参数创建 DateTime
            return time.Add(toNow);
        }
        //时间戳转换成标准时间
        public static DateTime UnixToTime000(string timeStamp)
        {

            DateTime time = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1)); // 当地时区
            // Four zeros turn milliseconds into ticks, e.g. "1500" becomes 15000000 ticks, which
            // is 1.5 seconds.
            long times = long.Parse(timeStamp + "0000");//C#时间戳要比php时间戳多一个十进制位
            TimeSpan toNow = new TimeSpan(times); // 你 可以直接用这个参数创建 DateTime
            return time.Add(toNow);
        }
        //标准时间转换成时间戳
        public static int TimeToUnix(DateTime time)
        {
            DateTime now = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1)); // 当地时区
            // Truncated to whole seconds and cast to int, so only moments within int range of the
            // epoch round-trip.
            long timeStamp = (long)(time - now).TotalSeconds;
            return (int)timeStamp;
        }
        public string timeTextDay()
        {

            return string.Format("{0}-{1}-{2}", this.time.Year, Z.NumToText(this.time.Month, 2, "0"), Z.NumToText(this.time.Day, 2, "0"));
        }
        public string timeTextHMS()
        {
            return string.Format("{0}:{1}:{2}", Z.NumToText(this.time.Hour, 2, "0"), Z.NumToText(this.time.Minute, 2, "0"), Z.NumToText(this.time.Second, 2, "0"));
        }
        public string timeTextMS()
        {
            return string.Format("{0}:{1}", Z.NumToText(this.time.Minute, 2, "0"), Z.NumToText(this.time.Second, 2, "0"));
        }
        public string 年
        {
            get { return this.time.Year.ToString(); }
        }
        public string 月
        {
            get { return IntZer(this.time.Month); }
        }
        public string 日
        {
            get { return IntZer(this.time.Day); }
        }
        public string 时
        {
            get { return IntZer(this.time.Hour); }
        }
        public string 分
        {
            get { return IntZer(this.time.Minute); }
        }
        public string 秒
        {
            get { return IntZer(this.time.Second); }
        }
        /// <summary>
        /// Numeric versions of the padded string properties above.
        /// </summary>
        public int i年
        {
            get { return this.time.Year; }
        }
        public int i月
        {
            get { return this.time.Month; }
        }
        public int i日
        {
            get { return this.time.Day; }
        }
        public int i时
        {
            get { return this.time.Hour; }
        }
        public int i分
        {
            get { return this.time.Minute; }
        }
        public int i秒
        {
            get { return this.time.Second; }
        }
        public string IntZer(int i)
        {
            // Pads to two digits: 7 gives "07" and 12 gives "12".
            if (i > 9)
                return i.ToString();
            else
                return "0" + i.ToString();
        }
        public string timeTextHM()
        {
            return string.Format("{0}:{1}", Z.NumToText(this.time.Hour, 2, "0"), Z.NumToText(this.time.Minute, 2, "0"));
        }
        public string timeText()
        {
            return string.Format("{0}-{1} {2}:{3}:{4}", Z.NumToText(this.time.Month, 2, "0"), Z.NumToText(this.time.Day, 2, "0"), Z.NumToText(this.time.Hour, 2, "0"), Z.NumToText(this.time.Minute, 2, "0"), Z.NumToText(this.time.Second, 2, "0"));
        }
        public string timeText2()
        {
            return string.Format("{0}-{1} {2}:{3}", Z.NumToText(this.time.Month, 2, "0"), Z.NumToText(this.time.Day, 2, "0"), Z.NumToText(this.time.Hour, 2, "0"), Z.NumToText(this.time.Minute, 2, "0"));
        }
        public string timeTextL()
        {
            // Full text: the year, then month-day and hour:minute:second from timeText; ToString
            // returns this form.
            return string.Format("{0}-{1}", this.time.Year, this.timeText());
        }
        public override string ToString()
        {
            return this.timeTextL();
        }
        public long ToUnixM()
        {
            // The value is the int seconds stamp from TimeToUnix, widened to long.
            long l = Time.TimeToUnix(this.time);
            return l;
        }
        public Time()
        {

        }
        public Time(long t)
        {
            // Treats t as whole seconds since the epoch, so Time(1) is one second after it.
            time = UnixToTime(t);
        }
        /// <summary>
        /// 从10:25自动获取时间
        /// </summary>
        /// <param name="str"></param>
        public Time(string str)
        {
            // Strings shorter than ten characters, such as "10:25", are read as a time of day and
            // given today's date; longer ones are parsed whole by Convert.ToDateTime.
            if (str.Length<10)
            {
                str = DateTime.Now.Year + "-" + DateTime.Now.Month + "-" + DateTime.Now.Day + " " + str;

                DateTime dt = Convert.ToDateTime(str);

                int xs = dt.Hour;

                int xsn = DateTime.Now.Hour;

                // Only the midnight hour is adjusted: with the clock at hour 23 and "00:30" given,
                // the result moves to tomorrow; with the clock at hour 00 and "23:50" given, it
                // moves to yesterday.
                if (xs != xsn)
                {
                    if (xs < xsn && xs == 0) dt = dt.AddDays(1);
                    if (xs > xsn && xsn == 0) dt = dt.AddDays(-1);
                }

                time = dt;
            }
            else
            time = Convert.ToDateTime(str);

        }
        public bool isEqual(Time t)
        {
            // Compares the timeTextL strings, so it matches to the second like ==, and a null t
            // throws.
            if (t.timeTextL() == this.timeTextL()) return true;
            else return false;
        }
        public Time(DateTime time)
        {
            this.time = time;
        }
    }
}
