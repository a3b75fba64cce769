using System;
using System.Collections.Generic;
using System.Numerics;
using System.Text;
using System.Xml;

namespace RSAExtensions
{
    /// <summary>
    /// 授权文件用的 RSA：私钥加密 (签发)，公钥解密 (校验)。文本按 UTF-8 分块，每块按 PKCS#1 v1.5 类型 1 填充
    /// </summary>
    public class SkyRSA
    {
        BigInteger modulus, exponent, d;
        int size;

        /// <summary> 读入 XML 密钥 (Modulus、Exponent，签发时还有 D) </summary>
        public void FromXmlString(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            modulus = ReadNumber(doc, "Modulus", out size);
            exponent = ReadNumber(doc, "Exponent", out _);
            d = ReadNumber(doc, "D", out _);
        }

        public byte[] EncryptByPrivateKey(string text)
        {
            byte[] data = Encoding.UTF8.GetBytes(text);
            List<byte> ret = new List<byte>();
            for (int i = 0; i < data.Length; i += size - 11)
            {
                int len = Math.Min(size - 11, data.Length - i);
                byte[] block = new byte[size];
                block[1] = 1;
                for (int j = 2; j < size - len - 1; j++)
                {
                    block[j] = 0xFF;
                }
                Array.Copy(data, i, block, size - len, len);
                ret.AddRange(ToBytes(BigInteger.ModPow(ToNumber(block), d, modulus)));
            }
            return ret.ToArray();
        }

        /// <summary> 用公钥解密；不是对应私钥签发的数据得到空字符串 </summary>
        public string DecryptByPublicKey(byte[] data)
        {
            if (data.Length == 0 || data.Length % size != 0)
            {
                return "";
            }
            List<byte> ret = new List<byte>();
            for (int i = 0; i < data.Length; i += size)
            {
                byte[] part = new byte[size];
                Array.Copy(data, i, part, 0, size);
                byte[] block = ToBytes(BigInteger.ModPow(ToNumber(part), exponent, modulus));
                int j = 2;
                while (j < size && block[j] == 0xFF)
                {
                    j++;
                }
                if (block[0] != 0 || block[1] != 1 || j < 10 || j == size || block[j] != 0)
                {
                    return "";
                }
                for (j++; j < size; j++)
                {
                    ret.Add(block[j]);
                }
            }
            return Encoding.UTF8.GetString(ret.ToArray());
        }

        static BigInteger ReadNumber(XmlDocument doc, string name, out int length)
        {
            XmlNodeList nodes = doc.GetElementsByTagName(name);
            byte[] bytes = nodes.Count == 0 ? new byte[0] : Convert.FromBase64String(nodes[0].InnerText);
            length = bytes.Length;
            return ToNumber(bytes);
        }

        /// <summary> 大端字节 → 非负整数 </summary>
        static BigInteger ToNumber(byte[] bigEndian)
        {
            byte[] little = new byte[bigEndian.Length + 1];
            for (int i = 0; i < bigEndian.Length; i++)
            {
                little[i] = bigEndian[bigEndian.Length - 1 - i];
            }
            return new BigInteger(little);
        }

        /// <summary> 非负整数 → 密钥长度的大端字节 </summary>
        byte[] ToBytes(BigInteger value)
        {
            byte[] little = value.ToByteArray();
            byte[] ret = new byte[size];
            for (int i = 0; i < little.Length && i < size; i++)
            {
                ret[size - 1 - i] = little[i];
            }
            return ret;
        }
    }
}
