/*
 * Credential prompt options adding an optional BlockedUntil time; null means none given.
 */
using System;

namespace LorvonorCore
{
	public interface ILorvonorRequestCredentialsOptions : ILorvonorUserInteractionOptions
	{
		DateTime? BlockedUntil { get; }
	}
}
