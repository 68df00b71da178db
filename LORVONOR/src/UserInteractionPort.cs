using LorvonorCore;

namespace LORVONOR
{
	/// <summary>
	/// Summary description for LorvonorUserInteractionPort.
	/// </summary>
	class UserInteractionPort
	{
		/// <summary>
		/// Gets the port value.
		/// </summary>
		public ushort Port { get; private set; }

		/// <summary>
		/// Gets the actionId
		/// </summary>
		public string ActionId { get; private set; }

		/// <summary>
		/// The constructor takes the actionId and the port
		/// </summary>
		/// <param name="actionId"></param>
		/// <param name="port"></param>
		public UserInteractionPort(string actionId, ushort port)
		{
			ActionId = actionId;
			Port = port;
		}

		/// <summary>
		/// Given a result type, return a LorvonorPortResult with the saved result code
		/// and this port      
		/// </summary>
		/// <returns>A new object with the specified result and the Port number
		/// set to this object's Port number</returns>
		public ILorvonorRequestPortResult GetPurePort(LorvonorUserInteractionResult result)
		{
			// Creates a new result on each call from the stored port. The result code is passed
			// through unchecked.
			return new LorvonorRequestPortResult(result, Port);
		}
	}
}
