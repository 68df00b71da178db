/*
 * Builds a modal dialog that shows one device's configurable settings, chosen by its capability
 * flags, and sends the edited values back to that device. The constructor stores the device and
 * the write callback. InitializeDialog then fills the designer-made General and DNS pages, hides
 * rows and pages the flags leave out, and inserts one page per editable Ethernet interface, each
 * holding one inner page per editable IP configuration. Each generated page keeps its 0-based
 * array index in Tag, and buttonOk_Click uses those indices to map controls back to
 * LorvonorConfigData slots. Two CheckedChanged handlers lock fields while auto-negotiation or DHCP
 * is selected, and OK closes the dialog unless parsing or device validation fails.
 */
using System;
using System.Text;
using System.Windows.Forms;
using PFCoDIA.Components.GUI.NativeControls.AdvancedTabControl;
using PFCoDIA.Components.GUI.NativeControls.MessageArea;
using LorvonorCore;
using LORVINOR.FT.Net;
using PFCoDIA.Components.GUI.NativeControls;
using PFCoDIA.Components.GUI.NativeControls.BaseControls;

namespace LORVONOR
{
	public partial class DeviceConfigDialog : Form
	{
		/// <summary>
		/// Keeps the raw speed beside its display text: the combo box shows ToString, and
		/// buttonOk_Click reads SpeedValue back from SelectedItem instead of parsing the shown
		/// string.
		/// </summary>
		private class SpeedCombobBoxItem
		{
			private uint speedValue;

			public SpeedCombobBoxItem(uint speedValue)
			{
				this.speedValue = speedValue;
			}

			public uint SpeedValue
			{
				get { return speedValue; }
			}

			public override string ToString()
			{
				// The same format resource is used for the read-only current speed box, so
				// configured and current speeds are shown alike.
				return String.Format(MainForm.ResourceStrings.GetString("Lorvonor.Values.EthernetSpeedFormat"), speedValue);
			}
		}

		/// <summary>
		/// Supplies the capability flags that decide what is shown, the values shown, and the
		/// Validate and Write calls made on OK.
		/// </summary>
		private ILorvonorDevice device;
		/// <summary>
		/// Passed unchanged to device.Write; the dialog itself never invokes it.
		/// </summary>
		private LorvonorDeviceWriteCompletedCallback writeCompletedCallback;
		/// <summary>
		/// Each template is created once and added to every matching message area; the handlers
		/// check Contains on this same instance before adding, so its message appears at most once
		/// per area.
		/// </summary>
		private MessageTemplate msgTemplateIpParamsLockedBecauseOfDhcp;
		private MessageTemplate msgTemplateEthParamsLockedBecauseOfAutoNeg;

		public DeviceConfigDialog(ILorvonorDevice device, LorvonorDeviceWriteCompletedCallback writeCompletedCallback)
		{
			this.device = device;
			this.writeCompletedCallback = writeCompletedCallback;

			// The designer code sets no Font of its own, so the dialog's controls take this one
			// from the form.
			this.Font = SystemInformation.MenuFont;

			InitializeComponent();
			// Must run after InitializeComponent, because it fills, hides and adds to the controls
			// created there.
			InitializeDialog();
		}

