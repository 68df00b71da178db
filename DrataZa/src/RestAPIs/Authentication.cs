using System;
using System.Linq;

namespace DrataZa.RestAPIs
{
    /// <summary>
    /// Wire models and the contract for the "auth" endpoints. Property names match the JSON keys.
    /// </summary>
    public static class Authentication
    {
        public class Properties : JsonObjectBase
        {
            /// <summary>
            /// When true, SetInitialUser can be called to create the first account.
            /// </summary>
            public bool first_run { get; set; }

            /// <summary>
            /// Session timeout. If no valid request is received before this timeout expires, the session gets terminated and the user automatically logged out.
            /// </summary>
            [IpcWritable]
            public UInt32 session_timeout_seconds { get; set; }

            /// <summary>
            /// Minimum possible time frame for session to time out automatically.
            /// </summary>
            public UInt32 session_timeout_seconds_minval { get; set; }

            /// <summary>
            /// Maximum possible time frame for session to time out automatically.
            /// </summary>
            public UInt32 session_timeout_seconds_maxval { get; set; }

            /// <summary>
            /// Maximum number of parallel sessions allowed at any one time. Attempts to login after max number of sessions are exceeded will fail.
            /// </summary>
            [IpcWritable]
            public UInt32 max_number_of_sessions { get; set; }

            /// <summary>
            /// minimum number of sessions allowed
            /// </summary>
            public UInt32 max_number_of_sessions_minval { get; set; }

            /// <summary>
            /// maximum number of sessions allowed
            /// </summary>
            public UInt32 max_number_of_sessions_maxval { get; set; }

            /// <summary>
            /// Password policy minimums, which SetInitialUser's complexity check applies.
            /// </summary>
            public UInt32 pw_min_number_of_characters { get; set; }

            public UInt32 pw_min_number_of_lowercase_characters { get; set; }
            public UInt32 pw_min_number_of_uppercase_characters { get; set; }
            public UInt32 pw_min_number_of_numeric_characters { get; set; }

            public UInt32 pw_min_number_of_special_characters { get; set; }

            /// <summary>
            /// Waiting time before the next login attempt is accepted.
            /// </summary>
            public UInt32 time_until_next_login_attempt_milliseconds { get; set; }
        }

        public class LoginResult : JsonObjectBase
        {
            /// <summary>
            /// token is meaningful only when result is Success.
            /// </summary>
            public EResult result { get; set; }
            public string token { get; set; }
            /// <summary>
            /// Set when result is TooManyLoginAttempts.
            /// </summary>
            public UInt32 time_until_next_login_attempt_milliseconds { get; set; }
        }

        public class TokenInfo : JsonObjectBase
        {
            /// <summary>
            /// Decoded token contents: the user and the role granted.
            /// </summary>
            public string user { get; set; }
            public EUserRole role { get; set; }
        }

        /// <summary>
        /// Numeric values are part of the wire format. SetInitialUser casts a raw uint to this
        /// type.
        /// </summary>
        public enum EResult
        {
            Success = 0, /// < no error, login granted \loginResult.<br>
            InvalidCredentials = 1, /// < user/password invalid \loginResult.<br>
            TooManyLoginAttempts = 2, /// < valid credentials, but currently no login possible due to waiting time (see \time_until_next_login_attempt_milliseconds) \loginResult.<br>
            MaxNumberOfSessionsExceeded = 3, /// < maximal number of active sessions at the same time reached, login temporarily forbidden \loginResult.<br>
            NotFirstRun = 4, /// < wrong call of \a SetInitialUser by calling a second time (client error)
            BadPasswordComplexity = 5,    /// < password and complexity check failed (client error)
            InvalidUserName = 6 /// < User name violates username policy (client error).<br>
        }

        public enum ELogoutType
        {
            /// <summary>
            /// means that the user initialized the log out.
            /// </summary>
            User = 0,
            /// <summary>
            /// means that the session terminated due to session timeuout.
            /// </summary>
            Timeout = 1
        }

        /// <summary>
        /// Method names here are the REST method names. The roles attribute lists who may call each
        /// method, and None means not logged in.
        /// </summary>
        public interface IAuthentication : IPanosRestApiBase
        {
            /// <summary>
            /// To query the properties provided by the interface.
            /// </summary>
            [AllowedByRoleAttribute( EUserRole.None, EUserRole.Admin, EUserRole.Engineer, EUserRole.Maintainer, EUserRole.Observer )]
            Authentication.Properties GetProperties();

            /// <summary>
            /// To set changeable properties provided by the interface.
            /// </summary>
            [HiddenMethod]
            void SetProperties( Properties props );

            /// <summary>
            /// Used to authenticate a particular user. The user can either be given a new token to be used for further communication and the
            /// role that the user has been classified to in a role based access control system, or they will be denied login. This interface will
            /// return the number of seconds until the next login attempt will be accepted, where this timer will increase with each failed attempt
            /// up to a maximum of 'login_timeout_secs' before resetting after a successful attempt.
            /// </summary>
            [AllowedByRoleAttribute( EUserRole.None )]
            Authentication.LoginResult Login( string username, string password );


            /// <summary>
            /// Renews a token from the token that is included in the HTTP request. Only valid for users with the VALID role. The token returned from this
            /// function must be used for further communication as the previous token is invalidated. The lifetime of the session is extended by this operation.
            /// </summary>
            [AllowedByRoleAttribute( EUserRole.Admin, EUserRole.Engineer, EUserRole.Maintainer, EUserRole.Observer )]
            string Renew();

            /// <summary>
            /// Renews a token from the token that is included in the HTTP request. Only valid for users with the VALID role. The token returned from this
            /// function must be used for further communication as the previous token is invalidated. The lifetime of the session is extended by this operation.
            /// </summary>
            [AllowedByRoleAttribute( EUserRole.Admin, EUserRole.Engineer, EUserRole.Maintainer, EUserRole.Observer )]
            string RenewDuration( UInt32 duration );

            /// <summary>
            /// Needs to be called by a user to permit a connecting user of resources created by other users. After this call the session is invalid.
            /// </summary>
            [AllowedByRoleAttribute( EUserRole.Admin, EUserRole.Engineer, EUserRole.Maintainer, EUserRole.Observer )]
            void Logout( ELogoutType logout_type );

            /// <summary>
            /// Needs to skip the authorization for the first user. The user obtains all available rights on sub-resources.
            /// This will be the first user at the login screen, as soon as this user is created, other and stronger users
            /// are accepted at the interface. The first user will not be deleted automatically if other users are added.
            /// 
            /// This method is only valid once, the user manager will return an error if this method is used a second time.
            /// After exceeding the number of characters an error occurs.
            /// </summary>
            [AllowedByRoleAttribute( EUserRole.None )]
            Authentication.EResult SetInitialUser( string username, string name, string description, string password );
        }
    }
}
