/*
 * Tests the REST client against a local simulated Panos REST API: JSON calls both ways, the token
 * session and its renewal, reading a token's claims, and a timeout. xUnit builds a new instance
 * for each test, so each test gets its own server on a free loopback port, disposed afterwards.
 * Login posts the credentials to auth/login and returns the token.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Devices;
using LORVINOR.FT.Communication.Rest;
using Newtonsoft.Json.Linq;
using Xunit;

namespace LORVONOR.Tests.Rest
{
    public class RestClientTests : IDisposable
    {
        /// <summary>An API on one base path, the way DrataZa's APIs are built on RestApiBase.</summary>
        private class Api : RestApiBase
        {
            /// <summary>
            /// Calls go to paths under basePath, as in auth/login.
            /// </summary>
            public Api(RestClient client, string basePath) : base(client, basePath) { }
        }

        private readonly PanosRestApi device;
        private readonly RestClient client;

        public RestClientTests()
        {
            // Port 0 lets the OS pick a free port; the listener is stopped at once so the server
            // can take it.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            // tokenlifetime=2 gives tokens a two-second life, which the renewal and claims tests
            // rely on.
            device = new PanosRestApi(new Settings("address=127.0.0.1", "port=" + port, "user=admin", "password=secret", "tokenlifetime=2", "serial=4711"));
            device.Start();
            client = new RestClient(new RestUri("127.0.0.1", RestUriProtocol.Http, (uint)port, "api"));
        }

        public void Dispose()
        {
            device.Dispose();
        }

        private string Login()
        {
            JObject login = new Api(client, "auth").CallFunction<object, JObject>("login", new { username = "admin", password = "secret" });
            Assert.Equal(0, (int)login["result"]);
            return (string)login["token"];
        }

        [Fact]
        public void PostAndGetCarryJsonBothWays()
        {
            client.Session = new JsonWebTokenSession(Login());

            JObject info = new Api(client, "pf-deviceinformation").GetProperties<JObject>();
            Assert.Equal("4711", (string)info["serial_number"]);
            JObject status = new Api(client, "pf-diagnosismanager").GetProperty<JObject>("top_summary_status");
            Assert.Equal(5, (int)status["data"]);
            // The server logs each request as method and path; these three, login included, are
            // all that was sent.
            Assert.Equal(new[] { "POST auth/login", "GET pf-deviceinformation", "GET pf-diagnosismanager" }, device.Requests);
        }

        [Fact]
        public void TokenGoesWithEveryRequestAndIsRenewedBeforeItExpires()
        {
            var api = new Api(client, "pf-deviceinformation");
            // Without a session the server answers 401, which the client raises as
            // RestHttpErrorException.
            var unauthorized = Assert.Throws<RestHttpErrorException>(() => api.GetProperties<JObject>());
            Assert.Equal(401, unauthorized.ErrorCode);

            string token = Login();
            var session = new JsonWebTokenSession(token);
            var renewed = new ManualResetEvent(false);
            // BeforeExpiry fires while the two-second token is still valid; the handler renews it
            // through auth/renew and gives the same client a new session.
            session.BeforeExpiry += (sender, e) =>
            {
                Assert.Same(session, sender);
                client.Session = new JsonWebTokenSession(new Api(client, "auth").CallFunction<JObject>("renew")["data"].ToString());
                renewed.Set();
            };
            client.Session = session;
            api.GetProperties<JObject>();

            Assert.True(renewed.WaitOne(5000));
            Assert.NotEqual(token, ((ITokenSession)client.Session).Token);
            api.GetProperties<JObject>();
            client.Session = new JsonWebTokenSession(token);
            // After the renewal the first token is refused.
            Assert.Equal(401, Assert.Throws<RestHttpErrorException>(() => api.GetProperties<JObject>()).ErrorCode);
        }

        [Fact]
        public void JsonWebTokenReadsTheClaims()
        {
            var token = new JsonWebToken(Login());
            Assert.Equal("JWT", token.Header.Type);
            Assert.Equal("admin", token.Content.Subject);
            // Expiry minus issue time is the 2 seconds set above.
            Assert.Equal(2ul, token.Content.ExpirationTime - token.Content.IssuedAt);
            Assert.Equal(32, token.Signature.Length);
        }

        [Fact]
        public void PeerThatNeverAnswersGivesTimeout()
        {
            var silent = new TcpListener(IPAddress.Loopback, 0);
            silent.Start();
            try
            {
                // The listener accepts the connection but nothing answers, so the 500 ms timeout
                // must end the call with RestTimeoutException.
                var slowClient = new RestClient(new RestUri("127.0.0.1", RestUriProtocol.Http, (uint)((IPEndPoint)silent.LocalEndpoint).Port, "api"), TimeSpan.FromMilliseconds(500));
                Assert.Throws<RestTimeoutException>(() => new Api(slowClient, "auth").CallFunction<JObject>("renew"));
            }
            finally
            {
                silent.Stop();
            }
        }
    }
}
