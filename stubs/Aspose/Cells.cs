// Stand-in for Aspose.Cells (a paid renderer, not to be used here): only the members NxOp.ToPDF/ToImage call.
// The workbook is read through NPOI; Save(..., SaveFormat.Pdf) writes a plain PDF of the cell texts (Helvetica,
// characters outside Latin-1 become '?'), and SheetRender draws the cell texts in a grid, one image a page, in the
// ImageFormat asked for. No styles, pictures or charts are rendered.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using NPOI.SS.UserModel;

namespace Aspose.Cells
{
    public enum SaveFormat { Pdf }

    public enum PrintingPageType { Default, IgnoreBlank, IgnoreStyle }

    public class Workbook
    {
        public WorksheetCollection Worksheets { get; }

        public Workbook(string file)
        {
            IWorkbook wb;
            using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read))
                wb = WorkbookFactory.Create(fs);
            Worksheets = new WorksheetCollection();
            for (int i = 0; i < wb.NumberOfSheets; i++)
                Worksheets.Add(new Worksheet(wb.GetSheetAt(i)));
        }

        public void Save(string file, SaveFormat format)
        {
            // A4 portrait in points, 12pt lines from the top margin; a sheet starts a new page
            const double W = 595, H = 842, M = 36, LH = 12;
            int perPage = (int)((H - 2 * M) / LH);
            List<string> pages = new List<string>();
            foreach (Worksheet ws in Worksheets)
            {
                double[] xs = ws.ColumnStarts(5.5);
                int start = 0;
                do
                {
                    StringBuilder sb = new StringBuilder("BT /F1 9 Tf\n");
                    for (int r = start; r < Math.Min(start + perPage, ws.Rows.Count); r++)
                    {
                        double y = H - M - LH * (r - start + 1);
                        for (int c = 0; c < ws.Rows[r].Length; c++)
                        {
                            if (string.IsNullOrEmpty(ws.Rows[r][c]) || M + xs[c] > W - M) continue;
                            sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "1 0 0 1 {0:0.##} {1:0.##} Tm ({2}) Tj\n", M + xs[c], y, PdfText(ws.Rows[r][c]));
                        }
                    }
                    pages.Add(sb.Append("ET\n").ToString());
                    start += perPage;
                } while (start < ws.Rows.Count);
            }
            List<string> objs = new List<string>();
            objs.Add("<< /Type /Catalog /Pages 2 0 R >>");
            StringBuilder kids = new StringBuilder();
            for (int i = 0; i < pages.Count; i++) kids.AppendFormat("{0} 0 R ", 4 + 2 * i);
            objs.Add(string.Format("<< /Type /Pages /Kids [{0}] /Count {1} >>", kids, pages.Count));
            objs.Add("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>");
            for (int i = 0; i < pages.Count; i++)
            {
                objs.Add(string.Format("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 {0} {1}] /Resources << /Font << /F1 3 0 R >> >> /Contents {2} 0 R >>", W, H, 5 + 2 * i));
                objs.Add(string.Format("<< /Length {0} >>\nstream\n{1}endstream", Latin1.GetByteCount(pages[i]), pages[i]));
            }
            using (FileStream fs = new FileStream(file, FileMode.Create, FileAccess.Write))
            {
                List<long> offsets = new List<long>();
                Write(fs, "%PDF-1.4\n");
                for (int i = 0; i < objs.Count; i++)
                {
                    offsets.Add(fs.Position);
                    Write(fs, string.Format("{0} 0 obj\n{1}\nendobj\n", i + 1, objs[i]));
                }
                long xref = fs.Position;
                StringBuilder x = new StringBuilder();
                x.AppendFormat("xref\n0 {0}\n0000000000 65535 f \n", objs.Count + 1);
                foreach (long o in offsets) x.AppendFormat("{0:D10} 00000 n \n", o);
                x.AppendFormat("trailer\n<< /Size {0} /Root 1 0 R >>\nstartxref\n{1}\n%%EOF\n", objs.Count + 1, xref);
                Write(fs, x.ToString());
            }
        }

        static readonly Encoding Latin1 = Encoding.GetEncoding("ISO-8859-1");

        static void Write(Stream s, string t)
        {
            byte[] b = Latin1.GetBytes(t);
            s.Write(b, 0, b.Length);
        }

        static string PdfText(string t)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char ch in t.Replace("\r", "").Replace("\n", " "))
            {
                if (ch == '\\' || ch == '(' || ch == ')') sb.Append('\\').Append(ch);
                else sb.Append(ch > 255 ? '?' : ch);
            }
            return sb.ToString();
        }
    }

    public class WorksheetCollection : List<Worksheet>
    {
        public new int Count { get { return base.Count; } }
    }

    public class Worksheet
    {
        public string Name { get; }

        internal ISheet Sheet;

        /// <summary>the cell texts from row 0 to the last row, each row as long as the widest one</summary>
        internal List<string[]> Rows = new List<string[]>();

        internal Worksheet(ISheet sheet)
        {
            Sheet = sheet;
            Name = sheet.SheetName;
            DataFormatter df = new DataFormatter();
            int cols = 0;
            for (int r = 0; r <= sheet.LastRowNum; r++)
            {
                IRow row = sheet.GetRow(r);
                if (row != null && row.LastCellNum > cols) cols = row.LastCellNum;
            }
            for (int r = 0; r <= sheet.LastRowNum && cols > 0; r++)
            {
                string[] line = new string[cols];
                IRow row = sheet.GetRow(r);
                for (int c = 0; c < cols; c++)
                {
                    ICell cell = row == null ? null : row.GetCell(c);
                    line[c] = cell == null ? "" : df.FormatCellValue(cell);
                }
                Rows.Add(line);
            }
            while (Rows.Count > 0 && Array.TrueForAll(Rows[Rows.Count - 1], t => t == "")) Rows.RemoveAt(Rows.Count - 1);
        }

        internal bool IsBlank { get { return Rows.Count == 0; } }

        /// <summary>left edge of each column, the sheet's column widths (1/256 of a character) times unit</summary>
        internal double[] ColumnStarts(double unit)
        {
            int n = Rows.Count == 0 ? 0 : Rows[0].Length;
            double[] xs = new double[n + 1];
            for (int c = 0; c < n; c++) xs[c + 1] = xs[c] + Sheet.GetColumnWidth(c) / 256.0 * unit;
            return xs;
        }
    }
}

