using System;

namespace LorvonorCore
{
	// AddressCfg = DnsSupported; HostnameCfg = HostnameSupported; DeviceCapableOfIpAddrDetect has a bit of its own.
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
		HostnameWritable = 1 << 3,
		DeviceCapableOfIpAddrDetect = 1 << 4,

		AddressCfg = DnsSupported,
		HostnameCfg = HostnameSupported
	}
}
