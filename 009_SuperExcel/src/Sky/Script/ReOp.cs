/*
 * Cuts codeTxt into an ordered list of ReDat segments by finding each parameter's txt in it,
 * passing each segment its start offset. Matched segments carry the parameter's newTxt, fontName
 * and fontSize. The text between matches becomes segments whose newTxt equals their txt.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Sky.Script
{
    public class ReOp : MarshalByRefObject
    {
        public List<ReDat> rds;
        public List<RePar> pars;//参数列表
        public string codeTxt;
        public override object InitializeLifetimeService()
        {
            return null;
        }
        public ReOp(string codeTxt, List<RePar> pars)//参数列表
        {
            rds = new List<ReDat>();
            if (codeTxt == null)
                codeTxt = "";
            if (pars == null)
            {
                pars = new List<RePar>();
            }
            this.codeTxt = codeTxt;
            this.pars = pars;
            Init();
        }
        void Init()
        {
            ReDat js;
            int i = 0;
            int j = 0;
            int p = 0;
            string tre = "";
            // Empty text gives a single segment with empty newTxt; no parameters gives one segment
            // mapping the whole text to itself.
            if (this.codeTxt == "")
            {
                rds.Add(new ReDat(0, codeTxt, ""));
                return;
            }
            if (pars.Count == 0)
            {
                rds.Add(new ReDat(0, codeTxt, codeTxt));
                return;
            }
            // i marks the start of unconsumed text and j the end of the window codeTxt[i..j]. A
            // match is taken as soon as the window ends with a parameter, so earlier list entries
            // win when several end at the same j. Example: "a+b" with pars a, b gives segments
            // 0:a, 1:+, 2:b.
            for (j = 0; j < codeTxt.Length; j++)
            {
                for (p = 0; p < pars.Count; p++)
                {
                    tre = "";
                    string ss = codeTxt.Substring(i, j - i + 1);
                    if (Haped(ss, pars[p].txt, ref tre))
                    {
                        if (tre != "")
                        {
                            rds.Add(new ReDat(i, tre, tre));
                        }
                        i += tre.Length;
                        js = new ReDat(i, pars[p].txt, pars[p].newTxt);
                        js.fontName = pars[p].fontName;
                        js.fontSize = pars[p].fontSize;
                        rds.Add(js);
                        i += pars[p].txt.Length;
                    }
                }
            }
            // Text after the last match is kept as one plain segment.
            if (i != codeTxt.Length)
            {
                string rest = codeTxt.Substring(i, codeTxt.Length - i);
                rds.Add(new ReDat(i, rest, rest));
            }
        }
        /// <summary>
        /// True when s1 ends with s2. s3 receives the part of s1 before that ending, and it is
        /// written even when the ending does not match.
        /// </summary>
        bool Haped(string s1, string s2, ref string s3)
        {
            string s4;
            if (s1.Length < s2.Length)
                return false;
            s4 = s1.Substring(s1.Length - s2.Length, s2.Length);
            if (s1.Length != s2.Length)
            {
                s3 = s1.Substring(0, s1.Length - s2.Length);
            }
            else
                s3 = "";
            if (s2 == s4)
                return true;
            return false;
        }
    }
}