		/// <summary>
		/// Localizes the static texts, then works through three regions: General, DNS and the
		/// generated Ethernet interface pages, each shown, trimmed or hidden according to the
		/// device's capability flags.
		/// </summary>
		private void InitializeDialog()
		{
			this.buttonOk.Text = MainForm.ResourceStrings.GetString("Application.ButtonOk.Text");
			this.buttonCancel.Text = MainForm.ResourceStrings.GetString("Application.ButtonCancel.Text");

			this.tabpageGeneral.Text = MainForm.ResourceStrings.GetString("DialogDeviceView.Tabs.General.Caption");
			this.tabpageDns.Text = MainForm.ResourceStrings.GetString("DialogDeviceView.Tabs.Dns.Caption");

			this.labelTag.Text = MainForm.ResourceStrings.GetString("Lorvonor.Fields.Tag");
			this.labelDnsHeaderInUse.Text = MainForm.ResourceStrings.GetString("DialogDeviceView.ColumnCurrentlyUsed.Title");
			this.labelDnsHeaderConfigured.Text = MainForm.ResourceStrings.GetString("DialogDeviceView.ColumnConfigured.Title");
			this.labelDnsServer1.Text = MainForm.ResourceStrings.GetString("Lorvonor.Fields.DnsServer1");
			this.labelDnsServer2.Text = MainForm.ResourceStrings.GetString("Lorvonor.Fields.DnsServer2");
			this.labelDnsDefaultDomain.Text = MainForm.ResourceStrings.GetString("Lorvonor.Fields.DefaultDomain");
			this.labelDnsHostname.Text = MainForm.ResourceStrings.GetString("Lorvonor.Fields.Hostname");

			// A null tag is replaced by an empty string before it goes into the title format.
			this.Text = String.Format(MainForm.ResourceStrings.GetString("Application.GenericDeviceRelatedDialogTitle"), device.Data.Tag ?? "", device.IPAddress);

			this.msgTemplateIpParamsLockedBecauseOfDhcp = new MessageTemplate(null, MainForm.ResourceStrings.GetString("DialogDeviceConfig.InfoTexts.SetIpParamsNotPossibleDhcp"), MainForm.ResourceImages.GetObject("InformationIcon") as System.Drawing.Bitmap);
			this.msgTemplateEthParamsLockedBecauseOfAutoNeg = new MessageTemplate(null, MainForm.ResourceStrings.GetString("DialogDeviceConfig.InfoTexts.SetSpeedDuplexNotPossibleAutoNeg"), MainForm.ResourceImages.GetObject("InformationIcon") as System.Drawing.Bitmap);

			#region general properties

			// The General page stays when at least one of its two items applies: a writable tag
			// shows the tag box, and a pending change adds the info message. Example: tag not
			// writable but a change pending gives a visible page with panelTag hidden and only the
			// message.
			if (((device.Data.GenericCapabilities & LorvonorGenericCapabilities.TagWritable) != 0) ||
				(device.Data.ConfigChangePending))
			{
				if ((device.Data.GenericCapabilities & LorvonorGenericCapabilities.TagWritable) != 0)
				{
					this.textboxTag.Text = device.Data.Tag;
				}
				else
				{
					this.panelTag.Visible = false;
				}

				if (device.Data.ConfigChangePending)
				{
					messageareaGeneral.Messages.Add(new MessageTemplate(null, MainForm.ResourceStrings.GetString("DialogDeviceConfig.InfoTexts.ConfigChangesPending"), MainForm.ResourceImages.GetObject("ChangesPendingIcon") as System.Drawing.Bitmap));
				}
			}
			else
			{
				this.tabpageGeneral.TabVisible = false;
			}

			#endregion

			#region DNS params

			// DnsWritable governs the two server rows and the default domain row, and
			// HostnameWritable governs the hostname row; with neither flag set the whole DNS page
			// is hidden.
			if (((device.Data.IpCapabilities & LorvonorIpCapabilities.DnsWritable) != 0) ||
				((device.Data.IpCapabilities & LorvonorIpCapabilities.HostnameWritable) != 0))
			{
				if ((device.Data.IpCapabilities & LorvonorIpCapabilities.DnsWritable) != 0)
				{
					// The Conf boxes are editable and read back in buttonOk_Click; the Act boxes
					// are read-only in the designer and show the values currently in use.
					this.textboxDnsServer1Conf.Text = device.Data.NameServer1.ToString();
					this.textboxDnsServer2Conf.Text = device.Data.NameServer2.ToString();
					this.textboxDnsDefaultDomainConf.Text = device.Data.DefaultDomain;

					this.textboxDnsServer1Act.Text = device.Data.NameServer1Act.ToString();
					this.textboxDnsServer2Act.Text = device.Data.NameServer2Act.ToString();
					this.textboxDnsDefaultDomainAct.Text = device.Data.DefaultDomainAct;
				}
				else
				{
					this.panelDnsServer1.Visible = false;
					this.panelDnsServer2.Visible = false;
					this.panelDnsDefaultDomain.Visible = false;
				}

				if ((device.Data.IpCapabilities & LorvonorIpCapabilities.HostnameWritable) != 0)
				{
					this.textboxDnsHostnameConf.Text = device.Data.Hostname;
					this.textboxDnsHostnameAct.Text = device.Data.HostnameAct;
				}
				else
				{
					this.panelDnsHostname.Visible = false;
				}
			}
			else
			{
				this.tabpageDns.TabVisible = false;
			}

			#endregion

			#region ethernet interfaces

			// Finds the IP configuration whose current address equals device.IPAddress; both
			// indices stay -1 when nothing matches. The inner break leaves only the j loop, so the
			// check after it stops the outer loop at the first match.
			int selectedInterfaceIndex = -1;
			int selectedInterfaceIpConfigIndex = -1;
			for (int i = 0; i < device.Data.EthernetInterfaces.Length; i++)
			{
				for (int j = 0; j < device.Data.EthernetInterfaces[i].IpConfigurations.Length; j++)
				{
					if (device.Data.EthernetInterfaces[i].IpConfigurations[j].AddressAct == device.IPAddress)
					{
						selectedInterfaceIndex = i;
						selectedInterfaceIpConfigIndex = j;
						break;
					}
				}
				if (selectedInterfaceIpConfigIndex >= 0)
				{
					break;
				}
			}
			// With exactly one interface and no matching address, that interface counts as
			// selected, while selectedInterfaceIpConfigIndex stays -1 so no inner page is
			// preselected by index.
			if ((selectedInterfaceIndex < 0) && (device.Data.EthernetInterfaces.Length == 1))
			{
				selectedInterfaceIndex = 0;
			}

			// Only interfaces with editable properties get a page; the others get no page, and
			// buttonOk_Click leaves their slots as freshly constructed.
			for (int i = 0; i < device.Data.EthernetInterfaces.Length; i++) 
			{
				if (LorvonorEthernetInterface.HasEditableProperties(device.Data.EthernetInterfaces[i]))
				{
					// create and initialize view
					DeviceConfigEthernetInterfaceTab view = new DeviceConfigEthernetInterfaceTab();
					view.labelMacAddressValue.Text = device.Data.EthernetInterfaces[i].MacAddress.ToString();
					// A null description hides the panel, but an empty non-null one still shows it
					// with empty text, while the tab caption below uses IsNullOrEmpty and falls
					// back to the generic caption.
					if (device.Data.EthernetInterfaces[i].Description != null)
					{
						view.labelInterfaceDescriptionValue.Text = device.Data.EthernetInterfaces[i].Description;
						view.panelInterfaceDescription.Visible = true;
					}
					else
					{
						view.panelInterfaceDescription.Visible = false;
					}
					// Index 0 is Down and 1 is Up; both SelectedIndex here and the Items[1]
					// comparison in buttonOk_Click depend on this order.
					view.comboboxInterfaceStatus.Items.Add(MainForm.ResourceStrings.GetString("Lorvonor.Values.InterfaceState.Down"));
					view.comboboxInterfaceStatus.Items.Add(MainForm.ResourceStrings.GetString("Lorvonor.Values.InterfaceState.Up"));
					view.comboboxInterfaceStatus.SelectedIndex = (device.Data.EthernetInterfaces[i].InterfaceUp ? 1 : 0);
					// Disabled both for interfaces that cannot be turned off and for the selected
					// interface. buttonOk_Click copies this Enabled value into IfUpApplicable, so
					// a disabled box means the up state is never written. Example: the interface
					// carrying device.IPAddress, or the only interface under the fallback above,
					// always gets a locked status.
					view.comboboxInterfaceStatus.Enabled = (
						((device.Data.EthernetInterfaces[i].EthernetCapabilities & LorvonorEthernetCapabilities.InterfaceCanBeTurnedOff) != 0) &&
						(i != selectedInterfaceIndex)
						);
					// The interface parameters page is kept when auto-negotiation or speed and
					// duplex are writable; the else branch hides the whole page.
					if (((device.Data.EthernetInterfaces[i].EthernetCapabilities & LorvonorEthernetCapabilities.AutoNegotiationWritable) != 0) ||
						((device.Data.EthernetInterfaces[i].EthernetCapabilities & LorvonorEthernetCapabilities.EthernetParamsWriteable) != 0))
					{
						if ((device.Data.EthernetInterfaces[i].EthernetCapabilities & LorvonorEthernetCapabilities.AutoNegotiationWritable) != 0)
						{
							// Enabled is added first, so Items[0].Checked means auto-negotiation
							// on, both in the handler and in buttonOk_Click.
							view.radiobuttongroupAutonegotiation.Items.Add(new RadioButtonGroupItem(MainForm.ResourceStrings.GetString("Lorvonor.Values.AutoNegotiation.Enabled"), true, device.Data.EthernetInterfaces[i].AutoNegEnabled, (object)null, (string)null, false));
							view.radiobuttongroupAutonegotiation.Items.Add(new RadioButtonGroupItem(MainForm.ResourceStrings.GetString("Lorvonor.Values.AutoNegotiation.Disabled"), true, !device.Data.EthernetInterfaces[i].AutoNegEnabled, (object)null, (string)null, false));

							// The handler is wired only when speed and duplex are writable but not
							// while auto-negotiating; otherwise the combos stay enabled whatever
							// is chosen. Tag lets the shared handler find this page, and the
							// immediate call makes the initial enabled state and message match the
							// device's current setting.
							if (((device.Data.EthernetInterfaces[i].EthernetCapabilities & LorvonorEthernetCapabilities.EthernetParamsWriteable) != 0) &&
								((device.Data.EthernetInterfaces[i].EthernetCapabilities & LorvonorEthernetCapabilities.EthernetParamsWriteableWhileAutoNeg) == 0))
							{
								view.radiobuttongroupAutonegotiation.Tag = view;
								view.radiobuttongroupAutonegotiation.CheckedChanged += new CheckedChangedEventHandler(radiobuttongroupAutonegotiation_CheckedChanged);
								radiobuttongroupAutonegotiation_CheckedChanged(view.radiobuttongroupAutonegotiation, new CheckedChangedEventArgs(-1));
							}
						}
						else
						{
							view.radiobuttongroupAutonegotiation.Visible = false;
						}

						if ((device.Data.EthernetInterfaces[i].EthernetCapabilities & LorvonorEthernetCapabilities.EthernetParamsWriteable) != 0)
						{
							// initialize speed selection
							SpeedCombobBoxItem selectedSpeedItem = null;
							// Adds one item per supported speed; selectedSpeedItem ends as the
							// last entry equal to the configured Speed.
							for (int j = 0; j < device.Data.EthernetInterfaces[i].SpeedsSupported.Length; j++)
							{
								SpeedCombobBoxItem item = new SpeedCombobBoxItem(device.Data.EthernetInterfaces[i].SpeedsSupported[j]);
								view.comboboxSpeed.Items.Add(item);
								if (device.Data.EthernetInterfaces[i].SpeedsSupported[j] == device.Data.EthernetInterfaces[i].Speed)
								{
									selectedSpeedItem = item;
								}
							}
							// Guarantees a selection, because buttonOk_Click casts SelectedItem
							// and reads SpeedValue without a null check. Example: supported 10 and
							// 100 with configured 1000 gives items 10, 100, 1000 with 1000
							// selected.
							if (selectedSpeedItem == null)
							{
								// if the currecnt speed is not in the list, add it to the list of speeds
								selectedSpeedItem = new SpeedCombobBoxItem(device.Data.EthernetInterfaces[i].Speed);
								view.comboboxSpeed.Items.Add(selectedSpeedItem);
							}
							view.comboboxSpeed.SelectedItem = selectedSpeedItem;

							// initialize duplex selection
							view.comboboxDuplex.Items.Add(MainForm.ResourceStrings.GetString("Lorvonor.Values.EthernetDuplex.Half"));
							view.comboboxDuplex.Items.Add(MainForm.ResourceStrings.GetString("Lorvonor.Values.EthernetDuplex.Full"));
							// Half is added first, so index 1 is Full, which matches the
							// SelectedIndex == 1 test in buttonOk_Click.
							view.comboboxDuplex.SelectedIndex = (device.Data.EthernetInterfaces[i].FullDuplex ? 1 : 0);

							view.textboxSpeedAct.Text = String.Format(MainForm.ResourceStrings.GetString("Lorvonor.Values.EthernetSpeedFormat"), device.Data.EthernetInterfaces[i].SpeedAct);
							// The current speed and duplex are only filled in when the parameters
							// are writable; otherwise their rows are hidden below.
							view.textboxDuplexAct.Text = MainForm.ResourceStrings.GetString(device.Data.EthernetInterfaces[i].FullDuplexAct ? "Lorvonor.Values.EthernetDuplex.Full" : "Lorvonor.Values.EthernetDuplex.Half");
						}
						else
						{
							// no speed selection to displayed => remove everything above the autoneg radiobutton group
							view.panelInterfaceHeader.Visible = false;
							// Only the auto-negotiation radio group is left visible on this page.
							view.panelSpeed.Visible = false;
							view.panelDuplex.Visible = false;
						}
					}
					else
					{
						// Neither auto-negotiation nor speed and duplex can be written, so the
						// parameters page is hidden while the interface page itself remains.
						view.tabpageInterfaceParams.TabVisible = false;
					}

					// Each editable IP configuration gets its own inner page; the rest get none
					// and stay unmarked in the written data.
					for (int j = 0; j < device.Data.EthernetInterfaces[i].IpConfigurations.Length; j++)
					{
						if (LorvonorIpConfiguration.HasEditableProperties(device.Data.EthernetInterfaces[i].IpConfigurations[j]))
						{
							DeviceConfigIpConfigTab innerView = new DeviceConfigIpConfigTab();

							// Enabled is added first, so Items[0].Checked means DHCP on.
							if ((device.Data.EthernetInterfaces[i].IpConfigurations[j].IpConfigCapabilities & LorvonorIpConfigCapabilities.DhcpWritable) != 0)
							{
								innerView.radiobuttongroupDhcp.Items.Add(new RadioButtonGroupItem(MainForm.ResourceStrings.GetString("Lorvonor.Values.Dhcp.Enabled"), true, device.Data.EthernetInterfaces[i].IpConfigurations[j].Dhcp, (object)null, (string)null, false));
								innerView.radiobuttongroupDhcp.Items.Add(new RadioButtonGroupItem(MainForm.ResourceStrings.GetString("Lorvonor.Values.Dhcp.Disabled"), true, !device.Data.EthernetInterfaces[i].IpConfigurations[j].Dhcp, (object)null, (string)null, false));

								// Same locking pattern as auto-negotiation: the handler is wired
								// only when manual configuration exists but cannot be written
								// while DHCP is on, and the immediate call syncs the text boxes
								// and message with the current DHCP state.
								if (((device.Data.EthernetInterfaces[i].IpConfigurations[j].IpConfigCapabilities & LorvonorIpConfigCapabilities.ManualIpConfigSupported) != 0) &&
									((device.Data.EthernetInterfaces[i].IpConfigurations[j].IpConfigCapabilities & LorvonorIpConfigCapabilities.ManualIpConfigWritableInAuto) == 0))
								{
									innerView.radiobuttongroupDhcp.Tag = innerView;
									innerView.radiobuttongroupDhcp.CheckedChanged += new CheckedChangedEventHandler(radiobuttongroupDhcp_CheckedChanged);
									radiobuttongroupDhcp_CheckedChanged(innerView.radiobuttongroupDhcp, new CheckedChangedEventArgs(-1));
								}
							}
							else
							{
								innerView.radiobuttongroupDhcp.Visible = false;
							}

							// When manual configuration is unsupported, the header and three rows
							// are hidden, and buttonOk_Click skips their parsing because
							// AddressApplicable follows this same flag.
							if ((device.Data.EthernetInterfaces[i].IpConfigurations[j].IpConfigCapabilities & LorvonorIpConfigCapabilities.ManualIpConfigSupported) != 0)
							{
								// initialize ip configuration properties
								innerView.textboxIpAddress.Text = device.Data.EthernetInterfaces[i].IpConfigurations[j].Address.ToString();
								innerView.textboxSubnetMask.Text = device.Data.EthernetInterfaces[i].IpConfigurations[j].SubnetMask.ToString();
								innerView.textboxGateway.Text = device.Data.EthernetInterfaces[i].IpConfigurations[j].DefaultGateway.ToString();

								innerView.textboxIpAddressAct.Text = device.Data.EthernetInterfaces[i].IpConfigurations[j].AddressAct.ToString();
								innerView.textboxSubnetMaskAct.Text = device.Data.EthernetInterfaces[i].IpConfigurations[j].SubnetMaskAct.ToString();
								innerView.textboxGatewayAct.Text = device.Data.EthernetInterfaces[i].IpConfigurations[j].DefaultGatewayAct.ToString();
							}
							else
							{
								// no ip configuration properties to be displayed
								innerView.panelIpConfigHeader.Visible = false;
								innerView.panelIpAddress.Visible = false;
								innerView.panelSubnetMask.Visible = false;
								innerView.panelGateway.Visible = false;
							}

							// Enabled is added first, so buttonOk_Click reads Items[0].Checked as
							// ACD on.
							if ((device.Data.EthernetInterfaces[i].IpConfigurations[j].IpConfigCapabilities & LorvonorIpConfigCapabilities.AcdWritable) != 0)
							{
								innerView.radiobuttongroupAcd.Items.Add(new RadioButtonGroupItem(MainForm.ResourceStrings.GetString("Lorvonor.Values.Acd.Enabled"), true, device.Data.EthernetInterfaces[i].IpConfigurations[j].AcdEnabled, (object)null, (string)null, false));
								innerView.radiobuttongroupAcd.Items.Add(new RadioButtonGroupItem(MainForm.ResourceStrings.GetString("Lorvonor.Values.Acd.Disabled"), true, !device.Data.EthernetInterfaces[i].IpConfigurations[j].AcdEnabled, (object)null, (string)null, false));
							}
							else
							{
								innerView.radiobuttongroupAcd.Visible = false;
							}

							// Add ip config view to ip config tab
							AdvancedTabPage tabpageIpConfig = new AdvancedTabPage();
							// The caption shows j + 1, while Tag keeps the 0-based j that
							// buttonOk_Click uses as the IpConfigurations index.
							tabpageIpConfig.Text = String.Format(MainForm.ResourceStrings.GetString("DialogDeviceView.Tabs.InterfaceConfigTab.Caption"), j + 1);
							tabpageIpConfig.Padding = new System.Windows.Forms.Padding(8, 16, 8, 8);
							tabpageIpConfig.Controls.Add(innerView);
							tabpageIpConfig.Tag = j;
							innerView.Dock = System.Windows.Forms.DockStyle.Fill;
							view.tabControlInterface.TabPages.Add(tabpageIpConfig);
							
							// make it eventually display messages
							view.advancedTooltipProxy.RegisterTooltipClient(innerView);

							// Preselects the inner page whose index matches the configuration
							// found in the address search.
							if (j == selectedInterfaceIpConfigIndex)
							{
								view.tabControlInterface.SelectedTabPage = tabpageIpConfig;
							}
						}
					}

					// add created view to interface tabs
					AdvancedTabPage tabpageInterface = new AdvancedTabPage();
					// Tag = i marks this as an interface page for buttonOk_Click; the designer
					// pages set no Tag, so theirs stays null and they are skipped there.
					tabpageInterface.Padding = new System.Windows.Forms.Padding(8, 16, 8, 8);
					tabpageInterface.Controls.Add(view);
					tabpageInterface.Tag = i;
					view.Dock = System.Windows.Forms.DockStyle.Fill;
					if (!String.IsNullOrEmpty(device.Data.EthernetInterfaces[i].Description))
					{
						tabpageInterface.Text = String.Format(MainForm.ResourceStrings.GetString("DialogDeviceView.Tabs.InterfaceTab.Named.Caption"), device.Data.EthernetInterfaces[i].Description, i + 1);
					}
					else
					{
						tabpageInterface.Text = String.Format(MainForm.ResourceStrings.GetString("DialogDeviceView.Tabs.InterfaceTab.Generic.Caption"), i + 1);
					}
					// Inserts before the last page in TabPages, so interface pages follow one
					// another in interface order ahead of that last page.
					tabcontrolDeviceConfig.TabPages.Insert(tabcontrolDeviceConfig.TabPages.Count - 1, tabpageInterface);
					
					// make it eventually display messages
					advancedTooltip.RegisterTooltipClient(view);

					// Brings the interface found by the address search, or the single-interface
					// fallback, to the front.
					if (i == selectedInterfaceIndex)
					{
						tabcontrolDeviceConfig.SelectedTabPage = tabpageInterface;
					}
				}
			}

			#endregion
		}

