/*
 * Auto-negotiation states reported per Ethernet interface, each tied to a display label resource
 * key; the alias members reuse their target's value and key.
 */
namespace LorvonorCore
{
	// NotSetYet, None = Unknown; Complete = Success.
	/// <summary>
	/// Auto-negotiation state. FailedButSpeed means negotiation failed but a speed was still
	/// established.
	/// </summary>
	public enum LorvonorAutoNegState
	{
		[EnumEntryLabel("Lorvonor.Values.AutoNegotiation.State.Unknown")]
		Unknown,

		[EnumEntryLabel("Lorvonor.Values.AutoNegotiation.State.Disabled")]
		Disabled,

		[EnumEntryLabel("Lorvonor.Values.AutoNegotiation.State.Enabled")]
		Enabled,

		[EnumEntryLabel("Lorvonor.Values.AutoNegotiation.State.WaitingForLink")]
		WaitLink,

		[EnumEntryLabel("Lorvonor.Values.AutoNegotiation.State.InProgress")]
		InProgress,

		[EnumEntryLabel("Lorvonor.Values.AutoNegotiation.State.Successful")]
		Success,

		[EnumEntryLabel("Lorvonor.Values.AutoNegotiation.State.FailedButSpeed")]
		FailedButSpeed,

		[EnumEntryLabel("Lorvonor.Values.AutoNegotiation.State.Failed")]
		Failed,

		/// <summary>
		/// Aliases share the underlying value, so ToString or Enum.GetName may return any name of
		/// that value; giving each alias its target's key keeps the label the same whichever name a
		/// lookup finds.
		/// </summary>
		[EnumEntryLabel("Lorvonor.Values.AutoNegotiation.State.Unknown")]
		NotSetYet = Unknown,
		[EnumEntryLabel("Lorvonor.Values.AutoNegotiation.State.Unknown")]
		None = Unknown,
		[EnumEntryLabel("Lorvonor.Values.AutoNegotiation.State.Successful")]
		Complete = Success
	}
}
