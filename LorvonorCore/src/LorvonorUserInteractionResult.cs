namespace LorvonorCore
{
	// Ok = Success; Preset, CustomOptionReturned = FromCache; CancelAll = AllCanceled.
	/// <summary>
	/// FromCache means stored credentials were reused without prompting. AllCanceled means cancel
	/// for every pending prompt.
	/// </summary>
	public enum LorvonorUserInteractionResult
	{
		NotSupported,
		Success,
		FromCache,
		Canceled,
		AllCanceled,

		Ok = Success,
		Preset = FromCache,
		CustomOptionReturned = FromCache,
		CancelAll = AllCanceled,
	}
}
