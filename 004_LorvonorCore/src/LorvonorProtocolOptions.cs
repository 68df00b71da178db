using System;

namespace LorvonorCore
{
	/// <summary>
	/// Flags: both filters can be combined.
	/// </summary>
	[Flags]
	public enum LorvonorProtocolOptions
	{
		None = 0,
		ShowConfiguredDevicesOnly = 1,
		ShowIdentifiedDevicesOnly = 2,
	}
}
