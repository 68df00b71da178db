using System;
using System.Reflection;
using System.Collections.Generic;

namespace LORVINOR.FT.Communication.Rest
{
    /// <summary>
    /// Common base for API wrappers. Every property and function call goes through
    /// PerformRestRequest, so failures always reach the caller as exceptions, never as error
    /// responses.
    /// </summary>
    public abstract class RestApiBase : IRestApiBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LORVINOR.FT.Communication.Rest.RestApiBase"/> class using <see cref="LORVINOR.FT.Communication.Rest.RestClient"/> instance.<br />
        /// API instances created this way are sharing the same <see cref="LORVINOR.FT.Communication.Rest.RestClient"/> object.
        /// </summary>
        /// <param name="defaultClient"><see cref="LORVINOR.FT.Communication.Rest.RestClient"/> instance for communication with the server</param>
        /// <param name="basePath">The default base path for client in case this is not set by the API constructor</param>
        public RestApiBase(RestClient defaultClient, string basePath = null)
        {
            DefaultClient = defaultClient;

            // An empty basePath leaves BasePath unset, and paths are then used exactly as given.
            if (!String.IsNullOrEmpty(basePath))
                BasePath = basePath;
        }

        /// <summary>
        /// Get or sets the base path used in client requests
        /// </summary>
        public string BasePath { get; set; }

        /// <summary>
        /// Instance of the <see cref="LORVINOR.FT.Communication.Rest.RestClient"/> class
        /// </summary>
        /// <value>An instance of the RestClient</value>
        public RestClient DefaultClient { get; set; }


        /// <summary>
        /// Returns functionPath unchanged when BasePath is empty. The client still adds its own
        /// base URI in front later.
        /// </summary>
        protected string BuildApiPath(string functionPath)
        {
            // If BasePath is defined, use it
            if (!String.IsNullOrEmpty(BasePath))
                return UriExtensions.Combine(BasePath, functionPath);

            return functionPath;
        }


        /// <summary>
        /// Make a Rest request
        /// </summary>
        /// <returns>The <see cref="LORVINOR.FT.Communication.Rest.IRestResponse"/></returns>
        /// <param name="path">Request path</param>
        /// <param name="method">Request method to be used</param>
        /// <param name="requestData">Request data to be transfered. <see cref="RestRequest"/> could be passed as well</param>
        /// <param name="timeout">Timeout value if other than default should be used</param>
        /// <param name="client">Optionally <see cref="LORVINOR.FT.Communication.Rest.RestClient"/> instance to be used instead of <see cref="DefaultClient"/></param>
        public IRestResponse PerformRestRequest(string path, Method method, object requestData, TimeSpan? timeout = null, RestClient client = null)
        {
            // use default client if not provided
            if (client == null)
                client = DefaultClient;

            // A request object passed as data is reused as is, keeping its query and header
            // params; only its method and path are overwritten.
            IRestRequest request = requestData as IRestRequest;

            if (request != null)
            {
                request.Method = method;
                request.Path = BuildApiPath(path);

            }
            else
            {
                request = new RestRequest(method, BuildApiPath(path));
                if (requestData != null)
                {
                    // A string is sent verbatim and never serialized again, so already-built JSON
                    // is not quoted twice.
                    string payload = requestData as string;
                    if (payload == null)
                        payload = client.Serialize(requestData);

                    request.Payload = payload;
                }
            }


            // With no timeout here, the client's Timeout is applied later when the request is
            // sent.
            if (timeout.HasValue)
                request.Timeout = timeout;

            // Make the HTTP request
            var response = client.Execute(request);

            switch (response.ResponseStatus)
            {
                case ResponseStatus.Completed:
                    // HTTP error codes become exceptions; responses in the 1xx to 3xx range are
                    // returned as success.
                    if ((int)response.StatusCode >= 400)
                        throw new RestHttpErrorException(
                                    (int)response.StatusCode,
                                    response.Payload,
                                    string.Format("Error calling {0}.{1}: {2}{3}",
                                                    path,
                                                    method,
                                                    response.StatusCode,
                                                    (string.IsNullOrEmpty(response.Payload) ? "" : ": " + response.Payload)
                                                    ),
                                    request);
                    break;

                // Any status other than Completed is thrown. The WebException status is appended
                // because its message alone often hides the cause.
                default:
                    {
                        string exc = string.Format("Error calling {0}.{1}: {2}", path, method, response.ErrorMessage);

                        // Append string representation of WebExceptionStatus
                        var webEx = response.ErrorException as System.Net.WebException;
                        if (webEx != null) exc += " | " + webEx.Status;

                        if (response.ResponseStatus == ResponseStatus.TimedOut)
                            throw new RestTimeoutException(exc, response.ErrorException, request);

                        if (response.ResponseStatus == ResponseStatus.Error)
                            throw new RestTransportLayerException(exc, response.ErrorException, request);

                        // Reached for a status that is neither TimedOut nor Error, for example
                        // None.
                        throw new RestResponseException(ResponseStatus.Error, exc, response.ErrorException, request);
                    }
            }

            return response;
        }


