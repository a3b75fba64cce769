/*
 * Holds a detached copy of NPOI font settings so that they can be compared and later turned into a
 * real workbook font. ForIFont fills the fields from an existing font and keeps that font
 * attached. CreateFont builds a new font from the fields only when none is attached. isEar tests
 * whether two copies hold the same settings.
 */
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using System;
namespace Sky.Script
{
    public class FontDat : System.MarshalByRefObject
    {
        public short Boldweight;
        public short Charset;
        public short Color;
        public double FontHeight;
        public short FontHeightInPoints;
        public string FontName;
        public bool IsItalic;
        public bool IsStrikeout;
        public FontSuperScript TypeOffset;
        public FontUnderlineType Underline;
        /// <summary>
        /// The workbook font these values describe, which stays null until CreateFont or ForIFont
        /// sets it.
        /// </summary>
        public IFont font;
        /// <summary>
        /// Returning null gives remoting clients an infinite lease, so a proxied instance does not
        /// expire while idle.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return (object)null;
        }
        public void CreateFont(NxOp np)
        {
            // Once a font is attached this returns at once, so repeated calls, or calls on a copy
            // made by ForIFont, never create a second font.
            if (font != null)
            {
                return;
            }
            // np.excel must be an HSSFWorkbook; any other workbook type fails this cast with
            // InvalidCastException.
            IFont iFont = ((HSSFWorkbook)np.excel).CreateFont();
            iFont.Boldweight = Boldweight;
            iFont.Charset = Charset;
            iFont.Color = Color;
            iFont.FontHeight = FontHeight;
            iFont.FontHeightInPoints = FontHeightInPoints;
            iFont.FontName = FontName;
            iFont.IsItalic = IsItalic;
            iFont.IsStrikeout = IsStrikeout;
            iFont.TypeOffset = TypeOffset;
            iFont.Underline = Underline;
            font = iFont;
        }

        /// <summary>
        /// Stops at the first difference. Height is judged by FontHeightInPoints alone, and the
        /// attached font reference is not compared.
        /// </summary>
        public bool isEar(FontDat f)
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
            if (f.FontHeightInPoints != FontHeightInPoints || f.FontName != FontName)
            {
                return false;
            }
            if (f.IsItalic != IsItalic)
            {
                return false;
            }
            if (f.IsStrikeout != IsStrikeout)
            {
                return false;
            }
            if (f.TypeOffset != TypeOffset)
            {
                return false;
            }
            if (f.Underline != Underline)
            {
                return false;
            }
            return true;
        }

        public static FontDat ForIFont(IFont font)
        {
            FontDat result = new FontDat();
            result.font = font;
            result.Boldweight = font.Boldweight;
            result.Charset = font.Charset;
            result.Color = font.Color;
            result.FontHeight = font.FontHeight;
            // The cast to short drops any fraction, so a 10.5-point font is stored as 10.
            result.FontHeightInPoints = (short)font.FontHeightInPoints;
            result.FontName = font.FontName;
            result.IsItalic = font.IsItalic;
            result.IsStrikeout = font.IsStrikeout;
            result.TypeOffset = font.TypeOffset;
            result.Underline = font.Underline;
            return result;
        }

        public FontDat()
        {
        }
    }
}
