/*
 * Hosts a panel of HelpTextBox input fields and adds a hidden layout-editing mode. `init` adds the
 * boxes, lays them out in two columns and then restores each named control's saved position, size
 * and validation settings from a UIConfig read under the panel's Name. A fast left-to-right mouse
 * swipe across the panel toggles edit mode. In edit mode, controls are dragged with the left
 * button, resized with the right, nudged with W/A/S/D, and edited through dialogs opened with T
 * and E. Leaving edit mode writes every child's layout and the form size back to that UIConfig.
 * `cons` is filled by SetTabIndex, so YZ and SetFoceBox depend on `init` having run first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CoreSYS;
using CoreSYS.IO;
using PublicLib;
using LANRIVEX.Frame;
using SuperExcel.NOPI;
using HelpEditLib;

namespace HelpEditLib
{
    public class AutoHTView : Panel
    {
        /// <summary>
        /// Set by `init`; MousePosition checks it so `uicf` is loaded before UIstrite saves to it.
        /// </summary>
        private bool isInit=false;

        private UIConfig uicf;

        /// <summary>
        /// Named child controls in reading order (top to bottom, then left to right), rebuilt by
        /// each SetTabIndex call; an index here equals the control's TabIndex.
        /// </summary>
        public List<Control> cons;

        public HelpTextBox foceBox;

        private List<HelpTextBox> tbxs;

        private bool isPosition=false;

        /// <summary>
        /// Holds only the two latest mouse positions over the panel itself, used to detect the
        /// toggle swipe.
        /// </summary>
        private List<Point> mPoints;

        /// <summary>
        /// mouseX/mouseY follow the pointer on every move for resize deltas; devx/devy keep the
        /// press point for dragging.
        /// </summary>
        private int mouseX,mouseY,devx,devy;

        private System.ComponentModel.IContainer components;

        public AutoHTView()
        {
            InitializeComponent();
            mPoints = new List<Point>();
            // Attached to the panel only, so the toggle swipe is seen only over empty panel area,
            // not over child controls.
            this.MouseMove += MousePosition;
            this.MouseDown += Panel_MouseDown;
        }

        /// <summary>
        /// Validates in `cons` order and stops at the first editable HelpTextBox whose IsYzOk is
        /// false, showing a tip on its inner text box and returning false. Returns true when every
        /// box passes, is read-only, or there are none.
        /// </summary>
        public bool YZ()
        {
            foreach (Control con in cons)
            {
                if (!(con is HelpTextBox))
                {
                    continue;
                }
                HelpTextBox hb = con as HelpTextBox;
                if (hb.IsReadOnly)
                {
                    continue;
                }
                if (hb.IsYzOk)
                {
                    continue;
                }
                string tip = DrQSRSidTwhoaPAdL2.dc2pg0DK262bu84VkG.RTxqLTl9MF(252);
                // List-type boxes also open their help list and keep the looked-up suffix in the
                // tip; other boxes get an empty suffix.
                if (hb.hdd.isTextList)
                {
                    hb.showHelp(true);
                }
                else
                {
                    tip = "";
                }
                Steep.SteepShowhd(hb.textBox1, DrQSRSidTwhoaPAdL2.dc2pg0DK262bu84VkG.RTxqLTl9MF(284) + hb.hdd.YZText + tip);
                return false;
            }
            return true;
        }

        private void Panel_MouseDown(object sender, MouseEventArgs e)
        {
            // A click inside the top-left 5×5 pixel corner while in edit mode re-runs the
            // automatic layout, discarding manual placement.
            if (e.X < 5 && e.Y < 5 && isPosition)
            {
                AutoLayout();
            }
        }

        /// <summary>
        /// Places named children in two columns of equal-height rows. Example: 5 controls in a
        /// 154×90 panel give 5/2+5%2 = 3 rows of 30 px, and width 144 splits into 72+72 with the
        /// right column at x = 76. The odd last control spans 143 px. The −1 x offset and the +1
        /// heights make neighbours overlap by one pixel.
        /// </summary>
        private void AutoLayout()
        {
            List<Control> list = new List<Control>();
            foreach (Control con in this.Controls)
            {
                if (con.Name != "")
                {
                    list.Add(con);
                }
            }
            // With no named controls the division below would be by zero, so only the tab order is
            // rebuilt.
            if (list.Count == 0)
            {
                SetTabIndex();
                return;
            }
            int rowHeight = this.Height / (list.Count / 2 + list.Count % 2);
            int row = 0;
            for (int i = 0; i < list.Count; i += 2)
            {
                int width = this.Width - 10;
                int left = width / 2;
                int right = width - left;
                list[i].Location = new Point(5, row * rowHeight);
                list[i].Size = new Size(left, rowHeight + 1);
                if (i + 1 < list.Count)
                {
                    list[i + 1].Location = new Point(list[i].Location.X + left - 1, row * rowHeight);
                    list[i + 1].Size = new Size(right, rowHeight + 1);
                }
                else
                {
                    list[i].Size = new Size(width - 1, rowHeight + 1);
                }
                row++;
            }
            SetTabIndex();
        }

        private void SetTabIndex()
        {
            cons = new List<Control>();
            foreach (Control c1 in this.Controls)
            {
                if (c1.Name != "")
                {
                    cons.Add(c1);
                }
            }
            // The comparer reports a as later than b when a is lower, or on the same row and
            // further right, which yields reading order.
            LinqExp.SortSky<Control>(cons, (Control a, Control b) =>
            {
                if (a.Location.Y > b.Location.Y)
                {
                    return true;
                }
                else if (a.Location.Y == b.Location.Y && a.Location.X > b.Location.X)
                {
                    return true;
                }
                return false;
            });
            for (int i = 0; i < cons.Count; i++)
            {
                cons[i].TabIndex = i;
            }
        }

        /// <summary>
        /// Focuses the inner text box of the first editable HelpTextBox in tab order, re-applying
        /// TabIndex values to the controls it passes.
        /// </summary>
        public void SetFoceBox()
        {
            for (int i = 0; i < cons.Count; i++)
            {
                cons[i].TabIndex = i;
                if (!(cons[i] is HelpTextBox))
                {
                    continue;
                }
                HelpTextBox hb = cons[i] as HelpTextBox;
                if (hb.IsReadOnly)
                {
                    continue;
                }
                hb.textBox1.Focus();
                return;
            }
        }

        /// <summary>
        /// Records the press point inside the child control; ignored outside edit mode.
        /// </summary>
        private void GetPosition(object sender, MouseEventArgs e)
        {
            if (!isPosition)
            {
                return;
            }
            //记录第一个按下点的坐标
            mouseX = e.X;
            mouseY = e.Y;
            devx = e.X;
            devy = e.Y;
        }

        /// <summary>
        /// Adds the boxes, then hooks mouse, double-click and key handlers on every child, named or
        /// not. Saved settings are applied only to named children, matched by Name; controls
        /// without a saved entry keep the automatic layout.
        /// </summary>
        public void init(params HelpTextBox[] tbs)
        {
            tbxs = tbs.ToList();

            foreach (var tb in tbs)
            {
                this.Controls.Add(tb);
            }
            isInit = true;

            List<Control> named = new List<Control>();
            foreach (Control con in this.Controls)
            {
                if (con.Name != "")
                {
                    named.Add(con);
                }
                con.MouseDown += GetPosition;
                con.MouseMove += Panel_MouseMove;
                con.DoubleClick += Panel_DoubleClick;
                con.KeyDown += SetIsWriteHderClick;
            }

            // Automatic layout runs first so that saved entries below override it per control.
            AutoLayout();
            uicf = (UIConfig)UIConfig.Read(this.Name);

            foreach (Control c in named)
            {
                UIDat uIDat = (UIDat)uicf.GetObj(c.Name);
                if (uIDat != null)
                {
                    c.Location = new Point(uIDat.x, uIDat.y);
                    c.Size = new Size(uIDat.width, uIDat.height);
                    if (c is HelpTextBox)
                    {
                        HelpTextBox hb = c as HelpTextBox;
                        hb.textBox1.Multiline = uIDat.isWrap;
                        hb.hdd.YZText = uIDat.YZText;
                        if (hb.hdd.YZText != null)
                        {
                            // When the validation text contains the looked-up marker and the box
                            // is editable, a help item built from today's year, month and day is
                            // added to its list.
                            if (hb.hdd.YZText.Contains(DrQSRSidTwhoaPAdL2.dc2pg0DK262bu84VkG.RTxqLTl9MF(298)) && !hb.IsReadOnly)
                            {
                                string k = string.Format(DrQSRSidTwhoaPAdL2.dc2pg0DK262bu84VkG.RTxqLTl9MF(306), DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                                hb.hdd.hop.list.Add(new HelpTextDat(k));
                            }
                            if (uIDat.HelpTextName != null && uIDat.HelpTextName != "")
                            {
                                // The help source is looked up by name in `kzOp.k`; the list flag
                                // is restored only when a help name was saved.
                                KZSX kzsx = (KZSX)kzOp.k.GetObj(uIDat.HelpTextName);
                                if (kzsx != null)
                                {
                                    kzsx.SetHelpCon(hb);
                                }
                                hb.hdd.isTextList = uIDat.isList;
                            }
                        }
                    }
                }
                c.Refresh();
            }

            //设置窗口大小
            if (uicf.formHeight > 0 && uicf.formWidth > 0 && this.Parent is Form)
            {
                var mainform = this.Parent as System.Windows.Forms.Form;

                mainform.Size = new System.Drawing.Size(uicf.formWidth, uicf.formHeight);
            }

            // Rebuilt after saved positions are applied so that tab order matches the final
            // layout.
            SetTabIndex();
        }

        /// <summary>
        /// Edit-mode key commands on a child: W/S/A/D move it one pixel up, down, left or right (W
        /// lowers Y).
        /// </summary>
        private void SetIsWriteHderClick(object sender, KeyEventArgs e)
        {
            if (!isPosition)
            {
                return;
            }
            Control c = sender as Control;
            if (e.KeyCode == Keys.W)
            {
                c.Location = new Point(c.Location.X, c.Location.Y - 1);
            }
            if (e.KeyCode == Keys.S)
            {
                c.Location = new Point(c.Location.X, c.Location.Y + 1);
            }
            if (e.KeyCode == Keys.A)
            {
                c.Location = new Point(c.Location.X - 1, c.Location.Y);
            }
            if (e.KeyCode == Keys.D)
            {
                c.Location = new Point(c.Location.X + 1, c.Location.Y);
            }

            if (e.KeyCode == Keys.T)
            {
                // T hands every visible child and the list-based `init` overload to UIdevForm,
                // which can lay the controls out through it.
                List<Control> cons = new List<Control>();

                foreach (Control con in this.Controls)
                {
                    if (con.Visible == true)
                    {
                        cons.Add(con);
                    }
                }

                UIdevForm uIdevForm = new UIdevForm(cons, init);
                uIdevForm.Show(this);
            }

            // E edits the box's validation text, help name and list flag in a modal dialog; the
            // values change only if the dialog reports OK.
            if (e.KeyCode == Keys.E && c is HelpTextBox)
            {
                HelpTextBox hb = c as HelpTextBox;
                CheckGZForm checkGZForm = new CheckGZForm(hb.hdd.YZText, hb.hdd.tagText, hb.hdd.isTextList);
                checkGZForm.ShowDialog(this);
                if (checkGZForm.isOK)
                {
                    hb.hdd.YZText = checkGZForm.helpYZ;
                    hb.hdd.tagText = checkGZForm.helpText;
                    hb.hdd.isTextList = checkGZForm.IsListItem;
                }
            }
        }

        /// <summary>
        /// Lays controls out in rows where a double in `objs` ends a row and scales its height.
        /// Example: [c1, c2, 1.0, c3] in a 154×100 panel gives a row height of 51. c1 sits at x = 5
        /// with width 73 and c2 at x = 77 with width 72. y then grows by 50, and c3 fills 144 px.
        /// </summary>
        private void init(List<object> objs)
        {
            int ratioHeight = ratioHeightFun(objs);
            int y = 0;
            List<Control> controls = new List<Control>();
            for (int i = 0; i < objs.Count; i++)
            {
                if (objs[i] is Control)
                {
                    controls.Add(objs[i] as Control);
                }
                if (i == objs.Count - 1 || objs[i] is double)
                {
                    if (controls.Count != 0)
                    {
                        int x = 5;
                        int ratioWidth = (this.Width - 10) / controls.Count;
                        foreach (Control c1 in controls)
                        {
                            c1.Location = new Point(x, y);
                            c1.Size = new Size(ratioWidth + 1, ratioHeight);
                            if (c1 == controls[controls.Count - 1])
                            {
                                // The last control in a row stretches to 5 px from the right edge,
                                // absorbing integer-division remainders.
                                c1.Size = new Size(this.Width - c1.Location.X - 5, ratioHeight);
                            }
                            x += ratioWidth;
                        }
                    }
                    if (objs[i] is double)
                    {
                        y += (int)(ratioHeight * (double)objs[i]) - 1;
                    }
                    controls.Clear();
                }
            }
            this.Refresh();
        }

        /// <summary>
        /// Counting starts at 1 for the final row, which has no trailing double. Example: doubles
        /// 1.0 and 0.5 in a 100 px panel give 100/2.5 + 1 = 41.
        /// </summary>
        private int ratioHeightFun(List<object> objs)
        {
            double i = 1;
            foreach (object o in objs)
            {
                if (o is double)
                {
                    i += (double)o;
                }
            }
            return (int)(this.Height / i) + 1;
        }

        /// <summary>
        /// A left drag moves the control by the pointer's offset from the press point; because
        /// event coordinates are relative to the moving control, the offset stays small. A right
        /// drag resizes by the change since the previous move, clamped to at least 1×1.
        /// </summary>
        private void Panel_MouseMove(object sender, MouseEventArgs e)
        {
            if (!isPosition)
            {
                return;
            }
            Control c = sender as Control;
            int dism = e.X - devx;
            int disny = e.Y - devy;
            int dw = e.X - mouseX;
            int dh = e.Y - mouseY;
            if (e.Button == MouseButtons.Left)
            {
                c.Location = new Point(c.Location.X + dism, c.Location.Y + disny);
            }
            if (e.Button == MouseButtons.Right)
            {
                int w = c.Width + dw;
                int h = c.Height + dh;
                if (w <= 0)
                {
                    w = 1;
                }
                if (h <= 0)
                {
                    h = 1;
                }
                c.Size = new Size(w, h);
                c.Refresh();
            }
            mouseX = e.X;
            mouseY = e.Y;
        }

        /// <summary>
        /// The mode toggles only when two consecutive move events jump rightward by more than
        /// Width−20. Example: a 154 px panel needs a jump of over 134 px. A leftward jump is
        /// ignored.
        /// </summary>
        private void MousePosition(object sender, MouseEventArgs e)
        {
            mPoints.Add(new Point(e.X, e.Y));
            if (mPoints.Count > 2)
            {
                mPoints.RemoveRange(0, mPoints.Count - 2);
            }
            if (mPoints.Count != 2)
            {
                return;
            }
            if (Math.Abs(mPoints[1].X - mPoints[0].X) <= Width - 20)
            {
                return;
            }
            if (mPoints[1].X <= mPoints[0].X)
            {
                return;
            }
            isPosition = !isPosition;
            if (!isInit)
            {
                // Ensures `uicf` is loaded even when the panel was never initialised with boxes.
                init(new HelpTextBox[0]);
            }
            UIstrite();
        }

        /// <summary>
        /// Switches the parent form between resizable and fixed-dialog borders; nothing happens
        /// when the parent is not a Form.
        /// </summary>
        private void FormBorderChange(bool isOn)
        {
            if (!(this.Parent is Form))
            {
                return;
            }
            Form form = this.Parent as Form;
            if (isOn)
            {
                form.FormBorderStyle = FormBorderStyle.Sizable;
                return;
            }
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
        }

        /// <summary>
        /// Entering edit mode only recolours the panel and makes the form resizable. Leaving it
        /// replaces the saved list with an entry for every child, including unnamed ones, records
        /// the form size and saves. Inner text boxes are hidden while editing and shown afterwards.
        /// </summary>
        private void UIstrite()
        {
            if (isPosition)
            {
                FormBorderChange(true);
                this.BackColor = Color.Coral;
            }
            else
            {
                FormBorderChange(false);
                this.BackColor = SystemColors.Control;
                uicf.uis = new List<UIDat>();

                if (this.Parent is Form)
                {
                    Form form = this.Parent as Form;
                    uicf.formWidth = form.Width;
                    uicf.formHeight = form.Height;
                }

                foreach (Control control in this.Controls)
                {
                    UIDat uIDat = new UIDat(control.Name,
                            control.Location.X,
                            control.Location.Y,
                            control.Size.Width,
                            control.Size.Height,
                            false);
                    // The wrap flag starts as false and is replaced with the inner text box's
                    // Multiline for HelpTextBox children only.
                    if (control is HelpTextBox)
                    {
                        HelpTextBox hb = control as HelpTextBox;
                        uIDat.YZText = hb.hdd.YZText;
                        uIDat.HelpTextName = hb.hdd.tagText;
                        uIDat.isList = hb.hdd.isTextList;
                        hb.textBox1.Visible = true;
                        uIDat.isWrap = hb.textBox1.Multiline;
                    }
                    uicf.uis.Add(uIDat);
                }
                uicf.Save();
            }

            foreach (Control c in this.Controls)
            {
                if (c is HelpTextBox)
                {
                    HelpTextBox helpTextBox = c as HelpTextBox;
                    helpTextBox.textBox1.Visible = !isPosition;
                }
                c.Refresh();
            }
        }

        /// <summary>
        /// In edit mode a double-click toggles the box's multiline state, which is saved as its
        /// wrap flag when edit mode ends.
        /// </summary>
        private void Panel_DoubleClick(object sender, EventArgs e)
        {
            if (!isPosition)
            {
                return;
            }
            if (sender is HelpTextBox)
            {
                HelpTextBox hb = sender as HelpTextBox;
                hb.textBox1.Multiline = !hb.textBox1.Multiline;
                hb.Refresh();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The default Name set here is also the key under which `init` reads the layout
        /// configuration unless the Name is changed.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.BackColor = Color.White;
            this.Name = "AutoHTView";
            this.Size = new Size(154, 83);
            this.ResumeLayout(false);

        }
    }
}
