namespace SuperExcel.MdbCore
{
    /// <summary>
    /// Access 字段类型（失败：读取或识别失败）
    /// </summary>
    public enum ZDType
    {
        失败,
        文本,
        二进制,
        字节,
        整型,
        长整型,
        单精度,
        双精度,
        小数型可设置小数位数,
        日期,
        货币,
        备注,
        OLE对象,
        自动编号
    }

    /// <summary>
    /// DatEngine 打开的数据源类型
    /// </summary>
    public enum DatType
    {
        mdb,
        xls
    }
}
