/*
 * Refreshes grid rows from device state and answers the device library's prompts for credentials
 * and ports. UpdateRow copies a device's identity, NE107 and IO-connection status, network
 * settings and state icon into a grid row inside a BeginEdit/EndEdit pair. It hands non-Ok
 * parameter states to ProcessDeviceParameterCell. Rows in the Busy state are kept in busyRows,
 * which drives one shared animation: the first busy row switches it on, the last one leaving
 * switches it off, and busyAnimation_ImageChanged pushes each new frame into every listed row.
 * RequestCredentials and RequestPort first reuse a value stored for the same action id. Otherwise
 * they show a modal dialog kept in a field, so the Indicate methods can update its cancel-all
 * button, and an OK answer is stored for later calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Xml.Serialization;
using System.Windows.Forms;

using LORVINOR.FT.Net;
using LorvonorCore;

using PFCoDIA.Components.GUI.NativeControls;
using PFCoDIA.Components.GUI.Xceed.Grid;
using Xceed.Grid;
using Xceed.Grid.Editors;
using Xceed.Grid.Collections;

namespace LORVONOR
{
    public partial class MainForm : Form
    {
        #region Methods

        /// <summary>
        /// Repaints the row from deviceData.AssignedDevice and also writes back into deviceData
        /// (serial, MAC address, MAC vendor). The highlight lookup further down therefore uses an
        /// identity that matches what the row shows.
        /// </summary>
        private void UpdateRow(DataRow row, DeviceData deviceData)
        {
            ILorvonorDevice device = deviceData.AssignedDevice;

            // An edit is begun only if none is open, but EndEdit at the end always runs. An edit
            // the caller opened beforehand is therefore committed by this method as well.
            if (!row.IsBeingEdited)
            {
                row.BeginEdit();
            }

            // Inactive devices are drawn in gray text; Color.Empty hands the text color back to
            // the grid's default for every other state.
            if (device.State == LorvonorDeviceState.Inactive)
            {
                row.ForeColor = SystemColors.GrayText;
            }
            else
            {
                row.ForeColor = System.Drawing.Color.Empty;
            }

            // The serial is copied into the identity before any cells are written, so identity and
            // the serial number column stay in step.
            deviceData.Identity.Serial = device.Data.SerialNo;

            row.Cells[columnProtocol.Index].Value = deviceData.Protocol;
            row.Cells[columnSubnet.Index].Value = deviceData.Subnet;
            row.Cells[columnIpAddress.Index].Value = device.IPAddress;
            row.Cells[columnProductType.Index].Value = device.Data.ProductType;
            row.Cells[columnManufacturer.Index].Value = device.Data.Manufacturer;
            row.Cells[columnSoftwareRevision.Index].Value = device.Data.SoftwareRevision;
            row.Cells[columnSerialNumber.Index].Value = device.Data.SerialNo;
            row.Cells[columnTag.Index].Value = device.Data.Tag;

            // ProcessDeviceParameterCell returns true only for the Ok state. For any other state
            // it has already put a placeholder icon and tooltip into the cell, and the NE107
            // switch below is skipped.
            if (ProcessDeviceParameterCell(device.Data.Ne107Status.State, row.Cells[columnNamurStatus.Index] as ExtendedDataCell, "Namur status"))
            {
                switch (device.Data.Ne107Status.Value)
                {
                    case LorvonorNE107Status.Deactivated:
                        row.Cells[columnNamurStatus.Index].Value = (Bitmap)ResourceImages.GetObject("NE107.Disabled");
                        (row.Cells[columnNamurStatus.Index] as ExtendedDataCell).Tooltip = "Off/Disabled";
                        break;
                    case LorvonorNE107Status.Ok:
                        row.Cells[columnNamurStatus.Index].Value = (Bitmap)ResourceImages.GetObject("NE107.Ok");
                        (row.Cells[columnNamurStatus.Index] as ExtendedDataCell).Tooltip = "Ok";
                        break;
                    case LorvonorNE107Status.MaintenanceRequired:
                        row.Cells[columnNamurStatus.Index].Value = (Bitmap)ResourceImages.GetObject("NE107.MaintenanceRequired");
                        (row.Cells[columnNamurStatus.Index] as ExtendedDataCell).Tooltip = "Maintenance required";
                        break;
                    case LorvonorNE107Status.OutOfSpecification:
                        row.Cells[columnNamurStatus.Index].Value = (Bitmap)ResourceImages.GetObject("NE107.OutOfSpecification");
                        (row.Cells[columnNamurStatus.Index] as ExtendedDataCell).Tooltip = "Out of specification";
                        break;
                    case LorvonorNE107Status.Failure:
                        row.Cells[columnNamurStatus.Index].Value = (Bitmap)ResourceImages.GetObject("NE107.Failure");
                        (row.Cells[columnNamurStatus.Index] as ExtendedDataCell).Tooltip = "Failure";
                        break;
                    case LorvonorNE107Status.FunctionCheck:
                        row.Cells[columnNamurStatus.Index].Value = (Bitmap)ResourceImages.GetObject("NE107.FunctionCheck");
                        (row.Cells[columnNamurStatus.Index] as ExtendedDataCell).Tooltip = "Function check";
                        break;        
                    // Any NE107 value not listed above clears both the image and the tooltip, so a
                    // stale icon from an earlier refresh is not left behind.
                    default:
                        row.Cells[columnNamurStatus.Index].Value = null;
                        (row.Cells[columnNamurStatus.Index] as ExtendedDataCell).Tooltip = null;
                        break;
                }
            }

            // The IO connection cell uses the same gate as the NE107 cell, with its own parameter
            // name in the placeholder tooltip.
            if (ProcessDeviceParameterCell(device.Data.IoConnectionActive.State, row.Cells[columnIoConnStatus.Index] as ExtendedDataCell, "IO connection status"))
            {
                if (device.Data.IoConnectionActive.Value)
                {
                    // For an active connection, the tooltip is taken from IoConnectionDetails
                    // through GetValueOrDefault, with "IO connection active" passed as the
                    // default.
                    row.Cells[columnIoConnStatus.Index].Value = (Bitmap)ResourceImages.GetObject("IoConnection");
                    (row.Cells[columnIoConnStatus.Index] as ExtendedDataCell).Tooltip = device.Data.IoConnectionDetails.GetValueOrDefault("IO connection active");
                }
                else
                {
                    row.Cells[columnIoConnStatus.Index].Value = (Bitmap)ResourceImages.GetObject("IoConnectionInactive");
                    (row.Cells[columnIoConnStatus.Index] as ExtendedDataCell).Tooltip = "No IO connection active";
                }
            }
            // The four timestamp columns are filled from the time values held on deviceData rather
            // than on the device itself.
            UpdateDateTimeCell(deviceData.ConnectionEstablishedAt, row.Cells[columnConnectionEstablishedAt.Index]);
            UpdateDateTimeCell(deviceData.ConnectionLostAt, row.Cells[columnConnectionLostAt.Index]);
            UpdateDateTimeCell(deviceData.LastDataChange, row.Cells[columnLastDataChange.Index]);
            UpdateDateTimeCell(deviceData.LastDataUpdate, row.Cells[columnLastDataUpdate.Index]);

            // Update data that can only be retrieved when a valid IPv4 address is set
            if ((device.Data.IpCapabilities & LorvonorIpCapabilities.AddressCfg) != 0)
            {
                // These values are shown only while the device reports the AddressCfg capability.
                row.Cells[columnNameserver1.Index].Value = device.Data.NameServer1Act;
                row.Cells[columnNameserver2.Index].Value = device.Data.NameServer2Act;
                row.Cells[columnDefaultDomain.Index].Value = device.Data.DefaultDomainAct;
            }
            else
            {
                // The cells are cleared rather than left as they were, so a device that drops the
                // capability shows empty cells instead of old values.
                row.Cells[columnNameserver1.Index].Value = null;
                row.Cells[columnNameserver2.Index].Value = null;
                row.Cells[columnDefaultDomain.Index].Value = null;
            }

            // Update hostname separately
            if ((device.Data.IpCapabilities & LorvonorIpCapabilities.HostnameCfg) != 0)
            {
                row.Cells[columnHostname.Index].Value = device.Data.HostnameAct;
            }
            else
            {
                // As with the name servers, the hostname cell is blanked when the HostnameCfg flag
                // is missing.
                row.Cells[columnHostname.Index].Value = null;
            }

            int ifIdx = 0;
            int cfgIdx = 0;
            bool found = false;
            for(ifIdx = 0; ifIdx < device.Data.EthernetInterfaces.Length; ++ifIdx)
            {
                for(cfgIdx = 0; cfgIdx < device.Data.EthernetInterfaces[ifIdx].IpConfigurations.Length; ++cfgIdx)
                {
                    if ( device.Data.EthernetInterfaces[ifIdx].IpConfigurations[cfgIdx].AddressAct == device.IPAddress )
                    {
                        found = true;
                        break;
                    }
                }
                // The inner break only leaves the configuration loop. This second break stops the
                // outer loop before ++ifIdx would move past the matched interface.
                if ( found )
                {
                    break;
                }
            }
            
            if ( found )
            {
                // The MAC vendor lookup runs only when the interface MAC differs from the stored
                // one, so MacOuiList.GetVendor is called once for each new address.
                if ( device.Data.EthernetInterfaces[ifIdx].MacAddress != deviceData.Identity.MacAddress )
                {
                    deviceData.Identity.MacAddress = device.Data.EthernetInterfaces[ifIdx].MacAddress;
                    deviceData.MacVendor = MacOuiList.GetVendor(deviceData.Identity.MacAddress);
                }
                
                row.Cells[columnMacAddress.Index].Value = deviceData.Identity.MacAddress;
                // GetVendor may leave MacVendor null, in which case the vendor cell is emptied
                // instead of dereferencing it.
                row.Cells[columnMacVendor.Index].Value = (deviceData.MacVendor == null) ? null : deviceData.MacVendor.Vendor;
                // Speed and duplex come from the matched interface and appear only with the
                // NwSpeedCfg flag. The duplex boolean is turned into a localized "Full" or "Half"
                // resource string.
                if ((device.Data.EthernetInterfaces[ifIdx].EthernetCapabilities & LorvonorEthernetCapabilities.NwSpeedCfg) != 0)
                {
                    row.Cells[columnSpeed.Index].Value = device.Data.EthernetInterfaces[ifIdx].SpeedAct;
                    row.Cells[columnDuplex.Index].Value = ResourceStrings.GetString(device.Data.EthernetInterfaces[ifIdx].FullDuplexAct ? "Lorvonor.Values.EthernetDuplex.Full" : "Lorvonor.Values.EthernetDuplex.Half");
                }
                else
                {
                    row.Cells[columnSpeed.Index].Value = null;
                    row.Cells[columnDuplex.Index].Value = null;
                }
                if ((device.Data.EthernetInterfaces[ifIdx].EthernetCapabilities & LorvonorEthernetCapabilities.AutoNegCfg) != 0)
                {
                    // The auto-negotiation enum value is mapped to its label through
                    // EnumAttributeExtractor, and that label is used as a resource key for the
                    // displayed text.
                    row.Cells[columnAutoNeg.Index].Value = ResourceStrings.GetString(EnumAttributeExtractor.GetEnumEntryLabel(device.Data.EthernetInterfaces[ifIdx].AutoNegState));
                }
                else
                {
                    row.Cells[columnAutoNeg.Index].Value = null;
                }

                // Gateway and mask are read from the matched configuration at cfgIdx, not from the
                // interface's first configuration.
                row.Cells[columnDefaultGateway.Index].Value = device.Data.EthernetInterfaces[ifIdx].IpConfigurations[cfgIdx].DefaultGatewayAct;
                row.Cells[columnSubnetMask.Index].Value = device.Data.EthernetInterfaces[ifIdx].IpConfigurations[cfgIdx].SubnetMaskAct;

                // DHCP and ACD are shown only when the matched configuration reports the DhcpCfg
                // or AcdCfg flag. Otherwise the cells are blanked.
                if ((device.Data.EthernetInterfaces[ifIdx].IpConfigurations[cfgIdx].IpConfigCapabilities & LorvonorIpConfigCapabilities.DhcpCfg) != 0)
                {
                    row.Cells[columnDhcp.Index].Value = ResourceStrings.GetString(device.Data.EthernetInterfaces[ifIdx].IpConfigurations[cfgIdx].DhcpAct ? "Lorvonor.Values.Dhcp.Enabled" : "Lorvonor.Values.Dhcp.Disabled");
                }
                else
                {
                    row.Cells[columnDhcp.Index].Value = null;
                }
                if ((device.Data.EthernetInterfaces[ifIdx].IpConfigurations[cfgIdx].IpConfigCapabilities & LorvonorIpConfigCapabilities.AcdCfg) != 0)
                {
                    row.Cells[columnAcdStatus.Index].Value = ResourceStrings.GetString(EnumAttributeExtractor.GetEnumEntryLabel(device.Data.EthernetInterfaces[ifIdx].IpConfigurations[cfgIdx].AcdState));
                }
                else
                {
                    row.Cells[columnAcdStatus.Index].Value = null;
                }
            }
            else
            {
                // When no configuration matches the device address, the identity still takes the
                // first interface's MAC, but every network cell is blanked. Only with no
                // interfaces at all is the MAC set to EmptyMACAddress and the vendor cleared.
                if(device.Data.EthernetInterfaces.Length > 0)
                {
                    deviceData.Identity.MacAddress = device.Data.EthernetInterfaces[0].MacAddress;
                }
                else
                {
                    deviceData.Identity.MacAddress = MacAddress.EmptyMACAddress;
                    deviceData.MacVendor = null;
                }
                row.Cells[columnMacAddress.Index].Value = null;
                row.Cells[columnMacVendor.Index].Value = null;

                row.Cells[columnSpeed.Index].Value = null;
                row.Cells[columnDuplex.Index].Value = null;
                row.Cells[columnAutoNeg.Index].Value = null;

                row.Cells[columnDefaultGateway.Index].Value = null;
                row.Cells[columnSubnetMask.Index].Value = null;

                row.Cells[columnDhcp.Index].Value = null;
                row.Cells[columnAcdStatus.Index].Value = null;
            }

            // highlightedDevices is checked against the identity just updated above. A match
            // paints the row light yellow, RGB 255,255,128; anything else resets the background.
            if(highlightedDevices.Contains(deviceData.Identity))
            {
                row.BackColor = System.Drawing.Color.FromArgb(255, 255, 128);
            }
            else
            {
                row.ResetBackColor();
            }

            // A row that has left the Busy state is taken out of busyRows. Once the set is empty
            // the shared animation is disabled and reset, and the next busy row switches it on
            // again.
            if (device.State != LorvonorDeviceState.Busy && busyRows.Contains(row))
            {
                busyRows.Remove(row);
                if (busyRows.Count == 0)
                {
                    // The last busy row was removed -> switch off the animation.
                    busyAnimation.Enabled = false;
                    busyAnimation.Reset();
                }
            }

            // Picks the status icon by device state. A state not listed here leaves the existing
            // icon in the cell.
            switch (device.State)
            {
                case LorvonorDeviceState.Configured:
                    {
                        string resourceKey;
                        // A pending configuration change selects the "Pending" icon variant.
                        // Unauthenticated and DataNotPublished both use the unauthenticated icons.
                        // Example: Configured, pending and DataNotPublished gives
                        // "UnauthenticatedPendingIcon".
                        if (device.Data.ConfigChangePending)
                        {
                            resourceKey = (device.Authentication == LorvonorAuthentication.Unauthenticated
                                        || device.Authentication == LorvonorAuthentication.DataNotPublished
                                        ) ? "UnauthenticatedPendingIcon" : "ConfiguredPendingIcon";
                        }
                        else
                        {
                            resourceKey = (device.Authentication == LorvonorAuthentication.Unauthenticated
                                        || device.Authentication == LorvonorAuthentication.DataNotPublished
                                        ) ? "UnauthenticatedIcon" : "ConfiguredIcon";
                        }
                        row.Cells[this.columnDeviceStatus.Index].Value = (Bitmap)ResourceImages.GetObject(resourceKey);
                    }
                    break;

                // WrongConfigured uses its own icon pair and does not depend on the authentication
                // state.
                case LorvonorDeviceState.WrongConfigured:
                    {
                        string resourceKey;
                        if (device.Data.ConfigChangePending)
                        {
                            resourceKey = "WrongConfiguredPendingIcon";
                        }
                        else
                        {
                            resourceKey = "WrongConfiguredIcon";
                        }
                        row.Cells[this.columnDeviceStatus.Index].Value = (Bitmap)ResourceImages.GetObject(resourceKey);
                    }
                    break;

                case LorvonorDeviceState.Busy:
                    // Rows already in busyRows are skipped here because the ImageChanged handler
                    // keeps their frame current. A newly busy row gets the current frame at once
                    // instead of waiting for the next frame change.
                    if(!busyRows.Contains(row))
                    {
                        row.Cells[this.columnDeviceStatus.Index].Value = busyAnimation.Animation[busyAnimation.AnimationIndex].Image;
                        if(busyRows.Count == 0)
                        {
                            // We see the first busy row -> switch the animation on.
                            busyAnimation.Enabled = true;
                        }
                        busyRows.Add(row);
                    }
                    break;

                // Inactive devices show no status icon at all.
                case LorvonorDeviceState.Inactive:
                    row.Cells[this.columnDeviceStatus.Index].Value = null;
                    break;
            }

            row.EndEdit();

            // When the updated row is part of the selection, the action states are recomputed from
            // the whole selection so they reflect the new device data.
            if (gridMain.SelectedRows.Contains(row))
            {
                IList<DeviceData> selectedDeviceDatas = GetSelectedGridDevices();
                UpdateActionStates(selectedDeviceDatas);
                UpdateCustomActionStates(selectedDeviceDatas);
            }
        }
        //process and display values provided by the device
        private bool ProcessDeviceParameterCell(LorvonorDeviceParameterState parameterState, ExtendedDataCell cell, string parameterName)
        {
            // Returns true only for Ok and leaves the cell to the caller. Every other state writes
            // a placeholder and returns false. Example: AuthenticationRequired with "Namur status"
            // sets the Lock icon and the tooltip "Authentication is required to display 'Namur
            // status'". The cell is used without a null check, so callers must pass an
            // ExtendedDataCell.
            if (parameterState == LorvonorDeviceParameterState.Ok)
            {
                return true;
            }

            switch (parameterState)
            {
                case LorvonorDeviceParameterState.NotSupported:
                    cell.Value = null;
                    cell.Tooltip = string.Format("Display of '{0}' is not supported by device", parameterName);
                    break;
                case LorvonorDeviceParameterState.AuthenticationRequired:
                    cell.Value = (Bitmap)ResourceImages.GetObject("Lock");
                    cell.Tooltip = string.Format("Authentication is required to display '{0}'", parameterName);
                    break;
                case LorvonorDeviceParameterState.NotAvailable:
                    cell.Value = (Bitmap)ResourceImages.GetObject("Pending");
                    cell.Tooltip = string.Format("'{0}' currently not available", parameterName);
                    break;
                case LorvonorDeviceParameterState.UnknownValue:
                    cell.Value = (Bitmap)ResourceImages.GetObject("QuestionMark");
                    cell.Tooltip = string.Format("Device returned an unknown value for '{0}'", parameterName);
                    break;
                // States not listed above empty the cell and tooltip but still return false, so
                // the caller does not overwrite the cell.
                default:
                    cell.Value = null;
                    cell.Tooltip = null;
                    break;
            }
            return false;
        }

        /// <summary>
        /// Unhooks the double-click and mouse-up handlers from every cell before the row leaves the
        /// grid. The row's Tag is also dropped, so the row no longer holds the object it carried.
        /// busyRows is not touched here.
        /// </summary>
        private void RemoveRow(DataRow row)
        {
            foreach (Cell cel in row.Cells)
            {
                cel.DoubleClick -= DeviceRow_DoubleClick;
                cel.MouseUp -= DataCell_MouseUp;
            }

            row.Tag = null;

            row.Remove();
        }

        /// <summary>
        /// Runs on each animation frame change and writes the current frame into the status cell of
        /// every row in busyRows. It uses the same frame lookup as UpdateRow.
        /// </summary>
        void busyAnimation_ImageChanged(object sender, EventArgs e)
        {
            foreach (DataRow row in busyRows)
            {
                row.Cells[this.columnDeviceStatus.Index].Value = busyAnimation.Animation[busyAnimation.AnimationIndex].Image;
            }
        }

        #endregion

        #region LORVONOR credentials
        /// <summary>
        /// Has an effect only while a credentials dialog is open. Cancel-all is shown when at least
        /// one other request is pending, and with a count of 0 it is hidden.
        /// </summary>
        public void IndicatePendingCredentialRequests(long pendingCredentialRequests)
        {
            if (credentialsDialog != null)
            {
                credentialsDialog.IsCancelAllVisible = pendingCredentialRequests >= 1;
            }
        }

        public ILorvonorRequestCredentialsResult RequestCredentials(ILorvonorDevice sender, ILorvonorRequestCredentialsOptions options, long pendingCredentialRequests)
        {
            // Preset credentials for later calls
            if(!String.IsNullOrEmpty(options.ActionId))
            {
                Credentials autoCredentials = null;
                // Only Action-type entries can match, so every match has the same Type. The
                // greater-than test therefore never replaces the first match, and the earliest
                // stored entry with the same ActionId is used.
                foreach(Credentials cred in credentials)
                {
                    bool match = false;
                    if(cred.Type == Credentials.CredentialsType.Action)
                    {
                        match = (cred as ActionCredentials).ActionId == options.ActionId;
                    }
                    if(match)
                    {
                        if(autoCredentials == null || ((int)cred.Type > (int)autoCredentials.Type))
                        {
                            autoCredentials = cred;
                        }
                    }
                }
                if(autoCredentials != null)
                {
                    // The Preset result returns the stored user and password without showing a
                    // dialog.
                    return autoCredentials.GetPureCredentials(LorvonorUserInteractionResult.Preset);
                }
            }

            // The dialog is held in a field so that IndicatePendingCredentialRequests can reach it
            // while ShowDialog blocks.
            credentialsDialog = new CredentialsDialog();
            credentialsDialog.IsCancelAllVisible = pendingCredentialRequests >= 1;

            credentialsDialog.IsBlockedUntil = options.BlockedUntil;
            // Title priority is options.Caption first, then the generic device title formatted
            // with the tag (empty when null) and the IP address. Otherwise the dialog keeps its
            // own default title.
            if (options.Caption != null)
            {
                credentialsDialog.Text = options.Caption;
            }
            else if(sender != null)
            {
                credentialsDialog.Text = string.Format(ResourceStrings.GetString("Application.GenericDeviceRelatedDialogTitle"),
                                                       (sender.Data.Tag != null) ? sender.Data.Tag : "",
                                                       sender.IPAddress);
            }
            if (options.Message != null)
            {
                credentialsDialog.Message = options.Message;
            }
            if (options.Hint != null)
            {
                credentialsDialog.Hint = options.Hint;
            }

            DialogResult dr = credentialsDialog.ShowDialog(this);

            // User and password are read before the field is cleared. Afterwards
            // IndicatePendingCredentialRequests finds no dialog and does nothing.
            string user = credentialsDialog.User;
            string pw = credentialsDialog.Password;
            credentialsDialog = null;

            if (dr == DialogResult.OK)
            {
                if(!String.IsNullOrEmpty(options.ActionId))
                {
                    // Every ActionCredentials entry is removed, whatever its ActionId, so at most
                    // one is kept. The loop runs backwards so RemoveAt does not skip items.
                    // Example: [Action a, X, Action b] becomes [X] before the new entry is added.
                    for(int i = credentials.Count - 1; i >= 0; --i)
                    {
                        ActionCredentials ac = credentials[i] as ActionCredentials;
                        if(ac != null)
                        {
                            credentials.RemoveAt(i);
                        }
                    }
                    credentials.Add(new ActionCredentials(options.ActionId, user, pw));
                }
                return new LorvonorRequestCredentialsResult(LorvonorUserInteractionResult.Ok, user, pw);
            }
            // Abort is reported as AllCanceled with null user and password. Any other dialog
            // result gives the plain Canceled result.
            if (dr == DialogResult.Abort)
            {
                return new LorvonorRequestCredentialsResult(LorvonorUserInteractionResult.AllCanceled, null, null);
            }
            return LorvonorRequestCredentialsResult.Canceled;
        }
        #endregion

        #region LORVONOR port dialog
        /// <summary>
        /// Same rule as for credentials: the open port dialog shows cancel-all while at least one
        /// other port request is pending.
        /// </summary>
        public void IndicatePendingPortRequests(long pendingPortRequests)
        {
            if (portDialog != null)
            {
                portDialog.IsCancelAllVisible = pendingPortRequests >= 1;
            }
        }

        public ILorvonorRequestPortResult RequestPort(ILorvonorDevice sender, ILorvonorRequestPortOptions options, long pendingPortRequests)
        {
            // Preset port for later calls
            if(!String.IsNullOrEmpty(options.ActionId))
            {
                // The first stored port with the same action id is returned as Preset and no
                // dialog is shown.
                foreach(UserInteractionPort pt in userInteractionPorts)
                {
                    if(pt.ActionId == options.ActionId)
                    {
                        return pt.GetPurePort(LorvonorUserInteractionResult.Preset);
                    }
                }
            }

            // Kept in a field for IndicatePendingPortRequests while the modal dialog is open.
            portDialog = new PortsDialog();
            portDialog.IsCancelAllVisible = pendingPortRequests >= 1;

            // The dialog starts from the caller's default port, and the title, message and hint
            // follow the same rules as the credentials dialog.
            portDialog.Port = options.DefaultValue;

            if (options.Caption != null)
            {
                portDialog.Text = options.Caption;
            }
            else if(sender != null)
            {
                portDialog.Text = string.Format(ResourceStrings.GetString("Application.GenericDeviceRelatedDialogTitle"),
                                                        (sender.Data.Tag != null) ? sender.Data.Tag : "",
                                                        sender.IPAddress);
            }
            if (options.Message != null)
            {
                portDialog.Message = options.Message;
            }
            if (options.Hint != null)
            {
                portDialog.Hint = options.Hint;
            }

            DialogResult dr = portDialog.ShowDialog(this);

            // The port is read before the field is cleared.
            ushort port = portDialog.Port;
            portDialog = null;

            if (dr == DialogResult.OK)
            {
                if(!String.IsNullOrEmpty(options.ActionId))
                {
                    // The whole list is cleared first, so only the most recently confirmed action
                    // port is kept.
                    userInteractionPorts.Clear();
                    userInteractionPorts.Add(new UserInteractionPort(options.ActionId, port));
                }
                return new LorvonorRequestPortResult(LorvonorUserInteractionResult.Ok, port);
            }
            if (dr == DialogResult.Abort)
            {
                // Abort maps to the shared AllCanceled result. Any other dialog result falls
                // through to Canceled.
                return LorvonorRequestPortResult.AllCanceled;
            }
            return LorvonorRequestPortResult.Canceled;
        }
        #endregion

        #region From base classes

        /// <summary>
        /// Returns a fixed name instead of the Form default, which includes the window text.
        /// </summary>
        public override string ToString()
        {
            return "LORVONOR.MainForm";
        }

        #endregion
    }
}
