/*
 * Builds a machine code from the value returned by CoreSYS.IO.Steep.GetDiskCode. GetCode passes
 * that value and a fixed key to MixStrings, which uses FoldChar to turn each summed character code
 * into a digit or letter, then interleaves the folded characters with the original ones. The other
 * helpers read hardware identifiers through WMI (System.Management), and GetCode does not call
 * them. Neither constructor stores anything, so instances keep no state between calls.
 */
using System.Management;
using System.Security.Cryptography;

namespace PublicLib.Reg
{
    /// <summary>
    /// 获取机器码
    /// </summary>
    public partial class MachineCode
    {
        /// <summary>
        /// 无参构造方法
        /// </summary>
        public MachineCode()
        {
        }
        /// <summary>
        /// 带机器码的构造方法
        /// </summary>
        /// <param name="code">机器码</param>
        public MachineCode(string code)
        {
        }
        /// <summary>
        /// 获取机器码
        /// </summary>
        /// <returns>机器码字符串加密后的字符串</returns>
        public string GetCode()
        {
            string str = CoreSYS.IO.Steep.GetDiskCode().ToString();
            string str1 = "";
            string key = "a12345s";
            string str3 = this.MixStrings(str, key);
            // MixStrings returns one character per input character, so str3 and str have equal
            // length and each step appends a folded character followed by its original. For
            // example, a disk code of "12" gives str3 = "ba" and the result "b1a2".
            for (int i = 0; i < str3.Length; i++)
            {
                str1 = str1 + str3[i];
                if (i < str.Length)
                {
                    str1 = str1 + str[i];
                }
            }
            return str1;
        }
        /// <summary>
        /// 2个字符串相加
        /// </summary>
        /// <param name="str1">字符串1</param>
        /// <param name="str2">字符串2</param>
        /// <returns>返回2个字符串相加的结果</returns>
        private string MixStrings(string str1, string str2)
        {
            string str = "";
            int num = 0;
            for (int i = 0; i < str1.Length; i++)
            {
                if (num >= str2.Length)
                {
                    num = 0;
                }
                // The character code is added to the key character at index num. With key
                // "a12345s", num is 0 here, so the key character is 'a' (97). For example, '1'
                // (49) + 97 = 146, and FoldChar turns that into 'b'.
                int num3 = str1[i] + str2[num];
                str = str + this.FoldChar(num3);
            }
            return str;
        }
        /// <summary>
        /// 循环字符替换
        /// </summary>
        /// <param name="i">修改后的字符</param>
        /// <returns>替换后的字符</returns>
        private char FoldChar(int i)
        {
            // Reflects a code out of each gap around '0'-'9', 'A'-'Z' and 'a'-'z' by mirroring it
            // across the gap's edge, then recurses until the code lands inside one of those
            // ranges. For example, 146 becomes 122 - 24 = 98 ('b'), and 45 becomes 48 + 3 = 51
            // ('3').
            bool flag = true;
            if (i < 48)
            {
                i = 48 + (48 - i);
                flag = false;
            }
            if (i > 57 && i < 65)
            {
                i = 65 + (65 - i);
                flag = false;
            }
            if (i > 90 && i < 97)
            {
                i = 97 + (97 - i);
                flag = false;
            }
            if (i > 122)
            {
                i = 122 - (i - 122);
                flag = false;
            }
            if (flag)
            {
                return (char)i;
            }
            return this.FoldChar(i);
        }
        /// <summary>
        /// 2个字符串相加
        /// </summary>
        /// <param name="str1">字符串1</param>
        /// <param name="str2">字符串2</param>
        /// <returns>返回2个字符串相加的结果</returns>
        private string AddStrings(string str1, string str2)
        {
            string str = "";
            for (int i = 0; i < str1.Length; i++)
            {
                if (i < str2.Length)
                {
                    // The code sum is reduced modulo 26 only when it exceeds 26, then offset by
                    // 64. For example, 'A' + 'A' = 130, and 130 % 26 = 0 gives '@'. A sum of
                    // exactly 26 gives 'Z'. Characters of str1 beyond the length of str2 are
                    // dropped.
                    int a = str1[i] + str2[i];
                    if (a > 26)
                    {
                        a = a % 0x1a;
                    }
                    a += 0x40;
                    str = str + (char)a;
                }
            }
            return str;
        }
        /// <summary>
        /// 获取系统信息
        /// </summary>
        /// <returns>返回系统信息</returns>
        private string GetSoundDeviceId()
        {
            string str = "";
            using (ManagementClass class2 = new ManagementClass("Win32_SoundDevice"))
            {
                using (ManagementObjectCollection.ManagementObjectEnumerator enumerator = class2.GetInstances().GetEnumerator())
                {
                    // Only the first sound device is read, and the method returns an empty string
                    // when there is none.
                    if (enumerator.MoveNext())
                    {
                        ManagementObject current = (ManagementObject)enumerator.Current;
                        str = str + current.Properties["HardwareID"].Value.ToString();
                        current.Dispose();
                        return str;
                    }
                }
            }
            return str;
        }
        /// <summary>
        /// 获取电脑硬盘ID
        /// </summary>
        /// <returns>返回硬盘ID</returns>
        public static string GetHDid()
        {
            ManagementClass class2 = new ManagementClass("Win32_DiskDrive");
            ManagementObjectCollection instances = class2.GetInstances();
            string str = null;
            // Stops at the first drive with a non-empty serial. Otherwise the result is the last
            // drive's value, which may be null or empty, and it is null when there are no drives.
            foreach (ManagementObject obj2 in instances)
            {
                object value = obj2.Properties["SerialNumber"].Value;
                str = value == null ? null : value.ToString();
                if (str != null && str.Length != 0)
                {
                    break;
                }
            }
            return str;
        }
        /// <summary>
        /// 获取设备的唯一性ID值
        /// </summary>
        /// <returns>返回设备的唯一性ID值</returns>
        private string GetProcessorId()
        {
            string str = "";
            using (ManagementClass class2 = new ManagementClass("win32_processor"))
            {
                foreach (ManagementObject obj2 in class2.GetInstances())
                {
                    // Concatenates the ProcessorId of every processor whose IsHyperThreadCapable
                    // flag is true, so the result is empty if no processor reports that
                    // capability.
                    if ((bool)obj2["IsHyperThreadCapable"])
                    {
                        str = str + obj2["ProcessorId"].ToString();
                    }
                    obj2.Dispose();
                }
            }
            return str;
        }
    }
}
