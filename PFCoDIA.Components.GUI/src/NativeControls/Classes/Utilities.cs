using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.Layout;
using Microsoft.Win32;

namespace PFCoDIA.Components.GUI.NativeControls.Classes
{
    /// <summary>Keeps a window's position, size and state in the registry between runs.</summary>
    public static class Win32Environment
    {
        /// <summary>Saves "state;x;y;width;height" of the window's normal bounds under root\key\value.</summary>
        public static void SaveWindowState(Form form, RegistryKey root, string key, string value)
        {
            Rectangle bounds = form.WindowState == FormWindowState.Normal ? form.Bounds : form.RestoreBounds;
            FormWindowState state = form.WindowState == FormWindowState.Minimized ? FormWindowState.Normal : form.WindowState;
            using (RegistryKey settings = root.CreateSubKey(key))
                settings.SetValue(value, string.Join(";", (int)state, bounds.X, bounds.Y, bounds.Width, bounds.Height));
        }

        /// <summary>Restores what SaveWindowState saved, if the window would be visible on a screen.</summary>
        public static void RestoreWindowState(Form form, RegistryKey root, string key, string value)
        {
            using (RegistryKey settings = root.OpenSubKey(key))
            {
                string[] parts = (settings?.GetValue(value) as string)?.Split(';');
                int[] numbers = new int[5];
                if (parts == null || parts.Length != 5)
                    return;
                for (int i = 0; i < 5; i++)
                    if (!int.TryParse(parts[i], NumberStyles.Integer, CultureInfo.InvariantCulture, out numbers[i]))
                        return;
                var bounds = new Rectangle(numbers[1], numbers[2], numbers[3], numbers[4]);
                if (bounds.Width <= 0 || bounds.Height <= 0 || !Array.Exists(Screen.AllScreens, s => s.WorkingArea.IntersectsWith(bounds)))
                    return;
                form.StartPosition = FormStartPosition.Manual;
                form.Bounds = bounds;
                form.WindowState = (FormWindowState)numbers[0] == FormWindowState.Maximized ? FormWindowState.Maximized : FormWindowState.Normal;
            }
        }
    }

    public static class SizeUtils
    {
        public static string ToString(Size size, char separator)
        {
            return size.Width.ToString(CultureInfo.InvariantCulture) + separator + size.Height.ToString(CultureInfo.InvariantCulture);
        }

        public static bool TryParse(string text, out Size size, char separator)
        {
            size = Size.Empty;
            string[] parts = text?.Split(separator);
            int width, height;
            if (parts == null || parts.Length != 2
                || !int.TryParse(parts[0].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out width)
                || !int.TryParse(parts[1].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out height))
                return false;
            size = new Size(width, height);
            return true;
        }
    }

    public static class StringUtils
    {
        /// <summary>
        /// Turns a composite format string with one value ("{0} MBit/s") into a format specifier
        /// for that value's ToString ("0' MBit/s'"): the placeholder becomes its own format (or "0"),
        /// the text around it is quoted as literal.
        /// </summary>
        public static string FormatStringToFormatSpecifier(string format)
        {
            var specifier = new StringBuilder();
            int start = format.IndexOf("{0", StringComparison.Ordinal), end = start < 0 ? -1 : format.IndexOf('}', start);
            if (end < 0)
                return Literal(format);
            int colon = format.IndexOf(':', start, end - start);
            specifier.Append(Literal(format.Substring(0, start)));
            specifier.Append(colon < 0 ? "0" : format.Substring(colon + 1, end - colon - 1));
            specifier.Append(Literal(format.Substring(end + 1)));
            return specifier.ToString();
        }

        private static string Literal(string text)
        {
            return text.Length == 0 ? "" : "'" + text.Replace("'", "\\'") + "'";
        }
    }

    /// <summary>
    /// The layout engine of AdvancedPanel and the controls built on it: docks children as WinForms
    /// does, but keeps each docked child's Margin free around it, sizes AutoSize children (docked
    /// or not; a text box that is not docked keeps its size) to their preferred size, keeps anchored
    /// children at the distances from the edges they had at the first layout (or after they were
    /// moved), and lets subscribers change each child's bounds before they are set.
    /// </summary>
    public class AdvancedLayoutEngine : LayoutEngine
    {
        public class BeforeSettingBoundsEventArgs : EventArgs
        {
            public BeforeSettingBoundsEventArgs(Control control, Rectangle bounds, Rectangle displayRect)
            {
                Control = control;
                Bounds = bounds;
                DisplayRect = displayRect;
            }

            public Control Control { get; private set; }
            public Rectangle Bounds { get; set; }
            public Rectangle DisplayRect { get; private set; }
        }

        /// <summary>Each anchored child's distances from the edges of the display rectangle.</summary>
        private readonly Dictionary<Control, Padding> distances = new Dictionary<Control, Padding>();
        private bool placing;

        public event EventHandler<BeforeSettingBoundsEventArgs> BeforeSettingBounds;

        /// <summary>
        /// Whether a child takes part in the layout. While the container itself is hidden every
        /// child reports hidden, so all take part until it is shown and laid out again.
        /// </summary>
        internal static bool TakesPart(Control container, Control child)
        {
            return child.Visible || !container.Visible;
        }

