using NPOI.SS.UserModel;

namespace Sky.Script
{
    public partial class FontObj
    {
        FontSuperScript typeOffset;

        /// <summary>
        /// 新建字体的上下标：普通
        /// </summary>
        void initTypeOffset()
        {
            typeOffset = FontSuperScript.None;
        }

        /// <summary>
        /// 取工作簿中名称、字号、下划线、颜色相同的字体（先查 np.FontCach），没有就新建并放入缓存
        /// </summary>
        public FontObj(string fontName, double fontSize, bool underline, short color, NxOp np)
        {
            initTypeOffset();
            FontDat d = new FontDat();
            d.Boldweight = (short)FontBoldWeight.Normal;
            d.Color = color;
            d.FontHeight = fontSize * 20;
            d.FontHeightInPoints = (short)fontSize;
            d.FontName = fontName;
            d.TypeOffset = typeOffset;
            d.Underline = underline ? FontUnderlineType.Single : FontUnderlineType.None;
            foreach (FontDat f in np.FontCach)
            {
                if (f.isEar(d))
                {
                    font = f.font;
                    return;
                }
            }
            d.CreateFont(np);
            np.FontCach.Add(d);
            font = d.font;
        }
    }
}
