/*
 * Exposes script-facing cell operations on the workbook held by an NxOp instance: writing,
 * reading, find-and-replace, merging, copying, auto-fitting row height and column width, placing
 * images, QR codes and barcodes, and converting between column numbers and letters. Most methods
 * follow one path. They pack the sheet (a name or an index), the column (letters or a number) and
 * the row into a SheetCellPar, ask xls.cell.GetCell for the cell object with both flags true, and
 * return false or null if none comes back; otherwise a CellObj method does the work. Each cell
 * operation has one overload for every combination of string or int sheet and column, and images
 * have that set twice, once for a file path and once for a Bitmap. Within one operation the
 * overloads differ only in which SheetCellPar constructor they reach. The merge methods hand the
 * position straight to xls.cell without fetching a cell, and the two conversion helpers at the end
 * use no instance state at all.
 */
namespace Sky.Script
{
    /// <summary>
    /// Holds no data of its own besides xls. One instance can serve any number of sheets, because
    /// every call names its sheet instead of fixing it at construction.
    /// </summary>
    public class CellCn
    {
        /// <summary>
        /// The workbook wrapper that every cell method reaches through its cell member. The
        /// constructor sets it once, and nothing in this class reassigns it.
        /// </summary>
        NxOp xls;
        public CellCn(NxOp xls)
        {
            // No null check is made here, so a null NxOp only shows up when a method first
            // dereferences xls.cell, which throws NullReferenceException.
            this.xls = xls;
        }
        #region 写入值

        /// <summary>
        /// 单元格写入值
        /// <para>写入文本</para>
        /// <para>写入公式</para>
        /// <para>写入数值</para>
        /// 也可以写入图片。2进制流
        /// <para>写入文本带格式的规则参考大富翁。例如：示例{0}</para>
        /// <para>注意：没有空格。特别注意。以避免错误</para> 
        /// </summary> 
        /// <param name="sheet">sheet名称或索引值</param>
        /// <param name="Column">单元格列</param>
        /// <param name="Row">单元格行</param> 
        /// <param name="value">写入值或对象</param>
        /// <returns></returns>
        public bool 写(int sheet, string Column,int Row,object value)
        {
            // Sheet index, column letters and row become one position object. How a column string
            // such as "B" or an int column is mapped to a cell is decided inside SheetCellPar, not
            // in this class.
            var pos = new SheetCellPar(sheet, Column, Row);

            

            // Every method in this class calls GetCell with both flags set to true. The result is
            // null-checked below, so a position that GetCell cannot resolve ends in a false return
            // rather than a call on a null object.
            var o = (CellObj)xls.cell.GetCell(pos, true, true);
            if (o == null)
                return false;

            // A null value is replaced by an empty string before SetValue runs, so writing null
            // leaves the cell holding empty text instead of passing null on to CellObj.
            if (value == null)
                value = "";
            // SetValue receives the raw object. Whether it is stored as text, number, formula or
            // picture is settled by CellObj, not by which overload the caller picked.
            o.SetValue(value);
            // True only means a cell object was obtained and SetValue came back without throwing;
            // the stored value is not checked afterwards.
            return true;
        }

        /// <summary>
        /// Same three steps as the overload above. Only the column arrives as a number, which
        /// selects the int-column SheetCellPar constructor.
        /// </summary>
        public bool 写(int sheet, int Column, int Row, object value)
        {
            var pos = new SheetCellPar(sheet, Column, Row);
             

            var o = (CellObj)xls.cell.GetCell(pos, true, true);
            if (o == null)
                return false;

            if (value == null)
                value = "";
            o.SetValue(value);
            return true;
        }
        /// <summary>
        /// The sheet is passed by name here instead of by index; otherwise the fetch, the
        /// null-to-empty rule and the result are the same as the int-sheet overloads.
        /// </summary>
        public bool 写(string sheet, string Column, int Row, object value)
        {
            var pos = new SheetCellPar(sheet, Column, Row);
             

            var o = (CellObj)xls.cell.GetCell(pos, true, true);
            if (o == null)
                return false;

            if (value == null)
                value = "";
            o.SetValue(value);
            return true;
        }
        /// <summary>
        /// Name-sheet and numeric-column variant of the write. A null value still becomes an empty
        /// string, and a missing cell still gives false.
        /// </summary>
        public bool 写(string sheet, int Column, int Row, object value)
        {
            var pos = new SheetCellPar(sheet, Column, Row);
            

            var o = (CellObj)xls.cell.GetCell(pos, true, true);
            if (o == null)
                return false;

            if (value == null)
                value = "";
            o.SetValue(value);
            return true;
        }
        #endregion

        #region 获取值

        /// <summary>
        /// 读单元格值
        /// </summary>
        /// <param name="sheet">工作表：sheet名称或索引值</param>
        /// <param name="Column">列号</param>
        /// <param name="Row">行数</param>
        /// <returns></returns>
        public string 读(string sheet, string Column, int Row)
        {
            // The read path mirrors the write path: the same position build and the same GetCell
            // flags, so a read reaches the cell object the same way a write does.
            var pos = new SheetCellPar(sheet, Column, Row);
            var o = (CellObj)xls.cell.GetCell(pos, true, true);

            // Null is returned only when no cell object comes back. A cell that exists but holds
            // nothing yields its own Value, so callers can tell a failed lookup from an empty cell
            // by testing for null.
            if (o == null)
                return null;

            // The result is always the string that CellObj exposes as Value, so a number written
            // through the write overloads is read back as text.
            return o.Value;
        }

