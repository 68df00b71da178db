using LORVINOR.FT.Communication.Rest;
using LORVINOR.FT.Net;

namespace DrataZa
{
    /// <summary>
    /// Holds the REST client and the API objects that share it. Changing the address, port or
    /// protocol rebuilds the client's URI in place, and the API objects keep the same client.
    /// </summary>
    public abstract class PanosRestConnectionBase
    {
        private const string UriBasePath = "api";
        private RestClient _restClient;
        private IPAddress _ipAddress;
        private RestUriProtocol _protocol;
        protected string _defaultUser;
        protected string _defaultPassword;

        public PanosRestConnectionBase( string ipAddress, string defaultUser = null, string defaultPassword = null ) : this( new IPAddress( ipAddress ), defaultUser, defaultPassword )
        {
        }

        /// <summary>
        /// This initializer runs before the constructor body, so the URI below is built with port
        /// 80. _protocol still holds its default value at that point.
        /// </summary>
        private uint _port = 80;

        public PanosRestConnectionBase( IPAddress ipAddress, string defaultUser = null, string defaultPassword = null )
        {
            _ipAddress = ipAddress;
            _defaultUser = defaultUser;
            _defaultPassword = defaultPassword;

            // All APIs share this client. Its Session carries the token on every call.
            _restClient = new RestClient( new RestUri( ipAddress.ToString(), _protocol, _port, UriBasePath ) );
            Authentication = new RestAPIs.AuthenticationApi( _restClient );
            FirmwareUpdate = new RestAPIs.FirmwareUpdateApi( _restClient );
            DeviceInformation = new RestAPIs.DeviceInformationApi( _restClient );
            DiagnosisManager = new RestAPIs.DiagnosisManagerApi( _restClient );
        }

        public RestClient RestClient { get { return _restClient; } }
        public string DefaultUser { get { return _defaultUser; } }
        public string DefaultPassword { get { return _defaultPassword; } }

        public IPAddress IPAddress
        {
            get { return _ipAddress; }
            set
            {
                if( value != _ipAddress )
                {
                    _ipAddress = value;
                    // Only the URI is replaced. The current session stays attached.
                    _restClient.Uri = new RestUri(_ipAddress.ToString(), _protocol, _port, UriBasePath);
                }
            }
        }

        public uint Port
        {
            get { return _port; }
            set
            {
                if( value != _port )
                {
                    _port = value;
                    _restClient.Uri = new RestUri( _ipAddress.ToString(), _protocol, _port, UriBasePath );
                }
            }
        }

        public RestUriProtocol Protocol
        {
            get { return _protocol; }
            set
            {
                if( value != _protocol )
                {
                    _protocol = value;
                    _restClient.Uri = new RestUri( _ipAddress.ToString(), _protocol, _port, UriBasePath );
                }
            }
        }

        public string GetCurrentToken()
        {
            // Returns null when no session is set or when the session does not hold a token.
            var JwtSession = RestClient.Session as ITokenSession;
            if ( JwtSession != null )
            {
                return JwtSession.Token;

            }
            return null;
        }

        public RestAPIs.AuthenticationApi Authentication
        {
            get;
            private set;
        }

        public RestAPIs.FirmwareUpdate.IFirmwareUpdate FirmwareUpdate
        {
            get;
            private set;
        }

        public RestAPIs.DeviceInformationApi DeviceInformation
        {
            get;
            private set;
        }

        public RestAPIs.DiagnosisManagerApi DiagnosisManager
        {
            get;
            private set;
        }
    }

    /// <summary>
    /// Adds login and automatic token renewal. Exactly one BeforeExpiry handler should be attached,
    /// and only to the current session.
    /// </summary>
    public class PanosRestConnection : PanosRestConnectionBase, System.IDisposable
    {
        public PanosRestConnection( string ipAddress, string defaultUser = null, string defaultPassword = null ) :
            this( new IPAddress( ipAddress ), defaultUser, defaultPassword )
        { }

