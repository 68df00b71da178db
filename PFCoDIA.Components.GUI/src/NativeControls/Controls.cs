/*
 * Provides dialog building blocks: a section with a header caption, a titled group of radio
 * buttons, a list of texts with status images, and the item collection they share. Each control
 * keeps its items in an ItemCollection, which hands every added item to the owner's optional add
 * callback and then calls its change callback; RadioButtonGroup creates a RadioButton per item and
 * lays them out again, while StatusList resizes and repaints. The ISupportInitialize methods let
 * designer code suspend layout while it sets properties and apply it once at EndInit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PFCoDIA.Components.GUI.NativeControls.Classes;

namespace PFCoDIA.Components.GUI.NativeControls
{
    /// <summary>The caption of a GroupingSection's header.</summary>
    public class GroupingSectionCaption
    {
        private readonly Control owner;
        private string text = "";
        private FontStyle fontStyle;

        internal GroupingSectionCaption(Control owner)
        {
            // The owner is repainted or laid out again whenever the caption changes.
            this.owner = owner;
        }

        public string Text
        {
            get { return text; }
            // Null becomes an empty string, so painting and measuring never receive null.
            set { text = value ?? ""; owner.Invalidate(); }
        }

        public FontStyle FontStyle
        {
            get { return fontStyle; }
            // Text only repaints because HeaderHeight depends on the control's Font, not on the
            // caption; a style change also asks for a layout.
            set { fontStyle = value; owner.PerformLayout(); owner.Invalidate(); }
        }
    }

    /// <summary>
    /// A section of a dialog: a header caption (Big: on a shaded bar; otherwise followed by a line)
    /// above its children, which are laid out inside PaddingInner below the header.
    /// </summary>
    public class GroupingSection : AdvancedPanel, ISupportInitialize
    {
        private GroupingSectionHeaderType headerType = GroupingSectionHeaderType.Small;
        private Padding paddingInner;

        public GroupingSection()
        {
            HeaderCaption = new GroupingSectionCaption(this);
            // ResizeRedraw is needed because the header bar and the line after the caption stretch
            // to the full width.
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        public GroupingSectionCaption HeaderCaption { get; private set; }

        public GroupingSectionHeaderType HeaderType
        {
            get { return headerType; }
            // The header type changes HeaderHeight and therefore DisplayRectangle, so the children
            // must be laid out again.
            set { headerType = value; PerformLayout(); Invalidate(); }
        }

        public Padding PaddingInner
        {
            get { return paddingInner; }
            set { paddingInner = value; PerformLayout(); }
        }

        private Font CaptionFont
        {
            // Each call creates a new Font, which the caller must dispose, as OnPaint does with
            // its using block.
            get { return new Font(Font, HeaderCaption.FontStyle); }
        }

        private int HeaderHeight
        {
            // For example, with Font.Height 13 a Big header is 21 pixels high and a Small one is
            // 15.
            get { return Font.Height + (headerType == GroupingSectionHeaderType.Big ? 8 : 2); }
        }

        public override Rectangle DisplayRectangle
        {
            get
            {
                // Children are placed below the header and inside PaddingInner. With a base
                // rectangle of (0,0,200,100), a Small header of 15 and PaddingInner 5 on each
                // side, top is 20 and the result is (5,20,190,75). Width and height never go below
                // 0.
                Rectangle r = base.DisplayRectangle;
                int top = HeaderHeight + paddingInner.Top;
                return new Rectangle(r.X + paddingInner.Left, r.Y + top, Math.Max(0, r.Width - paddingInner.Horizontal),
                    Math.Max(0, r.Height - top - paddingInner.Bottom));
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The header is offset by Padding and spans the client width minus Padding, one
            // HeaderHeight tall.
            var header = new Rectangle(Padding.Left, Padding.Top, ClientSize.Width - Padding.Horizontal, HeaderHeight);
            using (Font font = CaptionFont)
            {
                if (headerType == GroupingSectionHeaderType.Big)
                {
                    e.Graphics.FillRectangle(SystemBrushes.ControlLight, header);
                    // The text is inset 4 pixels on each side of the shaded bar and centred
                    // vertically; if it is too long it is cut with an ellipsis.
                    TextRenderer.DrawText(e.Graphics, HeaderCaption.Text, font, Rectangle.Inflate(header, -4, 0), ForeColor,
                        TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                }
                else
                {
                    TextRenderer.DrawText(e.Graphics, HeaderCaption.Text, font, header, ForeColor, TextFormatFlags.Top | TextFormatFlags.EndEllipsis);
                    // The line runs at half the font height, starting 4 pixels after the measured
                    // caption. With a caption 60 wide in a header 200 wide starting at 0, it runs
                    // from 64 to 200; no line is drawn when there is no room left.
                    int textWidth = TextRenderer.MeasureText(HeaderCaption.Text, font).Width, y = header.Top + Font.Height / 2;
                    if (textWidth + 4 < header.Width)
                        e.Graphics.DrawLine(SystemPens.ControlDark, header.Left + textWidth + 4, y, header.Right, y);
                }
            }
        }

        public void BeginInit()
        {
            // Layout stays suspended while designer code sets properties and adds children.
            SuspendLayout();
        }

        public void EndInit()
        {
            // ResumeLayout(true) performs the pending layout once, with every property set.
            ResumeLayout(true);
        }
    }

    public class CheckedChangedEventArgs : EventArgs
    {
        public CheckedChangedEventArgs(int index)
        {
            Index = index;
        }

        /// <summary>The index of the item now checked (-1: none named).</summary>
        public int Index { get; private set; }
    }

    public delegate void CheckedChangedEventHandler(object sender, CheckedChangedEventArgs e);

    public class RadioButtonGroupItem
    {
        /// <summary>
        /// Holds the checked state until RadioButtonGroup creates the item's button; from then on
        /// the button holds it.
        /// </summary>
        private bool isChecked;

        public RadioButtonGroupItem(string text, bool enabled, bool @checked, object tag, string tooltip, bool bold)
        {
            Text = text;
            Enabled = enabled;
            isChecked = @checked;
            Tag = tag;
            Tooltip = tooltip;
            Bold = bold;
        }

        public string Text { get; private set; }
        public bool Enabled { get; private set; }
        public object Tag { get; private set; }
        public string Tooltip { get; private set; }
        public bool Bold { get; private set; }
        /// <summary>
        /// Set by RadioButtonGroup.Added when the item is added to a group.
        /// </summary>
        internal RadioButton Button { get; set; }

        public bool Checked
        {
            // Reads the live button, so a click by the user is reflected here.
            get { return Button != null ? Button.Checked : isChecked; }
            set { isChecked = value; if (Button != null) Button.Checked = value; }
        }
    }

    /// <summary>
    /// A titled group of radio buttons, one per item: below each other, or side by side when the
    /// group sizes horizontally. Raises CheckedChanged with the index of the item checked.
    /// </summary>
    public class RadioButtonGroup : UserControl, ISupportInitialize
    {
        /// <summary>
        /// One tooltip component serves every button in the group.
        /// </summary>
        private readonly ToolTip toolTip = new ToolTip();
        private Padding paddingInner;
        private int itemSpacing;
        private FrameStyle frameStyle;

        public RadioButtonGroup()
        {
            // Added creates a button for each new item; every change to the items asks for a
            // layout.
            Items = new ItemCollection<RadioButtonGroupItem>(Added, PerformLayout);
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        public event CheckedChangedEventHandler CheckedChanged;

        public ItemCollection<RadioButtonGroupItem> Items { get; private set; }
        /// <summary>
        /// Read by Arrange: Horizontal places the buttons side by side and computes the width; any
        /// other value keeps the width and computes only the height.
        /// </summary>
        public AutoSizeDirection AutoSizeDirection { get; set; }

        public FrameStyle FrameStyle
        {
            get { return frameStyle; }
            set { frameStyle = value; Invalidate(); }
        }

        public int ItemSpacing
        {
            get { return itemSpacing; }
            set { itemSpacing = value; PerformLayout(); }
        }

        public Padding PaddingInner
        {
            get { return paddingInner; }
            set { paddingInner = value; PerformLayout(); }
        }

        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; PerformLayout(); Invalidate(); }
        }

        private int CaptionHeight
        {
            // Without a caption, the buttons and the frame line start right at the top padding.
            get { return string.IsNullOrEmpty(Text) ? 0 : Font.Height; }
        }

        private void Added(RadioButtonGroupItem item)
        {
            // item.Button is still null here, so item.Checked returns the state given to the item.
            var button = new RadioButton { Text = item.Text, Enabled = item.Enabled, Checked = item.Checked, Tag = item.Tag, AutoSize = true };
            if (item.Bold)
                button.Font = new Font(Font, FontStyle.Bold);
            if (item.Tooltip != null)
                toolTip.SetToolTip(button, item.Tooltip);
            // RadioButton raises CheckedChanged on the button being unchecked as well as on the
            // one being checked. Reporting only the checked one gives a single event per change,
            // with the index looked up at that moment (-1 if the item is no longer in Items).
            button.CheckedChanged += (sender, e) =>
            {
                if (button.Checked)
                    CheckedChanged?.Invoke(this, new CheckedChangedEventArgs(Items.IndexOf(item)));
            };
            item.Button = button;
            // Radio buttons in the same container uncheck each other automatically, so the group
            // keeps one selection.
            Controls.Add(button);
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            // Setting Size causes another layout, but then the arranged size equals Size, so it
            // stops there.
            Size size = Arrange(true);
            if (AutoSize && size != Size)
                Size = size;
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            // The proposed size is ignored; the size comes only from the buttons and the paddings.
            return Arrange(false);
        }

        /// <summary>Places the buttons (if place is set) and returns the size they need.</summary>
        private Size Arrange(bool place)
        {
            bool horizontal = AutoSizeDirection == AutoSizeDirection.Horizontal;
            // For example, with Padding 3, a caption 13 high, PaddingInner 5, ItemSpacing 4 and
            // two buttons 80×17 stacked vertically: the first button is at (8,21), the second at
            // (8,42), bottom ends at 59, and the returned height is 59+5+3=67.
            int x = Padding.Left + paddingInner.Left, y = Padding.Top + CaptionHeight + paddingInner.Top, bottom = y, right = x;
            foreach (RadioButtonGroupItem item in Items)
            {
                Size size = item.Button.GetPreferredSize(Size.Empty);
                if (place)
                    item.Button.Bounds = new Rectangle(new Point(x, y), size);
                // Starting bottom and right at the first position means an empty group measures
                // only its caption and paddings.
                bottom = Math.Max(bottom, y + size.Height);
                right = Math.Max(right, x + size.Width);
                if (horizontal)
                    x += size.Width + itemSpacing;
                else
                    y += size.Height + itemSpacing;
            }
            // ItemSpacing is added only between buttons; the last button's trailing spacing is
            // never counted in bottom or right.
            return new Size(horizontal ? right + paddingInner.Right + Padding.Right : Width, bottom + paddingInner.Bottom + Padding.Bottom);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int captionWidth = 0;
            if (CaptionHeight > 0)
            {
                TextRenderer.DrawText(e.Graphics, Text, Font, new Point(Padding.Left, Padding.Top), ForeColor);
                // The 4 extra pixels leave a gap between the caption and the frame line.
                captionWidth = TextRenderer.MeasureText(Text, Font).Width + 4;
            }
            // The frame's top edge runs through the middle of the caption.
            int y = Padding.Top + CaptionHeight / 2;
            // Subtracting 1 keeps the right and bottom edges inside the client area.
            var frame = Rectangle.FromLTRB(Padding.Left, y, ClientSize.Width - Padding.Right - 1, ClientSize.Height - Padding.Bottom - 1);
            if (frameStyle == FrameStyle.Line)
                e.Graphics.DrawLine(SystemPens.ControlDark, frame.Left + captionWidth, y, frame.Right, y);
            else
            {
                ControlPaint.DrawBorder3D(e.Graphics, frame, Border3DStyle.Etched);
                if (captionWidth > 0)
                {
                    // The etched border is drawn across the caption, so a 2-pixel strip of
                    // background covers it there and the caption is drawn again on top.
                    e.Graphics.FillRectangle(new SolidBrush(BackColor), frame.Left, frame.Top, captionWidth, 2);
                    TextRenderer.DrawText(e.Graphics, Text, Font, new Point(Padding.Left, Padding.Top), ForeColor);
                }
            }
        }

        public void BeginInit()
        {
            SuspendLayout();
        }

        public void EndInit()
        {
            ResumeLayout(true);
        }
    }

    public class StatusListItem
    {
        public StatusListItem(string text, bool @checked)
        {
            Text = text;
            Checked = @checked;
        }

        public string Text { get; private set; }
        public bool Checked { get; private set; }
    }

    /// <summary>A list of texts, each after the checked or the unchecked image.</summary>
    public class StatusList : Control, ISupportInitialize
    {
        public StatusList()
        {
            Items = new ItemCollection<StatusListItem>(null, ItemsChanged);
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        public ItemCollection<StatusListItem> Items { get; private set; }
        public AutoSizeDirection AutoSizeDirection { get; set; }
        public Bitmap CheckedImage { get; set; }
        public Bitmap UncheckedImage { get; set; }

        private int RowHeight
        {
            // A row is at least 16 pixels for the 16×16 image plus 4 pixels; with Font.Height 13
            // each row is 20.
            get { return Math.Max(16, Font.Height) + 4; }
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            // The width stays; the height is rows plus padding, for example 3 rows of 20 with
            // Padding 2 give 64.
            return new Size(Width, Items.Count * RowHeight + Padding.Vertical);
        }

        private void ItemsChanged()
        {
            // When AutoSize is set, the height follows the number of items and the width is left
            // alone.
            if (AutoSize)
                Height = GetPreferredSize(Size.Empty).Height;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int y = Padding.Top;
            foreach (StatusListItem item in Items)
            {
                Bitmap image = item.Checked ? CheckedImage : UncheckedImage;
                if (image != null)
                    e.Graphics.DrawImage(image, Padding.Left, y + (RowHeight - 16) / 2, 16, 16);
                // The text starts 20 pixels after the left padding: 16 for the image and a 4-pixel
                // gap.
                TextRenderer.DrawText(e.Graphics, item.Text, Font, new Rectangle(Padding.Left + 20, y, Width - Padding.Horizontal - 20, RowHeight), ForeColor,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                y += RowHeight;
            }
        }

        public void BeginInit()
        {
        }

        /// <summary>
        /// Applies the height and repaints once after the designer has added the items.
        /// </summary>
        public void EndInit()
        {
            ItemsChanged();
        }
    }
}

namespace PFCoDIA.Components.GUI.NativeControls.BaseControls
{
    /// <summary>A user control that only holds other controls (the base of the dialogs' tab contents).</summary>
    public class ContainerUserControl : System.Windows.Forms.UserControl
    {
    }
}

namespace PFCoDIA.Components.GUI.NativeControls
{
    /// <summary>The items of a control (its messages, list entries, radio buttons): the control hears of each change.</summary>
    public class ItemCollection<T> : IEnumerable<T>
    {
        private readonly List<T> items = new List<T>();
        private readonly Action<T> added;
        /// <summary>
        /// changed is called without a null check, so every owner must pass one; added may be null,
        /// as StatusList passes.
        /// </summary>
        private readonly Action changed;

        internal ItemCollection(Action<T> added, Action changed)
        {
            this.added = added;
            this.changed = changed;
        }

        public int Count
        {
            get { return items.Count; }
        }

        public T this[int index]
        {
            get { return items[index]; }
        }

        public void Add(T item)
        {
            items.Add(item);
            // added runs before changed, so a new item's control exists by the time the owner lays
            // out.
            added?.Invoke(item);
            changed();
        }

        public bool Contains(T item)
        {
            return items.Contains(item);
        }

        public int IndexOf(T item)
        {
            return items.IndexOf(item);
        }

        /// <summary>Removes the item if it is held; false if it was not.</summary>
        public bool TryRemove(T item)
        {
            // Only the first matching item is removed, and changed is called only when something
            // was removed.
            bool removed = items.Remove(item);
            if (removed)
                changed();
            return removed;
        }

        public void Clear()
        {
            // changed is called even when the collection was already empty.
            items.Clear();
            changed();
        }

        public IEnumerator<T> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
