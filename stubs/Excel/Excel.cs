// Stand-in for Microsoft.Office.Interop.Excel (Excel, a host program that can't be had here): only the members
// SuperExcel.ExcelCore calls. An Application holds its workbooks in memory, each an NPOI HSSFWorkbook: Workbooks.Open
// reads a real .xls file, Save/SaveAs/SaveCopyAs write one. There is no Excel window (Hwnd is 0) and no process.
// Range.Select raises SheetSelectionChange, as a user's click in Excel would. Printing writes the printed pages to the
// file the call names (PrToFileName with PrintToFile, or a printer name that is a full path) as a text-only printer
// would: a row a line, cells split by tabs, pages by form feeds, a sheet's pages cut at its manual row breaks; any
// other print call, and the previews, do nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace Microsoft.Office.Core
{
    public enum MsoTriState { msoFalse = 0, msoTrue = -1 }
}

namespace Microsoft.Office.Interop.Excel
{
    public enum XlWindowState { xlMaximized = -4137, xlMinimized = -4140, xlNormal = -4143 }
    public enum XlCorruptLoad { xlNormalLoad = 0, xlRepairFile = 1, xlExtractData = 2 }
    public enum XlSaveAsAccessMode { xlNoChange = 1, xlShared = 2, xlExclusive = 3 }
    public enum XlReferenceStyle { xlA1 = 1, xlR1C1 = -4150 }
    public enum XlUnderlineStyle { xlUnderlineStyleNone = -4142, xlUnderlineStyleSingle = 2, xlUnderlineStyleDouble = -4119, xlUnderlineStyleSingleAccounting = 4, xlUnderlineStyleDoubleAccounting = 5 }

    public delegate void AppEvents_SheetSelectionChangeEventHandler(object Sh, Range Target);

    public class Application
    {
        public Application() { Workbooks = new Workbooks(this); }

        public Workbooks Workbooks { get; }
        public XlWindowState WindowState { get; set; } = XlWindowState.xlNormal;
        public bool Visible { get; set; }
        public bool DisplayAlerts { get; set; } = true;
        /// <summary>No Excel window here.</summary>
        public int Hwnd { get { return 0; } }
        public Range Selection { get; private set; }

        public event AppEvents_SheetSelectionChangeEventHandler SheetSelectionChange;

        internal void Select(Range r)
        {
            Selection = r;
            SheetSelectionChange?.Invoke(r.ws, r);
        }

        public void Quit()
        {
            Workbooks.list.Clear();
        }

        internal static bool Given(object o) { return o != null && !(o is Missing); }
    }

    public class Workbooks : IEnumerable
    {
        internal readonly Application app;
        internal readonly List<Workbook> list = new List<Workbook>();

        internal Workbooks(Application app) { this.app = app; }

        public int Count { get { return list.Count; } }

        public IEnumerator GetEnumerator() { return list.GetEnumerator(); }

        public Workbook Open(object Filename, object UpdateLinks = null, object ReadOnly = null, object Format = null, object Password = null,
            object WriteResPassword = null, object IgnoreReadOnlyRecommended = null, object Origin = null, object Delimiter = null,
            object Editable = null, object Notify = null, object Converter = null, object AddToMru = null, object Local = null,
            object CorruptLoad = null)
        {
            string path = Path.GetFullPath((string)Filename);
            if (!File.Exists(path))
                throw new COMException("'" + path + "' could not be found.");
            HSSFWorkbook hw;
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                hw = new HSSFWorkbook(fs);
            Workbook wb = new Workbook(app, hw, path);
            list.Add(wb);
            return wb;
        }
    }

    public class Workbook
    {
        internal readonly Application app;
        internal readonly HSSFWorkbook hw;
        readonly Dictionary<ISheet, Worksheet> sheets = new Dictionary<ISheet, Worksheet>();
        // "style index, change" to the style made for it (Range.Style)
        internal readonly Dictionary<string, short> derived = new Dictionary<string, short>();

        internal Workbook(Application app, HSSFWorkbook hw, string path)
        {
            this.app = app;
            this.hw = hw;
            FullName = path;
            Worksheets = new Sheets(this);
        }

