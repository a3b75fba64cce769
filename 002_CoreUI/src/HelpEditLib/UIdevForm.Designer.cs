using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CoreUI;

namespace HelpEditLib
{
  public partial class UIdevForm : Form
  {
    #region Windows 窗体设计器生成的代码

    /// <summary>
    /// 必需的设计器变量。
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.controlTree = new CoreUI.SkyTree();
      this.moveUpButton = new System.Windows.Forms.Button();
      this.moveDownButton = new System.Windows.Forms.Button();
      this.okButton = new System.Windows.Forms.Button();
      this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.spacing05MenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.spacing10MenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.spacing15MenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.menuSeparator = new System.Windows.Forms.ToolStripSeparator();
      this.deleteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.rowsButton = new System.Windows.Forms.Button();
      this.borderLabel = new System.Windows.Forms.Label();
      this.rowsTextBox = new System.Windows.Forms.TextBox();
      this.removeSpacersButton = new System.Windows.Forms.Button();
      this.spacing02MenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.moveToTopButton = new System.Windows.Forms.Button();
      this.moveToBottomButton = new System.Windows.Forms.Button();
      this.contextMenuStrip1.SuspendLayout();
      this.SuspendLayout();
      // 
      // controlTree
      // 
      this.controlTree.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
      this.controlTree.BseSelectedNode = null;
      this.controlTree.Location = new System.Drawing.Point(12, 38);
      this.controlTree.Name = "controlTree";
      this.controlTree.Size = new System.Drawing.Size(300, 532);
      this.controlTree.TabIndex = 0;
      // 
      // moveUpButton
      // 
      this.moveUpButton.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.moveUpButton.Location = new System.Drawing.Point(317, 236);
      this.moveUpButton.Name = "moveUpButton";
      this.moveUpButton.Size = new System.Drawing.Size(35, 54);
      this.moveUpButton.TabIndex = 1;
      this.moveUpButton.Text = "WJ";
      this.moveUpButton.UseVisualStyleBackColor = true;
      this.moveUpButton.Click += new System.EventHandler(this.moveUpButton_Click);
      // 
      // moveDownButton
      // 
      this.moveDownButton.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.moveDownButton.Location = new System.Drawing.Point(317, 289);
      this.moveDownButton.Name = "moveDownButton";
      this.moveDownButton.Size = new System.Drawing.Size(35, 54);
      this.moveDownButton.TabIndex = 2;
      this.moveDownButton.Text = "XJ";
      this.moveDownButton.UseVisualStyleBackColor = true;
      this.moveDownButton.Click += new System.EventHandler(this.moveDownButton_Click);
      // 
      // okButton
      // 
      this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.okButton.Location = new System.Drawing.Point(237, 576);
      this.okButton.Name = "okButton";
      this.okButton.Size = new System.Drawing.Size(75, 31);
      this.okButton.TabIndex = 3;
      this.okButton.Text = "确认";
      this.okButton.UseVisualStyleBackColor = true;
      this.okButton.Click += new System.EventHandler(this.okButton_Click);
      // 
      // contextMenuStrip1
      // 
      this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deleteMenuItem,
            this.menuSeparator,
            this.spacing02MenuItem,
            this.spacing05MenuItem,
            this.spacing10MenuItem,
            this.spacing15MenuItem});
      this.contextMenuStrip1.Name = "contextMenuStrip1";
      this.contextMenuStrip1.Size = new System.Drawing.Size(101, 120);
      // 
      // spacing05MenuItem
      // 
      this.spacing05MenuItem.Name = "spacing05MenuItem";
      this.spacing05MenuItem.Size = new System.Drawing.Size(100, 22);
      this.spacing05MenuItem.Text = "0.5";
      this.spacing05MenuItem.Click += new System.EventHandler(this.spacing05MenuItem_Click);
      // 
      // spacing10MenuItem
      // 
      this.spacing10MenuItem.Name = "spacing10MenuItem";
      this.spacing10MenuItem.Size = new System.Drawing.Size(100, 22);
      this.spacing10MenuItem.Text = "1.0";
      this.spacing10MenuItem.Click += new System.EventHandler(this.spacing10MenuItem_Click);
      // 
      // spacing15MenuItem
      // 
      this.spacing15MenuItem.Name = "spacing15MenuItem";
      this.spacing15MenuItem.Size = new System.Drawing.Size(100, 22);
      this.spacing15MenuItem.Text = "1.5";
      this.spacing15MenuItem.Click += new System.EventHandler(this.spacing15MenuItem_Click);
      // 
      // menuSeparator
      // 
      this.menuSeparator.Name = "menuSeparator";
      this.menuSeparator.Size = new System.Drawing.Size(97, 6);
      // 
      // deleteMenuItem
      // 
      this.deleteMenuItem.Name = "deleteMenuItem";
      this.deleteMenuItem.Size = new System.Drawing.Size(100, 22);
      this.deleteMenuItem.Text = "删除";
      this.deleteMenuItem.Click += new System.EventHandler(this.deleteMenuItem_Click);
      // 
      // rowsButton
      // 
      this.rowsButton.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.rowsButton.Location = new System.Drawing.Point(118, 10);
      this.rowsButton.Name = "rowsButton";
      this.rowsButton.Size = new System.Drawing.Size(51, 22);
      this.rowsButton.TabIndex = 4;
      this.rowsButton.Text = "行数";
      this.rowsButton.UseVisualStyleBackColor = true;
      this.rowsButton.Click += new System.EventHandler(this.rowsButton_Click);
      // 
      // borderLabel
      // 
      this.borderLabel.AutoSize = true;
      this.borderLabel.Location = new System.Drawing.Point(12, 15);
      this.borderLabel.Name = "borderLabel";
      this.borderLabel.Size = new System.Drawing.Size(35, 12);
      this.borderLabel.TabIndex = 5;
      this.borderLabel.Text = "边框";
      // 
      // rowsTextBox
      // 
      this.rowsTextBox.Location = new System.Drawing.Point(54, 10);
      this.rowsTextBox.Name = "rowsTextBox";
      this.rowsTextBox.Size = new System.Drawing.Size(58, 21);
      this.rowsTextBox.TabIndex = 6;
      this.rowsTextBox.Text = "";
      // 
      // removeSpacersButton
      // 
      this.removeSpacersButton.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.removeSpacersButton.Location = new System.Drawing.Point(175, 9);
      this.removeSpacersButton.Name = "removeSpacersButton";
      this.removeSpacersButton.Size = new System.Drawing.Size(81, 22);
      this.removeSpacersButton.TabIndex = 7;
      this.removeSpacersButton.Text = "向上移动";
      this.removeSpacersButton.UseVisualStyleBackColor = true;
      this.removeSpacersButton.Click += new System.EventHandler(this.removeSpacersButton_Click);
      // 
      // spacing02MenuItem
      // 
      this.spacing02MenuItem.Name = "spacing02MenuItem";
      this.spacing02MenuItem.Size = new System.Drawing.Size(100, 22);
      this.spacing02MenuItem.Text = "0.2";
      this.spacing02MenuItem.Click += new System.EventHandler(this.spacing02MenuItem_Click);
      // 
      // moveToTopButton
      // 
      this.moveToTopButton.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.moveToTopButton.Location = new System.Drawing.Point(317, 191);
      this.moveToTopButton.Name = "moveToTopButton";
      this.moveToTopButton.Size = new System.Drawing.Size(35, 44);
      this.moveToTopButton.TabIndex = 8;
      this.moveToTopButton.Text = "↑";
      this.moveToTopButton.UseVisualStyleBackColor = true;
      this.moveToTopButton.Click += new System.EventHandler(this.moveToTopButton_Click);
      // 
      // moveToBottomButton
      // 
      this.moveToBottomButton.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.moveToBottomButton.Location = new System.Drawing.Point(317, 344);
      this.moveToBottomButton.Name = "moveToBottomButton";
      this.moveToBottomButton.Size = new System.Drawing.Size(35, 44);
      this.moveToBottomButton.TabIndex = 9;
      this.moveToBottomButton.Text = "↓";
      this.moveToBottomButton.UseVisualStyleBackColor = true;
      this.moveToBottomButton.Click += new System.EventHandler(this.moveToBottomButton_Click);
      // 
      // UIdevForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(370, 619);
      this.Controls.Add(this.moveToBottomButton);
      this.Controls.Add(this.moveToTopButton);
      this.Controls.Add(this.removeSpacersButton);
      this.Controls.Add(this.rowsTextBox);
      this.Controls.Add(this.borderLabel);
      this.Controls.Add(this.rowsButton);
      this.Controls.Add(this.okButton);
      this.Controls.Add(this.moveDownButton);
      this.Controls.Add(this.moveUpButton);
      this.Controls.Add(this.controlTree);
      this.Name = "UIdevForm";
      this.Text = "UIdevForm";
      this.contextMenuStrip1.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private SkyTree controlTree;
    private System.Windows.Forms.Button moveUpButton;
    private System.Windows.Forms.Button moveDownButton;
    private System.Windows.Forms.Button okButton;
    private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
    private System.Windows.Forms.ToolStripMenuItem spacing05MenuItem;
    private System.Windows.Forms.ToolStripMenuItem spacing10MenuItem;
    private System.Windows.Forms.ToolStripMenuItem spacing15MenuItem;
    private System.Windows.Forms.ToolStripSeparator menuSeparator;
    private System.Windows.Forms.ToolStripMenuItem deleteMenuItem;
    private System.Windows.Forms.Button rowsButton;
    private System.Windows.Forms.Label borderLabel;
    private System.Windows.Forms.TextBox rowsTextBox;
    private System.Windows.Forms.Button removeSpacersButton;
    private System.Windows.Forms.ToolStripMenuItem spacing02MenuItem;
    private System.Windows.Forms.Button moveToTopButton;
    private System.Windows.Forms.Button moveToBottomButton;
  }
}
