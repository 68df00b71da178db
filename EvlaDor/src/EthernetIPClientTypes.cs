/*
 * Holds the numeric wire values used by the EtherNet/IP code: encapsulation command codes,
 * encapsulation status codes, the device status word and the device state byte, plus a few fixed
 * sizes and timings.
 */
using System;

namespace EvlaDor
{
	public enum EncapsulationCommand : ushort
	{
		Nop = 0x0000,
		ListServices = 0x0004,
		ListIdentity = 0x0063,
		ListInterfaces = 0x0064,
		RegisterSession = 0x0065,
		UnregisterSession = 0x0066,
		SendRRData = 0x006F,
		SendUnitData = 0x0070
	}

	public enum EncapsulationStatus : uint
	{
		Success = 0x00000000,
		InvalidOrUnsupportedEncapsulationCommand = 0x00000001,
		InsufficientMemoryResources = 0x00000002,
		MalformedPayload = 0x00000003,
		InvalidSessionHandle = 0x00000064,
		InvalidLength = 0x00000065,
		UnsupportedEncapsulationProtocolVersion = 0x00000069,
		ServiceNotAllowedOnPort = 0x0000006A
	}

	public static class EthernetIPConsts
	{
		/// <summary>
		/// The value the client's Port property returns for its connections.
		/// </summary>
		public const int DefaultServerPort = 44818;
		/// <summary>
		/// Given in milliseconds, so 10000 means ten seconds.
		/// </summary>
		public const int ListIdentityIntervalMs = 10000;
		public const int EncapsulationHeaderContextSize = 8;
	}

	/// <summary>
	/// A Flags enum, so bits combine: a status word of 0x0005 reads as Owned | Configured.
	/// </summary>
	[Flags]
	public enum DeviceStatus : ushort
	{
		None = 0x0000,
		Owned = 0x0001,
		Reserved1 = 0x0002,
		Configured = 0x0004,
		Reserved3 = 0x0008,
		ExtendedDeviceStatus_1 = 0x0010,
		ExtendedDeviceStatus_2 = 0x0020,
		ExtendedDeviceStatus_3 = 0x0040,
		ExtendedDeviceStatus_4 = 0x0080,
		MinorRecoverableFault = 0x0100,
		MinorUnrecoverableFault = 0x0200,
		MajorRecoverableFault = 0x0400,
		MajorUnrecoverableFault = 0x0800,
		ExtendedDeviceStatus2_1 = 0x1000,
		ExtendedDeviceStatus2_2 = 0x2000,
		ExtendedDeviceStatus2_3 = 0x4000,
		ExtendedDeviceStatus2_4 = 0x8000
	}

	/// <summary>
	/// Stored in one byte; 0xff stands apart from the ordered 0 to 5 range.
	/// </summary>
	public enum DeviceState : byte
	{
		Nonexistent = 0x00,
		DeviceSelfTesting = 0x01,
		Standby = 0x02,
		Operational = 0x03,
		MajorRecoverableFault = 0x04,
		MajorUnrecoverableFault = 0x05,
		NotImplemented = 0xff
	}
}
