/*
 * Position-based overloads that replace the middle of a text, called directly or by the
 * string-marker A___B when one of its markers is empty. Each splits the text into a head up to a
 * start point and a tail from an end point. Each can drop the boundary character or marker on
 * either side, then joins head, replacement and tail through the same format string that
 * _replaceAB uses. A negative end position is first converted to count from the end, with -1
 * meaning the last character.
 */
using System;

namespace CoreSYS.Text
{
    public partial class TextReOp
    {
        /// <summary>
        /// 替换中间文本
        ///     第aNum个字符 到 第bNum个字符 ( bNum 为负数时从结尾计算 )
        /// </summary>
        public static string A___B(string text, int aNum, int bNum, string c,
            bool isDelA, bool isDelB)
        {
            // aNum and bNum are one-based positions of the characters that end the head and start
            // the tail. Example: "abcdef" with aNum 2 and bNum 5 gives head "ab" and tail "ef", so
            // "cd" is replaced; isDelA and isDelB also drop "b" and "e".
            if (bNum < 0)
            {
                bNum = text.Length + bNum + 1;
            }

            // Equal positions leave nothing between them, so the text is returned unchanged.
            if (Check(text) || aNum == bNum) return text;
            if (aNum < 0 || aNum > text.Length) return text;

            if (bNum < aNum && bNum <= -text.Length - 1 + aNum) return text;
            if (Math.Abs(bNum) > text.Length + 1) return text;
            if (IsNull(c)) return text;

            string head = ToEmpty(text.Substring(0, aNum));
            head = DelLast(head, isDelA);

            // bNum - 1 turns the one-based position into the zero-based start of the tail.
            string tail = ToEmpty(text.Substring(bNum - 1, text.Length - bNum + 1));
            tail = DelFirst(tail, isDelB);

            return
                string.Format(gkOjywUdDCld8HdoJy.d6xh0WcIs42pHFar7A.iEH1HGJkUs(10214),
                    head, c, tail);
        }

        public static string A___Num(string text, string A, int B_Num, string c,
            bool isDelA, bool isDelB)
        {
            if (B_Num < 0)
            {
                B_Num = text.Length + B_Num + 1;
            }

            if (Check(text)) return text;
            if (IsNull(A)) return text;
            // The text is returned unchanged when B_Num is the one-based position of A's first
            // character or lies beyond the text length.
            if (text.IndexOf(A) + 1 == B_Num || Math.Abs(B_Num) > text.Length) return text;
            if (IsNull(c)) return text;
            if (B_Num < text.IndexOf(A) + 1 && B_Num <= -text.Length + text.IndexOf(A)) return text;

            if (A == "")
            {
                A = text[0].ToString();
            }

            int index = text.IndexOf(A);
            if (index == -1) return text;

            int headEnd = index;
            if (!isDelA)
            {
                headEnd += A.Length;
            }
            string head = text.Substring(0, headEnd);

            // B_Num is the one-based position where the tail begins. Example: "key=value" with A
            // "=" and B_Num 7 gives head "key=" and tail "lue".
            int tailStart = B_Num - 1;
            string tail = text.Substring(tailStart, text.Length - tailStart);
            tail = DelFirst(tail, isDelB);

            return 
                string.Format(gkOjywUdDCld8HdoJy.d6xh0WcIs42pHFar7A.iEH1HGJkUs(10214),
                    head, c, tail);
        }

        public static string Num___B(string text, int num, string b, string c, bool isDelA, bool isDelB)
        {
            if (Check(text) || num < 0)
            {
                return text;
            }

            if (num > text.Length || IsNull(b))
            {
                return text;
            }

            // num is both the head length and the index where the search for b begins. Example:
            // "abcdef" with num 2 and b "e" gives head "ab", bIndex 4 and tail "ef", or tail "f"
            // with isDelB.
            int bIndex = text.IndexOf(b, num);
            if (bIndex == -1)
            {
                return text;
            }

            // IndexOf with an empty b returns num and so passes the check above; an empty b then
            // makes the last character act as the end marker.
            if (b == "")
            {
                bIndex = text.Length - 1;
                b = text[text.Length - 1].ToString();
            }

            if (IsNull(c))
            {
                return text;
            }

            string head = text.Substring(0, num);
            head = DelLast(head, isDelA);

            if (isDelB)
            {
                bIndex += b.Length;
            }

            string tail = text.Substring(bIndex, text.Length - bIndex);

            return
                string.Format(gkOjywUdDCld8HdoJy.d6xh0WcIs42pHFar7A.iEH1HGJkUs(10214),
                    head, c, tail);
        }
    }
}
