/*
 * Bit flags a device reports for the generic actions and features it supports, read through
 * ILorvonorData.GenericCapabilities. Values combine with bitwise OR and are tested with a mask,
 * e.g. (caps & RebootSupported) != 0. Alias members reuse a base member's bit and label key, so
 * testing any alias tests the same bit.
 */
using System;

namespace LorvonorCore
{
	// CanLocate, Locate, BlinkSupported = LocateSupported; CanReboot, Reboot, Restart = RebootSupported;
	// CanReset, Reset, FactoryResetStorage = ResetSupported; Http, HasUnencryptedWebAccess, NetworkServices_Webserver = WebIFSupported;
	// Https, HasEncryptedWebAccess, NetworkServices_SecureWebserver = SecureWebIFSupported. The other names have bits of their own.
	/// <summary>
	/// Flags for the actions a device supports. Each value also has a label resource key. New
	/// values need a new bit and a new key.
	/// </summary>
	[Flags]
	public enum LorvonorGenericCapabilities
	{
		/// <summary>
		/// None is 0, so HasFlag(None) is true for every value; test for no capabilities by
		/// comparing with None instead.
		/// </summary>
		[EnumEntryLabel("Lorvonor.Values.Caps.Generic.None")]
		None = 0,

		/// <summary>
		/// The label key says TagChangeable although the member is named TagWritable.
		/// </summary>
		[EnumEntryLabel("Lorvonor.Values.Caps.Generic.TagChangeable")]
		TagWritable = 1 << 0,

		[EnumEntryLabel("Lorvonor.Values.Caps.Generic.LocateSupported")]
		LocateSupported = 1 << 1,

		[EnumEntryLabel("Lorvonor.Values.Caps.Generic.RebootSupported")]
		RebootSupported = 1 << 2,

		/// <summary>
		/// ResetSupported is bit 3 (8); FactoryResetStorage aliases it, while FactoryResetSettings
		/// is a separate bit 9 (512).
		/// </summary>
		[EnumEntryLabel("Lorvonor.Values.Caps.Generic.ResetToDefaultsSupported")]
		ResetSupported = 1 << 3,

		[EnumEntryLabel("Lorvonor.Values.Caps.Generic.WebInterface")]
		WebIFSupported = 1 << 4,

		[EnumEntryLabel("Lorvonor.Values.Caps.Generic.RemoteSubnetProxy")]
		RemoteProxy = 1 << 5,

		[EnumEntryLabel("Lorvonor.Values.Caps.Generic.AnnounceSupported")]
		AnnounceSupported = 1 << 6,

		/// <summary>
		/// Plain and secure web interface are separate bits and may both be set, e.g.
		/// WebIFSupported | SecureWebIFSupported = 16 | 128 = 144.
		/// </summary>
		[EnumEntryLabel("Lorvonor.Values.Caps.Generic.SecureWebInterface")]
		SecureWebIFSupported = 1 << 7,

		[EnumEntryLabel("Lorvonor.Values.Caps.Generic.DisplaySupported")]
		DisplaySupported = 1 << 8,

		[EnumEntryLabel("Lorvonor.Values.Caps.Generic.FactoryResetSettings")]
		FactoryResetSettings = 1 << 9,

		[EnumEntryLabel("Lorvonor.Values.Caps.Generic.Discard")]
		Discard = 1 << 10,

		[EnumEntryLabel("Lorvonor.Values.Caps.Generic.VendorId")]
		VendorId = 1 << 11,

		[EnumEntryLabel("Lorvonor.Values.Caps.Generic.CustomValues")]
		HasCustomValues = 1 << 12,

		[EnumEntryLabel("Lorvonor.Values.Caps.Generic.ProductType")]
		ProductType = 1 << 13,

		[EnumEntryLabel("Lorvonor.Values.Caps.Generic.SoftwareRevision")]
		SoftwareRevision = 1 << 14,

		[EnumEntryLabel("Lorvonor.Values.Caps.Generic.RestAuthentication")]
		RestAuthentication = 1 << 15,

		/// <summary>
		/// Highest defined bit: 1 &lt;&lt; 16 = 65536. Bits up to 1 &lt;&lt; 30 remain free in the
		/// int backing type; 1 &lt;&lt; 31 is the sign bit.
		/// </summary>
		[EnumEntryLabel("Lorvonor.Values.Caps.Generic.RestTokenLogin")]
		RestTokenLogin = 1 << 16,

		/// <summary>
		/// Each alias repeats its base member's label key, so the label stays the same whichever
		/// name a lookup finds for that bit. Flags ToString of LocateSupported | RebootSupported =
		/// 6 may print any alias name, e.g. Locate or CanLocate.
		/// </summary>
		[EnumEntryLabel("Lorvonor.Values.Caps.Generic.LocateSupported")]
		CanLocate = LocateSupported,
		[EnumEntryLabel("Lorvonor.Values.Caps.Generic.LocateSupported")]
		Locate = LocateSupported,
		[EnumEntryLabel("Lorvonor.Values.Caps.Generic.LocateSupported")]
		BlinkSupported = LocateSupported,
		[EnumEntryLabel("Lorvonor.Values.Caps.Generic.RebootSupported")]
		CanReboot = RebootSupported,
		[EnumEntryLabel("Lorvonor.Values.Caps.Generic.RebootSupported")]
		Reboot = RebootSupported,
		[EnumEntryLabel("Lorvonor.Values.Caps.Generic.RebootSupported")]
		Restart = RebootSupported,
		[EnumEntryLabel("Lorvonor.Values.Caps.Generic.ResetToDefaultsSupported")]
		CanReset = ResetSupported,
		[EnumEntryLabel("Lorvonor.Values.Caps.Generic.ResetToDefaultsSupported")]
		Reset = ResetSupported,
		[EnumEntryLabel("Lorvonor.Values.Caps.Generic.ResetToDefaultsSupported")]
		FactoryResetStorage = ResetSupported,
		[EnumEntryLabel("Lorvonor.Values.Caps.Generic.WebInterface")]
		Http = WebIFSupported,
		[EnumEntryLabel("Lorvonor.Values.Caps.Generic.WebInterface")]
		HasUnencryptedWebAccess = WebIFSupported,
		[EnumEntryLabel("Lorvonor.Values.Caps.Generic.WebInterface")]
		NetworkServices_Webserver = WebIFSupported,
		[EnumEntryLabel("Lorvonor.Values.Caps.Generic.SecureWebInterface")]
		Https = SecureWebIFSupported,
		[EnumEntryLabel("Lorvonor.Values.Caps.Generic.SecureWebInterface")]
		HasEncryptedWebAccess = SecureWebIFSupported,
		[EnumEntryLabel("Lorvonor.Values.Caps.Generic.SecureWebInterface")]
		NetworkServices_SecureWebserver = SecureWebIFSupported
	}
}
