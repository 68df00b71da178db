/*
 * Describes the IP settings of a HART-IP device, where the device address is the only value that
 * can be set; mask, gateway and conflict address are the empty IPv4 address, and DHCP and ACD
 * report off or none.
 */
using LorvonorCore;
using LORVINOR.FT.Net;

namespace DorsaNor
{
    public class HartIPIpConfiguration : ILorvonorIpConfiguration
	{
		internal HartIPIpConfiguration() { }

		public LorvonorIpConfigCapabilities IpConfigCapabilities   { get { return LorvonorIpConfigCapabilities.None; } }
		public LorvonorIpAddressSource AddressSource               { get { return LorvonorIpAddressSource.None; } }
		public bool Dhcp                                        { get { return false; } }
		public bool DhcpAct                                     { get { return false; } }
		/// <summary>
		/// The configured and actual address are the same value: Address reads AddressAct, so
		/// setting AddressAct changes both.
		/// </summary>
		public IPAddress Address                                { get { return AddressAct; } }
		public IPAddress AddressAct                             { get; set; }
		/// <summary>
		/// SubnetMask and DefaultGateway likewise read their Act counterparts, so the configured
		/// and actual values cannot differ.
		/// </summary>
		public IPAddress SubnetMask                             { get { return SubnetMaskAct; } }
		public IPAddress SubnetMaskAct                          { get { return IPAddress.EmptyIPv4Address; } }
		public IPAddress DefaultGateway                         { get { return DefaultGatewayAct; } }
		public IPAddress DefaultGatewayAct                      { get { return IPAddress.EmptyIPv4Address; } }
		public bool AcdEnabled                                  { get { return false; } }
		public LorvonorAcdState AcdState                           { get { return LorvonorAcdState.None; } }
		public IPAddress AcdLastConflict                        { get { return IPAddress.EmptyIPv4Address; } }
	}
};
