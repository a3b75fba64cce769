using System.ComponentModel;
using System.Windows.Forms;
using CoreUI;
using ScriptEditor;

namespace ReportsMaster
{
    /// <summary>
    /// The controls InitializeComponent (DatView.cs) lays out, and their disposal
    /// </summary>
    public partial class DatView
    {
        private IContainer components;
        private SplitContainer mainSplitContainer;
        private SplitContainer leftSplitContainer;
        private SplitContainer treeSplitContainer;
        private SkyTitlePanel treeTitlePanel;
        private SplitContainer searchSplitContainer;
        private SkyTree skyTree1;
        private ImageList treeImageList;
        private TextBox searchTextBox;
        private Label searchLabel;
        private SkyTree searchResultTree;
        private SkyTitlePanel gridTitlePanel;
        private Button gridRightButton;
        private Button gridLeftButton;
        private Button gridBackButton;
        private SourceGrid.Grid headerGrid;
        private SourceGrid.Grid dataGrid;
        private Label treeHintLabel;
        private Label gridHintLabel;
        private SkyPanel infoPanel;
        private Label infoLabel;
        private SkyTitlePanel scriptTitlePanel;
        private SkyCodeControl scriptEditView;
        private Button scriptButton;
        private CheckBox scriptCheckBox;
        private SkyPanel contentPanel;
        private SplitContainer contentSplitContainer;
        private SkyTitlePanel reportTitlePanel;
        private Button reportButton;
        private Panel toolSeparatorPanel;
        private Panel toolLinePanel;
        private ToolStrip reportToolStrip;
        private ToolStripSplitButton reportSplitButton;
        private ToolStripMenuItem reportMenuItem1;
        private ToolStripMenuItem reportMenuItem2;
        private ToolStripSeparator reportMenuSeparator;
        private ToolStripMenuItem reportMenuItem3;
        private ToolStripButton reportToolButton;
        private Label reportTitleLabel;
        private SkyTitlePanel detailTitlePanel;
        private Button detailButton;
        private PictureBox logoPictureBox;
        private Label logoLabel;
        private ContextMenuStrip itemContextMenu;
        private ToolStripMenuItem itemMenuItem1;
        private ToolStripSeparator itemMenuSeparator1;
        private ToolStripMenuItem itemMenuItem2;
        private ToolStripSeparator itemMenuSeparator2;
        private ToolStripMenuItem itemMenuItem3;
        private ContextMenuStrip panelContextMenu;
        private ToolStripMenuItem panelMenuItem1;
        private ToolStripMenuItem panelMenuItem2;
        private ToolStripSeparator panelMenuSeparator;
        private ToolStripMenuItem panelMenuItem3;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