        /// <summary>
        /// Numeric-column read on a named sheet. It has the same null-on-missing rule as the other
        /// read overloads.
        /// </summary>
        public string 读(string sheet, int Column, int Row)
        {
            var pos = new SheetCellPar(sheet, Column, Row);
            var o = xls.cell.GetCell(pos, true, true);

            if (o == null)
                return null;

            return o.Value;
        }
        /// <summary>
        /// Indexed sheet with column letters. The result is the cell's Value string, or null when
        /// GetCell returns nothing.
        /// </summary>
        public string 读(int sheet, string Column, int Row)
        {
            var pos = new SheetCellPar(sheet, Column, Row);
             
            var o = (CellObj)xls.cell.GetCell(pos, true, true); 
            if (o == null)
                return null;

            return o.Value;
        }
        /// <summary>
        /// Both sheet and column are numbers here; everything else matches the other read
        /// overloads.
        /// </summary>
        public string 读(int sheet, int Column, int Row)
        {
            var pos = new SheetCellPar(sheet, Column, Row);
              
            var o = (CellObj)xls.cell.GetCell(pos, true, true);
            if (o == null)
                return null;

            return o.Value;
        }
        #endregion

        #region 替换值
        /// <summary>
        /// 查找与替换 
        /// </summary>
        /// <param name="sheet">sheet名称或索引值</param>
        /// <param name="Column">列名或列号</param>
        /// <param name="Row">行数</param>
        /// <param name="codeValue">被替换的值</param>
        /// <param name="newValue">新值</param>
        /// <returns></returns>
        public bool 替换(int sheet, string Column, int Row, object codeValue, object newValue)
        {
            // Replacement acts on the single cell at this position only, not on a range or a whole
            // sheet.
            var pos = new SheetCellPar(sheet, Column, Row);
             
            var o = xls.cell.GetCell(pos, true, true);
            if (o == null)
                return false;
            // A null search text or a null replacement each defaults to an empty string. Both are
            // then turned into text with ToString, so a number 12 is searched for as the text
            // "12".
            if (codeValue == null)
                codeValue = "";
            if (newValue == null)
                newValue = "";
            // ReplaceRich gets the old text, the new text and an empty third argument. Every
            // replace overload passes that same empty string.
            o.ReplaceRich(codeValue.ToString(), newValue.ToString(), "");
            // True is returned whether or not the old text was found, because nothing ReplaceRich
            // does is inspected here.
            return true;
        }
        /// <summary>
        /// Numeric sheet and column. Nulls become empty strings and both values go through
        /// ToString, as above.
        /// </summary>
        public bool 替换(int sheet, int Column, int Row, object codeValue, object newValue)
        {
            var pos = new SheetCellPar(sheet, Column, Row);
             
            var o = (CellObj)xls.cell.GetCell(pos, true, true);
            if (o == null)
                return false;
            if (codeValue == null)
                codeValue = "";
            if (newValue == null)
                newValue = "";
            o.ReplaceRich(codeValue.ToString(), newValue.ToString(), "");
            return true;
        }
        /// <summary>
        /// Named sheet with column letters. It returns false only when no cell object is found.
        /// </summary>
        public bool 替换(string sheet, string Column, int Row, object codeValue, object newValue)
        {
            var pos = new SheetCellPar(sheet, Column, Row); 
            var o = xls.cell.GetCell(pos, true, true);
            if (o == null)
                return false;
            if (codeValue == null)
                codeValue = "";
            if (newValue == null)
                newValue = "";
            o.ReplaceRich(codeValue.ToString(), newValue.ToString(), "");
            return true;
        }
        /// <summary>
        /// Named sheet with a numeric column; the replacement rules match the other three
        /// overloads.
        /// </summary>
        public bool 替换(string sheet, int Column, int Row, object codeValue, object newValue)
        {
            var pos = new SheetCellPar(sheet, Column, Row);
            var o = (CellObj)xls.cell.GetCell(pos, true, true);
            if (o == null)
                return false;
            if (codeValue == null)
                codeValue = "";
            if (newValue == null)
                newValue = "";
            o.ReplaceRich(codeValue.ToString(), newValue.ToString(), "");
            return true;
        }
        #endregion

        #region 合并
        /// <summary>
        /// 合并单元格
        /// <para>ColumnMergerNumber列数，RowMergerNumber行数，扩展列和行</para>
        /// </summary>
        /// <param name="sheet">指定工作表：sheet名称或索引值</param>
        /// <param name="Column">指定列名或列号</param>
        /// <param name="Row">指定行数</param>
        /// <param name="ColumnMergerNumber">列数 2代表合并2列，3代表合并3列</param>
        /// <param name="RowMergerNumber">行数  2代表合并2行，3代表合并3行</param>
        /// <returns>返回普通终止代码0，错误返回-1</returns> 
        public int 合并(int sheet, string Column, int Row, int ColumnMergerNumber, int RowMergerNumber)
        {
            // The five-argument SheetCellPar constructor carries the span counts along with the
            // start position. Read as the summary describes, column "B", row 2 with counts 3 and 2
            // would cover columns B to D and rows 2 to 3, with the start cell counted in each
            // span.
            var sp = new SheetCellPar(sheet, Column, Row, ColumnMergerNumber, RowMergerNumber);
            // The int code from MergerCell is passed back unchanged. No cell is fetched first, so
            // all success or error reporting comes from xls.cell.
            return xls.cell.MergerCell(sp);
        }