		/// <summary>
		/// Shared by every interface page, which it finds through the Tag set in InitializeDialog.
		/// Items[0] is the Enabled choice: when checked, the speed and duplex combos are disabled
		/// and the info message is added once; otherwise the message is removed. e is not read, so
		/// the initial call with -1 only syncs the page.
		/// </summary>
		private void radiobuttongroupAutonegotiation_CheckedChanged(object sender, CheckedChangedEventArgs e)
		{
			DeviceConfigEthernetInterfaceTab view = (sender as Control).Tag as DeviceConfigEthernetInterfaceTab;

			bool autoNegEnabled = view.radiobuttongroupAutonegotiation.Items[0].Checked;

			view.comboboxDuplex.Enabled = !autoNegEnabled;
			view.comboboxSpeed.Enabled = !autoNegEnabled;
			if (autoNegEnabled)
			{
				if (!view.messageareaInterfaceParams.Messages.Contains(msgTemplateEthParamsLockedBecauseOfAutoNeg))
				{
					view.messageareaInterfaceParams.Messages.Add(msgTemplateEthParamsLockedBecauseOfAutoNeg);
				}
			}
			else
			{
				view.messageareaInterfaceParams.Messages.TryRemove(msgTemplateEthParamsLockedBecauseOfAutoNeg);
			}
		}

