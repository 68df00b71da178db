using System.Drawing;
namespace LORVONOR
{
	public class DeviceViewEthernetInterfaceTab : PFCoDIA.Components.GUI.NativeControls.BaseControls.ContainerUserControl, PFCoDIA.Components.GUI.NativeControls.AdvancedTooltip.ITooltipProxy
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		#region Component Designer generated code
		
		public PFCoDIA.Components.GUI.NativeControls.AdvancedTextBox textboxMacAddress;
		private PFCoDIA.Components.GUI.NativeControls.AdvancedLabel labelMacAddress;
		public PFCoDIA.Components.GUI.NativeControls.AdvancedTabControl.AdvancedTabControl tabControlInterface;
		public PFCoDIA.Components.GUI.NativeControls.AdvancedTabControl.AdvancedTabPage tabpageInterfaceParams;
		public PFCoDIA.Components.GUI.NativeControls.AdvancedTextBox textboxAutoNegState;
		private PFCoDIA.Components.GUI.NativeControls.AdvancedLabel labelAutoNegState;
		private PFCoDIA.Components.GUI.NativeControls.AdvancedLabel labelDuplex;
		private PFCoDIA.Components.GUI.NativeControls.AdvancedLabel labelSpeed;
		private PFCoDIA.Components.GUI.NativeControls.AdvancedLabel labelInterfaceHeaderConfigured;
		private PFCoDIA.Components.GUI.NativeControls.AdvancedLabel labelInterfaceHeaderInUse;
		public PFCoDIA.Components.GUI.NativeControls.AdvancedPanel panelDuplex;
		public PFCoDIA.Components.GUI.NativeControls.AdvancedTextBox textboxDuplexConf;
		public PFCoDIA.Components.GUI.NativeControls.AdvancedTextBox textboxDuplexAct;
		public PFCoDIA.Components.GUI.NativeControls.AdvancedPanel panelSpeed;
		public PFCoDIA.Components.GUI.NativeControls.AdvancedTextBox textboxSpeedConf;
		public PFCoDIA.Components.GUI.NativeControls.AdvancedTextBox textboxSpeedAct;
		public PFCoDIA.Components.GUI.NativeControls.AdvancedPanel panelInterfaceHeader;
		public PFCoDIA.Components.GUI.NativeControls.AdvancedPanel panelAutoNegState;
		private PFCoDIA.Components.GUI.NativeControls.AdvancedPanel panelMacAddress;
		private PFCoDIA.Components.GUI.NativeControls.AdvancedPanel panelInterfaceStatus;
		private PFCoDIA.Components.GUI.NativeControls.AdvancedLabel labelInterfaceStatus;
		public PFCoDIA.Components.GUI.NativeControls.AdvancedTextBox textboxInterfaceStatus;
		public PFCoDIA.Components.GUI.NativeControls.AdvancedTextBox textboxInterfaceDescription;
		private PFCoDIA.Components.GUI.NativeControls.AdvancedLabel labelInterfaceDescription;
		public PFCoDIA.Components.GUI.NativeControls.AdvancedPanel panelInterfaceDescription;
		public PFCoDIA.Components.GUI.NativeControls.AdvancedPanel panelLinkState;
		public PFCoDIA.Components.GUI.NativeControls.AdvancedTextBox textboxLinkState;
		private PFCoDIA.Components.GUI.NativeControls.AdvancedLabel labelLinkState;

		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.textboxMacAddress = new PFCoDIA.Components.GUI.NativeControls.AdvancedTextBox();
			this.labelMacAddress = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
			this.tabControlInterface = new PFCoDIA.Components.GUI.NativeControls.AdvancedTabControl.AdvancedTabControl();
			this.tabpageInterfaceParams = new PFCoDIA.Components.GUI.NativeControls.AdvancedTabControl.AdvancedTabPage();
			this.panelSpeed = new PFCoDIA.Components.GUI.NativeControls.AdvancedPanel();
			this.labelSpeed = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
			this.textboxSpeedConf = new PFCoDIA.Components.GUI.NativeControls.AdvancedTextBox();
			this.textboxSpeedAct = new PFCoDIA.Components.GUI.NativeControls.AdvancedTextBox();
			this.panelDuplex = new PFCoDIA.Components.GUI.NativeControls.AdvancedPanel();
			this.labelDuplex = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
			this.textboxDuplexConf = new PFCoDIA.Components.GUI.NativeControls.AdvancedTextBox();
			this.textboxDuplexAct = new PFCoDIA.Components.GUI.NativeControls.AdvancedTextBox();
			this.panelInterfaceHeader = new PFCoDIA.Components.GUI.NativeControls.AdvancedPanel();
			this.labelInterfaceHeaderConfigured = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
			this.labelInterfaceHeaderInUse = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
			this.panelAutoNegState = new PFCoDIA.Components.GUI.NativeControls.AdvancedPanel();
			this.textboxAutoNegState = new PFCoDIA.Components.GUI.NativeControls.AdvancedTextBox();
			this.labelAutoNegState = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
			this.panelLinkState = new PFCoDIA.Components.GUI.NativeControls.AdvancedPanel();
			this.textboxLinkState = new PFCoDIA.Components.GUI.NativeControls.AdvancedTextBox();
			this.labelLinkState = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
			this.panelMacAddress = new PFCoDIA.Components.GUI.NativeControls.AdvancedPanel();
			this.panelInterfaceStatus = new PFCoDIA.Components.GUI.NativeControls.AdvancedPanel();
			this.textboxInterfaceStatus = new PFCoDIA.Components.GUI.NativeControls.AdvancedTextBox();
			this.labelInterfaceStatus = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
			this.panelInterfaceDescription = new PFCoDIA.Components.GUI.NativeControls.AdvancedPanel();
			this.textboxInterfaceDescription = new PFCoDIA.Components.GUI.NativeControls.AdvancedTextBox();
			this.labelInterfaceDescription = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
			this.advancedTooltipProxy = new PFCoDIA.Components.GUI.NativeControls.AdvancedTooltip.AdvancedTooltipProxy(this.components);
			((System.ComponentModel.ISupportInitialize)(this.tabControlInterface)).BeginInit();
			this.tabControlInterface.SuspendLayout();
			this.tabpageInterfaceParams.SuspendLayout();
			this.panelSpeed.SuspendLayout();
			this.panelDuplex.SuspendLayout();
			this.panelInterfaceHeader.SuspendLayout();
			this.panelAutoNegState.SuspendLayout();
			this.panelLinkState.SuspendLayout();
			this.panelMacAddress.SuspendLayout();
			this.panelInterfaceStatus.SuspendLayout();
			this.panelInterfaceDescription.SuspendLayout();
			this.SuspendLayout();
			// 
			// textboxMacAddress
			// 
			this.textboxMacAddress.Dock = System.Windows.Forms.DockStyle.Top;
			this.textboxMacAddress.Location = new System.Drawing.Point(140, 0);
			this.textboxMacAddress.Margin = new System.Windows.Forms.Padding(140, 0, 0, 0);
			this.textboxMacAddress.Name = "textboxMacAddress";
			this.textboxMacAddress.ReadOnly = true;
			this.textboxMacAddress.Size = new System.Drawing.Size(442, 20);
			this.textboxMacAddress.TabIndex = 1;
			// 
			// labelMacAddress
			// 
			this.advancedTooltipProxy.SetAdvancedTooltipClientDetected(this.labelMacAddress, true);
			this.labelMacAddress.AutoSize = true;
			this.labelMacAddress.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Horizontal;
			this.labelMacAddress.Ellipsis = PFCoDIA.Components.GUI.NativeControls.AdvancedLabelEllipsis.Dots;
			this.labelMacAddress.ForceSingleLine = true;
			this.labelMacAddress.Location = new System.Drawing.Point(0, 0);
			this.labelMacAddress.Name = "labelMacAddress";
			this.labelMacAddress.Size = new System.Drawing.Size(136, 3);
			this.labelMacAddress.TabIndex = 0;
			// 
			// tabControlInterface
			// 
			this.advancedTooltipProxy.SetAdvancedTooltipClientDetected(this.tabControlInterface, true);
			this.tabControlInterface.Controls.Add(this.tabpageInterfaceParams);
			this.tabControlInterface.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControlInterface.Location = new System.Drawing.Point(0, 102);
			this.tabControlInterface.Name = "tabControlInterface";
			this.tabControlInterface.Size = new System.Drawing.Size(582, 500);
			this.tabControlInterface.TabIndex = 3;
			this.tabControlInterface.TabPageBorder = true;
			// 
			// tabpageInterfaceParams
			// 
			this.tabpageInterfaceParams.Controls.Add(this.panelSpeed);
			this.tabpageInterfaceParams.Controls.Add(this.panelDuplex);
			this.tabpageInterfaceParams.Controls.Add(this.panelInterfaceHeader);
			this.tabpageInterfaceParams.Controls.Add(this.panelAutoNegState);
			this.tabpageInterfaceParams.Controls.Add(this.panelLinkState);
			this.tabpageInterfaceParams.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabpageInterfaceParams.Location = new System.Drawing.Point(2, 23);
			this.tabpageInterfaceParams.Name = "tabpageInterfaceParams";
			this.tabpageInterfaceParams.Padding = new System.Windows.Forms.Padding(8, 16, 8, 0);
			this.tabpageInterfaceParams.Size = new System.Drawing.Size(577, 474);
			this.tabpageInterfaceParams.TabIndex = 0;
			// 
			// panelSpeed
			// 
			this.panelSpeed.AutoSize = true;
			this.panelSpeed.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Horizontal;
			this.panelSpeed.Controls.Add(this.labelSpeed);
			this.panelSpeed.Controls.Add(this.textboxSpeedConf);
			this.panelSpeed.Controls.Add(this.textboxSpeedAct);
			this.panelSpeed.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelSpeed.Location = new System.Drawing.Point(8, 132);
			this.panelSpeed.Margin = new System.Windows.Forms.Padding(0, 0, 0, 16);
			this.panelSpeed.Name = "panelSpeed";
			this.panelSpeed.Size = new System.Drawing.Size(561, 20);
			this.panelSpeed.TabIndex = 4;
			// 
			// labelSpeed
			// 
			this.advancedTooltipProxy.SetAdvancedTooltipClientDetected(this.labelSpeed, true);
			this.labelSpeed.AutoSize = true;
			this.labelSpeed.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Horizontal;
			this.labelSpeed.Ellipsis = PFCoDIA.Components.GUI.NativeControls.AdvancedLabelEllipsis.Dots;
			this.labelSpeed.ForceSingleLine = true;
			this.labelSpeed.Location = new System.Drawing.Point(0, 0);
			this.labelSpeed.Name = "labelSpeed";
			this.labelSpeed.Size = new System.Drawing.Size(124, 3);
			this.labelSpeed.TabIndex = 0;
			// 
			// textboxSpeedConf
			// 
			this.textboxSpeedConf.Dock = System.Windows.Forms.DockStyle.Top;
			this.textboxSpeedConf.Location = new System.Drawing.Point(280, 0);
			this.textboxSpeedConf.Margin = new System.Windows.Forms.Padding(280, 0, 0, 0);
			this.textboxSpeedConf.Name = "textboxSpeedConf";
			this.textboxSpeedConf.ReadOnly = true;
			this.textboxSpeedConf.Size = new System.Drawing.Size(281, 20);
			this.textboxSpeedConf.TabIndex = 2;
			// 
			// textboxSpeedAct
			// 
			this.textboxSpeedAct.Location = new System.Drawing.Point(128, 0);
			this.textboxSpeedAct.Name = "textboxSpeedAct";
			this.textboxSpeedAct.ReadOnly = true;
			this.textboxSpeedAct.Size = new System.Drawing.Size(144, 20);
			this.textboxSpeedAct.TabIndex = 1;
			// 
			// panelDuplex
			// 
			this.panelDuplex.AutoSize = true;
			this.panelDuplex.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Horizontal;
			this.panelDuplex.Controls.Add(this.labelDuplex);
			this.panelDuplex.Controls.Add(this.textboxDuplexConf);
			this.panelDuplex.Controls.Add(this.textboxDuplexAct);
			this.panelDuplex.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelDuplex.Location = new System.Drawing.Point(8, 104);
			this.panelDuplex.Margin = new System.Windows.Forms.Padding(0, 0, 0, 8);
			this.panelDuplex.Name = "panelDuplex";
			this.panelDuplex.Size = new System.Drawing.Size(561, 20);
			this.panelDuplex.TabIndex = 3;
			// 
			// labelDuplex
			// 
			this.advancedTooltipProxy.SetAdvancedTooltipClientDetected(this.labelDuplex, true);
			this.labelDuplex.AutoSize = true;
			this.labelDuplex.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Horizontal;
			this.labelDuplex.Ellipsis = PFCoDIA.Components.GUI.NativeControls.AdvancedLabelEllipsis.Dots;
			this.labelDuplex.ForceSingleLine = true;
			this.labelDuplex.Location = new System.Drawing.Point(0, 0);
			this.labelDuplex.Name = "labelDuplex";
			this.labelDuplex.Size = new System.Drawing.Size(124, 3);
			this.labelDuplex.TabIndex = 0;
			// 
			// textboxDuplexConf
			// 
			this.textboxDuplexConf.Dock = System.Windows.Forms.DockStyle.Top;
			this.textboxDuplexConf.Location = new System.Drawing.Point(280, 0);
			this.textboxDuplexConf.Margin = new System.Windows.Forms.Padding(280, 0, 0, 0);
			this.textboxDuplexConf.Name = "textboxDuplexConf";
			this.textboxDuplexConf.ReadOnly = true;
			this.textboxDuplexConf.Size = new System.Drawing.Size(281, 20);
			this.textboxDuplexConf.TabIndex = 2;
			// 
			// textboxDuplexAct
			// 
			this.textboxDuplexAct.Location = new System.Drawing.Point(128, 0);
			this.textboxDuplexAct.Name = "textboxDuplexAct";
			this.textboxDuplexAct.ReadOnly = true;
			this.textboxDuplexAct.Size = new System.Drawing.Size(144, 20);
			this.textboxDuplexAct.TabIndex = 1;
			// 
			// panelInterfaceHeader
			// 
			this.panelInterfaceHeader.AutoSize = true;
			this.panelInterfaceHeader.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Horizontal;
			this.panelInterfaceHeader.Controls.Add(this.labelInterfaceHeaderConfigured);
			this.panelInterfaceHeader.Controls.Add(this.labelInterfaceHeaderInUse);
			this.panelInterfaceHeader.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelInterfaceHeader.Location = new System.Drawing.Point(8, 80);
			this.panelInterfaceHeader.Margin = new System.Windows.Forms.Padding(0, 0, 0, 8);
			this.panelInterfaceHeader.Name = "panelInterfaceHeader";
			this.panelInterfaceHeader.Size = new System.Drawing.Size(561, 16);
			this.panelInterfaceHeader.TabIndex = 2;
			// 
			// labelInterfaceHeaderConfigured
			// 
			this.advancedTooltipProxy.SetAdvancedTooltipClientDetected(this.labelInterfaceHeaderConfigured, true);
			this.labelInterfaceHeaderConfigured.AutoSize = true;
			this.labelInterfaceHeaderConfigured.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Horizontal;
			this.labelInterfaceHeaderConfigured.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelInterfaceHeaderConfigured.Ellipsis = PFCoDIA.Components.GUI.NativeControls.AdvancedLabelEllipsis.Dots;
			this.labelInterfaceHeaderConfigured.ForceSingleLine = true;
			this.labelInterfaceHeaderConfigured.KeepOneLineOnAutoSize = true;
			this.labelInterfaceHeaderConfigured.Location = new System.Drawing.Point(280, 0);
			this.labelInterfaceHeaderConfigured.Margin = new System.Windows.Forms.Padding(280, 0, 0, 0);
			this.labelInterfaceHeaderConfigured.Name = "labelInterfaceHeaderConfigured";
			this.labelInterfaceHeaderConfigured.Size = new System.Drawing.Size(281, 16);
			this.labelInterfaceHeaderConfigured.TabIndex = 1;
			// 
			// labelInterfaceHeaderInUse
			// 
			this.advancedTooltipProxy.SetAdvancedTooltipClientDetected(this.labelInterfaceHeaderInUse, true);
			this.labelInterfaceHeaderInUse.AutoSize = true;
			this.labelInterfaceHeaderInUse.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Horizontal;
			this.labelInterfaceHeaderInUse.Ellipsis = PFCoDIA.Components.GUI.NativeControls.AdvancedLabelEllipsis.Dots;
			this.labelInterfaceHeaderInUse.ForceSingleLine = true;
			this.labelInterfaceHeaderInUse.KeepOneLineOnAutoSize = true;
			this.labelInterfaceHeaderInUse.Location = new System.Drawing.Point(128, 0);
			this.labelInterfaceHeaderInUse.Name = "labelInterfaceHeaderInUse";
			this.labelInterfaceHeaderInUse.Size = new System.Drawing.Size(144, 16);
			this.labelInterfaceHeaderInUse.TabIndex = 0;
			// 
			// panelAutoNegState
			// 
			this.panelAutoNegState.AutoSize = true;
			this.panelAutoNegState.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Horizontal;
			this.panelAutoNegState.Controls.Add(this.textboxAutoNegState);
			this.panelAutoNegState.Controls.Add(this.labelAutoNegState);
			this.panelAutoNegState.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelAutoNegState.Location = new System.Drawing.Point(8, 44);
			this.panelAutoNegState.Margin = new System.Windows.Forms.Padding(0, 0, 0, 16);
			this.panelAutoNegState.Name = "panelAutoNegState";
			this.panelAutoNegState.Size = new System.Drawing.Size(561, 20);
			this.panelAutoNegState.TabIndex = 1;
			// 
			// textboxAutoNegState
			// 
			this.textboxAutoNegState.Dock = System.Windows.Forms.DockStyle.Top;
			this.textboxAutoNegState.Location = new System.Drawing.Point(128, 0);
			this.textboxAutoNegState.Margin = new System.Windows.Forms.Padding(128, 0, 0, 0);
			this.textboxAutoNegState.Name = "textboxAutoNegState";
			this.textboxAutoNegState.ReadOnly = true;
			this.textboxAutoNegState.Size = new System.Drawing.Size(433, 20);
			this.textboxAutoNegState.TabIndex = 1;
			// 
			// labelAutoNegState
			// 
			this.advancedTooltipProxy.SetAdvancedTooltipClientDetected(this.labelAutoNegState, true);
			this.labelAutoNegState.AutoSize = true;
			this.labelAutoNegState.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Horizontal;
			this.labelAutoNegState.Ellipsis = PFCoDIA.Components.GUI.NativeControls.AdvancedLabelEllipsis.Dots;
			this.labelAutoNegState.ForceSingleLine = true;
			this.labelAutoNegState.Location = new System.Drawing.Point(0, 0);
			this.labelAutoNegState.Name = "labelAutoNegState";
			this.labelAutoNegState.Size = new System.Drawing.Size(124, 3);
			this.labelAutoNegState.TabIndex = 0;
			// 
			// panelLinkState
			// 
			this.panelLinkState.AutoSize = true;
			this.panelLinkState.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Horizontal;
			this.panelLinkState.Controls.Add(this.textboxLinkState);
			this.panelLinkState.Controls.Add(this.labelLinkState);
			this.panelLinkState.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelLinkState.Location = new System.Drawing.Point(8, 16);
			this.panelLinkState.Margin = new System.Windows.Forms.Padding(0, 0, 0, 8);
			this.panelLinkState.Name = "panelLinkState";
			this.panelLinkState.Size = new System.Drawing.Size(561, 20);
			this.panelLinkState.TabIndex = 0;
			// 
			// textboxLinkState
			// 
			this.textboxLinkState.Dock = System.Windows.Forms.DockStyle.Top;
			this.textboxLinkState.Location = new System.Drawing.Point(128, 0);
			this.textboxLinkState.Margin = new System.Windows.Forms.Padding(128, 0, 0, 0);
			this.textboxLinkState.Name = "textboxLinkState";
			this.textboxLinkState.ReadOnly = true;
			this.textboxLinkState.Size = new System.Drawing.Size(433, 20);
			this.textboxLinkState.TabIndex = 1;
			// 
			// labelLinkState
			// 
			this.advancedTooltipProxy.SetAdvancedTooltipClientDetected(this.labelLinkState, true);
			this.labelLinkState.AutoSize = true;
			this.labelLinkState.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Horizontal;
			this.labelLinkState.Ellipsis = PFCoDIA.Components.GUI.NativeControls.AdvancedLabelEllipsis.Dots;
			this.labelLinkState.ForceSingleLine = true;
			this.labelLinkState.Location = new System.Drawing.Point(0, 0);
			this.labelLinkState.Name = "labelLinkState";
			this.labelLinkState.Size = new System.Drawing.Size(124, 3);
			this.labelLinkState.TabIndex = 0;
			// 
			// panelMacAddress
			// 
			this.panelMacAddress.AutoSize = true;
			this.panelMacAddress.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Horizontal;
			this.panelMacAddress.Controls.Add(this.labelMacAddress);
			this.panelMacAddress.Controls.Add(this.textboxMacAddress);
			this.panelMacAddress.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelMacAddress.Location = new System.Drawing.Point(0, 0);
			this.panelMacAddress.Margin = new System.Windows.Forms.Padding(0, 0, 0, 8);
			this.panelMacAddress.Name = "panelMacAddress";
			this.panelMacAddress.Size = new System.Drawing.Size(582, 20);
			this.panelMacAddress.TabIndex = 0;
			// 
			// panelInterfaceStatus
			// 
			this.panelInterfaceStatus.Controls.Add(this.textboxInterfaceStatus);
			this.panelInterfaceStatus.Controls.Add(this.labelInterfaceStatus);
			this.panelInterfaceStatus.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelInterfaceStatus.Location = new System.Drawing.Point(0, 61);
			this.panelInterfaceStatus.Margin = new System.Windows.Forms.Padding(0, 0, 0, 16);
			this.panelInterfaceStatus.Name = "panelInterfaceStatus";
			this.panelInterfaceStatus.Size = new System.Drawing.Size(582, 25);
			this.panelInterfaceStatus.TabIndex = 2;
			// 
			// textboxInterfaceStatus
			// 
			this.textboxInterfaceStatus.Dock = System.Windows.Forms.DockStyle.Top;
			this.textboxInterfaceStatus.Location = new System.Drawing.Point(140, 0);
			this.textboxInterfaceStatus.Margin = new System.Windows.Forms.Padding(140, 0, 0, 0);
			this.textboxInterfaceStatus.Name = "textboxInterfaceStatus";
			this.textboxInterfaceStatus.ReadOnly = true;
			this.textboxInterfaceStatus.Size = new System.Drawing.Size(442, 20);
			this.textboxInterfaceStatus.TabIndex = 1;
			// 
			// labelInterfaceStatus
			// 
			this.advancedTooltipProxy.SetAdvancedTooltipClientDetected(this.labelInterfaceStatus, true);
			this.labelInterfaceStatus.AutoSize = true;
			this.labelInterfaceStatus.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Horizontal;
			this.labelInterfaceStatus.Location = new System.Drawing.Point(0, 0);
			this.labelInterfaceStatus.Name = "labelInterfaceStatus";
			this.labelInterfaceStatus.Size = new System.Drawing.Size(136, 3);
			this.labelInterfaceStatus.TabIndex = 0;
			// 
			// panelInterfaceDescription
			// 
			this.panelInterfaceDescription.Controls.Add(this.textboxInterfaceDescription);
			this.panelInterfaceDescription.Controls.Add(this.labelInterfaceDescription);
			this.panelInterfaceDescription.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelInterfaceDescription.Location = new System.Drawing.Point(0, 28);
			this.panelInterfaceDescription.Margin = new System.Windows.Forms.Padding(0, 0, 0, 8);
			this.panelInterfaceDescription.Name = "panelInterfaceDescription";
			this.panelInterfaceDescription.Size = new System.Drawing.Size(582, 25);
			this.panelInterfaceDescription.TabIndex = 1;
			// 
			// textboxInterfaceDescription
			// 
			this.textboxInterfaceDescription.Dock = System.Windows.Forms.DockStyle.Top;
			this.textboxInterfaceDescription.Location = new System.Drawing.Point(140, 0);
			this.textboxInterfaceDescription.Margin = new System.Windows.Forms.Padding(140, 0, 0, 0);
			this.textboxInterfaceDescription.Name = "textboxInterfaceDescription";
			this.textboxInterfaceDescription.ReadOnly = true;
			this.textboxInterfaceDescription.Size = new System.Drawing.Size(442, 20);
			this.textboxInterfaceDescription.TabIndex = 1;
			// 
			// labelInterfaceDescription
			// 
			this.advancedTooltipProxy.SetAdvancedTooltipClientDetected(this.labelInterfaceDescription, true);
			this.labelInterfaceDescription.AutoSize = true;
			this.labelInterfaceDescription.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Horizontal;
			this.labelInterfaceDescription.Location = new System.Drawing.Point(0, 0);
			this.labelInterfaceDescription.Name = "labelInterfaceDescription";
			this.labelInterfaceDescription.Size = new System.Drawing.Size(136, 3);
			this.labelInterfaceDescription.TabIndex = 0;
			// 
			// advancedTooltipProxy
			// 
			this.advancedTooltipProxy.SetAdvancedTooltipClientDetected(this.advancedTooltipProxy, true);
			// 
			// DeviceViewEthernetInterfaceTab
			// 
			this.Controls.Add(this.tabControlInterface);
			this.Controls.Add(this.panelInterfaceStatus);
			this.Controls.Add(this.panelInterfaceDescription);
			this.Controls.Add(this.panelMacAddress);
			this.Name = "DeviceViewEthernetInterfaceTab";
			this.Size = new System.Drawing.Size(582, 602);
			((System.ComponentModel.ISupportInitialize)(this.tabControlInterface)).EndInit();
			this.tabControlInterface.ResumeLayout(false);
			this.tabpageInterfaceParams.ResumeLayout(false);
			this.tabpageInterfaceParams.PerformLayout();
			this.panelSpeed.ResumeLayout(false);
			this.panelSpeed.PerformLayout();
			this.panelDuplex.ResumeLayout(false);
			this.panelDuplex.PerformLayout();
			this.panelInterfaceHeader.ResumeLayout(false);
			this.panelInterfaceHeader.PerformLayout();
			this.panelAutoNegState.ResumeLayout(false);
			this.panelAutoNegState.PerformLayout();
			this.panelLinkState.ResumeLayout(false);
			this.panelLinkState.PerformLayout();
			this.panelMacAddress.ResumeLayout(false);
			this.panelMacAddress.PerformLayout();
			this.panelInterfaceStatus.ResumeLayout(false);
			this.panelInterfaceStatus.PerformLayout();
			this.panelInterfaceDescription.ResumeLayout(false);
			this.panelInterfaceDescription.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		
		#endregion
		public DeviceViewEthernetInterfaceTab()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();

