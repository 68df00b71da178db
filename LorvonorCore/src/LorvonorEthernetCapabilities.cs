using System;

namespace LorvonorCore
{
	// ReadOnly = None; NwSpeedCfg, EthernetSpeedDuplex = EthernetParamsSupported; EthernetSpeedDuplexSetup = EthernetParamsWriteable;
	// AutoNegCfg, AutoNegotiation = AutoNegotiationSupported.
	/// <summary>
	/// Flags: the bits are combined, so new values must take unused bits.
	/// </summary>
	[Flags]
	public enum LorvonorEthernetCapabilities
	{
		None = 0,
		InterfaceCanBeTurnedOff = 1 << 0,
		EthernetParamsSupported = 1 << 1,
		EthernetParamsWriteable = 1 << 2,
		EthernetParamsWriteableWhileAutoNeg = 1 << 3,
		AutoNegotiationSupported = 1 << 4,
		AutoNegotiationWritable = 1 << 5,

		ReadOnly = None,
		NwSpeedCfg = EthernetParamsSupported,
		EthernetSpeedDuplex = EthernetParamsSupported,
		EthernetSpeedDuplexSetup = EthernetParamsWriteable,
		AutoNegCfg = AutoNegotiationSupported,
		AutoNegotiation = AutoNegotiationSupported
	}
}
