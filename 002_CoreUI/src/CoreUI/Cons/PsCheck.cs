/*
 * A list row control that works in one of two modes. In the normal mode a check box sits beside a
 * label inside skyPanel1. In menu mode the check box is hidden and a right-anchored butSelX1
 * toggle is shown instead. Mouse-downs on the panel or label raise ClickControlEvent. Check box
 * changes raise CheckContrlEvent, and presses on the toggle raise MenuCheckClickEvent with its new
 * state. IsSelect and isFire only recolour skyPanel1, and the colour chosen depends on the isMenu
 * and isSelect flags already set.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CoreUI.Cons
{
    public partial class PsCheck : UserControl
    {
        public System.Windows.Forms.CheckBox checkBox1;
        public System.Windows.Forms.Label label1;
        public SkyPanel skyPanel1;
        public bool isExp;
        /// <summary>
        /// The menu-mode toggle, hidden until IsMenu is set to true; its IsSel flag is the whole
        /// state behind MenChecked.
        /// </summary>
        private CoreUI.Cons.baseCon.ButSelX butSelX1;
        private IContainer components;
        /// <summary>
        /// Written only through IsSelect, but also read by isFire to pick between the selected and
        /// unselected colours.
        /// </summary>
        private bool isSelect;
        private bool fire;
        private bool isMenu;
        public PsCheck()
        {
            this.InitializeComponent();
        }
        /// <summary>
        /// Reads or writes the toggle state directly; setting it raises no MenuCheckClickEvent,
        /// because only a mouse-down on the toggle does.
        /// </summary>
        public bool MenChecked
        {
            get
            {
                return this.butSelX1.IsSel;
            }
            set
            {
                this.butSelX1.IsSel = value;
            }
        }
        public event ClickFunction2 MenuCheckClickEvent;
        private void checkControl_Click(object sender, System.EventArgs e)
        {
            this.CheckContrlEvent(this);
        }
        private void butSelX1_MouseDown(object sender, MouseEventArgs e)
        {
            // The state is flipped first, so handlers receive the new value: a toggle that was off
            // reports true.
            this.butSelX1.IsSel = !this.butSelX1.IsSel;
            if (this.MenuCheckClickEvent != null)
            {
                this.MenuCheckClickEvent(this, this.butSelX1.IsSel);
            }
        }
        /// <summary>
        /// Uses 210 grey in menu mode and blue or light blue otherwise while true, and the resting
        /// colours while false. Set IsSelect before this, since the colours depend on it.
        /// </summary>
        public bool isFire
        {
            get
            {
                return this.fire;
            }
            set
            {
                this.fire = value;
                if (this.fire)
                {
                    if (this.IsMenu)
                    {
                        this.BackColor = Color.FromArgb(210, 210, 210);
                        skyPanel1.BackColor = this.BackColor;
                    }
                    else
                    {
                        if (this.isSelect)
                        {
                            skyPanel1.BackColor = Color.FromArgb(0, 128, 255);
                            skyPanel1.ForeColor = Color.White;
                        }
                        else
                        {
                            skyPanel1.BackColor = Color.White;
                            skyPanel1.BackColor = Color.FromArgb(170, 220, 252);
                        }
                    }
                }
                else
                {
                    if (this.IsMenu)
                    {
                        this.BackColor = Color.FromArgb(230, 230, 230);
                        skyPanel1.BackColor = this.BackColor;
                    }
                    else
                    {
                        if (this.isSelect)
                        {
                            skyPanel1.BackColor = Color.FromArgb(51, 153, 255);
                            skyPanel1.ForeColor = Color.White;
                        }
                        else
                        {
                            skyPanel1.BackColor = Color.FromArgb(245, 245, 245);
                            skyPanel1.ForeColor = Color.Black;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Repaints only on an actual change, so setting the current value again leaves the colours
        /// from an earlier isFire call in place.
        /// </summary>
        public bool IsSelect
        {
            get
            {
                return this.isSelect;
            }
            set
            {
                if (value != this.isSelect)
                {
                    this.isSelect = value;
                    if (this.isSelect)
                    {
                        skyPanel1.BackColor = Color.FromArgb(51, 153, 255);
                        skyPanel1.ForeColor = Color.White;
                    }
                    else
                    {
                        // The deselected fill is 230 grey here, while the false branch of isFire
                        // uses 245.
                        skyPanel1.BackColor = Color.FromArgb(230, 230, 230);
                        skyPanel1.ForeColor = Color.Black;
                    }
                }
            }
        }
        /// <summary>
        /// Switches the layout each time it is set, with no check against the current value.
        /// </summary>
        public bool IsMenu
        {
            get
            {
                return this.isMenu;
            }
            set
            {
                this.isMenu = value;
                if (value)
                {
                    this.checkBox1.Visible = false;
                    // Keeps the label's current Y and pulls it left to x 5 into the space freed by
                    // the hidden check box.
                    this.label1.Location = new System.Drawing.Point(5, this.label1.Location.Y);
                    this.BackColor = Color.FromArgb(230, 230, 230);
                    skyPanel1.BackColor = this.BackColor;
                    // init keeps the toggle's height as it is now (its paint resets it to the one init
                    // saw, 0 without init); it comes over skyPanel1, which is added before it.
                    this.butSelX1.init("", "");
                    this.butSelX1.BringToFront();
                    this.butSelX1.Visible = true;
                }
                else
                {
                    this.checkBox1.Visible = true;
                    // Puts the label back at the fixed point (46, 4), not the (84, 7) it gets in
                    // InitializeComponent.
                    this.label1.Location = new System.Drawing.Point(46, 4);
                    this.BackColor = Color.FromArgb(245, 245, 245);
                    skyPanel1.BackColor = this.BackColor;
                    this.butSelX1.Visible = false;
                }
            }
        }
        public event ClickFunction ClickControlEvent;
        public event ClickFunction CheckContrlEvent;
        public event ClickFunction ExpallControlEvent;
        /// <summary>
        /// Shared by the panel and label mouse-down handlers, so a click anywhere on the row
        /// outside the check box and toggle reports the same event.
        /// </summary>
        private void OnClickControl()
        {
            if (this.ClickControlEvent != null)
            {
                this.ClickControlEvent(this);
            }
        }
        public void skyPanel1_MouseDown(object sender, MouseEventArgs e)
        {
            this.OnClickControl();
        }
        private void label1_MouseDown(object sender, MouseEventArgs e)
        {
            this.OnClickControl();
        }
        private void checkBox1_MouseDown(object sender, MouseEventArgs e)
        {
        }
        private void checkBox1_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.CheckContrlEvent != null)
            {
                // Visible reads false while the check box is hidden for menu mode, so changes to
                // Checked made in that mode raise nothing.
                if (this.checkBox1.Visible)
                {
                    this.CheckContrlEvent(this);
                }
            }
        }
        /// <summary>
        /// Disposes the components container only when it exists, then lets the base class release
        /// the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Builds skyPanel1 with the check box and label inside it. The 40-pixel toggle is placed
        /// at x 182 on the control itself, which leaves 5 pixels to the right edge of the 227-pixel
        /// width. Layout stays suspended until every property is set.
        /// </summary>
        private void InitializeComponent()
        {
            this.skyPanel1 = new SkyPanel();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.butSelX1 = new CoreUI.Cons.baseCon.ButSelX();
            this.skyPanel1.SuspendLayout();
            base.SuspendLayout();
            this.skyPanel1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.skyPanel1.BackColor = System.Drawing.Color.White;
            this.skyPanel1.ColorBK = System.Drawing.Color.FromArgb(180, 180, 180);
            this.skyPanel1.Controls.Add(this.checkBox1);
            this.skyPanel1.Controls.Add(this.label1);
            this.skyPanel1.Location = new System.Drawing.Point(0, 0);
            this.skyPanel1.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this.skyPanel1.Name = DrQSRSidTwhoaPAdL2.dc2pg0DK262bu84VkG.RTxqLTl9MF(22818);
            this.skyPanel1.Size = new System.Drawing.Size(227, 42);
            this.skyPanel1.TabIndex = 2;
            this.skyPanel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.skyPanel1_MouseDown);
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(50, 10);
            this.checkBox1.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this.checkBox1.Name = DrQSRSidTwhoaPAdL2.dc2pg0DK262bu84VkG.RTxqLTl9MF(832);
            this.checkBox1.Size = new System.Drawing.Size(22, 21);
            this.checkBox1.TabIndex = 0;
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            this.checkBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.checkBox1_MouseDown);
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.label1.Location = new System.Drawing.Point(84, 7);
            this.label1.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label1.Name = DrQSRSidTwhoaPAdL2.dc2pg0DK262bu84VkG.RTxqLTl9MF(1166);
            this.label1.Size = new System.Drawing.Size(138, 30);
            this.label1.TabIndex = 1;
            this.label1.Text = DrQSRSidTwhoaPAdL2.dc2pg0DK262bu84VkG.RTxqLTl9MF(22840);
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.label1_MouseDown);
            this.butSelX1.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.butSelX1.IsSel = false;
            this.butSelX1.Location = new System.Drawing.Point(182, 0);
            this.butSelX1.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this.butSelX1.Name = DrQSRSidTwhoaPAdL2.dc2pg0DK262bu84VkG.RTxqLTl9MF(22852);
            this.butSelX1.Size = new System.Drawing.Size(40, 38);
            this.butSelX1.TabIndex = 2;
            this.butSelX1.TimeLeft = -1L;
            this.butSelX1.Visible = false;
            this.butSelX1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.butSelX1_MouseDown);
            this.AutoScaleDimensions = new System.Drawing.SizeF(11f, 21f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.skyPanel1);
            this.Controls.Add(this.butSelX1);
            this.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this.Name = DrQSRSidTwhoaPAdL2.dc2pg0DK262bu84VkG.RTxqLTl9MF(22872);
            this.Size = new System.Drawing.Size(227, 42);
            this.skyPanel1.ResumeLayout(false);
            this.skyPanel1.PerformLayout();
            base.ResumeLayout(false);
        }
    }
}
