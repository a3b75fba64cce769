/*
 * Provides a Form base class that paints its own frame and tile through a replaceable skin
 * configuration and handles several window messages itself. Message 5 updates a private record of
 * the last window state, and WindowStateChanged fires only when that state changes. Message 132
 * hit-tests a 5-pixel border for resizing. Left-button drags anywhere in the client area start a
 * system move, and a double click or message 163 toggles maximize. While the form is not
 * maximized, MaximizedBounds follows the working-area size of its current screen, and the window
 * region clips it to a cut-corner polygon.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace CoreUI
{
    public class SkyForm : System.Windows.Forms.Form
    {
        #region Api

        /// <summary>
        /// SetMessage calls ReleaseCapture first so that the SendMessage call after it can start
        /// the system move with the mouse no longer captured by this form.
        /// </summary>
        [DllImportAttribute("user32.dll", EntryPoint = "ReleaseCapture")]
        public static extern bool ReleaseCapture();

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);

        /// <summary>
        /// SetMessage passes SC_MOVE + HTCAPTION together as the WM_SYSCOMMAND argument.
        /// </summary>
        public const int WM_SYSCOMMAND = 0x112;
        public const int SC_MOVE = 0xF010;
        public const int HTCAPTION = 0x0002;

        #endregion

        #region 变量
        /// <summary>
        /// Inside this class the name FormWindowState is both this field and the enum type; C#
        /// resolves FormWindowState.Normal and similar member access to the enum. The field starts
        /// at Normal and is compared with each new state in WndProc.
        /// </summary>
        private FormWindowState FormWindowState=FormWindowState.Normal;//记录上一次窗体状态

        /// <summary>
        /// 窗体状态改变后发生的事件
        /// </summary>
        public event EventHandler<WindowStateChangedEventArgs> WindowStateChanged;

        /// <summary>
        /// 当前外观配置
        /// </summary>
        public SkinConfig skinConfig;

        /// <summary>
        /// 窗体磁贴是否可见？
        /// </summary>
        public bool VisibleTile = false;
       
        private Bitmap bmp;//用作绘制窗口的背景  


        /// <summary>
        /// Set by OnMouseDown and cleared by OnMouseUp; OnMouseMove starts a drag only while it is
        /// true.
        /// </summary>
        private bool mouseDown=false;
        #endregion

        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        public SkyForm()
            : base()
        {
            //载入皮肤
            this.skinConfig = (SkinConfig)SkinConfig.FormDefConf();//用户可能会修改这个成员
            // A derived override of OnWindowStateChanged runs here, before the derived constructor
            // body, and receives a null argument, so overrides must accept null.
            OnWindowStateChanged(null);//初始化

            //双缓冲绘制
            this.SetStyle(ControlStyles.UserPaint, true);
            // With UserPaint and AllPaintingInWmPaint, background erasing is skipped and all
            // drawing happens in OnPaint into the double buffer.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.InitForm();
        } 

        #region 初始化
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        public void InitForm()
        {
            // With the form not yet maximized, this sizes MaximizedBounds to the working area
            // before the form is first shown.
            this.UpdateMaximizedBounds();

            TaskMenu.InitSYSMENU(this);//托盘菜单
            TaskMenu.ShowSYSMENU(this);//任务栏菜单


            // Calling InitForm again would subscribe SkyFormLoad a second time and repeat the menu
            // setup.
            this.Shown += this.SkyFormLoad;
        }

        /// <summary>
        /// 窗体显示时居中
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        private void SkyFormLoad(object sender, EventArgs e)
        {
            if (CoreSYS.OSEnvironment.IsInDesignMode())
            {
                return;
            }
            // The form is centred on the working area of its screen, offset by the area's X/Y. For
            // example, a 1920x1040 area at 0,0 and an 800x600 form give the location (560, 220). A
            // form as wide as the area or wider keeps its location.
            Rectangle rec = Screen.GetWorkingArea(this);
            if (rec.Width > this.Width)
            {
                int y = (int)(rec.Height * 0.5 - this.Height * 0.5);
                this.Location = new Point(rec.X + (int)(rec.Width * 0.5 - this.Width * 0.5), rec.Y + y);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            // Every case ends in return, so base.WndProc runs only where it is called explicitly.
            switch (m.Msg)
            {
                case 5://窗体大小改变
                    FormWindowState state = FormWindowState.Normal;
                    // A WParam value other than the three listed leaves state at Normal.
                    switch (m.WParam.ToInt32())
                    {
                        case (int)StateType.SIZE_RESTORED://正常
                            state = FormWindowState.Normal;
                            break;
                        case (int)StateType.SIZE_MINIMIZED://最小化
                            state = FormWindowState.Minimized;
                            break;
                        case (int)StateType.SIZE_MAXIMIZED://最大化
                            state = FormWindowState.Maximized;
                            break;
                    }
                    // Handlers receive the old and new state, and the field is updated only after
                    // they return. The message is not passed to the base handler.
                    if (state != FormWindowState)
                    {
                        OnWindowStateChanged(new WindowStateChangedEventArgs(FormWindowState, state));
                        FormWindowState = state;
                    }
                    return;
                // Messages 131 and 133 are consumed without reaching the base handler.
                case 131:
                case 133:
                    return;
                case 132://命中测试
                    Point p = Control.MousePosition;
                    p = this.PointToClient(p);
                    // H is the width in pixels of the border band that reports resize hit codes.
                    int H = 5;

                    // Example for an 800x600 form: (2, 300) gives left, (798, 2) gives topright,
                    // and (400, 598) gives bottom. A point on the left band takes the left branch
                    // even if it is also near the bottom-right.
                    if (p.X <= H && p.X >= 0)
                    {
                        if (p.Y <= H)
                        {
                            m.Result = (IntPtr)(int)HitTest.topleft;
                        }
                        else if (p.Y >= this.Height - H)
                        {
                            m.Result = (IntPtr)(int)HitTest.bottomleft;
                        }
                        else
                        {
                            m.Result = (IntPtr)(int)HitTest.left;
                        }
                    }
                    else if (p.X >= Width - H)
                    {
                        if (p.Y <= H)
                        {
                            m.Result = (IntPtr)(int)HitTest.topright;
                        }
                        else if (p.Y < this.Height - H)
                        {
                            m.Result = (IntPtr)(int)HitTest.right;
                        }
                        else
                        {
                            m.Result = (IntPtr)(int)HitTest.bottomright;
                        }
                    }
                    else
                    {
                        if (p.Y <= H && p.Y >= 0)
                        {
                            m.Result = (IntPtr)(int)HitTest.top;
                        }
                        else if (p.Y >= this.Height - H)
                        {
                            m.Result = (IntPtr)(int)HitTest.bottom;
                        }
                    }

                    // Points more than 3 pixels from the left, right and bottom edges and more
                    // than 2 from the top go to the base handler, whose result replaces any edge
                    // code set above. For example, (4, 300) on an 800x600 form is first set to
                    // left, then handed to the base handler. The interior is handled only by the
                    // base handler.
                    if (p.Y < this.Height - 3 && p.Y > 2 && p.X > 3 && p.X < Width - 3)
                    {
                        base.WndProc(ref m);
                    }
                    return;
                case 134:
                    // For message 134, the result is set to 1 when WParam is 0 or 0x200000;
                    // otherwise the result is left unchanged. In every case, the base handler is
                    // not called.
                    if (m.WParam == (IntPtr)0)
                    {
                        m.Result = (IntPtr)1;
                    }
                    if (m.WParam == (IntPtr)0x200000)
                    {
                        m.Result = (IntPtr)1;
                    }
                    return;
                // Message 163 toggles maximize through WinMaxNor without reaching the base
                // handler.
                case 163:
                    this.WinMaxNor();
                    return;
                default:
                    base.WndProc(ref m);
                    return;
            }
        }

        /// <summary>
        /// 设置最大化时占屏幕大小
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        private bool SetMaximizedBounds(bool force)
        {
            Rectangle rec = new Rectangle();
            // Unless forced, a maximized form keeps its current MaximizedBounds.
            if (force || this.WindowState != FormWindowState.Maximized)
            {
                rec = Screen.GetWorkingArea(this);
                // Only the working-area size is taken; the X and Y of the existing MaximizedBounds
                // are kept. For example, a 1920x1040 area and bounds at (0, 0) give (0, 0, 1920,
                // 1040).
                rec  = new Rectangle(this.MaximizedBounds.X, this.MaximizedBounds.Y, rec.Width, rec.Height);
            }
            else
            {
                return false;
            }
            // Returns true only when the bounds actually change.
            if (rec == this.MaximizedBounds)
            {
                return false;
            }
            this.MaximizedBounds = rec;
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateMaximizedBounds()
        {
            SetMaximizedBounds(false);
        }

        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnMove(EventArgs e)
        {

            UpdateMaximizedBounds();//防止当最大化后由于再次移动 引起最大化窗口占屏幕区域大小的改变
            base.OnMove(e);
        }

        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        private GraphicsPath GetRoundedRectPath(Rectangle rect)
        {
            // The corners are cut 3 pixels at the top and 4 at the bottom. Width and Height are
            // used as the right and bottom coordinates, so the path matches the rectangle only
            // when X and Y are 0, as SetWindowRegion passes. An 800x600 rectangle gives (0,3),
            // (3,0), (797,0), (800,3), (800,596), (796,600), (3,600), (0,596).
            GraphicsPath gp = new GraphicsPath();
            Point[] points;
            points = new Point[8];
            points[0] = new Point(rect.X, rect.Y + 3);
            points[1] = new Point(rect.X+3, rect.Y);
            points[2] = new Point(rect.Width - 3, rect.Y);
            points[3] = new Point(rect.Width, rect.Y + 3);
            points[4] = new Point(rect.Width, rect.Height - 4);
            points[5] = new Point(rect.Width - 4, rect.Height);
            points[6] = new Point(rect.X + 3, rect.Height);
            points[7] = new Point(rect.X, rect.Height - 4);
            gp.AddPolygon(points);
            gp.CloseFigure();
            return gp;
        }

        /// <summary>
        /// 设置窗体区域
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        public void SetWindowRegion()
        {
            // OnResize clears Region before calling this, so a maximized form ends up with no
            // clipping region.
            if (this.WindowState != FormWindowState.Maximized)
            {//试验发现：最大化时最边缘的可视区域有1-2个象素右边/下边显示有问题
                Rectangle rec = new Rectangle(0, 0, Width, Height);
                GraphicsPath gp = GetRoundedRectPath(rec);
                this.Region = new Region(gp);
            }
        }

        /// <summary>
        /// 绘制文字
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        public void SetTileText(string text)
        {
            this.Text = text;
            // Invalidate forces a repaint through OnPaint and PaintForm.
            this.Invalidate();
        }

        #endregion

        #region 事件

        /// <summary>
        /// 引发 WindowStateChanged 事件
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnWindowStateChanged(WindowStateChangedEventArgs arg)
        {
            // The constructor calls this with a null argument, so handlers subscribed before that
            // call would receive null.
            if (WindowStateChanged != null)
            {
                WindowStateChanged(this, arg);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        private void PaintForm(PaintEventArgs e)
        {
            // skinConfig is public and replaceable, so it must be non-null with both styles set
            // whenever the form paints. The frame is drawn first, then the tile on top using the
            // frame's colors 3 and 4.
            Graphics gpc = e.Graphics;
            
            ////绘制窗口外观
            skinConfig.FormStylt.Draw(gpc,this);

            ////绘制磁贴
            skinConfig.TileStylt.Draw(gpc, this, skinConfig.FormStylt.FrameColor3, skinConfig.FormStylt.FrameColor4, VisibleTile);           
        }

        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnPaint(PaintEventArgs e)
        {
            // The skin is painted before base.OnPaint, so Paint event handlers draw over it.
            PaintForm(e);
            base.OnPaint(e);
        }

        /// <summary>
        /// 大小变化事件
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnResize(EventArgs e)
        {
            // Clearing Region first lets a maximized form lose the cut-corner region that
            // SetWindowRegion would not replace.
            this.Region = null;
            this.SetWindowRegion();//设置区域
            this.Invalidate();
            base.OnResize(e);
        }

        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
            // Both X and Y must differ from the MaximizedBounds origin; a move that changes only
            // one coordinate is ignored. In that case the bounds are forced to the new screen's
            // working-area size and the form is hidden and shown again.
            if (WindowState == FormWindowState.Maximized
                && this.Location.X != this.MaximizedBounds.X
                && this.Location.Y != this.MaximizedBounds.Y)
            {
                SetMaximizedBounds(true);
                this.Visible = false;
                this.Visible = true;
            }
        }
        /// <summary>
        /// 按下鼠标时
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            mouseDown=true;
        }

        /// <summary>
        /// 释放鼠标时
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            mouseDown = false;
        }

        /// <summary>
        /// 移动鼠标时
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // The left button must still be down and the press must have started on this form;
            // otherwise the move is not started.
            if (e.Button == System.Windows.Forms.MouseButtons.Left && mouseDown)
            {   
                this.SetMessage();//模拟移动点击窗口标题栏 
            }
        }

        /// <summary>
        /// 双击鼠标时
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            this.WinMaxNor();
        }

        #endregion

        #region 方法

        /// <summary>
        /// 窗口模拟win32按钮切换
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        public void WinMaxNor()
        {
            // Any state other than Maximized, Minimized included, switches to Maximized.
            if (this.WindowState == FormWindowState.Maximized)//最大化
            {
                this.WindowState = FormWindowState.Normal;
            }
            else
            {
                this.WindowState = FormWindowState.Maximized;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        public void SetMessage()
        {
            // Moves the form by handing the drag to the system's move command for this window
            // handle.
            ReleaseCapture();
            SendMessage(this.Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
        }


        #endregion
    }
}
