/*
 * Holds the IPv4 settings a device reports. Address, subnet mask and default gateway simply mirror
 * their Act counterparts, so the configured and actual values can never differ. DHCP, ACD and
 * configuration capabilities are fixed to off, default or none.
 */
using LORVINOR.FT.Net;
using LorvonorCore;

namespace WeldaVio
{
	public class MoxaIpConfiguration: ILorvonorIpConfiguration
	{
		internal MoxaIpConfiguration()
		{
			// BootP is the source until other code overwrites it, and the addresses start empty
			// rather than null.
			AddressSource = LorvonorIpAddressSource.BootP;
			AddressAct = IPAddress.EmptyIPv4Address;
			SubnetMaskAct = IPAddress.EmptyIPv4Address;
			DefaultGatewayAct = IPAddress.EmptyIPv4Address;
		}

		/// <summary>
		/// Zero means no configuration capability flags are set.
		/// </summary>
		public LorvonorIpConfigCapabilities IpConfigCapabilities { get { return 0; } }

		#region AddressSource

		public LorvonorIpAddressSource AddressSource { get; set; }

		#endregion

		#region Dhcp

		public bool Dhcp { get { return false; } }

		#endregion

		#region DhcpAct

		public bool DhcpAct { get { return false; } }

		#endregion

		#region Address

		public IPAddress Address { get { return AddressAct; } }

		#endregion

		#region AddressAct

		public IPAddress AddressAct { get; set; }

		#endregion

		#region SubnetMask

		public IPAddress SubnetMask { get { return SubnetMaskAct; } }

		#endregion

		#region SubnetMaskAct

		public IPAddress SubnetMaskAct { get; set; }

		#endregion

		#region DefaultGateway

		public IPAddress DefaultGateway { get { return DefaultGatewayAct; } }

		#endregion

		#region DefaultGatewayAct

		public IPAddress DefaultGatewayAct { get; set; }

		#endregion

		#region AcdEnabled

		public bool AcdEnabled { get { return false; } }

		#endregion

		#region AcdState

		/// <summary>
		/// Returns the default value of the enum, whatever member that is.
		/// </summary>
		public LorvonorAcdState AcdState { get { return default(LorvonorAcdState); } }

		#endregion

		#region AcdLastConflict

		public IPAddress AcdLastConflict { get { return IPAddress.EmptyIPv4Address; } }

		#endregion
	}
}
