// ReSharper disable LocalizableElement

using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PFCoDIA.Components.GUI.NativeControls;
using PFCoDIA.Components.GUI.NativeControls.AdvancedTooltip;
using PFCoDIA.Components.GUI.NativeControls.BaseControls;

namespace LORVONOR
{
    /// <summary>
    /// Summary description for DeviceViewInterfaceDetailsTab.
    /// </summary>
    public class DeviceViewInterfaceDetailsTab : ContainerUserControl, ITooltipProxy
    {
        #region Members
        private AdvancedTooltipProxy advancedTooltipProxy;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Holds one child control per interface; the selection handler shows only the one tied to
        /// the chosen combo box item.
        /// </summary>
        public AdvancedPanel panelInterfaces;
        private Seperator seperatorHead;
        /// <summary>
        /// Its items are expected to be ComboboxInterfaceItem; any other item type matches no tab
        /// and hides all of them.
        /// </summary>
        public ComboBox comboboxInterfaces;
        #endregion

        #region Constructor, Dispose
        public DeviceViewInterfaceDetailsTab()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Pairs a display caption with the tab that should become visible when this entry is
        /// selected.
        /// </summary>
        public class ComboboxInterfaceItem
        {
            private string caption;
            private DeviceViewEthernetInterfaceTab assignedTab;

            public ComboboxInterfaceItem(string caption, DeviceViewEthernetInterfaceTab assignedTab)
            {
                this.caption = caption;
                this.assignedTab = assignedTab;
            }

            public DeviceViewEthernetInterfaceTab AssignedTab
            {
                get
                {
                    return assignedTab;
                }
            }

            /// <summary>
            /// The ComboBox shows this text because no DisplayMember is set.
            /// </summary>
            public override string ToString()
            {
                return caption;
            }
        }
        #endregion


        #region ITooltipProxy
        /// <summary>
        /// Passes the manager straight on to the proxy created in InitializeComponent.
        /// </summary>
        public void InitializeTooltipProxy(ITooltipManager tooltipManager)
        {
            advancedTooltipProxy.InitializeTooltipProxy(tooltipManager);
        }

        public void ReleaseTooltipProxy()
        {
            advancedTooltipProxy.ReleaseTooltipProxy();
        }
        #endregion

        #region Event receiver
        private void comboboxInterfaces_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Groups the visibility changes so that layout runs once at the end instead of once
            // per control.
            SuspendLayout();

            // Get control to activate
            var selectedItem = comboboxInterfaces.SelectedItem as ComboboxInterfaceItem;
            DeviceViewEthernetInterfaceTab tabEthernetToActivate = null;
            // With no selection (index -1) the target stays null, so the loop below hides every
            // child.
            if (selectedItem != null)
            {
                tabEthernetToActivate = selectedItem.AssignedTab;
            }

            // Update control visibility
            foreach (var control in panelInterfaces.Controls.OfType<Control>())
            {
                // Compares references; a null target never matches, and each control other than
                // the assigned tab is hidden.
                if (control == tabEthernetToActivate)
                {
                    control.Visible = true;
                    // Moves the visible tab to the front of the z-order so it draws above its
                    // hidden siblings.
                    control.BringToFront();
                }
                else
                {
                    control.Visible = false;
                }
            }

            ResumeLayout();
        }

        #endregion

        #region Cleanup
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    // The container also owns the tooltip proxy, so it is released here.
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Designer Code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.advancedTooltipProxy = new PFCoDIA.Components.GUI.NativeControls.AdvancedTooltip.AdvancedTooltipProxy(this.components);
            this.panelInterfaces = new PFCoDIA.Components.GUI.NativeControls.AdvancedPanel();
            this.seperatorHead = new PFCoDIA.Components.GUI.NativeControls.Seperator();
            this.comboboxInterfaces = new System.Windows.Forms.ComboBox();
            this.seperatorHead.SuspendLayout();
            this.SuspendLayout();
            // 
            // advancedTooltipProxy
            // 
            this.advancedTooltipProxy.SetAdvancedTooltipClientDetected(this.advancedTooltipProxy, true);
            // 
            // panelInterfaces
            // 
            this.panelInterfaces.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelInterfaces.Location = new System.Drawing.Point(0, 37);
            this.panelInterfaces.Name = "panelInterfaces";
            this.panelInterfaces.Padding = new System.Windows.Forms.Padding(8, 16, 8, 0);
            this.panelInterfaces.Size = new System.Drawing.Size(582, 565);
            this.panelInterfaces.TabIndex = 1;
            // 
            // seperatorHead
            // 
            this.seperatorHead.AutoSize = true;
            this.seperatorHead.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
            this.seperatorHead.Controls.Add(this.comboboxInterfaces);
            this.seperatorHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.seperatorHead.Location = new System.Drawing.Point(0, 0);
            this.seperatorHead.Name = "seperatorHead";
            this.seperatorHead.Padding = new System.Windows.Forms.Padding(0, 0, 0, 16);
            this.seperatorHead.SeperatorAlign = System.Windows.Forms.AnchorStyles.Bottom;
            this.seperatorHead.Size = new System.Drawing.Size(582, 37);
            this.seperatorHead.TabIndex = 0;
            // 
            // comboboxInterfaces
            // 
            this.comboboxInterfaces.Dock = System.Windows.Forms.DockStyle.Top;
            this.comboboxInterfaces.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboboxInterfaces.FormattingEnabled = true;
            this.comboboxInterfaces.Location = new System.Drawing.Point(0, 0);
            this.comboboxInterfaces.Margin = new System.Windows.Forms.Padding(0);
            this.comboboxInterfaces.Name = "comboboxInterfaces";
            this.comboboxInterfaces.Size = new System.Drawing.Size(582, 21);
            this.comboboxInterfaces.TabIndex = 0;
            this.comboboxInterfaces.SelectedIndexChanged += new System.EventHandler(this.comboboxInterfaces_SelectedIndexChanged);
            // 
            // DeviceViewInterfaceDetailsTab
            // 
            this.Controls.Add(this.panelInterfaces);
            this.Controls.Add(this.seperatorHead);
            this.Name = "DeviceViewInterfaceDetailsTab";
            this.Size = new System.Drawing.Size(582, 602);
            this.seperatorHead.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
