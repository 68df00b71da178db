/*
 * Exception types for REST calls. Each carries a ResponseStatus, the response subtypes also keep
 * the request that failed, and the HTTP error type adds the status code and the response body.
 */
using System;

namespace LORVINOR.FT.Communication.Rest
{
    public class RestException : Exception
    {

        /// <summary>
        /// The base constructors set None, and subclasses replace it through the protected setter.
        /// </summary>
        public ResponseStatus ResponseStatus { get; protected set; }

        public RestException()
        {
            ResponseStatus = ResponseStatus.None;
        }

        public RestException(string message, Exception innerException = null) : base(message, innerException)
        {
            ResponseStatus = ResponseStatus.None;
        }

    }


    public class RestResponseException : RestException
    {
        public IRestRequest Request { get; private set; }

        /// <summary>
        /// The wrapped exception supplies both the message and the inner exception, so it must not
        /// be null.
        /// </summary>
        public RestResponseException(Exception exception, IRestRequest request)
            : base(exception.Message, exception)
        {
            ResponseStatus = ResponseStatus.Error;
            Request = request;
        }

        public RestResponseException(ResponseStatus responseStatus, string message, Exception innerException, IRestRequest request)
            : base(message, innerException)
        {
            ResponseStatus = responseStatus;
            Request = request;
        }

        public override string ToString()
        {
            return base.ToString() + " | ResponseStatus=" + ResponseStatus;
        }
    }

    /// <summary>
    /// The server answered, but with an HTTP code of 400 or more, so the status is Completed, or
    /// Unauthorized for 401. The raw response body is kept in ErrorContent.
    /// </summary>
    public class RestHttpErrorException : RestResponseException
    {
        public int ErrorCode { get; private set; }

        public Object ErrorContent { get; private set; }

        /// <summary>
        /// Code 401 gets ResponseStatus Unauthorized and every other code gets Completed; for
        /// example, 404 yields Completed with ErrorCode 404.
        /// </summary>
        public RestHttpErrorException(int errorCode, Object errorContent, string message, IRestRequest request)
            : base(errorCode == 401 ? ResponseStatus.Unauthorized : ResponseStatus.Completed, message, null, request)
        {
            ErrorCode = errorCode;
            ErrorContent = errorContent;
        }

        public override string ToString()
        {
            string msg = base.ToString();

            // The body follows on its own line, after the base text and its " | ResponseStatus="
            // suffix.
            if (ErrorContent != null)
            {
                msg += Environment.NewLine;
                msg += ErrorContent.ToString();
            }

            return msg;
        }
    }

    public class RestTransportLayerException : RestResponseException
    {

        public RestTransportLayerException(string message, Exception innerException, IRestRequest request)
            : base(ResponseStatus.Error, message, innerException, request)
        {
        }
    }

    /// <summary>
    /// Derives from the transport exception, so catching RestTransportLayerException also catches
    /// timeouts; its ResponseStatus is Error, not TimedOut.
    /// </summary>
    public class RestTimeoutException : RestTransportLayerException
    {

        public RestTimeoutException(string message, Exception innerException, IRestRequest request)
            : base(message, innerException, request)
        {
        }
    }
}
