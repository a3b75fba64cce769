/*
 * Wraps a live NPOI font so its settings can be read and changed through plain properties, each
 * passing straight through to the wrapped IFont. Because nothing is copied, setting a property
 * changes the font object itself, and every holder of the same reference sees the change. isEra
 * compares two wrappers by their current font values. The lifetime override keeps remoted
 * instances from expiring.
 */
using NPOI.SS.UserModel;
using System;
namespace Sky.Script
{
    public partial class FontObj : System.MarshalByRefObject
    {
        public IFont font;
        public override object InitializeLifetimeService()
        {
            return (object)null;
        }

        /// <summary>
        /// Every property read goes to the wrapped fonts, so neither f nor this instance may hold a
        /// null font.
        /// </summary>
        public bool isEra(FontObj f)
        {
            if (f.Boldweight != Boldweight)
            {
                return false;
            }
            if (f.Charset != Charset)
            {
                return false;
            }
            if (f.Color != Color)
            {
                return false;
            }
            // Heights count as equal when they differ by less than 0.001, so 200 and 200.0005
            // match but 200 and 200.01 do not.
            if (!(Math.Abs(f.FontHeight - FontHeight) < 0.001))
            {
                return false;
            }
            if (f.FontHeightInPoints != FontHeightInPoints)
            {
                return false;
            }
            if (f.FontName != FontName)
            {
                return false;
            }
            if (f.IsItalic != IsItalic)
            {
                return false;
            }
            if (f.IsStrikeout != IsStrikeout || f.TypeOffset != TypeOffset || f.Underline != Underline)
            {
                return false;
            }
            return true;
        }

        public FontObj(IFont font)
        {
            initTypeOffset();
            this.font = font;
        }

        public short Boldweight
        {
            get { return font.Boldweight; }
            set { font.Boldweight = value; }
        }

        public short Charset
        {
            get { return font.Charset; }
            set { font.Charset = value; }
        }

        public short Color
        {
            get { return font.Color; }
            set { font.Color = value; }
        }

        public double FontHeight
        {
            get { return font.FontHeight; }
            set { font.FontHeight = value; }
        }

        public short FontHeightInPoints
        {
            // Reading casts the point size to short, dropping any fraction, while writing passes
            // the short value through unchanged.
            get { return (short)font.FontHeightInPoints; }
            set { font.FontHeightInPoints = value; }
        }

        public string FontName
        {
            get { return font.FontName; }
            set { font.FontName = value; }
        }

        /// <summary>
        /// Index has no setter; it reports the position NPOI gave the font in its workbook's font
        /// table.
        /// </summary>
        public short Index
        {
            get { return font.Index; }
        }

        public bool IsItalic
        {
            get { return font.IsItalic; }
            set { font.IsItalic = value; }
        }

        public bool IsStrikeout
        {
            get { return font.IsStrikeout; }
            set { font.IsStrikeout = value; }
        }

        public FontSuperScript TypeOffset
        {
            get { return font.TypeOffset; }
            set { font.TypeOffset = value; }
        }

        public FontUnderlineType Underline
        {
            get { return font.Underline; }
            set { font.Underline = value; }
        }
    }
}
