namespace CoreNet {
	/// <summary>
	/// 网站发送数据
	/// </summary>
	public class PostDat {
		/// <summary>
		/// 参数名
		/// </summary>
		public string name;
		/// <summary>
		/// 参数值
		/// </summary>
		public string value;

		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="name"></param>
		/// <param name="value"></param>
        public PostDat(string name, string value) {
            // Neither argument is checked, so null or empty names are kept as given.
            this.name = name;
            this.value = value;
        }

        /// <summary>
        /// 输出参数、值的对应关系
        /// </summary>
        /// <returns></returns>
        public override string ToString() {
            // This text is for display only and is never the request format.
            return string.Format("参数:{0}\r\n值   :{1}", name, value);
        }
	}
}
