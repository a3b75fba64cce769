/*
 * Builds a run of styled characters for one cell. Each AddChar appends the character to txt, its
 * measured width to ws and its style to rs, so the three stay index-aligned. maxSize tracks the
 * style with the greatest font height, cout sums the widths, and DelBack1 pops the last character
 * and its style back to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NPOI.SS.UserModel;
using Sky.Script;

namespace Sky.Script
{
    //自动修改数据项的展现方案，在一个格子里展现
    public class AutoTest : MarshalByRefObject
    {
        public string txt;
        /// <summary>
        /// Width of each character in txt at the same index, measured with fontZoom.
        /// </summary>
        public List<double> ws;
        public List<RichConf> rs;
        public RichConf maxSize;
        public double fontZoom;
        /// <summary>
        /// A null lease keeps this remoted object from expiring.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
        /// <summary>
        /// Sum of ws; 0 when empty.
        /// </summary>
        public double cout
        {
            get
            {
                double ws_Total = 0;
                for (int i = 0; true; i++)
                {
                    if (i >= ws.Count)
                        break;
                    ws_Total += ws[i];
                }
                return ws_Total;
            }
        }
        public AutoTest(double fontZoom=1)
        {
            txt = "";
            ws = new List<double>();
            rs = new List<RichConf>();
            this.fontZoom = fontZoom;
        }
        public AutoTest(AutoTest at)
        {
            fontZoom = at.fontZoom;
            txt = at.txt;
            // New lists, so edits to the copy leave the source's lists alone; the RichConf objects
            // themselves are shared.
            ws = at.ws.ToList();
            rs = at.rs.ToList();
            maxSize = at.maxSize;
        }
        public AutoTest(char t, RichConf rc)
        {
            fontZoom = 1;
            txt = "";
            ws = new List<double>();
            rs = new List<RichConf>();
            AddChar(t, rc);
        }
        /// <summary>
        /// Needs at least one character or the indexing throws. maxSize is rescanned because the
        /// removed style may have been the largest, and it becomes null when nothing is left.
        /// </summary>
        public void DelBack1(out char t, out RichConf rc)
        {
            rc = rs[rs.Count - 1];
            t = txt[txt.Length - 1];
            txt = txt.Substring(0, txt.Length - 1);
            ws.RemoveAt(ws.Count - 1);
            rs.RemoveAt(rs.Count - 1);
            maxSize = rs.Count > 0 ? rs[0] : null;
            for (int i = 1; i < rs.Count; i++)
            {
                if (maxSize.font.FontHeightInPoints < rs[i].font.FontHeightInPoints)
                {
                    maxSize = rs[i];
                }
            }
        }
        public double GetCharWdith(char t, RichConf rc)
        {

            return CellObj.ReadTextWidth(t.ToString(), rc.font, fontZoom);
        }
        public void AddChar(char t, RichConf rc)
        {
            txt += t;
            ws.Add(GetCharWdith(t, rc));
            rs.Add(rc);
            // The strict comparison keeps the earliest style on ties: heights 10, 12, 12 leave
            // maxSize at the first 12.
            if (maxSize == null)
            {
                maxSize = rc;
            }
            else if (maxSize.font.FontHeightInPoints < rc.font.FontHeightInPoints)
            {
                maxSize = rc;
            }
        }
    }
}
