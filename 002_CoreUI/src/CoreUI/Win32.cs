using System.Runtime.InteropServices;

namespace CoreUI
{
    /// <summary>
    /// 系统菜单的 user32 调用
    /// </summary>
    public class Win32
    {
        [DllImport("user32.dll")]
        public static extern int GetSystemMenu(int hWnd, int bRevert);

        [DllImport("user32.dll")]
        public static extern int DeleteMenu(int hMenu, int nPosition, int wFlags);
    }

    /// <summary>
    /// WM_SIZE 的 wParam
    /// </summary>
    public enum StateType
    {
        SIZE_RESTORED = 0,
        SIZE_MINIMIZED = 1,
        SIZE_MAXIMIZED = 2
    }

    /// <summary>
    /// WM_NCHITTEST 的边框命中值
    /// </summary>
    public enum HitTest
    {
        left = 10,
        right = 11,
        top = 12,
        topleft = 13,
        topright = 14,
        bottom = 15,
        bottomleft = 16,
        bottomright = 17
    }
}
