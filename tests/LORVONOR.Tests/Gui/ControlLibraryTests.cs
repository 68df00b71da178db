/*
 * Exercises the shared control library. It covers actions that keep their toolbar and menu items
 * in step, checkable actions, the decoding of an animated PNG, the auto-sizing of a label, a text
 * box and a link, and the saving and restoring of grid column layouts. The animated PNG is built
 * in memory by BuildApng. BuildApng relies on Chunk for the length, type and CRC framing, on
 * Pixels for the zlib-wrapped image data, and on Be for big-endian integers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using PFCoDIA.Components.GUI.NativeControls;
using PFCoDIA.Components.GUI.NativeControls.Classes;
using PFCoDIA.Components.GUI.Xceed.Grid;
using Xunit;

namespace LORVONOR.Tests.Gui
{
    public class ControlLibraryTests
    {
        [Fact]
        public void AnActionKeepsAllItsItemsInStepAndRunsOncePerClick()
        {
            var button = new ToolStripButton();
            var menuItem = new ToolStripMenuItem();
            int runs = 0;
            // With the third argument false the action is created disabled, so both items start
            // disabled and a click on the menu item runs nothing.
            UIAction action = UIAction.Create("Locate", null, false, (sender, e) => runs++, button, menuItem);
            Assert.Equal("Locate", menuItem.Text);
            Assert.False(button.Enabled || menuItem.Enabled);
            menuItem.PerformClick();
            Assert.Equal(0, runs);

            action.Enabled = true;
            Assert.True(button.Enabled && menuItem.Enabled);
            button.PerformClick();
            Assert.Equal(1, runs);

            // A handler that keeps the action busy disables its items until it is finished.
            UIAction busy = UIAction.Create("Update", null, true, (sender, e) => e.DisableActionUntilFinishedCall = true, menuItem);
            // ExecuteAction runs the handler, which asks for the items to stay disabled until
            // ExecutionFinished is called.
            busy.ExecuteAction(this);
            Assert.False(menuItem.Enabled);
            busy.ExecutionFinished();
            Assert.True(menuItem.Enabled);
        }

        [Fact]
        public void ACheckableActionIsToggledBeforeItsHandlerRuns()
        {
            var menuItem = new ToolStripMenuItem();
            var seen = new List<bool>();
            // Declared first so that the handler can read the action's Checked state.
            UICheckableAction action = null;
            action = UICheckableAction.Create("Detailed log", null, true, false, (sender, e) => seen.Add(action.Checked), menuItem);
            menuItem.PerformClick();
            menuItem.PerformClick();
            // Each click toggles Checked before the handler sees it, first to true and then to
            // false, so the item ends up unchecked.
            Assert.Equal(new[] { true, false }, seen);
            Assert.False(menuItem.Checked);
        }

        [Fact]
        public void AnAnimatedPngIsDecodedIntoWholeFrames()
        {
            // Frame 1 fills the 4x4 canvas red; frame 2 draws a 2x2 blue square at (2,2) over it.
            APNG apng;
            using (var stream = new MemoryStream(BuildApng()))
                apng = new APNG(stream);

            // Both frames come out at the full 4x4 canvas size, and pixel (0,0) of frame 2 keeps
            // frame 1's red, so each frame is composed over the one before instead of being
            // returned as its 2x2 region.
            Assert.Equal(2, apng.Count);
            var first = (Bitmap)apng[0].Image;
            var second = (Bitmap)apng[1].Image;
            Assert.Equal(new Size(4, 4), second.Size);
            Assert.Equal(Color.Red.ToArgb(), first.GetPixel(3, 3).ToArgb());
            Assert.Equal(Color.Red.ToArgb(), second.GetPixel(0, 0).ToArgb());
            Assert.Equal(Color.Blue.ToArgb(), second.GetPixel(3, 3).ToArgb());
            // The second fcTL has delay numerator 1 and denominator 4, which gives 1/4 s, or 250
            // ms.
            Assert.Equal(TimeSpan.FromMilliseconds(250), apng[1].Delay);
        }

        [Fact]
        public void AHorizontallyAutoSizedLabelIsOneTextLineHigh()
        {
            // As the designer sets up the captions of the Ethernet tab.
            var label = new AdvancedLabel { AutoSize = true, AutoSizeDirection = AutoSizeDirection.Horizontal, Size = new Size(136, 3) };
            // Once the label has a parent and its text is set, the designed height of 3 is
            // replaced by the height of one line in the label's font, while the width stays larger
            // than the measured text.
            new Panel().Controls.Add(label);
            label.Text = "MAC address";
            Size line = TextRenderer.MeasureText("MAC address", label.Font);
            Assert.Equal(line.Height, label.Height);
            Assert.True(label.Width > line.Width);
        }

        [Fact]
        public void ATextBoxKeepsItsDesignedWidthWhileAnAutoSizedLinkTakesItsPreferredSize()
        {
            // As the DNS tab places its "Configured" boxes, and the Info dialog its link.
            var panel = new AdvancedPanel { Size = new Size(455, 60) };
            var box = new AdvancedTextBox { Location = new Point(128, 0), Size = new Size(144, 20) };
            var link = new AdvancedLinkLabel { AutoSize = true, Location = new Point(0, 30), Text = "www.devicetool.example" };
            panel.Controls.Add(box);
            panel.Controls.Add(link);
            // After layout the text box keeps the width it was given, and the auto-sized link
            // takes exactly the size it reports as preferred.
            panel.PerformLayout();
            Assert.Equal(144, box.Width);
            Assert.Equal(link.GetPreferredSize(Size.Empty), link.Size);
        }

        [Fact]
        public void TheSavedColumnLayoutRestoresOrderWidthAndVisibility()
        {
            ExtendedGridControl Grid()
            {
                var grid = new ExtendedGridControl();
                foreach (string name in new[] { "Subnet", "IPAddress", "Tag" })
                {
                    var column = new ExtendedColumn();
                    column.Initialize(name, typeof(string));
                    grid.Columns.Add(column);
                }
                return grid;
            }

            ExtendedGridControl saved = Grid();
            // Hides the first column, swaps the visible order of the other two and widens the
            // third to 250, so all three settings differ from those of a fresh grid.
            saved.Columns[0].Visible = false;
            saved.Columns[1].VisibleIndex = 2;
            saved.Columns[2].VisibleIndex = 1;
            saved.Columns[2].Width = 250;
            string layout = GridColumnSerializer.GetGridColumnsLayoutXml(saved);

            ExtendedGridControl restored = Grid();
            GridColumnSerializer.SetGridColumnsLayoutXml(restored, layout);
            Assert.False(restored.Columns[0].Visible);
            Assert.Equal(new[] { 2, 1 }, new[] { restored.Columns[1].VisibleIndex, restored.Columns[2].VisibleIndex });
            Assert.Equal(250, restored.Columns[2].Width);

            // A layout that cannot be read leaves the columns as they are.
            GridColumnSerializer.SetGridColumnsLayoutXml(restored, "<Columns");
            // Unreadable XML must not throw either, or the test would fail before this check.
            Assert.Equal(250, restored.Columns[2].Width);
        }

        /// <summary>
        /// Writes the PNG signature and IHDR for a 4x4 RGBA image at 8 bits per channel, then acTL
        /// with 2 frames and 0 plays. Next come frame 0's fcTL with its IDAT, and frame 1's fcTL at
        /// offset (2,2) with blend 1 and its fdAT. Sequence numbers run 0, 1, 2 across fcTL and
        /// fdAT, and fdAT carries its number ahead of the image data, as the APNG format lays them
        /// out.
        /// </summary>
        private static byte[] BuildApng()
        {
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            Chunk(png, "IHDR", Be(4), Be(4), new byte[] { 8, 6, 0, 0, 0 });
            Chunk(png, "acTL", Be(2), Be(0));
            // Frame 0 covers the whole canvas from (0,0) with a delay of 1/10 s and dispose and
            // blend both 0, and the IDAT after it holds its pixels.
            Chunk(png, "fcTL", Be(0), Be(4), Be(4), Be(0), Be(0), new byte[] { 0, 1, 0, 10, 0, 0 });
            Chunk(png, "IDAT", Pixels(4, 4, 255, 0, 0));
            Chunk(png, "fcTL", Be(1), Be(2), Be(2), Be(2), Be(2), new byte[] { 0, 1, 0, 4, 0, 1 });
            Chunk(png, "fdAT", Be(2), Pixels(2, 2, 0, 0, 255));
            Chunk(png, "IEND");
            return png.ToArray();
        }

        /// <summary>zlib data of an RGBA image in one colour (filter 0 on each row).</summary>
        private static byte[] Pixels(int width, int height, byte r, byte g, byte b)
        {
            // Each row is a filter byte 0 followed by width opaque RGBA pixels, so a 4x4 image
            // gives 4 × (1 + 16) = 68 bytes.
            var raw = new List<byte>();
            for (int y = 0; y < height; y++)
            {
                raw.Add(0);
                for (int x = 0; x < width; x++)
                    raw.AddRange(new byte[] { r, g, b, 255 });
            }
            var zlib = new MemoryStream();
            // zlib header: 0x78 selects deflate with a 32 KB window, and 0x01 makes the header a
            // multiple of 31 when read as a 16-bit number (0x7801 = 30721 = 31 × 991).
            zlib.WriteByte(0x78);
            zlib.WriteByte(0x01);
            // leaveOpen keeps the zlib stream usable, and disposing the DeflateStream at the end
            // of the using flushes the compressed data before the checksum is appended.
            using (var deflate = new System.IO.Compression.DeflateStream(zlib, System.IO.Compression.CompressionMode.Compress, true))
                deflate.Write(raw.ToArray(), 0, raw.Count);
            // Adler-32 over the uncompressed rows for the zlib trailer: a starts at 1 and s at 0,
            // both run modulo 65521, and the result is written big-endian with s in the high half
            // and a in the low half.
            uint a = 1, s = 0;
            foreach (byte value in raw)
            {
                a = (a + value) % 65521;
                s = (s + a) % 65521;
            }
            zlib.Write(Be((int)(s << 16 | a)), 0, 4);
            return zlib.ToArray();
        }

        private static byte[] Be(int value)
        {
            return new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value };
        }

        private static void Chunk(Stream stream, string type, params byte[][] parts)
        {
            byte[] data = parts.SelectMany(p => p).ToArray();
            byte[] typeAndData = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            // CRC-32 with the reflected polynomial 0xEDB88320, computed over the type and data but
            // not the length, starting from all ones and complemented at the end, as PNG chunks
            // require.
            uint crc = 0xFFFFFFFF;
            foreach (byte value in typeAndData)
            {
                crc ^= value;
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            // The length counts only the data, not the four type bytes.
            stream.Write(Be(data.Length), 0, 4);
            stream.Write(typeAndData, 0, typeAndData.Length);
            stream.Write(Be((int)~crc), 0, 4);
        }
    }
}
