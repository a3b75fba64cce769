/*
 * Wraps a DateTime so it can be treated as a count of whole seconds from a fixed epoch taken in
 * local time, and formatted as padded text. Every arithmetic and comparison operator turns its
 * operands into second counts through TimeToUnix and works on those counts. When an operator
 * returns a Time, it goes back through UnixToTime, so the result loses any fraction of a second.
 * The text methods all read the same public time field, and ToString and isEqual both rely on
 * timeTextL. The constructors fill that field from a second count, a DateTime or a parsed string.
 */
namespace VelviLin

{
    using System;
    using CoreSYS;
    using System.Windows.Forms;

    [Serializable]
    public class Time
    {
        /// <summary>
        /// Holds the wrapped value. The parameterless constructor leaves it at default(DateTime),
        /// and each operator and format reads it directly.
        /// </summary>
        public DateTime time;

        /// <summary>
        /// Divides the whole-second count with integer division, so 3725 seconds divided by 60
        /// gives 62. An s2 of zero throws DivideByZeroException.
        /// </summary>
        public static int operator /(Time t1, int s2)
        {
            long seconds = TimeToUnix(t1.time);
            return (int) (seconds / s2);
        }

        public static int operator %(Time t1, int s2)
        {
            long seconds = TimeToUnix(t1.time);
            return (int) (seconds % s2);
        }

        /// <summary>
        /// Returns the difference in whole seconds, which is positive when t1 is later.
        /// </summary>
        public static int operator -(Time t1, Time t2)
        {
            long seconds1 = TimeToUnix(t1.time);
            long seconds2 = TimeToUnix(t2.time);
            return (int) (seconds1 - seconds2);
        }

        public static Time operator -(Time t1, int t2)
        {
            long seconds = TimeToUnix(t1.time);
            return new Time(UnixToTime(seconds - t2));
        }

        public static Time operator +(Time t1, int t2)
        {
            long seconds = TimeToUnix(t1.time);
            return new Time(UnixToTime(seconds + t2));
        }

        /// <summary>
        /// Adds both second counts, so t2 acts as a duration measured from the epoch rather than as
        /// a point in time.
        /// </summary>
        public static Time operator +(Time t1, Time t2)
        {
            long seconds1 = TimeToUnix(t1.time);
            long seconds2 = TimeToUnix(t2.time);
            return new Time(UnixToTime(seconds1 + seconds2));
        }

        /// <summary>
        /// Two null references are equal, and one null against a non-null is unequal. Otherwise
        /// values compare by whole seconds, so times 10.2 s and 10.7 s past the epoch compare
        /// equal.
        /// </summary>
        public static bool operator ==(Time t1, Time t2)
        {
            if (((object) t1 == null) && ((object) t2 == null))
            {
                return true;
            }
            if (((object) t1 == null) || ((object) t2 == null))
            {
                return false;
            }
            long seconds = TimeToUnix(t1.time);
            return (seconds == TimeToUnix(t2.time));
        }

        /// <summary>
        /// Unlike == and !=, this operator makes no null check, so a null operand throws when its
        /// time field is read.
        /// </summary>
        public static bool operator >(Time t1, Time t2)
        {
            long seconds = TimeToUnix(t1.time);
            return (seconds > TimeToUnix(t2.time));
        }

        /// <summary>
        /// Compares the year, month, day, hour, minute and second text, so it matches at
        /// whole-second granularity like ==. The argument t must not be null.
        /// </summary>
        public bool isEqual(Time t)
        {
            return t.timeTextL() == this.timeTextL();
        }

        public static bool operator !=(Time t1, Time t2)
        {
            if (((object) t1 == null) && ((object) t2 == null))
            {
                return false;
            }
            if (((object) t1 == null) || ((object) t2 == null))
            {
                return true;
            }
            long seconds = TimeToUnix(t1.time);
            return (seconds != TimeToUnix(t2.time));
        }

        public static bool operator <(Time t1, Time t2)
        {
            long seconds = TimeToUnix(t1.time);
            return (seconds < TimeToUnix(t2.time));
        }

        public static bool operator >=(Time t1, Time t2)
        {
            long seconds = TimeToUnix(t1.time);
            return (seconds >= TimeToUnix(t2.time));
        }

        public static bool operator <=(Time t1, Time t2)
        {
            long seconds = TimeToUnix(t1.time);
            return (seconds <= TimeToUnix(t2.time));
        }

        /// <summary>
        /// Formats the number as text and reuses the string overload, so both paths share the same
        /// scaling.
        /// </summary>
        public static DateTime UnixToTime(long timeStamp)
        {
            return UnixToTime(timeStamp.ToString());
        }

        public static DateTime UnixToTime000(long timeStamp)
        {
            return UnixToTime000(timeStamp.ToString());
        }

        public static DateTime UnixToTime(string timeStamp)
        {
            // Appending seven zeros turns each second into 10000000 ticks, so "90" gives 900000000
            // ticks, which adds 90 s to the local-time epoch. A leading minus sign is kept, so
            // negative counts step back from the epoch.
            DateTime time = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(0x7b2, 1, 1));
            long ticks = long.Parse(timeStamp + "0000000");
            return time.Add(new TimeSpan(ticks));
        }

