/*
 * Wraps an ExtendedWebBrowser child in a user control, turns each of its events into one of the
 * control's own events, and passes navigation commands straight through to it. The constructor
 * builds the child in InitializeComponent before InitEvents subscribes to it. Each handler checks
 * for subscribers before raising its event, so a host that listens to nothing gets no calls.
 * Progress and new-window requests are reshaped on the way: progress becomes a percentage string,
 * and the navigation context becomes a select flag and an open type.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using System.Web;
using Ookii.Dialogs;
using PELVILIA.Browser;

namespace PELVILIA
{
    public partial class PELVILIABrowser : UserControl
    {
        public PELVILIABrowser()
            : base()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because ieBrowser1 is null until that method
            // creates it.
            InitEvents();
        }

        void InitEvents()
        {
            ieBrowser1.Navigated += new WebBrowserNavigatedEventHandler(ieBrowser1_Navigated);
            ieBrowser1.StartNewWindow += new EventHandler<BrowserExtendedNavigatingEventArgs>(ieBrowser1_StartNewWindow);
            ieBrowser1.StartNavigate += new EventHandler<BrowserExtendedNavigatingEventArgs>(ieBrowser1_StartNavigate);
            ieBrowser1.DocumentTitleChanged += new EventHandler(ieBrowser1_DocumentTitleChanged);
            ieBrowser1.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(ieBrowser1_DocumentCompleted);
            ieBrowser1.StatusTextChanged += new EventHandler(ieBrowser1_StatusTextChanged);
            ieBrowser1.ProgressChanged += new WebBrowserProgressChangedEventHandler(ieBrowser1_ProgressChanged);
            ieBrowser1.Quit += new EventHandler(ieBrowser1_Quit);
        }

        void ieBrowser1_ProgressChanged(object sender, WebBrowserProgressChangedEventArgs e)
        {
            // A current value of -1 or 0 raises no progress event at all.
            if (e.CurrentProgress == -1 || e.CurrentProgress == 0)
                return;

            // Example: 37 of 200 gives 18.5, shown as "18%". 3 of 200 gives 1.5, shown as "01%"
            // after the padding below. A zero maximum with positive progress yields float
            // infinity, which the next check drops.
            float progress = (float)e.CurrentProgress / (float)e.MaximumProgress * 100.0f;
            // Values over 100 are dropped, not clamped, so subscribers only see 0 to 100.
            if (progress > 100)
                return;
            String txt = ((int)progress).ToString() + "%";
            // Single-digit percentages get a leading zero, so 1 to 9 appear as "01%" to "09%".
            if (progress < 10)
                txt = "0" + txt;

            if (OnProgressChanged != null)
                OnProgressChanged(e.CurrentProgress, e.MaximumProgress, txt);
        }

        void ieBrowser1_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
            if (this.OnNavigate != null)
                this.OnNavigate();
        }

        void ieBrowser1_StartNewWindow(object sender, BrowserExtendedNavigatingEventArgs e)
        {
            bool isSelect = false;
            // Any context not listed in the switch keeps these defaults: isSelect false and
            // openType 0.
            int openType = 0;

            UrlContext context = e.NavigationContext;
            switch (context)
            {
                // The two download contexts map to open type 1 and the three save or run contexts
                // map to 3. isSelect is true only for _DOWNLOAD, _SAVE_RUN and _DOWN_RUN.
                case UrlContext._DOWNLOAD:
                    openType = 1;
                    isSelect = true;
                    break;
                case UrlContext._DOWN_WAIT:
                    isSelect = false;
                    openType = 1;
                    break;
                case UrlContext._SAVE_WAIT_RUN:
                    openType = 3;
                    isSelect = false;
                    break;
                case UrlContext._SAVE_RUN:
                    openType = 3;
                    isSelect = true;
                    break;
                case UrlContext._DOWN_RUN:
                    openType = 3;
                    isSelect = true;
                    break;
            }
            if (this.OnOpenNewWindow != null)
                this.OnOpenNewWindow(e.Url.OriginalString, isSelect, openType, e);

        }

        void ieBrowser1_StartNavigate(object sender, BrowserExtendedNavigatingEventArgs e)
        {
            if (this.OnStartNavigate != null)
                this.OnStartNavigate(e.Url.ToString());
        }

        void ieBrowser1_DocumentTitleChanged(object sender, EventArgs e)
        {
            String content = this.ieBrowser1.DocumentTitle;
            // A null or empty title is reported as "Untitled", so subscribers never receive an
            // empty string.
            if (String.IsNullOrEmpty(content))
                content = "Untitled";
            if (this.OnTileChanged != null)
                this.OnTileChanged(content);
        }

        void ieBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            if (this.OnLoadOK != null)
                this.OnLoadOK();

        }

        

        protected override void OnSizeChanged(EventArgs e)
        {
            // InitializeComponent places the browser at 0,0, and here it is kept 2 pixels wider
            // and taller than the control, so the extra edge falls past the right and bottom
            // borders.
            this.ieBrowser1.Size = new Size(this.Width + 2, this.Height + 2);
            base.OnSizeChanged(e);
        }

        public event eventQuit Quit;

        public event OpenNewWindow OnOpenNewWindow;

        public event StartNavigate OnStartNavigate;

        public event TileChanged OnTileChanged;

        public event LoadOK OnLoadOK;

        public event Navigate OnNavigate;

        public event StatusTextChanged OnStatusTextChanged;

        public event ProgressChanged OnProgressChanged;

        void ieBrowser1_StatusTextChanged(object sender, EventArgs e)
        {
            if (this.OnStatusTextChanged != null)
                this.OnStatusTextChanged(this.ieBrowser1.StatusText);
        }

     

        void ieBrowser1_Quit(object sender, EventArgs e)
        {
            if (this.Quit != null)
                this.Quit();
        }

        public bool isBack()
        {
            return this.ieBrowser1.CanGoBack;
        }

        public void Back()
        {
            this.ieBrowser1.GoBack();
        }

        public void Forward()
        {
            this.ieBrowser1.GoForward();
        }

        public bool isForward()
        {
            return this.ieBrowser1.CanGoForward;
        }

        public void OpenUrl(String url)
        {
            this.ieBrowser1.Navigate(url);
        }

        public void Stop()
        {
            this.ieBrowser1.Stop();
        }

        public void Refresh()
        {
            // Uses the Normal refresh option rather than a forced reload that bypasses the cache.
            this.ieBrowser1.Refresh(WebBrowserRefreshOption.Normal);

        }

        public String GetUrl()
        {
            // Reads the URL of the document currently loaded, which can differ from the last URL
            // passed to OpenUrl while a navigation is still in progress.
            Uri uri=(Uri)this.ieBrowser1.Document.Url;
            return uri.AbsoluteUri;
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the designer's component container, if any. The base call then disposes the
            // child controls, including ieBrowser1.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.ieBrowser1 = new ExtendedWebBrowser();
            this.SuspendLayout();
            // 
            // ieBrowser1
            // 
            this.ieBrowser1.Location = new System.Drawing.Point(0, 0);
            this.ieBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.ieBrowser1.Name = "ieBrowser1";
            this.ieBrowser1.Size = new System.Drawing.Size(244, 194);
            this.ieBrowser1.TabIndex = 1;
            // 
            // PELVILIABrowser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ieBrowser1);
            this.Name = "PELVILIABrowser";
            this.Size = new System.Drawing.Size(424, 269);
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Public, so hosts can reach the underlying browser directly as well as through the
        /// wrapper methods above.
        /// </summary>
        public ExtendedWebBrowser ieBrowser1;

        #endregion
    }
}