        public PanosRestConnection( IPAddress ipAddress, string defaultUser = null, string defaultPassword = null ) :
            base( ipAddress, defaultUser, defaultPassword )
        {
        }

        /// <summary>
        /// Login with default credentials to the device.
        /// If the device has no provisioned accounts, please use the method SetInitialUser first
        /// to create a first user. 
        /// Then you can call Login.
        /// </summary>
        public void Login()
        {
            Login( _defaultUser, _defaultPassword );
        }

        /// <summary>
        /// Login with credentials to the device.
        /// If the device has no provisioned accounts, please use the method SetInitialUser first
        /// to create a first user. 
        /// Then you can call Login.
        /// </summary>
        /// <param name="user">username</param>
        /// <param name="password">password</param>
        public void Login( string user, string password )
        {
            // Any previous session is detached first, so its expiry handler no longer fires.
            CloseSession();

            var result = Authentication.Login( user, password );
            if ( result.result != DrataZa.RestAPIs.Authentication.EResult.Success ||
                string.IsNullOrEmpty( result.token ) )
            {
                // Throws on a non-success result, or on success without a token.
                throw new System.Exception( $"Login failed! result={result.result}; token={result.token}" );
            }
            var session = new JsonWebTokenSession( result.token );
            // The session is installed before the handler is attached. From then on, renewal runs
            // when the token nears expiry.
            RestClient.Session = session;
            session.BeforeExpiry += Session_BeforeExpiry;
        }

        /// <summary>
        /// Login with default credentials to the device.
        /// If the device has no provisioned accounts, please use the method SetInitialUser first
        /// to create a first user. 
        /// Then you can call Login.
        /// </summary>
        /// <returns>True if successful, false otherwise.</returns>
        public bool TryLogin()
        {
            RestAPIs.Authentication.LoginResult loginResult;
            return TryLogin( _defaultUser, _defaultPassword, out loginResult );
        }

        /// <summary>
        /// Login with default credentials to the device.
        /// If the device has no provisioned accounts, please use the method SetInitialUser first
        /// to create a first user. 
        /// Then you can call Login.
        /// </summary>
        /// <param name="loginResult">returns the resul object of the login operation.</param>
        /// <returns>True if successful, false otherwise.</returns>
        public bool TryLogin( out RestAPIs.Authentication.LoginResult loginResult )
        {
            return TryLogin( _defaultUser, _defaultPassword, out loginResult );
        }

        /// <summary>
        /// Login with credentials to the device.
        /// If the device has no provisioned accounts, please use the method SetInitialUser first
        /// to create a first user. 
        /// Then you can call Login.
        /// </summary>
        /// <param name="user">username</param>
        /// <param name="password">password</param>
        /// <returns>True if successful, false otherwise.</returns>
        public bool TryLogin( string user, string password )
        {
            RestAPIs.Authentication.LoginResult loginResult;
            return TryLogin( user, password, out loginResult );
        }

        /// <summary>
        /// Login with credentials to the device.
        /// If the device has no provisioned accounts, please use the method SetInitialUser first
        /// to create a first user. 
        /// Then you can call Login.
        /// </summary>
        /// <param name="user">username</param>
        /// <param name="password">password</param>
        /// <param name="loginResult">returns the resul object of the login operation.</param>
        /// <returns>True if successful, false otherwise.</returns>
        public bool TryLogin( string user, string password, out RestAPIs.Authentication.LoginResult loginResult )
        {
            // The old session is closed even when this login then fails, so a failed attempt
            // leaves the client unauthenticated.
            CloseSession();

            loginResult = Authentication.Login( user, password );
            if( loginResult.result != DrataZa.RestAPIs.Authentication.EResult.Success ||
                string.IsNullOrEmpty( loginResult.token ) )
            {
                // No exception here. The caller reads the reason from loginResult.
                return false;
            }
            var session = new JsonWebTokenSession( loginResult.token );
            RestClient.Session = session;
            session.BeforeExpiry += Session_BeforeExpiry;
            return true;
        }

