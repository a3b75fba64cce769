/*
 * Keeps a list of help-text entries and fills a ListBox with the entries matching a search. Add
 * skips any string whose Text is already stored, and Del removes every entry with that Text. The
 * ListBox shows each entry's ToString value. GetText maps a shown string back to its entry, while
 * GetTextToObj looks entries up by Text.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace PublicLib
{
    [System.Serializable]
    public class HelpTextOp
    {
        public List<HelpTextDat> list;
        public HelpTextOp()
        {
            list = new List<HelpTextDat>();
        }

        public HelpTextOp(HelpTextDat[] dats)
        {
            list = new List<HelpTextDat>(dats);
        }

        /// <summary>
        /// Stops at the first entry whose Text equals text, so cnt never goes past 1.
        /// </summary>
        public bool Exists(string text)
        {
            int cnt = 0;
            foreach (HelpTextDat dat in list)
            {
                if (dat.Text == text)
                    cnt++;
                if (cnt >= 1)
                    return true;
            }
            return false;
        }

        public void Add(params string[] texts)
        {
            foreach(string t in texts)
            {
               Add( t);
            }
        }

        /// <summary>
        /// Duplicates are judged by exact Text equality, so adding "a" twice stores one entry.
        /// </summary>
        public void Add(string text)
        {
            if (!Exists(text))
                list.Add(new HelpTextDat(text));
        }

        public int Del(string text)
        {
            int i = 0;
            for (int j = 0; j < list.Count; j++)
            {
                if (list[j].Text == text)
                {
                    list.RemoveAt(j);
                    // Stepping back after RemoveAt makes the loop check the element that shifted
                    // into index j. With matches at 0 and 1, both are removed and 2 is returned.
                    j -= 1;
                    i += 1;
                }
            }
            return i;
        }

        public bool Find(string text, ListBox lb)
        {
            bool rtn = false;

            lb.Items.Clear();
            foreach (HelpTextDat hlpText in list)
            {
                if (hlpText.Find(text))
                {
                    string str2 = (string)hlpText.ToString();
                    // Skips entries whose ToString value is already listed, so each shown string
                    // appears once.
                    if (lb.Items.Contains(str2))
                        continue;
                    lb.Items.Add(str2);
                    rtn = true;
                }
            }
            if (!rtn)
            {
                lb.Visible = false;
                return rtn;
            }
            // Hides the list when its only suggestion is exactly the typed text, since there is
            // nothing else to pick.
            if (lb.Items.Count == 1 && GetText(lb.Items[0].ToString()).Text == text)
            {
                lb.Visible = false;
                return rtn;
            }
            lb.SelectedItem = lb.Items[0];
            lb.Visible = true;
            return rtn;
        }
        /// <summary>
        /// Checks exact Text equality only and changes no control.
        /// </summary>
        public bool Find(string text)
        {
            bool rtn = false;
            foreach (HelpTextDat dat in this.list)
            {
                if (text == dat.Text)
                    rtn = true;
            }
            return rtn;
        }

        public HelpTextDat GetText(string text)
        {
            HelpTextDat rtn = null;
            foreach (HelpTextDat dat in list)
            {
                if ((string)dat.ToString() == text)
                {
                    rtn = dat;
                    break;
                }
            }
            return rtn;
        }

        public HelpTextDat GetTextToObj(string text)
        {
            HelpTextDat rtn = null;
            foreach (HelpTextDat dat in list)
            {
                if (dat.Text == text)
                {
                    rtn = dat;
                    break;
                }
            }
            return rtn;
        }
    }
}
