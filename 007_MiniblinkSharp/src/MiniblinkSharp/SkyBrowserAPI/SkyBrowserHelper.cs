using MiniblinkSharp.MiniBlinkAPI;
using System;
using System.Runtime.InteropServices;

namespace MiniblinkSharp.SkyBrowserAPI
{
    public static class SkyBrowserHelper
    {
        /// <summary>
        /// The global JS function every SkyBrowser binds: a page calls FunctionApi(api, args...) and the host's
        /// ApiInvokeParser answers it.
        /// </summary>
        public const string FunctionApi = "FunctionApi";

        /// <summary>Shown in the designer, where no view is created.</summary>
        public const string TestRepeat = "SkyBrowser";

        private static bool _initialized;

        /// <summary>miniblink is set up once per process, before its first view.</summary>
        public static void Initialize()
        {
            if (!_initialized)
            {
                MiniBlink.wkeInitialize();
                _initialized = true;
            }
        }
    }

    /// <summary>
    /// One argument of a call from the page to FunctionApi. It is read through the engine, so it is valid only while
    /// ApiInvokeParser runs.
    /// </summary>
    public class JsFunctionProxy
    {
        private readonly IntPtr _es;
        public readonly long Value;

        public JsFunctionProxy(IntPtr es, long value)
        {
            _es = es;
            Value = value;
        }

        public jsType Type
        {
            get { return MiniBlink.jsTypeOf(Value); }
        }

        public int ToInt()
        {
            return MiniBlink.jsToInt(_es, Value);
        }

        public override string ToString()
        {
            return Marshal.PtrToStringUni(MiniBlink.jsToTempStringW(_es, Value));
        }
    }
}
