/*
 * Outcome passed to reboot and factory-reset completion callbacks.
 */
namespace LorvonorCore
{
	public enum LorvonorResetRebootResult
	{
		Done,
		StateConflict,
		Failed
	}
}
