using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using System.Reflection;

namespace SuperExcel.ExcelCore
{
    public class Sheet : ExcelExpBase
    {
        #region 构造函数 - 方法
        /// <summary>
        /// 表格类型构造函数
        /// </summary>
        /// <param name="exb"></param>
        public Sheet(ExcelOp exb)
            : base(exb)
        { }
        #endregion

        #region 属性
        /// <summary>
        /// 表格-获取当前活动工作表编号
        /// </summary>
        public int ActivationSheetNum
        {
            get
            {
                // ActiveSheet can be a chart sheet or null, in which case this cast fails; the
                // same applies to ActivationSheetName.
                return ((Worksheet)wb.ActiveSheet).Index;
            }
        }
        /// <summary>
        /// 表格-获取当前活动工作表名称
        /// </summary>
        public string ActivationSheetName
        {
            get
            {
                return ((Worksheet)wb.ActiveSheet).Name;
            }
        }
        #endregion
        #region 方法 - 表格常用方法集合

        /// <summary>
        /// 表格-获取工作表数量
        /// </summary>
        /// <returns></returns>
        public int GetSheetCount()
        {
            return wb.Worksheets.Count;
        }

        /// <summary>
        /// 表格-获取所有工作表名称集合
        /// </summary>
        /// <returns></returns>
        public List<string> GetAllSheetNames()
        {
            List<string> names = new List<string>();
            // Loops from 0 and reads i + 1 because sheet numbers are 1-based. The count is read
            // again on every pass.
            for (int i = 0; i < this.GetSheetCount(); i++)
            {
                names.Add(this.GetSheetName(i + 1));
            }
            return names;
        }

        /// <summary>
        /// 表格-通过工作表编号返回工作表对象
        /// </summary>
        /// <param name="sheetNum"></param>
        /// <returns></returns>
        public Worksheet GetSheetObj(int sheetNum)
        {
            Worksheet sheet = null;
            // Worksheets indexes are 1-based; out-of-range numbers return null instead of letting
            // the interop call throw.
            if (sheetNum > 0 && sheetNum <= wb.Worksheets.Count)
            {
                sheet = (Worksheet)wb.Worksheets[sheetNum];
            }
            return sheet;
        }

        /// <summary>
        /// 表格-通过工作表名称返回工作表对象
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public Worksheet GetSheetObj(string name)
        {
            // An unknown name makes the Worksheets indexer throw, which is mapped to null here.
            try
            {
                var wks = (Worksheet)wb.Worksheets[name];
                return wks;
            }
            catch (Exception)
            {

                return null;
            }
        }

        /// <summary>
        /// 表格-通过工作表编号获取工作表名称
        /// </summary>
        /// <param name="sheetNum"></param>
        /// <returns></returns>
        public string GetSheetName(int sheetNum)
        {
            try
            {
                Worksheet sheet = (Worksheet)wb.Worksheets[sheetNum];
                return sheet.Name;
            }
            catch
            {
                // Returns an empty string for an invalid number, so GetAllSheetNames cannot tell a
                // failed lookup apart from a real name.
                return "";
            }
        }

        /// <summary>
        /// 表格-通过工作表名称获取工作表编号
        /// </summary>
        /// <param name="sheetName"></param>
        /// <returns></returns>
        public int GetSheetNum(string sheetName)
        {
            try
            {
                Worksheet sheet = (Worksheet)wb.Worksheets[sheetName];
                return sheet.Index;
            }
            catch
            {
            }
            // -1 is the not-found value, since valid sheet indexes start at 1.
            return -1;
        }

        /// <summary>
        /// 表格-新建工作表-指定名称
        /// </summary>
        /// <param name="sheetName"></param>
        /// <returns></returns>
        public bool NewSheet(string sheetName)
        {
            Worksheet sheet = null;
            try
            {
                // All Add arguments are omitted, so Excel uses its default placement and a default
                // name.
                sheet = (Worksheet)wb.Worksheets.Add(Missing.Value, Missing.Value, Missing.Value, Missing.Value);
                // Renaming throws on a duplicate or invalid name. The sheet added above is then
                // taken out again and false is returned.
                sheet.Name = sheetName;
            }
            catch
            {
                if (sheet != null) sheet.Delete();
                return false;
            }
            return true;
        }

