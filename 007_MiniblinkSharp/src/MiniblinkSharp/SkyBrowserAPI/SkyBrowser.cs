/*
 * Hosts a miniblink web view inside a WinForms control by rendering it offscreen and forwarding
 * input to it. OnCreateControl creates the view through MiniBlink, registers the native callbacks
 * and loads the stored Url. A 50 ms timer then polls the view's cursor type and dirty flag, and a
 * dirty view triggers Invalidate, so OnPaint copies the view's pixels into a native buffer and
 * draws it as a bitmap. Mouse, keyboard, focus and size events reach the view only while handle is
 * non-zero, which Dispose resets after destroying it. Pages call into .NET through the global
 * FunctionApi, which is routed to ApiInvokeParser, and CallJavaScript goes the other way; a press
 * inside CaptionRect but outside every ClipFromCaptionRectList rectangle drags the parent window
 * instead of reaching the page.
 */
using MiniblinkSharp.MiniBlinkAPI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;


namespace MiniblinkSharp.SkyBrowserAPI
{
    public class SkyBrowser : Control
    {

        [System.Runtime.InteropServices.DllImport("User32.DLL")]
        private static extern bool ReleaseCapture();//自定义移动

        [System.Runtime.InteropServices.DllImport("User32.DLL")]
        private static extern int SendMessage(IntPtr hWnd, uint Msg, int wParam, int lParam);//移动窗口变化

        /// <summary>
        /// Native view handle. It is IntPtr.Zero until OnCreateControl and again after Dispose, and
        /// every input and paint path checks it before calling MiniBlink.
        /// </summary>
        public IntPtr handle;
        private Timer _timer;
        private string _url = "";
        /// <summary>
        /// Unmanaged pixel buffer owned by this control, sized for _bufferSize at 4 bytes per
        /// pixel. It is freed on resize in OnPaint and again in Dispose.
        /// </summary>
        private IntPtr _pBits = IntPtr.Zero;
        private Size _bufferSize;

        /// <summary>
        /// The callback delegates are kept in fields so the garbage collector cannot collect them
        /// while the native view still holds the function pointers passed at registration.
        /// </summary>
        private wkeURLChangedCallback _urlChanged;
        private wkeJsNativeFunction _jsBindFunction1;
        private wkeLoadUrlBeginCallback _loadUrlBegin;
        private wkeLoadUrlEndCallback _loadUrlEnd;
        private wkeConsoleCallback _console;
        private wkeTitleChangedCallback _titlechanged;
        private wkeDocumentReadyCallback _documentReady;
        private wkeCreateViewCallback _createView;

        #region 新增功能属性，标题栏移动
        /// <summary>
        /// Rectangles inside CaptionRect where a press goes to the page instead of starting a
        /// window drag.
        /// </summary>
        public readonly List<Rectangle> ClipFromCaptionRectList = new List<Rectangle>();//剔除标题栏显示的范围

        /// <summary>
        /// Area in control coordinates where a press of any button starts dragging the parent
        /// window. The default empty rectangle still matches a press at exactly (0,0), because the
        /// bounds test is inclusive.
        /// </summary>
        private Rectangle _captionRect;//标题栏
        public Rectangle CaptionRect
        {
            get { return _captionRect; }
            set { _captionRect = value; }
        }
        #endregion

        /// <summary>
        /// Cleared each time Url is assigned and set again by the document-ready callback, so it
        /// tells whether the latest load has reached document ready.
        /// </summary>
        public bool IsReady = false;

        public SkyBrowser()
        {
            // The timer is created here but started only in OnCreateControl, so nothing is polled
            // in design mode or before the view exists.
            _timer = new Timer { Interval = 50 };
            _jsBindFunction1 = JsBindFunction1;
        }

        /// <summary>
        /// Handlers return true to take over a new-window request; otherwise the view navigates to
        /// the requested URL itself. With several handlers, only the last one's return value
        /// counts, as with any multicast delegate.
        /// </summary>
        public delegate bool SetOpenWindowsFunction(string url);
        private SetOpenWindowsFunction _newWindow;


        /// <summary>
        /// Receives the api name and the remaining arguments from a page's FunctionApi call. Its
        /// returned string becomes the JavaScript return value, and while it is null the call
        /// returns undefined.
        /// </summary>
        private Func<string, JsFunctionProxy[], string> _apiInvokeParser;
        public Func<string, JsFunctionProxy[], string> ApiInvokeParser
        {
            get { return _apiInvokeParser; }
            set { _apiInvokeParser = value; }
        }

