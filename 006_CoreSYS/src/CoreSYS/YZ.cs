/*
 * Static helpers for validating WinForms input and for classifying and slicing strings. The input
 * checks read a control's Text. On failure they pass the control and a message to
 * Steep.SteepShowhd and return false. On success they write the parsed value into the caller's ref
 * argument, which is left untouched on failure. The width helpers count a character in the range
 * 0x4E00–0x9FFF (as tested by isHZ) as 1 unit and any other character as 0.5. The remaining
 * methods test character classes or pull digit runs out of strings.
 */
using CoreSYS.IO;
using System;
using System.Text;
using System.Windows.Forms;

namespace CoreSYS
{
    public static class YZ
    {
        /// <summary>
        /// combobox 没有选择时提示 Steep
        /// </summary>
        /// <param name="box"></param>
        /// <param name="text"></param>
        /// <returns></returns>
        public static bool isBoxSel(ComboBox box, ref string text)
        {
            try
            {
                // Matches by each item's ToString() against the displayed text, so typed text that
                // equals an item's string also counts as a selection. An empty item list always
                // falls through to the hint.
                foreach (var item in box.Items)
                {
                    if (item.ToString() == box.Text)
                    {
                        text = box.Text;
                        return true;
                    }
                }
            }
            finally { }
            Steep.SteepShowhd(box, "请选择一个选项。");
            return false;
        }
        /// <summary>
        /// 校验一个控件的数字输入，错识显示steep
        /// </summary>
        /// <param name="box"></param>
        /// <param name="ok">返回值</param>
        /// <returns></returns>
        public static bool IsDoubleEdit(Control box, ref double ok, double maxValue = 0)
        {
            double _val = 0;
            if (!double.TryParse(box.Text, out _val))
            {
                Steep.SteepShowhd(box, "请输入“数字”。");
                return false;
            }

            // Written as !(x > 0) so that zero, negatives and NaN (which TryParse accepts for
            // "NaN") are all rejected.
            if (!(_val > 0))
            {
                Steep.SteepShowhd(box, "请输入“数字”。");
                return false;
            }

            ok = _val;
            return true;
        }

        /// <summary>
        /// 校验一个控件的数字输入，错识显示steep
        /// </summary>
        /// <param name="box"></param>
        /// <param name="ok">返回值</param>
        /// <returns></returns>
        public static bool IsIntEdit(Control box, ref int ok)
        {
            int _val = 0;
            if (!int.TryParse(box.Text, out _val))
            {
                Steep.SteepShowhd(box, "请输入“数字”。");
                return false;
            }

            // Zero passes this check; only negatives are rejected.
            if(_val < 0)
            {
                Steep.SteepShowhd(box, "请输入“正整数”。");
                return false;
            }

            ok = _val;
            return true;
        }

        /// <summary>
        /// 获取绘图长度问题
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static double GetDrawLeng(string text)
        {
            double len = 0;

            string str = text;
            char c;

            // Example: "ab中" gives 0.5 + 0.5 + 1 = 2. A null text throws when Length is read.
            for (int i = 0; i < str.Length; i++)
            {
                c = str[i];
                if (isHZ(c))
                {
                    len += 1;
                    continue;
                }
                len += 0.5;
            }


            return len;
        }
        /// <summary>
        /// 从最大尾部获取字符
        /// </summary>
        /// <param name="text"></param>
        /// <param name="max"></param>
        /// <returns></returns>
        public static string GetDrawMax(string text, double max)
        {
            // Builds the longest suffix whose width does not exceed max, walking from the last
            // character backwards.
            double len = 0;
            string r = "";

            int i = text.Length - 1;

            while (i >= 0)
            {
                if (isHZ(text[i]))
                {
                    len += 1;
                }
                else
                {
                    len += 0.5;
                }

                // Example: "abc中" with max 1.5. 中 gives 1 and r="中". c gives 1.5, which is not
                // over the limit, so r="c中". b gives 2, so "c中" is returned. A negative max
                // returns "".
                if(len > max)
                {
                    return r;
                }
                r = text[i] + r;
                i--;
            }

            // Reached only when every character fitted, so the whole text is returned.
            return text;
        }

        #region 数学数学判断

