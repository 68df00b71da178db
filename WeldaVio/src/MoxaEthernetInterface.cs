/*
 * Describes the device's single Ethernet port as read-only. Only the MAC address is settable, and
 * the nested IP configuration is created once and then shared. The link values are fixed: the
 * interface and link always report up, with no speed, duplex or auto-negotiation data.
 */
using LORVINOR.FT.Net;
using LorvonorCore;

namespace WeldaVio
{
	public class MoxaEthernetInterface: ILorvonorEthernetInterface
	{
		internal MoxaEthernetInterface()
		{
		}

		private MoxaIpConfiguration ipConfiguration = new MoxaIpConfiguration();
		public MoxaIpConfiguration IpConfiguration_ { get { return ipConfiguration; } }

		public LorvonorEthernetCapabilities EthernetCapabilities { get { return LorvonorEthernetCapabilities.ReadOnly; } }

		#region InterfaceUp

		public bool InterfaceUp { get { return true; } }

		#endregion

		#region LinkUp

		/// <summary>
		/// Always true rather than null, so the link is shown as up even though no link data is
		/// ever read.
		/// </summary>
		public bool? LinkUp { get { return true; } }

		#endregion

		#region MacAddress

		public MacAddress MacAddress { get; set; }

		#endregion

		#region Description

		public string Description { get { return null; } }

		#endregion

		#region Speed

		public uint Speed { get { return 0; } }

		#endregion

		#region SpeedsSupported

		public uint[] SpeedsSupported { get { return new uint[0]; } }

		#endregion

		#region SpeedAct

		public uint SpeedAct { get { return 0; } }

		#endregion

		#region FullDuplex

		public bool FullDuplex { get { return false; } }

		#endregion

		#region FullDuplexAct

		public bool FullDuplexAct { get { return false; } }

		#endregion

		#region AutoNegEnabled

		public bool AutoNegEnabled { get { return false; } }

		#endregion

		#region AutoNegState

		public LorvonorAutoNegState AutoNegState { get { return LorvonorAutoNegState.Complete; } }

		#endregion

		#region IpConfigurations

		/// <summary>
		/// Builds a new one-element array per call, holding the same configuration object.
		/// </summary>
		public ILorvonorIpConfiguration[] IpConfigurations { get { return new ILorvonorIpConfiguration[] { ipConfiguration }; } }

		#endregion
	}
}
