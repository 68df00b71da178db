/*
 * Represents one discovered device to the host framework. Identity values such as vendor id,
 * serial number, IP address, subnet and state are set from outside, and the device's data lives in
 * an EthernetIPDeviceData created along with it. Consumers learn about changes through three
 * events, each raised by its own protected internal On method. Authentication is reported as none,
 * and asking to authenticate throws NotSupportedException.
 */
using System;
using LORVINOR.FT.Net;
using LorvonorCore;

namespace EvlaDor
{
	public class EthernetIPDevice : ILorvonorDevice
	{
		/// <summary>
		/// Internal, so devices are created only within this assembly; the data object is built
		/// here so Data and Data_ are never null.
		/// </summary>
		internal EthernetIPDevice()
		{
			Data_ = new EthernetIPDeviceData();
			// Starts with no subnet id until one is assigned.
			SubnetId = null;
		}

		public UInt16 VendorID { get; set; }
		public UInt32 SerialNumber { get; set; }

		/// <summary>
		/// Virtual so a subclass can report a different authentication mode along with overriding
		/// Authenticate.
		/// </summary>
		public virtual LorvonorAuthentication Authentication { get { return LorvonorAuthentication.None; } }
		public IPAddress IPAddress { get; set; }
		public string Subnet { get; set; }
		public Object SubnetId { get; set; }
		public LorvonorDeviceState State { get; set; }

		public Object Tag { get; set; }

		public EthernetIPDeviceData Data_ { get; private set; }
		/// <summary>
		/// Exposes the same object as Data_ through the framework interface type.
		/// </summary>
		public ILorvonorData Data { get { return Data_; } }

		public void RefreshData(string actionId)
		{
		}

		public virtual void Authenticate(string actionId, LorvonorDeviceAuthenticateCompletedCallback authenticateCompletedCallback = null)
		{
			throw new NotSupportedException("Authentication is not supported for this device!");
		}

		public bool Validate(string actionId, LorvonorConfigData configData, out string validationError)
		{
			throw new NotImplementedException();
		}

		public bool Write(string actionId, LorvonorConfigData configData, out bool changesRequireRestart, LorvonorDeviceWriteCompletedCallback writeCompletedCallback)
		{
			throw new NotImplementedException();
		}

		public void Locate(string actionId, bool locate, LorvonorDeviceLocateCallback locateCompletedCallback = null)
		{
			throw new NotImplementedException();
		}

		public void Reboot(string actionId, LorvonorDeviceResetRebootCompletedCallback rebootCompletedCallback = null)
		{
			throw new NotImplementedException();
		}

		public void ResetToDefaults(string actionId, bool reboot, LorvonorDeviceResetRebootCompletedCallback resetCompletedCallback = null)
		{
			throw new NotImplementedException();
		}

		public bool DumpLog(string actionId, string logName, IPAddress dumpAddress, UInt16 dumpPort)
		{
			throw new NotImplementedException();
		}

		public bool ClearLog(string actionId, string logName)
		{
			throw new NotImplementedException();
		}

		public ILorvonorFirmwareFileInfo ValidateFirmwareFile(string actionId, string filename)
		{
			throw new NotImplementedException();
		}

		public void CancelFirmwareUpdate()
		{
			throw new NotImplementedException();
		}

		public bool UpdateFirmware(string actionId, string filename, ILorvonorFirmwareFileInfo firmwareFileInfo, LorvonorDeviceFirmwareUpdateProgressNotification updateProgressNotification, LorvonorDeviceFirmwareUpdateCompletedCallback updateCompletedCallback)
		{
			throw new NotImplementedException();
		}

		public event EventHandler DataChanged;
		/// <summary>
		/// Raises the event only when a handler is attached, passing the device as the sender, as
		/// the two raisers below also do.
		/// </summary>
		protected internal virtual void OnDataChanged(EventArgs e)
		{
			if (DataChanged != null)
			{
				DataChanged(this, e);
			}
		}

		public event EventHandler DeviceDataChanged;
		protected internal virtual void OnDeviceDataChanged(EventArgs e)
		{
			if (DeviceDataChanged != null)
			{
				DeviceDataChanged(this, e);
			}
		}

		public event EventHandler DeviceDataUpdated;
		protected internal virtual void OnDeviceDataUpdated(EventArgs e)
		{
			if (DeviceDataUpdated != null)
			{
				DeviceDataUpdated(this, e);
			}
		}
	}
}
