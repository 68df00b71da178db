/*
 * Result of checking a firmware file: validity, error text, version and description.
 */
namespace LorvonorCore
{
	public interface ILorvonorFirmwareFileInfo
	{
		bool IsValid { get; }
		string ValidationError { get; }

		string Version { get; }
		string Description { get; }
	}
}
