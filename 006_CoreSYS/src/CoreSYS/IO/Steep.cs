using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace CoreSYS.IO
{
    /// <summary>
    /// 提示气泡：在鼠标处、控件下方或指定位置显示一段文字，几秒后自动消失；同时只有一个
    /// </summary>
    public class Steep : Form
    {
        static Steep last;
        readonly Timer timer = new Timer { Interval = 2500 };

        Steep(string text)
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.Manual;
            BackColor = Color.LightYellow;
            Label label = new Label { AutoSize = true, Text = text, Location = new Point(6, 6) };
            Controls.Add(label);
            ClientSize = new Size(label.PreferredWidth + 12, label.PreferredHeight + 12);
            // Dispose, not Close: Mono's Form.WmClose re-selects the active form's active control, which would end an
            // edit under way there
            label.Click += (s, e) => Dispose();
            timer.Tick += (s, e) => Dispose();
        }

        protected override bool ShowWithoutActivation => true;

        protected override void Dispose(bool disposing)
        {
            if (disposing) timer.Dispose();
            base.Dispose(disposing);
        }

        /// <summary> 在屏幕坐标 x, y 处显示提示 </summary>
        public static void SteepShowXY(string text, int x, int y)
        {
            if (last != null && !last.IsDisposed)
            {
                last.Dispose();
            }
            last = new Steep(text);
            last.Location = new Point(x, y);
            // Mono gives a shown form the focus when nothing in it takes it (ShowWithoutActivation is not read
            // there): while it shows disabled it can't, and the focus stays where it was
            last.Enabled = false;
            last.Show();
            last.Enabled = true;
            last.timer.Start();
        }

        /// <summary> 在鼠标处显示提示 </summary>
        public static void SteepShow(string text)
        {
            Point p = Cursor.Position;
            SteepShowXY(text, p.X + 12, p.Y + 12);
        }

        /// <summary> 在控件下方显示提示 </summary>
        public static void SteepShowhd(Control con, string text)
        {
            Point p = con.PointToScreen(new Point(0, con.Height));
            SteepShowXY(text, p.X, p.Y);
        }

        /// <summary> 在句柄所指的控件下方显示提示 </summary>
        public static void SteepShowhd(IntPtr hd, string text)
        {
            SteepShowhd(Control.FromHandle(hd), text);
        }

        [DllImport("kernel32.dll")]
        static extern bool GetVolumeInformation(string root, string name, int nameSize, out uint serial, out uint maxLength, out uint flags, string fsName, int fsNameSize);

        /// <summary>
        /// 硬盘码：系统盘的卷序列号 (Windows)，或本机的 machine-id (Linux)，8 位大写十六进制
        /// </summary>
        public static string GetDiskCode()
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                GetVolumeInformation(Path.GetPathRoot(Environment.SystemDirectory), null, 0, out uint serial, out _, out _, null, 0);
                return serial.ToString("X8");
            }
            string id = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
            return id.Substring(0, Math.Min(8, id.Length)).ToUpper();
        }
    }

    /// <summary>
    /// 控件上的提示气泡
    /// </summary>
    public static class SteepControl
    {
        /// <summary> 在控件下方显示提示 </summary>
        public static void SteepShowhd(this Control con, string text)
        {
            Steep.SteepShowhd(con, text);
        }
    }
}
