/*
 * Filters and reorders the editor's IntelliPrompt member list as the user types. The word before
 * the caret is matched against each item's text, and items containing CJK ideographs are also
 * matched against their pinyin initials and full pinyin. textBox1_TextChanged acts only while
 * memberListShown is set, and it clears that flag each time it runs. It detaches itself from
 * TextChanged while it rebuilds the list and reattaches afterwards, so its own edits cannot
 * re-enter it. The partial class also hooks shortcut keys on the owning form in init and provides
 * assembly-path and directory helpers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using NPinyin;
using ActiproSoftware.SyntaxEditor;
using System.Reflection;
using ActiproSoftware.SyntaxEditor.Addons.DotNet.Dom;

namespace ScriptEditor
{
    public partial class SkyCodeControl : UserControl
    {
        /// <summary>
        /// When the list closes without being cancelled, sets isCompleting. If the chosen item's
        /// image index is 15 or 12, it inserts ";" through InsertSurroundingText as typing, then
        /// starts polling with 100 so that AdvanceSelectionAndShowMemberList runs.
        /// </summary>
        private void textBox1_KeyUp(object sender, CancelEventArgs e)
        {
            if (e.Cancel)
            {
                return;
            }
            isCompleting = true;
            IntelliPromptMemberListItem selectedItem = syntaxEditor.IntelliPrompt.MemberList.SelectedItem;
            if (selectedItem.ImageIndex == 15 || selectedItem.ImageIndex == 12)
            {
                syntaxEditor.SelectedView.InsertSurroundingText(DocumentModificationType.Typing, ";", "", true);
                scriptHelper.StartPolling(100, new Polling.PollingTimer.StepCallback(AdvanceSelectionAndShowMemberList));
            }
        }

        private string GetTextString()
        {
            // Takes the caret line only up to the caret column, so text after the caret never
            // takes part in matching.
            string returnstring = syntaxEditor.Document.Lines[syntaxEditor.SelectedView.Selection.EndPosition.Line].Text;
            returnstring = returnstring.Substring(0, syntaxEditor.SelectedView.Selection.EndPosition.Character);
            // lastTypedChar is appended unless the text already ends with it; an empty line becomes
            // just that value.
            if (returnstring == "")
            {
                returnstring = lastTypedChar;
            }
            else if (returnstring[returnstring.Length - 1].ToString() != lastTypedChar)
            {
                returnstring += lastTypedChar;
            }

            string word = "";
            // Any of these characters ends the word. For example, "obj.Na" with lastTypedChar "a"
            // already ends in "a", and scanning back stops at '.', giving "Na".
            string fuhaoarr = ".):(|'\" [";
            for (int i = returnstring.Length - 1; i >= 0; i--)
            {
                if (fuhaoarr.IndexOf(returnstring[i]) != -1)
                {
                    break;
                }
                word = returnstring[i] + word;
            }
            return word;
        }

        /// <summary>
        /// True for UTF-16 code units in U+4E00 to U+9FFF, the CJK Unified Ideographs block;
        /// characters outside it, including surrogate pairs, count as non-Chinese.
        /// </summary>
        private static bool CNLan(char ch)
        {
            if (ch >= 0x4e00 && ch <= 0x9fff) return true;
            return false;
        }

        /// <summary>
        /// Returns true as soon as one character is in that range; an empty string gives false.
        /// </summary>
        private static bool IsChinese(string chArr)
        {
            string chArrStr = chArr;

            for (var ii = 0; ii < chArrStr.Length; ii++)
            {
                if (CNLan(chArrStr[ii]))
                {
                    return true;
                }
            }
            return false;
        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            if (!memberListShown)
            {
                return;
            }
            memberListShown = false;
            syntaxEditor.TextChanged -= new EventHandler(textBox1_TextChanged);
            syntaxEditor.IntelliPrompt.MemberList.BeginUpdate();

            string _keywords_string = GetTextString();
            // pendingInput keeps the same word that this pass filters with.
            pendingInput = _keywords_string;
            IntelliPromptMemberList promptList = syntaxEditor.IntelliPrompt.MemberList;

            // Snapshot of the current items, needed because promptList is cleared and refilled
            // below while these items are still being read.
            List<IntelliPromptMemberListItem> translist = new List<IntelliPromptMemberListItem>();
            foreach (IntelliPromptMemberListItem memberList in promptList)
            {
                translist.Add(memberList);
            }
            // An empty list or a whitespace-only word leaves the list exactly as it was.
            if (promptList.Count != 0 && _keywords_string.Trim() != "")
            {
                List<IntelliPromptMemberListItem> _backlist = new List<IntelliPromptMemberListItem>(); //所有可能需要的代码
                List<IntelliPromptMemberListItem> _backFrontFilelist = new List<IntelliPromptMemberListItem>();
                List<IntelliPromptMemberListItem> _backFilelist = new List<IntelliPromptMemberListItem>();
                List<IntelliPromptMemberListItem> _backFrontDirlist = new List<IntelliPromptMemberListItem>();
                List<IntelliPromptMemberListItem> _backDirlist = new List<IntelliPromptMemberListItem>();

                int thisdel;

                foreach (IntelliPromptMemberListItem memberList in translist)
                {
                    // Pinyin matching applies only from two typed characters on. A single
                    // character, or a Chinese item that fails pinyin matching, falls through to
                    // the plain text test.
                    if (_keywords_string.Length >= 2)
                    {
                        if (IfInputOrChinese(_keywords_string, memberList.Text, out thisdel))
                        {
                            if (thisdel == 1)
                            {
                                _backFrontFilelist.Add(memberList);
                            }
                            else if (thisdel == 2)
                            {
                                _backFilelist.Add(memberList);
                            }
                            continue;
                        }
                    }

                    if (IfHasInput(_keywords_string, memberList.Text, out thisdel))
                    {
                        if (thisdel == 3)
                        {
                            _backFrontDirlist.Add(memberList);
                        }
                        else if (thisdel == 4)
                        {
                            _backDirlist.Add(memberList);
                        }
                    }
                }

                // Final order: Chinese prefix hits, Chinese substring hits, plain prefix hits,
                // plain substring hits. Within each group the original list order is kept.
                _backlist.AddRange(_backFrontFilelist);
                _backlist.AddRange(_backFilelist);
                _backlist.AddRange(_backFrontDirlist);
                _backlist.AddRange(_backDirlist);

                // If nothing matches, the unfiltered list stays visible rather than becoming
                // empty.
                if (_backlist.Count != 0)
                {
                    // Clears the selection before the items are removed so the selection never
                    // points at an item that is gone.
                    promptList.SelectedItem = null;
                    promptList.Clear();
                    promptList.AddRange(_backlist.ToArray());
                    // Preselects the best match only when five or fewer items remain.
                    if (_backlist.Count <= 5)
                    {
                        promptList.SelectedItem = _backlist[0];
                    }
                }
            }

            syntaxEditor.IntelliPrompt.MemberList.EndUpdate();
            syntaxEditor.TextChanged += new EventHandler(textBox1_TextChanged);
        }

        /// <summary>
        /// Returns false when s has no ideographs. del becomes 1 when v is a prefix of the
        /// initials, the spaceless pinyin, or s itself, and 2 when it only occurs inside one of
        /// them. For example, with pinyin "zhong wen", "zh" gives 1 and "wen" gives 2.
        /// </summary>
        private bool IfInputOrChinese(string v, string s, out int del)
        {
            string sF, vs;
            int i;

            del = 0;
            if (!IsChinese(s))
            {
                return false;
            }
            v = v.ToUpper();

            sF = Pinyin.GetInitials(s).ToUpper();
            vs = "";
            string pinyin = Pinyin.GetPinyin(s);

            // Strips the spaces between syllables so a query can span syllable boundaries, for
            // example "ZHONGW".
            for (i = 0; i < pinyin.Length; i++)
            {
                if (pinyin[i] == ' ') continue;
                vs += pinyin[i].ToString();
            }
            vs = vs.ToUpper();

            if (v.Length <= sF.Length)
            {
                if (sF.Substring(0, v.Length) == v)
                {
                    del = 1;
                    return true;
                }
            }
            if (v.Length <= vs.Length)
            {
                if (vs.Substring(0, v.Length) == v)
                {
                    del = 1;
                    return true;
                }
            }
            // s is not uppercased here, so this test and the final substring test compare the
            // uppercased input with the item's text as written.
            if (v.Length <= s.Length)
            {
                if (s.Substring(0, v.Length) == v)
                {
                    del = 1;
                    return true;
                }
            }

            if (sF.IndexOf(v) != -1)
            {
                del = 2;
                return true;
            }
            if (vs.IndexOf(v) != -1)
            {
                del = 2;
                return true;
            }
            if (s.IndexOf(v) != -1)
            {
                del = 2;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Case-insensitive through ToUpper on both strings. del is 3 for a prefix and 4 for a
        /// substring, so prefix matches rank first.
        /// </summary>
        private bool IfHasInput(string v, string s, out int del)
        {
            del = 0;
            v = v.ToUpper();
            s = s.ToUpper();

            if (v.Length <= s.Length)
            {
                if (s.Substring(0, v.Length) == v)
                {
                    del = 3;
                    return true;
                }
            }

            if (s.IndexOf(v) != -1)
            {
                del = 4;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Cuts the path at its last backslash, then drops any trailing backslashes. For example,
        /// "C:\a\b\app.exe" gives "C:\a\b", and "C:\a\\x" gives "C:\a". A path without a backslash
        /// comes back unchanged, and one made only of backslashes gives "".
        /// </summary>
        public static string GetDir(string Path) //上级目录
        {
            int i = Path.Length;
            string s;
            for (int f = Path.Length - 1; f >= 0; f--)
            {
                if (Path[f] == '\\')
                {
                    i = f;
                    break;
                }
            }

            s = Path.Substring(0, i);
            for (int j = s.Length - 1; j >= 0; j--)
            {
                if (s[j] != '\\')
                    return s.Substring(0, j + 1);
            }
            return "";
        }

        public static string RunPath_Dir()
        {
            // Directory holding the assembly that defines testClass.
            return GetDir(new testClass().GetType().Assembly.Location);
        }

        public static string RunPath_File(object obj)
        {
            // Full file path of the assembly that defines obj's runtime type, not its directory.
            return obj.GetType().Assembly.Location;
        }
        /// <summary>
        /// True if the directory already exists or was created; any exception from the creation
        /// gives false instead of propagating.
        /// </summary>
        public static bool CreateDirectory(string directory)
        {
            if (!Directory.Exists(directory))
            {
                try
                {
                    Directory.CreateDirectory(directory);
                    return true;
                }
                catch
                {
                    return false;
                }
            }
            else return true;
        }

        /// <summary>
        /// May run repeatedly. Form discovery happens only while ownerForm is null, but the
        /// language data is reassigned on every call.
        /// </summary>
        public void init()
        {
            if (ownerForm == null)
            {
                this.parentControl = this;
                Control parentControl = Parent;
                // Climbs to the nearest Form; the parentControl field ends as the topmost ancestor below that
                // form, or this control if its parent is the form.
                while (true)
                {
                    if (parentControl == null || parentControl is Form)
                    {
                        break;
                    }
                    this.parentControl = parentControl;
                    parentControl = parentControl.Parent;
                }

                // If no form is found yet, ownerForm stays null and the next call to init tries
                // again. Once a form is found, the handler is attached only once.
                if (parentControl != null)
                {
                    ownerForm = parentControl as Form;
                    ownerForm.KeyDown += new KeyEventHandler(SkyCodeControl_KeyDown1);
                }
            }

            // Points the document's language data at projectResolver, replacing whatever was
            // there.
            syntaxEditor.Document.LanguageData = projectResolver;
        }

        /// <summary>
        /// Runs for key presses on the whole owner form, so shortcuts are ignored while the
        /// top-level container found by init is hidden. Alt+S saves with true, F6 compiles and F5
        /// runs. Each test is independent, so one key event can trigger more than one action only
        /// if several conditions hold at once.
        /// </summary>
        private void SkyCodeControl_KeyDown1(object sender, KeyEventArgs e)
        {
            if (!this.parentControl.Visible)
            {
                return;
            }
            if (e.KeyCode == Keys.S && e.Alt)
            {
                Save(true);
            }
            if (e.KeyCode == Keys.F6)
            {
                CompileButton_Click(null, null);
            }
            if (e.KeyCode == Keys.F5)
            {
                RunButton_Click(null, null);
            }
        }
    }
}
