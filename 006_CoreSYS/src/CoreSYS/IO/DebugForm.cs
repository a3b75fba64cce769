using System;
using System.Drawing;
using System.Windows.Forms;

namespace CoreSYS.IO
{
    /// <summary>
    /// 调试输出窗口：在界面线程上把文字追加到窗口里，其它线程写到控制台
    /// </summary>
    public class DebugForm : Form
    {
        static DebugForm form;
        readonly TextBox box = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill, BackColor = Color.White };

        DebugForm()
        {
            Text = "调试输出";
            ClientSize = new Size(480, 320);
            Controls.Add(box);
        }

        public static void OutDebug(string str)
        {
            if (!Application.MessageLoop)
            {
                Console.WriteLine(str);
                return;
            }
            if (form == null || form.IsDisposed)
            {
                form = new DebugForm();
                form.Show();
            }
            form.box.AppendText(str + "\r\n");
        }
    }
}
