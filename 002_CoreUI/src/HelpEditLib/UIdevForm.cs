/*
 * Lets the user reorder a set of controls and the vertical spacers between them, shown as a flat
 * list in controlTree. The constructor turns the controls into the list cons, which holds Control
 * objects and double spacer values, and BuildTree shows it as one node per item with the item in
 * Tag. Edits change the tree nodes first, so UpList must copy the node tags back into cons before
 * cons is read or rebuilt. OK hands the final cons to the callback.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CoreSYS;
using CoreUI;

namespace HelpEditLib
{
  public partial class UIdevForm : Form
  {
    /// <summary>
    /// Mixed list of Control items and boxed double spacers; BuildTree casts every non-Control
    /// entry to double.
    /// </summary>
    public List<object> cons;
    private funPB callback;
    /// <summary>
    /// Set only when OK is pressed, so a caller can tell confirm from a plain close.
    /// </summary>
    public bool isok;

    public UIdevForm()
    {
      cons = new List<object>();
      InitializeComponent();
    }

    public UIdevForm(List<Control> cs, funPB fun)
    {
      cons = new List<object>();
      InitializeComponent();
      callback = fun;
      // Orders the controls with a TabIndex comparison, so list order follows tab order rather
      // than position.
      LinqExp.SortSky<Control>(cs, (first, second) => first.TabIndex > second.TabIndex);
      for (int i = 0; i < cs.Count; i++)
      {
        if (i > 0)
        {
          // A spacer goes between two controls only when the next one sits lower; gap <= 0 adds
          // none.
          int gap = cs[i].Location.Y - cs[i - 1].Location.Y;
          if (gap > 0)
          {
            // E.g. previous Y 10, this Y 30, height 25: gap 20 < 25 gives 1.0; with this Y 50, gap
            // 40 gives 1.2.
            if (gap < cs[i].Size.Height)
            {
              cons.Add(1d);
            }
            else
            {
              cons.Add(1.2);
            }
          }
        }
        cons.Add(cs[i]);
      }
      BuildTree();
      controlTree.MouseDown += new MouseEventHandler(controlTree_MouseDown);
    }

    private void controlTree_MouseDown(object sender, MouseEventArgs e)
    {
      if (e.Button != MouseButtons.Right)
      {
        return;
      }
      if (controlTree.SelectedNode == null)
      {
        return;
      }
      // The menu only opens with a node selected, which the spacing handlers rely on when they
      // read SelectedNode.Index.
      contextMenuStrip1.Show(Control.MousePosition.X, Control.MousePosition.Y + 12);
    }

    /// <summary>
    /// Rebuilds cons from the tree in node order, so tree edits reach cons only through this call.
    /// </summary>
    public void UpList()
    {
      cons.Clear();
      for (int i = 0; i < controlTree.Nodes.Count; i++)
      {
        cons.Add(controlTree.Nodes[i].Tag);
      }
    }

    private void BuildTree()
    {
      controlTree.Nodes.Clear();
      for (int i = 0; i < cons.Count; i++)
      {
        if (cons[i] is Control)
        {
          Control control = cons[i] as Control;
          TreeNode node = new TreeNode(control.Name);
          node.Tag = control;
          controlTree.Nodes.Add(node);
        }
        else
        {
          double spacing = (double)cons[i];
          TreeNode node = new TreeNode(spacing.ToString());
          node.Tag = spacing;
          controlTree.Nodes.Add(node);
        }
      }
    }

    private void moveUpButton_Click(object sender, EventArgs e)
    {
      TreeNode selected = controlTree.SelectedNode;
      if (selected == null)
      {
        return;
      }
      int index = selected.Index;
      if (index == 0)
      {
        return;
      }
      // Swaps Tag and Text with the previous node instead of moving node objects, then moves the
      // selection with the item.
      object tag = controlTree.Nodes[index - 1].Tag;
      string text = controlTree.Nodes[index - 1].Text;
      controlTree.Nodes[index - 1].Tag = controlTree.Nodes[index].Tag;
      controlTree.Nodes[index - 1].Text = controlTree.Nodes[index].Text;
      controlTree.Nodes[index].Tag = tag;
      controlTree.Nodes[index].Text = text;
      controlTree.SelectedNode = controlTree.Nodes[index - 1];
    }

    private void moveDownButton_Click(object sender, EventArgs e)
    {
      TreeNode selected = controlTree.SelectedNode;
      if (selected == null)
      {
        return;
      }
      int index = selected.Index;
      if (index == controlTree.Nodes.Count - 1)
      {
        return;
      }
      object tag = controlTree.Nodes[index + 1].Tag;
      string text = controlTree.Nodes[index + 1].Text;
      controlTree.Nodes[index + 1].Tag = controlTree.Nodes[index].Tag;
      controlTree.Nodes[index + 1].Text = controlTree.Nodes[index].Text;
      controlTree.Nodes[index].Tag = tag;
      controlTree.Nodes[index].Text = text;
      controlTree.SelectedNode = controlTree.Nodes[index + 1];
    }

    private void okButton_Click(object sender, EventArgs e)
    {
      isok = true;
      UpList();
      callback(cons);
      Close();
    }

    private void deleteMenuItem_Click(object sender, EventArgs e)
    {
      controlTree.Nodes.Remove(controlTree.SelectedNode);
    }

    private void InsertSpacing(int index, double spacing)
    {
      TreeNode node = new TreeNode(spacing.ToString());
      node.Tag = spacing;
      // Inserts just below the selected node.
      controlTree.Nodes.Insert(index + 1, node);
      controlTree.SelectedNode = node;
    }

    private void spacing05MenuItem_Click(object sender, EventArgs e)
    {
      InsertSpacing(controlTree.SelectedNode.Index, 0.5);
    }

    private void spacing02MenuItem_Click(object sender, EventArgs e)
    {
      InsertSpacing(controlTree.SelectedNode.Index, 0.2);
    }

    private void spacing10MenuItem_Click(object sender, EventArgs e)
    {
      InsertSpacing(controlTree.SelectedNode.Index, 1d);
    }

    private void spacing15MenuItem_Click(object sender, EventArgs e)
    {
      InsertSpacing(controlTree.SelectedNode.Index, 1.5);
    }

    private void rowsButton_Click(object sender, EventArgs e)
    {
      UpList();
      int rows;
      // Empty, non-numeric or zero input falls back to 2.
      if (!int.TryParse(rowsTextBox.Text, out rows) || rows == 0)
      {
        rows = 2;
      }
      List<object> list = new List<object>();
      int count = 0;
      // Drops all existing spacers and puts a 1.0 spacer after every rows-th control; e.g. rows 3
      // gives C1 C2 C3 1.0 C4 C5 C6 1.0.
      foreach (object item in cons)
      {
        if (!(item is Control))
        {
          continue;
        }
        list.Add(item);
        count++;
        if (count % rows != 0)
        {
          continue;
        }
        if (cons.Count == 0)
        {
          continue;
        }
        list.Add(1d);
      }
      cons = list;
      BuildTree();
    }

    private void removeSpacersButton_Click(object sender, EventArgs e)
    {
      UpList();
      for (int i = 0; i < cons.Count; i++)
      {
        if (cons[i] is double)
        {
          cons.RemoveAt(i);
          // Steps back so the element shifted into slot i is still checked.
          i--;
        }
      }
      BuildTree();
    }

    private void moveToTopButton_Click(object sender, EventArgs e)
    {
      TreeNode selected = controlTree.SelectedNode;
      if (selected == null)
      {
        return;
      }
      // Read before UpList; since UpList copies nodes in order, this index is also the item's
      // position in cons.
      int index = selected.Index;
      UpList();
      cons.RemoveAt(index);
      cons.Insert(0, selected.Tag);
      BuildTree();
      // BuildTree makes new nodes, so the selection is set on the rebuilt first node.
      controlTree.SelectedNode = controlTree.Nodes[0];
    }

    private void moveToBottomButton_Click(object sender, EventArgs e)
    {
      TreeNode selected = controlTree.SelectedNode;
      if (selected == null)
      {
        return;
      }
      int index = selected.Index;
      UpList();
      cons.RemoveAt(index);
      // Inserting at Count appends the item after the removal.
      cons.Insert(cons.Count, selected.Tag);
      BuildTree();
      controlTree.SelectedNode = controlTree.Nodes[controlTree.Nodes.Count - 1];
    }
  }
}
