/*
 * Gives 1-based, script-level access to the cells of the HSSF workbook held by np, treating a
 * merged region as its top-left cell. GetCell resolves a sheet, column and row through getCell,
 * getCell_1, getMerged and GetMerger, or through getCell_2 alone, and wraps the cell with its
 * merged span in a CellObj. MergerCell and SetMerger fill a range with cells, add the merged
 * region, and spread the top-left cell's style and borders across it. CanMergerCell calls
 * MergerCheck, which removes the merged region holding a cell. While walks the rows and cells of
 * each sheet, filters the gathered CellObj list and then hands each entry to a callback;
 * GetAllCell collects them.
 */
using System;
using System.Collections.Generic;
using NPOI.HSSF.UserModel;
using SuperExcel.NOPI.Excel;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using System.Linq;
using SuperExcel.ExcelCore;
namespace Sky.Script
{
    public partial class CellOp : NpBase
    {
        public CellOp(NxOp np) : base(np)
        { }

        /// <summary>
        /// With MergerTop true, a position inside a merged region resolves to the region's top-left
        /// cell; with false, the exact position is read. Null is returned for coordinates below 1,
        /// for a missing cell when isCreate is false, or when any exception is thrown.
        /// </summary>
        public CellObj GetCell(SheetCellPar par, bool MergerTop = true, bool isCreate = true)
        {
            try
            {
                HSSFCell cell = null;
                SheetCellPar temp;
                if (!MergerTop)
                {
                    cell = getCell_2(par.SheetNum(np), par.x, par.y, isCreate);
                }
                else
                {
                    cell = getCell(par.SheetNum(np), par.x, par.y, isCreate);
                }

                if (cell == null)
                {
                    #region
                    return null;
                    #endregion
                }

                // NPOI indexes are 0-based, so they are turned back into the 1-based coordinates
                // used here; the span starts at 1 by 1.
                temp = new SheetCellPar(cell.Sheet.SheetName, cell.ColumnIndex + 1, cell.RowIndex + 1, 1, 1);
                // If the resolved cell is in a merged region, its size becomes the span: for a
                // region B2:D3, FirstColumn 1 and LastColumn 3 give Xrange 3, and FirstRow 1 and
                // LastRow 2 give Yrange 2.
                CellRangeAddress CRA = getMerged(np.sheet.NameToNum(cell.Sheet.SheetName), temp.x, temp.y);
                if (CRA != null)
                {
                    temp.x = cell.ColumnIndex + 1;
                    temp.y = cell.RowIndex + 1;
                    temp.Xrange = CRA.LastColumn - CRA.FirstColumn + 1;
                    temp.Yrange = CRA.LastRow - CRA.FirstRow + 1;
                }

                return new CellObj(temp, cell, np);
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        /// <summary>
        /// 检查这个单元格是否能合并单元格
        /// 就是说是否已经合并过
        /// </summary>
        public bool CanMergerCell(SheetCellPar par)
        {
            return MergerCheck(par.SheetNum(np), par.x, par.y);
        }

        /// <summary>
        /// 合并单元格
        /// 需要保存
        /// </summary>
        /// <returns>0正常返回</returns>
        public int MergerCell(SheetCellPar par)
        {
            // Turns position and span into an inclusive last column and row, e.g. x 2 with Xrange
            // 3 gives last column 4.
            return SetMerger(par.SheetNum(np), par.x, par.y,
                par.x + par.Xrange - 1, par.y + par.Yrange - 1);
        }

        /// <summary>
        /// 对整个工作薄的工作表的单元格的循环
        /// </summary>
        public void While(WhileCPU cpu)
        {
            #region while
            List<CellObj> list = new List<CellObj>();
            // Sheets are numbered from 1 through SheetCout.
            for (int i = 1; i <= np.sheet.SheetCout; i++)
            {
                HSSFSheet sheet = (HSSFSheet)np.sheet.GetSheet(i);

                for (int rowNum = sheet.FirstRowNum; rowNum <= sheet.LastRowNum; rowNum++)
                {
                    IRow row = sheet.GetRow(rowNum);
                    if (row == null)
                        continue;
                    // isCreate is false below, so positions with no cell yield null and are
                    // skipped; a row with no cells reports FirstCellNum -1, which becomes column 0
                    // and is rejected by the coordinate check.
                    for (int cellNum = row.FirstCellNum; cellNum <= row.LastCellNum; cellNum++)
                    {
                        // MergerTop is true, so each position inside one merged region maps to the
                        // same top-left cell and the list can hold it several times.
                        CellObj obj = GetCell(new SheetCellPar(np.sheet.NumToName(i), cellNum + 1, rowNum + 1, 1, 1), true, false);

                        if (obj != null)
                        {
                            list.Add(obj);
                        }
                    }
                }
            }
            // The list is narrowed by the underlying Cell as key, so a merged region reached from
            // several positions is handed on once.
            list = list.Distinct_ExcelOp(t => t.Cell).ToList();
            // Cells whose Value is an empty string never reach the callback.
            list = list.Where(t => t.Value != "").ToList();
            foreach (CellObj obj in list)
            {
                cpu(obj);
            }
            #endregion
        }

        /// <summary>
        /// 对整个工作薄的工作表的单元格的循环
        /// 确保得到的列表没有重复Excel单元格
        /// </summary>
        /// <returns></returns>
        public List<CellObj> GetAllCell()
        {
            List<CellObj> ok = new List<CellObj>();
            While(t => ok.Add(t));
            return ok;
        }

        /// <summary>
        /// 得到一个格子
        /// </summary>
        private HSSFCell getCell(int a, int b, int c, bool e = true)
        {
            #region 是否合并单元格
            // Merged lookup comes first; it returns null when the position is in no merged region,
            // and then the plain lookup runs.
            var result = getCell_1(a, b, c, e);
            if (result != null)
                return result;
            #endregion
            #region 普通单元格
            return getCell_2(a, b, c, e);
            #endregion
        }
        private HSSFCell getCell_2(int a, int b, int c, bool e = true)
        {
            HSSFSheet sheet;
            IRow row;
            ICell cell;
            #region 定义交换数值

            // Any coordinate below 1 returns null before the sheet is touched.
            if (a < 1)
            {
                return null;
            }

            if (b < 1)
            {
                return null;
            }

            if (c < 1)
            {
                return null;
            }

            sheet = (HSSFSheet)np.sheet.GetSheet(a);
            // Column and row are shifted to NPOI's 0-based indexes.
            b--;
            c--;
            #endregion
            #region 是否创建行
            row = sheet.GetRow(c);
            // A missing row is created whatever e is; only cell creation depends on e.
            if (row == null)
            {
                row = sheet.CreateRow(c);
            }
            #endregion
            #region 是否创建单元格
            cell = row.GetCell(b);
            if (e == true && cell == null)
            {
                cell = row.CreateCell(b);
            }
            #endregion
            return (HSSFCell)cell;
        }

        /// <summary>
        /// 合并单元格，坐标从1开始，任一坐标小于1时不合并
        /// </summary>
        /// <param name="a">表格</param>
        /// <param name="b">首列</param>
        /// <param name="c">首行</param>
        /// <param name="e">末列</param>
        /// <param name="f">末行</param>
        /// <returns></returns>
        private int SetMerger(int a, int b, int c, int e, int f)
        {

            CellRangeAddress merger;
            HSSFSheet sheet;
            CellObj cell;
            int cell_num;
            IRow row;

            // Zero is also returned here without merging, so a caller cannot tell it apart from a
            // region index of 0.
            if (a < 1 || b < 1 || c < 1 || e < 1 || f < 1)
                return 0;

            // Creates every cell in the 1-based inclusive range, merged-region lookups included,
            // before the region is added.
            for (int i = b; i <= e; i++)
            {
                for (int ii = c; ii <= f; ii++)
                {
                    getCell(a, i, ii, true);
                }
            }

            b = b - 1;
            c = c - 1;
            e = e - 1;
            f = f - 1;

            // CellRangeAddress takes 0-based first row, last row, first column, last column in
            // that order.
            merger = new CellRangeAddress(//从0开始
                c,//#行START
                f,//#行END  
                b, //#列START
                e);//#列END
            #region
            // The top-left cell, back in 1-based coordinates, supplies the style and borders for
            // the whole region.
            cell = np.cell.GetCell(new SheetCellPar(a, b + 1, c + 1, 1, 1), true, true);

            sheet = (HSSFSheet)np.sheet.GetSheet(a);

            // The index returned by AddMergedRegion is what the method returns.
            cell_num = sheet.AddMergedRegion(merger);

            // The region's outer borders take the top-left cell's border styles and colours.
            sheet.SetBorderTopOfRegion(merger, cell.Cell.CellStyle.BorderTop, cell.Cell.CellStyle.TopBorderColor);
            sheet.SetBorderBottomOfRegion(merger, cell.Cell.CellStyle.BorderBottom, cell.Cell.CellStyle.BottomBorderColor);
            sheet.SetBorderLeftOfRegion(merger, cell.Cell.CellStyle.BorderLeft, cell.Cell.CellStyle.LeftBorderColor);
            sheet.SetBorderRightOfRegion(merger, cell.Cell.CellStyle.BorderRight, cell.Cell.CellStyle.RightBorderColor);

            // Every cell in the region gets the same style object as the top-left cell, so they
            // render alike after merging.
            for (int i = merger.FirstRow; i <= merger.LastRow; i++)
            {
                row = NPOI.HSSF.Util.HSSFCellUtil.GetRow(i, sheet);
                for (int ii = merger.FirstColumn; ii <= merger.LastColumn; ii++)
                {
                    ICell edit = NPOI.HSSF.Util.HSSFCellUtil.GetCell(row, ii);
                    edit.CellStyle = cell.Cell.CellStyle;
                }
            }
            #endregion
            return cell_num;
        }

        /// <summary>
        /// 检查这个单元格是否已经合并过，是则取消合并
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <param name="c"></param>
        /// <returns></returns>
        private bool MergerCheck(int a, int b, int c)
        {
            HSSFCell temp;
            HSSFSheet sheet = null;
            int merger;

            // e defaults to true, so the cell is created if missing and can be tested for
            // IsMergedCell.
            temp = getCell(a, b, c);
            if (temp.IsMergedCell == false)
            {
                #region
                return false;
                #endregion
            }
            #region OTHER MERGER
            sheet = (HSSFSheet)np.sheet.GetSheet(a);
            if (sheet == null)
            {
                return false;
            }
            // Removal goes by region index, so the index of the region holding the position is
            // looked up first.
            merger = GetMergedX(a, b, c);
            if (merger == -1)
            {
                return false;
            }
            sheet.RemoveMergedRegion(merger);
            #endregion
            return true;

        }
        private CellRangeAddress[] GetMerger(int sheet)
        {//#取得工作表的全部合并单元格
            HSSFSheet sheet_1 = (HSSFSheet)np.sheet.GetSheet(sheet);
            if (sheet_1 == null)
                return null;
            // Array positions match the sheet's merged-region indexes, which GetMergedX returns
            // for RemoveMergedRegion.
            CellRangeAddress[] list = new CellRangeAddress[sheet_1.NumMergedRegions];
            for (int i = 0; i < sheet_1.NumMergedRegions; i++)
            {
                list[i] = sheet_1.GetMergedRegion(i);
            }
            return list;
        }
        /// <summary>
        /// 传入一个坐标返回合并后的格子
        /// </summary>
        /// <param name="sheet_1"></param>
        /// <param name="row">Y</param>
        /// <param name="col">X</param>
        /// <returns></returns>
        private CellRangeAddress getMerged(int sheet_1, int col, int row)
        {//#取得单元格的合并单元格，如果不试合并的将放回NOTHING
            #region 常用变量
            CellRangeAddress[] m_merger;
            CellRangeAddress temp;
            #endregion
            // Inputs are 1-based and are shifted to 0-based to compare with region bounds.
            if (col < 1 || row < 1)
                return null;
            --col;
            --row;
            np.sheet.GetSheet(sheet_1);
            m_merger = GetMerger(sheet_1);

            if (m_merger == null)
                return null; ;

            // Linear scan with inclusive bounds; the first region containing the position wins,
            // e.g. 0-based column 2, row 1 falls in B2:D3.
            for (int i = 0; i < m_merger.Length; i++)
            {
                temp = m_merger[i];
                if (row < temp.FirstRow || row > temp.LastRow)
                {
                    continue;
                }
                if (col < temp.FirstColumn || col > temp.LastColumn)
                {
                    continue;
                }
                return temp;
            }

            return null;
        }

        private int GetMergedX(int sheet_1, int col, int row)
        {
            if (col < 1 || row < 1)
                return -1;
            --col;
            --row;
            np.sheet.GetSheet(sheet_1);
            CellRangeAddress[] m_merger = GetMerger(sheet_1);
            for (int i = 0; i < m_merger.Length; i++)
            {
                CellRangeAddress temp = m_merger[i];
                if (row < temp.FirstRow || row > temp.LastRow)
                {
                    continue;
                }
                if (col < temp.FirstColumn || col > temp.LastColumn)
                {
                    continue;
                }
                // Same test as getMerged, but the region's index is returned instead of the region
                // itself.
                return i;
            }
            return -1;
        }

        /// <summary>
        /// 得到一个格子,合并单元格时返回其左上角的格子
        /// </summary>
        private HSSFCell getCell_1(int a, int b, int c, bool e = true)
        {
            CellRangeAddress grid;
            grid = getMerged(a, b, c);

            if (grid != null)
            {
                // Region bounds are 0-based and getCell_2 expects 1-based values, hence the plus
                // one.
                return getCell_2(a, grid.FirstColumn + 1, grid.FirstRow + 1, e);
            }
            return null;
        }

        public class BorDat
        {
            public BorderStyle bs;
            public short color;
        }
    }
}
