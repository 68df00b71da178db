using PFCoDIA.Components.GUI.NativeControls.AdvancedTabControl;
using PFCoDIA.Components.GUI.NativeControls.MessageArea;
using PFCoDIA.Components.GUI.NativeControls.AdvancedTooltip;
using PFCoDIA.Components.GUI.NativeControls;
using PFCoDIA.Components.GUI.NativeControls.BaseControls;

namespace LORVONOR
{
	partial class DeviceConfigDialog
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
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.tabcontrolDeviceConfig = new PFCoDIA.Components.GUI.NativeControls.AdvancedTabControl.AdvancedTabControl();
			this.tabpageGeneral = new PFCoDIA.Components.GUI.NativeControls.AdvancedTabControl.AdvancedTabPage();
			this.messageareaGeneral = new PFCoDIA.Components.GUI.NativeControls.MessageArea.MessageArea();
			this.panelTag = new PFCoDIA.Components.GUI.NativeControls.AdvancedPanel();
			this.textboxTag = new PFCoDIA.Components.GUI.NativeControls.AdvancedTextBox();
			this.labelTag = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
			this.tabpageDns = new PFCoDIA.Components.GUI.NativeControls.AdvancedTabControl.AdvancedTabPage();
			this.messageareaDns = new PFCoDIA.Components.GUI.NativeControls.MessageArea.MessageArea();
			this.panelDnsHostname = new PFCoDIA.Components.GUI.NativeControls.AdvancedPanel();
			this.labelDnsHostname = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
			this.textboxDnsHostnameConf = new PFCoDIA.Components.GUI.NativeControls.AdvancedTextBox();
			this.textboxDnsHostnameAct = new PFCoDIA.Components.GUI.NativeControls.AdvancedTextBox();
			this.panelDnsDefaultDomain = new PFCoDIA.Components.GUI.NativeControls.AdvancedPanel();
			this.labelDnsDefaultDomain = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
			this.textboxDnsDefaultDomainConf = new PFCoDIA.Components.GUI.NativeControls.AdvancedTextBox();
			this.textboxDnsDefaultDomainAct = new PFCoDIA.Components.GUI.NativeControls.AdvancedTextBox();
			this.panelDnsServer2 = new PFCoDIA.Components.GUI.NativeControls.AdvancedPanel();
			this.labelDnsServer2 = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
			this.textboxDnsServer2Conf = new PFCoDIA.Components.GUI.NativeControls.AdvancedTextBox();
			this.textboxDnsServer2Act = new PFCoDIA.Components.GUI.NativeControls.AdvancedTextBox();
			this.panelDnsServer1 = new PFCoDIA.Components.GUI.NativeControls.AdvancedPanel();
			this.labelDnsServer1 = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
			this.textboxDnsServer1Conf = new PFCoDIA.Components.GUI.NativeControls.AdvancedTextBox();
			this.textboxDnsServer1Act = new PFCoDIA.Components.GUI.NativeControls.AdvancedTextBox();
			this.panelDnsHeader = new PFCoDIA.Components.GUI.NativeControls.AdvancedPanel();
			this.labelDnsHeaderConfigured = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
			this.labelDnsHeaderInUse = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOk = new System.Windows.Forms.Button();
			this.advancedTooltip = new PFCoDIA.Components.GUI.NativeControls.AdvancedTooltip.AdvancedTooltip(this.components);
			((System.ComponentModel.ISupportInitialize)(this.tabcontrolDeviceConfig)).BeginInit();
			this.tabcontrolDeviceConfig.SuspendLayout();
			this.tabpageGeneral.SuspendLayout();
			this.panelTag.SuspendLayout();
			this.tabpageDns.SuspendLayout();
			this.panelDnsHostname.SuspendLayout();
			this.panelDnsDefaultDomain.SuspendLayout();
			this.panelDnsServer2.SuspendLayout();
			this.panelDnsServer1.SuspendLayout();
			this.panelDnsHeader.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabcontrolDeviceConfig
			// 
			this.advancedTooltip.SetAdvancedTooltipClientDetected(this.tabcontrolDeviceConfig, true);
			this.tabcontrolDeviceConfig.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tabcontrolDeviceConfig.Controls.Add(this.tabpageGeneral);
			this.tabcontrolDeviceConfig.Controls.Add(this.tabpageDns);
			this.tabcontrolDeviceConfig.Location = new System.Drawing.Point(4, 4);
			this.tabcontrolDeviceConfig.Name = "tabcontrolDeviceConfig";
			this.tabcontrolDeviceConfig.ShowMenuButton = true;
			this.tabcontrolDeviceConfig.Size = new System.Drawing.Size(476, 521);
			this.tabcontrolDeviceConfig.TabIndex = 0;
			this.tabcontrolDeviceConfig.TabPageBorder = true;
			// 
			// tabpageGeneral
			// 
			this.tabpageGeneral.Controls.Add(this.messageareaGeneral);
			this.tabpageGeneral.Controls.Add(this.panelTag);
			this.tabpageGeneral.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabpageGeneral.Location = new System.Drawing.Point(2, 23);
			this.tabpageGeneral.Name = "tabpageGeneral";
			this.tabpageGeneral.Padding = new System.Windows.Forms.Padding(8, 16, 8, 8);
			this.tabpageGeneral.Size = new System.Drawing.Size(471, 495);
			this.tabpageGeneral.TabIndex = 0;
			// 
			// messageareaGeneral
			// 
			this.advancedTooltip.SetAdvancedTooltipProxyDetected(this.messageareaGeneral, true);
			this.messageareaGeneral.AutoSize = true;
			this.messageareaGeneral.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.messageareaGeneral.DefaultMessageLayout = PFCoDIA.Components.GUI.NativeControls.MessageArea.MessageLayout.Default;
			this.messageareaGeneral.Dock = System.Windows.Forms.DockStyle.Top;
			this.messageareaGeneral.Location = new System.Drawing.Point(8, 52);
			this.messageareaGeneral.MessageSpacing = 8;
			this.messageareaGeneral.Name = "messageareaGeneral";
			this.messageareaGeneral.Size = new System.Drawing.Size(455, 0);
			this.messageareaGeneral.TabIndex = 1;
			// 
			// panelTag
			// 
			this.panelTag.AutoSize = true;
			this.panelTag.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.panelTag.Controls.Add(this.textboxTag);
			this.panelTag.Controls.Add(this.labelTag);
			this.panelTag.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelTag.Location = new System.Drawing.Point(8, 16);
			this.panelTag.Margin = new System.Windows.Forms.Padding(0, 0, 0, 16);
			this.panelTag.Name = "panelTag";
			this.panelTag.Size = new System.Drawing.Size(455, 20);
			this.panelTag.TabIndex = 0;
			// 
			// textboxTag
			// 
			this.textboxTag.Dock = System.Windows.Forms.DockStyle.Top;
			this.textboxTag.Location = new System.Drawing.Point(140, 0);
			this.textboxTag.Margin = new System.Windows.Forms.Padding(140, 0, 0, 0);
			this.textboxTag.Name = "textboxTag";
			this.textboxTag.Size = new System.Drawing.Size(315, 20);
			this.textboxTag.TabIndex = 1;
			// 
			// labelTag
			// 
			this.advancedTooltip.SetAdvancedTooltipClientDetected(this.labelTag, true);
			this.labelTag.AutoSize = true;
			this.labelTag.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.labelTag.Ellipsis = PFCoDIA.Components.GUI.NativeControls.AdvancedLabelEllipsis.End;
			this.labelTag.ForceSingleLine = true;
			this.labelTag.Location = new System.Drawing.Point(0, 0);
			this.labelTag.Name = "labelTag";
			this.labelTag.Size = new System.Drawing.Size(136, 3);
			this.labelTag.TabIndex = 0;
			// 
			// tabpageDns
			// 
			this.tabpageDns.Controls.Add(this.messageareaDns);
			this.tabpageDns.Controls.Add(this.panelDnsHostname);
			this.tabpageDns.Controls.Add(this.panelDnsDefaultDomain);
			this.tabpageDns.Controls.Add(this.panelDnsServer2);
			this.tabpageDns.Controls.Add(this.panelDnsServer1);
			this.tabpageDns.Controls.Add(this.panelDnsHeader);
			this.tabpageDns.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabpageDns.Location = new System.Drawing.Point(2, 23);
			this.tabpageDns.Name = "tabpageDns";
			this.tabpageDns.Padding = new System.Windows.Forms.Padding(8, 16, 8, 8);
			this.tabpageDns.Size = new System.Drawing.Size(471, 495);
			this.tabpageDns.TabIndex = 1;
			// 
			// messageareaDns
			// 
			this.advancedTooltip.SetAdvancedTooltipProxyDetected(this.messageareaDns, true);
			this.messageareaDns.AutoSize = true;
			this.messageareaDns.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.messageareaDns.DefaultMessageLayout = PFCoDIA.Components.GUI.NativeControls.MessageArea.MessageLayout.Default;
			this.messageareaDns.Dock = System.Windows.Forms.DockStyle.Top;
			this.messageareaDns.Location = new System.Drawing.Point(8, 168);
			this.messageareaDns.MessageSpacing = 8;
			this.messageareaDns.Name = "messageareaDns";
			this.messageareaDns.Size = new System.Drawing.Size(455, 0);
			this.messageareaDns.TabIndex = 5;
			// 
			// panelDnsHostname
			// 
			this.panelDnsHostname.AutoSize = true;
			this.panelDnsHostname.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.panelDnsHostname.Controls.Add(this.labelDnsHostname);
			this.panelDnsHostname.Controls.Add(this.textboxDnsHostnameConf);
			this.panelDnsHostname.Controls.Add(this.textboxDnsHostnameAct);
			this.panelDnsHostname.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelDnsHostname.Location = new System.Drawing.Point(8, 132);
			this.panelDnsHostname.Margin = new System.Windows.Forms.Padding(0, 0, 0, 16);
			this.panelDnsHostname.Name = "panelDnsHostname";
			this.panelDnsHostname.Size = new System.Drawing.Size(455, 20);
			this.panelDnsHostname.TabIndex = 4;
			// 
			// labelDnsHostname
			// 
			this.advancedTooltip.SetAdvancedTooltipClientDetected(this.labelDnsHostname, true);
			this.labelDnsHostname.AutoSize = true;
			this.labelDnsHostname.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.labelDnsHostname.Ellipsis = PFCoDIA.Components.GUI.NativeControls.AdvancedLabelEllipsis.End;
			this.labelDnsHostname.ForceSingleLine = true;
			this.labelDnsHostname.Location = new System.Drawing.Point(0, 0);
			this.labelDnsHostname.Name = "labelDnsHostname";
			this.labelDnsHostname.Size = new System.Drawing.Size(100, 3);
			this.labelDnsHostname.TabIndex = 0;
			// 
			// textboxDnsHostnameConf
			// 
			this.textboxDnsHostnameConf.Location = new System.Drawing.Point(104, 0);
			this.textboxDnsHostnameConf.Name = "textboxDnsHostnameConf";
			this.textboxDnsHostnameConf.Size = new System.Drawing.Size(168, 20);
			this.textboxDnsHostnameConf.TabIndex = 1;
			// 
			// textboxDnsHostnameAct
			// 
			this.textboxDnsHostnameAct.Dock = System.Windows.Forms.DockStyle.Top;
			this.textboxDnsHostnameAct.Location = new System.Drawing.Point(280, 0);
			this.textboxDnsHostnameAct.Margin = new System.Windows.Forms.Padding(280, 0, 0, 0);
			this.textboxDnsHostnameAct.Name = "textboxDnsHostnameAct";
			this.textboxDnsHostnameAct.ReadOnly = true;
			this.textboxDnsHostnameAct.Size = new System.Drawing.Size(175, 20);
			this.textboxDnsHostnameAct.TabIndex = 2;
			// 
			// panelDnsDefaultDomain
			// 
			this.panelDnsDefaultDomain.AutoSize = true;
			this.panelDnsDefaultDomain.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.panelDnsDefaultDomain.Controls.Add(this.labelDnsDefaultDomain);
			this.panelDnsDefaultDomain.Controls.Add(this.textboxDnsDefaultDomainConf);
			this.panelDnsDefaultDomain.Controls.Add(this.textboxDnsDefaultDomainAct);
			this.panelDnsDefaultDomain.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelDnsDefaultDomain.Location = new System.Drawing.Point(8, 96);
			this.panelDnsDefaultDomain.Margin = new System.Windows.Forms.Padding(0, 0, 0, 16);
			this.panelDnsDefaultDomain.Name = "panelDnsDefaultDomain";
			this.panelDnsDefaultDomain.Size = new System.Drawing.Size(455, 20);
			this.panelDnsDefaultDomain.TabIndex = 3;
			// 
			// labelDnsDefaultDomain
			// 
			this.advancedTooltip.SetAdvancedTooltipClientDetected(this.labelDnsDefaultDomain, true);
			this.labelDnsDefaultDomain.AutoSize = true;
			this.labelDnsDefaultDomain.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.labelDnsDefaultDomain.Ellipsis = PFCoDIA.Components.GUI.NativeControls.AdvancedLabelEllipsis.End;
			this.labelDnsDefaultDomain.ForceSingleLine = true;
			this.labelDnsDefaultDomain.Location = new System.Drawing.Point(0, 0);
			this.labelDnsDefaultDomain.Name = "labelDnsDefaultDomain";
			this.labelDnsDefaultDomain.Size = new System.Drawing.Size(100, 3);
			this.labelDnsDefaultDomain.TabIndex = 0;
			// 
			// textboxDnsDefaultDomainConf
			// 
			this.textboxDnsDefaultDomainConf.Location = new System.Drawing.Point(104, 0);
			this.textboxDnsDefaultDomainConf.Name = "textboxDnsDefaultDomainConf";
			this.textboxDnsDefaultDomainConf.Size = new System.Drawing.Size(168, 20);
			this.textboxDnsDefaultDomainConf.TabIndex = 1;
			// 
			// textboxDnsDefaultDomainAct
			// 
			this.textboxDnsDefaultDomainAct.Dock = System.Windows.Forms.DockStyle.Top;
			this.textboxDnsDefaultDomainAct.Location = new System.Drawing.Point(280, 0);
			this.textboxDnsDefaultDomainAct.Margin = new System.Windows.Forms.Padding(280, 0, 0, 0);
			this.textboxDnsDefaultDomainAct.Name = "textboxDnsDefaultDomainAct";
			this.textboxDnsDefaultDomainAct.ReadOnly = true;
			this.textboxDnsDefaultDomainAct.Size = new System.Drawing.Size(175, 20);
			this.textboxDnsDefaultDomainAct.TabIndex = 2;
			// 
			// panelDnsServer2
			// 
			this.panelDnsServer2.AutoSize = true;
			this.panelDnsServer2.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.panelDnsServer2.Controls.Add(this.labelDnsServer2);
			this.panelDnsServer2.Controls.Add(this.textboxDnsServer2Conf);
			this.panelDnsServer2.Controls.Add(this.textboxDnsServer2Act);
			this.panelDnsServer2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelDnsServer2.Location = new System.Drawing.Point(8, 68);
			this.panelDnsServer2.Margin = new System.Windows.Forms.Padding(0, 0, 0, 8);
			this.panelDnsServer2.Name = "panelDnsServer2";
			this.panelDnsServer2.Size = new System.Drawing.Size(455, 20);
			this.panelDnsServer2.TabIndex = 2;
			// 
			// labelDnsServer2
			// 
			this.advancedTooltip.SetAdvancedTooltipClientDetected(this.labelDnsServer2, true);
			this.labelDnsServer2.AutoSize = true;
			this.labelDnsServer2.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.labelDnsServer2.Ellipsis = PFCoDIA.Components.GUI.NativeControls.AdvancedLabelEllipsis.End;
			this.labelDnsServer2.ForceSingleLine = true;
			this.labelDnsServer2.Location = new System.Drawing.Point(0, 0);
			this.labelDnsServer2.Name = "labelDnsServer2";
			this.labelDnsServer2.Size = new System.Drawing.Size(100, 3);
			this.labelDnsServer2.TabIndex = 0;
			// 
			// textboxDnsServer2Conf
			// 
			this.textboxDnsServer2Conf.Location = new System.Drawing.Point(104, 0);
			this.textboxDnsServer2Conf.Name = "textboxDnsServer2Conf";
			this.textboxDnsServer2Conf.Size = new System.Drawing.Size(168, 20);
			this.textboxDnsServer2Conf.TabIndex = 1;
			// 
			// textboxDnsServer2Act
			// 
			this.textboxDnsServer2Act.Dock = System.Windows.Forms.DockStyle.Top;
			this.textboxDnsServer2Act.Location = new System.Drawing.Point(280, 0);
			this.textboxDnsServer2Act.Margin = new System.Windows.Forms.Padding(280, 0, 0, 0);
			this.textboxDnsServer2Act.Name = "textboxDnsServer2Act";
			this.textboxDnsServer2Act.ReadOnly = true;
			this.textboxDnsServer2Act.Size = new System.Drawing.Size(175, 20);
			this.textboxDnsServer2Act.TabIndex = 2;
			// 
			// panelDnsServer1
			// 
			this.panelDnsServer1.AutoSize = true;
			this.panelDnsServer1.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.panelDnsServer1.Controls.Add(this.labelDnsServer1);
			this.panelDnsServer1.Controls.Add(this.textboxDnsServer1Conf);
			this.panelDnsServer1.Controls.Add(this.textboxDnsServer1Act);
			this.panelDnsServer1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelDnsServer1.Location = new System.Drawing.Point(8, 40);
			this.panelDnsServer1.Margin = new System.Windows.Forms.Padding(0, 0, 0, 8);
			this.panelDnsServer1.Name = "panelDnsServer1";
			this.panelDnsServer1.Size = new System.Drawing.Size(455, 20);
			this.panelDnsServer1.TabIndex = 1;
			// 
			// labelDnsServer1
			// 
			this.advancedTooltip.SetAdvancedTooltipClientDetected(this.labelDnsServer1, true);
			this.labelDnsServer1.AutoSize = true;
			this.labelDnsServer1.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.labelDnsServer1.Ellipsis = PFCoDIA.Components.GUI.NativeControls.AdvancedLabelEllipsis.End;
			this.labelDnsServer1.ForceSingleLine = true;
			this.labelDnsServer1.Location = new System.Drawing.Point(0, 0);
			this.labelDnsServer1.Name = "labelDnsServer1";
			this.labelDnsServer1.Size = new System.Drawing.Size(100, 3);
			this.labelDnsServer1.TabIndex = 0;
			// 
			// textboxDnsServer1Conf
			// 
			this.textboxDnsServer1Conf.Location = new System.Drawing.Point(104, 0);
			this.textboxDnsServer1Conf.Name = "textboxDnsServer1Conf";
			this.textboxDnsServer1Conf.Size = new System.Drawing.Size(168, 20);
			this.textboxDnsServer1Conf.TabIndex = 1;
			// 
			// textboxDnsServer1Act
			// 
			this.textboxDnsServer1Act.Dock = System.Windows.Forms.DockStyle.Top;
			this.textboxDnsServer1Act.Location = new System.Drawing.Point(280, 0);
			this.textboxDnsServer1Act.Margin = new System.Windows.Forms.Padding(280, 0, 0, 0);
			this.textboxDnsServer1Act.Name = "textboxDnsServer1Act";
			this.textboxDnsServer1Act.ReadOnly = true;
			this.textboxDnsServer1Act.Size = new System.Drawing.Size(175, 20);
			this.textboxDnsServer1Act.TabIndex = 2;
			// 
			// panelDnsHeader
			// 
			this.panelDnsHeader.AutoSize = true;
			this.panelDnsHeader.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.panelDnsHeader.Controls.Add(this.labelDnsHeaderConfigured);
			this.panelDnsHeader.Controls.Add(this.labelDnsHeaderInUse);
			this.panelDnsHeader.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelDnsHeader.Location = new System.Drawing.Point(8, 16);
			this.panelDnsHeader.Margin = new System.Windows.Forms.Padding(0, 0, 0, 8);
			this.panelDnsHeader.Name = "panelDnsHeader";
			this.panelDnsHeader.Size = new System.Drawing.Size(455, 16);
			this.panelDnsHeader.TabIndex = 0;
			// 
			// labelDnsHeaderConfigured
			// 
			this.advancedTooltip.SetAdvancedTooltipClientDetected(this.labelDnsHeaderConfigured, true);
			this.labelDnsHeaderConfigured.AutoSize = true;
			this.labelDnsHeaderConfigured.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.labelDnsHeaderConfigured.Ellipsis = PFCoDIA.Components.GUI.NativeControls.AdvancedLabelEllipsis.End;
			this.labelDnsHeaderConfigured.ForceSingleLine = true;
			this.labelDnsHeaderConfigured.KeepOneLineOnAutoSize = true;
			this.labelDnsHeaderConfigured.Location = new System.Drawing.Point(104, 0);
			this.labelDnsHeaderConfigured.Name = "labelDnsHeaderConfigured";
			this.labelDnsHeaderConfigured.Size = new System.Drawing.Size(168, 16);
			this.labelDnsHeaderConfigured.TabIndex = 0;
			// 
			// labelDnsHeaderInUse
			// 
			this.advancedTooltip.SetAdvancedTooltipClientDetected(this.labelDnsHeaderInUse, true);
			this.labelDnsHeaderInUse.AutoSize = true;
			this.labelDnsHeaderInUse.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.labelDnsHeaderInUse.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelDnsHeaderInUse.Ellipsis = PFCoDIA.Components.GUI.NativeControls.AdvancedLabelEllipsis.End;
			this.labelDnsHeaderInUse.ForceSingleLine = true;
			this.labelDnsHeaderInUse.KeepOneLineOnAutoSize = true;
			this.labelDnsHeaderInUse.Location = new System.Drawing.Point(280, 0);
			this.labelDnsHeaderInUse.Margin = new System.Windows.Forms.Padding(280, 0, 0, 0);
			this.labelDnsHeaderInUse.Name = "labelDnsHeaderInUse";
			this.labelDnsHeaderInUse.Size = new System.Drawing.Size(175, 16);
			this.labelDnsHeaderInUse.TabIndex = 1;
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(404, 533);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 2;
			// 
			// buttonOk
			// 
			this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonOk.Location = new System.Drawing.Point(316, 533);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new System.Drawing.Size(75, 23);
			this.buttonOk.TabIndex = 1;
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// advancedTooltip
			// 
			this.advancedTooltip.SetAdvancedTooltipClientDetected(this.advancedTooltip, true);
			this.advancedTooltip.VisibilityTime = ((uint)(5000u));
			// 
			// DeviceConfigDialog
			// 
			this.AcceptButton = this.buttonOk;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(484, 562);
			this.Controls.Add(this.buttonOk);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.tabcontrolDeviceConfig);
			this.MinimizeBox = false;
			this.Name = "DeviceConfigDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			((System.ComponentModel.ISupportInitialize)(this.tabcontrolDeviceConfig)).EndInit();
			this.tabcontrolDeviceConfig.ResumeLayout(false);
			this.tabpageGeneral.ResumeLayout(false);
			this.tabpageGeneral.PerformLayout();
			this.panelTag.ResumeLayout(false);
			this.panelTag.PerformLayout();
			this.tabpageDns.ResumeLayout(false);
			this.tabpageDns.PerformLayout();
			this.panelDnsHostname.ResumeLayout(false);
			this.panelDnsHostname.PerformLayout();
			this.panelDnsDefaultDomain.ResumeLayout(false);
			this.panelDnsDefaultDomain.PerformLayout();
			this.panelDnsServer2.ResumeLayout(false);
			this.panelDnsServer2.PerformLayout();
			this.panelDnsServer1.ResumeLayout(false);
			this.panelDnsServer1.PerformLayout();
			this.panelDnsHeader.ResumeLayout(false);
			this.panelDnsHeader.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion
		private AdvancedLabel labelTag;
		private AdvancedTextBox textboxTag;
		private AdvancedTabPage tabpageGeneral;
		private AdvancedTabPage tabpageDns;
		private AdvancedPanel panelDnsHeader;
		private AdvancedPanel panelDnsServer2;
		private AdvancedPanel panelDnsDefaultDomain;
		private AdvancedPanel panelDnsHostname;
		private AdvancedLabel labelDnsHeaderInUse;
		private AdvancedLabel labelDnsServer1;
		private AdvancedLabel labelDnsServer2;
		private AdvancedLabel labelDnsDefaultDomain;
		private AdvancedLabel labelDnsHostname;
		private AdvancedTextBox textboxDnsServer1Act;
		private AdvancedTextBox textboxDnsServer1Conf;
		private AdvancedTextBox textboxDnsServer2Conf;
		private AdvancedTextBox textboxDnsServer2Act;
		private AdvancedTextBox textboxDnsDefaultDomainConf;
		private AdvancedTextBox textboxDnsDefaultDomainAct;
		private AdvancedTextBox textboxDnsHostnameConf;
		private AdvancedTextBox textboxDnsHostnameAct;
		private AdvancedPanel panelDnsServer1;
		private AdvancedLabel labelDnsHeaderConfigured;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOk;
		private AdvancedTabControl tabcontrolDeviceConfig;
		private AdvancedPanel panelTag;
		private MessageArea messageareaGeneral;
		private MessageArea messageareaDns;
		private AdvancedTooltip advancedTooltip;
	}
}
