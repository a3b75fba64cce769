/*
 * Extracts and replaces text lying between two markers, given either as strings or as character
 * positions. The public methods check their inputs and treat null as invalid. In some methods an
 * empty marker is allowed and switches to a position-based overload in the same partial class.
 * Extraction goes through the recursive _getAB, which finds every start/end pair from left to
 * right but adds them to the list in reverse order. Replacement of string-delimited spans goes
 * through the recursive _replaceAB, and Check and IsNull are the shared input tests.
 */
using System;
using System.Collections.Generic;

namespace CoreSYS.Text
{
    public partial class TextReOp
    {
        /// <summary>
        ///  替换文本
        /// </summary>
        public static string AToB(string text, string A, string B)
        {
            // A null or empty A, or a null B, leaves the text unchanged; an empty text is returned
            // as is.
            if (Check(A) || B == null) return text;
            if (Check(text)) return text;
            // Replace substitutes every occurrence of A, not only the first.
            return text.Replace(A, B);
        }


        /// <summary>
        /// 替换中间文本
        ///     文本"A"为空: 第1个字符 到 文本"B"
        ///     文本"B"为空: 文本"A" 到 结尾
        ///     指定的文本"A" & 指定的文本"B"
        /// </summary>
        public static string A___B(string text, string A, string B, string C,
            bool isDelA, bool isDelB)
        {
            if (Check(text)) return text;
            // IsNull is true only for null, so an empty A or B gets past this check and selects a
            // position-based overload below.
            if (IsNull(A) || IsNull(B)) return text;
            if (IsNull(C)) return text;

            if (A == "")
            {
                // An empty A means "from the first character": Num___B with num 1 keeps that
                // character as the head unless isDelA is set.
                return Num___B(text, 1, B, C, isDelA, isDelB);
            }
            if (B == "")
            {
                // An empty B means "to the end": A___Num with text.Length makes the last character
                // the tail.
                return A___Num(text, A, text.Length, C, isDelA, isDelB);
            }

            return _replaceAB(text, A, B, C, isDelA, isDelB);
        }
        
        /// <summary>
        /// 选择中间文本 -> string[]
        /// 
        ///  从A开头到结尾B字符 组成List[]
        /// </summary>
        public static List<string> GetA__B(string text, string A, string B, bool DelAB = false)
        {
            // Example: text "[a][b]" with A "[" and B "]" gives ["[b]", "[a]"], because later
            // pairs are added first.
            List<string> strings = new List<string>();
            _getAB(ref strings, text, A, B, DelAB);
            return strings;
        }

        /// <summary>
        /// 选择中间文本 -> 单个
        /// </summary>
        public static string GetA__B_One(string text, string A, string B, bool DelAB = false)
        {
            List<string> strings = new List<string>();
            _getAB(ref strings, text, A, B, DelAB);
            // _getAB adds deeper matches before the current one, so the first match in the text is
            // the last in the list.
            if (strings.Count == 0) return string.Empty;
            return strings[strings.Count - 1];
        }
        
        /// <summary>
        /// 选择中间文本 -> 单个
        ///     B_Str
        /// </summary>
        public static string GetNum_B(string text, int num, string b, bool DelB = false)
        {
            if (Check(text)) return string.Empty;
            if (num < 0) return string.Empty;
            if (num > text.Length) return string.Empty;
            if (IsNull(b)) return string.Empty;

            // num is a zero-based start index. Example: "abc:def" with num 1 and b ":" finds index
            // 3 and gives "bc", which becomes "bc:" unless DelB is set.
            int b_Num = text.IndexOf(b, num);
            if (b_Num == -1) return string.Empty;

            string str = text.Substring(num, b_Num - num);

            if (!DelB)
            {
                str += b;
            }
            return str;
        }
        
        /// <summary>
        /// 选择中间文本 -> 单个
        ///     B_Num
        /// </summary>
        public static string GetA_Num(string text, string A, int B_Num, bool DelA = false)
        {
            // A negative B_Num counts back from the end, so -1 becomes text.Length, and the clamp
            // below then turns it into everything after A.
            if (B_Num < 0)
            {
                B_Num = text.Length + B_Num + 1;
            }

            if (Check(text)) return string.Empty;
            if (IsNull(A)) return string.Empty;
            if (B_Num < 0) return string.Empty;

            if (A == "")
            {
                // An empty A is replaced by the first character, so the result starts after that
                // character.
                A = text[0].ToString();
            }

            int index = text.IndexOf(A);
            if (index == -1) return string.Empty;
            // The substring starts right after A.
            index += A.Length;

            // Here B_Num is a length and is cut down to what remains after A. Example: "key=value"
            // with A "=" and B_Num 3 gives "val", or "=val" without DelA.
            if (index + B_Num > text.Length)
            {
                B_Num = text.Length - index;
            }
            string str = text.Substring(index, B_Num);

            if (!DelA)
            {
                str = A + str;
            }

            return str;
        }

