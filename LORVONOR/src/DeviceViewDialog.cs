/*
 * Shows one device's data as a tabbed, read-only dialog and refreshes it whenever the device
 * raises DataChanged. The constructor builds the designer layout, then InitializeDialog sets the
 * localized captions and creates one panel per Ethernet interface with one sub-tab per IP
 * configuration, and finally UpdateDialog fills every control from device.Data. UpdateDialog runs
 * again on each DataChanged event and recomputes texts and visibility, using the Tag values set
 * during construction to map panels and sub-tabs back to array indices. On closing, the handler
 * detaches from the device and stores the list-view column layouts in static properties, so the
 * next dialog instance can restore them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PFCoDIA.Components.GUI.NativeControls;
using PFCoDIA.Components.GUI.NativeControls.AdvancedTabControl;
using PFCoDIA.Components.GUI.NativeControls.MessageArea;
using PFCoDIA.Components.GUI.NativeControls.AdvancedTooltip;
using LorvonorCore;

namespace LORVONOR {

	#region DeviceViewDialog

	/// <summary>
	/// Form that keeps a device reference plus the interface panels it creates at runtime; all
	/// display logic is in UpdateDialog, which may run many times over one instance, while the
	/// layout of interface tabs is fixed once in InitializeDialog.
	/// </summary>
	public class DeviceViewDialog : Form {
		#region Fields

		/// <summary>
		/// Source of every displayed value; its DataChanged event is subscribed in the constructor
		/// and unsubscribed on closing, and UpdateDialog reads device.Data and device.IPAddress on
		/// every refresh.
		/// </summary>
		private ILorvonorDevice device;

		/// <summary>
		/// Created only when the device reports more than one Ethernet interface and null
		/// otherwise; UpdateDialog and InitializeDialog use that null check to decide whether
		/// interface panels sit inside this tab or on their own top-level tab pages.
		/// </summary>
		private DeviceViewInterfaceDetailsTab interfacesDetailsTab;

		/// <summary>
		/// Created together with the details tab when there are several interfaces; stays null for
		/// zero or one interface, in which case no overview list is filled and no layout for it is
		/// saved.
		/// </summary>
		private DeviceViewInterfaceOverviewTab interfacesOverviewTab;

		/// <summary>
		/// Fixed at construction; when true, UpdateDialog appends the two log capability rows to
		/// the capability list.
		/// </summary>
		private bool serviceModeActivated;

		#endregion

		#region Designer Fields

		// ReSharper disable once InconsistentNaming
		private System.Windows.Forms.Button buttonClose;

		// ReSharper disable once InconsistentNaming
		private AdvancedLabel labelManufacturer;

		// ReSharper disable once InconsistentNaming
		private AdvancedLabel labelProduct;

		// ReSharper disable once InconsistentNaming
		private AdvancedLabel labelSerialNo;

		// ReSharper disable once InconsistentNaming
		private AdvancedLabel labelSoftwareRevision;

		// ReSharper disable once InconsistentNaming
		private AdvancedLabel labelTag;

		// ReSharper disable once InconsistentNaming
		private AdvancedTextBox textboxManufacturer;

		// ReSharper disable once InconsistentNaming
		private AdvancedTextBox textboxProduct;

		// ReSharper disable once InconsistentNaming
		private AdvancedTextBox textboxSerialNo;

		// ReSharper disable once InconsistentNaming
		private AdvancedTextBox textboxSoftwareRevision;

		// ReSharper disable once InconsistentNaming
		private AdvancedTextBox textboxTag;

		// ReSharper disable once InconsistentNaming
		private AdvancedLabel labelCapabilities;

		// ReSharper disable once InconsistentNaming
		private StatusList statuslistCapabilities;

		// ReSharper disable once InconsistentNaming
		private AdvancedTabControl tabcontrolDeviceInfo;

		// ReSharper disable once InconsistentNaming
		private AdvancedTabPage tabpageGeneral;

		// ReSharper disable once InconsistentNaming
		private AdvancedTabPage tabpageDns;

		// ReSharper disable once InconsistentNaming
		private AdvancedPanel panelDnsHeader;

		// ReSharper disable once InconsistentNaming
		private AdvancedPanel panelDnsServer2;

		// ReSharper disable once InconsistentNaming
		private AdvancedPanel panelDnsDefaultDomain;

		// ReSharper disable once InconsistentNaming
		private AdvancedPanel panelDnsHostname;

		// ReSharper disable once InconsistentNaming
		private AdvancedLabel labelDnsHeaderInUse;

		// ReSharper disable once InconsistentNaming
		private AdvancedLabel labelDnsServer1;

		// ReSharper disable once InconsistentNaming
		private AdvancedLabel labelDnsServer2;

		// ReSharper disable once InconsistentNaming
		private AdvancedLabel labelDnsDefaultDomain;

		// ReSharper disable once InconsistentNaming
		private AdvancedLabel labelDnsHostname;

		// ReSharper disable once InconsistentNaming
		private AdvancedTextBox textboxDnsServer1Act;

		// ReSharper disable once InconsistentNaming
		private AdvancedTextBox textboxDnsServer1Conf;

		// ReSharper disable once InconsistentNaming
		private AdvancedTextBox textboxDnsServer2Conf;

		// ReSharper disable once InconsistentNaming
		private AdvancedTextBox textboxDnsServer2Act;

		// ReSharper disable once InconsistentNaming
		private AdvancedTextBox textboxDnsDefaultDomainConf;

		// ReSharper disable once InconsistentNaming
		private AdvancedTextBox textboxDnsDefaultDomainAct;

		// ReSharper disable once InconsistentNaming
		private AdvancedTextBox textboxDnsHostnameConf;

		// ReSharper disable once InconsistentNaming
		private AdvancedTextBox textboxDnsHostnameAct;

		// ReSharper disable once InconsistentNaming
		private AdvancedPanel panelDnsServer1;

		// ReSharper disable once InconsistentNaming
		private AdvancedLabel labelDnsHeaderConfigured;

		// ReSharper disable once InconsistentNaming
		private AdvancedTextBox textboxConfigChangePending;

		// ReSharper disable once InconsistentNaming
		private AdvancedLabel labelConfigChangePending;

		// ReSharper disable once InconsistentNaming
		private AdvancedTabPage tabpageOverview;

		// ReSharper disable once InconsistentNaming
		private AdvancedLabel labelOvManufacturer;

		// ReSharper disable once InconsistentNaming
		public AdvancedLabel labelOvManufacturerValue;

		// ReSharper disable once InconsistentNaming
		public AdvancedLabel labelOvProductValue;

		// ReSharper disable once InconsistentNaming
		private AdvancedLabel labelOvProduct;

		// ReSharper disable once InconsistentNaming
		public AdvancedLabel labelOvSerialValue;

		// ReSharper disable once InconsistentNaming
		private AdvancedLabel labelOvSerial;

		// ReSharper disable once InconsistentNaming
		public AdvancedLabel labelOvSwRevisionValue;

		// ReSharper disable once InconsistentNaming
		private AdvancedLabel labelOvSwRevision;

		// ReSharper disable once InconsistentNaming
		public AdvancedLabel labelOvTagValue;

		// ReSharper disable once InconsistentNaming
		private AdvancedLabel labelOvTag;

		// ReSharper disable once InconsistentNaming
		private AdvancedPanel panelOvManufacturer;

		// ReSharper disable once InconsistentNaming
		private AdvancedPanel panelOvProduct;

		// ReSharper disable once InconsistentNaming
		private AdvancedPanel panelOvSerial;

		// ReSharper disable once InconsistentNaming
		private AdvancedPanel panelOvRevision;

		// ReSharper disable once InconsistentNaming
		private AdvancedPanel panelOvTag;

		// ReSharper disable once InconsistentNaming
		private GroupingSection sectionOvInterface;

		// ReSharper disable once InconsistentNaming
		private AdvancedTabPage tabpageCustomValues;

		// ReSharper disable once InconsistentNaming
		private System.Windows.Forms.ListView listviewCustomValues;

		// ReSharper disable once InconsistentNaming
		private ColumnHeader columnheaderIdentifier;

		// ReSharper disable once InconsistentNaming
		private ColumnHeader columnheaderValue;

		// ReSharper disable once InconsistentNaming
		private AdvancedPanel panelManufacturer;

		// ReSharper disable once InconsistentNaming
		private AdvancedPanel panelSerialNo;

		// ReSharper disable once InconsistentNaming
		private AdvancedPanel panelProduct;

		// ReSharper disable once InconsistentNaming
		private AdvancedPanel panelSoftwareRevision;

		// ReSharper disable once InconsistentNaming
		private AdvancedPanel panelTag;

		// ReSharper disable once InconsistentNaming
		private AdvancedPanel panelConfigChangePending;

		// ReSharper disable once InconsistentNaming
		private AdvancedPanel panelCapabilities;

		// ReSharper disable once InconsistentNaming
		private AdvancedTooltip advancedTooltip;

		// ReSharper disable once InconsistentNaming
		private System.ComponentModel.IContainer components;

		// ReSharper disable once InconsistentNaming
		private MessageArea messageareaCommInterface;

		// ReSharper disable once InconsistentNaming
		private AdvancedPanel panelOvCommInterface;

		// ReSharper disable once InconsistentNaming
		private AdvancedPanel panelOvNoCommInterface;

		// ReSharper disable once InconsistentNaming
		public AdvancedPanel panelOvDefaultGateway;

		// ReSharper disable once InconsistentNaming
		public AdvancedLabel labelOvDefaultGatewayValue;

		// ReSharper disable once InconsistentNaming
		private AdvancedLabel labelOvDefaultGateway;

		// ReSharper disable once InconsistentNaming
		public AdvancedPanel panelOvSubnetMask;

		// ReSharper disable once InconsistentNaming
		public AdvancedLabel labelOvSubnetMaskValue;

		// ReSharper disable once InconsistentNaming
		private AdvancedLabel labelOvSubnetMask;

		// ReSharper disable once InconsistentNaming
		public AdvancedPanel panelOvIpAddress;

		// ReSharper disable once InconsistentNaming
		public AdvancedLabel labelOvIpAddressValue;

		// ReSharper disable once InconsistentNaming
		private AdvancedLabel labelOvIpAddress;

		// ReSharper disable once InconsistentNaming
		public AdvancedPanel panelOvIpConfigStatus;

		// ReSharper disable once InconsistentNaming
		public AdvancedLabel labelOvIpConfigStatusValue;

		// ReSharper disable once InconsistentNaming
		private AdvancedLabel labelOvIpConfigStatus;

		// ReSharper disable once InconsistentNaming
		public AdvancedPanel panelOvEthernetParams;

		// ReSharper disable once InconsistentNaming
		public AdvancedLabel labelOvEthernetParamsValue;

		// ReSharper disable once InconsistentNaming
		private AdvancedLabel labelOvEthernetParams;

		#endregion

		#region Static Fields

		// Configuration data for the listview with custom values
		public static string ListviewConfigCustomValues {
			// Written by the closing handler from the current column layout and read back in
			// InitializeDialog; being static, the value carries over from one dialog instance to
			// the next, and a null or empty value leaves the designer column widths in place.
			get;
			set;
		}

		// Configuration data for the listview with interfaces overview
		public static string ListviewConfigInterfacesOverview {
			// Same round trip as the custom values layout, but only read and written while the
			// interface overview tab exists, which is the case for devices with more than one
			// Ethernet interface.
			get;
			set;
		}

		#endregion

		/// <summary>
		/// One panel per Ethernet interface in array order; each panel's Tag holds its interface
		/// index, which UpdateDialog uses to look up device.Data.EthernetInterfaces. The list is
		/// filled once in InitializeDialog, so the interface array has to keep at least that many
		/// entries for later refreshes to index it.
		/// </summary>
		private List<DeviceViewEthernetInterfaceTab> interfaceTabs = new List<DeviceViewEthernetInterfaceTab>();

		/// <summary>
		/// Takes the device to show and whether the service-mode capability rows are included; the
		/// whole dialog is built and filled before the constructor returns.
		/// </summary>
		public DeviceViewDialog(ILorvonorDevice device, bool serviceModeActivated) {
			this.device = device;
			this.serviceModeActivated = serviceModeActivated;

			Font = System.Windows.Forms.SystemInformation.MenuFont;

			// The designer controls must exist before InitializeDialog captions them and inserts
			// interface tabs; swapping the two calls would leave those fields null.
			InitializeComponent();
			InitializeDialog();

			// Subscribed before the first fill so that any later change refreshes the view; the
			// closing handler removes this handler again.
			this.device.DataChanged += Device_DataChanged;

			// First fill of all controls; the interface panels it writes into were created by
			// InitializeDialog just above.
			UpdateDialog();
		}

		/// <summary>
		/// Runs once per instance: sets every static caption from the resource strings, restores
		/// saved column layouts, and creates the interface panels and IP configuration sub-tabs
		/// that UpdateDialog fills later. The tab layout depends on the interface count at this
		/// moment and is not rebuilt afterwards.
		/// </summary>
		private void InitializeDialog() {
			tabpageOverview.Text = MainForm.ResourceStrings.GetString("DialogDeviceView.Tabs.Overview.Caption");
			tabpageGeneral.Text = MainForm.ResourceStrings.GetString("DialogDeviceView.Tabs.General.Caption");
			tabpageDns.Text = MainForm.ResourceStrings.GetString("DialogDeviceView.Tabs.Dns.Caption");
			tabpageCustomValues.Text = MainForm.ResourceStrings.GetString("DialogDeviceView.Tabs.CustomValues.Caption");
			buttonClose.Text = MainForm.ResourceStrings.GetString("Application.ButtonClose.Text");

			// Overview labels get a trailing colon, while the General tab labels below use the
			// same resource keys without one.
			labelOvManufacturer.Text = MainForm.ResourceStrings.GetString("Lorvonor.Fields.Manufacturer") + ":";
			labelOvProduct.Text = MainForm.ResourceStrings.GetString("Lorvonor.Fields.Product") + ":";
			labelOvSerial.Text = MainForm.ResourceStrings.GetString("Lorvonor.Fields.SerialNumber") + ":";
			labelOvSwRevision.Text = MainForm.ResourceStrings.GetString("Lorvonor.Fields.SoftwareRevision") + ":";
			labelOvTag.Text = MainForm.ResourceStrings.GetString("Lorvonor.Fields.Tag") + ":";
			labelOvEthernetParams.Text = MainForm.ResourceStrings.GetString("DialogDeviceView.LabelOvEthernetParamsValue.Text") + ":";
			labelOvIpConfigStatus.Text = MainForm.ResourceStrings.GetString("Lorvonor.Fields.IpConfigSource") + ":";
			labelOvIpAddress.Text = MainForm.ResourceStrings.GetString("Lorvonor.Fields.IpAddress") + ":";
			labelOvSubnetMask.Text = MainForm.ResourceStrings.GetString("Lorvonor.Fields.SubnetMask") + ":";
			labelOvDefaultGateway.Text = MainForm.ResourceStrings.GetString("Lorvonor.Fields.DefaultGateway") + ":";

			labelManufacturer.Text = MainForm.ResourceStrings.GetString("Lorvonor.Fields.Manufacturer");
			labelProduct.Text = MainForm.ResourceStrings.GetString("Lorvonor.Fields.Product");
			labelSerialNo.Text = MainForm.ResourceStrings.GetString("Lorvonor.Fields.SerialNumber");
			labelSoftwareRevision.Text = MainForm.ResourceStrings.GetString("Lorvonor.Fields.SoftwareRevision");
			labelTag.Text = MainForm.ResourceStrings.GetString("Lorvonor.Fields.Tag");
			labelConfigChangePending.Text = MainForm.ResourceStrings.GetString("Lorvonor.Fields.ConfigChangePending.Short");
			labelCapabilities.Text = MainForm.ResourceStrings.GetString("Lorvonor.Fields.Capabilities");

			// Column headings for active versus configured DNS values; UpdateDialog shows their
			// panel only when a configured value differs from the one in use.
			labelDnsHeaderInUse.Text = MainForm.ResourceStrings.GetString("DialogDeviceView.ColumnCurrentlyUsed.Title");
			labelDnsHeaderConfigured.Text = MainForm.ResourceStrings.GetString("DialogDeviceView.ColumnConfigured.Title");
			labelDnsServer1.Text = MainForm.ResourceStrings.GetString("Lorvonor.Fields.DnsServer1");
			labelDnsServer2.Text = MainForm.ResourceStrings.GetString("Lorvonor.Fields.DnsServer2");
			labelDnsDefaultDomain.Text = MainForm.ResourceStrings.GetString("Lorvonor.Fields.DefaultDomain");
			labelDnsHostname.Text = MainForm.ResourceStrings.GetString("Lorvonor.Fields.Hostname");

			columnheaderIdentifier.Text = MainForm.ResourceStrings.GetString("DialogDeviceView.ListCustomValues.ColumnKey.Title");
			columnheaderValue.Text = MainForm.ResourceStrings.GetString("DialogDeviceView.ListCustomValues.ColumnValue.Title");

			// The message is added once here; UpdateDialog only toggles which of the two overview
			// panels is visible, so this text never needs rebuilding.
			messageareaCommInterface.Messages.Add(new MessageTemplate(null, MainForm.ResourceStrings.GetString("DialogDeviceView.InfoTexts.NoCommInterface"), (System.Drawing.Bitmap)(MainForm.ResourceImages.GetObject("ExclamationIcon"))));

			// A null or empty stored layout means no earlier dialog saved one, so the designer
			// column widths stay.
			if (!string.IsNullOrEmpty(ListviewConfigCustomValues))
				ListViewColumnSerializer.SetListviewColumnsLayoutXml(listviewCustomValues, ListviewConfigCustomValues);

			// With two or more interfaces an overview tab and a details tab are added; with
			// exactly one, the interface gets a top-level tab of its own further below; with none,
			// no interface tab is added at all.
			if (device.Data.EthernetInterfaces.Length > 1) {
				// Multiple ethernet interfaces exist:
				// => Add tabs for the details of the interfaces and for an overview of all interfaces

				//#### Create the tab for the details of the interfaces ####//
				interfacesDetailsTab = new DeviceViewInterfaceDetailsTab();
				// This page variable is captured by the double-click handler below, which switches
				// to it.
				AdvancedTabPage interfacesDetailsTabPage = new AdvancedTabPage();
				interfacesDetailsTabPage.Padding = new Padding(8, 16, 8, 8);
				interfacesDetailsTabPage.Text = MainForm.ResourceStrings.GetString("DialogDeviceView.Tabs.InterfaceDetails.Caption");
				interfacesDetailsTabPage.Controls.Add(interfacesDetailsTab);
				interfacesDetailsTab.Dock = DockStyle.Fill;
				// Index 2 places the page right after Overview and General; the overview page
				// inserted at the same index below pushes this one to index 3.
				tabcontrolDeviceInfo.TabPages.Insert(2, interfacesDetailsTabPage);
				advancedTooltip.RegisterTooltipClient(interfacesDetailsTab);

				//#### Create the tab for an overview of all interfaces ####//
				interfacesOverviewTab = new DeviceViewInterfaceOverviewTab();
				// The saved layout is applied before the page is added, the same way as for the
				// custom values list.
				if (!string.IsNullOrEmpty(ListviewConfigInterfacesOverview))
					ListViewColumnSerializer.SetListviewColumnsLayoutXml(interfacesOverviewTab.listviewInterfaceOverview, ListviewConfigInterfacesOverview);

				AdvancedTabPage interfacesOverviewTabPage = new AdvancedTabPage();
				interfacesOverviewTabPage.Padding = new Padding(8, 16, 8, 8);
				interfacesOverviewTabPage.Text = MainForm.ResourceStrings.GetString("DialogDeviceView.Tabs.InterfaceOverview.Caption");
				interfacesOverviewTabPage.Controls.Add(interfacesOverviewTab);
				interfacesOverviewTab.Dock = DockStyle.Fill;
				// The resulting order of top-level tabs is Overview, General, interface overview,
				// interface details, then DNS and custom values.
				tabcontrolDeviceInfo.TabPages.Insert(2, interfacesOverviewTabPage);
				advancedTooltip.RegisterTooltipClient(interfacesOverviewTab);

				//#### Handler for double click on interfaces overview tab list ####//
				interfacesOverviewTab.listviewInterfaceOverview.DoubleClick += delegate {
					// Overview rows and combobox entries are added in the same loop of
					// UpdateDialog, so row n corresponds to combobox entry n; the handler acts
					// only for exactly one selected row whose index lies inside the combobox
					// range.
					if (interfacesOverviewTab.listviewInterfaceOverview.SelectedIndices.Count == 1
						&& interfacesOverviewTab.listviewInterfaceOverview.SelectedIndices[0] >= 0
						&& interfacesOverviewTab.listviewInterfaceOverview.SelectedIndices[0] < interfacesDetailsTab.comboboxInterfaces.Items.Count
					) {
						// Selecting the matching combobox entry and then the details page takes
						// the user from a list row to that interface's details.
						interfacesDetailsTab.comboboxInterfaces.SelectedIndex = interfacesOverviewTab.listviewInterfaceOverview.SelectedIndices[0];
						tabcontrolDeviceInfo.SelectedTabPage = interfacesDetailsTabPage;
					}
				};
			}

			// Builds one panel per interface; i becomes the panel's Tag and, in the
			// single-interface layout, also sets the tab position 2 + i.
			for (int i = 0; i < device.Data.EthernetInterfaces.Length; i++) {
				DeviceViewEthernetInterfaceTab tab = new DeviceViewEthernetInterfaceTab();

				// One sub-tab per IP configuration; since sub-tabs are only created here, the
				// configuration count seen at construction is the one the dialog keeps.
				for (int j = 0; j < device.Data.EthernetInterfaces[i].IpConfigurations.Length; j++) {
					// Generate a tab for each IP configuration:
					DeviceViewIpConfigTab tabIpConfig = new DeviceViewIpConfigTab();

					AdvancedTabPage tabpageIpConfig = new AdvancedTabPage();
					// The configuration index is stored in Tag because UpdateDialog cannot rely on
					// a page's position once some pages are hidden; pages in the same tab control
					// without a Tag are skipped there.
					tabpageIpConfig.Tag = j;
					// Captions count from 1, so configuration index 0 is shown with the number 1
					// in the caption format.
					tabpageIpConfig.Text = string.Format(MainForm.ResourceStrings.GetString("DialogDeviceView.Tabs.InterfaceConfigTab.Caption"), j + 1);
					tabpageIpConfig.Padding = new Padding(8, 16, 8, 8);
					tabpageIpConfig.Controls.Add(tabIpConfig);
					tabIpConfig.Dock = DockStyle.Fill;

					tab.tabControlInterface.TabPages.Add(tabpageIpConfig);
					advancedTooltip.RegisterTooltipClient(tabIpConfig);
				}

				// With several interfaces the panels are placed, hidden, inside the details tab's
				// panel instead of on tab pages, which later makes their Parent something other
				// than an AdvancedTabPage.
				if (interfacesDetailsTab != null) {
					interfacesDetailsTab.panelInterfaces.Controls.Add(tab);
					tab.Visible = false;
				}
				else {
					// For a single interface the panel gets its own top-level page; its caption is
					// left empty here and set in UpdateDialog, because it depends on the interface
					// description.
					AdvancedTabPage tabpageInterface = new AdvancedTabPage();
					tabpageInterface.Padding = new Padding(8, 16, 8, 8);
					tabpageInterface.Controls.Add(tab);
					// With one interface i is 0, so the page lands at index 2, between General and
					// DNS.
					tabcontrolDeviceInfo.TabPages.Insert(2 + i, tabpageInterface);
				}

				tab.Dock = DockStyle.Fill;
				// Interface index read back in UpdateDialog; it must equal the position of the
				// interface in EthernetInterfaces.
				tab.Tag = i;
				advancedTooltip.RegisterTooltipClient(tab);
				interfaceTabs.Add(tab);
			}
		}

		#region Event Handlers

		/// <summary>
		/// Every data change triggers a full refresh of all tabs rather than an update of single
		/// fields.
		/// </summary>
		private void Device_DataChanged(object sender, EventArgs e) {
			UpdateDialog();
		}

		/// <summary>
		/// Detaching first stops the device from calling UpdateDialog on a closing form; the column
		/// layouts are then saved into the static properties for the next dialog instance.
		/// </summary>
		private void DeviceViewDialog_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
			device.DataChanged -= Device_DataChanged;
			ListviewConfigCustomValues = ListViewColumnSerializer.GetListviewColumnsLayoutXml(listviewCustomValues);
			// The interface overview layout is only saved when that tab exists, so closing a
			// dialog for a single-interface device leaves the previously stored value untouched.
			if (interfacesOverviewTab != null)
				ListviewConfigInterfacesOverview = ListViewColumnSerializer.GetListviewColumnsLayoutXml(interfacesOverviewTab.listviewInterfaceOverview);
		}

		#endregion

		#region DialogDeviceView Handling

		/// <summary>
		/// Refills every control from device.Data and recomputes which panels, rows, columns and
		/// tabs are visible. Lists such as the capability rows, custom values, interface overview,
		/// combobox and IP configuration messages are cleared before refilling, so repeated calls
		/// do not duplicate entries.
		/// </summary>
		private void UpdateDialog() {
			// Dialog title
			Text = string.Format(MainForm.ResourceStrings.GetString("Application.GenericDeviceRelatedDialogTitle"), device.Data.Tag ?? "", device.IPAddress);

			#region Overview Tab

			// Manufacturer
			labelOvManufacturerValue.Text = device.Data.Manufacturer;

			// Product
			labelOvProductValue.Text = device.Data.ProductType;

			// Serial No
			labelOvSerialValue.Text = device.Data.SerialNo;

			// SW Revision
			labelOvSwRevisionValue.Text = device.Data.SoftwareRevision;

			// Tag
			labelOvTagValue.Text = device.Data.Tag;

			// Initialize variables
			int ethIndex = 0;
			// Both indices are declared outside the loops so that, after a match, they still point
			// at the matching interface and configuration.
			int ipConfigIndex = 0;
			// Decides between the interface details and the no-interface message in the overview
			// section.
			bool ipMatch = false;

			// Search for the IP configuration where the IP address of the current connection is used
			for (ethIndex = 0; ethIndex < device.Data.EthernetInterfaces.Length; ethIndex++) {
				for (ipConfigIndex = 0; ipConfigIndex < device.Data.EthernetInterfaces[ethIndex].IpConfigurations.Length; ipConfigIndex++) {
					// Compares each configuration's active address with the address the device is
					// reached at; the first match in array order wins, so a duplicate address on a
					// later interface is never shown here.
					if (device.Data.EthernetInterfaces[ethIndex].IpConfigurations[ipConfigIndex].AddressAct == device.IPAddress) {
						// IP address of the connection was found in an IP configuration entry
						// => A match was found
						ipMatch = true;
						// The inner break keeps ipConfigIndex on the match; the outer break below
						// then keeps ethIndex.
						break;
					}
				}
				// Without this second break the outer loop would advance ethIndex and restart
				// ipConfigIndex at 0, losing the match.
				if (ipMatch)
					break;
			}

			// Example: a match on the third interface's second configuration leaves ethIndex 2 and
			// ipConfigIndex 1, so the heading is formatted with 3 and 2.
			if (ipMatch) {
				// IP match was found => Display the data of the interface and IP configuration

				// Heading
				sectionOvInterface.HeaderCaption.Text = string.Format(MainForm.ResourceStrings.GetString("DialogDeviceView.SectionOvInterface.Title"), ethIndex + 1, ipConfigIndex + 1);

				// Display panel with ethernet data
				panelOvCommInterface.Visible = true;
				// Exactly one of the two panels is visible, so the section shows either the
				// interface values or the no-interface message.
				panelOvNoCommInterface.Visible = false;

				// The text reads like speed / duplex, and gains a third part with the
				// autonegotiation label and state when autonegotiation is reported too.
				if ((device.Data.EthernetInterfaces[ethIndex].EthernetCapabilities & LorvonorEthernetCapabilities.EthernetSpeedDuplex) != 0) {
					// Ehternet speed and duplex can be read from the device
					// => Show current connection status

					// Speed and duplex
					labelOvEthernetParamsValue.Text = string.Format("{0} / {1}",
						string.Format(MainForm.ResourceStrings.GetString("Lorvonor.Values.EthernetSpeedFormat"), device.Data.EthernetInterfaces[ethIndex].SpeedAct),
						MainForm.ResourceStrings.GetString(device.Data.EthernetInterfaces[ethIndex].FullDuplexAct ? "Lorvonor.Values.EthernetDuplex.Full" : "Lorvonor.Values.EthernetDuplex.Half")
					);

					// Any AutoNegState other than Disabled is shown with the enabled text.
					if ((device.Data.EthernetInterfaces[ethIndex].EthernetCapabilities & LorvonorEthernetCapabilities.AutoNegotiation) != 0) {
						// Ehternet autonegotiation can be read from the device
						// => Show autonegotiation state
						labelOvEthernetParamsValue.Text += string.Format(" / {0} {1}",
							MainForm.ResourceStrings.GetString("Lorvonor.Fields.AutoNegotiation"),
							MainForm.ResourceStrings.GetString((device.Data.EthernetInterfaces[ethIndex].AutoNegState == LorvonorAutoNegState.Disabled) ? "Lorvonor.Values.AutoNegotiation.Disabled" : "Lorvonor.Values.AutoNegotiation.Enabled")
						);
					}
				}
				else {
					// No ethernet params are reported by the device
					panelOvEthernetParams.Visible = false;
				}

				// IP Config Source
				labelOvIpConfigStatusValue.Text = MainForm.ResourceStrings.GetString(device.Data.EthernetInterfaces[ethIndex].IpConfigurations[ipConfigIndex].AddressSource.GetEnumEntryLabel());

				// IP Address
				labelOvIpAddressValue.Text = device.Data.EthernetInterfaces[ethIndex].IpConfigurations[ipConfigIndex].AddressAct.ToString();

				// Subnet Mask
				labelOvSubnetMaskValue.Text = device.Data.EthernetInterfaces[ethIndex].IpConfigurations[ipConfigIndex].SubnetMaskAct.ToString();

				// Default Gateway
				labelOvDefaultGatewayValue.Text = device.Data.EthernetInterfaces[ethIndex].IpConfigurations[ipConfigIndex].DefaultGatewayAct.ToString();
			}
			else {
				// No matching IP configuration was found => Display info if the connection interface is not reported by the device

				// Heading
				sectionOvInterface.HeaderCaption.Text = string.Format(MainForm.ResourceStrings.GetString("DialogDeviceView.SectionOvInterface.Title"), '?', '?');

				// Hide panel with ethernet data and show a message instead
				panelOvNoCommInterface.Visible = true;
				// The heading uses '?' for both numbers; the labels of the hidden panel keep
				// whatever text a previous matching refresh wrote into them.
				panelOvCommInterface.Visible = false;
			}

			#endregion

			#region General Tab

			// Manufacturer
			textboxManufacturer.Text = device.Data.Manufacturer;

			// Product
			textboxProduct.Text = device.Data.ProductType;

			// Serial No
			textboxSerialNo.Text = device.Data.SerialNo;

			// SW Revision
			textboxSoftwareRevision.Text = device.Data.SoftwareRevision;

			// Tag
			textboxTag.Text = device.Data.Tag;

			// ConfigChangePending
			textboxConfigChangePending.Text = device.Data.ConfigChangePending ? MainForm.ResourceStrings.GetString("Lorvonor.Values.ConfigChangePending.True") : MainForm.ResourceStrings.GetString("Lorvonor.Values.ConfigChangePending.False");

			// Capabilities
			statuslistCapabilities.Items.Clear();
			// Each capability row is checked when its flag bit is set in GenericCapabilities.
			statuslistCapabilities.Items.Add(new StatusListItem(MainForm.ResourceStrings.GetString(LorvonorGenericCapabilities.DisplaySupported.GetEnumEntryLabel()), ((device.Data.GenericCapabilities & LorvonorGenericCapabilities.DisplaySupported) != 0)));
			statuslistCapabilities.Items.Add(new StatusListItem(MainForm.ResourceStrings.GetString(LorvonorGenericCapabilities.BlinkSupported.GetEnumEntryLabel()), ((device.Data.GenericCapabilities & LorvonorGenericCapabilities.BlinkSupported) != 0)));
			statuslistCapabilities.Items.Add(new StatusListItem(MainForm.ResourceStrings.GetString(LorvonorGenericCapabilities.Restart.GetEnumEntryLabel()), ((device.Data.GenericCapabilities & LorvonorGenericCapabilities.Restart) != 0)));
			// The reset row is checked when either the Reset or the FactoryResetStorage bit is
			// set, so both flags appear as a single entry.
			statuslistCapabilities.Items.Add(new StatusListItem(MainForm.ResourceStrings.GetString(LorvonorGenericCapabilities.Reset.GetEnumEntryLabel()), ((device.Data.GenericCapabilities & LorvonorGenericCapabilities.Reset) != 0) || ((device.Data.GenericCapabilities & LorvonorGenericCapabilities.FactoryResetStorage) != 0)));
			statuslistCapabilities.Items.Add(new StatusListItem(MainForm.ResourceStrings.GetString(LorvonorGenericCapabilities.FactoryResetSettings.GetEnumEntryLabel()), ((device.Data.GenericCapabilities & LorvonorGenericCapabilities.FactoryResetSettings) != 0)));
			statuslistCapabilities.Items.Add(new StatusListItem(MainForm.ResourceStrings.GetString(LorvonorGenericCapabilities.Discard.GetEnumEntryLabel()), ((device.Data.GenericCapabilities & LorvonorGenericCapabilities.Discard) != 0)));

			// Firmware update counts as supported for any FirmwareUpdateCapabilities value other
			// than Disabled.
			statuslistCapabilities.Items.Add(new StatusListItem(MainForm.ResourceStrings.GetString("Lorvonor.Fields.FirmwareUpdate"), device.Data.FirmwareUpdateCapabilities != LorvonorFirmwareUpdateCapabilities.Disabled));

			// The log rows come last, after the firmware row, and only exist in the list while the
			// dialog runs in service mode.
			if (serviceModeActivated) {
				// Show the log file entry only if the service mode is activated
				statuslistCapabilities.Items.Add(new StatusListItem(MainForm.ResourceStrings.GetString(LorvonorLogCapabilities.Clear.GetEnumEntryLabel()), ((device.Data.LogCapabilities & LorvonorLogCapabilities.Clear) != 0)));
				statuslistCapabilities.Items.Add(new StatusListItem(MainForm.ResourceStrings.GetString(LorvonorLogCapabilities.Read.GetEnumEntryLabel()), ((device.Data.LogCapabilities & LorvonorLogCapabilities.Read) != 0)));
			}

			// Check, if names of the device can be read
			if (((device.Data.IpCapabilities & LorvonorIpCapabilities.DnsSupported) != 0) || ((device.Data.IpCapabilities & LorvonorIpCapabilities.HostnameSupported) != 0)) {
				// Set when any configured DNS or hostname value differs from the one in use; it
				// drives both the header row and the configured-value columns for every row on the
				// tab.
				bool dnsHeader = false;
				// True when DNS is writable, so configured DNS server and domain values were
				// filled and may be shown.
				bool dnsConfCapability = false;
				// True when the hostname is writable, so a configured hostname was filled and may
				// be shown.
				bool dnsHostnameConfCapability = false;

				// DNS servers and default domain can be read from the device
				if ((device.Data.IpCapabilities & LorvonorIpCapabilities.DnsSupported) != 0) {
					// Show the panels of entries of DNS servers
					panelDnsServer1.Visible = true;
					panelDnsServer2.Visible = true;
					panelDnsDefaultDomain.Visible = true;

					// Active values are shown whenever DNS is supported; configured values only
					// when DNS is also writable.
					textboxDnsServer1Act.Text = device.Data.NameServer1Act.ToString();
					textboxDnsServer2Act.Text = device.Data.NameServer2Act.ToString();
					textboxDnsDefaultDomainAct.Text = device.Data.DefaultDomainAct;

					if ((device.Data.IpCapabilities & LorvonorIpCapabilities.DnsWritable) != 0) {
						// Values of configured DNS can be read from the device as well
						dnsConfCapability = true;

						// Configured values are filled even when they equal the active ones, but
						// stay hidden unless some difference turns the header on.
						textboxDnsServer1Conf.Text = device.Data.NameServer1.ToString();
						textboxDnsServer2Conf.Text = device.Data.NameServer2.ToString();
						textboxDnsDefaultDomainConf.Text = device.Data.DefaultDomain;

						// Check, if the configured values differ from the currently used values
						if ((device.Data.NameServer1Act != device.Data.NameServer1) || (device.Data.NameServer2Act != device.Data.NameServer2) || (device.Data.DefaultDomainAct != device.Data.DefaultDomain)) {
							// Configured values differ from the currently used values
							// => Show header row
							dnsHeader = true;
						}
					}
				}
				else {
					// Hide the panels of entries of DNS servers
					panelDnsServer1.Visible = false;
					// Hidden panels keep the text of earlier refreshes; it is overwritten when the
					// capability is reported again.
					panelDnsServer2.Visible = false;
					panelDnsDefaultDomain.Visible = false;
				}

				// Check, if the hostname of the device can be read
				if ((device.Data.IpCapabilities & LorvonorIpCapabilities.HostnameSupported) != 0) {
					// Show the panel of entry of the device hostname
					panelDnsHostname.Visible = true;

					// Active hostname is shown whenever the hostname is supported, independent of
					// the DNS bits.
					textboxDnsHostnameAct.Text = device.Data.HostnameAct;

					if ((device.Data.IpCapabilities & LorvonorIpCapabilities.HostnameWritable) != 0) {
						// Value of the configured hostname can be read from the device as well
						dnsHostnameConfCapability = true;

						textboxDnsHostnameConf.Text = device.Data.Hostname;

						// Check, if the configured value differs from the currently used value
						if (device.Data.HostnameAct != device.Data.Hostname) {
							// Configured value differs from the currently used value
							// => Show header row
							dnsHeader = true;
						}
					}
				}
				else {
					// Hide the panel of entry of the device hostname
					panelDnsHostname.Visible = false;
				}

				// Show header panel with column headers only if configured values differ from the currently used values
				panelDnsHeader.Visible = dnsHeader;

				// Show the panels of configured values only if the feature is supported by the device
				textboxDnsServer1Conf.Visible = dnsHeader && dnsConfCapability;
				// A configured column needs both a difference somewhere on the tab and the
				// matching writable capability.
				textboxDnsServer2Conf.Visible = dnsHeader && dnsConfCapability;
				textboxDnsDefaultDomainConf.Visible = dnsHeader && dnsConfCapability;
				// Example: configured and active hostname are equal but DNS server 1 differs;
				// dnsHeader is set by the DNS block, so the configured hostname column appears as
				// well, showing the unchanged name.
				textboxDnsHostnameConf.Visible = dnsHeader && dnsHostnameConfCapability;

				// Show the DNS tab
				tabpageDns.TabVisible = true;
			}
			else
				tabpageDns.TabVisible = false;

			// Check, if custom values are available
			if ((device.Data.CustomValues != null) && (device.Data.CustomValues.Count > 0)) {
				// Show the custom values tab
				tabpageCustomValues.TabVisible = true;

				// Clear the items within the listview
				listviewCustomValues.Items.Clear();

				// Go through all custom values
				foreach (ILorvonorCustomValue customValue in device.Data.CustomValues) {
					// Create a new item for the listview
					ListViewItem item = new ListViewItem(new string[] { customValue.Label.ToString(), (customValue.Value == null) ? "" : customValue.Value.ToString() });

					// Check, if a group is defined
					ListViewGroup itemGroup = null;
					// Values with a null or empty group get no group and are listed outside any
					// group.
					if (!string.IsNullOrEmpty(customValue.Group)) {
						// Check, if the group already exists within the listview
						foreach (ListViewGroup group in listviewCustomValues.Groups) {
							// Group names are compared case-insensitively, so 'Network' and
							// 'network' share one group, which keeps the header of whichever was
							// created first.
							if (group.Header.ToLowerInvariant() == customValue.Group.ToLowerInvariant()) {
								// Listview group is available already, so use it for item
								itemGroup = group;
								break;
							}
						}

						// Check, if no listview group could be found yet
						if (itemGroup == null) {
							// Create a new listview group and use it for item
							itemGroup = new ListViewGroup(customValue.Group);
							// Only the items are cleared on refresh, not the groups, so a group
							// created by an earlier refresh is found again by the loop above and
							// reused.
							listviewCustomValues.Groups.Add(itemGroup);
						}
					}

					// Assign the group to the item
					item.Group = itemGroup;

					// Insert the item into the list
					listviewCustomValues.Items.Add(item);
				}
			}
			else
				tabpageCustomValues.TabVisible = false;

			#endregion

			// Ethernet Interface Tabs

			// Clear list of interfaces
			if (interfacesOverviewTab != null)
				interfacesOverviewTab.listviewInterfaceOverview.Items.Clear();
			// Both lists are rebuilt in the loop below; clearing them first prevents duplicates on
			// every refresh.
			if (interfacesDetailsTab != null)
				interfacesDetailsTab.comboboxInterfaces.Items.Clear();

			// Update interface tabs
			foreach (DeviceViewEthernetInterfaceTab tab in interfaceTabs) {
				// Tag was set to the interface index in InitializeDialog and selects the matching
				// data entry.
				int tabEth = (int)tab.Tag;
				ILorvonorEthernetInterface ethDev = device.Data.EthernetInterfaces[tabEth];

				// MAC Address
				tab.textboxMacAddress.Text = ethDev.MacAddress.ToString();
				// Vendor lookup by MAC address; with no known vendor the text is just the address,
				// otherwise the vendor name is appended in brackets.
				LORVINOR.FT.Net.MacOui mac = MainForm.MacOuiList.GetVendor(ethDev.MacAddress);
				if (mac != null)
					tab.textboxMacAddress.Text += string.Format(" [{0}]", mac.Vendor);

				// Interface status
				tab.textboxInterfaceStatus.Text = MainForm.ResourceStrings.GetString(ethDev.InterfaceUp ? "Lorvonor.Values.InterfaceState.Up" : "Lorvonor.Values.InterfaceState.Down");

				// Interface description
				if (ethDev.Description != null) {
					// A null description hides the row, while an empty string still shows the row
					// with an empty box.
					tab.textboxInterfaceDescription.Text = ethDev.Description;
					tab.panelInterfaceDescription.Visible = true;
				}
				else
					tab.panelInterfaceDescription.Visible = false;

				// Becomes true when the link, autonegotiation or speed/duplex row is shown; if
				// none is, the parameter sub-tab is hidden.
				bool showInterfaceTab = false;

				// Link state comes from LinkUp when reported; otherwise, if speed is readable, a
				// nonzero SpeedAct counts as link up, e.g. 100 gives up and 0 gives down; with
				// neither it stays null and the row is hidden.
				bool? linkUp = null;
				if (ethDev.LinkUp != null)
					linkUp = (bool)ethDev.LinkUp;
				else if ((ethDev.EthernetCapabilities & LorvonorEthernetCapabilities.EthernetSpeedDuplex) != 0)
					linkUp = device.Data.EthernetInterfaces[tabEth].SpeedAct != 0;

				// Link status
				if (linkUp != null) {
					tab.panelLinkState.Visible = true;
					tab.textboxLinkState.Text = MainForm.ResourceStrings.GetString((bool)linkUp ? "Lorvonor.Values.LinkState.Up" : "Lorvonor.Values.LinkState.Down");
					showInterfaceTab = true;
				}
				else
					tab.panelLinkState.Visible = false;

				// Autonegotiation state is shown through its enum label whenever the interface
				// reports the capability.
				if ((ethDev.EthernetCapabilities & LorvonorEthernetCapabilities.AutoNegotiation) != 0) {
					// Auto negotiation status
					tab.panelAutoNegState.Visible = true;
					tab.textboxAutoNegState.Text = MainForm.ResourceStrings.GetString(ethDev.AutoNegState.GetEnumEntryLabel());
					showInterfaceTab = true;
				}
				else
					tab.panelAutoNegState.Visible = false;

				// Active speed and duplex are shown when readable; the configured columns
				// additionally need the setup capability.
				if ((ethDev.EthernetCapabilities & LorvonorEthernetCapabilities.EthernetSpeedDuplex) != 0) {
					// Speed and duplex
					tab.panelSpeed.Visible = true;
					tab.panelDuplex.Visible = true;
					tab.textboxSpeedAct.Text = string.Format(MainForm.ResourceStrings.GetString("Lorvonor.Values.EthernetSpeedFormat"), ethDev.SpeedAct);
					tab.textboxDuplexAct.Text = MainForm.ResourceStrings.GetString(ethDev.FullDuplexAct ? "Lorvonor.Values.EthernetDuplex.Full" : "Lorvonor.Values.EthernetDuplex.Half");

					// Configured speed and duplex appear only when the device lets them be set and
					// at least one differs from the active value.
					if ((ethDev.EthernetCapabilities & LorvonorEthernetCapabilities.EthernetSpeedDuplexSetup) != 0) {
						// Check, if the configured values differ from the currently used values
						if ((ethDev.Speed != ethDev.SpeedAct) || (ethDev.FullDuplex != ethDev.FullDuplexAct)) {
							// Example: configured 100 full duplex, active 10 half duplex; both
							// differ, so the header row and both configured boxes are shown.
							tab.textboxSpeedConf.Text = string.Format(MainForm.ResourceStrings.GetString("Lorvonor.Values.EthernetSpeedFormat"), ethDev.Speed);
							tab.textboxDuplexConf.Text = MainForm.ResourceStrings.GetString(ethDev.FullDuplex ? "Lorvonor.Values.EthernetDuplex.Full" : "Lorvonor.Values.EthernetDuplex.Half");

							// Configured values differ from the currently used values
							// => Show header row
							tab.panelInterfaceHeader.Visible = true;
							tab.textboxSpeedConf.Visible = true;
							tab.textboxDuplexConf.Visible = true;
						}
						else {
							// Configured values are equal to the currently used values
							// => Hide header row
							tab.panelInterfaceHeader.Visible = false;
							tab.textboxSpeedConf.Visible = false;
							tab.textboxDuplexConf.Visible = false;
						}
					}
					else {
						// Hide header row
						tab.panelInterfaceHeader.Visible = false;
						tab.textboxSpeedConf.Visible = false;
						tab.textboxDuplexConf.Visible = false;
					}
					showInterfaceTab = true;
				}
				else {
					// Without readable speed the header row goes too, since it only labels the
					// speed and duplex columns.
					tab.panelSpeed.Visible = false;
					tab.panelDuplex.Visible = false;
					tab.panelInterfaceHeader.Visible = false;
				}

				// Show the tab of the interface parameters only if any of its entries is shown
				tab.tabpageInterfaceParams.TabVisible = showInterfaceTab;

				// Name the tabs of the interfaces
				AdvancedTabPage parent = tab.Parent as AdvancedTabPage;
				// Parent is an AdvancedTabPage only in the single-interface layout; in the
				// multi-interface layout the panel sits in the details tab's panel, so the else
				// branch lists it there instead.
				if (parent != null) {
					// Tabs to select the interfaces are positioned as a tab bar
					// => Each interface has its own tab page which needs to be named

					if (!string.IsNullOrEmpty(ethDev.Description))
						parent.Text = string.Format(MainForm.ResourceStrings.GetString("DialogDeviceView.Tabs.InterfaceTab.Named.Caption"), ethDev.Description, tabEth + 1);
					else
						parent.Text = string.Format(MainForm.ResourceStrings.GetString("DialogDeviceView.Tabs.InterfaceTab.Generic.Caption"), tabEth + 1);
				}
				else {
					// Interfaces are shown within the interface details tab
					// => List the interfaces as entry in the listview of interface overview and in the combobox of interface details

					// Build name of interface
					string interfaceName;
					// Named entries use the description and the number, generic ones only the
					// number; e.g. interface index 0 without a description gets number 1.
					if (!string.IsNullOrEmpty(ethDev.Description))
						interfaceName = string.Format(MainForm.ResourceStrings.GetString("DialogDeviceView.Tabs.InterfaceTab.Named.List"), ethDev.Description, tabEth + 1);
					else
						interfaceName = string.Format(MainForm.ResourceStrings.GetString("DialogDeviceView.Tabs.InterfaceTab.Generic.Caption"), tabEth + 1);

					// Get link state and speed/duplex
					string linkSpeedDuplex = "";
					// Examples: interface down gives the down text; interface up with unknown link
					// gives the interface-up text; link down gives the link-down text; link up
					// with readable speed gives link up | speed | duplex.
					if (!ethDev.InterfaceUp)
						linkSpeedDuplex = MainForm.ResourceStrings.GetString("Lorvonor.Values.InterfaceState.Down");
					else {
						linkSpeedDuplex = MainForm.ResourceStrings.GetString("Lorvonor.Values.InterfaceState.Up");
						// A null link state leaves the interface-up text unchanged.
						if (linkUp != null) {
							linkSpeedDuplex = MainForm.ResourceStrings.GetString((bool)linkUp ? "Lorvonor.Values.LinkState.Up" : "Lorvonor.Values.LinkState.Down");
							// Speed and duplex are appended only for an up link, since a down link
							// has nothing meaningful to report.
							if ((bool)linkUp && ((ethDev.EthernetCapabilities & LorvonorEthernetCapabilities.EthernetSpeedDuplex) != 0))
								linkSpeedDuplex += string.Format(" | {0} | {1}", string.Format(MainForm.ResourceStrings.GetString("Lorvonor.Values.EthernetSpeedFormat"), ethDev.SpeedAct), MainForm.ResourceStrings.GetString(ethDev.FullDuplexAct ? "Lorvonor.Values.EthernetDuplex.Full" : "Lorvonor.Values.EthernetDuplex.Half"));
						}
					}

					// Get IP config
					string ipConfig = "";
					// Only the first IP configuration is summarized; addresses are left out for
					// disabled, unsupported, probing and pending sources, and ' | ...' marks
					// further configurations, e.g. address | mask | source | ... for two
					// configurations.
					if (ethDev.IpConfigurations.Length > 0) {
						if ((ethDev.IpConfigurations[0].AddressSource != LorvonorIpAddressSource.Disabled) && (ethDev.IpConfigurations[0].AddressSource != LorvonorIpAddressSource.AllUnsupported) && (ethDev.IpConfigurations[0].AddressSource != LorvonorIpAddressSource.Probing) && (ethDev.IpConfigurations[0].AddressSource != LorvonorIpAddressSource.AddressSourcePending))
							ipConfig = string.Format("{0} | {1} | ", ethDev.IpConfigurations[0].AddressAct, ethDev.IpConfigurations[0].SubnetMaskAct);
						ipConfig += MainForm.ResourceStrings.GetString(ethDev.IpConfigurations[0].AddressSource.GetEnumEntryLabel());
						if (ethDev.IpConfigurations.Length > 1)
							ipConfig += " | ...";
					}

					// Interface for overview listbox
					interfacesOverviewTab.listviewInterfaceOverview.Items.Add(new ListViewItem(new string[] {
						(tabEth + 1).ToString(), // Interface number
						interfaceName, // Interface description
						ethDev.MacAddress.ToString(), // MAC address
						linkSpeedDuplex, // Link state and speed/duplex
						ipConfig // IP config
					}));

					// Entry for combobox to select the interface to show the details of
					interfacesDetailsTab.comboboxInterfaces.Items.Add(new DeviceViewInterfaceDetailsTab.ComboboxInterfaceItem(string.Format("{0} - {1} - {2}", tabEth + 1, ethDev.MacAddress, interfaceName), tab));
				}

				// IP config tabs

				bool showTabIpConfig = false;

				// Walks every page of the interface's inner tab control, including pages without a
				// Tag; showTabIpConfig ends true when at least one page is visible, and the
				// parameter page's visibility set just above already counts.
				foreach (AdvancedTabPage tabpageIpConfig in tab.tabControlInterface.TabPages) {
					showTabIpConfig |= tabpageIpConfig.TabVisible;

					if (tabpageIpConfig.Tag != null) {
						// The tag of the tab page contains the index of the IP configuration within the device's data structure
						// => Use this tag for identification, as the TabIndex property of the tab page will not be the same when the tab page is not visible

						int tabIp = (int)tabpageIpConfig.Tag;
						// Each configuration page holds the single control added in
						// InitializeDialog, so Controls[0] is its configuration view.
						DeviceViewIpConfigTab tabIpConfig = tabpageIpConfig.Controls[0] as DeviceViewIpConfigTab;
						// Cleared so the DHCP notice below is not added once more on every
						// refresh.
						tabIpConfig.messageareaIpConfig.Messages.Clear();

						// Same pattern as on the DNS tab: one difference flag for the header and
						// one capability flag per group of configured columns.
						bool ipConfigHeader = false;
						bool ipConfigConfCapability = false;
						bool ipConfigDhcpConfCapability = false;

						// Current state
						tabIpConfig.textboxIpConfigState.Text = MainForm.ResourceStrings.GetString(ethDev.IpConfigurations[tabIp].AddressSource.GetEnumEntryLabel());

						// Check, if the DHCP setting is supported
						if ((ethDev.IpConfigurations[tabIp].IpConfigCapabilities & LorvonorIpConfigCapabilities.Dhcp) != 0) {
							// DHCP continuous configuration is supported
							// => Show DHCP panel
							tabIpConfig.panelDhcp.Visible = true;

							// Read DHCP status
							tabIpConfig.textboxDhcpAct.Text = MainForm.ResourceStrings.GetString(ethDev.IpConfigurations[tabIp].DhcpAct ? "Lorvonor.Values.Dhcp.Enabled" : "Lorvonor.Values.Dhcp.Disabled");

							// Check, if the DHCP setting can be configured
							if ((ethDev.IpConfigurations[tabIp].IpConfigCapabilities & LorvonorIpConfigCapabilities.DhcpConf) != 0) {
								// DHCP setting can be configured
								ipConfigDhcpConfCapability = true;

								// Read configured DHCP state
								tabIpConfig.textboxDhcpConf.Text = MainForm.ResourceStrings.GetString(ethDev.IpConfigurations[tabIp].Dhcp ? "Lorvonor.Values.Dhcp.Enabled" : "Lorvonor.Values.Dhcp.Disabled");

								// Check, if the configured individual values differ from the currently used values
								if (ethDev.IpConfigurations[tabIp].Dhcp != ethDev.IpConfigurations[tabIp].DhcpAct) {
									// Configured values differ from the currently used values
									// => Show header row
									ipConfigHeader = true;
								}
							}
						}
						else {
							// DHCP continuous configuration is not supported
							// => Hide DHCP panel and show message
							tabIpConfig.panelDhcp.Visible = false;
							tabIpConfig.messageareaIpConfig.Messages.Add(new MessageTemplate(null, MainForm.ResourceStrings.GetString("DialogDeviceView.InfoTexts.DhcpNotSupported"), (System.Drawing.Bitmap)(MainForm.ResourceImages.GetObject("InformationIcon"))));
						}

						// Three display cases: Disabled writes the Disabled label into all three
						// boxes, the unsupported, probing and pending sources write a generic
						// pending text, and any other source shows the actual address, mask and
						// gateway.
						if (ethDev.IpConfigurations[tabIp].AddressSource == LorvonorIpAddressSource.Disabled) {
							// IP address is off
							// => Show disabled message for e.g. Ip address, subnetmask and gateway
							tabIpConfig.textboxIpAddressAct.Text = MainForm.ResourceStrings.GetString(LorvonorIpAddressSource.Disabled.GetEnumEntryLabel());
							tabIpConfig.textboxSubnetMaskAct.Text = MainForm.ResourceStrings.GetString(LorvonorIpAddressSource.Disabled.GetEnumEntryLabel());
							tabIpConfig.textboxGatewayAct.Text = MainForm.ResourceStrings.GetString(LorvonorIpAddressSource.Disabled.GetEnumEntryLabel());
						}
						else if ((ethDev.IpConfigurations[tabIp].AddressSource == LorvonorIpAddressSource.AllUnsupported) || (ethDev.IpConfigurations[tabIp].AddressSource == LorvonorIpAddressSource.Probing) || (ethDev.IpConfigurations[tabIp].AddressSource == LorvonorIpAddressSource.AddressSourcePending)) {
							// IP address is unavailable/being determined
							// => Show unavailable message
							tabIpConfig.textboxIpAddressAct.Text = MainForm.ResourceStrings.GetString("Lorvonor.Values.IpConfigSource.GenericPending");
							tabIpConfig.textboxSubnetMaskAct.Text = MainForm.ResourceStrings.GetString("Lorvonor.Values.IpConfigSource.GenericPending");
							tabIpConfig.textboxGatewayAct.Text = MainForm.ResourceStrings.GetString("Lorvonor.Values.IpConfigSource.GenericPending");
						}
						else {
							// IP address is on
							// => Show status of IP address, subnetmask and gateway
							tabIpConfig.textboxIpAddressAct.Text = ethDev.IpConfigurations[tabIp].AddressAct.ToString();
							tabIpConfig.textboxSubnetMaskAct.Text = ethDev.IpConfigurations[tabIp].SubnetMaskAct.ToString();
							tabIpConfig.textboxGatewayAct.Text = ethDev.IpConfigurations[tabIp].DefaultGatewayAct.ToString();
						}

						// Check, if configuration of individual ip address is supported
						if ((ethDev.IpConfigurations[tabIp].IpConfigCapabilities & LorvonorIpConfigCapabilities.Address) != 0) {
							// Configuration of individual ip address is supported
							// => Show configured IP address, subnetmask and gateway
							ipConfigConfCapability = true;
							// Configured values are filled whenever the address is configurable,
							// but only shown when some difference turned the header on.
							tabIpConfig.textboxIpAddressConf.Text = ethDev.IpConfigurations[tabIp].Address.ToString();
							tabIpConfig.textboxSubnetMaskConf.Text = ethDev.IpConfigurations[tabIp].SubnetMask.ToString();
							tabIpConfig.textboxGatewayConf.Text = ethDev.IpConfigurations[tabIp].DefaultGateway.ToString();

							// Check, if the configured individual values differ from the currently used values
							if ((ethDev.IpConfigurations[tabIp].Address != ethDev.IpConfigurations[tabIp].AddressAct) || (ethDev.IpConfigurations[tabIp].SubnetMask != ethDev.IpConfigurations[tabIp].SubnetMaskAct) || (ethDev.IpConfigurations[tabIp].DefaultGateway != ethDev.IpConfigurations[tabIp].DefaultGatewayAct)) {
								// Configured values differ from the currently used values
								// => Show header row
								ipConfigHeader = true;
							}
						}

						// Show header row only if differences were found
						tabIpConfig.panelIpConfigHeader.Visible = ipConfigHeader;
						// Example: DHCP configurable and unchanged, but the configured address
						// differs from the active one; the header turns on, so both the DHCP and
						// address columns show, the DHCP one with its unchanged value.
						tabIpConfig.textboxDhcpConf.Visible = ipConfigHeader && ipConfigDhcpConfCapability;
						tabIpConfig.textboxIpAddressConf.Visible = ipConfigHeader && ipConfigConfCapability;
						tabIpConfig.textboxSubnetMaskConf.Visible = ipConfigHeader && ipConfigConfCapability;
						tabIpConfig.textboxGatewayConf.Visible = ipConfigHeader && ipConfigConfCapability;

						// Check, if ACD supported
						if ((ethDev.IpConfigurations[tabIp].IpConfigCapabilities & LorvonorIpConfigCapabilities.Acd) != 0) {
							// ACD is supported
							// => Show ACD section
							tabIpConfig.textboxAcdState.Text = MainForm.ResourceStrings.GetString(ethDev.IpConfigurations[tabIp].AcdState.GetEnumEntryLabel());

							// Read last conflict
							LORVINOR.FT.Net.IPAddress lastConflict = ethDev.IpConfigurations[tabIp].AcdLastConflict;
							// An empty last-conflict address shows the None text instead of an
							// address.
							if (lastConflict.IsEmpty)
								tabIpConfig.textboxAcdConflict.Text = MainForm.ResourceStrings.GetString("Lorvonor.Values.Acd.LastConflict.None");
							else
								tabIpConfig.textboxAcdConflict.Text = ethDev.IpConfigurations[tabIp].AcdLastConflict.ToString();

							tabIpConfig.sectionAcd.Visible = true;
						}
						else
							// ACD is not supported
							// => Hide ACD section
							tabIpConfig.sectionAcd.Visible = false;
					}
				}

				// Show the tabs of the ip configurations
				tab.tabControlInterface.Visible = showTabIpConfig;
			}

			// Select the first interface in the interface details tab if no interface is selected yet
			if (interfacesDetailsTab != null) {
				// Selects the first interface when the combobox has entries but no selection, as
				// on the first refresh; an existing selection is left as it is.
				if (interfacesDetailsTab.comboboxInterfaces.SelectedIndex < 0 && interfacesDetailsTab.comboboxInterfaces.Items.Count > 0)
					interfacesDetailsTab.comboboxInterfaces.SelectedIndex = 0;
			}
		}

		#endregion

		/// <summary>
		/// Disposes the designer's components container, which the tooltip was created with, before
		/// the base form disposal runs.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeviceViewDialog));
			this.tabcontrolDeviceInfo = new PFCoDIA.Components.GUI.NativeControls.AdvancedTabControl.AdvancedTabControl();
			this.tabpageOverview = new PFCoDIA.Components.GUI.NativeControls.AdvancedTabControl.AdvancedTabPage();
			this.sectionOvInterface = new PFCoDIA.Components.GUI.NativeControls.GroupingSection();
			this.panelOvNoCommInterface = new PFCoDIA.Components.GUI.NativeControls.AdvancedPanel();
			this.messageareaCommInterface = new PFCoDIA.Components.GUI.NativeControls.MessageArea.MessageArea();
			this.panelOvCommInterface = new PFCoDIA.Components.GUI.NativeControls.AdvancedPanel();
			this.panelOvDefaultGateway = new PFCoDIA.Components.GUI.NativeControls.AdvancedPanel();
			this.labelOvDefaultGatewayValue = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
			this.labelOvDefaultGateway = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
			this.panelOvSubnetMask = new PFCoDIA.Components.GUI.NativeControls.AdvancedPanel();
			this.labelOvSubnetMaskValue = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
			this.labelOvSubnetMask = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
			this.panelOvIpAddress = new PFCoDIA.Components.GUI.NativeControls.AdvancedPanel();
			this.labelOvIpAddressValue = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
			this.labelOvIpAddress = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
			this.panelOvIpConfigStatus = new PFCoDIA.Components.GUI.NativeControls.AdvancedPanel();
			this.labelOvIpConfigStatusValue = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
			this.labelOvIpConfigStatus = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
			this.panelOvEthernetParams = new PFCoDIA.Components.GUI.NativeControls.AdvancedPanel();
			this.labelOvEthernetParamsValue = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
			this.labelOvEthernetParams = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
			this.panelOvTag = new PFCoDIA.Components.GUI.NativeControls.AdvancedPanel();
			this.labelOvTagValue = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
			this.labelOvTag = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
			this.panelOvRevision = new PFCoDIA.Components.GUI.NativeControls.AdvancedPanel();
			this.labelOvSwRevisionValue = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
			this.labelOvSwRevision = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
			this.panelOvSerial = new PFCoDIA.Components.GUI.NativeControls.AdvancedPanel();
			this.labelOvSerialValue = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
			this.labelOvSerial = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
			this.panelOvProduct = new PFCoDIA.Components.GUI.NativeControls.AdvancedPanel();
			this.labelOvProductValue = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
			this.labelOvProduct = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
			this.panelOvManufacturer = new PFCoDIA.Components.GUI.NativeControls.AdvancedPanel();
			this.labelOvManufacturerValue = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
			this.labelOvManufacturer = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
			this.tabpageGeneral = new PFCoDIA.Components.GUI.NativeControls.AdvancedTabControl.AdvancedTabPage();
			this.panelCapabilities = new PFCoDIA.Components.GUI.NativeControls.AdvancedPanel();
			this.labelCapabilities = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
			this.statuslistCapabilities = new PFCoDIA.Components.GUI.NativeControls.StatusList();
			this.panelConfigChangePending = new PFCoDIA.Components.GUI.NativeControls.AdvancedPanel();
			this.textboxConfigChangePending = new PFCoDIA.Components.GUI.NativeControls.AdvancedTextBox();
			this.labelConfigChangePending = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
			this.panelTag = new PFCoDIA.Components.GUI.NativeControls.AdvancedPanel();
			this.textboxTag = new PFCoDIA.Components.GUI.NativeControls.AdvancedTextBox();
			this.labelTag = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
			this.panelSoftwareRevision = new PFCoDIA.Components.GUI.NativeControls.AdvancedPanel();
			this.textboxSoftwareRevision = new PFCoDIA.Components.GUI.NativeControls.AdvancedTextBox();
			this.labelSoftwareRevision = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
			this.panelSerialNo = new PFCoDIA.Components.GUI.NativeControls.AdvancedPanel();
			this.textboxSerialNo = new PFCoDIA.Components.GUI.NativeControls.AdvancedTextBox();
			this.labelSerialNo = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
			this.panelProduct = new PFCoDIA.Components.GUI.NativeControls.AdvancedPanel();
			this.labelProduct = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
			this.textboxProduct = new PFCoDIA.Components.GUI.NativeControls.AdvancedTextBox();
			this.panelManufacturer = new PFCoDIA.Components.GUI.NativeControls.AdvancedPanel();
			this.labelManufacturer = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
			this.textboxManufacturer = new PFCoDIA.Components.GUI.NativeControls.AdvancedTextBox();
			this.tabpageDns = new PFCoDIA.Components.GUI.NativeControls.AdvancedTabControl.AdvancedTabPage();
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
			this.tabpageCustomValues = new PFCoDIA.Components.GUI.NativeControls.AdvancedTabControl.AdvancedTabPage();
			this.listviewCustomValues = new System.Windows.Forms.ListView();
			this.columnheaderIdentifier = new System.Windows.Forms.ColumnHeader();
			this.columnheaderValue = new System.Windows.Forms.ColumnHeader();
			this.buttonClose = new System.Windows.Forms.Button();
			this.advancedTooltip = new PFCoDIA.Components.GUI.NativeControls.AdvancedTooltip.AdvancedTooltip(this.components);
			((System.ComponentModel.ISupportInitialize)(this.tabcontrolDeviceInfo)).BeginInit();
			this.tabcontrolDeviceInfo.SuspendLayout();
			this.tabpageOverview.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.sectionOvInterface)).BeginInit();
			this.sectionOvInterface.SuspendLayout();
			this.panelOvNoCommInterface.SuspendLayout();
			this.panelOvCommInterface.SuspendLayout();
			this.panelOvDefaultGateway.SuspendLayout();
			this.panelOvSubnetMask.SuspendLayout();
			this.panelOvIpAddress.SuspendLayout();
			this.panelOvIpConfigStatus.SuspendLayout();
			this.panelOvEthernetParams.SuspendLayout();
			this.panelOvTag.SuspendLayout();
			this.panelOvRevision.SuspendLayout();
			this.panelOvSerial.SuspendLayout();
			this.panelOvProduct.SuspendLayout();
			this.panelOvManufacturer.SuspendLayout();
			this.tabpageGeneral.SuspendLayout();
			this.panelCapabilities.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.statuslistCapabilities)).BeginInit();
			this.panelConfigChangePending.SuspendLayout();
			this.panelTag.SuspendLayout();
			this.panelSoftwareRevision.SuspendLayout();
			this.panelSerialNo.SuspendLayout();
			this.panelProduct.SuspendLayout();
			this.panelManufacturer.SuspendLayout();
			this.tabpageDns.SuspendLayout();
			this.panelDnsHostname.SuspendLayout();
			this.panelDnsDefaultDomain.SuspendLayout();
			this.panelDnsServer2.SuspendLayout();
			this.panelDnsServer1.SuspendLayout();
			this.panelDnsHeader.SuspendLayout();
			this.tabpageCustomValues.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabcontrolDeviceInfo
			// 
			this.advancedTooltip.SetAdvancedTooltipClientDetected(this.tabcontrolDeviceInfo, true);
			this.tabcontrolDeviceInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.tabcontrolDeviceInfo.Controls.Add(this.tabpageOverview);
			this.tabcontrolDeviceInfo.Controls.Add(this.tabpageGeneral);
			this.tabcontrolDeviceInfo.Controls.Add(this.tabpageDns);
			this.tabcontrolDeviceInfo.Controls.Add(this.tabpageCustomValues);
			this.tabcontrolDeviceInfo.Location = new System.Drawing.Point(4, 4);
			this.tabcontrolDeviceInfo.Name = "tabcontrolDeviceInfo";
			this.tabcontrolDeviceInfo.ShowMenuButton = true;
			this.tabcontrolDeviceInfo.Size = new System.Drawing.Size(476, 521);
			this.tabcontrolDeviceInfo.TabIndex = 0;
			this.tabcontrolDeviceInfo.TabPageBorder = true;
			// 
			// tabpageOverview
			// 
			this.tabpageOverview.Controls.Add(this.sectionOvInterface);
			this.tabpageOverview.Controls.Add(this.panelOvTag);
			this.tabpageOverview.Controls.Add(this.panelOvRevision);
			this.tabpageOverview.Controls.Add(this.panelOvSerial);
			this.tabpageOverview.Controls.Add(this.panelOvProduct);
			this.tabpageOverview.Controls.Add(this.panelOvManufacturer);
			this.tabpageOverview.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabpageOverview.Location = new System.Drawing.Point(2, 23);
			this.tabpageOverview.Name = "tabpageOverview";
			this.tabpageOverview.Padding = new System.Windows.Forms.Padding(8, 16, 8, 8);
			this.tabpageOverview.Size = new System.Drawing.Size(471, 495);
			this.tabpageOverview.TabIndex = 0;
			// 
			// sectionOvInterface
			// 
			this.advancedTooltip.SetAdvancedTooltipProxyDetected(this.sectionOvInterface, true);
			this.sectionOvInterface.AutoSize = true;
			this.sectionOvInterface.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.sectionOvInterface.Controls.Add(this.panelOvNoCommInterface);
			this.sectionOvInterface.Controls.Add(this.panelOvCommInterface);
			this.sectionOvInterface.Dock = System.Windows.Forms.DockStyle.Top;
			this.sectionOvInterface.HeaderCaption.FontStyle = System.Drawing.FontStyle.Bold;
			this.sectionOvInterface.Location = new System.Drawing.Point(8, 160);
			this.sectionOvInterface.Name = "sectionOvInterface";
			this.sectionOvInterface.PaddingInner = new System.Windows.Forms.Padding(16, 16, 0, 16);
			this.sectionOvInterface.Size = new System.Drawing.Size(455, 162);
			this.sectionOvInterface.TabIndex = 5;
			// 
			// panelOvNoCommInterface
			// 
			this.panelOvNoCommInterface.AutoSize = true;
			this.panelOvNoCommInterface.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.panelOvNoCommInterface.Controls.Add(this.messageareaCommInterface);
			this.panelOvNoCommInterface.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelOvNoCommInterface.Location = new System.Drawing.Point(16, 146);
			this.panelOvNoCommInterface.Name = "panelOvNoCommInterface";
			this.panelOvNoCommInterface.Size = new System.Drawing.Size(439, 0);
			this.panelOvNoCommInterface.TabIndex = 8;
			// 
			// messageareaCommInterface
			// 
			this.advancedTooltip.SetAdvancedTooltipProxyDetected(this.messageareaCommInterface, true);
			this.messageareaCommInterface.AutoSize = true;
			this.messageareaCommInterface.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.messageareaCommInterface.DefaultMessageLayout = PFCoDIA.Components.GUI.NativeControls.MessageArea.MessageLayout.Justify;
			this.messageareaCommInterface.Dock = System.Windows.Forms.DockStyle.Top;
			this.messageareaCommInterface.Location = new System.Drawing.Point(0, 0);
			this.messageareaCommInterface.MessageSpacing = 8;
			this.messageareaCommInterface.Name = "messageareaCommInterface";
			this.messageareaCommInterface.Size = new System.Drawing.Size(439, 0);
			this.messageareaCommInterface.TabIndex = 6;
			// 
			// panelOvCommInterface
			// 
			this.panelOvCommInterface.AutoSize = true;
			this.panelOvCommInterface.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.panelOvCommInterface.Controls.Add(this.panelOvDefaultGateway);
			this.panelOvCommInterface.Controls.Add(this.panelOvSubnetMask);
			this.panelOvCommInterface.Controls.Add(this.panelOvIpAddress);
			this.panelOvCommInterface.Controls.Add(this.panelOvIpConfigStatus);
			this.panelOvCommInterface.Controls.Add(this.panelOvEthernetParams);
			this.panelOvCommInterface.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelOvCommInterface.Location = new System.Drawing.Point(16, 18);
			this.panelOvCommInterface.Name = "panelOvCommInterface";
			this.panelOvCommInterface.Size = new System.Drawing.Size(439, 128);
			this.panelOvCommInterface.TabIndex = 7;
			// 
			// panelOvDefaultGateway
			// 
			this.panelOvDefaultGateway.AutoSize = true;
			this.panelOvDefaultGateway.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.panelOvDefaultGateway.Controls.Add(this.labelOvDefaultGatewayValue);
			this.panelOvDefaultGateway.Controls.Add(this.labelOvDefaultGateway);
			this.panelOvDefaultGateway.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelOvDefaultGateway.Location = new System.Drawing.Point(0, 104);
			this.panelOvDefaultGateway.Margin = new System.Windows.Forms.Padding(0, 0, 0, 8);
			this.panelOvDefaultGateway.Name = "panelOvDefaultGateway";
			this.panelOvDefaultGateway.Size = new System.Drawing.Size(439, 16);
			this.panelOvDefaultGateway.TabIndex = 9;
			// 
			// labelOvDefaultGatewayValue
			// 
			this.advancedTooltip.SetAdvancedTooltipClientDetected(this.labelOvDefaultGatewayValue, true);
			this.labelOvDefaultGatewayValue.AutoSize = true;
			this.labelOvDefaultGatewayValue.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.labelOvDefaultGatewayValue.CopyContextMenuEnabled = true;
			this.labelOvDefaultGatewayValue.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelOvDefaultGatewayValue.Ellipsis = PFCoDIA.Components.GUI.NativeControls.AdvancedLabelEllipsis.End;
			this.labelOvDefaultGatewayValue.ForceSingleLine = true;
			this.labelOvDefaultGatewayValue.Location = new System.Drawing.Point(140, 0);
			this.labelOvDefaultGatewayValue.Margin = new System.Windows.Forms.Padding(140, 0, 0, 0);
			this.labelOvDefaultGatewayValue.Name = "labelOvDefaultGatewayValue";
			this.labelOvDefaultGatewayValue.Size = new System.Drawing.Size(299, 3);
			this.labelOvDefaultGatewayValue.TabIndex = 1;
			// 
			// labelOvDefaultGateway
			// 
			this.advancedTooltip.SetAdvancedTooltipClientDetected(this.labelOvDefaultGateway, true);
			this.labelOvDefaultGateway.AutoSize = true;
			this.labelOvDefaultGateway.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.labelOvDefaultGateway.Ellipsis = PFCoDIA.Components.GUI.NativeControls.AdvancedLabelEllipsis.End;
			this.labelOvDefaultGateway.ForceSingleLine = true;
			this.labelOvDefaultGateway.KeepOneLineOnAutoSize = true;
			this.labelOvDefaultGateway.Location = new System.Drawing.Point(0, 0);
			this.labelOvDefaultGateway.Name = "labelOvDefaultGateway";
			this.labelOvDefaultGateway.Size = new System.Drawing.Size(136, 16);
			this.labelOvDefaultGateway.TabIndex = 0;
			// 
			// panelOvSubnetMask
			// 
			this.panelOvSubnetMask.AutoSize = true;
			this.panelOvSubnetMask.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.panelOvSubnetMask.Controls.Add(this.labelOvSubnetMaskValue);
			this.panelOvSubnetMask.Controls.Add(this.labelOvSubnetMask);
			this.panelOvSubnetMask.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelOvSubnetMask.Location = new System.Drawing.Point(0, 80);
			this.panelOvSubnetMask.Margin = new System.Windows.Forms.Padding(0, 0, 0, 8);
			this.panelOvSubnetMask.Name = "panelOvSubnetMask";
			this.panelOvSubnetMask.Size = new System.Drawing.Size(439, 16);
			this.panelOvSubnetMask.TabIndex = 8;
			// 
			// labelOvSubnetMaskValue
			// 
			this.advancedTooltip.SetAdvancedTooltipClientDetected(this.labelOvSubnetMaskValue, true);
			this.labelOvSubnetMaskValue.AutoSize = true;
			this.labelOvSubnetMaskValue.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.labelOvSubnetMaskValue.CopyContextMenuEnabled = true;
			this.labelOvSubnetMaskValue.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelOvSubnetMaskValue.Ellipsis = PFCoDIA.Components.GUI.NativeControls.AdvancedLabelEllipsis.End;
			this.labelOvSubnetMaskValue.ForceSingleLine = true;
			this.labelOvSubnetMaskValue.Location = new System.Drawing.Point(140, 0);
			this.labelOvSubnetMaskValue.Margin = new System.Windows.Forms.Padding(140, 0, 0, 0);
			this.labelOvSubnetMaskValue.Name = "labelOvSubnetMaskValue";
			this.labelOvSubnetMaskValue.Size = new System.Drawing.Size(299, 3);
			this.labelOvSubnetMaskValue.TabIndex = 1;
			// 
			// labelOvSubnetMask
			// 
			this.advancedTooltip.SetAdvancedTooltipClientDetected(this.labelOvSubnetMask, true);
			this.labelOvSubnetMask.AutoSize = true;
			this.labelOvSubnetMask.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.labelOvSubnetMask.Ellipsis = PFCoDIA.Components.GUI.NativeControls.AdvancedLabelEllipsis.End;
			this.labelOvSubnetMask.ForceSingleLine = true;
			this.labelOvSubnetMask.KeepOneLineOnAutoSize = true;
			this.labelOvSubnetMask.Location = new System.Drawing.Point(0, 0);
			this.labelOvSubnetMask.Name = "labelOvSubnetMask";
			this.labelOvSubnetMask.Size = new System.Drawing.Size(136, 16);
			this.labelOvSubnetMask.TabIndex = 0;
			// 
			// panelOvIpAddress
			// 
			this.panelOvIpAddress.AutoSize = true;
			this.panelOvIpAddress.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.panelOvIpAddress.Controls.Add(this.labelOvIpAddressValue);
			this.panelOvIpAddress.Controls.Add(this.labelOvIpAddress);
			this.panelOvIpAddress.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelOvIpAddress.Location = new System.Drawing.Point(0, 56);
			this.panelOvIpAddress.Margin = new System.Windows.Forms.Padding(0, 0, 0, 8);
			this.panelOvIpAddress.Name = "panelOvIpAddress";
			this.panelOvIpAddress.Size = new System.Drawing.Size(439, 16);
			this.panelOvIpAddress.TabIndex = 7;
			// 
			// labelOvIpAddressValue
			// 
			this.advancedTooltip.SetAdvancedTooltipClientDetected(this.labelOvIpAddressValue, true);
			this.labelOvIpAddressValue.AutoSize = true;
			this.labelOvIpAddressValue.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.labelOvIpAddressValue.CopyContextMenuEnabled = true;
			this.labelOvIpAddressValue.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelOvIpAddressValue.Ellipsis = PFCoDIA.Components.GUI.NativeControls.AdvancedLabelEllipsis.End;
			this.labelOvIpAddressValue.ForceSingleLine = true;
			this.labelOvIpAddressValue.Location = new System.Drawing.Point(140, 0);
			this.labelOvIpAddressValue.Margin = new System.Windows.Forms.Padding(140, 0, 0, 0);
			this.labelOvIpAddressValue.Name = "labelOvIpAddressValue";
			this.labelOvIpAddressValue.Size = new System.Drawing.Size(299, 3);
			this.labelOvIpAddressValue.TabIndex = 1;
			// 
			// labelOvIpAddress
			// 
			this.advancedTooltip.SetAdvancedTooltipClientDetected(this.labelOvIpAddress, true);
			this.labelOvIpAddress.AutoSize = true;
			this.labelOvIpAddress.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.labelOvIpAddress.Ellipsis = PFCoDIA.Components.GUI.NativeControls.AdvancedLabelEllipsis.End;
			this.labelOvIpAddress.ForceSingleLine = true;
			this.labelOvIpAddress.KeepOneLineOnAutoSize = true;
			this.labelOvIpAddress.Location = new System.Drawing.Point(0, 0);
			this.labelOvIpAddress.Name = "labelOvIpAddress";
			this.labelOvIpAddress.Size = new System.Drawing.Size(136, 16);
			this.labelOvIpAddress.TabIndex = 0;
			// 
			// panelOvIpConfigStatus
			// 
			this.panelOvIpConfigStatus.AutoSize = true;
			this.panelOvIpConfigStatus.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.panelOvIpConfigStatus.Controls.Add(this.labelOvIpConfigStatusValue);
			this.panelOvIpConfigStatus.Controls.Add(this.labelOvIpConfigStatus);
			this.panelOvIpConfigStatus.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelOvIpConfigStatus.Location = new System.Drawing.Point(0, 32);
			this.panelOvIpConfigStatus.Margin = new System.Windows.Forms.Padding(0, 0, 0, 8);
			this.panelOvIpConfigStatus.Name = "panelOvIpConfigStatus";
			this.panelOvIpConfigStatus.Size = new System.Drawing.Size(439, 16);
			this.panelOvIpConfigStatus.TabIndex = 6;
			// 
			// labelOvIpConfigStatusValue
			// 
			this.advancedTooltip.SetAdvancedTooltipClientDetected(this.labelOvIpConfigStatusValue, true);
			this.labelOvIpConfigStatusValue.AutoSize = true;
			this.labelOvIpConfigStatusValue.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.labelOvIpConfigStatusValue.CopyContextMenuEnabled = true;
			this.labelOvIpConfigStatusValue.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelOvIpConfigStatusValue.Ellipsis = PFCoDIA.Components.GUI.NativeControls.AdvancedLabelEllipsis.End;
			this.labelOvIpConfigStatusValue.ForceSingleLine = true;
			this.labelOvIpConfigStatusValue.Location = new System.Drawing.Point(140, 0);
			this.labelOvIpConfigStatusValue.Margin = new System.Windows.Forms.Padding(140, 0, 0, 0);
			this.labelOvIpConfigStatusValue.Name = "labelOvIpConfigStatusValue";
			this.labelOvIpConfigStatusValue.Size = new System.Drawing.Size(299, 3);
			this.labelOvIpConfigStatusValue.TabIndex = 1;
			// 
			// labelOvIpConfigStatus
			// 
			this.advancedTooltip.SetAdvancedTooltipClientDetected(this.labelOvIpConfigStatus, true);
			this.labelOvIpConfigStatus.AutoSize = true;
			this.labelOvIpConfigStatus.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.labelOvIpConfigStatus.Ellipsis = PFCoDIA.Components.GUI.NativeControls.AdvancedLabelEllipsis.End;
			this.labelOvIpConfigStatus.ForceSingleLine = true;
			this.labelOvIpConfigStatus.KeepOneLineOnAutoSize = true;
			this.labelOvIpConfigStatus.Location = new System.Drawing.Point(0, 0);
			this.labelOvIpConfigStatus.Name = "labelOvIpConfigStatus";
			this.labelOvIpConfigStatus.Size = new System.Drawing.Size(136, 16);
			this.labelOvIpConfigStatus.TabIndex = 0;
			// 
			// panelOvEthernetParams
			// 
			this.panelOvEthernetParams.AutoSize = true;
			this.panelOvEthernetParams.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.panelOvEthernetParams.Controls.Add(this.labelOvEthernetParamsValue);
			this.panelOvEthernetParams.Controls.Add(this.labelOvEthernetParams);
			this.panelOvEthernetParams.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelOvEthernetParams.Location = new System.Drawing.Point(0, 0);
			this.panelOvEthernetParams.Margin = new System.Windows.Forms.Padding(0, 0, 0, 16);
			this.panelOvEthernetParams.Name = "panelOvEthernetParams";
			this.panelOvEthernetParams.Size = new System.Drawing.Size(439, 16);
			this.panelOvEthernetParams.TabIndex = 5;
			// 
			// labelOvEthernetParamsValue
			// 
			this.advancedTooltip.SetAdvancedTooltipClientDetected(this.labelOvEthernetParamsValue, true);
			this.labelOvEthernetParamsValue.AutoSize = true;
			this.labelOvEthernetParamsValue.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.labelOvEthernetParamsValue.CopyContextMenuEnabled = true;
			this.labelOvEthernetParamsValue.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelOvEthernetParamsValue.Ellipsis = PFCoDIA.Components.GUI.NativeControls.AdvancedLabelEllipsis.End;
			this.labelOvEthernetParamsValue.ForceSingleLine = true;
			this.labelOvEthernetParamsValue.Location = new System.Drawing.Point(140, 0);
			this.labelOvEthernetParamsValue.Margin = new System.Windows.Forms.Padding(140, 0, 0, 0);
			this.labelOvEthernetParamsValue.Name = "labelOvEthernetParamsValue";
			this.labelOvEthernetParamsValue.Size = new System.Drawing.Size(299, 3);
			this.labelOvEthernetParamsValue.TabIndex = 1;
			// 
			// labelOvEthernetParams
			// 
			this.advancedTooltip.SetAdvancedTooltipClientDetected(this.labelOvEthernetParams, true);
			this.labelOvEthernetParams.AutoSize = true;
			this.labelOvEthernetParams.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.labelOvEthernetParams.Ellipsis = PFCoDIA.Components.GUI.NativeControls.AdvancedLabelEllipsis.End;
			this.labelOvEthernetParams.ForceSingleLine = true;
			this.labelOvEthernetParams.KeepOneLineOnAutoSize = true;
			this.labelOvEthernetParams.Location = new System.Drawing.Point(0, 0);
			this.labelOvEthernetParams.Name = "labelOvEthernetParams";
			this.labelOvEthernetParams.Size = new System.Drawing.Size(136, 16);
			this.labelOvEthernetParams.TabIndex = 0;
			// 
			// panelOvTag
			// 
			this.panelOvTag.AutoSize = true;
			this.panelOvTag.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.panelOvTag.Controls.Add(this.labelOvTagValue);
			this.panelOvTag.Controls.Add(this.labelOvTag);
			this.panelOvTag.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelOvTag.Location = new System.Drawing.Point(8, 112);
			this.panelOvTag.Margin = new System.Windows.Forms.Padding(0, 0, 0, 32);
			this.panelOvTag.Name = "panelOvTag";
			this.panelOvTag.Size = new System.Drawing.Size(455, 16);
			this.panelOvTag.TabIndex = 4;
			// 
			// labelOvTagValue
			// 
			this.advancedTooltip.SetAdvancedTooltipClientDetected(this.labelOvTagValue, true);
			this.labelOvTagValue.AutoSize = true;
			this.labelOvTagValue.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.labelOvTagValue.CopyContextMenuEnabled = true;
			this.labelOvTagValue.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelOvTagValue.Ellipsis = PFCoDIA.Components.GUI.NativeControls.AdvancedLabelEllipsis.End;
			this.labelOvTagValue.ForceSingleLine = true;
			this.labelOvTagValue.Location = new System.Drawing.Point(140, 0);
			this.labelOvTagValue.Margin = new System.Windows.Forms.Padding(140, 0, 0, 0);
			this.labelOvTagValue.Name = "labelOvTagValue";
			this.labelOvTagValue.Size = new System.Drawing.Size(315, 3);
			this.labelOvTagValue.TabIndex = 1;
			// 
			// labelOvTag
			// 
			this.advancedTooltip.SetAdvancedTooltipClientDetected(this.labelOvTag, true);
			this.labelOvTag.AutoSize = true;
			this.labelOvTag.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.labelOvTag.Ellipsis = PFCoDIA.Components.GUI.NativeControls.AdvancedLabelEllipsis.End;
			this.labelOvTag.ForceSingleLine = true;
			this.labelOvTag.KeepOneLineOnAutoSize = true;
			this.labelOvTag.Location = new System.Drawing.Point(0, 0);
			this.labelOvTag.Name = "labelOvTag";
			this.labelOvTag.Size = new System.Drawing.Size(136, 16);
			this.labelOvTag.TabIndex = 0;
			// 
			// panelOvRevision
			// 
			this.panelOvRevision.AutoSize = true;
			this.panelOvRevision.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.panelOvRevision.Controls.Add(this.labelOvSwRevisionValue);
			this.panelOvRevision.Controls.Add(this.labelOvSwRevision);
			this.panelOvRevision.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelOvRevision.Location = new System.Drawing.Point(8, 88);
			this.panelOvRevision.Margin = new System.Windows.Forms.Padding(0, 0, 0, 8);
			this.panelOvRevision.Name = "panelOvRevision";
			this.panelOvRevision.Size = new System.Drawing.Size(455, 16);
			this.panelOvRevision.TabIndex = 3;
			// 
			// labelOvSwRevisionValue
			// 
			this.advancedTooltip.SetAdvancedTooltipClientDetected(this.labelOvSwRevisionValue, true);
			this.labelOvSwRevisionValue.AutoSize = true;
			this.labelOvSwRevisionValue.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.labelOvSwRevisionValue.CopyContextMenuEnabled = true;
			this.labelOvSwRevisionValue.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelOvSwRevisionValue.Ellipsis = PFCoDIA.Components.GUI.NativeControls.AdvancedLabelEllipsis.End;
			this.labelOvSwRevisionValue.ForceSingleLine = true;
			this.labelOvSwRevisionValue.Location = new System.Drawing.Point(140, 0);
			this.labelOvSwRevisionValue.Margin = new System.Windows.Forms.Padding(140, 0, 0, 0);
			this.labelOvSwRevisionValue.Name = "labelOvSwRevisionValue";
			this.labelOvSwRevisionValue.Size = new System.Drawing.Size(315, 3);
			this.labelOvSwRevisionValue.TabIndex = 1;
			// 
			// labelOvSwRevision
			// 
			this.advancedTooltip.SetAdvancedTooltipClientDetected(this.labelOvSwRevision, true);
			this.labelOvSwRevision.AutoSize = true;
			this.labelOvSwRevision.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.labelOvSwRevision.Ellipsis = PFCoDIA.Components.GUI.NativeControls.AdvancedLabelEllipsis.End;
			this.labelOvSwRevision.ForceSingleLine = true;
			this.labelOvSwRevision.KeepOneLineOnAutoSize = true;
			this.labelOvSwRevision.Location = new System.Drawing.Point(0, 0);
			this.labelOvSwRevision.Name = "labelOvSwRevision";
			this.labelOvSwRevision.Size = new System.Drawing.Size(136, 16);
			this.labelOvSwRevision.TabIndex = 0;
			// 
			// panelOvSerial
			// 
			this.panelOvSerial.AutoSize = true;
			this.panelOvSerial.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.panelOvSerial.Controls.Add(this.labelOvSerialValue);
			this.panelOvSerial.Controls.Add(this.labelOvSerial);
			this.panelOvSerial.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelOvSerial.Location = new System.Drawing.Point(8, 64);
			this.panelOvSerial.Margin = new System.Windows.Forms.Padding(0, 0, 0, 8);
			this.panelOvSerial.Name = "panelOvSerial";
			this.panelOvSerial.Size = new System.Drawing.Size(455, 16);
			this.panelOvSerial.TabIndex = 2;
			// 
			// labelOvSerialValue
			// 
			this.advancedTooltip.SetAdvancedTooltipClientDetected(this.labelOvSerialValue, true);
			this.labelOvSerialValue.AutoSize = true;
			this.labelOvSerialValue.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.labelOvSerialValue.CopyContextMenuEnabled = true;
			this.labelOvSerialValue.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelOvSerialValue.Ellipsis = PFCoDIA.Components.GUI.NativeControls.AdvancedLabelEllipsis.End;
			this.labelOvSerialValue.ForceSingleLine = true;
			this.labelOvSerialValue.Location = new System.Drawing.Point(140, 0);
			this.labelOvSerialValue.Margin = new System.Windows.Forms.Padding(140, 0, 0, 0);
			this.labelOvSerialValue.Name = "labelOvSerialValue";
			this.labelOvSerialValue.Size = new System.Drawing.Size(315, 3);
			this.labelOvSerialValue.TabIndex = 1;
			// 
			// labelOvSerial
			// 
			this.advancedTooltip.SetAdvancedTooltipClientDetected(this.labelOvSerial, true);
			this.labelOvSerial.AutoSize = true;
			this.labelOvSerial.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.labelOvSerial.Ellipsis = PFCoDIA.Components.GUI.NativeControls.AdvancedLabelEllipsis.End;
			this.labelOvSerial.ForceSingleLine = true;
			this.labelOvSerial.KeepOneLineOnAutoSize = true;
			this.labelOvSerial.Location = new System.Drawing.Point(0, 0);
			this.labelOvSerial.Name = "labelOvSerial";
			this.labelOvSerial.Size = new System.Drawing.Size(136, 16);
			this.labelOvSerial.TabIndex = 0;
			// 
			// panelOvProduct
			// 
			this.panelOvProduct.AutoSize = true;
			this.panelOvProduct.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.panelOvProduct.Controls.Add(this.labelOvProductValue);
			this.panelOvProduct.Controls.Add(this.labelOvProduct);
			this.panelOvProduct.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelOvProduct.Location = new System.Drawing.Point(8, 40);
			this.panelOvProduct.Margin = new System.Windows.Forms.Padding(0, 0, 0, 8);
			this.panelOvProduct.Name = "panelOvProduct";
			this.panelOvProduct.Size = new System.Drawing.Size(455, 16);
			this.panelOvProduct.TabIndex = 1;
			// 
			// labelOvProductValue
			// 
			this.advancedTooltip.SetAdvancedTooltipClientDetected(this.labelOvProductValue, true);
			this.labelOvProductValue.AutoSize = true;
			this.labelOvProductValue.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.labelOvProductValue.CopyContextMenuEnabled = true;
			this.labelOvProductValue.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelOvProductValue.Ellipsis = PFCoDIA.Components.GUI.NativeControls.AdvancedLabelEllipsis.End;
			this.labelOvProductValue.ForceSingleLine = true;
			this.labelOvProductValue.Location = new System.Drawing.Point(140, 0);
			this.labelOvProductValue.Margin = new System.Windows.Forms.Padding(140, 0, 0, 0);
			this.labelOvProductValue.Name = "labelOvProductValue";
			this.labelOvProductValue.Size = new System.Drawing.Size(315, 3);
			this.labelOvProductValue.TabIndex = 1;
			// 
			// labelOvProduct
			// 
			this.advancedTooltip.SetAdvancedTooltipClientDetected(this.labelOvProduct, true);
			this.labelOvProduct.AutoSize = true;
			this.labelOvProduct.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.labelOvProduct.Ellipsis = PFCoDIA.Components.GUI.NativeControls.AdvancedLabelEllipsis.End;
			this.labelOvProduct.ForceSingleLine = true;
			this.labelOvProduct.KeepOneLineOnAutoSize = true;
			this.labelOvProduct.Location = new System.Drawing.Point(0, 0);
			this.labelOvProduct.Name = "labelOvProduct";
			this.labelOvProduct.Size = new System.Drawing.Size(136, 16);
			this.labelOvProduct.TabIndex = 0;
			// 
			// panelOvManufacturer
			// 
			this.panelOvManufacturer.AutoSize = true;
			this.panelOvManufacturer.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.panelOvManufacturer.Controls.Add(this.labelOvManufacturerValue);
			this.panelOvManufacturer.Controls.Add(this.labelOvManufacturer);
			this.panelOvManufacturer.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelOvManufacturer.Location = new System.Drawing.Point(8, 16);
			this.panelOvManufacturer.Margin = new System.Windows.Forms.Padding(0, 0, 0, 8);
			this.panelOvManufacturer.Name = "panelOvManufacturer";
			this.panelOvManufacturer.Size = new System.Drawing.Size(455, 16);
			this.panelOvManufacturer.TabIndex = 0;
			// 
			// labelOvManufacturerValue
			// 
			this.advancedTooltip.SetAdvancedTooltipClientDetected(this.labelOvManufacturerValue, true);
			this.labelOvManufacturerValue.AutoSize = true;
			this.labelOvManufacturerValue.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.labelOvManufacturerValue.CopyContextMenuEnabled = true;
			this.labelOvManufacturerValue.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelOvManufacturerValue.Ellipsis = PFCoDIA.Components.GUI.NativeControls.AdvancedLabelEllipsis.End;
			this.labelOvManufacturerValue.ForceSingleLine = true;
			this.labelOvManufacturerValue.Location = new System.Drawing.Point(140, 0);
			this.labelOvManufacturerValue.Margin = new System.Windows.Forms.Padding(140, 0, 0, 0);
			this.labelOvManufacturerValue.Name = "labelOvManufacturerValue";
			this.labelOvManufacturerValue.Size = new System.Drawing.Size(315, 3);
			this.labelOvManufacturerValue.TabIndex = 1;
			// 
			// labelOvManufacturer
			// 
			this.advancedTooltip.SetAdvancedTooltipClientDetected(this.labelOvManufacturer, true);
			this.labelOvManufacturer.AutoSize = true;
			this.labelOvManufacturer.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.labelOvManufacturer.Ellipsis = PFCoDIA.Components.GUI.NativeControls.AdvancedLabelEllipsis.End;
			this.labelOvManufacturer.ForceSingleLine = true;
			this.labelOvManufacturer.KeepOneLineOnAutoSize = true;
			this.labelOvManufacturer.Location = new System.Drawing.Point(0, 0);
			this.labelOvManufacturer.Name = "labelOvManufacturer";
			this.labelOvManufacturer.Size = new System.Drawing.Size(136, 16);
			this.labelOvManufacturer.TabIndex = 0;
			// 
			// tabpageGeneral
			// 
			this.tabpageGeneral.Controls.Add(this.panelCapabilities);
			this.tabpageGeneral.Controls.Add(this.panelConfigChangePending);
			this.tabpageGeneral.Controls.Add(this.panelTag);
			this.tabpageGeneral.Controls.Add(this.panelSoftwareRevision);
			this.tabpageGeneral.Controls.Add(this.panelSerialNo);
			this.tabpageGeneral.Controls.Add(this.panelProduct);
			this.tabpageGeneral.Controls.Add(this.panelManufacturer);
			this.tabpageGeneral.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabpageGeneral.Location = new System.Drawing.Point(2, 23);
			this.tabpageGeneral.Name = "tabpageGeneral";
			this.tabpageGeneral.Padding = new System.Windows.Forms.Padding(8, 16, 8, 8);
			this.tabpageGeneral.Size = new System.Drawing.Size(471, 495);
			this.tabpageGeneral.TabIndex = 1;
			// 
			// panelCapabilities
			// 
			this.panelCapabilities.AutoSize = true;
			this.panelCapabilities.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.panelCapabilities.Controls.Add(this.labelCapabilities);
			this.panelCapabilities.Controls.Add(this.statuslistCapabilities);
			this.panelCapabilities.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelCapabilities.Location = new System.Drawing.Point(8, 208);
			this.panelCapabilities.Margin = new System.Windows.Forms.Padding(0, 0, 0, 8);
			this.panelCapabilities.Name = "panelCapabilities";
			this.panelCapabilities.Size = new System.Drawing.Size(455, 3);
			this.panelCapabilities.TabIndex = 6;
			// 
			// labelCapabilities
			// 
			this.advancedTooltip.SetAdvancedTooltipClientDetected(this.labelCapabilities, true);
			this.labelCapabilities.AutoSize = true;
			this.labelCapabilities.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.labelCapabilities.Ellipsis = PFCoDIA.Components.GUI.NativeControls.AdvancedLabelEllipsis.End;
			this.labelCapabilities.ForceSingleLine = true;
			this.labelCapabilities.Location = new System.Drawing.Point(0, 0);
			this.labelCapabilities.Name = "labelCapabilities";
			this.labelCapabilities.Size = new System.Drawing.Size(136, 3);
			this.labelCapabilities.TabIndex = 0;
			// 
			// statuslistCapabilities
			// 
			this.advancedTooltip.SetAdvancedTooltipProxyDetected(this.statuslistCapabilities, true);
			this.statuslistCapabilities.AutoSize = true;
			this.statuslistCapabilities.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.statuslistCapabilities.CheckedImage = ((System.Drawing.Bitmap)(resources.GetObject("statuslistCapabilities.CheckedImage")));
			this.statuslistCapabilities.Dock = System.Windows.Forms.DockStyle.Top;
			this.statuslistCapabilities.Location = new System.Drawing.Point(140, 0);
			this.statuslistCapabilities.Margin = new System.Windows.Forms.Padding(140, 0, 0, 0);
			this.statuslistCapabilities.Name = "statuslistCapabilities";
			this.statuslistCapabilities.Size = new System.Drawing.Size(315, 0);
			this.statuslistCapabilities.TabIndex = 1;
			this.statuslistCapabilities.UncheckedImage = ((System.Drawing.Bitmap)(resources.GetObject("statuslistCapabilities.UncheckedImage")));
			// 
			// panelConfigChangePending
			// 
			this.panelConfigChangePending.AutoSize = true;
			this.panelConfigChangePending.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.panelConfigChangePending.Controls.Add(this.textboxConfigChangePending);
			this.panelConfigChangePending.Controls.Add(this.labelConfigChangePending);
			this.panelConfigChangePending.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelConfigChangePending.Location = new System.Drawing.Point(8, 156);
			this.panelConfigChangePending.Margin = new System.Windows.Forms.Padding(0, 0, 0, 32);
			this.panelConfigChangePending.Name = "panelConfigChangePending";
			this.panelConfigChangePending.Size = new System.Drawing.Size(455, 20);
			this.panelConfigChangePending.TabIndex = 5;
			// 
			// textboxConfigChangePending
			// 
			this.textboxConfigChangePending.Dock = System.Windows.Forms.DockStyle.Top;
			this.textboxConfigChangePending.Location = new System.Drawing.Point(140, 0);
			this.textboxConfigChangePending.Margin = new System.Windows.Forms.Padding(140, 0, 0, 0);
			this.textboxConfigChangePending.Name = "textboxConfigChangePending";
			this.textboxConfigChangePending.ReadOnly = true;
			this.textboxConfigChangePending.Size = new System.Drawing.Size(315, 20);
			this.textboxConfigChangePending.TabIndex = 1;
			// 
			// labelConfigChangePending
			// 
			this.advancedTooltip.SetAdvancedTooltipClientDetected(this.labelConfigChangePending, true);
			this.labelConfigChangePending.AutoSize = true;
			this.labelConfigChangePending.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.labelConfigChangePending.Ellipsis = PFCoDIA.Components.GUI.NativeControls.AdvancedLabelEllipsis.End;
			this.labelConfigChangePending.ForceSingleLine = true;
			this.labelConfigChangePending.Location = new System.Drawing.Point(0, 0);
			this.labelConfigChangePending.Name = "labelConfigChangePending";
			this.labelConfigChangePending.Size = new System.Drawing.Size(136, 3);
			this.labelConfigChangePending.TabIndex = 0;
			// 
			// panelTag
			// 
			this.panelTag.AutoSize = true;
			this.panelTag.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.panelTag.Controls.Add(this.textboxTag);
			this.panelTag.Controls.Add(this.labelTag);
			this.panelTag.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelTag.Location = new System.Drawing.Point(8, 128);
			this.panelTag.Margin = new System.Windows.Forms.Padding(0, 0, 0, 8);
			this.panelTag.Name = "panelTag";
			this.panelTag.Size = new System.Drawing.Size(455, 20);
			this.panelTag.TabIndex = 4;
			// 
			// textboxTag
			// 
			this.textboxTag.Dock = System.Windows.Forms.DockStyle.Top;
			this.textboxTag.Location = new System.Drawing.Point(140, 0);
			this.textboxTag.Margin = new System.Windows.Forms.Padding(140, 0, 0, 0);
			this.textboxTag.Name = "textboxTag";
			this.textboxTag.ReadOnly = true;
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
			// panelSoftwareRevision
			// 
			this.panelSoftwareRevision.AutoSize = true;
			this.panelSoftwareRevision.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.panelSoftwareRevision.Controls.Add(this.textboxSoftwareRevision);
			this.panelSoftwareRevision.Controls.Add(this.labelSoftwareRevision);
			this.panelSoftwareRevision.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelSoftwareRevision.Location = new System.Drawing.Point(8, 100);
			this.panelSoftwareRevision.Margin = new System.Windows.Forms.Padding(0, 0, 0, 8);
			this.panelSoftwareRevision.Name = "panelSoftwareRevision";
			this.panelSoftwareRevision.Size = new System.Drawing.Size(455, 20);
			this.panelSoftwareRevision.TabIndex = 3;
			// 
			// textboxSoftwareRevision
			// 
			this.textboxSoftwareRevision.Dock = System.Windows.Forms.DockStyle.Top;
			this.textboxSoftwareRevision.Location = new System.Drawing.Point(140, 0);
			this.textboxSoftwareRevision.Margin = new System.Windows.Forms.Padding(140, 0, 0, 0);
			this.textboxSoftwareRevision.Name = "textboxSoftwareRevision";
			this.textboxSoftwareRevision.ReadOnly = true;
			this.textboxSoftwareRevision.Size = new System.Drawing.Size(315, 20);
			this.textboxSoftwareRevision.TabIndex = 1;
			// 
			// labelSoftwareRevision
			// 
			this.advancedTooltip.SetAdvancedTooltipClientDetected(this.labelSoftwareRevision, true);
			this.labelSoftwareRevision.AutoSize = true;
			this.labelSoftwareRevision.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.labelSoftwareRevision.Ellipsis = PFCoDIA.Components.GUI.NativeControls.AdvancedLabelEllipsis.End;
			this.labelSoftwareRevision.ForceSingleLine = true;
			this.labelSoftwareRevision.Location = new System.Drawing.Point(0, 0);
			this.labelSoftwareRevision.Name = "labelSoftwareRevision";
			this.labelSoftwareRevision.Size = new System.Drawing.Size(136, 3);
			this.labelSoftwareRevision.TabIndex = 0;
			// 
			// panelSerialNo
			// 
			this.panelSerialNo.AutoSize = true;
			this.panelSerialNo.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.panelSerialNo.Controls.Add(this.textboxSerialNo);
			this.panelSerialNo.Controls.Add(this.labelSerialNo);
			this.panelSerialNo.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelSerialNo.Location = new System.Drawing.Point(8, 72);
			this.panelSerialNo.Margin = new System.Windows.Forms.Padding(0, 0, 0, 8);
			this.panelSerialNo.Name = "panelSerialNo";
			this.panelSerialNo.Size = new System.Drawing.Size(455, 20);
			this.panelSerialNo.TabIndex = 2;
			// 
			// textboxSerialNo
			// 
			this.textboxSerialNo.Dock = System.Windows.Forms.DockStyle.Top;
			this.textboxSerialNo.Location = new System.Drawing.Point(140, 0);
			this.textboxSerialNo.Margin = new System.Windows.Forms.Padding(140, 0, 0, 0);
			this.textboxSerialNo.Name = "textboxSerialNo";
			this.textboxSerialNo.ReadOnly = true;
			this.textboxSerialNo.Size = new System.Drawing.Size(315, 20);
			this.textboxSerialNo.TabIndex = 1;
			// 
			// labelSerialNo
			// 
			this.advancedTooltip.SetAdvancedTooltipClientDetected(this.labelSerialNo, true);
			this.labelSerialNo.AutoSize = true;
			this.labelSerialNo.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.labelSerialNo.Ellipsis = PFCoDIA.Components.GUI.NativeControls.AdvancedLabelEllipsis.End;
			this.labelSerialNo.ForceSingleLine = true;
			this.labelSerialNo.Location = new System.Drawing.Point(0, 0);
			this.labelSerialNo.Name = "labelSerialNo";
			this.labelSerialNo.Size = new System.Drawing.Size(136, 3);
			this.labelSerialNo.TabIndex = 0;
			// 
			// panelProduct
			// 
			this.panelProduct.AutoSize = true;
			this.panelProduct.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.panelProduct.Controls.Add(this.labelProduct);
			this.panelProduct.Controls.Add(this.textboxProduct);
			this.panelProduct.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelProduct.Location = new System.Drawing.Point(8, 44);
			this.panelProduct.Margin = new System.Windows.Forms.Padding(0, 0, 0, 8);
			this.panelProduct.Name = "panelProduct";
			this.panelProduct.Size = new System.Drawing.Size(455, 20);
			this.panelProduct.TabIndex = 1;
			// 
			// labelProduct
			// 
			this.advancedTooltip.SetAdvancedTooltipClientDetected(this.labelProduct, true);
			this.labelProduct.AutoSize = true;
			this.labelProduct.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.labelProduct.Ellipsis = PFCoDIA.Components.GUI.NativeControls.AdvancedLabelEllipsis.End;
			this.labelProduct.ForceSingleLine = true;
			this.labelProduct.Location = new System.Drawing.Point(0, 0);
			this.labelProduct.Name = "labelProduct";
			this.labelProduct.Size = new System.Drawing.Size(136, 3);
			this.labelProduct.TabIndex = 0;
			// 
			// textboxProduct
			// 
			this.textboxProduct.Dock = System.Windows.Forms.DockStyle.Top;
			this.textboxProduct.Location = new System.Drawing.Point(140, 0);
			this.textboxProduct.Margin = new System.Windows.Forms.Padding(140, 0, 0, 0);
			this.textboxProduct.Name = "textboxProduct";
			this.textboxProduct.ReadOnly = true;
			this.textboxProduct.Size = new System.Drawing.Size(315, 20);
			this.textboxProduct.TabIndex = 1;
			// 
			// panelManufacturer
			// 
			this.panelManufacturer.AutoSize = true;
			this.panelManufacturer.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.panelManufacturer.Controls.Add(this.labelManufacturer);
			this.panelManufacturer.Controls.Add(this.textboxManufacturer);
			this.panelManufacturer.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelManufacturer.Location = new System.Drawing.Point(8, 16);
			this.panelManufacturer.Margin = new System.Windows.Forms.Padding(0, 0, 0, 8);
			this.panelManufacturer.Name = "panelManufacturer";
			this.panelManufacturer.Size = new System.Drawing.Size(455, 20);
			this.panelManufacturer.TabIndex = 0;
			// 
			// labelManufacturer
			// 
			this.advancedTooltip.SetAdvancedTooltipClientDetected(this.labelManufacturer, true);
			this.labelManufacturer.AutoSize = true;
			this.labelManufacturer.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.labelManufacturer.Ellipsis = PFCoDIA.Components.GUI.NativeControls.AdvancedLabelEllipsis.End;
			this.labelManufacturer.ForceSingleLine = true;
			this.labelManufacturer.Location = new System.Drawing.Point(0, 0);
			this.labelManufacturer.Name = "labelManufacturer";
			this.labelManufacturer.Size = new System.Drawing.Size(136, 3);
			this.labelManufacturer.TabIndex = 0;
			// 
			// textboxManufacturer
			// 
			this.textboxManufacturer.Dock = System.Windows.Forms.DockStyle.Top;
			this.textboxManufacturer.Location = new System.Drawing.Point(140, 0);
			this.textboxManufacturer.Margin = new System.Windows.Forms.Padding(140, 0, 0, 0);
			this.textboxManufacturer.Name = "textboxManufacturer";
			this.textboxManufacturer.ReadOnly = true;
			this.textboxManufacturer.Size = new System.Drawing.Size(315, 20);
			this.textboxManufacturer.TabIndex = 1;
			// 
			// tabpageDns
			// 
			this.tabpageDns.Controls.Add(this.panelDnsHostname);
			this.tabpageDns.Controls.Add(this.panelDnsDefaultDomain);
			this.tabpageDns.Controls.Add(this.panelDnsServer2);
			this.tabpageDns.Controls.Add(this.panelDnsServer1);
			this.tabpageDns.Controls.Add(this.panelDnsHeader);
			this.tabpageDns.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabpageDns.Location = new System.Drawing.Point(0, 0);
			this.tabpageDns.Name = "tabpageDns";
			this.tabpageDns.Padding = new System.Windows.Forms.Padding(8, 16, 8, 8);
			this.tabpageDns.Size = new System.Drawing.Size(0, 0);
			this.tabpageDns.TabIndex = 2;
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
			this.labelDnsHostname.Size = new System.Drawing.Size(104, 3);
			this.labelDnsHostname.TabIndex = 0;
			// 
			// textboxDnsHostnameConf
			// 
			this.textboxDnsHostnameConf.Dock = System.Windows.Forms.DockStyle.Top;
			this.textboxDnsHostnameConf.Location = new System.Drawing.Point(280, 0);
			this.textboxDnsHostnameConf.Margin = new System.Windows.Forms.Padding(280, 0, 0, 0);
			this.textboxDnsHostnameConf.Name = "textboxDnsHostnameConf";
			this.textboxDnsHostnameConf.ReadOnly = true;
			this.textboxDnsHostnameConf.Size = new System.Drawing.Size(175, 20);
			this.textboxDnsHostnameConf.TabIndex = 2;
			// 
			// textboxDnsHostnameAct
			// 
			this.textboxDnsHostnameAct.Location = new System.Drawing.Point(104, 0);
			this.textboxDnsHostnameAct.Name = "textboxDnsHostnameAct";
			this.textboxDnsHostnameAct.ReadOnly = true;
			this.textboxDnsHostnameAct.Size = new System.Drawing.Size(168, 20);
			this.textboxDnsHostnameAct.TabIndex = 1;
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
			this.labelDnsDefaultDomain.Size = new System.Drawing.Size(104, 3);
			this.labelDnsDefaultDomain.TabIndex = 0;
			// 
			// textboxDnsDefaultDomainConf
			// 
			this.textboxDnsDefaultDomainConf.Dock = System.Windows.Forms.DockStyle.Top;
			this.textboxDnsDefaultDomainConf.Location = new System.Drawing.Point(280, 0);
			this.textboxDnsDefaultDomainConf.Margin = new System.Windows.Forms.Padding(280, 0, 0, 0);
			this.textboxDnsDefaultDomainConf.Name = "textboxDnsDefaultDomainConf";
			this.textboxDnsDefaultDomainConf.ReadOnly = true;
			this.textboxDnsDefaultDomainConf.Size = new System.Drawing.Size(175, 20);
			this.textboxDnsDefaultDomainConf.TabIndex = 2;
			// 
			// textboxDnsDefaultDomainAct
			// 
			this.textboxDnsDefaultDomainAct.Location = new System.Drawing.Point(104, 0);
			this.textboxDnsDefaultDomainAct.Name = "textboxDnsDefaultDomainAct";
			this.textboxDnsDefaultDomainAct.ReadOnly = true;
			this.textboxDnsDefaultDomainAct.Size = new System.Drawing.Size(168, 20);
			this.textboxDnsDefaultDomainAct.TabIndex = 1;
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
			this.labelDnsServer2.Size = new System.Drawing.Size(104, 3);
			this.labelDnsServer2.TabIndex = 0;
			// 
			// textboxDnsServer2Conf
			// 
			this.textboxDnsServer2Conf.Dock = System.Windows.Forms.DockStyle.Top;
			this.textboxDnsServer2Conf.Location = new System.Drawing.Point(280, 0);
			this.textboxDnsServer2Conf.Margin = new System.Windows.Forms.Padding(280, 0, 0, 0);
			this.textboxDnsServer2Conf.Name = "textboxDnsServer2Conf";
			this.textboxDnsServer2Conf.ReadOnly = true;
			this.textboxDnsServer2Conf.Size = new System.Drawing.Size(175, 20);
			this.textboxDnsServer2Conf.TabIndex = 2;
			// 
			// textboxDnsServer2Act
			// 
			this.textboxDnsServer2Act.Location = new System.Drawing.Point(104, 0);
			this.textboxDnsServer2Act.Name = "textboxDnsServer2Act";
			this.textboxDnsServer2Act.ReadOnly = true;
			this.textboxDnsServer2Act.Size = new System.Drawing.Size(168, 20);
			this.textboxDnsServer2Act.TabIndex = 1;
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
			this.labelDnsServer1.Size = new System.Drawing.Size(104, 3);
			this.labelDnsServer1.TabIndex = 0;
			// 
			// textboxDnsServer1Conf
			// 
			this.textboxDnsServer1Conf.Dock = System.Windows.Forms.DockStyle.Top;
			this.textboxDnsServer1Conf.Location = new System.Drawing.Point(280, 0);
			this.textboxDnsServer1Conf.Margin = new System.Windows.Forms.Padding(280, 0, 0, 0);
			this.textboxDnsServer1Conf.Name = "textboxDnsServer1Conf";
			this.textboxDnsServer1Conf.ReadOnly = true;
			this.textboxDnsServer1Conf.Size = new System.Drawing.Size(175, 20);
			this.textboxDnsServer1Conf.TabIndex = 2;
			// 
			// textboxDnsServer1Act
			// 
			this.textboxDnsServer1Act.Location = new System.Drawing.Point(104, 0);
			this.textboxDnsServer1Act.Name = "textboxDnsServer1Act";
			this.textboxDnsServer1Act.ReadOnly = true;
			this.textboxDnsServer1Act.Size = new System.Drawing.Size(168, 20);
			this.textboxDnsServer1Act.TabIndex = 1;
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
			this.labelDnsHeaderConfigured.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelDnsHeaderConfigured.Ellipsis = PFCoDIA.Components.GUI.NativeControls.AdvancedLabelEllipsis.End;
			this.labelDnsHeaderConfigured.ForceSingleLine = true;
			this.labelDnsHeaderConfigured.KeepOneLineOnAutoSize = true;
			this.labelDnsHeaderConfigured.Location = new System.Drawing.Point(280, 0);
			this.labelDnsHeaderConfigured.Margin = new System.Windows.Forms.Padding(280, 0, 0, 0);
			this.labelDnsHeaderConfigured.Name = "labelDnsHeaderConfigured";
			this.labelDnsHeaderConfigured.Size = new System.Drawing.Size(175, 16);
			this.labelDnsHeaderConfigured.TabIndex = 1;
			// 
			// labelDnsHeaderInUse
			// 
			this.advancedTooltip.SetAdvancedTooltipClientDetected(this.labelDnsHeaderInUse, true);
			this.labelDnsHeaderInUse.AutoSize = true;
			this.labelDnsHeaderInUse.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.labelDnsHeaderInUse.Ellipsis = PFCoDIA.Components.GUI.NativeControls.AdvancedLabelEllipsis.End;
			this.labelDnsHeaderInUse.ForceSingleLine = true;
			this.labelDnsHeaderInUse.KeepOneLineOnAutoSize = true;
			this.labelDnsHeaderInUse.Location = new System.Drawing.Point(104, 0);
			this.labelDnsHeaderInUse.Name = "labelDnsHeaderInUse";
			this.labelDnsHeaderInUse.Size = new System.Drawing.Size(160, 16);
			this.labelDnsHeaderInUse.TabIndex = 0;
			// 
			// tabpageCustomValues
			// 
			this.tabpageCustomValues.Controls.Add(this.listviewCustomValues);
			this.tabpageCustomValues.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabpageCustomValues.Location = new System.Drawing.Point(0, 0);
			this.tabpageCustomValues.Name = "tabpageCustomValues";
			this.tabpageCustomValues.Padding = new System.Windows.Forms.Padding(8, 16, 8, 8);
			this.tabpageCustomValues.Size = new System.Drawing.Size(0, 0);
			this.tabpageCustomValues.TabIndex = 3;
			// 
			// listviewCustomValues
			// 
			this.listviewCustomValues.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnheaderIdentifier,
            this.columnheaderValue});
			this.listviewCustomValues.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listviewCustomValues.FullRowSelect = true;
			this.listviewCustomValues.GridLines = true;
			this.listviewCustomValues.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.listviewCustomValues.HideSelection = false;
			this.listviewCustomValues.Location = new System.Drawing.Point(11, 19);
			this.listviewCustomValues.MultiSelect = false;
			this.listviewCustomValues.Name = "listviewCustomValues";
			this.listviewCustomValues.Size = new System.Drawing.Size(449, 465);
			this.listviewCustomValues.TabIndex = 0;
			this.listviewCustomValues.UseCompatibleStateImageBehavior = false;
			this.listviewCustomValues.View = System.Windows.Forms.View.Details;
			// 
			// columnheaderIdentifier
			// 
			this.columnheaderIdentifier.Text = " ";
			this.columnheaderIdentifier.Width = 210;
			// 
			// columnheaderValue
			// 
			this.columnheaderValue.Text = " ";
			this.columnheaderValue.Width = 210;
			// 
			// buttonClose
			// 
			this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonClose.Location = new System.Drawing.Point(404, 533);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(75, 23);
			this.buttonClose.TabIndex = 1;
			// 
			// advancedTooltip
			// 
			this.advancedTooltip.SetAdvancedTooltipClientDetected(this.advancedTooltip, true);
			this.advancedTooltip.VisibilityTime = ((uint)(5000u));
			// 
			// DeviceViewDialog
			// 
			this.CancelButton = this.buttonClose;
			this.ClientSize = new System.Drawing.Size(484, 562);
			this.Controls.Add(this.buttonClose);
			this.Controls.Add(this.tabcontrolDeviceInfo);
			this.MinimizeBox = false;
			this.Name = "DeviceViewDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.DeviceViewDialog_Closing);
			((System.ComponentModel.ISupportInitialize)(this.tabcontrolDeviceInfo)).EndInit();
			this.tabcontrolDeviceInfo.ResumeLayout(false);
			this.tabpageOverview.ResumeLayout(false);
			this.tabpageOverview.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.sectionOvInterface)).EndInit();
			this.sectionOvInterface.ResumeLayout(false);
			this.sectionOvInterface.PerformLayout();
			this.panelOvNoCommInterface.ResumeLayout(false);
			this.panelOvNoCommInterface.PerformLayout();
			this.panelOvCommInterface.ResumeLayout(false);
			this.panelOvCommInterface.PerformLayout();
			this.panelOvDefaultGateway.ResumeLayout(false);
			this.panelOvDefaultGateway.PerformLayout();
			this.panelOvSubnetMask.ResumeLayout(false);
			this.panelOvSubnetMask.PerformLayout();
			this.panelOvIpAddress.ResumeLayout(false);
			this.panelOvIpAddress.PerformLayout();
			this.panelOvIpConfigStatus.ResumeLayout(false);
			this.panelOvIpConfigStatus.PerformLayout();
			this.panelOvEthernetParams.ResumeLayout(false);
			this.panelOvEthernetParams.PerformLayout();
			this.panelOvTag.ResumeLayout(false);
			this.panelOvTag.PerformLayout();
			this.panelOvRevision.ResumeLayout(false);
			this.panelOvRevision.PerformLayout();
			this.panelOvSerial.ResumeLayout(false);
			this.panelOvSerial.PerformLayout();
			this.panelOvProduct.ResumeLayout(false);
			this.panelOvProduct.PerformLayout();
			this.panelOvManufacturer.ResumeLayout(false);
			this.panelOvManufacturer.PerformLayout();
			this.tabpageGeneral.ResumeLayout(false);
			this.tabpageGeneral.PerformLayout();
			this.panelCapabilities.ResumeLayout(false);
			this.panelCapabilities.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.statuslistCapabilities)).EndInit();
			this.panelConfigChangePending.ResumeLayout(false);
			this.panelConfigChangePending.PerformLayout();
			this.panelTag.ResumeLayout(false);
			this.panelTag.PerformLayout();
			this.panelSoftwareRevision.ResumeLayout(false);
			this.panelSoftwareRevision.PerformLayout();
			this.panelSerialNo.ResumeLayout(false);
			this.panelSerialNo.PerformLayout();
			this.panelProduct.ResumeLayout(false);
			this.panelProduct.PerformLayout();
			this.panelManufacturer.ResumeLayout(false);
			this.panelManufacturer.PerformLayout();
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
			this.tabpageCustomValues.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
	}

	#endregion
}
