using SuperExcel.NOPI.Excel;
using Sky.Script.EXCEL;
using System;
using System.Collections.Generic;

namespace Sky.Script
{
    /// <summary>
    ///     单元格操作
    /// </summary>
    public class 单元格 : MarshalByRefObject
    {
        private CellObj cellObj;

        private NxOp nxOp;
        public 单元格位置 位置;
        /// <summary>
        /// Returning null gives this remoted object an unlimited lease, so a script holding a
        /// reference across the AppDomain boundary does not lose it when a default lease expires.
        /// </summary>
        public override object InitializeLifetimeService() => null;
        /// <summary>
        /// Each wrapper is tied to one CellObj and the NxOp it came from. 位置 is read once here, so
        /// it reflects the cell's position at construction time.
        /// </summary>
        public 单元格(NxOp nxOp,CellObj cObj)
        {
            this.nxOp = nxOp;
            this.cellObj = cObj;
            // Row height, column width and merge handling all use this cached position instead of
            // asking cellObj again.
            this.位置 = cellObj.位置信息;
        }
        #region 属性

        #region 值

        /// <summary>  
        ///     获取或设置文本
        /// </summary>
        public string 内容
        {
            get
            {
               return cellObj.Value;
            }
            // Null is stored as an empty string, so a script that assigns null clears the cell and
            // never passes null to cellObj.Value.
            set
            {
                if (value == null)
                {
                    cellObj.Value = "";
                    return;
                }
                cellObj.Value = value;
            }
        }


        /// <summary>
        ///     在字段里边用{0} {1} {2} {3}代替原有内容
        /// </summary>
        /// <param name="要替换的文本"></param>
        /// <param name="替换后的文本"></param>
        public void 替换(string 要替换的文本, string 替换后的文本)
        {
            cellObj.ReplaceRich(要替换的文本, 替换后的文本, "");
        }

        /// <summary>  
        ///     写入内容
        /// </summary>
        /// <param name="obj"> </param>
        public void 写(object obj)
        {
            cellObj.SetValue(obj);
        }

        /// <summary>
        ///  获取或设置批注
        /// </summary>
        public string 批注
        {
            get => cellObj.GetComment();
            // As with 内容, null becomes an empty comment. Both branches end in the same SetComment
            // call.
            set
            {
                if (value != null)
                {
                    cellObj.SetComment(value);
                    return ;
                }
                value = "";
                cellObj.SetComment(value);
            }
        }


        #endregion 值

        #region 单元格大小/行宽/列宽


        /// <summary>
        ///     获取或设置单元格的几行高
        /// </summary>
        public double 行高
        {
            get
            {
                // Row height is read and written through the sheet helper, keyed by sheet name and
                // row number. This means every cell in the row shares one value.
                return nxOp.sheet.GetRowHeight(位置.工作表_名称, 位置.行号);
            }
            set
            {
                nxOp.sheet.SetRowHeight(位置.工作表_名称, 位置.行号, value);
            }
        }

        /// <summary>
        ///     获取或设置单元格的列宽
        /// </summary>
        public double 列宽
        {
            // Keyed by sheet name and column number, so the value is shared by the whole column.
            get
            {
                return nxOp.sheet.GetColumnWidth(位置.工作表_名称, 位置.列号);
            }
            set
            {
                nxOp.sheet.SetColumnWidth(位置.工作表_名称, 位置.列号, value);
            }
        }

        #endregion 单元格大小行宽/列宽

        #endregion 属性

        #region 方法

        #region  字体


        /// <summary>
        ///     设置单元格中的字体
        /// </summary>
        /// <param name="字体名称"></param>
        /// <param name="字体大小"></param>
        /// <param name="字体颜色"></param>
        /// <param name="是否有下划线"></param>
        public void 字体(string 字体名称,double 字体大小,颜色 字体颜色= 颜色.黑色,bool 是否有下划线=false)
        {
            // 颜色 is cast to short, so its underlying values must fit the short colour index
            // SetFont expects.
            cellObj.SetFont(字体名称, 字体大小,是否有下划线,(short)字体颜色);
        }

        /// <summary>
        ///     设置单元格中的字体,自动替换指定内容
        /// </summary>
        /// <param name="文本"></param>
        /// <param name="字体名称"></param>
        /// <param name="字体大小"></param>
        /// <param name="字体颜色"></param>
        /// <param name="是否有下划线"></param>
        public void 字体(string 文本, string 字体名称, double 字体大小, 颜色 字体颜色 = 颜色.黑色,bool 是否有下划线 = false)
        {
            // Only the matched text gets the font. The rest of the cell keeps its formatting.
            cellObj.SetKeyRich(文本, 字体名称, 字体大小, (short)字体颜色, 是否有下划线);
        }