        public static DateTime UnixToTime000(string timeStamp)
        {
            DateTime time = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(0x7b2, 1, 1));
            // Four zeros are appended here, so each input unit is 10000 ticks, or 1 ms. For
            // example, "12345" gives 123450000 ticks, which is 12.345 s.
            long ticks = long.Parse(timeStamp + "0000");
            return time.Add(new TimeSpan(ticks));
        }

        /// <summary>
        /// The cast truncates toward zero, so a time 12.9 s past the epoch gives 12 and a time 0.5
        /// s before it gives 0.
        /// </summary>
        public static int TimeToUnix(DateTime time)
        {
            DateTime epoch = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(0x7b2, 1, 1));
            return (int) (time - epoch).TotalSeconds;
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

        /// <summary>
        /// The string properties pad their component through IntZer, except the year, which is
        /// returned unpadded. The i-prefixed properties below return the raw numbers.
        /// </summary>
        public string 年
        {
            get
            {
                return this.time.Year.ToString();
            }
        }

        public string 月
        {
            get
            {
                return this.IntZer(this.time.Month);
            }
        }

        public string 日
        {
            get
            {
                return this.IntZer(this.time.Day);
            }
        }

        public string 时
        {
            get
            {
                return this.IntZer(this.time.Hour);
            }
        }

        public string 分
        {
            get
            {
                return this.IntZer(this.time.Minute);
            }
        }

        public string 秒
        {
            get
            {
                return this.IntZer(this.time.Second);
            }
        }

        public int i年
        {
            get
            {
                return this.time.Year;
            }
        }

        public int i月
        {
            get
            {
                return this.time.Month;
            }
        }

        public int i日
        {
            get
            {
                return this.time.Day;
            }
        }

        public int i时
        {
            get
            {
                return this.time.Hour;
            }
        }

        public int i分
        {
            get
            {
                return this.time.Minute;
            }
        }

        public int i秒
        {
            get
            {
                return this.time.Second;
            }
        }

        /// <summary>
        /// Adds a leading zero to values up to 9, so 7 gives "07" and 12 gives "12".
        /// </summary>
        public string IntZer(int i)
        {
            if (i <= 9)
            {
                return "0" + i.ToString();
            }
            return i.ToString();
        }

        public string timeTextHM()
        {
            return string.Format("{0}:{1}", Z.NumToText(this.time.Hour, 2, "0"), Z.NumToText(this.time.Minute, 2, "0"));
        }

        /// <summary>
        /// Month and day are joined with no separator before the space, so only the clock part
        /// carries colons.
        /// </summary>
        public string timeText()
        {
            return string.Format("{0}{1} {2}:{3}:{4}", new object[] { Z.NumToText(this.time.Month, 2, "0"), Z.NumToText(this.time.Day, 2, "0"), Z.NumToText(this.time.Hour, 2, "0"), Z.NumToText(this.time.Minute, 2, "0"), Z.NumToText(this.time.Second, 2, "0") });
        }

        public string timeText2()
        {
            return string.Format("{0}{1} {2}:{3}", new object[] { Z.NumToText(this.time.Month, 2, "0"), Z.NumToText(this.time.Day, 2, "0"), Z.NumToText(this.time.Hour, 2, "0"), Z.NumToText(this.time.Minute, 2, "0") });
        }

        /// <summary>
        /// Puts the year in front of timeText. ToString and isEqual both depend on this exact text.
        /// </summary>
        public string timeTextL()
        {
            return string.Format("{0} {1}", this.time.Year, this.timeText());
        }

        public override string ToString()
        {
            return this.timeTextL();
        }

        /// <summary>
        /// Returns the whole-second count from TimeToUnix.
        /// </summary>
        public long ToUnixM()
        {
            return TimeToUnix(this.time);
        }

        public Time()
        {
        }

        public Time(long t)
        {
            this.time = UnixToTime(t);
        }

        /// <summary>
        /// Strings longer than nine characters are parsed as given, with no day adjustment.
        /// </summary>
        public Time(string str)
        {
            if (str.Length > 9)
            {
                this.time = Convert.ToDateTime(str);
                return;
            }
            // A shorter string, such as a bare clock time, is parsed against today's date. It is
            // then shifted by a day when it lies across midnight from the current hour.
            DateTime time = Convert.ToDateTime(str);
            int parsedHour = time.Hour;
            int currentHour = DateTime.Now.Hour;
            if (parsedHour != currentHour)
            {
                // A parsed hour of 0 while the current hour is later, such as 00:05 read at 23:50,
                // moves the time to tomorrow.
                if ((parsedHour < currentHour) && (parsedHour == 0))
                {
                    time = time.AddDays(1.0);
                }
                // A parsed hour later than a current hour of 0, such as 23:55 read at 00:10, moves
                // the time to yesterday.
                if ((parsedHour > currentHour) && (currentHour == 0))
                {
                    time = time.AddDays(-1.0);
                }
            }
            this.time = time;
        }

        public Time(DateTime time)
        {
            this.time = time;
        }
    }
}
