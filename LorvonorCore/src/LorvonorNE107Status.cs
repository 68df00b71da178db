namespace LorvonorCore
{
	// Deactivated: the name the main window uses for Off.
	/// <summary>
	/// uint-backed with fixed values, so the numbers can be used directly as codes. Do not renumber
	/// them.
	/// </summary>
	public enum LorvonorNE107Status : uint
	{
		Off = 0,
		Ok = 1,
		MaintenanceRequired = 2,
		OutOfSpecification = 3,
		Failure = 4,
		FunctionCheck = 5,

		Deactivated = Off
	}
}