        /// <summary>
        ///     设置单元格中的指定字体的位置的字体
        /// </summary>
        /// <param name="起始位置"></param>
        /// <param name="结束位置"></param>
        /// <param name="字体名称"></param>
        /// <param name="字体大小"></param>
        /// <param name="字体颜色"></param>
        /// <param name="是否有下划线"></param>
        public void 字体(int 起始位置, int 结束位置, string 字体名称, double 字体大小, 颜色 字体颜色 = 颜色.黑色,bool 是否有下划线 = false)
        {
            // Applies the font to the characters between the two positions rather than to the
            // whole cell.
            cellObj.SetPointRich(起始位置, 结束位置, 字体名称, 字体大小, (short)字体颜色, 是否有下划线);
        }

        #endregion  字体

        #region  颜色
        /// <summary>
        ///     设置单元格背景
        /// </summary>
        /// <param name="颜色"></param>
        public void 背景(颜色 颜色)
        {
            cellObj.SetBackColor((short)颜色);
        }

        /// <summary>
        ///     设置单元格背景
        /// </summary>
        /// <param name="color"></param>
        public void 背景(string color)
        {
            // The text is turned into a 颜色 member by name before the same short cast, so the
            // string must name a 颜色 member.
            cellObj.SetBackColor((short)CoreSYS.enumOp.TextToEnum<颜色>(color));
        }

        /// <summary>
        ///     设置单元格边框
        /// </summary>
        /// <param name="粗细"></param>
        /// <param name="颜色"></param>
        /// <param name="上"></param>
        /// <param name="下"></param>
        /// <param name="左"></param>
        /// <param name="右"></param>
        public void 边框(样式 粗细, 颜色 颜色, bool 上 = true, bool 下 = true, bool 左 = true, bool 右 = true)
        {
            // 粗细 and 颜色 are both passed as shorts. Each flag selects one side, and all four sides
            // default to on.
            cellObj.SetBK((short)粗细, (short)颜色, 上, 下, 左, 右);
        }

        /// <summary>
        ///     设置单元格内容的水平对齐和垂直对齐
        /// </summary>
        /// <param name="水平"></param>
        /// <param name="垂直"></param>
        public void 对齐(水平 水平, 垂直 垂直)
        {
            cellObj.SetDQFS((short)水平, (short)垂直);
        }
        #endregion  颜色

        #region  位置
        /// <summary>
        ///     复制模板里指定单元格的值,样式,批注
        /// </summary>
        /// <param name="列名"></param>
        /// <param name="行号"></param>
        /// <param name="是否复制行高列宽"></param>
        /// <returns></returns>
        public 单元格 复制(string 列名, int 行号, bool 是否复制行高列宽 = true)
        {
            // The source is a single cell (1 by 1) on this cell's own sheet, addressed by column
            // letters. The result is wrapped in a new 单元格 around the CellObj that Copy returns.
            var cellPar = new SheetCellPar(位置.工作表_名称, 列名, 行号, 1, 1);
            var cObj=(CellObj) cellObj.Copy(cellPar,false,是否复制行高列宽, true);
            return new 单元格(nxOp,cObj);
        }

        /// <summary>
        ///     复制模板里指定单元格的值,样式,批注
        /// </summary>
        /// <param name="列号"></param>
        /// <param name="行号"></param>
        /// <param name="是否复制行高列宽"></param>
        /// <returns></returns>
        public 单元格 复制(int 列号, int 行号, bool 是否复制行高列宽 = true)
        {
            // Same as the overload above, but the column is given by number.
            var cellPar = new SheetCellPar(位置.工作表_名称, 列号, 行号, 1, 1);
            var cObj = (CellObj)cellObj.Copy(cellPar, false, 是否复制行高列宽, true);
            return new 单元格(nxOp, cObj);
        }
        /// <summary>
        ///     复制模板里指定单元格的值,样式,批注
        /// </summary>
        /// <param name="工作表名称"></param>
        /// <param name="列名"></param>
        /// <param name="行号"></param>
        /// <param name="是否复制行高列宽"></param>
        /// <returns></returns>
        public 单元格 复制(string 工作表名称,string 列名, int 行号, bool 是否复制行高列宽 = true)
        {
            // The source sheet is chosen by name, so a cell can be copied in from another sheet.
            var cellPar = new SheetCellPar(工作表名称, 列名, 行号, 1, 1);
            var cObj = (CellObj)cellObj.Copy(cellPar, false, 是否复制行高列宽, true);
            return new 单元格(nxOp, cObj);
        }

