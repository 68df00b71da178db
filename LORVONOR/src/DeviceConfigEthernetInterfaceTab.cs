/*
 * A WinForms user control that shows an Ethernet interface's MAC address and description, an
 * interface-state drop-down, and a tab page holding an autonegotiation radio group plus speed and
 * duplex rows. Each of those two rows pairs a configured-value combo box with a read-only text box
 * for the value in use. The constructor builds the controls, then sets captions from
 * MainForm.ResourceStrings. Most controls are public fields, and this class sets no values in
 * them, only captions. Tooltips work only between InitializeTooltipProxy and ReleaseTooltipProxy.
 */
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

using PFCoDIA.Components.GUI;
using PFCoDIA.Components.GUI.NativeControls;

namespace LORVONOR
{
	/// <summary>
	/// Summary description for DeviceConfigEthernetInterfaceTab.
	/// </summary>
	public class DeviceConfigEthernetInterfaceTab : PFCoDIA.Components.GUI.NativeControls.BaseControls.ContainerUserControl, PFCoDIA.Components.GUI.NativeControls.AdvancedTooltip.ITooltipProxy
	{
		private PFCoDIA.Components.GUI.NativeControls.AdvancedLabel labelMacAddress;
		private PFCoDIA.Components.GUI.NativeControls.AdvancedLabel labelInterfaceDescription;
		private PFCoDIA.Components.GUI.NativeControls.AdvancedLabel labelDuplex;
		private PFCoDIA.Components.GUI.NativeControls.AdvancedLabel labelSpeed;
		private PFCoDIA.Components.GUI.NativeControls.AdvancedLabel labelInterfaceStatus;
		public PFCoDIA.Components.GUI.NativeControls.AdvancedLabel labelInterfaceDescriptionValue;
		public PFCoDIA.Components.GUI.NativeControls.AdvancedTabControl.AdvancedTabPage tabpageInterfaceParams;
		public PFCoDIA.Components.GUI.NativeControls.AdvancedLabel labelInterfaceHeaderConfigured;
		private PFCoDIA.Components.GUI.NativeControls.AdvancedLabel labelInterfaceHeaderInUse;
		public PFCoDIA.Components.GUI.NativeControls.AdvancedPanel panelDuplex;
		public PFCoDIA.Components.GUI.NativeControls.AdvancedTabControl.AdvancedTabControl tabControlInterface;
		/// <summary>
		/// Read-only, so it only shows the duplex in use. It sits at x=280, under
		/// labelInterfaceHeaderInUse.
		/// </summary>
		public PFCoDIA.Components.GUI.NativeControls.AdvancedTextBox textboxDuplexAct;
		public PFCoDIA.Components.GUI.NativeControls.AdvancedPanel panelSpeed;
		public PFCoDIA.Components.GUI.NativeControls.AdvancedTextBox textboxSpeedAct;
		public PFCoDIA.Components.GUI.NativeControls.AdvancedPanel panelInterfaceHeader;
		public PFCoDIA.Components.GUI.NativeControls.AdvancedLabel labelMacAddressValue;
		public System.Windows.Forms.ComboBox comboboxSpeed;
		/// <summary>
		/// DropDownList style allows only listed items to be picked, and no items are added in this
		/// class.
		/// </summary>
		public System.Windows.Forms.ComboBox comboboxDuplex;
		public PFCoDIA.Components.GUI.NativeControls.RadioButtonGroup radiobuttongroupAutonegotiation;
		public PFCoDIA.Components.GUI.NativeControls.MessageArea.MessageArea messageareaInterfaceParams;
		private PFCoDIA.Components.GUI.NativeControls.AdvancedPanel panelMacAddress;
		private PFCoDIA.Components.GUI.NativeControls.AdvancedPanel panelInterfaceStatus;
		public System.Windows.Forms.ComboBox comboboxInterfaceStatus;
		public PFCoDIA.Components.GUI.NativeControls.AdvancedPanel panelInterfaceDescription;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		public PFCoDIA.Components.GUI.NativeControls.AdvancedTooltip.AdvancedTooltipProxy advancedTooltipProxy;

