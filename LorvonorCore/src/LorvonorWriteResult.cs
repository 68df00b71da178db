namespace LorvonorCore
{
	// NoChange = NoChanges; SuccessfulConnectionLost = SuccessfulLostConnection.
	/// <summary>
	/// SuccessfulLostConnection means the write succeeded but the connection dropped, for example
	/// after the address changed.
	/// </summary>
	public enum LorvonorWriteResult
	{
		NoChanges,
		Successful,
		SuccessfulLostConnection,
		StateConflict,
		Failed,

		NoChange = NoChanges,
		SuccessfulConnectionLost = SuccessfulLostConnection,
	}
}
