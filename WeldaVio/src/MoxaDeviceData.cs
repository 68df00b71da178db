/*
 * Holds what is known about one discovered device, in the shape the core device interface expects.
 * Only the settable properties carry values reported by the device: manufacturer, product type,
 * software revision, serial number, tag, the two actual name servers, and the MAC and addresses
 * reached through EthernetInterface_. Every other member returns a fixed empty, zero, false, null
 * or NotSupported answer. The single Ethernet interface and its IP configuration are created with
 * this object and kept for its whole life.
 */
using LORVINOR.FT.Net;
using LorvonorCore;

namespace WeldaVio
{
	public class MoxaDeviceData: ILorvonorData
	{
		internal MoxaDeviceData()
		{
			// Actual name servers start as the empty IPv4 address rather than null until a reply
			// fills them in.
			NameServer1Act = IPAddress.EmptyIPv4Address;
			NameServer2Act = IPAddress.EmptyIPv4Address;
		}

		private MoxaEthernetInterface ethernetInterface = new MoxaEthernetInterface();
		public MoxaEthernetInterface EthernetInterface_  { get { return ethernetInterface; } }

		/// <summary>
		/// Only product type and software revision are advertised as capabilities, even though
		/// other fields are settable.
		/// </summary>
		public LorvonorGenericCapabilities GenericCapabilities { get { return 0
			| LorvonorGenericCapabilities.ProductType
			| LorvonorGenericCapabilities.SoftwareRevision
			; } }

		public bool ConfigChangePending { get { return false; } }
		public string ProductSoftwareNo { get { return string.Empty; } }

		#region Manufacturer

		public string Manufacturer { get; set; }

		#endregion

		#region ProductType

		public string ProductType { get; set; }

		#endregion

		#region SoftwareRevision

		public string SoftwareRevision { get; set; }

		#endregion

		#region SerialNo

		public string SerialNo { get; set; }

		#endregion

		#region Tag

		public string Tag { get; set; }

		#endregion

		public ILorvonorDeviceParamter<LorvonorNE107Status> Ne107Status { get { return LorvonorDeviceParamter<LorvonorNE107Status>.NotSupported; } }

		public ILorvonorDeviceParamter<bool> IoConnectionActive { get { return LorvonorDeviceParamter<bool>.NotSupported; } }
		public ILorvonorDeviceParamter<string> IoConnectionDetails { get { return LorvonorDeviceParamter<string>.NotSupported; } }

		#region EthernetInterfaces

		/// <summary>
		/// Builds a new one-element array on each call, always around the same interface instance,
		/// so a caller that edits the array doesn't change the device.
		/// </summary>
		public ILorvonorEthernetInterface[] EthernetInterfaces { get { return new ILorvonorEthernetInterface[] { ethernetInterface }; } }

		#endregion

		#region IpCapabilities

		public LorvonorIpCapabilities IpCapabilities { get { return LorvonorIpCapabilities.DeviceCapableOfIpAddrDetect; } }

		#endregion

		#region NameServer1

		/// <summary>
		/// The configured name servers are never known; only the Act values are ever set.
		/// </summary>
		public IPAddress NameServer1 { get { return IPAddress.EmptyIPv4Address; } }

		#endregion

		#region NameServer1Act

		public IPAddress NameServer1Act { get; set; }

		#endregion

		#region NameServer2

		public IPAddress NameServer2 { get { return IPAddress.EmptyIPv4Address; } }

		#endregion

		#region NameServer2Act

		public IPAddress NameServer2Act { get; set; }

		#endregion

		#region DefaultDomain

		public string DefaultDomain { get { return string.Empty; } }

		#endregion

		#region DefaultDomainAct

		public string DefaultDomainAct { get { return string.Empty; } }

		#endregion

		#region Hostname

		public string Hostname { get { return string.Empty; } }

		#endregion

		#region HostnameAct

		public string HostnameAct { get { return string.Empty; } }

		#endregion

		public LorvonorFirmwareUpdateCapabilities FirmwareUpdateCapabilities { get { return LorvonorFirmwareUpdateCapabilities.None; } }
		public string FwUpdateWebInterfaceUrl { get { return string.Empty; } }

		public LorvonorLogCapabilities LogCapabilities { get { return LorvonorLogCapabilities.None; } }
		public uint LogCount { get { return 0; } }
		public string[] LogNames { get { return new string[0]; } }

		public CustomValuesCollection CustomValues { get { return null; } }
	}
}
