using System;

namespace LorvonorCore
{
	// Address = ManualIpConfigSupported; Dhcp, DhcpCfg = DhcpSupported; DhcpConf = DhcpWritable; Acd, AcdCfg = AcdSupported.
	/// <summary>
	/// Flags: each Writable bit only has meaning together with its Supported bit.
	/// </summary>
	[Flags]
	public enum LorvonorIpConfigCapabilities
	{
		None = 0,
		ManualIpConfigSupported = 1 << 0,
		ManualIpConfigWritableInAuto = 1 << 1,
		DhcpSupported = 1 << 2,
		DhcpWritable = 1 << 3,
		AcdSupported = 1 << 4,
		AcdWritable = 1 << 5,

		Address = ManualIpConfigSupported,
		Dhcp = DhcpSupported,
		DhcpCfg = DhcpSupported,
		DhcpConf = DhcpWritable,
		Acd = AcdSupported,
		AcdCfg = AcdSupported
	}
}
