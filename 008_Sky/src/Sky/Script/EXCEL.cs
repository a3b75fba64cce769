using NPOI.HSSF.Util;
using NPOI.SS.UserModel;

namespace Sky.Script.EXCEL
{
    /// <summary>
    /// 颜色：工作簿调色板的颜色序号（NPOI 的 HSSFColor 序号）
    /// </summary>
    public enum 颜色 : short
    {
        黑色 = HSSFColor.Black.Index,
        白色 = HSSFColor.White.Index,
        红色 = HSSFColor.Red.Index,
        鲜绿 = HSSFColor.BrightGreen.Index,
        蓝色 = HSSFColor.Blue.Index,
        黄色 = HSSFColor.Yellow.Index,
        粉红 = HSSFColor.Pink.Index,
        青绿 = HSSFColor.Turquoise.Index,
        深红 = HSSFColor.DarkRed.Index,
        绿色 = HSSFColor.Green.Index,
        深蓝 = HSSFColor.DarkBlue.Index,
        深黄 = HSSFColor.DarkYellow.Index,
        紫罗兰 = HSSFColor.Violet.Index,
        青色 = HSSFColor.Teal.Index,
        灰色25 = HSSFColor.Grey25Percent.Index,
        灰色50 = HSSFColor.Grey50Percent.Index,
        天蓝 = HSSFColor.SkyBlue.Index,
        浅青绿 = HSSFColor.LightTurquoise.Index,
        浅绿 = HSSFColor.LightGreen.Index,
        浅黄 = HSSFColor.LightYellow.Index,
        淡蓝 = HSSFColor.PaleBlue.Index,
        玫瑰红 = HSSFColor.Rose.Index,
        淡紫 = HSSFColor.Lavender.Index,
        茶色 = HSSFColor.Tan.Index,
        浅蓝 = HSSFColor.LightBlue.Index,
        水绿色 = HSSFColor.Aqua.Index,
        酸橙色 = HSSFColor.Lime.Index,
        金色 = HSSFColor.Gold.Index,
        浅橙色 = HSSFColor.LightOrange.Index,
        橙色 = HSSFColor.Orange.Index,
        蓝灰 = HSSFColor.BlueGrey.Index,
        灰色40 = HSSFColor.Grey40Percent.Index,
        深青 = HSSFColor.DarkTeal.Index,
        海绿 = HSSFColor.SeaGreen.Index,
        深绿 = HSSFColor.DarkGreen.Index,
        橄榄色 = HSSFColor.OliveGreen.Index,
        褐色 = HSSFColor.Brown.Index,
        梅红 = HSSFColor.Plum.Index,
        靛蓝 = HSSFColor.Indigo.Index,
        灰色80 = HSSFColor.Grey80Percent.Index,
        自动 = HSSFColor.Automatic.Index
    }

    /// <summary>
    /// 边框样式（NPOI 的 BorderStyle）
    /// </summary>
    public enum 样式 : short
    {
        无 = (short)BorderStyle.None,
        细线 = (short)BorderStyle.Thin,
        中线 = (short)BorderStyle.Medium,
        虚线 = (short)BorderStyle.Dashed,
        点线 = (short)BorderStyle.Dotted,
        粗线 = (short)BorderStyle.Thick,
        双线 = (short)BorderStyle.Double,
        细点线 = (short)BorderStyle.Hair,
        中虚线 = (short)BorderStyle.MediumDashed,
        点划线 = (short)BorderStyle.DashDot,
        中点划线 = (short)BorderStyle.MediumDashDot,
        双点划线 = (short)BorderStyle.DashDotDot,
        中双点划线 = (short)BorderStyle.MediumDashDotDot,
        斜点划线 = (short)BorderStyle.SlantedDashDot
    }

    /// <summary>
    /// 水平对齐（NPOI 的 HorizontalAlignment）
    /// </summary>
    public enum 水平 : short
    {
        常规 = (short)HorizontalAlignment.General,
        靠左 = (short)HorizontalAlignment.Left,
        居中 = (short)HorizontalAlignment.Center,
        靠右 = (short)HorizontalAlignment.Right,
        填充 = (short)HorizontalAlignment.Fill,
        两端对齐 = (short)HorizontalAlignment.Justify,
        跨列居中 = (short)HorizontalAlignment.CenterSelection,
        分散对齐 = (short)HorizontalAlignment.Distributed
    }

    /// <summary>
    /// 垂直对齐（NPOI 的 VerticalAlignment）
    /// </summary>
    public enum 垂直 : short
    {
        靠上 = (short)VerticalAlignment.Top,
        居中 = (short)VerticalAlignment.Center,
        靠下 = (short)VerticalAlignment.Bottom,
        两端对齐 = (short)VerticalAlignment.Justify,
        分散对齐 = (short)VerticalAlignment.Distributed
    }
}