        public string CallJavaScript(string function, string json)
        {
            // Runs in the view's global execution state, so function must name a global. json is
            // passed as the single string argument, and the result is converted back to a string.
            IntPtr ptrFrame = MiniBlink.wkeGlobalExec(handle);

            long fn = MiniBlink.jsGetGlobal(ptrFrame, function);
            MiniBlink.jsIsFunction(fn);
            MiniBlink.jsTypeOf(fn);

            long value = MiniBlink.jsCallGlobal(ptrFrame, fn, new long[] { MiniBlink.jsStringW(ptrFrame, json) }, 1);
            IntPtr ptrRet = MiniBlink.jsToTempStringW(ptrFrame, value);

            // The returned UTF-16 pointer is copied into a managed string before the method
            // returns.
            return Marshal.PtrToStringUni(ptrRet);
        }
       /// <summary>
       /// 保留之前的版本传入参数
       /// </summary>
       /// <param name="fv"></param>
       /// <param name="args"></param>
       /// <returns></returns>
        public long CallJavaScript(long fv, long[] args)
        {
            IntPtr ptrFrame = MiniBlink.wkeGlobalExec(handle);
            // args.Length supplies the native argument count, so a null args throws
            // NullReferenceException after the frame lookup but before the call.
            long value = MiniBlink.jsCallGlobal(ptrFrame, fv, args, args.Length);
            return value;
        }

        //新增事件
        public event SetOpenWindowsFunction newWindowsEvent
        {   add
            {
                // Lock-free add: read the current delegate, build the combined one, and publish it
                // with CompareExchange only if no other thread replaced the field in between.
                // Otherwise, loop and retry with the newer value.
                SetOpenWindowsFunction windowsFun;
                SetOpenWindowsFunction _windowsFun;
                do
                {
                    windowsFun = this._newWindow;
                    _windowsFun = windowsFun;
                    SetOpenWindowsFunction updatedFun = (SetOpenWindowsFunction)Delegate.Combine(_windowsFun, value);
                    windowsFun = System.Threading.Interlocked.CompareExchange<SetOpenWindowsFunction>(ref this._newWindow, updatedFun, _windowsFun);
                }
                while (windowsFun != _windowsFun);
            }
            remove
            {
                // Same retry loop as add, but using Delegate.Remove; removing a handler that is
                // not registered leaves the field unchanged.
                SetOpenWindowsFunction windowsFun;
                SetOpenWindowsFunction _windowsFun;
                do
                {
                    windowsFun = this._newWindow;
                    _windowsFun = windowsFun;
                    SetOpenWindowsFunction updatedFun = (SetOpenWindowsFunction)Delegate.Remove(_windowsFun, value);
                    windowsFun = System.Threading.Interlocked.CompareExchange<SetOpenWindowsFunction>(ref this._newWindow, updatedFun, _windowsFun);
                }
                while (windowsFun != _windowsFun);
            }
        }

        /// <summary>
        /// Same as assigning Url: marks the control not ready and loads at once if the view exists;
        /// otherwise the URL is only stored for OnCreateControl.
        /// </summary>
        public void OpenUrl(string url)
        {
            Url = url;
           
        }
        #region 加载事件

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // The designer gets no native view, so handle stays zero and OnPaint draws only the
            // design-time text and border.
            if (DesignMode)
            {
                return;
            }
            _timer.Tick += TimerTick;
            _timer.Start();

            SkyBrowserHelper.Initialize();
            handle = MiniBlink.wkeCreateWebView();
            _console = new wkeConsoleCallback(ConsoleCallback);
            MiniBlink.wkeOnConsole(handle, _console, IntPtr.Zero);
            // 绑定全局函数到js global对象中
            MiniBlink.wkeJsBindFunction(SkyBrowserHelper.FunctionApi, _jsBindFunction1, IntPtr.Zero, 1);

            // FunctionApi was bound above through a call that takes no view handle. Each callback
            // below is registered on handle with a zero user parameter.
            _loadUrlEnd = OnLoadUrlEndCallback;
            MiniBlink.wkeOnLoadUrlEnd(handle, _loadUrlEnd, IntPtr.Zero);
            _loadUrlBegin = OnLoadUrlBeginCallback;
            MiniBlink.wkeOnLoadUrlBegin(handle, _loadUrlBegin, IntPtr.Zero);

