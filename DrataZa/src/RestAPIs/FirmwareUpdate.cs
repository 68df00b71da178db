using System.Collections.Generic;
using System;
using LORVINOR.FT.Communication.Rest;

// ReSharper disable InconsistentNaming

// ReSharper disable once CheckNamespace
namespace DrataZa.RestAPIs
{
    /// <summary>
    /// Types and contract for session-based firmware upload: start a session, send chunks,
    /// complete, then update or close.
    /// </summary>
    public static class FirmwareUpdate
    {
        /// <summary>
        /// Values travel as unsigned integers and are cast back, so the order of members must match
        /// the device's numbering; insert nothing in between.
        /// </summary>
        public enum EResult
        {
            /** lib FW update success */
            success = 0,
            OK = success,
            /** invalid file or other invalid parameter */
            invalid,
            /** file already locked by different user */
            locked,
            /** file too big so store failed */
            diskfull,
            /** store file (move) failed */
            diskerr,
            /** error parsing file version */
            version_parse_error,
            /** {"Invalid firmware target. Please select a matching firmware file."} */
            invalid_hw_type,
            /** {"Invalid hardware revison. Make sure you have HW rev 8.3 or above."} */
            invalid_hw_revision,
            /** download in progress */
            busy,
            /* Error while initializing reboot*/
            rebooterr,
            /** unknown error */
            unknownerr,
            /** {"Physical ownership required to perform this action."} */
            physical_ownership_required,
            /** swupdate returns with status failure */
            swupdate_failure,
            /** swupdate return with errcode */
            swupdate_errcode,
            /** swupdate return with status FAILURE_PREINSTALL */
            swupdate_preinstall_failed,
            /* Error while initializing swupdate data */
            init_swupdate_data_failed,
        }

        public class FwFileInfo : JsonObjectBase
        {
            public string version { get; set; }
        }

        /// <summary>
        /// Sent to open a session; the device uses the size and bare filename before any data
        /// arrives.
        /// </summary>
        public class FwupStartSessionParams : JsonObjectBase
        {
            /** filesize in bytes, needed for pre-tests and moving the file to the correct location */
            public UInt64 file_size { get; set; }
            /** just the filename (without directories) is enough to identify the file */
            public string filename { get; set; }
        }

        /// <summary>
        /// A session id to pass to every later call, plus a timeout within which keepalives are
        /// presumably needed.
        /// </summary>
        public class FwupStartSessionResults : JsonObjectBase
        {
            public UInt64 session_id { get; set; }
            public UInt32 timeout_ms { get; set; }
            public EResult result { get; set; }
        }

        public class FwupCloseSessionParams : JsonObjectBase
        {
            public UInt64 session_id { get; set; }
        }

        public class FwupKeepaliveParams : JsonObjectBase
        {
            public UInt64 session_id { get; set; }
        }

        /// <summary>
        /// Result of finishing an upload; fw_info carries the version read from the received file.
        /// </summary>
        public class FwupUploadCompleteResults : JsonObjectBase
        {
            public EResult result { get; set; }
            public Int64 internal_error { get; set; }
            public FwFileInfo fw_info { get; set; }
        }

        public class FwupUpdateParams : JsonObjectBase
        {
            public UInt64 session_id { get; set; }
        }

        public class FwupUpdateResults : JsonObjectBase
        {
            public bool valid { get; set; }
            public EResult result { get; set; }
            public Int64 internal_error { get; set; }
            public FwFileInfo fw_info { get; set; }
        }

        /// <summary>
        /// range_start is the byte offset of this chunk in the whole file; data_base64 holds the
        /// chunk bytes encoded as Base64.
        /// </summary>
        public class FwupUploadChunk64Params : JsonObjectBase
        {
            public UInt64 session_id { get; set; }
            public UInt64 range_start { get; set; }
            public string data_base64 { get; set; }
        }

        public class FwupUploadCompleteParams : JsonObjectBase
        {
            public UInt64 session_id { get; set; }
        }

        /// <summary>
        /// Every call except GetPermissions is limited to Admin, Engineer and Maintainer; Observer
        /// is left out.
        /// </summary>
        public interface IFirmwareUpdate : IPanosRestApiBase
        {
            [AllowedByRoleAttribute(EUserRole.Admin, EUserRole.Engineer, EUserRole.Maintainer)]
            FwupStartSessionResults StartSession(UInt64 file_size, string filename);

            [AllowedByRoleAttribute(EUserRole.Admin, EUserRole.Engineer, EUserRole.Maintainer)]
            EResult UploadChunk(UInt64 session_id, UInt64 range_start, IList<byte> data);

            [AllowedByRoleAttribute(EUserRole.Admin, EUserRole.Engineer, EUserRole.Maintainer)]
            EResult UploadChunkBase64(UInt64 session_id, UInt64 range_start, string data_base64);

            [AllowedByRoleAttribute(EUserRole.Admin, EUserRole.Engineer, EUserRole.Maintainer)]
            FwupUploadCompleteResults UploadComplete(UInt64 session_id);

            [AllowedByRoleAttribute(EUserRole.Admin, EUserRole.Engineer, EUserRole.Maintainer)]
            EResult Update(UInt64 session_id);

            [AllowedByRoleAttribute(EUserRole.Admin, EUserRole.Engineer, EUserRole.Maintainer)]
            EResult Keepalive(UInt64 session_id);

            [AllowedByRoleAttribute(EUserRole.Admin, EUserRole.Engineer, EUserRole.Maintainer)]
            EResult CloseSession(UInt64 session_id);

            [AllowedByRoleAttribute(EUserRole.Admin, EUserRole.Engineer, EUserRole.Maintainer)]
            FwupUpdateResults GetLastUpdateResults();

            [AllowedByRoleAttribute(EUserRole.Admin, EUserRole.Engineer, EUserRole.Maintainer)]
            void ClearLastUpdateResults();

            [AllowedByRoleAttribute(EUserRole.Admin, EUserRole.Engineer, EUserRole.Maintainer)]
            FwupStartSessionResults StartSessionLocal(string update_file_path, bool allow_move);
        }
    }
}
