/*
 * Holds the data behind a help text box: a HelpTextOp whose list carries HelpTextDat entries, plus
 * title, tag, default-value and YZText strings and the isTextList flag. The static factories build
 * that list from "value|title" strings or leave it empty.
 */
using System;
using System.Collections.Generic;
using PublicLib;

namespace HelpEditLib
{
    public class HelpDat
    {
        public HelpTextOp hop;

        public string YZText;

        public string TileText;
        public string tagText;

        public string DefValue;

        //当设置字典时,不用创建子Tag
        public bool isTextList;

        public HelpDat()
        {
            hop = new HelpTextOp();

            YZText = "";
        }
        public HelpDat(HelpTextOp hop, string YZText, string TileText, bool isTextList)
        {
            this.hop = hop;

            this.YZText = YZText;

            this.TileText = TileText;

            this.isTextList = isTextList;
        }
        /// <summary>
        /// texts结构:满值|标题
        /// </summary>
        /// <param name="texts"></param>
        /// <returns></returns>
        public static HelpDat ForTextList(string title, bool isTextList, params string[] texts)
        {
            HelpDat hd = new HelpDat();
            hd.hop = new HelpTextOp();
            hd.hop.list = new List<HelpTextDat>();
            foreach (var item in texts)
            {
                // Each item is split on '|': "10|Ten" gives a two-argument entry ("10", "Ten"),
                // while "Ten" with no bar is passed whole. Any parts after a second bar are
                // dropped.
                var strs = item.Split('|');
                if (strs.Length == 1)
                    hd.hop.list.Add(new HelpTextDat(item));
                else
                    hd.hop.list.Add(new HelpTextDat(strs[0], strs[1]));
            }
            hd.TileText = title;
            hd.YZText = "";
            hd.isTextList = isTextList;

            return hd;
        }
        /// <summary>
        /// Gives an empty list, empty title and YZText, and isTextList false. tagText and DefValue
        /// are left unset.
        /// </summary>
        public static HelpDat FormDef()
        {
            HelpDat hd = new HelpDat();
            hd.hop.list = new List<HelpTextDat>();
            hd.TileText = "";
            hd.YZText = "";
            hd.isTextList = false;
            return hd;
        }
    }
}