namespace Aspose.Cells.Rendering
{
    public class ImageOrPrintOptions
    {
        public ImageFormat ImageFormat { get; set; } = ImageFormat.Png;
        public bool OnePagePerSheet { get; set; }
        public PrintingPageType PrintingPage { get; set; }
        public int HorizontalResolution { get; set; } = 96;
        public int VerticalResolution { get; set; } = 96;
    }

    public class SheetRender
    {
        readonly Worksheet ws;
        readonly ImageOrPrintOptions opt;
        const int RowsPerPage = 50;

        public SheetRender(Worksheet ws, ImageOrPrintOptions opt)
        {
            this.ws = ws;
            this.opt = opt;
        }

        public int PageCount
        {
            get
            {
                if (ws.IsBlank) return opt.PrintingPage == PrintingPageType.IgnoreBlank ? 0 : 1;
                return opt.OnePagePerSheet ? 1 : (ws.Rows.Count + RowsPerPage - 1) / RowsPerPage;
            }
        }

        public void ToImage(int page, string file)
        {
            int first = opt.OnePagePerSheet ? 0 : page * RowsPerPage;
            int count = opt.OnePagePerSheet ? ws.Rows.Count : Math.Min(RowsPerPage, ws.Rows.Count - first);
            // column widths at about 7 px a character at 96 dpi, rows 20 px, scaled to the resolution asked
            double sx = opt.HorizontalResolution / 96.0, sy = opt.VerticalResolution / 96.0;
            double[] xs = ws.ColumnStarts(7 * sx);
            int rowH = (int)Math.Ceiling(20 * sy), margin = (int)(10 * sx);
            int w = Math.Max(1, (int)xs[xs.Length - 1] + 2 * margin), h = Math.Max(1, rowH * Math.Max(count, 1) + 2 * margin);
            using (Bitmap bmp = new Bitmap(w, h))
            using (Graphics g = Graphics.FromImage(bmp))
            using (Font font = new Font(System.Drawing.FontFamily.GenericSansSerif, (float)(9 * sy), FontStyle.Regular, GraphicsUnit.Point))
            {
                bmp.SetResolution(opt.HorizontalResolution, opt.VerticalResolution);
                g.Clear(Color.White);
                for (int r = 0; r < count; r++)
                {
                    string[] line = ws.Rows[first + r];
                    for (int c = 0; c < line.Length; c++)
                    {
                        RectangleF cellRect = new RectangleF(margin + (float)xs[c], margin + r * rowH, (float)(xs[c + 1] - xs[c]), rowH);
                        g.DrawRectangle(Pens.LightGray, cellRect.X, cellRect.Y, cellRect.Width, cellRect.Height);
                        g.DrawString(line[c], font, Brushes.Black, cellRect);
                    }
                }
                bmp.Save(file, opt.ImageFormat);
            }
        }
    }
}
