namespace SuperExcel.NOPI
{
    /// <summary>
    /// 单元格背景:无 (尚未设置) 与 普通 都是白底
    /// </summary>
    public enum backType
    {
        无,
        浅红背景,
        浅黄背景,
        普通
    }
}