        public string FullName { get; private set; }
        public bool Saved { get; set; } = true;
        public Sheets Worksheets { get; }
        public dynamic ActiveSheet { get { return Sheet(hw.ActiveSheetIndex); } }

        internal Worksheet Sheet(int index)
        {
            ISheet s = hw.GetSheetAt(index);
            Worksheet w;
            if (!sheets.TryGetValue(s, out w))
                sheets[s] = w = new Worksheet(this, s);
            return w;
        }

        internal void Forget(ISheet s) { sheets.Remove(s); }

        internal void Activate(int index)
        {
            for (int i = 0; i < hw.NumberOfSheets; i++)
                hw.GetSheetAt(i).IsSelected = i == index;
            hw.SetActiveSheet(index);
        }

        void Write(string path)
        {
            using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write))
                hw.Write(fs);
        }

        public void Save()
        {
            Write(FullName);
            Saved = true;
        }

        public void SaveAs(object Filename = null, object FileFormat = null, object Password = null, object WriteResPassword = null,
            object ReadOnlyRecommended = null, object CreateBackup = null, XlSaveAsAccessMode AccessMode = XlSaveAsAccessMode.xlNoChange,
            object ConflictResolution = null, object AddToMru = null, object TextCodepage = null, object TextVisualLayout = null, object Local = null)
        {
            string path = Path.GetFullPath((string)Filename);
            Write(path);
            FullName = path;
            Saved = true;
        }

        public void SaveCopyAs(object Filename)
        {
            Write(Path.GetFullPath((string)Filename));
        }

        public void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null)
        {
            if (SaveChanges is bool && (bool)SaveChanges)
            {
                if (Application.Given(Filename)) SaveAs(Filename);
                else Save();
            }
            app.Workbooks.list.Remove(this);
        }

        public void PrintOut(object From = null, object To = null, object Copies = null, object Preview = null, object ActivePrinter = null,
            object PrintToFile = null, object Collate = null, object PrToFileName = null, object IgnorePrintAreas = null)
        {
            Printer.Print(Enumerable.Range(0, hw.NumberOfSheets).Select(Sheet), From, To, Copies, ActivePrinter, PrintToFile, Collate, PrToFileName);
        }

        /// <summary>No browser preview here.</summary>
        public void WebPagePreview() { }
    }

    public class Sheets : IEnumerable
    {
        readonly Workbook wb;

        internal Sheets(Workbook wb) { this.wb = wb; }

        public int Count { get { return wb.hw.NumberOfSheets; } }

        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < Count; i++) yield return wb.Sheet(i);
        }

        /// <summary>By number from 1 or by name; an unknown one throws as Excel's does.</summary>
        public dynamic this[object Index]
        {
            get
            {
                int i = Index is string ? wb.hw.GetSheetIndex((string)Index) : Convert.ToInt32(Index) - 1;
                if (i < 0 || i >= Count)
                    throw new COMException("Invalid index.");
                return wb.Sheet(i);
            }
        }

        /// <summary>A new sheet "SheetN" before the active sheet (or the sheet given), which it becomes.</summary>
        public dynamic Add(object Before = null, object After = null, object Count = null, object Type = null)
        {
            int n = this.Count + 1;
            while (wb.hw.GetSheetIndex("Sheet" + n) >= 0) n++;
            ISheet s = wb.hw.CreateSheet("Sheet" + n);
            int pos = Application.Given(Before) ? ((Worksheet)Before).Index - 1 : Application.Given(After) ? ((Worksheet)After).Index : wb.hw.ActiveSheetIndex;
            wb.hw.SetSheetOrder(s.SheetName, pos);
            wb.Activate(pos);
            wb.Saved = false;
            return wb.Sheet(pos);
        }
    }

    public interface _Worksheet
    {
        void Activate();
    }

    public partial class Worksheet : _Worksheet
    {
        internal const int MaxRow = 65536, MaxColumn = 256;
        internal readonly Workbook wb;
        internal readonly ISheet sh;

        internal Worksheet(Workbook wb, ISheet sh)
        {
            this.wb = wb;
            this.sh = sh;
        }

        public int Index { get { return wb.hw.GetSheetIndex(sh) + 1; } }

        public string Name
        {
            get { return sh.SheetName; }
            set
            {
                wb.hw.SetSheetName(Index - 1, value);
                wb.Saved = false;
            }
        }

        public Range Cells { get { return new Range(this, 1, 1, MaxRow, MaxColumn, Excel.Range.Kind.Cells); } }
        public Range Rows { get { return new Range(this, 1, 1, MaxRow, MaxColumn, Excel.Range.Kind.Rows); } }
        public Range Columns { get { return new Range(this, 1, 1, MaxRow, MaxColumn, Excel.Range.Kind.Columns); } }

        /// <summary>Range[Cell1, Cell2], as get_Range.</summary>
        public RangeIndex Range { get { return new RangeIndex(this); } }

        public Range get_Range(object Cell1, object Cell2 = null)
        {
            Range a = Cell1 as Range ?? Excel.Range.Parse(this, (string)Cell1);
            if (!Application.Given(Cell2))
                return a;
            Range b = Cell2 as Range ?? Excel.Range.Parse(this, (string)Cell2);
            return new Range(this, Math.Min(a.Row, b.Row), Math.Min(a.Column, b.Column), Math.Max(a.LastRow, b.LastRow), Math.Max(a.LastColumn, b.LastColumn), Excel.Range.Kind.Cells);
        }

        /// <summary>A copy of the sheet ("Name (2)") before or after the sheet given; the copy becomes the active sheet.</summary>
        public void Copy(object Before = null, object After = null)
        {
            int pos = Application.Given(Before) ? ((Worksheet)Before).Index - 1 : ((Worksheet)After).Index;
            ISheet copy = wb.hw.CloneSheet(Index - 1);
            wb.hw.SetSheetOrder(copy.SheetName, pos);
            wb.Activate(pos);
            wb.Saved = false;
        }

        public void Move(object Before = null, object After = null)
        {
            int cur = Index - 1;
            int pos = Application.Given(Before) ? ((Worksheet)Before).Index - 1 : ((Worksheet)After).Index;
            if (cur < pos) pos--;
            string active = wb.hw.GetSheetName(wb.hw.ActiveSheetIndex);
            wb.hw.SetSheetOrder(sh.SheetName, pos);
            wb.Activate(wb.hw.GetSheetIndex(active));
            wb.Saved = false;
        }

        /// <summary>A workbook keeps at least one sheet: deleting the last throws.</summary>
        public void Delete()
        {
            if (wb.hw.NumberOfSheets == 1)
                throw new COMException("A workbook must contain at least one visible worksheet.");
            int i = Index - 1, active = wb.hw.ActiveSheetIndex;
            wb.hw.RemoveSheetAt(i);
            wb.Forget(sh);
            wb.Activate(Math.Min(active > i ? active - 1 : active, wb.hw.NumberOfSheets - 1));
            wb.Saved = false;
        }

        public void Activate()
        {
            wb.Activate(Index - 1);
        }

        public HPageBreaks HPageBreaks { get { return new HPageBreaks(this); } }

        public Shapes Shapes { get { return new Shapes(this); } }

        public void PrintOut(object From = null, object To = null, object Copies = null, object Preview = null, object ActivePrinter = null,
            object PrintToFile = null, object Collate = null, object PrToFileName = null, object IgnorePrintAreas = null)
        {
            Printer.Print(new[] { this }, From, To, Copies, ActivePrinter, PrintToFile, Collate, PrToFileName);
        }

        /// <summary>No preview window here.</summary>
        public void PrintPreview(object EnableChanges = null) { }
    }

    public class RangeIndex
    {
        readonly Worksheet ws;

        internal RangeIndex(Worksheet ws) { this.ws = ws; }

        public Range this[object Cell1, object Cell2 = null] { get { return ws.get_Range(Cell1, Cell2); } }
    }

    public class HPageBreaks
    {
        readonly Worksheet ws;

        internal HPageBreaks(Worksheet ws) { this.ws = ws; }

        public int Count { get { return ws.sh.RowBreaks.Length; } }
    }

    public class Shapes
    {
        readonly Worksheet ws;

        internal Shapes(Worksheet ws) { this.ws = ws; }

        /// <summary>The picture is kept in the workbook, anchored over the cells under Left/Top/Width/Height (points).</summary>
        public Shape AddPicture(string Filename, Microsoft.Office.Core.MsoTriState LinkToFile, Microsoft.Office.Core.MsoTriState SaveWithDocument,
            float Left, float Top, float Width, float Height)
        {
            byte[] data = File.ReadAllBytes(Filename);
            PictureType type = data.Length > 3 && data[0] == 0x89 && data[1] == 'P' ? PictureType.PNG
                : data.Length > 1 && data[0] == 0xFF && data[1] == 0xD8 ? PictureType.JPEG : PictureType.DIB;
            int index = ws.wb.hw.AddPicture(data, type);
            int c1, dx1, c2, dx2, r1, dy1, r2, dy2;
            Place(Left, ws.ColumnPoints, 1023, out c1, out dx1);
            Place(Left + Width, ws.ColumnPoints, 1023, out c2, out dx2);
            Place(Top, ws.RowPoints, 255, out r1, out dy1);
            Place(Top + Height, ws.RowPoints, 255, out r2, out dy2);
            IDrawing patriarch = ws.sh.DrawingPatriarch ?? ws.sh.CreateDrawingPatriarch();
            patriarch.CreatePicture(new HSSFClientAnchor(dx1, dy1, dx2, dy2, c1, r1, c2, r2), index);
            ws.wb.Saved = false;
            return new Shape();
        }

        // the 0-based column or row holding the point, and the offset into it in 1/(unit+1) of its size
        static void Place(float points, Func<int, double> size, int unit, out int index, out int offset)
        {
            index = 0;
            while (points >= size(index + 1) && size(index + 1) > 0)
                points -= (float)size(++index);
            offset = (int)Math.Min(unit, points / size(index + 1) * unit);
        }
    }

    public class Shape { }

    static class Printer
    {
        internal static void Print(IEnumerable<Worksheet> sheets, object From, object To, object Copies, object ActivePrinter,
            object PrintToFile, object Collate, object PrToFileName)
        {
            string file = PrintToFile is bool && (bool)PrintToFile && Application.Given(PrToFileName) ? (string)PrToFileName
                : ActivePrinter is string && Path.IsPathRooted((string)ActivePrinter) ? (string)ActivePrinter : null;
            if (file == null)
                return;
            List<string> pages = new List<string>();
            foreach (Worksheet ws in sheets)
                pages.AddRange(Pages(ws));
            int from = Application.Given(From) ? Convert.ToInt32(From) : 1, to = Application.Given(To) ? Convert.ToInt32(To) : pages.Count;
            pages = pages.Skip(from - 1).Take(to - from + 1).ToList();
            int copies = Application.Given(Copies) ? Convert.ToInt32(Copies) : 1;
            bool collate = !Application.Given(Collate) || (bool)Collate;
            List<string> output = new List<string>();
            if (collate)
                for (int i = 0; i < copies; i++) output.AddRange(pages);
            else
                foreach (string p in pages) output.AddRange(Enumerable.Repeat(p, copies));
            File.WriteAllText(Path.GetFullPath(file), string.Join("\f", output), Encoding.UTF8);
        }

        // a page a run of rows up to a manual row break (a break stands after its 0-based row); an empty sheet gives none
        static IEnumerable<string> Pages(Worksheet ws)
        {
            if (ws.sh.PhysicalNumberOfRows == 0)
                yield break;
            int[] breaks = ws.sh.RowBreaks;
            DataFormatter format = new DataFormatter();
            StringBuilder page = new StringBuilder();
            for (int r = 0; r <= ws.sh.LastRowNum; r++)
            {
                IRow row = ws.sh.GetRow(r);
                if (row != null)
                    page.Append(string.Join("\t", Enumerable.Range(0, Math.Max((int)row.LastCellNum, 0)).Select(c => format.FormatCellValue(row.GetCell(c)))));
                page.Append('\n');
                if (breaks.Contains(r) && r < ws.sh.LastRowNum)
                {
                    yield return page.ToString();
                    page.Clear();
                }
            }
            yield return page.ToString();
        }
    }
}