            _titlechanged = OnTitleChanged;
            //注册标题回调的方法,第一个是需要绑定的指针地址，第二个是函数回调，第三个是函数参数
            MiniBlink.wkeOnTitleChanged(handle, _titlechanged, IntPtr.Zero);
            _documentReady = OnWebDoucumentReady;

            // 绑定加载完成函数 
            MiniBlink.wkeOnDocumentReady(handle, _documentReady, IntPtr.Zero);

            _createView = CreateView;
            MiniBlink.wkeOnCreateView(handle, _createView, IntPtr.Zero);
            _urlChanged = OnUrlChanged;
            MiniBlink.wkeOnURLChanged(handle, _urlChanged, IntPtr.Zero);

            // Size and then URL are applied last, after every callback is registered, so the first
            // load already reports to them; _url may have been set before the control was created.
            MiniBlink.wkeResize(handle, Width, Height);
            Url = _url;
        }

        #endregion
        /// <summary>
        /// Rendering is polled. Each tick maps cursor type 2 to the hand cursor and any other type
        /// to the default cursor, and requests a repaint only when the view reports dirty content.
        /// </summary>
        private void TimerTick(object sender, EventArgs e)
        {
            if (handle == IntPtr.Zero)
            {
                return;
            }

            var type = MiniBlink.wkeGetCursorInfoType(handle);
            if (type == 2)
            {
                //手型设为手型
                this.Cursor = Cursors.Hand;

            }
            else
            {
                this.Cursor = Cursors.Default;

            }

            if (MiniBlink.wkeIsDirty(handle))
            {
                Invalidate();
            }
        }
        [DefaultValue("")]
        [Description("获取或者设置网页URL")]
        public string Url
        {

            get { return _url; }
            // Before the control is created, the URL is only stored; OnCreateControl later
            // reassigns it to start the load.
            set
            {
                IsReady = false;
                _url = value;
                if (handle != IntPtr.Zero)
                {
                    MiniBlink.wkeLoadURL(handle, _url);
                }
            }
        }


        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            if (handle != IntPtr.Zero)
            {
                // The buffer is rebuilt on the first paint and whenever Size differs from the last
                // allocation; for example, 800×600 needs 800*600*4 = 1,920,000 bytes.
                if (_pBits == IntPtr.Zero || _bufferSize != Size)
                {
                    if (_pBits != IntPtr.Zero)
                    {
                        Marshal.FreeHGlobal(_pBits);
                    }
                    _bufferSize = Size;

                    _pBits = Marshal.AllocHGlobal(Width * Height * 4);
                }

                MiniBlink.wkePaint(handle, _pBits, 0);

                // The Bitmap wraps _pBits directly with stride Width*4 in premultiplied 32-bit
                // format, so no copy is made before DrawImage, and disposing the bitmap leaves the
                // buffer allocated.
                using (Bitmap bitmap = new Bitmap(Width, Height, Width * 4, PixelFormat.Format32bppPArgb, _pBits))
                {
                    e.Graphics.DrawImage(bitmap, 0, 0);
                }
            }

