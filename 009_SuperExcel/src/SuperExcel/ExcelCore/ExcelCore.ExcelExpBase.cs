/*
 * Gives derived classes direct access to the Excel application, workbook collection and workbook
 * held by one shared ExcelOp.
 */
using Microsoft.Office.Interop.Excel;

namespace SuperExcel.ExcelCore
{
    public class ExcelExpBase
    {
        public ExcelOp exb;

        public ExcelExpBase(ExcelOp exb)
        {
            this.exb = exb;
        }

        /// <summary>
        /// Each getter reads through exb at every access, so changes made to exb are seen here at
        /// once.
        /// </summary>
        public Microsoft.Office.Interop.Excel.Application app
        {
            get { return exb.app; }
        }

        public Workbooks wbs
        {
            get { return exb.wbs; }
        }

        public Workbook wb
        {
            get { return exb.wb; }
        }
    }
}