		/// <summary>
		/// InitializeComponent must run first, because every label field is null until it creates
		/// them.
		/// </summary>
		public DeviceConfigEthernetInterfaceTab()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// set label text
			this.labelMacAddress.Text = MainForm.ResourceStrings.GetString("Lorvonor.Fields.MacAddress");
			this.labelInterfaceDescription.Text = MainForm.ResourceStrings.GetString("Lorvonor.Fields.InterfaceDescription");
			this.labelInterfaceStatus.Text = MainForm.ResourceStrings.GetString("Lorvonor.Fields.InterfaceState");

			//Labels for tab 'InterfaceParams'
			//Labels for AutoNeg section
			this.tabpageInterfaceParams.Text = MainForm.ResourceStrings.GetString("DialogDeviceView.Tabs.InterfaceEthernetTab.Caption");
			this.radiobuttongroupAutonegotiation.Text = MainForm.ResourceStrings.GetString("DialogDeviceConfig.SectionAutoNeg.Title");
			this.labelDuplex.Text = MainForm.ResourceStrings.GetString("Lorvonor.Fields.Duplex");
			this.labelSpeed.Text = MainForm.ResourceStrings.GetString("Lorvonor.Fields.Speed");
			// These two captions head the columns: configured at x=128, over the combo boxes, and
			// in use at x=280, over the read-only text boxes.
			this.labelInterfaceHeaderInUse.Text = MainForm.ResourceStrings.GetString("DialogDeviceView.ColumnCurrentlyUsed.Title");
			this.labelInterfaceHeaderConfigured.Text = MainForm.ResourceStrings.GetString("DialogDeviceView.ColumnConfigured.Title");
		}

        public void InitializeTooltipProxy(PFCoDIA.Components.GUI.NativeControls.AdvancedTooltip.ITooltipManager tooltipManager)
        {
            // Hands the manager to the proxy, which InitializeComponent has already bound to each
            // label and group.
            this.advancedTooltipProxy.InitializeTooltipProxy(tooltipManager);
        }

