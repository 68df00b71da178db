namespace LorvonorCore
{
	// DeviceIdentificationFailed = DeviceIdentFailed; UnknownProtocol, NoProtocolSupport, NotSupported = FailedProtocolNotSupported;
	// NoResponse, NoDevice = FailedNoDevice; Pending: the probe goes on after the callback.
	/// <summary>
	/// Outcome passed to LorvonorDiscoverCompletedCallback.
	/// </summary>
	public enum LorvonorDiscoverResult
	{
		Success,
		DeviceIdentFailed,
		FailedProtocolNotSupported,
		FailedNoDevice,
		Pending,

		DeviceIdentificationFailed = DeviceIdentFailed,
		UnknownProtocol = FailedProtocolNotSupported,
		NoProtocolSupport = FailedProtocolNotSupported,
		NotSupported = FailedProtocolNotSupported,
		NoResponse = FailedNoDevice,
		NoDevice = FailedNoDevice
	}
}
