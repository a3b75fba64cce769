/*
 * Sends an Excel workbook, or one of its worksheets, to a printer, a file or print preview through
 * the Excel interop object model. The Printf and PrintfAllSheets overloads map their arguments
 * onto PrintOut's From, To, Copies, Preview, ActivePrinter, PrintToFile and Collate parameters,
 * with Type.Missing standing for an open page range. ShowPrintConfig reads a PrintConf and takes
 * one of three paths: one sheet, the whole workbook, or a per-sheet pass that saves copies under a
 * "打印表" folder, prints each sheet to a file and then deletes the copies. Sheet names are turned
 * into indexes through exb.Sheet before printing.
 */
using CoreSYS;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SuperExcel.ExcelCore
{
    public class Print : ExcelExpBase
    {
        public Print(ExcelOp exb) : base(exb) { }


        // 单工作表
        public void Printf(string printName, int sheetNum, int startPage, int endPage, int fenShu, bool isVisable, bool isCollateVariant)
        {
            Worksheet ws;
            ws = (Worksheet)wb.Worksheets[sheetNum];
            ((_Worksheet)ws).Activate();
            int pageBreakCount = ws.HPageBreaks.Count;
            // fenShu is the copy count and isVisable turns on preview instead of direct printing;
            // PrintToFile is false, so output goes to the printer named in printName.
            ws.PrintOut(startPage, endPage, fenShu, isVisable, printName, false, isCollateVariant);
        }
        public void ShowPrintForm()
        {
            return;

        }
        // 单工作表
        public void Printf(string printName, string sheetName, int startPage, int endPage, int fenShu, bool isVisable, bool isCollateVariant)
        {
            // Looks the name up as an index via exb.Sheet, then uses the ranged overload above.
            Printf(printName, exb.Sheet.GetSheetNum(sheetName), startPage, endPage, fenShu, isVisable, isCollateVariant);
        }
        // 单工作表-所有页
        public void Printf(string printName, int sheetNum, int fenShu, bool isVisable, bool isCollateVariant)
        {
            var ws = (Worksheet)wb.Worksheets[sheetNum];
            // Missing for From and To prints every page of the sheet.
            ws.PrintOut(Type.Missing, Type.Missing, fenShu, isVisable, printName, false, isCollateVariant);
        }
        // 单工作表（文件后缀）
        public void PrintfMyName(string printName, int sheetNum, int fenShu, bool isVisable, bool isCollateVariant)
        {
            string name;
            Worksheet ws;
            // The output file name is GetDirNameNoKZM of the workbook path joined with "_" and the
            // sheet number, so sheet 3 gives a name ending in "_3".
            name = CoreSYS.OSEnvironment.GetDirNameNoKZM(exb.file) + "_" + sheetNum;
            ws = (Worksheet)wb.Worksheets[sheetNum];
            // PrintToFile is true here, so the sheet is written to the file in name rather than
            // sent straight to paper.
            ws.PrintOut(Type.Missing, Type.Missing, fenShu, isVisable, printName, true, isCollateVariant, name);
        }

        // 多工作表,页码范围
        public void PrintfAllSheets(string printName, int startPage, int endPage, int fenShu, bool isVisable, bool isCollateVariant)
        {
            wb.PrintOut(startPage, endPage, fenShu, isVisable, printName, false, isCollateVariant);
        }
        // 多工作表,页码范围
        public void PrintfAllSheets(string printName, object startPage, object endPage, int fenShu, bool isVisable, bool isCollateVariant)
        {
            // Taking object bounds lets callers pass Type.Missing for either end, as
            // ShowPrintConfig does.
            wb.PrintOut(startPage, endPage, fenShu, isVisable, printName, false, isCollateVariant);

        }
        // 多工作表,所有页
        public void PrintfAllSheets(string printName, int fenShu, bool isVisable, bool isCollateVariant)
        {
            wb.PrintOut(Type.Missing, Type.Missing, fenShu, isVisable, printName, false, isCollateVariant);
        }

        public void ShowView(int sheetNum)
        {
            try
            {
                // Preview is only shown when the Excel window is visible, and any exception, such
                // as one from a bad sheet index, is swallowed.
                if (app.Visible)
                {
                    Worksheet ws;
                    ws = (Worksheet)wb.Worksheets[sheetNum];
                    ws.PrintPreview(System.Reflection.Missing.Value);
                }
            }
            catch
            {

            }
        }

        public void ShowView()
        {
            Worksheet ws0;
            if (app.Visible)
            {
                // Unlike the indexed overload, this one previews the active sheet and lets
                // exceptions propagate.
                ws0 = (Worksheet)wb.ActiveSheet;
                ws0.PrintPreview(System.Reflection.Missing.Value);
            }
        }

        public void ShowHtmlView()
        {
            wb.WebPagePreview();
        }

        public void ShowPrintConfig(PrintConf pc)
        {
            string workPrintName = "";
            bool isWorkPrint = false;
            int sheetNum = 0;
            bool isWorkName_Pack = false;

            // Any workName containing "全部" selects whole-workbook printing, and the exact value
            // "全部分表" further selects the per-sheet pass; any other value must be a sheet number,
            // and int.Parse throws if it is not.
            if (pc.workName.Contains("全部"))
            {
                isWorkPrint = true;
                workPrintName = pc.workName;
                if (pc.workName == "全部分表")
                {
                    isWorkName_Pack = true;
                }
            }
            else
            {
                sheetNum = int.Parse(pc.workName);
                workPrintName = exb.Sheet.GetSheetName(sheetNum);
            }
            // An empty name from GetSheetName ends the method without printing.
            if (workPrintName == "")
            {
                return;
            }

            object StartPage = Type.Missing;
            object EndPage = Type.Missing;

            // With a page range, sPage must parse as an integer, while an empty ePage leaves
            // EndPage as Missing; for example, sPage "2" with ePage "" prints from page 2 to the
            // last page.
            if (pc.pageType == PageType.页码范围)
            {
                StartPage = int.Parse(pc.sPage);
                if (pc.ePage != "")
                {
                    EndPage = int.Parse(pc.ePage);
                }
            }

            if (!isWorkPrint)
            {
                // Single-sheet printing applies the same page range to the chosen sheet.
                var ws = (Worksheet)wb.Worksheets[sheetNum];
                ws.PrintOut(StartPage, EndPage, pc.fenNum, false, pc.defPrintName, false, pc.逐份打印);
                return;
            }
            // Whole-workbook printing applies the same page range across the workbook.
            if (!isWorkName_Pack)
            {
                PrintfAllSheets(pc.defPrintName, StartPage, EndPage, pc.fenNum, false, pc.逐份打印);
                return;
            }

            string path0 = CoreSYS.OSEnvironment.GetDirNameNoKZM(exb.file);
            string srcPath = exb.file;
            var pathList = new List<string>();

            string path;
            var n = 1;
            // Sheets are visited from 1 to GetSheetCount, and the page range is not used here
            // because PrintfMyName prints every page; with n = 2 the copy path ends in "_2." plus
            // the extension GetKZM returns for the workbook file.
            while (n <= exb.Sheet.GetSheetCount())
            {
                path = CoreSYS.OSEnvironment.RunPath
                    + "/" + "打印表" + "/" + path0 + "_" + n.ToString() + "." + CoreSYS.OSEnvironment.GetKZM(exb.file);
                // The folder is created before each save so the copy has a target directory.
                CoreSYS.OSEnvironment.CreateDirectory(CoreSYS.OSEnvironment.GetDir(path));
                // Each pass first saves a copy of the workbook under the per-sheet path in the "打印表"
                // folder, then prints that sheet to a file named after the workbook.
                exb.SaveCopyOfActiveWorksheetAs(path);
                PrintfMyName(pc.defPrintName, n, pc.fenNum, false, pc.逐份打印);
                pathList.Add(path);
                n++;
            }

            // After the loop the source file is deleted and rewritten from the open workbook, then
            // every per-sheet copy recorded in pathList is deleted.
            File.Delete(srcPath);
            exb.SaveActiveWorkbookAs(srcPath);
            foreach (var item in pathList)
            {
                File.Delete(item);
            }
        }

        public void ShowView(string sheetName)
        {
            // Resolves the name to its index and defers to the indexed overload.
            ShowView(exb.Sheet.GetSheetNum(sheetName));
        }
    }
}
