/*
 * Label that wraps its own text in OnPaint. It first sizes its height from an estimated line
 * count, then draws the text row by row: each row is the longest prefix that fits within Width.
 * Rows are spaced by the measured text height plus LineDistance.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public class LabelTx : Label
{
    /// <summary>
    /// Extra vertical gap in pixels added after each line, both when sizing the height and when
    /// placing rows.
    /// </summary>
    private int lineDistance = 5;

    public int LineDistance { get => lineDistance; set => lineDistance = value; }

    public LabelTx()
    {
    }

    public LabelTx(IContainer container)
    {
        container.Add(this);
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        Graphics gpc = e.Graphics;
        //1.得到原始文字内容
        string TempS = Text;
        Font ff = Font;
        SolidBrush brush = new SolidBrush(ForeColor);

        SizeF size = gpc.MeasureString(TempS, Font);
        // The line count is the total text width divided by Width, rounded, plus one. Example: 250
        // / 100 = 2.5, which Convert.ToInt16 rounds to 2, giving 3 lines.
        int LineCount = Convert.ToInt16(size.Width / Width) + 1;
        // Example: text height 15 with a gap of 5 across 3 lines sets Height to 60.
        Height = Convert.ToInt16((size.Height + lineDistance) * LineCount);

        this.AutoSize = false;//必须设为False,否则控件大小永远不会改变，且要位于后两上动作之后！！！
        StringFormat strformat = new StringFormat();
        float pos = 0;
        int count = TempS.Length;
        // This loop runs at most once per character of the original text, so it always ends even
        // when a row takes no characters.
        for (int i = 0; i < count; i++)
        {
            int j = 0;
            // Stops at the first j where the first j characters fit but j + 1 do not; when no such
            // j exists, j reaches the text length.
            for (; j < TempS.Length; j++)
            {
                string s1 = TempS.Substring(0, j);
                string s2 = TempS.Substring(0, j + 1);
                SizeF sizes = gpc.MeasureString(s1, Font);
                if (sizes.Width <= Width)
                {
                    SizeF sizes2 = gpc.MeasureString(s2, Font);
                    if (sizes2.Width > Width)
                    {
                        break;
                    }
                }
            }

            //计算出打印的x坐标、y坐标
            if (j == TempS.Length)
            {
                e.Graphics.DrawString(TempS, ff, brush, pos, Convert.ToInt16(size.Height * i) + i * LineDistance, strformat);
                return;
            }

            string MyString = TempS.Substring(0, j);
            // The drawn prefix is cut off, and the next pass measures only what is left.
            TempS = TempS.Substring(j);
            e.Graphics.DrawString(MyString, ff, brush, pos, Convert.ToInt16(size.Height * i) + i * LineDistance, strformat);
        }
    }


}
