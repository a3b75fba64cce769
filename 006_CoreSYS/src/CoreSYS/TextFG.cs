namespace CoreSYS
{
    /// <summary>
    /// 文本分割
    /// </summary>
    public class TextFG
    {
        public static void 汉字与字母(string code, out string 汉字, out string 字母)
        {
            汉字 = code;
            字母 = "";
            for (int i = 0; i < code.Length; i++)
            {
                var c = code[i].ToString();
                if (TextYZ.Character(c))
                {
                    // Splits at the first character TextYZ.Character accepts; if none matches,
                    // the Chinese part holds the whole string.
                    汉字 = code.Substring(0, i);
                    字母 = code.Substring(i, code.Length - i);
                    break;
                }
            }
        }
    }
}
