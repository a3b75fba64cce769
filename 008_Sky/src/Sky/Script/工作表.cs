using System;
using System.Collections.Generic;
using System.Linq;
using SuperExcel.NOPI.Excel;
using System.Data;
namespace Sky.Script
{
	/// <summary>
	/// 一：工作表类
	/// </summary>
	public class 工作表
	{
	    private NxOp _op;
		public 工作表(NxOp xls)
		{
		   this._op=xls;
		}
		/// <summary>
		/// 获得表名列表
		/// </summary>
		private List<string> SheetNames
		{
		  get{return _op.sheet.SheetNames;}
		}
		/// <summary>
		/// 按sheet名获得序号
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public int 名称转序号(string name)
		{
		    return _op.sheet.NameToNum(name);
		}
		/// <summary>
		/// 按序号获得名称
		/// </summary>
		/// <param name="Index"></param>
		/// <returns></returns>
		public string 序号转名称(int index)
		{
		  return _op.sheet.NumToName(index);
		}
		/// <summary>
		/// 是否存在指定名称sheet
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public bool 是否存在(string name)
		{
		  // This code treats a sheet number of 0 as "no sheet with this name", so sheet numbers
		  // start at 1.
		  if(名称转序号(name)==0)return false;
		  return true;
		}
		/// <summary>
		/// 是否存在指定序号的sheet
		/// </summary>
		/// <param name="Index"></param>
		/// <returns></returns>
		public bool 是否存在(int Index)
		{
		  // An empty name means no sheet has this number.
		  if(序号转名称(Index)=="")return false;
		  return true;
		}
		/// <summary>
		/// sheet数量
		/// </summary>
		public int 数量
		{
		  // Counts the entries in the sheet-name list, one per sheet.
		  get{return SheetNames.Count;}
		}
		/// <summary>
		/// 复制sheet，返回是否成功
		/// </summary>
		/// <param name="codeSheet">被复制的sheet名</param>
		/// <param name="newSheet">新sheet名或序号</param>
		/// <returns></returns>
		public bool 复制(string codeSheet, string newSheet)
		{
		    // Success or failure comes straight from CopySheet2; no checks are made here.
		    return _op.sheet.CopySheet2(codeSheet, newSheet);
		}
		/// <summary>
		/// 删除sheet,返回是否成功
		/// </summary>
		/// <param name="sheetName"></param>
		/// <returns></returns>
		public bool 删除(string name)
		{
		  // Success or failure comes straight from DelSheet.
		  return _op.sheet.DelSheet(name);
		}
		/// <summary>
		/// 重命名sheet名，成功返回true
		/// 返回false原因：旧名没有或重名
		/// </summary>
		/// <param name="codeName">被重命名的名称</param>
		/// <param name="newName">新名称</param>
		/// <returns></returns>
		public bool 重命名(string codeName, string newName)
		{
		   var list=SheetNames;
		   // The old name must appear exactly once in the sheet list; if it is absent, or the list
		   // holds it more than once, nothing is renamed and false is returned.
		   if(list.Where(t=>t==codeName).Count()!= 1)return false;//原名必须仅只有1个，否则返回false
		   // The new name must not already be in the list, so a rename never produces two sheets
		   // with the same name. Renaming a sheet to its own name also returns false here.
		   if(list.Where(t=>t==newName).Count()!=0)return false;//为空则更名，存在则返回false
		     _op.sheet.RenName(codeName, newName);
		     return true;
		}
        /// <summary>
        /// 插入行,必须先打开xlsLib,以sheetIndex方式
        /// 举例:刑侦工作簿，复制行27，并插入到第31行，插入位置必须要大于27，
        ///sheetName:sheet表名称
        ///codeRow：被复制的原行号
        ///newRow:插入新行的插入点
        ///InsertNumber=1：插入行数
        ///example:刑侦3,27,31
        /// </summary>
        /// <param name="sheetIndex"></param>
        /// <param name="codeRow"></param>
        /// <param name="newRow"></param>
        /// <param name="InsertNumber"></param>
        public bool 插入行(string sheetName, int codeRow, int newRow, int InsertNumber = 1)
        {
            // A number of 0 means the name was not found. The remaining checks reject zero or
            // negative rows and counts before anything is inserted.
            int sheetIndex = 名称转序号(sheetName);
            if (sheetIndex == 0) return false;
            if (codeRow <= 0) return false;
            if (newRow <= 0) return false;
            if (InsertNumber <= 0) return false;
            
                // For example, codeRow 27, newRow 31 and InsertNumber 1 insert one copy of row 27
                // at row 31.
                _op.sheet.InsertAndCopyNew(sheetIndex, codeRow, newRow, InsertNumber);
           
            return true;
        }

