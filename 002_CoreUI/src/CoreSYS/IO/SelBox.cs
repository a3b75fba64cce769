/*
 * Shows a modal dialog with a message and two buttons whose labels the caller supplies, and
 * reports which button closed it. The static Show builds the form, blocks in ShowDialog, and then
 * reads OkType, which each click handler sets just before closing the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CoreUI;

namespace CoreSYS.IO
{
    public class SelBox : Form
    {
        /// <summary>
        /// Result code. It stays 0 if the dialog is closed without either button, such as by the
        /// title-bar close box. It becomes 1 after the first button and 2 after the second.
        /// </summary>
        public int OkType = 0;

        private System.ComponentModel.IContainer components = null;
        private CoreUI.SkyPanel skyPanel1;
        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.Windows.Forms.Button OkBt;
        private System.Windows.Forms.Button CancelBt;

        public static int Show(string str1, string str2, string text, string title = "提示：")
        {
            SelBox m = new SelBox(str1,str2,text,title);
            m.ShowDialog();
            return m.OkType;
        }
        public SelBox(string str1, string str2, string text, string title = "提示：")
        {
            // This must run first, because it creates the controls and gives them designer default
            // texts, which the assignments below then replace.
            InitializeComponent();

            this.CancelBt.Text = str2;

            this.richTextBox1.Text = text;
            this.OkBt.Text = str1;
            this.Text = title;
        }

        private void OkBt_Click(object sender, EventArgs e)
        {
            OkType = 1;
            Close();
        }

        private void CancelBt_Click(object sender, EventArgs e)
        {
            OkType = 2;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.skyPanel1 = new CoreUI.SkyPanel();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.OkBt = new System.Windows.Forms.Button();
            this.CancelBt = new System.Windows.Forms.Button();
            this.skyPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // skyPanel1
            // 
            this.skyPanel1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.skyPanel1.ColorBK = System.Drawing.Color.FromArgb(180, 180, 180);
            this.skyPanel1.Controls.Add(this.richTextBox1);
            this.skyPanel1.Location = new System.Drawing.Point(12, 12);
            this.skyPanel1.Name = DrQSRSidTwhoaPAdL2.dc2pg0DK262bu84VkG.RTxqLTl9MF(24870);
            this.skyPanel1.Size = new System.Drawing.Size(313, 117);
            this.skyPanel1.TabIndex = 41;
            // 
            // richTextBox1
            // 
            this.richTextBox1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.richTextBox1.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.richTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextBox1.ForeColor = System.Drawing.Color.Green;
            this.richTextBox1.Location = new System.Drawing.Point(3, 3);
            this.richTextBox1.Name = DrQSRSidTwhoaPAdL2.dc2pg0DK262bu84VkG.RTxqLTl9MF(24892);
            this.richTextBox1.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.richTextBox1.Size = new System.Drawing.Size(307, 111);
            this.richTextBox1.TabIndex = 27;
            this.richTextBox1.Text = "";
            // 
            // OkBt
            // 
            this.OkBt.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.OkBt.Location = new System.Drawing.Point(105, 143);
            this.OkBt.Name = DrQSRSidTwhoaPAdL2.dc2pg0DK262bu84VkG.RTxqLTl9MF(82);
            this.OkBt.Size = new System.Drawing.Size(107, 32);
            this.OkBt.TabIndex = 42;
            this.OkBt.Text = DrQSRSidTwhoaPAdL2.dc2pg0DK262bu84VkG.RTxqLTl9MF(82);
            this.OkBt.UseVisualStyleBackColor = true;
            this.OkBt.Click += new System.EventHandler(this.OkBt_Click);
            // 
            // CancelBt
            // 
            this.CancelBt.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.CancelBt.Location = new System.Drawing.Point(218, 143);
            this.CancelBt.Name = DrQSRSidTwhoaPAdL2.dc2pg0DK262bu84VkG.RTxqLTl9MF(1284);
            this.CancelBt.Size = new System.Drawing.Size(107, 32);
            this.CancelBt.TabIndex = 43;
            this.CancelBt.Text = DrQSRSidTwhoaPAdL2.dc2pg0DK262bu84VkG.RTxqLTl9MF(1284);
            this.CancelBt.UseVisualStyleBackColor = true;
            this.CancelBt.Click += new System.EventHandler(this.CancelBt_Click);
            // 
            // SelBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(337, 187);
            this.Controls.Add(this.CancelBt);
            this.Controls.Add(this.OkBt);
            this.Controls.Add(this.skyPanel1);
            this.Name = DrQSRSidTwhoaPAdL2.dc2pg0DK262bu84VkG.RTxqLTl9MF(24920);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = DrQSRSidTwhoaPAdL2.dc2pg0DK262bu84VkG.RTxqLTl9MF(24936);
            this.skyPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
