namespace LorvonorCore
{
	/// <summary>
	/// Configuration state of a device as seen by the tool.
	/// </summary>
	public enum LorvonorDeviceState
	{
		Down,
		Configuring,
		Misconfigured,
		Configured
	}
}
