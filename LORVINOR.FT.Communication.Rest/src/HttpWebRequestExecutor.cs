/*
 * Sends one IRestRequest through HttpWebRequest and turns network and HTTP failures into a
 * RestResponse instead of throwing them. The path gets an escaped query string, then the method,
 * timeout and headers are set, and a UTF-8 JSON payload is written before the reply is read. The
 * response starts as Error with status code 0. Any HTTP reply, even one carried inside a
 * WebException, turns it into Completed with the real code, headers and body bytes. When the only
 * outcome is a keep-alive failure with no status, the whole request is sent again.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

namespace LORVINOR.FT.Communication.Rest
{
    public class HttpWebRequestExecutor : IRestExecutor
    {

        public IRestResponse Execute(IRestRequest request)
        {
            if (request == null)
                throw new ArgumentNullException("request");

            UriBuilder builder = new UriBuilder(request.Path);

            if (request.HasQueryParams)
            {

                // build the query string
                StringBuilder querystring = new StringBuilder();
                foreach (var param in request.QueryParams)
                {
                    // Keys and values are escaped separately, so {x: "1", y: "a b"} becomes
                    // "x=1&y=a%20b&" before the trailing '&' is cut.
                    querystring.AppendFormat("{0}={1}&", Uri.EscapeDataString(param.Key), Uri.EscapeDataString(param.Value));
                }
                if (querystring.Length > 0)
                {
                    querystring.Length -= 1; // remove last '&'
                }

                builder.Query = querystring.ToString();
            }


            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(builder.Uri);

            // A null proxy sends the request straight to the host and ignores any system proxy.
            webRequest.Proxy = null;
            webRequest.KeepAlive = true;

            if (request.Timeout.HasValue)
                webRequest.Timeout = (int)request.Timeout.Value.TotalMilliseconds;

            switch (request.Method)
            {
                case Method.GET:
                    webRequest.Method = "GET";
                    break;
                case Method.POST:
                    webRequest.Method = "POST";
                    break;
                case Method.OPTIONS:
                    webRequest.Method = "OPTIONS";
                    break;
                case Method.PATCH:
                    webRequest.Method = "PATCH";
                    break;
                case Method.PUT:
                    webRequest.Method = "PUT";
                    break;
                case Method.DELETE:
                    webRequest.Method = "DELETE";
                    break;
                default:
                    // Only the six listed methods are accepted; any other enum value fails before
                    // a connection is made.
                    throw new RestException(string.Format("Unknown method!: {0}", request.Method), null);
            }

            if (request.HasHeaderParams)
            {
                foreach (var param in request.HeaderParams)
                {
                    webRequest.Headers.Add(param.Key, param.Value);
                }
            }


            var restResponse = new RestResponse(request);
            // The keep-alive retry at the end tests for status 0, so it must stay 0 until an HTTP
            // reply exists.
            restResponse.StatusCode = 0; // HTTP code not present yet!
            restResponse.ResponseStatus = ResponseStatus.Error;

            if (!String.IsNullOrEmpty(request.Payload))
            {
                try
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(request.Payload);
                    webRequest.ContentType = "application/json";
                    webRequest.ContentLength = bytes.Length;
                    Stream requestStream = webRequest.GetRequestStream(); // Request stream starts the communication to remote peer
                    requestStream.Write(bytes, 0, bytes.Length);
                    requestStream.Close();
                }
                catch (Exception ex)
                {
                    restResponse.ErrorException = ex;
                    restResponse.ErrorMessage = ex.Message;

                    // Evaluates WebException once more
                    var webEx = ex as WebException;
                    // A timeout while sending is reported as TimedOut and any other send failure
                    // stays Error. The early return skips both reading the response and the
                    // keep-alive retry.
                    if (webEx != null && webEx.Status == WebExceptionStatus.Timeout)
                        restResponse.ResponseStatus = ResponseStatus.TimedOut;

                    return restResponse;
                }
            }
            else
            {
                // A request without a body still sends Content-Length: 0 explicitly.
                webRequest.ContentLength = 0;
            }

            // Read the response
            WebResponse webResponse = null;
            try
            {
                webResponse = webRequest.GetResponse();
            }
            catch (WebException wex)
            {
                // For HTTP codes such as 404 or 500, GetResponse throws, but the exception still
                // carries the server's response. Its code, headers and body are therefore read
                // below like a success.
                webResponse = wex.Response;
                restResponse.ErrorException = wex;
                restResponse.ErrorMessage = wex.Message;

                if (wex.Status == WebExceptionStatus.Timeout)
                    restResponse.ResponseStatus = ResponseStatus.TimedOut;
            }
            catch (Exception ex)
            {
                restResponse.ErrorException = ex;
                restResponse.ErrorMessage = ex.Message;
            }


            // Retrieve the response headers and actual response status code
            var webResp = webResponse as HttpWebResponse;
            if (webResp != null)
            {
                // Any HTTP reply marks the call Completed and overrides an earlier TimedOut or
                // Error, while the error fields set above are kept; RestApiBase then judges
                // success by StatusCode.
                restResponse.ResponseStatus = ResponseStatus.Completed;
                restResponse.StatusCode = webResp.StatusCode;
            }

            if (webResponse != null)
            {
                // Copy HTTP headers to RestClient Response object
                if (webResponse.Headers != null)
                {
                    foreach (var header in webResponse.Headers)
                        restResponse.Headers.Add((string)header, webResponse.Headers[(string)header]);
                }

                // Content exists
                try
                {
                    // ContentLength is -1 when the server sends no length, so only bodies with a
                    // positive declared length are copied into RawBytes. The loop itself reads in
                    // 16 KB chunks until the stream ends.
                    if (webResponse.ContentLength > 0)
                    {
                        // Loads response payload directly into bytes
                        Stream responseStream = webResponse.GetResponseStream();

                        const int BUFFER_SIZE = 16 * 1024;
                        var buffer = new byte[BUFFER_SIZE];
                        using (var ms = new MemoryStream())
                        {
                            int read;
                            while ((read = responseStream.Read(buffer, 0, buffer.Length)) > 0)
                            {
                                ms.Write(buffer, 0, read);
                            }
                            restResponse.RawBytes = ms.ToArray();
                        }
                    }

                    webResponse.Close();
                }
                catch (Exception ex)
                {
                    // A failure while reading the body discards the HTTP status and returns Error
                    // with code 0 at once, so it is never retried.
                    restResponse.ResponseStatus = ResponseStatus.Error;
                    restResponse.StatusCode = 0;
                    restResponse.ErrorException = ex;
                    restResponse.ErrorMessage = ex.Message;
                    return restResponse;
                }
            }


            // If HTTP response status not present, then try to resend the request.
            // This happens when remote host closed socket connection occasionaly because of some reasons. 
            // The new request should establish new true connection.
            if (restResponse.StatusCode == 0)
            {
                // Only a KeepAliveFailure with no status restarts Execute with the same request,
                // which builds a new HttpWebRequest; every other code-0 failure is returned as it
                // is.
                var webEx = restResponse.ErrorException as WebException;
                if (webEx != null && webEx.Status == WebExceptionStatus.KeepAliveFailure)
                    return Execute(request);
            }

            return restResponse;
        }
    }


}
