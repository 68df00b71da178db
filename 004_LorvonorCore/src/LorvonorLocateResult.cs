namespace LorvonorCore
{
	public enum LorvonorLocateResult
	{
		Successful,
		Failed
	}
}
