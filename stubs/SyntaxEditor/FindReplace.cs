// Stand-in for ActiproSoftware.SyntaxEditor's find and replace (part of Actipro's commercial SyntaxEditor, see
// SyntaxEditor.cs). A find starts at the selection's end (its start when searching up) and wraps around the document
// (PastDocumentEnd); once a run of finds has come back past where it started, PastSearchStartOffset is set. The text
// is plain, a regular expression (.NET's) or a wildcard pattern (* any run, ? one character, # a digit, [...] one of).
// The document has no hidden text, so SearchHiddenText changes nothing. MarkAll colours the hits' background.
using System;
using System.Drawing;
using System.Text;
using System.Text.RegularExpressions;

namespace ActiproSoftware.SyntaxEditor
{
    public enum FindReplaceSearchType { Normal, RegularExpression, Wildcard }

    public enum FindReplaceStatusChangeType { Find, Replace, PastDocumentEnd, Ready }

    public delegate void FindReplaceStatusChangeEventHandler(object sender, FindReplaceStatusChangeEventArgs e);

    public class FindReplaceStatusChangeEventArgs : EventArgs
    {
        public FindReplaceStatusChangeEventArgs(FindReplaceStatusChangeType changeType, FindReplaceOptions options)
        {
            ChangeType = changeType;
            Options = options;
        }

        public FindReplaceStatusChangeType ChangeType { get; }
        public FindReplaceOptions Options { get; }
    }

    public class FindReplaceOptions
    {
        public string FindText { get; set; } = "";
        public string ReplaceText { get; set; } = "";
        public bool SearchInSelection { get; set; }
        public bool MatchCase { get; set; }
        public bool MatchWholeWord { get; set; }
        public bool SearchUp { get; set; }
        public bool SearchHiddenText { get; set; } = true;
        public FindReplaceSearchType SearchType { get; set; }
    }

    public class FindReplaceResultSet
    {
        public int Count { get; internal set; }
        public bool PastDocumentEnd { get; internal set; }
        public bool PastSearchStartOffset { get; internal set; }
        public bool ReplaceOccurred { get; internal set; }
    }

    /// <summary> The hit selector MarkAll may be given; the stand-in marks every hit the same way </summary>
    public class RegularExpressionHitSelector
    {
    }

    public class FindReplace
    {
        readonly SyntaxEditor editor;
        int hitStart = -1, hitLength, runStart, rangeStart, rangeEnd = -1;
        bool wrapped;

        internal FindReplace(SyntaxEditor editor) { this.editor = editor; }

        static Regex Pattern(FindReplaceOptions o)
        {
            string p = o.FindText ?? "";
            if (o.SearchType == FindReplaceSearchType.Normal)
                p = Regex.Escape(p);
            else if (o.SearchType == FindReplaceSearchType.Wildcard)
            {
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < p.Length; i++)
                {
                    char c = p[i];
                    int close = c == '[' ? p.IndexOf(']', i + 1) : -1;
                    if (close > i)
                    {
                        sb.Append(p, i, close - i + 1);
                        i = close;
                    }
                    else
                        sb.Append(c == '*' ? "[^\n]*" : c == '?' ? "[^\n]" : c == '#' ? "[0-9]" : Regex.Escape(c.ToString()));
                }
                p = sb.ToString();
            }
            if (o.MatchWholeWord)
                p = @"(?<![\w])(?:" + p + @")(?![\w])";
            return new Regex(p, (o.MatchCase ? RegexOptions.None : RegexOptions.IgnoreCase) | RegexOptions.Multiline);
        }

        // a run of finds goes on while the selection is the last hit; else it starts anew at the selection
        int Begin(FindReplaceOptions o)
        {
            int start = Math.Min(editor.Anchor, editor.Caret), end = Math.Max(editor.Anchor, editor.Caret);
            if (start == hitStart && end - start == hitLength)
                return o.SearchUp ? hitStart : hitStart + hitLength;
            runStart = o.SearchUp ? start : end;
            wrapped = false;
            rangeStart = 0;
            rangeEnd = -1;
            if (o.SearchInSelection && end > start)
            {
                rangeStart = start;
                rangeEnd = end;
                runStart = o.SearchUp ? end : start;
            }
            return runStart;
        }

