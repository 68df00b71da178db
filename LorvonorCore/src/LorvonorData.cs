/*
 * Abstract read-only snapshot of a device's general, network, firmware-update and log data. Every
 * value sits in a protected field that only derived classes can assign, and each public property
 * simply returns its field. LorvonorConfigData.CreateDiffData reads GenericCapabilities,
 * IpCapabilities, Tag, NameServer1, NameServer2, DefaultDomain, Hostname and EthernetInterfaces to
 * decide which requested changes still apply. The static HasEditableProperties walks down through
 * LorvonorEthernetInterface.HasEditableProperties and
 * LorvonorIpConfiguration.HasEditableProperties to tell whether anything at any level can be
 * edited.
 */
using LORVINOR.FT.Net;

namespace LorvonorCore
{
    /// <summary>
    /// Base class for LORVONOR general information
    /// </summary>
    public abstract class LorvonorData : ILorvonorData
    {
        /// <summary>
        /// CreateDiffData tests this flag set for TagWritable before it keeps a requested tag
        /// change.
        /// </summary>
        protected LorvonorGenericCapabilities genericCapabilities;
        protected bool configChangePending;
        protected string manufacturer;
        protected string productType;
        protected string productSoftwareNo;
        protected string softwareRevision;
        protected string serialNo;
        protected string tag;
        /// <summary>
        /// These three parameters start as their NotSupported instances, so a derived class that
        /// never assigns them still returns a non-null object.
        /// </summary>
        protected ILorvonorDeviceParamter<LorvonorNE107Status> ne107Status = LorvonorDeviceParamter<LorvonorNE107Status>.NotSupported;
        protected ILorvonorDeviceParamter<bool> ioConnectionActive = LorvonorDeviceParamter<bool>.NotSupported;
        protected ILorvonorDeviceParamter<string> ioConnectionDetails = LorvonorDeviceParamter<string>.NotSupported;
        /// <summary>
        /// Starts as an empty array, so loops over EthernetInterfaces, including the one in
        /// HasEditableProperties, simply do nothing until a derived class assigns interfaces.
        /// </summary>
        protected ILorvonorEthernetInterface[] ethernetInterfaces = new ILorvonorEthernetInterface[0];
        protected LorvonorIpCapabilities ipCapabilities;
        /// <summary>
        /// Each value has a plain field and an "Act" field. CreateDiffData compares requested
        /// config only against the plain ones, such as nameServer1, and never against the Act ones.
        /// </summary>
        protected IPAddress nameServer1 = IPAddress.EmptyIPv4Address;
        protected IPAddress nameServer1Act = IPAddress.EmptyIPv4Address;
        protected IPAddress nameServer2 = IPAddress.EmptyIPv4Address;
        protected IPAddress nameServer2Act = IPAddress.EmptyIPv4Address;
        protected string defaultDomain;
        protected string defaultDomainAct;
        protected string hostname;
        protected string hostnameAct;
        protected LorvonorFirmwareUpdateCapabilities firmwareUpdateCapabilities;
        protected string fwUpdateWebInterfaceUrl;
        protected LorvonorLogCapabilities logCapabilities;
        protected uint logCount;
        protected string[] logNames = new string[0];

        public LorvonorGenericCapabilities GenericCapabilities
        {
            get { return genericCapabilities; }
        }

        public bool ConfigChangePending
        {
            get { return configChangePending; }
        }

        public string Manufacturer
        {
            get { return manufacturer; }
        }

        public string ProductType
        {
            get { return productType; }
        }

        public string ProductSoftwareNo
        {
            get { return productSoftwareNo; }
        }

        public string SoftwareRevision
        {
            get { return softwareRevision; }
        }

        public string SerialNo
        {
            get { return serialNo; }
        }

        public string Tag
        {
            get { return tag; }
        }

        public ILorvonorDeviceParamter<LorvonorNE107Status> Ne107Status
        {
            get { return ne107Status; }
        }

        public ILorvonorDeviceParamter<bool> IoConnectionActive
        {
            get { return ioConnectionActive; }
        }

        public ILorvonorDeviceParamter<string> IoConnectionDetails
        {
            get { return ioConnectionDetails; }
        }

        /// <summary>
        /// Virtual, so a derived class can compute the array instead of using the field.
        /// CreateDiffData indexes it with the config's interface indexes, so its order must match
        /// the config's.
        /// </summary>
        public virtual ILorvonorEthernetInterface[] EthernetInterfaces
        {
            get { return ethernetInterfaces; }
        }

        public LorvonorIpCapabilities IpCapabilities
        {
            get { return ipCapabilities; }
        }

        public IPAddress NameServer1
        {
            get { return nameServer1; }
        }

        public IPAddress NameServer1Act
        {
            get { return nameServer1Act; }
        }

        public IPAddress NameServer2
        {
            get { return nameServer2; }
        }

        public IPAddress NameServer2Act
        {
            get { return nameServer2Act; }
        }

        public string DefaultDomain
        {
            get { return defaultDomain; }
        }

        public string DefaultDomainAct
        {
            get { return defaultDomainAct; }
        }

        public string Hostname
        {
            get { return hostname; }
        }

        public string HostnameAct
        {
            get { return hostnameAct; }
        }

        public LorvonorFirmwareUpdateCapabilities FirmwareUpdateCapabilities
        {
            get { return firmwareUpdateCapabilities; }
        }

        public string FwUpdateWebInterfaceUrl
        {
            get { return fwUpdateWebInterfaceUrl; }
        }

        public LorvonorLogCapabilities LogCapabilities
        {
            get { return logCapabilities; }
        }

        public uint LogCount
        {
            get { return logCount; }
        }

        public string[] LogNames
        {
            get { return logNames; }
        }

        /// <summary>
        /// Returns null here, not an empty collection. Callers must check for null unless a derived
        /// class overrides it with a CustomValuesCollection.
        /// </summary>
        public virtual CustomValuesCollection CustomValues
        {
            get { return null; }
        }


        /// <summary>
        /// Helper to find out whether there are these specific properties getting shown in an editor that shows the editable properties of the LORVONOR data
        /// </summary>
        public static bool HasEditableProperties(ILorvonorData data)
        {
            // && binds tighter than ||, so the test is TagWritable, or DnsSupported with
            // DnsWritable, or HostnameSupported with HostnameWritable. A writable flag without its
            // supported flag does not count: DnsWritable alone gives false at this step.
            if ((data.GenericCapabilities & LorvonorGenericCapabilities.TagWritable) != 0 || ((data.IpCapabilities & LorvonorIpCapabilities.DnsSupported) != 0 && (data.IpCapabilities & LorvonorIpCapabilities.DnsWritable) != 0 || (data.IpCapabilities & LorvonorIpCapabilities.HostnameSupported) != 0 && (data.IpCapabilities & LorvonorIpCapabilities.HostnameWritable) != 0))
            {
                return true;
            }
            else
            {
                // Only reached when no device-level value is editable. It returns on the first
                // interface that has any editable setting, including any of its IP configurations.
                foreach (ILorvonorEthernetInterface ethernetInterface in data.EthernetInterfaces)
                {
                    if (LorvonorEthernetInterface.HasEditableProperties(ethernetInterface))
                    {
                        return true;
                    }
                }
            }
            // Reached when nothing is editable at any level. This also covers a device with no
            // Ethernet interfaces.
            return false;
        }
    }
}
