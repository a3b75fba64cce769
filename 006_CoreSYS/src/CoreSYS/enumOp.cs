using System;
using System.Collections.Generic;
using System.Linq;

namespace CoreSYS
{
    /// <summary>
    /// 枚举与列表、名称的转换
    /// </summary>
    public static class enumOp
    {
        /// <summary> 枚举 t 所属类型的全部值 </summary>
        public static List<T> EnumToList<T>(T t)
        {
            return Enum.GetValues(t.GetType()).Cast<T>().ToList();
        }

        /// <summary> 枚举 t 所属类型的全部名称 </summary>
        public static List<string> EnumToListForString<T>(T t)
        {
            return Enum.GetNames(t.GetType()).ToList();
        }

        /// <summary> 按名称取枚举值，名称不在枚举中时抛出 ArgumentException </summary>
        public static T TextToEnum<T>(string text)
        {
            return (T)Enum.Parse(typeof(T), text);
        }
    }
}
