namespace LorvonorCore
{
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
		AutoIpStable
	}
}
