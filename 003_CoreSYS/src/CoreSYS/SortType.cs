namespace CoreSYS {

    /// <summary>
    /// 文件或文件夹枚举排序类
    /// </summary>
    public enum SortType
    {
        //按名字排序
        /// <summary> 按照名称排序 </summary>
        NameSort = 1,
        //按时间排序
        /// <summary> 按照时间排序 </summary>
        TimeSrot = 2,
        //按传入的文件名顺序排序
        /// <summary> 使用传入的文件名数组的排序 </summary>
        NumSort  = 3,
    };
}
