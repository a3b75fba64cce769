/*
 * Provides a dialog for editing a rule string, with an optional help-set name and a list flag.
 * Toolbar buttons and the snippet combo only append fixed text to the end of the rule box. OK
 * cleans the text, writes it into the column header's Tag when one was given, sets isOK and
 * closes. Callers read isOK and the three properties once the dialog has closed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace SuperExcel.NOPI
{
    public class CheckGZForm : Form
    {



        public CheckGZForm()
        {
          
            this.InitializeComponent();
          
        }

        /// <summary>
        /// Chaining to the parameterless constructor builds the controls first, so the three
        /// assignments below have targets.
        /// </summary>
        public CheckGZForm(string rule, string helpName, bool isList) : this()
        {
            this.txtRule.Text = rule;
            this.cmbHelpText.Text = helpName;
            this.chkListItem.Checked = isList;
        }

        /// <summary>
        /// The rule editor for a column header's rule script, kept in its Tag; OK puts the edited rule back there.
        /// </summary>
        public CheckGZForm(SourceGrid.Cells.ColumnHeader header) : this(header.Tag as string ?? "", "", false)
        {
            this.header = header;
        }

        /// <summary>
        /// Stays null when the form is built through the other constructors, so OK then changes
        /// only the text box.
        /// </summary>
        private SourceGrid.Cells.ColumnHeader header;

        /// <summary>
        /// Returns the rule text; OK takes out the "\r\n" breaks added by the sample button and the [?] marks.
        /// </summary>
        public string helpYZ
        {
            get
            {
               return this.txtRule.Text;
            }
        }
        public string helpText
        {
            get
            {
                return this.cmbHelpText.Text;
            }
        }
        public bool IsListItem { get { return this.chkListItem.Checked; } }

      

        private void cmbSnippets_SelectionChangeCommitted(object a, EventArgs b)
        {
           
        }

        private void btnSample_Click(object a, EventArgs b)
        {
            // The line breaks appended here do not survive OK, so "a\r\ndata:=…" is returned as
            // "adata:=…".
            txtRule.AppendText("\r\ndata:=8Ta*3\r\ncomputed:比赛详情表.成绩/(data+rand)");
        }

        private void btnFunctions_Click(object a, EventArgs b)
        {
            // AppendText adds at the end of the box, not at the caret, and inserts no separator
            // before the new text.
            txtRule.AppendText("X(int,0,53) StrSP(待处理条码列表,int,4) Gets(客户限,String)  Gets(网厅限,String)  GetsIframe(网厅限修改信息,,int) GetsIframesLen(网厅限修改信息行数) ");
        }

        private void btnRun_Click(object a, EventArgs b)
        {
            txtRule.AppendText("CardRun(,)  PaperRun()   ");
        }
        /// <summary>
        /// Stays false when the dialog is closed any way other than OK.
        /// </summary>
        public bool isOK;
        private void btnOK_Click(object a, EventArgs b)
        {
            string text = (string)(txtRule.Text);
            // Both replacements run before the text goes back to the box and the Tag, so the two
            // always match.
            text = text.Replace("\r\n", "");
            text = text.Replace("[?]", "");
            txtRule.Text = text;
            if (header != null) header.Tag = text;
            isOK = true;
            this.Close();
        }

        /// <summary>
        /// Fires only when the index actually changes, so picking the same snippet twice in a row
        /// appends it once.
        /// </summary>
        private void cmbSnippets_SelectedIndexChanged(object a, EventArgs b)
        {
            txtRule.AppendText(cmbSnippets.Text);
        }

        private void helpButton_Click(object a, EventArgs b)
        {
        }

        private void CheckGZForm_Load(object a, EventArgs b)
        {
            // the named help sets to pick from (KZSX shows its name)
            this.cmbHelpText.Items.AddRange(LANRIVEX.Frame.kzOp.k.sxs.ToArray());
        }

        protected override void Dispose(bool disposing)
        {
            // components is disposed only when it has been set.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }
        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(CheckGZForm));
            this.btnOK = new System.Windows.Forms.Button();
            this.lblHelp = new System.Windows.Forms.Label();
            this.cmbHelpText = new System.Windows.Forms.ComboBox();
            this.chkListItem = new System.Windows.Forms.CheckBox();
            this.titlePanel = new CoreUI.SkyTitlePanel();
            this.cmbSnippets = new System.Windows.Forms.ComboBox();
            this.lblLanguage = new System.Windows.Forms.Label();
            this.helpButton = new CoreUI.Cons.baseCon.HelpButtion();
            this.btnRun = new System.Windows.Forms.Button();
            this.btnFunctions = new System.Windows.Forms.Button();
            this.txtRule = new System.Windows.Forms.TextBox();
            this.btnSample = new System.Windows.Forms.Button();
            this.lblTitle = new System.Windows.Forms.Label();
            this.titlePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            this.btnOK.Location = new System.Drawing.Point(406, 172);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 35);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // lblHelp
            // 
            this.lblHelp.AutoSize = true;
            this.lblHelp.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.lblHelp.Location = new System.Drawing.Point(13, 22);
            this.lblHelp.Name = "label2";
            this.lblHelp.Size = new System.Drawing.Size(53, 12);
            this.lblHelp.TabIndex = 17;
            this.lblHelp.Text = "label2";
            // 
            // cmbHelpText
            // 
            this.cmbHelpText.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            this.cmbHelpText.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.cmbHelpText.FormattingEnabled = true;
            this.cmbHelpText.Location = new System.Drawing.Point(72, 18);
            this.cmbHelpText.Name = "tbor帮注";
            this.cmbHelpText.Size = new System.Drawing.Size(409, 20);
            this.cmbHelpText.TabIndex = 18;
            // 
            // chkListItem
            // 
            this.chkListItem.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
            this.chkListItem.AutoSize = true;
            this.chkListItem.Location = new System.Drawing.Point(15, 182);
            this.chkListItem.Name = "chkListItem";
            this.chkListItem.Size = new System.Drawing.Size(96, 16);
            this.chkListItem.TabIndex = 19;
            this.chkListItem.Text = "chkListItem";
            this.chkListItem.UseVisualStyleBackColor = true;
            // 
            // titlePanel
            // 
            this.titlePanel.aliType = CoreUI.AliType.中;
            this.titlePanel.AllCon = null;
            this.titlePanel.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            this.titlePanel.BodyNoBackColor = false;
            this.titlePanel.Controls.Add(this.cmbSnippets);
            this.titlePanel.Controls.Add(this.lblLanguage);
            this.titlePanel.Controls.Add(this.helpButton);
            this.titlePanel.Controls.Add(this.btnRun);
            this.titlePanel.Controls.Add(this.btnFunctions);
            this.titlePanel.Controls.Add(this.txtRule);
            this.titlePanel.Controls.Add(this.btnSample);
            this.titlePanel.Controls.Add(this.lblTitle);
            this.titlePanel.direction = CoreUI.Direction.横向;
            this.titlePanel.Location = new System.Drawing.Point(12, 52);
            this.titlePanel.Name = "titlePanel";
            this.titlePanel.Size = new System.Drawing.Size(469, 103);
            this.titlePanel.TabIndex = 1;
            this.titlePanel.TitleHeight = 30;
            this.titlePanel.TitleText = "";
            this.titlePanel.内容填充颜色 = System.Drawing.Color.FromArgb(250, 250, 250);
            this.titlePanel.字体颜色 = System.Drawing.Color.FromArgb(0, 0, 0);
            this.titlePanel.标题填充颜色 = System.Drawing.Color.FromArgb(255, 255, 255);
            this.titlePanel.边框颜色 = System.Drawing.Color.FromArgb(180, 180, 180);
            // 
            // cmbSnippets
            // 
            this.cmbSnippets.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            this.cmbSnippets.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.cmbSnippets.FormattingEnabled = true;
            this.cmbSnippets.Items.AddRange(new object[] {
            "item1",
            "item2",
            "item3",
            "item4",
            "item5",
            "item6",
            "item7",
            "item8",
            "item9",
            "item10",
            "item11",
            "item12",
            "item13",
            "item14",
            "item15",
            "item16",
            "item17",
            "item18",
            "item19",
            "item20"});
            this.cmbSnippets.Location = new System.Drawing.Point(122, 5);
            this.cmbSnippets.Name = "listBox1";
            this.cmbSnippets.Size = new System.Drawing.Size(149, 20);
            this.cmbSnippets.TabIndex = 17;
            this.cmbSnippets.SelectedIndexChanged += new System.EventHandler(this.cmbSnippets_SelectedIndexChanged);
            this.cmbSnippets.SelectionChangeCommitted += new System.EventHandler(this.cmbSnippets_SelectionChangeCommitted);
            // 
            // lblLanguage
            // 
            this.lblLanguage.AutoSize = true;
            this.lblLanguage.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.lblLanguage.Location = new System.Drawing.Point(13, 48);
            this.lblLanguage.Name = "lblLanguage";
            this.lblLanguage.Size = new System.Drawing.Size(65, 12);
            this.lblLanguage.TabIndex = 17;
            this.lblLanguage.Text = "语言：";
            // 
            // helpButton
            // 
            this.helpButton.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.helpButton.BackgroundImage = (System.Drawing.Image)componentResourceManager.GetObject("pictureBox1.Image");
            this.helpButton.HelpCon = null;
            this.helpButton.HelpText = "";
            this.helpButton.Location = new System.Drawing.Point(3, 3);
            this.helpButton.Name = "pictureBox1";
            this.helpButton.Size = new System.Drawing.Size(24, 24);
            this.helpButton.TabIndex = 21;
            this.helpButton.Text = "pictureBox1";
            this.helpButton.Click += new System.EventHandler(this.helpButton_Click);
            // 
            // btnRun
            // 
            this.btnRun.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            this.btnRun.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.btnRun.Location = new System.Drawing.Point(402, 3);
            this.btnRun.Name = "btn坜標";
            this.btnRun.Size = new System.Drawing.Size(59, 24);
            this.btnRun.TabIndex = 20;
            this.btnRun.Text = "btn坜標";
            this.btnRun.UseVisualStyleBackColor = false;
            this.btnRun.Click += new System.EventHandler(this.btnRun_Click);
            // 
            // btnFunctions
            // 
            this.btnFunctions.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            this.btnFunctions.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.btnFunctions.Location = new System.Drawing.Point(339, 3);
            this.btnFunctions.Name = "btn加";
            this.btnFunctions.Size = new System.Drawing.Size(59, 23);
            this.btnFunctions.TabIndex = 19;
            this.btnFunctions.Text = "";
            this.btnFunctions.UseVisualStyleBackColor = false;
            this.btnFunctions.Click += new System.EventHandler(this.btnFunctions_Click);
            // 
            // txtRule
            // 
            this.txtRule.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            this.txtRule.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.txtRule.Location = new System.Drawing.Point(12, 69);
            this.txtRule.Name = "txt语言";
            this.txtRule.Size = new System.Drawing.Size(440, 21);
            this.txtRule.TabIndex = 15;
            // 
            // btnSample
            // 
            this.btnSample.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            this.btnSample.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.btnSample.Location = new System.Drawing.Point(277, 3);
            this.btnSample.Name = "btnSample";
            this.btnSample.Size = new System.Drawing.Size(59, 24);
            this.btnSample.TabIndex = 18;
            this.btnSample.Text = "btnSample";
            this.btnSample.UseVisualStyleBackColor = false;
            this.btnSample.Click += new System.EventHandler(this.btnSample_Click);
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.lblTitle.Location = new System.Drawing.Point(33, 8);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(89, 12);
            this.lblTitle.TabIndex = 16;
            this.lblTitle.Text = "lblTitle";
            // 
            // CheckGZForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(492, 221);
            this.Controls.Add(this.chkListItem);
            this.Controls.Add(this.cmbHelpText);
            this.Controls.Add(this.lblHelp);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.titlePanel);
            this.Name = "Compress";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CheckGZForm";
            this.Load += new System.EventHandler(this.CheckGZForm_Load);
            this.titlePanel.ResumeLayout(false);
            this.titlePanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion


        private System.ComponentModel.IContainer components;
        private CoreUI.SkyTitlePanel titlePanel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnFunctions;
        private System.Windows.Forms.ComboBox cmbSnippets;
        private System.Windows.Forms.TextBox txtRule;
        private System.Windows.Forms.Button btnSample;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Button btnRun;
        private System.Windows.Forms.Label lblLanguage;
        private CoreUI.Cons.baseCon.HelpButtion helpButton;
        private System.Windows.Forms.Label lblHelp;
        private System.Windows.Forms.ComboBox cmbHelpText;
        private System.Windows.Forms.CheckBox chkListItem;
    }
}
