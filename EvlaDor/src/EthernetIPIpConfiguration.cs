/*
 * Reports one IP configuration in which only the current address is settable. Address mirrors
 * AddressAct, the subnet mask, gateway and last conflict address are the empty IPv4 address, and
 * DHCP and address conflict detection are off.
 */
using LORVINOR.FT.Net;
using LorvonorCore;

namespace EvlaDor
{
	public class EthernetIPIpConfiguration : ILorvonorIpConfiguration
	{
		internal EthernetIPIpConfiguration()
		{

		}

		public LorvonorIpConfigCapabilities IpConfigCapabilities { get { return LorvonorIpConfigCapabilities.None; } }
		public LorvonorIpAddressSource AddressSource { get { return LorvonorIpAddressSource.None; } }
		public bool Dhcp { get { return false; } }
		public bool DhcpAct { get { return false; } }
		/// <summary>
		/// Returns whatever was last assigned to AddressAct, so both read the same value.
		/// </summary>
		public IPAddress Address { get { return AddressAct; } }
		public IPAddress AddressAct { get; set; }
		public IPAddress SubnetMask { get { return SubnetMaskAct; } } 
		public IPAddress SubnetMaskAct { get { return IPAddress.EmptyIPv4Address; } }
		public IPAddress DefaultGateway { get { return DefaultGatewayAct; } }
		public IPAddress DefaultGatewayAct { get { return IPAddress.EmptyIPv4Address; } }

		public bool AcdEnabled { get { return false; } }
		public LorvonorAcdState AcdState { get { return LorvonorAcdState.NotSupported; } }
		public IPAddress AcdLastConflict { get { return IPAddress.EmptyIPv4Address; } }
	}
}
