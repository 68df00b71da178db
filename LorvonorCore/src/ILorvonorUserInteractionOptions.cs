/*
 * Prompt texts shared by all prompts, plus the action id they belong to.
 */
namespace LorvonorCore
{
	public interface ILorvonorUserInteractionOptions
	{
		string Caption { get; }

		string Message { get; }

		string Hint { get; }

		string ActionId { get; }
	}
}
