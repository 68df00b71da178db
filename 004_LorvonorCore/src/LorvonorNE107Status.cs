namespace LorvonorCore
{
	// Deactivated = Off; MaintenanceDemanded, MaintenanceAlarm = MaintenanceRequired (NAMUR grades of maintenance).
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

		Deactivated = Off,
		MaintenanceDemanded = MaintenanceRequired,
		MaintenanceAlarm = MaintenanceRequired
	}
}