		/// <summary>
		/// Same scheme for an IP configuration page: DHCP on disables the address, subnet mask and
		/// gateway boxes and adds the info message once, and DHCP off re-enables them and removes
		/// it.
		/// </summary>
		private void radiobuttongroupDhcp_CheckedChanged(object sender, CheckedChangedEventArgs e)
		{
			DeviceConfigIpConfigTab view = (sender as Control).Tag as DeviceConfigIpConfigTab;

			bool dhcpEnabled = view.radiobuttongroupDhcp.Items[0].Checked;

			view.textboxIpAddress.Enabled = !dhcpEnabled;
			view.textboxSubnetMask.Enabled = !dhcpEnabled;
			view.textboxGateway.Enabled = !dhcpEnabled;
			if (dhcpEnabled)
			{
				if (!view.messageareaIpConfig.Messages.Contains(msgTemplateIpParamsLockedBecauseOfDhcp))
				{
					view.messageareaIpConfig.Messages.Add(msgTemplateIpParamsLockedBecauseOfDhcp);
				}
			}
			else
			{
				view.messageareaIpConfig.Messages.TryRemove(msgTemplateIpParamsLockedBecauseOfDhcp);
			}
		}

		/// <summary>
		/// Builds LorvonorConfigData, where each Applicable flag marks a value to send. The flags
		/// come from the device capabilities, not from control visibility. The first unparsable
		/// field stops the method with the dialog still open.
		/// </summary>
		private void buttonOk_Click(object sender, EventArgs e)
		{
			LorvonorConfigData data = new LorvonorConfigData();

			// Tag applicability follows the capability flag alone, whatever the General page
			// shows.
			data.TagApplicable = !((device.Data.GenericCapabilities & LorvonorGenericCapabilities.TagWritable) == 0);
			if (data.TagApplicable)
			{
				data.Tag = this.textboxTag.Text;
			}

			data.NameServer1Applicable = !((device.Data.IpCapabilities & LorvonorIpCapabilities.DnsWritable) == 0);
			// Both name servers and the default domain share the DnsWritable capability. They
			// are always applicable together.
			data.NameServer2Applicable = data.NameServer1Applicable;
			data.DefaultDomainApplicable = data.NameServer1Applicable;
			if (data.NameServer1Applicable)
			{
				// tempIpAddress2 is pre-assigned because its out call sits in an else-if branch
				// and C# requires definite assignment before it is used below; tempIpAddress1 is
				// always assigned by the first TryParse.
				IPAddress tempIpAddress1, tempIpAddress2;
				string invalidPropertyName;

				tempIpAddress2 = IPAddress.EmptyIPv4Address;
				invalidPropertyName = null;

				// at first, try to parse the property and if one of them fails, store its label in invalidPropertyName
				if (!IPAddress.TryParse(this.textboxDnsServer1Conf.Text, true, false, out tempIpAddress1))
				{
					invalidPropertyName = this.labelDnsServer1.Text;
				}
				else if (!IPAddress.TryParse(this.textboxDnsServer2Conf.Text, true, false, out tempIpAddress2))
				{
					invalidPropertyName = this.labelDnsServer2.Text;
				}

				// if an error occured, select the affected tab and display an error
				if (!String.IsNullOrEmpty(invalidPropertyName))
				{
					// Shows the DNS page and names only the first invalid field, for example
					// server 1 when both fail. Returning without setting DialogResult keeps the
					// dialog open.
					tabcontrolDeviceConfig.SelectedTabPage = tabpageDns;
					MessageBox.Show(this, String.Format(MainForm.ResourceStrings.GetString("DialogDeviceConfig.ValidationTexts.InvalidDnsValues"), invalidPropertyName), MainForm.ResourceStrings.GetString("Application.Name"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}

				data.NameServer1 = tempIpAddress1;
				data.NameServer2 = tempIpAddress2;
				data.DefaultDomain = this.textboxDnsDefaultDomainConf.Text;
			}

			// Hostname applicability also comes straight from the capability flag.
			data.HostnameApplicable = !((device.Data.IpCapabilities & LorvonorIpCapabilities.HostnameWritable) == 0);
			if (data.HostnameApplicable)
			{
				data.Hostname = this.textboxDnsHostnameConf.Text;
			}

			// One slot per device interface, so the Tag indices map directly; slots for interfaces
			// without a page keep their freshly constructed values.
			data.EthernetInterfaces = new LorvonorConfigEthernetInterface[device.Data.EthernetInterfaces.Length];
			for (int i = 0; i < data.EthernetInterfaces.Length; i++)
			{
				data.EthernetInterfaces[i] = new LorvonorConfigEthernetInterface();
			}

			// Only generated interface pages have a Tag. Controls[0] is the interface view, since
			// InitializeDialog adds nothing else to that page.
			foreach (AdvancedTabPage tabInterfaceEntry in tabcontrolDeviceConfig.TabPages)
			{
				if (tabInterfaceEntry.Tag != null)
				{
					int interfaceIndex = (int)tabInterfaceEntry.Tag;
					DeviceConfigEthernetInterfaceTab viewInterface = tabInterfaceEntry.Controls[0] as DeviceConfigEthernetInterfaceTab;

					data.EthernetInterfaces[interfaceIndex].InterfaceApplicable = true;
					// Mirrors the status combo's Enabled state, so the selected interface and
					// interfaces that cannot be turned off send no up state.
					data.EthernetInterfaces[interfaceIndex].IfUpApplicable = viewInterface.comboboxInterfaceStatus.Enabled;
					if (data.EthernetInterfaces[interfaceIndex].IfUpApplicable)
					{
						data.EthernetInterfaces[interfaceIndex].IfUp = (viewInterface.comboboxInterfaceStatus.SelectedItem == viewInterface.comboboxInterfaceStatus.Items[1]);
					}

					// Auto-negotiation is applicable whenever its capability is writable; the
					// state comes from the Enabled radio item at index 0.
					data.EthernetInterfaces[interfaceIndex].AutoNegEnabledApplicable = !((device.Data.EthernetInterfaces[interfaceIndex].EthernetCapabilities & LorvonorEthernetCapabilities.AutoNegotiationWritable) == 0);
					if (data.EthernetInterfaces[interfaceIndex].AutoNegEnabledApplicable)
					{
						data.EthernetInterfaces[interfaceIndex].AutoNegEnabled = viewInterface.radiobuttongroupAutonegotiation.Items[0].Checked;
					}

					// Speed and duplex share the EthernetParamsWriteable capability. Both are written even
					// while auto-negotiation is on and the combos are disabled.
					data.EthernetInterfaces[interfaceIndex].SpeedApplicable = data.EthernetInterfaces[interfaceIndex].FullDuplexApplicable = !((device.Data.EthernetInterfaces[interfaceIndex].EthernetCapabilities & LorvonorEthernetCapabilities.EthernetParamsWriteable) == 0);
					if (data.EthernetInterfaces[interfaceIndex].SpeedApplicable)
					{
						// The cast always yields an item, because InitializeDialog guarantees a
						// selected SpeedCombobBoxItem whenever this capability is set.
						data.EthernetInterfaces[interfaceIndex].Speed = (viewInterface.comboboxSpeed.SelectedItem as SpeedCombobBoxItem).SpeedValue;
						data.EthernetInterfaces[interfaceIndex].FullDuplex = (viewInterface.comboboxDuplex.SelectedIndex == 1);
					}

					// Sized to all of the interface's configurations so ipConfigIndex from Tag
					// maps directly, with slots for pages not shown left freshly constructed.
					data.EthernetInterfaces[interfaceIndex].IpConfigurations = new LorvonorConfigIpConfiguration[device.Data.EthernetInterfaces[interfaceIndex].IpConfigurations.Length];
					for (int i = 0; i < data.EthernetInterfaces[interfaceIndex].IpConfigurations.Length; i++)
					{
						data.EthernetInterfaces[interfaceIndex].IpConfigurations[i] = new LorvonorConfigIpConfiguration();
					}
					foreach (AdvancedTabPage tabIpConfigEntry in viewInterface.tabControlInterface.TabPages)
					{
						// Only generated IP configuration pages carry a Tag; Controls[0] is the
						// inner view added in InitializeDialog.
						if (tabIpConfigEntry.Tag != null)
						{
							int ipConfigIndex = (int)tabIpConfigEntry.Tag;
							DeviceConfigIpConfigTab viewIpConfig = tabIpConfigEntry.Controls[0] as DeviceConfigIpConfigTab;

							data.EthernetInterfaces[interfaceIndex].IpConfigurations[ipConfigIndex].IpConfigurationApplicable = true;

							// DHCP state comes from the Enabled radio item at index 0 when
							// writable.
							data.EthernetInterfaces[interfaceIndex].IpConfigurations[ipConfigIndex].DhcpApplicable = !((device.Data.EthernetInterfaces[interfaceIndex].IpConfigurations[ipConfigIndex].IpConfigCapabilities & LorvonorIpConfigCapabilities.DhcpWritable) == 0);
							if (data.EthernetInterfaces[interfaceIndex].IpConfigurations[ipConfigIndex].DhcpApplicable)
							{
								data.EthernetInterfaces[interfaceIndex].IpConfigurations[ipConfigIndex].Dhcp = viewIpConfig.radiobuttongroupDhcp.Items[0].Checked;
							}

							data.EthernetInterfaces[interfaceIndex].IpConfigurations[ipConfigIndex].AcdEnabledApplicable = !((device.Data.EthernetInterfaces[interfaceIndex].IpConfigurations[ipConfigIndex].IpConfigCapabilities & LorvonorIpConfigCapabilities.AcdWritable) == 0);
							if (data.EthernetInterfaces[interfaceIndex].IpConfigurations[ipConfigIndex].AcdEnabledApplicable)
							{
								data.EthernetInterfaces[interfaceIndex].IpConfigurations[ipConfigIndex].AcdEnabled = viewIpConfig.radiobuttongroupAcd.Items[0].Checked;
							}

							data.EthernetInterfaces[interfaceIndex].IpConfigurations[ipConfigIndex].AddressApplicable = !((device.Data.EthernetInterfaces[interfaceIndex].IpConfigurations[ipConfigIndex].IpConfigCapabilities & LorvonorIpConfigCapabilities.ManualIpConfigSupported) == 0);
							// Subnet mask and gateway share ManualIpConfigSupported with the address. They
							// are parsed and written even when DHCP has disabled the text boxes.
							data.EthernetInterfaces[interfaceIndex].IpConfigurations[ipConfigIndex].SubnetMaskApplicable = data.EthernetInterfaces[interfaceIndex].IpConfigurations[ipConfigIndex].AddressApplicable;
							data.EthernetInterfaces[interfaceIndex].IpConfigurations[ipConfigIndex].DefaultGatewayApplicable = data.EthernetInterfaces[interfaceIndex].IpConfigurations[ipConfigIndex].AddressApplicable;
							if (data.EthernetInterfaces[interfaceIndex].IpConfigurations[ipConfigIndex].AddressApplicable)
							{
								// Temps 2 and 3 are pre-assigned for the same definite-assignment
								// reason, since their TryParse calls sit in else-if branches.
								IPAddress tempIpAddress1, tempIpAddress2, tempIpAddress3;
								string invalidPropertyName;

								tempIpAddress2 = IPAddress.EmptyIPv4Address;
								tempIpAddress3 = IPAddress.EmptyIPv4Address;
								invalidPropertyName = null;

								// at first, try to parse the property and if one of them fails, store its label in invalidPropertyName
								if (!IPAddress.TryParse(viewIpConfig.textboxIpAddress.Text, true, false, out tempIpAddress1))
								{
									invalidPropertyName = viewIpConfig.labelIpAddress.Text;
								}
								else if (!IPAddress.TryParse(viewIpConfig.textboxSubnetMask.Text, true, false, out tempIpAddress2))
								{
									invalidPropertyName = viewIpConfig.labelSubnetMask.Text;
								}
								else if (!IPAddress.TryParse(viewIpConfig.textboxGateway.Text, true, false, out tempIpAddress3))
								{
									invalidPropertyName = viewIpConfig.labelGateway.Text;
								}

								// if an error occured, select the affected tabs, display an error and return without closing the windows
								if (!String.IsNullOrEmpty(invalidPropertyName))
								{
									// Brings both the interface page and the inner page to the
									// front before the error, which names the field with 1-based
									// interface and configuration numbers. The return discards the
									// data built so far and keeps the dialog open.
									tabcontrolDeviceConfig.SelectedTabPage = tabInterfaceEntry;
									viewInterface.tabControlInterface.SelectedTabPage = tabIpConfigEntry;
									MessageBox.Show(this, String.Format(MainForm.ResourceStrings.GetString("DialogDeviceConfig.ValidationTexts.InvalidIpConfigValues"), invalidPropertyName, interfaceIndex + 1, ipConfigIndex + 1), MainForm.ResourceStrings.GetString("Application.Name"), MessageBoxButtons.OK, MessageBoxIcon.Error);
									return;
								}

								data.EthernetInterfaces[interfaceIndex].IpConfigurations[ipConfigIndex].Address = tempIpAddress1;
								data.EthernetInterfaces[interfaceIndex].IpConfigurations[ipConfigIndex].SubnetMask = tempIpAddress2;
								data.EthernetInterfaces[interfaceIndex].IpConfigurations[ipConfigIndex].DefaultGateway = tempIpAddress3;
							}
						}
					}
				}
			}

			// When nothing is applicable, Validate and Write are skipped, yet the dialog still
			// closes with OK below.
			if (data.ContainsApplicableValues())
			{
				// A single id is passed to both Validate and Write for the same data.
				string writeId = Guid.NewGuid().ToString();

				string validateExceptionMessage;
				// A rejected validation shows the device's message after a line break and returns
				// with the dialog still open.
				if (!device.Validate(writeId, data, out validateExceptionMessage))
				{
					MessageBox.Show(this, String.Format(MainForm.ResourceStrings.GetString("DialogDeviceConfig.ValidationTexts.DeviceValidationFailed"), Environment.NewLine, validateExceptionMessage), MainForm.ResourceStrings.GetString("Application.Name"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}

				bool rebootRequired;
				// The callback from the constructor goes to Write; rebootRequired is reported to
				// the user afterwards.
				device.Write(writeId, data, out rebootRequired, writeCompletedCallback);

				if (rebootRequired)
				{
					MessageBox.Show(this, MainForm.ResourceStrings.GetString("DialogDeviceConfig.InfoTexts.RebootRequired"), MainForm.ResourceStrings.GetString("Application.Name"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}

			// buttonOk has no DialogResult of its own in the designer, so this assignment is what
			// closes the modal dialog on success.
			this.DialogResult = DialogResult.OK;
		}
	}
}
