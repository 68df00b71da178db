using LORVINOR.FT.Communication;
using LORVINOR.FT.Communication.Alrotec;
using LORVINOR.FT.Net;
using LORVINOR.FT.Net.NetworkInterfaceManager;

namespace LorvonorAlrotecProtocol
{
    // Successful, OK = None; CommTaskCanceled = Canceled; TaskErrorMask = ApplicationError (the application group's bit);
    // UserDefinedMask = UserDefinedError (the user group's bit); ConfigurationAlreadyInProgress is an application error.
    /// <summary>
    /// Error codes for communication
    /// </summary>
    public enum ErrorCode
    {
        None,
        /// <summary>
        /// Values are grouped by category bit: 0x10000 internal, 0x20000 protocol, 0x40000
        /// application, 0x80000 user; codes inside a group add to that base.
        /// </summary>
        InternalError = 0x00010000,
        /// <summary>
        /// Takes the next value, 0x00010001, so it stays in the internal group.
        /// </summary>
        NoProxySession,
        AlrotecError = 0x00020000,
        AlrotecNoAnswer = 0x00020001,
        AlrotecResponseWithErrorCode = 0x00020002,
        ApplicationError = 0x00040000,
        Canceled = 0x00040001,
        UserDefinedError = 0x00080000,
        ConfigurationAlreadyInProgress = 0x00040002,

        Successful = None,
        OK = None,
        CommTaskCanceled = Canceled,
        TaskErrorMask = ApplicationError,
        UserDefinedMask = UserDefinedError,
    }
}
