using System;

namespace LorvonorCore
{
	/// <summary>
	/// Flags for the actions a device supports. Each value also has a label resource key. New
	/// values need a new bit and a new key.
	/// </summary>
	[Flags]
	public enum LorvonorGenericCapabilities
	{
		[EnumEntryLabel("Lorvonor.Values.Caps.Generic.None")]
		None = 0,

		[EnumEntryLabel("Lorvonor.Values.Caps.Generic.TagChangeable")]
		TagWritable = 1 << 0,

		[EnumEntryLabel("Lorvonor.Values.Caps.Generic.LocateSupported")]
		LocateSupported = 1 << 1,

		[EnumEntryLabel("Lorvonor.Values.Caps.Generic.RebootSupported")]
		RebootSupported = 1 << 2,

		[EnumEntryLabel("Lorvonor.Values.Caps.Generic.ResetToDefaultsSupported")]
		ResetSupported = 1 << 3,

		[EnumEntryLabel("Lorvonor.Values.Caps.Generic.WebInterface")]
		WebIFSupported = 1 << 4,

		[EnumEntryLabel("Lorvonor.Values.Caps.Generic.RemoteSubnetProxy")]
		RemoteProxy = 1 << 5,

		/// <summary>
		/// SecureWebIFSupported and WebIFSupported are separate bits, so both may be set.
		/// </summary>
		[EnumEntryLabel("Lorvonor.Values.Caps.Generic.AnnounceSupported")]
		AnnounceSupported = 1 << 6,

		[EnumEntryLabel("Lorvonor.Values.Caps.Generic.SecureWebInterface")]
		SecureWebIFSupported = 1 << 7
	}
}
