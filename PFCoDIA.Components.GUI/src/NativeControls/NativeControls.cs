using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Layout;
using PFCoDIA.Components.GUI.NativeControls.Classes;

namespace PFCoDIA.Components.GUI.NativeControls
{
    /// <summary>
    /// The direction in which a control sizes itself to its content: Both (the default) as WinForms
    /// does, within MaximumSize; Vertical and Height only its height, at the width it has;
    /// Horizontal only its width.
    /// </summary>
    public enum AutoSizeDirection
    {
        Both,
        Vertical,
        Horizontal,
        Height
    }

    /// <summary>Where text that does not fit is cut and marked with "...".</summary>
    public enum AdvancedLabelEllipsis
    {
        Right,
        Dots,
        End,
        EllipsisEnd
    }

    public enum FrameStyle
    {
        Line,
        Etched
    }

    public enum GroupingSectionHeaderType
    {
        Small,
        Big
    }

    /// <summary>
    /// A label that grows with its text in one direction (Vertical: wraps at its width and grows
    /// downward; Horizontal: grows to the right on one line, and is one line high) and cuts what
    /// does not fit with "...". Its context menu can copy the text.
    /// </summary>
    public class AdvancedLabel : Label
    {
        private AutoSizeDirection autoSizeDirection;
        private bool copyContextMenuEnabled;
        private bool autoSize;

        public AutoSizeDirection AutoSizeDirection
        {
            get { return autoSizeDirection; }
            set { autoSizeDirection = value; AdjustSize(); }
        }

        public AdvancedLabelEllipsis Ellipsis
        {
            get { return AutoEllipsis ? AdvancedLabelEllipsis.End : AdvancedLabelEllipsis.Right; }
            set { AutoEllipsis = value != AdvancedLabelEllipsis.Right; }
        }

        public bool ForceSingleLine { get; set; }

        public bool KeepOneLineOnAutoSize { get; set; }

        public bool CopyContextMenuEnabled
        {
            get { return copyContextMenuEnabled; }
            set
            {
                copyContextMenuEnabled = value;
                if (value && ContextMenuStrip == null)
                {
                    ContextMenuStrip = new ContextMenuStrip();
                    ContextMenuStrip.Items.Add("Copy", null, (sender, e) => { if (!string.IsNullOrEmpty(Text)) Clipboard.SetText(Text); });
                }
                else if (!value)
                    ContextMenuStrip = null;
            }
        }

        public override bool AutoSize
        {
            get { return base.AutoSize; }
            set { autoSize = value; base.AutoSize = false; AdjustSize(); }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            AdjustSize();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            AdjustSize();
        }

        private bool adjusting;

        private void AdjustSize()
        {
            if (!autoSize || adjusting || Parent == null && !IsHandleCreated)
                return;
            adjusting = true;
            try
            {
                string text = Text.Length == 0 ? " " : Text;
                bool oneLine = ForceSingleLine || KeepOneLineOnAutoSize;
                int maxWidth = MaximumSize.Width > 0 ? MaximumSize.Width : int.MaxValue;
                int maxHeight = MaximumSize.Height > 0 ? MaximumSize.Height : int.MaxValue;
                if (autoSizeDirection == AutoSizeDirection.Horizontal)
                {
                    Size line = TextRenderer.MeasureText(text, Font);
                    // On one line it is also one text line high, as a WinForms AutoSize label is.
                    Size = new Size(Math.Min(maxWidth, line.Width + Padding.Horizontal + 2), Math.Min(maxHeight, line.Height + Padding.Vertical));
                }
                else
                {
                    int width = autoSizeDirection == AutoSizeDirection.Both ? maxWidth : Math.Max(1, Width - Padding.Horizontal);
                    Size size = oneLine ? TextRenderer.MeasureText(text, Font)
                        : TextRenderer.MeasureText(text, Font, new Size(width, int.MaxValue), TextFormatFlags.WordBreak);
                    int height = Math.Min(maxHeight, size.Height + Padding.Vertical);
                    if (autoSizeDirection == AutoSizeDirection.Both)
                        Size = new Size(Math.Min(maxWidth, size.Width + Padding.Horizontal + 2), height);
                    else
                        Height = height;
                }
            }
            finally
            {
                adjusting = false;
            }
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            AdjustSize();
        }
    }

