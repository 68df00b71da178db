/*
 * Exposes one HART-IP device through the LorvonorCore data interface. Identity strings are
 * settable properties, one Ethernet interface and one custom values list are created with the
 * object, and nearly every other capability reports none, empty or not supported. The internal
 * constructor limits creation to this assembly. Code there changes the live interface through
 * EthernetInterface_ and the live custom values through CustomValues_, while the interface members
 * return new arrays or collections built around them.
 */
namespace DorsaNor
{
    public class HartIPDeviceData : LorvonorCore.ILorvonorData
    {
        /// <summary>
        /// Created once per device and never replaced, so every array returned by
        /// EthernetInterfaces holds this same instance.
        /// </summary>
        private HartIPEthernetInterface ethernetInterface = new HartIPEthernetInterface();
        /// <summary>
        /// Changed through CustomValues_; the public CustomValues property builds a new collection
        /// from it on each read.
        /// </summary>
        private HartIPCustomValuesCollection customValues = new HartIPCustomValuesCollection();

        internal HartIPDeviceData()
        {
        }

        public HartIPEthernetInterface EthernetInterface_ { get { return ethernetInterface; } }
        internal HartIPCustomValuesCollection CustomValues_ { get { return customValues; } }
        public LorvonorCore.LorvonorGenericCapabilities GenericCapabilities
        {
            // Reports HasCustomValues as the capability, which matches the custom values list this
            // class keeps.
            get { return LorvonorCore.LorvonorGenericCapabilities.HasCustomValues; }
        }

        public bool ConfigChangePending
        {
            get { return false; }
        }

        public string ProductSoftwareNo
        {
            get { return ""; }
        }

		/// <summary>
		/// These identity properties start as null, and nothing in this class sets them, so they
		/// hold whatever the owning code assigns.
		/// </summary>
		public string Manufacturer { get; set; }
		public string ProductType { get; set; }
        public string SoftwareRevision { get; set; }        
        public string SerialNo { get; set; }
        public string Tag { get; set; }

        /// <summary>
        /// These three parameters return the NotSupported value for their type instead of device
        /// data.
        /// </summary>
        public LorvonorCore.ILorvonorDeviceParamter<LorvonorCore.LorvonorNE107Status> Ne107Status
        {
            get { return LorvonorCore.LorvonorDeviceParamter<LorvonorCore.LorvonorNE107Status>.NotSupported; }
        }

        public LorvonorCore.ILorvonorDeviceParamter<bool> IoConnectionActive
        {
            get { return LorvonorCore.LorvonorDeviceParamter<bool>.NotSupported; }
        }

        public LorvonorCore.ILorvonorDeviceParamter<string> IoConnectionDetails
        {
            get { return LorvonorCore.LorvonorDeviceParamter<string>.NotSupported; }
        }

        public LorvonorCore.ILorvonorEthernetInterface[] EthernetInterfaces
        {
            // Builds a new one-element array on every read, so a caller that changes the array it
            // received does not affect this device.
            get { return new LorvonorCore.ILorvonorEthernetInterface[] { ethernetInterface}; }
        }

		public LorvonorCore.LorvonorIpCapabilities IpCapabilities
		{
			get { return LorvonorCore.LorvonorIpCapabilities.None; }
		}

        /// <summary>
        /// Name servers, domain and hostname are not reported: the addresses read as the empty IPv4
        /// address and the strings as empty.
        /// </summary>
        public LORVINOR.FT.Net.IPAddress NameServer1					{ get { return LORVINOR.FT.Net.IPAddress.EmptyIPv4Address; } }
        public LORVINOR.FT.Net.IPAddress NameServer1Act				{ get { return LORVINOR.FT.Net.IPAddress.EmptyIPv4Address; } }
        public LORVINOR.FT.Net.IPAddress NameServer2					{ get { return LORVINOR.FT.Net.IPAddress.EmptyIPv4Address; } }
        public LORVINOR.FT.Net.IPAddress NameServer2Act				{ get { return LORVINOR.FT.Net.IPAddress.EmptyIPv4Address; } }
        public string DefaultDomain								{ get { return ""; } }
        public string DefaultDomainAct							{ get { return ""; } }
        public string Hostname									{ get { return ""; } }
        public string HostnameAct								{ get { return ""; } }
        public LorvonorCore.LorvonorFirmwareUpdateCapabilities FirmwareUpdateCapabilities { get { return LorvonorCore.LorvonorFirmwareUpdateCapabilities.None; } }
        public string FwUpdateWebInterfaceUrl                   { get { return ""; } }
        public LorvonorCore.LorvonorLogCapabilities LogCapabilities   { get { return LorvonorCore.LorvonorLogCapabilities.None; } }
        public uint LogCount                                    { get { return 0; } }
        public string[] LogNames                                { get { return new string[0]; } }
        /// <summary>
        /// Builds a new CustomValuesCollection from the internal list each time it is read, so
        /// repeated reads give separate objects.
        /// </summary>
        public LorvonorCore.CustomValuesCollection CustomValues    { get { return new LorvonorCore.CustomValuesCollection(customValues); } }
    }
};
