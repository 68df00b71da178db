/*
 * Describes the single Ethernet interface of a device with fixed answers: it is up with link, and
 * it has no MAC, speed, duplex or auto-negotiation data. Its one IP configuration is created with
 * it and returned both through IpConfiguration_ and, wrapped in a fresh one-element array, through
 * IpConfigurations.
 */
using LORVINOR.FT.Net;
using LorvonorCore;

namespace EvlaDor
{
	public class EthernetIPEthernetInterface : ILorvonorEthernetInterface
	{
		EthernetIPIpConfiguration ipConfiguration = new EthernetIPIpConfiguration();

		internal EthernetIPEthernetInterface()
		{
		}

		public EthernetIPIpConfiguration IpConfiguration_ { get { return ipConfiguration; } }

		public LorvonorEthernetCapabilities EthernetCapabilities { get { return LorvonorEthernetCapabilities.None; } }
		public bool InterfaceUp { get { return true; } }
		/// <summary>
		/// The type is nullable, but this class answers true rather than unknown.
		/// </summary>
		public bool? LinkUp { get { return true; } }
		public string Description { get { return null; } }
		public MacAddress MacAddress { get { return MacAddress.EmptyMACAddress; } }
		public uint Speed { get { return 0; } }
		public uint[] SpeedsSupported { get { return new uint[0]; } }
		public uint SpeedAct { get { return 0; } }
		public bool FullDuplex { get { return false; } }
		public bool FullDuplexAct { get { return false; } }
		public bool AutoNegEnabled { get { return false; } }
		public LorvonorAutoNegState AutoNegState { get { return LorvonorAutoNegState.NotSetYet; } }

		#region ILorvonorEthernetInterface Members


		public ILorvonorIpConfiguration[] IpConfigurations { get { return new ILorvonorIpConfiguration[] { ipConfiguration }; } }

		#endregion
	}
}