    /// <summary>
    /// A panel laid out by an AdvancedLayoutEngine (docking with margins, BeforeSettingBounds);
    /// with AutoSize it grows or shrinks to its children in its AutoSizeDirection.
    /// </summary>
    public class AdvancedPanel : Panel
    {
        private readonly AdvancedLayoutEngine layoutEngine = new AdvancedLayoutEngine();

        public AutoSizeDirection AutoSizeDirection { get; set; }

        public override LayoutEngine LayoutEngine
        {
            get { return layoutEngine; }
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            return AdvancedLayoutEngine.GetPreferredSize(this, AutoSizeDirection);
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            if (AutoSize)
            {
                Size preferred = GetPreferredSize(Size.Empty);
                if (preferred != Size)
                    Size = preferred;
            }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible)
                PerformLayout();
        }
    }

    public class AdvancedTextBox : TextBox
    {
        /// <summary>Sets the text without moving the caret or the scroll position when the text only grew.</summary>
        public void SetTextSteady(string text)
        {
            int selectionStart = SelectionStart, selectionLength = SelectionLength;
            bool atEnd = selectionStart >= TextLength;
            Text = text;
            if (atEnd)
            {
                SelectionStart = TextLength;
                ScrollToCaret();
            }
            else
                Select(Math.Min(selectionStart, TextLength), selectionLength);
        }
    }

    public class AdvancedButton : Button
    {
    }

    public class ImageOfficeXpButton : Button
    {
        public ImageOfficeXpButton()
        {
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 0;
        }
    }

    public class AdvancedPictureBox : PictureBox
    {
    }

    public class AdvancedLinkLabel : LinkLabel
    {
    }

    public class AdvancedProgressBar : ProgressBar
    {
        public void Reset()
        {
            Value = Minimum;
        }
    }

    /// <summary>A line separating areas of a dialog, drawn at the side SeperatorAlign names.</summary>
    public class Seperator : AdvancedPanel
    {
        private AnchorStyles seperatorAlign = AnchorStyles.Top;

        public Seperator()
        {
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        public AnchorStyles SeperatorAlign
        {
            get { return seperatorAlign; }
            set { seperatorAlign = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int y = (seperatorAlign & AnchorStyles.Bottom) != 0 ? Height - 2 : (seperatorAlign & AnchorStyles.Top) != 0 ? 0 : Height / 2;
            e.Graphics.DrawLine(SystemPens.ControlDark, 0, y, Width, y);
            e.Graphics.DrawLine(SystemPens.ControlLightLight, 0, y + 1, Width, y + 1);
        }
    }

    /// <summary>
    /// A splitter that collapses the control it sizes (the next control docked to the same side):
    /// a double-click, or with ShowArrows a click on the arrow in its middle, hides or shows it.
    /// </summary>
    public class CollapsibleSplitter : Splitter
    {
        private bool collapsed;
        private Point mouseDown;

        public CollapsibleSplitter()
        {
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        public bool ShowArrows { get; set; }

        public bool Collapsed
        {
            get { return collapsed; }
            set
            {
                collapsed = value;
                Control target = FindTarget();
                if (target != null)
                    target.Visible = !value;
                Invalidate();
            }
        }

        private Rectangle ArrowArea
        {
            get { return new Rectangle(Width / 2 - 20, 0, 40, Height); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!ShowArrows)
                return;
            // The arrow points the way the target moves: toward the edge to collapse it, away to show it.
            bool up = (Dock == DockStyle.Bottom) == collapsed;
            int x = Width / 2, y = Height / 2;
            Point[] arrow = up ? new[] { new Point(x - 4, y + 2), new Point(x + 4, y + 2), new Point(x, y - 2) }
                : new[] { new Point(x - 4, y - 2), new Point(x + 4, y - 2), new Point(x, y + 2) };
            e.Graphics.FillPolygon(SystemBrushes.ControlDarkDark, arrow);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            mouseDown = e.Location;
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (ShowArrows && ArrowArea.Contains(e.Location) && Math.Abs(e.X - mouseDown.X) + Math.Abs(e.Y - mouseDown.Y) < 3)
                Collapsed = !Collapsed;
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            if (!ShowArrows)
                Collapsed = !Collapsed;
        }

        private Control FindTarget()
        {
            if (Parent == null)
                return null;
            int index = Parent.Controls.GetChildIndex(this);
            for (int i = index + 1; i < Parent.Controls.Count; i++)
                if (Parent.Controls[i].Dock == Dock)
                    return Parent.Controls[i];
            return null;
        }
    }
}
