/*
 * Lays out caption, text and icon messages stacked top to bottom, and draws them. Arrange works
 * out one message's shown text and its icon and text rectangles from a starting y.
 * GetPreferredSize and OnPaint both walk Messages with it, moving y on by each text bottom plus
 * MessageSpacing, so the measured height and the painted content agree. When the Messages
 * collection calls back, or the size changes, an AutoSize area resets its height to the preferred
 * one and repaints.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PFCoDIA.Components.GUI.NativeControls.MessageArea
{
    /// <summary>
    /// How a message is set out: Default and Justify: icon at the left, caption above the text;
    /// Simple: the text alone; Prefix: icon, then caption and text on one line; FullWidthIcon:
    /// the icon above caption and text.
    /// </summary>
    public enum MessageLayout
    {
        Default,
        Simple,
        Prefix,
        Justify,
        FullWidthIcon
    }

    public class MessageTemplate
    {
        public MessageTemplate(string caption, string text, Bitmap icon)
        {
            Caption = caption;
            Text = text;
            Icon = icon;
        }

        public string Caption { get; private set; }
        public string Text { get; private set; }
        public Bitmap Icon { get; private set; }
    }

    /// <summary>Messages shown below each other; with AutoSize its height is that of its messages (0 with none).</summary>
    public class MessageArea : Control
    {
        /// <summary>
        /// Icons are drawn scaled into a square of this side, whatever the bitmap's own size.
        /// </summary>
        private const int IconSize = 16;

        public MessageArea()
        {
            Messages = new ItemCollection<MessageTemplate>(null, MessagesChanged);
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        public ItemCollection<MessageTemplate> Messages { get; private set; }
        public AutoSizeDirection AutoSizeDirection { get; set; }
        public MessageLayout DefaultMessageLayout { get; set; }
        public int MessageSpacing { get; set; }

        /// <summary>
        /// Measuring and drawing share these flags so wrapped heights match; NoPrefix shows an
        /// ampersand as itself.
        /// </summary>
        private const TextFormatFlags Flags = TextFormatFlags.WordBreak | TextFormatFlags.NoPrefix;

        /// <summary>The message's text as shown, and the rectangle of its icon (empty without one) and of its text, from y.</summary>
        private string Arrange(MessageTemplate message, int y, out Rectangle icon, out Rectangle text)
        {
            // Only the area's DefaultMessageLayout is used, and an empty caption counts as none;
            // Default and Justify give the same text, e.g. caption "Error" gives "Error: text"
            // with Prefix and "Error", newline, "text" with either.
            MessageLayout layout = DefaultMessageLayout;
            string caption = string.IsNullOrEmpty(message.Caption) ? null : message.Caption;
            string shown = layout == MessageLayout.Simple || caption == null ? message.Text
                : layout == MessageLayout.Prefix ? caption + ": " + message.Text : caption + Environment.NewLine + message.Text;
            bool hasIcon = message.Icon != null && layout != MessageLayout.Simple;
            int left = Padding.Left, width = Math.Max(1, ClientSize.Width - Padding.Horizontal);
            icon = hasIcon ? new Rectangle(left, y, IconSize, IconSize) : Rectangle.Empty;
            // FullWidthIcon puts the text 20 pixels lower, below the icon; other layouts with an
            // icon move it 22 pixels right and narrow it by as much, never below 1.
            if (hasIcon && layout == MessageLayout.FullWidthIcon)
                y += IconSize + 4;
            else if (hasIcon)
            {
                left += IconSize + 6;
                width = Math.Max(1, width - IconSize - 6);
            }
            Size size = TextRenderer.MeasureText(shown ?? "", Font, new Size(width, int.MaxValue), Flags);
            // With an icon beside it, the text box is at least icon-high so the next message does
            // not overlap the icon.
            text = new Rectangle(left, y, width, Math.Max(size.Height, hasIcon && layout != MessageLayout.FullWidthIcon ? IconSize : 0));
            return shown;
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            int y = Padding.Top;
            foreach (MessageTemplate message in Messages)
            {
                Rectangle icon, text;
                Arrange(message, y, out icon, out text);
                y = text.Bottom + MessageSpacing;
            }
            // Width is kept; only the height is worked out. With Padding 0, spacing 4 and two
            // messages 16 high, y runs 0, 20, 40 and the height is 40 - 4 = 36; with no messages
            // it is 0, padding included.
            return new Size(Width, Messages.Count == 0 ? 0 : y - MessageSpacing + Padding.Bottom);
        }

        private void MessagesChanged()
        {
            if (AutoSize)
                Height = GetPreferredSize(Size.Empty).Height;
            Invalidate();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Rewrapping at a new width can change the height; setting it raises this again, but
            // then the heights match and it stops.
            if (AutoSize && Height != GetPreferredSize(Size.Empty).Height)
                MessagesChanged();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int y = Padding.Top;
            foreach (MessageTemplate message in Messages)
            {
                Rectangle icon, text;
                string shown = Arrange(message, y, out icon, out text);
                if (!icon.IsEmpty)
                    e.Graphics.DrawImage(message.Icon, icon);
                TextRenderer.DrawText(e.Graphics, shown, Font, text, ForeColor, Flags);
                y = text.Bottom + MessageSpacing;
            }
        }
    }
}
