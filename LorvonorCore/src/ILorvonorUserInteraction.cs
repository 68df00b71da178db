namespace LorvonorCore
{
	/// <summary>
	/// Prompts the host shows on a device's behalf. Check ILorvonorFrameCapabilities before calling.
	/// </summary>
	public interface ILorvonorUserInteraction
	{
		ILorvonorRequestCredentialsResult RequestCredentials(ILorvonorDevice sender, ILorvonorRequestCredentialsOptions options);

		ILorvonorRequestPortResult RequestPort(ILorvonorDevice sender, ILorvonorRequestPortOptions options);
	}
}
