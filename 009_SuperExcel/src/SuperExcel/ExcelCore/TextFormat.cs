/*
 * Reads and writes font formatting in an Excel workbook through COM interop, either for a whole
 * cell or for a span of characters inside a cell's text. Every overload taking a sheet name or a
 * SheetCell forwards to one that takes a sheet number and a Cell, so all Excel access happens in
 * four methods. Those methods look up the cell's MergeArea, and when the cell is part of a merged
 * block they act on the block's top-left cell, so any cell inside the block reads and writes the
 * same font. Setters report failure by returning false, while getters let exceptions reach the
 * caller.
 */
using System;
using System.Drawing;
using Microsoft.Office.Interop.Excel;

namespace SuperExcel.ExcelCore
{
    /// <summary>
    /// 格式扩展类
    /// </summary>
    public class TextFormat : ExcelExpBase
    {
        /// <summary>
        /// Passes the ExcelOp on to the ExcelExpBase constructor; the class declares no fields, so
        /// every call works on state reached through wb and exb.
        /// </summary>
        public TextFormat(ExcelOp exb)
            : base(exb)
        {
        }

        /// <summary>
        /// [0415]
        /// 设置字体的格式化
        /// </summary>
        /// <param name="sheetNum">sheet页号</param>
        /// <param name="cell">设置格式的单元格 </param>
        /// <param name="font">字体类</param>
        public bool SetCellFont(int sheetNum, Cell cell, FontX font)
        {
            try
            {
                // Worksheets is indexed by number here, which Excel counts from 1, so sheetNum 1
                // is the first sheet. Any failure in this lookup or in the writes below lands in
                // the catch and becomes false.
                var sheet = (Worksheet)wb.Worksheets[sheetNum];
                // Cells takes (row, column), so Cell.y is the row and Cell.x the column; for
                // example x=2, y=5 addresses B5. MergeArea is the cell itself when unmerged, or
                // the whole merged block that contains it.
                var rang = ((Range)sheet.Cells[cell.y, cell.x]).MergeArea;
                // A 1x1 merge area means an unmerged cell, which is written directly.
                if (rang.Rows.Count == 1 && rang.Columns.Count == 1)
                {
                    var rang1 = (Range)sheet.Cells[cell.y, cell.x];
                    // The properties are written one at a time, so if one write throws, the ones
                    // before it stay applied even though the method returns false.
                    rang1.Font.Bold = font.Bold;
                    rang1.Font.ColorIndex = font.ColorIndex;
                    rang1.Font.Italic = font.Italic;
                    rang1.Font.Size = font.Size;
                    rang1.Font.Strikethrough = font.Strikethrough;
                    rang1.Font.Underline = font.Underline;
                    rang1.Font.Name = font.Name;
                }
                else
                {
                    // In a merged block only the top-left cell carries the formatting, so a call
                    // addressing C4 inside a B3:D5 block writes to B3.
                    var rang1 = (Range)sheet.Cells[rang.Row, rang.Column];
                    rang1.Font.Bold = font.Bold;
                    rang1.Font.ColorIndex = font.ColorIndex;
                    rang1.Font.Italic = font.Italic;
                    rang1.Font.Size = font.Size;
                    rang1.Font.Strikethrough = font.Strikethrough;
                    rang1.Font.Underline = font.Underline;
                    rang1.Font.Name = font.Name;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// [0415]
        /// 设置字体的格式化 
        /// </summary>
        /// <param name="sheetName">表(sheet)的名称</param>
        /// <param name="cell">设置格式的单元格</param> 
        /// <param name="font">字体类</param>
        public bool SetCellFont(string sheetName, Cell cell, FontX font)
        {
            // Resolves the name to a sheet number through exb.Sheet and reuses the numbered
            // overload, including its false result on any error.
            return SetCellFont(exb.Sheet.GetSheetNum(sheetName), cell, font);
        }

        /// <summary>
        /// [0415]
        /// 设置字体的格式化 
        /// </summary>
        /// <param name="sheetCell">sheet页及单元格</param> 
        /// <param name="font">字体类</param>
        public bool SetCellFont(SheetCell sheetCell, FontX font)
        {
            // A null sheetCell gives false without touching Excel, the same result the numbered
            // overload returns on errors.
            if (sheetCell == null) return false;
            return SetCellFont(sheetCell.sheetNum, sheetCell.cell, font);
        }

        /// <summary>
        /// [0415]
        /// 根据单元格坐标获取该单元格的字体格式 
        /// </summary>
        /// <param name="sheetNum">sheet页号</param> 
        /// <param name="cell">查询格式的单元格</param> 
        public FontX GetCellFont(int sheetNum, Cell cell)
        {
            // There is no try/catch here, so a failing sheet lookup, COM call or cast throws to
            // the caller instead of yielding a default FontX.
            var aa = new FontX();
            var sheet = (Worksheet)wb.Worksheets[sheetNum];

            var rang = ((Range)sheet.Cells[cell.y, cell.x]).MergeArea;
            if (rang.Rows.Count == 1 && rang.Columns.Count == 1)
            {
                var init = (Range)sheet.Cells[cell.y, cell.x];
                // The Font properties come back as object, so each one is cast or converted to the
                // type of the matching FontX member.
                aa.Bold = (bool)init.Font.Bold;
                aa.ColorIndex = (ColorIndex)init.Font.ColorIndex;
                aa.Italic = (bool)init.Font.Italic;
                // Convert.ToInt32 rounds the point size to the nearest whole number, with halves
                // going to the even neighbour: 10.5 becomes 10 and 11.5 becomes 12.
                aa.Size = Convert.ToInt32(init.Font.Size);
                aa.Strikethrough = (bool)init.Font.Strikethrough;
                // Any underline style other than none, such as a double underline, reads back as
                // true.
                aa.Underline = Convert.ToInt32(init.Font.Underline) != (int)XlUnderlineStyle.xlUnderlineStyleNone;
                aa.Name = init.Font.Name.ToString();//字体必须强制转换成string类型
            }
            else
            {
                // The same top-left rule as in SetCellFont applies, so reading any cell of a
                // merged block returns the block's font.
                var init = (Range)sheet.Cells[rang.Row, rang.Column];
                aa.Bold = (bool)init.Font.Bold;
                aa.ColorIndex = (ColorIndex)init.Font.ColorIndex;
                aa.Italic = (bool)init.Font.Italic;
                aa.Size = Convert.ToInt32(init.Font.Size);
                aa.Strikethrough = (bool)init.Font.Strikethrough;
                aa.Underline = Convert.ToInt32(init.Font.Underline) != (int)XlUnderlineStyle.xlUnderlineStyleNone;
                aa.Name = init.Font.Name.ToString();//字体必须强制转换成string类型
            }
            return aa;
        }

        /// <summary>
        /// [0415]
        /// 根据单元格坐标获取该单元格的字体格式 
        /// </summary>
        /// <param name="sheetName">表名</param> 
        /// <param name="cell">查询格式的单元格</param> 
        public FontX GetCellFont(string sheetName, Cell cell)
        {
            // Resolves the name through exb.Sheet and forwards to the numbered overload.
            return GetCellFont(exb.Sheet.GetSheetNum(sheetName), cell);
        }

        /// <summary>
        /// [0415]
        /// 根据单元格坐标获取该单元格的字体格式 
        /// </summary>
        /// <param name="sheetCell">sheet页及单元格</param> 
        public FontX GetCellFont(SheetCell sheetCell)
        {
            // Unlike the SetCellFont overloads, there is no null check, so a null sheetCell throws
            // a NullReferenceException here.
            return GetCellFont(sheetCell.sheetNum, sheetCell.cell);
        }

        /// <summary>
        /// Unpacks the SheetCell into a sheet number and a Cell for the character-range read;
        /// starText and endText pass through unchanged.
        /// </summary>
        public FontX GetCellFont_(SheetCell sheetCell, int starText, int endText)
        {
            return GetCellFont_(sheetCell.sheetNum, sheetCell.cell, starText, endText);
        }

        /// <summary> 
        /// 根据单元格坐标获取该单元格的字体格式 
        /// </summary>
        /// <param name="sheetNum">sheet页号</param> 
        /// <param name="cell">查询格式的单元格</param> 
        /// <param name="starText"> 开始字符index</param>
        /// <param name="endText">结束字符index</param>
        public FontX GetCellFont_(int sheetNum, Cell cell, int starText, int endText)
        {
            FontX fontX = new FontX();
            Worksheet sheet = (Worksheet)wb.Worksheets[sheetNum];

            // rang only detects a merge; rang1 starts as the addressed cell and is replaced by the
            // block's top-left cell when the merge area is larger than 1x1.
            Range rang = ((Range)sheet.Cells[cell.y, cell.x]).MergeArea;
            Range rang1 = (Range)sheet.Cells[cell.y, cell.x];

            if (rang.Rows.Count != 1 || rang.Columns.Count != 1)//合并单元格时，只获取左上角单元格
            {
                rang1 = (Range)sheet.Cells[rang.Row, rang.Column];
            }
            // Characters takes (start, length), start 1-based, so this covers the characters
            // from starText up to but not including endText. For example, starText 3 and
            // endText 6 give positions 3 to 5. Each property re-reads the same span.
            fontX.Underline = Convert.ToInt32(rang1.Characters[starText, endText - starText].Font.Underline) != (int)XlUnderlineStyle.xlUnderlineStyleNone;
            fontX.Bold = (bool)rang1.Characters[starText, endText - starText].Font.Bold;
            fontX.Italic = (bool)rang1.Characters[starText, endText - starText].Font.Italic;
            fontX.Size = Convert.ToInt32(rang1.Characters[starText, endText - starText].Font.Size);
            fontX.Strikethrough = (bool)rang1.Characters[starText, endText - starText].Font.Strikethrough;
            // Name is cast straight to string here, whereas GetCellFont converts it with ToString.
            fontX.Name = (string)rang1.Characters[starText, endText - starText].Font.Name;
            fontX.ColorIndex = (ColorIndex)rang1.Characters[starText, endText - starText].Font.ColorIndex;
            // The result is a FontX like GetCellFont's, so it can be passed straight to the
            // character-range SetCellFont.
            return fontX;
        }

        /// <summary> 
        /// 根据单元格坐标设置该单元格的字体格式 
        /// </summary>
        /// <param name="sheetNum">sheet页号</param> 
        /// <param name="cell">设置格式的单元格</param> 
        /// <param name="starText"> 开始字符index</param>
        /// <param name="endText">结束字符index</param>
        /// <param name="fontX">字体格式类</param>
        public bool SetCellFont(int sheetNum, Cell cell, int starText, int endText, FontX fontX)
        {
            try
            {
                // Errors anywhere in this block end in the catch and a false result.
                Worksheet sheet = (Worksheet)wb.Worksheets[sheetNum];
                Range rang = ((Range)sheet.Cells[cell.y, cell.x]).MergeArea;
                if (rang.Rows.Count == 1 && rang.Columns.Count == 1)
                {
                    Range rang2 = (Range)sheet.Cells[cell.y, cell.x];
                    // The same (start, length) span as in GetCellFont_ applies, so the span
                    // written here is the same one GetCellFont_ reads for equal arguments.
                    rang2.Characters[starText, endText - starText].Font.Underline = fontX.Underline;
                    // Each property is set through a fresh Characters call; if one throws, the
                    // properties already set on the span remain.
                    rang2.Characters[starText, endText - starText].Font.Bold = fontX.Bold;
                    rang2.Characters[starText, endText - starText].Font.Italic = fontX.Italic;
                    rang2.Characters[starText, endText - starText].Font.Size = fontX.Size;
                    rang2.Characters[starText, endText - starText].Font.Strikethrough = fontX.Strikethrough;
                    rang2.Characters[starText, endText - starText].Font.Name = fontX.Name;
                    rang2.Characters[starText, endText - starText].Font.ColorIndex = fontX.ColorIndex;
                }
                else
                {
                    // For a merged block the span is taken from the text of the top-left cell, the
                    // same cell GetCellFont_ reads.
                    Range rang1 = (Range)sheet.Cells[rang.Row, rang.Column];
                    rang1.Characters[starText, endText - starText].Font.Underline = fontX.Underline;
                    rang1.Characters[starText, endText - starText].Font.Bold = fontX.Bold;
                    rang1.Characters[starText, endText - starText].Font.Italic = fontX.Italic;
                    rang1.Characters[starText, endText - starText].Font.Size = fontX.Size;
                    rang1.Characters[starText, endText - starText].Font.Strikethrough = fontX.Strikethrough;
                    rang1.Characters[starText, endText - starText].Font.Name = fontX.Name;
                    rang1.Characters[starText, endText - starText].Font.ColorIndex = fontX.ColorIndex;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary> 
        /// 根据单元格坐标设置该单元格的字体格式 
        /// </summary>
        /// <param name="sheetName">sheet名</param> 
        /// <param name="cell">设置格式的单元格</param> 
        /// <param name="starText"> 开始字符index</param>
        /// <param name="endText">结束字符index</param>
        /// <param name="fontX">字体格式类</param>
        public bool SetCellFont(string sheetName, Cell cell, int starText, int endText, FontX fontX)
        {
            // Resolves the name through exb.Sheet and forwards to the numbered character-range
            // overload.
            return SetCellFont(exb.Sheet.GetSheetNum(sheetName), cell, starText, endText, fontX);
        }

        /// <summary> 
        /// 根据单元格坐标设置该单元格的字体格式 
        /// </summary>
        /// <param name="sheetCell">sheet页及单元格</param> 
        /// <param name="starText"> 开始字符index</param>
        /// <param name="endText">结束字符index</param>
        /// <param name="fontX">字体格式类</param>
        public bool SetCellFont(SheetCell sheetCell, int starText, int endText, FontX fontX)
        {
            // A null sheetCell gives false before any Excel call, as in the whole-cell SheetCell
            // overload.
            if (sheetCell == null) return false;
            return SetCellFont(sheetCell.sheetNum, sheetCell.cell, starText, endText, fontX);
        }
    }
}
