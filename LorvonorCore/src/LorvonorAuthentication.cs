namespace LorvonorCore
{
	// None, Any = NotSupported; AuthenticationRequired, NoAuthToDevice, NotAuthenticated, DataNotPublished = Unauthenticated;
	// ProcessingAuthentication = Authenticating.
	/// <summary>
	/// NotSupported means no login is needed.
	/// </summary>
	public enum LorvonorAuthentication
	{
		NotSupported,
		Unauthenticated,
		Authenticating,
		Authenticated,

		None = NotSupported,
		Any = NotSupported,
		AuthenticationRequired = Unauthenticated,
		NoAuthToDevice = Unauthenticated,
		NotAuthenticated = Unauthenticated,
		DataNotPublished = Unauthenticated,
		ProcessingAuthentication = Authenticating
	}
}
