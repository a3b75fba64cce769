using System;
using System.Collections.Generic;
using CoreSYS;

namespace CoreNet {
	/// <summary>
	/// 网页数据
	/// </summary>
	public class PostOp {
		/// <summary>
		/// 数据
		/// </summary>
		public List<PostDat> dat = new List<PostDat>();

		/// <summary>
		/// 添加数据（直接添加）
		/// </summary>
		/// <param name="name"></param>
        /// <param name="value"></param>
        public void Add(string name, string value) {
            dat.Add(new PostDat(name, value));
        }

        /// <summary>
        /// 添加数据（带参数：Name=Value）
        /// </summary>
        /// <param name="text"></param>
        public bool Add(string text) {
            // Exactly one '=' is required, so "a=b=c" and "a" both return false and add nothing,
            // while "=x" adds a pair with an empty name.
            string[] dat;

            dat = text.Split('=');
            if (dat.Length == 2) {
                Add(dat[0], dat[1]);
                return true;
            }
            return false;
        }

		/// <summary>
		/// 进行排序
		/// </summary>
		public void Sort() {
			// The comparison is culture-sensitive, a null name throws, and List.Sort is unstable,
			// so pairs with equal names may swap order.
			dat.Sort(
				(a, b) => {
					return a.name.CompareTo(b.name);
				}
			);
		}

		/// <summary>
		/// 返回字符串
		/// </summary>
		/// <returns></returns>
        public override string ToString() {
            string str;

            str = "";

            // Names and values are joined as stored with no URL encoding, and '&' goes only
            // between pairs, so an empty list gives "".
            for (int n = 0; n < dat.Count; n++) {
                PostDat data;

                data = dat[n];

                str += data.name + "=" + data.value;
                if (n < dat.Count - 1) {
                    str += "&";
                }
            }
            return str;
        }

		/// <summary>
		/// 返回字符串
		/// </summary>
		/// <returns></returns>
		public string ToString(string onName) {
            string str;

            str = "";

            for (int n = 0; n < dat.Count; n++) {
                PostDat data;

                data = dat[n];

                if (onName != data.name) continue;

                str += data.name + "=" + data.value;
                // This checks the position in the whole list, not among matches, so a trailing '&'
                // is removed below.
                if (n < dat.Count - 1) {
                    str += "&";
                }
            }
            if (str.Length > 0 && str[str.Length - 1] == '&') {
                str = str.Substring(0, str.Length - 1);
            }
            return str;
        }

        /// <summary>
        /// 返回MD5字符串（小写，32字节）
        /// </summary>
        /// <returns></returns>
        public string ToMD5(string Append = "", string onName = "") {
            // An empty onName signs every pair; a name signs only the pairs of that name.
            return MD5Op.MD5Encoding((onName == "" ? ToString() : ToString(onName)) + Append);
        }
	}
}