        /// <summary>
        /// Gets an one specific property via GET of the Rest API
        /// </summary>
        /// <returns>The property value</returns>
        /// <param name="propertyName">Property identifier.</param>
        /// <param name="client">Optionally <see cref="LORVINOR.FT.Communication.Rest.RestClient"/> instance to be used instead of <see cref="DefaultClient"/></param>
        /// <param name="timeout">Timeout value if other than default should be used</param>
        /// <typeparam name="T">Expected property type</typeparam>
        public T GetProperty<T>(string propertyName, TimeSpan? timeout = null, RestClient client = null) where T : class
        {
            // The same client must be used for the request and for deserializing, so the fallback
            // is resolved once here.
            client = client ?? DefaultClient;

            var request = new RestRequest();
            // The property is selected through the query string, for example ?prop=name, against
            // the API's base path.
            request.QueryParams.Add("prop", propertyName);

            var response = PerformRestRequest("", Method.GET, request, timeout, client);
            return (T)client.Deserialize(response.Payload, typeof(T), response.Headers);
        }

        /// <summary>
        /// Gets all properties via GET of the Rest API
        /// </summary>
        /// <returns>The with specific type properties</returns>
        /// <param name="timeout">Timeout value if other than default should be used</param>
        /// <param name="client">Optionally <see cref="LORVINOR.FT.Communication.Rest.RestClient"/> instance to be used instead of <see cref="DefaultClient"/></param>
        /// <typeparam name="T">Expected type used for deserialization</typeparam>
        public T GetProperties<T>(TimeSpan? timeout = null, RestClient client = null) where T : class
        {
            client = client ?? DefaultClient;

            var response = PerformRestRequest("", Method.GET, null, timeout, client);
            return (T)client.Deserialize(response.Payload, typeof(T), response.Headers);
        }

        /// <summary>
        /// Sets the property via PUT to the Rest API
        /// </summary>
        /// <param name="propertyName">Property identifier.</param>
        /// <param name="value">Property value.</param>
        /// <param name="client">Optionally <see cref="LORVINOR.FT.Communication.Rest.RestClient"/> instance to be used instead of <see cref="DefaultClient"/></param>
        /// <param name="timeout">Timeout value if other than default should be used</param>
        /// <typeparam name="T">Type of property value</typeparam>
        public void SetProperty<T>(string propertyName, T value, TimeSpan? timeout = null, RestClient client = null) where T : class
        {
            // verify the required parameter 'value' is set
            if (value == null)
                throw new RestException("Missing required parameter 'value'");

            var request = new RestRequest();
            request.QueryParams.Add("prop", propertyName);
            // Serialized here because a RestRequest passed to PerformRestRequest keeps its payload
            // as is.
            request.Payload = (client ?? DefaultClient).Serialize(value);

            PerformRestRequest("", Method.PUT, request, timeout, client);
        }

        /// <summary>
        /// Sets the whole properties set via PUT to the Rest API
        /// </summary>
        /// <param name="value">Property value.</param>
        /// <param name="client">Optionally <see cref="LORVINOR.FT.Communication.Rest.RestClient"/> instance to be used instead of <see cref="DefaultClient"/></param>
        /// <param name="timeout">Timeout value if other than default should be used</param>
        /// <typeparam name="T">Type of property value</typeparam>
        public void SetProperties<T>(T value, TimeSpan? timeout = null, RestClient client = null) where T : class
        {
            // verify the required parameter 'value' is set
            if (value == null)
                throw new RestException("Missing required parameter 'value'");

            // The object is passed as request data, so PerformRestRequest serializes it, or sends
            // it verbatim if it is a string.
            PerformRestRequest("", Method.PUT, value, timeout, client);
        }

