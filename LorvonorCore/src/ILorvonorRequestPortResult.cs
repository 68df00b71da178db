/*
 * Outcome of a port prompt: its result code and the chosen port.
 */
namespace LorvonorCore
{
	public interface ILorvonorRequestPortResult
	{
		LorvonorUserInteractionResult Result { get; }

		ushort Port { get; }
	}
}
