namespace LORVINOR.FT.Communication.Rest
{
    /// <summary>
    /// A base URI built from its parts: protocol://host:port/basePath.
    /// </summary>
    public class RestUri : IRestUri
    {
        public RestUri(string host, RestUriProtocol protocol, uint port, string basePath)
        {
            // The port is always written, even 80 or 443. The host goes in as given, so an IPv6
            // host must already carry its brackets.
            uri = UriExtensions.Combine(string.Format("{0}://{1}:{2}", protocol == RestUriProtocol.Https ? "https" : "http", host, port), basePath);
        }

        private readonly string uri;

        public string GetUri()
        {
            return uri;
        }
    }
}
