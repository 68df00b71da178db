/*
 * Decodes an animated PNG into fully composed frames, each with a display delay, and plays them in
 * a picture box. The APNG constructor walks the chunks once, sorting them into the header, the
 * chunks shared by all frames and each frame's data. DecodePng rebuilds each frame as a standalone
 * PNG for GDI+ to decode, and the constructor draws it onto a full-size canvas using the frame's
 * offset, blend and dispose operations. APNGAnimation steps an index through the frames on a
 * WinForms timer, and APNGPictureBox shows the frame at that index, greyed or faded through a
 * colour matrix when needed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace PFCoDIA.Components.GUI.NativeControls
{
    /// <summary>
    /// An animated PNG (APNG) decoded into full-size frames. The file's acTL chunk announces the
    /// animation, each fcTL chunk a frame (size, offset, delay, dispose and blend operation) whose
    /// data follows in IDAT (the first frame) or fdAT chunks. Each frame's data is decoded as a PNG
    /// of its own and drawn onto the canvas of the frames before it. A PNG without acTL is one frame.
    /// </summary>
    public class APNG
    {
        /// <summary>
        /// Compared against the start of the input and written at the start of every PNG that
        /// DecodePng rebuilds.
        /// </summary>
        private static readonly byte[] Signature = { 137, 80, 78, 71, 13, 10, 26, 10 };
        /// <summary>
        /// Built once per process and used by WriteChunk for the checksum that each rebuilt chunk
        /// ends with.
        /// </summary>
        private static readonly uint[] CrcTable = MakeCrcTable();
        private readonly List<Frame> frames = new List<Frame>();

        public class Frame
        {
            internal Frame(Image image, TimeSpan delay)
            {
                Image = image;
                Delay = delay;
            }

            /// <summary>The whole picture at this frame.</summary>
            public Image Image { get; private set; }
            public TimeSpan Delay { get; private set; }
        }

        /// <summary>
        /// Holds the fields of one fcTL chunk. Data collects that frame's compressed pieces in file
        /// order, which DecodePng writes back as IDAT chunks.
        /// </summary>
        private class FrameControl
        {
            public int Width, Height, X, Y, DelayNum, DelayDen;
            public byte DisposeOp, BlendOp;
            public readonly List<byte[]> Data = new List<byte[]>();
        }

        public APNG(Stream stream)
        {
            var reader = new BinaryReader(stream);
            byte[] signature = reader.ReadBytes(8);
            // The length test comes first in the condition, so a stream shorter than eight bytes
            // throws InvalidDataException instead of indexing past the array.
            for (int i = 0; i < 8; i++)
                if (signature.Length != 8 || signature[i] != Signature[i])
                    throw new InvalidDataException("Not a PNG file.");

            byte[] header = null;
            var sharedChunks = new List<KeyValuePair<string, byte[]>>();
            var controls = new List<FrameControl>();
            // Holds the IDAT chunks that appear before any fcTL. They are decoded only when the
            // file is not animated.
            var defaultImage = new List<byte[]>();
            bool animated = false;
            FrameControl current = null;
            // Each chunk is a big-endian length, a four-letter type, the data and a checksum. The
            // stored checksum is skipped because DecodePng writes fresh ones.
            while (true)
            {
                int length = ReadInt(reader);
                string type = Encoding.ASCII.GetString(reader.ReadBytes(4));
                byte[] data = reader.ReadBytes(length);
                reader.ReadBytes(4); // CRC
                // The loop also stops when the stream ends inside a chunk's data, and decoding
                // then continues with the chunks read so far.
                if (type == "IEND" || data.Length != length)
                    break;
                switch (type)
                {
                    case "IHDR": header = data; break;
                    case "acTL": animated = true; break;
                    case "fcTL":
                        current = new FrameControl
                        {
                            Width = ReadInt(data, 4), Height = ReadInt(data, 8), X = ReadInt(data, 12), Y = ReadInt(data, 16),
                            DelayNum = data[20] << 8 | data[21], DelayDen = data[22] << 8 | data[23], DisposeOp = data[24], BlendOp = data[25]
                        };
                        controls.Add(current);
                        break;
                    case "IDAT":
                        (current != null ? current.Data : defaultImage).Add(data);
                        break;
                    case "fdAT":
                        if (current != null)
                        {
                            // An fdAT chunk starts with a 4-byte sequence number; without it the
                            // rest is laid out like IDAT data. An fdAT that comes before any fcTL
                            // is dropped.
                            var frameData = new byte[data.Length - 4];
                            Array.Copy(data, 4, frameData, 0, frameData.Length);
                            current.Data.Add(frameData);
                        }
                        break;
                    default:
                        // Other chunks, such as a palette, are copied into every rebuilt frame
                        // only while they precede the first fcTL and the first IDAT; later ones
                        // are ignored.
                        if (controls.Count == 0 && defaultImage.Count == 0)
                            sharedChunks.Add(new KeyValuePair<string, byte[]>(type, data));
                        break;
                }
            }
            if (header == null)
                throw new InvalidDataException("PNG file without IHDR.");

            // IHDR starts with the width and height as big-endian ints, which also set the size of
            // the canvas.
            int width = ReadInt(header, 0), height = ReadInt(header, 4);
            // A file with acTL but no fcTL is treated like a plain PNG: a single frame with zero
            // delay.
            if (!animated || controls.Count == 0)
            {
                frames.Add(new Frame(DecodePng(header, width, height, sharedChunks, defaultImage), TimeSpan.Zero));
                return;
            }
            var canvas = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            foreach (FrameControl control in controls)
            {
                var region = new Rectangle(control.X, control.Y, control.Width, control.Height);
                // Dispose operation 2 restores the canvas as it was before this frame, so a
                // snapshot is taken before drawing.
                Bitmap previous = control.DisposeOp == 2 ? (Bitmap)canvas.Clone() : null;
                // Each frame is decoded at its own size and drawn at its offset, so the full-size
                // canvas accumulates the earlier frames.
                using (Image part = DecodePng(header, control.Width, control.Height, sharedChunks, control.Data))
                using (Graphics g = Graphics.FromImage(canvas))
                {
                    // Blend operation 0 replaces the region's pixels, alpha included; any other
                    // value composites the frame over what is already there.
                    g.CompositingMode = control.BlendOp == 0 ? CompositingMode.SourceCopy : CompositingMode.SourceOver;
                    g.DrawImage(part, region, 0, 0, control.Width, control.Height, GraphicsUnit.Pixel);
                }
                // A zero denominator counts as 100. For example, 5/0 gives 0.05 s and 1/10 gives
                // 0.1 s.
                double seconds = (double)control.DelayNum / (control.DelayDen == 0 ? 100 : control.DelayDen);
                // The stored frame is a copy taken after drawing and before the dispose operation
                // changes the canvas.
                frames.Add(new Frame((Bitmap)canvas.Clone(), TimeSpan.FromSeconds(seconds)));
                using (Graphics g = Graphics.FromImage(canvas))
                {
                    // SourceCopy is needed so that filling with transparent really clears the
                    // region; with SourceOver a transparent brush would leave the pixels
                    // unchanged.
                    g.CompositingMode = CompositingMode.SourceCopy;
                    // Operation 1 clears the frame's region and operation 2 restores it from the
                    // snapshot; operation 0 leaves the canvas for the next frame to draw on.
                    if (control.DisposeOp == 1)
                        using (var clear = new SolidBrush(Color.Transparent))
                            g.FillRectangle(clear, region);
                    else if (previous != null)
                        g.DrawImage(previous, region, region, GraphicsUnit.Pixel);
                }
                previous?.Dispose();
            }
            // Each Frame holds its own clone, so the working canvas can go.
            canvas.Dispose();
        }

        public int Count
        {
            get { return frames.Count; }
        }

        public Frame this[int index]
        {
            get { return frames[index]; }
        }

        /// <summary>Builds a PNG of one frame (the file's IHDR with the frame's size, its other chunks, the frame's data) and decodes it.</summary>
        private static Image DecodePng(byte[] header, int width, int height, List<KeyValuePair<string, byte[]>> sharedChunks, List<byte[]> data)
        {
            var png = new MemoryStream();
            png.Write(Signature, 0, Signature.Length);
            var frameHeader = (byte[])header.Clone();
            WriteInt(frameHeader, 0, width);
            WriteInt(frameHeader, 4, height);
            WriteChunk(png, "IHDR", frameHeader);
            foreach (var chunk in sharedChunks)
                WriteChunk(png, chunk.Key, chunk.Value);
            foreach (byte[] part in data)
                WriteChunk(png, "IDAT", part);
            WriteChunk(png, "IEND", new byte[0]);
            png.Position = 0;
            // Copying into a new Bitmap gives an image that no longer depends on the memory stream
            // or on the decoded image, both of which are released here.
            using (Image decoded = Image.FromStream(png))
                return new Bitmap(decoded);
        }

        private static void WriteChunk(Stream stream, string type, byte[] data)
        {
            // A chunk takes 12 bytes more than its data: 4 for the length, 4 for the type and 4
            // for the checksum.
            var bytes = new byte[12 + data.Length];
            WriteInt(bytes, 0, data.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, bytes, 4);
            Array.Copy(data, 0, bytes, 8, data.Length);
            uint crc = 0xFFFFFFFF;
            // The checksum covers the type and data but not the length. It starts with all bits
            // set and is inverted at the end.
            for (int i = 4; i < 8 + data.Length; i++)
                crc = CrcTable[(crc ^ bytes[i]) & 0xFF] ^ (crc >> 8);
            WriteInt(bytes, 8 + data.Length, (int)~crc);
            stream.Write(bytes, 0, bytes.Length);
        }

        private static uint[] MakeCrcTable()
        {
            var table = new uint[256];
            // Each entry is its index run through eight shift steps, with a constant XORed in
            // whenever the low bit is set.
            for (uint n = 0; n < 256; n++)
            {
                uint c = n;
                for (int k = 0; k < 8; k++)
                    c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
                table[n] = c;
            }
            return table;
        }

        private static int ReadInt(BinaryReader reader)
        {
            byte[] b = reader.ReadBytes(4);
            // Returns -1 when fewer than four bytes remain at the end of the stream.
            return b.Length == 4 ? ReadInt(b, 0) : -1;
        }

        private static int ReadInt(byte[] data, int offset)
        {
            // Big-endian; for example, the bytes 0, 0, 1, 44 give 300.
            return data[offset] << 24 | data[offset + 1] << 16 | data[offset + 2] << 8 | data[offset + 3];
        }

        private static void WriteInt(byte[] data, int offset, int value)
        {
            // Writes the most significant byte first, the reverse of ReadInt, so 300 becomes 0, 0,
            // 1, 44.
            data[offset] = (byte)(value >> 24);
            data[offset + 1] = (byte)(value >> 16);
            data[offset + 2] = (byte)(value >> 8);
            data[offset + 3] = (byte)value;
        }
    }

    /// <summary>Steps through the frames of an APNG at their delays while Enabled, raising ImageChanged.</summary>
    public class APNGAnimation : Component
    {
        private readonly Timer timer = new Timer();
        private APNG animation;

        public APNGAnimation()
        {
            // Each tick moves to the next frame; the WinForms timer ticks on the UI thread.
            timer.Tick += (sender, e) => Step();
        }

        public event EventHandler ImageChanged;

        public int AnimationIndex { get; private set; }

        public APNG Animation
        {
            get { return animation; }
            set { animation = value; Reset(); }
        }

        public bool Enabled
        {
            get { return timer.Enabled; }
            set
            {
                // An animation with no frames or a single frame never starts the timer. The first
                // interval comes from the delay of the current frame.
                if (value && animation != null && animation.Count > 1)
                {
                    timer.Interval = Interval(AnimationIndex);
                    timer.Enabled = true;
                }
                else
                    timer.Enabled = false;
            }
        }

        /// <summary>Back to the first frame.</summary>
        public void Reset()
        {
            AnimationIndex = 0;
            // A stopped timer gets its interval when Enabled is next set, so only a running one
            // needs it here.
            if (timer.Enabled)
                timer.Interval = Interval(0);
        }

        private int Interval(int index)
        {
            // Delays below 10 ms, including the zero delay of a still image, are raised to 10 ms.
            // For example, 0.05 s gives 50, and 0 gives 10.
            return Math.Max(10, (int)animation[index].Delay.TotalMilliseconds);
        }

        private void Step()
        {
            // Wraps to 0 after the last frame. The interval becomes the delay of the frame now
            // shown, so each frame stays for its own delay.
            AnimationIndex = (AnimationIndex + 1) % animation.Count;
            timer.Interval = Interval(AnimationIndex);
            ImageChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                timer.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// A picture box that plays an APNG while it is enabled. Disabled it stands still (in grey if
    /// GrayscalePictureWhenDisabled); FadeOut stops it and lets the picture fade away.
    /// </summary>
    public class APNGPictureBox : PictureBox
    {
        public enum APNGFrame
        {
            First,
            Last
        }

        private readonly APNGAnimation animation = new APNGAnimation();
        /// <summary>
        /// Each tick lowers opacity by 0.1, so a fade from full opacity lasts about ten ticks, or
        /// half a second.
        /// </summary>
        private readonly Timer fadeTimer = new Timer { Interval = 50 };
        private float opacity = 1;
        /// <summary>
        /// Makes ShowFrame show the last frame instead of the animation index; it is set by
        /// Reset(Last) and cleared when the control becomes enabled.
        /// </summary>
        private bool showLast;
        /// <summary>
        /// The bitmap this control made for a greyed or faded view, disposed when replaced. It is
        /// null while a frame image of the APNG itself is shown, because those images belong to the
        /// APNG.
        /// </summary>
        private Image ownImage;

        public APNGPictureBox()
        {
            animation.ImageChanged += (sender, e) => ShowFrame();
            fadeTimer.Tick += (sender, e) =>
            {
                opacity -= 0.1f;
                // The tick that reaches zero still redraws, leaving the picture fully transparent.
                if (opacity <= 0)
                    fadeTimer.Stop();
                ShowFrame();
            };
        }

        public bool GrayscalePictureWhenDisabled { get; set; }

        public new APNG Image
        {
            get { return animation.Animation; }
            set
            {
                animation.Animation = value;
                opacity = 1;
                // A new picture plays only while the control is enabled.
                animation.Enabled = Enabled;
                ShowFrame();
            }
        }

        /// <summary>Back to the first frame, fully shown.</summary>
        public void Reset()
        {
            Reset(APNGFrame.First);
        }

        public void Reset(APNGFrame frame)
        {
            fadeTimer.Stop();
            opacity = 1;
            animation.Reset();
            showLast = frame == APNGFrame.Last;
            ShowFrame();
        }

        public void FadeOut()
        {
            animation.Enabled = false;
            opacity = 1;
            fadeTimer.Start();
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            if (Enabled)
                showLast = false;
            // The animation is not restarted while a fade-out is running.
            animation.Enabled = Enabled && !fadeTimer.Enabled;
            ShowFrame();
        }

        private void ShowFrame()
        {
            APNG apng = animation.Animation;
            if (apng == null)
            {
                base.Image = null;
                ownImage?.Dispose();
                ownImage = null;
                return;
            }
            Image frame = apng[showLast ? apng.Count - 1 : animation.AnimationIndex].Image;
            Image shown = frame;
            // A new bitmap is drawn only for fading or greying; otherwise the APNG's own frame
            // image is shown as it is.
            if (opacity < 1 || !Enabled && GrayscalePictureWhenDisabled)
            {
                shown = new Bitmap(frame.Width, frame.Height);
                // Alpha is clamped because the last fade tick can take opacity just below zero.
                float gray = !Enabled && GrayscalePictureWhenDisabled ? 1 : 0, alpha = Math.Max(0, opacity);
                // With gray 0 the colours pass unchanged and only alpha is scaled. With gray 1
                // every output channel becomes 0.3 R + 0.59 G + 0.11 B, so for example pure red
                // turns into a grey of 0.3.
                var matrix = new ColorMatrix(new[]
                {
                    new[] { 1 - .7f * gray, .3f * gray, .3f * gray, 0, 0 },
                    new[] { .59f * gray, 1 - .41f * gray, .59f * gray, 0, 0 },
                    new[] { .11f * gray, .11f * gray, 1 - .89f * gray, 0, 0 },
                    new[] { 0, 0, 0, alpha, 0 },
                    new float[] { 0, 0, 0, 0, 1 }
                });
                using (Graphics g = Graphics.FromImage(shown))
                using (var attributes = new ImageAttributes())
                {
                    attributes.SetColorMatrix(matrix);
                    g.DrawImage(frame, new Rectangle(0, 0, frame.Width, frame.Height), 0, 0, frame.Width, frame.Height, GraphicsUnit.Pixel, attributes);
                }
            }
            // The new image is assigned before the old own image is disposed, so the PictureBox
            // never holds a disposed image.
            base.Image = shown;
            ownImage?.Dispose();
            ownImage = shown == frame ? null : shown;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                animation.Dispose();
                fadeTimer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
