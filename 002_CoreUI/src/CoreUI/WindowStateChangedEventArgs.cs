/*
 * Carries a form's window state before and after a change as event arguments; both values are
 * fixed by the constructor and exposed read-only, so handlers cannot alter them.
 */
using System;
using System.Windows.Forms;


namespace CoreUI
{
	/// <summary>
	/// 窗口状态改变事件参数
	/// </summary>
	public class WindowStateChangedEventArgs : EventArgs
	{
		#region 构造定义
		private readonly FormWindowState _oldState;
		private readonly FormWindowState _newState;

		public WindowStateChangedEventArgs(FormWindowState oldState, FormWindowState newState)
		{
			this._oldState = oldState;
			this._newState = newState;
		}

		/// <summary>
		/// 获取改变前的状态
		/// </summary>
		public FormWindowState OldState
		{
			get { return _oldState; }
		}
		/// <summary>
		/// 获取改变后的状态
		/// </summary>
		public FormWindowState NewState
		{
			get { return _newState; }
		}
		#endregion

	}
}
