/*
 * A TreeView subclass that keeps its own list of selected nodes and paints them with highlight
 * colours instead of relying on the native single selection. Mouse clicks are routed through
 * OnMouseDown. When isSels is true, Shift selects ranges and Control toggles nodes among siblings;
 * otherwise a click selects one node. SelectedNodes[0] always acts as the anchor and is mirrored
 * into the native SelectedNode. In single-select mode NodeColorOp records each node's colours
 * before highlighting, so they can be restored on deselection. A separate owner-draw path hides
 * the checkbox on chosen nodes through a Win32 TVM_SETITEM message.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace CoreUI
{
    public partial class SkyTree : TreeView
    {
        /// <summary>
        /// TVIF_STATE tells the control that only the state and stateMask fields of TVITEM are
        /// valid.
        /// </summary>
        private static int TVIF_STATE = 8;

        /// <summary>
        /// 61440 is 0xF000, the state-image-index bits where the checkbox image index is stored.
        /// </summary>
        private static int TVIS_STATEIMAGEMASK = 61440;

        private static int TV_FIRST = 4352;

        /// <summary>
        /// Equals TV_FIRST + 63, the Unicode form of TVM_SETITEM, which matches CharSet.Auto on the
        /// struct and the import.
        /// </summary>
        private static int TVM_SETITEM = 4415;

        /// <summary>
        /// Turns on multi-select handling in OnMouseDown and turns off colour recording in
        /// HighlightNode and RestoreNodeColor.
        /// </summary>
        public bool isSels;

        /// <summary>
        /// Field order and layout must match the native TVITEM, because SendMessage passes it by
        /// reference to the control.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto, Pack = 8)]
        private struct TVITEM
        {
            public int mask;

            public IntPtr hItem;

            public int state;

            public int stateMask;

            [MarshalAs(UnmanagedType.LPTStr)]
            public string lpszText;

            public int cchTextMax;

            public int iImage;

            public int iSelectedImage;

            public int cChildren;

            public IntPtr lParam;
        }

        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref TVITEM lParam);

        /// <summary>
        /// Index 0 is the anchor for Shift ranges and the node mirrored into base.SelectedNode.
        /// </summary>
        public List<TreeNode> SelectedNodes;

        private NodeColorOp nodeColorOp;

        /// <summary>
        /// Setting the state image index to 0 leaves the node with no checkbox image. The node's
        /// handle must already exist, because it identifies the item to the native control.
        /// </summary>
        public static void HideCheckBox(TreeView tvw, TreeNode node)
        {
            TVITEM item = default(TVITEM);
            item.hItem = node.Handle;
            item.mask = TVIF_STATE;
            item.stateMask = TVIS_STATEIMAGEMASK;
            item.state = 0;
            SendMessage(tvw.Handle, TVM_SETITEM, IntPtr.Zero, ref item);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void 控制复选框()
        {
            this.CheckBoxes = true;
            this.ShowLines = false;
            // OwnerDrawAll is needed so that DrawNode fires for every node and OnDrawNode can act
            // on it.
            this.DrawMode = TreeViewDrawMode.OwnerDrawAll;
            this.DrawNode += new DrawTreeNodeEventHandler(OnDrawNode);
        }

        private void OnDrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            // Nodes whose Tag is null, or whose Tag text equals the string returned by
            // RTxqLTl9MF(198), lose their checkbox each time they are drawn.
            if (e.Node.Tag == null || e.Node.Tag.ToString() == DrQSRSidTwhoaPAdL2.dc2pg0DK262bu84VkG.RTxqLTl9MF(198))
            {
                HideCheckBox(this, e.Node);
            }
            // The control still paints the node itself; this handler only adjusts the checkbox
            // state.
            e.DrawDefault = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SkyTree()
        {
            this.SelectedNodes = new List<TreeNode>();
            this.nodeColorOp = new NodeColorOp();
        }

        /// <summary>
        /// Reads and writes the native selection directly, leaving SelectedNodes and node colours
        /// untouched.
        /// </summary>
        public TreeNode BseSelectedNode
        {
            get
            {
                return base.SelectedNode;
            }
            set
            {
                base.SelectedNode = value;
            }
        }

        public new TreeNode SelectedNode
        {
            get
            {
                return base.SelectedNode;
            }
            set
            {
                // Every previously listed node gets its colours restored first, so assigning null
                // leaves nothing selected in the list.
                this.ClearSelection();
                if (value == null)
                {
                    return;
                }
                this.ToggleNode(value, false, true);
                base.SelectedNode = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ClearSelection()
        {
            foreach (TreeNode item in SelectedNodes)
            {
                this.RestoreNodeColor(item);
            }
            this.SelectedNodes.Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnMouseDown(MouseEventArgs e)
        {
            TreeNode a = this.GetNodeAt(e.X, e.Y);
            if (a == null)
            {
                base.OnMouseDown(e);
                return;
            }
            if (!this.isSels)
            {
                this.SelectedNode = a;
                base.OnMouseDown(e);
                return;
            }
            // Clears the native selection before the list changes. The branches below reassign it,
            // except a Shift click with an empty list, which leaves it null.
            base.SelectedNode = null;
            if (e.Button != MouseButtons.Left)
            {
                // Because a == SelectedNodes[0] already implies the same parent, this effectively
                // asks whether the click hit a node other than the anchor. If so, the selection
                // collapses to that node.
                if (this.SelectedNodes.Count != 0 && !(a.Parent == SelectedNodes[0].Parent && SelectedNodes[0] == a))
                {
                    this.ClearSelection();
                    this.SelectedNode = a;
                }
                this.ToggleNode(a, false, true);
                this.HighlightNode(a);
            }
            else if (Control.ModifierKeys == Keys.Shift)
            {
                if (this.SelectedNodes.Count >= 1)
                {
                    if (!this.HasSameParent(a))
                    {
                        this.SelectedNode = a;
                    }
                    else
                    {
                        // Example: the anchor is at index 5 and the click is at index 2. After the
                        // swap, b=2 and c=5, so siblings 2 through 5 are added, and nodes already
                        // listed are skipped by ToggleNode.
                        int b = SelectedNodes[0].Index;
                        int c = a.Index;
                        if (b > c)
                        {
                            int g = b;
                            b = c;
                            c = g;
                        }
                        for (; b <= c; b++)
                        {
                            TreeNodeCollection nodes = a.Parent == null ? this.Nodes : a.Parent.Nodes;
                            this.ToggleNode(nodes[b], false, false);
                        }
                        // Moves the clicked node to the front, so the next Shift click measures
                        // its range from here.
                        this.SelectedNodes.Remove(a);
                        this.SelectedNodes.Insert(0, a);
                        this.SyncSelectedNode();
                    }
                }
            }
            else if (Control.ModifierKeys == Keys.Control)
            {
                // Control-clicking a node under a different parent starts a new selection instead
                // of mixing parents.
                if (!this.HasSameParent(a))
                {
                    this.SelectedNode = a;
                }
                else
                {
                    // Passing true removes the node if it is already selected, so repeated Control
                    // clicks alternate.
                    this.ToggleNode(a, true, true);
                }
            }
            else
            {
                this.SelectedNode = a;
            }
            base.OnMouseDown(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ToggleNode(TreeNode node, bool deselectIfSelected = false, bool updateSelectedNode = true)
        {
            if (this.IsNotSelected(node))
            {
                // New selections go to the front, which makes the most recently added node the
                // anchor.
                this.SelectedNodes.Insert(0, node);
                this.HighlightNode(node);
            }
            else if (deselectIfSelected)
            {
                this.RestoreNodeColor(node);
                SelectedNodes.Remove(node);
            }
            if (updateSelectedNode)
            {
                this.SyncSelectedNode();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SyncSelectedNode()
        {
            if (this.SelectedNodes.Count > 0)
            {
                base.SelectedNode = SelectedNodes[0];
            }
            else
            {
                base.SelectedNode = null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool HasSameParent(TreeNode a)
        {
            // An empty list counts as the same parent, so the first Control click toggles instead
            // of replacing.
            return this.SelectedNodes.Count <= 0 || SelectedNodes[0].Parent == a.Parent;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsNotSelected(TreeNode a)
        {
            foreach (TreeNode item in SelectedNodes)
            {
                if (item == a)
                {
                    return false;
                }
            }
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RestoreNodeColor(TreeNode a)
        {
            // Applies default colours first. In single-select mode these are then overwritten with
            // any colours recorded for the node.
            a.BackColor = this.BackColor;
            a.ForeColor = SystemColors.ControlText;
            if (!isSels)
            {
                nodeColorOp.SetColor(a);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HighlightNode(TreeNode a)
        {
            if (!isSels)
            {
                // Colours must be recorded before the highlight below replaces them.
                nodeColorOp.AddNode(a, this);
            }
            a.BackColor = SystemColors.Highlight;
            a.ForeColor = SystemColors.HighlightText;
        }

        public class NodeColorOp
        {

            public List<NodeColor> cols = new List<NodeColor>();

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void AddNode(TreeNode tn, SkyTree skytree)
            {
                // A node is recorded if its back colour differs from the tree's or its fore colour
                // is ControlText.
                if (tn.BackColor != skytree.BackColor || tn.ForeColor == SystemColors.ControlText)
                {
                    NodeColor nc = new NodeColor(tn, tn.ForeColor, tn.BackColor);
                    cols.Add(nc);
                }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void SetColor(TreeNode tn)
            {
                // Every matching entry is applied in order, so when a node was recorded more than
                // once the latest entry wins.
                foreach (NodeColor col in cols)
                {
                    if (col.tn != tn)
                    {
                        continue;
                    }
                    tn.BackColor = col.backColor;
                    tn.ForeColor = col.fontColor;
                }
            }
        }

        public partial class NodeColor
        {

            public TreeNode tn;


            public Color fontColor;

            public Color backColor;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public NodeColor(TreeNode tn, Color fontColor, Color backColor)
            {
                this.tn = tn;
                this.fontColor = fontColor;
                this.backColor = backColor;
            }
        }

    }
}
