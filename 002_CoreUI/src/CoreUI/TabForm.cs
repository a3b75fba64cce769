/*
 * Builds a borderless skinned window whose title area holds a tab strip and add, minimize,
 * maximize/restore and close buttons. Below the title area it shows one content control per tab.
 * The constructor skins the buttons, hooks the tab strip's close, change and mouse-up events to
 * private handlers, and lays everything out. Layout reruns on every size change. AddTab, an
 * approved tab close and a tab change all end in ShowSelectedTab, so only the selected tab's
 * control stays visible. Outside code learns of closes, selection changes and add-button clicks
 * through three events backed by private delegate fields.
 */
using CoreUI.TabMenu;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace CoreUI
{
    public class TabForm : SkyForm
    {
        public TabForm()
        {
            InitializeComponent();
            butMin.Init(skinConfig.ButtionMin);
            butMax.Init(skinConfig.ButtionMax);
            butRestore.Init(skinConfig.ButtionMaxReset);
            butClose.Init(skinConfig.ButtionClose);
            // Gives the tab strip the add button and this form before its events are subscribed.
            tabConX1.init(butAdd, this);
            tabConX1.OnTabClose += OnTabConClose;
            tabConX1.OnTabChane += OnTabConChange;
            tabConX1.OnTabMouseUp += OnTabMouseUp;
            // Lays out the buttons, strip and content area once; after this only OnSizeChanged
            // calls SetLocation.
            SetLocation();
        }
        /// <summary>
        /// Content area under the title, refreshed by SetBroRect; every tab's control is stretched
        /// to it.
        /// </summary>
        public Rectangle BrowSerRect;
        public void SetLocation()
        {
            Point p;
            // Returns early when the buttons don't exist yet, so a size change raised before
            // InitializeComponent has run lays out nothing.
            if (butClose == null)
            {
                return;
            }
            // n is the gap from the right edge and h the gap from the top; both drop to 0 when
            // maximized so the buttons sit flush in the corner.
            int n = 3;
            int h = 2;
            if (WindowState == FormWindowState.Maximized)
            {
                n = 0;
                h = 0;
            }
            p = new Point(Width - n, h);
            // Buttons are placed right to left. With Width 704, the close width 83 and the max
            // width 83 from InitializeComponent: close x = 704-3-83 = 618, max and restore x =
            // 535, min x = 535-61 = 474.
            p = new Point(p.X - butClose.Width, p.Y);
            butClose.Location = p;
            p = new Point(p.X - butMax.Width, p.Y);
            butMax.Location = p;
            // Restore shares the maximize slot; the visibility swap below shows only one of them.
            butRestore.Location = p;
            p = new Point(p.X - butMin.Width, p.Y);
            butMin.Location = p;
            // The tab strip's width in GetAxRect is measured from this x, so the strip ends near
            // the minimize button.
            butMinX = butMin.Location.X;
            // Shows restore while maximized and maximize otherwise.
            if (WindowState == FormWindowState.Maximized)
            {
                if (butRestore.Visible == false)
                {
                    butRestore.Visible = true;
                    butMax.Visible = false;
                }
            }
            else if (butMax.Visible == false)
            {
                butMax.Visible = true;
                butRestore.Visible = false;
            }
            var r = GetAxRect();
            tabConX1.Location = new Point(r.X, r.Y);
            tabConX1.Size = new Size(r.Width, r.Height);
            SetBroRect();
        }
        /// <summary>
        /// Places the tab strip so its bottom edge sits on the content top from GetTaBrowRect. With
        /// a title height of 30 and a tab height of 26, the strip starts at y 8 when maximized
        /// (content at 34). In normal state it starts at y 10 (content at 36), and x moves from 2
        /// to 6 with the width reduced by 6.
        /// </summary>
        private Rectangle GetAxRect()
        {
            int x = 2;
            int y = 0;
            int h = skinConfig.TabXStyle.TabStyle.GetHeight();
            int w = butMinX + skinConfig.tabConf.AddButPy;
            if (WindowState == FormWindowState.Maximized)
            {
                y = skinConfig.TileStylt.GetTileHeight(this) + 4 - skinConfig.TabXStyle.TabStyle.GetHeight();
            }
            else
            {
                x += 4;
                y = skinConfig.TileStylt.GetTileHeight(this) + 6 - skinConfig.TabXStyle.TabStyle.GetHeight();
                w -= x;
            }
            return new Rectangle(x, y, w, h);
        }
        /// <summary>
        /// Normal state keeps a 4-pixel inset on the left and right, hence Width-8. The height also
        /// subtracts 6 and 4. For example, a 704x553 form with title height 30 gives (4, 36, 696,
        /// 513). When maximized, the area spans the full width from y title+4.
        /// </summary>
        public Rectangle GetTaBrowRect()
        {
            Point location;
            Size size;
            if (WindowState == FormWindowState.Maximized)
            {
                location = new Point(0, skinConfig.TileStylt.GetTileHeight(this) + 4);
                size = new Size(this.Width, this.Height - (skinConfig.TileStylt.GetTileHeight(this)));
            }
            else
            {
                location = new Point(4, skinConfig.TileStylt.GetTileHeight(this) + 6);
                size = new Size(this.Width-8, this.Height - (skinConfig.TileStylt.GetTileHeight(this))-6-4);
            }
            Rectangle r = new Rectangle(location.X, location.Y, size.Width, size.Height);
            return r;
        }
        /// <summary>
        /// Stores the content rectangle and applies it to every tab's control, so controls added
        /// earlier follow resizes.
        /// </summary>
        private void SetBroRect()
        {
            int i = 0;
            BrowSerRect = GetTaBrowRect();
            for (i = 0; i < tabConX1.TabList.Count; i++)
            {
                var par = tabConX1.TabList[i];
                par.con.Location = BrowSerRect.Location;
                par.con.Size = BrowSerRect.Size;
            }
        }
        /// <summary>
        /// X of the minimize button from the last SetLocation; 0 until the first layout.
        /// </summary>
        int butMinX;
        /// <summary>
        /// Maximize and restore also resize the form, so this single override covers window-state
        /// layout changes.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            SetLocation();
        }
        void OnWindowStateChanged(object sender, WindowStateChangedEventArgs e)
        {
        }
        /// <summary>
        /// Sets the control's back colour from the skin, registers it with the strip, and hides it
        /// before adding it to the form. Visibility is therefore decided only by ShowSelectedTab
        /// after it is sized.
        /// </summary>
        public void AddTab(Control con)
        {
            con.BackColor = skinConfig.FormStylt.BackStylt.BackColor.GetColor();
            tabConX1.AddTab(new TabPar(con), true, -1);
            con.Visible = false;
            this.Controls.Add(con);
            SetBroRect();
            ShowSelectedTab();
        }
        /// <summary>
        /// Each accessor rereads the backing field, builds the combined or reduced delegate, and
        /// stores it only if the field is unchanged. It retries otherwise, so concurrent subscribe
        /// or unsubscribe calls don't overwrite each other.
        /// </summary>
        public event TabConX.TabEventHanel OnTabClose
        {
            add
            {
                TabConX.TabEventHanel _GetInstance, _GetInstance2, valueToWrite;
                _GetInstance = tabCloseHandler;
                do
                {
                    _GetInstance2 = _GetInstance;
                    valueToWrite = (TabConX.TabEventHanel)Delegate.Combine(_GetInstance2, value);
                    _GetInstance = System.Threading.Interlocked.CompareExchange<TabConX.TabEventHanel>(ref tabCloseHandler, valueToWrite, _GetInstance2);
                }
                while ((object)_GetInstance != (object)_GetInstance2);
            }
            remove
            {
                TabConX.TabEventHanel _GetInstance, _GetInstance2, valueToWrite;
                _GetInstance = tabCloseHandler;
                do
                {
                    _GetInstance2 = _GetInstance;
                    valueToWrite = (TabConX.TabEventHanel)Delegate.Remove(_GetInstance2, value);
                    _GetInstance = System.Threading.Interlocked.CompareExchange<TabConX.TabEventHanel>(ref tabCloseHandler, valueToWrite, _GetInstance2);
                }
                while ((object)_GetInstance != (object)_GetInstance2);
            }
        }
        /// <summary>
        /// Same retry loop as OnTabClose, on tabChangeHandler.
        /// </summary>
        public event TabConX.TabEventHanel2 OnTabChane
        {
            add
            {
                TabConX.TabEventHanel2 _GetInstance, _GetInstance2, valueToWrite;
                _GetInstance = tabChangeHandler;
                do
                {
                    _GetInstance2 = _GetInstance;
                    valueToWrite = (TabConX.TabEventHanel2)Delegate.Combine(_GetInstance2, value);
                    _GetInstance = System.Threading.Interlocked.CompareExchange<TabConX.TabEventHanel2>(ref tabChangeHandler, valueToWrite, _GetInstance2);
                }
                while ((object)_GetInstance != (object)_GetInstance2);
            }
            remove
            {
                TabConX.TabEventHanel2 _GetInstance, _GetInstance2, valueToWrite;
                _GetInstance = tabChangeHandler;
                do
                {
                    _GetInstance2 = _GetInstance;
                    valueToWrite = (TabConX.TabEventHanel2)Delegate.Remove(_GetInstance2, value);
                    _GetInstance = System.Threading.Interlocked.CompareExchange<TabConX.TabEventHanel2>(ref tabChangeHandler, valueToWrite, _GetInstance2);
                }
                while ((object)_GetInstance != (object)_GetInstance2);
            }
        }
        /// <summary>
        /// Signature of NewTabEvent, raised when the add button is clicked.
        /// </summary>
        public delegate void NewTabFun();
        /// <summary>
        /// Same retry loop, on newTabHandler.
        /// </summary>
        public event NewTabFun NewTabEvent
        {
            add
            {
                NewTabFun _GetInstance, _GetInstance2, valueToWrite;
                _GetInstance = newTabHandler;
                do
                {
                    _GetInstance2 = _GetInstance;
                    valueToWrite = (NewTabFun)Delegate.Combine(_GetInstance2, value);
                    _GetInstance = System.Threading.Interlocked.CompareExchange<NewTabFun>(ref newTabHandler, valueToWrite, _GetInstance2);
                }
                while ((object)_GetInstance != (object)_GetInstance2);
            }
            remove
            {
                NewTabFun _GetInstance, _GetInstance2, valueToWrite;
                _GetInstance = newTabHandler;
                do
                {
                    _GetInstance2 = _GetInstance;
                    valueToWrite = (NewTabFun)Delegate.Remove(_GetInstance2, value);
                    _GetInstance = System.Threading.Interlocked.CompareExchange<NewTabFun>(ref newTabHandler, valueToWrite, _GetInstance2);
                }
                while ((object)_GetInstance != (object)_GetInstance2);
            }
        }


        void OnTabMouseUp(MouseEventArgs e)
        {
            
        }
        /// <summary>
        /// Backing fields for the three events above; null when nobody is subscribed.
        /// </summary>
        TabConX.TabEventHanel tabCloseHandler;
        TabConX.TabEventHanel2 tabChangeHandler;
        NewTabFun newTabHandler;
        /// <summary>
        /// A subscriber can veto the close by returning false; with no subscriber the close goes
        /// ahead. When approved, the tab's control is taken off the form and visibility is
        /// recomputed. The result is handed back to the tab strip.
        /// </summary>
        bool OnTabConClose(int index, TabPar par)
        {
            bool r = true;
            if (tabCloseHandler != null)
            {
                r = tabCloseHandler(index, par);
            }
            if (r == true)
            {
                this.Controls.Remove(par.con);
                ShowSelectedTab();
            }
            return r;
        }
        /// <summary>
        /// Shows the control at SelectTab and hides the rest; if SelectTab matches no index, for
        /// example -1, every control is hidden.
        /// </summary>
        void ShowSelectedTab()
        {
            int i;
            for (i = 0; i < tabConX1.TabList.Count; ++i)
            {
                if (i == tabConX1.SelectTab)
                {
                    tabConX1.TabList[i].con.Visible = true;
                    continue;
                }
                tabConX1.TabList[i].con.Visible = false;
            }
        }
        /// <summary>
        /// Visibility is updated before subscribers are told, so they see the new tab already
        /// shown.
        /// </summary>
        void OnTabConChange(int index, TabPar par)
        {
            ShowSelectedTab();
            if (tabChangeHandler != null)
            {
                tabChangeHandler(index, par);
            }
        }
        /// <summary>
        /// The form creates no tab itself; a NewTabEvent subscriber is expected to call AddTab.
        /// </summary>
        void butAdd_OnClick(ButX but)
        {
            if (newTabHandler != null)
            {
                newTabHandler();
            }
        }
        void butClose_OnClick(ButX but)
        {
            this.Close();
        }
        /// <summary>
        /// Setting WindowState resizes the form, which runs SetLocation and swaps the maximize and
        /// restore buttons.
        /// </summary>
        void butMax_OnClick(ButX but)
        {
            this.WindowState = FormWindowState.Maximized;
        }
        void butRestore_OnClick(ButX but)
        {
            this.WindowState = FormWindowState.Normal;
        }
        void butMin_OnClick(ButX but)
        {
            this.WindowState = FormWindowState.Minimized;
        }
        /// <summary>
        /// Disposes designer components, then lets the base form dispose its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Public and passed to the tab strip in the constructor.
        /// </summary>
        public ButX butAdd;
        public CoreUI.TabMenu.TabConX tabConX1;
        private ButX butMin;
        private ButX butRestore;
        private ButX butMax;
        private ButX butClose;
        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.butAdd = new CoreUI.ButX();
            this.tabConX1 = new CoreUI.TabMenu.TabConX();
            this.butMin = new CoreUI.ButX();
            this.butRestore = new CoreUI.ButX();
            this.butMax = new CoreUI.ButX();
            this.butClose = new CoreUI.ButX();
            this.SuspendLayout();
            // 
            // butAdd
            // 
            this.butAdd.Location = new System.Drawing.Point(297, 12);
            this.butAdd.Name = "butAdd";
            this.butAdd.Size = new System.Drawing.Size(61, 23);
            this.butAdd.TabIndex = 2;
            this.butAdd.OnClick += new CoreUI.ButX.OnClickHan(this.butAdd_OnClick);
            // 
            // tabConX1
            // 
            this.tabConX1.Location = new System.Drawing.Point(12, 12);
            this.tabConX1.Name = "tabConX1";
            this.tabConX1.SelectTab_ = 0;
            this.tabConX1.Size = new System.Drawing.Size(105, 23);
            this.tabConX1.TabIndex = 3;
            this.tabConX1.Text = "tabConX1";
            // 
            // butMax
            // 
            this.butMin.Location = new System.Drawing.Point(364, 12);
            this.butMin.Name = "butMax";
            this.butMin.Size = new System.Drawing.Size(61, 23);
            this.butMin.TabIndex = 4;
            this.butMin.OnClick += new CoreUI.ButX.OnClickHan(this.butMin_OnClick);
            // 
            // reButMin
            // 
            this.butRestore.Location = new System.Drawing.Point(431, 12);
            this.butRestore.Name = "reButMin";
            this.butRestore.Size = new System.Drawing.Size(83, 23);
            this.butRestore.TabIndex = 5;
            this.butRestore.OnClick += new CoreUI.ButX.OnClickHan(this.butRestore_OnClick);
            // 
            // butClose
            // 
            this.butMax.Location = new System.Drawing.Point(520, 12);
            this.butMax.Name = "butClose";
            this.butMax.Size = new System.Drawing.Size(83, 23);
            this.butMax.TabIndex = 6;
            this.butMax.OnClick += new CoreUI.ButX.OnClickHan(this.butMax_OnClick);
            // 
            // butHide
            // 
            this.butClose.Location = new System.Drawing.Point(609, 12);
            this.butClose.Name = "butHide";
            this.butClose.Size = new System.Drawing.Size(83, 23);
            this.butClose.TabIndex = 7;
            this.butClose.OnClick += new CoreUI.ButX.OnClickHan(this.butClose_OnClick);
            // 
            // TabForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(704, 553);
            this.Controls.Add(this.butAdd);
            this.Controls.Add(this.tabConX1);
            this.Controls.Add(this.butClose);
            this.Controls.Add(this.butMax);
            this.Controls.Add(this.butRestore);
            this.Controls.Add(this.butMin);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "TabForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "TabForm";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
