/*
 * Hashes a string with MD5 and returns the digest as uppercase hex; the salted overload appends
 * the salt in braces and hashes through the unsalted one, but returns the input unhashed when the
 * salt is null.
 */
using System.Security.Cryptography;
using System.Text;
using System;
namespace CoreSYS
{
    public class MD5Op
    {
        /// <summary>
        /// MD5加密
        /// </summary>
        /// <param name="rawPass">字符串</param>
        /// <returns>MD5字符串</returns>
        public static string MD5Encoding(string rawPass)
        {
            byte[] md5Array;
            StringBuilder md5Builder;
            MD5 md5 = System.Security.Cryptography.MD5.Create();
            md5Array =md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(rawPass));
            md5Builder = new StringBuilder();
            // Each of the 16 digest bytes becomes two hex digits, giving 32 characters; for
            // example, 0x0A becomes "0a".
            foreach (byte md5Byte in md5Array)
                md5Builder.Append(md5Byte.ToString("x2"));
            return md5Builder.ToString().ToUpper();
        }
        /// <summary>
        /// MD5加密
        /// </summary>
        /// <param name="rawPass">字符串</param>
        /// <param name="salt">加密盐,空则返回原字符串</param>
        /// <returns>MD5字符串</returns>
        public static string MD5Encoding(string rawPass, object salt)
        {
            // A null salt skips hashing entirely.
            if (salt == null)
                return rawPass;
            else
                return MD5Encoding(rawPass + "{" + salt.ToString() + "}");
        }
    }
}
