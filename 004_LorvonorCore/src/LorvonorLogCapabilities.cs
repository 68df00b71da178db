using System;

namespace LorvonorCore
{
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
		DumpToIp = 1 << 1
	}
}
