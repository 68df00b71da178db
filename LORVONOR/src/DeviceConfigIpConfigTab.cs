/*
 * A settings tab for IP configuration, stacked top to bottom: a DHCP radio group, a header row,
 * rows for IP address, subnet mask and gateway, an ACD radio group, and a message area. The
 * constructor builds the controls and then fills in their captions from resource strings. Tooltip
 * setup and release pass through to a tooltip proxy component, which lives in the designer
 * container and is disposed with it.
 */
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Xml.XPath;

using PFCoDIA.Components.GUI.NativeControls;
using PFCoDIA.Components.GUI.NativeControls.AdvancedTooltip;
using PFCoDIA.Components.GUI.NativeControls.MessageArea;
using PFCoDIA.Components.GUI.NativeControls.BaseControls;

namespace LORVONOR
{
	public class DeviceConfigIpConfigTab : ContainerUserControl, ITooltipProxy
	{
		public AdvancedPanel panelIpConfigHeader;
		public AdvancedPanel panelIpAddress;
		/// <summary>
		/// The read-only "Act" boxes sit at x=280, under the in-use header label, and the editable
		/// boxes sit at x=128, under the configured header label. A layout change has to keep these
		/// pairs aligned.
		/// </summary>
		public AdvancedTextBox textboxIpAddressAct;
		public AdvancedPanel panelSubnetMask;
		public AdvancedTextBox textboxSubnetMaskAct;
		public AdvancedPanel panelGateway;
		public AdvancedTextBox textboxGatewayAct;
		public AdvancedLabel labelIpConfigHeaderConfigured;
		AdvancedLabel labelIpConfigHeaderInUse;
		public RadioButtonGroup radiobuttongroupDhcp;
		public MessageArea messageareaIpConfig;
		public RadioButtonGroup radiobuttongroupAcd;
		public AdvancedLabel labelIpAddress;
		public AdvancedTextBox textboxGateway;
		public AdvancedLabel labelSubnetMask;
		public AdvancedTextBox textboxSubnetMask;
		public AdvancedTextBox textboxIpAddress;
		public AdvancedLabel labelGateway;
		/// <summary>
		/// Built with the components container, so disposing that container also disposes this
		/// proxy.
		/// </summary>
		private AdvancedTooltipProxy advancedTooltipProxy;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					// This also disposes the tooltip proxy registered in the container.
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.panelGateway = new PFCoDIA.Components.GUI.NativeControls.AdvancedPanel();
			this.textboxGateway = new PFCoDIA.Components.GUI.NativeControls.AdvancedTextBox();
			this.labelGateway = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
			this.textboxGatewayAct = new PFCoDIA.Components.GUI.NativeControls.AdvancedTextBox();
			this.panelSubnetMask = new PFCoDIA.Components.GUI.NativeControls.AdvancedPanel();
			this.labelSubnetMask = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
			this.textboxSubnetMask = new PFCoDIA.Components.GUI.NativeControls.AdvancedTextBox();
			this.textboxSubnetMaskAct = new PFCoDIA.Components.GUI.NativeControls.AdvancedTextBox();
			this.panelIpAddress = new PFCoDIA.Components.GUI.NativeControls.AdvancedPanel();
			this.labelIpAddress = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
			this.textboxIpAddress = new PFCoDIA.Components.GUI.NativeControls.AdvancedTextBox();
			this.textboxIpAddressAct = new PFCoDIA.Components.GUI.NativeControls.AdvancedTextBox();
			this.panelIpConfigHeader = new PFCoDIA.Components.GUI.NativeControls.AdvancedPanel();
			this.labelIpConfigHeaderConfigured = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
			this.labelIpConfigHeaderInUse = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
			this.radiobuttongroupDhcp = new PFCoDIA.Components.GUI.NativeControls.RadioButtonGroup();
			this.messageareaIpConfig = new PFCoDIA.Components.GUI.NativeControls.MessageArea.MessageArea();
			this.radiobuttongroupAcd = new PFCoDIA.Components.GUI.NativeControls.RadioButtonGroup();
			this.advancedTooltipProxy = new PFCoDIA.Components.GUI.NativeControls.AdvancedTooltip.AdvancedTooltipProxy(this.components);
			this.panelGateway.SuspendLayout();
			this.panelSubnetMask.SuspendLayout();
			this.panelIpAddress.SuspendLayout();
			this.panelIpConfigHeader.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.radiobuttongroupDhcp)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.radiobuttongroupAcd)).BeginInit();
			this.SuspendLayout();
			// 
			// panelGateway
			// 
			this.panelGateway.AutoSize = true;
			this.panelGateway.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Height;
			this.panelGateway.Controls.AddRange(new System.Windows.Forms.Control[] {
																					   this.labelGateway,
																					   this.textboxGateway,
																					   this.textboxGatewayAct});
			this.panelGateway.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelGateway.Location = new System.Drawing.Point(0, 118);
			this.panelGateway.Margin = new System.Windows.Forms.Padding(0, 0, 0, 16);
			this.panelGateway.Name = "panelGateway";
			this.panelGateway.Size = new System.Drawing.Size(430, 20);
			this.panelGateway.TabIndex = 4;
			this.advancedTooltipProxy.SetAdvancedTooltipClientDetected(this.labelGateway, true);
			this.labelGateway.AutoSize = true;
			this.labelGateway.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Height;
			this.labelGateway.Ellipsis = PFCoDIA.Components.GUI.NativeControls.AdvancedLabelEllipsis.EllipsisEnd;
			this.labelGateway.ForceSingleLine = true;
			this.labelGateway.Location = new System.Drawing.Point(0, 0);
			this.labelGateway.Name = "labelGateway";
			this.labelGateway.Size = new System.Drawing.Size(104, 3);
			this.labelGateway.TabIndex = 0;
			// 
			// textboxGateway
			// 
			this.textboxGateway.Location = new System.Drawing.Point(128, 0);
			this.textboxGateway.Name = "textboxGateway";
			this.textboxGateway.Size = new System.Drawing.Size(144, 20);
			this.textboxGateway.TabIndex = 1;
			// 
			// textboxGatewayAct
			// 
			this.textboxGatewayAct.Dock = System.Windows.Forms.DockStyle.Top;
			this.textboxGatewayAct.Location = new System.Drawing.Point(280, 0);
			this.textboxGatewayAct.Margin = new System.Windows.Forms.Padding(280, 0, 0, 0);
			this.textboxGatewayAct.Name = "textboxGatewayAct";
			this.textboxGatewayAct.ReadOnly = true;
			this.textboxGatewayAct.Size = new System.Drawing.Size(150, 20);
			this.textboxGatewayAct.TabIndex = 2;
			// 
			// panelSubnetMask
			// 
			this.panelSubnetMask.AutoSize = true;
			this.panelSubnetMask.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Height;
			this.panelSubnetMask.Controls.AddRange(new System.Windows.Forms.Control[] {
																						  this.labelSubnetMask,
																						  this.textboxSubnetMask,
																						  this.textboxSubnetMaskAct});
			this.panelSubnetMask.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelSubnetMask.Location = new System.Drawing.Point(0, 90);
			this.panelSubnetMask.Margin = new System.Windows.Forms.Padding(0, 0, 0, 8);
			this.panelSubnetMask.Name = "panelSubnetMask";
			this.panelSubnetMask.Size = new System.Drawing.Size(430, 20);
			this.panelSubnetMask.TabIndex = 3;
			this.advancedTooltipProxy.SetAdvancedTooltipClientDetected(this.labelSubnetMask, true);
			this.labelSubnetMask.AutoSize = true;
			this.labelSubnetMask.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Height;
			this.labelSubnetMask.Ellipsis = PFCoDIA.Components.GUI.NativeControls.AdvancedLabelEllipsis.EllipsisEnd;
			this.labelSubnetMask.ForceSingleLine = true;
			this.labelSubnetMask.Location = new System.Drawing.Point(0, 0);
			this.labelSubnetMask.Name = "labelSubnetMask";
			this.labelSubnetMask.Size = new System.Drawing.Size(104, 3);
			this.labelSubnetMask.TabIndex = 0;
			// 
			// textboxSubnetMask
			// 
			this.textboxSubnetMask.Location = new System.Drawing.Point(128, 0);
			this.textboxSubnetMask.Name = "textboxSubnetMask";
			this.textboxSubnetMask.Size = new System.Drawing.Size(144, 20);
			this.textboxSubnetMask.TabIndex = 1;
			// 
			// textboxSubnetMaskAct
			// 
			this.textboxSubnetMaskAct.Dock = System.Windows.Forms.DockStyle.Top;
			this.textboxSubnetMaskAct.Location = new System.Drawing.Point(280, 0);
			this.textboxSubnetMaskAct.Margin = new System.Windows.Forms.Padding(280, 0, 0, 0);
			this.textboxSubnetMaskAct.Name = "textboxSubnetMaskAct";
			this.textboxSubnetMaskAct.ReadOnly = true;
			this.textboxSubnetMaskAct.Size = new System.Drawing.Size(150, 20);
			this.textboxSubnetMaskAct.TabIndex = 2;
			// 
			// panelIpAddress
			// 
			this.panelIpAddress.AutoSize = true;
			this.panelIpAddress.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Height;
			this.panelIpAddress.Controls.AddRange(new System.Windows.Forms.Control[] {
																						 this.labelIpAddress,
																						 this.textboxIpAddress,
																						 this.textboxIpAddressAct});
			this.panelIpAddress.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelIpAddress.Location = new System.Drawing.Point(0, 62);
			this.panelIpAddress.Margin = new System.Windows.Forms.Padding(0, 0, 0, 8);
			this.panelIpAddress.Name = "panelIpAddress";
			this.panelIpAddress.Size = new System.Drawing.Size(430, 20);
			this.panelIpAddress.TabIndex = 2;
			this.advancedTooltipProxy.SetAdvancedTooltipClientDetected(this.labelIpAddress, true);
			this.labelIpAddress.AutoSize = true;
			this.labelIpAddress.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Height;
			this.labelIpAddress.Ellipsis = PFCoDIA.Components.GUI.NativeControls.AdvancedLabelEllipsis.EllipsisEnd;
			this.labelIpAddress.ForceSingleLine = true;
			this.labelIpAddress.Location = new System.Drawing.Point(0, 0);
			this.labelIpAddress.Name = "labelIpAddress";
			this.labelIpAddress.Size = new System.Drawing.Size(104, 3);
			this.labelIpAddress.TabIndex = 0;
			// 
			// textboxIpAddress
			// 
			this.textboxIpAddress.Location = new System.Drawing.Point(128, 0);
			this.textboxIpAddress.Name = "textboxIpAddress";
			this.textboxIpAddress.Size = new System.Drawing.Size(144, 20);
			this.textboxIpAddress.TabIndex = 1;
			// 
			// textboxIpAddressAct
			// 
			this.textboxIpAddressAct.Dock = System.Windows.Forms.DockStyle.Top;
			this.textboxIpAddressAct.Location = new System.Drawing.Point(280, 0);
			this.textboxIpAddressAct.Margin = new System.Windows.Forms.Padding(280, 0, 0, 0);
			this.textboxIpAddressAct.Name = "textboxIpAddressAct";
			this.textboxIpAddressAct.ReadOnly = true;
			this.textboxIpAddressAct.Size = new System.Drawing.Size(150, 20);
			this.textboxIpAddressAct.TabIndex = 2;
			// 
			// panelIpConfigHeader
			// 
			this.panelIpConfigHeader.AutoSize = true;
			this.panelIpConfigHeader.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Height;
			this.panelIpConfigHeader.Controls.AddRange(new System.Windows.Forms.Control[] {
																							  this.labelIpConfigHeaderConfigured,
																							  this.labelIpConfigHeaderInUse});
			this.panelIpConfigHeader.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelIpConfigHeader.Location = new System.Drawing.Point(0, 38);
			this.panelIpConfigHeader.Margin = new System.Windows.Forms.Padding(0, 0, 0, 8);
			this.panelIpConfigHeader.Name = "panelIpConfigHeader";
			this.panelIpConfigHeader.Size = new System.Drawing.Size(430, 16);
			this.panelIpConfigHeader.TabIndex = 1;
			this.advancedTooltipProxy.SetAdvancedTooltipClientDetected(this.labelIpConfigHeaderConfigured, true);
			this.labelIpConfigHeaderConfigured.AutoSize = true;
			this.labelIpConfigHeaderConfigured.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Height;
			this.labelIpConfigHeaderConfigured.Ellipsis = PFCoDIA.Components.GUI.NativeControls.AdvancedLabelEllipsis.EllipsisEnd;
			this.labelIpConfigHeaderConfigured.ForceSingleLine = true;
			this.labelIpConfigHeaderConfigured.KeepOneLineOnAutoSize = true;
			this.labelIpConfigHeaderConfigured.Location = new System.Drawing.Point(128, 0);
			this.labelIpConfigHeaderConfigured.Name = "labelIpConfigHeaderConfigured";
			this.labelIpConfigHeaderConfigured.Size = new System.Drawing.Size(144, 16);
			this.labelIpConfigHeaderConfigured.TabIndex = 0;
			this.advancedTooltipProxy.SetAdvancedTooltipClientDetected(this.labelIpConfigHeaderInUse, true);
			this.labelIpConfigHeaderInUse.AutoSize = true;
			this.labelIpConfigHeaderInUse.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Height;
			this.labelIpConfigHeaderInUse.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelIpConfigHeaderInUse.Ellipsis = PFCoDIA.Components.GUI.NativeControls.AdvancedLabelEllipsis.EllipsisEnd;
			this.labelIpConfigHeaderInUse.ForceSingleLine = true;
			this.labelIpConfigHeaderInUse.KeepOneLineOnAutoSize = true;
			this.labelIpConfigHeaderInUse.Location = new System.Drawing.Point(280, 0);
			this.labelIpConfigHeaderInUse.Margin = new System.Windows.Forms.Padding(280, 0, 0, 0);
			this.labelIpConfigHeaderInUse.Name = "labelIpConfigHeaderInUse";
			this.labelIpConfigHeaderInUse.Size = new System.Drawing.Size(150, 16);
			this.labelIpConfigHeaderInUse.TabIndex = 1;
			// 
			// radiobuttongroupDhcp
			// 
			this.advancedTooltipProxy.SetAdvancedTooltipProxyDetected(this.radiobuttongroupDhcp, true);
			this.radiobuttongroupDhcp.AutoSize = true;
			this.radiobuttongroupDhcp.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Height;
			this.radiobuttongroupDhcp.Dock = System.Windows.Forms.DockStyle.Top;
			this.radiobuttongroupDhcp.FrameStyle = PFCoDIA.Components.GUI.NativeControls.FrameStyle.Etched;
			this.radiobuttongroupDhcp.ItemSpacing = 8;
			this.radiobuttongroupDhcp.Location = new System.Drawing.Point(0, 0);
			this.radiobuttongroupDhcp.Margin = new System.Windows.Forms.Padding(0, 0, 0, 16);
			this.radiobuttongroupDhcp.Name = "radiobuttongroupDhcp";
			this.radiobuttongroupDhcp.PaddingInner = new System.Windows.Forms.Padding(8);
			this.radiobuttongroupDhcp.Size = new System.Drawing.Size(430, 22);
			this.radiobuttongroupDhcp.TabIndex = 0;
			// 
			// messageareaIpConfig
			// 
			this.advancedTooltipProxy.SetAdvancedTooltipProxyDetected(this.messageareaIpConfig, true);
			this.messageareaIpConfig.AutoSize = true;
			this.messageareaIpConfig.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Height;
			this.messageareaIpConfig.DefaultMessageLayout = PFCoDIA.Components.GUI.NativeControls.MessageArea.MessageLayout.Prefix;
			this.messageareaIpConfig.Dock = System.Windows.Forms.DockStyle.Top;
			this.messageareaIpConfig.Location = new System.Drawing.Point(0, 192);
			this.messageareaIpConfig.MessageSpacing = 8;
			this.messageareaIpConfig.Name = "messageareaIpConfig";
			this.messageareaIpConfig.Size = new System.Drawing.Size(430, 0);
			this.messageareaIpConfig.TabIndex = 6;
			// 
			// radiobuttongroupAcd
			// 
			this.advancedTooltipProxy.SetAdvancedTooltipProxyDetected(this.radiobuttongroupAcd, true);
			this.radiobuttongroupAcd.AutoSize = true;
			this.radiobuttongroupAcd.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Height;
			this.radiobuttongroupAcd.Dock = System.Windows.Forms.DockStyle.Top;
			this.radiobuttongroupAcd.FrameStyle = PFCoDIA.Components.GUI.NativeControls.FrameStyle.Etched;
			this.radiobuttongroupAcd.ItemSpacing = 8;
			this.radiobuttongroupAcd.Location = new System.Drawing.Point(0, 154);
			this.radiobuttongroupAcd.Margin = new System.Windows.Forms.Padding(0, 0, 0, 16);
			this.radiobuttongroupAcd.Name = "radiobuttongroupAcd";
			this.radiobuttongroupAcd.PaddingInner = new System.Windows.Forms.Padding(8);
			this.radiobuttongroupAcd.Size = new System.Drawing.Size(430, 22);
			this.radiobuttongroupAcd.TabIndex = 5;
			// 
			// DeviceConfigIpConfigTab
			// 
			this.advancedTooltipProxy.SetAdvancedTooltipClientDetected(this.advancedTooltipProxy, true);
			this.Controls.Add(this.messageareaIpConfig);
			this.Controls.Add(this.radiobuttongroupAcd);
			this.Controls.Add(this.panelGateway);
			this.Controls.Add(this.panelSubnetMask);
			this.Controls.Add(this.panelIpAddress);
			this.Controls.Add(this.panelIpConfigHeader);
			this.Controls.Add(this.radiobuttongroupDhcp);
			this.Name = "DeviceConfigIpConfigTab";
			this.Size = new System.Drawing.Size(430, 248);
			this.panelGateway.ResumeLayout(false);
			this.panelGateway.PerformLayout();
			this.panelSubnetMask.ResumeLayout(false);
			this.panelSubnetMask.PerformLayout();
			this.panelIpAddress.ResumeLayout(false);
			this.panelIpAddress.PerformLayout();
			this.panelIpConfigHeader.ResumeLayout(false);
			this.panelIpConfigHeader.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.radiobuttongroupDhcp)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.radiobuttongroupAcd)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// The captions are assigned after InitializeComponent because the labels and groups only
		/// exist once it has run.
		/// </summary>
		public DeviceConfigIpConfigTab()
		{
			//
			// Required for Windows.Forms Class Composition Designer support
			//
			InitializeComponent();

			// Translations are set up here instead of in the designer
			labelIpAddress.Text					= MainForm.ResourceStrings.GetString("Lorvonor.Fields.IpAddress");
			labelSubnetMask.Text				= MainForm.ResourceStrings.GetString("Lorvonor.Fields.SubnetMask");
			labelGateway.Text					= MainForm.ResourceStrings.GetString("Lorvonor.Fields.DefaultGateway");
			labelIpConfigHeaderInUse.Text		= MainForm.ResourceStrings.GetString("DialogDeviceView.ColumnCurrentlyUsed.Title");
			labelIpConfigHeaderConfigured.Text	= MainForm.ResourceStrings.GetString("DialogDeviceView.ColumnConfigured.Title");
			radiobuttongroupAcd.Text			= MainForm.ResourceStrings.GetString("DialogDeviceView.SectionAcd.Title");
			radiobuttongroupDhcp.Text			= MainForm.ResourceStrings.GetString("DialogDeviceConfig.SectionDhcp.Title");
		}

		public void InitializeTooltipProxy(ITooltipManager tooltipManager)
		{
			// The proxy needs a manager before it can serve tooltips for the controls marked as
			// detected during layout.
			advancedTooltipProxy.InitializeTooltipProxy(tooltipManager);
		}

		public void ReleaseTooltipProxy()
		{
			// Pairs with InitializeTooltipProxy and gives up the manager set there.
			advancedTooltipProxy.ReleaseTooltipProxy();
		}
	}
}
