/*
 * Computes a file's MD5 digest as an uppercase hexadecimal string, opening the file read-only with
 * shared read access, and returns an empty string if anything fails.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;

namespace BaseLib
{
    public class md5
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string md5_hash(string path)
        {
            // Any failure, such as a missing path or a read error, ends in the catch below and
            // yields an empty string instead of an exception.
            try
            {
                //计算文件的MD5值
                using (FileStream file = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
                    byte[] retVal = md5.ComputeHash(file);
                    // BitConverter writes each digest byte as two uppercase hex digits joined by
                    // dashes, e.g. bytes 0x0A,0x1B give "0A-1B".
                    string path2 = System.BitConverter.ToString(retVal);

                    // Removing the dashes leaves 32 hex characters for the 16-byte digest.
                    path2 = path2.Replace("-", "");

                    return path2;
                }
            }
            catch (Exception ex)
            {
                return "";
            }
        }
    }
}
