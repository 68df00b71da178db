/*
 * Host application a protocol is started with; ISynchronizeInvoke lets callers marshal work onto
 * the host's thread.
 */
using LORVINOR.FT.Net.NetworkInterfaceManager;
using System.ComponentModel;

namespace LorvonorCore
{
	public interface ILorvonorFrameApplication : ISynchronizeInvoke
	{
		string FrameName { get; }

		string FrameVersion { get; }

		ILorvonorFrameCapabilities Capabilties { get; }

		ILorvonorUserInteraction UserInteraction { get; }

		string GetDerivedActionId(string actionId);
	}
}