            if (DesignMode)
            {
                e.Graphics.DrawString(SkyBrowserHelper.TestRepeat, Font, Brushes.Red, new PointF(0, 0));
                e.Graphics.DrawRectangle(Pens.Black, new Rectangle(0, 0, Width - 1, Height - 1));
            }
        }
        /// <summary>
        /// Only the view is resized here; the pixel buffer is reallocated on the next OnPaint
        /// because _bufferSize no longer matches.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (handle != IntPtr.Zero)
            {
                MiniBlink.wkeResize(handle, Width, Height);
                Invalidate();
            }
        }
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (handle != IntPtr.Zero)
            {
                uint flags = GetMouseFlags(e);
                MiniBlink.wkeFireMouseWheelEvent(handle, e.X, e.Y, e.Delta, flags);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            #region 标题栏移动
            // Bounds are inclusive on all sides: with CaptionRect (0,0,200,30), a press at
            // (200,30) still counts, while a press at (201,10) goes to the page.
            if (e.X >= _captionRect.X && e.Y >= _captionRect.Y && e.X <= _captionRect.Width + _captionRect.X && e.Y <= _captionRect.Y + _captionRect.Height)
            {
                bool isInCaptionRect = true;
                foreach (var rect in ClipFromCaptionRectList)
                {
                    // A point stays draggable only if it lies outside every excluded rectangle.
                    // Excluded rectangles are also inclusive, so their edges count as inside them.
                    isInCaptionRect &= e.X < rect.X || e.Y < rect.Y || e.X > rect.Width + rect.X ||
                                       e.Y > rect.Height + rect.Y;
                }

                if (isInCaptionRect)
                {
                    // Mouse capture is released first so the parent can take over the mouse for
                    // the drag message sent next; the press is not forwarded to the page.
                    ReleaseCapture();//释放指针捕获
                    SendMessage(this.Parent.Handle, 0x112, 0xF012, 0);//发送拖动窗口的消息
                    return;
                }
            }
            #endregion 标题栏移动
            // Each button maps to its own button-down message number; any other button leaves msg
            // at 0 and is still forwarded.
            uint msg = 0;
            if (e.Button == MouseButtons.Left)
            {
                msg = 513;
            }
            else if (e.Button == MouseButtons.Middle)
            {
                msg = 519;
            }
            else if (e.Button == MouseButtons.Right)
            {
                msg = 516;
            }
            uint flags = GetMouseFlags(e);
            if (handle != IntPtr.Zero)
            {
                MiniBlink.wkeFireMouseEvent(handle, msg, e.X, e.Y, flags);
            }
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Mirror of OnMouseDown with the button-up numbers, but without the caption check, so
            // a release after a caption drag is forwarded as usual.
            uint msg = 0;
            if (e.Button == MouseButtons.Left)
            {
                msg = 514;
            }
            else if (e.Button == MouseButtons.Middle)
            {
                msg = 520;
            }
            else if (e.Button == MouseButtons.Right)
            {
                msg = 517;
            }
            uint flags = GetMouseFlags(e);
            if (handle != IntPtr.Zero)
            {
                MiniBlink.wkeFireMouseEvent(handle, msg, e.X, e.Y, flags);
            }
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Moves are always sent with the same message number, with flags built by
            // GetMouseFlags.
            uint msg = 512;
            uint flags = GetMouseFlags(e);
            if (handle != IntPtr.Zero)
            {
                MiniBlink.wkeFireMouseEvent(handle, msg, e.X, e.Y, flags);
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (handle != IntPtr.Zero)
            {
                // Key down and key up pass KeyValue with zero flags; character input goes
                // separately through OnKeyPress.
                MiniBlink.wkeFireKeyDownEvent(handle, (uint)e.KeyValue, 0, false);
            }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (handle != IntPtr.Zero)
            {
                // Marked handled so WinForms does no further processing of the character once it
                // is given to the view.
                e.Handled = true;
                MiniBlink.wkeFireKeyPressEvent(handle, e.KeyChar, 0, false);
            }
        }

        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            if (handle != IntPtr.Zero)
            {
                MiniBlink.wkeFireKeyUpEvent(handle, (uint)e.KeyValue, 0, false);
            }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            if (handle != IntPtr.Zero)
            {
                MiniBlink.wkeSetFocus(handle);
            }
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            if (handle != IntPtr.Zero)
            {
                MiniBlink.wkeKillFocus(handle);
            }
        }

        protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e)
        {
            base.OnPreviewKeyDown(e);
            // Tab and the arrow keys are claimed as input keys so WinForms sends them to OnKeyDown
            // instead of using them to move focus between controls.
            switch (e.KeyCode)
            {
                case Keys.Tab:
                case Keys.Left:
                case Keys.Up:
                case Keys.Right:
                case Keys.Down:
                    e.IsInputKey = true;
                    break;
            }
        }

        /// <summary>
        /// Buttons are tested by equality, so a single button adds its flag and a combination adds
        /// none. Shift or Control is added only when it is the only modifier held, so Shift+Control
        /// adds neither.
        /// </summary>
        private static uint GetMouseFlags(MouseEventArgs e)
        {
            uint flags = 0;
            if (e.Button == MouseButtons.Left)
            {
                flags |= (uint)wkeMouseFlags.WKE_LBUTTON;
            }
            else if (e.Button == MouseButtons.Middle)
            {
                flags |= (uint)wkeMouseFlags.WKE_MBUTTON;
            }
            else if (e.Button == MouseButtons.Right)
            {
                flags |= (uint)wkeMouseFlags.WKE_RBUTTON;
            }

            if (Control.ModifierKeys == Keys.Shift)
            {
                flags |= (uint)wkeMouseFlags.WKE_SHIFT;
            }
            else if (Control.ModifierKeys == Keys.Control)
            {
                flags |= (uint)wkeMouseFlags.WKE_CONTROL;
            }
            return flags;
        }

        #region 释放函数
        /// <summary>
        /// base.Dispose runs first, then the pixel buffer, the timer and the native view are
        /// released. handle is zeroed so later ticks or events skip MiniBlink, and any exception
        /// during cleanup is swallowed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                base.Dispose(disposing);
                if (_pBits != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(_pBits);
                    _pBits = IntPtr.Zero;
                }
                _timer.Dispose();
                if (handle != IntPtr.Zero)
                {
                    MiniBlink.wkeDestroyWebView(handle);
                    handle = IntPtr.Zero;
                }
            }
            catch (Exception)
            {
                //ignore
            }
        }
        #endregion
        #region JS绑定函数调用方法

        // A page's FunctionApi(api, args...): the first argument names the api, the rest go to ApiInvokeParser.
        private long JsBindFunction1(IntPtr es, IntPtr param)
        {
            // Example: FunctionApi("save", 1, "x") gives count 3, an args array of length 2
            // holding 1 and "x", and api "save"; the parser's string is returned to the page as a
            // JS string.
            int count = MiniBlink.jsArgCount(es);
            if (_apiInvokeParser == null || count == 0)
            {
                return MiniBlink.jsUndefined();
            }
            JsFunctionProxy[] args = new JsFunctionProxy[count - 1];
            for (int i = 1; i < count; i++)
            {
                args[i - 1] = new JsFunctionProxy(es, MiniBlink.jsArg(es, i));
            }
            string api = new JsFunctionProxy(es, MiniBlink.jsArg(es, 0)).ToString();
            return MiniBlink.jsStringW(es, _apiInvokeParser(api, args));
        }

        private static void ConsoleCallback(IntPtr webView, IntPtr param, wkeConsoleLevel level, IntPtr message, IntPtr sourceName, uint sourceLine, IntPtr stackTrace)
        {
            Marshal.PtrToStringUni(MiniBlink.wkeGetStringW(sourceName));
            Marshal.PtrToStringUni(MiniBlink.wkeGetStringW(message));
        }

        private static void OnLoadUrlEndCallback(IntPtr webView, IntPtr param, IntPtr url, IntPtr job, IntPtr buf, int len)
        {
        }

        private static bool OnLoadUrlBeginCallback(IntPtr webView, IntPtr param, IntPtr url, IntPtr job)
        {
            MiniBlink.wkeNetHookRequest(job);
            return false;
        }

        private void OnTitleChanged(IntPtr webView, IntPtr param, IntPtr title)
        {
            // The page title becomes the text of the form that contains the control; with no
            // containing form, the title is ignored.
            var form = this.FindForm();
            if (form != null)
            {
                form.Text = Marshal.PtrToStringUni(MiniBlink.wkeGetStringW(title));
            }
        }

        private void OnWebDoucumentReady(IntPtr webView, IntPtr param)
        {
            // Paired with the Url setter, which clears the flag before each load.
            IsReady = true;
        }

        // 新建窗口(WebView)后会触发该回调
        // return 如果返回非0，则后续该窗口的行为交给调用者处理
        private IntPtr CreateView(IntPtr webView, IntPtr param, wkeNavigationType navigationType, IntPtr url, IntPtr windowFeatures)
        {
            // The requested URL overwrites _url before any handler runs, so Url reports it even
            // when a handler takes the request.
            _url = Marshal.PtrToStringUni(MiniBlink.wkeGetStringW(url));
            var openFlag = false;
            if (_newWindow != null)
            {
                openFlag = _newWindow(_url);
            }
            if (openFlag)
            {
                return new IntPtr(0);//弹窗将被阻止
            }

            // When no handler returns true, the URL is loaded in this same view; both paths return
            // zero.
            Url = _url;

            return new IntPtr(0); //允许弹窗，但是创建的webview将在第一个webveiw 所在窗口进行。不会有新窗口

        }

        private void OnUrlChanged(IntPtr webView, IntPtr param, IntPtr url)
        {
            // Navigation inside the page updates only the stored _url. It bypasses the Url setter,
            // so nothing is reloaded and IsReady is left as it is.
            _url = Marshal.PtrToStringUni(MiniBlink.wkeGetStringW(url));
        }
        #endregion
    }
}