        /// <summary>
        /// 数学之“素数”
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        public static bool PrimeNum(int number)
        {
            // Numbers below 2, including 0, 1 and negatives, are not prime.
            if (number < 2)
                return false;
            // The bound is inclusive, so perfect squares are caught. For 49 the loop reaches i=7
            // and finds 49 % 7 == 0.
            for (int i = 2; i <= Math.Sqrt(number); i++)
            {
                if(number%i == 0)
                {
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region 关系型判断

        /// <summary>
        /// 判断是否是汉字
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static bool isHZ(char c)
        {
            if (c >= 0x4e00 && c <= 0x9fff)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 判断是否是汉字
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static bool isHZ(string c)
        {
            string c2 = c;
            char a;
            // An empty string passes the loop and returns true.
            for (int i = 0; i < c.Length; i++)
            {
                a = c2[i];
                if (!isHZ(a))
                    return false;
            }
            return true;
        }
        /// <summary>
        /// 判断是否全部是单字节字符（不包含汉字）
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static bool isBJ(string text)
        {
            // True only when every character encodes to exactly one byte under Encoding.Default.
            // The empty string returns true.
            if(text.Length == Encoding.Default.GetByteCount(text))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 获取ascii长度
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static int GetBJLeng(string text)
        {
            // The result is a byte count under Encoding.Default, not a character count. It can
            // exceed text.Length when a character needs more than one byte.
            return Encoding.Default.GetByteCount(text);
        }







        /// <summary>
        /// 判断是否是数字
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static bool isNum(char c)
        {
            if (c >= '0' && c <= '9')
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 判断是否是数字
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static bool isNum(string c)
        {
            string c2 = c;
            char a;
            // Only ASCII '0'–'9' count; the empty string returns true.
            for (int i = 0; i < c.Length; i++)
            {
                a = c2[i];
                if (!isNum(a))
                    return false;
            }
            return true;
        }
        /// <summary>
        /// 判断字符是否是数字或字母
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public static bool isNumOrAbc(string val)
        {
            // Each character must be an ASCII letter or digit. The empty string returns true,
            // unlike isABC(string).
            for (int i = 0; i < val.Length; i++)
            {
                if (isABC(val[i]))
                    continue;
                if (isNum(val[i]))
                    continue;
                else
                    return false;
            }
            return true;
        }



        #endregion

        #region 字母判断

        /// <summary>
        /// 判断是否是字母
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static bool isABC(char c)
        {
            if (c >= 'A' && c <= 'Z' || c >= 'a' && c <= 'z')
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 判断是否是字母
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static bool isABC(string c)
        {
            // Unlike the other string predicates, null and empty return false here.
            if (c == "" || c == null)
                return false;

            string c2 = c;
            char a;
            for (int i = 0; i < c.Length; i++)
            {
                a = c2[i];
                if (!isABC(a))
                    return false;
            }
            return true;
        }
        #endregion

        #region 字符串分析

        /// <summary>
        /// 判断是否是“整数”
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool isInt(string str)
        {
            string c2 = str;
            char a;
            // There is no sign handling, so "-5" is false. The empty string returns true.
            for (int i = 0; i < str.Length; i++)
            {
                a = c2[i];
                if (a < '0')
                    return false;
                if (a > '9')
                    return false;
            }
            return true;
        }

        /// <summary>
        /// 获取 text和 数字
        /// </summary>
        /// <param name="str"></param>
        /// <param name="text"></param>
        /// <param name="num"></param>
        public static void TextToTextOrNum(string str, out string text,out string num)
        {
            num = "";
            text = "";
            // Collects the trailing run of digits from the end.
            int i = str.Length - 1;
            while (i >= 0)
            {
                if (str[i] < '0' || str[i] > '9')
                {
                    break;
                }
                num = str[i] + num;
                i--;
            }

            // When the whole string is digits, text stays "" and num holds everything.
            if (num.Length == str.Length)
                return;

            // Example: "abc123" gives text "abc" and num "123". "abc" gives text "abc" and num "".
            text = str.Substring(0, str.Length - num.Length);
        }

        /// <summary>
        /// 判断是否是整数
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static bool CharIsNum(char c)
        {
            // Same test as isNum(char).
            if (c >= '0' && c <= '9')
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 提取数字
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static int TextToNum(string str)
        {
            string r = "";
            // Takes the first run of digits only. Example: "a12b34" gives 12, because the loop
            // breaks at 'b' once r is non-empty.
            for (int i = 0; i < str.Length; i++)
            {
                if (!CharIsNum(str[i]))
                {
                    if (r != "")
                        break;
                    continue;
                }

                r += str[i].ToString();
            }
            // A string with no digits yields 0.
            if (r == "")
                r = "0";
            // Int32.Parse throws on a run too long for an int.
            return Int32.Parse(r);
        }

        /// <summary>
        /// 从一个字符串后面取整数
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static int GetNum(string str)
        {
            string r = "";
            // Collects the trailing run of digits. Example: "item07" gives r="07", which converts
            // to 7.
            int i = str.Length - 1;
            while (i >= 0)
            {
                if (str[i] < '0')
                    break;
                if (str[i] > '9')
                    break;
                r = str[i] + r;
                i--;
            }

            // -1 signals no trailing digits. Any value actually parsed is non-negative, so it
            // cannot clash with this result.
            if(r == "")
            {
                return -1;
            }

            // A run too long for an int makes Convert.ToInt32 throw; the empty catch turns that
            // into -1.
            try
            {
                return Convert.ToInt32(r);
            }
            catch { }
            return -1;
        }
        #endregion

    }
}
