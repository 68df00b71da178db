/*
 * Presents one Ethernet interface for a HART-IP device that always reports the interface and link
 * as up, while speed, duplex, auto-negotiation and MAC address are given as zero, false, none or
 * empty. Its only real content is the IP configuration created with it, which code in this
 * assembly changes through IpConfiguration_ and which IpConfigurations returns as the single
 * entry.
 */
namespace DorsaNor
{
	public class HartIPEthernetInterface : LorvonorCore.ILorvonorEthernetInterface
	{
        private HartIPIpConfiguration ipConfiguration = new HartIPIpConfiguration();

		/// <summary>
		/// Internal so that only this assembly creates interfaces, as HartIPDeviceData does for its
		/// one interface.
		/// </summary>
		internal HartIPEthernetInterface() {}
        public HartIPIpConfiguration IpConfiguration_ { get { return ipConfiguration; } }

        public LorvonorCore.LorvonorEthernetCapabilities EthernetCapabilities      { get { return LorvonorCore.LorvonorEthernetCapabilities.None; } }
		public bool											    InterfaceUp		    { get { return true; } }
		public bool?											LinkUp			    { get { return true; } }
		public string											Description	        { get { return null; } }
		public LORVINOR.FT.Net.MacAddress							    MacAddress		    { get { return LORVINOR.FT.Net.MacAddress.EmptyMACAddress; } }
		public uint											    Speed			    { get { return 0; } }
		public uint[]											SpeedsSupported     { get { return new uint[] {}; } }
		public uint											    SpeedAct		    { get { return 0; } }
		public bool											    FullDuplex		    { get { return false; } }
		public bool											    FullDuplexAct	    { get { return false; } }
		public bool											    AutoNegEnabled      { get { return false; } }
		public LorvonorCore.LorvonorAutoNegState                      AutoNegState        { get { return LorvonorCore.LorvonorAutoNegState.None; } }
        public LorvonorCore.ILorvonorIpConfiguration[] IpConfigurations               { get { return new LorvonorCore.ILorvonorIpConfiguration[] { ipConfiguration }; } }
	}
};
