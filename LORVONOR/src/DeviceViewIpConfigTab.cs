/*
 * Builds a read-only tab that shows a device's IP settings as rows of a label and two text boxes,
 * followed by an ACD group and a message area. InitializeComponent creates and positions every
 * control. The constructor then fills the captions from MainForm.ResourceStrings. The two tooltip
 * methods forward a tooltip manager to the embedded proxy and release it again. Every panel is
 * docked Top, so its vertical order comes from the order it is added to Controls, not from its
 * Location.
 */
namespace LORVONOR
{
  public class DeviceViewIpConfigTab : PFCoDIA.Components.GUI.NativeControls.BaseControls.ContainerUserControl, PFCoDIA.Components.GUI.NativeControls.AdvancedTooltip.ITooltipProxy
    {
        public PFCoDIA.Components.GUI.NativeControls.AdvancedTextBox textboxIpConfigState;

        private PFCoDIA.Components.GUI.NativeControls.AdvancedLabel labelIpConfigState;

        public PFCoDIA.Components.GUI.NativeControls.GroupingSection sectionAcd;

        public PFCoDIA.Components.GUI.NativeControls.AdvancedTextBox textboxAcdState;

        private PFCoDIA.Components.GUI.NativeControls.AdvancedLabel labelAcdState;

        public PFCoDIA.Components.GUI.NativeControls.AdvancedTextBox textboxAcdConflict;

        private PFCoDIA.Components.GUI.NativeControls.AdvancedLabel labelDhcp;

        public PFCoDIA.Components.GUI.NativeControls.AdvancedPanel panelIpConfigHeader;

        private PFCoDIA.Components.GUI.NativeControls.AdvancedLabel labelIpConfigHeaderConfigured;

        private PFCoDIA.Components.GUI.NativeControls.AdvancedLabel labelIpConfigHeaderInUse;

        private PFCoDIA.Components.GUI.NativeControls.AdvancedPanel panelIpAddress;

        private PFCoDIA.Components.GUI.NativeControls.AdvancedLabel labelIpAddress;

        public PFCoDIA.Components.GUI.NativeControls.AdvancedTextBox textboxIpAddressConf;

        public PFCoDIA.Components.GUI.NativeControls.AdvancedTextBox textboxIpAddressAct;

        public PFCoDIA.Components.GUI.NativeControls.AdvancedPanel panelDhcp;

        public PFCoDIA.Components.GUI.NativeControls.AdvancedTextBox textboxDhcpConf;

        public PFCoDIA.Components.GUI.NativeControls.AdvancedTextBox textboxDhcpAct;

        private PFCoDIA.Components.GUI.NativeControls.AdvancedPanel panelSubnetMask;

        private PFCoDIA.Components.GUI.NativeControls.AdvancedLabel labelSubnetMask;

        public PFCoDIA.Components.GUI.NativeControls.AdvancedTextBox textboxSubnetMaskConf;

        public PFCoDIA.Components.GUI.NativeControls.AdvancedTextBox textboxSubnetMaskAct;

        private PFCoDIA.Components.GUI.NativeControls.AdvancedPanel panelGateway;

        private PFCoDIA.Components.GUI.NativeControls.AdvancedLabel labelGateway;

        public PFCoDIA.Components.GUI.NativeControls.AdvancedTextBox textboxGatewayConf;

        public PFCoDIA.Components.GUI.NativeControls.AdvancedTextBox textboxGatewayAct;

        private PFCoDIA.Components.GUI.NativeControls.AdvancedPanel panelIpConfigState;

        public PFCoDIA.Components.GUI.NativeControls.MessageArea.MessageArea messageareaIpConfig;

        private PFCoDIA.Components.GUI.NativeControls.AdvancedPanel advancedPanel1;

        private PFCoDIA.Components.GUI.NativeControls.AdvancedPanel advancedPanel2;

        private PFCoDIA.Components.GUI.NativeControls.AdvancedTooltip.AdvancedTooltipProxy advancedTooltipProxy;

