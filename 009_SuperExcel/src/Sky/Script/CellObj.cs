/*
 * Wraps one NPOI HSSF cell together with its position and span record, and reads or writes its
 * value, comment, pictures, barcodes, rich-text font runs, borders, alignment and size. The Value
 * getter turns any cell type into a string, and most other methods build on it. Rich text is split
 * into runs of text and font by GetFontPars, reworked, and written back by SetRich, which rewrites
 * the whole text and then applies each run's font by character range. Font edits go through
 * GetCacheFont, which reuses a matching entry in np.FontCach before creating a new font, and style
 * edits clone the current style before changing it. The auto-fit methods measure the text line by
 * line with AutoTest against the summed column width or row height of the span, then scale fonts
 * or resize rows and columns. ReplaceRich is the template-filling path: it runs script commands,
 * replaces text while keeping fonts, turns numeric results into numbers, and applies the sheet and
 * row deletion marks last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NPOI.HSSF.UserModel;
using System.Text.RegularExpressions;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using System.Drawing;
using ZXing.Common;

namespace Sky.Script
{
    /// <summary>
    /// Serializable instances pair par (sheet name, 1-based column x and row y, span Xrange by
    /// Yrange) with the NPOI cell they act on.
    /// </summary>
    [Serializable]
    public class CellObj : NpBase
    {
        public List<string> codes;

        /// <summary>
        /// Position and span of this cell; x and y are 1-based, which is why sheet calls below
        /// subtract 1.
        /// </summary>
        public SheetCellPar par;

        /// <summary>
        /// Every read and write goes to this one NPOI cell; image anchoring treats it as the first
        /// cell of the par span.
        /// </summary>
        HSSFCell cell;

        /// <summary>
        /// Created on first use by GetPYL and kept for later calls on the same instance.
        /// </summary>
        pyOp pyo;

        /// <summary>
        /// Stores par and cell as given, with no checks; np goes to the base class.
        /// </summary>
        public CellObj(SheetCellPar par, HSSFCell cell, NxOp np) : base(np)
        {
            this.par = par;
            this.cell = cell;
        }

        public HSSFCell Cell
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return cell;
            }
        }

        /// <summary>
        /// 单元格位置
        /// </summary>
        public 单元格位置 位置信息
        {
            // A new 单元格位置 is built on each read, so nothing is cached between reads.
            get { return new 单元格位置(np, this); }
        }

        /// <summary>
        /// Static, so every CellObj sees the same value; characters listed here end the look-ahead
        /// in GetAutoHeight.
        /// </summary>
        public static string jz = "";

        /// <summary>
        /// Uses the sheet's drawing patriarch when it has one and creates one otherwise, so a
        /// second comment does not start a new drawing layer.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetComment(string txt)
        {
            HSSFPatriarch dp = (HSSFPatriarch)Sheet.DrawingPatriarch;
            if (dp == null)
            {
                dp = (HSSFPatriarch)Sheet.CreateDrawingPatriarch();
            }
            // The comment box sits at a fixed anchor on the sheet, not next to this cell.
            // A comment the cell already holds is taken out first: NPOI would keep both.
            cell.RemoveCellComment();
            IComment comment = dp.CreateCellComment(new HSSFClientAnchor(0, 0, 0, 0, 2, 3, 5, 8));
            comment.String = new HSSFRichTextString(txt);
            cell.CellComment = comment;
        }

        /// <summary>
        /// Returns "" both when the cell has no comment and when the comment has no text.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string GetComment()
        {
            if (cell.CellComment != null && cell.CellComment.String != null)
            {
                return cell.CellComment.String.String;
            }
            return "";
        }

        /// <summary>
        /// Reads values rightwards along one row from column par.x. y is a 0-based row index, and
        /// -1 means this cell's own row. With num 0 it reads up to the row's last cell; otherwise
        /// it stops at num values and pads with "" up to num. For example, num 3 on a row with only
        /// one cell left gives that value followed by two "".
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<string> Get向右取值(int num = 0, int y = -1)
        {
            List<string> rs = new List<string>();
            if (y == -1)
            {
                // par.y is 1-based, so the row index is one less.
                y = par.y - 1;
            }
            // A missing row reads nothing: the result is empty for num 0, or num empty strings
            // otherwise.
            var r = Sheet.GetRow(y);
            if (r != null)
            {
                // x is 1-based while LastCellNum is one past the last 0-based index, so <= stops
                // at the last cell.
                for (int x = par.x; x <= r.LastCellNum; x++)
                {
                    // The request uses row y + 1 because SheetCellPar is 1-based; the span of the
                    // returned cell, not this 1x1 request, decides how far x jumps.
                    SheetCellPar pa = new SheetCellPar(par.sheetName, x, y + 1, 1, 1);
                    CellObj c = np.cell.GetCell(pa, false, false);
                    // A merged cell's span skips the columns it covers, so it contributes one value.
                    x += (c != null ? c.par.Xrange : 1) - 1;
                    if (c != null)
                    {

                        rs.Add(c.Value);
                    }
                    else
                    {
                        // A missing cell still takes one position, so the list stays aligned with
                        // the columns.
                        rs.Add("");
                    }
                    // The limit is checked after each value is added, so exactly num values are
                    // collected when the row is long enough.
                    if (num != 0 && num == rs.Count)
                    {
                        break;
                    }
                }

            }
            // Padding runs only when a count was requested, so num 0 never adds empty strings.
            if (num != 0)
            {
                for (int s = rs.Count; s < num; s++)
                {
                    rs.Add("");
                }
            }
            return rs;
        }
        /// <summary>
        /// Reads values downwards in column par.x from this cell's row. Here y is the 1-based row
        /// number and LastRowNum is 0-based, hence the + 1 in the bound. Merged cells are stepped
        /// over by their Yrange, so a span of 3 rows gives one value. num works as in Get向右取值: stop
        /// at num, then pad with "".
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<string> Get向下取值(int num = 0)
        {
            List<string> rs = new List<string>();
            var s = Sheet;
            for (int y = par.y; y <= s.LastRowNum + 1; y++)
            {
                SheetCellPar pa = new SheetCellPar(par.sheetName, par.x, y, 1, 1);
                CellObj c = np.cell.GetCell(pa, false, false);
                // The loop's own y++ adds the last row of the span, so Yrange - 1 is added here.
                y += (c != null ? c.par.Yrange : 1) - 1;
                if (c != null)
                {

                    rs.Add(c.Value);
                }
                else
                {
                    rs.Add("");
                }
                if (num != 0 && num == rs.Count)
                {
                    break;
                }
            }

            if (num != 0)
            {
                for (int r = rs.Count; r < num; r++)
                {
                    rs.Add("");
                }
            }
            return rs;
        }

        /// <summary>
        /// Builds one list per row from this cell's row down to the sheet's last row. Each row is
        /// read by Get向右取值 from column par.x, with y - 1 turning the 1-based row into an index.
        /// num右 limits and pads each row, num下 limits the number of rows, and missing rows are not
        /// padded. Example: par.y 3 and LastRowNum 4 give rows 3, 4 and 5, so three lists.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<List<string>> Get向右下取值(int num右 = 0, int num下 = 0)
        {
            List<List<string>> rs = new List<List<string>>();
            var s = Sheet;
            for (int y = par.y; y <= s.LastRowNum + 1; y++)
            {
                rs.Add(Get向右取值(num右, y - 1));
                if (num下 != 0 && num下 == rs.Count)
                {
                    break;
                }
            }
            return rs;
        }

        /// <summary>
        /// Copies this cell into toCell and returns the target. The caller's toCell object gets
        /// this cell's span written into it. The flags are handed on in the callee's order (copy
        /// value, row height, column width), so isCls true skips the value, isHeight controls the
        /// row height and isWidth the column width. The target area is merged only when the span is
        /// larger than one cell.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CellObj Copy(SheetCellPar toCell, bool isCls = false, bool isWidth = true, bool isHeight = true)
        {
            toCell.Xrange = par.Xrange;
            toCell.Yrange = par.Yrange;
            CellObj ct = np.cell.GetCell(toCell, true, true);
            ct.SetCellStyle(this, !isCls, isHeight, isWidth);
            if (toCell.Xrange > 1 || toCell.Yrange > 1)
            {
                np.cell.MergerCell(toCell);
            }
            return ct;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            // Gives "sheet[A1] = " followed by 【value】. For a span, the end column from
            // CellPar.NumToABC(x + Xrange - 1) and the end row y + Yrange - 1 are appended right
            // after " = ". Example: x 1, y 1, Xrange 2, Yrange 3 append column number 2 in letters
            // and row 3.
            string t = string.Format("{0}[{1}{2}] = ", par.sheetName, par.xABC, par.y);
            if (par.Xrange > 1 || par.Yrange > 1)
            {
                t += string.Format("{0}{1}", CellPar.NumToABC(par.x + par.Xrange - 1), par.y + par.Yrange - 1);
            }
            return t + "【" + Value + "】";
        }

        /// <summary>
        /// The string form depends on the cell type. Formula cells give their formula text, not the
        /// result. Blank, error and unknown cells give "". Booleans and plain numbers use .NET
        /// ToString, so the number format follows the current culture.
        /// </summary>
        public string Value
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                if (cell.CellType == CellType.Blank)
                {
                    return "";
                }
                if (cell.CellType == CellType.Boolean)
                {
                    return cell.BooleanCellValue.ToString();
                }
                if (cell.CellType == CellType.Error)
                {
                    return "";
                }
                if (cell.CellType == CellType.Formula)
                {
                    return cell.CellFormula;
                }
                if (cell.CellType == CellType.Numeric)
                {
                    // Date-formatted numbers become year-month-day without zero padding, and
                    // hour:minute:second (also unpadded) is added only when one of the three is
                    // nonzero.
                    if (DateUtil.IsCellDateFormatted(cell))
                    {
                        DateTime d = cell.DateCellValue;
                        string value = string.Format("{0}-{1}-{2}", d.Year, d.Month, d.Day);
                        if (d.Hour != 0 || d.Minute != 0 || d.Second != 0)
                        {
                            value = string.Format("{0} {1}:{2}:{3}", value, d.Hour, d.Minute, d.Second);
                        }
                        return value;
                    }
                    return cell.NumericCellValue.ToString();
                }
                if (cell.CellType == CellType.String)
                {
                    return cell.StringCellValue;
                }
                if (cell.CellType == CellType.Unknown)
                {
                    return "";
                }
                return cell.StringCellValue;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                cell.SetCellValue(value);
                Sheet.ForceFormulaRecalculation = true;
            }
        }

        /// <summary>
        /// Maps the runtime type name of v to a cell type. Formula cells are left as they are.
        /// Boolean maps to Boolean; Double, Single and Int16 map to Numeric; every other type,
        /// including other integer types, maps to String. A null v throws at GetType.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetValueType(Object v)
        {
            if (cell.CellType == CellType.Formula)
            {
                return;
            }
            string t = v.GetType().Name;
            switch (t)
            {
                case "Boolean":
                    cell.SetCellType(CellType.Boolean);
                    return;
                case "Double":
                case "Single":
                case "Int16":
                    cell.SetCellType(CellType.Numeric);
                    return;
                default:
                    cell.SetCellType(CellType.String);
                    return;
            }
        }

        /// <summary>
        /// Writes v with the NPOI setter chosen by its runtime type name. A formula cell has its
        /// formula replaced by an empty one first instead of having its type changed. The switch
        /// has more cases than SetValueType: String, DateTime and HSSFRichTextString get their own
        /// setters, and any other type is written as its ToString text.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetValue(Object v)
        {
            string t = v.GetType().Name;
            if (cell.CellType == CellType.Formula)
            {
                cell.SetCellFormula("");
            }
            else
            {
                SetValueType(v);
            }
            switch (t)
            {
                case "Boolean":
                    cell.SetCellValue((Boolean)v);
                    break;
                case "Double":
                case "Single":
                case "Int16":
                    cell.SetCellValue(Convert.ToDouble(v));
                    break;
                case "String":
                    cell.SetCellValue((string)v);
                    break;
                case "DateTime":
                    cell.SetCellValue((DateTime)v);
                    break;
                case "HSSFRichTextString":
                    cell.SetCellValue((IRichTextString)v);
                    break;
                default:
                    cell.SetCellValue(v.ToString());
                    break;
            }
        }


        /// <summary>
        /// The formula text goes to NPOI unchanged; nothing here checks it or marks the sheet for
        /// recalculation.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetValueFormula(String formula)
        {
            cell.SetCellFormula(formula);
        }

        /// <summary>
        /// Each SetType_ method only changes the NPOI cell type and writes no value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetType_Unknown()
        {
            cell.SetCellType(CellType.Unknown);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetType_Numeric()
        {
            cell.SetCellType(CellType.Numeric);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetType_String()
        {
            cell.SetCellType(CellType.String);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetType_Formula()
        {
            cell.SetCellType(CellType.Formula);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetType_Blank()
        {
            cell.SetCellType(CellType.Blank);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetType_Boolean()
        {
            cell.SetCellType(CellType.Boolean);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetType_Error()
        {
            cell.SetCellType(CellType.Error);
        }

        /// <summary>
        /// Adds the picture bytes to the workbook through np.excel.AddPicture and anchors the
        /// returned picture index over this cell's span. Col2 and Row2 are one past the last
        /// covered column and row: a cell at column index 2 with Xrange 3 gives Col1 2 and Col2 5.
        /// The offsets move the corners inside the first and end cells.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetValueImage(byte[] imgBtyes, int type, int xpy1 = 0, int ypy1 = 0, int xpy2 = 0, int ypy2 = 0)
        {
            int t = np.excel.AddPicture(imgBtyes, (PictureType)type);
            IClientAnchor anchor = cell.Sheet.Workbook.GetCreationHelper().CreateClientAnchor();
            anchor.Col1 = cell.ColumnIndex;
            anchor.Col2 = cell.ColumnIndex + par.Xrange;
            anchor.Row1 = cell.RowIndex;
            anchor.Row2 = cell.RowIndex + par.Yrange;
            anchor.AnchorType = (AnchorType)3;
            anchor.Dx1 = xpy1;
            anchor.Dy1 = ypy1;
            anchor.Dx2 = xpy2;
            anchor.Dy2 = ypy2;
            // The patriarch comes from CreateDrawingPatriarch on each call, unlike SetComment,
            // which reuses an existing one.
            IDrawing patriarch = cell.Sheet.CreateDrawingPatriarch();
            patriarch.CreatePicture(anchor, t);
        }

        /// <summary>
        /// A null image returns without drawing anything. Otherwise the bitmap is encoded as PNG in
        /// memory and handed on with the type code 6.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetValueImage(System.Drawing.Bitmap img, int xpy1 = 0, int ypy1 = 0, int xpy2 = 0, int ypy2 = 0)
        {
            if (img == null) return;
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            img.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
            byte[] d = ms.ToArray();
            ms.Close();
            SetValueImage(d, 6, xpy1, ypy1, xpy2, ypy2);
        }

        /// <summary>
        /// Returns false without touching the sheet when the file does not exist. Otherwise it
        /// reads the whole file and picks the picture type from the extension, compared upper-cased
        /// with a leading dot. An extension not listed keeps default(PictureType).
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool SetValueImage(string imgPath, int xpy1 = 0, int ypy1 = 0, int xpy2 = 0, int ypy2 = 0)
        {
            if (System.IO.File.Exists(imgPath) == false)
            {
                return false;
            }

            byte[] btyes = null;
            using (System.IO.FileStream fs = new System.IO.FileStream(imgPath, System.IO.FileMode.Open, System.IO.FileAccess.Read))
            {
                // One Read call fills a buffer of the file's full length, which is cast to int.
                btyes = new byte[fs.Length];
                fs.Read(btyes, 0, (int)fs.Length);
                fs.Close();
            }

            // The result of GetKZM is compared with ".JPG" and the others, so it is prefixed with
            // a dot and upper-cased first.
            string s = "." + CoreSYS.OSEnvironment.GetKZM(imgPath).ToUpper();
            PictureType type = default(PictureType);
            if (".JPG" == s || ".JPEG" == s)
            {
                type = PictureType.JPEG;
            }
            if (".PNG" == s)
            {
                type = PictureType.PNG;
            }
            if (".EMF" == s)
            {
                type = PictureType.EMF;
            }
            if (".WMF" == s)
            {
                type = PictureType.WMF;
            }
            if (".PICT" == s)
            {
                type = PictureType.PICT;
            }
            if (".DIB" == s)
            {
                type = PictureType.DIB;
            }

            SetValueImage(btyes, (int)type, xpy1, ypy1, xpy2, ypy2);
            return true;
        }


        /// <summary>
        /// Returns an ITF barcode of size by size pixels, or null when the padded text has any
        /// non-digit character. A null Contents throws at Length.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Bitmap CreateBarCode(string Contents, int size = 512)
        {
            // Each pass prepends two characters but counts only one. "5" takes 11 passes, gaining
            // 22 characters, for 23 in all.
            int padLength = Contents.Length;
            while (padLength < 12)
            {
                Contents = "01" + Contents;
                padLength++;
            }

            // The digit check runs after padding, so it tests the padded text.
            var r = new System.Text.RegularExpressions.Regex(@"^\d*$");
            if (r.IsMatch(Contents) == false)
            {
                return null;
            }

            EncodingOptions encodingOptions = new EncodingOptions();
            encodingOptions.Width = size;
            encodingOptions.Height = size;
            ZXing.BarcodeWriter ops = new ZXing.BarcodeWriter();
            ops.Format = ZXing.BarcodeFormat.ITF;
            ops.Options = encodingOptions;
            Bitmap bm = ops.Write(Contents);
            return bm;
        }

        /// <summary>
        /// Returns a QR code of size by size pixels, or null for empty text. Text is encoded as
        /// UTF-8 with ECI disabled.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Bitmap CreateQuickMark(string Contents, int size = 512)
        {
            if (Contents == string.Empty)
            {
                return null;
            }
            ZXing.QrCode.QrCodeEncodingOptions qrOptions = new ZXing.QrCode.QrCodeEncodingOptions();
            qrOptions.DisableECI = true;
            qrOptions.CharacterSet = "UTF-8"; //设置编码 
            EncodingOptions encodingOptions = qrOptions;
            encodingOptions.Width = size;
            encodingOptions.Height = size;
            ZXing.BarcodeWriter barcodeWriter = new ZXing.BarcodeWriter();
            barcodeWriter.Format = ZXing.BarcodeFormat.QR_CODE;
            barcodeWriter.Options = encodingOptions;
            Bitmap bitmap = barcodeWriter.Write(Contents);
            return bitmap;
        }

        /// <summary>
        /// Does nothing when the text would not change; otherwise wraps the single pair in a list
        /// for the main overload.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ReplaceRich(string txt, string newtxt, string script)
        {
            if (txt == newtxt)
            {
                return;
            }
            List<RePar> pars = new List<RePar>();
            pars.Add(new RePar(txt, newtxt));
            ReplaceRich(pars, script);
        }

        /// <summary>
        /// Acts on marks in the cell text after the text has been replaced. Line breaks are removed
        /// first, so a mark split by a newline still matches. "_DSHT" deletes the sheet numbered
        /// par.SheetNum(np), but only when the workbook has at least two sheets and that number is
        /// within the count. "_DHT" removes this cell's row from that sheet. The two checks are
        /// independent, so both marks can act.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void ApplyDeleteMarks()
        {
            string str = Value;
            str = str.Replace("\r", "");
            str = str.Replace("\n", "");
            if (str.Contains("_DSHT") && np.sheet.SheetCout >= 2)
            {
                int delShit = par.SheetNum(np);
                if (np.sheet.SheetCout >= delShit)
                {
                    np.sheet.DelSheet(np.sheet.NumToName(delShit));
                }
            }
            if (!str.Contains("_DHT"))
            {
                return;
            }
            int htShit = par.SheetNum(np);
            if (np.sheet.SheetCout >= htShit)
            {
                // Sheet numbers are 1-based here, so the list index is one less.
                HSSFSheet ht = (HSSFSheet)np.sheet.Sheets[htShit - 1];
                ht.RemoveRow(ht.GetRow(par.y - 1));
            }
        }

        /// <summary>
        /// Fills the cell from replacement pairs, with optional commands in script. Commands that
        /// insert images use pars[0].newTxt as their content: the text for the QR code and barcode,
        /// and a file path for the picture. Each image command runs independently, so several can
        /// draw on the same cell.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ReplaceRich(List<RePar> pars, string script)
        {
            if (pars.Count == 0)
            {
                return;
            }
            if (script == null)
            {
                script = "";
            }

            // The token "[符号:分号]" in the script is turned back into ";" before it is split.
            script = script.Replace("[符号:分号]", ";");

            // Everything before the first 'б' is dropped, so only the later pieces count as
            // commands. "xбFORMULAб插入图片" gives the commands FORMULA and 插入图片.
            List<string> scs = script.Split('б').ToList();
            scs.RemoveAt(0);
            var rmTxt = pars[0].newTxt;

            if (scs.Where(a => a == "生成二维码").Count() != 0)
            {
                var img2 = CreateQuickMark(rmTxt, 512);
                SetValueImage(img2, 0, 0, 0, 0);
            }
            if (scs.Where(a => a == "生成条码").Count() != 0)
            {
                var img1 = CreateBarCode(rmTxt, 512);
                SetValueImage(img1, 0, 0, 0, 0);
            }
            if (scs.Where(a => a == "插入图片").Count() != 0)
            {
                SetValueImage(rmTxt, 0, 0, 0, 0);
            }

            bool isFormula = false;

            // FORMULA keeps the result as text even when it reads as a number, since it skips the
            // numeric conversion below.
            if (scs.Where(a => a == "FORMULA").Count() != 0)
            {
                isFormula = true;
            }

            if (Sheet.ForceFormulaRecalculation == false)
            {
                Sheet.ForceFormulaRecalculation = true;
            }

            // Replacement works on the current font runs: their joined text is what ReOp searches,
            // and GetNewRich uses the runs to keep each character's font.
            var funcs = GetFontPars();

            string strValue = RichConf.ListToTxT(funcs);


            ReOp rOp = new ReOp(strValue, pars);



            var uJson = GetNewRich(rOp, funcs, strValue);

            // An empty run list leaves the cell's text as it was.
            if (uJson.Count != 0)
            {
                SetRich(uJson);
            }
            // An empty result skips both the numeric conversion and the deletion marks.
            if (Value == "")
            {
                return;
            }
            double value;
            // A result that parses as a finite double in the current culture is stored as a
            // number. The type is set to Blank before the number is written and Numeric
            // afterwards, so the cell loses its rich-text fonts.
            if (double.TryParse(Value, out value) && isFormula == false && !double.IsInfinity(value))
            {
                cell.SetCellType(CellType.Blank);
                cell.SetCellValue(value);
                cell.SetCellType(CellType.Numeric);
            }

            // The marks run last, so mark text produced by the replacement counts as well.
            ApplyDeleteMarks();


        }

        public bool isAutoWrap
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // Reads WrapText from the cell's current style; the auto-fit methods switch
                // between height and width fitting on this.
                return cell.CellStyle.WrapText;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                // The style is cloned first, as in SetDQFS: the cell's style may be shared by other cells.
                ICellStyle style = np.excel.CreateCellStyle();
                style.CloneStyleFrom(cell.CellStyle);
                style.WrapText = value;
                cell.CellStyle = style;
            }
        }

        /// <summary>
        /// Counts the bytes of the text in System.Text.Encoding.Default, so a character that takes
        /// two bytes counts as two width units.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static int GetBJLeng(string text)
        {
            return System.Text.Encoding.Default.GetByteCount(text);
        }
        /// <summary>
        /// True when the character takes a single byte in Encoding.Default; GetAutoHeight uses this
        /// to tell one-byte characters from wider ones.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool IsBJ(char c)
        {
            if (System.Text.Encoding.Default.GetByteCount(c.ToString()) == 1)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Walks the characters of all runs in order and returns the run holding the p-th one,
        /// counting from 1. For runs "ab" and "cde", p 3 returns the second run; p 0 or a p past
        /// the end returns null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public RichConf GetRichConf(List<RichConf> rcf, int p)
        {
            int i = 0;
            for (int u = 0; u < rcf.Count; u++)
            {
                RichConf line = rcf[u];
                for (int r = 0; r < line.txt.Length; r++)
                {
                    i++;
                    if (i == p)
                    {
                        return line;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// True for Blank, String and Formula cells, which GetFontPars reads through the rich-text
        /// runs; other types are treated as one run in the style's font.
        /// </summary>
        public bool IsRichString
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                if (cell.CellType == CellType.Blank)
                {
                    return true;
                }
                if (cell.CellType == CellType.String)
                {
                    return true;
                }
                if (cell.CellType == CellType.Formula)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Width estimate: font points divided by 12, times the byte length, times the zoom. A
        /// 24-point font with three one-byte characters gives 24 / 12 * 3 = 6.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static double ReadTextWidth(string txt, IFont font, double fontZoom = 1d)
        {
            return font.FontHeightInPoints / 12d * GetBJLeng(txt) * fontZoom;
        }

        /// <summary>
        /// Sums the widths of every column the span covers, as np.sheet.GetColumnWidth reports
        /// them.
        /// </summary>
        public double width
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                double w = 0d;
                for (int i = 0; i < par.Xrange; i++)
                {
                    w += np.sheet.GetColumnWidth(par.sheetName, par.x + i);
                }
                return w;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                // A new width is split evenly over the span: 30 over Xrange 3 sets each column to
                // 10.
                double w = value / par.Xrange;
                for (int i = 0; i < par.Xrange; i++)
                {
                    np.sheet.SetColumnWidth(par.sheetName, par.x + i, w, 256);
                }
            }
        }

        /// <summary>
        /// Sums the heights of every row the span covers, as np.sheet.GetRowHeight reports them.
        /// </summary>
        public double height
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                double h = 0d;
                for (int i = 0; i < par.Yrange; i++)
                {
                    h += np.sheet.GetRowHeight(par.sheetName, par.y + i);
                }
                return h;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                // A new height is split evenly over the span: 45 over Yrange 3 sets each row to
                // 15.
                double h = value / par.Yrange;
                for (int i = 0; i < par.Yrange; i++)
                {
                    np.sheet.SetRowHeight(par.sheetName, par.y + i, h);
                }
            }
        }

        /// <summary>
        /// Returns the run's font size in points times 0.3333, through the lazily created pyOp.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public double GetPYL(RichConf rc)
        {
            if (pyo == null)
            {
                pyo = new pyOp();
            }
            return pyo.GetPy(rc);
        }

        /// <summary>
        /// Estimates the height of the wrapped text at the given font zoom by laying characters
        /// into AutoTest lines against width. A newline closes the current line. The next character
        /// starts a new line when adding it would reach width, or when the look-ahead after the
        /// previous character found an overflow. The height is the sum, over lines, of each line's
        /// largest font size in points times fontZoom times 1.33333333, rounded up to a whole
        /// number.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public double GetAutoHeight(double fontZoom = 1d)
        {
            List<RichConf> rcs = GetFontPars();
            List<AutoTest> lines = new List<AutoTest>();
            AutoTest line = new AutoTest(fontZoom);
            bool isNewLine = false;
            int pos = 0;
            bool isOver = false;
            for (int i = 0; i < rcs.Count; i++)
            {
                RichConf rc = rcs[i];
                for (int r = 0; r < rc.txt.Length; r++)
                {
                    // A newline right after another newline is added to the new line, so an empty
                    // line still has text and a font.
                    if (rc.txt[r] == '\n')
                    {
                        if (isNewLine)
                        {
                            line.AddChar(rc.txt[r], rc);
                        }
                        lines.Add(line);
                        line = new AutoTest(fontZoom);
                        // The new line takes the newline's run as its largest font, so a blank
                        // line still adds height.
                        line.maxSize = rc;
                        isNewLine = true;
                    }
                    else
                    {
                        if (line.cout + line.GetCharWdith(rc.txt[r], rc) >= width || isOver)
                        {
                            lines.Add(line);
                            line = new AutoTest(fontZoom);
                        }
                        line.AddChar(rc.txt[r], rc);
                        isNewLine = false;
                        string t = Value;
                        isOver = false;
                        // After a character that takes more than one byte, the one-byte characters
                        // that follow it in Value are tried on a copy of the line. If they reach
                        // width, isOver makes the next character start a new line. The scan stops
                        // at the first wider character or any character in jz.
                        if (!IsBJ(rc.txt[r]))
                        {
                            AutoTest test = new AutoTest(line);
                            for (int x = pos + 1; x < t.Length; x++)
                            {
                                if (!IsBJ(t[x]) || jz.IndexOf(t[x]) != -1)
                                {
                                    break;
                                }
                                test.AddChar(t[x], GetRichConf(rcs, x));
                                if (test.cout >= width)
                                {
                                    isOver = true;
                                }
                            }
                        }
                    }
                    // pos counts every character, newlines included, so it matches the index into
                    // Value; the runs together hold exactly Value's text.
                    pos++;
                }
            }
            // A trailing empty line is dropped, so text that ends in a newline adds no extra line.
            if (line.txt != "")
            {
                lines.Add(line);
            }
            double h = 0d;
            for (int i = 0; i < lines.Count; i++)
            {
                // Lines without a largest font add nothing to the height.
                if (lines[i].maxSize != null)
                {
                    h += lines[i].maxSize.font.FontHeightInPoints * fontZoom * 1.33333333;
                }
            }
            // Rounds up unless the fraction is tiny: two 12-point lines give 31.99999992, whose
            // fraction 0.99999992 is above 0.001, so 32.
            if (h - (int)h > 0.001)
            {
                h = (int)h + 1;
            }
            return h;
        }

        /// <summary>
        /// Width of the widest text line plus 1, at zoom 1. Lines are split at newlines and empty
        /// lines are never added, so consecutive newlines make no entries. sts returns the measured
        /// lines; callers use its count to see if the text has several lines.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public double GetAutoWidth(out List<AutoTest> sts)
        {
            List<RichConf> rcs = GetFontPars();
            sts = new List<AutoTest>();
            AutoTest line = new AutoTest(1d);
            for (int c = 0; c < rcs.Count; c++)
            {
                RichConf rc = rcs[c];
                for (int f = 0; f < rc.txt.Length; f++)
                {
                    if (rc.txt[f] == '\n')
                    {
                        if (line.txt != "")
                        {
                            sts.Add(line);
                            line = new AutoTest(1d);
                        }
                    }
                    else
                    {
                        line.AddChar(rc.txt[f], rc);
                    }
                }
            }
            if (line.txt != "")
            {
                sts.Add(line);
            }
            double max = 0d;
            for (int o = 0; o < sts.Count; o++)
            {
                if (sts[o].txt != "" && max < sts[o].cout)
                {
                    max = sts[o].cout;
                }
            }
            return max + 1d;
        }

        /// <summary>
        /// Scales every run's font so the text fits the cell and returns the zoom used. Wrapped
        /// cells search for a zoom whose estimated height fits the row height. Other cells use
        /// width / text width when the text is too wide or isForcibly is set, and keep zoom 0,
        /// changing nothing, otherwise. The zoom is multiplied by pyl before use.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public double SetAutoFont(double pyl = 1d, bool isForcibly = false)
        {
            double zoom = 0d;
            if (isAutoWrap)
            {
                zoom = 1d;
                double h = height;
                double autoH = GetAutoHeight(zoom);
                double step = -0.001;
                // When the text already fits, the zoom grows by 0.01 per step; otherwise it
                // shrinks by 0.001. Growing only happens when isForcibly is set, and the loop
                // steps back once to the last zoom that fitted. A text with no height (an empty
                // cell) never grows to fit, so it is left at zoom 1.
                if (autoH < h)
                {
                    step = 0.01;
                }
                // When the estimate equals the height and isForcibly is not set, no search runs,
                // zoom stays 1 and the fonts are rewritten at their size times pyl.
                if (autoH > h || (isForcibly && autoH > 0))
                {
                    while (zoom > 0.001)
                    {
                        zoom += step;
                        double newH = GetAutoHeight(zoom);
                        if (newH < h && autoH > h)
                        {
                            break;
                        }
                        if (newH > h && autoH < h)
                        {
                            zoom -= step;
                            break;
                        }
                    }
                }
            }
            else
            {
                List<AutoTest> sts = null;
                double w = GetAutoWidth(out sts);
                double cw = width;
                if (w > cw || isForcibly)
                {
                    zoom = cw / w;
                }
            }
            zoom = zoom * pyl;
            // A zoom of 0.001 or less leaves the fonts alone.
            if (zoom > 0.001)
            {
                List<RichConf> rcs = GetFontPars();
                for (int r = 0; r < rcs.Count; r++)
                {
                    RichConf rc = rcs[r];
                    // Each run gets a cached font with FontHeight times zoom, and
                    // FontHeightInPoints set to FontHeight / 20 cast to short, which truncates:
                    // 220 at zoom 0.8 is 176, giving 8 points.
                    rc.font = GetCacheFont(rc.font, t => { t.FontHeight = rc.font.FontHeight * zoom; t.FontHeightInPoints = (short)(t.FontHeight / 20); });
                    rc.fontID = rc.font.Index;
                }
                SetRich(rcs);
            }
            return zoom;
        }

        /// <summary>
        /// Turns wrapping on, then sets the span's height to the estimated text height at zoom 1
        /// plus pyl, at least 1. The height only grows unless isForcibly is set, and the resulting
        /// height of the span is returned.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public double SetAutoHeight(double pyl = 0d, bool isForcibly = false)
        {
            if (!isAutoWrap)
            {
                isAutoWrap = true;
            }
            double h = GetAutoHeight(1d) + pyl;
            if (h < 1d)
            {
                h = 1d;
            }
            if (height < h || isForcibly)
            {
                height = h;
            }
            return height;
        }

        /// <summary>
        /// Wrapped cells are not changed and just return their width. Otherwise the span's width
        /// becomes the widest line plus pyl, at least 1, growing only unless isForcibly is set.
        /// Text with more than one line then has wrapping switched on.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public double SetAutoWidth(double pyl = 0d, bool isForcibly = false)
        {
            if (isAutoWrap)
            {
                return width;
            }
            List<AutoTest> sts = null;
            double w = GetAutoWidth(out sts) + pyl;
            if (w < 1d)
            {
                w = 1d;
            }
            if (width < w || isForcibly)
            {
                width = w;
            }
            if (!isAutoWrap && sts.Count > 1)
            {
                isAutoWrap = true;
            }
            return width;
        }

        /// <summary>
        /// Writes runs back into the cell. A fontID of 0 is treated as unset and filled from the
        /// run's font, or from the cell style's font when the run has none. The joined text is
        /// written first as a plain string, then fonts are applied by character range, so the text
        /// and fonts of the runs replace what the cell held. Callers pass at least one run, because
        /// the single-run path reads rcs[0].
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetRich(List<RichConf> rcs)
        {
            foreach (RichConf rc in rcs)
            {
                if (rc.fontID == 0)
                {
                    if (rc.font != null)
                    {
                        rc.fontID = rc.font.Index;
                    }
                    else
                    {
                        rc.font = cell.CellStyle.GetFont(np.excel);
                        rc.fontID = rc.font.Index;
                    }
                }
            }
            string txt = RichConf.ListToTxT(rcs);
            cell.SetCellValue(txt);
            // With several runs, the character ranges follow one another. Runs of lengths 3 and 2
            // get ranges [0,3) and [3,5). A single run is applied over its whole text.
            if (rcs.Count > 1)
            {
                int sp = 0;
                for (int i = 0; i < rcs.Count; i++)
                {
                    RichConf rc = rcs[i];
                    int ep = sp + rc.txt.Length;
                    cell.RichStringCellValue.ApplyFont(sp, ep, rc.fontID);
                    sp = ep;
                }
                return;
            }
            cell.RichStringCellValue.ApplyFont(0, rcs[0].txt.Length, rcs[0].fontID);
        }

        /// <summary>
        /// Gives every occurrence of key a new font and keeps the other characters' fonts.
        /// Occurrences are found without overlap, since the search restarts after each match: in
        /// "abab" the key "ab" matches 0-1 and 2-3. Each character takes its run's font or the new
        /// one, and neighbouring characters with the same font object, compared by reference, are
        /// merged into runs for SetRich.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetKeyRich(string key, string fontName, double fontSize, short 字体颜色, bool 是否有下划线 = false)
        {
            string txt = Value;
            List<int> sps = new List<int>();
            List<int> eps = new List<int>();
            int start = 0;
            while (start < txt.Length)
            {
                int f = txt.IndexOf(key, start);
                if (f == -1)
                {
                    break;
                }
                start = f + key.Length;
                sps.Add(f);
                eps.Add(f + key.Length - 1);
            }
            FontObj font = new FontObj(fontName, fontSize, 是否有下划线, 字体颜色, np);
            List<RichConf> rcs = GetFontPars();
            List<CharFont> cfs = new List<CharFont>();
            for (int r = 0; r < txt.Length; r++)
            {
                CharFont cf = new CharFont(txt[r], GetCharFont(rcs, r));
                cfs.Add(cf);
                for (int x = 0; x < sps.Count; x++)
                {
                    if (r >= sps[x] && r <= eps[x])
                    {
                        cf.font = font.font;
                    }
                }
            }
            List<RichConf> news = new List<RichConf>();
            RichConf rc = null;
            for (int i = 0; i < cfs.Count; i++)
            {
                if (rc == null)
                {
                    rc = new RichConf(cfs[i].ch.ToString(), cfs[i].font, 0, i, 0);
                }
                else if (cfs[i].font == rc.font)
                {
                    rc.txt += cfs[i].ch.ToString();
                }
                else
                {
                    rc.长度 = i - rc.开始;
                    news.Add(rc);
                    rc = new RichConf(cfs[i].ch.ToString(), cfs[i].font, 0, i, 0);
                }
            }
            // An empty cell has no characters and so no run to style.
            if (rc == null)
            {
                return;
            }
            rc.长度 = txt.Length - rc.开始;
            news.Add(rc);
            SetRich(news);
        }

        /// <summary>
        /// Gives characters sp to ep a new font and keeps the rest. Both positions are 1-based and
        /// inclusive. sp at or below 0 becomes 1, ep below sp becomes sp, and ep of -1 or past the
        /// end becomes the text length. For text of length 10, sp 3 with ep -1 styles indices 2 to
        /// 9. Runs are rebuilt as in SetKeyRich.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetPointRich(int sp, int ep, string fontName, double fontSize, short 字体颜色, bool 是否有下划线 = false)
        {
            if (sp <= 0)
            {
                sp = 1;
            }
            // -1 means up to the end, set below.
            if (ep < sp && ep != -1)
            {
                ep = sp;
            }
            string txt = Value;
            if (ep > txt.Length || ep == -1)
            {
                ep = txt.Length;
            }
            List<int> sps = new List<int>();
            List<int> eps = new List<int>();
            sps.Add(sp - 1);
            eps.Add(ep - 1);
            FontObj font = new FontObj(fontName, fontSize, 是否有下划线, 字体颜色, np);
            List<RichConf> rcs = GetFontPars();
            List<CharFont> cfs = new List<CharFont>();
            for (int o = 0; o < txt.Length; o++)
            {
                CharFont cf = new CharFont(txt[o], GetCharFont(rcs, o));
                cfs.Add(cf);
                for (int t = 0; t < sps.Count; t++)
                {
                    if (o >= sps[t] && o <= eps[t])
                    {
                        cf.font = font.font;
                    }
                }
            }
            List<RichConf> news = new List<RichConf>();
            RichConf rc = null;
            for (int i = 0; i < cfs.Count; i++)
            {
                if (rc == null)
                {
                    rc = new RichConf(cfs[i].ch.ToString(), cfs[i].font, 0, i, 0);
                }
                else if (cfs[i].font == rc.font)
                {
                    rc.txt += cfs[i].ch.ToString();
                }
                else
                {
                    rc.长度 = i - rc.开始;
                    news.Add(rc);
                    rc = new RichConf(cfs[i].ch.ToString(), cfs[i].font, 0, i, 0);
                }
            }
            // An empty cell has no characters and so no run to style.
            if (rc == null)
            {
                return;
            }
            rc.长度 = txt.Length - rc.开始;
            news.Add(rc);
            SetRich(news);
        }

        /// <summary>
        /// Returns the font of the run whose 开始 to 结束 range, both inclusive, holds the 0-based
        /// position p, or null when no run does.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private IFont GetCharFont(List<RichConf> rcs, int p)
        {
            for (int i = 0; i < rcs.Count; i++)
            {
                RichConf rc = rcs[i];
                if (p >= rc.开始 && p <= rc.结束)
                {
                    return rc.font;
                }
            }
            return null;
        }

        /// <summary>
        /// Pairs a font height with a pyl value; pyOp.Add stores these.
        /// </summary>
        public class PyDat
        {
            public double fontH;
            public double pyl;
            public PyDat(double fontH, double pyl)
            {
                this.fontH = fontH;
                this.pyl = pyl;
            }
        }

        /// <summary>
        /// Edits a FontDat copy inside GetCacheFont before the cache is searched for an equal font.
        /// </summary>
        public delegate void SetFontFunction(FontDat t);

        /// <summary>
        /// GetPy reads only the run's font, not pds.
        /// </summary>
        public class pyOp
        {
            public List<PyDat> pds;


            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void Add(double fontH, double pyl)
            {
                pds.Add(new PyDat(fontH, pyl));
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public double GetPy(RichConf rc)
            {
                return rc.font.FontHeightInPoints * 0.3333;
            }

        }


        /// <summary>
        /// One character with the font it should get, used while SetKeyRich and SetPointRich
        /// rebuild runs.
        /// </summary>
        private class CharFont
        {
            public char ch;
            public NPOI.SS.UserModel.IFont font;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public CharFont(char a, NPOI.SS.UserModel.IFont b)
            {
                ch = a;
                font = b;
            }
        }
        /// <summary>
        /// Splits the cell text into runs of consecutive characters sharing a font index, each with
        /// its start and length. Non-rich cell types give one run of Value in the style's font. The
        /// first run starts with the cell style's font, and index 0 from 取字符字体 counts as that font
        /// only until a run has been closed. Example: "abcd" with character indices 0, 0, 5, 5 and
        /// style font 2 gives "ab" in font 2 and "cd" in font 5. If the first character's index is
        /// nonzero and differs from the style's font, an empty first run in the style's font comes
        /// first.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<RichConf> GetFontPars()
        {
            if (IsRichString == false)
            {
                return new List<RichConf>()
                {
                    new RichConf(this.Value,np.excel.GetFontAt(cell.CellStyle.FontIndex),cell.CellStyle.FontIndex , 0 , 0)

                };
            }
            //走到这儿是富文本


            HSSFRichTextString rtx = (HSSFRichTextString)cell.RichStringCellValue;
            RichTextOp g = new RichTextOp(rtx);


            List<RichConf> funcs = new List<RichConf>();
            string cs = this.Value;
            // An empty cell still gets one empty run, so SetRich and the auto-fit methods always
            // receive a run with a font.
            if (cs.Length == 0)
            {
                funcs.Add(new RichConf(cs, np.excel.GetFontAt(cell.CellStyle.FontIndex), cell.CellStyle.FontIndex, 0, 0));
                return funcs;
            }


            short rf = cell.CellStyle.FontIndex;

            int ky = 0, fl = 0;
            for (int i = 0; i < cs.Length; i++)
            {
                short newF = g.取字符字体(i);

                if (newF == 0 && funcs.Count == 0)
                {
                    //第一个字符的自由状态
                    newF = rf;
                }


                if (newF == rf)
                {
                    fl++;
                }
                else
                {
                    funcs.Add(new RichConf(cs.Substring(ky, fl), np.excel.GetFontAt(rf), rf, ky, fl));
                    ky = i;
                    fl = 1;
                    rf = newF;
                }
            }

            funcs.Add(new RichConf(cs.Substring(ky, fl), np.excel.GetFontAt(rf), rf, ky, fl));
            return funcs;
        }

        /// <summary>
        /// Looks the sheet up by par.SheetNum_ when it is set, that is not -1, and by par.sheetName
        /// otherwise.
        /// </summary>
        public HSSFSheet Sheet
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                if (par.SheetNum_ != -1)
                {
                    return (HSSFSheet)np.sheet.GetSheet(par.SheetNum_);
                }

                return (HSSFSheet)np.sheet.GetSheet(par.sheetName);
            }
        }

        /// <summary>
        /// Turns the ReDat pieces of a replacement into new runs that carry only font indexes. The
        /// last nonzero fontSize among all pieces sets the size for every run. A replaced piece
        /// becomes one run in the font at its start position, renamed when fontName is given and
        /// resized when a size is set. An unchanged piece is split where the font index changes:
        /// fonts 3, 3, 4, 4 over "abcd" give "ab" in font 3 and "cd" in font 4.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<RichConf> GetNewRich(ReOp rop, List<RichConf> rcs, string txt)
        {
            List<RichConf> rCFs = new List<RichConf>();

            short fontHeight = 0;
            for (int i = 0; i < rop.rds.Count; i++)
            {
                ReDat rd = rop.rds[i];
                if (rd.fontSize != 0)
                {
                    fontHeight = rd.fontSize;
                }
            }
            for (int i = 0; i < rop.rds.Count; i++)
            {
                ReDat rd = rop.rds[i];
                if (rd.newTxt != rd.txt)
                {

                    if (rd.fontName != "")
                    {
                        HSSFFont f = (HSSFFont)np.excel.GetFontAt(RichConf.GetFontIndex(rcs, rd.sp));
                        IFont font = GetCacheFont(f, t =>
                        {
                            t.FontName = rd.fontName;
                            if (fontHeight != 0)
                            {
                                t.FontHeightInPoints = fontHeight;
                            }
                        });


                        rCFs.Add(new RichConf(rd.newTxt, null, font.Index, 0, 0));
                    }
                    else
                    {
                        var fontID = (RichConf.GetFontIndex(rcs, rd.sp));
                        var fontID2 = ResizeFont(fontID, fontHeight);

                        rCFs.Add(new RichConf(rd.newTxt, null, fontID2, 0, 0));
                    }
                    continue;
                }
                short fid = RichConf.GetFontIndex(rcs, rd.sp);
                string newT = "";
                for (int r = 0; r < rd.txt.Length; r++)
                {
                    short nid = RichConf.GetFontIndex(rcs, rd.sp + r);
                    if (fid == nid)
                    {
                        newT += rd.txt[r];
                    }
                    else
                    {
                        // The run being closed is resized before it is stored; the run that
                        // follows starts from its own unresized font.
                        if (fontHeight != 0)
                        {
                            HSSFFont tem = (HSSFFont)np.excel.GetFontAt(fid);
                            IFont f = GetCacheFont(tem, t => t.FontHeightInPoints = fontHeight);
                            fid = f.Index;
                        }


                        rCFs.Add(new RichConf(newT, null, fid, 0, 0));
                        newT = rd.txt[r] + "";
                        fid = nid;
                    }
                }

                if (newT != "")
                {
                    fid = ResizeFont(fid, fontHeight);
                    rCFs.Add(new RichConf(newT, null, fid, 0, 0));
                }
            }
            return rCFs;
        }

        /// <summary>
        /// Returns the index of a cached copy of the font with the new point size; a size of 0
        /// returns the index unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private short ResizeFont(short fontID, short fontHeight)
        {
            /*改变字号*/
            if (fontHeight == 0)
            {
                return fontID;
            }
            HSSFFont font = (HSSFFont)np.excel.GetFontAt(fontID);
            IFont kFont = GetCacheFont(font, g => g.FontHeightInPoints = fontHeight);
            if (kFont == null)
            {
                GetCacheFont(font, g => g.FontHeightInPoints = fontHeight);
            }
            return kFont.Index;
        }

        /// <summary>
        /// Assigns the style, then sets the row height in points and the column width in NPOI's
        /// 1/256-character units; a negative value leaves that dimension alone.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetCellStyle(ICellStyle style, float RowHeight = -1, int ColWidth = -1)
        {
            cell.CellStyle = style;
            if (RowHeight >= 0)
            {
                ((HSSFSheet)np.sheet.GetSheet(par.sheetName)).GetRow(par.y - 1).HeightInPoints = RowHeight;
            }
            if (ColWidth >= 0)
            {
                ((HSSFSheet)np.sheet.GetSheet(par.sheetName)).SetColumnWidth(par.x - 1, ColWidth);
            }
        }

        /// <summary>
        /// Sets one font for the whole cell style, on a clone, so other cells sharing the old style
        /// keep it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetFont(string fontName, double fontSize, bool Underline, short color)
        {
            ICellStyle style = np.excel.CreateCellStyle();
            style.CloneStyleFrom(cell.CellStyle);
            FontObj font = new FontObj(fontName, fontSize, Underline, color, np);
            style.SetFont(font.font);
            cell.CellStyle = style;
        }

        /// <summary>
        /// Fills the cell with a solid pattern in the given colour index, on a cloned style.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetBackColor(short color)
        {
            ICellStyle style = np.excel.CreateCellStyle();
            style.CloneStyleFrom(cell.CellStyle);
            style.FillPattern = FillPattern.SolidForeground;
            style.FillForegroundColor = color;
            cell.CellStyle = style;
        }

        /// <summary>
        /// 粗细 is cast to BorderStyle and 颜色 is a colour index; only the chosen sides change. A
        /// single cell gets the cloned style. For a range the area is merged and the borders are
        /// drawn on its outer edges through the sheet's region setters, while the cloned style is
        /// not assigned.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetBK(short 粗细, short 颜色, bool 上, bool 下, bool 左, bool 右)
        {
            ICellStyle style = np.excel.CreateCellStyle();
            style.CloneStyleFrom(cell.CellStyle);
            if (上)
            {
                style.TopBorderColor = 颜色;
                style.BorderTop = (BorderStyle)粗细;
            }
            if (下)
            {
                style.BottomBorderColor = 颜色;
                style.BorderBottom = (BorderStyle)粗细;
            }
            if (左)
            {
                style.LeftBorderColor = 颜色;
                style.BorderLeft = (BorderStyle)粗细;
            }
            if (右)
            {
                style.RightBorderColor = 颜色;
                style.BorderRight = (BorderStyle)粗细;
            }
            if (!par.isRange)
            {
                cell.CellStyle = style;
                return;
            }
            // The region is 0-based and inclusive: x 2, y 3, Xrange 2, Yrange 3 give rows 2 to 4
            // and columns 1 to 2.
            CellRangeAddress region = new CellRangeAddress(par.y - 1, par.y + par.Yrange - 2, par.x - 1, par.x + par.Xrange - 2);
            Sheet.AddMergedRegion(region);
            if (上)
            {
                Sheet.SetBorderTopOfRegion(region, (BorderStyle)粗细, 颜色);
            }
            if (下)
            {
                Sheet.SetBorderBottomOfRegion(region, (BorderStyle)粗细, 颜色);
            }
            if (左)
            {
                Sheet.SetBorderLeftOfRegion(region, (BorderStyle)粗细, 颜色);
            }
            if (右)
            {
                Sheet.SetBorderRightOfRegion(region, (BorderStyle)粗细, 颜色);
            }
        }

        /// <summary>
        /// sp is cast to the horizontal alignment and cz to the vertical one; the numbers are NPOI
        /// enum values.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetDQFS(short sp, short cz)
        {
            ICellStyle style = np.excel.CreateCellStyle();
            style.CloneStyleFrom(cell.CellStyle);
            style.Alignment = (NPOI.SS.UserModel.HorizontalAlignment)sp;
            style.VerticalAlignment = (NPOI.SS.UserModel.VerticalAlignment)cz;
            cell.CellStyle = style;
        }

        /// <summary>
        /// Makes this cell take the source cell's type, style object (shared, not cloned), and
        /// optionally its value, row height and column width. Setting Blank first drops the old
        /// value before the source's type is applied. The height and width come from the source's
        /// first row and first column only.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetCellStyle(CellObj cell, bool isCopyValue = true, bool isRowHeight = true, bool isColWidth = true)
        {
            this.cell.SetCellType(CellType.Blank);
            this.cell.SetCellType(cell.cell.CellType);
            this.cell.CellStyle = cell.cell.CellStyle;
            if (isCopyValue)
            {
                CopyValue(cell);
            }
            float h = -1;
            if (isRowHeight)
            {
                h = ((HSSFSheet)np.sheet.GetSheet(cell.par.sheetName)).GetRow(cell.par.y - 1).HeightInPoints;
            }
            int wh = -1;
            if (isColWidth)
            {
                wh = ((HSSFSheet)np.sheet.GetSheet(cell.par.sheetName)).GetColumnWidth(cell.par.x - 1);
            }
            SetCellStyle(cell.cell.CellStyle, h, wh);
        }

        /// <summary>
        /// String cells are copied as their rich text, keeping their fonts. Other cells are copied
        /// as the Value string, so a number arrives as text and a formula arrives as its formula
        /// text.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void CopyValue(CellObj cell)
        {
            if (cell.cell.CellType == CellType.String)
            {
                this.cell.SetCellValue(cell.cell.RichStringCellValue);
                return;
            }
            this.cell.SetCellValue(cell.Value);
        }

        #region
        /// <summary>
        /// Returns the first entry in np.FontCach that isEar matches, searching linearly, or null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private FontDat FindCacheFont(FontDat a)
        {
            foreach (FontDat fontDat in np.FontCach)
            {
                if (fontDat.isEar(a))
                {
                    return fontDat;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns a workbook font matching a after the edit b, creating and caching one only when
        /// no equal entry exists. t.font is cleared after an edit, because the edited description
        /// no longer matches the font it was read from.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private NPOI.SS.UserModel.IFont GetCacheFont(NPOI.SS.UserModel.IFont a, SetFontFunction b)
        {
            FontDat t = FontDat.ForIFont(a);
            if (b != null)
            {
                b(t);
                t.font = null;
            }
            FontDat fin = FindCacheFont(t);
            if (fin != null)
            {
                return fin.font;
            }
            t.CreateFont(np);
            np.FontCach.Add(t);
            return t.font;
        }
        #endregion

        /// <summary>
        /// Draws a text box over this cell's span with the whole text in one font. The anchor's end
        /// column and row are one past the span: x 2 with Xrange 2 gives columns 1 to 3. The
        /// offsets move the corners inside those cells. isBK draws a solid outline in bkColor;
        /// otherwise the box has no outline.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void DrawTextBox(string text, string fontName, double fontSize, short fontColor, int xpy1, int ypy1, int xpy2, int ypy2, bool isBK, short bkColor)
        {
            FontObj font = new FontObj(fontName, fontSize, false, fontColor, np);
            HSSFPatriarch patriarch = (HSSFPatriarch)Sheet.CreateDrawingPatriarch();
            HSSFSimpleShape shape = patriarch.CreateTextbox(new HSSFClientAnchor(xpy1, ypy1, xpy2, ypy2, par.x - 1, par.y - 1, par.x + par.Xrange - 1, par.y + par.Yrange - 1));
            shape.String = new HSSFRichTextString(text);
            shape.String.ApplyFont(0, text.Length, font.font.Index);
            if (isBK)
            {
                shape.LineStyle = LineStyle.Solid;
                shape.LineStyleColor = bkColor;
                return;
            }
            shape.LineStyle = LineStyle.None;
        }
    }
}
