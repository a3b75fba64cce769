// Stand-in for the ET99 USB licence dongle's API (ET99Tools.ET99_API), a device that can't be had here.
// No dongle is attached: every call answers with an error code, so opening a token always fails.
using System;

namespace ET99Tools
{
    public static class ET99_API
    {
        /// <summary> The error every call answers with: no token was found. </summary>
        public const uint ET_E_NO_TOKEN = 0xF0000004;

        public static uint et_OpenToken(ref IntPtr hHandle, byte[] pid, int index) { hHandle = IntPtr.Zero; return ET_E_NO_TOKEN; }
        public static uint et_Verify(IntPtr hHandle, int flags, byte[] pin) { return ET_E_NO_TOKEN; }
        public static uint et_GetSN(IntPtr hHandle, byte[] sn) { return ET_E_NO_TOKEN; }
        public static uint et_Read(IntPtr hHandle, ushort offset, int len, byte[] buf) { return ET_E_NO_TOKEN; }
        public static uint et_Write(IntPtr hHandle, ushort offset, int len, byte[] buf) { return ET_E_NO_TOKEN; }
        public static uint et_CloseToken(IntPtr hHandle) { return ET_E_NO_TOKEN; }
    }
}
