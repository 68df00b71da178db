using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using XceedGrid = global::Xceed.Grid;

namespace PFCoDIA.Components.GUI.Xceed.Grid
{
    /// <summary>The grid the program uses: it hands out the tags of its rows and shows the tooltips of its cells.</summary>
    public class ExtendedGridControl : XceedGrid.GridControl
    {
        private readonly ToolTip toolTip = new ToolTip();
        private ExtendedDataCell tooltipCell;

        /// <summary>The tags of type T of all data rows, or of the selected ones, in their shown order.</summary>
        public TaggedRowsEnumerator<T> GetTaggedRowsEnumerator<T>(bool filterRowsBySelected) where T : class
        {
            IEnumerable<XceedGrid.DataRow> rows = GetSortedDataRows(true);
            if (filterRowsBySelected)
                rows = rows.Where(r => r.IsSelected);
            return new TaggedRowsEnumerator<T>(rows.Select(r => r.Tag as T).Where(t => t != null).ToList());
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            ExtendedDataCell cell = GetSortedDataRows(true).Where(r => r.Visible).SelectMany(r => r.Cells.OfType<ExtendedDataCell>())
                .FirstOrDefault(c => c.Bounds.Contains(e.Location));
            if (cell == tooltipCell)
                return;
            tooltipCell = cell;
            toolTip.SetToolTip(this, cell?.Tooltip);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                toolTip.Dispose();
            base.Dispose(disposing);
        }
    }

    public class TaggedRowsEnumerator<T>
    {
        private readonly IList<T> tags;
        private int index = -1;

        internal TaggedRowsEnumerator(IList<T> tags)
        {
            this.tags = tags;
        }

        public T Current
        {
            get { return tags[index]; }
        }

        public bool MoveNext()
        {
            return ++index < tags.Count;
        }
    }

    public class ExtendedColumn : XceedGrid.Column
    {
        /// <summary>Binds the column to a field and sets the type of its values.</summary>
        public void Initialize(string fieldName, Type dataType)
        {
            FieldName = fieldName;
            DataType = dataType;
        }

        public void SetDataType(Type dataType)
        {
            DataType = dataType;
        }
    }

    public class ExtendedDataCell : XceedGrid.DataCell
    {
        public void Initialize(string fieldName)
        {
            FieldName = fieldName;
        }

        /// <summary>Shown while the mouse rests on the cell; null for none.</summary>
        public string Tooltip { get; set; }
    }

    public class ExtendedDataRow : XceedGrid.DataRow
    {
        /// <summary>A selected row keeps a back colour of its own.</summary>
        public bool PreserveBackColorWhenSelected { get; set; }

        protected override bool KeepBackColorWhenSelected
        {
            get { return PreserveBackColorWhenSelected; }
        }
    }

    /// <summary>Saves and restores the order, width and visibility of a grid's columns as XML.</summary>
    public static class GridColumnSerializer
    {
        public static string GetGridColumnsLayoutXml(XceedGrid.GridControl grid)
        {
            return new XElement("Columns", grid.Columns.Select(c => new XElement("Column", new XAttribute("FieldName", c.FieldName ?? ""),
                new XAttribute("VisibleIndex", c.VisibleIndex), new XAttribute("Width", c.Width), new XAttribute("Visible", c.Visible)))).ToString(SaveOptions.DisableFormatting);
        }

        /// <summary>Applies a saved layout to the columns with the same field names; other columns stay as they are.</summary>
        public static void SetGridColumnsLayoutXml(XceedGrid.GridControl grid, string xml)
        {
            XElement layout;
            try
            {
                layout = XElement.Parse(xml);
            }
            catch (System.Xml.XmlException)
            {
                return;
            }
            foreach (XElement saved in layout.Elements("Column"))
            {
                XceedGrid.Column column = grid.Columns.FirstOrDefault(c => c.FieldName == (string)saved.Attribute("FieldName"));
                int visibleIndex, width;
                bool visible;
                if (column == null || !int.TryParse((string)saved.Attribute("VisibleIndex"), out visibleIndex)
                    || !int.TryParse((string)saved.Attribute("Width"), out width) || !bool.TryParse((string)saved.Attribute("Visible"), out visible))
                    continue;
                column.VisibleIndex = visibleIndex;
                column.Width = width;
                column.Visible = visible;
            }
        }
    }

    /// <summary>Draws a cell's Bitmap value centred in the cell.</summary>
    public class GradientImageViewer : XceedGrid.Viewers.CellViewerManager
    {
        public override void PaintCellValue(Graphics graphics, Rectangle bounds, XceedGrid.Cell cell, Color foreColor)
        {
            var image = cell.Value as Image;
            if (image == null)
            {
                base.PaintCellValue(graphics, bounds, cell, foreColor);
                return;
            }
            graphics.DrawImage(image, bounds.X + (bounds.Width - image.Width) / 2, bounds.Y + (bounds.Height - image.Height) / 2, image.Width, image.Height);
        }
    }
}
