using System;

namespace LorvonorCore
{
	/// <summary>
	/// Flags: each Writable bit only has meaning together with its Supported bit.
	/// </summary>
	[Flags]
	public enum LorvonorIpCapabilities
	{
		None = 0,
		DnsSupported = 1 << 0,
		DnsWritable = 1 << 1,
		HostnameSupported = 1 << 2,
		HostnameWritable = 1 << 3
	}
}