        public FindReplaceResultSet Find(FindReplaceOptions o)
        {
            int from = Begin(o);
            FindReplaceResultSet result = new FindReplaceResultSet();
            string text = editor.Text;
            int end = rangeEnd < 0 ? text.Length : Math.Min(rangeEnd, text.Length), start = Math.Min(rangeStart, end);
            from = Math.Max(start, Math.Min(from, end));
            Regex r = Pattern(o);
            Match hit = o.SearchUp ? Last(r, text, start, from) : First(r, text, from, end);
            if (hit == null)
            {
                hit = o.SearchUp ? Last(r, text, from, end) : First(r, text, start, from);
                result.PastDocumentEnd = true;
                wrapped = true;
            }
            if (hit == null)
                return result;
            result.Count = 1;
            result.PastSearchStartOffset = wrapped && (o.SearchUp ? hit.Index + hit.Length <= runStart : hit.Index >= runStart);
            hitStart = hit.Index;
            hitLength = hit.Length;
            editor.Select(hit.Index, hit.Index + hit.Length);
            editor.box.ScrollToCaret();
            return result;
        }

        static Match First(Regex r, string text, int from, int to)
        {
            Match m = r.Match(text, from);
            while (m.Success && m.Length == 0)
                m = m.NextMatch();
            return m.Success && m.Index + m.Length <= to ? m : null;
        }

        static Match Last(Regex r, string text, int from, int to)
        {
            Match last = null;
            for (Match m = r.Match(text, from); m.Success && m.Index + m.Length <= to; m = m.NextMatch())
                if (m.Length > 0)
                    last = m;
            return last;
        }

        string Replacement(FindReplaceOptions o, Match m)
        {
            return o.SearchType == FindReplaceSearchType.RegularExpression ? m.Result(o.ReplaceText ?? "") : o.ReplaceText ?? "";
        }

        /// <summary> Replaces the selection when it is a hit, then finds the next </summary>
        public FindReplaceResultSet Replace(FindReplaceOptions o)
        {
            int start = Math.Min(editor.Anchor, editor.Caret), length = Math.Abs(editor.Caret - editor.Anchor);
            Match m = length > 0 ? Pattern(o).Match(editor.Text, start) : null;
            bool replaced = false;
            if (m != null && m.Success && m.Index == start && m.Length == length)
            {
                string with = Replacement(o, m);
                hitStart = o.SearchUp ? start : start + with.Length;
                hitLength = 0;
                editor.Edit(start, length, with, hitStart);
                if (runStart > start)
                    runStart += with.Length - length;
                if (rangeEnd >= 0)
                    rangeEnd += with.Length - length;
                replaced = true;
            }
            FindReplaceResultSet result = Find(o);
            result.ReplaceOccurred = replaced;
            return result;
        }

        /// <summary> Replaces every hit (in the selection with SearchInSelection), as one undo step </summary>
        public FindReplaceResultSet ReplaceAll(FindReplaceOptions o)
        {
            FindReplaceResultSet result = new FindReplaceResultSet();
            string text = editor.Text;
            int start = 0, end = text.Length;
            if (o.SearchInSelection && editor.Anchor != editor.Caret)
            {
                start = Math.Min(editor.Anchor, editor.Caret);
                end = Math.Max(editor.Anchor, editor.Caret);
            }
            StringBuilder sb = new StringBuilder();
            int at = start;
            for (Match m = First(Pattern(o), text, start, end); m != null; m = First(Pattern(o), text, m.Index + m.Length, end))
            {
                sb.Append(text, at, m.Index - at).Append(Replacement(o, m));
                at = m.Index + m.Length;
                result.Count++;
            }
            if (result.Count > 0)
            {
                sb.Append(text, at, end - at);
                editor.Edit(start, end - start, sb.ToString(), start + sb.Length);
                result.ReplaceOccurred = true;
            }
            hitStart = -1;
            return result;
        }

        public FindReplaceResultSet MarkAll(FindReplaceOptions o) { return MarkAll(o, typeof(RegularExpressionHitSelector)); }

        /// <summary> Colours the background of every hit; the selection stays </summary>
        public FindReplaceResultSet MarkAll(FindReplaceOptions o, Type hitSelector)
        {
            FindReplaceResultSet result = new FindReplaceResultSet();
            int anchor = editor.Anchor, caret = editor.Caret;
            string text = editor.Text;
            editor.box.Select(0, text.Length);
            editor.box.SelectionBackColor = editor.box.BackColor;
            for (Match m = First(Pattern(o), text, 0, text.Length); m != null; m = First(Pattern(o), text, m.Index + m.Length, text.Length))
            {
                editor.box.Select(m.Index, m.Length);
                editor.box.SelectionBackColor = Color.Yellow;
                result.Count++;
            }
            editor.Select(anchor, caret);
            return result;
        }
    }
}
