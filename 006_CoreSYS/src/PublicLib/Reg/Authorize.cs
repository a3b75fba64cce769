/*
 * Holds one license record and checks it against this machine. A record is serialized to XML and
 * encrypted with an RSA private key into a file by SaveLicense or GetLicense, and ForRSAOBJ reads
 * such a file back with the public key. IsReg checks the record's module list, machine code, trial
 * flag and dates, and stores the product ID it checked. initKey then starts a background thread,
 * KeyYZ, that uses that stored ID to re-check a freshly loaded record every 3.5 seconds. After
 * three failed checks it shows the key dialog on the UI thread.
 */
using System;
using System.Windows.Forms;
using System.IO;
using CoreSYS;
using System.Linq;
using RegSoft;
using System.Threading;


namespace PublicLib.Reg
{
    /// <summary>
    /// 授权信息
    /// </summary>
    [Serializable]
    public class Authorize
    {
        #region 文件
        /// <summary>
        /// Built once when the type is first used: the run directory from OSEnvironment.RunPath_Dir
        /// joined with the key file name. IsReg may delete this file when the license runs out.
        /// </summary>
        public static string KyePath = Path.Combine(OSEnvironment.RunPath_Dir(), "authorize.key");
        #endregion

        /// <summary>
        /// Goes into IsReg's trial and expiry messages after the word for "visit".
        /// </summary>
        public string AuthorizedUsers;
        /// <summary>
        /// 授权开始时间
        /// </summary>
        public DateTime regTime;
        /// <summary>
        /// 过期时间
        /// </summary>
        public DateTime endTime;

        /// <summary>
        /// The constructor sets this to true, so a record that is never loaded from a key file
        /// counts as a trial.
        /// </summary>
        public bool isTry;
        /// <summary>
        /// 机器码
        /// </summary>
        public string machineCode;
        /// <summary>
        /// 必须授权模块
        /// </summary>
        public string bsm;
        /// <summary>
        /// 产品名称
        /// </summary>
        public string ProductName;
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark;



        #region 加密部分

        /// <summary>
        /// Returns the edition text that ToString puts in the fourth field.
        /// </summary>
        public string GetBanBenType()
        {
            if (isTry)
                return "试用版";
            else
                return "授权版";
        }

        private delegate void ShowKeyFormHandler();

        UserTime userTime;
        Thread keyThread;
        Form mainForm;
        string checkProductID;
        int failCount;

        /// <summary>
        /// djh needs at least six characters, or Substring throws. The Contains test on Remark runs
        /// first, so Remark must not be null even when it equals "0". A Remark of "0" passes any
        /// djh.
        /// </summary>
        public bool IsReg___(string djh)
        {
            bool result = Remark.Contains(djh.Substring(0, 6));
            if (Remark == "0")
                result = true;
            return result;
        }

        /// <summary>
        /// 监控密匙状态
        /// </summary>
        public void KeyYZ()
        {
            // Never ends; initKey runs it on a background thread, so it stops when the process
            // exits.
            while (true)
            {
                Thread.Sleep(3000 + 500);
                // Only bsm is taken from the reloaded record. The machine code is compared with
                // this instance's own machineCode.
                Authorize temp = (Authorize)RegSoft.UserReg.GetRegAuthorize();

                string[] bscode = temp.bsm.Split(new char[] {
                    '@'
                });
                bool isOK = true;
                // checkProductID stays "" until IsReg runs, so IsReg must be called before initKey
                // for this test to look for the real product.
                if (bscode.Where(s => s == this.checkProductID).Count() == 0)
                    isOK = false;

                MachineCode code = new MachineCode();
                string s2 = code.GetCode();

                // When UserReg.isGO is set and SN is not empty, SN takes the place of the computed
                // machine code, as in IsReg.
                if (RegSoft.UserReg.isGO && RegSoft.UserReg.SN != "")
                    s2 = RegSoft.UserReg.SN;

                if (s2 != machineCode)
                {
                    isOK = false;
                }
                if (isOK)
                {
                    continue;
                }

                // A passing check does not reset the count, so any three failures bring up the
                // dialog, whether or not they come in a row.
                failCount++;

                if (failCount >= 3)
                {
                    // The dialog must be shown through Invoke on mainForm's thread, because this
                    // loop runs on a worker thread.
                    mainForm.Invoke(new ShowKeyFormHandler(ShowKeyForm));
                    failCount = 0;
                }
            }
        }

