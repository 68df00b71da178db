// Stand-in for the commercial Xceed grid (not part of the program): cell editors (which the
// program switches off) and cell viewers (which draw a cell's value).
using System.Drawing;
using System.Windows.Forms;

namespace Xceed.Grid.Editors
{
    public class CellEditorManager
    {
    }
}

namespace Xceed.Grid.Viewers
{
    public class CellViewerManager
    {
        /// <summary>Draws the value: an image centred, anything else as the cell's text.</summary>
        public virtual void PaintCellValue(Graphics graphics, Rectangle bounds, Cell cell, Color foreColor)
        {
            var image = cell.Value as Image;
            if (image != null)
                graphics.DrawImage(image, bounds.X + (bounds.Width - image.Width) / 2, bounds.Y + (bounds.Height - image.Height) / 2, image.Width, image.Height);
            else
                TextRenderer.DrawText(graphics, cell.GetDisplayText(), SystemFonts.DefaultFont, bounds, foreColor,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
        }
    }
}