        /// <summary>
        /// 合并单元格
        /// <para>ColumnMergerNumber列数，RowMergerNumber行数，扩展列和行</para>
        /// </summary>
        /// <param name="sheet">指定工作表：sheet名称或索引值</param>
        /// <param name="Column">指定列名或列号</param>
        /// <param name="Row">指定行数</param>
        /// <param name="ColumnMergerNumber">列数 2代表合并2列，3代表合并3列</param>
        /// <param name="RowMergerNumber">行数  2代表合并2行，3代表合并3行</param>
        /// <returns>返回普通终止代码0，错误返回-1</returns> 
        public int 合并(int sheet, int Column, int Row, int ColumnMergerNumber, int RowMergerNumber)
        {
            // Numeric-column form of the merge. The spans travel inside SheetCellPar in the same
            // way.
            var sp = new SheetCellPar(sheet, Column, Row, ColumnMergerNumber, RowMergerNumber);
            return xls.cell.MergerCell(sp);
        }
        /// <summary>
        /// 合并单元格
        /// <para>ColumnMergerNumber列数，RowMergerNumber行数，扩展列和行</para>
        /// </summary>
        /// <param name="sheet">指定工作表：sheet名称或索引值</param>
        /// <param name="Column">指定列名或列号</param>
        /// <param name="Row">指定行数</param>
        /// <param name="ColumnMergerNumber">列数 2代表合并2列，3代表合并3列</param>
        /// <param name="RowMergerNumber">行数  2代表合并2行，3代表合并3行</param>
        /// <returns>返回普通终止代码0，错误返回-1</returns> 
        public int 合并(string sheet, string Column, int Row, int ColumnMergerNumber, int RowMergerNumber)
        {
            // Named sheet with column letters. The return code comes straight from MergerCell.
            var sp = new SheetCellPar(sheet, Column, Row, ColumnMergerNumber, RowMergerNumber);
            return xls.cell.MergerCell(sp);
        }
        /// <summary>
        /// 合并单元格
        /// <para>ColumnMergerNumber列数，RowMergerNumber行数，扩展列和行</para>
        /// </summary>
        /// <param name="sheet">指定工作表：sheet名称或索引值</param>
        /// <param name="Column">指定列名或列号</param>
        /// <param name="Row">指定行数</param>
        /// <param name="ColumnMergerNumber">列数 2代表合并2列，3代表合并3列</param>
        /// <param name="RowMergerNumber">行数  2代表合并2行，3代表合并3行</param>
        /// <returns>返回普通终止代码0，错误返回-1</returns> 
        public int 合并(string sheet, int Column, int Row, int ColumnMergerNumber, int RowMergerNumber)
        {
            // Named sheet with a numeric column. Like every merge overload, this one has no early
            // exit of its own.
            var sp = new SheetCellPar(sheet, Column, Row, ColumnMergerNumber, RowMergerNumber);
            return xls.cell.MergerCell(sp);
        }
        /// <summary>
        /// 取消合并单元格
        /// </summary>
        /// <param name="sheet">指定工作表：sheet名称或索引值</param>
        /// <param name="Column">指定列名或列号</param>
        /// <param name="Row">指定行数</param>
        /// <returns>成功返回 True，否则返回 False</returns>
        public bool 取消合并(int sheet, string Column, int Row)
        {
            var pos = new SheetCellPar(sheet, Column, Row);
             

            // The whole result is the bool that CanMergerCell reports for this position; no other
            // call is made on the area here.
            return xls.cell.CanMergerCell(pos);
        }
        /// <summary>
        /// 取消合并单元格
        /// </summary>
        /// <param name="sheet">指定工作表：sheet名称或索引值</param>
        /// <param name="Column">指定列名或列号</param>
        /// <param name="Row">指定行数</param>
        /// <returns>成功返回 True，否则返回 False</returns>
        public bool 取消合并(int sheet, int Column, int Row)
        {
            var pos = new SheetCellPar(sheet, Column, Row);
             
            // Numeric sheet and column. The result is CanMergerCell's answer and nothing else.
            return xls.cell.CanMergerCell(pos);
        }
        /// <summary>
        /// 取消合并单元格
        /// </summary>
        /// <param name="sheet">指定工作表：sheet名称或索引值</param>
        /// <param name="Column">指定列名或列号</param>
        /// <param name="Row">指定行数</param>
        /// <returns>成功返回 True，否则返回 False</returns>
        public bool 取消合并(string sheet, string Column, int Row)
        {
            var pos = new SheetCellPar(sheet, Column, Row);
             

            // Named sheet with column letters; again only CanMergerCell is consulted.
            return xls.cell.CanMergerCell(pos);
        }
        /// <summary>
        /// 取消合并单元格
        /// </summary>
        /// <param name="sheet">指定工作表：sheet名称或索引值</param>
        /// <param name="Column">指定列名或列号</param>
        /// <param name="Row">指定行数</param>
        /// <returns>成功返回 True，否则返回 False</returns>
        public bool 取消合并(string sheet, int Column, int Row)
        {
            var pos = new SheetCellPar(sheet, Column, Row);
             

            // Named sheet with a numeric column. It follows the same single call as the other
            // three.
            return xls.cell.CanMergerCell(pos);
        }
        #endregion
        #region 复制

