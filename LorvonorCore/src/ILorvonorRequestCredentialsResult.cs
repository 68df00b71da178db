/*
 * Outcome of a credential prompt: result code, entered user and password.
 */
namespace LorvonorCore
{
	public interface ILorvonorRequestCredentialsResult
	{
		LorvonorUserInteractionResult Result { get; }

		string User { get; }
		string Password { get; }
	}
}
