/*
 * Implements a skinnable tab strip: TabList holds each tab's rectangle, close button and hover
 * point, and SelectTab indexes the selected tab. Layout runs through SetTabRect, which sizes tabs
 * from GetTabWidth and then places the add button (SetTabAddButL) and the close buttons
 * (SetTabCloseBuxL); a selection change goes through SelectTab_, which swaps two tabs' widths
 * instead of laying out again. Drawing goes through draw, whose DrawFace builds a composite bitmap
 * from a background layer, a cached tab layer and the close buttons. Mouse handlers use IsInImg, a
 * per-pixel hit test, to track hover, select and close tabs and drag the owning form from blank
 * space. After a close, the full relayout waits until the mouse leaves the strip.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using CoreSYS;

namespace CoreUI.TabMenu
{
    //***************************
    //自定义选项卡
    //***************************

    /// <summary>
    /// 皮肤系统的选项卡
    /// </summary>
    public partial class TabConX : global::CoreUI.SkyCon
    {
        /// <summary>
        /// 设置标签皮肤
        /// </summary>
        public TabSkin tabSkin;
        /// <summary>
        /// 加入选项卡
        /// </summary>
        public global::CoreUI.ButX ButX_Add;
        /// <summary>
        /// Owning form, set by init; double-click uses it to maximize or restore, and a left-button
        /// drag on blank space uses it to move the window.
        /// </summary>
        TabForm Form;                     //容器
        /// <summary>
        /// Narrow width, 40 from the constructor: a tab narrower than this is widened to it and the
        /// strip is marked as overflowing.
        /// </summary>
        private int TabWidth;             //标签面板宽度
        /// <summary>
        /// Minimum width of the selected tab, 100 from the constructor; close buttons are hidden on
        /// other tabs narrower than this, and GetTabWidth reserves it when tabs get too narrow.
        /// </summary>
        private int MinTabWidth;          //标签最小宽度

        /// <summary>
        /// 选项卡效果参数设置
        /// </summary>
        public List<global::CoreUI.TabMenu.TabPar> TabList = new List<global::CoreUI.TabMenu.TabPar>();

        /// <summary>
        /// Set by draw and AddTab and consumed by UpdateTabImage, so the cached tab layer is
        /// repainted on the next DrawFace instead of being reused.
        /// </summary>
        private bool isForceDraw;      //强制绘图

        /// <summary>
        /// Starts with a fresh skin and a placeholder add button whose only later use is to hand
        /// its location to the button passed to init.
        /// </summary>
        public TabConX()
        {
            this.tabSkin = new TabSkin();
            this.ButX_Add = new global::CoreUI.ButX();
            this.TabWidth = 40;
            this.MinTabWidth = 100;
            // DoubleClick carries no coordinates, so the handler uses the last position recorded
            // by OnMouseMove.
            this.DoubleClick += new EventHandler(this.OnTabDoubleClick);
        }
        //选取
        /// <summary>
        /// 选中选项卡
        /// </summary>
        public int SelectTab = -1;
        /// <summary>
        /// 双击选项卡空白处时最大化或还原窗体
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        private void OnTabDoubleClick(object a, EventArgs b)
        {
            // Before init there is no form to maximize, so a double-click does nothing.
            if (this.Form == null)
                return;
            // IsInImg returns -1 on blank space or on a transparent pixel of a tab image, so only
            // those spots toggle the window state.
            int index = this.IsInImg(this.selX, this.selY);
            if (index == -1)
                this.Form.WinMaxNor();
        }
        /// <summary>
        /// 鼠标最后的位置
        /// </summary>
        private int selX = 0, selY = 0;
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="add">默认添加选项卡按钮</param>
        /// <param name="tabForm">容器</param>
        public void init(ButX add, TabForm tabForm)
        {
            // Keeps the form for the double-click and drag behaviour.
            this.Form = tabForm;

            // The supplied button takes the skin's add-button image and the placeholder's
            // position, then replaces it, so later layout moves this button.
            add.Init(tabSkin.ButtionTabAdd);
            add.Location = ButX_Add.Location;
            ButX_Add = add;
        }
        /// <summary>
        /// 根据标签ID获取标签索引
        /// </summary>
        /// <param name="guid">标签索引</param>        
        public int getTabListP(string guid)
        {
            // Linear search comparing each tab's guid in string form; returns the first match, or
            // -1 when none matches or the list is empty.
            for (int i = 0; i < this.TabList.Count; i++)
                if (this.TabList[i].guid.ToString() == guid)
                    return i;
            return -1;
        }

        /// <summary>
        /// 安装选项卡，可设置光标位置，不设置光标位置时新安装的选项卡，将自动被置于最后一个
        /// </summary>
        /// <param name="tab">选项卡参数</param>
        /// <param name="isSelect">是否选中</param>
        /// <param name="newTabIndex">新建选项卡的位置 -1将被添加到最后一个</param>
        public void AddTab(global::CoreUI.TabMenu.TabPar tab,bool isSelect,int newTabIndex)
        {
            // Each tab gets its own close button from the skin's close style at the origin;
            // SetTabRect below moves it to the tab's right edge.
            tab.ButX_TabClose = new global::CoreUI.TabMenu.ButConX(this.tabSkin.TabXStyle.TabClose, this, new Point(0, 0));//关闭
            // An index of -1, or one at or past the end, appends the tab; a strip with no
            // selection then selects it even when isSelect is false.
            if (newTabIndex == -1 || newTabIndex >= this.TabList.Count)
            {
                this.TabList.Add(tab);
                //选中新加的选项卡 (a strip with no selection selects its first tab)
                if (isSelect || this.SelectTab == -1)
                    this.SelectTab = this.TabList.Count - 1;
            }
            else
            {
                // Otherwise the tab goes after newTabIndex. Example: with three tabs, newTabIndex
                // 0 puts it at 1, and a selection at 1 or 2 moves up by one so it still points at
                // the same tab.
                this.TabList.Insert(newTabIndex + 1, tab);
                //选中新加的选项卡
                if (isSelect)
                    this.SelectTab = newTabIndex + 1;
                else if (this.SelectTab > newTabIndex)
                    this.SelectTab++;
            }

            // The shared handler finds which tab owns the clicked button by comparing button
            // references.
            tab.ButX_TabClose.OnMouseClick += new global::CoreUI.TabMenu.ButConX.MouseClickHandler(this.OnTabCloseClick);
            // Marks the cached tab layer stale so the new tab is painted.
            this.isForceDraw = true;
            
            //绘制选项卡
            SetTabRect();
            // Rectangles are recomputed for every tab before painting, because adding a tab
            // changes the shared width from GetTabWidth.
            draw();
        }
        /// <summary>
        /// 关闭当前选中的选项卡
        /// </summary>
        public void CloseTabSelect()
        {
            // Goes through the same veto and selection logic as a close-button click.
            this.CloseTab(this.SelectTab_);
        }
        /// <summary>
        /// 关闭选项卡，请求关闭
        /// </summary>
        /// <param name="i">要关闭的选项卡</param>
        public bool CloseTab(int i)
        {
            // Indexes outside the list are rejected without raising any event.
            if (i <= -1 || i >= this.TabList.Count)
                return false;

            global::CoreUI.TabMenu.TabPar tabPar = this.TabList[i];
            //请求关闭
            if (this.OnTabClose != null)
            {
                // A subscriber returning false cancels the close; without subscribers every close
                // proceeds.
                if (!this.OnTabClose(i, tabPar))
                    return false;
            }
            //先更新选择索引
            if (i == this.SelectTab)
            {
                // A closed selected tab passes the selection to its right neighbour, or to its
                // left one when it is last. With a single tab, i - 1 is -1, which the setter
                // ignores.
                if (i < this.TabList.Count - 1)
                {
                    this.SelectTab_ = i + 1;
                }
                else
                {
                    this.SelectTab_ = i - 1;
                }
            }

            //更新所有选项卡坐标
            if (this.TabList.Count != i + 1) //不是最后一个
            {
                // The gap is the distance between this tab's X and the next one's, i.e. its width
                // plus spacing. Example: tabs at X 0 and 130 shift every later tab and close
                // button left by 130, so the widths stay unchanged.
                int shiftDistance = this.TabList[i + 1].rect.X - this.TabList[i].rect.X;//需要平移的距离
                for (int j = i + 1; j < this.TabList.Count; j++)
                {
                    this.TabList[j].rect.X -= shiftDistance;
                    this.TabList[j].ButX_TabClose.Location.X -= shiftDistance;//关闭按钮同样平移
                }
                // When the selection moved to the right neighbour, that tab drops one index after
                // the removal, so SelectTab is decremented to keep pointing at it.
                if (this.SelectTab > i)
                {
                    this.SelectTab--;
                }
            }
            // Removal happens only after the shifts and index updates above, which read positions
            // from the old list.
            this.TabList.RemoveAt(i);
            this.draw();

            // Subscribers get -1 and null when the last tab closes, otherwise the new selection
            // and its tab.
            if (this.OnTabChane != null)
            {
                if (this.TabList.Count == 0)
                    this.OnTabChane(-1, null);
                else
                    this.OnTabChane(this.SelectTab_, this.TabList[this.SelectTab_]);
            }

            // Widths are not recomputed yet; OnMouseLeave starts a one-second timer for
            // SetTabRect, so the remaining tabs keep their widths while the pointer stays over the
            // strip, and meanwhile SetTabAddButL keeps the add button after the last tab.
            this.isLayoutPending = true;
            this.SetTabAddButL();
            // This path returns false just as the rejected paths do; a completed close shows up
            // through OnTabChane and the smaller TabList.
            return false;
        }
        /// <summary>
        /// 设置选中标签
        /// </summary>

        public int SelectTab_
        {
            // Reading gives the raw index; writing also moves tabs, so the public SelectTab field
            // can be assigned without any layout change.
            get { return this.SelectTab; }
            set
            {
                // Negative indexes are ignored, which also covers the -1 produced when the only
                // tab is closed.
                if (value < 0)
                {
                    return;
                }
                // Indexes past the end are ignored too, leaving the selection unchanged.
                if (value >= this.TabList.Count)
                {
                    return;
                }

                // The two tabs swap widths and the tabs between them shift by the difference, so
                // the right edge of the strip stays put.
                Rectangle rNew = this.TabList[value].rect;
                Rectangle rSel = this.TabList[this.SelectTab].rect;
                // Example: selected width 100 and new width 40 give rw 60; moving the selection
                // right from 1 to 3 makes tab 1 40 wide, moves tabs 2 and 3 left by 60, and makes
                // tab 3 100 wide.
                int rw = rSel.Width - rNew.Width;

                if (this.SelectTab < value)
                {
                    //右边选中，中间的选项卡左移
                    for (int j = this.SelectTab; j <= value; j++)
                    {
                        // The old selected tab keeps its X and only narrows; the tabs after it
                        // shift.
                        if (j == this.SelectTab)
                        {
                            this.TabList[j].rect.Width = rNew.Width;
                            continue;
                        }
                        if (j == value)
                        {
                            this.TabList[j].rect.Width = rSel.Width;
                        }
                        // This also shifts the newly selected tab, whose left neighbours shrank by
                        // rw.
                        this.TabList[j].rect.X -= rw;
                    }
                }
                else
                {
                    //左边选中，中间的选项卡右移
                    for (int j = value; j <= this.SelectTab; j++)
                    {
                        // Moving left, the new tab grows to the selected width in place, and every
                        // tab after it up to the old selection moves by rw.
                        if (j == value)
                        {
                            this.TabList[j].rect.Width = rSel.Width;
                        }
                        // When value equals SelectTab both assignments run on the same tab, so its
                        // width does not change.
                        if (j == this.SelectTab)
                        {
                            this.TabList[j].rect.Width = rNew.Width;
                        }
                        if (j != value)
                        {
                            this.TabList[j].rect.X += rw;
                        }
                    }
                }
                // The index changes only after the widths are swapped, since the loops above read
                // the old index.
                this.SelectTab = value;
                // Close buttons follow the new widths and the visibility rule, which always shows
                // the selected tab's button.
                this.SetTabCloseBuxL();
                draw();
            }
        }
        

        /// <summary>
        /// 选项卡关闭事件
        /// </summary>
        public event TabEventHanel OnTabClose;
        /// <summary>
        /// 标签关闭按钮点击
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        void OnTabCloseClick(ButConX a, MouseEventArgs b)
        {
            // Finds the tab by comparing button references, not positions.
            for (int j = 0; j < this.TabList.Count; j++)
            {

                if (this.TabList[j].ButX_TabClose == a)
                {
                    // Clicks on a button the skin reports as not shown are ignored.
                    if (!a.isCloseVislble)
                        continue;
                    //通知关闭
                    this.CloseTab(j);
                    // Stops after the first match, since CloseTab changes the list being scanned.
                    return;
                }
            }
        }

        /// <summary>
        /// 鼠标经过
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Saved for OnTabDoubleClick, which has no coordinates of its own.
            selX = e.X;
            selY = e.Y;
            // The base call runs before the hover and drag handling below.
            base.OnMouseMove(e);

            //强制取消延时布局
            if (e.X != -10 && this.newTab != null && this.newTab.Enabled == true)
            {
                this.newTab.Enabled = false;
                this.isLayoutPending = true;
            }

            // IsInImg also stores the hover point on the hit tab when it is not selected, so
            // DrawTabs can paint the hover effect.
            int select = IsInImg(e.X, e.Y);

            //鼠标移到未选中的选项卡上
            if (select != -1 && select != this.SelectTab)
            {
                // Only the hovered tab keeps a hover point; every other one is cleared, and the
                // strip is repainted on each move over an unselected tab.
                for (int j = 0; j < this.TabList.Count; j++)
                {
                    if (j != select && this.TabList[j].MouseFire != null)
                        this.TabList[j].MouseFire = null;
                }
                //重新绘制
                draw();
            }
            //没有经过选项卡
            else
            {
                // Over blank space or the selected tab, the strip is repainted only when some
                // hover point was actually cleared.
                bool isMush = false;
                //清除
                for (int j = 0; j < this.TabList.Count; j++)
                {
                    if (this.TabList[j].MouseFire != null) { this.TabList[j].MouseFire = null; isMush = true; }
                }
                if (isMush)
                {
                    this.draw();
                }
            }

            //空白处拖动窗体
            if (select != -1 || e.Button != MouseButtons.Left)
                return;
            // A maximized window on a single screen is not dragged.
            if (this.Form.WindowState == FormWindowState.Maximized && Screen.AllScreens.Length <= 1)
                return;
            // isMouseDown is set in OnMouseDown and cleared in OnMouseUp, so only a press that
            // started on this control drags the form.
            if (this.isMouseDown)
                this.Form.SetMessage();
        }


        /// <summary>
        /// 切换选项卡事件
        /// </summary>
        public event TabEventHanel2 OnTabChane;

        //*******************************
        // 作用 :  手动调用切换选项卡事件
        //*******************************
        /// <summary>
        /// 手动调用切换选项卡事件，可用来处理复选框及特殊选项卡的处理
        /// </summary>
        /// <param name="sel"></param>
        /// <param name="tab"></param>
        public void RunOnTabChaneEvent(int sel, TabPar tab)
        {
            // The tab argument is not used; subscribers receive TabList[sel] instead.
            if (this.OnTabChane!=null)
            {
                this.OnTabChane(sel, this.TabList[sel]);
            }
        }

        /// <summary>
        /// 根据鼠标点击选项卡选项卡的切换
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Flag read by the drag logic in OnMouseMove.
            this.isMouseDown = true;
            base.OnMouseDown(e);

            // Pressing the selected tab or blank space changes nothing here.
            int select = IsInImg(e.X, e.Y);
            
			//选项卡处理
            if (select != this.SelectTab && select != -1)
            {
                try
                {
                    // A press on a visible close button of an unselected tab does not select it,
                    // leaving the click to the button on mouse-up.
                    if (this.TabList[select].ButX_TabClose.bitmap != null)
                        if (this.TabList[select].ButX_TabClose.Vislble && this.TabList[select].ButX_TabClose.isInImg(e.X, e.Y))
                            return;
                    // Through the setter, so widths are swapped and close buttons repositioned.
                    this.SelectTab_ = select;
                    // The next mouse-up is swallowed, so the press that selected a tab cannot also
                    // trigger a close button or OnTabMouseUp.
                    isXTemp = false;
                    this.draw();

                    //切换选项卡事件处理
                    if (this.OnTabChane != null)
                        this.OnTabChane(select, this.TabList[select]);
                }
                catch (Exception)
                {

                }
            }
        }

        /// <summary>
        /// 标签松开事件
        /// </summary>
        public event OnEventTabMouseUp OnTabMouseUp;
        /// <summary>
        /// 标签松开事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Ends any window drag started in OnMouseMove.
            this.isMouseDown = false;
            base.OnMouseUp(e);

            //选中后第一次松开
            if (!this.isXTemp)
            {
                // Consumes the flag set by OnMouseDown; later releases go on to the checks below.
                this.isXTemp = true;
                return;
            }

            //标签关闭按钮
            for (int j = 0; j < this.TabList.Count; j++)
            {
                // Tabs whose close button has no image are skipped.
                if (this.TabList[j].ButX_TabClose.bitmap == null)
                    continue;
                // A close button that reports handling the release stops the scan, and
                // OnTabMouseUp is not raised.
                if (this.TabList[j].ButX_TabClose.ParCon_MouseUp(e))
                {
                    return;
                }
            }

            // Only releases that no close button handled reach subscribers.
            if (this.OnTabMouseUp != null) { this.OnTabMouseUp(e); }
        }

        
		/// <summary>
        /// 鼠标离开事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseLeave(EventArgs e)
        {
            //延时重新布局
            if (this.isLayoutPending == true)
            {
                // The flag is cleared so each pending layout starts the timer once; the timer is
                // created on first use and reused afterwards.
                this.isLayoutPending = false;
                if (this.newTab == null)
                {
                    this.newTab = new System.Windows.Forms.Timer();
                    // One-second delay before SetTabRect runs; OnLeaveTimerTick stops the timer
                    // after its first tick.
                    this.newTab.Interval = 1000;//设定1秒钟执行一次 
                    this.newTab.Tick += new EventHandler(this.OnLeaveTimerTick);
                }
                this.newTab.Enabled = true;
                this.newTab.Start();
            }
            //离开当前鼠标点的选项卡
            this.OnMouseMove(new MouseEventArgs(MouseButtons.None, 0, -10, -10, -10));
            // Repaints again after the synthetic move so the hover effect is gone.
            this.draw();
            base.OnMouseLeave(e);
        }
        /// <summary>
        /// 延时重新布局
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        void OnLeaveTimerTick(object a, EventArgs b)
        {
            // Recomputes every tab's width now that the pointer has left, then repaints.
            this.SetTabRect();
            this.draw();
            // Stopping after the first tick makes the timer a one-shot delay.
            this.newTab.Stop();
        }
        /// <summary>
        /// 在指定位置是否可以点击某个选项
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public int IsInImg(int x, int y)
        {
            // Returns the first tab, in list order, whose rectangle holds the point and whose skin
            // image accepts it.
            MousePoint P;
            Bitmap bit;
            for (int j = 0; j < this.TabList.Count; j++)
            {
                // The rectangle check is half-open: the right and bottom edges belong to the next
                // area.
                if (x >= this.TabList[j].rect.X && y >= this.TabList[j].rect.Y && x < this.TabList[j].rect.X + this.TabList[j].rect.Width&& y < this.TabList[j].rect.Y + this.TabList[j].rect.Height)
                {
                    // The selected and unselected tabs have different skin images, so the test
                    // uses the image this tab is drawn with.
                    if (this.SelectTab == j)
                    {
                        bit = this.tabSkin.TabXStyle.TabStyleSel.GetBitMap();
                    }
                    else
                    {
                        bit = (this.tabSkin.TabXStyle.TabStyle as HighPanelStyle).GetBitMap();
                    }
                    // The point is made relative to the tab's rectangle before the pixel test.
                    P = new MousePoint(x - this.TabList[j].rect.X, y - this.TabList[j].rect.Y);
                    // A point on a pixel the pixel test rejects counts as a miss, so clicks there
                    // fall through as blank space.
                    if (SX.isInImg(P.x, P.y, bit, ClickType.PixeYes))
                    {
                        //划过的选项卡
                        if (j != this.SelectTab)
                            this.TabList[j].MouseFire = P;
                        // Recording the hover point here makes every hit test, not only mouse
                        // moves, update hover state.
                        return j;
                    }
                }
            }
            return -1;
        }
        /// <summary>
        /// Composite surface: the background, tabs and close buttons are drawn here, then copied to
        /// the screen at once.
        /// </summary>
        Graphics faceGraphics;          //界面
        Bitmap faceBitmap;
        /// <summary>
        /// Background layer, rebuilt by DrawBack when the control size changes.
        /// </summary>
        Graphics rg2;                   //背景
        Bitmap bb_tb;
        /// <summary>
        /// Tab layer, cached between draws and repainted only when UpdateTabImage asks for it.
        /// </summary>
        Graphics bb_g;                  //选项卡
        Bitmap bb;
        /// <summary>
        /// Scratch surface for one tab's text, created once and reused for every tab.
        /// </summary>
        Graphics g_t;                   //标签文字
        Bitmap bb_t;
        /// <summary>
        /// Height of the first measured text, used to centre every label.
        /// </summary>
        int textHeight;                 //文字高度
        bool isXTemp;                   //选中后第一次松开鼠标
        bool isMouseDown;               //鼠标按下
        bool isLayoutPending;           //需要延时重新布局
        bool isTabOverflow;             //选项卡超出
        System.Windows.Forms.Timer newTab;  //延时布局
        /// <summary>
        /// 是否可以绘制
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        private bool CanDraw(Graphics a)
        {
            // Always allows drawing.
            return true;
        }
        /// <summary>
        /// 强制绘图
        /// </summary>
        public void draw()
        {

            // Set even when the call below returns early, so the next draw that gets through
            // repaints the tab layer.
            this.isForceDraw = true;

            // ValuesStop is false while a draw is running; a nested call returns here instead of
            // drawing.
            if (this.ValuesStop == false) return;//未结束绘制
            try
            {
                // Paints at once through CreateGraphics rather than waiting for a Paint message.
                this.ValuesStop = false;

                using (Graphics g_face = this.CreateGraphics())
                {
                    DrawFace(g_face);
                }
                // If DrawFace throws, this line is skipped and the catch below sets ValuesStop
                // again.
                this.ValuesStop = true;
            }
            catch (Exception)
            {
                // A failed draw still resets the guard so later draws can run.
                this.ValuesStop = true;
            }
        }
		
        /// <summary>
        /// 绘制整个选项卡界面
        /// </summary>

        private void DrawFace(Graphics a)
        {
            // Nothing is drawn in the designer.
            if (OSEnvironment.IsInDesignMode())
                return;
            if (!this.CanDraw(a))
                return;

            // The composite is rebuilt on first use and on resize; the size check uses the
            // background bitmap, which DrawBack resizes later in the same pass.
            if (this.faceGraphics == null || this.bb_tb.Width != this.Width || this.bb_tb.Height != this.Height)
            {
                if (this.faceGraphics != null)
                {
                    this.faceGraphics.Dispose();
                }
                this.faceBitmap = new Bitmap(this.Width, this.Height);
                this.faceGraphics = Graphics.FromImage(this.faceBitmap);
            }
            //清理背景
            Dr.DrawRectangleFill(new Rectangle(0, 0, this.Width, this.Height), this.faceGraphics, this.tabSkin.TabColorBack);
            // Layer order: background colour, background layer, tabs, then close buttons on top.
            this.DrawBack(this.faceGraphics);
            this.DrawTabs(this.faceGraphics);
            this.DrawTabClose(this.faceGraphics);
            // The finished composite goes to the target in one call.
            a.DrawImage(this.faceBitmap, 0, 0);//载入图片
        }
		
        /// <summary>
        /// 开始绘制
        /// </summary>
        public bool ValuesStop = true;
        /// <summary>
        /// 更新选项卡背景
        /// </summary>
        /// <param name="a"></param>

        private void DrawBack(Graphics a)
        {
            // The add button is repositioned on every draw, which keeps it tracking the layout.
            this.SetTabAddButL();
            if (this.rg2 == null || this.bb_tb.Width != this.Width || this.bb_tb.Height != this.Height)
            {
                if (this.rg2 != null)
                {
                    this.bb_tb.Dispose();
                    this.rg2.Dispose();
                }
                this.bb_tb = new Bitmap(this.Width, this.Height);
                this.rg2 = Graphics.FromImage(this.bb_tb);
                // A size change relays out every tab, so widths follow the control width.
                this.SetTabRect();
            }
            a.DrawImage(this.bb_tb, 0, 0);
        }
 
        /// <summary>
        /// 更新选项卡图像，返回是否需要重新绘制
        /// </summary>
        private bool UpdateTabImage()
        {
            // Same size: repaint only when isForceDraw is set, clearing it. draw always sets it,
            // while a plain OnPaint reuses the cached layer.
            if (this.bb != null && this.bb.Width == this.Width && this.bb.Height == this.Height)
            {
                if (this.isForceDraw)
                {
                    this.isForceDraw = false;
                    return true;
                }
                return false;
            }
            if (this.bb != null)
            {
                this.bb.Dispose();
                this.bb_g.Dispose();
            }
            // A new size needs a new bitmap, which always has to be painted.
            this.bb = new Bitmap(this.Width, this.Height);
            this.bb_g = Graphics.FromImage(this.bb);
            return true;
        }
        /// <summary>
        /// 更新选项卡添加按钮的坐标
        /// </summary>
        public void SetTabAddButL()
        {
            // With no tabs the button sits at x 10, centred on the tab height.
            if (this.TabList.Count == 0)
            {
                TabXStyle style = this.tabSkin.TabXStyle;
                int tox = 10;
                Point pp3 = this.Location;
                // Y adds this control's Location, so the button is placed in the parent's
                // coordinates.
                int toy = pp3.Y + (int)(style.TabStyle.GetHeight() * 0.5f - ButX_Add.Height * 0.5f);
                ButX_Add.Location = new Point(tox, toy);
                return;
            }

            TabConf conf = this.tabSkin.tabConf;
            int i = this.TabList.Count - 1;
            float width_tb = this.GetTabWidth();
            Point pp1 = this.Location;
            // Rightmost X the add button may take, also in parent coordinates.
            int maxX = this.Width - ButX_Add.Width + pp1.X;   //整个选项卡最右边
            int locY = pp1.Y + (int)(this.TabList[i].rect.Height * 0.5f - ButX_Add.Height * 0.5f);
            int locX;
            // At default width, or while a relayout is pending after a close, the button follows
            // the last tab; otherwise tabs fill the strip and the button sits at the right edge.
            if (width_tb == conf.defWidth || this.isLayoutPending)
            {
                //跟在最后一个选项卡后面
                locX = pp1.X + this.TabList[i].rect.X + this.TabList[i].rect.Width + conf.AddButPy;
                if (locX > maxX)
                    locX = maxX;
            }
            else
            {
                //已移到整个选项卡最右边
                locX = maxX;
            }
            Point pp2 = this.ButX_Add.Location;
            if (pp2.X != locX || pp2.Y != locY)
                ButX_Add.Location = new Point(locX, locY);
        }
        /// <summary>
        /// 获取选项卡宽度 内部调用
        /// </summary>
        public float GetTabWidth()
        {
            TabConf W = this.tabSkin.tabConf;

            float s = W.defWidth;
            // Room for tabs: the control width minus the add button and 8 pixels.
            float lefts = this.Width - this.ButX_Add.Width - 8;
            // Spacing taken is py * Count - 1. Example: width 600, button 30, py 2, 3 tabs gives
            // (562 - 5) / 3 = 185.67, below a default of 200, so that is used.
            lefts = (lefts - (W.py * this.TabList.Count - 1)) / this.TabList.Count;

            if (lefts < s)
            {
                s = lefts;
            }
            // Below MinTabWidth, one tab's share becomes MinTabWidth and the rest splits the
            // remainder. Example: with 8 tabs the first pass gives 68.375, so (462 - 16) / 7 =
            // 63.71.
            if (s < this.MinTabWidth)
            {
                lefts = this.Width - this.ButX_Add.Width - 8 - this.MinTabWidth;
                s = (lefts - W.py * this.TabList.Count) / (this.TabList.Count - 1);
            }
            return s;
        }
        /// <summary>
        /// 更新选项卡坐标 内部调用
        /// </summary>
        public void SetTabRect()
        {
            // Reset here and set again below when any tab has to be widened to TabWidth.
            this.isTabOverflow = false;
            if (this.TabList.Count == 0)
            {
                return;
            }
            //标签字体样式
            TabXStyle r = this.tabSkin.TabXStyle;
            //标签参数
            TabConf c = this.tabSkin.tabConf;

            float width_tb = this.GetTabWidth();
            for (int j = 0; j < this.TabList.Count; j++)
            {
                // Tabs are laid left to right at width_tb plus py apart, all as tall as the skin's
                // tab image; fractions are truncated.
                this.TabList[j].rect = new Rectangle((int)(width_tb * j + c.py * j), 0, (int)width_tb, r.TabStyle.GetHeight());
            }
            // The add button is placed from the computed width before the adjustments below.
            this.SetTabAddButL();

            //宽度不足时使用标签面板宽度
            if (width_tb < this.TabWidth)
            {
                // Below TabWidth every tab gets TabWidth instead, so the row may run past the add
                // button; DrawTabs then fades the right edge.
                this.isTabOverflow = true;
                for (int j = 0; j < this.TabList.Count; j++)
                {
                    this.TabList[j].rect = new Rectangle(this.TabWidth * j + c.py * j, 0, this.TabWidth, r.TabStyle.GetHeight());
                }
            }

            //移除 小宽度
            for (int j = 0; j < this.TabList.Count; j++)
            {
                //选中的选项卡至少为最小宽度
                if (j == this.SelectTab && this.TabList[j].rect.Width < this.MinTabWidth)
                {
                    // The selected tab is widened to MinTabWidth and every tab after it moves
                    // right by the added amount.
                    int width_t = this.MinTabWidth - this.TabList[j].rect.Width;
                    this.TabList[j].rect.Width = this.MinTabWidth;

                    for (int i = j + 1; i < this.TabList.Count; i++)
                        this.TabList[i].rect.X += width_t;

                    continue;
                }
                if (this.TabList[j].rect.Width < this.TabWidth)
                {
                    // Any other tab below TabWidth is widened the same way and marks the strip as
                    // overflowing.
                    int width_t = this.TabWidth - this.TabList[j].rect.Width;
                    this.TabList[j].rect.Width = this.TabWidth;
                    this.isTabOverflow = true;

                    for (int i = j + 1; i < this.TabList.Count; i++)
                    {
                        this.TabList[i].rect.X += width_t;
                    }
                }
            }
            // Runs only when tabs were shrunk to fit and none overflowed.
            if (width_tb != c.defWidth && !this.isTabOverflow)//平衡里面能合理的放下
            {
                Rectangle last = this.TabList[this.TabList.Count - 1].rect;
                if (last.X + last.Width != this.Width - this.ButX_Add.Width - 8)
                {
                    #region 超出剪切版
                    // fesda is the gap in pixels between the last tab's right edge and the add
                    // button's left edge.
                    int fesda = this.Width - this.ButX_Add.Width - last.X - last.Width;
                    // A gap larger than the number of tabs minus one returns here, which also
                    // skips the close-button update at the end.
                    if (this.TabList.Count - 1 - fesda < 0)
                    {
                        return;
                    }
                    // Example: 4 tabs and fesda 2 narrow tab 1 and move tabs 2 and 3 left by 1,
                    // then narrow tab 2 and move tab 3 left by 1; the last tab's X then gains 2.
                    for (int s = fesda; s > 0; s--)
                    {
                        this.TabList[this.TabList.Count - s - 1].rect.Width -= 1;
                        for (int t = this.TabList.Count - s; t < this.TabList.Count; t++)
                        {
                            this.TabList[t].rect.X -= 1;
                        }
                    }
                    this.TabList[this.TabList.Count - 1].rect.X += fesda;
                    #endregion
                }
            }

            // Close buttons are placed last, after every width change above.
            this.SetTabCloseBuxL();
        }
        /// <summary>
        /// 设置标签关闭按钮的坐标
        /// </summary>
        public void SetTabCloseBuxL()
        {
            TabXStyle r = this.tabSkin.TabXStyle;

            //初始化
            for (int c = 0; c < this.TabList.Count; c++)
            {
                // A skin without a close style leaves the buttons where they are.
                if (r.TabClose == null)
                    continue;
                Rectangle t = this.TabList[c].rect;
                // Each button sits at the tab's right edge, inset by the close image width and the
                // skin's right border, and is centred on the tab height.
                this.TabList[c].ButX_TabClose.Location = new Point(t.X + t.Width - r.TabClose.ImgNor.Width - r.TabStyle.GetRightWidth(), (int)(r.TabStyle.GetHeight() * 0.5f - r.TabClose.ImgNor.Height * 0.5f));
            }
            //超小不关闭
            for (int i = 0; i < this.TabList.Count; i++)
            {
                // Tabs narrower than MinTabWidth hide their close button.
                if (this.TabList[i].rect.Width >= MinTabWidth)
                    this.TabList[i].ButX_TabClose.Vislble = true;
                else
                    this.TabList[i].ButX_TabClose.Vislble = false;
            }

            //选中

            this.TabList[this.SelectTab].ButX_TabClose.Vislble = true;
        }
        //***********************************
        //作用：绘制标签
        //***********************************
        /// <param name="a"></param>
        private void DrawTabText(TabPar a)//标签内容        
        {
            //绘制文字
            if (a.rect.Width < 44)
            {
                // Tabs narrower than 44 pixels get no label.
                return;
            }
            //标签字体样式
            PELVILIAFont W = this.tabSkin.TabXStyle.FontPELVILIA;
            if (this.g_t == null)
            {
                //获取文字尺寸
                Size size = TextRenderer.MeasureText(this.bb_g, a.text, W.GetFont(), new Size(0, 0), TextFormatFlags.NoPadding);
                // The scratch bitmap is as wide as the default tab and as tall as the first
                // measured text, and is kept for all later labels.
                this.bb_t = new Bitmap(tabSkin.tabConf.defWidth, size.Height);
                g_t = Graphics.FromImage(this.bb_t);
                this.textHeight = size.Height;
                SX.SetTextRender(this.g_t);
            }
            //清理背景
            g_t.Clear(Color.FromArgb(0, 0, 0, 0));

            // The text is drawn at the scratch origin, then faded before being copied into the tab
            // layer.
            g_t.DrawString(a.text, W.GetFont(), tabSkin.TabXStyle.FontColor.GetBrush(), 0, 0);
            int wt = 12;
            // w is the room from the text start, 12 pixels into the tab, to the close button's
            // left edge.
            int w = a.ButX_TabClose.Location.X - a.rect.X - wt;  //宽度

            int l = a.rect.X + wt;//x=
            // Vertically centred on the tab, 2 pixels lower.
            int h = (int)((a.rect.Height * 0.5f) - this.textHeight * 0.5f) + 2;//y=
            
            //关闭按钮前渐隐
            if (a.ButX_TabClose.bitmap != null)
            {
                // Columns fade linearly to transparent over ew pixels before the close button, and
                // every column after that is cleared. Example: w 88 fades columns 68 to 88 and
                // clears column 89 onward.
                int ew = 20;//渐隐宽度
                // A scratch bitmap narrower than 20 pixels shrinks the fade to fit.
                if (ew > this.bb_t.Width)
                {
                    ew = this.bb_t.Width - 1;
                }
                int wz = w - ew;
                if (wz < 0)
                {
                    wz = 0;
                }
                float o = 1f / ew;
                int ik = ew;
                for (int it = wz; it < this.bb_t.Width; it++)
                {
                    for (int i = 0; i < this.bb_t.Height; i++)
                    {
                        if (ik >= 0)
                        {
                            Color np = this.bb_t.GetPixel(it, i);
                            float so = o * ik;
                            this.bb_t.SetPixel(it, i, Color.FromArgb((int)(np.A * so), np.R, np.G, np.B));
                        }
                        else
                        {
                            this.bb_t.SetPixel(it, i, Color.FromArgb(0, 0, 0, 0));
                        }
                    }
                    ik--;
                }
            }
            // The label lands in the tab layer, not on the screen.
            this.bb_g.DrawImage(this.bb_t, l, h);
        }
        //***********************************
        //作用：绘制选项卡
        //***********************************
        /// <param name="a"></param>
        private void DrawTabs(Graphics a)
        {
            // Tabs are repainted only when the cache is stale; otherwise the cached layer is
            // copied as is.
            if (this.UpdateTabImage())
            {
                TabXStyle r = this.tabSkin.TabXStyle;
                //清理为透明色
                this.bb_g.Clear(Color.FromArgb(0, 0, 0, 0));

                // An empty strip returns here, so the tab layer is not copied at all.
                if (this.TabList.Count == 0)
                    return;

                // Unselected tabs are drawn from last to first, so each tab overlaps the one to
                // its right.
                for (int j = this.TabList.Count - 1; j >= 0; j--)
                {
                    //跳过选中选项卡 从最后一个开始循环，画出选项卡
                    if (j == this.SelectTab)
                        continue;

                    //划过/非选中时才有效
                    if (this.TabList[j].MouseFire != null)
                        r.TabStyle.Draw(this.bb_g, this.TabList[j].rect, r.TabFireStyle.Img,this.TabList[j].MouseFire);
                    else
                        r.TabStyle.Draw(this.bb_g, this.TabList[j].rect);
                    //绘制标题
                    this.DrawTabText(this.TabList[j]);
                }

                //绘制选中选项卡
                r.TabStyleSel.Draw(this.bb_g, this.TabList[this.SelectTab].rect);
                this.DrawTabText(this.TabList[this.SelectTab]);

                //选项卡超出时右边渐隐
                if (this.isTabOverflow)
                {
                    int last = this.TabList.Count - 1;
                    // The last tab's right edge plus gap, in parent coordinates, compared with the
                    // add button's position.
                    int lastRight = this.Location.X + this.TabList[last].rect.X + this.TabList[last].rect.Width + tabSkin.tabConf.AddButPy;
                    if (lastRight > ButX_Add.Location.X)
                    {
                        // Fades 3 columns before the add button's area and clears everything to
                        // its right. Example: width 600 and button 30 scale columns 567 to 570 by
                        // 1, 2/3, 1/3 and 0, and clear 571 onward.
                        int w = 3;
                        int lefts = this.Width - this.ButX_Add.Width;
                        float o = 1f / w;        //常量
                        int hh = w;

                        for (int it2 = lefts - w; it2 < this.Width; it2++)
                        {
                            for (int i = 0; i < this.Height; i++)
                            {
                                if (it2 < 0)
                                {
                                    continue;
                                }
                                if (hh >= 0)
                                {
                                    Color np = this.bb.GetPixel(it2, i);
                                    float so = o * hh;
                                    this.bb.SetPixel(it2, i, Color.FromArgb((int)(np.A * so), np.R, np.G, np.B));
                                }
                                else
                                {
                                    this.bb.SetPixel(it2, i, Color.FromArgb(0, 0, 0, 0));
                                }
                            }
                            hh--;
                        }
                    }
                }
            }
            // The cached or freshly painted tab layer goes onto the composite.
            a.DrawImage(this.bb, 0, 0);
        }
        /// <summary>
        /// 绘制关闭按钮
        /// </summary>
        /// <param name="a"></param>
        private void DrawTabClose(Graphics a)
        {
            // With no tabs there are no close buttons to draw.
            if (this.TabList.Count == 0)
                return;
            for (int i = 0; i < this.TabList.Count; i++)
            {
                // Each button draws itself onto the composite, on top of the tabs.
                this.TabList[i].ButX_TabClose.Draw(a);
            }
        }

        /// <summary>
        /// 开始绘制
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
           // Paint messages go straight to DrawFace, bypassing draw's guard and its isForceDraw
           // flag, so the cached tab layer is reused.
           this.DrawFace(e.Graphics);
        }
    }
}
