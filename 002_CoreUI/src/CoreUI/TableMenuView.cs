/*
 * Declares TableMenuView, which adds only a parameterless constructor to SkyCon.
 */
using System.Drawing.Text;
using System.Windows.Forms;
using CoreSYS;
using CoreUI.TabMenu;

namespace CoreUI
{
    public class TableMenuView : SkyCon
    {
        public TableMenuView() { }
    }
}
