using System;
using System.Threading;

namespace LORVINOR.FT.Communication.Rest
{
    /// <summary>
    /// Carries a JSON web token on every request of the client it is registered with, as the
    /// header "Authorization: Bearer &lt;token&gt;". While registered, it raises BeforeExpiry once
    /// four fifths of the token's lifetime (from "iat" to "exp", else from now to "exp") have
    /// passed, so that the owner can renew the token in time; a token with no lifetime left is
    /// not renewed.
    /// </summary>
    public class JsonWebTokenSession : ITokenSession
    {
        private const string AuthorizationHeader = "Authorization";

        private readonly TimeSpan? renewAfter;
        private Timer expiryTimer;

        public JsonWebTokenSession(string token)
        {
            Token = token;
            renewAfter = GetRenewalTime(token);
        }

        public event EventHandler BeforeExpiry;

        public string Token { get; private set; }

        /// <summary>
        /// The client the session is registered with, or null.
        /// </summary>
        public RestClient Client { get; private set; }

        public void OnRegister(RestClient client)
        {
            Client = client;
            if (renewAfter.HasValue)
                expiryTimer = new Timer(state => OnBeforeExpiry(), null, renewAfter.Value, System.Threading.Timeout.InfiniteTimeSpan);
        }

        public void OnUnregister(RestClient client)
        {
            if (expiryTimer != null)
            {
                expiryTimer.Dispose();
                expiryTimer = null;
            }
            Client = null;
        }

        public object OnCreateRequest(RestClient client, object sessionRequestIdentifier, IRestRequest request)
        {
            return sessionRequestIdentifier;
        }

        public object OnSend(RestClient client, object sessionRequestIdentifier, IRestRequest request)
        {
            request.HeaderParams[AuthorizationHeader] = "Bearer " + Token;
            return sessionRequestIdentifier;
        }

        public object OnReceive(RestClient client, object sessionRequestIdentifier, IRestResponse response, out bool retryRequest)
        {
            retryRequest = false;
            return sessionRequestIdentifier;
        }

        private void OnBeforeExpiry()
        {
            EventHandler handler = BeforeExpiry;
            if (handler != null && Client != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// The claims are read with JsonWebToken; a token it cannot read (not three parts of
        /// Base64 or base64url) is not renewed.
        /// </summary>
        private static TimeSpan? GetRenewalTime(string token)
        {
            JsonWebToken.JwtContent content;
            try
            {
                content = new JsonWebToken(token).Content;
            }
            catch (Exception)
            {
                return null;
            }
            if (content == null || !content.ExpirationTime.HasValue)
                return null;

            double lifetimeSeconds = content.IssuedAt.HasValue
                ? (double)content.ExpirationTime.Value - content.IssuedAt.Value
                : content.ExpirationTime.Value - (DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
            return lifetimeSeconds > 0 ? TimeSpan.FromSeconds(lifetimeSeconds * 4 / 5) : (TimeSpan?)null;
        }
    }
}
