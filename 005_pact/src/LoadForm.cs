using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using ZeroMQ;

namespace pact
{
    /// <summary>
    /// 等待窗口：显示时启动收发线程并等待；线程以 ThreadClose 报告结果，失败 (超时) 时让用户选择重试或取消
    /// </summary>
    public class LoadForm : Form
    {
        /// <summary> 等待正常结束 (收到回复，或失败后用户选择了重试/取消)；等待中被取消时为 false </summary>
        public bool isOK;

        /// <summary> 失败后用户选择了重试 </summary>
        public bool is是否重试;

        readonly Thread work;
        readonly Label tip;
        readonly ProgressBar bar;
        readonly Button retry, cancel;

        /// <param name="work">收发线程 (窗口显示时启动)</param>
        /// <param name="sock">收发所用的套接字</param>
        /// <param name="isLong">长时间操作 (最长 3 分钟，否则 5 秒)</param>
        public LoadForm(Thread work, ZmqSocket sock, bool isLong)
        {
            this.work = work;
            work.IsBackground = true;
            Text = "请稍候";
            ClientSize = new Size(320, 110);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ControlBox = false;
            ShowInTaskbar = false;

            tip = new Label { Text = isLong ? "正在处理，可能需要几分钟，请稍候…" : "正在与服务器通信，请稍候…", Location = new Point(12, 12), Size = new Size(296, 36) };
            bar = new ProgressBar { Style = ProgressBarStyle.Marquee, Location = new Point(12, 50), Size = new Size(296, 14) };
            retry = new Button { Text = "重试", Location = new Point(152, 75), Size = new Size(75, 25), Visible = false };
            cancel = new Button { Text = "取消", Location = new Point(233, 75), Size = new Size(75, 25) };
            retry.Click += (s, e) => { isOK = true; is是否重试 = true; Close(); };
            cancel.Click += (s, e) => { isOK = retry.Visible; Close(); };
            Controls.AddRange(new Control[] { tip, bar, retry, cancel });
            Shown += (s, e) => this.work.Start();
        }

        /// <summary>
        /// 收发线程结束时调用 (任何线程)：成功则关闭窗口，失败则显示超时并等待用户选择
        /// </summary>
        public void ThreadClose(bool failed)
        {
            if (IsDisposed || !IsHandleCreated)
                return;
            try
            {
                BeginInvoke(new Action<bool>(Show结果), failed);
            }
            catch (InvalidOperationException)
            {
                // 窗口已在此刻被取消关闭
            }
        }

        void Show结果(bool failed)
        {
            if (!failed)
            {
                isOK = true;
                Close();
                return;
            }
            tip.Text = "连接服务器超时或失败，是否重试？";
            bar.Style = ProgressBarStyle.Blocks;
            retry.Visible = true;
        }
    }
}
