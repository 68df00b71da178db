// Stand-in for the commercial Xceed grid (not part of the program): the grid's columns, cells,
// rows and groups, with only the members the program calls.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Xceed.Grid.Collections;
using Xceed.Grid.Editors;
using Xceed.Grid.Viewers;

namespace Xceed.Grid
{
    public enum SortDirection { None, Ascending, Descending }

    public enum HorizontalAlignment { Left, Center, Right }

    public enum VerticalAlignment { Top, Center, Bottom }

    public enum ScrollDirection { First, Last }

    /// <summary>Holds the licence key the program sets; the stand-in checks nothing.</summary>
    public static class Licenser
    {
        public static string LicenseKey { get; set; }
    }

    public class Column
    {
        private bool visible = true;

        public Column()
        {
            Width = 100;
            Title = "";
            FormatSpecifier = "";
            VerticalAlignment = VerticalAlignment.Center;
        }

        public GridControl GridControl { get; internal set; }

        /// <summary>The position in the grid's columns; the cells of a row have the same order.</summary>
        public int Index { get; internal set; }

        /// <summary>The name cells of this column are bound to.</summary>
        public string FieldName { get; protected set; }

        /// <summary>The type of the values, used for sorting.</summary>
        public Type DataType { get; protected set; }

        public string Title { get; set; }
        public string NullText { get; set; }
        public string FormatSpecifier { get; set; }
        public int VisibleIndex { get; set; }
        public int Width { get; set; }
        public bool Fixed { get; set; }
        public bool ReadOnly { get; set; }
        public bool CanBeCurrent { get; set; }
        public SortDirection SortDirection { get; set; }
        public HorizontalAlignment HorizontalAlignment { get; set; }
        public VerticalAlignment VerticalAlignment { get; set; }
        public CellEditorManager CellEditorManager { get; set; }

        public bool Visible
        {
            get { return visible; }
            set
            {
                if (value == visible)
                    return;
                visible = value;
                if (VisibleChanged != null)
                    VisibleChanged(this, EventArgs.Empty);
                if (GridControl != null)
                    GridControl.Invalidate();
            }
        }

        public event EventHandler VisibleChanged;

        /// <summary>The text of a value: NullText for null, else formatted with FormatSpecifier.</summary>
        internal string Format(object value)
        {
            if (value == null)
                return NullText ?? (GridControl == null ? "" : GridControl.NullText);
            var formattable = value as IFormattable;
            return formattable != null && !string.IsNullOrEmpty(FormatSpecifier)
                ? formattable.ToString(FormatSpecifier, CultureInfo.CurrentCulture) : value.ToString();
        }
    }

    public abstract class Cell
    {
        private object value;

        public object Value
        {
            get { return value; }
            set
            {
                this.value = value;
                if (ParentRow != null)
                    ParentRow.Changed();
            }
        }

        public Row ParentRow { get; internal set; }

        public Column ParentColumn
        {
            get
            {
                GridControl grid = ParentRow == null ? null : ParentRow.GridControl;
                int index = ParentRow is CellRow ? ((CellRow)ParentRow).Cells.IndexOf(this) : -1;
                return grid != null && index >= 0 && index < grid.Columns.Count ? grid.Columns[index] : null;
            }
        }

        public string FieldName { get; protected set; }

        /// <summary>Where the cell was last drawn, in the grid's client coordinates.</summary>
        public Rectangle Bounds { get; internal set; }

        public bool CanBeCurrent { get; set; }

        public CellViewerManager CellViewerManager { get; set; }

        public event MouseEventHandler MouseUp;

        public event EventHandler DoubleClick;

        public virtual string GetDisplayText()
        {
            Column column = ParentColumn;
            return column == null ? Convert.ToString(value) : column.Format(value);
        }

        internal void RaiseMouseUp(MouseEventArgs e)
        {
            if (MouseUp != null)
                MouseUp(this, e);
        }

        internal void RaiseDoubleClick()
        {
            if (DoubleClick != null)
                DoubleClick(this, EventArgs.Empty);
        }

        /// <summary>A copy with the same settings and handlers and no value.</summary>
        internal Cell CloneForRow(Row row)
        {
            var clone = (Cell)MemberwiseClone();
            clone.value = null;
            clone.ParentRow = row;
            return clone;
        }
    }

    public class DataCell : Cell
    {
    }

    public class ColumnManagerCell : Cell
    {
        public void Initialize(string fieldName)
        {
            FieldName = fieldName;
        }

        public override string GetDisplayText()
        {
            Column column = ParentColumn;
            return column == null ? FieldName : column.Title;
        }
    }

    public abstract class Row
    {
        private bool visible = true;

        protected Row()
        {
            CanBeSelected = true;
        }

        public object Tag { get; set; }

        public GridControl GridControl { get; internal set; }

        public bool Visible
        {
            get { return visible; }
            set
            {
                visible = value;
                Changed();
            }
        }

        public bool CanBeSelected { get; set; }

        public bool IsSelected
        {
            get { return GridControl != null && GridControl.SelectedRows.Contains(this); }
        }

        /// <summary>Where the row was last drawn, in the grid's client coordinates.</summary>
        public Rectangle Bounds { get; internal set; }

        internal virtual void Changed()
        {
            if (GridControl != null)
                GridControl.Invalidate();
        }
    }

