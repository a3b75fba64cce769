// Stand-in for ActiproSoftware.WinUICore (Actipro's commercial owner-drawn menus, not served here): the context menu
// and menu item FindReplaceForm2's token menu uses, over the framework's ContextMenu and MenuItem (drawn by the
// system, not owner-drawn).
using System;
using System.Windows.Forms;

namespace ActiproSoftware.WinUICore
{
    public class OwnerDrawContextMenu : ContextMenu
    {
    }

    public class OwnerDrawMenuItem : MenuItem
    {
        /// <summary> A separator when the text is "-" </summary>
        public OwnerDrawMenuItem(string text) : base(text)
        {
        }

        /// <summary> The image index is not drawn; the tag goes to Tag </summary>
        public OwnerDrawMenuItem(string text, int imageIndex, EventHandler onClick, Shortcut shortcut, string tag) : base(text, onClick, shortcut)
        {
            Tag = tag;
        }
    }
}
