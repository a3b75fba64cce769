/*
 * Wraps Windows desktop services behind static helpers. These cover GDI block copies between
 * controls and bitmaps, the shell (browser, Explorer, recycle bin, external commands), open, save
 * and folder dialogs, printer names, file sizes, and string parsing of paths. The static
 * constructor creates the two dialog fields and caches the executable's directory before any
 * member runs. Each open or save call builds a fresh dialog but starts it in the folder held by
 * the OpenFileDialog1 field. The path helpers GetDir and GetKZM are reused by OpenFileBrow,
 * RunPath_Dir and GetDirNameNoKZM.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Diagnostics;
using System.Drawing;
using System.Resources;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Security;
using Microsoft.VisualBasic.FileIO;
using System.Linq;



namespace CoreSYS
{
	/// <summary>
	/// 主要用于封装原生的一些函数，或第三方的一些功能
	/// </summary>
	public class OSEnvironment
	{
		#region 获取当前进程运行的绝对路径

		/// <summary>
		/// 所一个静态函数，这是唯一可以得到当前进程的绝对路径的方法
		/// </summary>
		static OSEnvironment()
		{

			// The static constructor runs once, before the first use of any static member, so
			// OpenFileDialog1 is never null when the open and save methods read its
			// InitialDirectory.
			if (OpenFileDialog1 == null)
			{
				OpenFileDialog1 = new OpenFileDialog();

			}
			if (SaveFileDialog1 == null)
			{
				SaveFileDialog1 = new SaveFileDialog();
			}

			// The value is computed once and cached; for an executable at C:\App\tool.exe, runPath
			// becomes C:\App.
			runPath = Path.GetDirectoryName(Application.ExecutablePath);
		}
		#endregion
		#region 函数申明
		/// <summary>
		/// Copies a rectangle of pixels from the source device context to the destination; the
		/// raster operation decides how the source and destination pixels combine.
		/// </summary>
		[DllImport("gdi32.dll")]
		private static extern bool BitBlt(IntPtr hdcDest, int xDest, int yDest, int wDest, int hDest, IntPtr hdcSource, int xSrc, int ySrc, int RasterOp);



		/// <summary>
		/// The flags argument 0 means PM_NOREMOVE, so peeking leaves the message in the queue.
		/// SuppressUnmanagedCodeSecurity skips the per-call security stack walk, which matters for
		/// a check polled often.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport("User32.dll", CharSet = CharSet.Auto)]
		private static extern bool PeekMessage(out Message msg, IntPtr hWnd, uint messageFilterMin, uint messageFilterMax, uint flags);
		#endregion




		#region 变量

		/// <summary>
		/// The object is replaced on every open call, and only its InitialDirectory is carried into
		/// the next dialog, including into the save dialog.
		/// </summary>
		private static OpenFileDialog OpenFileDialog1;

		/// <summary>
		/// The object is replaced on every save call; the chosen file name is read back from it
		/// after ShowDialog.
		/// </summary>
		private static SaveFileDialog SaveFileDialog1;

		private static string runPath;


		/// <summary>
		/// Blt是一个函数，意为块传输，Rop主要实现位块之间的图形合成操作
		/// </summary>
		public const int ROP_SrcCopy = 0x00CC0020; /* dest = source                   */

		#endregion



		#region 属性
		/// <summary>
		/// 本函数主要与CoreSYS中的其它函数配合实现窗口函数快照的提取，与CoreSYS中代码关系紧密，外部函数请慎重使用
		/// </summary>
		/// <param name="con">需要被快照的窗口</param>
		/// <returns>返回的图片对象</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Bitmap CopyControlToImg(Control con)
		{

			// The method copies what the control's window currently shows into a new bitmap of the
			// control's size. The caller owns and must dispose the returned Bitmap. A control with
			// zero width or height makes the Bitmap constructor throw ArgumentException.
			Bitmap img;
			Graphics gra;


			img = new Bitmap(con.Width, con.Height);
			gra = Graphics.FromImage(img);
			try
			{
				// While this HDC is held, the Graphics object cannot be used for GDI+ drawing, and
				// it must be released before the Graphics is disposed.
				IntPtr pIntPtr = gra.GetHdc();




				// The control's Graphics comes from CreateGraphics, so it is disposed here after
				// its own HDC is released.
				using (Graphics conGraImg = con.CreateGraphics())
				{
					IntPtr p = conGraImg.GetHdc();
					// The copy covers img.Width by img.Height from the origin of both contexts,
					// which is the whole control surface.
					BitBlt(pIntPtr, 0, 0, img.Width, img.Height, p, 0, 0, OSEnvironment.ROP_SrcCopy);
					conGraImg.ReleaseHdc();
				}


				gra.ReleaseHdc();
			}
			finally
			{
				if (gra != null)
				{
					gra.Dispose();
				}
			}
			return img;
		}
		/// <summary>
		/// 本K函数主要与CoreSYS中的其它相关函数进行脱离Windows.Forms.Control框架的绘图，主要为脱离卡顿而写
		/// </summary>
		/// <param name="g">被绘制的目标底层</param>
		/// <param name="bit">图像</param>
		/// <param name="x">绘制的起始x坐标</param>
		/// <param name="y">绘制的起始y坐标</param>
		/// <returns>无用参数</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool DrawImgToControl(Graphics g, Bitmap bit, int x = 0, int y = 0)
		{
			// The method works in the reverse direction of CopyControlToImg, blitting a bitmap
			// onto a target Graphics. The target's HDC stays held until the end, so g cannot draw
			// through GDI+ in between.
			IntPtr destDC;
			Graphics graphics;
			destDC = g.GetHdc();
			// Graphics.FromImage throws for bitmaps with an indexed pixel format, so such images
			// cannot be drawn through this method.
			graphics = Graphics.FromImage(bit);
			try
			{
				IntPtr gDC = graphics.GetHdc();
				// The whole bitmap goes to offset (x, y); a 100×50 bitmap at x=10, y=20 covers
				// target pixels 10–109 horizontally and 20–69 vertically.
				BitBlt(destDC, x, y, bit.Width, bit.Height, gDC, 0, 0, OSEnvironment.ROP_SrcCopy);
				graphics.ReleaseHdc();
			}
			finally
			{
				if (graphics != null)
				{
					graphics.Dispose();
				}
			}
			g.ReleaseHdc();
			// BitBlt's result is not inspected; any call that does not throw returns true.
			return true;
		}
		#region Appwebclass
		/// <summary>
		/// 在系统默认浏览器打开url
		/// </summary>
		/// <param name="url">在系统默认浏览器打开url</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void OpenUrl(string url)
		{
			// The string is handed to Process.Start as a file name, so what opens depends on the
			// handler registered for it.
			Process.Start(url);
		}
		/// <summary>
		/// 快捷方式调试打印
		/// </summary>
		/// <param name="str">需要打印的内容</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void DebugOut(string str)
		{
			// DateTime.Now.ToString() follows the current culture, so the timestamp prefix format
			// varies with regional settings.
			string ss = DateTime.Now.ToString() + ":" + str;
			IO.DebugForm.OutDebug(ss);
		}
		/// <summary>
		/// The names come in the order PrinterSettings.InstalledPrinters yields them; with no
		/// printers installed, the list is empty rather than null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static List<string> GetPrintName()
		{
			List<string> strs = new List<string>();

			foreach (string item in PrinterSettings.InstalledPrinters)
			{
				strs.Add(item);
			}


			return strs;
		}
		/// <summary>
		/// 获得默认打印机
		/// </summary>
		/// <returns>返回字符串名字，为空表示获取失败</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetPrintNameDef()
		{

			// A new PrintDocument starts with the system default printer selected, so its
			// PrinterName is that printer's name.
			PrintDocument p = new PrintDocument();
			return p.PrinterSettings.PrinterName;
		}


		#endregion




		#endregion
		/// <summary>
		/// 文件删除，包括文件和文件夹，该方法只会将文件放入回收站，而不会进行任何方式的硬盘删除
		/// </summary>
		/// <param name="path">指向文件的路径</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void DeleteFileToTrash(string path)
		{
			// Files are checked before directories. A path that is neither does nothing and throws
			// nothing. OnlyErrorDialogs suppresses the confirmation prompt but still shows error
			// dialogs.
			if (File.Exists(path))
			{
				FileSystem.DeleteFile(path, UIOption.OnlyErrorDialogs, RecycleOption.SendToRecycleBin);
			}
			else if (Directory.Exists(path))
			{
				// The directory goes to the recycle bin together with everything inside it.
				FileSystem.DeleteDirectory(path, UIOption.OnlyErrorDialogs, RecycleOption.SendToRecycleBin);
			}


			
		}
		/// <summary>
		/// 主窗口设置到屏幕中心
		/// </summary>
		/// <param name="form">被设置的窗口</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetFormToCen(Form form)
		{
			// A null form is ignored. With a work area at (0,0) sized 1920×1040, an 800×600 form
			// lands at (560, 220).
			if (form != null)
			{
				//设置为屏幕中心
				Rectangle rect = Screen.GetWorkingArea(form);
				// The form is centred on the work area, offset by the area's position.
				form.Location = new Point(rect.X + (int)(rect.Width * 0.5 - form.Width * 0.5), rect.Y + (int)(rect.Height * 0.5 - form.Height * 0.5));
			}
		}
		/// <summary>
		/// 打开文件浏览器选择文件目录
		/// <param name="file">文件路径</param>
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void OpenFileBrow(string file)
		{
			Process Pro;

			// A path that does not exist is cut back once to its parent via GetDir, so
			// C:\a\b\missing.txt becomes C:\a\b. If the parent is missing too, nothing opens.
			if (!File.Exists(file) && !Directory.Exists(file))
			{
				file = GetDir(file);
			}
			if (Directory.Exists(file))
			{
				// An existing directory is opened directly in the shell.
				Process.Start(file);
			}
			else if (File.Exists(file))
			{
				Pro = new Process();
				Pro.StartInfo.FileName = "explorer";
				// explorer's /Select switch opens the containing folder with this file
				// highlighted.
				Pro.StartInfo.Arguments = "/Select," + file;
				Pro.Start();
			}
		}
		/// <summary>
		/// 打开指定CMD运行指定命令
		/// </summary>
		/// <param name="cmd">命令</param>
		/// <param name="par">参数</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void OpenCmd(string cmd, string par = "")
		{
			try
			{
				// The started process is neither kept nor waited for. Any exception, such as an
				// unknown command, is reported through IO.Steep.SteepShow instead of propagating.
				Process pro = Process.Start(cmd, par);
			}
			catch (Exception)
			{
				IO.Steep.SteepShow("\r\n" + cmd + " is not file");
			}
		}
		/// <summary>
		/// 文件文件夹复制函数，主要用于无弹窗复制。
		/// </summary>
		/// <param name="direcSource">需要被复制的目录</param>
		/// <param name="direcTarget">目标目录</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void CopyFolder(string direcSource, string direcTarget)
		{
			// The target is created first, which makes the copy reproduce empty directories too.
			// Directory.CreateDirectory also creates any missing parents. A missing source makes
			// GetFiles throw DirectoryNotFoundException.
			if (!Directory.Exists(direcTarget))
			{
				Directory.CreateDirectory(direcTarget);
			}

			DirectoryInfo di = new DirectoryInfo(direcSource);

			FileInfo[] fil = di.GetFiles();


			foreach (FileInfo fi in fil)
			{
				// The overwrite flag is true, so files already in the target are replaced without
				// asking.
				fi.CopyTo(Path.Combine(direcTarget, fi.Name), true);
			}




			DirectoryInfo[] director = di.GetDirectories();
			foreach (DirectoryInfo dig in director)
			{
				// Each subdirectory recurses with matching source and target paths, so the
				// recursion depth equals the nesting depth of the source tree.
				CopyFolder(Path.Combine(direcSource, dig.Name), Path.Combine(direcTarget, dig.Name));

			}





		}
		/// <summary>
		/// 询问框的本地化
		/// </summary>
		/// <param name="text">显示的文本</param>
		/// <returns>按下的返回值</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool ShowBox(string text)
		{

			// Only the Yes button yields true; every other result maps to false.
			DialogResult da = MessageBox.Show(text, "后台提示", MessageBoxButtons.YesNo);
			if (da == DialogResult.Yes)
			{
				return true;
			}
			return false;

		}
		/// <summary>
		/// 本函数封装打开文件窗口过程，主要与CoreSYS中的其它相关函数进行配合
		/// </summary>
		/// <param name="tile">打开文件窗口的标题</param>
		/// <param name="kzm">需要过滤出的文件批量名</param>
		/// <returns>选择的文件路径，失败返回null</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string[] OpenFileDialog(string tile, string kzm)
		{
			// This overload turns multiselect on.
			return OpenFileDialog(tile, kzm, true);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string OpenDirectory(string title = "",string defPath = "")
		{
			// A cancelled dialog returns an empty string, not null.
			FolderBrowserDialog fd = new FolderBrowserDialog();

			fd.Description = title;

			if (fd.ShowDialog() == DialogResult.OK)
			{
				return fd.SelectedPath;
			}
			return "";

		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool OpenDirectory(TextBox tbox)
		{
			// The text box changes only when the user confirms; on cancel it keeps its previous
			// text.
			FolderBrowserDialog fd = new FolderBrowserDialog();
			if (fd.ShowDialog() == DialogResult.OK)
			{
				tbox.Text = fd.SelectedPath;
				return true;
			}
			return false;

		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string OpenFileDialogOne(string tile, string kzm)
		{

			// The single-select dialog returns at most one path, so the first element is the
			// selection. Cancel gives "" here, unlike the null from the array overload.
			string[] vs = OpenFileDialog(tile, kzm, false);
			if (vs != null)
			{
				return vs[0];
			}
			return "";
		}
		/// <summary>
		/// 本函数封装打开文件窗口过程，主要与CoreSYS中的其它相关函数进行配合
		/// </summary>
		/// <param name="tile">打开文件窗口的标题</param>
		/// <param name="kzm">需要过滤出的文件批量名</param>
		/// <param name="isSel">是否启用多选</param>
		/// <returns>选择的文件路径，失败返回null</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string[] OpenFileDialog(string tile, string kzm, bool isSel)
		{

			// A fresh dialog is built on each call, but it starts in the InitialDirectory copied
			// from the previous instance.
			string startInitFile = OpenFileDialog1.InitialDirectory;
			OpenFileDialog1 = new OpenFileDialog();
			OpenFileDialog1.Multiselect = isSel;
			OpenFileDialog1.Title = tile;
			// Filter uses the "Description|*.ext|Description|*.ext" form; a malformed string makes
			// the setter throw ArgumentException.
			OpenFileDialog1.Filter = kzm;
			OpenFileDialog1.InitialDirectory = startInitFile;

			OpenFileDialog1.ValidateNames = true;
			OpenFileDialog1.CheckPathExists = true;
			// With CheckFileExists set, the dialog refuses names of files that do not exist, so
			// every returned path existed when the user picked it.
			OpenFileDialog1.CheckFileExists = true;
			DialogResult section = OpenFileDialog1.ShowDialog();

			// Only Cancel returns null; otherwise FileNames holds every selected path, or a single
			// one when multiselect is off.
			if (section == DialogResult.Cancel)
			{

				return null;
			}
			return OpenFileDialog1.FileNames;

		}
		/// <summary>
		/// 本函数封装保存文件窗口过程，主要与CoreSYS中的其它相关函数进行配合
		/// </summary>
		/// <param name="tile">保存文件窗口的标题</param>
		/// <param name="kzm">需要过滤出的文件批量名</param>
		/// <param name="defName">默认的文件名</param>
		/// <param name="initDir">初始目录，为空则沿用打开文件窗口的初始目录</param>
		/// <returns>保存的文件路径，失败返回空字符串</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string SaveFileDialog(string tile, string kzm, string defName = "", string initDir = "")
		{
			string startInitFile;
			DialogResult section;

			// The starting folder comes from the open dialog field, and a non-empty initDir
			// overrides it.
			startInitFile = OpenFileDialog1.InitialDirectory;
			if (initDir != "")
			{
				startInitFile = initDir;
			}

			SaveFileDialog1 = new SaveFileDialog();
			SaveFileDialog1.InitialDirectory = startInitFile;
			// AddExtension lets the dialog append the current filter's extension when the typed
			// name has none, so "report" under a *.txt filter becomes report.txt.
			SaveFileDialog1.AddExtension = true;
			SaveFileDialog1.Filter = kzm;
			SaveFileDialog1.Title = tile;
			SaveFileDialog1.FileName = defName;

			section = SaveFileDialog1.ShowDialog();

			// Any result other than OK, including Cancel, yields "".
			if (section == DialogResult.OK)
			{
				return SaveFileDialog1.FileName;
			}

			return "";
		}
		/// <summary>
		/// 文件大小读取函数。
		/// </summary>
		/// <param name="FilePath">需要获取大小的文件</param>
		/// <returns>文件大小字节，int形</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static long GetFileSize(string FilePath)
		{
			// FileInfo.Length throws FileNotFoundException for a missing file, and the long return
			// type holds sizes above 2 GB.
			return new FileInfo(FilePath).Length;
		}
		/// <summary>
		/// 文件大小读取函数。
		/// </summary>
		/// <param name="FilePath">需要获取大小的文件</param>
		/// <returns>返回的是 大小+文件大小单位</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetFileSizeM(string FilePath)
		{
			// Sizes over 1 MiB get the label prefix, the raw double and "M". Smaller sizes get two
			// decimals and "K" with no label. For example, 3,145,728 bytes gives "大小：3M", while
			// exactly 1,048,576 bytes is not over 1 and gives "1024.00K".
			double size = new FileInfo(FilePath).Length;

			double f = size / 1024 / 1024;
			if (f > 1)
            {
                return "大小：" + f + "M";
            }

			f = size / 1024;
			return string.Format(@"{0:F2}K", f);
		}
		/// <summary>
		/// 判断是否处于IDE了设计模式中
		/// </summary>
		/// <returns>是则为true，否则false</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsInDesignMode()
		{
			// The upper-cased full executable path must end in DEVENV.EXE, which holds when the
			// code runs inside the IDE's devenv.exe process rather than in its own program.
			return Application.ExecutablePath.ToUpper(System.Globalization.CultureInfo.InvariantCulture).EndsWith("DEVENV.EXE");
		}

		/// <summary>
		/// 当前进程运行的绝对路径
		/// </summary>
		public static string RunPath
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// This holds the executable's directory, unlike RunPath_File and RunPath_Dir,
				// which use the location of the assembly containing this class.
				return runPath;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string RunPath_File()
		{
			// A testClass instance supplies a type declared in this assembly, so the result is
			// this library's own file path, which need not be the executable.
			return RunPath_File(new testClass());
		}

		/// <summary>
		/// 获取程序运行目录
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string RunPath_Dir()
		{
			// GetDir strips the file name, so the result has no trailing separator.
			return GetDir(RunPath_File(new OSEnvironment.testClass()));
		}

		/// <summary>
		/// 通过object获取指定类型的Program的路劲
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string RunPath_File(object obj)
		{
			// Assembly.Location can be empty for assemblies loaded from bytes, and a null obj
			// throws NullReferenceException.
			return obj.GetType().Assembly.Location;
		}
		/// <summary>
		/// 判断目录是否存在，不存在则创建
		/// </summary>
		/// <param name="directory">需要判断是否存在的目录</param>
		/// <returns>bool</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool CreateDirectory(string directory)
		{

			// An existing directory returns true at once. Any failure, such as the path naming an
			// existing file, is caught and returns false.
			if (Directory.Exists(directory))
			{
				return true;
			}
			try
			{
				Directory.CreateDirectory(directory);
				return true;
			}
			catch (Exception)
			{
				return false;
			}



		}
		#region Message

		/// <summary>
		/// The layout mirrors the native MSG structure that PeekMessage fills, so the fields must
		/// keep this order and these sizes. Inside this class, Message names this struct rather
		/// than System.Windows.Forms.Message.
		/// </summary>
		public struct Message
		{
			public IntPtr hWnd;
			public uint msg;
			public IntPtr wParam;
			public IntPtr lParam;
			public uint time;
			public Point p;
		}

		#endregion
		/// <summary>
		/// 判断程序是否处于空闲状态
		/// </summary>
		public static bool IsAppStillIdle
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				Message msg;
				// A null window handle with a 0–0 filter peeks at every message for the calling
				// thread. The property is true when that queue is empty.
				return !PeekMessage(out msg, IntPtr.Zero, 0, 0, 0);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetDir(string Path)
		{
			// With no separator, index stays at Length and the whole string is kept. Separators
			// before the cut are then trimmed. For example, C:\a\b\c.txt gives C:\a\b, C:\a\\b
			// gives C:\a, C:\a\ gives C:\a, and "name" stays "name".
			int index = Path.Length;
			int l = Path.Length - 1;
			string retPath;
			while (l >= 0)
			{
				//如果存在第一条斜杠
				if (Path[l] == '\\' || Path[l] == '/')
				{
					index = l;
					break;
				}

				l--;
			}

			retPath = Path.Substring(0, index);

			int s = retPath.Length - 1;

			while (s >= 0)
			{
				//去掉末尾多余的斜杠，其前面的即为目录
				if (retPath[s] != '\\' && retPath[s] != '/')
				{
					return retPath.Substring(0, s + 1);
				}
				s--;
			}
			return "";
		}

		/// <summary>
		/// 获取目录下次子目录
		/// </summary>
		/// <param name="Path">目录路径</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetDirName(string Path)
		{
			// The method returns the text after the last separator: C:\a\b gives b, C:\a\ gives
			// "", and a string with no separator comes back unchanged.
			if (Path == null)
			{
				return "";
			}

			if (Path == "")
			{
				return "";
			}

			if (!Path.Contains(@"\") && !Path.Contains("/"))
			{
				return Path;
			}

			int end = Path.Length;

			int last = Path.Length - 1;

			while (last >= 0)
			{
				if (Path[last] == '\\' || Path[last] == '/')
				{
					end = last;
					break;
				}
				last--;
			}

			return Path.Substring(end + 1, Path.Length - end - 1);

		}
		/// <summary>
		/// 获取目录名，无kzm
		/// </summary>
		/// <param name="Path">目录的路劲</param>
		/// <returns>返回获取目录后的结果。</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetDirNameNoKZM(string Path)
		{
			// With no separator, end stays -1 and the whole string is taken. The extension is then
			// removed: C:\a\report.tar.gz gives report.tar, .config gives "", and file. stays
			// file. because its extension is empty.
			int index = 0, end = -1;
			index = Path.Length - 1;
			while (index >= 0)
			{
				if (Path[index] == '\\' || Path[index] == '/')
				{
					end = index;
					break;
				}
				index--;
			}
			string ddas = Path.Substring(end + 1, Path.Length - end - 1);

			string kzm = GetKZM(ddas);
			if (kzm == "")
			{
				return ddas;
			}
			string rets = ddas.Substring(0, ddas.Length - kzm.Length - 1);

			return rets;
		}
		/// <summary>
		/// 返回扩展名
		/// </summary>
		/// <param name="Path">路劲字符串</param>
		/// <returns>返回扩展名</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetKZM(string Path)
		{
			// The search runs from the end for the last dot and does not stop at separators. So
			// C:\v1.2\readme yields "2\readme", and a string with no dot yields "".
			int GeTime_but = 0;
			bool yes = false;
			int index = Path.Length - 1;
			while (index >= 0)
			{
				if (Path[index] == '.')
				{
					GeTime_but = index;
					yes = true;
					break;
				}

				index--;
			}
			if (yes == false)
			{
				return "";
			}
			return Path.Substring(GeTime_but + 1, Path.Length - GeTime_but - 1);
		}


		#region 5.5
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static FileDat[] GetDirectorys(string path, SortType sort = SortType.NameSort)
		{
			// The two sort types use their comparers; any other value keeps the order
			// GetDirectories returned. Each FileDat gets the name, the path as passed, and the
			// full name.
			DirectoryInfo dir = new DirectoryInfo(path);
			DirectoryInfo[] dirs = dir.GetDirectories();
			if (sort == SortType.NameSort)
			{
				Array.Sort(dirs, new MyDateSorterNamemm());
			}
			else
			if (sort == SortType.TimeSrot)
			{
				Array.Sort(dirs, new MyDateSorterTimemm());
			}
				

			FileDat[] fils = new FileDat[dirs.Length];

			int i = 0;
			while (i < dirs.Length)
			{
				fils[i] = new FileDat(dirs[i].Name, path, dirs[i].FullName);

				i++;
			}


			return fils;
		}



		/// <summary>
		/// 获取指定目录下的文件集合
		/// </summary>
		/// <param name="path">目录</param>
		/// <param name="kzm">扩展名的过滤</param>
		/// <param name="sort">排序</param>
		/// <returns>返回的文件集合（含路径等信息）</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static FileDat[] GetFiles(string path, string kzm, SortType sort)
		{
			// kzm is a comma-separated list, and an empty string keeps every file. Entries are
			// compared whole, so spaces around commas stay part of an entry, and a null kzm throws
			// at Split.
			DirectoryInfo dir = new DirectoryInfo(path);

			FileInfo[] fils = dir.GetFiles();

			if (sort == SortType.NameSort)
			{
				Array.Sort(fils, new MyDateSorterName());
			}
			else
			if (sort == SortType.TimeSrot)
			{
				Array.Sort(fils, new MyDateSorterTime());
			}

			List<FileDat> vs = new List<FileDat>();
			string[] arr = kzm.Split(',');

			int i = 0;
			while (i < fils.Length)
			{
				FileDat dat = new FileDat(fils[i].Name, path, fils[i].FullName);

				if (kzm != "" && !ContainsKZM(arr, dat.GetKZM()))
				{
					i++;
					continue;
				}

				vs.Add(dat);
				i++;
			}

			return vs.ToArray();
		}
		/// <summary>
		/// 判断字符串是否存在于数组中
		/// </summary>
		/// <param name="arr">字符数组</param>
		/// <param name="kzm">字符</param>
		/// <returns>存在与否</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool ContainsKZM(string[] arr, string kzm)
		{
			// Both sides are upper-cased the same way, so the match ignores case; the scan stops
			// at the first equal entry.
			string need = kzm.ToUpper();
			string[] vs = arr;
			int i = 0;
			while (i < vs.Length)
			{
				string str = vs[i];
				if (str.ToUpper() == need)
				{
					return true;
				}
				i++;
			}
			return false;
		}
		/// <summary>
		/// 将int表示的文件大小转为字符型返回
		/// </summary>
		/// <param name="size">文件大小 单位（Byte）</param>
		/// <returns>文件转字符表示</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string ReturnFileSize(int size)
		{
			// Thresholds are binary multiples, and values are rounded to two decimals, with
			// trailing zeros dropped by double formatting. For example, 1536 gives "1.5KB",
			// 1048576 gives "1MB", 512 gives "512B", and a negative size falls through to the
			// bytes form.
			string ret;
			double out1double;
			if (size == 0)
			{
				return ret = "" + size + "B";
			}
			else if (size >= 1024 * 1024 * 1024)
			{
				out1double = Math.Round(Convert.ToDouble(size / 1024.0 / 1024.0 / 1024.0), 2);
				return ret = "" + out1double + "GB";
			}
			else if (size >= 1024 * 1024)
			{
				out1double = Math.Round(Convert.ToDouble(size / 1024.0 / 1024.0), 2);
				return ret = "" + out1double + "MB";
			}
			else if (size >= 1024)
			{
				out1double = Math.Round(Convert.ToDouble(size / 1024.0), 2);
				return ret = "" + out1double + "KB";
			}
			return ret = size + "B";
		}
		#endregion
		/// <summary>
		/// The type is instantiated only to reach the assembly that contains OSEnvironment.
		/// </summary>
		public class testClass
		{
		}

		public delegate void voidFun();

		/// <summary>
		/// 当前系统的路径分隔符
		/// </summary>
		public static string PathSeparator()
		{
			// This is '\' on Windows. GetDir, GetDirName and GetDirNameNoKZM accept both '\' and
			// '/' whatever it returns.
			return System.IO.Path.DirectorySeparatorChar.ToString();
		}
	}
}
