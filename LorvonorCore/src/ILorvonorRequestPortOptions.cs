/*
 * Port prompt options adding the port number offered as the default.
 */
namespace LorvonorCore
{
	public interface ILorvonorRequestPortOptions : ILorvonorUserInteractionOptions
	{
		ushort DefaultValue { get; }
	}
}
