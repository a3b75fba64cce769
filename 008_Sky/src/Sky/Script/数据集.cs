/*
 * Remotable tree node that holds string values in 内容 and child nodes in 子项, with an unlimited
 * remoting lease and a ToString that shows how many values it holds.
 */
using Polling;
using System;

namespace Sky.Script
{
    /// <summary>
    /// 用户变量集
    /// </summary>
    public class 数据集 : MarshalByRefObject
    {
        /// <summary>
        /// 主表第一个变量
        /// </summary>
        public System.Collections.Generic.List<string> 内容;

        /// <summary>
        /// The constructor does not create this list, so it stays null until a caller assigns one.
        /// </summary>
        public System.Collections.Generic.List<数据集> 子项;

        /// <summary>
        /// 用户变量集初始化
        /// </summary>
        public 数据集()
        {
            内容 = new System.Collections.Generic.List<string>();
        }

        /// <summary>
        /// 获取远程服务对象
        /// </summary>
        public override object InitializeLifetimeService() { return null; }

        /// <summary>
        /// 输出显示内容
        /// </summary>
        public override string ToString()
        {
            // For example, three strings in 内容 display as 项目3.
            return string.Format("项目{0}", this.内容.Count);
        }
    }
}