        /// <summary>
        /// 复制单元格，0对应列表下表为A列
        /// <para>注意：使用该方法复制大量单元格式，速度比通过大表复制快多倍</para>
        /// 注意：不是复制公式，而是复制单元格值。
        /// </summary>
        /// <param name="codeSheet">被复制的工作表：sheet名称或索引值</param>
        /// <param name="codeColumn">被复制的列</param>
        /// <param name="codeRow">被复制的行</param>
        /// <param name="newSheet">复制到的工作表：sheet名称或索引值</param>
        /// <param name="newColumn">复制到的列</param>
        /// <param name="newRow">复制到的行</param>
        /// <returns></returns>
        public bool 复制(int codeSheet, int codeColumn, int codeRow, int newSheet, int newColumn, int newRow)
        {
            // The source position comes from the code arguments and the target from the new
            // arguments. Within one overload both sheets share a type, so both must be given as
            // indexes or both as names.
            var p_code = new SheetCellPar(codeSheet, codeColumn, codeRow);
            var p_new = new SheetCellPar(newSheet, newColumn, newRow);
            // Only the source cell is fetched and null-checked. The target position goes to Copy
            // unresolved, so a bad target is not turned into a false return by this method.
            var temp = xls.cell.GetCell(p_code, true, true);
            if (temp == null)
                return false;

            // The three flags are fixed at false, true, true in every copy overload. Nothing from
            // Copy is checked, so true means only that the source cell was found.
            temp.Copy(p_new, false, true, true);
            return true;
        }

        /// <summary>
        /// 复制单元格，指定a可以对应列表数字为A1
        /// <para>注意：使用该方法复制大量单元格式，速度比通过大表复制快多倍</para>
        /// 注意：不是复制公式，而是复制单元格值。
        /// </summary>
        /// <param name="codeSheet">被复制的工作表：sheet名称或索引值</param>
        /// <param name="codeColumn">被复制的列</param>
        /// <param name="codeRow">被复制的行</param>
        /// <param name="newSheet">复制到的工作表：sheet名称或索引值</param>
        /// <param name="newColumn">复制到的列</param>
        /// <param name="newRow">复制到的行</param>
        /// <returns></returns>
        public bool 复制(int codeSheet, string codeColumn, int codeRow, int newSheet, string newColumn, int newRow)
        {
            // Letter columns with indexed sheets. The source cell must exist, or the method
            // returns false before Copy runs.
            var p_code = new SheetCellPar(codeSheet, codeColumn, codeRow);
            var p_new = new SheetCellPar(newSheet, newColumn, newRow);
            var temp = (CellObj)xls.cell.GetCell(p_code, true, true);
            if (temp == null)
                return false;

            temp.Copy(p_new, false, true, true);
            return true;
        }
        /// <summary>
        /// 复制单元格，0对应列表下表为A列
        /// <para>注意：使用该方法复制大量单元格式，速度比通过大表复制快多倍</para>
        /// 注意：不是复制公式，而是复制单元格值。
        /// </summary>
        /// <param name="codeSheet">被复制的工作表：sheet名称或索引值</param>
        /// <param name="codeColumn">被复制的列</param>
        /// <param name="codeRow">被复制的行</param>
        /// <param name="newSheet">复制到的工作表：sheet名称或索引值</param>
        /// <param name="newColumn">复制到的列</param>
        /// <param name="newRow">复制到的行</param>
        /// <returns></returns>
        public bool 复制(string codeSheet, int codeColumn, int codeRow, string newSheet, int newColumn, int newRow)
        {
            // Named sheets with numeric columns; the same fixed Copy flags apply.
            var p_code = new SheetCellPar(codeSheet, codeColumn, codeRow);
            var p_new = new SheetCellPar(newSheet, newColumn, newRow);
            var temp = (CellObj)xls.cell.GetCell(p_code, true, true);
            if (temp == null)
                return false;

            temp.Copy(p_new, false, true, true);
            return true;
        }
        /// <summary>
        /// 复制单元格，指定列A可以对应列表数字为A1
        /// <para>注意：使用该方法复制大量单元格式，速度比通过大表复制快多倍</para>
        /// 注意：不是复制公式，而是复制单元格值。
        /// </summary>
        /// <param name="codeSheet">被复制的工作表：sheet名称或索引值</param>
        /// <param name="codeColumn">被复制的列</param>
        /// <param name="codeRow">被复制的行</param>
        /// <param name="newSheet">复制到的工作表：sheet名称或索引值</param>
        /// <param name="newColumn">复制到的列</param>
        /// <param name="newRow">复制到的行</param>
        /// <returns></returns>
        public bool 复制(string codeSheet, string codeColumn, int codeRow, string newSheet, string newColumn, int newRow)
        {
            // Named sheets with column letters. The source is fetched, the target is passed to
            // Copy as a position.
            var p_code = new SheetCellPar(codeSheet, codeColumn, codeRow);
            var p_new = new SheetCellPar(newSheet, newColumn, newRow);
            var temp = (CellObj)xls.cell.GetCell(p_code, true, true);
            if (temp == null)
                return false;

            temp.Copy(p_new, false, true, true);
            return true;
        }
        #endregion
    
