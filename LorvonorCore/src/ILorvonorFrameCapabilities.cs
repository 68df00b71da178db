/*
 * Host flags telling whether credential and port prompts may be requested.
 */
namespace LorvonorCore
{
	public interface ILorvonorFrameCapabilities
	{
		bool SupportsCredentials { get; }
		bool SupportsPorts { get; }
	}
}
