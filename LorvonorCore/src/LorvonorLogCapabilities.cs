using System;

namespace LorvonorCore
{
	// Clear = ClearLog; Read = DumpToIp; HasDeviceLog = Device and HasNetworkManagementLog = Application: which logs the device has.
	/// <summary>
	/// Flags. DumpToIp's label key names it ReadLogs.
	/// </summary>
	[Flags]
	public enum LorvonorLogCapabilities
	{
		[EnumEntryLabel("Lorvonor.Values.Caps.Logs.None")]
		None = 0,
		[EnumEntryLabel("Lorvonor.Values.Caps.Logs.ClearLogs")]
		ClearLog = 1 << 0,

		[EnumEntryLabel("Lorvonor.Values.Caps.Logs.ReadLogs")]
		DumpToIp = 1 << 1,

		[EnumEntryLabel("Lorvonor.Values.Caps.Logs.DeviceLog")]
		Device = 1 << 2,

		[EnumEntryLabel("Lorvonor.Values.Caps.Logs.NetworkManagementLog")]
		Application = 1 << 3,

		[EnumEntryLabel("Lorvonor.Values.Caps.Logs.ClearLogs")]
		Clear = ClearLog,
		[EnumEntryLabel("Lorvonor.Values.Caps.Logs.ReadLogs")]
		Read = DumpToIp,
		[EnumEntryLabel("Lorvonor.Values.Caps.Logs.DeviceLog")]
		HasDeviceLog = Device,
		[EnumEntryLabel("Lorvonor.Values.Caps.Logs.NetworkManagementLog")]
		HasNetworkManagementLog = Application
	}
}
