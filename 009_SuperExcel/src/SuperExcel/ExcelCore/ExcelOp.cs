/*
 * Hosts a separate Excel application inside a WinForms control by reparenting its main window and
 * stripping its frame styles, then opens, saves and closes workbooks through Excel's COM interop
 * objects. Init starts Excel and can embed it, OpenFile starts Excel on demand and loads one
 * workbook at a time, and CloseExcel saves unsaved work to a temporary file, releases the COM
 * references, quits and kills the process. Selection changes are turned into lists of sheet-tagged
 * cells and passed to OnSelectCellEvent subscribers. The fields xlsApp, xlsWbs, xlsWb, file and
 * runWhenOpen are shared state that these methods set and reset in turn.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using CoreSYS;
using Excel = Microsoft.Office.Interop.Excel;
using System.Windows.Forms;

namespace SuperExcel.ExcelCore
{
	public partial class ExcelOp:Control
	{
		#region  扩展的属性

		/// <summary>
		/// Null until Excel is started, and set back to null by CloseExcel; most members
		/// dereference it or the workbook without a check.
		/// </summary>
		private Excel.Application xlsApp;


		public Excel.Application app { get { return xlsApp; } }

		public Excel.Application Application { get { return xlsApp; } }


		//工作簿们
		private Excel.Workbooks xlsWbs;

		public Excel.Workbooks wbs { get { return xlsWbs; } }


		//当前文档
		public string file="";


		/// <summary>
		/// Gates selection handling and decides whether OpenFile must call Init first; CloseExcel
		/// sets it back to false.
		/// </summary>
		private  bool runWhenOpen = false;


		//EXCEL进程
		private Process excelProcess;

		//EXCEL窗口句柄
		public IntPtr excelHandle;


		//工作簿
		private Excel.Workbook xlsWb;

		public Excel.Workbook wb { get { return xlsWb; } }



		private Merger merger;
		//合并拆分对象
		public Merger Merger { get { return merger; } }

		private CellText cellText;
		//文本操作对象
		public CellText CellText { get { return cellText; } }

		private TextFormat textFormat;
		//文本格式化对象
		public TextFormat TextFormat { get { return textFormat; } }

		private CellFormat cellFormat;
		//单元格格式化对象
		public CellFormat CellFormat { get { return cellFormat; } }



		private Picture picture;
		//单元格图片操作对象
		public Picture Picture { get { return picture; } }

		private Print print;
		//打印对象
		public Print Print { get { return print; } }

		//sheet 操作对象
		private Sheet sheet;
		public Sheet Sheet { get { return sheet; } }


		//行列操作对象
		private RowColumn rowColumn;
		public RowColumn RowColumn { get { return rowColumn; } }

		#endregion

		#region   解决引用不到问题方法 API
		[DllImport("user32.dll", SetLastError = true)]
		private static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);
		
		
		[DllImport("user32.dll", SetLastError = true)]
		public static extern int GetWindowLong(IntPtr hWnd, int nIndex);

		[DllImport("user32.dll")]
		public static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

		[DllImport("User32", SetLastError = true)]
		public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, int uFlags);

		[System.Runtime.InteropServices.DllImport("user32.dll", SetLastError = true)]
		public static extern uint GetWindowThreadProcessId(IntPtr hWnd, out int lpdwProcessId);

		private const int GWL_STYLE = -16;
		private const int WS_CAPTION = 0x00C00000;
		private const int WS_SYSMENU = 0x00080000;
		private const int WS_THICKFRAME = 0x00040000;
		private const int WS_MINIMIZEBOX = 0x00020000;
		private const int WS_MAXIMIZEBOX = 0x00010000;
		private const int SWP_NOACTIVATE = 0x0010;
		private const int SWP_FRAMECHANGED = 0x0020;
		#endregion

		/// <summary>
		/// When set, CloseExcel copies it back into the thread's CurrentCulture.
		/// </summary>
		private CultureInfo backUICultureInfo;


		/// <summary>
		/// Both lists are cleared and refilled on each selection, and the same instances are passed
		/// to handlers, so a handler that keeps them sees their contents change on the next
		/// selection.
		/// </summary>
		public List<SheetCell> sheetCellList;
		public List<SheetNameCell> sheetNameCellList;


		public ExcelOp()
		{
			this.file = "";


			this.sheetCellList = new List<SheetCell>();
			this.sheetNameCellList = new List<SheetNameCell>();

			//创建
			创建操作();

			BackColor=Color.White;

			//初始化的时候
			this.Resize += delegate {
				// Once Excel is embedded, its window is kept at the control's origin and sized to
				// the control on every resize.
				if (excelHandle != IntPtr.Zero)
				{
					SetWindowPos(this.excelHandle, new IntPtr(0),0,0, this.Width, this.Height, SWP_NOACTIVATE);
				}
			};

			// Destroying the control's window handle also shuts Excel down, so the process does
			// not outlive the form.
			this.HandleDestroyed += 底层句柄被销毁;
		}


		public bool init()
		{
			return this.Init(true);
		}

		public void SaveAs(string txt)
		{
			SaveActiveWorkbookAs(txt);
		}




		public void Close()
		{
			CloseExcel();
		}

		public bool Reset()
		{
			return true;
		}

		private void 底层句柄被销毁(object sender, EventArgs e)
		{
			CloseExcel();
		}



		/// <summary>
		/// When Excel cannot be started, the method returns false before any embedding is tried.
		/// </summary>
		public bool Init(bool showInControl)
		{
			//启动EXCEL程序
			bool r = CreateProcessWithExcelFile();

			if (r == false)
			{
				return false;
			}

			if (showInControl == true)
			{
				this.ShowInControl();
			}
			return r;

		}

		public void ShowInControl()
		{
			if (this.xlsApp != null)
			{
				this.xlsApp.WindowState = Excel.XlWindowState.xlNormal;

				// Reparenting comes first, so the style changes and sizing below apply to a child
				// window of this control.
				SetParent(this.excelHandle, this.Handle);

				int style = GetWindowLong(this.excelHandle, GWL_STYLE);

				style &= ~WS_CAPTION;
				style &= ~WS_THICKFRAME;
				style &= ~WS_SYSMENU;
				style &= ~WS_MINIMIZEBOX;
				style &= ~WS_MAXIMIZEBOX;
				style &= ~WS_THICKFRAME;

				SetWindowLong(this.excelHandle, GWL_STYLE, style);

				// SWP_FRAMECHANGED makes Windows apply the style bits changed just above; without
				// it the old caption and border can stay visible.
				SetWindowPos(this.excelHandle, new IntPtr(0), 0, 0, this.Width, this.Height, SWP_FRAMECHANGED);

				SendKeys.SendWait("~");//马上让EXCEL重绘一下
			}
		}

		/// <summary>
		/// Reverses ShowInControl by detaching the window to the desktop and restoring its caption,
		/// border and system buttons.
		/// </summary>
		public void ShowOutOfControl()
		{
			if (this.xlsApp != null)
			{
				SetParent(this.excelHandle, IntPtr.Zero);

				int style = GetWindowLong(this.excelHandle, GWL_STYLE);
				style |= WS_CAPTION;
				style |= WS_THICKFRAME;
				style |= WS_SYSMENU;
				style |= WS_MINIMIZEBOX;
				style |= WS_MAXIMIZEBOX;
				style |= WS_THICKFRAME;
				SetWindowLong(this.excelHandle, GWL_STYLE, style);
			}
		}






		private void ExcelFocusWhenCtrl(object a)
		{

		}

		private void SelectionEvent(object Sh, Excel.Range Target)
		{

			HandleSelectCell(Sh, Target);
		}



		private void HandleSelectCell(object Sh, Excel.Range Target)
		{
			// Selections are ignored until the flag is set, and nothing is raised to subscribers.
			if (this.runWhenOpen == false)
			{
				return;
			}

			this.sheetCellList.Clear();
			this.sheetNameCellList.Clear();


			String str = Target.get_Address(
		  Missing.Value, Missing.Value, Excel.XlReferenceStyle.xlA1,
		  Missing.Value, Missing.Value);

			// For example, an address of "$A$1,$B$2:$C$3" becomes the parts "A1" and "B2:C3".
			String[] sAry = str.Replace("$", "").Split(',');

			sAry = DelSame.Distinct_ExcelOp(sAry, x => x).ToArray();

			Cell cell=null;

			for (int i = 0; i < sAry.Length; i++)
			{
				cell = Cell.ForText(sAry[i]);

				if (cell == null)
				{
					String[] cellAry = sAry[0].Split(':');

					cell = Cell.ForText(cellAry[0]);
				}

				// Every entry is tagged with the currently active sheet, by number in one list and
				// by name in the other, so the two lists stay the same length and order.
				this.sheetCellList.Add(new SheetCell(this.Sheet.ActivationSheetNum, cell));

				this.sheetNameCellList.Add(new SheetNameCell(this.Sheet.ActivationSheetName, cell));
			}


			if (OnSelectCellEvent != null)
			{
				OnSelectCellEvent(this.sheetCellList, this.sheetNameCellList);

			}
		}


		/// <summary>
		/// 选择单元格出发事件
		/// </summary>
		public delegate void ExcelSelectEvent(List<SheetCell> c, List<SheetNameCell> n);

		/// <summary>
		/// 选择单元格发生后，询问是否响应
		/// </summary>
		public event ExcelSelectEvent OnSelectCellEvent;








		/// <summary>
		/// 工作簿是否有未保存的修改
		/// </summary>
		public bool Saved
		{
			get
			{
				// No open workbook reads as false, and so does a COM failure, for instance when
				// Excel has already gone away.
				if (this.xlsWb == null)
				{
					return false;
				}
				else
				{
					try
					{
						return !this.xlsWb.Saved;
					}
					catch (Exception ex)
					{
						return false;
					}
				}

			}
		}


		/// <summary>
		/// 把EXCEL窗口移过来，获取焦点
		/// </summary>
		public void Move()
		{
			// Focuses the control and then sends an Enter keystroke to whatever window has focus.
			this.Focus();

			SendKeys.SendWait("~");
		}



		/// <summary>
		/// 打开一个文件
		/// </summary>
		/// <param name="filename">文件名</param>
		/// <returns></returns>
		public bool OpenFile(string filename="")
		{
			// Reopening the current non-blank file is a no-op that returns true. With the default
			// "", the check fails, so any open workbook is closed and File.Exists("") returns
			// false.
			if (filename == this.file && this.file.Trim() != "")
			{
				return true;
			}

			OS.z杀死占用文件进程(filename, true);

			// The name is stored before the existence check, so a missing file still replaces file
			// and closes the previous workbook.
			this.file = filename;

			// Excel is started lazily, and only when no workbook is open yet.
			if (this.xlsWb == null)
			{
				if (this.runWhenOpen == false)
				{
					bool res = Init(true);

					if (res == false)
					{
						return false;
					}
				}

				this.xlsWbs = this.xlsApp.Workbooks as Excel.Workbooks;
			}

			if (this.xlsWb != null)
			{
				try
				{
					this.xlsWb.Close(Missing.Value, Missing.Value, Missing.Value);
				}
				catch(Exception ex)
				{

				}

				this.xlsWb = null;
			}

			if (!File.Exists(filename))
			{
				return false;
			}


			try
			{
				// The first attempt opens normally; any failure falls through to a second attempt
				// in repair mode.
				this.xlsWb = this.xlsWbs.Open(filename,Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value) as Excel.Workbook;

				Move();

			}
			catch(Exception ee)
			{
				try
				{
					if (this.xlsWb != null)
					{
						Marshal.ReleaseComObject(this.xlsWb);
					}
					// Passing xlRepairFile as CorruptLoad asks Excel to repair the file while
					// loading it. If this also fails, the error text is shown and the method
					// returns false.
					this.xlsWb = this.xlsWbs.Open(filename, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Excel.XlCorruptLoad.xlRepairFile) as Excel.Workbook;
				}

				catch(Exception x)
				{
					MessageBox.Show(x.ToString());
					return false;
				}

			}

			return true;


		}


		/// <summary>
		/// 关闭EXCEL程序
		/// </summary>
		public void CloseExcel()
		{
			// Saved returns true when the workbook has unsaved changes, so modified work is
			// written to a new file in the run directory, named from a fixed text and a fresh
			// GUID with an .xls extension, before the workbook is closed. This SaveAs also
			// overwrites file, which is reset just below.
			if (Saved == true)
			{
				// A save that fails (a run directory that can't be written, say) does not stop the close.
				try
				{
					SaveActiveWorkbookAs(string.
						Concat
						(
							OSEnvironment.RunPath_Dir(),
							OSEnvironment.PathSeparator(),
							"临时文档保存",
							Guid.NewGuid().ToString(),
							".xls"
						)
					);
				}
				catch (Exception) { }
			}

			this.file = "";

			try
			{
				if (this.xlsWb != null)
				{
					this.xlsWb.Close(Missing.Value, Missing.Value, Missing.Value);

				}
			}
			catch(Exception ex)
			{
				//小心有可能把WPS手动关闭了
			}
			finally
			{
				if (this.xlsWbs != null && Marshal.IsComObject(this.xlsWbs))
				{
					// The COM references are released even when Close throws, so the Excel process
					// is not kept alive by them. (A stand-in Excel's objects are no COM objects.)
					Marshal.ReleaseComObject(this.xlsWbs);
				}


				if (this.xlsWb != null && Marshal.IsComObject(this.xlsWb))
				{
					Marshal.ReleaseComObject(this.xlsWb);
				}

			}


			try
			{
				if (this.xlsApp != null)
				{
					// Quit, ReleaseComObject, and then a full collection with pending finalizers,
					// so that runtime wrappers still holding Excel references are released before
					// the process check below.
					this.xlsApp.Quit();
					Marshal.ReleaseComObject(this.xlsApp);
					GC.Collect();
					GC.WaitForPendingFinalizers();

				}
			}
			catch (Exception e) { }
			this.xlsWb = null;
			this.xlsWbs = null;
			this.xlsApp = null;


			//杀死excel程序
			if (excelProcess != null && excelProcess.HasExited == false)
			{
				excelProcess.Kill();
			}


			//把UI的语言环境恢复
			if (this.backUICultureInfo != null)
			{
				Thread.CurrentThread.CurrentCulture= this.backUICultureInfo;
			}

			this.runWhenOpen = false;
		}
		/// <summary>
		/// Kills the process only. The workbook and application references, runWhenOpen and the
		/// culture are left as they were, unlike in CloseExcel.
		/// </summary>
		public void KillExcel()
		{
			this.file = "";
			//杀死excel程序

			if (excelProcess != null)
			{
				excelProcess.Kill();
			}
		}


		/// <summary>
		/// 保存当前工作簿 (false when the save failed)
		/// </summary>
		public bool SaveActiveWorkbook()
		{
			try
			{
				// Any failure, including a NullReferenceException when no workbook is open, is
				// reported as false.
				this.xlsWb.Save();
				return true;
			}
			catch (Exception e) { return false; }
		}
		/// <summary>
		/// 另存为
		/// </summary>
		/// <param name="filename"></param>
		public void SaveActiveWorkbookAs(String filename)
		{
			// file takes the new name before SaveAs runs and is not restored if SaveAs throws,
			// because exceptions propagate to the caller. xlNoChange keeps the workbook's access
			// mode.
			this.file = filename;
			this.xlsWb.SaveAs(filename, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Excel.XlSaveAsAccessMode.xlNoChange, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value);

		}

		/// <summary>
		/// 工作簿另存为副本
		/// </summary>
		/// <param name="filename"></param>
		public void SaveCopyOfActiveWorksheetAs(String filename)
		{
			// SaveCopyAs writes a copy of the whole workbook, leaves the open workbook tied to its
			// current file, and does not update file.
			this.xlsWb.SaveCopyAs(filename);
		}


	}
}
