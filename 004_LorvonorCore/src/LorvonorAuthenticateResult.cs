namespace LorvonorCore
{
	/// <summary>
	/// Outcome passed to the authentication callback.
	/// </summary>
	public enum LorvonorAuthenticateResult
	{
		Successful,
		Failed,
		Canceled
	}
}
