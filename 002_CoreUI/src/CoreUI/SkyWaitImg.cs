/*
 * Paints a 26-pixel square image chosen by the selection flag, then draws the control's text
 * beside it.
 */
using System.Windows.Forms;
using System.Drawing;
using CoreUI;

namespace CoreUI
{
    public class SkyWaitImg : SkyCon
    {
        bool _IsSel = false;
        /// <summary>
        /// Setting IsSel repaints at once, so the image switches.
        /// </summary>
        public bool IsSel { get { return _IsSel; } set { _IsSel = value; this.Refresh(); } }

        public CoreUI.ARGB FontColor = null;
        public CoreUI.PELVILIAFont font = new CoreUI.PELVILIAFont("微软雅黑", 9);



        protected override void OnPaint(PaintEventArgs e)
        {
            if (IsSel) Dr.DrawImage(e.Graphics, new Rectangle(0, 0, 26, 26), CoreUI.Properties.Resources.grid_sel);
            else Dr.DrawImage(e.Graphics, new Rectangle(0, 0, 26, 26), CoreUI.Properties.Resources.grid_en);
            // Taken from ForeColor only once, so later ForeColor changes are ignored.
            if (FontColor == null) FontColor = new CoreUI.ARGB(this.ForeColor);
            // x = 32 leaves a 6-pixel gap after the 26-pixel image.
            e.Graphics.DrawString(this.Text, font.Font, this.FontColor.Brush, (float)32, 4);
        }
    }
}
