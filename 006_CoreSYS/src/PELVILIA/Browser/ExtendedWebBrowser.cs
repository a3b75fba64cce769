using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace PELVILIA.Browser
{
    /// <summary>What a new window or navigation is for; None when the engine does not say.</summary>
    public enum UrlContext
    {
        None,
        _DOWNLOAD,
        _DOWN_WAIT,
        _SAVE_WAIT_RUN,
        _SAVE_RUN,
        _DOWN_RUN,
    }

    public class BrowserExtendedNavigatingEventArgs : CancelEventArgs
    {
        public BrowserExtendedNavigatingEventArgs(Uri url, string frame, UrlContext navigationContext)
        {
            Url = url;
            Frame = frame;
            NavigationContext = navigationContext;
        }

        public Uri Url { get; private set; }

        public string Frame { get; private set; }

        public UrlContext NavigationContext { get; private set; }
    }

    /// <summary>
    /// The framework's WebBrowser with the engine events it does not hand on: a navigation about to start and a new
    /// window (both with their url, cancellable) and the page closing its window. On Windows they come from the IE
    /// control's DWebBrowserEvents2; Mono's WebBrowser has no engine here and raises none of them.
    /// </summary>
    public class ExtendedWebBrowser : WebBrowser
    {
        private AxHost.ConnectionPointCookie _cookie;
        private WebBrowserExtendedEvents _events;

        public event EventHandler<BrowserExtendedNavigatingEventArgs> StartNavigate;

        public event EventHandler<BrowserExtendedNavigatingEventArgs> StartNewWindow;

        public event EventHandler Quit;

        protected override void CreateSink()
        {
            base.CreateSink();
            _events = new WebBrowserExtendedEvents(this);
            _cookie = new AxHost.ConnectionPointCookie(ActiveXInstance, _events, typeof(DWebBrowserEvents2));
        }

        protected override void DetachSink()
        {
            if (_cookie != null)
            {
                _cookie.Disconnect();
                _cookie = null;
            }
            base.DetachSink();
        }

        protected virtual void OnStartNavigate(BrowserExtendedNavigatingEventArgs e)
        {
            StartNavigate?.Invoke(this, e);
        }

        protected virtual void OnStartNewWindow(BrowserExtendedNavigatingEventArgs e)
        {
            StartNewWindow?.Invoke(this, e);
        }

        protected virtual void OnQuit()
        {
            Quit?.Invoke(this, EventArgs.Empty);
        }

        [ClassInterface(ClassInterfaceType.None)]
        private class WebBrowserExtendedEvents : StandardOleMarshalObject, DWebBrowserEvents2
        {
            private readonly ExtendedWebBrowser _browser;

            public WebBrowserExtendedEvents(ExtendedWebBrowser browser)
            {
                _browser = browser;
            }

            public void BeforeNavigate2(object pDisp, ref object url, ref object flags, ref object targetFrameName, ref object postData, ref object headers, ref bool cancel)
            {
                var args = new BrowserExtendedNavigatingEventArgs(new Uri(url.ToString()), targetFrameName as string, UrlContext.None);
                _browser.OnStartNavigate(args);
                cancel = args.Cancel;
            }

            public void WindowClosing(bool isChildWindow, ref bool cancel)
            {
                _browser.OnQuit();
            }

            public void NewWindow3(ref object ppDisp, ref bool cancel, uint flags, string urlContext, string url)
            {
                var args = new BrowserExtendedNavigatingEventArgs(new Uri(url), null, UrlContext.None);
                _browser.OnStartNewWindow(args);
                cancel = args.Cancel;
            }
        }

        // the IE control's event interface; only the events handed on are declared
        [ComImport, Guid("34A715A0-6587-11D0-924A-0020AFC7AC4D"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FHidden)]
        private interface DWebBrowserEvents2
        {
            [DispId(250)]
            void BeforeNavigate2([MarshalAs(UnmanagedType.IDispatch)] object pDisp, ref object url, ref object flags, ref object targetFrameName, ref object postData, ref object headers, ref bool cancel);

            [DispId(263)]
            void WindowClosing(bool isChildWindow, ref bool cancel);

            [DispId(273)]
            void NewWindow3([MarshalAs(UnmanagedType.IDispatch)] ref object ppDisp, ref bool cancel, uint flags, [MarshalAs(UnmanagedType.BStr)] string urlContext, [MarshalAs(UnmanagedType.BStr)] string url);
        }
    }
}
