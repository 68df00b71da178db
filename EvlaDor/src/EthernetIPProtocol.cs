/*
 * Discovers EtherNet/IP devices by repeated broadcast and keeps a device list for the host
 * application. Start registers a client with the network interface manager and starts a background
 * thread. That thread sends a ListIdentity request to the IPv4 broadcast address, waits for the
 * responses or for cancellation, and passes them to ProcessListIdentityResult. That method moves
 * itself onto the invoke root's thread and reconciles ethernetIpDevices there: devices are matched
 * by vendor ID and serial number, then updated or added. Devices not heard from are removed or
 * marked Unknown, depending on Options. ShutDown only sets the cancel event; the thread then ends
 * and raises ShutDownCompleted.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using LORVINOR.FT.Net;
using LORVINOR.FT.Net.NetworkInterfaceManager;
using LORVINOR.FT.Communication.EthernetIP;

using LorvonorCore;

namespace EvlaDor
{
    public class EthernetIPProtocol : ILorvonorProtocol
    {
        public event LorvonorDeviceEventHandler DeviceFound;
        public event LorvonorDeviceEventHandler DeviceLost;
        public event EventHandler ScanCompleted;
        public event EventHandler ShutDownCompleted;

        public EthernetIPProtocol()
        {
        }

        public string ProtocolName
        {
            get { return "EtherNet/IP Protocol"; }
        }

        public string ProtocolNameShort
        {
            get { return "EtherNet/IP"; }
        }

        /// <summary>
        /// ProcessListIdentityResult marshals onto this object's thread, so the scan's list changes
        /// and device events happen there.
        /// </summary>
        private ISynchronizeInvoke invokeRoot;
        private NetworkInterfaceManager networkIfManager;

        /// <summary>
        /// Created in Start and used by the comm thread for sending and collecting responses; it
        /// stays null until Start runs.
        /// </summary>
        private EthernetIPClient ethernetIPClient;

        private LorvonorProtocolOptions options = LorvonorProtocolOptions.None;
        /// <summary>
        /// A new value is applied to the current list at once, but only when it differs from the
        /// old one. Whenever the new value has ShowKnownVendorsOnly, devices whose VendorID is not
        /// in _knownVendorIds are dropped, each raising DeviceLost. Both loops run backwards, so
        /// RemoveAt never shifts an unvisited entry into an index already passed.
        /// </summary>
        public LorvonorProtocolOptions Options
        {
            get { return options; }
            set
            {
                if (value != options)
                {
                    options = value;
                    if ((options & LorvonorProtocolOptions.ShowKnownVendorsOnly) == LorvonorProtocolOptions.ShowKnownVendorsOnly)
                    {
                        // Check options: ShowKnownVendorsOnly
                        for (int i = ethernetIpDevices.Count - 1; i >= 0; i--)
                        {
                            EthernetIPDevice device = ethernetIpDevices[i];
                            bool known = false;
                            foreach (ushort knownVendorId in _knownVendorIds)
                            {
                                if (device.VendorID == knownVendorId)
                                {
                                    known = true;
                                    break;
                                }
                            }
                            if (!known)
                            {
                                ethernetIpDevices.RemoveAt(i);
                                OnDeviceLost(new LorvonorDeviceEventArgs(device));
                            }
                        }
                    }
                    // Check options: KeepLostDevicesInList
                    if ((options & LorvonorProtocolOptions.KeepLostDevicesInList) != LorvonorProtocolOptions.KeepLostDevicesInList)
                    {
                        // Without this flag, lost devices are removed instead of being kept with
                        // state Unknown, so any non-online device still in the list is removed
                        // now.
                        for (int i = ethernetIpDevices.Count - 1; i >= 0; i--)
                        {
                            EthernetIPDevice device = ethernetIpDevices[i];
                            if (device.State != LorvonorDeviceState.Online)
                            {
                                ethernetIpDevices.RemoveAt(i);
                                OnDeviceLost(new LorvonorDeviceEventArgs(device));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Discovery of a single address is not offered: the callback is called at once on the
        /// caller's thread with NoProtocolSupport, and the method returns true.
        /// </summary>
        public bool Discover(IPAddress address, LorvonorDiscoverCompletedCallback discoverCompletedCallback)
        {
            discoverCompletedCallback(this, LorvonorDiscoverResult.NoProtocolSupport);
            return true;
        }

        /// <summary>
        /// Assigning invokeRoot to an ISynchronizeInvoke field compiles only because
        /// ILorvonorFrameApplication is one. The cancel event is reset before the thread starts, so
        /// a ShutDown from an earlier run does not end the new loop at once. IsBackground keeps the
        /// thread from holding the process open.
        /// </summary>
        public void Start(ILorvonorFrameApplication invokeRoot, NetworkInterfaceManager networkInterfaceManager)
        {
            this.invokeRoot = invokeRoot;

            ethernetIPClient = new EthernetIPClient();

            networkIfManager = networkInterfaceManager;
            networkIfManager.RegisterProtocolClient(ethernetIPClient);

            Log.Info(this, "Starting communication thread");

            cancelCommThreadEvent.Reset();
            commThread = new System.Threading.Thread(CommThreadFunction);
            commThread.IsBackground = true;
            // ToString returns ProtocolNameShort, so the thread is named after the protocol.
            commThread.Name = ToString();
            commThread.Start();
        }

        /// <summary>
        /// Linear search that compares each listed device's actual address with the given one.
        /// </summary>
        public bool IsKnown(IPAddress address)
        {
            foreach (EthernetIPDevice ethIpDevice in ethernetIpDevices)
            {
                if (ethIpDevice.Data_.EthernetInterface_.IpConfiguration_.AddressAct == address)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns a new list on each call, so callers can change it without touching
        /// ethernetIpDevices; the device objects themselves are shared.
        /// </summary>
        public IList<ILorvonorDevice> GetDeviceList()
        {
            List<ILorvonorDevice> outList = new List<ILorvonorDevice>();
            foreach (ILorvonorDevice dev in ethernetIpDevices)
            {
                outList.Add(dev);
            }
            return outList;
        }

        public void ShutDown()
        {
            Log.Info(this, "Terminating communication thread");
            // This only signals the thread and returns at once; the thread raises
            // ShutDownCompleted as it ends.
            cancelCommThreadEvent.Set();
        }

        /// <summary>
        /// Each of these On helpers raises its event on the calling thread and does nothing when
        /// there are no subscribers.
        /// </summary>
        private void OnDeviceFound(LorvonorDeviceEventArgs e)
        {
            if (DeviceFound != null)
                DeviceFound(this, e);
        }

        private void OnDeviceLost(LorvonorDeviceEventArgs e)
        {
            if (DeviceLost != null)
                DeviceLost(this, e);
        }

        private void OnScanCompleted(EventArgs e)
        {
            if (ScanCompleted != null)
                ScanCompleted(this, e);
        }

        private void OnShutDownCompleted(EventArgs e)
        {
            if (ShutDownCompleted != null)
                ShutDownCompleted(this, e);
        }

        private System.Threading.Thread commThread = null;
        /// <summary>
        /// Set by ShutDown and watched by both waits in the comm thread. As a manual-reset event it
        /// stays set, so every later wait sees it until Start resets it.
        /// </summary>
        private System.Threading.ManualResetEvent cancelCommThreadEvent = new System.Threading.ManualResetEvent(false);
        
        /// <summary>
        /// Changed by ProcessListIdentityResult and by the Options setter.
        /// </summary>
        private List<EthernetIPDevice> ethernetIpDevices = new List<EthernetIPDevice>();

        /// <summary>
        /// Runs one scan per pass: broadcast ListIdentity, wait, process, then pause for
        /// ListIdentityIntervalMs. The 500 ms response delay travels in the request's sender
        /// context. With no retries and multiple responses expected, each broadcast gathers
        /// whatever answers the client has when it signals completion.
        /// </summary>
        private void CommThreadFunction()
        {
            Log.Info(this, "Communication thread started");
            // The loop condition polls the cancel event with a zero timeout, so passes repeat
            // until ShutDown has been called.
            do
            {
                // Create request
                ListIdentityRequest identityRequest = new ListIdentityRequest();
                identityRequest.MaxResponseDelayMs = 500;

                EthernetIPClient.Request request = new EthernetIPClient.Request(IPAddress.BroadcastIPv4Address, identityRequest);
                request.MultipleResponsesExpected = true;
                request.Retries = 0;

                // Send request
                System.Threading.WaitHandle activeEvent = ethernetIPClient.Send(request);

                // Wait for send to complete
                int resultIndex = System.Threading.WaitHandle.WaitAny(
                    new System.Threading.WaitHandle[] { activeEvent, cancelCommThreadEvent });

                // WaitAny returns 0 when the send completes and 1 when the cancel event is set. In
                // the second case nothing is processed, and the loop condition ends the thread.
                if (resultIndex == 0)
                {
                    // Process result/responses
                    EthernetIPClient.Response response = ethernetIPClient.GetResponse(request.Frame.Header.Command);
                    if (!EthernetIPClient.Response.IsEmpty(response))
                    {
                        List<KeyValuePair<System.Net.IPEndPoint, ListIdentityResponse>>
                            listIdentityResponses = new List<KeyValuePair<System.Net.IPEndPoint, ListIdentityResponse>>();
                        // Each response is paired with the local endpoint it arrived on; that
                        // address later chooses the subnet of a new device.
                        foreach (EthernetIPClient.ResponseFrame frame in response.Responses)
                        {
                            listIdentityResponses.Add(new KeyValuePair<System.Net.IPEndPoint, ListIdentityResponse>(
                                frame.LocalEndPoint, frame.Frame as ListIdentityResponse));
                        }
                        ProcessListIdentityResult(listIdentityResponses);
                    }
                    else
                    {
                        // An empty round is still processed, so every listed device counts as
                        // unheard and is removed or marked Unknown.
                        ProcessListIdentityResult(new KeyValuePair<System.Net.IPEndPoint, ListIdentityResponse>[0]);
                    }
                    // The pause waits on the cancel event instead of sleeping, so ShutDown can end
                    // it early.
                    System.Threading.WaitHandle.WaitAny(
                        new System.Threading.WaitHandle[] { cancelCommThreadEvent }, EthernetIPConsts.ListIdentityIntervalMs);
                }
            } while (!cancelCommThreadEvent.WaitOne(0, false));
            Log.Info(this, "Communication thread terminated");
            // Raised on the comm thread; it is not marshalled to the invoke root.
            OnShutDownCompleted(EventArgs.Empty);
        }

        private delegate void ProcessListIdentityResultDelegate(
            IEnumerable<KeyValuePair<System.Net.IPEndPoint, ListIdentityResponse>> discoveryResponses);

        /// <summary>
        /// When called from another thread, it posts itself with the same argument through
        /// BeginInvoke and returns without waiting. The comm thread then goes on to its pause while
        /// the list is reconciled on the invoke thread.
        /// </summary>
        private void ProcessListIdentityResult(
            IEnumerable<KeyValuePair<System.Net.IPEndPoint, ListIdentityResponse>> listIdentityResponses)
        {
            // Invoke
            if (invokeRoot.InvokeRequired)
            {
                invokeRoot.BeginInvoke(new ProcessListIdentityResultDelegate(ProcessListIdentityResult),
                    new object[] { listIdentityResponses });
            }
            else
            {
                // Tag marks a device as heard this round. It is cleared here for all devices, set
                // to a new object for each matched or added one, and read by the final sweep.
                foreach (EthernetIPDevice device in ethernetIpDevices)
                {
                    device.Tag = null;
                }
                foreach (KeyValuePair<System.Net.IPEndPoint, ListIdentityResponse> responsePair in listIdentityResponses)
                {
                    ListIdentityResponse response = responsePair.Value;
                    // Check device
                    bool isKnownDevice = false;
                    // Vendor ID plus serial number identify a device, so a device whose IP address
                    // changed is updated rather than added a second time.
                    foreach (EthernetIPDevice device in ethernetIpDevices)
                    {
                        if (device.VendorID == response.Identity.VendorID &&
                            device.SerialNumber == response.Identity.SerialNumber)
                        {
                            // A device coming back from Unknown returns to Online and raises
                            // OnDataChanged, separately from the data-changed or data-updated
                            // event below.
                            if (device.State != LorvonorDeviceState.Online)
                            {
                                device.State = LorvonorDeviceState.Online;
                                device.OnDataChanged(EventArgs.Empty);
                            }
                            // Three values are compared: the address, the state byte (UpdateValue
                            // stores it and returns true only on a change, so a stored 3 reported
                            // again as 3 gives false) and the status.
                            bool fireDeviceDataChanged = false;
                            // Check "IP address"
                            if (!device.IPAddress.Equals(response.Identity.SocketAddress.Sin_addr))
                            {
                                fireDeviceDataChanged = true;
                                device.IPAddress = response.Identity.SocketAddress.Sin_addr;
                                device.Data_.EthernetInterface_.IpConfiguration_.AddressAct = response.Identity.SocketAddress.Sin_addr;
                            }
                            // Check "Device state"
                            if (((DeviceStateValue)device.Data_.CustomValues_["DeviceState"].Value).UpdateValue(response.Identity.State))
                            {
                                fireDeviceDataChanged = true;
                            }
                            // Check "Device status"
                            if ((ushort)device.Data_.CustomValues_["DeviceStatus"].Value != response.Identity.Status)
                            {
                                device.Data_.CustomValues_["DeviceStatus"].Value = (DeviceStatus)response.Identity.Status;
                                fireDeviceDataChanged = true;
                            }
                            // Any change among address, state and status raises
                            // OnDeviceDataChanged. An unchanged report still raises
                            // OnDeviceDataUpdated, so subscribers hear about every matched device
                            // on each scan.
                            if (fireDeviceDataChanged)
                            {
                                device.OnDeviceDataChanged(EventArgs.Empty);
                            }
                            else
                            {
                                device.OnDeviceDataUpdated(EventArgs.Empty);
                            }
                            device.Tag = new object();
                            isKnownDevice = true;
                            break;
                        }
                    }
                    // Add new device
                    if (!isKnownDevice)
                    {
                        // Uses the same vendor filter as the Options setter: with
                        // ShowKnownVendorsOnly, responses from vendors outside _knownVendorIds are
                        // not added; without it, every new device is added.
                        bool allowAddDevice = true;
                        if ((options & LorvonorProtocolOptions.ShowKnownVendorsOnly) == LorvonorProtocolOptions.ShowKnownVendorsOnly)
                        {
                            // Check options: ShowKnownVendorsOnly
                            allowAddDevice = false;
                            foreach (ushort knownVendorId in _knownVendorIds)
                            {
                                if (response.Identity.VendorID == knownVendorId)
                                {
                                    allowAddDevice = true;
                                    break;
                                }
                            }
                        }
                        if (allowAddDevice)
                        {
                            EthernetIPDevice newDevice = new EthernetIPDevice();
                            newDevice.State = LorvonorDeviceState.Online;
                            newDevice.IPAddress = response.Identity.SocketAddress.Sin_addr;
                            newDevice.VendorID = response.Identity.VendorID;
                            newDevice.SerialNumber = response.Identity.SerialNumber;
                            // Subnet
                            IPAddress localIP = responsePair.Key.Address == null ?
                                IPAddress.EmptyIPv4Address : new IPAddress(responsePair.Key.Address);
                            // The subnet comes from the local endpoint the response arrived on. A
                            // null or empty local address falls back to the device's own IP. With
                            // no matching interface, the subnet is named Local and SubnetId is
                            // null.
                            if (localIP.IsEmpty)
                            {
                                localIP = newDevice.IPAddress;
                            }
                            NetworkInterface localIF = networkIfManager.GetRelatedInterface(localIP);
                            newDevice.SubnetId = localIF == null ? null : localIF.Id;
                            newDevice.Subnet = localIF == null ? "Local" : localIF.GetTitle("Local");
                            // Data_.SerialNo
                            newDevice.Data_.SerialNo = response.Identity.SerialNumber.ToString();
                            // Data_.Manufacturer
                            string vendorName;
                            // A name resolved by EthernetIPSupport gets its number appended, so
                            // vendor X with ID 12 shows as "X [12]"; an unresolved one shows the
                            // number alone. Product type and device type follow the same pattern.
                            if (EthernetIPSupport.ResolveVendor(response.Identity.VendorID, out vendorName))
                            {
                                vendorName = string.Format("{0} [{1}]", vendorName, response.Identity.VendorID);
                            }
                            else
                            {
                                vendorName = response.Identity.VendorID.ToString();
                            }
                            newDevice.Data_.Manufacturer = vendorName;
                            // Data_.ProductType
                            string productType;
                            if (!string.IsNullOrEmpty(response.Identity.ProductName))
                            {
                                productType = string.Format("{0} [{1}]", response.Identity.ProductName, response.Identity.ProductCode);
                            }
                            else
                            {
                                productType = response.Identity.ProductCode.ToString();
                            }
                            // The software revision set next pads the minor part to three digits,
                            // so major 2 and minor 5 give 2.005.
                            newDevice.Data_.ProductType = productType;
                            // Data_.SoftwareRevision
                            newDevice.Data_.SoftwareRevision = string.Format("{0}.{1:000}",
                                response.Identity.RevisionMajor, response.Identity.RevisionMinor);
                            // Data_.Tag
                            newDevice.Data_.Tag = "<n.a.>";
                            // Data_.IpConfiguration_
                            newDevice.Data_.EthernetInterface_.IpConfiguration_.AddressAct = response.Identity.SocketAddress.Sin_addr;
                            // Custom values
                            string deviceType;
                            if (EthernetIPSupport.ResolveDeviceType(response.Identity.DeviceType, out deviceType))
                            {
                                deviceType = string.Format("{0} [{1}]", deviceType, response.Identity.DeviceType);
                            }
                            else
                            {
                                deviceType = response.Identity.DeviceType.ToString();
                            }
                            // Later rounds read DeviceState and DeviceStatus back by these exact
                            // names when the device is matched again.
                            newDevice.Data_.CustomValues_.Add(new EthernetIPCustomValue("DeviceType",
                                ProtocolNameShort + " device type", ProtocolNameShort, deviceType));
                            newDevice.Data_.CustomValues_.Add(new EthernetIPCustomValue("EncapsulationProtocolVersion",
                                "Encapsulation protocol version", ProtocolNameShort, response.Identity.EncapsulationProtocolVersion));
                            newDevice.Data_.CustomValues_.Add(new EthernetIPCustomValue("DeviceState",
                                "Device state", ProtocolNameShort, new DeviceStateValue(response.Identity.State)));
                            newDevice.Data_.CustomValues_.Add(new EthernetIPCustomValue("DeviceStatus",
                                "Device status", ProtocolNameShort, (DeviceStatus)response.Identity.Status));
                            // Marked as heard, so the sweep below does not treat the new device as
                            // lost. DeviceFound fires before the device's first
                            // OnDeviceDataChanged.
                            newDevice.Tag = new object();
                            ethernetIpDevices.Add(newDevice);
                            OnDeviceFound(new LorvonorDeviceEventArgs(newDevice));
                            newDevice.OnDeviceDataChanged(EventArgs.Empty);
                        }
                    }
                }

                // Update known devices
                for (int i = ethernetIpDevices.Count - 1; i >= 0; i--)
                {
                    // The loop runs backwards, so RemoveAt cannot skip an entry. Unheard devices
                    // are removed with DeviceLost unless KeepLostDevicesInList is set. In that
                    // case they stay and move to Unknown, raising OnDataChanged only on that
                    // transition.
                    EthernetIPDevice device = ethernetIpDevices[i];
                    if (device.Tag == null)
                    {
                        // Check options: KeepLostDevicesInList
                        if ((options & LorvonorProtocolOptions.KeepLostDevicesInList) != LorvonorProtocolOptions.KeepLostDevicesInList)
                        {
                            ethernetIpDevices.RemoveAt(i);
                            OnDeviceLost(new LorvonorDeviceEventArgs(device));
                        }
                        else
                        {
                            if (device.State != LorvonorDeviceState.Unknown)
                            {
                                device.State = LorvonorDeviceState.Unknown;
                                device.OnDataChanged(EventArgs.Empty);
                            }
                        }
                    }
                }
                // Raised once per processed round on the invoke thread, after all list changes and
                // device events.
                OnScanCompleted(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Wraps the identity state byte, so the stored custom value can be updated in place and
        /// shown as text.
        /// </summary>
        private class DeviceStateValue
        {
            private byte value;
            public DeviceStateValue(byte value)
            {
                this.value = value;
            }
            public bool UpdateValue(byte value)
            {
                if (value != this.value)
                {
                    this.value = value;
                    return true;
                }
                return false;
            }
            public override string ToString()
            {
                // A state defined in DeviceState shows as "Name [n]"; any other byte shows as the
                // plain number.
                if (Enum.IsDefined(typeof(DeviceState), value))
                {
                    return string.Format("{0} [{1}]", (DeviceState)value, value);
                }
                else
                {
                    return value.ToString();
                }
            }
        }

        /// <summary>
        /// The vendor IDs let through when ShowKnownVendorsOnly is set, both when new devices are
        /// added and when the option is applied to the current list.
        /// </summary>
        private static readonly ushort[] _knownVendorIds = new ushort[]
        {
            57,
        };

        public override string ToString()
        {
            return ProtocolNameShort;
        }
    }
}
