/*
 * Converts spreadsheet files with Aspose.Cells through two static helpers, and edits one .xls
 * workbook per instance through NPOI. Open loads into excel and records the path in file; Save
 * writes excel back, by default to that path, so Open must succeed first. The lease never expires,
 * so the object can be called across AppDomain boundaries for as long as it lives.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using Aspose.Cells;
using Aspose.Cells.Rendering;
using CoreSYS;
using NPOI.HSSF.UserModel;
using SuperExcel.NOPI.Excel;
using Application = System.Windows.Forms.Application;
using MessageBox = System.Windows.Forms.MessageBox;

namespace Sky.Script;
public class NxOp : MarshalByRefObject
{
	/// <summary>
	/// Set by LoadFile: true after the last load succeeded, false after it failed.
	/// </summary>
	public bool isOen;

	public List<FontDat> FontCach;

	/// <summary>
	/// Path of the last load attempt, kept even when it failed; Save falls back to it.
	/// </summary>
	public string file;

	public string savePath;

	public HSSFWorkbook excel;

	public Sheet sheet;

	public CellOp cell;

	public NxOp()
	{
		sheet = new Sheet(this);
		cell = new CellOp(this);
	}

	public static bool ToPDF(string excelFile, string outFile)
	{
		OSEnvironment.CreateDirectory(OSEnvironment.GetDir(outFile));
		// Existing output goes to the trash first; if that throws, a message is shown and the save
		// still goes ahead.
		if (File.Exists(outFile))
		{
			try
			{
				OSEnvironment.DeleteFileToTrash(outFile);
			}
			catch (Exception)
			{
				MessageBox.Show(string.Format("无法将文件备份到垃圾箱{0}正尝试强制覆盖", outFile));
			}
		}
		Workbook workbook = new Workbook(excelFile);
		workbook.Save(outFile, SaveFormat.Pdf);
		return true;
	}

	/// <summary>
	/// sheetIndex is 1-based: -1 renders every sheet with one running page counter, and any other
	/// value outside 1..Count returns false. Names are outDir + "p" + baseName + "-" + n + "." +
	/// kzm, e.g. baseName "b", kzm "png", third page gives outDir + "pb-3.png". Any kzm other than
	/// "png" is written as JPEG but keeps kzm as its extension.
	/// </summary>
	public static bool ToImage(string excelFile, string outDir, int sheetIndex = -1, int ppi = 300, string kzm = "jpg")
	{
		Workbook workbook = new Workbook(excelFile);
		ImageOrPrintOptions imageOrPrintOptions = new ImageOrPrintOptions();
		if (kzm == "png")
		{
			imageOrPrintOptions.ImageFormat = ImageFormat.Png;
		}
		else
		{
			imageOrPrintOptions.ImageFormat = ImageFormat.Jpeg;
		}
		imageOrPrintOptions.OnePagePerSheet = true;
		imageOrPrintOptions.PrintingPage = PrintingPageType.IgnoreBlank;
		imageOrPrintOptions.HorizontalResolution = ppi;
		imageOrPrintOptions.VerticalResolution = ppi;
		string baseName = OSEnvironment.GetDirNameNoKZM(excelFile);
		if (sheetIndex == -1)
		{
			int number = 1;
			for (int i = 0; i < workbook.Worksheets.Count; i++)
			{
				Worksheet worksheet = workbook.Worksheets[i];
				SheetRender sheetRender = new SheetRender(worksheet, imageOrPrintOptions);
				for (int page = 0; page < sheetRender.PageCount; page++)
				{
					string imagePath = string.Format("{0}p{1}-{2}.{3}", outDir, baseName, number, kzm);
					if (File.Exists(imagePath))
					{
						OSEnvironment.DeleteFileToTrash(imagePath);
					}
					OSEnvironment.CreateDirectory(OSEnvironment.GetDir(imagePath));
					sheetRender.ToImage(page, imagePath);
					number++;
				}
			}
			return true;
		}
		if (sheetIndex < 1 || sheetIndex > workbook.Worksheets.Count)
		{
			return false;
		}
		Worksheet chosenWorksheet = workbook.Worksheets[sheetIndex - 1];
		SheetRender chosenRender = new SheetRender(chosenWorksheet, imageOrPrintOptions);
		for (int page = 0; page < chosenRender.PageCount; page++)
		{
			// Numbering restarts at 1 for a single sheet, so names can match those of an
			// all-sheets run and replace them.
			string imagePath = string.Format("{0}p{1}-{2}.{3}", outDir, baseName, page + 1, kzm);
			if (File.Exists(imagePath))
			{
				OSEnvironment.DeleteFileToTrash(imagePath);
			}
			OSEnvironment.CreateDirectory(OSEnvironment.GetDir(imagePath));
			chosenRender.ToImage(page, imagePath);
		}
		return true;
	}

	/// <summary>
	/// A null lease means remoting never expires this object.
	/// </summary>
	public override object InitializeLifetimeService()
	{
		return null;
	}

	/// <summary>
	/// Any exception returns false without replacing excel; FontCach is reset either way.
	/// </summary>
	private bool LoadFile(string path)
	{
		file = path;
		FontCach = new List<FontDat>();
		try
		{
			FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read);
			try
			{
				excel = new HSSFWorkbook(fileStream);
				fileStream.Close();
			}
			finally
			{
				if (fileStream != null)
				{
					((IDisposable)fileStream).Dispose();
				}
			}
			isOen = true;
		}
		catch (Exception)
		{
			isOen = false;
			return false;
		}
		return true;
	}

	public bool Open(string file)
	{
		bool loaded = LoadFile(file);
		if (loaded)
		{
			return loaded;
		}
		// Retries only when OS.z杀死占用文件进程 returns true, pausing 100 ms and pumping messages before
		// the single second attempt.
		if (!OS.z杀死占用文件进程(file, true))
		{
			return loaded;
		}
		Thread.Sleep(100);
		Application.DoEvents();
		return LoadFile(file);
	}

	/// <summary>
	/// The target is deleted outright rather than trashed, and any exception, including excel still
	/// being null, returns false.
	/// </summary>
	public bool Save(string saveFile = "")
	{
		try
		{
			if (saveFile == "")
			{
				saveFile = file;
			}
			if (File.Exists(saveFile))
			{
				File.Delete(saveFile);
			}
			OSEnvironment.CreateDirectory(OSEnvironment.GetDir(saveFile));
			FileStream fileStream = new FileStream(saveFile, FileMode.Create, FileAccess.Write);
			try
			{
				excel.Write(fileStream);
				fileStream.Close();
			}
			finally
			{
				if (fileStream != null)
				{
					((IDisposable)fileStream).Dispose();
				}
			}
			return true;
		}
		catch (Exception)
		{
			return false;
		}
	}
}
