using System;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace Sky.Script
{
    /// <summary>
    /// 富文本对象
    /// </summary>
    public class RichTextOp : MarshalByRefObject
    {
        public HSSFRichTextString irs;
        //永MarshalByRefObject不能被销毁掉
        public override object InitializeLifetimeService()
        {
            // Null lease keeps this object alive for remote callers in other application domains.
            return null;
        }
        /// <summary>
        /// 创建富文本
        /// </summary>
        /// <param name="str">初始的文本</param>
        public RichTextOp(string str="")
        {
            irs = new HSSFRichTextString(str);
        }
        /// <summary>
        /// 创建富文本
        /// </summary>
        /// <param name="irs">富文本对象</param>
        public RichTextOp(IRichTextString irs)
        {
            // The as cast leaves irs null when the string is not HSSF; every member below then
            // throws a NullReferenceException.
            this.irs = irs as HSSFRichTextString;
        }
        public int 长度
        {
            get
            {
                return irs.Length;
            }
        }
        /// <summary>
        /// 获取富文本中字体数量
        /// </summary>
        public int 字体数量
        {
            get
            {
                return irs.NumFormattingRuns;
            }
        }
        /// <summary>
        /// 获取纯文本
        /// </summary>
        public string 纯文本
        {
            get
            {
                return irs.String;
            }
        }

        /// <summary>
        /// 将字体应用于所有富文本
        /// </summary>
        /// <param name="font">字体</param>
        public void 应用字体(IFont font)
        {
            irs.ApplyFont(font);
        }
        /// <summary>
        /// 将字体Index应用于所有富文本
        /// </summary>
        /// <param name="fontIndex">字体Index</param>
        public void 应用字体(short fontIndex)
        {
            irs.ApplyFont(fontIndex);
        }
        /// <summary>
        /// 将字体应用于指定范围内的富文本
        /// </summary>
        /// <param name="startIndex">开始位置</param>
        /// <param name="endIndex">截至位置</param>
        /// <param name="font">字体</param>
        public void 应用字体(int startIndex, int endIndex, IFont font)
        {
            // endIndex is exclusive, unlike RichConf.结束, which is inclusive.
            irs.ApplyFont(startIndex, endIndex, font);
        }

        /// <summary>
        /// 将字体Index应用于指定范围内的富文本
        /// </summary>
        /// <param name="startIndex">开始位置</param>
        /// <param name="endIndex">截至位置</param>
        /// <param name="fontIndex">字体</param>
        public void 应用字体(int startIndex, int endIndex, short fontIndex)
        {
            irs.ApplyFont(startIndex, endIndex, fontIndex);
        }
        /// <summary>
        /// 清除格式
        /// </summary>
        public void 清除格式()
        {
            // Removes all formatting runs, so 字体数量 afterwards reads zero.
            irs.ClearFormatting();
        }
        /// <summary>
        /// 获取指定位置的字体ID
        /// </summary>
        /// <param name="i">下标位置</param>
        /// <returns>返回字体ID</returns>
        public short 取字符字体(int i)
        {
            // i is a character index, whereas 取字体使用次数 takes a formatting-run index.
            return irs.GetFontAtIndex(i);
        }

        /// <summary>
        /// 获取指定格式段的字体ID
        /// </summary>
        /// <param name="index">格式段序号</param>
        /// <returns>返回字体ID</returns>
        public short 取字体使用次数(int index)
        {
            // Despite the member name, this returns the font ID of formatting run number index,
            // not a usage count; index must be below 字体数量.
            return irs.GetFontOfFormattingRun(index);
        }

        /// <summary>
        /// 获取或设置底层字符串对象
        /// </summary>
        public NPOI.HSSF.Record.UnicodeString 字符串
        {
            get
            {
                return irs.UnicodeString;
            }
            set
            {
                // Replaces the backing string and its runs at once, so values read earlier from
                // 长度, 字体数量 or 纯文本 no longer hold.
                irs.UnicodeString = value;
            }
        }
    }
}
