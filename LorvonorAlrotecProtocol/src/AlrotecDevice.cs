/*
 * Models one networked device spoken to by the ALROTEC protocol: the interface the device manager
 * drives, and the class that keeps the device's state and data. Start queues the standard tasks:
 * an optional unicast check, one full read and a repeating read. CommThreadCallback takes their
 * results, moves commParams between MAC-addressed broadcast and unicast, and keeps a visible state
 * beside reachableState. User jobs (write, locate, reboot, reset) go to the front of the queue;
 * the log jobs block the caller. ProcessVariables turns answers into data and capability flags,
 * and three events report state and data changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using System.Xml.Serialization;

using LorvonorCore;
using LORVINOR.FT.Communication;
using LORVINOR.FT.Communication.Alrotec;
using LORVINOR.FT.Net;
using LORVINOR.FT.Net.NetworkInterfaceManager;
using IPAddress = LORVINOR.FT.Net.IPAddress;

namespace LorvonorAlrotecProtocol
{
    #region IAlrotecDevice
    /// <summary>
    /// The device manager calls Initialize, then Start, then AnnounceReceived for each later scan
    /// answer from the same MAC address; at the end it calls ShutDown on every device before
    /// WaitDown on each.
    /// </summary>
    public interface IAlrotecDevice : ILorvonorDevice
    {
        AlrotecCommunicationMode CommunicationMode { get; set; }

        /// <summary>
        /// Takes the identification answer as the first data; must run before Start, which reads
        /// the MAC address set here.
        /// </summary>
        void Initialize(AlrotecDeviceIdentificationData identificationData, string baseSubnet);
        
        void Start(LORVINOR.FT.Net.IPAddress ipAddress, AlrotecProxy proxy, AlrotecCommunicationMode communicationMode);

        void AnnounceReceived(LORVINOR.FT.Net.IPAddress ipAddress);

        /// <summary>
        /// A non-null baseSubnet becomes the subnet title as it is; null derives the title from the
        /// network interface of the device's address.
        /// </summary>
        void UpdateSubnetName(string baseSubnet);

        void ShutDown();

        void WaitDown();

        /// <summary>
        /// Null unless the device can relay for others; the manager then scans the devices behind
        /// the returned proxy.
        /// </summary>
        IAlrotecDeviceProxy GetDeviceProxy();
    }
    #endregion


    /// <summary>
    /// BroadcastOnly skips the unicast check, and the first successful read makes the device
    /// Operational instead of leaving it Discovered.
    /// </summary>
    public enum AlrotecCommunicationMode
    {
        Default,
        BroadcastOnly
    }
}

namespace LorvonorAlrotecProtocol
{
    #region class AlrotecDevice

    /// <summary>
    /// An ALROTEC device. It is first reached by a broadcast addressed to its MAC address; a
    /// unicast check then moves it to unicast (UnicastConnection), or, when its address cannot be
    /// reached, leaves it on broadcasts (WrongConfigured). Its data is read once (static) and then
    /// every DevicePollInterval seconds (dynamic); a device that stops answering is NoConnection
    /// until it answers again. Every job runs as a CommTask on the device's communication thread
    /// and reports back on the frame application's thread.
    /// </summary>
    public class AlrotecDevice : AlrotecCommunicationBaseClass, IAlrotecDevice
    {
        #region Nested classes

        /// <summary>Progress of a firmware update.</summary>
        public class FirmwareUpdateProgressCommResult : CommResult
        {
            public FirmwareUpdateProgressCommResult(string step, double percentage)
                : base(ErrorCode.None)
            {
                Step = step;
                Percentage = percentage;
            }

            public string Step { get; private set; }

            public double Percentage { get; private set; }
        }

        /// <summary>The device was found answering at another address.</summary>
        public class IndicateIpChangeCommResult : CommResult
        {
            public IndicateIpChangeCommResult(IPAddress ipAddress)
                : base(ErrorCode.None)
            {
                IpAddress = ipAddress;
            }

            public IPAddress IpAddress { get; private set; }
        }

        /// <summary>Reads the device's data once: what it is, its settings and capabilities.</summary>
        public class CommTaskReadOptimizedStatic : CommTask
        {
            /// <summary>
            /// ToList copies the keys, so later changes to the source sequence do not alter the
            /// request.
            /// </summary>
            public CommTaskReadOptimizedStatic(int userId, AlrotecCommParams commParams, IEnumerable<string> keys)
                : base(userId, commParams, TimeSpan.Zero)
            {
                Keys = keys.ToList();
            }

            /// <summary>All keys go in one request.</summary>
            public List<string> Keys { get; private set; }

            /// <summary>
            /// One get request for all keys; the result, successful or not, goes to the owner's
            /// callback.
            /// </summary>
            protected override void PeformCommTask(AlrotecCommunicationBaseClass owner, AlrotecClient alrotecComm, CommThreadCallbackDelegate commThreadCallback)
            {
                commThreadCallback(this, Send(alrotecComm, CommParams, new List<AlrotecVariable> { new AlrotecVarGetConfigurationKeys(Keys) }));
            }
        }

        /// <summary>Reads the values that change while the device runs, repeatedly; not while it is being configured.</summary>
        public class CommTaskReadOptimizedDynamic : CommTask
        {
            /// <summary>
            /// Repeats every DevicePollInterval seconds (10).
            /// </summary>
            public CommTaskReadOptimizedDynamic(int userId, AlrotecCommParams commParams, IEnumerable<string> keys)
                : base(userId, commParams, TimeSpan.FromSeconds(LorvonorAlrotecConst.DevicePollInterval))
            {
                Keys = keys.ToList();
            }

            public List<string> Keys { get; private set; }

            protected override void PeformCommTask(AlrotecCommunicationBaseClass owner, AlrotecClient alrotecComm, CommThreadCallbackDelegate commThreadCallback)
            {
                // Returns without a callback while isConfiguring is set (as during a reset or
                // reboot), so a skipped run neither updates data nor marks the connection lost.
                if (((AlrotecDevice)owner).isConfiguring)
                    return;
                commThreadCallback(this, Send(alrotecComm, CommParams, new List<AlrotecVariable> { new AlrotecVarGetConfigurationKeys(Keys) }));
            }
        }

        /// <summary>
        /// Asks the device at its own address; until it answers, the check is repeated with a
        /// doubling interval (UnicastCheckIntervalStart to UnicastCheckIntervalMax seconds).
        /// </summary>
        private class CommTaskUnicastCheck : CommTask
        {
            public CommTaskUnicastCheck(AlrotecCommParams unicastParams)
                : base(CommTaskIdUnicastCheck, unicastParams, TimeSpan.FromSeconds(LorvonorAlrotecConst.UnicastCheckIntervalStart)) { }

            protected override void PeformCommTask(AlrotecCommunicationBaseClass owner, AlrotecClient alrotecComm, CommThreadCallbackDelegate commThreadCallback)
            {
                // One key is enough to show that the device answers at its own address.
                CommResult result = Send(alrotecComm, CommParams, new List<AlrotecVariable> { new AlrotecVarGetConfigurationKeys(new[] { AlrotecKeys.Serial }) });
                // Each failure doubles the wait up to the cap: 5, 10, 20, 40, 60, 60 seconds. A
                // success sets zero, the interval the one-shot tasks here are created with; the
                // callback then requeues, which clears this task anyway.
                Interval = result.IsSuccessful ? TimeSpan.Zero
                    : TimeSpan.FromSeconds(Math.Min(Interval.TotalSeconds * 2, LorvonorAlrotecConst.UnicastCheckIntervalMax));
                commThreadCallback(this, result);
            }
        }

        /// <summary>
        /// Writes values (settings or commands); then, for a change of address, a reboot or a
        /// reset, waits for the device to answer again to a broadcast addressed to its MAC
        /// address, which also tells its address. Configuring the proxy device of other devices
        /// holds the proxy exclusively meanwhile.
        /// </summary>
        private class CommTaskWriteAndWait : CommTaskSetValues
        {
            /// <summary>
            /// Seconds before the first check, between checks, and in total from the write; a
            /// timeout of zero means no wait at all.
            /// </summary>
            private readonly int waitStartSec, pollSec, timeoutSec;
            /// <summary>
            /// Set only when the written device is itself the proxy of other devices; null
            /// otherwise.
            /// </summary>
            private readonly AlrotecProxy configuredProxy;

            public CommTaskWriteAndWait(int userId, AlrotecCommParams commParams, AlrotecProxy configuredProxy, int waitStartSec = 0, int pollSec = 0, int timeoutSec = 0)
                : base(userId, commParams, TimeSpan.Zero)
            {
                this.configuredProxy = configuredProxy;
                this.waitStartSec = waitStartSec;
                this.pollSec = pollSec;
                this.timeoutSec = timeoutSec;
            }

            /// <summary>True when the task waits for the device to answer again after the write.</summary>
            public bool Waits { get { return timeoutSec > 0; } }

            /// <summary>True when the device answered again within the wait.</summary>
            public bool Found { get; private set; }

            protected override void PeformCommTask(AlrotecCommunicationBaseClass owner, AlrotecClient alrotecComm, CommThreadCallbackDelegate commThreadCallback)
            {
                // When another session holds the proxy, the job fails at once with
                // ConfigurationAlreadyInProgress and nothing is sent.
                if (configuredProxy != null && !configuredProxy.StartConfigurationSession(owner))
                {
                    commThreadCallback(this, new CommResult(ErrorCode.ConfigurationAlreadyInProgress));
                    return;
                }
                try
                {
                    CommResult result = Send(alrotecComm, CommParams, Variables);
                    // Waits only after a successful write; a failed write is reported at once.
                    if (result.IsSuccessful && Waits)
                        WaitUntilUp(alrotecComm, commThreadCallback);
                    // Comes after any address report from WaitUntilUp, so the owner has already
                    // requeued at the new address when the write result arrives.
                    commThreadCallback(this, result);
                }
                finally
                {
                    // The session ends even if sending or waiting throws, so the proxy is not left
                    // held.
                    if (configuredProxy != null)
                        configuredProxy.EndConfigurationSession(owner);
                }
            }

            private void WaitUntilUp(AlrotecClient alrotecComm, CommThreadCallbackDelegate commThreadCallback)
            {
                // A broadcast addressed to the MAC address reaches the device whatever address it
                // took, through the same proxy.
                var byMac = new AlrotecCommParams(IPAddress.BroadcastIPv4Address, CommParams.MacAddress, CommParams.Proxy, CommParams.IsLocatedInLocalSubnet);
                var identification = new List<AlrotecVariable> { new AlrotecVarGetConfigurationKeys(AlrotecDeviceIdentificationData.DeviceIdentificationKeys) };
                // The deadline counts from before the first sleep, so the initial pause uses up
                // part of the timeout: for a configuration write, 5 s pause, then a try every 5 s
                // until 30 s have passed.
                DateTime end = DateTime.Now.AddSeconds(timeoutSec);
                // A false return from Sleep ends the wait without a report, and Found stays false.
                if (!Sleep(TimeSpan.FromSeconds(waitStartSec)))
                    return;
                do
                {
                    CommResult result = Send(alrotecComm, byMac, identification);
                    if (result.IsSuccessful)
                    {
                        Found = true;
                        // Reports the address the device now answers at; the owner requeues there
                        // only if it differs.
                        commThreadCallback(this, new IndicateIpChangeCommResult(new AlrotecDeviceIdentificationData(result.CommData.Response).IPAddress));
                        return;
                    }
                } while (DateTime.Now < end && Sleep(TimeSpan.FromSeconds(pollSec)));
            }
        }

        #endregion

        #region Constants

        /// <summary>
        /// UserId values that tell CommThreadCallback which task a result belongs to; CommTaskIdLog
        /// has no case there.
        /// </summary>
        private const int CommTaskIdReadStatic = 1;
        private const int CommTaskIdReadDynamic = 2;
        private const int CommTaskIdUnicastCheck = 3;
        private const int CommTaskIdLocate = 4;
        private const int CommTaskIdWrite = 5;
        private const int CommTaskIdRestart = 6;
        private const int CommTaskIdLog = 7;

        /// <summary>
        /// Asked only by the full read, together with DynamicKeys.
        /// </summary>
        private static readonly string[] StaticKeys =
        {
            AlrotecKeys.Device.Manufacturer, AlrotecKeys.Device.ProductType, AlrotecKeys.Device.SoftwareRevision, AlrotecKeys.Device.Capabilities,
            AlrotecKeys.Device.FirmwareUpdateUrl, AlrotecKeys.Serial, AlrotecKeys.Log.Names, AlrotecKeys.Ethernet.MacAddress(),
        };

        /// <summary>
        /// Asked by every repeated read; the full read asks for them too.
        /// </summary>
        private static readonly string[] DynamicKeys =
        {
            AlrotecKeys.Tag, AlrotecKeys.Hostname, AlrotecKeys.IP.AddrIpv4(), AlrotecKeys.IP.NetmaskIpv4(), AlrotecKeys.IP.GatewayIpv4(),
            AlrotecKeys.IP.Dhcp(), AlrotecKeys.Dns.Server(1), AlrotecKeys.Dns.Server(2), AlrotecKeys.Dns.Domain,
        };

        #endregion

        #region Member variables

        /// <summary>
        /// May be null; then every device counts as outside the local subnet, and the subnet title
        /// falls back to the base subnet or "Local".
        /// </summary>
        private readonly NetworkInterfaceManager networkIfManager;
        private readonly AlrotecDeviceData data = new AlrotecDeviceData();
        /// <summary>
        /// The target of every queued task: broadcast to the MAC address until a unicast check
        /// succeeds, then the device's own address.
        /// </summary>
        private AlrotecCommParams commParams = AlrotecCommParams.Empty;
        private AlrotecProxy proxy;
        /// <summary>
        /// The state shown to users; Busy, Locating or NoConnection can cover reachableState for a
        /// while.
        /// </summary>
        private LorvonorDeviceState state = LorvonorDeviceState.Discovered;
        /// <summary>The state to go back to once a job or a lost connection is over.</summary>
        private LorvonorDeviceState reachableState = LorvonorDeviceState.Discovered;
        /// <summary>
        /// Set by Restart and cleared by RestartCommunication; while set, the repeated reads are
        /// skipped.
        /// </summary>
        private bool isConfiguring;
        /// <summary>
        /// Null for the local subnet; the title then comes from the network interface.
        /// </summary>
        private string baseSubnet;
        /// <summary>
        /// The delays of the last 10 answers, guarded by their own lock for
        /// GetAverageResponseDelay.
        /// </summary>
        private readonly List<TimeSpan> responseDelays = new List<TimeSpan>();

        /// <summary>
        /// The repeating locate task, kept so that a later Locate call or a failure can remove it;
        /// null while locating is off.
        /// </summary>
        private CommTask locateTask;
        private LorvonorDeviceLocateCallback locateCallback;
        /// <summary>
        /// Non-null while a write is queued or running; Write refuses a second one.
        /// </summary>
        private LorvonorDeviceWriteCompletedCallback writeCallback;
        /// <summary>
        /// Non-null while a reset or reboot is pending; Restart refuses a second one.
        /// </summary>
        private LorvonorDeviceResetRebootCompletedCallback restartCallback;

        #endregion

        public AlrotecDevice(AlrotecClient alrotecHandler, ILorvonorFrameApplication frameApplication, NetworkInterfaceManager networkIfManager)
            : base(alrotecHandler, frameApplication)
        {
            this.networkIfManager = networkIfManager;
        }

        public override string ToString()
        {
            return string.Format("ALROTEC.{0} [{1} | {2}]", GetType().Name, IPAddress, data.SerialNo);
        }

        #region Properties

        public IPAddress IPAddress { get; private set; }

        public string Subnet { get; private set; }

        public object SubnetId { get; private set; }

        public LorvonorDeviceState State
        {
            get { return state; }
        }

        public virtual LorvonorAuthentication Authentication
        {
            get { return LorvonorAuthentication.NotSupported; }
        }

        public ILorvonorData Data
        {
            get { return data; }
        }

        protected AlrotecDeviceData DataInternal
        {
            get { return data; }
        }

        public AlrotecCommunicationMode CommunicationMode { get; set; }

        protected AlrotecCommParams CommParams
        {
            get { return commParams; }
        }

        /// <summary>
        /// The proxy the device is reached through, or, for a proxy device, the proxy it serves
        /// as; null otherwise.
        /// </summary>
        protected AlrotecProxy Proxy
        {
            get { return proxy ?? ServedProxy; }
        }

        /// <summary>Set when this device is the proxy device of other devices.</summary>
        internal AlrotecProxy ServedProxy { get; set; }

        /// <summary>While set, the device is not polled.</summary>
        protected bool IsConfiguring
        {
            get { return isConfiguring; }
            set { isConfiguring = value; }
        }

        #endregion

        #region IAlrotecDevice

        public void Initialize(AlrotecDeviceIdentificationData identificationData, string baseSubnet)
        {
            this.baseSubnet = baseSubnet;
            IPAddress = identificationData.IPAddress;
            data.Manufacturer_ = identificationData.Manufacturer;
            data.ProductType_ = identificationData.ProductType;
            data.SerialNo_ = identificationData.SerialNumber;
            data.EthernetInterface_.MacAddress_ = identificationData.MacAddress;
            bool dataChanged = false;
            // Fills in the keys the identification answer already carried; the change flag is
            // thrown away and no event is raised here.
            ProcessVariables(identificationData.Variables, ref dataChanged);
        }

        public void Start(IPAddress ipAddress, AlrotecProxy proxy, AlrotecCommunicationMode communicationMode)
        {
            this.proxy = proxy;
            CommunicationMode = communicationMode;
            // Must be set before UpdateSubnetName, which looks up the network interface by this
            // address.
            IPAddress = ipAddress;
            UpdateSubnetName(baseSubnet);
            // Starts by broadcast, so the unicast check decides whether the device moves to
            // unicast.
            StartCommunication(true);
        }

        public void AnnounceReceived(IPAddress ipAddress)
        {
            // A new non-empty address restarts communication by broadcast there; an empty address
            // is ignored.
            if (ipAddress != IPAddress && !ipAddress.IsEmpty)
            {
                ChangeIpAddress(ipAddress);
                RestartCommunication(true);
            }
            else if (state == LorvonorDeviceState.NoConnection)
            {
                // Same address while marked lost: reading right away lets the device recover
                // before the next poll.
                RefreshData(null);
            }
        }

        public void UpdateSubnetName(string baseSubnet)
        {
            this.baseSubnet = baseSubnet;
            // The interface is looked up only when no base subnet is given; proxied and probed
            // devices get a remote subnet title from the manager instead.
            NetworkInterface networkInterface = baseSubnet == null && networkIfManager != null ? networkIfManager.GetRelatedInterface(IPAddress) : null;
            SubnetId = networkInterface == null ? null : networkInterface.Id;
            // Example: with no base subnet and no matching interface, the title is "Local" and
            // SubnetId is null.
            Subnet = baseSubnet ?? (networkInterface == null ? "Local" : networkInterface.GetTitle("Local"));
        }

        /// <summary>
        /// A device that offers to relay (RemoteProxy) can be the proxy of the devices of its
        /// subnet.
        /// </summary>
        public virtual IAlrotecDeviceProxy GetDeviceProxy()
        {
            // Each call makes a new proxy object over this device and its communication manager.
            return (data.GenericCapabilities & LorvonorGenericCapabilities.RemoteProxy) != 0 ? new AlrotecDeviceProxy(this, CommManager) : null;
        }

        #endregion

        #region Communication

        /// <summary>
        /// Starts over: reached by MAC-addressed broadcasts (or kept on unicast), data read again,
        /// polling resumed.
        /// </summary>
        protected virtual void RestartCommunication(bool fallbackToBroadcast)
        {
            // Cleared first, so that the repeated read of the new queue is not skipped.
            isConfiguring = false;
            Requeue(fallbackToBroadcast);
        }

        /// <summary>
        /// Replaces the queued tasks by the standard ones for the current address; by broadcast,
        /// the device is checked for unicast again.
        /// </summary>
        private void Requeue(bool byBroadcast)
        {
            lock (CommQueue)
            {
                // Drops every queued task, including the repeating locate task.
                CommQueue.Clear();
            }
            locateTask = null;
            if (byBroadcast)
                reachableState = LorvonorDeviceState.Discovered;
            SetState(reachableState);
            StartCommunication(byBroadcast);
        }

        private void StartCommunication(bool byBroadcast)
        {
            // Local when the network interface manager maps the address to one of its interfaces.
            bool isLocal = networkIfManager != null && networkIfManager.GetRelatedInterface(IPAddress) != null;
            var unicastParams = new AlrotecCommParams(IPAddress, data.EthernetInterface_.MacAddress, proxy, isLocal);
            // No unicast check when the mode forbids it, when already on unicast, or when the
            // device has no address.
            bool checkUnicast = byBroadcast && CommunicationMode != AlrotecCommunicationMode.BroadcastOnly && !IPAddress.IsEmpty;
            commParams = byBroadcast ? new AlrotecCommParams(IPAddress.BroadcastIPv4Address, data.EthernetInterface_.MacAddress, proxy, isLocal) : unicastParams;

            lock (CommQueue)
            {
                if (checkUnicast)
                    CommQueue.Add(new CommTaskUnicastCheck(unicastParams));
                // Queue order: the unicast check, one full read of static and dynamic keys, then
                // the read that repeats; a successful check requeues both reads at the unicast
                // address.
                CommQueue.Add(new CommTaskReadOptimizedStatic(CommTaskIdReadStatic, commParams, GetReadKeys(StaticKeys.Concat(DynamicKeys))));
                CommQueue.Add(new CommTaskReadOptimizedDynamic(CommTaskIdReadDynamic, commParams, GetReadKeys(DynamicKeys)));
                NewTaskEvent.Set();
            }
            IsActive = true;
        }

        /// <summary>
        /// The keys the device's reads ask for; a device class with values of its own adds
        /// their keys.
        /// </summary>
        protected virtual IEnumerable<string> GetReadKeys(IEnumerable<string> keys)
        {
            // Subclasses extend the list; the base class asks only for the keys it is given.
            return keys;
        }

        /// <summary>
        /// Takes what the device answered into its data.
        /// </summary>
        protected virtual void ProcessVariables(AlrotecVariableList variables, ref bool dataChanged)
        {
            // Each group is read only when its key is in the answer, so a repeated read, which
            // lacks the static keys, leaves static data as it was; the IP and IP-config capability
            // flags are only added here, never cleared.
            AlrotecIpConfiguration ip = data.EthernetInterface_.IpConfiguration_;
            if (variables[AlrotecKeys.Device.Capabilities] != null)
                data.GenericCapabilities_ = (LorvonorGenericCapabilities)ReadAndProcessUint32Value(this, variables, AlrotecKeys.Device.Capabilities, true, (uint)data.GenericCapabilities_, ref dataChanged);
            if (variables[AlrotecKeys.Device.SoftwareRevision] != null)
                data.SoftwareRevision_ = ReadAndProcessStringValue(this, variables, AlrotecKeys.Device.SoftwareRevision, true, data.SoftwareRevision_, ref dataChanged);
            if (variables[AlrotecKeys.Device.FirmwareUpdateUrl] != null)
            {
                data.FwUpdateWebInterfaceUrl_ = ReadStringValue(this, variables, AlrotecKeys.Device.FirmwareUpdateUrl, true);
                // A firmware URL means updates go through the device's web interface.
                data.FirmwareUpdateCapabilitiesFixed_ = LorvonorFirmwareUpdateCapabilities.WebInterface;
            }
            if (variables[AlrotecKeys.Log.Names] != null)
            {
                // Example: "system,,net" gives two names; a non-empty list turns on dump, clear
                // and device log capabilities, an empty one turns them all off.
                data.LogNames_ = ReadStringValue(this, variables, AlrotecKeys.Log.Names, true).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                data.LogCapabilities_ = data.LogNames_.Length > 0 ? LorvonorLogCapabilities.DumpToIp | LorvonorLogCapabilities.ClearLog | LorvonorLogCapabilities.Device : LorvonorLogCapabilities.None;
            }
            if (variables[AlrotecKeys.Tag] != null)
                data.Tag_ = ReadAndProcessStringValue(this, variables, AlrotecKeys.Tag, true, data.Tag_, ref dataChanged);
            if (variables[AlrotecKeys.Hostname] != null)
            {
                data.Hostname_ = ReadAndProcessStringValue(this, variables, AlrotecKeys.Hostname, true, data.Hostname_, ref dataChanged);
                data.IpCapabilities_ |= LorvonorIpCapabilities.HostnameSupported | LorvonorIpCapabilities.HostnameWritable;
            }
            if (variables[AlrotecKeys.Dns.Server(1)] != null)
            {
                // The second server is read only together with the first, as Write also writes
                // both.
                data.NameServer1_ = ReadAndProcessIPAddressValue(this, variables, AlrotecKeys.Dns.Server(1), true, data.NameServer1_, ref dataChanged);
                data.NameServer2_ = ReadAndProcessIPAddressValue(this, variables, AlrotecKeys.Dns.Server(2), true, data.NameServer2_, ref dataChanged);
                data.IpCapabilities_ |= LorvonorIpCapabilities.DnsSupported | LorvonorIpCapabilities.DnsWritable;
            }
            if (variables[AlrotecKeys.Dns.Domain] != null)
                data.DefaultDomain_ = ReadAndProcessStringValue(this, variables, AlrotecKeys.Dns.Domain, true, data.DefaultDomain_, ref dataChanged);
            if (variables[AlrotecKeys.IP.AddrIpv4()] != null)
            {
                // Mask and gateway are read only when the address is in the answer.
                ip.Address_ = ReadAndProcessIPAddressValue(this, variables, AlrotecKeys.IP.AddrIpv4(), true, ip.Address_, ref dataChanged);
                ip.SubnetMask_ = ReadAndProcessIPAddressValue(this, variables, AlrotecKeys.IP.NetmaskIpv4(), true, ip.SubnetMask_, ref dataChanged);
                ip.DefaultGateway_ = ReadAndProcessIPAddressValue(this, variables, AlrotecKeys.IP.GatewayIpv4(), true, ip.DefaultGateway_, ref dataChanged);
                ip.IpConfigCapabilities_ |= LorvonorIpConfigCapabilities.ManualIpConfigSupported;
            }
            if (variables[AlrotecKeys.IP.Dhcp()] != null)
            {
                ip.Dhcp_ = ReadAndProcessBoolValue(this, variables, AlrotecKeys.IP.Dhcp(), true, ip.Dhcp_, ref dataChanged);
                ip.IpConfigCapabilities_ |= LorvonorIpConfigCapabilities.DhcpSupported | LorvonorIpConfigCapabilities.DhcpWritable;
            }
        }

        protected override void CommThreadCallback(CommTask commTask, CommResult result)
        {
            // Address reports from a running write or reset are handled before the UserId switch,
            // since they come from those tasks.
            if (result is IndicateIpChangeCommResult)
            {
                IPAddress newAddress = (result as IndicateIpChangeCommResult).IpAddress;
                // The same or an empty address changes nothing, so a device that comes back at its
                // old address keeps its queue.
                if (newAddress != IPAddress && !newAddress.IsEmpty)
                {
                    ChangeIpAddress(newAddress);
                    Requeue(true);
                    OnDeviceDataChanged(EventArgs.Empty);
                }
                return;
            }

            switch (commTask.UserId)
            {
                case CommTaskIdUnicastCheck:
                    if (result.IsSuccessful)
                    {
                        // The unicast parameters the check was created with.
                        commParams = commTask.CommParams;
                        reachableState = LorvonorDeviceState.UnicastConnection;
                        Requeue(false);
                    }
                    else if (reachableState == LorvonorDeviceState.Discovered)
                        SetReachableState(LorvonorDeviceState.WrongConfigured);
                    break;

                case CommTaskIdReadStatic:
                case CommTaskIdReadDynamic:
                    ProcessReadResult(commTask.UserId == CommTaskIdReadStatic, result);
                    break;

                case CommTaskIdLocate:
                    if (locateCallback != null)
                    {
                        // The callback gets only the first answer; later refreshes are not
                        // reported.
                        locateCallback(this, result.IsSuccessful ? LorvonorLocateResult.Success : LorvonorLocateResult.Error);
                        locateCallback = null;
                    }
                    // A failure of the repeating task switches locating off; a failure of that off
                    // task cannot loop, since locateTask is then null.
                    if (!result.IsSuccessful && commTask == locateTask)
                        Locate(null, false);
                    break;

                case CommTaskIdWrite:
                    var write = (CommTaskWriteAndWait)commTask;
                    // Busy ends before the callback runs, so the callback sees the reachable
                    // state.
                    SetState(reachableState);
                    LorvonorDeviceWriteCompletedCallback writeCompleted = writeCallback;
                    writeCallback = null;
                    if (writeCompleted != null)
                        writeCompleted(this, !result.IsSuccessful ? LorvonorWriteResult.Failed
                            : write.Waits && !write.Found ? LorvonorWriteResult.SuccessfulLostConnection : LorvonorWriteResult.Successful);
                    // Reads everything again to pick up what the device took over.
                    RefreshData(null);
                    break;

                case CommTaskIdRestart:
                    var restart = (CommTaskWriteAndWait)commTask;
                    LorvonorDeviceResetRebootCompletedCallback restartCompleted = restartCallback;
                    restartCallback = null;
                    // Restarts communication by broadcast before the callback, which also clears
                    // isConfiguring so polling resumes.
                    RestartCommunication(true);
                    // Done only when the command succeeded and, where a wait was asked for, the
                    // device answered again.
                    restartCompleted(this, result.IsSuccessful && (!restart.Waits || restart.Found) ? LorvonorResetRebootResult.Done : LorvonorResetRebootResult.Failed);
                    break;
            }
        }

        private void ProcessReadResult(bool isStatic, CommResult result)
        {
            if (!result.IsSuccessful)
            {
                // An unanswered request marks NoConnection; errors that IsApplicationError flags
                // do not.
                if (!result.IsApplicationError && state != LorvonorDeviceState.NoConnection)
                    SetState(LorvonorDeviceState.NoConnection);
                return;
            }

            TimeSpan? delay = result.CommData.Response.Delay;
            if (delay.HasValue)
            {
                lock (responseDelays)
                {
                    responseDelays.Add(delay.Value);
                    // Keeps at most the 10 latest delays; an 11th drops the oldest.
                    if (responseDelays.Count > 10)
                        responseDelays.RemoveAt(0);
                }
            }

            // The first good answer after a loss restores the reachable state.
            if (state == LorvonorDeviceState.NoConnection)
                SetState(reachableState);
            // In BroadcastOnly mode no unicast check runs, so the first good read is what makes
            // the device Operational.
            if (CommunicationMode == AlrotecCommunicationMode.BroadcastOnly && reachableState == LorvonorDeviceState.Discovered)
                SetReachableState(LorvonorDeviceState.Operational);

            // A full read always counts as a change, so listeners get DeviceDataChanged for it
            // even when no value differs.
            bool dataChanged = isStatic;
            ProcessVariables(result.CommData.Response.Frame.Variables, ref dataChanged);
            if (dataChanged)
                OnDeviceDataChanged(EventArgs.Empty);
            else
                OnDeviceDataUpdated(EventArgs.Empty);
        }

        private void ChangeIpAddress(IPAddress ipAddress)
        {
            IPAddress = ipAddress;
            data.EthernetInterface_.IpConfiguration_.Address_ = ipAddress;
            // A broadcast target stays broadcast; only a unicast target moves to the new address.
            commParams = new AlrotecCommParams(commParams.IpAddress.IsBroadcast ? commParams.IpAddress : ipAddress, commParams.MacAddress, proxy, commParams.IsLocatedInLocalSubnet);
            UpdateSubnetName(baseSubnet);
        }

        private void SetState(LorvonorDeviceState newState)
        {
            if (newState != state)
            {
                state = newState;
                OnDataChanged(EventArgs.Empty);
            }
        }

        private void SetReachableState(LorvonorDeviceState newState)
        {
            // The visible state follows only when it was showing the reachable state; Busy or
            // Locating stays until its job ends.
            bool current = state == reachableState;
            reachableState = newState;
            if (current)
                SetState(newState);
        }

        /// <summary>
        /// The average delay of the device's last answers, or TimeSpan.MinValue before the first.
        /// </summary>
        public TimeSpan GetAverageResponseDelay()
        {
            lock (responseDelays)
            {
                // Example: delays of 10 ms and 30 ms give 20 ms; the average of ticks is truncated
                // to a whole tick.
                return responseDelays.Count == 0 ? TimeSpan.MinValue : TimeSpan.FromTicks((long)responseDelays.Average(d => d.Ticks));
            }
        }

        /// <summary>Runs a task on the caller's thread and returns its result.</summary>
        private CommResult RunNow(CommTask commTask)
        {
            // Stays InternalError if the task never reports.
            CommResult result = new CommResult(ErrorCode.InternalError);
            // The lambda stores the task's result, which is read only after this call returns.
            commTask.PeformCommTaskInternal(this, CommManager, null, (task, taskResult) => result = taskResult, FrameApplication);
            return result;
        }

        private void Enqueue(CommTask commTask, bool first = true)
        {
            lock (CommQueue)
            {
                // User jobs go to the front, ahead of the queued reads; first set to false appends
                // instead.
                CommQueue.Insert(first ? 0 : CommQueue.Count, commTask);
                NewTaskEvent.Set();
            }
        }

        #endregion

        #region ILorvonorDevice jobs

        public virtual void Authenticate(string actionId, LorvonorDeviceAuthenticateCompletedCallback authenticateCompletedCallback = null)
        {
            // Always throws here, matching Authentication, which reports NotSupported.
            throw new NotSupportedException("Authentication is not supported for this device!");
        }

        public void RefreshData(string actionId)
        {
            // Front of the queue, at the current target, with the same keys as the first full
            // read.
            Enqueue(new CommTaskReadOptimizedStatic(CommTaskIdReadStatic, commParams, GetReadKeys(StaticKeys.Concat(DynamicKeys))));
        }

        /// <summary>
        /// A manual address must be a unicast address with a mask and, if given, a gateway in its
        /// subnet.
        /// </summary>
        public bool Validate(string actionId, LorvonorConfigData configData, out string validationError)
        {
            validationError = null;
            foreach (LorvonorConfigIpConfiguration ip in configData.EthernetInterfaces.SelectMany(e => e.IpConfigurations))
            {
                // Skipped: configurations without an address, and those set to use DHCP.
                if (!ip.AddressApplicable || (ip.DhcpApplicable && ip.Dhcp))
                    continue;
                // A failed check stores its message and the loop goes on, so any failure makes the
                // result false and the message is the one of the last failing configuration.
                byte[] address = ip.Address.AddressBytes, mask = ip.SubnetMask.AddressBytes, gateway = ip.DefaultGateway.AddressBytes;
                if (ip.Address.IsEmpty || ip.Address.IsBroadcast || address[0] == 127 || address[0] >= 224)
                    validationError = string.Format("{0} is not a valid device address.", ip.Address);
                else if (ip.SubnetMask.IsEmpty || Enumerable.Range(0, 4).All(i => (address[i] & ~mask[i] & 0xFF) == (~mask[i] & 0xFF)))
                    validationError = string.Format("{0} does not fit the subnet mask {1}.", ip.Address, ip.SubnetMask);
                else if (!ip.DefaultGateway.IsEmpty && Enumerable.Range(0, 4).Any(i => (address[i] & mask[i]) != (gateway[i] & mask[i])))
                    validationError = string.Format("The gateway {0} is not in the subnet of {1}.", ip.DefaultGateway, ip.Address);
            }
            return validationError == null;
        }

        /// <summary>
        /// Writes what differs from the device's data; a new address is followed up until the
        /// device answers there (or the wait ends).
        /// </summary>
        public bool Write(string actionId, LorvonorConfigData configData, out bool changesRequireRestart, LorvonorDeviceWriteCompletedCallback writeCompletedCallback)
        {
            // Always false here; no change needs a restart.
            changesRequireRestart = false;
            var diff = (LorvonorConfigData)configData.Clone();
            // The clone keeps only values that differ from the device's current data.
            diff.CreateDiffData(data);
            if (!diff.ContainsApplicableValues())
            {
                if (writeCompletedCallback != null)
                    FrameApplication.BeginInvoke(writeCompletedCallback, new object[] { this, LorvonorWriteResult.NoChanges });
                return true;
            }
            // One write at a time, and none while the device is not answering.
            if (state == LorvonorDeviceState.NoConnection || writeCallback != null)
            {
                if (writeCompletedCallback != null)
                    FrameApplication.BeginInvoke(writeCompletedCallback, new object[] { this, LorvonorWriteResult.StateConflict });
                return false;
            }

            bool addressChanged = false;
            // Built with the wait; below, CopyWithoutWait drops it when the address stays the
            // same.
            var task = new CommTaskWriteAndWait(CommTaskIdWrite, commParams, ServedProxy,
                LorvonorAlrotecConst.SetConfigWaitPollStartSec, LorvonorAlrotecConst.SetConfigWaitUpUnicastSec, LorvonorAlrotecConst.SetConfigWaitUpTimeoutSec);
            if (diff.TagApplicable)
                task.Variables.Add(new AlrotecVarString(AlrotecKeys.Tag, diff.Tag));
            if (diff.HostnameApplicable)
                task.Variables.Add(new AlrotecVarString(AlrotecKeys.Hostname, diff.Hostname));
            if (diff.NameServer1Applicable || diff.NameServer2Applicable)
            {
                // When either server changed, both are written from the full configuration, so the
                // unchanged one keeps its value.
                task.Variables.Add(new AlrotecVarIPAddress(AlrotecKeys.Dns.Server(1), configData.NameServer1));
                task.Variables.Add(new AlrotecVarIPAddress(AlrotecKeys.Dns.Server(2), configData.NameServer2));
            }
            if (diff.DefaultDomainApplicable)
                task.Variables.Add(new AlrotecVarString(AlrotecKeys.Dns.Domain, diff.DefaultDomain));
            if (diff.EthernetInterfaces.Length > 0 && diff.EthernetInterfaces[0].IpConfigurations.Length > 0)
            {
                LorvonorConfigIpConfiguration ip = diff.EthernetInterfaces[0].IpConfigurations[0];
                if (ip.DhcpApplicable)
                    task.Variables.Add(new AlrotecVarBoolean(AlrotecKeys.IP.Dhcp(), ip.Dhcp));
                if (ip.AddressApplicable || ip.SubnetMaskApplicable || ip.DefaultGatewayApplicable)
                {
                    // When any of address, mask or gateway changed, all three are written from the
                    // full configuration, so the device gets a consistent set.
                    LorvonorConfigIpConfiguration all = configData.EthernetInterfaces[0].IpConfigurations[0];
                    task.Variables.Add(new AlrotecVarIPAddress(AlrotecKeys.IP.AddrIpv4(), all.Address));
                    task.Variables.Add(new AlrotecVarIPAddress(AlrotecKeys.IP.NetmaskIpv4(), all.SubnetMask));
                    task.Variables.Add(new AlrotecVarIPAddress(AlrotecKeys.IP.GatewayIpv4(), all.DefaultGateway));
                }
                // A wait is needed when the address differs from the current one or DHCP is
                // switched on, as the device may then answer elsewhere.
                addressChanged = (ip.AddressApplicable && ip.Address != IPAddress) || (ip.DhcpApplicable && ip.Dhcp);
            }
            if (!addressChanged)
                task = CopyWithoutWait(task);

            writeCallback = writeCompletedCallback;
            // Busy until CommThreadCallback handles the write result.
            SetState(LorvonorDeviceState.Busy);
            Enqueue(task);
            return true;
        }

        private CommTaskWriteAndWait CopyWithoutWait(CommTaskWriteAndWait task)
        {
            // Zero wait values make Waits false; the variable objects are shared with the first
            // task.
            var copy = new CommTaskWriteAndWait(task.UserId, task.CommParams, ServedProxy);
            copy.Variables.AddRange(task.Variables);
            return copy;
        }

        /// <summary>
        /// Switched on, the device is told again every LocateRefreshInterval seconds until it is
        /// switched off; the callback gets the first answer.
        /// </summary>
        public void Locate(string actionId, bool locate, LorvonorDeviceLocateCallback locateCompletedCallback = null)
        {
            lock (CommQueue)
            {
                // Removes a queued repeating locate task, so at most one keeps repeating.
                if (locateTask != null)
                    CommQueue.Remove(locateTask);
            }
            // On repeats every LocateRefreshInterval seconds (5); off is sent once.
            var task = new CommTaskSetValues(CommTaskIdLocate, commParams, locate ? TimeSpan.FromSeconds(LorvonorAlrotecConst.LocateRefreshInterval) : TimeSpan.Zero);
            task.Variables.Add(new AlrotecVarBoolean(AlrotecKeys.Command.Locate, locate));
            locateTask = locate ? task : null;
            locateCallback = locateCompletedCallback;
            // The state changes only when it shows Locating or the reachable state, so Busy or
            // NoConnection is kept.
            if (state == LorvonorDeviceState.Locating || state == reachableState)
                SetState(locate ? LorvonorDeviceState.Locating : reachableState);
            Enqueue(task);
        }

        public void Reboot(string actionId, LorvonorDeviceResetRebootCompletedCallback rebootCompletedCallback = null)
        {
            Restart(new AlrotecVarBoolean(AlrotecKeys.Command.Reboot, true), true, rebootCompletedCallback);
        }

        public void ResetToDefaults(string actionId, bool reboot, LorvonorDeviceResetRebootCompletedCallback resetCompletedCallback = null)
        {
            // With reboot false the device is told to reset without rebooting, and no wait
            // follows.
            Restart(new AlrotecVarBoolean(AlrotecKeys.Command.ResetToDefaults, reboot), reboot, resetCompletedCallback);
        }

        private void Restart(AlrotecVariable command, bool waitForRestart, LorvonorDeviceResetRebootCompletedCallback completedCallback)
        {
            // Refused while another reset or reboot is pending or while the device is not
            // answering.
            if (restartCallback != null || state == LorvonorDeviceState.NoConnection)
            {
                if (completedCallback != null)
                    FrameApplication.BeginInvoke(completedCallback, new object[] { this, LorvonorResetRebootResult.StateConflict });
                return;
            }
            var task = waitForRestart
                ? new CommTaskWriteAndWait(CommTaskIdRestart, commParams, ServedProxy, LorvonorAlrotecConst.ResetRebotWaitPollStartSec,
                    LorvonorAlrotecConst.ResetRebotWaitUpUnicastSec, LorvonorAlrotecConst.ResetRebotWaitUpTimeoutSec)
                : new CommTaskWriteAndWait(CommTaskIdRestart, commParams, ServedProxy);
            task.Variables.Add(command);
            // A missing callback becomes an empty one, so CommThreadCallback can call it without a
            // check and the field still marks the job as pending.
            restartCallback = completedCallback ?? ((sender, result) => { });
            // Stops the repeated reads until the result handler restarts communication.
            isConfiguring = true;
            SetState(LorvonorDeviceState.Busy);
            Enqueue(task);
        }

        /// <summary>
        /// Tells the device to stream the log to the address and port; true when it agreed.
        /// </summary>
        public bool DumpLog(string actionId, string logName, IPAddress dumpAddress, ushort dumpPort)
        {
            var task = new CommTaskSetValues(CommTaskIdLog, commParams, TimeSpan.Zero);
            task.Variables.Add(new AlrotecVarString(AlrotecKeys.Command.LogDump, logName));
            task.Variables.Add(new AlrotecVarIPAddress(AlrotecKeys.Command.LogDumpTarget, dumpAddress));
            task.Variables.Add(new AlrotecVarUnsignedInteger(AlrotecKeys.Command.LogDumpPort, dumpPort));
            // Blocks the caller until the exchange ends, successful or not.
            return RunNow(task).IsSuccessful;
        }

        public bool ClearLog(string actionId, string logName)
        {
            var task = new CommTaskSetValues(CommTaskIdLog, commParams, TimeSpan.Zero);
            task.Variables.Add(new AlrotecVarString(AlrotecKeys.Command.LogClear, logName));
            return RunNow(task).IsSuccessful;
        }

        /// <summary>
        /// A generic device is updated through its web interface, not with a file.
        /// </summary>
        public virtual ILorvonorFirmwareFileInfo ValidateFirmwareFile(string actionId, string filename)
        {
            return null;
        }

        public virtual bool UpdateFirmware(string actionId, string filename, ILorvonorFirmwareFileInfo firmwareFileInfo, LorvonorDeviceFirmwareUpdateProgressNotification updateProgressNotification, LorvonorDeviceFirmwareUpdateCompletedCallback updateCompletedCallback)
        {
            return false;
        }

        public virtual void CancelFirmwareUpdate()
        {
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised when the visible state changes.
        /// </summary>
        public event EventHandler DataChanged;

        /// <summary>
        /// Raised when a read changed data, after every full read, and after an address change.
        /// </summary>
        public event EventHandler DeviceDataChanged;

        /// <summary>
        /// Raised after a repeated read that changed nothing.
        /// </summary>
        public event EventHandler DeviceDataUpdated;

        /// <summary>The state or authentication changed.</summary>
        protected void OnDataChanged(EventArgs e)
        {
            if (DataChanged != null)
                DataChanged(this, e);
        }

        protected virtual void OnDeviceDataChanged(EventArgs e)
        {
            if (DeviceDataChanged != null)
                DeviceDataChanged(this, e);
        }

        protected void OnDeviceDataUpdated(EventArgs e)
        {
            if (DeviceDataUpdated != null)
                DeviceDataUpdated(this, e);
        }

        #endregion
    }

    #endregion

    #region class AplFieldDevice2

    /// <summary>An APL field device 2.x; served as any ALROTEC device.</summary>
    public class AplFieldDevice2 : AlrotecDevice
    {
        public AplFieldDevice2(AlrotecClient alrotecHandler, ILorvonorFrameApplication frameApplication, NetworkInterfaceManager networkIfManager)
            : base(alrotecHandler, frameApplication, networkIfManager)
        {
        }
    }

    #endregion
}