        #region 行高列宽

        /// <summary>
        /// 设置行高与实际内容对齐
        /// </summary>
        /// <param name="sheet">sheet名称或索引就值</param>
        /// <param name="Column">列对应列表数字为A1</param>
        /// <param name="Row">行数</param>
        /// <param name="Offset">行高偏移量。调整自动效果微调值</param>
        /// <param name="isForcibly">true强制列宽自动调整为一行。false只能减少列宽，不能扩大列宽</param>
        /// <returns></returns>
        public bool 自动行高(int sheet, int Column, int Row, double Offset = 0, bool isForcibly = false)
        {           
            // Offset and isForcibly reach SetAutoHeight unchanged. With the defaults, a call that
            // leaves them out passes 0 and false.
            var pos = new SheetCellPar(sheet, Column, Row);
             
            var o = xls.cell.GetCell(pos, true, true);
            if (o == null)
                return false;

            // The column argument still matters: it picks which cell object SetAutoHeight is
            // called on.
            o.SetAutoHeight(Offset, isForcibly);
            return true;
        }
        /// <summary>
        /// 设置行高与实际内容对齐
        /// </summary>
        /// <param name="sheet">sheet名称或索引就值</param>
        /// <param name="Column">列对应列指定列A</param>
        /// <param name="Row">行数</param>
        /// <param name="Offset">行高偏移量。调整自动效果微调值</param>
        /// <param name="isForcibly">true强制列宽自动调整为一行。false只能减少列宽，不能扩大列宽</param>
        /// <returns></returns>
        public bool 自动行高(int sheet, string Column, int Row, double Offset = 0, bool isForcibly = false)
        {
             
            // Letter-column variant. A missing cell gives false, and otherwise the row adjustment
            // is left to CellObj.
            var pos = new SheetCellPar(sheet, Column, Row);
            var o = (CellObj)xls.cell.GetCell(pos, true, true);
            if (o == null)
                return false;
            o.SetAutoHeight(Offset, isForcibly);
            return true;
        }
        /// <summary>
        /// 设置行高与实际内容对齐
        /// </summary>
        /// <param name="sheet">sheet名称</param>
        /// <param name="Column">列对应列表数字为A1</param>
        /// <param name="Row">行数</param>
        /// <param name="Offset">行高偏移量。调整自动效果微调值</param>
        /// <param name="isForcibly">true强制列宽自动调整为一行。false只能减少列宽，不能扩大列宽</param>
        /// <returns></returns>
        public bool 自动行高(string sheet, int Column, int Row, double Offset = 0, bool isForcibly = false)
        {           
            // Named sheet with a numeric column. It uses the same default Offset of 0 and
            // isForcibly of false.
            var pos = new SheetCellPar(sheet, Column, Row);
            var o = xls.cell.GetCell(pos, true, true);
            if (o == null)
                return false;

            o.SetAutoHeight(Offset, isForcibly);
            return true;
        }
        /// <summary>
        /// 设置行高与实际内容对齐
        /// </summary>
        /// <param name="sheet">sheet名称</param>
        /// <param name="Column">列对应列指定列A</param>
        /// <param name="Row">行数</param>
        /// <param name="Offset">行高偏移量。调整自动效果微调值</param>
        /// <param name="isForcibly">true强制列宽自动调整为一行。false只能减少列宽，不能扩大列宽</param>
        /// <returns></returns>
        public bool 自动行高(string sheet, string Column, int Row, double Offset = 0, bool isForcibly = false)
        {          
            // Named sheet with column letters; the arguments are forwarded as given.
            var pos = new SheetCellPar(sheet, Column, Row);
             
            var o = (CellObj)xls.cell.GetCell(pos, true, true);
            if (o == null)
                return false;

            o.SetAutoHeight(Offset, isForcibly);
            return true;
        }