        /// <summary>
        /// This works the same as the name-based overload, but takes the sheet number directly.
        /// Only 0 is rejected as a sheet number.
        /// </summary>
        public bool 插入行(int sheetIndex, int codeRow, int newRow, int InsertNumber = 1)
        {
            var nIndex=sheetIndex;
            if (nIndex == 0) return false;
            if (codeRow <= 0) return false;
            if (newRow <= 0) return false;
            if (InsertNumber <= 0) return false;
                _op.sheet.InsertAndCopyNew(nIndex, codeRow, newRow, InsertNumber);
           
            return true;
        }
		/// <summary>
		/// 按表名删除行,必须先打开xlsLib,否则返回false
		/// </summary>
		/// <param name="sheetIndex"></param>
		/// <param name="row"></param>
		public bool 删除行(string sheetName, int row)
		{
		    // A number of 0 means the name was not found. Row numbers start at 1.
		    int sheetIndex = 名称转序号(sheetName);
			if(sheetIndex == 0) return false;
			if(row <= 0) return false;
			
			   _op.sheet.DeleteRowX(sheetIndex, row);
			
			return true;
		}
		/// <summary>
		/// 删除指定表sheet的行,必须先打开xlsLib,否则返回false
		/// </summary>
		/// <param name="sheetIndex"></param>
		/// <param name="row"></param>
		public bool 删除行(int sheetIndex, int row)
		{
			// Only 0 is rejected as a sheet number; the row must be 1 or greater.
			var nIndex=sheetIndex;
			if(nIndex == 0) return false;
			if(row <= 0) return false;
			
			   _op.sheet.DeleteRowX(nIndex, row);
			
			return true;
		}
	}

	
  public class SheetEn
  {
    private NxOp _op;
    public SheetEn(NxOp xls)
    {
       this._op=xls;
    }
     /// <summary>
     /// 获得表名列表
     /// </summary>
     private List<string> SheetNames
     {
       get{return _op.sheet.SheetNames;}
     }
     /// <summary>
     /// 按sheet名获得序号
     /// </summary>
     /// <param name="name"></param>
     /// <returns></returns>
     public int NameToIndex(string name)
     {
         return _op.sheet.NameToNum(name);
     }
     /// <summary>
     /// 按序号获得名称
     /// </summary>
     /// <param name="Index"></param>
     /// <returns></returns>
     public string IndexToName(int index)
     {
       return _op.sheet.NumToName(index);
     }
     /// <summary>
     /// 是否存在指定名称sheet
     /// </summary>
     /// <param name="name"></param>
     /// <returns></returns>
     public bool IsSheet(string name)
     {
       // This code treats a sheet number of 0 as "no sheet with this name", so sheet numbers start
       // at 1.
       if(NameToIndex(name)==0)return false;
       return true;
     }
     /// <summary>
     /// 是否存在指定序号的sheet
     /// </summary>
     /// <param name="Index"></param>
     /// <returns></returns>
     public bool IsSheet(int Index)
     {
       // An empty name means no sheet has this number.
       if(IndexToName(Index)=="")return false;
       return true;
     }
     /// <summary>
     /// sheet数量
     /// </summary>
     public int Count
     {
       get{return SheetNames.Count;}
     }
     /// <summary>
     /// 复制sheet，返回是否成功
     /// </summary>
     /// <param name="codeSheet">被复制的sheet名或序号</param>
     /// <param name="newSheet">新sheet名或序号</param>
     /// <returns></returns>
     public bool Copy(string codeSheet, string newSheet)
     {
         return  _op.sheet.CopySheet2(codeSheet, newSheet);
     }
     /// <summary>
     /// 删除sheet,返回是否成功
     /// </summary>
     /// <param name="sheetName"></param>
     /// <returns></returns>
     public bool Delete(string name)
     {
      return _op.sheet.DelSheet(name);
     }
     /// <summary>
     /// 重命名sheet名，成功返回true
     /// 返回false原因：旧名没有或重名
     /// </summary>
     /// <param name="codeName">被重命名的名称</param>
     /// <param name="newName">新名称</param>
     /// <returns></returns>
     public bool Rename(string codeName, string newName)
     {
       var list=SheetNames;
       // The old name must appear exactly once in the sheet list; if it is absent or repeated,
       // nothing is renamed and false is returned.
       if(list.Where(t=>t==codeName).Count()!=1)return false;//原名必须仅只有1个，否则返回false
       // The new name must not already be in the list, so a rename never creates a duplicate name.
       // Renaming a sheet to its own name also returns false.
       if(list.Where(t=>t==newName).Count()!= 0)return false;//为空则更名，存在则返回false
        _op.sheet.RenName(codeName, newName);
      
       return true;
     }
     /// <summary>
     /// 插入行,必须先打开xlsLib,以sheetIndex方式
     /// 举例:刑侦工作簿，复制行27，并插入到第31行，插入位置必须要大于27，
     ///sheetName:sheet表名称
     ///codeRow：被复制的原行号
     ///newRow:插入新行的插入点
     ///InsertNumber=1：插入行数
     ///example:刑侦3,27,31
     /// </summary>
     /// <param name="sheetIndex"></param>
     /// <param name="codeRow"></param>
     /// <param name="newRow"></param>
     /// <param name="InsertNumber"></param>
     public bool InsertRow(string sheetName, int codeRow, int newRow, int InsertNumber=1)
     {
       // A number of 0 means the name was not found. Zero or negative rows and counts are also
       // rejected before anything is inserted.
       int sheetIndex=NameToIndex(sheetName);
       if(sheetIndex==0)return false;
       if(codeRow<=0)return false;
       if(newRow<=0)return false;
       if(InsertNumber<=0)return false;
       
       // For example, codeRow 27, newRow 31 and InsertNumber 1 insert one copy of row 27 at row
       // 31.
       _op.sheet.InsertAndCopyNew(sheetIndex,codeRow, newRow, InsertNumber);
       return true;
     }
     /// <summary>
     /// 插入行 示例:查看插入行.sh,此为简化算法
     /// </summary>
     /// <param name="sheetName"></param>
     /// <param name="codeRow"></param>
     /// <param name="newRow"></param>
      /// <param name="InsertNumber"></param>
     public bool InsertRow(int sheetIndex, int codeRow, int newRow, int InsertNumber=1)
     {
       // Only 0 is rejected as a sheet number. Rows and the count must be 1 or greater.
       int nIndex=sheetIndex;
       if(nIndex==0)return false;
       if(codeRow<=0)return false;
       if(newRow<=0)return false;
       if(InsertNumber<=0)return false;
       _op.sheet.InsertAndCopyNew(nIndex,codeRow, newRow, InsertNumber);
       return true;
     }
     /// <summary>
     /// 按表名删除行,必须先打开xlsLib,否则返回false
     /// </summary>
     /// <param name="sheetIndex"></param>
     /// <param name="row"></param>
     public bool DeleteRow(string sheetName, int row)
     {
       // A number of 0 means the name was not found. Row numbers start at 1.
       int sheetIndex=NameToIndex(sheetName);
       if(sheetIndex==0)return false;
       if(row<=0)return false;
       _op.sheet.DeleteRowX(sheetIndex, row);
       return true;
     }
     /// <summary>
     /// 删除指定表sheet的行,必须先打开xlsLib,否则返回false
     /// </summary>
     /// <param name="sheetIndex"></param>
     /// <param name="row"></param>
     public bool DeleteRow(int sheetIndex, int row)
     {
       // Only 0 is rejected as a sheet number; the row must be 1 or greater.
       int nIndex=sheetIndex;
       if(nIndex==0)return false;
       if(row<=0)return false;
       _op.sheet.DeleteRowX(nIndex, row);
       return true;
     }
  }

}
