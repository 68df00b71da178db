namespace LorvonorCore
{
	// None = Unknown; Disabled = NoIP; Static = ManualStable; DHCP, BootP = DhcpStable; Probing = AddressSourcePending;
	// AllUnsupported and AddressSourcePending are states of their own.
	/// <summary>
	/// Where the address came from, and whether it is still being set up (Pending) or settled
	/// (Stable).
	/// </summary>
	public enum LorvonorIpAddressSource
	{
		[EnumEntryLabel("Lorvonor.Values.IpConfigSource.Unknown")]
		Unknown,

		[EnumEntryLabel("Lorvonor.Values.IpConfigSource.NoIP")]
		NoIP,

		[EnumEntryLabel("Lorvonor.Values.IpConfigSource.ManualPending")]
		ManualPending,

		[EnumEntryLabel("Lorvonor.Values.IpConfigSource.ManualStable")]
		ManualStable,

		[EnumEntryLabel("Lorvonor.Values.IpConfigSource.DhcpPending")]
		DhcpPending,

		[EnumEntryLabel("Lorvonor.Values.IpConfigSource.DhcpStable")]
		DhcpStable,

		[EnumEntryLabel("Lorvonor.Values.IpConfigSource.AutoIpPending")]
		AutoIpPending,

		[EnumEntryLabel("Lorvonor.Values.IpConfigSource.AutoIpStable")]
		AutoIpStable,

		[EnumEntryLabel("Lorvonor.Values.IpConfigSource.AllUnsupported")]
		AllUnsupported,

		[EnumEntryLabel("Lorvonor.Values.IpConfigSource.Pending")]
		AddressSourcePending,

		[EnumEntryLabel("Lorvonor.Values.IpConfigSource.Unknown")]
		None = Unknown,
		[EnumEntryLabel("Lorvonor.Values.IpConfigSource.NoIP")]
		Disabled = NoIP,
		[EnumEntryLabel("Lorvonor.Values.IpConfigSource.ManualStable")]
		Static = ManualStable,
		[EnumEntryLabel("Lorvonor.Values.IpConfigSource.DhcpStable")]
		DHCP = DhcpStable,
		[EnumEntryLabel("Lorvonor.Values.IpConfigSource.DhcpStable")]
		BootP = DhcpStable,
		[EnumEntryLabel("Lorvonor.Values.IpConfigSource.Pending")]
		Probing = AddressSourcePending
	}
}
