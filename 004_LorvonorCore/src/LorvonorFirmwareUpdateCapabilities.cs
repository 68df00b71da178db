using System;

namespace LorvonorCore
{
	/// <summary>
	/// Flags: a device may support both update methods.
	/// </summary>
	[Flags]
	public enum LorvonorFirmwareUpdateCapabilities
	{
		None = 0,
		File = 1 << 0,
		WebInterface = 1 << 1
	}
}
