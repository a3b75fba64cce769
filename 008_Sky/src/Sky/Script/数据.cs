/*
 * Abstract remotable data source that returns a string, a list, a list of lists or a 数据集 for a tag
 * or path; returning null from InitializeLifetimeService gives remote references an unlimited
 * lease.
 */
using Polling;
using System;

namespace Sky.Script
{
    public abstract class 数据 : MarshalByRefObject
    {
        public abstract System.Collections.Generic.List<System.Collections.Generic.List<string>> 取3(string 子子表数据标签);
        public abstract System.Collections.Generic.List<string> 取2(string 子表数据标签);
        public abstract string 取1(string 主表数据标签);
        public abstract 数据集 取数据集(string 表项路径);

        /// <summary>
        /// 获取远程服务对象
        /// </summary>
        public override object InitializeLifetimeService() { return null; }
    }
}