    public class CellRow : Row
    {
        public CellRow()
        {
            Cells = new CellList(this);
        }

        public CellList Cells { get; internal set; }
    }

    public class DataRow : CellRow, ISupportInitialize
    {
        private bool backColorSet;
        private Color backColor;

        private Color foreColor;

        public bool IsBeingEdited { get; private set; }

        /// <summary>The text colour; Color.Empty (the default) takes the grid's.</summary>
        public Color ForeColor
        {
            get { return !foreColor.IsEmpty ? foreColor : GridControl != null ? GridControl.ForeColor : SystemColors.WindowText; }
            set { foreColor = value; Changed(); }
        }

        public Color BackColor
        {
            get { return backColorSet ? backColor : SystemColors.Window; }
            set { backColor = value; backColorSet = true; Changed(); }
        }

        internal bool HasBackColor { get { return backColorSet; } }

        /// <summary>A selected row with a back colour of its own keeps it (and gets a frame) when this is true.</summary>
        protected internal virtual bool KeepBackColorWhenSelected
        {
            get { return false; }
        }

        public void ResetBackColor()
        {
            backColorSet = false;
            Changed();
        }

        public void BeginEdit()
        {
            IsBeingEdited = true;
        }

        /// <summary>Shows the values set since BeginEdit, in their sorted place.</summary>
        public void EndEdit()
        {
            IsBeingEdited = false;
            Changed();
        }

        public void Remove()
        {
            if (GridControl != null)
                GridControl.DataRows.RemoveRow(this);
        }

        internal override void Changed()
        {
            if (!IsBeingEdited && GridControl != null)
                GridControl.RowsChanged();
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }

        /// <summary>A new row made from this template: the same type, settings and cell handlers.</summary>
        internal DataRow CreateFromTemplate(GridControl grid)
        {
            var row = (DataRow)MemberwiseClone();
            row.GridControl = grid;
            row.Tag = null;
            row.IsBeingEdited = false;
            var cells = new CellList(row);
            foreach (Cell cell in Cells)
                cells.Add(cell.CloneForRow(row));
            row.Cells = cells;
            return row;
        }
    }

    public class ColumnManagerRow : CellRow, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    /// <summary>The area for grouping by dragging a column there; drawn as nothing.</summary>
    public class GroupByRow : Row
    {
    }

    public class TextRow : Row
    {
        public string Text { get; set; }
    }

    /// <summary>The header of a group; TitleFormat may use %ColumnTitle%, %GroupTitle% and %DATAROWCOUNT%.</summary>
    public class GroupManagerRow : Row
    {
        public GroupManagerRow()
        {
            BackColor = SystemColors.Control;
            MinHeight = 20;
            TitleFormat = "%GroupTitle%";
        }

        public Color BackColor { get; set; }
        public int MinHeight { get; set; }
        public string TitleFormat { get; set; }
        public VerticalAlignment VerticalAlignment { get; set; }
        public Group ParentGroup { get; internal set; }

        public event MouseEventHandler MouseUp;

        internal void RaiseMouseUp(MouseEventArgs e)
        {
            if (MouseUp != null)
                MouseUp(this, e);
        }

        internal GroupManagerRow CloneRow()
        {
            return (GroupManagerRow)MemberwiseClone();
        }

        internal string GetTitle()
        {
            Column column = ParentGroup.GroupByColumn;
            return TitleFormat.Replace("%ColumnTitle%", column == null ? ParentGroup.GroupBy : column.Title)
                .Replace("%GroupTitle%", ParentGroup.Title).Replace("%DATAROWCOUNT%", ParentGroup.Rows.Count.ToString());
        }
    }

    public class SideMargin
    {
        public Color BackColor { get; set; }
    }

    /// <summary>
    /// In the grid's group templates: groups rows by the value of the field GroupBy names. The
    /// grid makes one group of it per value.
    /// </summary>
    public class Group
    {
        public Group()
        {
            HeaderRows = new RowList();
            SideMargin = new SideMargin();
            Rows = new System.Collections.Generic.List<DataRow>();
        }

        public string GroupBy { get; set; }
        public RowList HeaderRows { get; private set; }
        public SideMargin SideMargin { get; private set; }

        /// <summary>The value the rows of this group share, as text.</summary>
        public string Title { get; internal set; }

        internal Column GroupByColumn { get; set; }

        internal System.Collections.Generic.List<DataRow> Rows { get; private set; }

        public ReadOnlyDataRowList GetSortedDataRows(bool recursive)
        {
            return new ReadOnlyDataRowList(Rows);
        }

        /// <summary>A group for one value, with copies of the template's header rows and their handlers.</summary>
        internal Group CreateFromTemplate(string title, Column groupByColumn, GridControl grid)
        {
            var group = new Group { GroupBy = GroupBy, Title = title, GroupByColumn = groupByColumn };
            group.SideMargin.BackColor = SideMargin.BackColor;
            foreach (Row header in HeaderRows)
            {
                var manager = header as GroupManagerRow;
                if (manager == null)
                    continue;
                GroupManagerRow copy = manager.CloneRow();
                copy.ParentGroup = group;
                copy.GridControl = grid;
                group.HeaderRows.Add(copy);
            }
            return group;
        }
    }
}
