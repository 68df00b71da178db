namespace LorvonorCore
{
	// Names the parts use for these states:
	// Configured: Operational, Active, Normal, Online, Ready, Connected, DataRead, DataLoaded, UnicastConnection.
	// Configuring: Busy, Locating, LoadingData, Discovered. Misconfigured: WrongConfigured.
	// Down: Inactive, NoConnection, NotConnected, Unknown, NotReady, Disconnected. ServiceMode is a state of its own.
	/// <summary>
	/// Configuration state of a device as seen by the tool.
	/// </summary>
	public enum LorvonorDeviceState
	{
		Down,
		Configuring,
		Misconfigured,
		Configured,
		ServiceMode,

		Operational = Configured,
		Active = Configured,
		Normal = Configured,
		Online = Configured,
		Ready = Configured,
		Connected = Configured,
		DataRead = Configured,
		DataLoaded = Configured,
		UnicastConnection = Configured,
		Busy = Configuring,
		Locating = Configuring,
		LoadingData = Configuring,
		Discovered = Configuring,
		WrongConfigured = Misconfigured,
		Inactive = Down,
		NoConnection = Down,
		NotConnected = Down,
		Unknown = Down,
		NotReady = Down,
		Disconnected = Down
	}
}
