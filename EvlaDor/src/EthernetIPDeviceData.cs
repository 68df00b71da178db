/*
 * Supplies the framework's data view of a device. Identity strings such as manufacturer, product
 * type, revision and serial number are settable, and the object owns one Ethernet interface and a
 * list of custom values. Almost every other capability reports none, empty or not supported, and
 * only GenericCapabilities.VendorId is advertised.
 */
using LORVINOR.FT.Net;
using LorvonorCore;

namespace EvlaDor
{
	public class EthernetIPDeviceData : ILorvonorData
	{
		/// <summary>
		/// Created with the data object and kept for its lifetime, so EthernetInterface_ and
		/// EthernetInterfaces refer to the same instance.
		/// </summary>
		EthernetIPEthernetInterface ethernetInterface = new EthernetIPEthernetInterface();
		EthernetIPCustomValuesCollection customValues = new EthernetIPCustomValuesCollection();

		internal EthernetIPDeviceData()
		{
		}

		public EthernetIPEthernetInterface EthernetInterface_ { get { return ethernetInterface; } }
		internal EthernetIPCustomValuesCollection CustomValues_ { get { return customValues; } }

		public LorvonorGenericCapabilities GenericCapabilities { get { return LorvonorGenericCapabilities.VendorId; } }

		public bool ConfigChangePending { get { return false; } }
		public string ProductSoftwareNo { get { return ""; } } 
		public string Manufacturer { get; set; }
		public string ProductType { get; set; }
		public string SoftwareRevision { get; set; }
		public string SerialNo { get; set; }
		public string Tag { get; set; }

		public ILorvonorDeviceParamter<LorvonorNE107Status> Ne107Status { get { return LorvonorDeviceParamter<LorvonorNE107Status>.NotSupported; } }
		public ILorvonorDeviceParamter<bool> IoConnectionActive { get { return LorvonorDeviceParamter<bool>.NotSupported; } }
		public ILorvonorDeviceParamter<string> IoConnectionDetails { get { return LorvonorDeviceParamter<string>.NotSupported; } }

		/// <summary>
		/// A new array is built on each call, but it wraps the one interface held above.
		/// </summary>
		public ILorvonorEthernetInterface[] EthernetInterfaces { get { return new ILorvonorEthernetInterface[] { ethernetInterface }; } }

		public LorvonorIpCapabilities IpCapabilities { get { return LorvonorIpCapabilities.None; } }
		public IPAddress NameServer1 { get { return IPAddress.EmptyIPv4Address; } }
		public IPAddress NameServer1Act { get { return IPAddress.EmptyIPv4Address; } }
		public IPAddress NameServer2 { get { return IPAddress.EmptyIPv4Address; } }
		public IPAddress NameServer2Act { get { return IPAddress.EmptyIPv4Address; } }
		public string DefaultDomain { get { return ""; } }
		public string DefaultDomainAct { get { return ""; } }
		public string Hostname { get { return ""; } }
		public string HostnameAct { get { return ""; } }

		public LorvonorFirmwareUpdateCapabilities FirmwareUpdateCapabilities { get { return LorvonorFirmwareUpdateCapabilities.None; } }
		public string FwUpdateWebInterfaceUrl { get { return ""; } }

		public LorvonorLogCapabilities LogCapabilities { get { return LorvonorLogCapabilities.None; } }
		public uint LogCount { get { return 0; } }
		public string[] LogNames { get { return new string[0]; } }

		/// <summary>
		/// Each call builds a new CustomValuesCollection around the internal list rather than
		/// handing out the list itself.
		/// </summary>
		public CustomValuesCollection CustomValues { get { return new CustomValuesCollection(this.customValues); } }
	}
}
