using System.Drawing;
using System.Windows.Forms;
using CoreSYS;
using RegSoft;

namespace PublicLib.Reg
{
    /// <summary>
    /// 授权窗口：显示本机的机器码 (交给软件供应商签发授权文件)，并导入供应商给出的 License.key
    /// </summary>
    public class KeyForm : Form
    {
        public KeyForm()
        {
            Text = "软件授权";
            ClientSize = new Size(420, 150);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;

            Label tip = new Label { Text = "本软件未获授权或授权已失效。请将机器码发给软件供应商，取得授权文件后导入。", Location = new Point(12, 12), Size = new Size(396, 36) };
            Label codeLabel = new Label { Text = "机器码:", Location = new Point(12, 58), AutoSize = true };
            TextBox codeBox = new TextBox { Name = "codeBox", Text = UserReg.GetCode(Application.ProductName), ReadOnly = true, Location = new Point(70, 55), Size = new Size(258, 21) };
            Button copy = new Button { Text = "复制", Location = new Point(333, 54), Size = new Size(75, 23) };
            copy.Click += (s, e) => OS.SetCopyDat(codeBox.Text);
            Button import = new Button { Text = "导入授权文件", Location = new Point(210, 110), Size = new Size(110, 27) };
            import.Click += (s, e) => UserReg.UsingLicense();
            Button close = new Button { Text = "关闭", Location = new Point(333, 110), Size = new Size(75, 27), DialogResult = DialogResult.Cancel };
            CancelButton = close;
            Controls.AddRange(new Control[] { tip, codeLabel, codeBox, copy, import, close });
        }
    }
}