        /// <summary>
        /// 表格-新建工作表-不指定名称
        /// </summary>
        /// <returns></returns>
        public bool NewSheet()
        {
            try
            {
                Worksheet sheet = (Worksheet)wb.Worksheets.Add(Missing.Value, Missing.Value, Missing.Value, Missing.Value);
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 表格-新建指定名称工作表到指定位置
        /// </summary>
        /// <param name="sheetName"></param>
        /// <param name="Location"></param>
        /// <returns></returns>
        public bool NewSheet(string sheetName, int Location)
        {
            // If creation or naming fails (a name in use, say), nothing is moved and false is returned.
            if (!NewSheet(sheetName)) return false;
            Worksheet sheet = (Worksheet)wb.Worksheets[sheetName];
            MoveSheet(sheet.Index, Location);
            return true;
        }

        /// <summary>
        /// 表格-根据工作表编号-修改工作表名称
        /// </summary>
        /// <param name="sheetNum">工作表编号</param>
        /// <param name="newSheetName">工作表新名称</param>
        /// <returns></returns>
        public bool ChangeSheetName(int sheetNum, string newSheetName)
        {
            try
            {
                Worksheet sheet = (Worksheet)wb.Worksheets[sheetNum];
                sheet.Name = newSheetName;
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 表格-根据工作表名称-修改工作表名称
        /// </summary>
        /// <param name="sheetName">工作表旧名称</param>
        /// <param name="newSheetName">工作表新名称</param>
        /// <returns></returns>
        public bool ChangeSheetName(string sheetName, string newSheetName)
        {
            // GetSheetNum returns -1 for an unknown name; the -1 index then throws inside the
            // numeric overload, which reports false. The other name-based overloads below rely on
            // the same path.
            return ChangeSheetName(exb.Sheet.GetSheetNum(sheetName), newSheetName);
        }

        /// <summary>
        /// 表格-将原表所有数据复制到新建表中
        /// </summary>
        /// <param name="sheetNum">原表编号</param>
        /// <param name="newNum">新建表位置编号</param>
        /// <returns></returns>
        public bool CopySheet(int sheetNum, int newNum)
        {
            try
            {
                Worksheet sheet = (Worksheet)wb.Worksheets[sheetNum];
                // Past the last sheet the copy is placed after the last sheet; otherwise it goes
                // before the sheet at newNum, so the copy takes index newNum.
                if (newNum > wb.Worksheets.Count)
                {
                    sheet.Copy(Missing.Value, wb.Worksheets[wb.Worksheets.Count]);
                }
                else
                {
                    sheet.Copy(wb.Worksheets[newNum], Missing.Value);
                }
                // This check runs after Copy, so a non-positive newNum reports false only once the
                // copy has been attempted; index 0 normally makes the earlier lookup throw first.
                if (newNum <= 0)
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 表格-将原表所有数据复制到新建表中
        /// </summary>
        /// <param name="sheetName">原表名称</param>
        /// <param name="newNum">新建表位置编号</param>
        /// <returns></returns>
        public bool CopySheet(string sheetName, int newNum)
        {
            return this.CopySheet((exb.Sheet.GetSheetNum(sheetName)), newNum);
        }

        /// <summary>
        /// 表格-删除工作表
        /// </summary>
        /// <param name="sheetNum"></param>
        /// <returns></returns>
        public bool DelSheet(int sheetNum)
        {
            Worksheet sheet;
            try
            {
                // Turning alerts off stops Excel's delete confirmation from blocking automation.
                // The setting stays off on the application after this method returns.
                app.DisplayAlerts = false;
                sheet = (Worksheet)wb.Worksheets[sheetNum];
                sheet.Delete();
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 表格-删除工作表
        /// </summary>
        /// <param name="sheetName"></param>
        /// <returns></returns>
        public bool DelSheet(string sheetName)
        {
            return this.DelSheet((exb.Sheet.GetSheetNum(sheetName)));
        }

        /// <summary>
        /// 表格-移动工作表
        /// </summary>
        /// <param name="sheetNum">工作表原始位置编号</param>
        /// <param name="newNum">工作表新位置编号</param>
        /// <returns></returns>
        public bool MoveSheet(int sheetNum, int newNum)
        {
            try
            {
                Worksheet sheet = (Worksheet)wb.Worksheets[sheetNum];
                if (newNum > 0)
                {
                    if (newNum > sheetNum)
                    {
                        // Moving to a later position places the sheet after the sheet currently at
                        // newNum. Once it leaves its old slot the others shift down, so it ends at
                        // index newNum. Example: moving sheet 2 to 4 in five sheets leaves it
                        // fourth.
                        sheet.Move(Missing.Value, wb.Worksheets[newNum]);
                    }
                    else
                    {
                        // Moving to an earlier or equal position places the sheet before the sheet
                        // at newNum, so it takes index newNum directly.
                        sheet.Move(wb.Worksheets[newNum], Missing.Value);
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 表格-移动工作表
        /// </summary>
        /// <param name="sheetName">工作表原始名称</param>
        /// <param name="newNum">工作表新位置编号</param>
        /// <returns></returns>
        public bool MoveSheet(string sheetName, int newNum)
        {
            return MoveSheet(((Sheet)exb.Sheet).GetSheetNum(sheetName), newNum);
        }

        /// <summary>
        /// 表格-激活工作表
        /// </summary>
        /// <param name="sheetNum">工作表编号</param>
        /// <returns></returns>
        public bool SetActivationSheet(int sheetNum)
        {
            try
            {
                Worksheet sheet = (Worksheet)wb.Worksheets[sheetNum];
                sheet.Activate();
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 表格-激活工作表
        /// </summary>
        /// <param name="sheetName">工作表名称</param>
        /// <returns></returns>
        public bool SetActivationSheet(string sheetName)
        {
            return this.SetActivationSheet(exb.Sheet.GetSheetNum(sheetName));
        }
        #endregion
    }
}
