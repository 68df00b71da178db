using LorvonorCore;

namespace LorvonorAlrotecProtocol
{
    /// <summary>
    /// Delegates shared by the device manager and the protocol that subscribes to its events.
    /// </summary>
    internal delegate void AlrotecDeviceEventHandler(object sender, AlrotecDeviceEventArgs e);

    internal delegate void AlrotecDeviceIdentificationEventHandler(object sender, AlrotecDeviceIdentificationEventArgs e);

    internal delegate void AlrotecDiscoverCompletedCallback(AlrotecDeviceManager sender, LorvonorDiscoverResult result);
}

namespace LorvonorAlrotecProtocol
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using LORVINOR.FT.Communication.Alrotec;
    using LORVINOR.FT.Net;

    #region class AlrotecDeviceManager

    /// <summary>
    /// Finds the ALROTEC devices of one subnet and keeps them: the local one, scanned with a
    /// broadcast every LocalScanInterval seconds, or the device at one address. The devices
    /// behind a proxy device or a gateway it reaches directly are scanned through it
    /// (RemoteScanInterval). Each device that answers for the first time is identified
    /// (DeviceIdentification picks its class), started and added; a known device that answers at
    /// another address is told so. All events come on the frame application's thread; the
    /// constructor only starts the work.
    /// </summary>
    internal class AlrotecDeviceManager : AlrotecCommunicationBaseClass
    {
        private const int CommTaskIdScan = 1;
        private const int CommTaskIdProbe = 2;

        /// <summary>
        /// Asks every device (of the subnet behind the proxy, if there is one) for its
        /// identification. A gateway lists its neighbours with only their addresses; each of them
        /// is asked for its identification through the gateway.
        /// </summary>
        private class CommTaskScan : CommTask
        {
            public CommTaskScan(AlrotecProxy proxy, TimeSpan interval, string subnetName)
                : base(CommTaskIdScan, new AlrotecCommParams(IPAddress.BroadcastIPv4Address, MacAddress.EmptyMACAddress, proxy, proxy == null), interval)
            {
                SubnetName = subnetName;
            }

            /// <summary>The subnet title of the devices found; null for the local subnet.</summary>
            public string SubnetName { get; private set; }

            protected override void PeformCommTask(AlrotecCommunicationBaseClass owner, AlrotecClient alrotecComm, CommThreadCallbackDelegate commThreadCallback)
            {
                var identification = new List<AlrotecVariable> { new AlrotecVarGetConfigurationKeys(AlrotecDeviceIdentificationData.DeviceIdentificationKeys) };
                CommResult result = Send(alrotecComm, CommParams, identification,
                    LorvonorAlrotecConst.DefaultQuickScanRetries, LorvonorAlrotecConst.DefaultQuickScanTimeoutMs, true);
                if (result.IsSuccessful && CommParams.Proxy != null)
                {
                    var responses = result.CommData.Responses;
                    for (int i = 0; i < responses.Count && !Canceled; i++)
                    {
                        if (responses[i].Frame.Header.ProtocolVersion.Major != 0)
                            continue;
                        var neighbour = new AlrotecDeviceIdentificationData(responses[i]);
                        CommResult full = Send(alrotecComm, new AlrotecCommParams(neighbour.IPAddress, neighbour.MacAddress, CommParams.Proxy, false), identification);
                        if (full.IsSuccessful)
                            responses[i] = full.CommData.Response;
                    }
                }
                commThreadCallback(this, result);
            }
        }

        private readonly Dictionary<MacAddress, IAlrotecDevice> devices = new Dictionary<MacAddress, IAlrotecDevice>();
        private readonly List<MacAddress> rejectedDevices = new List<MacAddress>();
        private readonly string baseSubnet;
        private readonly List<AlrotecProxy> servedProxies = new List<AlrotecProxy>();
        private AlrotecDiscoverCompletedCallback discoverCompletedCallback;
        private readonly AlrotecProxy proxy;
        private bool showConfiguredDevicesOnly;

        /// <summary>
        /// Scans the local subnet, or the one behind the proxy.
        /// </summary>
        public AlrotecDeviceManager(AlrotecClient alrotecHandler, ILorvonorFrameApplication frameApplication, AlrotecProxy proxy, bool showConfiguredDevicesOnly)
            : base(alrotecHandler, frameApplication)
        {
            this.proxy = proxy;
            this.showConfiguredDevicesOnly = showConfiguredDevicesOnly;
            StartScan(proxy, LorvonorAlrotecConst.LocalScanInterval, null);
        }

        /// <summary>
        /// Probes one address; the callback comes exactly once. When the device there is a proxy,
        /// the devices behind it are scanned and kept too.
        /// </summary>
        public AlrotecDeviceManager(AlrotecClient alrotecHandler, ILorvonorFrameApplication frameApplication, AlrotecProxy proxy, bool showConfiguredDevicesOnly,
            IPAddress address, AlrotecDiscoverCompletedCallback discoverCompletedCallback)
            : base(alrotecHandler, frameApplication)
        {
            this.proxy = proxy;
            this.showConfiguredDevicesOnly = showConfiguredDevicesOnly;
            this.discoverCompletedCallback = discoverCompletedCallback;
            baseSubnet = string.Format("Remote subnet ({0})", address);
            lock (CommQueue)
            {
                CommQueue.Add(new CommTaskGetValues(CommTaskIdProbe, new AlrotecCommParams(address, MacAddress.EmptyMACAddress, proxy, false), TimeSpan.Zero,
                    AlrotecDeviceIdentificationData.DeviceIdentificationKeys));
            }
            IsActive = true;
        }

        public event AlrotecDeviceIdentificationEventHandler DeviceIdentification;
        public event AlrotecDeviceEventHandler DeviceAdded;
        public event AlrotecDeviceEventHandler DeviceRemoved;
        public event EventHandler ScanCompleted;
        public event EventHandler ShutDownCompleted;

        /// <summary>
        /// Devices without an address are left out (and dropped) while this is set.
        /// </summary>
        public bool ShowConfiguredDevicesOnly
        {
            set
            {
                showConfiguredDevicesOnly = value;
                if (value)
                {
                    foreach (var entry in devices.Where(d => d.Value.IPAddress.IsEmpty).ToList())
                        RemoveDevice(entry.Key);
                }
            }
        }

        /// <summary>
        /// Devices that no class took are identified again on the next scan.
        /// </summary>
        public void ClearRejectedDevices()
        {
            rejectedDevices.Clear();
        }

        public bool Contains(IPAddress ipAddress)
        {
            return devices.Values.Any(d => d.IPAddress == ipAddress);
        }

        public IEnumerable<ILorvonorDevice> GetDeviceList()
        {
            return devices.Values.Cast<ILorvonorDevice>().ToList();
        }

        /// <summary>
        /// Stops scanning and every device, then reports ShutDownCompleted.
        /// </summary>
        public override void ShutDown()
        {
            base.ShutDown();
            foreach (IAlrotecDevice device in devices.Values)
                device.ShutDown();
            foreach (IAlrotecDevice device in devices.Values)
                device.WaitDown();
            foreach (AlrotecProxy servedProxy in servedProxies)
                servedProxy.ShutDown();
            WaitDown();
            if (ShutDownCompleted != null)
                ShutDownCompleted(this, EventArgs.Empty);
        }

        private void StartScan(AlrotecProxy scanProxy, int intervalSeconds, string subnetName)
        {
            lock (CommQueue)
            {
                CommQueue.Add(new CommTaskScan(scanProxy, TimeSpan.FromSeconds(intervalSeconds), subnetName));
                NewTaskEvent.Set();
            }
            IsActive = true;
        }

        protected override void CommThreadCallback(CommTask commTask, CommResult result)
        {
            if (commTask.UserId == CommTaskIdProbe)
            {
                ProcessProbeResult(result);
                return;
            }

            if (result.IsSuccessful)
            {
                var scan = (CommTaskScan)commTask;
                foreach (AlrotecResponseFrame response in result.CommData.Responses)
                    ProcessAnswer(new AlrotecDeviceIdentificationData(response), scan.CommParams.Proxy, scan.SubnetName);
            }
            if (ScanCompleted != null)
                ScanCompleted(this, EventArgs.Empty);
        }

        private void ProcessProbeResult(CommResult result)
        {
            AlrotecDiscoverCompletedCallback callback = discoverCompletedCallback;
            discoverCompletedCallback = null;
            IAlrotecDevice device = result.IsSuccessful ? ProcessAnswer(new AlrotecDeviceIdentificationData(result.CommData.Response), proxy, baseSubnet) : null;
            callback(this, !result.IsSuccessful ? LorvonorDiscoverResult.NoResponse
                : device == null ? LorvonorDiscoverResult.DeviceIdentificationFailed : LorvonorDiscoverResult.Success);
            if (device == null)
                ShutDown();
        }

        /// <summary>
        /// A new device is identified and, if a class takes it, started and added; a known one is
        /// told where it answered. Returns the device, or null.
        /// </summary>
        private IAlrotecDevice ProcessAnswer(AlrotecDeviceIdentificationData identification, AlrotecProxy scanProxy, string subnetName)
        {
            IAlrotecDevice device;
            if (devices.TryGetValue(identification.MacAddress, out device))
            {
                device.AnnounceReceived(identification.IPAddress);
                return device;
            }
            if (identification.MacAddress.IsEmpty || rejectedDevices.Contains(identification.MacAddress) ||
                (showConfiguredDevicesOnly && identification.IPAddress.IsEmpty))
                return null;

            var args = new AlrotecDeviceIdentificationEventArgs(identification);
            if (DeviceIdentification != null)
                DeviceIdentification(this, args);
            device = args.AlrotecDeviceInstance;
            if (device == null)
            {
                rejectedDevices.Add(identification.MacAddress);
                return null;
            }

            device.Initialize(identification, subnetName);
            device.Start(identification.IPAddress, scanProxy, AlrotecCommunicationMode.Default);
            devices.Add(identification.MacAddress, device);
            if (DeviceAdded != null)
                DeviceAdded(this, new AlrotecDeviceEventArgs(device));

            IAlrotecDeviceProxy deviceProxy = scanProxy == null ? device.GetDeviceProxy() : null;
            if (deviceProxy != null)
            {
                var servedProxy = new AlrotecProxy(deviceProxy);
                servedProxies.Add(servedProxy);
                var proxyDevice = device as AlrotecDevice;
                if (proxyDevice != null)
                    proxyDevice.ServedProxy = servedProxy;
                StartScan(servedProxy, LorvonorAlrotecConst.RemoteScanInterval, subnetName ?? string.Format("Remote subnet ({0})", identification.IPAddress));
            }
            return device;
        }

        private void RemoveDevice(MacAddress macAddress)
        {
            IAlrotecDevice device = devices[macAddress];
            devices.Remove(macAddress);
            device.ShutDown();
            if (DeviceRemoved != null)
                DeviceRemoved(this, new AlrotecDeviceEventArgs(device));
        }
    }

    #endregion
}
