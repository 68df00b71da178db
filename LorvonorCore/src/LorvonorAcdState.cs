namespace LorvonorCore
{
	// NotSupported, None = Unknown.
	/// <summary>
	/// Address conflict detection state. The labels are resource keys, so changing a key breaks its
	/// display text.
	/// </summary>
	public enum LorvonorAcdState
	{
		[EnumEntryLabel("Lorvonor.Values.Acd.State.Unknown")]
		Unknown,

		[EnumEntryLabel("Lorvonor.Values.Acd.State.Disabled")]
		Disabled,

		[EnumEntryLabel("Lorvonor.Values.Acd.State.Enabled")]
		Enabled,

		[EnumEntryLabel("Lorvonor.Values.Acd.State.WaitingForAddress")]
		WaitAddress,

		[EnumEntryLabel("Lorvonor.Values.Acd.State.Probing")]
		Probing,

		[EnumEntryLabel("Lorvonor.Values.Acd.State.Announcing")]
		Announcing,

		[EnumEntryLabel("Lorvonor.Values.Acd.State.Ongoing")]
		Ongoing,

		[EnumEntryLabel("Lorvonor.Values.Acd.State.Defending")]
		Defending,

		[EnumEntryLabel("Lorvonor.Values.Acd.State.Conflicted")]
		Conflicted,

		[EnumEntryLabel("Lorvonor.Values.Acd.State.Unknown")]
		NotSupported = Unknown,
		[EnumEntryLabel("Lorvonor.Values.Acd.State.Unknown")]
		None = Unknown,
	}
}
