using System;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using Excel = Microsoft.Office.Interop.Excel;

namespace SuperExcel.ExcelCore
{
	public partial class ExcelOp
	{
		/// <summary>
		/// 创建各操作对象
		/// </summary>
		private void 创建操作()
		{
			this.merger = new Merger(this);
			this.cellText = new CellText(this);
			this.textFormat = new TextFormat(this);
			this.cellFormat = new CellFormat(this);
			this.picture = new Picture(this);
			this.print = new Print(this);
			this.sheet = new Sheet(this);
			this.rowColumn = new RowColumn(this);
		}

		/// <summary>
		/// 启动EXCEL程序，取得它的窗口和进程，响应选择单元格
		/// </summary>
		private bool CreateProcessWithExcelFile()
		{
			try
			{
				//EXCEL按英文区域设置运行，关闭时恢复
				this.backUICultureInfo = Thread.CurrentThread.CurrentCulture;
				Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");

				this.xlsApp = new Excel.Application();
				this.xlsApp.Visible = true;
				this.xlsApp.DisplayAlerts = false;
				this.xlsApp.SheetSelectionChange += new Excel.AppEvents_SheetSelectionChangeEventHandler(SelectionEvent);
				this.xlsWbs = this.xlsApp.Workbooks;

				this.excelHandle = new IntPtr(this.xlsApp.Hwnd);
				int pid;
				GetWindowThreadProcessId(this.excelHandle, out pid);
				this.excelProcess = pid == 0 ? null : Process.GetProcessById(pid);

				this.runWhenOpen = true;
				return true;
			}
			catch (Exception ex)
			{
				return false;
			}
		}
	}
}
