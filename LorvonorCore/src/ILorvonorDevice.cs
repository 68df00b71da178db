using LORVINOR.FT.Net;
using System;
using System.Collections.Generic;

namespace LorvonorCore
{
	public delegate void LorvonorDeviceAuthenticateCompletedCallback(ILorvonorDevice sender, LorvonorAuthenticateResult result, string message = null);
	public delegate void LorvonorDeviceWriteCompletedCallback(ILorvonorDevice sender, LorvonorWriteResult result);
	public delegate void LorvonorDeviceLocateCallback(ILorvonorDevice sender, LorvonorLocateResult result);
	public delegate void LorvonorDeviceResetRebootCompletedCallback(ILorvonorDevice sender, LorvonorResetRebootResult result);
	public delegate void LorvonorDeviceFirmwareUpdateProgressNotification(ILorvonorDevice sender, string step, double percentage);
	public delegate void LorvonorDeviceFirmwareUpdateCompletedCallback(ILorvonorDevice sender, bool success, string description);

	/// <summary>
	/// A device found by a protocol. Long-running operations finish through their callback. Each
	/// call takes an actionId so related log and user prompts can be grouped.
	/// </summary>
	public interface ILorvonorDevice
	{
		// used to identify the device. Can be used as unique key or index in a Dictionary
		IPAddress IPAddress { get; }

		// Returns the subnet id in the form used by the protocol, e.g., full PN name if PN is used.
		object SubnetId { get; }

		//"Human-readable" subnet identification string
		string Subnet { get; }

		// unknown state => requires read
		LorvonorDeviceState State { get; }
		// unknown state => requires ping or similar interaction
		LorvonorAuthentication Authentication { get; }

		ILorvonorData Data { get; }

		/// <summary>
		/// Free slot for the caller. The device itself does not use it.
		/// </summary>
		object Tag { get; set; }

		// Authenticate or login (with generic credentials) if required (e.g. for Ethernet/IP or PN)
		void Authenticate(string actionId, LorvonorDeviceAuthenticateCompletedCallback authenticateCompletedCallback = null);

		// Refresh the LorvonorDeviceData which is accessible via this device
		void RefreshData(string actionId);

		// Validate all data in Data against the configuration tab in AS. If returns false, there is some invalid data which
		// leads to not pressing Write. validationError is setup in such case to contain a string which explains the problem
		// and is usedin the message box to inform the user.
		bool Validate(string actionId, LorvonorConfigData configData, out string validationError);

		// Write configuration to device
		bool Write(string actionId, LorvonorConfigData configData, out bool changesRequireRestart, LorvonorDeviceWriteCompletedCallback writeCompletedCallback);

		// Locate device (disabled if flag is not supported)
		void Locate(string actionId, bool locate, LorvonorDeviceLocateCallback locateCompletedCallback = null);

		// Technical reset (reboot)
		void Reboot(string actionId, LorvonorDeviceResetRebootCompletedCallback rebootCompletedCallback = null);

		// Factory reset
		void ResetToDefaults(string actionId, bool reboot, LorvonorDeviceResetRebootCompletedCallback resetCompletedCallback = null);

		// Dump device log
		bool DumpLog(string actionId, string logName, IPAddress dumpAddress, ushort dumpPort);

		// Clear device log
		bool ClearLog(string actionId, string logName);

		// Validate firmware file passed from AS to be valid for this device. Returns null if file is not a valid
		// firmware file or does not fit to this device
		ILorvonorFirmwareFileInfo ValidateFirmwareFile(string actionId, string filename);

		// Cancel firmware update process (returns immediately, process is canceled asynchronously)
		void CancelFirmwareUpdate();

		// Update firmware of device
		bool UpdateFirmware(string actionId, string filename, ILorvonorFirmwareFileInfo firmwareFileInfo, LorvonorDeviceFirmwareUpdateProgressNotification updateProgressNotification, LorvonorDeviceFirmwareUpdateCompletedCallback updateCompletedCallback);

		// Notifcations
		event EventHandler DataChanged;
		/// <summary>
		/// DataChanged, DeviceDataChanged and DeviceDataUpdated are separate notifications.
		/// Subscribe to the one that matches the change you need.
		/// </summary>
		event EventHandler DeviceDataChanged;
		event EventHandler DeviceDataUpdated;
	}
}
