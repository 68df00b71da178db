using LorvonorCore;

namespace LORVONOR
{
	/// <summary>
	/// Summary description for LorvonorRequestPortResult.
	/// </summary>
	public class LorvonorRequestPortResult : ILorvonorRequestPortResult
	{
		/// <summary>
		/// Busy, Ok, Canceled, or CancelAll
		/// </summary>
		public LorvonorUserInteractionResult Result { get; private set; }

		/// <summary>
		/// The port number
		/// </summary>
		public ushort Port { get; private set; }

		/// <summary>
		/// The constructor
		/// </summary>
		/// <param name="result">Busy, Ok, Canceled, or CancelAll</param>
		/// <param name="port">The port number</param>
		public LorvonorRequestPortResult(LorvonorUserInteractionResult result, ushort port)
		{
			// Port is a ushort from 0 to 65535. Canceled and AllCanceled both carry 0, so port 0
			// appears in results with no real port.
			Result = result;
			Port = port;
		}

		/// <summary>
		/// The value of this result when it is canceled
		/// </summary>
		public static LorvonorRequestPortResult Canceled = new LorvonorRequestPortResult(LorvonorUserInteractionResult.Canceled, 0);

		/// <summary>
		/// The value of this result when it is LorvonorUserInteractionResult.CancelAll
		/// </summary>
		public static LorvonorRequestPortResult AllCanceled = new LorvonorRequestPortResult(LorvonorUserInteractionResult.CancelAll, 0);
	}
}
