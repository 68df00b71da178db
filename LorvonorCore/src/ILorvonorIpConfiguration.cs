/*
 * One IP configuration of an interface: address source, DHCP, address, mask and gateway each
 * beside its Act counterpart, plus address conflict detection settings, state and last conflict.
 */
using LORVINOR.FT.Net;

namespace LorvonorCore
{
	public interface ILorvonorIpConfiguration
	{
		LorvonorIpConfigCapabilities IpConfigCapabilities { get; }

		LorvonorIpAddressSource AddressSource { get; }

		bool Dhcp { get; }
		bool DhcpAct { get; }

		IPAddress Address { get; }
		IPAddress AddressAct { get; }

		IPAddress SubnetMask { get; }
		IPAddress SubnetMaskAct { get; }

		IPAddress DefaultGateway { get; }
		IPAddress DefaultGatewayAct { get; }

		bool AcdEnabled { get; }
		LorvonorAcdState AcdState { get; }
		IPAddress AcdLastConflict { get; }
	}
}