        /// <summary>
        /// 设置列宽与实际内容对齐
        /// </summary>
        /// <param name="sheet">sheet名称或索引值</param>
        /// <param name="Column">列对应列表数字为A1</param>
        /// <param name="Row">行数</param>
        /// <param name="Offset">行高偏移量。调整自动效果微调值</param>
        /// <param name="isForcibly">true强制列宽自动调整为一行。false只能减少列宽，不能扩大列宽</param>
        /// <returns></returns>
        public bool 自动列宽(int sheet, int Column, int Row, double Offset = 0, bool isForcibly = false)
        {
            // Width counterpart of the auto-height methods. The same position and null check
            // apply, but SetAutoWidth receives Offset and isForcibly.
            var pos = new SheetCellPar(sheet, Column, Row);
             
            var o = xls.cell.GetCell(pos, true, true);
            if (o == null)
                return false;

            // The row argument picks the cell whose SetAutoWidth is called, even though the change
            // concerns a column.
            o.SetAutoWidth(Offset, isForcibly);
            return true;
        }
        /// <summary>
        /// 设置列宽与实际内容对齐
        /// </summary>
        /// <param name="sheet">sheet名称或索引值</param>
        /// <param name="Column">列对应列指定列A</param>
        /// <param name="Row">行数</param>
        /// <param name="Offset">行高偏移量。调整自动效果微调值</param>
        /// <param name="isForcibly">true强制列宽自动调整为一行。false只能减少列宽，不能扩大列宽</param>
        /// <returns></returns>
        public bool 自动列宽(int sheet, string Column, int Row, double Offset = 0, bool isForcibly = false)
        {
             
            // Letter-column width variant. It returns false only when GetCell gives no cell.
            var pos = new SheetCellPar(sheet, Column, Row);
            var o = (CellObj)xls.cell.GetCell(pos, true, true);
            if (o == null)
                return false;

            o.SetAutoWidth(Offset, isForcibly);
            return true;
        }
        /// <summary>
        /// 设置列宽与实际内容对齐
        /// </summary>
        /// <param name="sheet">sheet名称</param>
        /// <param name="Column">列对应列表数字为A1</param>
        /// <param name="Row">行数</param>
        /// <param name="Offset">行高偏移量。调整自动效果微调值</param>
        /// <param name="isForcibly">true强制列宽自动调整为一行。false只能减少列宽，不能扩大列宽</param>
        /// <returns></returns>
        public bool 自动列宽(string sheet, int Column, int Row, double Offset = 0, bool isForcibly = false)
        {
            // Named sheet with a numeric column. The defaults 0 and false are used when the caller
            // omits them.
            var pos = new SheetCellPar(sheet, Column, Row);
             
            var o = xls.cell.GetCell(pos, true, true);
            if (o == null)
                return false;

            o.SetAutoWidth(Offset, isForcibly);
            return true;
        }
        /// <summary>
        /// 设置列宽与实际内容对齐
        /// </summary>
        /// <param name="sheet">sheet名称</param>
        /// <param name="Column">列对应列指定列A</param>
        /// <param name="Row">行数</param>
        /// <param name="Offset">行高偏移量。调整自动效果微调值</param>
        /// <param name="isForcibly">true强制列宽自动调整为一行。false只能减少列宽，不能扩大列宽</param>
        /// <returns></returns>
        public bool 自动列宽(string sheet, string Column, int Row, double Offset = 0, bool isForcibly = false)
        {
             
            // Named sheet with column letters; the arguments are forwarded unchanged.
            var pos = new SheetCellPar(sheet, Column, Row);
            var o = (CellObj)xls.cell.GetCell(pos, true, true);
            if (o == null)
                return false;

            o.SetAutoWidth(Offset, isForcibly);
            return true;
        }
        #endregion

        #region 插入图片,二维码，条形码

