/*
 * Static character filters for strings. Each Bl* method walks its input once and builds a new
 * string from the chars that pass the is* predicates. isNum accepts only ASCII digits, isABC only
 * ASCII letters, and isHZ the CJK Unified Ideographs range. An empty input yields "", and a null
 * input throws when Length is read.
 */
namespace VelviLin
{
    public static class CharOp
    {
        /// <summary>
        /// 保留数字
        /// </summary>
        /// <param name="str"></param>
        public static string BlNum(string str)
        {
            //获取数字类型字符串的数字
            string strresult = "";
            for (int i = 0; i < str.Length; i++)
            {
                char c = str[i];
                // Only ASCII '0' to '9' pass, so full-width digits are dropped; "a1-2" gives "12".
                if (isNum(c))
                {
                    strresult += c;
                }
            }
            return strresult;
        }


        /// <summary>
        /// 保留汉字
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string BlHZ(string str)
        {
            string strresult = "";
            for (int i = 0; i < str.Length; i++)
            {
                char c = str[i];
                // Only chars from U+4E00 to U+9FFF are kept, so Chinese punctuation and digits are
                // removed.
                if (isHZ(c))
                {
                    strresult += c;
                }
            }
            return strresult;
        }

        /// <summary>
        /// 获取身份证号码中的可识别字符串
        /// </summary>
        /// <param name="str"></param>
        public static string BlSFZ(string str)
        {
            string strresult = "";
            for (int i = 0; i < str.Length; i++)
            {
                char c = str[i];
                if (isNum(c))
                {
                    strresult = strresult + c;
                }
                else if (i == str.Length - 1)
                {
                    // X counts only as the final char: "12x" gives "12X", while "1X2" gives "12"
                    // because an earlier X is skipped.
                    if (c == 'X')
                    {
                        return strresult = strresult + c;
                    }
                    else if (c == 'x')
                    {
                        // A trailing lowercase x is normalised to uppercase.
                        return strresult = strresult + "X";
                    }
                }
            }
            return strresult;
        }

        /// <summary>
        /// 去除汉字,数字,拉丁字母之外的字符
        /// </summary>
        /// <param name="str"></param>
        public static string BlNumOrABCorHZ(string str)
        {
            string strresult = "";
            for (int i = 0; i < str.Length; i++)
            {
                char c = str[i];
                // Tests run digit, then letter, then ideograph, and a char failing all three is
                // dropped, so "A-1 中" gives "A1中".
                if (isNum(c))
                {
                    strresult += c;
                    continue;
                }
                else if (isABC(c))
                {
                    strresult += c;
                    continue;
                }
                else if (isHZ(c))
                {
                    strresult += c;
                    continue;
                }
            }
            return strresult;
        }


        /// <summary>
        /// 去除汉字,数字之外的字符
        /// </summary>
        /// <param name="str"></param>
        public static string BlNumorHZ(string str)
        {
            string strresult = "";
            for (int i = 0; i < str.Length; i++)
            {
                char c = str[i];
                // Behaves like BlNumOrABCorHZ without Latin letters: "ab12中" gives "12中".
                if (isNum(c))
                {
                    strresult += c;
                    continue;
                }
                else if (isHZ(c))
                {
                    strresult += c;
                    continue;
                }

            }
            return strresult;
        }
        /// <summary>
        /// 判断字符是否为汉字
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static bool isHZ(char c)
        {
            // Supplementary ideographs fall outside this range because a char holds a single
            // UTF-16 unit.
            if (c >= 0x4e00 && c <= 0x9fff)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 判断字符是否为数字
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static bool isNum(char c)
        {
            // 48 to 57 are the codes of '0' to '9'.
            if (c >= 48 && c <= 57)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 判断字符是否为拉丁字母
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static bool isABC(char c)
        {
            // 65 to 90 are 'A' to 'Z', and 97 to 122 are 'a' to 'z'; accented letters fail.
            if (c >= 65 && c <= 90)
            {
                return true;
            }
            if (c >= 97 && c <= 122)
            {
                return true;
            }
            return false;
        }
    }
}
