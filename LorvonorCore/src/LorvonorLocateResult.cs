namespace LorvonorCore
{
	// Success = Successful; Error = Failed.
	public enum LorvonorLocateResult
	{
		Successful,
		Failed,

		Success = Successful,
		Error = Failed
	}
}
