/*
 * Abstract read-only view of one IP configuration: capability flags, address source, DHCP,
 * address, subnet mask, gateway and ACD state. Derived classes fill the protected fields, and each
 * property returns its field. LorvonorConfigData.CreateDiffData compares requested DHCP, ACD,
 * address, mask and gateway values against these, gated by IpConfigCapabilities. The static
 * HasEditableProperties is the lowest level of the editability check that the device and interface
 * classes call.
 */
using LORVINOR.FT.Net;

namespace LorvonorCore
{
    /// <summary>
    /// LORVONOR IP configuration
    /// </summary>
    public abstract class LorvonorIpConfiguration : ILorvonorIpConfiguration
    {
        protected LorvonorIpConfigCapabilities ipConfigCapabilities;
        protected LorvonorIpAddressSource addressSource;
        protected bool dhcp;
        protected bool dhcpAct;
        /// <summary>
        /// The address fields default to the empty IPv4 address rather than null. Comparisons such
        /// as the != checks in CreateDiffData then see a real value even when a derived class never
        /// sets one.
        /// </summary>
        protected IPAddress address = IPAddress.EmptyIPv4Address;
        protected IPAddress addressAct = IPAddress.EmptyIPv4Address;
        protected IPAddress subnetMask = IPAddress.EmptyIPv4Address;
        protected IPAddress subnetMaskAct = IPAddress.EmptyIPv4Address;
        protected IPAddress defaultGateway = IPAddress.EmptyIPv4Address;
        protected IPAddress defaultGatewayAct = IPAddress.EmptyIPv4Address;
        protected bool acdEnabled;
        protected LorvonorAcdState acdState;
        protected IPAddress acdLastConflict = IPAddress.EmptyIPv4Address;

        public LorvonorIpConfigCapabilities IpConfigCapabilities
        {
            get { return ipConfigCapabilities; }
        }

        public LorvonorIpAddressSource AddressSource
        {
            get { return addressSource; }
        }

        public bool Dhcp
        {
            get { return dhcp; }
        }

        public bool DhcpAct
        {
            get { return dhcpAct; }
        }

        public IPAddress Address
        {
            get { return address; }
        }

        public IPAddress AddressAct
        {
            get { return addressAct; }
        }

        public IPAddress SubnetMask
        {
            get { return subnetMask; }
        }

        public IPAddress SubnetMaskAct
        {
            get { return subnetMaskAct; }
        }

        public IPAddress DefaultGateway
        {
            get { return defaultGateway; }
        }

        public IPAddress DefaultGatewayAct
        {
            get { return defaultGatewayAct; }
        }

        public bool AcdEnabled
        {
            get { return acdEnabled; }
        }

        public LorvonorAcdState AcdState
        {
            get { return acdState; }
        }

        public IPAddress AcdLastConflict
        {
            get { return acdLastConflict; }
        }


        /// <summary>
        /// Helper to find out whether there are these specific properties required to be shown in an editor that shows the editable properties of the ethernet interface
        /// </summary>
        public static bool HasEditableProperties(ILorvonorIpConfiguration ipConfiguration)
        {
            // ManualIpConfigSupported alone counts, with no writable flag needed; CreateDiffData
            // likewise gates address, mask and gateway on that one flag. DHCP and ACD each need
            // both Supported and Writable. For example, flags holding only DhcpWritable and
            // AcdSupported give false.
            return ((ipConfiguration.IpConfigCapabilities & LorvonorIpConfigCapabilities.ManualIpConfigSupported) != 0 || ((ipConfiguration.IpConfigCapabilities & LorvonorIpConfigCapabilities.DhcpSupported) != 0 && (ipConfiguration.IpConfigCapabilities & LorvonorIpConfigCapabilities.DhcpWritable) != 0 || (ipConfiguration.IpConfigCapabilities & LorvonorIpConfigCapabilities.AcdSupported) != 0 && (ipConfiguration.IpConfigCapabilities & LorvonorIpConfigCapabilities.AcdWritable) != 0));
        }
    }
}
