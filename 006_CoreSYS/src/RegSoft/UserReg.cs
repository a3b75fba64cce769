/*
 * Gets the program's license as an Authorize object, first from a hardware token and otherwise
 * from a license file checked with the embedded RSA public key. GetRegAuthorize opens the token
 * with one password and verifies it with a second. It then reads the token serial into SN and the
 * license data, and closes the token before falling back to the file. The token handle, SN, isGO
 * and Token are shared static state filled in by that call. ISOK reports whether the token's first
 * data byte was nonzero.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using PublicLib;
using PublicLib.Reg;
using RSAExtensions;
using XmlIO = CoreSYS.XmlIO<PublicLib.Reg.Authorize>;

namespace RegSoft
{
    public static class UserReg
    {
        /// <summary>
        /// RSA public key in XML form, used both to decrypt the token's license data and to check
        /// the license file.
        /// </summary>
        private static string XmlPublick = "<RSAParameters><Exponent>AQAB</Exponent><Modulus>y+1NWvy1/WMx/KgSrwqJ2n6cNRuls42dsooNnPuRdNB4wvz90Y/SSmszwYMW6NLYx6OSpuHqp8p0mnsY6Uw6WpdJl/o53ESUl6sldTuHb4XZ2HBBfYFJccbZ0/5sZyrZ/JWE5Cqdqw5loYPwfxbYbUOOFisswlOyiKz8WMPPC4E=</Modulus></RSAParameters>";

        private static string Kye = "46A036ADB5B4E2F392F1E130F4C";
        private static string outKye = "92A619E6D77DD654D71D99FB5A9";
        /// <summary>
        /// Token handle filled by et_OpenToken and passed to every later token call, so it only
        /// holds a usable value between FindToken and CloseToken.
        /// </summary>
        private static IntPtr hSPro = IntPtr.Zero;
        /// <summary>
        /// Set once a token opens, even if verification or reading then fails.
        /// </summary>
        public static bool isGO = false;
        /// <summary>
        /// First byte of the token's data area, written through GetAuthorize's out parameter.
        /// </summary>
        private static int Token = 0;
        public static string SN = "";
        public static bool ISOK
        {
            get { return Token != 0; }
        }
        #region 加密狗验证
        
        public static string GetCode(string ProductCode)
        {
            PublicLib.Reg.MachineCode machineCode = new MachineCode(ProductCode);
            return machineCode.GetCode();
        }
        /// <summary>
        /// Overwrites the license file at Authorize.KyePath with the file the user picks, and
        /// deletes the UserTime file so the new license is read fresh; cancelling the dialog
        /// changes nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void UsingLicense(bool isExit = true)
        {
            OpenFileDialog open = new OpenFileDialog();
            open.Filter = "License.key文件|License.key";
            open.Title = "选择License.key";
            open.ValidateNames = true;
            open.CheckPathExists = true;
            open.CheckFileExists = true;
            if (open.ShowDialog() == DialogResult.Cancel)
                return;
            System.IO.File.Copy(open.FileName, Authorize.KyePath, true);
            File.Delete(UserTime.licePath);
            MessageBox.Show("系统许可证更新完成!", "友情提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            if (isExit)
                Application.Restart();
        }

        /// <summary>
        /// The password is sent as ASCII bytes, and a zero status from the token API means success.
        /// </summary>
        static bool EtVerify(string PassWord)
        {
            byte[] buf = Encoding.ASCII.GetBytes(PassWord);
            uint a = ET99Tools.ET99_API.et_Verify(hSPro, 0, buf);
            if (a == 0)
                return true;
            else return false;
        }

        /// <summary>
        /// The loop returns on its first pass, so it acts as a plain check that the open call
        /// returned zero.
        /// </summary>
        static bool FindToken(string PassWord)
        {
            byte[] buf = Encoding.ASCII.GetBytes(PassWord);
            uint a = ET99Tools.ET99_API.et_OpenToken(ref hSPro, buf, 1);
            while (a == 0)
            {
                return true;
            }
            return false;
        }

        static bool CloseToken()
        {
            uint a = ET99Tools.ET99_API.et_CloseToken(hSPro);
            if (a == 0)
                return true;
            return false;
        }

        /// <summary>
        /// The token data starts with a 5-byte header: byte 0 goes to Cout, and bytes 1 to 4 form
        /// an Int32 length in machine byte order. The encrypted license then follows from offset 5
        /// and is read in 50-byte blocks, the last one shortened. Any failed read returns null.
        /// </summary>
        static Authorize GetAuthorize(out int Cout)
        {
            Cout = 0;
            byte[] buf = new byte[5];
            uint a = ET99Tools.ET99_API.et_Read(hSPro, 0, buf.Length, buf);
            if (a != 0)
                return null;
            Cout = buf[0]; byte[] t = new byte[4]; int count;
            for (int i = 0; i < 4; i++)
            {
                t[i] = buf[i+1];
            }
            count = BitConverter.ToInt32(t, 0);
            List<byte> lpubkey = new List<byte>();


            for (int j = 0; ; j++)
            {
                bool last = false;
                buf = new byte[50];
                if ((j*50)>count)
                {
                    buf = new byte[50-((j * 50)-count)];
                    last = true;
                }
                if (ET99Tools.ET99_API.et_Read(hSPro, (ushort)(5+(j * 50)), buf.Length, buf) != 0)
                    return null;
                lpubkey.AddRange(buf);
                if (last)
                    break;
            }
            
            // The gathered bytes are decrypted with the public key, and the resulting XML is
            // turned into an Authorize.
            SkyRSA rsa = new SkyRSA();
            rsa.FromXmlString(XmlPublick);
            string xml = rsa.DecryptByPublicKey(lpubkey.ToArray());

            return XmlIO.XmlToObjText(xml);
        }

        /// <summary>
        /// Joins the decimal values of the 8 serial bytes with no separator, so bytes 1 and 23 give
        /// "123"; returns "" if the read fails.
        /// </summary>
        private static string GetToken()
        {
            byte[] title = new byte[8];
            uint a = ET99Tools.ET99_API.et_GetSN(hSPro, title);
            if (a != 0)
                return "";
            string value = "";
            for (int i = 0; i < 8; i++)
            {
                value += string.Format("{0}", title[i]);
            }
            return value;
        }
        /// <summary>
        /// Steps must run in order: open, verify, read, close. CloseToken runs only after a
        /// successful open, and a null result from the token leads to the license file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Authorize GetRegAuthorize()
        {
            Authorize delegateToken;
            if (FindToken(Kye))
            {
                isGO = true;
                delegateToken = null;
                if (EtVerify(outKye))
                {
                    SN = GetToken();
                    delegateToken = GetAuthorize(out Token);
                }
                CloseToken();
            }
            else
            {
                delegateToken = null;
            }
            if (delegateToken != null)
                return delegateToken;
            return GetNoneGuPro();
        }
        #endregion
        #region 普通授权验证

        private static Authorize GetNoneGuPro()
        {
            return Authorize.ForRSAOBJ(XmlPublick, Authorize.KyePath);
        }
        #endregion
    }
}
