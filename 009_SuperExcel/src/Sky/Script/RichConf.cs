/*
 * RichConf pairs a text segment with its font, font ID and character range, and its static helpers
 * work over an ordered list of segments: looking up the font ID at a position, printing or joining
 * the segments, and applying each segment's font to a RichTextOp.
 */
using System;
using System.Collections.Generic;

namespace Sky.Script
{
    /// <summary>
    /// 选区样式
    ///</summary>
    public class RichConf:MarshalByRefObject
    {
        // 字体ID
        public short fontID;
        public NPOI.SS.UserModel.IFont font;
        public int 开始;
        public int 长度;
        /// <summary>
        /// The end index is inclusive: 开始=3 and 长度=4 give 6, while 长度=0 gives 开始-1, an empty range.
        /// </summary>
        public int 结束 { get { return 开始 + 长度 - 1; } }
        public string txt;
        public bool isNo;
        //永MarshalByRefObject不能被销毁掉
        public override object InitializeLifetimeService()
        {
            // Returning null gives the remoted object no lease expiry.
            return null;
        }
        public RichConf(string txt, NPOI.SS.UserModel.IFont font, short id, int 开始 = 0, int 长度 = 0)
        {
            this.txt = txt;
            this.font = font;
            this.开始 = 开始;
            this.长度 = 长度;
            fontID = id;
        }
        public override string ToString()
        {
            if (font != null)
            {
                return string.Format("{0}:{1}~{2}【{3}:{4}】字体：{5}", fontID, 开始, 结束, 长度, txt, font.FontName);
            }
            return string.Format("{0}:{1}~{2}【{3}:{4}】", fontID, 开始, 结束, 长度, txt);
        }

        /// <summary>
        /// 获取某索引对应的字体索引
        /// </summary>
        /// <param name="rfs"></param>
        /// <param name="p"></param>
        /// <returns></returns>
        public static short GetFontIndex(List<RichConf> rfs, int p)
        {
            // Segments are checked in list order, so if ranges overlap the first match wins; -1
            // means no range holds p.
            foreach (var rc in rfs)
            {
                if (p >= rc.开始 && p <= rc.结束)
                {
                    return rc.fontID;
                }
            }
            return -1;
        }
        public static string ListToString(List<RichConf> rfs)
        {
            string txt = "";
            for (int i = 0; i < rfs.Count; i++)
            {
                // Every entry, including the last, ends with a newline.
                txt += rfs[i].ToString() + "\n";
            }
            return txt;
        }
        public static string ListToTxT(List<RichConf> rfs)
        {
            string txt = "";
            for (int i = 0; i < rfs.Count; i++)
            {
                txt += rfs[i].txt;
            }
            return txt;
        }
        public static void SetFont(List<RichConf> rfs,ref RichTextOp rop)
        {
            int startIndex = 0;
            for (int i = 0; i < rfs.Count; i++)
            {
                RichConf rf = rfs[i];
                // Ranges come from the running total of txt lengths, not from 开始/长度: "ab" then
                // "cde" give 0 to 2, then 2 to 5.
                int endIndex = startIndex + rf.txt.Length;
                rop.应用字体(startIndex, endIndex, rf.font);
                startIndex = endIndex;
            }
        }
    }
}
