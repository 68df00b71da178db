namespace LorvonorCore
{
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
	}
}
