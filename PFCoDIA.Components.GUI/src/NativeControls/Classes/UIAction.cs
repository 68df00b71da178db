using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace PFCoDIA.Components.GUI.NativeControls.Classes
{
    /// <summary>
    /// A user interface element an action is shown as (a toolbar button, a menu item): the action
    /// sets its text, image and state, and runs when it is clicked.
    /// </summary>
    public interface IUIActionItem
    {
        string Text { set; }
        Image Image { set; }
        bool Enabled { set; }
        event EventHandler Click;
    }

    public interface IUICheckableActionItem : IUIActionItem
    {
        bool Checked { set; }
    }

    /// <summary>A menu item as the element of an action.</summary>
    public class UIActionToolStripMenuItemItem : IUICheckableActionItem
    {
        private readonly ToolStripItem item;

        public UIActionToolStripMenuItemItem(ToolStripMenuItem item)
            : this((ToolStripItem)item)
        {
        }

        internal UIActionToolStripMenuItemItem(ToolStripItem item)
        {
            this.item = item;
        }

        public string Text { set { item.Text = value; item.ToolTipText = value; } }
        public Image Image { set { item.Image = value; } }
        public bool Enabled { set { item.Enabled = value; } }

        public bool Checked
        {
            set
            {
                if (item is ToolStripMenuItem)
                    ((ToolStripMenuItem)item).Checked = value;
                else if (item is ToolStripButton)
                    ((ToolStripButton)item).Checked = value;
            }
        }

        public event EventHandler Click
        {
            add { item.Click += value; }
            remove { item.Click -= value; }
        }
    }

    /// <summary>
    /// A command of the user interface, shown on any number of toolbar buttons and menu items: it
    /// keeps their text, image and enabled state in step and runs its handler when one of them is
    /// clicked (only while it is enabled). A handler may keep the action disabled until
    /// ExecutionFinished is called.
    /// </summary>
    public class UIAction
    {
        public class ExecutionEventArgs : EventArgs
        {
            /// <summary>Set by the handler: the action stays disabled until ExecutionFinished.</summary>
            public bool DisableActionUntilFinishedCall { get; set; }
        }

        public delegate void ExecutionEventHandler(object sender, ExecutionEventArgs e);

        private readonly IUIActionItem[] items;
        private readonly ExecutionEventHandler handler;
        private bool enabled;
        private bool running;

        protected UIAction(string text, Image image, bool enabled, ExecutionEventHandler handler, IUIActionItem[] items, bool initializeItems)
        {
            this.items = items ?? new IUIActionItem[0];
            this.handler = handler;
            this.enabled = enabled;
            foreach (IUIActionItem item in this.items)
            {
                if (initializeItems)
                {
                    item.Text = text;
                    item.Image = image;
                }
                item.Click += (sender, e) => ExecuteAction(sender);
            }
            UpdateItems();
        }

        public static UIAction Create(string text, Image image, bool enabled, ExecutionEventHandler handler, params ToolStripItem[] items)
        {
            return new UIAction(text, image, enabled, handler, Wrap(items), true);
        }

        internal static IUICheckableActionItem[] Wrap(ToolStripItem[] items)
        {
            return (items ?? new ToolStripItem[0]).Select(i => (IUICheckableActionItem)new UIActionToolStripMenuItemItem(i)).ToArray();
        }

        protected IUIActionItem[] Items
        {
            get { return items; }
        }

        public object Tag { get; set; }

        public bool Enabled
        {
            get { return enabled; }
            set
            {
                enabled = value;
                UpdateItems();
            }
        }

        /// <summary>Runs the action as a click on one of its items does; nothing while it is disabled or running.</summary>
        public void ExecuteAction(object sender)
        {
            if (!enabled || running)
                return;
            var e = new ExecutionEventArgs();
            OnExecute(e);
            if (e.DisableActionUntilFinishedCall)
            {
                running = true;
                UpdateItems();
            }
        }

        public void ExecutionFinished()
        {
            running = false;
            UpdateItems();
        }

        protected virtual void OnExecute(ExecutionEventArgs e)
        {
            if (handler != null)
                handler(this, e);
        }

        private void UpdateItems()
        {
            foreach (IUIActionItem item in items)
                item.Enabled = enabled && !running;
        }
    }

    /// <summary>An action with a checked state, toggled before its handler runs.</summary>
    public class UICheckableAction : UIAction
    {
        private bool isChecked;

        protected UICheckableAction(string text, Image image, bool enabled, bool isChecked, ExecutionEventHandler handler, IUICheckableActionItem[] items, bool initializeItems)
            : base(text, image, enabled, handler, items, initializeItems)
        {
            Checked = isChecked;
        }

        public static UICheckableAction Create(string text, Image image, bool enabled, bool isChecked, ExecutionEventHandler handler, params ToolStripItem[] items)
        {
            return new UICheckableAction(text, image, enabled, isChecked, handler, Wrap(items), true);
        }

        public bool Checked
        {
            get { return isChecked; }
            set
            {
                isChecked = value;
                foreach (IUICheckableActionItem item in Items.OfType<IUICheckableActionItem>())
                    item.Checked = value;
            }
        }

        protected override void OnExecute(ExecutionEventArgs e)
        {
            Checked = !Checked;
            base.OnExecute(e);
        }
    }
}
