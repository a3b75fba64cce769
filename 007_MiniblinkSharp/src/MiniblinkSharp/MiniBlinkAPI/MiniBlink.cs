/*
 * Declares the native entry points of the library loaded from "node.dll": setup and teardown, web
 * views (create, resize, paint, destroy), input and focus forwarding, registration of page-event
 * callbacks, and helpers that build, inspect and call JavaScript values. Every import uses the
 * cdecl calling convention. A web view is an opaque IntPtr returned by wkeCreateWebView and passed
 * back to the view functions. A JavaScript value is a 64-bit long handle that the js* functions
 * create, read and hand to one another.
 */
using System;
using System.Runtime.InteropServices;

namespace MiniblinkSharp.MiniBlinkAPI
{
    public static class MiniBlink
    {
        /// <summary>
        /// Every DllImport in the class names this constant, so changing it moves all imports to a
        /// different library at once. The runtime loads the library on the first call to any of
        /// these functions, and throws DllNotFoundException there if the file cannot be found.
        /// </summary>
        public const string MiniBlinkDll = "node.dll";

        [DllImport(MiniBlinkDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void wkeInitialize();

        [DllImport(MiniBlinkDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void wkeFinalize();

        [DllImport(MiniBlinkDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr wkeCreateWebView();

        [DllImport(MiniBlinkDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void wkeResize(IntPtr webView, int w, int h);

        /// <summary>
        /// The delegate is marshalled to a native function pointer that stays valid only while the
        /// managed delegate is alive. Callers must keep a reference, for example in a field, for as
        /// long as the view can still call back, or the garbage collector may free it. The same
        /// holds for every callback-registering import below.
        /// </summary>
        [DllImport(MiniBlinkDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void wkeOnURLChanged(IntPtr webView, wkeURLChangedCallback callback, IntPtr callbackParam);

        /// <summary>
        /// With no MarshalAs attribute, a bool return is read as a 4-byte Win32 BOOL, so any
        /// nonzero value becomes true.
        /// </summary>
        [DllImport(MiniBlinkDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool wkeIsDirty(IntPtr webView);

        /// <summary>
        /// CharSet.Unicode passes the URL as a UTF-16 wide-character pointer.
        /// </summary>
        [DllImport(MiniBlinkDll, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern void wkeLoadURL(IntPtr webView, string url);

        /// <summary>
        /// 获得当前视图的兼容性位图
        /// </summary>
        [DllImport(MiniBlinkDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void wkePaint(IntPtr webView, IntPtr bits, int pitch);

        [DllImport(MiniBlinkDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool wkeFireMouseWheelEvent(IntPtr webView, int x, int y, int delta, uint flags);

        [DllImport(MiniBlinkDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool wkeFireMouseEvent(IntPtr webView, uint message, int x, int y, uint flags);

        [DllImport(MiniBlinkDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool wkeFireKeyDownEvent(IntPtr webView, uint virtualKeyCode, uint flags, bool systemKey);

        [DllImport(MiniBlinkDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool wkeFireKeyPressEvent(IntPtr webView, uint charCode, uint flags, bool systemKey);

        [DllImport(MiniBlinkDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool wkeFireKeyUpEvent(IntPtr webView, uint virtualKeyCode, uint flags, bool systemKey);

        [DllImport(MiniBlinkDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void wkeSetFocus(IntPtr webView);

        [DllImport(MiniBlinkDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void wkeKillFocus(IntPtr webView);

        [DllImport(MiniBlinkDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void wkeDestroyWebView(IntPtr webView);

        /// <summary>
        /// This import sets no CharSet, so C# marshals the name as an ANSI string. fn is a delegate
        /// handed to native code, so it must stay referenced for as long as the binding can be
        /// invoked.
        /// </summary>
        [DllImport(MiniBlinkDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void wkeJsBindFunction(string name, wkeJsNativeFunction fn, IntPtr param, uint argCount);

        /// <summary>
        /// Both jsStringW and the next import declare CharSet.Unicode, so each receives UTF-16
        /// text. Each returns a long JavaScript value handle.
        /// </summary>
        [DllImport(MiniBlinkDll, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern long jsStringW(IntPtr es, string str);

        [DllImport(MiniBlinkDll, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern long jsString(IntPtr es, string str);

        [DllImport(MiniBlinkDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern long jsArg(IntPtr es, int argIdx);

        [DllImport(MiniBlinkDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern long jsUndefined();

        /// <summary>
        /// Returns a raw native pointer, not a managed string. The caller must convert it itself,
        /// for example with Marshal.PtrToStringUni.
        /// </summary>
        [DllImport(MiniBlinkDll, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr jsToTempStringW(IntPtr es, long v);

        [DllImport(MiniBlinkDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool jsIsString(long v);

        [DllImport(MiniBlinkDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool jsIsFunction(long v);

        /// <summary>
        /// The long[] is passed as a pointer to contiguous 64-bit handles. argCount tells native
        /// code how many to read, so passing new long[] { a, b } should pair with 2.
        /// </summary>
        [DllImport(MiniBlinkDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern long jsCallGlobal(IntPtr es, long func, long[] args, int argCount);

        [DllImport(MiniBlinkDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern int jsArgCount(IntPtr es);

        /// <summary>
        /// prop has no CharSet, so it is marshalled as ANSI, unlike the Unicode imports above.
        /// jsGet does the same.
        /// </summary>
        [DllImport(MiniBlinkDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern long jsGetGlobal(IntPtr es, string prop);

        [DllImport(MiniBlinkDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern int jsGetLength(IntPtr es, long obj);

        [DllImport(MiniBlinkDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern long jsGetAt(IntPtr es, long obj, int index);

        [DllImport(MiniBlinkDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern long jsGet(IntPtr es, long obj, string prop);

        [DllImport(MiniBlinkDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern int jsToInt(IntPtr es, long v);

        /// <summary>
        /// The IntPtr returned here has the same type as the es parameter that the js* helpers
        /// take.
        /// </summary>
        [DllImport(MiniBlinkDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr wkeGlobalExec(IntPtr webView);

        /// <summary>
        /// The script is sent as UTF-16, and the result comes back as a long JavaScript value
        /// handle.
        /// </summary>
        [DllImport(MiniBlinkDll, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern long wkeRunJSW(IntPtr webView, string script);

        [DllImport(MiniBlinkDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void wkeSetTransparent(IntPtr webView, bool transparent);

        [DllImport(MiniBlinkDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void wkeOnLoadUrlEnd(IntPtr webView, wkeLoadUrlEndCallback callback, IntPtr callbackParam);

        /// <summary>
        /// Takes a job pointer instead of a web-view handle.
        /// </summary>
        [DllImport(MiniBlinkDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void wkeNetHookRequest(IntPtr job);

        [DllImport(MiniBlinkDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void wkeOnLoadUrlBegin(IntPtr webView, wkeLoadUrlBeginCallback callback, IntPtr callbackParam);

        [DllImport(MiniBlinkDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void wkeOnConsole(IntPtr webView, wkeConsoleCallback callback, IntPtr param);

        [DllImport(MiniBlinkDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr wkeGetStringW(IntPtr wkeStr);

        [DllImport(MiniBlinkDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr wkeGetString(IntPtr wkeStr);

        [DllImport(MiniBlinkDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void wkeOnTitleChanged(IntPtr webView, wkeTitleChangedCallback callback, IntPtr callbackParam);

        [DllImport(MiniBlinkDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern jsType jsTypeOf(long v);

        [DllImport(MiniBlinkDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void wkeOnDocumentReady(IntPtr webView, wkeDocumentReadyCallback callback, IntPtr param);

        [DllImport(MiniBlinkDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern int wkeGetCursorInfoType(IntPtr webView);

        [DllImport(MiniBlinkDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void wkeOnNavigation(IntPtr webView, wkeNavigationCallback callback, IntPtr param);

        /// <summary>
        /// This is the last callback registration. Like the others, it takes a user IntPtr param,
        /// and keeping its delegate alive is the caller's job.
        /// </summary>
        [DllImport(MiniBlinkDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void wkeOnCreateView(IntPtr webView, wkeCreateViewCallback callback, IntPtr param);
    }
}
