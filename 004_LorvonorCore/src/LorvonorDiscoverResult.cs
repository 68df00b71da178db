namespace LorvonorCore
{
	/// <summary>
	/// Outcome passed to LorvonorDiscoverCompletedCallback.
	/// </summary>
	public enum LorvonorDiscoverResult
	{
		Success,
		DeviceIdentFailed,
		FailedProtocolNotSupported,
		FailedNoDevice
	}
}
