/*
 * Converts between spreadsheet column letters and 1-based column numbers, and stores a cell as a
 * column number x and a row number y. ABCToNum and NumToABC are inverses in bijective base 26
 * (A=1, Z=26, AA=27), and the ABC property goes through them so the column can be read or set as
 * letters. ForText splits text such as "B12" into letters and digits with isABC. IsSame compares
 * coordinates, and ToString prints "[B|12]".
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace SuperExcel.ExcelCore
{
    /// <summary>
    /// 单元格
    /// </summary>
    [System.Serializable]
    public partial class Cell
    {
        /// <summary>
        /// Column number, 1-based; ABC and ToString throw while it is below 1, as after the
        /// parameterless constructor.
        /// </summary>
        private int _x;//x轴下表
        private int _y;//y轴下标

        public Cell()
        {
        }
        /// <summary>
        /// 把字母转换为上标值
        /// </summary>
        /// <param name="columnName">字母</param>
        /// <returns></returns>
        public static int ABCToNum(string columnName)
        {
            // Each letter is a digit 1 to 26 weighted by a power of 26, so "AB" gives 1*26 + 2 =
            // 28; lowercase is accepted through ToUpper, while empty or non-letter text throws.
            int result = 0;
            columnName = columnName.ToUpper();
            if (!Regex.IsMatch(columnName, "^[A-Z]+$"))
                throw new System.Exception("截取数据失败");
            var chars = columnName.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                result += (chars[i] - 'A' + 1) * (int)System.Math.Pow(26, chars.Length - i - 1);
            }

            return result;
        }
        /// <summary>
        /// 把上标转换成字母
        /// </summary>
        /// <param name="index">上标</param>
        /// <returns></returns>
        public static string NumToABC(int index)
        {
            if (index < 1)
                throw new System.Exception("我们从1开始的-_-#");
            List<string> str = new List<string>();
            // Shifting to 0-based makes % 26 give 0 to 25 for A to Z, and the decrement inside the
            // loop repeats this for each digit because there is no zero letter: 27 becomes 26,
            // giving A, then 1 becomes 0, giving A, so "AA".
            index--;
            while (true)
            {
                str.Insert(0, ((char)((index % 26) + 'A')).ToString());
                index = (index - index % 26) / 26;
                if (index <= 0)
                    break;
                index--;
            }
            return string.Join("", str.ToArray());
        }
        public int x { get { return _x; } set { _x = value; } }
        /// <summary>
        /// x轴字符下标
        /// </summary>
        public string ABC { get { return NumToABC(_x); } set { _x = ABCToNum(value); } }
        public int y { get { return _y; } set { _y = value; } }
        public Cell(int x, int y)
        {
            _x = x;
            this.y = y;
        }
        /// <summary>
        /// 判断是否是同一个单元格
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static bool IsSame(Cell a, Cell b)
        {
            // Two nulls count as the same cell, but one null does not.
            if (a == null && b == null)
                return true;
            if ((a == null && b != null) || (a != null && b == null))
                return false;
            if (a.x == b.x && a.y == b.y)
                return true;
            return false;
        }
        /// <summary>
        /// 解析成单元格格式
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static Cell ForText(string text)
        {
            int index = 0;
            // Finds the first non-letter; if there is none, index stays 0 and the whole text is
            // parsed as the row, which fails and yields null.
            for (int i = 0; i < text.Length; i++)
            {
                if (isABC(text[i]))
                    continue;
                index = i;
                break;
            }
            // Column letters are the characters before index, so for "AB3" index is 2, giving "AB"
            // and row "3".
            string x = text[0].ToString();
            for (int i = 1; i < index; i++)
            {
                x += text[i];
            }
            string y = text;
            y = y.Remove(0, index);
            try
            {
                // A row below 1, or text that is not an integer, gives null.
                if (int.Parse(y) >= 1)//这样才是对的
                    return new Cell(x.ToString(), int.Parse(y));
                else return null;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// 判断是否是 ABC
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        public static bool isABC(char a)
        {
            // True only for ASCII A to Z and a to z; the characters between 'Z' and 'a' take the
            // inner else and return false.
            if (a < 'a')
                if (a < 'A')
                    return false;
                else if (a <= 'Z')
                    return true;
                else
                    return false;
            else if (a <= 'z')
                return true;
            else return false;
        }
        public override string ToString()
        {
            return string.Format("[{0}|{1}]", ABC, y.ToString());
        }
    }
}
