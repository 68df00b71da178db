/*
 * Event handlers of the main window, which keep the device grid, its context menus and the device
 * actions working together. On load, the window state, grid column layout, dialog sizes, the
 * remote subnet IP MRU list and the highlighted device identities are read from the current user's
 * registry settings key. On closing, the protocols are stopped and the same values are written
 * back. Mouse and key handlers maintain the grid selection and choose which context menu to show,
 * and each selection change refreshes the action states. Action handlers work on
 * GetSelectedGridDevices, filter by device state and capability flags, and then either start
 * asynchronous device calls that share one callId per invocation or open modal dialogs. The final
 * size of each dialog is kept in a field that is reused next time and persisted at close.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using LORVINOR.FT.Net;
using PFCoDIA.Components.GUI.NativeControls.Classes;
using PFCoDIA.Components.GUI.Xceed.Grid;
using LorvonorCore;
using EvlaDor;
using DorsaNor;
using WeldaVio;
using DrataZa;
using Xceed.Grid;
using Xceed.Grid.Collections;

namespace LORVONOR
{
	public partial class MainForm : Form
	{
		#region Methods (event handlers)

		/// <summary>
		/// Each setting is restored on its own, so a missing value only skips that setting. Any
		/// exception stops the remaining restores without a message, and values already restored
		/// stay in effect.
		/// </summary>
		private void MainForm_Load(object sender, EventArgs e)
		{
			// restore window
			Win32Environment.RestoreWindowState(this, Registry.CurrentUser, LorvonorRegistrySettingsKey, LorvonorRegistryWindowStateKey);

			try
			{
				// OpenSubKey returns null when the key does not exist yet, for example on first
				// start; in that case everything below is skipped and the defaults stay.
				RegistryKey key = Registry.CurrentUser.OpenSubKey(LorvonorRegistrySettingsKey);
				if (key != null)
				{
					string str;

					// restore grid columns. MUST BE BEFORE RESTORING SIZE!
					str = key.GetValue(LorvonorRegistryColumnsKey) as string;
					// A missing or empty value keeps the layout the grid already has.
					if (!String.IsNullOrEmpty(str))
					{
						GridColumnSerializer.SetGridColumnsLayoutXml(gridMain, str);
					}

					Size tempSize;

					// restore device view dialog size
					str = key.GetValue(LorvonorRegistryDeviceViewDialogSizeKey) as String;
					// Sizes use ';' as the separator, the same one SizeUtils.ToString uses when
					// saving in MainForm_Closing. If parsing fails, the field keeps its previous
					// value.
					if (SizeUtils.TryParse(str, out tempSize, ';'))
					{
						deviceViewDialogSize = tempSize;
					}
					// These two are assigned even when the value is missing. MainForm_Closing
					// writes them back only when they are non-empty.
					DeviceViewDialog.ListviewConfigCustomValues = key.GetValue(LorvonorRegistryDeviceViewDialogCustomValuesConfigKey) as String;
					DeviceViewDialog.ListviewConfigInterfacesOverview = key.GetValue(LorvonorRegistryDeviceViewDialogIfOverviewConfigKey) as String;

					// restore device config dialog size
					str = key.GetValue(LorvonorRegistryDeviceConfigDialogSizeKey) as String;
					if (SizeUtils.TryParse(str, out tempSize, ';'))
					{
						deviceConfigDialogSize = tempSize;
					}

					// restore firmware update dialog size
					str = key.GetValue(LorvonorRegistryFwUpdateDialogSizeKey) as String;
					if (SizeUtils.TryParse(str, out tempSize, ';'))
					{
						firmwareUpdateDialogSize = tempSize;
					}

					// restore read logs dialog size
					str = key.GetValue(LorvonorRegistryReadLogsDialogSizeKey) as String;
					if (SizeUtils.TryParse(str, out tempSize, ';'))
					{
						readLogsDialogSize = tempSize;
					}

					// restore remote subnet IP MRU list
					str = key.GetValue(LorvonorRegistryRemoteIpMruListSizeKey) as String;
					if (!String.IsNullOrEmpty(str))
					{
						string[] entries = str.Split(';');
						foreach (string entry in entries)
						{
							LORVINOR.FT.Net.IPAddress ipAddress;
							if (LORVINOR.FT.Net.IPAddress.TryParse(entry, out ipAddress))
							{
								remoteSubnetIpMruList.Add(ipAddress);
							}
						}
					}

					// restore highlighted devices
					str = key.GetValue(LorvonorRegistryHighlightedDevicesKey) as String;
					if (!String.IsNullOrEmpty(str))
					{
						string[] entries = str.Split(';');
						foreach (string entry in entries)
						{
							// A null result from Deserialize means the entry was not usable, so it
							// is dropped.
							DeviceIdentity identity = DeviceIdentity.Deserialize(entry);
							if (identity != null)
							{
								highlightedDevices.Add(identity);
							}
						}
					}

					// Only reached when no exception occurred above.
					key.Close();
				}
			}
			catch
			{ }
		}

		private void MainForm_Closing(object sender, CancelEventArgs e)
		{
			if (protocols.Count > 0) // must not save settings before MainForm_Load has even been called
			{
				// Protocols are stopped and the interface manager is closed before the try block,
				// so a registry failure below cannot keep network activity running.
				StopProtocols();
				networkInterfaceManager.Close();

				// save window size and location
				Win32Environment.SaveWindowState(this, Registry.CurrentUser, LorvonorRegistrySettingsKey, LorvonorRegistryWindowStateKey);

				try
				{
					// CreateSubKey opens the existing key for writing or creates it.
					RegistryKey key = Registry.CurrentUser.CreateSubKey(LorvonorRegistrySettingsKey);
					if (key != null)
					{
						// save grid columns
						string str = GridColumnSerializer.GetGridColumnsLayoutXml(gridMain);
						// Values are written only when non-empty, so a previously stored layout
						// survives if the grid returns nothing.
						if (!String.IsNullOrEmpty(str))
						{
							key.SetValue(LorvonorRegistryColumnsKey, str);
						}

						// store device view dialog size
						if (!deviceViewDialogSize.IsEmpty)
						{
							key.SetValue(LorvonorRegistryDeviceViewDialogSizeKey, SizeUtils.ToString(deviceViewDialogSize, ';'));
						}

						// store device view dialog grid column widths
						if (!String.IsNullOrEmpty(DeviceViewDialog.ListviewConfigCustomValues))
						{
							key.SetValue(LorvonorRegistryDeviceViewDialogCustomValuesConfigKey, DeviceViewDialog.ListviewConfigCustomValues);
						}
						if (!String.IsNullOrEmpty(DeviceViewDialog.ListviewConfigInterfacesOverview))
						{
							key.SetValue(LorvonorRegistryDeviceViewDialogIfOverviewConfigKey, DeviceViewDialog.ListviewConfigInterfacesOverview);
						}

						// store device config dialog size
						if (!deviceConfigDialogSize.IsEmpty)
						{
							key.SetValue(LorvonorRegistryDeviceConfigDialogSizeKey, SizeUtils.ToString(deviceConfigDialogSize, ';'));
						}

						// store firmware update dialog size
						if (!firmwareUpdateDialogSize.IsEmpty)
						{
							key.SetValue(LorvonorRegistryFwUpdateDialogSizeKey, SizeUtils.ToString(firmwareUpdateDialogSize, ';'));
						}

						// store read logs dialog size
						if (!readLogsDialogSize.IsEmpty)
						{
							key.SetValue(LorvonorRegistryReadLogsDialogSizeKey, SizeUtils.ToString(readLogsDialogSize, ';'));
						}

						// store remote subnet IP MRU list
						StringBuilder sb = new StringBuilder();
						foreach (LORVINOR.FT.Net.IPAddress ipAddress in remoteSubnetIpMruList)
						{
							sb.Append(ipAddress.ToString());
							sb.Append(';');
						}
						if (sb.Length > 0)
						{
							--sb.Length;
						}
						key.SetValue(LorvonorRegistryRemoteIpMruListSizeKey, sb.ToString());

						// store highlighted devices
						sb = new StringBuilder();
						foreach (DeviceIdentity identity in highlightedDevices)
						{
							// Only identities with HasRealDeviceData are persisted; the others are
							// lost when the application closes.
							if (identity.HasRealDeviceData)
							{
								sb.Append(identity.Serialize());
								sb.Append(';');
							}
						}
						// Removes the trailing ';' left by the loop, as for the MRU list.
						if (sb.Length > 0)
						{
							--sb.Length;
						}
						key.SetValue(LorvonorRegistryHighlightedDevicesKey, sb.ToString());

						key.Close();
					}
				}
				catch
				{ }
			}
		}

		/// <summary>
		/// A single right click shows the general grid menu. The selection is cleared on every
		/// mouse-up here, whichever button was pressed.
		/// </summary>
		private void gridMain_MouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right && e.Clicks == 1)
			{
				// show popup context menu for devices, device groups and header
				contextmenuGrid.Show(gridMain, e.Location);
			}

			// Clear selection
			gridMain.SelectedRows.Clear();
		}

		/// <summary>
		/// A right click on a subnet group row selects all device rows of that group. Coordinates
		/// of the event are relative to the row, so the row bounds are added to place the menu in
		/// grid coordinates.
		/// </summary>
		private void groupManagerRowSubnet_MouseUp(object sender, MouseEventArgs e)
		{
			// context menu only at subnet row
			if (e.Button == MouseButtons.Right && e.Clicks == 1 && sender is GroupManagerRow)
			{
				GroupManagerRow subnetRow = sender as GroupManagerRow;

				// show popup context menu for device according to state
				gridMain.SelectedRows.Clear();
				foreach (Xceed.Grid.DataRow row in subnetRow.ParentGroup.GetSortedDataRows(true))
				{
					if (row.Tag is DeviceData)  // in case of nested column grouping, GridControlRows are also shown.
					{
						gridMain.SelectedRows.Add(row);
					}
				}
				// Makes the subnet row itself the current row while its device rows form the
				// selection.
				gridMain.CurrentRow = subnetRow;
				contextmenuGroupSubnet.Show(gridMain, new Point(subnetRow.Bounds.X + e.X, subnetRow.Bounds.Y + e.Y));
			}
		}

		/// <summary>
		/// The cell bounds are added to the event position because the event reports coordinates
		/// relative to the cell.
		/// </summary>
		private void ColumnManagerRowCell_MouseUp(object sender, MouseEventArgs e)
		{
			// context menu only at fixed column manager row
			if (e.Button == MouseButtons.Right && e.Clicks == 1 && sender is Cell)
			{
				Cell cell = sender as Cell;

				// show popup context menu for column selection
				contextmenuGridColumns.Show(gridMain, new Point(cell.Bounds.X + e.X, cell.Bounds.Y + e.Y));
			}
		}

		/// <summary>
		/// A right click on a device cell keeps an existing multi-selection if the clicked row
		/// belongs to it, and otherwise replaces the selection with that row alone. For example,
		/// with three rows selected, right-clicking the second keeps all three, while
		/// right-clicking an unselected row selects only that row.
		/// </summary>
		private void DataCell_MouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right && e.Clicks == 1 && sender is Cell)
			{
				Cell cell = sender as Cell;

				// context menu only at device rows
				if (cell.ParentRow != null && cell.ParentRow.Tag is DeviceData)
				{
					if (!gridMain.SelectedRows.Contains(cell.ParentRow))
					{
						gridMain.SelectedRows.Clear();
						gridMain.SelectedRows.Add(cell.ParentRow);
					}
					// The current row always follows the clicked row, even when the selection is
					// kept.
					if (gridMain.CurrentRow != cell.ParentRow)
					{
						gridMain.CurrentRow = cell.ParentRow;
					}

					// show popup context menu for device according to state
					contextmenuGridRows.Show(gridMain, new Point(cell.Bounds.X + e.X, cell.Bounds.Y + e.Y));
				}
			}
		}

		private void gridMain_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyData == (Keys.A | Keys.Control))
			{
				// Select all device rows in all subnets
				gridMain.SelectedRows.Clear();
				foreach (Row row in gridMain.DataRows)
				{
					// Hidden rows and rows that do not carry DeviceData, such as group rows, are
					// not selected.
					if (row.Visible && row.Tag is DeviceData)
					{
						gridMain.SelectedRows.Add(row);
					}
				}

				// Make last selected row the current row
				if (gridMain.SelectedRows.Count > 0)
				{
					// The sorted rows are walked from the end so that the current row becomes the
					// bottom-most visible selected row in display order, not the last row added.
					ReadOnlyDataRowList sortedDataRows = gridMain.GetSortedDataRows(true);
					for (int i = sortedDataRows.Count - 1; i >= 0; i--)
					{
						if (sortedDataRows[i].Visible && sortedDataRows[i].IsSelected)
						{
							gridMain.CurrentRow = sortedDataRows[i];
							break;
						}
					}
				}
			}
			else if (e.KeyData == Keys.F5)
			{
				// F5 runs the same action as the refresh command, including its checks on the
				// selected devices.
				actionRefreshData.ExecuteAction(sender);
			}
		}

		private void DeviceRow_DoubleClick(object sender, EventArgs e)
		{
			actionViewDeviceDetails.ExecuteAction(sender);
		}

		private void gridMain_SelectedRowsChanged(object sender, EventArgs e)
		{
			// Action states are recomputed from the device list on every selection change.
			IList<DeviceData> selectedDevices = GetSelectedGridDevices();
			UpdateActionStates(selectedDevices);
			UpdateCustomActionStates(selectedDevices);

			// set multi selection indicator
			ctxmenuitemSelectedDeviceCount.Visible = (1 < selectedDevices.Count);
			ctxmenuseparatorSelectedDeviceCount.Visible = (1 < selectedDevices.Count);
			ctxmenuitemSelectedDeviceCount.Text = String.Format("[ {0} devices selected ]", selectedDevices.Count);
		}

		/// <summary>
		/// A single callId is shared by all authentication calls of one invocation. Only
		/// operational devices that require authentication are contacted, and results arrive
		/// through LorvonorDevice_AuthenticateCompleted.
		/// </summary>
		private void actionAuthenticate_Execute(object sender, UIAction.ExecutionEventArgs e)
		{
			string callId = Guid.NewGuid().ToString();
			foreach (DeviceData data in GetSelectedGridDevices())
			{
				if (data.AssignedDevice.State == LorvonorDeviceState.Operational &&
					data.AssignedDevice.Authentication == LorvonorAuthentication.AuthenticationRequired)
				{
					data.AssignedDevice.Authenticate(callId, new LorvonorDeviceAuthenticateCompletedCallback(LorvonorDevice_AuthenticateCompleted));
				}
			}
		}

		/// <summary>
		/// Only the first selected device is shown, because the loop breaks after one pass. The
		/// dialog size after closing, including any resize by the user, is reused next time and
		/// saved on exit.
		/// </summary>
		private void actionViewDeviceDetails_Execute(object sender, UIAction.ExecutionEventArgs e)
		{
			foreach (DeviceData data in GetSelectedGridDevices())
			{
				// show view device dialog
				DeviceViewDialog dlg = new DeviceViewDialog(data.AssignedDevice, actionToggleServiceMode.Checked);
				if (!deviceViewDialogSize.IsEmpty)
				{
					dlg.Size = deviceViewDialogSize;
				}
				dlg.ShowDialog(this);
				deviceViewDialogSize = dlg.Size;

				break;
			}
		}

		/// <summary>
		/// Only the first selected device is edited, even when several are selected. If its data
		/// has no editable properties, a message is shown instead of the dialog.
		/// </summary>
		private void actionEditDeviceConfig_Execute(object sender, UIAction.ExecutionEventArgs e)
		{
			IList<DeviceData> selectedDevices = GetSelectedGridDevices();
			if (selectedDevices.Count > 0)
			{
				if (!LorvonorData.HasEditableProperties(selectedDevices[0].AssignedDevice.Data))
				{
					MessageBox.Show(
						this,
						ResourceStrings.GetString("MainForm.Msg.NoEditableProperties"),
						ResourceStrings.GetString("Application.Name"),
						MessageBoxButtons.OK,
						MessageBoxIcon.Asterisk);
				}
				else
				{
					// show edit device dialog for first selected device
					DeviceConfigDialog dlg = new DeviceConfigDialog(
						selectedDevices[0].AssignedDevice,
						new LorvonorDeviceWriteCompletedCallback(LorvonorDevice_WriteCompleted));
					if (!deviceConfigDialogSize.IsEmpty)
					{
						dlg.Size = deviceConfigDialogSize;
					}
					dlg.ShowDialog(this);
					deviceConfigDialogSize = dlg.Size;
				}
			}
		}

		/// <summary>
		/// All refresh calls of one invocation share a callId; devices that are not operational are
		/// skipped without notice.
		/// </summary>
		private void actionRefreshData_Execute(object sender, UIAction.ExecutionEventArgs e)
		{
			// start refresh data of selected devices
			string callId = Guid.NewGuid().ToString();
			foreach (DeviceData data in GetSelectedGridDevices())
			{
				if (data.AssignedDevice.State == LorvonorDeviceState.Operational)
				{
					data.AssignedDevice.RefreshData(callId);
				}
			}
		}

		/// <summary>
		/// Devices qualify only with the CanLocate flag and in the Operational or Locating state.
		/// The dialog opens even when no device qualifies.
		/// </summary>
		private void actionLocate_Execute(object sender, UIAction.ExecutionEventArgs e)
		{
			List<ILorvonorDevice> locateDevices = new List<ILorvonorDevice>();
			foreach (DeviceData data in GetSelectedGridDevices())
			{
				if ((data.AssignedDevice.Data.GenericCapabilities & LorvonorGenericCapabilities.CanLocate) != 0)
				{
					if (data.AssignedDevice.State == LorvonorDeviceState.Operational ||
						data.AssignedDevice.State == LorvonorDeviceState.Locating)
					{
						locateDevices.Add(data.AssignedDevice);
					}
				}
			}
			LocateDialog dlg = new LocateDialog(locateDevices);
			dlg.ShowDialog(this);
		}

		/// <summary>
		/// There are two ways in. If the action's Tag holds an IPAddress, that address is used once
		/// and the Tag is cleared. Otherwise the remote device dialog is shown with the MRU list,
		/// and cancelling leaves the address empty, so nothing further happens.
		/// </summary>
		private void actionConnectToRemoteSubnet_Execute(object sender, UIAction.ExecutionEventArgs e)
		{
			LORVINOR.FT.Net.IPAddress ipAddress = LORVINOR.FT.Net.IPAddress.EmptyIPv4Address;
			DialogResult result = DialogResult.OK;
			if (actionConnectToRemoteSubnet.Tag is LORVINOR.FT.Net.IPAddress)
			{
				ipAddress = (LORVINOR.FT.Net.IPAddress)actionConnectToRemoteSubnet.Tag;
				actionConnectToRemoteSubnet.Tag = null;
			}
			else
			{
				// show "connect to remote subnet" dialog
				RemoteDeviceDialog dlg = new RemoteDeviceDialog(remoteSubnetIpMruList);
				result = dlg.ShowDialog(this);
				if (result == DialogResult.OK)
				{
					ipAddress = dlg.RemoteIPAddress;
				}
			}

			if (!ipAddress.IsEmpty)
			{
				// check if remote subnet interface is already known
				foreach (ILorvonorProtocol protocol in protocols)
				{
					// If any protocol already knows the address, the whole action stops before a
					// single Discover call is made.
					if (protocol.IsKnown(ipAddress))
					{
						MessageBox.Show(this, ResourceStrings.GetString("MainForm.Msg.RemoteSubnet.IpAlreadyKnown"), ResourceStrings.GetString("Application.Name"));
						return;
					}
				}

				// otherwise try to discover the remote subnets (only at first answer a response is shown)
				actionConnectToRemoteSubnet.Tag = new DiscoveryData(protocols.Count);
				e.DisableActionUntilFinishedCall = true;
				foreach (ILorvonorProtocol protocol in protocols)
				{
					protocol.Discover(ipAddress, new LorvonorDiscoverCompletedCallback(lorvonorProtocol_DiscoverCompleted));
				}
			}
		}

		private void actionReadLogs_Execute(object sender, UIAction.ExecutionEventArgs e)
		{
			ILorvonorDevice logDevice = null;

			// The first selected device that has a device log or a network management log and is
			// operational is used; the rest of the selection is ignored.
			foreach (DeviceData data in GetSelectedGridDevices())
			{
				if ((data.AssignedDevice.Data.LogCapabilities & (LorvonorLogCapabilities.HasDeviceLog | LorvonorLogCapabilities.HasNetworkManagementLog)) != 0)
				{
					if (data.AssignedDevice.State == LorvonorDeviceState.Operational)
					{
						logDevice = data.AssignedDevice;
						break;
					}
				}
			}

			if (logDevice != null)
			{
				LORVINOR.FT.Net.IPAddress dstIpAddress = LORVINOR.FT.Net.IPAddress.EmptyIPv4Address;
				// The address of the local interface related to the device is passed to the
				// dialog. If there is no such interface, the empty IPv4 address is passed.
				LORVINOR.FT.Net.NetworkInterfaceManager.NetworkInterface netInterface = networkInterfaceManager.GetRelatedInterface(logDevice.IPAddress);
				if (netInterface != null)
				{
					dstIpAddress = netInterface.IPAddress;
				}

				// show log dialog
				LogDialog dlg = new LogDialog(logDevice, dstIpAddress);
				if (!readLogsDialogSize.IsEmpty)
				{
					dlg.Size = readLogsDialogSize;
				}
				dlg.ShowDialog();
				readLogsDialogSize = dlg.Size;
			}
		}

		/// <summary>
		/// Capability flags are combined with a bitwise AND over the operational devices, starting
		/// from all bits set, so a method is chosen only if every one of those devices supports it.
		/// For example, if device A has FirmwareUpdateByLorvonor and FirmwareUpdateByWebInterface
		/// and device B has only FirmwareUpdateByWebInterface, the AND leaves only the web
		/// interface bit and a browser opens per device.
		/// </summary>
		private void actionFirmwareUpdate_Execute(object sender, UIAction.ExecutionEventArgs e)
		{
			UInt32 firmwareUpdateAll = UInt32.MaxValue;
			List<ILorvonorDevice> devices = new List<ILorvonorDevice>();
			foreach (DeviceData data in GetSelectedGridDevices())
			{
				if (data.AssignedDevice.State == LorvonorDeviceState.Operational)
				{
					firmwareUpdateAll &= (UInt32)data.AssignedDevice.Data.FirmwareUpdateCapabilities;
					devices.Add(data.AssignedDevice);
				}
			}

			LorvonorFirmwareUpdateCapabilities firmwareUpdate = LorvonorFirmwareUpdateCapabilities.NoFirmwareUpdate;
			// When every device supports both methods, the update through this application is
			// preferred over the web interface.
			if ((firmwareUpdateAll & (UInt32)LorvonorFirmwareUpdateCapabilities.FirmwareUpdateByLorvonor) != 0)
			{
				firmwareUpdate = LorvonorFirmwareUpdateCapabilities.FirmwareUpdateByLorvonor;
			}
			else if ((firmwareUpdateAll & (UInt32)LorvonorFirmwareUpdateCapabilities.FirmwareUpdateByWebInterface) != 0)
			{
				firmwareUpdate = LorvonorFirmwareUpdateCapabilities.FirmwareUpdateByWebInterface;
			}

			if (firmwareUpdate == LorvonorFirmwareUpdateCapabilities.FirmwareUpdateByWebInterface)
			{
				foreach (ILorvonorDevice device in devices)
				{
					string uri = device.IPAddress.GetURL(false);
					// One leading '/' or '\' is dropped before appending, so "/fw.html" and
					// "fw.html" yield the same URI.
					if (device.Data.FwUpdateWebInterfaceUrl.StartsWith(@"/") ||
						device.Data.FwUpdateWebInterfaceUrl.StartsWith(@"\"))
					{
						uri += device.Data.FwUpdateWebInterfaceUrl.Remove(0, 1);
					}
					else
					{
						uri += device.Data.FwUpdateWebInterfaceUrl;
					}
					// A separate browser request is made for each selected operational device.
					Win32API.ShellExecute(this.Handle, "open", uri, null, null, Win32API.CommandStates.SW_SHOWNORMAL);
				}
			}
			else if (firmwareUpdate == LorvonorFirmwareUpdateCapabilities.FirmwareUpdateByLorvonor)
			{
				// show FW device dialog
				FWUpdateDialog dlg = new FWUpdateDialog(ResourceImages, devices);
				if (!firmwareUpdateDialogSize.IsEmpty)
				{
					dlg.Size = firmwareUpdateDialogSize;
				}
				dlg.ShowDialog(this);
				firmwareUpdateDialogSize = dlg.Size;
				// Disposed here so that no finalizer lays it out (for the message box it owns)
				// after its images were finalized.
				dlg.Dispose();
			}
		}

		private void actionOpenWebInterface_Execute(object sender, UIAction.ExecutionEventArgs e)
		{
			foreach (DeviceData data in GetSelectedGridDevices())
			{
				if (data.AssignedDevice.State == LorvonorDeviceState.Operational)
				{
					// HTTPS requires a loaded xmlConfig; UseHttps counts as true when unset, but a
					// null xmlConfig means no HTTPS. An encrypted URL is used only if the device
					// also reports HasEncryptedWebAccess. Otherwise the plain URL is used if
					// HasUnencryptedWebAccess is set, and devices with neither flag are skipped.
					bool useHttpsPrefix = ((xmlConfig != null) && xmlConfig.UseHttps.GetValueOrDefault(true));
					bool webAccessEncrypted = (useHttpsPrefix && ((data.AssignedDevice.Data.GenericCapabilities & LorvonorGenericCapabilities.HasEncryptedWebAccess) != 0));
					if (webAccessEncrypted || ((data.AssignedDevice.Data.GenericCapabilities & LorvonorGenericCapabilities.HasUnencryptedWebAccess) != 0))
					{
						Win32API.ShellExecute(this.Handle, "open", data.AssignedDevice.IPAddress.GetURL(webAccessEncrypted), null, null, Win32API.CommandStates.SW_SHOWNORMAL);
					}
				}
			}
		}

		/// <summary>
		/// Devices qualify only by the CanReboot flag, whatever their state. One confirmation
		/// covers all of them, and Button2 makes Cancel the default so pressing Enter does not
		/// reboot.
		/// </summary>
		private void actionRebootDevice_Execute(object sender, UIAction.ExecutionEventArgs e)
		{
			List<ILorvonorDevice> rebootDevices = new List<ILorvonorDevice>();
			foreach (DeviceData data in GetSelectedGridDevices())
			{
				if ((data.AssignedDevice.Data.GenericCapabilities & LorvonorGenericCapabilities.CanReboot) != 0)
				{
					rebootDevices.Add(data.AssignedDevice);
				}
			}

			if (rebootDevices.Count > 0)
			{
				DialogResult result = MessageBox.Show(
					this,
					String.Format(ResourceStrings.GetString("MainForm.Msg.PreRebootWarning"), Environment.NewLine),
					ResourceStrings.GetString("Application.Name"),
					MessageBoxButtons.OKCancel,
					MessageBoxIcon.Warning,
					MessageBoxDefaultButton.Button2);
				if (result == DialogResult.OK)
				{
					string callId = Guid.NewGuid().ToString();
					foreach (ILorvonorDevice device in rebootDevices)
					{
						device.Reboot(callId, new LorvonorDeviceResetRebootCompletedCallback(LorvonorDevice_RebootCompleted));
					}
				}
			}
		}

		/// <summary>
		/// Same pattern as reboot, filtered by CanReset, with Cancel as the default button and one
		/// shared callId.
		/// </summary>
		private void actionResetDevice_Execute(object sender, UIAction.ExecutionEventArgs e)
		{
			List<ILorvonorDevice> resetDevices = new List<ILorvonorDevice>();
			foreach (DeviceData data in GetSelectedGridDevices())
			{
				if ((data.AssignedDevice.Data.GenericCapabilities & LorvonorGenericCapabilities.CanReset) != 0)
				{
					resetDevices.Add(data.AssignedDevice);
				}
			}

			if (resetDevices.Count > 0)
			{
				DialogResult result = MessageBox.Show(
					this,
					String.Format(ResourceStrings.GetString("MainForm.Msg.PreResetWarning"), Environment.NewLine),
					ResourceStrings.GetString("Application.Name"),
					MessageBoxButtons.OKCancel, MessageBoxIcon.Warning,
					MessageBoxDefaultButton.Button2);
				if (result == DialogResult.OK)
				{
					string callId = Guid.NewGuid().ToString();
					foreach (ILorvonorDevice device in resetDevices)
					{
						device.ResetToDefaults(callId, true, new LorvonorDeviceResetRebootCompletedCallback(LorvonorDevice_ResetCompleted));
					}
				}
			}
		}

		/// <summary>
		/// Only inactive devices in the selection are removed. AssignedRow is cleared so the data
		/// no longer points at a row that left the grid.
		/// </summary>
		private void actionRemoveInactiveDevice_Execute(object sender, UIAction.ExecutionEventArgs e)
		{
			foreach (DeviceData data in GetSelectedGridDevices())
			{
				if (data.AssignedDevice.State == LorvonorDeviceState.Inactive)
				{
					RemoveRow(data.AssignedRow);
					data.AssignedRow = null;
				}
			}
		}

		private void actionRemoveAllInactiveDevices_Execute(object sender, UIAction.ExecutionEventArgs e)
		{
			foreach (DeviceData data in GetAllGridDevices())
			{
				if (data.AssignedDevice.State == LorvonorDeviceState.Inactive)
				{
					RemoveRow(data.AssignedRow);
					data.AssignedRow = null;
				}
			}
		}

		/// <summary>
		/// Only identities not yet highlighted are added, which keeps highlightedDevices free of
		/// duplicates. Every grid device with one of those identities is then redrawn, not only the
		/// selected rows.
		/// </summary>
		private void actionHighlightDevice_Execute(object sender, UIAction.ExecutionEventArgs e)
		{
			List<DeviceIdentity> identities = new List<DeviceIdentity>();

			// modify list of identities of highlighted devices
			foreach (DeviceData data in GetSelectedGridDevices())
			{
				if (!highlightedDevices.Contains(data.Identity))
				{
					highlightedDevices.Add(data.Identity);
					identities.Add(data.Identity);
				}
			}

			foreach (DeviceData data in GetAllGridDevices())
			{
				if (identities.Contains(data.Identity))
				{
					UpdateRow(data.AssignedRow, data);
				}
			}
		}

		/// <summary>
		/// Removes the selected identities and redraws every grid device that carries one of them.
		/// </summary>
		private void actionUnhighlightDevice_Execute(object sender, UIAction.ExecutionEventArgs e)
		{
			List<DeviceIdentity> identities = new List<DeviceIdentity>();

			// modify list of identities of highlighted devices
			foreach (DeviceData data in GetSelectedGridDevices())
			{
				if (highlightedDevices.Contains(data.Identity))
				{
					highlightedDevices.Remove(data.Identity);
					identities.Add(data.Identity);
				}
			}

			foreach (DeviceData data in GetAllGridDevices())
			{
				if (identities.Contains(data.Identity))
				{
					UpdateRow(data.AssignedRow, data);
				}
			}
		}

		private void actionUnhighlightAllDevices_Execute(object sender, UIAction.ExecutionEventArgs e)
		{
			// The list is copied before clearing so the previously highlighted rows can still be
			// found and redrawn.
			List<DeviceIdentity> identities = new List<DeviceIdentity>(highlightedDevices);
			highlightedDevices.Clear();

			// clear list of identities of highlighted devices
			foreach (DeviceData data in GetAllGridDevices())
			{
				if (identities.Contains(data.Identity))
				{
					UpdateRow(data.AssignedRow, data);
				}
			}
		}

		/// <summary>
		/// Service mode is switched on only if the dialog reports it activated and it is not
		/// already on; this handler never switches it off.
		/// </summary>
		private void actionShowInfoDialog_Execute(object sender, UIAction.ExecutionEventArgs e)
		{
			// show about/application info dialog
			InfoDialog dlg = new InfoDialog(actionToggleServiceMode.Checked);
			dlg.ShowDialog(this);
			if (dlg.ServiceModeActivated && !actionToggleServiceMode.Checked)
			{
				actionToggleServiceMode.ExecuteAction(sender);
			}
		}

		private void actionShowHelp_Execute(object sender, UIAction.ExecutionEventArgs e)
		{
			// Handle is used only once the window handle exists; otherwise the help request is
			// ignored.
			if (this.IsHandleCreated)
			{
				Win32API.ShellExecute(this.Handle, "open", helpFile, null, null, Win32API.CommandStates.SW_SHOWNORMAL);
			}
		}

		private void actionSelectLogFile_Execute(object sender, UIAction.ExecutionEventArgs e)
		{
			if (dialogSaveLogfile.ShowDialog(this) == DialogResult.OK)
			{
				// When SetLogFile returns false, the user is told that the write check failed.
				if (!Log.SetLogFile(dialogSaveLogfile.FileName))
				{
					MessageBox.Show(
						this,
						ResourceStrings.GetString("MainForm.Msg.LogFileWriteCheckFailed"),
						ResourceStrings.GetString("Application.Name"));
				}
			}
		}

		private void actionShowDetailedLog_Execute(object sender, UIAction.ExecutionEventArgs e)
		{
			// The log control is refreshed right after the flag changes, through the same handler
			// used for log refreshes.
			Log.DetailedLog = actionShowDetailedLog.Checked;
			Log_RefreshLogControl(this, EventArgs.Empty);
		}

		private void actionToggleServiceMode_Execute(object sender, UIAction.ExecutionEventArgs e)
		{
			// display service mode state at title bar
			if (actionToggleServiceMode.Checked)
			{
				this.Text += " " + ResourceStrings.GetString("MainForm.Title.ServiceModeIndicator");
				Log.Info("LORVONOR", "Service Mode activated");

				// show menu item for read device logs
				toolbuttonReadLogs.Visible = true;
				ctxmenuitemReadLogs.Visible = true;

				// stop discovery
				foreach (ILorvonorProtocol protocol in protocols)
				{
					protocol.Options = LorvonorProtocolOptions.None;
				}
			}
		}
		#endregion
	}
}
