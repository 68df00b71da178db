namespace LorvonorCore
{
	// Ok = Successful, Error = Failed, Aborted = Canceled.
	/// <summary>
	/// Outcome passed to the authentication callback.
	/// </summary>
	public enum LorvonorAuthenticateResult
	{
		Successful,
		Failed,
		Canceled,

		Ok = Successful,
		Error = Failed,
		Aborted = Canceled
	}
}