        public void ReleaseTooltipProxy()
        {
            this.advancedTooltipProxy.ReleaseTooltipProxy();
        }

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			// Components are released only on an explicit Dispose, not from a finalizer.
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Top-docked siblings stack starting from the last one added. So panelMacAddress (y=0),
		/// panelInterfaceDescription (y=11) and panelInterfaceStatus (y=22) sit above, and the
		/// Fill-docked tab control, added first, takes the rest from y=59. The tab page repeats
		/// this pattern with the radio group at y=16 and the message area at y=144.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.labelMacAddress = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
            this.tabControlInterface = new PFCoDIA.Components.GUI.NativeControls.AdvancedTabControl.AdvancedTabControl();
            this.tabpageInterfaceParams = new PFCoDIA.Components.GUI.NativeControls.AdvancedTabControl.AdvancedTabPage();
            this.messageareaInterfaceParams = new PFCoDIA.Components.GUI.NativeControls.MessageArea.MessageArea();
            this.panelDuplex = new PFCoDIA.Components.GUI.NativeControls.AdvancedPanel();
            this.comboboxDuplex = new System.Windows.Forms.ComboBox();
            this.labelDuplex = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
            this.textboxDuplexAct = new PFCoDIA.Components.GUI.NativeControls.AdvancedTextBox();
            this.panelSpeed = new PFCoDIA.Components.GUI.NativeControls.AdvancedPanel();
            this.labelSpeed = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
            this.comboboxSpeed = new System.Windows.Forms.ComboBox();
            this.textboxSpeedAct = new PFCoDIA.Components.GUI.NativeControls.AdvancedTextBox();
            this.panelInterfaceHeader = new PFCoDIA.Components.GUI.NativeControls.AdvancedPanel();
            this.labelInterfaceHeaderConfigured = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
            this.labelInterfaceHeaderInUse = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
            this.radiobuttongroupAutonegotiation = new PFCoDIA.Components.GUI.NativeControls.RadioButtonGroup();
            this.labelMacAddressValue = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
            this.panelMacAddress = new PFCoDIA.Components.GUI.NativeControls.AdvancedPanel();
            this.panelInterfaceStatus = new PFCoDIA.Components.GUI.NativeControls.AdvancedPanel();
            this.comboboxInterfaceStatus = new System.Windows.Forms.ComboBox();
            this.labelInterfaceStatus = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
            this.panelInterfaceDescription = new PFCoDIA.Components.GUI.NativeControls.AdvancedPanel();
            this.labelInterfaceDescription = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
            this.labelInterfaceDescriptionValue = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
            this.advancedTooltipProxy = new PFCoDIA.Components.GUI.NativeControls.AdvancedTooltip.AdvancedTooltipProxy(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.tabControlInterface)).BeginInit();
            this.tabControlInterface.SuspendLayout();
            this.tabpageInterfaceParams.SuspendLayout();
            this.panelDuplex.SuspendLayout();
            this.panelSpeed.SuspendLayout();
            this.panelInterfaceHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radiobuttongroupAutonegotiation)).BeginInit();
            this.panelMacAddress.SuspendLayout();
            this.panelInterfaceStatus.SuspendLayout();
            this.panelInterfaceDescription.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelMacAddress
            // 
            this.advancedTooltipProxy.SetAdvancedTooltipClientDetected(this.labelMacAddress, true);
            this.labelMacAddress.AutoSize = true;
            this.labelMacAddress.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Horizontal;
            this.labelMacAddress.Ellipsis = PFCoDIA.Components.GUI.NativeControls.AdvancedLabelEllipsis.Right;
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
            this.tabControlInterface.Location = new System.Drawing.Point(0, 59);
            this.tabControlInterface.Name = "tabControlInterface";
            this.tabControlInterface.Size = new System.Drawing.Size(451, 427);
            this.tabControlInterface.TabIndex = 3;
            this.tabControlInterface.TabPageBorder = true;
            // 
            // tabpageInterfaceParams
            // 
            this.tabpageInterfaceParams.Controls.Add(this.messageareaInterfaceParams);
            this.tabpageInterfaceParams.Controls.Add(this.panelDuplex);
            this.tabpageInterfaceParams.Controls.Add(this.panelSpeed);
            this.tabpageInterfaceParams.Controls.Add(this.panelInterfaceHeader);
            this.tabpageInterfaceParams.Controls.Add(this.radiobuttongroupAutonegotiation);
            this.tabpageInterfaceParams.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabpageInterfaceParams.Location = new System.Drawing.Point(2, 23);
            this.tabpageInterfaceParams.Name = "tabpageInterfaceParams";
            this.tabpageInterfaceParams.Padding = new System.Windows.Forms.Padding(8, 16, 8, 8);
            this.tabpageInterfaceParams.Size = new System.Drawing.Size(446, 401);
            this.tabpageInterfaceParams.TabIndex = 0;
            // 
            // messageareaInterfaceParams
            // 
            this.advancedTooltipProxy.SetAdvancedTooltipProxyDetected(this.messageareaInterfaceParams, true);
            this.messageareaInterfaceParams.AutoSize = true;
            this.messageareaInterfaceParams.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Horizontal;
            this.messageareaInterfaceParams.DefaultMessageLayout = PFCoDIA.Components.GUI.NativeControls.MessageArea.MessageLayout.Simple;
            this.messageareaInterfaceParams.Dock = System.Windows.Forms.DockStyle.Top;
            this.messageareaInterfaceParams.Location = new System.Drawing.Point(8, 144);
            this.messageareaInterfaceParams.MessageSpacing = 8;
            this.messageareaInterfaceParams.Name = "messageareaInterfaceParams";
            this.messageareaInterfaceParams.Size = new System.Drawing.Size(430, 0);
            this.messageareaInterfaceParams.TabIndex = 4;
            // 
            // panelDuplex
            // 
            this.panelDuplex.AutoSize = true;
            this.panelDuplex.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Horizontal;
            this.panelDuplex.Controls.Add(this.comboboxDuplex);
            this.panelDuplex.Controls.Add(this.labelDuplex);
            this.panelDuplex.Controls.Add(this.textboxDuplexAct);
            this.panelDuplex.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelDuplex.Location = new System.Drawing.Point(8, 107);
            this.panelDuplex.Margin = new System.Windows.Forms.Padding(0, 0, 0, 16);
            this.panelDuplex.Name = "panelDuplex";
            this.panelDuplex.Size = new System.Drawing.Size(430, 21);
            this.panelDuplex.TabIndex = 3;
            // 
            // comboboxDuplex
            // 
            this.comboboxDuplex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboboxDuplex.Location = new System.Drawing.Point(128, 0);
            this.comboboxDuplex.Margin = new System.Windows.Forms.Padding(0);
            this.comboboxDuplex.Name = "comboboxDuplex";
            this.comboboxDuplex.Size = new System.Drawing.Size(144, 21);
            this.comboboxDuplex.TabIndex = 1;
            // 
            // labelDuplex
            // 
            this.advancedTooltipProxy.SetAdvancedTooltipClientDetected(this.labelDuplex, true);
            this.labelDuplex.AutoSize = true;
            this.labelDuplex.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Horizontal;
            this.labelDuplex.Ellipsis = PFCoDIA.Components.GUI.NativeControls.AdvancedLabelEllipsis.Right;
            this.labelDuplex.ForceSingleLine = true;
            this.labelDuplex.Location = new System.Drawing.Point(0, 0);
            this.labelDuplex.Name = "labelDuplex";
            this.labelDuplex.Size = new System.Drawing.Size(104, 3);
            this.labelDuplex.TabIndex = 0;
            // 
            // textboxDuplexAct
            // 
            this.textboxDuplexAct.Dock = System.Windows.Forms.DockStyle.Top;
            this.textboxDuplexAct.Location = new System.Drawing.Point(280, 0);
            this.textboxDuplexAct.Margin = new System.Windows.Forms.Padding(280, 0, 0, 0);
            this.textboxDuplexAct.Name = "textboxDuplexAct";
            this.textboxDuplexAct.ReadOnly = true;
            this.textboxDuplexAct.Size = new System.Drawing.Size(150, 20);
            this.textboxDuplexAct.TabIndex = 2;
            // 
            // panelSpeed
            // 
            this.panelSpeed.AutoSize = true;
            this.panelSpeed.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Horizontal;
            this.panelSpeed.Controls.Add(this.labelSpeed);
            this.panelSpeed.Controls.Add(this.comboboxSpeed);
            this.panelSpeed.Controls.Add(this.textboxSpeedAct);
            this.panelSpeed.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelSpeed.Location = new System.Drawing.Point(8, 78);
            this.panelSpeed.Margin = new System.Windows.Forms.Padding(0, 0, 0, 8);
            this.panelSpeed.Name = "panelSpeed";
            this.panelSpeed.Size = new System.Drawing.Size(430, 21);
            this.panelSpeed.TabIndex = 2;
            // 
            // labelSpeed
            // 
            this.advancedTooltipProxy.SetAdvancedTooltipClientDetected(this.labelSpeed, true);
            this.labelSpeed.AutoSize = true;
            this.labelSpeed.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Horizontal;
            this.labelSpeed.Ellipsis = PFCoDIA.Components.GUI.NativeControls.AdvancedLabelEllipsis.Right;
            this.labelSpeed.ForceSingleLine = true;
            this.labelSpeed.Location = new System.Drawing.Point(0, 0);
            this.labelSpeed.Name = "labelSpeed";
            this.labelSpeed.Size = new System.Drawing.Size(104, 3);
            this.labelSpeed.TabIndex = 0;
            // 
            // comboboxSpeed
            // 
            this.comboboxSpeed.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboboxSpeed.Location = new System.Drawing.Point(128, 0);
            this.comboboxSpeed.Margin = new System.Windows.Forms.Padding(0);
            this.comboboxSpeed.Name = "comboboxSpeed";
            this.comboboxSpeed.Size = new System.Drawing.Size(144, 21);
            this.comboboxSpeed.TabIndex = 1;
            // 
            // textboxSpeedAct
            // 
            this.textboxSpeedAct.Dock = System.Windows.Forms.DockStyle.Top;
            this.textboxSpeedAct.Location = new System.Drawing.Point(280, 0);
            this.textboxSpeedAct.Margin = new System.Windows.Forms.Padding(280, 0, 0, 0);
            this.textboxSpeedAct.Name = "textboxSpeedAct";
            this.textboxSpeedAct.ReadOnly = true;
            this.textboxSpeedAct.Size = new System.Drawing.Size(150, 20);
            this.textboxSpeedAct.TabIndex = 2;
            // 
            // panelInterfaceHeader
            // 
            this.panelInterfaceHeader.AutoSize = true;
            this.panelInterfaceHeader.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Horizontal;
            this.panelInterfaceHeader.Controls.Add(this.labelInterfaceHeaderConfigured);
            this.panelInterfaceHeader.Controls.Add(this.labelInterfaceHeaderInUse);
            this.panelInterfaceHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelInterfaceHeader.Location = new System.Drawing.Point(8, 54);
            this.panelInterfaceHeader.Margin = new System.Windows.Forms.Padding(0, 0, 0, 8);
            this.panelInterfaceHeader.Name = "panelInterfaceHeader";
            this.panelInterfaceHeader.Size = new System.Drawing.Size(430, 16);
            this.panelInterfaceHeader.TabIndex = 1;
            // 
            // labelInterfaceHeaderConfigured
            // 
            this.advancedTooltipProxy.SetAdvancedTooltipClientDetected(this.labelInterfaceHeaderConfigured, true);
            this.labelInterfaceHeaderConfigured.AutoSize = true;
            this.labelInterfaceHeaderConfigured.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Horizontal;
            this.labelInterfaceHeaderConfigured.Ellipsis = PFCoDIA.Components.GUI.NativeControls.AdvancedLabelEllipsis.Right;
            this.labelInterfaceHeaderConfigured.ForceSingleLine = true;
            this.labelInterfaceHeaderConfigured.KeepOneLineOnAutoSize = true;
            this.labelInterfaceHeaderConfigured.Location = new System.Drawing.Point(128, 0);
            this.labelInterfaceHeaderConfigured.Name = "labelInterfaceHeaderConfigured";
            this.labelInterfaceHeaderConfigured.Size = new System.Drawing.Size(136, 16);
            this.labelInterfaceHeaderConfigured.TabIndex = 0;
            // 
            // labelInterfaceHeaderInUse
            // 
            this.advancedTooltipProxy.SetAdvancedTooltipClientDetected(this.labelInterfaceHeaderInUse, true);
            this.labelInterfaceHeaderInUse.AutoSize = true;
            this.labelInterfaceHeaderInUse.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Horizontal;
            this.labelInterfaceHeaderInUse.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelInterfaceHeaderInUse.Ellipsis = PFCoDIA.Components.GUI.NativeControls.AdvancedLabelEllipsis.Right;
            this.labelInterfaceHeaderInUse.ForceSingleLine = true;
            this.labelInterfaceHeaderInUse.KeepOneLineOnAutoSize = true;
            this.labelInterfaceHeaderInUse.Location = new System.Drawing.Point(280, 0);
            this.labelInterfaceHeaderInUse.Margin = new System.Windows.Forms.Padding(280, 0, 0, 0);
            this.labelInterfaceHeaderInUse.Name = "labelInterfaceHeaderInUse";
            this.labelInterfaceHeaderInUse.Size = new System.Drawing.Size(150, 16);
            this.labelInterfaceHeaderInUse.TabIndex = 1;
            // 
            // radiobuttongroupAutonegotiation
            // 
            this.advancedTooltipProxy.SetAdvancedTooltipProxyDetected(this.radiobuttongroupAutonegotiation, true);
            this.radiobuttongroupAutonegotiation.AutoSize = true;
            this.radiobuttongroupAutonegotiation.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Horizontal;
            this.radiobuttongroupAutonegotiation.Dock = System.Windows.Forms.DockStyle.Top;
            this.radiobuttongroupAutonegotiation.FrameStyle = PFCoDIA.Components.GUI.NativeControls.FrameStyle.Line;
            this.radiobuttongroupAutonegotiation.ItemSpacing = 8;
            this.radiobuttongroupAutonegotiation.Location = new System.Drawing.Point(8, 16);
            this.radiobuttongroupAutonegotiation.Margin = new System.Windows.Forms.Padding(0, 0, 0, 16);
            this.radiobuttongroupAutonegotiation.Name = "radiobuttongroupAutonegotiation";
            this.radiobuttongroupAutonegotiation.PaddingInner = new System.Windows.Forms.Padding(8);
            this.radiobuttongroupAutonegotiation.Size = new System.Drawing.Size(430, 22);
            this.radiobuttongroupAutonegotiation.TabIndex = 0;
            // 
            // labelMacAddressValue
            // 
            this.advancedTooltipProxy.SetAdvancedTooltipClientDetected(this.labelMacAddressValue, true);
            this.labelMacAddressValue.AutoSize = true;
            this.labelMacAddressValue.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Horizontal;
            this.labelMacAddressValue.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelMacAddressValue.Ellipsis = PFCoDIA.Components.GUI.NativeControls.AdvancedLabelEllipsis.Right;
            this.labelMacAddressValue.ForceSingleLine = true;
            this.labelMacAddressValue.Location = new System.Drawing.Point(140, 0);
            this.labelMacAddressValue.Margin = new System.Windows.Forms.Padding(140, 0, 0, 0);
            this.labelMacAddressValue.Name = "labelMacAddressValue";
            this.labelMacAddressValue.Size = new System.Drawing.Size(311, 3);
            this.labelMacAddressValue.TabIndex = 1;
            // 
            // panelMacAddress
            // 
            this.panelMacAddress.AutoSize = true;
            this.panelMacAddress.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Horizontal;
            this.panelMacAddress.Controls.Add(this.labelMacAddress);
            this.panelMacAddress.Controls.Add(this.labelMacAddressValue);
            this.panelMacAddress.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelMacAddress.Location = new System.Drawing.Point(0, 0);
            this.panelMacAddress.Margin = new System.Windows.Forms.Padding(0, 0, 0, 8);
            this.panelMacAddress.Name = "panelMacAddress";
            this.panelMacAddress.Size = new System.Drawing.Size(451, 3);
            this.panelMacAddress.TabIndex = 0;
            // 
            // panelInterfaceStatus
            // 
            this.panelInterfaceStatus.AutoSize = true;
            this.panelInterfaceStatus.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Horizontal;
            this.panelInterfaceStatus.Controls.Add(this.comboboxInterfaceStatus);
            this.panelInterfaceStatus.Controls.Add(this.labelInterfaceStatus);
            this.panelInterfaceStatus.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelInterfaceStatus.Location = new System.Drawing.Point(0, 22);
            this.panelInterfaceStatus.Margin = new System.Windows.Forms.Padding(0, 0, 0, 16);
            this.panelInterfaceStatus.Name = "panelInterfaceStatus";
            this.panelInterfaceStatus.Size = new System.Drawing.Size(451, 21);
            this.panelInterfaceStatus.TabIndex = 2;
            // 
            // comboboxInterfaceStatus
            // 
            this.comboboxInterfaceStatus.Dock = System.Windows.Forms.DockStyle.Top;
            this.comboboxInterfaceStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboboxInterfaceStatus.Location = new System.Drawing.Point(140, 0);
            this.comboboxInterfaceStatus.Margin = new System.Windows.Forms.Padding(140, 0, 0, 0);
            this.comboboxInterfaceStatus.Name = "comboboxInterfaceStatus";
            this.comboboxInterfaceStatus.Size = new System.Drawing.Size(311, 21);
            this.comboboxInterfaceStatus.TabIndex = 1;
            // 
            // labelInterfaceStatus
            // 
            this.advancedTooltipProxy.SetAdvancedTooltipClientDetected(this.labelInterfaceStatus, true);
            this.labelInterfaceStatus.AutoSize = true;
            this.labelInterfaceStatus.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Horizontal;
            this.labelInterfaceStatus.Ellipsis = PFCoDIA.Components.GUI.NativeControls.AdvancedLabelEllipsis.Right;
            this.labelInterfaceStatus.ForceSingleLine = true;
            this.labelInterfaceStatus.Location = new System.Drawing.Point(0, 0);
            this.labelInterfaceStatus.Name = "labelInterfaceStatus";
            this.labelInterfaceStatus.Size = new System.Drawing.Size(136, 3);
            this.labelInterfaceStatus.TabIndex = 0;
            // 
            // panelInterfaceDescription
            // 
            this.panelInterfaceDescription.AutoSize = true;
            this.panelInterfaceDescription.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Horizontal;
            this.panelInterfaceDescription.Controls.Add(this.labelInterfaceDescription);
            this.panelInterfaceDescription.Controls.Add(this.labelInterfaceDescriptionValue);
            this.panelInterfaceDescription.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelInterfaceDescription.Location = new System.Drawing.Point(0, 11);
            this.panelInterfaceDescription.Margin = new System.Windows.Forms.Padding(0, 0, 0, 8);
            this.panelInterfaceDescription.Name = "panelInterfaceDescription";
            this.panelInterfaceDescription.Size = new System.Drawing.Size(451, 3);
            this.panelInterfaceDescription.TabIndex = 1;
            // 
            // labelInterfaceDescription
            // 
            this.advancedTooltipProxy.SetAdvancedTooltipClientDetected(this.labelInterfaceDescription, true);
            this.labelInterfaceDescription.AutoSize = true;
            this.labelInterfaceDescription.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Horizontal;
            this.labelInterfaceDescription.Ellipsis = PFCoDIA.Components.GUI.NativeControls.AdvancedLabelEllipsis.Right;
            this.labelInterfaceDescription.ForceSingleLine = true;
            this.labelInterfaceDescription.Location = new System.Drawing.Point(0, 0);
            this.labelInterfaceDescription.Name = "labelInterfaceDescription";
            this.labelInterfaceDescription.Size = new System.Drawing.Size(136, 3);
            this.labelInterfaceDescription.TabIndex = 0;
            // 
            // labelInterfaceDescriptionValue
            // 
            this.advancedTooltipProxy.SetAdvancedTooltipClientDetected(this.labelInterfaceDescriptionValue, true);
            this.labelInterfaceDescriptionValue.AutoSize = true;
            this.labelInterfaceDescriptionValue.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Horizontal;
            this.labelInterfaceDescriptionValue.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelInterfaceDescriptionValue.Ellipsis = PFCoDIA.Components.GUI.NativeControls.AdvancedLabelEllipsis.Right;
            this.labelInterfaceDescriptionValue.ForceSingleLine = true;
            this.labelInterfaceDescriptionValue.Location = new System.Drawing.Point(140, 0);
            this.labelInterfaceDescriptionValue.Margin = new System.Windows.Forms.Padding(140, 0, 0, 0);
            this.labelInterfaceDescriptionValue.Name = "labelInterfaceDescriptionValue";
            this.labelInterfaceDescriptionValue.Size = new System.Drawing.Size(311, 3);
            this.labelInterfaceDescriptionValue.TabIndex = 1;
            // 
            // advancedTooltipProxy
            // 
            this.advancedTooltipProxy.SetAdvancedTooltipClientDetected(this.advancedTooltipProxy, true);
            // 
            // DeviceConfigEthernetInterfaceTab
            // 
            this.Controls.Add(this.tabControlInterface);
            this.Controls.Add(this.panelInterfaceStatus);
            this.Controls.Add(this.panelInterfaceDescription);
            this.Controls.Add(this.panelMacAddress);
            this.Name = "DeviceConfigEthernetInterfaceTab";
            this.Size = new System.Drawing.Size(451, 486);
            ((System.ComponentModel.ISupportInitialize)(this.tabControlInterface)).EndInit();
            this.tabControlInterface.ResumeLayout(false);
            this.tabpageInterfaceParams.ResumeLayout(false);
            this.tabpageInterfaceParams.PerformLayout();
            this.panelDuplex.ResumeLayout(false);
            this.panelDuplex.PerformLayout();
            this.panelSpeed.ResumeLayout(false);
            this.panelSpeed.PerformLayout();
            this.panelInterfaceHeader.ResumeLayout(false);
            this.panelInterfaceHeader.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radiobuttongroupAutonegotiation)).EndInit();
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
	}
}
