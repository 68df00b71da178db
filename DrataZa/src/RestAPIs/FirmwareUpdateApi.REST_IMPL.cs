// ReSharper disable InconsistentNaming

using System;
using System.Collections.Generic;
using LORVINOR.FT.Communication.Rest;

// ReSharper disable once CheckNamespace
namespace DrataZa.RestAPIs
{
    /// <summary>
    /// Client for the firmware update REST service at "pf-firmwareupdate". Every member is an
    /// explicit implementation of IFirmwareUpdate, so callers must go through that interface, and
    /// each remote function name comes from GetRestMethodName applied to the reflected method.
    /// </summary>
    public class FirmwareUpdateApi : PanosRestApiBase, FirmwareUpdate.IFirmwareUpdate
    {
        public FirmwareUpdateApi(RestClient restClient) : base(restClient, "pf-firmwareupdate") { }

        void FirmwareUpdate.IFirmwareUpdate.ClearLastUpdateResults()
        {
            CallFunction(RestApiBase.GetRestMethodName(System.Reflection.MethodBase.GetCurrentMethod()));
        }

        FirmwareUpdate.EResult FirmwareUpdate.IFirmwareUpdate.CloseSession(ulong session_id)
        {
            // The service replies with UintData, whose number is cast to EResult, so 0 becomes
            // success. A number outside the defined members still casts to an EResult without an
            // exception.
            FirmwareUpdate.EResult res = (FirmwareUpdate.EResult)CallFunction<FirmwareUpdate.FwupCloseSessionParams, UintData>(RestApiBase.GetRestMethodName(System.Reflection.MethodBase.GetCurrentMethod()), new FirmwareUpdate.FwupCloseSessionParams { session_id = session_id }).data;
            return res;
        }

        FirmwareUpdate.FwupUpdateResults FirmwareUpdate.IFirmwareUpdate.GetLastUpdateResults()
        {
            return CallFunction<FirmwareUpdate.FwupUpdateResults>(RestApiBase.GetRestMethodName(System.Reflection.MethodBase.GetCurrentMethod()));
        }

        FirmwareUpdate.EResult FirmwareUpdate.IFirmwareUpdate.Keepalive(ulong session_id)
        {
            FirmwareUpdate.EResult res = (FirmwareUpdate.EResult)CallFunction<FirmwareUpdate.FwupKeepaliveParams, UintData>(RestApiBase.GetRestMethodName(System.Reflection.MethodBase.GetCurrentMethod()), new FirmwareUpdate.FwupKeepaliveParams { session_id = session_id }).data;
            return res;
        }

        FirmwareUpdate.FwupStartSessionResults FirmwareUpdate.IFirmwareUpdate.StartSession(ulong file_size, string filename)
        {
            // The full results object is returned, so the caller reads result as well as
            // session_id and timeout_ms from it.
            return CallFunction<FirmwareUpdate.FwupStartSessionParams, FirmwareUpdate.FwupStartSessionResults>(RestApiBase.GetRestMethodName(System.Reflection.MethodBase.GetCurrentMethod()), new FirmwareUpdate.FwupStartSessionParams { file_size = file_size, filename = filename });
        }

        FirmwareUpdate.FwupStartSessionResults FirmwareUpdate.IFirmwareUpdate.StartSessionLocal(string update_file_path, bool allow_move)
        {
            // Starting a session from a local file path is not offered by this client, and calling
            // it throws NotSupportedException.
            throw new NotSupportedException();
        }

        FirmwareUpdate.EResult FirmwareUpdate.IFirmwareUpdate.Update(ulong session_id)
        {
            FirmwareUpdate.EResult res = (FirmwareUpdate.EResult)CallFunction<FirmwareUpdate.FwupUpdateParams, UintData>(RestApiBase.GetRestMethodName(System.Reflection.MethodBase.GetCurrentMethod()), new FirmwareUpdate.FwupUpdateParams { session_id = session_id }).data;
            return res;
        }

        FirmwareUpdate.EResult FirmwareUpdate.IFirmwareUpdate.UploadChunk(ulong session_id, ulong range_start, IList<byte> data)
        {
            // Raw byte uploads are not offered, so chunks have to go through UploadChunkBase64.
            throw new NotSupportedException();
        }

        FirmwareUpdate.EResult FirmwareUpdate.IFirmwareUpdate.UploadChunkBase64(ulong session_id, ulong range_start, string data_base64)
        {
            // The session, range start and Base64 text travel together in one params object, and
            // the reply number is cast to EResult as in CloseSession.
            FirmwareUpdate.EResult res = (FirmwareUpdate.EResult)CallFunction<FirmwareUpdate.FwupUploadChunk64Params, UintData>(RestApiBase.GetRestMethodName(System.Reflection.MethodBase.GetCurrentMethod()), new FirmwareUpdate.FwupUploadChunk64Params { session_id = session_id, range_start = range_start, data_base64 = data_base64 }).data;
            return res;
        }

        FirmwareUpdate.FwupUploadCompleteResults FirmwareUpdate.IFirmwareUpdate.UploadComplete(ulong session_id)
        {
            // Unlike the status-only calls, this returns the whole results object, including
            // internal_error and the firmware info reported back.
            return CallFunction<FirmwareUpdate.FwupUploadCompleteParams, FirmwareUpdate.FwupUploadCompleteResults>(RestApiBase.GetRestMethodName(System.Reflection.MethodBase.GetCurrentMethod()), new FirmwareUpdate.FwupUploadCompleteParams { session_id = session_id });
        }
    }
}
