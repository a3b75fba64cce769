/*
 * Builds a split-pane user control: a left column with a tree, a collapsed search pane, two grids
 * and a script editor, and a right area with two titled panels over a centred logo image.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using CoreUI;
using SourceGrid;
using System.Drawing.Drawing2D;
using NPOI.SS.UserModel;
using SuperExcel;
using System.Drawing.Imaging;
using SourceGrid.Cells.Editors;
using SourceGrid.Cells.Controllers;

namespace ReportsMaster
{
    #region View主框架类

    public partial class DatView : UserControl
    {
        #region Component Initialization Code

        /// <summary>
        /// Layout is suspended on every container before its children and properties are set, then
        /// resumed in nesting order, so sizes and splitter distances apply without repeated
        /// relayouts.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
		{
			ComponentResourceManager resources = null;
			this.components = new System.ComponentModel.Container();
			resources = new System.ComponentModel.ComponentResourceManager(typeof(DatView));
			this.mainSplitContainer = new System.Windows.Forms.SplitContainer();
			this.leftSplitContainer = new System.Windows.Forms.SplitContainer();
			this.treeSplitContainer = new System.Windows.Forms.SplitContainer();
			this.treeTitlePanel = new CoreUI.SkyTitlePanel();
			this.searchSplitContainer = new System.Windows.Forms.SplitContainer();
			this.skyTree1 = new CoreUI.SkyTree();
			this.treeImageList = new System.Windows.Forms.ImageList(this.components);
			this.searchTextBox = new System.Windows.Forms.TextBox();
			this.searchLabel = new System.Windows.Forms.Label();
			this.searchResultTree = new CoreUI.SkyTree();
			this.gridTitlePanel = new CoreUI.SkyTitlePanel();
			this.gridRightButton = new System.Windows.Forms.Button();
			this.gridLeftButton = new System.Windows.Forms.Button();
			this.gridBackButton = new System.Windows.Forms.Button();
			this.headerGrid = new SourceGrid.Grid();
			this.dataGrid = new SourceGrid.Grid();
			this.treeHintLabel = new System.Windows.Forms.Label();
			this.gridHintLabel = new System.Windows.Forms.Label();
			this.infoPanel = new CoreUI.SkyPanel();
			this.infoLabel = new System.Windows.Forms.Label();
			this.scriptTitlePanel = new CoreUI.SkyTitlePanel();
			this.scriptEditView = new ScriptEditor.SkyCodeControl();
			this.scriptButton = new System.Windows.Forms.Button();
			this.scriptCheckBox = new System.Windows.Forms.CheckBox();
			this.contentPanel = new CoreUI.SkyPanel();
			this.contentSplitContainer = new System.Windows.Forms.SplitContainer();
			this.reportTitlePanel = new CoreUI.SkyTitlePanel();
			this.reportButton = new System.Windows.Forms.Button();
			this.toolSeparatorPanel = new System.Windows.Forms.Panel();
			this.toolLinePanel = new System.Windows.Forms.Panel();
			this.reportToolStrip = new System.Windows.Forms.ToolStrip();
			this.reportSplitButton = new System.Windows.Forms.ToolStripSplitButton();
			this.reportMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.reportMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
			this.reportMenuSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.reportMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
			this.reportToolButton = new System.Windows.Forms.ToolStripButton();
			this.reportTitleLabel = new System.Windows.Forms.Label();
			this.detailTitlePanel = new CoreUI.SkyTitlePanel();
			this.detailButton = new System.Windows.Forms.Button();
			this.logoPictureBox = new System.Windows.Forms.PictureBox();
			this.logoLabel = new System.Windows.Forms.Label();
			this.itemContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.itemMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.itemMenuSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.itemMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
			this.itemMenuSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.itemMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
			this.panelContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.panelMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.panelMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
			this.panelMenuSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.panelMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
			((System.ComponentModel.ISupportInitialize)(this.mainSplitContainer)).BeginInit();
			this.mainSplitContainer.Panel1.SuspendLayout();
			this.mainSplitContainer.Panel2.SuspendLayout();
			this.mainSplitContainer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.leftSplitContainer)).BeginInit();
			this.leftSplitContainer.Panel1.SuspendLayout();
			this.leftSplitContainer.Panel2.SuspendLayout();
			this.leftSplitContainer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.treeSplitContainer)).BeginInit();
			this.treeSplitContainer.Panel1.SuspendLayout();
			this.treeSplitContainer.Panel2.SuspendLayout();
			this.treeSplitContainer.SuspendLayout();
			this.treeTitlePanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.searchSplitContainer)).BeginInit();
			this.searchSplitContainer.Panel1.SuspendLayout();
			this.searchSplitContainer.Panel2.SuspendLayout();
			this.searchSplitContainer.SuspendLayout();
			this.gridTitlePanel.SuspendLayout();
			this.infoPanel.SuspendLayout();
			this.scriptTitlePanel.SuspendLayout();
			this.contentPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.contentSplitContainer)).BeginInit();
			this.contentSplitContainer.Panel1.SuspendLayout();
			this.contentSplitContainer.Panel2.SuspendLayout();
			this.contentSplitContainer.SuspendLayout();
			this.reportTitlePanel.SuspendLayout();
			this.reportToolStrip.SuspendLayout();
			this.detailTitlePanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).BeginInit();
			this.itemContextMenu.SuspendLayout();
			this.panelContextMenu.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainSplitContainer
			// 
			this.mainSplitContainer.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
			this.mainSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mainSplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.mainSplitContainer.Location = new System.Drawing.Point(0, 0);
			this.mainSplitContainer.Name = "";
			this.mainSplitContainer.Panel1.Controls.Add(this.leftSplitContainer);
			this.mainSplitContainer.Panel2.Controls.Add(this.contentPanel);
			this.mainSplitContainer.Size = new System.Drawing.Size(1094, 664);
			this.mainSplitContainer.SplitterDistance = 320;
			this.mainSplitContainer.TabIndex = 2;
			// 
			// leftSplitContainer
			// 
			this.leftSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.leftSplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
			this.leftSplitContainer.Location = new System.Drawing.Point(0, 0);
			this.leftSplitContainer.Name = "";
			this.leftSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.leftSplitContainer.Panel1.Controls.Add(this.treeSplitContainer);
			this.leftSplitContainer.Panel1.Controls.Add(this.infoPanel);
			this.leftSplitContainer.Panel2.Controls.Add(this.scriptTitlePanel);
			this.leftSplitContainer.Size = new System.Drawing.Size(320, 664);
			this.leftSplitContainer.SplitterDistance = 280;
			this.leftSplitContainer.SplitterWidth = 2;
			this.leftSplitContainer.TabIndex = 0;
			// 
			// treeSplitContainer
			// 
			this.treeSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeSplitContainer.Location = new System.Drawing.Point(0, 0);
			this.treeSplitContainer.Name = "";
			this.treeSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.treeSplitContainer.Panel1.Controls.Add(this.treeTitlePanel);
			this.treeSplitContainer.Panel2.Controls.Add(this.gridTitlePanel);
			this.treeSplitContainer.Panel2.Controls.Add(this.treeHintLabel);
			this.treeSplitContainer.Panel2.Controls.Add(this.gridHintLabel);
			this.treeSplitContainer.Size = new System.Drawing.Size(320, 280);
			this.treeSplitContainer.SplitterDistance = 88;
			this.treeSplitContainer.TabIndex = 0;
			// 
			// treeTitlePanel
			// 
			this.treeTitlePanel.aliType = CoreUI.AliType.上或左;
			this.treeTitlePanel.AllCon = null;
			this.treeTitlePanel.BodyNoBackColor = false;
			this.treeTitlePanel.Controls.Add(this.searchSplitContainer);
			this.treeTitlePanel.direction = CoreUI.Direction.横向;
			this.treeTitlePanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeTitlePanel.Location = new System.Drawing.Point(0, 0);
			this.treeTitlePanel.Name = "";
			this.treeTitlePanel.Size = new System.Drawing.Size(320, 88);
			this.treeTitlePanel.TabIndex = 0;
			this.treeTitlePanel.TitleHeight = 28;
			this.treeTitlePanel.TitleText = "";
			this.treeTitlePanel.内容填充颜色 = System.Drawing.Color.FromArgb(250, 250, 250);
			this.treeTitlePanel.字体颜色 = System.Drawing.Color.FromArgb(0, 0, 128);
			this.treeTitlePanel.是否自动颜色 = true;
			this.treeTitlePanel.标题填充颜色 = System.Drawing.Color.FromArgb(240, 240, 240);
			this.treeTitlePanel.边框颜色 = System.Drawing.Color.FromArgb(180, 180, 180);
			// 
			// searchSplitContainer
			// 
			this.searchSplitContainer.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.searchSplitContainer.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
			this.searchSplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
			this.searchSplitContainer.Location = new System.Drawing.Point(1, 29);
			this.searchSplitContainer.Name = "";
			this.searchSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.searchSplitContainer.Panel1.Controls.Add(this.skyTree1);
			this.searchSplitContainer.Panel2.Controls.Add(this.searchTextBox);
			this.searchSplitContainer.Panel2.Controls.Add(this.searchLabel);
			this.searchSplitContainer.Panel2.Controls.Add(this.searchResultTree);
			this.searchSplitContainer.Panel2Collapsed = true;
			this.searchSplitContainer.Size = new System.Drawing.Size(317, 58);
			this.searchSplitContainer.SplitterDistance = 25;
			this.searchSplitContainer.TabIndex = 0;
			// 
			// skyTree1
			// 
			this.skyTree1.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
			this.skyTree1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.skyTree1.BseSelectedNode = null;
			this.skyTree1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.skyTree1.Font = new System.Drawing.Font("", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.skyTree1.ImageIndex = 0;
			this.skyTree1.ImageList = this.treeImageList;
			this.skyTree1.ItemHeight = 21;
			this.skyTree1.Location = new System.Drawing.Point(0, 0);
			this.skyTree1.Name = "";
			this.skyTree1.SelectedImageIndex = 0;
			this.skyTree1.Size = new System.Drawing.Size(317, 58);
			this.skyTree1.TabIndex = 0;
			// 
			// treeImageList
			// 
			this.treeImageList.Images.AddStrip((System.Drawing.Image)(resources.GetObject("")));
			this.treeImageList.TransparentColor = System.Drawing.Color.Transparent;
			this.treeImageList.Images.SetKeyName(0, "");
			this.treeImageList.Images.SetKeyName(1, "");
			this.treeImageList.Images.SetKeyName(2, "");
			this.treeImageList.Images.SetKeyName(3, "");
			// 
			// searchTextBox
			// 
			this.searchTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.searchTextBox.Location = new System.Drawing.Point(38, 5);
			this.searchTextBox.Name = "";
			this.searchTextBox.Size = new System.Drawing.Size(191, 21);
			this.searchTextBox.TabIndex = 3;
			this.searchTextBox.TextChanged += new System.EventHandler(this.searchTextBox_TextChanged);
			// 
			// searchLabel
			// 
			this.searchLabel.AutoSize = true;
			this.searchLabel.Location = new System.Drawing.Point(4, 9);
			this.searchLabel.Name = "";
			this.searchLabel.Size = new System.Drawing.Size(35, 12);
			this.searchLabel.TabIndex = 4;
			this.searchLabel.Text = "";
			// 
			// searchResultTree
			// 
			this.searchResultTree.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.searchResultTree.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
			this.searchResultTree.BseSelectedNode = null;
			this.searchResultTree.Font = new System.Drawing.Font("", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.searchResultTree.ImageIndex = 0;
			this.searchResultTree.ImageList = this.treeImageList;
			this.searchResultTree.ItemHeight = 21;
			this.searchResultTree.Location = new System.Drawing.Point(0, 32);
			this.searchResultTree.Name = "";
			this.searchResultTree.SelectedImageIndex = 0;
			this.searchResultTree.Size = new System.Drawing.Size(120, 43);
			this.searchResultTree.TabIndex = 1;
			this.searchResultTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.searchResultTree_AfterSelect);
			// 
			// gridTitlePanel
			// 
			this.gridTitlePanel.aliType = CoreUI.AliType.上或左;
			this.gridTitlePanel.AllCon = null;
			this.gridTitlePanel.BodyNoBackColor = false;
			this.gridTitlePanel.Controls.Add(this.gridRightButton);
			this.gridTitlePanel.Controls.Add(this.gridLeftButton);
			this.gridTitlePanel.Controls.Add(this.gridBackButton);
			this.gridTitlePanel.Controls.Add(this.headerGrid);
			this.gridTitlePanel.Controls.Add(this.dataGrid);
			this.gridTitlePanel.direction = CoreUI.Direction.横向;
			this.gridTitlePanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridTitlePanel.Location = new System.Drawing.Point(0, 0);
			this.gridTitlePanel.Name = "";
			this.gridTitlePanel.Size = new System.Drawing.Size(320, 188);
			this.gridTitlePanel.TabIndex = 4;
			this.gridTitlePanel.TitleHeight = 28;
			this.gridTitlePanel.TitleText = "";
			this.gridTitlePanel.内容填充颜色 = System.Drawing.Color.FromArgb(250, 250, 250);
			this.gridTitlePanel.字体颜色 = System.Drawing.Color.FromArgb(0, 0, 128);
			this.gridTitlePanel.是否自动颜色 = true;
			this.gridTitlePanel.标题填充颜色 = System.Drawing.Color.FromArgb(240, 240, 240);
			this.gridTitlePanel.边框颜色 = System.Drawing.Color.FromArgb(180, 180, 180);
			// 
			// gridRightButton
			// 
			this.gridRightButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.gridRightButton.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
			this.gridRightButton.Location = new System.Drawing.Point(296, 2);
			this.gridRightButton.Name = "";
			this.gridRightButton.Size = new System.Drawing.Size(22, 25);
			this.gridRightButton.TabIndex = 6;
			this.gridRightButton.Text = "";
			this.gridRightButton.UseVisualStyleBackColor = false;
			this.gridRightButton.Visible = false;
			this.gridRightButton.Click += new System.EventHandler(this.gridRightButton_Click);
			// 
			// gridLeftButton
			// 
			this.gridLeftButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.gridLeftButton.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
			this.gridLeftButton.Location = new System.Drawing.Point(276, 2);
			this.gridLeftButton.Name = "";
			this.gridLeftButton.Size = new System.Drawing.Size(22, 25);
			this.gridLeftButton.TabIndex = 5;
			this.gridLeftButton.Text = "";
			this.gridLeftButton.UseVisualStyleBackColor = false;
			this.gridLeftButton.Visible = false;
			this.gridLeftButton.Click += new System.EventHandler(this.gridLeftButton_Click);
			// 
			// gridBackButton
			// 
			this.gridBackButton.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
			this.gridBackButton.Location = new System.Drawing.Point(4, 2);
			this.gridBackButton.Name = "";
			this.gridBackButton.Size = new System.Drawing.Size(49, 25);
			this.gridBackButton.TabIndex = 4;
			this.gridBackButton.Text = "";
			this.gridBackButton.UseVisualStyleBackColor = false;
			this.gridBackButton.Visible = false;
			this.gridBackButton.Click += new System.EventHandler(this.gridBackButton_Click);
			// 
			// headerGrid
			// 
			this.headerGrid.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
			this.headerGrid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.headerGrid.EnableSort = true;
			this.headerGrid.Location = new System.Drawing.Point(42, 87);
			this.headerGrid.Name = "";
			this.headerGrid.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
			this.headerGrid.SelectionMode = SourceGrid.GridSelectionMode.Column;
			this.headerGrid.Size = new System.Drawing.Size(126, 40);
			this.headerGrid.TabIndex = 1;
			this.headerGrid.TabStop = true;
			this.headerGrid.ToolTipText = "";
			// 
			// dataGrid
			// 
			this.dataGrid.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
			this.dataGrid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.dataGrid.EnableSort = true;
			this.dataGrid.Location = new System.Drawing.Point(41, 37);
			this.dataGrid.Name = "";
			this.dataGrid.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
			this.dataGrid.SelectionMode = SourceGrid.GridSelectionMode.Row;
			this.dataGrid.Size = new System.Drawing.Size(144, 34);
			this.dataGrid.TabIndex = 2;
			this.dataGrid.TabStop = true;
			this.dataGrid.ToolTipText = "";
			// 
			// treeHintLabel
			// 
			this.treeHintLabel.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
			this.treeHintLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.treeHintLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeHintLabel.Font = new System.Drawing.Font("", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.treeHintLabel.ForeColor = System.Drawing.Color.DimGray;
			this.treeHintLabel.Location = new System.Drawing.Point(0, 0);
			this.treeHintLabel.Name = "";
			this.treeHintLabel.Size = new System.Drawing.Size(320, 188);
			this.treeHintLabel.TabIndex = 3;
			this.treeHintLabel.Text = "";
			this.treeHintLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// gridHintLabel
			// 
			this.gridHintLabel.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
			this.gridHintLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.gridHintLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridHintLabel.Font = new System.Drawing.Font("", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.gridHintLabel.ForeColor = System.Drawing.Color.DimGray;
			this.gridHintLabel.Location = new System.Drawing.Point(0, 0);
			this.gridHintLabel.Name = "";
			this.gridHintLabel.Size = new System.Drawing.Size(320, 188);
			this.gridHintLabel.TabIndex = 5;
			this.gridHintLabel.Text = "";
			this.gridHintLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// infoPanel
			// 
			this.infoPanel.ColorBK = System.Drawing.Color.FromArgb(180, 180, 180);
			this.infoPanel.Controls.Add(this.infoLabel);
			this.infoPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.infoPanel.Location = new System.Drawing.Point(0, 0);
			this.infoPanel.Name = "";
			this.infoPanel.Size = new System.Drawing.Size(320, 280);
			this.infoPanel.TabIndex = 1;
			// 
			// infoLabel
			// 
			this.infoLabel.AutoSize = true;
			this.infoLabel.Location = new System.Drawing.Point(71, 106);
			this.infoLabel.Name = "";
			this.infoLabel.Size = new System.Drawing.Size(167, 12);
			this.infoLabel.TabIndex = 1;
			this.infoLabel.Text = "";
			// 
			// scriptTitlePanel
			// 
			this.scriptTitlePanel.aliType = CoreUI.AliType.上或左;
			this.scriptTitlePanel.AllCon = this.scriptEditView;
			this.scriptTitlePanel.BodyNoBackColor = false;
			this.scriptTitlePanel.Controls.Add(this.scriptButton);
			this.scriptTitlePanel.Controls.Add(this.scriptCheckBox);
			this.scriptTitlePanel.Controls.Add(this.scriptEditView);
			this.scriptTitlePanel.direction = CoreUI.Direction.横向;
			this.scriptTitlePanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.scriptTitlePanel.Location = new System.Drawing.Point(0, 0);
			this.scriptTitlePanel.Name = "";
			this.scriptTitlePanel.Size = new System.Drawing.Size(320, 382);
			this.scriptTitlePanel.TabIndex = 5;
			this.scriptTitlePanel.TitleHeight = 28;
			this.scriptTitlePanel.TitleText = "";
			this.scriptTitlePanel.内容填充颜色 = System.Drawing.Color.FromArgb(250, 250, 250);
			this.scriptTitlePanel.字体颜色 = System.Drawing.Color.FromArgb(0, 0, 128);
			this.scriptTitlePanel.是否自动颜色 = false;
			this.scriptTitlePanel.标题填充颜色 = System.Drawing.Color.FromArgb(240, 240, 240);
			this.scriptTitlePanel.边框颜色 = System.Drawing.Color.FromArgb(180, 180, 180);
			// 
			// scriptEditView
			// 
			this.scriptEditView.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.scriptEditView.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
			this.scriptEditView.Location = new System.Drawing.Point(0, 27);
			this.scriptEditView.Name = "";
			this.scriptEditView.Size = new System.Drawing.Size(320, 353);
			this.scriptEditView.TabIndex = 0;
			// 
			// scriptButton
			// 
			this.scriptButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.scriptButton.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
			this.scriptButton.Location = new System.Drawing.Point(235, 1);
			this.scriptButton.Name = "";
			this.scriptButton.Size = new System.Drawing.Size(83, 25);
			this.scriptButton.TabIndex = 5;
			this.scriptButton.Text = "";
			this.scriptButton.UseVisualStyleBackColor = false;
			this.scriptButton.Visible = false;
			this.scriptButton.Click += new System.EventHandler(this.scriptButton_Click);
			// 
			// scriptCheckBox
			// 
			this.scriptCheckBox.AutoSize = true;
			this.scriptCheckBox.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
			this.scriptCheckBox.Checked = true;
			this.scriptCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.scriptCheckBox.Location = new System.Drawing.Point(5, 6);
			this.scriptCheckBox.Name = "";
			this.scriptCheckBox.Size = new System.Drawing.Size(48, 16);
			this.scriptCheckBox.TabIndex = 1;
			this.scriptCheckBox.Tag = "";
			this.scriptCheckBox.Text = "";
			this.scriptCheckBox.UseVisualStyleBackColor = false;
			// 
			// contentPanel
			// 
			this.contentPanel.BackColor = System.Drawing.Color.White;
			this.contentPanel.ColorBK = System.Drawing.Color.FromArgb(180, 180, 180);
			this.contentPanel.Controls.Add(this.contentSplitContainer);
			this.contentPanel.Controls.Add(this.logoPictureBox);
			this.contentPanel.Controls.Add(this.logoLabel);
			this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.contentPanel.Location = new System.Drawing.Point(0, 0);
			this.contentPanel.Name = "";
			this.contentPanel.Size = new System.Drawing.Size(770, 664);
			this.contentPanel.TabIndex = 3;
			// 
			// contentSplitContainer
			// 
			this.contentSplitContainer.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
			this.contentSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.contentSplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
			this.contentSplitContainer.Location = new System.Drawing.Point(0, 0);
			this.contentSplitContainer.Name = "";
			this.contentSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.contentSplitContainer.Panel1.Controls.Add(this.reportTitlePanel);
			this.contentSplitContainer.Panel2.Controls.Add(this.detailTitlePanel);
			this.contentSplitContainer.Size = new System.Drawing.Size(770, 664);
			this.contentSplitContainer.SplitterDistance = 477;
			this.contentSplitContainer.SplitterWidth = 2;
			this.contentSplitContainer.TabIndex = 0;
			// 
			// reportTitlePanel
			// 
			this.reportTitlePanel.aliType = CoreUI.AliType.上或左;
			this.reportTitlePanel.AllCon = null;
			this.reportTitlePanel.BodyNoBackColor = true;
			this.reportTitlePanel.Controls.Add(this.reportButton);
			this.reportTitlePanel.Controls.Add(this.toolSeparatorPanel);
			this.reportTitlePanel.Controls.Add(this.toolLinePanel);
			this.reportTitlePanel.Controls.Add(this.reportToolStrip);
			this.reportTitlePanel.Controls.Add(this.reportTitleLabel);
			this.reportTitlePanel.direction = CoreUI.Direction.横向;
			this.reportTitlePanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.reportTitlePanel.Location = new System.Drawing.Point(0, 0);
			this.reportTitlePanel.Name = "";
			this.reportTitlePanel.Size = new System.Drawing.Size(770, 477);
			this.reportTitlePanel.TabIndex = 0;
			this.reportTitlePanel.TitleHeight = 28;
			this.reportTitlePanel.TitleText = "";
			this.reportTitlePanel.内容填充颜色 = System.Drawing.Color.FromArgb(250, 250, 250);
			this.reportTitlePanel.字体颜色 = System.Drawing.Color.FromArgb(128, 255, 255);
			this.reportTitlePanel.是否自动颜色 = true;
			this.reportTitlePanel.标题填充颜色 = System.Drawing.Color.FromArgb(70, 130, 180);
			this.reportTitlePanel.边框颜色 = System.Drawing.Color.FromArgb(0, 0, 192);
			// 
			// reportButton
			// 
			this.reportButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.reportButton.BackColor = System.Drawing.Color.Transparent;
			this.reportButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.reportButton.ForeColor = System.Drawing.Color.White;
			this.reportButton.Location = new System.Drawing.Point(690, 3);
			this.reportButton.Name = "";
			this.reportButton.Size = new System.Drawing.Size(77, 23);
			this.reportButton.TabIndex = 14;
			this.reportButton.Text = "";
			this.reportButton.UseVisualStyleBackColor = false;
			// 
			// toolSeparatorPanel
			// 
			this.toolSeparatorPanel.BackColor = System.Drawing.Color.Transparent;
			this.toolSeparatorPanel.Location = new System.Drawing.Point(87, 2);
			this.toolSeparatorPanel.Name = "";
			this.toolSeparatorPanel.Size = new System.Drawing.Size(2, 24);
			this.toolSeparatorPanel.TabIndex = 9;
			// 
			// toolLinePanel
			// 
			this.toolLinePanel.BackColor = System.Drawing.Color.Transparent;
			this.toolLinePanel.Location = new System.Drawing.Point(3, 26);
			this.toolLinePanel.Name = "";
			this.toolLinePanel.Size = new System.Drawing.Size(210, 2);
			this.toolLinePanel.TabIndex = 8;
			// 
			// reportToolStrip
			// 
			this.reportToolStrip.BackColor = System.Drawing.Color.Transparent;
			this.reportToolStrip.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.reportToolStrip.Dock = System.Windows.Forms.DockStyle.None;
			this.reportToolStrip.ImageScalingSize = new System.Drawing.Size(24, 24);
			this.reportToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.reportSplitButton,
			this.reportToolButton});
			this.reportToolStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
			this.reportToolStrip.Location = new System.Drawing.Point(4, 3);
			this.reportToolStrip.Name = "";
			this.reportToolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
			this.reportToolStrip.Size = new System.Drawing.Size(85, 24);
			this.reportToolStrip.TabIndex = 7;
			this.reportToolStrip.Tag = "";
			this.reportToolStrip.Text = "";
			this.reportToolStrip.MouseEnter += new System.EventHandler(this.reportToolStrip_MouseEnter);
			// 
			// reportSplitButton
			// 
			this.reportSplitButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.reportSplitButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.reportMenuItem1,
			this.reportMenuItem2,
			this.reportMenuSeparator,
			this.reportMenuItem3});
			this.reportSplitButton.ForeColor = System.Drawing.Color.White;
			this.reportSplitButton.Image = ((System.Drawing.Image)(resources.GetObject("")));
			this.reportSplitButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.reportSplitButton.Name = "";
			this.reportSplitButton.Size = new System.Drawing.Size(48, 21);
			this.reportSplitButton.Text = "";
			this.reportSplitButton.ToolTipText = "";
			this.reportSplitButton.ButtonClick += new System.EventHandler(this.reportSplitButton_ButtonClick);
			this.reportSplitButton.DropDownClosed += new System.EventHandler(this.reportSplitButton_DropDownClosed);
			this.reportSplitButton.DropDownOpening += new System.EventHandler(this.reportSplitButton_DropDownOpening);
			// 
			// reportMenuItem1
			// 
			this.reportMenuItem1.Name = "";
			this.reportMenuItem1.Size = new System.Drawing.Size(121, 22);
			this.reportMenuItem1.Text = "";
			this.reportMenuItem1.Click += new System.EventHandler(this.reportMenuItem1_Click);
			// 
			// reportMenuItem2
			// 
			this.reportMenuItem2.Name = "";
			this.reportMenuItem2.Size = new System.Drawing.Size(121, 22);
			this.reportMenuItem2.Text = "";
			this.reportMenuItem2.Click += new System.EventHandler(this.reportMenuItem2_Click);
			// 
			// reportMenuSeparator
			// 
			this.reportMenuSeparator.Name = "";
			this.reportMenuSeparator.Size = new System.Drawing.Size(118, 6);
			this.reportMenuSeparator.Visible = false;
			// 
			// reportMenuItem3
			// 
			this.reportMenuItem3.Name = "";
			this.reportMenuItem3.Size = new System.Drawing.Size(121, 22);
			this.reportMenuItem3.Text = "";
			this.reportMenuItem3.Visible = false;
			this.reportMenuItem3.Click += new System.EventHandler(this.reportMenuItem3_Click);
			// 
			// reportToolButton
			// 
			this.reportToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.reportToolButton.ForeColor = System.Drawing.Color.White;
			this.reportToolButton.Image = ((System.Drawing.Image)(resources.GetObject("")));
			this.reportToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.reportToolButton.Name = "";
			this.reportToolButton.Size = new System.Drawing.Size(36, 21);
			this.reportToolButton.Text = "";
			this.reportToolButton.ToolTipText = "";
			this.reportToolButton.Click += new System.EventHandler(this.reportToolButton_Click);
			// 
			// reportTitleLabel
			// 
			this.reportTitleLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.reportTitleLabel.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
			this.reportTitleLabel.Font = new System.Drawing.Font("", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.reportTitleLabel.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.reportTitleLabel.Location = new System.Drawing.Point(4, 37);
			this.reportTitleLabel.Name = "";
			this.reportTitleLabel.Size = new System.Drawing.Size(762, 148);
			this.reportTitleLabel.TabIndex = 13;
			this.reportTitleLabel.Text = "";
			this.reportTitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// detailTitlePanel
			// 
			this.detailTitlePanel.aliType = CoreUI.AliType.上或左;
			this.detailTitlePanel.AllCon = null;
			this.detailTitlePanel.BodyNoBackColor = true;
			this.detailTitlePanel.Controls.Add(this.detailButton);
			this.detailTitlePanel.direction = CoreUI.Direction.横向;
			this.detailTitlePanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.detailTitlePanel.Location = new System.Drawing.Point(0, 0);
			this.detailTitlePanel.Name = "";
			this.detailTitlePanel.Size = new System.Drawing.Size(770, 185);
			this.detailTitlePanel.TabIndex = 0;
			this.detailTitlePanel.TitleHeight = 28;
			this.detailTitlePanel.TitleText = "";
			this.detailTitlePanel.内容填充颜色 = System.Drawing.Color.FromArgb(250, 250, 250);
			this.detailTitlePanel.字体颜色 = System.Drawing.Color.FromArgb(128, 255, 255);
			this.detailTitlePanel.是否自动颜色 = true;
			this.detailTitlePanel.标题填充颜色 = System.Drawing.Color.FromArgb(70, 130, 180);
			this.detailTitlePanel.边框颜色 = System.Drawing.Color.FromArgb(0, 0, 192);
			// 
			// detailButton
			// 
			this.detailButton.BackColor = System.Drawing.Color.Transparent;
			this.detailButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.detailButton.ForeColor = System.Drawing.Color.White;
			this.detailButton.Location = new System.Drawing.Point(3, 3);
			this.detailButton.Name = "";
			this.detailButton.Size = new System.Drawing.Size(37, 23);
			this.detailButton.TabIndex = 0;
			this.detailButton.Text = "";
			this.detailButton.UseVisualStyleBackColor = false;
			this.detailButton.Click += new System.EventHandler(this.detailButton_Click);
			// 
			// logoPictureBox
			// 
			this.logoPictureBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.logoPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("")));
			this.logoPictureBox.Location = new System.Drawing.Point(27, 29);
			this.logoPictureBox.Name = "";
			this.logoPictureBox.Size = new System.Drawing.Size(708, 599);
			this.logoPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.logoPictureBox.TabIndex = 2;
			this.logoPictureBox.TabStop = false;
			// 
			// logoLabel
			// 
			this.logoLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.logoLabel.Font = new System.Drawing.Font("", 26.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.logoLabel.ForeColor = System.Drawing.Color.Gray;
			this.logoLabel.Location = new System.Drawing.Point(11, 257);
			this.logoLabel.Name = "";
			this.logoLabel.Size = new System.Drawing.Size(744, 58);
			this.logoLabel.TabIndex = 1;
			this.logoLabel.Text = "";
			this.logoLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.logoLabel.Visible = false;
			// 
			// itemContextMenu
			// 
			this.itemContextMenu.ImageScalingSize = new System.Drawing.Size(24, 24);
			this.itemContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.itemMenuItem1,
			this.itemMenuSeparator1,
			this.itemMenuItem2,
			this.itemMenuSeparator2,
			this.itemMenuItem3});
			this.itemContextMenu.Name = "";
			this.itemContextMenu.Size = new System.Drawing.Size(137, 82);
			// 
			// itemMenuItem1
			// 
			this.itemMenuItem1.Name = "";
			this.itemMenuItem1.Size = new System.Drawing.Size(136, 22);
			this.itemMenuItem1.Text = "";
			this.itemMenuItem1.Click += new System.EventHandler(this.itemMenuItem1_Click);
			// 
			// itemMenuSeparator1
			// 
			this.itemMenuSeparator1.Name = "";
			this.itemMenuSeparator1.Size = new System.Drawing.Size(133, 6);
			// 
			// itemMenuItem2
			// 
			this.itemMenuItem2.Name = "";
			this.itemMenuItem2.Size = new System.Drawing.Size(136, 22);
			this.itemMenuItem2.Text = "";
			this.itemMenuItem2.Click += new System.EventHandler(this.itemMenuItem2_Click);
			// 
			// itemMenuSeparator2
			// 
			this.itemMenuSeparator2.Name = "";
			this.itemMenuSeparator2.Size = new System.Drawing.Size(133, 6);
			// 
			// itemMenuItem3
			// 
			this.itemMenuItem3.Name = "";
			this.itemMenuItem3.Size = new System.Drawing.Size(136, 22);
			this.itemMenuItem3.Text = "";
			this.itemMenuItem3.Click += new System.EventHandler(this.itemMenuItem3_Click);
			// 
			// panelContextMenu
			// 
			this.panelContextMenu.ImageScalingSize = new System.Drawing.Size(28, 28);
			this.panelContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.panelMenuItem1,
			this.panelMenuItem2,
			this.panelMenuSeparator,
			this.panelMenuItem3});
			this.panelContextMenu.Name = "";
			this.panelContextMenu.Size = new System.Drawing.Size(149, 76);
			// 
			// panelMenuItem1
			// 
			this.panelMenuItem1.Name = "";
			this.panelMenuItem1.Size = new System.Drawing.Size(148, 22);
			this.panelMenuItem1.Text = "";
			this.panelMenuItem1.Click += new System.EventHandler(this.panelMenuItem1_Click);
			// 
			// panelMenuItem2
			// 
			this.panelMenuItem2.Name = "";
			this.panelMenuItem2.Size = new System.Drawing.Size(148, 22);
			this.panelMenuItem2.Text = "";
			this.panelMenuItem2.Click += new System.EventHandler(this.panelMenuItem2_Click);
			// 
			// panelMenuSeparator
			// 
			this.panelMenuSeparator.Name = "";
			this.panelMenuSeparator.Size = new System.Drawing.Size(145, 6);
			// 
			// panelMenuItem3
			// 
			this.panelMenuItem3.Name = "";
			this.panelMenuItem3.Size = new System.Drawing.Size(148, 22);
			this.panelMenuItem3.Text = "";
			this.panelMenuItem3.Click += new System.EventHandler(this.panelMenuItem3_Click);
			// 
			// DatView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.mainSplitContainer);
			this.Name = "";
			this.Size = new System.Drawing.Size(1094, 664);
			this.mainSplitContainer.Panel1.ResumeLayout(false);
			this.mainSplitContainer.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.mainSplitContainer)).EndInit();
			this.mainSplitContainer.ResumeLayout(false);
			this.leftSplitContainer.Panel1.ResumeLayout(false);
			this.leftSplitContainer.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.leftSplitContainer)).EndInit();
			this.leftSplitContainer.ResumeLayout(false);
			this.treeSplitContainer.Panel1.ResumeLayout(false);
			this.treeSplitContainer.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.treeSplitContainer)).EndInit();
			this.treeSplitContainer.ResumeLayout(false);
			this.treeTitlePanel.ResumeLayout(false);
			this.searchSplitContainer.Panel1.ResumeLayout(false);
			this.searchSplitContainer.Panel2.ResumeLayout(false);
			this.searchSplitContainer.Panel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.searchSplitContainer)).EndInit();
			this.searchSplitContainer.ResumeLayout(false);
			this.gridTitlePanel.ResumeLayout(false);
			this.infoPanel.ResumeLayout(false);
			this.infoPanel.PerformLayout();
			this.scriptTitlePanel.ResumeLayout(false);
			this.scriptTitlePanel.PerformLayout();
			this.contentPanel.ResumeLayout(false);
			this.contentSplitContainer.Panel1.ResumeLayout(false);
			this.contentSplitContainer.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.contentSplitContainer)).EndInit();
			this.contentSplitContainer.ResumeLayout(false);
			this.reportTitlePanel.ResumeLayout(false);
			this.reportTitlePanel.PerformLayout();
			this.reportToolStrip.ResumeLayout(false);
			this.reportToolStrip.PerformLayout();
			this.detailTitlePanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).EndInit();
			this.itemContextMenu.ResumeLayout(false);
			this.panelContextMenu.ResumeLayout(false);
			this.ResumeLayout(false);
		}

        #endregion
	}

    #endregion
}