        void ShowKeyForm()
        {
            // The static kf lets only one key dialog be open at a time. If a live, undisposed form
            // already exists, the method returns without showing a second one.
            if (kf == null)
                kf = new KeyForm(); //系统中获取授权码
            else if (kf.IsDisposed)
                kf = new KeyForm();
            else
                return;
            kf.ShowDialog(mainForm);
            kf.Dispose();
        }

        /// <summary>
        /// 初始化,通过监控函数中的变量不聚影响运行的进程，判断是否是破解, 使用在程序入口
        /// </summary>
        /// <param name="form"></param>
        public void initKey(Form form)
        {
            // mainForm must be a created form, because KeyYZ later calls Invoke on it.
            mainForm = form;
            keyThread = new Thread(KeyYZ);
            keyThread.IsBackground = true;
            keyThread.Priority = ThreadPriority.Lowest;
            keyThread.Start();
        }
        /// <summary>
        /// 【重要】判断是否注册检查模块而外附加
        /// </summary>
        /// <param name="productID"></param>
        /// <returns></returns>
        public int IsReg(string productID, ref string messsage)
        {
            // bsm is an '@'-separated list of module IDs. For example, "A@B" allows productID "B"
            // but not "C".
            string[] bscode = bsm.Split(new char[] {
            '@'
        });

            // Saved for the KeyYZ loop.
            checkProductID = productID;

            if (bscode.Where(
                 q => q == productID).Count() == 0)
            {
                messsage = "反破解授权码被篡改,授权失效.(Code:254)";
                return -1;
            }

            MachineCode code = new MachineCode();
            string s2 = code.GetCode();
            if (RegSoft.UserReg.isGO && RegSoft.UserReg.SN != "")
                s2 = RegSoft.UserReg.SN;


            if (s2 != machineCode)
            {
                messsage = "反破解授权码被篡改,授权失效.(Code:254)";
                return -1;
            }
            // Return codes: -1 means the module or machine check failed, 0 means a trial, 1 means
            // not valid, and 2 means valid. A trial returns before any date check.
            if (isTry)
            {
                messsage = "未对该主程序授权,请访问" + this.AuthorizedUsers;
                return 0;
            }

            // This default expiry message is replaced only on the branch that returns 2.
            messsage = "授权已过期,访问" + this.AuthorizedUsers;
            // When this branch is taken, the key file is deleted unless UserReg.isGO is set. The
            // method still returns 1 from below.
            if (userTime.isOutTime(endTime, regTime) && !userTime.OutTime)
            {
                messsage = string.Concat(messsage, "(Code:251)");
                if (!UserReg.isGO)
                    File.Delete(KyePath);
            }

            if (userTime.OutTime)
            {
                messsage = "授权有效!";
                return 2;
            }
            return 1;
        }
        #endregion

        /// <summary>
        /// 取出注册的内容
        /// </summary>
        /// <param name="ProductCode">产品码</param>
        /// <returns></returns>
        public string GetRegMessage(string ProductCode)
        {
            string messsage = "";
            // Runs the full IsReg check, which also sets checkProductID. The result code is
            // ignored and only the message is kept.
            IsReg(ProductCode, ref messsage);
            return messsage;
        }
        public override string ToString()
        {
            // Writes eight comma-joined fields. A comma inside any field makes GetStrList return
            // more than eight entries.
            return string.Format("{0},{1},{2},{3},{4},{5},{6},{7}",
                                 AuthorizedUsers, regTime.ToString(), endTime.ToString(), GetBanBenType(),
                                 machineCode, bsm, ProductName, Remark);
        }


