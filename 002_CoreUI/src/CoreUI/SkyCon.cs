/*
 * Extends KeyStatus into a control that records pointer state. The mouse handlers store, for each
 * button, whether it is held, where and when it went down and up, and the press duration and
 * displacement. Each move stores the current and previous position and the time since the previous
 * move. Every handler updates its fields before calling the base handler, so event subscribers
 * read fresh values through the read-only properties. All timestamps come from the inherited
 * Timer's ElapsedMilliseconds, so they share one clock.
 */
using System.Windows.Forms;
using CoreSYS;
using System.Drawing;
using System;
namespace CoreUI
{
	public class SkyCon : KeyStatus
	{
		private bool condMouse;
		private ToolTip helpText;
		public PELVILIAFont defFont;
		public ARGB defColor;
		/// <summary>
		/// -1 marks that the pointer is not over the control; OnMouseLeave restores it.
		/// </summary>
		public int _MouseX = -1;
		public int _MouseY = -1;
		private bool leftDown;
		private long timeLeftDown;
		private Point pointLeftDown;
		private Point pointLeftUp;
		private long timeLeftUp;
		/// <summary>
		/// Stays -1 until the first left press-and-release completes, and the TimeLeft setter puts
		/// it back.
		/// </summary>
		private long timeLeft = -1L;
		private Point pointLeft;
		private bool middDown;
		private long timeMiddleDown;
		private Point pointMiddDown;
		private Point pointMiddUp;
		private long timeMiddleUp;
		private Point pointMidd;
		private long timeMiddle;
		private bool rightDown;
		private long timeRightDown;
		private Point rightDowm;
		private Point rightUp;
		private long timeRightUp;
		private long temTimeRight;
		private Point pointRight;
		private long timeRight;
		private int mouseLastMoveX;
		private int mouseLastMoveY;
		private int mouseLastUpX;
		private int mouseLastUpY;
		private long timeMouseMove;
		private long timeMouseLastUp;
		
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			// Repaints on resize so drawing matches the new bounds.
			Invalidate();
		}
		
		public bool MouseInCon
		{
			get
			{
				return condMouse;
			}
		}
		
		protected override void OnMouseEnter(EventArgs e)
		{
			condMouse = true;
			base.OnMouseEnter(e);
		}
		
		protected override void OnMouseLeave(EventArgs e)
		{
			condMouse = false;
			base.OnMouseLeave(e);
			// After leaving, the next move computes its offset from -1; entering at (10,5) gives
			// an offset of (11,6).
			_MouseX = -1;
			_MouseY = -1;
			Invalidate();
		}
		
		/// <summary>
		/// The ToolTip is created on the first call and reused, so later calls only replace the
		/// text. It appears after 500 ms and hides after 3000 ms.
		/// </summary>
		public void SetHelpText(string toolText)
		{
			if (helpText == null)
			{
				helpText = new ToolTip();
				helpText.ShowAlways = true;
				helpText.AutoPopDelay = 3000;
				helpText.InitialDelay = 500;
				helpText.ReshowDelay = 500;
			}
			helpText.SetToolTip(this, toolText);
		}
		
		protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				leftDown = true;
				timeLeftDown = Timer.ElapsedMilliseconds;
				pointLeftDown = new Point(e.X, e.Y);
			}
			else
			{
				if (e.Button == MouseButtons.Right)
				{
					rightDown = true;
					timeRightDown = Timer.ElapsedMilliseconds;
					rightDowm = new Point(e.X, e.Y);
				}
				else
				{
					if (e.Button == MouseButtons.Middle)
					{
						middDown = true;
						timeMiddleDown = Timer.ElapsedMilliseconds;
						pointMiddDown = new Point(e.X, e.Y);
					}
				}
			}
			// Calling base.OnMouseMove raises MouseMove with the press arguments but skips this
			// class's override, so the stored position and offsets are not updated here.
			base.OnMouseDown(e);
			base.OnMouseMove(e);
			Invalidate();
		}
		
		protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				leftDown = false;
				timeLeftUp = Timer.ElapsedMilliseconds;
				pointLeftUp = new Point(e.X, e.Y);
				// Duration and displacement of the press: down at 1200 ms and (10,10), up at 1450
				// ms and (15,8), give TimeLeft 250 and PointLeft (5,-2).
				timeLeft = timeLeftUp - timeLeftDown;
				pointLeft = new Point(e.X - pointLeftDown.X, e.Y - pointLeftDown.Y);
			}
			else
			{
				if (e.Button == MouseButtons.Right)
				{
					rightDown = false;
					timeRightUp = Timer.ElapsedMilliseconds;
					rightUp = new Point(e.X, e.Y);
					temTimeRight = timeRightUp - timeRightDown;
					pointRight = new Point(e.X - rightDowm.X, e.Y - rightDowm.Y);
				}
				else
				{
					if (e.Button == MouseButtons.Middle)
					{
						middDown = false;
						timeMiddleUp = Timer.ElapsedMilliseconds;
						pointMiddUp = new Point(e.X, e.Y);
						timeMiddle = timeMiddleUp - timeMiddleDown;
						pointMidd = new Point(e.X - pointMiddDown.X, e.Y - pointMiddDown.Y);
					}
				}
			}
			base.OnMouseUp(e);
			base.OnMouseMove(e);
			Invalidate();
		}
		
		protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
		{
			timeMouseMove = Timer.ElapsedMilliseconds;
			// timeRight still holds the previous move's timestamp, so a move at 940 ms after one
			// at 900 ms gives TimeMoveUp 40. Before any move, timeRight is 0 and the full elapsed
			// time is returned.
			timeMouseLastUp = Timer.ElapsedMilliseconds - timeRight;
			timeRight = Timer.ElapsedMilliseconds;
			mouseLastUpX = _MouseX;
			mouseLastUpY = _MouseY;
			_MouseX = e.X;
			_MouseY = e.Y;
			// Offset since the previous move event, not since a button release.
			mouseLastMoveX = _MouseX - mouseLastUpX;
			mouseLastMoveY = _MouseY - mouseLastUpY;
			base.OnMouseMove(e);
			Invalidate();
		}
		
		/// <summary>
		/// Clears held buttons when focus is lost, so the isMouse*Down properties do not stay true.
		/// Only the release point is set, from the last pointer position. Release times, durations
		/// and displacements keep their earlier values.
		/// </summary>
		protected override void OnLostFocus(EventArgs e)
		{
			if (leftDown)
			{
				leftDown = false;
				pointLeftUp = new Point(_MouseX, _MouseY);
			}
			if (rightDown)
			{
				rightDown = false;
				rightUp = new Point(_MouseX, _MouseY);
			}
			if (middDown)
			{
				middDown = false;
				pointMiddUp = new Point(_MouseX, _MouseY);
			}
			base.OnLostFocus(e);
		}
		
		public int MouseMoveOffsetX
		{
			get
			{
				return mouseLastMoveX;
			}
		}
		
		public int MouseMoveOffsetY
		{
			get
			{
				return mouseLastMoveY;
			}
		}
		
		public int MouseMoveUpX
		{
			get
			{
				return mouseLastUpX;
			}
		}
		
		public int MouseMoveUpY
		{
			get
			{
				return mouseLastUpY;
			}
		}
		
		public int MouseX
		{
			get
			{
				return _MouseX;
			}
		}
		
		public int MouseY
		{
			get
			{
				return _MouseY;
			}
		}
		
		public bool isMouseLeftDown
		{
			get
			{
				return leftDown;
			}
		}
		
		public Point MouseLeftDown_V
		{
			get
			{
				return pointLeftDown;
			}
		}
		
		public Point MouseLeftUp_V
		{
			get
			{
				return pointLeftUp;
			}
		}
		
		/// <summary>
		/// True only when the left release point equals the press point exactly, with no pixel
		/// tolerance.
		/// </summary>
		public bool MouseLeftUPisDOW
		{
			get
			{
				if (MouseLeftDown_V.X == MouseLeftUp_V.X)
				{
					if (MouseLeftDown_V.Y == MouseLeftUp_V.Y)
					{
						return true;
					}
				}
				return false;
			}
		}
		
		public long TimeMove
		{
			get
			{
				return timeMouseMove;
			}
		}
		
		public long TimeMoveUp
		{
			get
			{
				return timeMouseLastUp;
			}
		}
		
		public long TimeLeftDown
		{
			get
			{
				return timeLeftDown;
			}
		}
		
		public long TimeLeftUp
		{
			get
			{
				return timeLeftUp;
			}
		}
		
		public long TimeLeft
		{
			get
			{
				return timeLeft;
			}
			set
			{
				// The assigned value is ignored; any assignment resets the duration to -1.
				timeLeft = -1L;
			}
		}
		
		public Point PointLeft
		{
			get
			{
				return pointLeft;
			}
		}
		
		public bool isMouseMiddleDown
		{
			get
			{
				return middDown;
			}
		}
		
		public Point MouseMiddleDown_V
		{
			get
			{
				return pointMiddDown;
			}
		}
		
		public Point MouseMiddleUp_V
		{
			get
			{
				return pointMiddUp;
			}
		}
		
		/// <summary>
		/// Same exact-match test as for the left button, on the middle button's points.
		/// </summary>
		public bool MouseMiddleUPisDOW
		{
			get
			{
				if (MouseMiddleDown_V.X == MouseMiddleUp_V.X)
				{
					if (MouseMiddleDown_V.Y == MouseMiddleUp_V.Y)
					{
						return true;
					}
				}
				return false;
			}
		}
		
		public long TimeMiddleDown
		{
			get
			{
				return timeMiddleDown;
			}
		}
		
		public long TimeMiddleUp
		{
			get
			{
				return timeMiddleUp;
			}
		}
		
		public long TimeMiddle
		{
			get
			{
				return timeMiddle;
			}
		}
		
		public Point PointMidd
		{
			get
			{
				return pointMidd;
			}
		}
		
		public bool isMouseRightDown
		{
			get
			{
				return rightDown;
			}
		}
		
		public Point MouseRightDowm_V
		{
			get
			{
				return rightDowm;
			}
		}
		
		public Point MouseRightUp_V
		{
			get
			{
				return rightUp;
			}
		}
		
		/// <summary>
		/// Same exact-match test, on the right button's press and release points.
		/// </summary>
		public bool MouseRightUPisDOW
		{
			get
			{
				if (MouseRightDowm_V.X == MouseRightUp_V.X)
				{
					if (MouseRightDowm_V.Y == MouseRightUp_V.Y)
					{
						return true;
					}
				}
				return false;
			}
		}
		
		public long TimeRightDown
		{
			get
			{
				return timeRightDown;
			}
		}
		
		public long TimeRightUp
		{
			get
			{
				return timeRightUp;
			}
		}
		
		/// <summary>
		/// Returns the right press duration from temTimeRight. The field named timeRight holds the
		/// last move timestamp instead.
		/// </summary>
		public long TimeRight
		{
			get
			{
				return temTimeRight;
			}
		}
		
		public Point PointRight
		{
			get
			{
				return pointRight;
			}
		}
	}
}
