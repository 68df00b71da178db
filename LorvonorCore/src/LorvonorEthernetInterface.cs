/*
 * Abstract read-only view of one Ethernet interface: its capability flags, link and duplex
 * settings, speeds and IP configurations. Derived classes fill the protected fields, and each
 * property returns its field. CreateDiffData in LorvonorConfigData reads EthernetCapabilities,
 * InterfaceUp, AutoNegEnabled, Speed, FullDuplex and IpConfigurations by index. The static
 * HasEditableProperties is the middle step between the device-level and IP-configuration-level
 * checks.
 */
using LORVINOR.FT.Net;

namespace LorvonorCore
{
    /// <summary>
    /// LORVONOR Ethernet interface representation
    /// </summary>
    public abstract class LorvonorEthernetInterface : ILorvonorEthernetInterface
    {
        protected LorvonorEthernetCapabilities ethernetCapabilities;
        protected bool interfaceUp;
        /// <summary>
        /// Nullable, so a derived class can report the link state as unknown (null). By default it
        /// reads false, not null.
        /// </summary>
        protected bool? linkUp = false;
        protected string description;
        protected MacAddress macAddress = MacAddress.EmptyMACAddress;
        protected uint speed;
        protected uint speedAct;
        /// <summary>
        /// Empty by default, so callers get no supported speeds rather than a null array.
        /// </summary>
        protected uint[] speedsSupported = new uint[0];
        protected bool fullDuplex;
        protected bool fullDuplexAct;
        protected bool autoNegEnabled;
        protected LorvonorAutoNegState autoNegState;
        /// <summary>
        /// Empty by default. CreateDiffData indexes this with the config's IP configuration
        /// indexes, so the two must line up.
        /// </summary>
        protected ILorvonorIpConfiguration[] ipConfigurations = new ILorvonorIpConfiguration[0];

        public LorvonorEthernetCapabilities EthernetCapabilities
        {
            get { return ethernetCapabilities; }
        }

        public bool InterfaceUp
        {
            get { return interfaceUp; }
        }

        public bool? LinkUp
        {
            get { return linkUp; }
        }

        public string Description
        {
            get { return description; }
        }

        public MacAddress MacAddress
        {
            get { return macAddress; }
        }

        public uint Speed
        {
            get { return speed; }
        }

        public uint SpeedAct
        {
            get { return speedAct; }
        }

        public uint[] SpeedsSupported
        {
            get { return speedsSupported; }
        }

        public bool FullDuplex
        {
            get { return fullDuplex; }
        }

        public bool FullDuplexAct
        {
            get { return fullDuplexAct; }
        }

        public bool AutoNegEnabled
        {
            get { return autoNegEnabled; }
        }

        public LorvonorAutoNegState AutoNegState
        {
            get { return autoNegState; }
        }

        /// <summary>
        /// Virtual, so a derived class may supply the configurations another way.
        /// HasEditableProperties reads it through the interface type, so an override is honoured
        /// there too.
        /// </summary>
        public virtual ILorvonorIpConfiguration[] IpConfigurations
        {
            get { return ipConfigurations; }
        }


        /// <summary>
        /// Helper to find out whether there are these specific properties required to be shown in an editor that shows the editable properties of the LORVONOR data
        /// </summary>
        public static bool HasEditableProperties(ILorvonorEthernetInterface ethernetInterface)
        {
            // InterfaceCanBeTurnedOff alone makes the interface editable. Ethernet parameters and
            // auto-negotiation each need both their Supported and Writable flags. For example,
            // AutoNegotiationWritable without AutoNegotiationSupported gives false at this step.
            if ((ethernetInterface.EthernetCapabilities & LorvonorEthernetCapabilities.InterfaceCanBeTurnedOff) != 0 || ((ethernetInterface.EthernetCapabilities & LorvonorEthernetCapabilities.EthernetParamsSupported) != 0 && (ethernetInterface.EthernetCapabilities & LorvonorEthernetCapabilities.EthernetParamsWriteable) != 0 || (ethernetInterface.EthernetCapabilities & LorvonorEthernetCapabilities.AutoNegotiationSupported) != 0 && (ethernetInterface.EthernetCapabilities & LorvonorEthernetCapabilities.AutoNegotiationWritable) != 0))
            {
                return true;
            }
            else
            {
                // Falls through to the IP configurations, so an interface whose own settings are
                // all fixed still counts as editable if any configuration is.
                foreach (ILorvonorIpConfiguration ipConfiguration in ethernetInterface.IpConfigurations)
                {
                    if (LorvonorIpConfiguration.HasEditableProperties(ipConfiguration))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
