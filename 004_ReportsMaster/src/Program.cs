using System;
using System.Windows.Forms;
using PublicLib.Reg;
using RegSoft;

namespace ReportsMaster
{
    static class Program
    {
        /// <summary> 授权文件里本产品的模块号 </summary>
        public const string ProductID = "ReportsMaster";

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // 授权检查：没有有效授权时，监控线程在几次检查失败后弹出授权窗口
            Authorize authorize = UserReg.GetRegAuthorize();
            string message = "";
            authorize.IsReg(ProductID, ref message);

            Form mainForm = new Form { Text = "ReportsMaster - " + message, Width = 1024, Height = 700 };
            authorize.initKey(mainForm);
            Application.Run(mainForm);
        }
    }
}
