/*
 * Holds the outcome of one REST request: transport status, HTTP status, error details, headers and
 * raw body. The body is decoded as UTF-8 again on every read.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;

namespace LORVINOR.FT.Communication.Rest
{
    public class RestResponse : IRestResponse
    {
        public RestResponse(IRestRequest request)
        {
            Request = request;
            Headers = new Dictionary<string, string>();
        }

        public IRestRequest Request { get; private set; }
        public HttpStatusCode StatusCode { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
        public string ErrorMessage { get; set; }
        public Exception ErrorException { get; set; }
        public Dictionary<string, string> Headers { get; private set; }
        public byte[] RawBytes { get; set; }

        public string Payload
        {
            get { return RawBytes == null ? null : Encoding.UTF8.GetString(RawBytes); }
        }

        public bool IsSuccessful
        {
            // Both a completed transport and a 2xx code are needed, so a Completed 404 gives
            // false, and so does a 200 with any other ResponseStatus.
            get { return ResponseStatus == ResponseStatus.Completed && (int)StatusCode >= 200 && (int)StatusCode < 300; }
        }
    }
}
