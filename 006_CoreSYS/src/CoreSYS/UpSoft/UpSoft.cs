/*
 * Shows text in a window-filling rich text box, taken from one of three sources: a file downloaded
 * from a URL, literal text passed in, or a file in the directory that OSEnvironment.GetDir
 * returns. A download is saved to a .tmp file first, and on success that file replaces a .log
 * copy, so an earlier copy is shown if the download fails. Two serializable types are also
 * declared: a string pair that ToString joins with '|', and a named list of such pairs.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Management;

using BaseLib;
using CoreNet;

namespace CoreSYS.UpSoft
{
    /// <summary>
    /// Description of UpdateForm.
    /// </summary>
    public class UpdateFormMsg : Form
    {
        private RichTextBox rBox;

        public UpdateFormMsg()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A call with no arguments binds to the parameterless constructor, so this one runs only
        /// when a name is passed; the URL is Strings.UpdateServer followed by name and ".txt".
        /// </summary>
        public UpdateFormMsg(string name = "uplog")
        {
            //
            // The InitializeComponent() call is required for Windows Forms designer support.
            //
            InitializeComponent();
            this.Text = "当前更新";
            LoadUrl(Strings.UpdateServer + name + ".txt");
        }

        public UpdateFormMsg(string title, string url, bool isText = false)
        {
            InitializeComponent();
            this.Text = title;
            // When isText is true, the url argument is shown as the text itself and nothing is
            // downloaded.
            if (isText)
            {
                rBox.Text = url;
                return;
            }

            LoadUrl(url);
        }

        public UpdateFormMsg(string title, string file, int cc)
        {
            InitializeComponent();
            this.Text = title;
            string path = OSEnvironment.GetDir(OSEnvironment.RunPath_File());
            // LoadFile(string) reads the file as RTF.
            rBox.LoadFile(path + "/" + file);
        }

        /// <summary>
        /// 获得 URL 地址以 / 分割后最后的字符
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        private string geturlname(string url)
        {
            string result = "";
            int i;
            for (i = (url.Length - 1); i >= 0; i--)
            {
                if (url[i] == '/')
                    break;
                result = url[i].ToString() + result;
            }
            return result;
        }

        private void LoadUrl(string url)
        {
            string base1, bfile, nfile, name;
            name = geturlname(url);
            base1 = OSEnvironment.GetDir(OSEnvironment.RunPath_Dir());
            // For "uplog.txt" the files are "uplog.txt.tmp" and "uplog.txt.log".
            bfile = base1 + "/" + name + ".tmp";
            nfile = base1 + "/" + name + ".log";
            HttpClient client = new HttpClient();
            if (client.Get_File(url, bfile))
            {
                // File.Move throws if the target exists, so the old copy is deleted first;
                // File.Delete does not throw when the file is missing.
                File.Delete(nfile);
                File.Move(bfile, nfile);
            }
            else
            {
                File.Delete(bfile);
            }
            // When the download failed and no earlier .log copy exists, nothing is loaded.
            if (File.Exists(nfile))
            {
                try
                {
                    rBox.LoadFile(nfile);
                }
                catch (ArgumentException)
                {
                    // LoadFile(string) throws ArgumentException on content that is not RTF, so the
                    // file is read again as plain text.
                    rBox.LoadFile(nfile, RichTextBoxStreamType.PlainText);
                }
            }
        }

        void InitializeComponent()
        {
            this.rBox = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // rBox
            // 
            this.rBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.rBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rBox.Location = new System.Drawing.Point(0, 0);
            this.rBox.Name = "rBox";
            this.rBox.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedVertical;
            this.rBox.Size = new System.Drawing.Size(687, 575);
            this.rBox.TabIndex = 28;
            this.rBox.Text = "";
            this.rBox.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.rBoxLinkClicked);
            // 
            // UpdateForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(687, 575);
            this.Controls.Add(this.rBox);
            this.Name = "UpdateForm";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "升级日志";
            this.TopMost = true;
            this.rBox.ForeColor = System.Drawing.Color.Green;
            this.ResumeLayout(false);
        }

        private void rBoxLinkClicked(object sender, LinkClickedEventArgs e)
        {
            // Clicked links in the text are passed to OSEnvironment.OpenUrl.
            OSEnvironment.OpenUrl(e.LinkText);
        }
        #region IDisposable

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;
        #endregion
    }

}
namespace UpServer
{
    [Serializable]
    public class UpStruct
    {
        public string FilePath;
        public string FileMd5;
        public override string ToString()
        {
            return string.Format("{0}|{1}", FilePath, FileMd5);
        }
        public UpStruct()
        {
        }
    }

    [Serializable]
    public class UpXML
    {
        public List<UpStruct> upList;
        public string name;
    }
}
