/*
 * Implements a tab control whose pages are plain panel children. The page collection is a live
 * view of those children in order. Only the selected page is visible, sized to the area below a
 * header row painted by the control. When the selected tab is removed or hidden, selection moves
 * to the first visible tab; an added or newly shown tab is selected when nothing is selected. Tabs
 * are measured from their text on every paint and click, and the optional menu button lists the
 * visible tabs for selection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace PFCoDIA.Components.GUI.NativeControls.AdvancedTabControl
{
    /// <summary>A page of an AdvancedTabControl; TabVisible hides its tab without removing the page.</summary>
    public class AdvancedTabPage : Panel
    {
        private bool tabVisible = true;

        public bool TabVisible
        {
            get { return tabVisible; }
            set
            {
                // The parent is told so that it can move the selection off a hidden tab and
                // repaint. A page not yet placed in a tab control only stores the flag.
                tabVisible = value;
                (Parent as AdvancedTabControl)?.TabVisibilityChanged(this);
            }
        }

        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        public override string Text
        {
            get { return base.Text; }
            // The parent repaints because tab widths depend on the text.
            set { base.Text = value; Parent?.Invalidate(); }
        }
    }

    /// <summary>
    /// Tabs drawn in a row above the selected page. The pages are its child controls in order;
    /// ShowMenuButton adds a button at the right of the row that lists the tabs in a menu.
    /// </summary>
    public class AdvancedTabControl : Control, ISupportInitialize
    {
        private const int MenuButtonWidth = 18;
        private AdvancedTabPage selectedTabPage;
        private bool tabPageBorder;

        public AdvancedTabControl()
        {
            TabPages = new AdvancedTabPageCollection(this);
            // ResizeRedraw is needed because the header line and the menu button follow the width.
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
        }

        public event EventHandler SelectedTabPageChanged;

        public AdvancedTabPageCollection TabPages { get; private set; }
        public bool ShowMenuButton { get; set; }

        public bool TabPageBorder
        {
            get { return tabPageBorder; }
            set { tabPageBorder = value; PerformLayout(); Invalidate(); }
        }

        public AdvancedTabPage SelectedTabPage
        {
            get { return selectedTabPage; }
            set
            {
                // Pages that are not children of this control are ignored. Null is accepted and
                // hides every page.
                if (value == selectedTabPage || value != null && value.Parent != this)
                    return;
                selectedTabPage = value;
                // Exactly the selected page is shown; all others are hidden.
                foreach (AdvancedTabPage page in TabPages)
                    page.Visible = page == value;
                Invalidate();
                SelectedTabPageChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private int HeaderHeight
        {
            // Font height plus 8 px; for example, a 13 px font gives a 21 px header.
            get { return Font.Height + 8; }
        }

        private Rectangle PageArea
        {
            get
            {
                var area = new Rectangle(0, HeaderHeight, ClientSize.Width, Math.Max(0, ClientSize.Height - HeaderHeight));
                // The border leaves one pixel on each side for the rectangle that OnPaint draws
                // around the page.
                return tabPageBorder ? Rectangle.Inflate(area, -1, -1) : area;
            }
        }

        internal void TabVisibilityChanged(AdvancedTabPage page)
        {
            // A hidden selected tab hands selection to the first visible tab, or to none if no
            // visible tab remains.
            if (page == selectedTabPage && !page.TabVisible)
                SelectedTabPage = TabPages.FirstOrDefault(p => p.TabVisible);
            else if (selectedTabPage == null && page.TabVisible)
                SelectedTabPage = page;
            Invalidate();
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            var page = e.Control as AdvancedTabPage;
            if (page == null)
                return;
            // New pages start hidden; the setter shows the page only if it becomes the selection.
            page.Bounds = PageArea;
            page.Visible = false;
            if (selectedTabPage == null && page.TabVisible)
                SelectedTabPage = page;
            Invalidate();
        }

        protected override void OnControlRemoved(ControlEventArgs e)
        {
            base.OnControlRemoved(e);
            if (e.Control == selectedTabPage)
            {
                // Clearing the field first means that, when no visible tab remains, the setter
                // sees no change and raises no event.
                selectedTabPage = null;
                SelectedTabPage = TabPages.FirstOrDefault(p => p.TabVisible);
            }
            Invalidate();
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            foreach (AdvancedTabPage page in TabPages)
                page.Bounds = PageArea;
        }

        /// <summary>The visible pages with the rectangles of their tabs.</summary>
        private IEnumerable<KeyValuePair<AdvancedTabPage, Rectangle>> GetTabs()
        {
            // Tabs run left to right from x = 0, each 16 px wider than its text. For example, text
            // widths 40 and 60 give tabs from 0 to 56 and from 56 to 132.
            int x = 0;
            foreach (AdvancedTabPage page in TabPages.Where(p => p.TabVisible))
            {
                int width = TextRenderer.MeasureText(page.Text, Font).Width + 16;
                yield return new KeyValuePair<AdvancedTabPage, Rectangle>(page, new Rectangle(x, 2, width, HeaderHeight - 2));
                x += width;
            }
        }

        private Rectangle MenuButton
        {
            // An 18 px strip at the right end of the header row.
            get { return new Rectangle(ClientSize.Width - MenuButtonWidth, 2, MenuButtonWidth, HeaderHeight - 4); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int bottom = HeaderHeight - 1;
            e.Graphics.DrawLine(SystemPens.ControlDark, 0, bottom, ClientSize.Width, bottom);
            foreach (var tab in GetTabs())
            {
                Rectangle r = tab.Value;
                bool selected = tab.Key == selectedTabPage;
                // The selected tab is filled one pixel lower, covering the header line beneath it
                // so that the tab joins the page; unselected outlines stop one pixel above that
                // line.
                if (selected)
                    e.Graphics.FillRectangle(SystemBrushes.Window, r.X, r.Y, r.Width, r.Height + 1);
                e.Graphics.DrawRectangle(SystemPens.ControlDark, r.X, r.Y, r.Width, r.Height - (selected ? 0 : 1));
                // A font is created for each tab on every paint and disposed right after drawing.
                using (Font font = selected ? new Font(Font, FontStyle.Bold) : new Font(Font, FontStyle.Regular))
                    TextRenderer.DrawText(e.Graphics, tab.Key.Text, font, r, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }
            if (ShowMenuButton)
                TextRenderer.DrawText(e.Graphics, "\u25BE", Font, MenuButton, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            if (tabPageBorder)
                e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, HeaderHeight - 1, ClientSize.Width - 1, ClientSize.Height - HeaderHeight);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // The menu button is checked first and returns, so a tab lying under the button is not
            // also selected.
            if (ShowMenuButton && MenuButton.Contains(e.Location))
            {
                var menu = new ContextMenuStrip();
                foreach (var tab in GetTabs())
                {
                    AdvancedTabPage page = tab.Key;
                    // Each item captures its own page variable, so clicking an item selects that
                    // page.
                    var item = (ToolStripMenuItem)menu.Items.Add(page.Text, null, (sender, args) => SelectedTabPage = page);
                    item.Checked = page == selectedTabPage;
                }
                menu.Show(this, new Point(MenuButton.Left, MenuButton.Bottom));
                return;
            }
            // A click on the already selected tab changes nothing, because the setter returns on
            // the same page.
            foreach (var tab in GetTabs())
                if (tab.Value.Contains(e.Location))
                    SelectedTabPage = tab.Key;
        }

        public void BeginInit()
        {
            SuspendLayout();
        }

        public void EndInit()
        {
            // ResumeLayout(true) runs the layout postponed since BeginInit, which sizes every page
            // to the page area.
            ResumeLayout(true);
        }
    }

    /// <summary>The pages of an AdvancedTabControl: its AdvancedTabPage children, in order.</summary>
    public class AdvancedTabPageCollection : IEnumerable<AdvancedTabPage>
    {
        private readonly AdvancedTabControl owner;

        internal AdvancedTabPageCollection(AdvancedTabControl owner)
        {
            this.owner = owner;
        }

        private List<AdvancedTabPage> Pages
        {
            // Built anew from Controls on each access, so Count, the indexer and enumeration each
            // see a fresh snapshot in child order, with other children skipped.
            get { return owner.Controls.OfType<AdvancedTabPage>().ToList(); }
        }

        public int Count
        {
            get { return Pages.Count; }
        }

        public AdvancedTabPage this[int index]
        {
            get { return Pages[index]; }
        }

        public void Add(AdvancedTabPage page)
        {
            owner.Controls.Add(page);
        }

        public void Insert(int index, AdvancedTabPage page)
        {
            // The snapshot is taken before adding, so the index refers to the existing pages. The
            // new page takes the child index of the page now at that index; an index at or past
            // the count leaves it last, where Add put it.
            List<AdvancedTabPage> pages = Pages;
            owner.Controls.Add(page);
            if (index < pages.Count)
                owner.Controls.SetChildIndex(page, owner.Controls.GetChildIndex(pages[index]));
        }

        public IEnumerator<AdvancedTabPage> GetEnumerator()
        {
            // Enumerates a copied list, so pages can be added or removed while looping.
            return Pages.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
