/*
 * Static helpers that adjust a WinForms form's native window style and system menu. ShowSYSMENU
 * sets the minimize, maximize and system-menu style bits through user32. InitSYSMENU passes the
 * SC_ command ids for the boxes the form has turned off to Win32.DeleteMenu.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;


namespace CoreUI
{
	public class TaskMenu
	{
        #region 隐藏系统菜单文件
        private const int GWL_STYLE = -16;
        private const int WS_SYSMENU = 0x80000;
        private const int WS_MINIMIZEBOX = 0x20000;
        private const int WS_MAXIMIZEBOX = 0x40000;
        private const int SC_MINIMIZE = 0xF020;
        private const int SC_MAXIMIZE = 0xF030;
        private const int SC_CLOSE = 0xF060;
        private const int NO_REV = 0;

        private TaskMenu()
		{ }

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		private static extern int GetWindowLong(HandleRef hWnd, int nIndex);

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		private static extern IntPtr SetWindowLong(HandleRef hWnd, int nIndex, int dwNewLong);

		public static void ShowSYSMENU(Form form)
		{
			int style = GetWindowLong(new HandleRef(form, form.Handle), GWL_STYLE);
			// The OR keeps every existing style bit and only adds the three; reading form.Handle
			// creates the window handle if it does not exist yet.
			SetWindowLong(new HandleRef(form, form.Handle), GWL_STYLE, style | WS_MINIMIZEBOX | WS_MAXIMIZEBOX | WS_SYSMENU);
		}
        #endregion

        #region 其他事件定义
        public static void InitSYSMENU(Form form)
		{
			int hMenu;
			hMenu = Win32.GetSystemMenu(form.Handle.ToInt32(), NO_REV);
			if (!form.ControlBox)
			{
				Win32.DeleteMenu(hMenu, SC_MAXIMIZE, NO_REV);
				Win32.DeleteMenu(hMenu, SC_MINIMIZE, NO_REV);
				Win32.DeleteMenu(hMenu, SC_CLOSE, NO_REV);
			}
			else
			{
				// With ControlBox on, close is never removed; for example, MaximizeBox false with
				// MinimizeBox true passes only SC_MAXIMIZE.
				if (!form.MaximizeBox)
					Win32.DeleteMenu(hMenu, SC_MAXIMIZE, NO_REV);
				if (!form.MinimizeBox)
					Win32.DeleteMenu(hMenu, SC_MINIMIZE, NO_REV);
			}
		}
        #endregion

    }
}
