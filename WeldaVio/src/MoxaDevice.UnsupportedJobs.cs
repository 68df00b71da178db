/*
 * Gives MoxaDevice its validation, write, reboot, reset, log and firmware members, each of which
 * throws NotImplementedException whatever its arguments.
 */
using System;
using LORVINOR.FT.Net;
using LorvonorCore;

namespace WeldaVio
{
    /// <summary>
    /// The jobs a Moxa device does not offer: it advertises none of their capabilities, so the
    /// program never calls them, and each one throws as the other read-only devices do.
    /// </summary>
    public partial class MoxaDevice
    {
        /// <summary>
        /// Because it throws first, validationError is never set and no result is returned.
        /// </summary>
        public bool Validate(string actionId, LorvonorConfigData configData, out string validationError)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Throws before writeCompletedCallback could be called, so a caller waiting on that
        /// callback gets the exception instead.
        /// </summary>
        public bool Write(string actionId, LorvonorConfigData configData, out bool changesRequireRestart, LorvonorDeviceWriteCompletedCallback writeCompletedCallback)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The optional callback is never invoked; the exception reaches the caller directly.
        /// </summary>
        public void Reboot(string actionId, LorvonorDeviceResetRebootCompletedCallback rebootCompletedCallback = null)
        {
            throw new NotImplementedException();
        }

        public void ResetToDefaults(string actionId, bool reboot, LorvonorDeviceResetRebootCompletedCallback resetCompletedCallback = null)
        {
            throw new NotImplementedException();
        }

        public bool DumpLog(string actionId, string logName, IPAddress dumpAddress, ushort dumpPort)
        {
            throw new NotImplementedException();
        }

        public bool ClearLog(string actionId, string logName)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// No firmware file info is produced here, and UpdateFirmware throws whatever info it is
        /// passed.
        /// </summary>
        public ILorvonorFirmwareFileInfo ValidateFirmwareFile(string actionId, string filename)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Throws even when no update is in progress.
        /// </summary>
        public void CancelFirmwareUpdate()
        {
            throw new NotImplementedException();
        }

        public bool UpdateFirmware(string actionId, string filename, ILorvonorFirmwareFileInfo firmwareFileInfo, LorvonorDeviceFirmwareUpdateProgressNotification updateProgressNotification, LorvonorDeviceFirmwareUpdateCompletedCallback updateCompletedCallback)
        {
            throw new NotImplementedException();
        }
    }
}
