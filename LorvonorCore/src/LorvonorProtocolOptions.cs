using System;

namespace LorvonorCore
{
	// Each protocol's own options take a bit of their own, so that setting one never switches on another.
	/// <summary>
	/// Flags: both filters can be combined.
	/// </summary>
	[Flags]
	public enum LorvonorProtocolOptions
	{
		None = 0,
		ShowConfiguredDevicesOnly = 1,
		ShowIdentifiedDevicesOnly = 2,
		IgnoreServiceModeDevices = 1 << 2,
		ShowKnownVendorsOnly = 1 << 3,
		KeepLostDevicesInList = 1 << 4,
		OnlySupportedDevices = 1 << 5,
		OnlyReadyDevices = 1 << 6,
		OnlyDiscoverWhenNoDevicesFoundByOtherProtocols = 1 << 7,
		IgnoreUnknownDevices = 1 << 8,
		ShowNoDevices = 1 << 9,
	}
}
