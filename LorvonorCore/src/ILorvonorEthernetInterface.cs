/*
 * Read-only view of one Ethernet interface: its capability flags, speed and duplex settings beside
 * their Act counterparts, its auto-negotiation setting and state, and the IP configurations it
 * carries.
 */
using LORVINOR.FT.Net;

namespace LorvonorCore
{
	public interface ILorvonorEthernetInterface
	{
		LorvonorEthernetCapabilities EthernetCapabilities { get; }

		bool InterfaceUp { get; }

		// will be null if unknown...
		bool? LinkUp { get; }

		string Description { get; }
		MacAddress MacAddress { get; }

		uint Speed { get; }
		uint[] SpeedsSupported { get; }

		uint SpeedAct { get;}
		bool FullDuplex { get; }
		bool FullDuplexAct { get; }

		bool AutoNegEnabled { get; }
		LorvonorAutoNegState AutoNegState { get;}

		ILorvonorIpConfiguration[] IpConfigurations { get; }
	}
}
