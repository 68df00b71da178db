// Stand-in for the commercial Xceed grid (not part of the program): the grid's collections.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Xceed.Grid.Collections
{
    public class ColumnList : IEnumerable<Column>
    {
        private readonly List<Column> columns = new List<Column>();
        private readonly GridControl grid;

        internal ColumnList(GridControl grid) { this.grid = grid; }

        public int Count { get { return columns.Count; } }
        public Column this[int index] { get { return columns[index]; } }

        public void Add(Column column)
        {
            column.Index = columns.Count;
            column.GridControl = grid;
            columns.Add(column);
        }

        public IEnumerator<Column> GetEnumerator() { return columns.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class SortedColumnList : IEnumerable<Column>
    {
        private readonly List<Column> columns = new List<Column>();

        public void AddRange(Column[] columns) { this.columns.AddRange(columns); }

        public IEnumerator<Column> GetEnumerator() { return columns.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class CellList : IEnumerable<Cell>
    {
        private readonly List<Cell> cells = new List<Cell>();
        private readonly Row row;

        internal CellList(Row row) { this.row = row; }

        public int Count { get { return cells.Count; } }
        public Cell this[int index] { get { return cells[index]; } }
        public int IndexOf(Cell cell) { return cells.IndexOf(cell); }

        public void Add(Cell cell)
        {
            cell.ParentRow = row;
            cells.Add(cell);
        }

        public IEnumerator<Cell> GetEnumerator() { return cells.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class RowList : IEnumerable<Row>
    {
        private readonly List<Row> rows = new List<Row>();
        private readonly GridControl grid;

        internal RowList(GridControl grid = null) { this.grid = grid; }

        public int Count { get { return rows.Count; } }

        public void Add(Row row)
        {
            if (grid != null)
                row.GridControl = grid;
            rows.Add(row);
        }

        public IEnumerator<Row> GetEnumerator() { return rows.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class GroupList : IEnumerable<Group>
    {
        private readonly List<Group> groups = new List<Group>();

        public int Count { get { return groups.Count; } }
        public Group this[int index] { get { return groups[index]; } }
        public void Add(Group group) { groups.Add(group); }

        public IEnumerator<Group> GetEnumerator() { return groups.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>The data rows of the grid, in the order they were added.</summary>
    public class DataRowList : IEnumerable<DataRow>
    {
        private readonly List<DataRow> rows = new List<DataRow>();
        private readonly GridControl grid;

        internal DataRowList(GridControl grid) { this.grid = grid; }

        public int Count { get { return rows.Count; } }

        /// <summary>A new row made from the grid's DataRowTemplate.</summary>
        public DataRow AddNew()
        {
            DataRow row = grid.DataRowTemplate.CreateFromTemplate(grid);
            rows.Add(row);
            grid.RowsChanged();
            return row;
        }

        internal void RemoveRow(DataRow row)
        {
            rows.Remove(row);
            grid.SelectedRows.Remove(row);
            if (grid.CurrentRow == row)
                grid.CurrentRow = null;
            row.GridControl = null;
            grid.RowsChanged();
        }

        public IEnumerator<DataRow> GetEnumerator() { return rows.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class ReadOnlyDataRowList : IEnumerable<DataRow>
    {
        private readonly List<DataRow> rows;

        internal ReadOnlyDataRowList(IEnumerable<DataRow> rows) { this.rows = new List<DataRow>(rows); }

        public int Count { get { return rows.Count; } }
        public DataRow this[int index] { get { return rows[index]; } }

        public IEnumerator<DataRow> GetEnumerator() { return rows.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>The selected rows; every change raises the grid's SelectedRowsChanged.</summary>
    public class SelectedRowList : IEnumerable<Row>
    {
        private readonly List<Row> rows = new List<Row>();
        private readonly GridControl grid;

        internal SelectedRowList(GridControl grid) { this.grid = grid; }

        public int Count { get { return rows.Count; } }
        public bool Contains(Row row) { return rows.Contains(row); }

        public void Add(Row row)
        {
            if (rows.Contains(row) || !row.CanBeSelected)
                return;
            rows.Add(row);
            grid.OnSelectedRowsChanged();
        }

        public void Remove(Row row)
        {
            if (rows.Remove(row))
                grid.OnSelectedRowsChanged();
        }

        public void Clear()
        {
            if (rows.Count == 0)
                return;
            rows.Clear();
            grid.OnSelectedRowsChanged();
        }

        public IEnumerator<Row> GetEnumerator() { return new List<Row>(rows).GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
