/*
 * Contract for one discovery protocol: Start hands it the host and network interface manager, and
 * DeviceFound and DeviceLost report devices as they come and go. ScanCompleted marks when
 * GetDeviceList may be called, and ShutDown ends with ShutDownCompleted.
 */
using LORVINOR.FT.Net;
using LORVINOR.FT.Net.NetworkInterfaceManager;
using System;
using System.Collections.Generic;

namespace LorvonorCore
{
	public delegate void LorvonorDiscoverCompletedCallback(ILorvonorProtocol sender, LorvonorDiscoverResult result);
	public delegate void LorvonorDeviceEventHandler(object sender, LorvonorDeviceEventArgs e);

	public interface ILorvonorProtocol
	{
		string ProtocolName { get; }
		string ProtocolNameShort { get; }

		/// <summary>
		/// Options is a flags set, so filters combine, e.g. ShowConfiguredDevicesOnly |
		/// IgnoreServiceModeDevices = 1 | 4 = 5.
		/// </summary>
		LorvonorProtocolOptions Options { get; set; }

		void Start(ILorvonorFrameApplication frameApplication, NetworkInterfaceManager networkInterfaceManager);

		bool Discover(IPAddress address, LorvonorDiscoverCompletedCallback discoverCompletedCallback);

		bool IsKnown(IPAddress address);

		// it is allowed to call GetDeviceList only after the
		// ScanCompleted event is fired
		IList<ILorvonorDevice> GetDeviceList();

		void ShutDown();

		event LorvonorDeviceEventHandler DeviceFound;
		event LorvonorDeviceEventHandler DeviceLost;
		event EventHandler ScanCompleted;
		event EventHandler ShutDownCompleted;
	}
}
