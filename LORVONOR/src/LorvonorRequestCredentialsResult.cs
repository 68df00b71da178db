using LorvonorCore;

namespace LORVONOR
{
	/// <summary>
	/// Summary description for LorvonorRequestCredentialsResult.
	/// </summary>
	public class LorvonorRequestCredentialsResult : ILorvonorRequestCredentialsResult
	{
		/// <summary>
		/// Busy, Ok, Canceled, or CancelAll
		/// </summary>
		public LorvonorUserInteractionResult Result { get; private set; }

		/// <summary>
		/// The username
		/// </summary>
		public string User { get; private set; }

		/// <summary>
		/// The password
		/// </summary>
		public string Password { get; private set; }

		/// <summary>
		/// The constructor
		/// </summary>
		/// <param name="result">Busy, Ok, Canceled, or CancelAll</param>
		/// <param name="user">The username</param>
		/// <param name="password">The password</param>
		public LorvonorRequestCredentialsResult(LorvonorUserInteractionResult result, string user, string password)
		{
			// The properties have private setters, so the instance never changes after
			// construction. User and password may be null, as in Canceled.
			Result = result;
			User = user;
			Password = password;
		}

		/// <summary>
		/// The value of this result when it is canceled
		/// </summary>
		public static LorvonorRequestCredentialsResult Canceled = new LorvonorRequestCredentialsResult(LorvonorUserInteractionResult.Canceled, null, null);
	}
}
