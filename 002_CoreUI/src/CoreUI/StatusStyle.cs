using System;

namespace CoreUI
{
    /// <summary>
    /// 底部状态栏样式
    /// </summary>
    [Serializable]
    public class StatusStyle
    {
        public double Opacity;          //透明度
        public PELVILIAFont Font;       //字体
        public ARGB BackColor;          //背景色
        public ARGB FontColor;          //文字颜色

        public StatusStyle(double opacity, PELVILIAFont font, ARGB backColor, ARGB fontColor)
        {
            Opacity = opacity;
            Font = font;
            BackColor = backColor;
            FontColor = fontColor;
        }
    }
}