        /// <summary>
        /// Make a Rest API function call
        /// </summary>
        /// <param name="functionName"></param>
        /// <param name="requestData">Request data to be passed to the function. It is required by the function</param>
        /// <param name="timeout">Timeout value if other than default should be used</param>
        /// <param name="client">Optionally <see cref="LORVINOR.FT.Communication.Rest.RestClient"/> instance to be used instead of <see cref="DefaultClient"/></param>
        /// <typeparam name="TReq">Request data parameter</typeparam>
        /// <typeparam name="TRes">Response data type</typeparam>
        /// <returns>Returns the data from the function call</returns>
        public TRes CallFunction<TReq, TRes>(string functionName, TReq requestData, TimeSpan? timeout = null, RestClient client = null)
            where TReq : class
            where TRes : class
        {
            client = client ?? DefaultClient;

            // Verify the required parameter 'functionData' is set
            if (requestData == null)
                throw new RestException("Missing required parameter");

            var response = PerformRestRequest(functionName, Method.POST, requestData, timeout, client);
            return (TRes)client.Deserialize(response.Payload, typeof(TRes), response.Headers);
        }


        /// <summary>
        /// Make a Rest API function call
        /// </summary>
        /// <param name="functionName"></param>
        /// <param name="timeout">Timeout value if other than default should be used</param>
        /// <param name="client">Optionally <see cref="LORVINOR.FT.Communication.Rest.RestClient"/> instance to be used instead of <see cref="DefaultClient"/></param>
        /// <typeparam name="TRes">Response data type</typeparam>
        /// <returns>Returns the data from the function call</returns>
        public TRes CallFunction<TRes>(string functionName, TimeSpan? timeout = null, RestClient client = null)
            where TRes : class
        {
            client = client ?? DefaultClient;

            var response = PerformRestRequest(functionName, Method.POST, null, timeout, client);
            return (TRes)client.Deserialize(response.Payload, typeof(TRes), response.Headers);
        }


        /// <summary>
        /// Make a Rest API function call
        /// </summary>
        /// <param name="functionName"></param>
        /// <param name="requestData">Request data to be passed to the function. It is required by the function</param>
        /// <param name="timeout">Timeout value if other than default should be used</param>
        /// <param name="client">Optionally <see cref="LORVINOR.FT.Communication.Rest.RestClient"/> instance to be used instead of <see cref="DefaultClient"/></param>
        /// <typeparam name="TReq">Request data parameter</typeparam>
        public void CallFunction<TReq>(string functionName, TReq requestData, TimeSpan? timeout = null, RestClient client = null)
            where TReq : class
        {
            // Verify the required parameter 'functionData' is set
            if (requestData == null)
                throw new RestException("Missing required parameter");

            PerformRestRequest(functionName, Method.POST, requestData, timeout, client);
        }


        /// <summary>
        /// Make a Rest API function call
        /// </summary>
        /// <param name="functionName"></param>
        /// <param name="timeout">Timeout value if other than default should be used</param>
        /// <param name="client">Optionally <see cref="LORVINOR.FT.Communication.Rest.RestClient"/> instance to be used instead of <see cref="DefaultClient"/></param>
        public void CallFunction(string functionName, TimeSpan? timeout = null, RestClient client = null)
        {
            PerformRestRequest(functionName, Method.POST, null, timeout, client);
        }


        /// <summary>
        /// Turns a caller's method name into its REST path segment. For example, "Ns.GetValue2"
        /// becomes "get-value-2".
        /// </summary>
        public static string GetRestMethodName(MethodBase method)
        {
            string name = method.Name;

            // Defensive check if it has namespace path included
            var split = name.Split('.');
            // Split always returns at least one element, so the last element is always there.
            string methodName = split[(split.Length - 1)];

            return ToRestMethod(methodName);
        }


        /// <summary>
        /// Inserts '-' at a lower-to-upper change and at any digit/non-digit boundary, then
        /// lower-cases. For example, "SetMode10X" becomes "set-mode-10-x" and "a_b" becomes "a-b".
        /// </summary>
        public static string ToRestMethod(string method_name)
        {
            var restMethodName = new List<char>();
            bool lastCharLower = false;
            bool lastCharDigit = false;

            foreach (var ch in method_name)
            {
                // A digit as the very first character also gets a leading '-', because
                // lastCharDigit starts as false. For example, "1a" becomes "-1-a".
                if (lastCharLower && Char.IsUpper(ch) || !lastCharDigit && Char.IsDigit(ch) || lastCharDigit && !Char.IsDigit(ch))
                    restMethodName.Add('-');
                lastCharLower = Char.IsLower(ch);
                lastCharDigit = Char.IsDigit(ch);

                if (ch == '_')
                    restMethodName.Add('-');
                else
                    restMethodName.Add(Char.ToLower(ch));
            }

            return new String(restMethodName.ToArray());
        }
    }
}
