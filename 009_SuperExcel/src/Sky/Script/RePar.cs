/*
 * RePar is one substitution rule: old text txt becomes newTxt, with optional font overrides. ReDat
 * adds the start offset sp and serves as one segment of parsed text.
 */
using System;
using System.Windows.Forms;
using NPOI.SS.UserModel;

namespace Sky.Script
{
    //参数转新方法
    public class RePar : MarshalByRefObject
    {
        public string txt;//旧的参数
        public string newTxt;//新方法
        public string fontName;
        public short fontSize;
        public override object InitializeLifetimeService()
        {
            return null;
        }
        public RePar()
        {
            fontName = "";
        }
        public RePar(string txt, string newTxt) : this()
        {
            this.txt = txt;
            this.newTxt = newTxt;
        }
    }

    //单个参数，或单个单词
    public partial class ReDat : RePar
    {
        public int sp;//开始字符
        /// <summary>
        /// Formats as sp:txt, a tab, then newTxt, e.g. "2:b\tB".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}:{1}\t{2}", sp, txt,newTxt);
        }
    }
}
