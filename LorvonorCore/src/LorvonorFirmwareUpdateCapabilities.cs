using System;

namespace LorvonorCore
{
	// NoFirmwareUpdate, Disabled = None; FirmwareUpdateByLorvonor, OfflineViaJson, RemoteUpdateCapable = File;
	// FirmwareUpdateByWebInterface = WebInterface.
	/// <summary>
	/// Flags: a device may support both update methods.
	/// </summary>
	[Flags]
	public enum LorvonorFirmwareUpdateCapabilities
	{
		None = 0,
		File = 1 << 0,
		WebInterface = 1 << 1,

		NoFirmwareUpdate = None,
		Disabled = None,
		FirmwareUpdateByLorvonor = File,
		OfflineViaJson = File,
		RemoteUpdateCapable = File,
		FirmwareUpdateByWebInterface = WebInterface
	}
}
