using LORVINOR.FT.Net;

namespace LorvonorCore
{
	/// <summary>
	/// Read-only snapshot of the data a device reports. Members ending in Act are values read back
	/// from the device. The ones without it are the values written or requested.
	/// </summary>
	public interface ILorvonorData
	{
		//****************************
		// generic device info

		LorvonorGenericCapabilities GenericCapabilities { get; }
		/// <summary>
		/// True while written settings have not yet taken effect on the device.
		/// </summary>
		bool ConfigChangePending { get; }

		string Manufacturer { get; }
		string ProductType { get; }
		string ProductSoftwareNo { get; }
		string SoftwareRevision { get; }
		string SerialNo { get; }

		//****************************

		string Tag { get; }
		ILorvonorDeviceParamter<LorvonorNE107Status> Ne107Status { get; }

		//****************************

		ILorvonorDeviceParamter<bool> IoConnectionActive { get; }
		ILorvonorDeviceParamter<string> IoConnectionDetails { get; }

		//****************************

		ILorvonorEthernetInterface[] EthernetInterfaces { get; }

		//****************************

		LorvonorIpCapabilities IpCapabilities { get; }

		// the name service addresses we have written to the device
		IPAddress NameServer1 { get; }
		// the name service addresses we read from the device
		IPAddress NameServer1Act { get; }

		// the name service addresses we have written to the device
		IPAddress NameServer2 { get; }
		// the name service addresses we read from the device
		IPAddress NameServer2Act { get; }

		// the name service domain we have written to the device
		string DefaultDomain { get; }
		// the name service domain  we read from the device
		string DefaultDomainAct { get; }

		string Hostname { get; }
		string HostnameAct { get; }

		//****************************

		LorvonorFirmwareUpdateCapabilities FirmwareUpdateCapabilities { get; }
		/// <summary>
		/// Used when FirmwareUpdateCapabilities includes WebInterface.
		/// </summary>
		string FwUpdateWebInterfaceUrl { get; }

		//****************************

		LorvonorLogCapabilities LogCapabilities { get; }
		/// <summary>
		/// Together with LogNames this lists the device logs. Both only have meaning when
		/// LogCapabilities is not None.
		/// </summary>
		uint LogCount { get; }
		string[] LogNames { get; }

		//****************************

		CustomValuesCollection CustomValues { get; }
	}
}
