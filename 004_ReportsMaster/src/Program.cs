using System;
using System.Windows.Forms;
using CoreUI;
using PublicLib.Reg;
using RegSoft;

namespace ReportsMaster
{
    public static class Program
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

            TabForm mainForm = CreateMainForm();
            authorize.initKey(mainForm);
            Application.Run(mainForm);
        }

        /// <summary>
        /// 主窗口：一个选项卡，新建按钮再加一个
        /// </summary>
        public static TabForm CreateMainForm()
        {
            TabForm mainForm = new TabForm { Text = "ReportsMaster", KeyPreview = true };
            mainForm.NewTabEvent += () => mainForm.AddTab(NewPage());
            mainForm.AddTab(NewPage());
            return mainForm;
        }

        /// <summary> 选项卡里的页面：主界面，其 Text 是选项卡的标题 </summary>
        static Control NewPage()
        {
            return new DatView { Text = "新标签页" };
        }
    }
}
