/*
 * Discovers HART-IP devices by broadcasting a discovery request at a fixed interval, and keeps a
 * list of HartIPDevice objects in step with the answers. Start registers a HartIPClient with the
 * network interface manager and launches a background thread. On each cycle that thread sends the
 * request, waits for responses or cancellation, and passes the parsed answers to
 * ProcessDiscoverResult, which re-enters itself on the invokeRoot thread before it touches the
 * device list. There matched devices are updated, new ones created, and silent ones marked not
 * ready or dropped, with DeviceFound, DeviceLost and per-device events raised before
 * ScanCompleted; ShutDown only signals the thread, which raises ShutDownCompleted once its loop
 * ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using LORVINOR.FT.Communication.Hart;
using LORVINOR.FT.Net.NetworkInterfaceManager;
using LorvonorCore;
using LORVINOR.FT.Net;
using System.ComponentModel;
using IPAddress = LORVINOR.FT.Net.IPAddress;

namespace DorsaNor
{
    /// <summary>
    /// Protocol handler that owns the device list and the discovery thread. Start must be called
    /// before any scan runs, because it creates the client and the manager that the thread and
    /// ProcessDiscoverResult use.
    /// </summary>
    public class HartIPProtocol : ILorvonorProtocol
    {
		#region Declarations
        public event LorvonorDeviceEventHandler DeviceFound;

		public event LorvonorDeviceEventHandler DeviceLost;

		public event EventHandler ScanCompleted;

        public event EventHandler ShutDownCompleted;

        private const string ConfigurationPageMame = "HART over IP Protocol";
        private const string ConfigurationPageShortName = "HART-IP";

        /// <summary>
        /// Signalled by ShutDown. The thread polls it to leave its loop, and it is also part of
        /// every wait so a pending wait ends at once.
        /// </summary>
        private ManualResetEvent cancelCommThreadEvent = new ManualResetEvent(false);

        /// <summary>
        /// Target used to marshal ProcessDiscoverResult onto its own thread, so the device list is
        /// only changed on that thread.
        /// </summary>
        private ISynchronizeInvoke invokeRoot = null;
        private NetworkInterfaceManager networkIfManager = null;
        private HartIPClient hartIPClient = null;
        /// <summary>
        /// Devices currently reported to listeners. Each removal here is paired with a DeviceLost
        /// event and each addition with DeviceFound.
        /// </summary>
        private List<HartIPDevice> hartIpDevices = new List<HartIPDevice>();

        /// <summary>
        /// Starts with no flags set, so until Options is assigned every responding device is
        /// accepted and silent devices are kept as NotReady.
        /// </summary>
        private LorvonorProtocolOptions options = 0;

        private Thread commThread = null;
        /// <summary>
        /// Manufacturer IDs accepted while OnlySupportedDevices is set, compared against
        /// Command0.ManufacturerID for new devices and against ManufacturerID for listed ones.
        /// </summary>
        private static readonly ushort[] _knownManufacturerIds = new ushort[] { 93 };


        #endregion
        #region Implementation of ILorvonorProtocol
		
        public HartIPProtocol()
		{
        }

        #region Public Properties

        public string ProtocolName
        {
            get { return ConfigurationPageMame; }
        }

        public string ProtocolNameShort
        {
            get { return ConfigurationPageShortName; }
        }

        public LorvonorProtocolOptions Options
        {
            get { return options; }

            // Turning a filter flag on applies it at once to devices already listed. Turning a
            // flag off restores nothing here; a device that was dropped comes back only when a
            // later scan sees it as new.
            set
            {
                if (value != options)
                {
                    options = value;

                    // Check whether we should keep only supported devices
                    if ((options & LorvonorProtocolOptions.OnlySupportedDevices) > 0)
                    {
                        // Walks backwards so RemoveAt does not shift the items still to be
                        // visited.
                        for (int i = hartIpDevices.Count - 1; i >= 0; i--)
                        {
                            HartIPDevice device = hartIpDevices[i];

                            bool isSupported = false;
                            foreach (ushort manufacturerId in _knownManufacturerIds)
                            {
                                if (device.ManufacturerID == manufacturerId)
                                {
                                    isSupported = true;
                                    break;
                                }
                            }

                            if (!isSupported)
                            {
                                hartIpDevices.RemoveAt(i);
                                // DeviceLost is raised after the removal, so a handler that calls
                                // GetDeviceList no longer sees the device.
                                OnDeviceLost(new LorvonorDeviceEventArgs(device));
                            }
                        }
                    }

                    // Check whether we should keep only ready devices 
                    if ((options & LorvonorProtocolOptions.OnlyReadyDevices) > 0)
                    {
                        // Runs after the supported-device pass, so a device that fails both
                        // filters is removed, and reported lost, only once.
                        for (int i = hartIpDevices.Count - 1; i >= 0; i--)
                        {
                            HartIPDevice device = hartIpDevices[i];

                            if (device.State != LorvonorDeviceState.Ready)
                            {
                                hartIpDevices.RemoveAt(i);
                                OnDeviceLost(new LorvonorDeviceEventArgs(device));
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region Public Methods


        /// <summary>
        /// Discovery of a single address is not performed by this protocol: the callback is invoked
        /// synchronously with NoDevice and the call reports that it was accepted.
        /// </summary>
        public bool Discover(IPAddress address, LorvonorDiscoverCompletedCallback discoverCompletedCallback)
        {
            discoverCompletedCallback(this, LorvonorDiscoverResult.NoDevice);

            return true;
        }

        public void Start(ILorvonorFrameApplication invokeRoot, NetworkInterfaceManager networkInterfaceManager)
        {
            // Stored for ProcessDiscoverResult, which checks InvokeRequired on it for each scan
            // result.
            this.invokeRoot = invokeRoot;

            hartIPClient = new HartIPClient();
            networkIfManager = networkInterfaceManager;
            // The client must be registered before the thread starts, since the thread sends
            // through it straight away.
            networkIfManager.RegisterProtocolClient(hartIPClient);

            Log.Info(this, "Starting communication thread");

            // Reset so that a Start after an earlier ShutDown does not find the event still set
            // and end the new thread after one pass.
            cancelCommThreadEvent.Reset();
            commThread = new Thread(CommThreadFunction);
            // A background thread does not keep the process alive if ShutDown is never called.
            commThread.IsBackground = true;
            commThread.Name = this.ToString();
            commThread.Start();
        }

        /// <summary>
        /// Compares against the address held in each device's Ethernet IP configuration, which is
        /// written when a device is created and again whenever a scan reports a new address for it.
        /// </summary>
        public bool IsKnown(IPAddress address)
        {
            foreach (HartIPDevice hartIPDevice in hartIpDevices)
            {
                if (hartIPDevice.Data_.EthernetInterface_.IpConfiguration_.AddressAct == address)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns a new list, so callers can change the result without touching the internal
        /// device list; it is a snapshot of that moment.
        /// </summary>
        public IList<ILorvonorDevice> GetDeviceList()
        {
            List<ILorvonorDevice> devices = new List<ILorvonorDevice>();
            foreach (ILorvonorDevice device in hartIpDevices)
            {
                devices.Add(device);
            }
            return devices;
        }

        /// <summary>
        /// Only signals the thread; the method returns at once. The thread raises ShutDownCompleted
        /// from its own thread once it has left the loop.
        /// </summary>
        public void ShutDown()
        {
            Log.Info(this, "Terminating communication thread");
            cancelCommThreadEvent.Set();
        }

        #endregion

        private void OnDeviceFound(LorvonorDeviceEventArgs e)
        {
            if (DeviceFound != null)
            {
                DeviceFound(this, e);
            }
        }

        private void OnDeviceLost(LorvonorDeviceEventArgs e)
        {
            if (DeviceLost != null)
            {
                DeviceLost(this, e);
            }
        }

        private void OnScanCompleted(EventArgs e)
        {
            if (ScanCompleted != null)
            {
                ScanCompleted(this, e);
            }
        }

        private void OnShutDownCompleted(EventArgs e)
        {
            if (ShutDownCompleted != null)
            {
                ShutDownCompleted(this, e);
            }
        }

        /// <summary>
        /// One pass of the loop is one discovery scan. The loop ends once the cancel event is set,
        /// checked without waiting after each pass.
        /// </summary>
        private void CommThreadFunction()
        {
            Log.Info(this, "Communication thread started");

            do
            {
                // 1.) Send the HART IP Discovery request
                HartIPFrame discoverFrame = new HartIPFrame();
                discoverFrame.Header.MessageID = HartIPMessageID.Discovery;
                // The sequence number is used again below to fetch the matching responses from the
                // client.
                discoverFrame.Header.SequenceNumber = hartIPClient.NextSequenceNumber;
                discoverFrame.Payload = HartIPConsts.DiscoveryGuid.ToByteArray();

                SimpleProtocolClient<HartIPFrame>.Request discoverRequest = 
                    new SimpleProtocolClient<HartIPFrame>.Request(IPAddress.BroadcastIPv4Address, 
                    discoverFrame);

                // A broadcast can be answered by many devices, so the request collects every
                // reply; with zero retries a missing answer is simply treated as a silent device
                // in this scan.
                discoverRequest.MultipleResponsesExpected = true;
                discoverRequest.Retries = 0;

                WaitHandle id1 = hartIPClient.Send(discoverRequest);
                
                // 2.) Wait for data
                int i1 = WaitHandle.WaitAny(new WaitHandle[] {id1, cancelCommThreadEvent});

                // 3.) Collect the received messages
                if (i1 == 0)
                {
                    SimpleProtocolClient<HartIPFrame>.Response discoverResponses = 
                        hartIPClient.GetResponse(discoverFrame.Header.SequenceNumber);

                    if (!SimpleProtocolClient<HartIPFrame>.Response.IsEmpty(discoverResponses))
                    {
                        List<KeyValuePair<IPEndPoint, DiscoveryResponse>> 
                            discoverResults = new List<KeyValuePair<IPEndPoint, DiscoveryResponse>>();

                        foreach (SimpleProtocolClient<HartIPFrame>.ResponseFrame responseFrame in discoverResponses.Responses)
                        {
                            // Each answer is paired with the local endpoint it arrived on, which
                            // is later used to find the network interface the device is reached
                            // through.
                            discoverResults.Add(new KeyValuePair<IPEndPoint, DiscoveryResponse>(
                                responseFrame.LocalEndPoint, new DiscoveryResponse(responseFrame.Frame)));
                        }

                        ProcessDiscoverResult(discoverResults);
                    }
                    else
                    {
                        // An empty scan is still processed, so every listed device is treated as
                        // silent and ScanCompleted is still raised.
                        ProcessDiscoverResult(new KeyValuePair<IPEndPoint, DiscoveryResponse>[] { });
                    }

                    // 6.) Wait until it is time to try again
                    WaitHandle.WaitAny(new WaitHandle[] { cancelCommThreadEvent }, HartIPConsts.DiscoverIntervalMs, false);
                }

            } while (!cancelCommThreadEvent.WaitOne(0, false));

            Log.Info(this, "Communication thread terminated");
            // Raised on the thread that is about to end, not marshalled through invokeRoot.
            OnShutDownCompleted(EventArgs.Empty);
        }

        private delegate void ProcessDiscoverResultDelegate(IEnumerable<KeyValuePair<IPEndPoint, DiscoveryResponse>> discoveryResponses);

        private void ProcessDiscoverResult(IEnumerable<KeyValuePair<IPEndPoint, DiscoveryResponse>> discoveryResponses)
        {
            // Called from the thread, this queues the same call on the invokeRoot thread and
            // returns without waiting; the queued call takes the else branch, so all list changes
            // and events below happen on that thread.
            if (invokeRoot.InvokeRequired)
            {
                invokeRoot.BeginInvoke(
                    new ProcessDiscoverResultDelegate(ProcessDiscoverResult), 
                    new object[] { discoveryResponses });
            }
            else
            {
                // Tag serves as a per-scan seen marker: cleared here, set to a new object for each
                // device matched or created below, and checked in the final loop to find devices
                // that did not answer.
                foreach (HartIPDevice hartIPDevice in hartIpDevices)
                {
                    hartIPDevice.Tag = null;
                }

                foreach (KeyValuePair<IPEndPoint, DiscoveryResponse> item in discoveryResponses)
                {
                    DiscoveryResponse discoveryResponse = item.Value;

                    // Responses without Command0 data are skipped, so their devices count as
                    // silent in this scan.
                    if (discoveryResponse.Command0 != null)
                    {
                        // The identity used to match responses to devices is built from
                        // Command0.UniqueId with a zero first byte.
                        HartLongAddress uniqueIdentifier = 
                            new HartLongAddress(discoveryResponse.Command0.UniqueId, (byte)0);

                        // Check if the discovery reponse belongs to a known device
                        bool isKnown = false;
                        foreach (HartIPDevice hartIPDevice in hartIpDevices)
                        {
                            // The first device with an equal identifier takes the response. If the
                            // same device answers twice in one scan, the second answer matches the
                            // device already listed and goes through this branch.
                            if (hartIPDevice.UniqueIdentifier.Equals(uniqueIdentifier))
                            {
                                // A device that was NotReady and answers again becomes Ready and
                                // raises DataChanged, apart from the data checks below.
                                if (hartIPDevice.State != LorvonorDeviceState.Ready)
                                {
                                    hartIPDevice.State = LorvonorDeviceState.Ready;
                                    hartIPDevice.OnDataChanged(EventArgs.Empty);
                                }

                                bool deviceDataSignificantlyChanged = false;

                                if (!hartIPDevice.IPAddress.Equals(discoveryResponse.DeviceIPAddress))
                                {
                                    deviceDataSignificantlyChanged = true;

                                    hartIPDevice.IPAddress = discoveryResponse.DeviceIPAddress;
                                    hartIPDevice.Data_.EthernetInterface_.IpConfiguration_.AddressAct = discoveryResponse.DeviceIPAddress;
                                }

                                // A missing Command20 or a null tag both count as an empty tag, so
                                // they never differ from each other.
                                string tag = discoveryResponse.Command20 == null ? "" : 
                                    discoveryResponse.Command20.Tag ?? "";

                                if (tag != hartIPDevice.Data_.Tag)
                                {
                                    deviceDataSignificantlyChanged = true;

                                    hartIPDevice.Data_.Tag = tag;
                                }

                                // Compared only when both the response and the stored values have
                                // a counter, since the entry is only added for devices whose first
                                // response carried one.
                                if (discoveryResponse.Command0.ConfigChangeCounter != null &&
                                    hartIPDevice.Data_.CustomValues_.Contains("ConfigChangeCounter") &&
                                    discoveryResponse.Command0.ConfigChangeCounter != 
                                    (ushort)hartIPDevice.Data_.CustomValues_["ConfigChangeCounter"].Value)
                                {
                                    deviceDataSignificantlyChanged = true;

                                    hartIPDevice.Data_.CustomValues_["ConfigChangeCounter"].Value = 
                                        discoveryResponse.Command0.ConfigChangeCounter.Value;
                                }

                                // Same rule as the counter: the extended status is compared only
                                // when both sides have it.
                                if (discoveryResponse.Command0.ExtendedFieldDeviceStatus != null &&
                                    hartIPDevice.Data_.CustomValues_.Contains("ExtFieldDeviceStatus") &&
                                    discoveryResponse.Command0.ExtendedFieldDeviceStatus !=
                                    (ExtendedFieldDeviceStatus)hartIPDevice.Data_.CustomValues_["ExtFieldDeviceStatus"].Value)
                                {
                                    deviceDataSignificantlyChanged = true;

                                    hartIPDevice.Data_.CustomValues_["ExtFieldDeviceStatus"].Value = 
                                        discoveryResponse.Command0.ExtendedFieldDeviceStatus;
                                }

                                // Checked without Contains because every device created below gets
                                // a FieldDeviceStatus entry.
                                if (discoveryResponse.FieldDeviceStatus != 
                                    (FieldDeviceStatus)hartIPDevice.Data_.CustomValues_["FieldDeviceStatus"].Value)
                                {
                                    deviceDataSignificantlyChanged = true;

                                    hartIPDevice.Data_.CustomValues_["FieldDeviceStatus"].Value = 
                                        discoveryResponse.FieldDeviceStatus;
                                }

                                // DeviceDataChanged reports that address, tag or status data
                                // changed; DeviceDataUpdated only confirms that the device
                                // answered with the same data.
                                if (deviceDataSignificantlyChanged)
                                {
                                    hartIPDevice.OnDeviceDataChanged(EventArgs.Empty);
                                }
                                else
                                {
                                    hartIPDevice.OnDeviceDataUpdated(EventArgs.Empty);
                                }

                                hartIPDevice.Tag = new object();
                                isKnown = true;
                                break;
                            }
                        }

                        // Add the device if it is unknown
                        if (!isKnown)
                        {
                            bool acceptDevice = true;

                            // The supported-device filter applies only to new devices; known
                            // devices were already checked when the flag was set.
                            if ((options & LorvonorProtocolOptions.OnlySupportedDevices) > 0)
                            {
                                acceptDevice = false;

                                foreach (ushort manufacturerId in _knownManufacturerIds)
                                {
                                    if (discoveryResponse.Command0.ManufacturerID == manufacturerId)
                                    {
                                        acceptDevice = true;
                                        break;
                                    }
                                }
                            }

                            if (acceptDevice)
                            {
                                HartIPDevice hartIPDevice = new HartIPDevice();
                                hartIPDevice.State = LorvonorDeviceState.Ready;
                                hartIPDevice.IPAddress = discoveryResponse.DeviceIPAddress;
                                hartIPDevice.UniqueIdentifier = uniqueIdentifier;
                                hartIPDevice.ManufacturerID = discoveryResponse.Command0.ManufacturerID;

                                // The local endpoint address is preferred for finding the
                                // interface; if it is absent or empty, the device's own address is
                                // used.
                                IPAddress targetAddress = item.Key.Address != null ? 
                                    new IPAddress(item.Key.Address) : IPAddress.EmptyIPv4Address;

                                if (targetAddress.IsEmpty)
                                {
                                    targetAddress = hartIPDevice.IPAddress;
                                }

                                NetworkInterface networkInterface = 
                                    networkIfManager.GetRelatedInterface(targetAddress);

                                // With no matching interface the device gets a null SubnetId and
                                // the subnet title "Local".
                                hartIPDevice.SubnetId = networkInterface != null ? networkInterface.Id : null;
                                hartIPDevice.Subnet = networkInterface != null ? 
                                    networkInterface.GetTitle("Local") : "Local";

                                string manufacturerName, productTypeName;

                                HartSupport.ResolveDeviceData(discoveryResponse.Command0.ExpandedDeviceType,
                                    discoveryResponse.Command0.ManufacturerID, out manufacturerName, out productTypeName);

                                // Chooses the product type number by the short manufacturer ID.
                                // Example: a short ID of 0xf0 is above 0xe0 and not 0xf9, so
                                // ExpandedDeviceType is used; 0xf9 or 0x26 use DeviceType.
                                ushort productType = discoveryResponse.Command0.ManufacturerIDShort > 0xe0 &&
                                    discoveryResponse.Command0.ManufacturerIDShort != 0xf9 ?
                                    discoveryResponse.Command0.ExpandedDeviceType :
                                    discoveryResponse.Command0.DeviceType;

                                // Shows "name [id]" when the name is resolved, else only the
                                // numeric ID; ProductType follows the same pattern.
                                hartIPDevice.Data_.Manufacturer = string.IsNullOrEmpty(manufacturerName) ? discoveryResponse.Command0.ManufacturerID.ToString() :
                                    string.Format("{0} [{1}]", manufacturerName, discoveryResponse.Command0.ManufacturerID);
                                hartIPDevice.Data_.ProductType = string.IsNullOrEmpty(productTypeName) ? productType.ToString() :
                                    string.Format("{0} [{1}]", productTypeName, productType);
                                hartIPDevice.Data_.SoftwareRevision = discoveryResponse.Command0.SoftwareRevisionLevel.ToString();
                                // The serial number is the three identifier bytes read as one
                                // number. Example: Address1 0x01, Address2 0x02, Address3 0x03
                                // give 0x010203, shown as "66051".
                                hartIPDevice.Data_.SerialNo = ((uniqueIdentifier.Address1 << 16) | (uniqueIdentifier.Address2 << 8) | uniqueIdentifier.Address3).ToString();

                                if (discoveryResponse.Command20 != null)
                                {
                                    hartIPDevice.Data_.Tag = discoveryResponse.Command20.Tag ?? "";
                                }
                                else
                                {
                                    hartIPDevice.Data_.Tag = "";
                                }

                                hartIPDevice.Data_.EthernetInterface_.IpConfiguration_.AddressAct = discoveryResponse.DeviceIPAddress;

                                // These custom values are created once here; later scans update
                                // only ConfigChangeCounter, FieldDeviceStatus and
                                // ExtFieldDeviceStatus.
                                hartIPDevice.Data_.CustomValues_.Add(new HartIPCustomValue(
                                    "UniqueId", "Unique ID", ProtocolNameShort, "# " + uniqueIdentifier.ToString()));
                                hartIPDevice.Data_.CustomValues_.Add(new HartIPCustomValue(
                                    "HardwareRevision", "Hardware revision", ProtocolNameShort, discoveryResponse.Command0.HardwareRevisionLevel));
                                hartIPDevice.Data_.CustomValues_.Add(new HartIPCustomValue(
                                    "DeviceRevision", "Device revision", ProtocolNameShort, discoveryResponse.Command0.DeviceRevisionLevel));
                                hartIPDevice.Data_.CustomValues_.Add(new HartIPCustomValue(
                                    "HartRevision", "HART revision", ProtocolNameShort, discoveryResponse.Command0.HARTMajorRevision));
                                hartIPDevice.Data_.CustomValues_.Add(new HartIPCustomValue(
                                    "ReqPreambles", "Minimum request preambles", ProtocolNameShort, discoveryResponse.Command0.MinPreambles));
                                
                                // Added only when the first response carries a counter, which is
                                // why the known-device branch checks Contains before comparing.
                                if (discoveryResponse.Command0.ConfigChangeCounter != null)
                                {
                                    hartIPDevice.Data_.CustomValues_.Add(new HartIPCustomValue(
                                        "ConfigChangeCounter", "Configuration change counter", ProtocolNameShort, discoveryResponse.Command0.ConfigChangeCounter.Value));
                                }

                                hartIPDevice.Data_.CustomValues_.Add(new HartIPCustomValue(
                                    "FieldDeviceStatus", "Field device status", ProtocolNameShort, discoveryResponse.FieldDeviceStatus));
                                
                                if (discoveryResponse.Command0.ExtendedFieldDeviceStatus != null)
                                {
                                    hartIPDevice.Data_.CustomValues_.Add(new HartIPCustomValue(
                                        "ExtFieldDeviceStatus", "Extended field device status", ProtocolNameShort, discoveryResponse.Command0.ExtendedFieldDeviceStatus.Value));
                                }

                                // The device is listed before DeviceFound is raised, and
                                // DeviceDataChanged follows, so a handler that subscribes during
                                // DeviceFound still receives the first data event.
                                hartIPDevice.Tag = new object();
                                hartIpDevices.Add(hartIPDevice);
                                OnDeviceFound(new LorvonorDeviceEventArgs(hartIPDevice));
                                hartIPDevice.OnDeviceDataChanged(EventArgs.Empty);
                            }
                        }
                    }
                }

                // Remove or set not ready all devices with no answer
                for (int i = hartIpDevices.Count - 1; i >= 0; i--)
                {
                    HartIPDevice hartIPDevice = hartIpDevices[i];

                    if (hartIPDevice.Tag == null)
                    {
                        if ((options & LorvonorProtocolOptions.OnlyReadyDevices) > 0)
                        {
                            hartIpDevices.RemoveAt(i);
                            OnDeviceLost(new LorvonorDeviceEventArgs(hartIPDevice));
                        }
                        else if (hartIPDevice.State != LorvonorDeviceState.NotReady)
                        {
                            hartIPDevice.State = LorvonorDeviceState.NotReady;
                            hartIPDevice.OnDataChanged(EventArgs.Empty);
                        }
                    }
                }

                // Raised on every scan, including empty ones, after all device events of that
                // scan.
                OnScanCompleted(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Also used as the name of the discovery thread.
        /// </summary>
        public override string ToString()
        {
            return ProtocolNameShort;
        }

        #endregion
    }

    public partial class HartIPDevice : ILorvonorDevice
    {
        #region Public Properties
		
        /// <summary>
        /// Identifier used to match discovery responses to this device.
        /// </summary>
        public HartLongAddress UniqueIdentifier { get; set; }

        public ushort ManufacturerID { get; set; }

        #endregion

        /// <summary>
        /// Internal, so devices are only created inside this assembly; Data_ exists from
        /// construction, which the protocol relies on when filling it.
        /// </summary>
        internal HartIPDevice()
		{
            SubnetId = null;
            Data_ = new HartIPDeviceData();
        }

        /// <summary>
        /// These devices need no authentication, and Authenticate below refuses with
        /// NotSupportedException.
        /// </summary>
        public virtual LorvonorAuthentication Authentication
        {
            get { return LorvonorAuthentication.None; }
        }

        public LORVINOR.FT.Net.IPAddress IPAddress { get; set; }

        public string Subnet { get; set; }

        public object SubnetId { get; set; }

        public LorvonorDeviceState State { get; set; }

        /// <summary>
        /// Used by HartIPProtocol as its per-scan answered marker and overwritten on each scan, so
        /// any other value placed here does not last.
        /// </summary>
        public object Tag { get; set; }

        public HartIPDeviceData Data_ { get; private set; }

        public ILorvonorData Data
        {
            get { return Data_; }
        }

        public virtual void Authenticate(string actionId, LorvonorDeviceAuthenticateCompletedCallback authenticateCompletedCallback = null)
        {
            throw new NotSupportedException("Authentication is not supported for this device!");
        }

        /// <summary>
        /// Has no effect; the data of these devices changes only when a discovery scan reports it.
        /// </summary>
        public void RefreshData(string actionId)
        {
        }

        /// <summary>
        /// Raised when the Ready or NotReady state changes.
        /// </summary>
        public event EventHandler DataChanged;

        /// <summary>
        /// Raised for a new device and whenever a scan finds changed address, tag or status data.
        /// </summary>
        public event EventHandler DeviceDataChanged;

        /// <summary>
        /// Raised when a scan finds the device unchanged.
        /// </summary>
        public event EventHandler DeviceDataUpdated;

        protected internal virtual void OnDataChanged(EventArgs e)
        {
            if (DataChanged != null)
            {
                DataChanged(this, e);
            }
        }

        protected internal virtual void OnDeviceDataChanged(EventArgs e)
        {
            if (DeviceDataChanged != null)
            {
                DeviceDataChanged(this, e);
            }
        }

        protected internal virtual void OnDeviceDataUpdated(EventArgs e)
        {
            if (DeviceDataUpdated != null)
            {
                DeviceDataUpdated(this, e);
            }
        }
    }
}
