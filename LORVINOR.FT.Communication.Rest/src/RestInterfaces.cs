using System;
using System.Collections.Generic;
using System.Net;

namespace LORVINOR.FT.Communication.Rest
{
    public enum Method
    {
        GET,
        POST,
        PUT,
        PATCH,
        DELETE,
        OPTIONS
    }

    /// <summary>
    /// How far a request got: Completed means an HTTP answer arrived, whatever its status code.
    /// </summary>
    public enum ResponseStatus
    {
        None,
        Completed,
        Error,
        TimedOut,
        Unauthorized
    }

    public interface IRestRequest : ICloneable
    {
        string Path { get; set; }
        Method Method { get; set; }
        TimeSpan? Timeout { get; set; }
        string Payload { get; set; }
        bool HasQueryParams { get; }
        bool HasHeaderParams { get; }
        Dictionary<string, string> QueryParams { get; set; }
        Dictionary<string, string> HeaderParams { get; set; }
    }

    public interface IRestResponse
    {
        HttpStatusCode StatusCode { get; set; }
        ResponseStatus ResponseStatus { get; set; }
        string ErrorMessage { get; set; }
        Exception ErrorException { get; set; }
        Dictionary<string, string> Headers { get; }
        byte[] RawBytes { get; set; }

        /// <summary>
        /// The body as UTF-8 text; null when there is none.
        /// </summary>
        string Payload { get; }

        /// <summary>
        /// Completed with a 2xx status code.
        /// </summary>
        bool IsSuccessful { get; }
    }

    /// <summary>
    /// Sends a request and reports every failure in the response instead of throwing.
    /// </summary>
    public interface IRestExecutor
    {
        IRestResponse Execute(IRestRequest request);
    }

    /// <summary>
    /// Adds credentials to a request just before it is sent.
    /// </summary>
    public interface IAuthenticator
    {
        void Authenticate(RestClient client, IRestRequest request);
    }

    /// <summary>
    /// Follows the requests of the client it is registered with: each hook gets the identifier
    /// the previous one returned, and OnReceive may ask for the request to be sent again.
    /// </summary>
    public interface ISession
    {
        void OnRegister(RestClient client);
        void OnUnregister(RestClient client);
        object OnCreateRequest(RestClient client, object sessionRequestIdentifier, IRestRequest request);
        object OnSend(RestClient client, object sessionRequestIdentifier, IRestRequest request);
        object OnReceive(RestClient client, object sessionRequestIdentifier, IRestResponse response, out bool retryRequest);
    }

    public interface ITokenSession : ISession
    {
        string Token { get; }
    }

    public interface IRestUri
    {
        /// <summary>
        /// The absolute base URI every request path is put behind.
        /// </summary>
        string GetUri();
    }

    public enum RestUriProtocol
    {
        Http = 0,
        Https
    }

    public interface IRestApiBase
    {
    }
}
