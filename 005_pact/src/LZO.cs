/*
 * Converts between raw bytes, LZO-compressed bytes and text. Compress and Out(byte[]) both go
 * through the one static Compressor, and CompressText and Out(string) add text encoding and Base64
 * on top of them, so the two string methods undo each other when both use the same encoding.
 * ByteToText and TextToByte form a second round trip: they pack bytes two per char behind a
 * one-char parity header, using charToByte and byteToChar.
 */
using CoreSYS;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.CompilerServices;

using Localization;
using Strings = Localization.Strings;
using Simplicit.Net.Lzo;

namespace pact
{
    public class LZO
    {

        /// <summary>
        /// Every compress and decompress call in this class goes through this one static instance,
        /// so replacing it changes behaviour for all callers at once.
        /// </summary>
        public static LZOCompressor Compressor = new LZOCompressor();
        
        /// <summary>
        /// LZO 压缩
        /// </summary>
        /// <param name="byts"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] Compress(byte[] byts)
        {
            return Compressor.Compress(byts);
        }

        /// <summary>
        /// LZO 解压缩
        /// </summary>
        /// <param name="byts"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] Out(byte[] byts)
        {
            return Compressor.Decompress(byts);
        }


        /// <summary>
        /// 文本加码
        /// </summary>
        /// <param name="txt"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string CompressText(string txt)
        {
            // Text is turned into bytes with the encoding named by Strings.RyCa95T37(442).
            // Out(string) uses the same call, which is what lets the round trip give back the
            // original text.
            byte[] b = System.Text.Encoding.GetEncoding(Strings.RyCa95T37(442)).GetBytes(txt);
            byte[] R2 = Compress(b);
            return System.Convert.ToBase64String(R2);
        }

        /// <summary>
        /// 文本转码
        /// </summary>
        /// <param name="txt"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string Out(string txt)
        {
            byte[] b = System.Convert.FromBase64String(txt);
            byte[] R2 = Out(b);
            return System.Text.Encoding.GetEncoding(Strings.RyCa95T37(442)).GetString(R2);
        }


        /// <summary>
        /// char 转 字节
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] charToByte(char c)
        {
            byte[] b = new byte[2];
            // The high byte comes first, so c = 0x4142 gives b[0] = 0x41 and b[1] = 0x42.
            // byteToChar reads them back in the same order.
            b[0] = (byte)((c & 0xff00) >> 8);
            b[1] = (byte)(c & 0xff);
            return b;
        }

        /// <summary>
        /// 双字节 转 char
        /// </summary>
        /// <param name="b"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static char byteToChar(byte[] b)
        {
            // The array needs at least two elements; any after the second are ignored.
            char c = (char)(((b[0] & 0xFF) << 8) | (b[1] & 0xFF));
            return c;
        }


        /// <summary>
        /// 字节转码
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ByteToText(byte[] c)
        {
            List<char> b = new List<char>();
            // The header char records whether the input length is odd. The last char always holds
            // two bytes, so TextToByte needs this to tell whether the second byte is padding.
            if (c.Length % 2 != 1)
                b.Add('0');
            else
                b.Add('1');

            for (int o = 0; o < c.Length; o += 2)
            {
                byte[] R = new byte[2];
                R[0] = c[o];
                // On an odd length the last pair keeps R[1] at zero, so {0x41,0x42,0x43} becomes
                // '1', 0x4142, 0x4300.
                if (o + 1 < c.Length)
                    R[1] = c[o + 1];
                b.Add(byteToChar(R));
            }
            return new string(b.ToArray());
        }


        /// <summary>
        /// 字节转码
        /// </summary>
        /// <param name="txt"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<byte> TextToByte(string txt)
        {
            // txt[0] is the parity header written by ByteToText. An empty string throws here,
            // while "0" gives an empty list.
            char h = txt[0];
            List<byte> Re = new List<byte>();
            for (int i = 1; i < txt.Length; i++)
            {
                byte[] temp = charToByte(txt[i]);
                if (i != txt.Length - 1)
                {
                    Re.AddRange(temp);
                }
                else
                {
                    //结尾
                    if (h == '0')
                        Re.AddRange(temp);
                    else
                        Re.Add(temp[0]);
                }

            }
            return Re;
        }


        /// <summary>
        /// 二进制转文本
        /// </summary>
        /// <param name="byts"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string bitTOtxt(byte[] byts) { return System.Convert.ToBase64String(byts); }


        /// <summary>
        /// 文本转二进制
        /// </summary>
        /// <param name="txt"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] txtTObit(string txt) { return System.Convert.FromBase64String(txt); }

    }
}