        /// <summary>
        ///     复制模板里指定单元格的值,样式,批注
        /// </summary>
        /// <param name="工作表名称"></param>
        /// <param name="列号"></param>
        /// <param name="行号"></param>
        /// <param name="是否复制行高列宽"></param>
        /// <returns></returns>
        public 单元格 复制(string 工作表名称, int 列号, int 行号, bool 是否复制行高列宽 = true)
        {
            var cellPar = new SheetCellPar(工作表名称, 列号, 行号, 1, 1);
            var cObj = (CellObj)cellObj.Copy(cellPar, false, 是否复制行高列宽, true);
            return new 单元格(nxOp, cObj);
        }
        /// <summary>
        ///     复制模板里指定单元格的值,样式,批注
        /// </summary>
        /// <param name="工作表序号"></param>
        /// <param name="列名"></param>
        /// <param name="行号"></param>
        /// <param name="是否复制行高列宽"></param>
        /// <returns></returns>
        public 单元格 复制(int 工作表序号, string 列名, int 行号, bool 是否复制行高列宽 = true)
        {
            // The source sheet is chosen by its index rather than by name.
            var cellPar = new SheetCellPar(工作表序号, 列名, 行号, 1, 1);
            var cObj = (CellObj)cellObj.Copy(cellPar, false, 是否复制行高列宽, true);
            return new 单元格(nxOp, cObj);
        }

        /// <summary>
        ///     复制模板里指定单元格的值,样式,批注
        /// </summary>
        /// <param name="工作表序号"></param>
        /// <param name="列号"></param>
        /// <param name="行号"></param>
        /// <param name="是否复制行高列宽"></param>
        /// <returns></returns>
        public 单元格 复制(int 工作表序号, int 列号, int 行号, bool 是否复制行高列宽 = true)
        {
            var cellPar = new SheetCellPar(工作表序号, 列号, 行号, 1, 1);
            var cObj = (CellObj)cellObj.Copy(cellPar, false, 是否复制行高列宽, true);
            return new 单元格(nxOp, cObj);
        }

        /// <summary>
        ///     合并单元格
        /// </summary>
        /// <param name="合并列数"></param>
        /// <param name="合并行数"></param>
        public int 合并(int 合并列数, int 合并行数)
        {
            // If this cell is already part of a merge, that existing merge is passed to
            // CanMergerCell before the new range is merged.
            var cellPar = new SheetCellPar();
            if (this.位置.是否合并)nxOp.cell.CanMergerCell(cellObj.par);
            // The new range starts at this cell and spans the given number of columns and rows.
            // The int returned by MergerCell is passed back to the script unchanged.
            cellPar = new SheetCellPar(位置.工作表_名称, 位置.列号, 位置.行号, 合并列数, 合并行数);
            return nxOp.cell.MergerCell(cellPar);
        }

        /// <summary>
        ///     合并指定单位格的取消合并
        /// </summary>
        public void 取消合并()
        {
            // Only a cell whose cached position says it is merged is passed on. Otherwise nothing
            // happens.
            if (位置.是否合并) nxOp.cell.CanMergerCell(cellObj.par);
        }



        /// <summary>
        ///     设置自动行高
        /// </summary>
        /// <param name="偏移量"></param>
        /// <param name="是否强制"></param>
        public double 自动行高(double 偏移量 = 0, bool 是否强制 = false)
        {
            // The offset and the force flag go straight to SetAutoHeight, and the height it
            // computes is returned.
            return cellObj.SetAutoHeight(偏移量, 是否强制);
        }

        /// <summary>
        /// Works like 自动行高 but for the column: it returns the width that SetAutoWidth computes.
        /// </summary>
        public double 自动列宽(double 偏移量 = 0, bool 是否强制 = false)
        {
            return cellObj.SetAutoWidth(偏移量, 是否强制);
        }
        /// <summary>
        ///     设置自动字体
        /// </summary>
        /// <param name="偏移量"></param>
        /// <param name="是否强制"></param>
        public double 自动字体大小(double 偏移量 = 0, bool 是否强制 = false)
        {
            // Sizes the font instead of the cell. The offset and force flag have the same meaning
            // as in the two methods above.
            return cellObj.SetAutoFont(偏移量, 是否强制);
        }
        #endregion  位置

        #region  图片


