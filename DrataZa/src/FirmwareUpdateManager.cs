/*
 * Coordinates one firmware upload across several devices through static state.
 * ValidateFirmwareFile loads the file once per action ID and path pair, and every later call with
 * that pair gets the same cached result. Each device then checks in, reads the size, name and
 * Base64 chunks, and reports UploadCompleted. The manager hands every device the same event and
 * sets it once every checked-in device has reported. A different action ID or path clears all
 * device state, so calls for an action only succeed after ValidateFirmwareFile has run for it.
 * CheckOut drops a device, and the last one out clears the cache.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using LorvonorCore;
using DrataZa.CpioParser;
using DrataZa.RestAPIs;

namespace DrataZa
{
    /// <summary>
    /// Shares one loaded firmware file among several devices and releases them together once all
    /// have uploaded it. State is static and guarded by one lock.
    /// </summary>
    public static class FirmwareUpdateManager
    {
        /// <summary>
        /// This is a manual-reset event, so once set it releases every waiting device together and
        /// stays set until Reset. It is reset when a new file is loaded and when the last device
        /// checks out.
        /// </summary>
        private static ManualResetEvent _startUpdateEvent = new ManualResetEvent(false);
        /// <summary>
        /// _devices holds the checked-in devices and _devicesReady holds those that also reported
        /// upload completion. Comparing the two counts only works because UploadCompleted admits
        /// only checked-in devices, and each of them only once.
        /// </summary>
        private static List<PanosLegacyDevice> _devices = new List<PanosLegacyDevice>();
        private static List<PanosLegacyDevice> _devicesReady = new List<PanosLegacyDevice>();
        private static readonly object _syncRoot = new object();


        /// <summary>
        /// A null value means no firmware is loaded. Otherwise the cache is keyed by its ActionID
        /// and File.
        /// </summary>
        private static LorvonorFirmwareFileInfo _cachedFirmwareFileInfo = null;

        /// <summary>
        /// Results are cached even when loading fails, so a repeated call with the same action ID
        /// and path returns the invalid result without reading the file again.
        /// </summary>
        public static ILorvonorFirmwareFileInfo ValidateFirmwareFile(PanosLegacyDevice sender, string actionId, string file)
        {
            lock (_syncRoot)
            {
                // Make use of cached firmware data if available for current set of actionId+File
                if (_cachedFirmwareFileInfo != null && actionId == _cachedFirmwareFileInfo.ActionID && file == _cachedFirmwareFileInfo.File)
                {
                    return _cachedFirmwareFileInfo;
                }

                // clear all devices
                _devices.Clear();
                _devicesReady.Clear();
                _startUpdateEvent.Reset();

                _cachedFirmwareFileInfo = new LorvonorFirmwareFileInfo();

                // The result stays invalid unless every step in the try block succeeds.
                _cachedFirmwareFileInfo.IsValid = false;
                _cachedFirmwareFileInfo.File = file;
                _cachedFirmwareFileInfo.FileName = Path.GetFileName(file);
                _cachedFirmwareFileInfo.ActionID = actionId;

                try
                {
                    // The whole image stays in memory so that all devices are served chunks from
                    // one copy instead of rereading the disk.
                    _cachedFirmwareFileInfo.FirmwareData = File.ReadAllBytes(file);

                    // See if this is a valid Swupdate file...
                    var cpioFile = new SwuFile(new MemoryStream(_cachedFirmwareFileInfo.FirmwareData));

                    // Read software description as the main indicator...
                    var swDescription = cpioFile.GetFileText("sw-description");

                    // The pattern accepts exactly one whitespace character around "=" and three
                    // single-digit parts plus four digits, for example version = "1.2.3.0042"
                    // gives 1.2.3.0042. A string such as "1.10.0.0001" does not match, and then
                    // Groups[1].Value is empty, so the file is still marked valid with an empty
                    // Version.
                    var m = Regex.Match(swDescription, @"version\s=\s""(\d\.\d\.\d\.\d{4})""", RegexOptions.Multiline);

                    _cachedFirmwareFileInfo.Description = _cachedFirmwareFileInfo.FileName;
                    _cachedFirmwareFileInfo.Version = m.Groups[1].Value;
                }
                catch (Exception ex)
                {
                    // The firmware bytes are dropped and the caller gets a generic error, while
                    // the exception message goes only to the log.
                    _cachedFirmwareFileInfo.FirmwareData = null;
                    _cachedFirmwareFileInfo.ValidationError = "Exception occurred during processing of firmware file!";
                    Log.Error(sender, ex.Message);
                    return _cachedFirmwareFileInfo;
                }

                _cachedFirmwareFileInfo.IsValid = true;
                return _cachedFirmwareFileInfo;
            }
        }

        // Check in a device as a candidate for the upcoming firmware update 
        public static bool CheckIn(PanosLegacyDevice sender, string actionId)
        {
            lock (_syncRoot)
            {
                if (_cachedFirmwareFileInfo == null || actionId != _cachedFirmwareFileInfo.ActionID)
                {
                    // No candidate...
                    return false;
                }

                if (!_devices.Contains(sender))
                {
                    _devices.Add(sender);
                }

                return true;
            }
        }

        /// <summary>
        /// Requires a successful load, because after a failed one FirmwareData is null.
        /// </summary>
        public static int GetFirmwareSize(PanosLegacyDevice sender, string actionId)
        {
            if (_cachedFirmwareFileInfo == null || actionId != _cachedFirmwareFileInfo.ActionID)
            {
                throw new ApplicationException("FirmwareUpdateManager: No firmware file loaded or wrong action ID!");
            }

            return _cachedFirmwareFileInfo.FirmwareData.Length;
        }


        public static string GetFirmwareFilename(PanosLegacyDevice sender, string actionId)
        {
            if (_cachedFirmwareFileInfo == null || actionId != _cachedFirmwareFileInfo.ActionID)
            {
                throw new ApplicationException("FirmwareUpdateManager: No firmware file loaded or wrong action ID!");
            }

            return _cachedFirmwareFileInfo.FileName;
        }

        /// <summary>
        /// Offset and chunkSize are byte counts into the cached image, and the range must stay
        /// inside it. For a 1000-byte file read in 400-byte chunks, the offsets are 0, 400 and 800,
        /// and the last chunk is 200 bytes. Each full chunk encodes to 536 Base64 characters.
        /// </summary>
        public static string GetChunkBase64(PanosLegacyDevice sender, string actionId, int offset, int chunkSize)
        {
            if (_cachedFirmwareFileInfo == null || actionId != _cachedFirmwareFileInfo.ActionID)
            {
                throw new ApplicationException("FirmwareUpdateManager: No firmware file loaded or wrong action ID!");
            }

            return Convert.ToBase64String(_cachedFirmwareFileInfo.FirmwareData, offset, chunkSize);
        }

        /// <summary>
        /// Every caller gets the same event back and can wait on it. Reporting from a device that
        /// never checked in, or reporting twice, throws. For example, with three devices checked
        /// in, the third distinct call sets the event.
        /// </summary>
        public static ManualResetEvent UploadCompleted(PanosLegacyDevice sender, string actionId)
        {
            lock (_syncRoot)
            {
                if (_cachedFirmwareFileInfo == null || actionId != _cachedFirmwareFileInfo.ActionID)
                {
                    throw new ApplicationException("FirmwareUpdateManager: No firmware file loaded or wrong action ID!");
                }

                if (!_devices.Contains(sender))
                {
                    throw new ApplicationException("FirmwareUpdateManager: Received UploadComplete event from unknown device!");
                }

                if (_devicesReady.Contains(sender))
                {
                    throw new ApplicationException("FirmwareUpdateManager: Received UploadComplete for device twice!");
                }

                _devicesReady.Add(sender);

                if (_devicesReady.Count == _devices.Count)
                {
                    _startUpdateEvent.Set();
                }

                return _startUpdateEvent;
            }
        }

        // Check out a device from the upcoming firmware update 
        public static void CheckOut(PanosLegacyDevice sender, string actionId)
        {
            lock (_syncRoot)
            {
                if (_cachedFirmwareFileInfo == null || actionId != _cachedFirmwareFileInfo.ActionID)
                {
                    throw new ApplicationException("FirmwareUpdateManager: No firmware file loaded or wrong action ID!");
                }

                if (!_devices.Contains(sender))
                {
                    throw new ApplicationException("FirmwareUpdateManager: Received CheckOut event from unknown device!");
                }

                _devices.Remove(sender);
                _devicesReady.Remove(sender);

                if (_devices.Count == 0)
                {
                    // This was the last device... Reset
                    _cachedFirmwareFileInfo = null;
                    _startUpdateEvent.Reset();
                }
                else if (_devices.Count == _devicesReady.Count)
                {
                    // Eventually the "Upload Completed" was already received from all remaining devices
                    // Fire startUpdateEvent...
                    _startUpdateEvent.Set();
                }
            }
        }

        // Internal class used for caching firmware data in order to avoid loading/reading
        // the firmware from disk for each device
        public class LorvonorFirmwareFileInfo : ILorvonorFirmwareFileInfo
        {
            public bool IsValid { get; set; }
            public string ValidationError { get; set; }
            public string Version { get; set; }
            public string Description { get; set; }

            public string ActionID { get; set; }
            public string File { get; set; }
            public string FileName { get; set; }

            public byte[] FirmwareData { get; set; }

        }
    }
}