        /// <summary>
        /// 单元格插入图片
        /// </summary>
        /// <param name="sheet">工作表：sheet名称或索引值</param>
        /// <param name="Column">指定列名或列号</param>
        /// <param name="Row">指定行数</param>
        /// <param name="file">图片名称，支持相对路径和绝对路径，相对路径相对当前xls存放路径。</param>
        public bool 图片(int sheet, int Column, int Row, string file)
        {
            // The file string goes to SetValueImage as is. Resolving a relative path, loading the
            // file and any failure to read it all happen inside CellObj, and true is returned once
            // that call comes back.
            var pos = new SheetCellPar(sheet, Column, Row);
             
            var o = (CellObj)xls.cell.GetCell(pos, true, true);
            if (o == null)
                return false;

            o.SetValueImage(file);
            return true;
        }
        /// <summary>
        /// 单元格插入图片
        /// </summary>
        /// <param name="sheet">工作表：sheet名称或索引值</param>
        /// <param name="Column">指定列名或列号</param>
        /// <param name="Row">指定行数</param>
        /// <param name="file">图片名称，支持相对路径和绝对路径，相对路径相对当前xls存放路径。</param>
        public bool 图片(int sheet, string Column, int Row, string file)
        {
             
            // Letter-column variant of the file-path image insert.
            var pos = new SheetCellPar(sheet, Column, Row);
            var o = (CellObj)xls.cell.GetCell(pos, true, true);
            if (o == null)
                return false;

            o.SetValueImage(file);
            return true;
        }
        /// <summary>
        /// 单元格插入图片
        /// </summary>
        /// <param name="sheet">工作表：sheet名称或索引值</param>
        /// <param name="Column">指定列名或列号</param>
        /// <param name="Row">指定行数</param>
        /// <param name="file">图片名称，支持相对路径和绝对路径，相对路径相对当前xls存放路径。</param>
        public bool 图片(string sheet, int Column, int Row, string file)
        {
             
            // Named sheet with a numeric column. The path is passed through untouched.
            var pos = new SheetCellPar(sheet, Column, Row);
            var o = xls.cell.GetCell(pos, true, true);
            if (o == null)
                return false;

            o.SetValueImage(file);
            return true;
        }
        /// <summary>
        /// 单元格插入图片
        /// </summary>
        /// <param name="sheet">工作表：sheet名称或索引值</param>
        /// <param name="Column">指定列名或列号</param>
        /// <param name="Row">指定行数</param>
        /// <param name="file">图片名称，支持相对路径和绝对路径，相对路径相对当前xls存放路径。</param>
        public bool 图片(string sheet, string Column, int Row, string file)
        {
             
            // Named sheet with column letters. It returns false only when no cell object is found.
            var pos = new SheetCellPar(sheet, Column, Row);
            var o = (CellObj)xls.cell.GetCell(pos, true, true);
            if (o == null)
                return false;

            o.SetValueImage(file);
            return true;
        }
        /// <summary>
        /// 单元格插入图片
        /// </summary>
        /// <param name="sheet">工作表：sheet名称或索引值</param>
        /// <param name="Column">指定列名或列号</param>
        /// <param name="Row">指定行数</param>
        /// <param name="bitmap">图片 Bitmap类型</param>
        public bool 图片(int sheet, int Column, int Row, System.Drawing.Bitmap bitmap)
        {
             
            // Bitmap overloads pass the caller's Bitmap object to SetValueImage. This method
            // neither disposes it nor copies it, so the caller still holds the object afterwards.
            var pos = new SheetCellPar(sheet, Column, Row);
            var o = (CellObj)xls.cell.GetCell(pos, true, true);
            if (o == null)
                return false;

            o.SetValueImage(bitmap);
            return true;
        }
        /// <summary>
        /// 单元格插入图片
        /// </summary>
        /// <param name="sheet">工作表：sheet名称或索引值</param>
        /// <param name="Column">指定列名或列号</param>
        /// <param name="Row">指定行数</param>
        /// <param name="bitmap">图片 Bitmap类型</param>
        public bool 图片(int sheet, string Column, int Row, System.Drawing.Bitmap bitmap)
        {
             
            // Letter-column Bitmap variant, with the same null check before SetValueImage.
            var pos = new SheetCellPar(sheet, Column, Row);
            var o = (CellObj)xls.cell.GetCell(pos, true, true);
            if (o == null)
                return false;

            o.SetValueImage(bitmap);
            return true;
        }
        /// <summary>
        /// 单元格插入图片
        /// </summary>
        /// <param name="sheet">工作表：sheet名称或索引值</param>
        /// <param name="Column">指定列名或列号</param>
        /// <param name="Row">指定行数</param>
        /// <param name="bitmap">图片 Bitmap类型</param>
        public bool 图片(string sheet, int Column, int Row, System.Drawing.Bitmap bitmap)
        {
            
            // Named sheet with a numeric column; the Bitmap is forwarded directly.
            var pos = new SheetCellPar(sheet, Column, Row);
            var o = xls.cell.GetCell(pos, true, true);
            if (o == null)
                return false;

            o.SetValueImage(bitmap);
            return true;
        }
        /// <summary>
        /// 单元格插入图片
        /// </summary>
        /// <param name="sheet">工作表：sheet名称或索引值</param>
        /// <param name="Column">指定列名或列号</param>
        /// <param name="Row">指定行数</param>
        /// <param name="bitmap">图片 Bitmap类型</param>
        public bool 图片(string sheet, string Column, int Row, System.Drawing.Bitmap bitmap)
        {
            
            // Named sheet with column letters. It returns true once SetValueImage returns.
            var pos = new SheetCellPar(sheet, Column, Row);
            var o = (CellObj)xls.cell.GetCell(pos, true, true);
            if (o == null)
                return false;

            o.SetValueImage(bitmap);
            return true;
        }

        /// <summary>
        /// 生成二维码
        /// <para>支持格式：utf-8和URL</para>
        /// </summary>
        /// <param name="sheet">指定工作表：sheet名称或索引值</param>
        /// <param name="Column">指定列名或列号</param>
        /// <param name="Row">>指定行数</param>
        /// <param name="txt">文本信息或URL信息</param>
        /// <returns></returns>
        public bool 二维码(int sheet, int Column, int Row, string txt)
        {
             
            // The cell must be fetched before the code image is made, because CreateQuickMark is
            // called on that cell object. This ordering is why the null check comes before
            // generation.
            var pos = new SheetCellPar(sheet, Column, Row);
            var o = (CellObj)xls.cell.GetCell(pos, true, true);
            if (o == null)
                return false;

            // CreateQuickMark receives the text and the fixed argument 512, and its result is
            // written into the same cell through SetValueImage.
            o.SetValueImage(o.CreateQuickMark(txt, 512));
            return true;
        }
        /// <summary>
        /// 生成二维码
        /// <para>支持格式：utf-8和URL</para>
        /// </summary>
        /// <param name="sheet">指定工作表：sheet名称或索引值</param>
        /// <param name="Column">指定列名或列号</param>
        /// <param name="Row">>指定行数</param>
        /// <param name="txt">文本信息或URL信息</param>
        /// <returns></returns>
        public bool 二维码(int sheet, string Column, int Row, string txt)
        {
            
            // Letter-column QR variant, with the same fixed 512 argument.
            var pos = new SheetCellPar(sheet, Column, Row);
            var o = (CellObj)xls.cell.GetCell(pos, true, true);
            if (o == null)
                return false;

            o.SetValueImage(o.CreateQuickMark(txt, 512));
            return true;
        }
        /// <summary>
        /// 生成二维码
        /// <para>支持格式：utf-8和URL</para>
        /// </summary>
        /// <param name="sheet">指定工作表：sheet名称或索引值</param>
        /// <param name="Column">指定列名或列号</param>
        /// <param name="Row">>指定行数</param>
        /// <param name="txt">文本信息或URL信息</param>
        /// <returns></returns>
        public bool 二维码(string sheet, int Column, int Row, string txt)
        {
            
            // Named sheet with a numeric column. It generates on the fetched cell and then stores
            // the image there.
            var pos = new SheetCellPar(sheet, Column, Row);
            var o = (CellObj)xls.cell.GetCell(pos, true, true);
            if (o == null)
                return false;

            o.SetValueImage(o.CreateQuickMark(txt, 512));
            return true;
        }
        /// <summary>
        /// 生成二维码
        /// <para>支持格式：utf-8和URL</para>
        /// </summary>
        /// <param name="sheet">指定工作表：sheet名称或索引值</param>
        /// <param name="Column">指定列名或列号</param>
        /// <param name="Row">>指定行数</param>
        /// <param name="txt">文本信息或URL信息</param>
        /// <returns></returns>
        public bool 二维码(string sheet, string Column, int Row, string txt)
        {
             
            // Named sheet with column letters. It returns false if no cell object comes back,
            // before anything is generated.
            var pos = new SheetCellPar(sheet, Column, Row);
            var o = (CellObj)xls.cell.GetCell(pos, true, true);
            if (o == null)
                return false;

            o.SetValueImage(o.CreateQuickMark(txt, 512));
            return true;
        }

