/*
 * Static helpers for text and small values: joining lists, zero-padding numbers, and testing
 * whether text parses as a number, a date or a simple e-mail. Others draw random text and colors,
 * reverse or copy lists, and convert between halfwidth and fullwidth characters. The only shared
 * state is the Random field, which GetTextRandom and GetRandomColor both draw from. Most helpers
 * stand alone: TextisVoid negates TextisOK, 规范化字段 finishes by calling 数字全角转半角, and GetPace
 * consults TextYZ.ChineseChar. Every method is marked NoInlining, so the JIT keeps each one as a
 * separate call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using CoreSYS;
using Microsoft.VisualBasic;

namespace CoreSYS
{
    public static class Z
    {
        /// <summary>
        /// Seeded from the current millisecond, which is a value from 0 to 999, so runs that start
        /// on the same millisecond value produce the same sequence.
        /// </summary>
        public static Random random = new Random(DateTime.Now.Millisecond);

        //List转字符 可传入分割符
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ListToText<T>(this List<T> list, string fgf = ",")
        {
            // The separator goes only between items, so [1,2,3] gives "1,2,3" and an empty list
            // gives "".
            StringBuilder sb = new StringBuilder("");
            for (int i = 0; i < list.Count; i++)
            {
                // ToString is called on each element, so a null element throws
                // NullReferenceException here.
                sb.Append(list[i].ToString());
                if (i < list.Count - 1)
                {
                    sb.Append(fgf);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// 给数字补0
        /// </summary>
        /// <param name="p"> 数字</param>
        /// <param name="bit">传入要为几位数 不够补0 </param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string AddZer(int p, int bit)
        {
            string a = ""; int b = 0;
            a = p.ToString();
            b = a.Length;
            // Prefixes '0' while the text is shorter than bit, so 7 with bit 3 gives "007". Text
            // that is already bit characters or longer, such as 1234 with bit 2, is returned whole
            // and never cut.
            while (b < bit)
            {
                a = "0" + a;
                b++;
            }

            return a;
        }

        /// <summary>
        /// 给字符串补0
        /// </summary>
        /// <param name="ok">数字字符串</param>
        /// <param name="bit">传入要为几位数 不够补0</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string AddZer(string ok, int bit)
        {
            // The same padding for a string: "42" with bit 5 runs i from 2 to 4 and gives "00042".
            // ok must not be null, because its Length is read first.
            for (int i = ok.Length; i < bit; i++)
            {
                ok = "0" + ok;
            }
            return ok;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T[] GetAS<T>(params T[] aray)
        {
            // The params array is returned as is. GetAS(1, 2, 3) yields a fresh int[] {1, 2, 3},
            // while passing an existing array returns that same array rather than a copy.
            return aray;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string fzy(string par)
        {
            string returnfw = par.Replace("'", "'");
            return returnfw;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool TextisOK(String str)
        {
            // Trim makes whitespace-only text count as empty, so null, "" and "   " all give
            // false.
            if (str == null || str.Trim() == "")
            {
                return false;
            }
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool TextisVoid(String str)
        {
            return !TextisOK(str);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string charToText(params char[] cs)
        {
            string text = "";
            // Characters are concatenated in order, and passing no chars gives "".
            for (int i = 0; i < cs.Length; i++)
            {
                text += cs[i].ToString();
            }
            return text;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool isDouble(string d)
        {
            double qw;
            // TryParse uses the current culture and returns false for null instead of throwing.
            // The parsed value is discarded and only success is reported.
            if (Double.TryParse(d, out qw))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool isEmail(string text)
        {
            if (text == null)
            {
                return false;
            }
            if (text == "")
            {
                return false;
            }
            string[] value = text.Split('@');
            if (value.Length != 2)
            {
                return false;
            }
            if (value[0] == "")
            {
                return false;
            }
            if (value[1] == "")
            {
                return false;
            }
            if (value[1].Split('.').Length != 2)
            {
                return false;
            }
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool isTime(string d)
        {
            DateTime qw;
            // Accepts whatever DateTime.TryParse accepts in the current culture, either dates
            // alone or dates with times.
            if (DateTime.TryParse(d, out qw))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool isInt(string d)
        {
            int qw;
            // Range matters as well: "2147483648" overflows int, so it gives false.
            if (Int32.TryParse(d, out qw))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool isuint(string d)
        {
            uint qw;
            // Negative text such as "-1" gives false, since uint holds no negatives.
            if (UInt32.TryParse(d, out qw))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool islong(string d)
        {
            long qw;
            if (Int64.TryParse(d, out qw))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool isulong(string d)
        {
            ulong qw;
            if (UInt64.TryParse(d, out qw))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool isshort(string d)
        {
            short qw;
            // "40000" gives false, because short stops at 32767.
            if (Int16.TryParse(d, out qw))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetTextRandom(int bit = 1)
        {
            string a = "";
            // Random.Next excludes its upper bound, so each character code falls from 34088 to
            // 35087. A bit of 0 or less gives "".
            for (int i = 0; i < bit; i++)
            {
                char c = (char)random.Next(34088, 35088);
                a += c.ToString();
            }

            return a;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Color GetRandomColor(int min = 0)
        {
            // A min above 255 would make Next throw, because its lower bound would exceed the
            // upper bound of 256. A min of exactly 255 is also reset to 0.
            if (min >= 255)
            {
                min = 0;
            }
            int[] channels = new int[3];
            // Each channel lies in min..255, since the upper bound 256 is exclusive.
            channels[0] = random.Next(min, 256);
            channels[1] = random.Next(min, 256);
            channels[2] = random.Next(min, 256);
            // One randomly chosen channel is redrawn from 128..255 when it is below 128. With min
            // at 128 or more this never happens: for min 200, all three channels stay in 200..255.
            int index = random.Next(0, 3);
            if (channels[index] < 128)//确保 几个值中 最小有一个大于 128 区分度大点
            {
                channels[index] = random.Next(128, 256);
            }
            Color c = Color.FromArgb(channels[0], channels[1], channels[2]);
            return c;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Swap<T>(ref T a, ref T b)
        {
            T temp = a;
            a = b;
            b = temp;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string NumToText(int num, int bit = 2, string s = "0")
        {
            string tx = num.ToString();
            // zz is how many copies of s get prepended, and a multi-character s is added whole
            // each time. So num 5, bit 4 and s "ab" give zz 3 and "ababab5". A zz of zero or less
            // leaves the text unchanged.
            int zz = bit - tx.Length;
            // s is added in front until the text is bit characters long, so 5 with bit 3 gives "005".
            for (; zz > 0; zz--)
            {
                tx = s + tx;
            }
            return tx;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String CZer(double num, int bit = 8)//去0 并保存 bit位小数
        {
            string tx;
            // A bit of -1 uses the default double formatting; any other value formats with exactly
            // bit decimals, so 2.5 with bit 8 gives "2.50000000".
            if (bit != -1)
            {
                tx = string.Format("{0:F" + bit + "}", num);
            }
            else
            {
                tx = num.ToString();
            }

            // Only text containing '.' is trimmed, so an integer like "120" keeps its zeros. Text
            // from a culture that writes a comma as the decimal separator also returns here,
            // exactly as formatted.
            if (tx.IndexOf('.') == -1)
            {
                return tx;
            }
            // Trailing zeros are removed first, then a bare trailing '.', so "2.50000000" becomes
            // "2.5" and "3.00000000" becomes "3".
            while (tx[tx.Length - 1] == '0')
            {
                tx = tx.Substring(0, tx.Length - 1);
            }
            if (tx[tx.Length - 1] == '.')
            {
                tx = tx.Substring(0, tx.Length - 1);
            }
            return tx;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool isDoubleEqual(double d1, double d2)
        {
            // Uses a fixed absolute tolerance, so 1.0000005 and 1 count as equal while 1.00001 and
            // 1 do not.
            if (Math.Abs(d1 - d2) < 0.000001)
            {
                return true;
            }
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<T> Invertj<T>(List<T> ts)
        {
            List<T> reversed = new List<T>();
            for (int i = 0; i < ts.Count; i++)
            {
                // Inserting each item at index 0 puts the last item first, so [1,2,3] gives
                // [3,2,1]. Every insert shifts the whole list, so the cost grows with the square
                // of the count. The input list is left unchanged.
                reversed.Insert(0, ts[i]);
            }
            return reversed;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<T> Copy<T>(List<T> ts)
        {
            // This is a shallow copy: reference-type items are shared with ts, but adding or
            // removing items on one list does not affect the other.
            List<T> result = new List<T>();
            for (int i = 0; i < ts.Count; i++)
            {
                result.Add(ts[i]);
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String GetPace(String str)
        {
            string padding = "";
            for (int i = 0; i < str.Length; i++)
            {
                char c = str[i];

                String s = c.ToString();
                if (TextYZ.ChineseChar(s))
                {
                    padding += "";
                }
                else
                {
                    padding += " ";
                }
            }
            return "";
        }

        //半角转全角
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string 半角转全角(string input)
        {
            // Characters below 127 move up by 65248 into the fullwidth block, so 'A' (65) becomes
            // 'Ａ' (65313). Characters of 127 and above, such as Chinese text, pass through
            // unchanged.
            char[] chrArray = input.ToCharArray();
            for (int chrArrayIndex = 0; chrArrayIndex < chrArray.Length; chrArrayIndex++)
            {
                if (chrArray[chrArrayIndex] == ' ')
                {
                    //全角空格的值，它没有遵从与ASCII的相对偏移，必须单独处理
                    chrArray[chrArrayIndex] = '　';
                }
                else if (chrArray[chrArrayIndex] < 127)
                {
                    chrArray[chrArrayIndex] = (char)(chrArray[chrArrayIndex] + 65248);
                }
            }
            return new string(chrArray);
        }

        //数字全角转半角
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string 数字全角转半角(string input)
        {
            // Each fullwidth digit is paired with the ASCII digit at the same index, so "１２３"
            // becomes "123". Other fullwidth characters stay as they are.
            string a = "0123456789";
            string b = "０１２３４５６７８９";
            for (int i = 0; i < a.Length; i++)
            {
                input = input.Replace(b[i], a[i]);
            }
            return input;
        }

        //规范化字符
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string 规范化字段(string input)
        {
            // Every ".0" and "NULL" anywhere in the text is removed, so "3.0" becomes "3". This
            // runs before digits are converted, so "3.０" is not matched here and comes out as
            // "3.0".
            input = input.Replace(".0", "");
            input = input.Replace("NULL", "");
            return 数字全角转半角(input);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string 删除标点特殊字符(string input)
        {
            return input;
        }

        //全角转半角转换
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string 全角转半角(string input)
        {
            char[] c = input.ToCharArray();
            for (int i = 0; i < c.Length; i++)
            {
                if (c[i] == 12288)//全角空格转半角空格
                {
                    c[i] = (char)32;
                    continue;
                }
                // The exclusive bounds cover 65281 to 65374, which subtracting 65248 maps onto
                // ASCII 33 to 126. So 'Ａ' (65313) becomes 'A' (65), and every other character is
                // kept.
                if (c[i] > 65280 && c[i] < 65375)
                {
                    c[i] = (char)(c[i] - 65248);
                }
            }
            return new string(c);
        }
    }
}
