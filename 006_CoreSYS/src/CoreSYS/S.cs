using System.Linq;
using System.Text;


namespace CoreSYS
{
    /// <summary>
    /// String操作
    /// </summary>
    public class S
    {
        /// <summary>
        /// Sring操作
        /// </summary>
        protected StringBuilder Builder;

        /// <summary>
        /// 构造函数
        /// </summary>
        public S()
        {
            this.Builder = new StringBuilder();
        }

        /// <summary>
        /// 类型转换
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static implicit operator S(string value)
        {
            // A null string converts to a null S, not an empty S.
            if (value == null) return null;
            var e = new S();
            e.Builder.Append(value);
            return e;
        }

        /// <summary>
        /// 类型转换
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static implicit operator string(S value)
        {
            // A null S converts to null, matching the string-to-S conversion.
            if (value == null) return null;
            return value.ToString();
        }

        /// <summary>
        /// 返回以Sring类型返回的this
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return this.Builder.ToString();
        }

        /// <summary>
        /// 连接字符串
        /// </summary>
        /// <param name="self"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static S operator +(S self, string value)
        {
            // Appends to self and returns the same object, so s = s + x changes every reference to
            // that S; a null left operand throws.
            self.Builder.Append(value);
            return self;
        }

        /// <summary>
        /// 连接字符串
        /// </summary>
        /// <param name="self"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static S operator +(S self, object value)
        {
            self.Builder.Append(value);
            return self;
        }
    }
}