        /// <summary>
        /// 条形码
        /// </summary>
        /// <param name="sheet">指定工作表：sheet名称或索引值</param>
        /// <param name="Column">指定列名或列号</param>
        /// <param name="Row">指定行数</param>
        /// <param name="txt">字符串信息类型</param>
        /// <returns></returns>
        public bool 条形码(int sheet, int Column, int Row, string txt)
        {
             
            // Barcode counterpart of the QR methods. CreateBarCode is called on the fetched cell
            // with the text and the fixed argument 512, and its result goes to SetValueImage.
            var pos = new SheetCellPar(sheet, Column, Row);
            var o = (CellObj)xls.cell.GetCell(pos, true, true);
            if (o == null)
                return false;

            o.SetValueImage(o.CreateBarCode(txt, 512));
            return true;
        }
        /// <summary>
        /// 条形码
        /// </summary>
        /// <param name="sheet">指定工作表：sheet名称或索引值</param>
        /// <param name="Column">指定列名或列号</param>
        /// <param name="Row">指定行数</param>
        /// <param name="txt">字符串信息类型</param>
        /// <returns></returns>
        public bool 条形码(int sheet, string Column, int Row, string txt)
        {
             
            // Letter-column barcode variant; the generation order matches the overload above.
            var pos = new SheetCellPar(sheet, Column, Row);
            var o = (CellObj)xls.cell.GetCell(pos, true, true);
            if (o == null)
                return false;

            o.SetValueImage(o.CreateBarCode(txt, 512));
            return true;
        }
        /// <summary>
        /// 条形码
        /// </summary>
        /// <param name="sheet">指定工作表：sheet名称或索引值</param>
        /// <param name="Column">指定列名或列号</param>
        /// <param name="Row">指定行数</param>
        /// <param name="txt">字符串信息类型</param>
        /// <returns></returns>
        public bool 条形码(string sheet, int Column, int Row, string txt)
        {
             
            // Named sheet with a numeric column. A missing cell stops the method before
            // CreateBarCode runs.
            var pos = new SheetCellPar(sheet, Column, Row);
            var o = (CellObj)xls.cell.GetCell(pos, true, true);
            if (o == null)
                return false;

            o.SetValueImage(o.CreateBarCode(txt, 512));
            return true;
        }
        /// <summary>
        /// 条形码
        /// </summary>
        /// <param name="sheet">指定工作表：sheet名称或索引值</param>
        /// <param name="Column">指定列名或列号</param>
        /// <param name="Row">指定行数</param>
        /// <param name="txt">字符串信息类型</param>
        /// <returns></returns>
        public bool 条形码(string sheet, string Column, int Row, string txt)
        {
             
            // Named sheet with column letters, with the same fixed 512 argument as the other
            // barcode overloads.
            var pos = new SheetCellPar(sheet, Column, Row);
            var o = (CellObj)xls.cell.GetCell(pos, true, true);
            if (o == null)
                return false;

            o.SetValueImage(o.CreateBarCode(txt, 512));
            return true;
        }
        #endregion


        #region 其他工具

        /// <summary>
        /// 把列号转换成字母。例如：1转成A，5转换成E
        /// </summary>
        /// <param name="列号"></param>
        /// <returns></returns>
        public string 列号转字母(int 列号)
        {
            // Pure delegation to SuperExcel.ExcelCore.Cell. Because xls is never touched, the
            // result is the same for any CellCn instance and needs no open workbook.
            return SuperExcel.ExcelCore.Cell.NumToABC(列号);
        }

        /// <summary>
        /// 把字母转换成列号。例如：A转换成1，D转换成4
        /// </summary>
        /// <param name="字母"></param>
        /// <returns></returns>
        public int 字母转列号(string 字母)
        {
            // Inverse of the helper above, also a static delegation. Per the summary's examples,
            // "D" maps to 4, so the numbers here start at 1; whether an int column given to the
            // cell overloads uses the same base is decided by SheetCellPar.
            return SuperExcel.ExcelCore.Cell.ABCToNum(字母);
        }

        #endregion

    }
}