        /// <summary>
        /// Created first in InitializeComponent and passed to the tooltip proxy's constructor, so
        /// Dispose reaches the proxy through it.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private PFCoDIA.Components.GUI.NativeControls.AdvancedLabel labelAcdConflict;

        protected override void Dispose(bool disposing)
        {
            // The null check covers disposal before InitializeComponent has created the container.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// In each row the in-use box sits at x 128 with width 144, and the configured box is
        /// docked Top with a left margin of 280 and width 150, so the row ends at 280 + 150 = 430,
        /// the panel width. The header labels use the same offsets so they line up as column
        /// titles. Panels are added to this control in reverse visual order because the last
        /// Top-docked control added is laid out topmost, so panelIpConfigState, added last, sits at
        /// y 0.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panelGateway = new PFCoDIA.Components.GUI.NativeControls.AdvancedPanel();
            this.labelGateway = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
            this.textboxGatewayConf = new PFCoDIA.Components.GUI.NativeControls.AdvancedTextBox();
            this.textboxGatewayAct = new PFCoDIA.Components.GUI.NativeControls.AdvancedTextBox();
            this.panelSubnetMask = new PFCoDIA.Components.GUI.NativeControls.AdvancedPanel();
            this.labelSubnetMask = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
            this.textboxSubnetMaskConf = new PFCoDIA.Components.GUI.NativeControls.AdvancedTextBox();
            this.textboxSubnetMaskAct = new PFCoDIA.Components.GUI.NativeControls.AdvancedTextBox();
            this.panelIpAddress = new PFCoDIA.Components.GUI.NativeControls.AdvancedPanel();
            this.labelIpAddress = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
            this.textboxIpAddressConf = new PFCoDIA.Components.GUI.NativeControls.AdvancedTextBox();
            this.textboxIpAddressAct = new PFCoDIA.Components.GUI.NativeControls.AdvancedTextBox();
            this.panelDhcp = new PFCoDIA.Components.GUI.NativeControls.AdvancedPanel();
            this.labelDhcp = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
            this.textboxDhcpConf = new PFCoDIA.Components.GUI.NativeControls.AdvancedTextBox();
            this.textboxDhcpAct = new PFCoDIA.Components.GUI.NativeControls.AdvancedTextBox();
            this.panelIpConfigHeader = new PFCoDIA.Components.GUI.NativeControls.AdvancedPanel();
            this.labelIpConfigHeaderConfigured = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
            this.labelIpConfigHeaderInUse = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
            this.textboxIpConfigState = new PFCoDIA.Components.GUI.NativeControls.AdvancedTextBox();
            this.labelIpConfigState = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
            this.textboxAcdState = new PFCoDIA.Components.GUI.NativeControls.AdvancedTextBox();
            this.labelAcdState = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
            this.textboxAcdConflict = new PFCoDIA.Components.GUI.NativeControls.AdvancedTextBox();
            this.labelAcdConflict = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
            this.sectionAcd = new PFCoDIA.Components.GUI.NativeControls.GroupingSection();
            this.advancedPanel2 = new PFCoDIA.Components.GUI.NativeControls.AdvancedPanel();
            this.advancedPanel1 = new PFCoDIA.Components.GUI.NativeControls.AdvancedPanel();
            this.panelIpConfigState = new PFCoDIA.Components.GUI.NativeControls.AdvancedPanel();
            this.messageareaIpConfig = new PFCoDIA.Components.GUI.NativeControls.MessageArea.MessageArea();
            this.advancedTooltipProxy = new PFCoDIA.Components.GUI.NativeControls.AdvancedTooltip.AdvancedTooltipProxy(this.components);
            this.panelGateway.SuspendLayout();
            this.panelSubnetMask.SuspendLayout();
            this.panelIpAddress.SuspendLayout();
            this.panelDhcp.SuspendLayout();
            this.panelIpConfigHeader.SuspendLayout();
            this.sectionAcd.BeginInit();
            this.sectionAcd.SuspendLayout();
            this.advancedPanel2.SuspendLayout();
            this.advancedPanel1.SuspendLayout();
            this.panelIpConfigState.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelGateway
            // 
            this.panelGateway.AutoSize = true;
            this.panelGateway.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
            this.panelGateway.Controls.Add(this.labelGateway);
            this.panelGateway.Controls.Add(this.textboxGatewayConf);
            this.panelGateway.Controls.Add(this.textboxGatewayAct);
            this.panelGateway.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelGateway.Location = new System.Drawing.Point(0, 136);
            this.panelGateway.Margin = new System.Windows.Forms.Padding(0, 0, 0, 16);
            this.panelGateway.Name = "panelGateway";
            this.panelGateway.Size = new System.Drawing.Size(430, 20);
            this.panelGateway.TabIndex = 5;
            // 
            // labelGateway
            // 
            this.advancedTooltipProxy.SetAdvancedTooltipClientDetected(this.labelGateway, true);
            this.labelGateway.AutoSize = true;
            this.labelGateway.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
            this.labelGateway.Ellipsis = PFCoDIA.Components.GUI.NativeControls.AdvancedLabelEllipsis.End;
            this.labelGateway.ForceSingleLine = true;
            this.labelGateway.Location = new System.Drawing.Point(0, 0);
            this.labelGateway.Name = "labelGateway";
            this.labelGateway.Size = new System.Drawing.Size(124, 3);
            this.labelGateway.TabIndex = 0;
            // 
            // textboxGatewayConf
            // 
            this.textboxGatewayConf.Dock = System.Windows.Forms.DockStyle.Top;
            this.textboxGatewayConf.Location = new System.Drawing.Point(280, 0);
            this.textboxGatewayConf.Margin = new System.Windows.Forms.Padding(280, 0, 0, 0);
            this.textboxGatewayConf.Name = "textboxGatewayConf";
            this.textboxGatewayConf.ReadOnly = true;
            this.textboxGatewayConf.Size = new System.Drawing.Size(150, 20);
            this.textboxGatewayConf.TabIndex = 2;
            // 
            // textboxGatewayAct
            // 
            this.textboxGatewayAct.Location = new System.Drawing.Point(128, 0);
            this.textboxGatewayAct.Name = "textboxGatewayAct";
            this.textboxGatewayAct.ReadOnly = true;
            this.textboxGatewayAct.Size = new System.Drawing.Size(144, 20);
            this.textboxGatewayAct.TabIndex = 1;
            // 
            // panelSubnetMask
            // 
            this.panelSubnetMask.AutoSize = true;
            this.panelSubnetMask.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
            this.panelSubnetMask.Controls.Add(this.labelSubnetMask);
            this.panelSubnetMask.Controls.Add(this.textboxSubnetMaskConf);
            this.panelSubnetMask.Controls.Add(this.textboxSubnetMaskAct);
            this.panelSubnetMask.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelSubnetMask.Location = new System.Drawing.Point(0, 108);
            this.panelSubnetMask.Margin = new System.Windows.Forms.Padding(0, 0, 0, 8);
            this.panelSubnetMask.Name = "panelSubnetMask";
            this.panelSubnetMask.Size = new System.Drawing.Size(430, 20);
            this.panelSubnetMask.TabIndex = 4;
            // 
            // labelSubnetMask
            // 
            this.advancedTooltipProxy.SetAdvancedTooltipClientDetected(this.labelSubnetMask, true);
            this.labelSubnetMask.AutoSize = true;
            this.labelSubnetMask.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
            this.labelSubnetMask.Ellipsis = PFCoDIA.Components.GUI.NativeControls.AdvancedLabelEllipsis.End;
            this.labelSubnetMask.ForceSingleLine = true;
            this.labelSubnetMask.Location = new System.Drawing.Point(0, 0);
            this.labelSubnetMask.Name = "labelSubnetMask";
            this.labelSubnetMask.Size = new System.Drawing.Size(124, 3);
            this.labelSubnetMask.TabIndex = 0;
            // 
            // textboxSubnetMaskConf
            // 
            this.textboxSubnetMaskConf.Dock = System.Windows.Forms.DockStyle.Top;
            this.textboxSubnetMaskConf.Location = new System.Drawing.Point(280, 0);
            this.textboxSubnetMaskConf.Margin = new System.Windows.Forms.Padding(280, 0, 0, 0);
            this.textboxSubnetMaskConf.Name = "textboxSubnetMaskConf";
            this.textboxSubnetMaskConf.ReadOnly = true;
            this.textboxSubnetMaskConf.Size = new System.Drawing.Size(150, 20);
            this.textboxSubnetMaskConf.TabIndex = 2;
            // 
            // textboxSubnetMaskAct
            // 
            this.textboxSubnetMaskAct.Location = new System.Drawing.Point(128, 0);
            this.textboxSubnetMaskAct.Name = "textboxSubnetMaskAct";
            this.textboxSubnetMaskAct.ReadOnly = true;
            this.textboxSubnetMaskAct.Size = new System.Drawing.Size(144, 20);
            this.textboxSubnetMaskAct.TabIndex = 1;
            // 
            // panelIpAddress
            // 
            this.panelIpAddress.AutoSize = true;
            this.panelIpAddress.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
            this.panelIpAddress.Controls.Add(this.labelIpAddress);
            this.panelIpAddress.Controls.Add(this.textboxIpAddressConf);
            this.panelIpAddress.Controls.Add(this.textboxIpAddressAct);
            this.panelIpAddress.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelIpAddress.Location = new System.Drawing.Point(0, 80);
            this.panelIpAddress.Margin = new System.Windows.Forms.Padding(0, 0, 0, 8);
            this.panelIpAddress.Name = "panelIpAddress";
            this.panelIpAddress.Size = new System.Drawing.Size(430, 20);
            this.panelIpAddress.TabIndex = 3;
            // 
            // labelIpAddress
            // 
            this.advancedTooltipProxy.SetAdvancedTooltipClientDetected(this.labelIpAddress, true);
            this.labelIpAddress.AutoSize = true;
            this.labelIpAddress.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
            this.labelIpAddress.Ellipsis = PFCoDIA.Components.GUI.NativeControls.AdvancedLabelEllipsis.End;
            this.labelIpAddress.ForceSingleLine = true;
            this.labelIpAddress.Location = new System.Drawing.Point(0, 0);
            this.labelIpAddress.Name = "labelIpAddress";
            this.labelIpAddress.Size = new System.Drawing.Size(124, 3);
            this.labelIpAddress.TabIndex = 0;
            // 
            // textboxIpAddressConf
            // 
            this.textboxIpAddressConf.Dock = System.Windows.Forms.DockStyle.Top;
            this.textboxIpAddressConf.Location = new System.Drawing.Point(280, 0);
            this.textboxIpAddressConf.Margin = new System.Windows.Forms.Padding(280, 0, 0, 0);
            this.textboxIpAddressConf.Name = "textboxIpAddressConf";
            this.textboxIpAddressConf.ReadOnly = true;
            this.textboxIpAddressConf.Size = new System.Drawing.Size(150, 20);
            this.textboxIpAddressConf.TabIndex = 2;
            // 
            // textboxIpAddressAct
            // 
            this.textboxIpAddressAct.Location = new System.Drawing.Point(128, 0);
            this.textboxIpAddressAct.Name = "textboxIpAddressAct";
            this.textboxIpAddressAct.ReadOnly = true;
            this.textboxIpAddressAct.Size = new System.Drawing.Size(144, 20);
            this.textboxIpAddressAct.TabIndex = 1;
            // 
            // panelDhcp
            // 
            this.panelDhcp.AutoSize = true;
            this.panelDhcp.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
            this.panelDhcp.Controls.Add(this.labelDhcp);
            this.panelDhcp.Controls.Add(this.textboxDhcpConf);
            this.panelDhcp.Controls.Add(this.textboxDhcpAct);
            this.panelDhcp.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelDhcp.Location = new System.Drawing.Point(0, 52);
            this.panelDhcp.Margin = new System.Windows.Forms.Padding(0, 0, 0, 8);
            this.panelDhcp.Name = "panelDhcp";
            this.panelDhcp.Size = new System.Drawing.Size(430, 20);
            this.panelDhcp.TabIndex = 2;
            // 
            // labelDhcp
            // 
            this.advancedTooltipProxy.SetAdvancedTooltipClientDetected(this.labelDhcp, true);
            this.labelDhcp.AutoSize = true;
            this.labelDhcp.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
            this.labelDhcp.Ellipsis = PFCoDIA.Components.GUI.NativeControls.AdvancedLabelEllipsis.End;
            this.labelDhcp.ForceSingleLine = true;
            this.labelDhcp.Location = new System.Drawing.Point(0, 0);
            this.labelDhcp.Name = "labelDhcp";
            this.labelDhcp.Size = new System.Drawing.Size(124, 3);
            this.labelDhcp.TabIndex = 0;
            // 
            // textboxDhcpConf
            // 
            this.textboxDhcpConf.Dock = System.Windows.Forms.DockStyle.Top;
            this.textboxDhcpConf.Location = new System.Drawing.Point(280, 0);
            this.textboxDhcpConf.Margin = new System.Windows.Forms.Padding(280, 0, 0, 0);
            this.textboxDhcpConf.Name = "textboxDhcpConf";
            this.textboxDhcpConf.ReadOnly = true;
            this.textboxDhcpConf.Size = new System.Drawing.Size(150, 20);
            this.textboxDhcpConf.TabIndex = 2;
            // 
            // textboxDhcpAct
            // 
            this.textboxDhcpAct.Location = new System.Drawing.Point(128, 0);
            this.textboxDhcpAct.Name = "textboxDhcpAct";
            this.textboxDhcpAct.ReadOnly = true;
            this.textboxDhcpAct.Size = new System.Drawing.Size(144, 20);
            this.textboxDhcpAct.TabIndex = 1;
            // 
            // panelIpConfigHeader
            // 
            this.panelIpConfigHeader.AutoSize = true;
            this.panelIpConfigHeader.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
            this.panelIpConfigHeader.Controls.Add(this.labelIpConfigHeaderConfigured);
            this.panelIpConfigHeader.Controls.Add(this.labelIpConfigHeaderInUse);
            this.panelIpConfigHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelIpConfigHeader.Location = new System.Drawing.Point(0, 28);
            this.panelIpConfigHeader.Margin = new System.Windows.Forms.Padding(0, 0, 0, 8);
            this.panelIpConfigHeader.Name = "panelIpConfigHeader";
            this.panelIpConfigHeader.Size = new System.Drawing.Size(430, 16);
            this.panelIpConfigHeader.TabIndex = 1;
            // 
            // labelIpConfigHeaderConfigured
            // 
            this.advancedTooltipProxy.SetAdvancedTooltipClientDetected(this.labelIpConfigHeaderConfigured, true);
            this.labelIpConfigHeaderConfigured.AutoSize = true;
            this.labelIpConfigHeaderConfigured.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
            this.labelIpConfigHeaderConfigured.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelIpConfigHeaderConfigured.Ellipsis = PFCoDIA.Components.GUI.NativeControls.AdvancedLabelEllipsis.End;
            this.labelIpConfigHeaderConfigured.ForceSingleLine = true;
            this.labelIpConfigHeaderConfigured.KeepOneLineOnAutoSize = true;
            this.labelIpConfigHeaderConfigured.Location = new System.Drawing.Point(280, 0);
            this.labelIpConfigHeaderConfigured.Margin = new System.Windows.Forms.Padding(280, 0, 0, 0);
            this.labelIpConfigHeaderConfigured.Name = "labelIpConfigHeaderConfigured";
            this.labelIpConfigHeaderConfigured.Size = new System.Drawing.Size(150, 16);
            this.labelIpConfigHeaderConfigured.TabIndex = 1;
            // 
            // labelIpConfigHeaderInUse
            // 
            this.advancedTooltipProxy.SetAdvancedTooltipClientDetected(this.labelIpConfigHeaderInUse, true);
            this.labelIpConfigHeaderInUse.AutoSize = true;
            this.labelIpConfigHeaderInUse.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
            this.labelIpConfigHeaderInUse.Ellipsis = PFCoDIA.Components.GUI.NativeControls.AdvancedLabelEllipsis.End;
            this.labelIpConfigHeaderInUse.ForceSingleLine = true;
            this.labelIpConfigHeaderInUse.KeepOneLineOnAutoSize = true;
            this.labelIpConfigHeaderInUse.Location = new System.Drawing.Point(128, 0);
            this.labelIpConfigHeaderInUse.Name = "labelIpConfigHeaderInUse";
            this.labelIpConfigHeaderInUse.Size = new System.Drawing.Size(144, 16);
            this.labelIpConfigHeaderInUse.TabIndex = 0;
            // 
            // textboxIpConfigState
            // 
            this.textboxIpConfigState.Dock = System.Windows.Forms.DockStyle.Top;
            this.textboxIpConfigState.Location = new System.Drawing.Point(128, 0);
            this.textboxIpConfigState.Margin = new System.Windows.Forms.Padding(128, 0, 0, 0);
            this.textboxIpConfigState.Name = "textboxIpConfigState";
            this.textboxIpConfigState.ReadOnly = true;
            this.textboxIpConfigState.Size = new System.Drawing.Size(302, 20);
            this.textboxIpConfigState.TabIndex = 1;
            // 
            // labelIpConfigState
            // 
            this.advancedTooltipProxy.SetAdvancedTooltipClientDetected(this.labelIpConfigState, true);
            this.labelIpConfigState.AutoSize = true;
            this.labelIpConfigState.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
            this.labelIpConfigState.Ellipsis = PFCoDIA.Components.GUI.NativeControls.AdvancedLabelEllipsis.End;
            this.labelIpConfigState.ForceSingleLine = true;
            this.labelIpConfigState.Location = new System.Drawing.Point(0, 0);
            this.labelIpConfigState.Name = "labelIpConfigState";
            this.labelIpConfigState.Size = new System.Drawing.Size(124, 3);
            this.labelIpConfigState.TabIndex = 0;
            // 
            // textboxAcdState
            // 
            this.textboxAcdState.Dock = System.Windows.Forms.DockStyle.Top;
            this.textboxAcdState.Location = new System.Drawing.Point(112, 0);
            this.textboxAcdState.Margin = new System.Windows.Forms.Padding(112, 0, 0, 0);
            this.textboxAcdState.Name = "textboxAcdState";
            this.textboxAcdState.ReadOnly = true;
            this.textboxAcdState.Size = new System.Drawing.Size(302, 20);
            this.textboxAcdState.TabIndex = 1;
            // 
            // labelAcdState
            // 
            this.advancedTooltipProxy.SetAdvancedTooltipClientDetected(this.labelAcdState, true);
            this.labelAcdState.AutoSize = true;
            this.labelAcdState.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
            this.labelAcdState.Ellipsis = PFCoDIA.Components.GUI.NativeControls.AdvancedLabelEllipsis.End;
            this.labelAcdState.ForceSingleLine = true;
            this.labelAcdState.Location = new System.Drawing.Point(0, 0);
            this.labelAcdState.Name = "labelAcdState";
            this.labelAcdState.Size = new System.Drawing.Size(108, 3);
            this.labelAcdState.TabIndex = 0;
            // 
            // textboxAcdConflict
            // 
            this.textboxAcdConflict.Dock = System.Windows.Forms.DockStyle.Top;
            this.textboxAcdConflict.Location = new System.Drawing.Point(112, 0);
            this.textboxAcdConflict.Margin = new System.Windows.Forms.Padding(112, 0, 0, 0);
            this.textboxAcdConflict.Name = "textboxAcdConflict";
            this.textboxAcdConflict.ReadOnly = true;
            this.textboxAcdConflict.Size = new System.Drawing.Size(302, 20);
            this.textboxAcdConflict.TabIndex = 1;
            // 
            // labelAcdConflict
            // 
            this.advancedTooltipProxy.SetAdvancedTooltipClientDetected(this.labelAcdConflict, true);
            this.labelAcdConflict.AutoSize = true;
            this.labelAcdConflict.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
            this.labelAcdConflict.Ellipsis = PFCoDIA.Components.GUI.NativeControls.AdvancedLabelEllipsis.End;
            this.labelAcdConflict.ForceSingleLine = true;
            this.labelAcdConflict.Location = new System.Drawing.Point(0, 0);
            this.labelAcdConflict.Name = "labelAcdConflict";
            this.labelAcdConflict.Size = new System.Drawing.Size(108, 3);
            this.labelAcdConflict.TabIndex = 0;
            // 
            // sectionAcd
            // 
            this.advancedTooltipProxy.SetAdvancedTooltipProxyDetected(this.sectionAcd, true);
            this.sectionAcd.AutoSize = true;
            this.sectionAcd.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
            this.sectionAcd.Controls.Add(this.advancedPanel2);
            this.sectionAcd.Controls.Add(this.advancedPanel1);
            this.sectionAcd.Dock = System.Windows.Forms.DockStyle.Top;
            this.sectionAcd.HeaderCaption.FontStyle = System.Drawing.FontStyle.Bold;
            this.sectionAcd.Location = new System.Drawing.Point(0, 172);
            this.sectionAcd.Name = "sectionAcd";
            this.sectionAcd.PaddingInner = new System.Windows.Forms.Padding(16, 16, 0, 16);
            this.sectionAcd.Size = new System.Drawing.Size(430, 82);
            this.sectionAcd.TabIndex = 6;
            // 
            // advancedPanel2
            // 
            this.advancedPanel2.AutoSize = true;
            this.advancedPanel2.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
            this.advancedPanel2.Controls.Add(this.labelAcdConflict);
            this.advancedPanel2.Controls.Add(this.textboxAcdConflict);
            this.advancedPanel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.advancedPanel2.Location = new System.Drawing.Point(16, 46);
            this.advancedPanel2.Name = "advancedPanel2";
            this.advancedPanel2.Size = new System.Drawing.Size(414, 20);
            this.advancedPanel2.TabIndex = 1;
            // 
            // advancedPanel1
            // 
            this.advancedPanel1.AutoSize = true;
            this.advancedPanel1.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
            this.advancedPanel1.Controls.Add(this.labelAcdState);
            this.advancedPanel1.Controls.Add(this.textboxAcdState);
            this.advancedPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.advancedPanel1.Location = new System.Drawing.Point(16, 18);
            this.advancedPanel1.Margin = new System.Windows.Forms.Padding(0, 0, 0, 8);
            this.advancedPanel1.Name = "advancedPanel1";
            this.advancedPanel1.Size = new System.Drawing.Size(414, 20);
            this.advancedPanel1.TabIndex = 0;
            // 
            // panelIpConfigState
            // 
            this.panelIpConfigState.AutoSize = true;
            this.panelIpConfigState.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
            this.panelIpConfigState.Controls.Add(this.labelIpConfigState);
            this.panelIpConfigState.Controls.Add(this.textboxIpConfigState);
            this.panelIpConfigState.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelIpConfigState.Location = new System.Drawing.Point(0, 0);
            this.panelIpConfigState.Margin = new System.Windows.Forms.Padding(0, 0, 0, 8);
            this.panelIpConfigState.Name = "panelIpConfigState";
            this.panelIpConfigState.Size = new System.Drawing.Size(430, 20);
            this.panelIpConfigState.TabIndex = 0;
            // 
            // messageareaIpConfig
            // 
            this.advancedTooltipProxy.SetAdvancedTooltipProxyDetected(this.messageareaIpConfig, true);
            this.messageareaIpConfig.AutoSize = true;
            this.messageareaIpConfig.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
            this.messageareaIpConfig.DefaultMessageLayout = PFCoDIA.Components.GUI.NativeControls.MessageArea.MessageLayout.FullWidthIcon;
            this.messageareaIpConfig.Dock = System.Windows.Forms.DockStyle.Top;
            this.messageareaIpConfig.Location = new System.Drawing.Point(0, 254);
            this.messageareaIpConfig.MessageSpacing = 8;
            this.messageareaIpConfig.Name = "messageareaIpConfig";
            this.messageareaIpConfig.Size = new System.Drawing.Size(430, 0);
            this.messageareaIpConfig.TabIndex = 7;
            // 
            // DeviceViewIpConfigTab
            // 
            this.advancedTooltipProxy.SetAdvancedTooltipClientDetected(this.advancedTooltipProxy, true);
            this.Controls.Add(this.messageareaIpConfig);
            this.Controls.Add(this.sectionAcd);
            this.Controls.Add(this.panelGateway);
            this.Controls.Add(this.panelSubnetMask);
            this.Controls.Add(this.panelIpAddress);
            this.Controls.Add(this.panelDhcp);
            this.Controls.Add(this.panelIpConfigHeader);
            this.Controls.Add(this.panelIpConfigState);
            this.Name = "DeviceViewIpConfigTab";
            this.Size = new System.Drawing.Size(430, 392);
            this.panelGateway.ResumeLayout(false);
            this.panelGateway.PerformLayout();
            this.panelSubnetMask.ResumeLayout(false);
            this.panelSubnetMask.PerformLayout();
            this.panelIpAddress.ResumeLayout(false);
            this.panelIpAddress.PerformLayout();
            this.panelDhcp.ResumeLayout(false);
            this.panelDhcp.PerformLayout();
            this.panelIpConfigHeader.ResumeLayout(false);
            this.panelIpConfigHeader.PerformLayout();
            this.sectionAcd.EndInit();
            this.sectionAcd.ResumeLayout(false);
            this.sectionAcd.PerformLayout();
            this.advancedPanel2.ResumeLayout(false);
            this.advancedPanel2.PerformLayout();
            this.advancedPanel1.ResumeLayout(false);
            this.advancedPanel1.PerformLayout();
            this.panelIpConfigState.ResumeLayout(false);
            this.panelIpConfigState.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public DeviceViewIpConfigTab()
        {
            // Must run first, because the captions below are assigned to labels that exist only
            // once this has created them.
            this.InitializeComponent();

            // Text
            this.labelIpConfigState.Text = MainForm.ResourceStrings.GetString("Lorvonor.Fields.IpConfigSource.Short");
            this.labelDhcp.Text = MainForm.ResourceStrings.GetString("Lorvonor.Fields.Dhcp");
            this.labelIpAddress.Text = MainForm.ResourceStrings.GetString("Lorvonor.Fields.IpAddress");
            this.labelSubnetMask.Text = MainForm.ResourceStrings.GetString("Lorvonor.Fields.SubnetMask");
            this.labelGateway.Text = MainForm.ResourceStrings.GetString("Lorvonor.Fields.DefaultGateway");
            // The section title is set through HeaderCaption, the same object whose font style
            // InitializeComponent makes bold.
            this.sectionAcd.HeaderCaption.Text = MainForm.ResourceStrings.GetString("DialogDeviceView.SectionAcd.Title");
            this.labelAcdState.Text = MainForm.ResourceStrings.GetString("Lorvonor.Fields.Acd.State");
            this.labelAcdConflict.Text = MainForm.ResourceStrings.GetString("Lorvonor.Fields.Acd.LastConflict");
            // Titles the two value columns: "in use" sits over the boxes at x 128 and "configured"
            // over those at x 280.
            this.labelIpConfigHeaderInUse.Text = MainForm.ResourceStrings.GetString("DialogDeviceView.ColumnCurrentlyUsed.Title");
            this.labelIpConfigHeaderConfigured.Text = MainForm.ResourceStrings.GetString("DialogDeviceView.ColumnConfigured.Title");
        }

        public void InitializeTooltipProxy(
            PFCoDIA.Components.GUI.NativeControls.AdvancedTooltip.ITooltipManager tooltipManager)
        {
            // Controls marked with SetAdvancedTooltipClientDetected or
            // SetAdvancedTooltipProxyDetected in InitializeComponent are set on this same proxy.
            this.advancedTooltipProxy.InitializeTooltipProxy(tooltipManager);
        }

        public void ReleaseTooltipProxy()
        {
            // Counterpart of InitializeTooltipProxy, forwarding the release to the same proxy.
            this.advancedTooltipProxy.ReleaseTooltipProxy();

        }
    }
}