        /// <summary>
        /// 字符串转为对象
        /// </summary>
        /// <returns></returns>
        public string[] GetStrList()
        {
            string str = ToString();
            return str.Split(new char[] { ','});
        }


        /// <summary>
        /// 获取字符串从第p个开始
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public string[] GetStrList(int p)
        {
            string str = ToString();
            // Puts p in front, so p is entry 0 and the fields move up by one. For example, p = 5
            // gives "5,users,…" with nine entries.
            str = p + "," + str;
            return str.Split(new char[] {','});
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        public Authorize()
        {
            AuthorizedUsers = "";  //授权用户
            regTime = DateTime.Now;
            endTime = DateTime.Now;
            machineCode = "";  //机器码

            isTry = true;

            checkProductID = "";   //全局不被干扰授权检查模块
            bsm = ""; //必须授权模块

            ProductName = "";  //产品名称
            Remark = ""; //产品备注
            // UserTime.read runs every time an instance is built, including for the empty record
            // that ForRSAOBJ returns when the file is missing.
            userTime = UserTime.read(); //用户时间
        }
        /// <summary>
        /// 保存授权信息
        /// </summary>
        /// <param name="path">保存路径</param>
        /// <param name="key">加密密匙</param>
        public bool SaveLicense(string key, string path)
        {
            string tempXml = CoreSYS.XmlIO<Authorize>.ObjToXmlText(this);
            RSAExtensions.SkyRSA myRsa = new RSAExtensions.SkyRSA();
            // key must be RSA key XML that holds the private key, which EncryptByPrivateKey needs.
            myRsa.FromXmlString(key);
            byte[] encryptedData = myRsa.EncryptByPrivateKey(tempXml);

            BinaryWriter writer;
            try
            {
                writer = new BinaryWriter(new FileStream(path, FileMode.Create));
                writer.Write(encryptedData);
                writer.Close();
            }
            catch (IOException)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 取得授权码
        /// </summary>
        /// <param name="key"></param>
        /// <param name="KeySN"></param>
        /// <returns></returns>
        public byte[] GetLicense(string key, string KeySN)
        {
            // Changes this instance, so the machine code set here stays in effect after the call.
            // Setting it before serializing binds the license to KeySN.
            machineCode = KeySN;

            string tempXml = CoreSYS.XmlIO<Authorize>.ObjToXmlText(this);   //获得对象序列化

            byte[] encryptedData;
            RSAExtensions.SkyRSA myRsa = new RSAExtensions.SkyRSA();
            myRsa.FromXmlString(key);
            encryptedData = myRsa.EncryptByPrivateKey(tempXml);
            return encryptedData;
        }
        /// <summary>
        /// 直接获取已经授权的文件,得到当前操作环境的权限情况
        /// </summary>
        /// <param name="path"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static Authorize ForRSAOBJ(string key, string path)
        {
            if (File.Exists(path))
            {
                //创建文件流入口
                FileStream inStream =
                    new FileStream(path, FileMode.Open, FileAccess.Read);
                // Reads the whole file in one call. The length is cast to int, and the Read result
                // is not checked.
                byte[] EcrData = new byte[inStream.Length];
                //将文件信息读到数组里面
                inStream.Read(EcrData, 0, (int)inStream.Length);
                //关闭输入流
                inStream.Close();
                RSAExtensions.SkyRSA myRSA = new RSAExtensions.SkyRSA();
                //公钥初始化
                myRSA.FromXmlString(key);
                //解密
                string unEcrData = myRSA.DecryptByPublicKey(EcrData);
                // The XML is deserialized into a new Authorize, which runs the constructor and so
                // UserTime.read again.
                return CoreSYS.XmlIO<Authorize>.XmlToObjText(unEcrData);
            }
            else
                return new Authorize();
        }
        /// <summary>
        /// Shared across all instances, so the single-dialog check in ShowKeyForm holds for the
        /// whole process.
        /// </summary>
        public static KeyForm kf;
    }
}
