/*
 * Holds the state of an ALROTEC device as three nested objects: one data object owning one
 * Ethernet interface, which owns one IP configuration. Each is created once, and only its contents
 * change, so reads fill them in place. The underscore members write straight into the base
 * classes' fields. Several setters also write a second Act field or derive a further value, so
 * setting through them keeps those values in step.
 */
using System.Collections.Generic;
using LORVINOR.FT.Net;
using LorvonorCore;

namespace LorvonorAlrotecProtocol
{
    #region AlrotecDeviceData

    /// <summary>
    /// The data of an ALROTEC device as its reads fill it; the X_ members are the writable side
    /// of what ILorvonorData reports.
    /// </summary>
    public class AlrotecDeviceData : LorvonorData
    {
        /// <summary>
        /// Created once and kept for the object's life; the constructor makes it the only entry of
        /// ethernetInterfaces, so changes made through EthernetInterface_ show in what the base
        /// reports.
        /// </summary>
        private readonly AlrotecEthernetInterface ethernetInterface = new AlrotecEthernetInterface();
        /// <summary>
        /// Filled in place through CustomValues_; the list itself is never replaced.
        /// </summary>
        private readonly List<ILorvonorCustomValue> customValues = new List<ILorvonorCustomValue>();

        internal AlrotecDeviceData()
        {
            ethernetInterfaces = new ILorvonorEthernetInterface[] { ethernetInterface };
        }

        internal AlrotecEthernetInterface EthernetInterface_ { get { return ethernetInterface; } }

        internal LorvonorGenericCapabilities GenericCapabilities_ { get { return genericCapabilities; } set { genericCapabilities = value; } }
        internal string Manufacturer_ { get { return manufacturer; } set { manufacturer = value; } }
        internal string ProductType_ { get { return productType; } set { productType = value; } }
        internal string SoftwareRevision_ { get { return softwareRevision; } set { softwareRevision = value; } }
        internal string SerialNo_ { get { return serialNo; } set { serialNo = value; } }
        internal string Tag_ { get { return tag; } set { tag = value; } }
        internal LorvonorIpCapabilities IpCapabilities_ { get { return ipCapabilities; } set { ipCapabilities = value; } }
        /// <summary>
        /// This setter and the next three write the value into both the field and its Act
        /// counterpart in one step, so the two agree after a set; setting Hostname_ to "dev1" makes
        /// both hostname and hostnameAct "dev1".
        /// </summary>
        internal IPAddress NameServer1_ { get { return nameServer1; } set { nameServer1 = nameServer1Act = value; } }
        internal IPAddress NameServer2_ { get { return nameServer2; } set { nameServer2 = nameServer2Act = value; } }
        internal string Hostname_ { get { return hostname; } set { hostname = hostnameAct = value; } }
        internal string DefaultDomain_ { get { return defaultDomain; } set { defaultDomain = defaultDomainAct = value; } }
        internal string FwUpdateWebInterfaceUrl_ { get { return fwUpdateWebInterfaceUrl; } set { fwUpdateWebInterfaceUrl = value; } }
        internal LorvonorLogCapabilities LogCapabilities_ { get { return logCapabilities; } set { logCapabilities = value; } }
        /// <summary>
        /// Also sets logCount to the array's length, so three names give logCount 3; the value must
        /// not be null, since its Length is read.
        /// </summary>
        internal string[] LogNames_ { get { return logNames; } set { logNames = value; logCount = (uint)value.Length; } }
        internal List<ILorvonorCustomValue> CustomValues_ { get { return customValues; } }

        /// <summary>
        /// Set by the device from what it reports, and by plug-ins that know better.
        /// </summary>
        public LorvonorFirmwareUpdateCapabilities FirmwareUpdateCapabilitiesFixed_ { get { return firmwareUpdateCapabilities; } set { firmwareUpdateCapabilities = value; } }

        public ILorvonorDeviceParamter<LorvonorNE107Status> NE107Status_ { get { return ne107Status; } set { ne107Status = value; } }
        public ILorvonorDeviceParamter<bool> IoConnectionActive_ { get { return ioConnectionActive; } set { ioConnectionActive = value; } }
        public ILorvonorDeviceParamter<string> IoConnectionDetails_ { get { return ioConnectionDetails; } set { ioConnectionDetails = value; } }

        public override CustomValuesCollection CustomValues
        {
            // An empty list is reported as null rather than an empty collection; otherwise each
            // get builds a new collection over the live list.
            get { return customValues.Count == 0 ? null : new CustomValuesCollection(customValues); }
        }
    }

    #endregion

    #region AlrotecEthernetInterface

    internal class AlrotecEthernetInterface : LorvonorEthernetInterface
    {
        private readonly AlrotecIpConfiguration ipConfiguration = new AlrotecIpConfiguration();

        /// <summary>
        /// The interface is reported up with its link up, is described as "Ethernet", and owns
        /// exactly one IP configuration, the one reached through IpConfiguration_.
        /// </summary>
        internal AlrotecEthernetInterface()
        {
            interfaceUp = true;
            linkUp = true;
            description = "Ethernet";
            ipConfigurations = new ILorvonorIpConfiguration[] { ipConfiguration };
        }

        internal AlrotecIpConfiguration IpConfiguration_ { get { return ipConfiguration; } }
        internal MacAddress MacAddress_ { get { return macAddress; } set { macAddress = value; } }
    }

    #endregion

    #region AlrotecIpConfiguration

    internal class AlrotecIpConfiguration : LorvonorIpConfiguration
    {
        internal LorvonorIpConfigCapabilities IpConfigCapabilities_ { get { return ipConfigCapabilities; } set { ipConfigCapabilities = value; } }

        internal bool Dhcp_
        {
            get { return dhcp; }
            set
            {
                // Besides setting both flags, this derives addressSource: true gives DhcpStable
                // and false gives ManualStable, so the source follows the flag on every set.
                dhcp = dhcpAct = value;
                addressSource = value ? LorvonorIpAddressSource.DhcpStable : LorvonorIpAddressSource.ManualStable;
            }
        }

        /// <summary>
        /// As in AlrotecDeviceData, each of these setters writes both the field and its Act
        /// counterpart.
        /// </summary>
        internal IPAddress Address_ { get { return address; } set { address = addressAct = value; } }
        internal IPAddress SubnetMask_ { get { return subnetMask; } set { subnetMask = subnetMaskAct = value; } }
        internal IPAddress DefaultGateway_ { get { return defaultGateway; } set { defaultGateway = defaultGatewayAct = value; } }
    }

    #endregion
}