			labelMacAddress.Text = MainForm.ResourceStrings.GetString("Lorvonor.Fields.MacAddress");
			labelInterfaceDescription.Text = MainForm.ResourceStrings.GetString("Lorvonor.Fields.InterfaceDescription");
			labelInterfaceStatus.Text = MainForm.ResourceStrings.GetString("Lorvonor.Fields.InterfaceState");
			this.tabpageInterfaceParams.Text = MainForm.ResourceStrings.GetString("DialogDeviceView.Tabs.InterfaceEthernetTab.Caption");
			labelLinkState.Text = MainForm.ResourceStrings.GetString("Lorvonor.Fields.LinkState");
			labelAutoNegState.Text = MainForm.ResourceStrings.GetString("Lorvonor.Fields.AutoNegotiation");
			labelDuplex.Text = MainForm.ResourceStrings.GetString("Lorvonor.Fields.Duplex");
			labelSpeed.Text = MainForm.ResourceStrings.GetString("Lorvonor.Fields.Speed");
			labelInterfaceHeaderInUse.Text = MainForm.ResourceStrings.GetString("DialogDeviceView.ColumnCurrentlyUsed.Title");
			labelInterfaceHeaderConfigured.Text = MainForm.ResourceStrings.GetString("DialogDeviceView.ColumnConfigured.Title");

		}
		private PFCoDIA.Components.GUI.NativeControls.AdvancedTooltip.AdvancedTooltipProxy advancedTooltipProxy;
		public void InitializeTooltipProxy(PFCoDIA.Components.GUI.NativeControls.AdvancedTooltip.ITooltipManager tooltipManager)
		{
			this.advancedTooltipProxy.InitializeTooltipProxy(tooltipManager);
		}

		public void ReleaseTooltipProxy()
		{
			this.advancedTooltipProxy.ReleaseTooltipProxy();
		}
	}
}