        #region NetFrame


        /// <summary>
        ///  选择中间文本 -> Private
        /// </summary>
        private static void _getAB(ref List<string> list, string text, string startStr, string endStr, bool delAB = false)
        {
            if (Check(text)) return;
            if (IsNull(startStr)) return;
            if (IsNull(endStr)) return;

            int startIndex = text.IndexOf(startStr);
            if (startIndex == -1) return;

            // The end marker is searched for only after the whole start marker, so the two markers
            // cannot overlap.
            int endIndex = text.IndexOf(endStr, startIndex + startStr.Length);
            if (endIndex == -1) return;

            startIndex += startStr.Length;
            // The remainder starts after the end marker, so a closing marker never opens the next pair.
            string rest = text.Substring(endIndex + endStr.Length, text.Length - endIndex - endStr.Length);

            // Recursing before adding means pairs found later in the text end up earlier in the
            // list.
            _getAB(ref list, rest, startStr, endStr, delAB);

            if (delAB)
            {
                list.Add(text.Substring(startIndex, endIndex - startIndex));
                return;
            }

            list.Add(startStr + text.Substring(startIndex, endIndex - startIndex) + endStr);
        }

        /// <summary>
        ///  替换 中间文本 -> Private
        /// </summary>
        static string _replaceAB(string text, string A, string B, string C, bool isDelA, bool isDelB)
        {
            if (Check(text)) return text;
            if (IsNull(A) || IsNull(B)) return text;
            if (IsNull(C)) return text;
            // With equal markers the end search would find the next start marker, so the text is
            // returned unchanged.
            if (A == B) return text;

            int headEnd = text.IndexOf(A);
            if (headEnd == -1) return text;

            int start = text.IndexOf(B, headEnd + A.Length);
            if (start == -1) return text;

            // When isDelA is false the head keeps A; when it is true the head stops just before A.
            if (!isDelA)
            {
                headEnd += A.Length;
            }
            string head = text.Substring(0, headEnd);

            string tail = B;
            if (isDelB)
            {
                tail = string.Empty;
            }

            start += B.Length;
            string rest = text.Substring(start, text.Length - start);

            // head, C and tail are joined by the format string from iEH1HGJkUs(10214), and the
            // rest is processed recursively so every later A...B pair is replaced as well. Text
            // after the last pair comes back unchanged. Example: "x[a]y[b]z" with "[" and "]"
            // gives head "x[", tail "]" and rest "y[b]z" on the first pass.
            return
                string.Format(gkOjywUdDCld8HdoJy.d6xh0WcIs42pHFar7A.iEH1HGJkUs(10214),
                    head, C, tail) + _replaceAB(rest, A, B, C, isDelA, isDelB);
        }

        #endregion

        #region NoneFrame

        /// <summary>
        /// Drops the final character when isDel is set and the text is not empty, which removes the
        /// marker character that ends a head.
        /// </summary>
        static string DelLast(string text, bool isDel)
        {
            if (isDel && text.Length > 0)
            {
                return text.Substring(0, text.Length - 1);
            }
            return text;
        }
        /// <summary>
        /// Drops the first character under the same conditions, which removes the marker character
        /// that starts a tail.
        /// </summary>
        static string DelFirst(string text, bool isDel)
        {
            if (isDel && text.Length > 0)
            {
                return text.Substring(1, text.Length - 1);
            }
            return text;
        }
        /// <summary>
        /// Maps null to "", so later string operations get a non-null value.
        /// </summary>
        static string ToEmpty(string text)
        {
            if (text == null)
            {
                return "";
            }
            return text;
        }

        #endregion

        #region QC

        /// <summary>
        /// True for both null and "", unlike IsNull, which is true only for null.
        /// </summary>
        static bool Check(string text)
        {
            if (IsNull(text) || text == "")
            {
                return true;
            }

            return false;
        }
        static bool IsNull(string text)
        {
            if (text == null) return true;
            return false;

        }

        #endregion
    }
}
