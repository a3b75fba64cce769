/*
 * Holds font settings for cell text (colour, bold, name, underline, italic, strikethrough and
 * size) as public serializable fields. The one constructor has optional arguments for every field,
 * so callers name only the settings that differ from the defaults: font 宋体, size 12, ColorIndex.黑色
 * and no styling.
 */
namespace SuperExcel.ExcelCore
{
    /// <summary>
    /// 字体配置
    /// </summary>
    [System.Serializable]
    public class FontX
    {
        public ColorIndex ColorIndex = ColorIndex.黑色;
        public bool Bold;
        public string Name;
        public bool Underline;
        public bool Italic;
        public bool Strikethrough;
        public int Size = 12;
        /// <summary>
        /// 创建字体配置
        /// </summary>
        /// <param name="Name">字体名字</param>
        /// <param name="Size">字体大小</param>
        /// <param name="Underline">是否有下划横</param>
        /// <param name="Bold">是否是粗体</param>
        /// <param name="ColorIndex">字体颜色</param>
        /// <param name="Italic">是否是斜体</param>
        /// <param name="Strikethrough">是否有删除线</param>
        public FontX(string Name = "宋体", int Size = 12, bool Underline = false, bool Bold = false, ColorIndex ColorIndex = ColorIndex.黑色, bool Italic = false, bool Strikethrough = false)
        {
            // The field initializers on Size and ColorIndex are overwritten here, so the parameter
            // defaults are what take effect.
            this.Size = Size;
            this.Underline = Underline;
            this.Italic = Italic;
            this.Bold = Bold;
            this.ColorIndex = ColorIndex;
            this.Name = Name;
            this.Strikethrough = Strikethrough;
        }
    }
}