        /// <summary>
        ///     添加图片
        /// </summary>
        /// <param name="图片路径"></param>
        public void 图片(string 图片路径, int 左上角X偏移 = 0, int 左上角Y偏移 = 0, int 右下角X偏移 = 0, int 右下角Y偏移 = 0)
        {

            // The four offsets place the picture relative to the cell's top-left and bottom-right
            // corners. All default to 0.
            cellObj.SetValueImage(图片路径, 左上角X偏移, 左上角Y偏移, 右下角X偏移, 右下角Y偏移);
        }
        public void 图片(System.Drawing.Bitmap 位图, int 左上角X偏移 = 0, int 左上角Y偏移 = 0, int 右下角X偏移 = 0, int 右下角Y偏移 = 0)
        {

            cellObj.SetValueImage(位图, 左上角X偏移, 左上角Y偏移, 右下角X偏移, 右下角Y偏移);
        }
        /// <summary>
        ///     将字符串转换为二维码，写入单元格的位图中
        /// </summary>
        /// <param name="二维码内容"></param>
        public void 二维码(string 二维码内容, int 左上角X偏移 = 0, int 左上角Y偏移 = 0, int 右下角X偏移 = 0, int 右下角Y偏移 = 0, int 清晰度 = 512)
        {
            // The QR bitmap is generated at the requested 清晰度, 512 by default, and is placed
            // through the bitmap overload of 图片, so the offsets work the same way.
            图片(cellObj.CreateQuickMark(二维码内容, 清晰度), 左上角X偏移, 左上角Y偏移, 右下角X偏移, 右下角Y偏移);
        }



        /// <summary>
        ///     将字符串转换为条形码，写入单元格的位图中
        /// </summary>
        /// <param name="条形码内容"></param>
        public void 条形码(string 条形码内容, int 左上角X偏移 = 0, int 左上角Y偏移 = 0, int 右下角X偏移 = 0, int 右下角Y偏移 = 0, int 清晰度 = 512)
        {
            // Uses the same route as 二维码, with a barcode bitmap instead.
            图片(cellObj.CreateBarCode(条形码内容, 清晰度), 左上角X偏移, 左上角Y偏移, 右下角X偏移, 右下角Y偏移);
        }
        /// <summary>
        ///     绘制指定文本的文本框
        /// </summary>
        /// <param name="文本"></param>
        /// <param name="字体大小"></param>
        /// <param name="字体名称"></param>
        /// <param name="字体颜色"></param>
        /// <param name="左上角X偏移"></param>
        /// <param name="左上角Y偏移"></param>
        /// <param name="右下角X偏移"></param>
        /// <param name="右下角Y偏移"></param>
        public void 绘制文本(string 文本, double 字体大小 = 12, string 字体名称 = "宋体", 颜色 字体颜色 = 颜色.黑色, int 左上角X偏移 = 0, int 左上角Y偏移 = 0, int 右下角X偏移 = 0, int 右下角Y偏移 = 0)
        {
            // False and 0 draw the text without a border, so no border colour is needed.
            cellObj.DrawTextBox(文本, 字体名称, 字体大小, (short)字体颜色, 左上角X偏移, 左上角Y偏移, 右下角X偏移, 右下角Y偏移, false, 0);
        }

        public void 绘制文本框(string 文本, double 字体大小 = 12, string 字体名称 = "宋体", 颜色 字体颜色 = 颜色.黑色, int 左上角X偏移 = 0, int 左上角Y偏移 = 0, int 右下角X偏移 = 0, int 右下角Y偏移 = 0, 颜色 边框颜色= 颜色.黑色)
        {
            // True turns the border on, and 边框颜色 is passed as a short like the other colours.
            cellObj.DrawTextBox(文本, 字体名称, 字体大小, (short)字体颜色, 左上角X偏移, 左上角Y偏移, 右下角X偏移, 右下角Y偏移, true, (short)边框颜色);
        }

        #endregion  图片  

        #region 取值
        /// <summary>
        ///     向右取值
        /// </summary>
        /// <param name="取值次数"></param>
        /// <returns></returns>
        public List<string> 向右取值(int 取值次数 = 0)
        {
            // The count defaults to 0. The fixed -1 is passed as the second argument of Get向右取值.
            return cellObj.Get向右取值(取值次数, -1);
        }
        /// <summary>
        ///     向下取值
        /// </summary>
        /// <param name="取值次数"></param>
        /// <returns></returns>
        public List<string> 向下取值(int 取值次数 = 0)
        {
            return cellObj.Get向下取值(取值次数);
        }
        /// <summary>
        ///     向右下取值
        /// </summary>
        /// <param name="向右取值次数"></param>
        /// <param name="向下取值次数"></param>
        /// <returns></returns>
        public List<List<string>> 向右下取值(int 向右取值次数=0, int 向下取值次数= 0)
        {
            // Returns a list of rows, reading rightward and downward from this cell by the two
            // counts.
            return cellObj.Get向右下取值(向右取值次数, 向下取值次数);
        }
        #endregion
        #endregion

    }

}
