namespace LorvonorCore
{
	// Ok = Valid; AuthenticationRequired = NotAuthorized; UnknownValue = Unknown.
	/// <summary>
	/// Only Valid means the parameter holds a value.
	/// </summary>
	public enum LorvonorDeviceParameterState
	{
		NotSupported,
		NotAuthorized,
		NotAvailable,
		Unknown,
		Valid,

		Ok = Valid,
		AuthenticationRequired = NotAuthorized,
		UnknownValue = Unknown
	}
}
