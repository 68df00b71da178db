/*
 * Connects the main window to the device protocols and keeps the device grid and its menus in step
 * with them. Protocols are built in ResolveProtocols, wired to the form in InitializeProtocols,
 * started in StartProtocols and detached in StopProtocols. Protocol events add and remove devices.
 * Device events update a DeviceData record held in deviceToDataMapping and its grid row, which
 * GetDeviceData creates when missing. The number of protocols still scanning is kept in
 * textrowInitialScan.Tag, and the remote-subnet discovery data travels in
 * actionConnectToRemoteSubnet.Tag. The log textbox is also kept here, trimmed to a fixed number of
 * lines.
 */
namespace LORVONOR
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Windows.Forms;

    using Xceed.Grid;
    using Xceed.Grid.Viewers;

    using LORVINOR.FT.Net;
    using LORVINOR.FT.Net.NetworkInterfaceManager;

    using LorvonorCore;
    using LorvonorAlrotecProtocol;
    using DrataZa;

    using PFCoDIA.Components.GUI.Xceed.Grid;
    using PFCoDIA.Components.GUI.NativeControls;
    using PFCoDIA.Components.GUI.NativeControls.Classes;

    public partial class MainForm : Form
    {
        #region Event handler

        #region Context menu actions

        /// <summary>
        /// Runs the custom action behind the clicked menu entry on every selected device whose
        /// product type it applies to. Devices it does not apply to are skipped without any
        /// message.
        /// </summary>
        private void actionExecuteCustomAction_Execute(object sender, UIAction.ExecutionEventArgs e)
        {
            foreach (DeviceData dat in this.GetSelectedGridDevices())
            {
                UIAction action = sender as UIAction;
                if (action != null)
                {
                    XmlConfiguration.IAction u2Action = action.Tag as XmlConfiguration.IAction;
                    if (u2Action.IsApplicableFor(dat.AssignedDevice.Data.ProductType))
                    {
                        string error;
                        try
                        {
                            // Execute reports failure by returning an error text; a null or empty
                            // return means success.
                            error = u2Action.Execute(dat.AssignedDevice);
                        }
                        catch (Exception ex)
                        {
                            // An exception is handled like a returned error: it is logged in full,
                            // and only its message is shown, so one failing device does not stop
                            // the loop.
                            error = ex.Message;
                            Log.Error(this, string.Format("Exception catched during execution of custom action:{0}{1}", Environment.NewLine, ex.ToString()));
                        }

                        if (!string.IsNullOrEmpty(error))
                        {
                            // One message box is shown for each failing device, and the loop then
                            // goes on with the next device.
                            MessageBox.Show(this, string.Format("Failed to execute custom action.{0}{1}", Environment.NewLine, error), MainForm.ResourceStrings.GetString("Application.Name"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                    }
                }
            }
        }

        #endregion Context menu actions

        #region Event handler > Logging

        private void Log_LogFileChanged(object sender, EventArgs e)
        {
            // Puts the current log file path into the status bar through the localized format
            // string.
            this.toollabelLogFile.Text = string.Format(MainForm.ResourceStrings.GetString("MainForm.ToollabelLogFile.Text"), Log.LogFile);
        }

        private void Log_RefreshLogControl(object sender, EventArgs e)
        {
            // Before the handle exists the textbox is left alone; the full log is loaded here from
            // Log.GetLog on the next refresh.
            if (this.textboxOutput.IsHandleCreated)
            {
                this.textboxOutput.Text = Log.GetLog();
            }
        }

        /// <summary>
        /// Adds a log entry to the output textbox. It replaces the last line for a repeated entry
        /// and keeps at most maxLogLines lines by dropping the oldest ones.
        /// </summary>
        private void Log_LogItemAdded(object sender, Log.LogEntryEventArgs e)
        {
            const int maxLogLines = 500;

            // Entries that arrive before the textbox handle exists are not shown here;
            // Log_RefreshLogControl can load them later from the full log.
            if (this.textboxOutput.IsHandleCreated)
            {
                if (this.textboxOutput.InvokeRequired)
                {
                    // Called from another thread, the handler posts itself to the UI thread with
                    // the same arguments and returns, so the textbox is only touched on its own
                    // thread.
                    this.textboxOutput.BeginInvoke(new Log.LogEntryEventHandler(this.Log_LogItemAdded), new object[] { sender, e });
                    return;
                }

                string logText = this.textboxOutput.Text;
                if (e.Entry.Repetitions > 0)
                {
                    // repeated entry replaces the last line
                    int lastLineBreak = logText.LastIndexOf('\n');
                    // A result of 0 or -1 means the text holds at most one line, so the whole text
                    // is dropped. The check on greater than 0 also keeps the '\r' test from
                    // reading index -1.
                    if (lastLineBreak > 0)
                    {
                        if (logText[lastLineBreak - 1] == '\r')
                        {
                            // Steps back over the '\r' of a "\r\n" pair, so the cut leaves no
                            // stray carriage return.
                            lastLineBreak--;
                        }

                        logText = logText.Substring(0, lastLineBreak);
                    }
                    else
                    {
                        logText = string.Empty;
                    }
                }

                if (logText.Length == 0)
                {
                    logText = e.Entry.ToString();
                }
                else
                {
                    logText = logText + Environment.NewLine + e.Entry.ToString();
                }

                // The line count is the number of '\n' characters plus one. For example, "a\nb\nc"
                // gives three passes and lineCount 3.
                int lineCount = 0;
                int lineBreakIndex = -1;
                do
                {
                    lineCount++;
                    lineBreakIndex = logText.IndexOf('\n', lineBreakIndex + 1);
                }
                while (lineBreakIndex >= 0);

                if (lineCount > maxLogLines)
                {
                    lineBreakIndex = -1;
                    // Finds the line break that ends the last surplus line. With 502 lines the
                    // loop runs twice and the text keeps everything after the second '\n', leaving
                    // 500 lines.
                    for (int line = 0; line < lineCount - maxLogLines; line++)
                    {
                        lineBreakIndex = logText.IndexOf('\n', lineBreakIndex + 1);
                    }

                    logText = logText.Substring(lineBreakIndex + 1);
                }

                // lineCount still holds the count from before trimming. So SetTextSteady is used
                // only when the user has a selection and no lines were dropped; otherwise the text
                // is replaced and the view jumps to the end.
                if (this.textboxOutput.SelectionLength > 0 && lineCount <= maxLogLines)
                {
                    this.textboxOutput.SetTextSteady(logText);
                    return;
                }

                this.textboxOutput.Text = logText;
                // Putting the caret at the end and scrolling to it keeps the newest entry in view.
                this.textboxOutput.SelectionStart = this.textboxOutput.Text.Length;
                this.textboxOutput.ScrollToCaret();
            }
        }

        #endregion Event handler > Logging

        #region Event handler > NetworkInterfaceManager

        private void networkInterfaceManager_NetworkInterfaceAdded(object sender, NetworkInterfaceEventArgs e)
        {
            // Only logs the interface. Devices pick up interface names later, when
            // LorvonorDevice_DataChanged looks them up by subnet id.
            Log.Info(this, "Network interface added > {0} | {1} | {2}", e.Interface.IPAddress.ToString(), e.Interface.Interface.Name, e.Interface.Id);
        }

        private void networkInterfaceManager_NetworkInterfaceRemoved(object sender, NetworkInterfaceEventArgs e)
        {
            Log.Info(this, "Network interface removed > {0} | {1} | {2}", e.Interface.IPAddress.ToString(), e.Interface.Interface.Name, e.Interface.Id);
        }

        #endregion Event handler > NetworkInterfaceManager

        #region Event handler > LorvonorProtocol

        /// <summary>
        /// Counts down the protocols still doing their first scan. The counter is set to the
        /// protocol count in InitializeProtocols. For example, with four protocols the Tag goes 3,
        /// 2, 1, and the fourth completion ends the initial scan.
        /// </summary>
        private void lorvonorProtocol_ScanCompleted(object sender, EventArgs e)
        {
            (sender as ILorvonorProtocol).ScanCompleted -= this.lorvonorProtocol_ScanCompleted;

            // The Tag must already hold the int counter when any scan completes, so
            // InitializeProtocols has to run before StartProtocols.
            int protocolsToBeScanned = (int)this.textrowInitialScan.Tag;
            protocolsToBeScanned--;
            if (protocolsToBeScanned > 0)
            {
                this.textrowInitialScan.Tag = protocolsToBeScanned;
            }
            else
            {
                // After the last scan, the progress row is hidden, the grid scrolls to its end and
                // remote subnet connections are enabled.
                this.textrowInitialScan.Visible = false;
                this.textrowInitialScan.Tag = null;
                this.gridMain.Scroll(ScrollDirection.Last);

                this.actionConnectToRemoteSubnet.Enabled = true;

                // Only the first configured default remote subnet address is used; the loop breaks
                // after starting one connection, and an empty list starts none.
                if (this.xmlConfig != null)
                {
                    // connect to first remote subnet
                    foreach (IPAddress remoteSubnetIp in this.xmlConfig.DefaultRemoteSubnetIPs)
                    {
                        // The action's Tag carries the address into the action while it starts.
                        // During discovery, lorvonorProtocol_DiscoverCompleted reads the same Tag as
                        // DiscoveryData.
                        this.actionConnectToRemoteSubnet.Tag = remoteSubnetIp;
                        this.actionConnectToRemoteSubnet.ExecuteAction(this);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Collects one discovery result per protocol. When no callbacks are pending, it shows a
        /// summary and finishes the connect action.
        /// </summary>
        private void lorvonorProtocol_DiscoverCompleted(ILorvonorProtocol sender, LorvonorDiscoverResult result)
        {
            DiscoveryData data = (DiscoveryData)this.actionConnectToRemoteSubnet.Tag;
            data.AddResult(sender, result);
            Log.Info(this, "DiscoverCompletedCallback > {0} > {1}", sender.ProtocolNameShort, result);

            // The results are evaluated only once the last protocol has answered.
            if (data.PendingCallbacks == 0)
            {
                bool pendingResult = false;
                bool allNoResponse = true;
                foreach (KeyValuePair<ILorvonorProtocol, LorvonorDiscoverResult> entry in data.Results)
                {
                    if (entry.Value == LorvonorDiscoverResult.Pending)
                    {
                        pendingResult = true;
                    }

                    if (entry.Value != LorvonorDiscoverResult.NoResponse)
                    {
                        allNoResponse = false;
                    }
                }

                // When every protocol got no response, a single message is shown. This also
                // happens when the result list is empty, because allNoResponse starts true.
                if (allNoResponse)
                {
                    MessageBox.Show(
                        this,
                        MainForm.ResourceStrings.GetString("MainForm.Msg.RemoteSubnet.NoResponseFromIp"),
                        MainForm.ResourceStrings.GetString("Application.Name"),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                }
                else if (!pendingResult)
                {
                    // This summary is built only when no protocol is still Pending. With a mix of
                    // Pending and other results, nothing is shown.
                    StringBuilder sb = new StringBuilder();
                    foreach (KeyValuePair<ILorvonorProtocol, LorvonorDiscoverResult> entry in data.Results)
                    {
                        sb.Append(entry.Key.ProtocolNameShort);
                        sb.Append(": ");
                        // Only the three failure kinds get a text after the protocol name; other
                        // results leave just "name: " in the summary.
                        if (entry.Value == LorvonorDiscoverResult.NoResponse)
                        {
                            sb.AppendLine(MainForm.ResourceStrings.GetString("MainForm.Msg.RemoteSubnet.NoResponseFromIp"));
                        }
                        else if (entry.Value == LorvonorDiscoverResult.DeviceIdentificationFailed)
                        {
                            sb.AppendLine(MainForm.ResourceStrings.GetString("MainForm.Msg.RemoteSubnet.DeviceIdentFailed"));
                        }
                        else if (entry.Value == LorvonorDiscoverResult.UnknownProtocol)
                        {
                            sb.AppendLine(MainForm.ResourceStrings.GetString("MainForm.Msg.RemoteSubnet.UnknownProtocol"));
                        }
                    }

                    MessageBox.Show(
                        this,
                        sb.ToString(),
                        MainForm.ResourceStrings.GetString("Application.Name"),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                }

                // The action is finished and its Tag cleared in every case, so the next connect
                // attempt starts with no leftover discovery data.
                this.actionConnectToRemoteSubnet.ExecutionFinished();
                this.actionConnectToRemoteSubnet.Tag = null;
            }
        }

        /// <summary>
        /// Subscribes to the new device's three events and creates its record and grid row. It
        /// stores the record in the mapping and then runs the data-changed handler once to fill the
        /// row.
        /// </summary>
        private void lorvonorProtocol_DeviceFound(object sender, LorvonorDeviceEventArgs e)
        {
            e.LorvonorDevice.DataChanged += this.LorvonorDevice_DataChanged;
            e.LorvonorDevice.DeviceDataChanged += this.LorvonorDevice_DeviceDataChanged;
            e.LorvonorDevice.DeviceDataUpdated += this.LorvonorDevice_DeviceDataUpdated;
            DataRow deviceRow;
            DeviceData dev = this.GetDeviceData(e.LorvonorDevice, out deviceRow);
            dev.Protocol = (sender as ILorvonorProtocol).ProtocolNameShort;
            // GetDeviceData does not store new records, so this line is what makes later device
            // events find the same record.
            this.deviceToDataMapping[e.LorvonorDevice] = dev;
            // Calling the handler directly sets the initial connection times and subnet text, and
            // fills the row, without waiting for the device's first event.
            this.LorvonorDevice_DataChanged(e.LorvonorDevice, e);
        }

        /// <summary>
        /// Undoes lorvonorProtocol_DeviceFound: it unsubscribes the device, removes its grid row
        /// and drops its record. A device that is not in the mapping is only unsubscribed.
        /// </summary>
        private void lorvonorProtocol_DeviceLost(object sender, LorvonorDeviceEventArgs e)
        {
            e.LorvonorDevice.DataChanged -= this.LorvonorDevice_DataChanged;
            e.LorvonorDevice.DeviceDataChanged -= this.LorvonorDevice_DeviceDataChanged;
            e.LorvonorDevice.DeviceDataUpdated -= this.LorvonorDevice_DeviceDataUpdated;
            DeviceData dev;
            if (this.deviceToDataMapping.TryGetValue(e.LorvonorDevice, out dev))
            {
                if (dev.AssignedRow != null)
                {
                    this.RemoveRow(dev.AssignedRow);
                    // Clearing AssignedRow drops the record's reference to the removed row.
                    dev.AssignedRow = null;
                }

                this.deviceToDataMapping.Remove(e.LorvonorDevice);
            }
        }

        /// <summary>
        /// Reports the outcome of a write to a device in a message box titled with the device tag
        /// and IP address. Results not handled below, such as a plain success, show nothing.
        /// </summary>
        private void LorvonorDevice_WriteCompleted(ILorvonorDevice sender, LorvonorWriteResult result)
        {
            string caption = string.Format(
                MainForm.ResourceStrings.GetString("Application.GenericDeviceRelatedDialogTitle"),
                sender.Data.Tag ?? string.Empty,
                sender.IPAddress);

            if (result == LorvonorWriteResult.NoChange)
            {
                MessageBox.Show(
                    this,
                    MainForm.ResourceStrings.GetString("MainForm.Msg.WriteDeviceData.NoChange"),
                    caption,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
                return;
            }
            else if (result == LorvonorWriteResult.StateConflict)
            {
                MessageBox.Show(
                    this,
                    MainForm.ResourceStrings.GetString("MainForm.Msg.WriteDeviceData.StateConflict"),
                    caption,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
                return;
            }
            else if (result == LorvonorWriteResult.Failed)
            {
                MessageBox.Show(
                    this,
                    MainForm.ResourceStrings.GetString("MainForm.Msg.WriteDeviceData.Failed"),
                    caption,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
                return;
            }
            else if (result == LorvonorWriteResult.SuccessfulConnectionLost)
            {
                MessageBox.Show(
                    this,
                    MainForm.ResourceStrings.GetString("MainForm.Msg.WriteDeviceData.SuccessfulButLostConnection"),
                    caption,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Shows a message only for a StateConflict or Failed reset; any other result is silent.
        /// </summary>
        private void LorvonorDevice_ResetCompleted(ILorvonorDevice sender, LorvonorResetRebootResult result)
        {
            string caption = string.Format(
                MainForm.ResourceStrings.GetString("Application.GenericDeviceRelatedDialogTitle"),
                sender.Data.Tag ?? string.Empty,
                sender.IPAddress);

            if (result == LorvonorResetRebootResult.StateConflict)
            {
                MessageBox.Show(
                    this,
                    MainForm.ResourceStrings.GetString("MainForm.Msg.ResetDevice.StateConflict"),
                    caption,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
                return;
            }
            else if (result == LorvonorResetRebootResult.Failed)
            {
                MessageBox.Show(
                    this,
                    MainForm.ResourceStrings.GetString("MainForm.Msg.ResetDevice.Failed"),
                    caption,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
                return;
            }
        }

        /// <summary>
        /// Shows a message only for a StateConflict or Failed reboot; any other result is silent.
        /// </summary>
        private void LorvonorDevice_RebootCompleted(ILorvonorDevice sender, LorvonorResetRebootResult result)
        {
            string caption = string.Format(
                MainForm.ResourceStrings.GetString("Application.GenericDeviceRelatedDialogTitle"),
                sender.Data.Tag ?? string.Empty,
                sender.IPAddress);

            if (result == LorvonorResetRebootResult.StateConflict)
            {
                MessageBox.Show(
                    this,
                    MainForm.ResourceStrings.GetString("MainForm.Msg.RebootDevice.StateConflict"),
                    caption,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
                return;
            }
            else if (result == LorvonorResetRebootResult.Failed)
            {
                MessageBox.Show(
                    this,
                    MainForm.ResourceStrings.GetString("MainForm.Msg.RebootDevice.Failed"),
                    caption,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
                return;
            }
        }

        /// <summary>
        /// On a failed authentication, shows the message that came with the result; when that
        /// message is null or empty, a generic localized text is shown instead.
        /// </summary>
        private void LorvonorDevice_AuthenticateCompleted(ILorvonorDevice sender, LorvonorAuthenticateResult result, string message = null)
        {
            string caption = string.Format(
                MainForm.ResourceStrings.GetString("Application.GenericDeviceRelatedDialogTitle"),
                sender.Data.Tag ?? string.Empty,
                sender.IPAddress);

            if (result == LorvonorAuthenticateResult.Failed)
            {
                MessageBox.Show(
                    this,
                    string.IsNullOrEmpty(message) ? MainForm.ResourceStrings.GetString("MainForm.Msg.AuthenticateDevice.Failed") : message,
                    caption,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
                return;
            }
        }

        #endregion Event handler > LorvonorProtocol

        #region Event handler > LorvonorDevice

        /// <summary>
        /// Records a data refresh that brought no changed values. It touches only the last-update
        /// cell, not the whole row.
        /// </summary>
        private void LorvonorDevice_DeviceDataUpdated(object sender, EventArgs e)
        {
            DataRow deviceRow;
            DeviceData dev = this.GetDeviceData(sender, out deviceRow);

            dev.LastDataUpdate = System.DateTime.Now;

            // The cell is written only while its column is visible. DateTime.MinValue stands for
            // "never" and shows as an empty cell.
            if (this.columnLastDataUpdate.Visible)
            {
                deviceRow.Cells[this.columnLastDataUpdate.Index].Value = (dev.LastDataUpdate == DateTime.MinValue) ? null : (object)dev.LastDataUpdate;
            }

            if (deviceRow.IsBeingEdited)
            {
                // Ends any edit left open on the row, so the grid commits the new cell value.
                deviceRow.EndEdit();
            }
        }

        /// <summary>
        /// Changed data counts as both a change and an update, so both timestamps are set before
        /// the whole row is refreshed.
        /// </summary>
        private void LorvonorDevice_DeviceDataChanged(object sender, EventArgs e)
        {
            DataRow deviceRow;
            DeviceData dev = this.GetDeviceData(sender, out deviceRow);

            dev.LastDataChange = System.DateTime.Now;
            dev.LastDataUpdate = System.DateTime.Now;

            this.UpdateRow(deviceRow, dev);
        }

        /// <summary>
        /// Brings the record in line with the device's current state and subnet, then refreshes the
        /// row.
        /// </summary>
        private void LorvonorDevice_DataChanged(object sender, EventArgs e)
        {
            DataRow deviceRow;
            DeviceData dev = this.GetDeviceData(sender, out deviceRow);

            // CachedDeviceState holds the state from the previous call, so only transitions are
            // timestamped. A change between two connected states only updates the cache.
            if (dev.AssignedDevice.State != dev.CachedDeviceState)
            {
                if (dev.CachedDeviceState == LorvonorDeviceState.NoConnection && dev.AssignedDevice.State != LorvonorDeviceState.NoConnection)
                {
                    dev.ConnectionEstablishedAt = System.DateTime.Now;
                }
                else if (dev.CachedDeviceState != LorvonorDeviceState.NoConnection && dev.AssignedDevice.State == LorvonorDeviceState.NoConnection)
                {
                    dev.ConnectionLostAt = System.DateTime.Now;
                }

                dev.CachedDeviceState = dev.AssignedDevice.State;
            }

            if (dev.AssignedDevice.SubnetId != null)
            {
                // A subnet id is resolved to a local network interface. Its title parts, joined by
                // "   |   ", become the subnet text.
                NetworkInterface nif = this.networkInterfaceManager.GetNetworkInterfaceById(dev.AssignedDevice.SubnetId);
                if (nif != null)
                {
                    dev.Subnet = string.Join("   |   ", nif.GetTitleParts("Local"));
                }
                else if (string.IsNullOrEmpty(dev.Subnet))
                {
                    dev.Subnet = "Local";
                }
            }
            else if (!string.IsNullOrEmpty(dev.AssignedDevice.Subnet))
            {
                dev.Subnet = dev.AssignedDevice.Subnet;
            }
            else
            {
                dev.Subnet = "Unknown";
            }

            this.UpdateRow(deviceRow, dev);
        }

        #endregion Event handler > LorvonorDevice

        #endregion Event handler

        #region Methods > Protocols

        /// <summary>
        /// Fills the protocol list and registers the device types. It must run before
        /// InitializeProtocols, which counts and subscribes to exactly this list.
        /// </summary>
        private void ResolveProtocols()
        {
            protocols.Add(new LorvonorAlrotecProtocol.AlrotecProtocol());
            protocols.Add(new DorsaNor.HartIPProtocol());
            protocols.Add(new EvlaDor.EthernetIPProtocol());
            protocols.Add(new WeldaVio.MoxaProtocol());

            // HTTPS is allowed unless a loaded configuration sets UseHttps to false; without a
            // configuration, or with the value unset, it defaults to true.
            PanosLegacyDevice.HttpsAllowed = this.xmlConfig != null ? this.xmlConfig.UseHttps.GetValueOrDefault(true) : true;
            PanosLegacyDevice.Register();
            PanosDevice.Register();
        }

        /// <summary>
        /// Sets the scan counter used by lorvonorProtocol_ScanCompleted and subscribes the form to
        /// each protocol's events, before any protocol is started.
        /// </summary>
        private void InitializeProtocols()
        {
            this.textrowInitialScan.Tag = this.protocols.Count;

            foreach (ILorvonorProtocol protocol in this.protocols)
            {
                Log.Info(this, "Initializing " + protocol.ProtocolName + " (" + protocol.ProtocolNameShort + ")");

                // init events
                protocol.DeviceFound += new LorvonorDeviceEventHandler(this.lorvonorProtocol_DeviceFound);
                protocol.DeviceLost += new LorvonorDeviceEventHandler(this.lorvonorProtocol_DeviceLost);
                protocol.ScanCompleted += this.lorvonorProtocol_ScanCompleted;

                // apply options
                if (!this.actionToggleServiceMode.Checked)
                {
                    // With service mode off, each protocol is told to ignore devices in service
                    // mode. With it on, Options is left as it was.
                    protocol.Options = LorvonorProtocolOptions.IgnoreServiceModeDevices;
                }
            }
        }

        private void StartProtocols()
        {
            foreach (ILorvonorProtocol protocol in this.protocols)
            {
                Log.Info(this, "Starting " + protocol.ProtocolName + " (" + protocol.ProtocolNameShort + ")");
                // Each protocol gets the same application wrapper and network interface manager.
                // Scanning begins here, so the event handlers must already be attached.
                protocol.Start(this.frameApplicationWrapper, this.networkInterfaceManager);
            }
        }

        /// <summary>
        /// Detaches the form from every protocol and shuts the protocols down. It then unsubscribes
        /// all devices still mapped, because a lost device has already been unsubscribed in
        /// lorvonorProtocol_DeviceLost.
        /// </summary>
        private void StopProtocols()
        {
            foreach (ILorvonorProtocol protocol in this.protocols)
            {
                Log.Info(this, "Stopping " + protocol.ProtocolName + " (" + protocol.ProtocolNameShort + ")");

                // remove events
                protocol.DeviceFound -= new LorvonorDeviceEventHandler(this.lorvonorProtocol_DeviceFound);
                protocol.DeviceLost -= new LorvonorDeviceEventHandler(this.lorvonorProtocol_DeviceLost);
                protocol.ScanCompleted -= this.lorvonorProtocol_ScanCompleted;
                // The handlers are removed before ShutDown, so nothing a protocol raises while
                // shutting down reaches the form.
                protocol.ShutDown();
            }

            foreach (ILorvonorDevice device in this.deviceToDataMapping.Keys)
            {
                device.DataChanged -= LorvonorDevice_DataChanged;
                device.DeviceDataChanged -= LorvonorDevice_DeviceDataChanged;
                device.DeviceDataUpdated -= LorvonorDevice_DeviceDataUpdated;
            }
        }

        #endregion Methods > Protocols

        #region Methods > Grid/Device

        /// <summary>
        /// Copies the DeviceData tags of all grid rows into a new list; the false argument means
        /// selection is ignored.
        /// </summary>
        private IList<DeviceData> GetAllGridDevices()
        {
            var retVal = new List<DeviceData>();

            TaggedRowsEnumerator<DeviceData> rowEnumerator = this.gridMain.GetTaggedRowsEnumerator<DeviceData>(false);
            while (rowEnumerator.MoveNext())
            {
                retVal.Add(rowEnumerator.Current);
            }

            return retVal;
        }

        /// <summary>
        /// Same as GetAllGridDevices, but only rows that are selected are included.
        /// </summary>
        private IList<DeviceData> GetSelectedGridDevices()
        {
            var retVal = new List<DeviceData>();

            TaggedRowsEnumerator<DeviceData> rowEnumerator = this.gridMain.GetTaggedRowsEnumerator<DeviceData>(filterRowsBySelected: true);
            while (rowEnumerator.MoveNext())
            {
                retVal.Add(rowEnumerator.Current);
            }

            return retVal;
        }

        /// <summary>
        /// Returns the record for a device and makes sure it has a grid row. A record created here
        /// is not added to deviceToDataMapping; lorvonorProtocol_DeviceFound stores it. The sender
        /// must be an ILorvonorDevice, which Trace.Assert checks.
        /// </summary>
        private DeviceData GetDeviceData(object device, out DataRow deviceRow)
        {
            DeviceData data = null;
            ILorvonorDevice lorvonorDevice = device as ILorvonorDevice;
            Trace.Assert(lorvonorDevice != null);
            deviceRow = null;

            if (!this.deviceToDataMapping.TryGetValue(lorvonorDevice, out data))
            {
                data = new DeviceData(lorvonorDevice);
                // Gives the device identity a reference back to its record; highlightedDevices is
                // keyed by this identity.
                data.Identity.DeviceData = data;
            }

            if (data.AssignedRow == null)
            {
                // Each record gets at most one row. A record whose row was removed in
                // lorvonorProtocol_DeviceLost gets a fresh row if it is asked for again.
                deviceRow = this.gridMain.DataRows.AddNew();
                deviceRow.Tag = data;

                // The three status columns are drawn with GradientImageViewer, which is set per
                // cell when the row is created.
                deviceRow.Cells[this.columnDeviceStatus.Index].CellViewerManager = new GradientImageViewer();
                deviceRow.Cells[this.columnIoConnStatus.Index].CellViewerManager = new GradientImageViewer();
                deviceRow.Cells[this.columnNamurStatus.Index].CellViewerManager = new GradientImageViewer();
                data.AssignedRow = deviceRow;
            }
            else
            {
                deviceRow = data.AssignedRow;
            }

            return data;
        }

        /// <summary>
        /// Works out which device actions the given devices allow. Most flags are a union over all
        /// devices, while firmware update needs a capability bit shared by all active devices. An
        /// empty input yields None.
        /// </summary>
        private DeviceActions GetDeviceActions(IEnumerable<DeviceData> deviceData)
        {
            DeviceActions retVal = DeviceActions.None;
            // Starts with all bits set, so the AND below leaves only the firmware update
            // capabilities shared by every active device.
            uint capFirmwareUpdate = uint.MaxValue;
            uint selectedDevicesCount = 0;
            foreach (DeviceData dev in deviceData)
            {
                selectedDevicesCount++;

                if (dev.AssignedDevice.State == LorvonorDeviceState.Active)
                {
                    // For example, capabilities 0b0110 and 0b0011 leave 0b0010, so firmware update
                    // stays on. If no device is active the value stays uint.MaxValue and the
                    // action is not offered.
                    capFirmwareUpdate &= (uint)dev.AssignedDevice.Data.FirmwareUpdateCapabilities;

                    // Unlike ResolveProtocols, HTTPS is not counted here when no configuration is
                    // loaded; then only the Http capability opens the web interface.
                    bool useHttps = this.xmlConfig != null && this.xmlConfig.UseHttps.GetValueOrDefault(true);
                    if ((dev.AssignedDevice.Data.GenericCapabilities & LorvonorGenericCapabilities.Http) != 0 || (useHttps && (dev.AssignedDevice.Data.GenericCapabilities & LorvonorGenericCapabilities.Https) != 0))
                    {
                        retVal |= DeviceActions.OpenWebInterface;
                    }

                    if ((dev.AssignedDevice.Data.LogCapabilities & (LorvonorLogCapabilities.Device | LorvonorLogCapabilities.Application)) != 0)
                    {
                        retVal |= DeviceActions.ReadLogs;
                    }

                    if (dev.AssignedDevice.Authentication == LorvonorAuthentication.NoAuthToDevice)
                    {
                        retVal |= DeviceActions.Authenticate;
                    }
                }

                // Service-mode devices still allow locate, reboot, reset, editing and refresh, but
                // not the active-only actions above.
                if (dev.AssignedDevice.State == LorvonorDeviceState.Active || dev.AssignedDevice.State == LorvonorDeviceState.ServiceMode)
                {
                    if ((dev.AssignedDevice.Data.GenericCapabilities & LorvonorGenericCapabilities.Locate) != 0)
                    {
                        retVal |= DeviceActions.Locate;
                    }

                    if ((dev.AssignedDevice.Data.GenericCapabilities & LorvonorGenericCapabilities.Reboot) != 0)
                    {
                        retVal |= DeviceActions.Reboot;
                    }

                    if ((dev.AssignedDevice.Data.GenericCapabilities & LorvonorGenericCapabilities.Reset) != 0)
                    {
                        retVal |= DeviceActions.Reset;
                    }

                    retVal |= DeviceActions.EditConfig;
                    retVal |= DeviceActions.ViewDetails;
                    retVal |= DeviceActions.RefreshData;
                }
                else if (dev.AssignedDevice.State == LorvonorDeviceState.NoConnection)
                {
                    // Disconnected devices can only be viewed or cleared from the list.
                    retVal |= DeviceActions.ViewDetails;
                    retVal |= DeviceActions.ClearInactive;
                }

                // With a mixed selection, both Highlight and Unhighlight can be on at the same
                // time.
                if (this.highlightedDevices.Contains(dev.Identity))
                {
                    retVal |= DeviceActions.Unhighlight;
                }
                else
                {
                    retVal |= DeviceActions.Highlight;
                }
            }

            if (capFirmwareUpdate != uint.MaxValue && capFirmwareUpdate != 0)
            {
                retVal |= DeviceActions.FirmwareUpdate;
            }

            if (selectedDevicesCount > 1)
            {
                // With more than one device selected, the flags in mask 35 are cleared.
                // CopyDeviceData and ExecuteCustomActions are added after this line, so they stay
                // on.
                retVal &= (DeviceActions)(~35);
            }

            if (selectedDevicesCount > 0)
            {
                retVal |= DeviceActions.CopyDeviceData;
                retVal |= DeviceActions.ExecuteCustomActions;
            }

            return retVal;
        }

        #endregion Methods > Grid/Device

        #region Methods > GUI

        /// <summary>
        /// Turns the flags from GetDeviceActions into the enabled state of each action and context
        /// menu item. Without an argument it uses the current grid selection.
        /// </summary>
        private void UpdateActionStates(IList<DeviceData> selectedDevices = null)
        {
            DeviceActions actions = this.GetDeviceActions(selectedDevices ?? this.GetSelectedGridDevices());

            this.actionViewDeviceDetails.Enabled = (actions & DeviceActions.ViewDetails) != 0;
            this.actionEditDeviceConfig.Enabled = (actions & DeviceActions.EditConfig) != 0;
            this.actionRefreshData.Enabled = (actions & DeviceActions.RefreshData) != 0;
            this.actionFirmwareUpdate.Enabled = (actions & DeviceActions.FirmwareUpdate) != 0;
            this.actionLocate.Enabled = (actions & DeviceActions.Locate) != 0;
            this.actionOpenWebInterface.Enabled = (actions & DeviceActions.OpenWebInterface) != 0;
            this.actionReadLogs.Enabled = (actions & DeviceActions.ReadLogs) != 0;
            this.actionRebootDevice.Enabled = (actions & DeviceActions.Reboot) != 0;
            this.actionResetDevice.Enabled = (actions & DeviceActions.Reset) != 0;
            this.actionRemoveInactiveDevice.Enabled = (actions & DeviceActions.ClearInactive) != 0;
            this.actionHighlightDevice.Enabled = (actions & DeviceActions.Highlight) != 0;
            this.actionUnhighlightDevice.Enabled = (actions & DeviceActions.Unhighlight) != 0;
            this.ctxmenuitemCopyDeviceData.Enabled = (actions & DeviceActions.CopyDeviceData) != 0;
            this.ctxmenuitemCustomActions.Enabled = (actions & DeviceActions.ExecuteCustomActions) != 0;
            this.actionAuthenticate.Enabled = (actions & DeviceActions.Authenticate) != 0;
        }

        /// <summary>
        /// Shows each custom action menu item only if it applies to at least one selected device's
        /// product type. With no selection, all items are hidden.
        /// </summary>
        private void UpdateCustomActionStates(IList<DeviceData> selectedDevices = null)
        {
            // With no custom actions defined, the selection is not even fetched.
            if (this.contextmenuCustomActions.Items.Count > 0)
            {
                if (selectedDevices == null)
                {
                    selectedDevices = this.GetSelectedGridDevices();
                }

                foreach (ToolStripMenuItem menuItem in this.contextmenuCustomActions.Items)
                {
                    var uiAction = menuItem.Tag as UIAction;
                    var customAction = uiAction.Tag as XmlConfiguration.IAction;
                    bool hasVisible = false;
                    foreach (DeviceData dev in selectedDevices)
                    {
                        if (customAction.IsApplicableFor(dev.AssignedDevice.Data.ProductType))
                        {
                            hasVisible = true;
                            break;
                        }
                    }

                    menuItem.Visible = hasVisible;
                }
            }
        }

        /// <summary>
        /// Treats DateTime.MinValue as "not set" and shows an empty cell for it instead of a date.
        /// </summary>
        private void UpdateDateTimeCell(DateTime value, Cell dataCell)
        {
            if (value == DateTime.MinValue)
            {
                dataCell.Value = null;
            }
            else
            {
                dataCell.Value = value;
            }
        }

        #endregion Methods > GUI
    }
}
