/*
 * Grid view whose paint override just runs the base painting.
 */
using System.Windows.Forms;

namespace CoreUI
{
    public class SkyGrid : DataGridView
    {

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }

    }
}
