/*
 * Instance wrappers passing each argument straight to enumOp's enum conversion helpers.
 */
using System.Collections.Generic;
using CoreSYS;






namespace Sky.Script
{
    public class 枚举
    {
        public List<T> 取枚举<T>(T t)
        {
            return enumOp.EnumToList(t);
        }

        public List<string> 枚举转名称<T>(T t)
        {
            return enumOp.EnumToListForString(t);
        }

        /// <summary>
        /// T must be given explicitly; a string argument cannot infer it.
        /// </summary>
        public T 名称转枚举<T>(string 名称)
        {
            return enumOp.TextToEnum<T>(名称);
        }
    }
}