        public override bool Layout(object container, LayoutEventArgs layoutEventArgs)
        {
            var parent = (Control)container;
            Rectangle displayRect = parent.DisplayRectangle, space = displayRect;
            for (int i = parent.Controls.Count - 1; i >= 0; i--)
            {
                Control child = parent.Controls[i];
                if (child.Dock == DockStyle.None || !TakesPart(parent, child))
                    continue;
                Padding m = child.Margin;
                int width = Math.Max(0, space.Width - m.Horizontal), height = Math.Max(0, space.Height - m.Vertical);
                Rectangle bounds;
                switch (child.Dock)
                {
                    case DockStyle.Top:
                    case DockStyle.Bottom:
                        height = child.AutoSize ? child.GetPreferredSize(new Size(width, 0)).Height : child.Height;
                        bounds = new Rectangle(space.X + m.Left, child.Dock == DockStyle.Top ? space.Y + m.Top : space.Bottom - m.Bottom - height, width, height);
                        space.Height = Math.Max(0, space.Height - height - m.Vertical);
                        if (child.Dock == DockStyle.Top)
                            space.Y += height + m.Vertical;
                        break;
                    case DockStyle.Left:
                    case DockStyle.Right:
                        width = child.AutoSize ? child.GetPreferredSize(new Size(0, height)).Width : child.Width;
                        bounds = new Rectangle(child.Dock == DockStyle.Left ? space.X + m.Left : space.Right - m.Right - width, space.Y + m.Top, width, height);
                        space.Width = Math.Max(0, space.Width - width - m.Horizontal);
                        if (child.Dock == DockStyle.Left)
                            space.X += width + m.Horizontal;
                        break;
                    default:
                        bounds = new Rectangle(space.X + m.Left, space.Y + m.Top, width, height);
                        break;
                }
                SetBounds(child, bounds, displayRect);
            }
            foreach (Control child in parent.Controls)
                if (child.Dock == DockStyle.None)
                    SetBounds(child, Anchored(child, displayRect), displayRect);
            return parent.AutoSize;
        }

        /// <summary>The child's bounds kept at its distances from the anchored edges; the first time, its distances are taken.</summary>
        private Rectangle Anchored(Control child, Rectangle display)
        {
            Rectangle bounds = child.Bounds;
            // An AutoSize child (a LinkLabel, say) takes its preferred size, as under WinForms' own layout;
            // a text box's AutoSize only keeps it one text line high, so it keeps its width.
            if (child.AutoSize && !(child is TextBoxBase))
                bounds.Size = child.GetPreferredSize(Size.Empty);
            Padding d;
            if (!distances.TryGetValue(child, out d))
            {
                distances[child] = new Padding(bounds.Left - display.Left, bounds.Top - display.Top, display.Right - bounds.Right, display.Bottom - bounds.Bottom);
                EventHandler moved = (sender, e) => { if (!placing) distances.Remove(child); };
                child.Move += moved;
                child.Resize += moved;
                return bounds;
            }
            AnchorStyles anchor = child.Anchor;
            if ((anchor & AnchorStyles.Left) != 0 && (anchor & AnchorStyles.Right) != 0)
                bounds.Width = Math.Max(0, display.Width - d.Horizontal);
            if ((anchor & AnchorStyles.Top) != 0 && (anchor & AnchorStyles.Bottom) != 0)
                bounds.Height = Math.Max(0, display.Height - d.Vertical);
            bounds.X = (anchor & AnchorStyles.Left) != 0 ? display.Left + d.Left : (anchor & AnchorStyles.Right) != 0 ? display.Right - d.Right - bounds.Width : bounds.X;
            bounds.Y = (anchor & AnchorStyles.Top) != 0 ? display.Top + d.Top : (anchor & AnchorStyles.Bottom) != 0 ? display.Bottom - d.Bottom - bounds.Height : bounds.Y;
            return bounds;
        }

        private void SetBounds(Control child, Rectangle bounds, Rectangle displayRect)
        {
            if (BeforeSettingBounds != null)
            {
                var e = new BeforeSettingBoundsEventArgs(child, bounds, displayRect);
                BeforeSettingBounds(this, e);
                bounds = e.Bounds;
            }
            if (child.Bounds != bounds)
            {
                placing = true;
                child.Bounds = bounds;
                placing = false;
            }
        }

        /// <summary>
        /// The size a container needs for its children: for AutoSizeDirection.Horizontal the width
        /// (its height stays), else the height (its width stays).
        /// </summary>
        public static Size GetPreferredSize(Control container, AutoSizeDirection direction)
        {
            Rectangle display = container.DisplayRectangle;
            int frameWidth = container.ClientSize.Width - display.Width, frameHeight = container.ClientSize.Height - display.Height;
            int docked = 0, dockedAcross = 0, free = 0;
            bool horizontal = direction == AutoSizeDirection.Horizontal;
            foreach (Control child in container.Controls)
            {
                if (!TakesPart(container, child))
                    continue;
                Padding m = child.Margin;
                Size preferred = child.AutoSize ? child.GetPreferredSize(horizontal ? new Size(0, child.Height) : new Size(child.Width, 0)) : child.Size;
                int along = horizontal ? preferred.Width + m.Horizontal : preferred.Height + m.Vertical;
                switch (child.Dock)
                {
                    case DockStyle.None:
                        free = Math.Max(free, horizontal ? child.Right - display.X + m.Right : child.Bottom - display.Y + m.Bottom);
                        break;
                    case DockStyle.Top:
                    case DockStyle.Bottom:
                        if (horizontal) dockedAcross = Math.Max(dockedAcross, along); else docked += along;
                        break;
                    case DockStyle.Left:
                    case DockStyle.Right:
                        if (horizontal) docked += along; else dockedAcross = Math.Max(dockedAcross, along);
                        break;
                    default:
                        dockedAcross = Math.Max(dockedAcross, along);
                        break;
                }
            }
            int content = Math.Max(free, docked + dockedAcross);
            return horizontal ? new Size(content + frameWidth + container.Size.Width - container.ClientSize.Width, container.Height)
                : new Size(container.Width, content + frameHeight + container.Size.Height - container.ClientSize.Height);
        }
    }
}
