namespace LorvonorCore
{
	/// <summary>
	/// NotSupported means no login is needed.
	/// </summary>
	public enum LorvonorAuthentication
	{
		NotSupported,
		Unauthenticated,
		Authenticating,
		Authenticated
	}
}
