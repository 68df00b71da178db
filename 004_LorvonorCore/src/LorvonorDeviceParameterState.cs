namespace LorvonorCore
{
	/// <summary>
	/// Only Valid means the parameter holds a value.
	/// </summary>
	public enum LorvonorDeviceParameterState
	{
		NotSupported,
		NotAuthorized,
		NotAvailable,
		Unknown,
		Valid
	}
}
