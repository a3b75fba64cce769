namespace SuperExcel.ExcelCore
{
    /// <summary>
    /// 边框线型 (Excel 的 XlLineStyle 值)
    /// </summary>
    public enum BorderAround
    {
        无 = -4142,
        实线 = 1,
        虚线 = -4115,
        点划线 = 4,
        双点划线 = 5,
        点线 = -4118,
        双线 = -4119,
        斜点划线 = 13
    }

    /// <summary>
    /// 横向对齐 (Excel 的 XlHAlign 值)
    /// </summary>
    public enum XHAlign
    {
        常规 = 1,
        靠左 = -4131,
        居中 = -4108,
        靠右 = -4152,
        填充 = 5,
        两端对齐 = -4130,
        跨列居中 = 7,
        分散对齐 = -4117
    }

    /// <summary>
    /// 纵向对齐 (Excel 的 XlVAlign 值)
    /// </summary>
    public enum XVAlign
    {
        靠上 = -4160,
        居中 = -4108,
        靠下 = -4107,
        两端对齐 = -4130,
        分散对齐 = -4117
    }

    /// <summary>
    /// 颜色 (Excel 调色板的 ColorIndex 值)
    /// </summary>
    public enum ColorIndex
    {
        无 = -4142,
        自动 = -4105,
        黑色 = 1,
        白色 = 2,
        红色 = 3,
        鲜绿 = 4,
        蓝色 = 5,
        黄色 = 6,
        粉红 = 7,
        青绿 = 8,
        深红 = 9,
        绿色 = 10,
        深蓝 = 11,
        深黄 = 12,
        紫罗兰 = 13,
        青色 = 14,
        灰色25 = 15,
        灰色50 = 16
    }

    /// <summary>
    /// 打印页的范围
    /// </summary>
    public enum PageType
    {
        全部,
        页码范围
    }
}