        /// <summary>
        /// Login through a token.
        /// </summary>
        /// <param name="token">The token to be injected.</param>
        public void InjectToken( string token )
        {
            CloseSession();
            // No BeforeExpiry handler is attached, so an injected token is not renewed
            // automatically.
            RestClient.Session = new JsonWebTokenSession( token );
        }

        /// <summary>
        /// Renew the current TokenSession.
        /// </summary>
        public void Renew()
        {
            PerformRenew( null, null );
        }

        /// <summary>
        /// Renew the given token.
        /// </summary>
        /// <returns></returns>
        public string RenewFromToken(string token)
        {
            // Uses the given token for the renew request and returns the new token. Afterwards the
            // client's session runs on the new token, with automatic renewal.
            return PerformRenew(null, token);
        }

        /// <summary>
        /// Renew the current TokenSession.
        /// </summary>
        public void RenewDuration( uint? duration = null )
        {
            PerformRenew( duration, null );
        }

        /// <summary>
        /// Swaps the session for one holding the renewed token. Does nothing and returns null when
        /// there is no session and no token is given.
        /// </summary>
        protected string PerformRenew(uint? duration, string token)
        {
            var session = RestClient.Session as JsonWebTokenSession;
            // Detached first so the old session cannot start a second renewal. If renewal throws,
            // the handler stays detached.
            if ( session != null ) session.BeforeExpiry -= Session_BeforeExpiry;

            string newToken = null;
            if(session != null || !string.IsNullOrEmpty(token))
            {
                // Holds the client lock across the renew call and the session swap, so no other
                // request runs while the old token is being invalidated.
                RestClient.Lock();
                try
                {
                    if(!string.IsNullOrEmpty(token))
                    {
                        session = new JsonWebTokenSession(token);
                        // The renew request must carry the given token, so it is installed before
                        // the call.
                        RestClient.Session = session;
                    }

                    if( duration != null )
                    {
                        newToken = Authentication.RenewDuration(duration.Value);
                    }
                    else
                    {
                        newToken = Authentication.Renew();
                    }
                    // The device invalidates the previous token, so the returned one replaces it
                    // at once.
                    session = new JsonWebTokenSession( newToken );
                    RestClient.Session = session;
                    session.BeforeExpiry += Session_BeforeExpiry;
                }
                finally
                {
                    RestClient.Unlock();
                }
            }

            return newToken;
        }

        /// <summary>
        /// Fired by the session shortly before its token expires.
        /// </summary>
        private void Session_BeforeExpiry( object sender, System.EventArgs e )
        {
            var session = sender as JsonWebTokenSession;
            // Rejects events from sessions that are not bound to this client.
            if ( session == null || session.Client != RestClient )
            {
                throw new System.Exception( "PanosRestConnection.Session_BeforeExpiry: Got a BeforeExpiry event from an unexpected client/session!" );
            }
            Renew();
        }

        public void CloseSession()
        {
            // Only detaches locally. The device is not told, and the server session stays alive
            // until it times out.
            if( RestClient.Session != null )
            {
                var session = RestClient.Session as JsonWebTokenSession;
                if ( session != null ) session.BeforeExpiry -= Session_BeforeExpiry;
                RestClient.Session = null;
            }
        }

        public void Logout()
        {
            // Does nothing when no session is set.
            if( RestClient.Session != null )
            {
                var session = RestClient.Session as JsonWebTokenSession;
                if ( session != null ) session.BeforeExpiry -= Session_BeforeExpiry;

                try
                {
                    Authentication.Logout( RestAPIs.Authentication.ELogoutType.User );
                }
                finally
                {
                    RestClient.Session = null;
                }
            }
        }

        /// <summary>
        /// Drops the session without logging out on the device.
        /// </summary>
        public void Dispose()
        {
            CloseSession();
        }
    }
}
