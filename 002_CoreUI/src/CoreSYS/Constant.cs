namespace Core.SYS
{
    /// <summary>
    /// 常用字体名
    /// </summary>
    public static class Constant
    {
        public const string SourceHanSans = "Source Han Sans";
    }
}
