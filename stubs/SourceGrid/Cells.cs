// Stand-in for SourceGrid 4's cells (see Grid.cs): the cell kinds, their views (colours), the text editor and the
// CustomEvents controller, with the members 009's TableBrow and ColorConfig call.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SourceGrid.Cells
{
    public interface ICell
    {
        object Value { get; set; }
        object Tag { get; set; }
        Views.Cell View { get; set; }
        Editors.TextBox Editor { get; set; }
        Controllers.ControllerContainer Controller { get; }
    }

    public class Cell : ICell
    {
        public Cell(object value)
        {
            Value = value;
        }

        public object Value { get; set; }
        public object Tag { get; set; }
        public Views.Cell View { get; set; } = Views.Cell.Default;
        public Editors.TextBox Editor { get; set; }
        public Controllers.ControllerContainer Controller { get; } = new Controllers.ControllerContainer();

        /// <summary> The text shown: the value's, or none </summary>
        public override string ToString()
        {
            return Value == null ? "" : Value.ToString();
        }
    }

    /// <summary> A row header (drawn raised) </summary>
    public class Header : Cell
    {
        public Header(object value) : base(value)
        {
            View = Views.ColumnHeader.Default;
        }
    }

    public class ColumnHeader : Cell
    {
        public ColumnHeader(object value) : base(value)
        {
            View = Views.ColumnHeader.Default;
        }
    }
}

namespace SourceGrid.Cells.Views
{
    public class Cell
    {
        public static readonly Cell Default = new Cell();

        public Color BackColor { get; set; } = SystemColors.Window;
        public Color ForeColor { get; set; } = SystemColors.WindowText;
    }

    public class ColumnHeader : Cell
    {
        public static new readonly ColumnHeader Default = new ColumnHeader();

        public ColumnHeader()
        {
            BackColor = SystemColors.Control;
            ForeColor = SystemColors.ControlText;
        }
    }
}

namespace SourceGrid.Cells.Editors
{
    public class TextBox
    {
        readonly Type valueType;

        public TextBox(Type valueType)
        {
            this.valueType = valueType;
        }

        public event CellContextEventHandler Validated;

        /// <summary> The edited text becomes the cell's value (empty text: null, as SourceGrid's editors allow null) </summary>
        internal void Apply(CellContext context, string text)
        {
            context.Cell.Value = text == "" ? null : Convert.ChangeType(text, valueType);
            Validated?.Invoke(this, new CellContextEventArgs(context));
        }
    }
}

namespace SourceGrid.Cells.Controllers
{
    public class CustomEvents
    {
        public event MouseEventHandler MouseDown;
        public event EventHandler MouseEnter;

        // the sender is the cell's CellContext, as in SourceGrid
        internal void OnMouseDown(CellContext context, MouseEventArgs e) => MouseDown?.Invoke(context, e);
        internal void OnMouseEnter(CellContext context) => MouseEnter?.Invoke(context, EventArgs.Empty);
    }

    public class ControllerContainer
    {
        internal readonly List<CustomEvents> list = new List<CustomEvents>();

        public void AddController(CustomEvents controller)
        {
            list.Add(controller);
        }
    }
}
