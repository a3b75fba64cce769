namespace PublicLib
{
    /// <summary>
    /// 帮助列表的一项：显示文本 Text 与其后的编码 value（可无）
    /// </summary>
    [System.Serializable]
    public class HelpTextDat
    {
        public string Text;
        public string value;

        public HelpTextDat()
        {
        }

        public HelpTextDat(string text)
        {
            Text = text;
        }

        public HelpTextDat(string text, string value)
        {
            Text = text;
            this.value = value;
        }

        /// <summary>
        /// 列表中显示的行，含编码时为 "文本 编码"
        /// </summary>
        public override string ToString()
        {
            return string.IsNullOrEmpty(value) ? Text : Text + " " + value;
        }

        /// <summary>
        /// 输入的文本是否出现在此项中（空文本匹配全部）
        /// </summary>
        public bool Find(string text)
        {
            return string.IsNullOrEmpty(text) || ToString().Contains(text);
        }
    }
}
