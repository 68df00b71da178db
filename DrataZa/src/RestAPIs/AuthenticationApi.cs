/*
 * Client for the device's authentication service under the "auth" base path, implementing
 * IAuthentication with PanosRestApiBase's call helpers. Each call builds a parameter object from
 * its arguments and gets the remote method name by passing its own reflection info to
 * GetRestMethodName. It returns the reply, unwrapping the data field for string and numeric
 * answers.
 */
using LORVINOR.FT.Communication.Rest;
using System;
using System.Reflection;

namespace DrataZa.RestAPIs
{
    public class AuthenticationApi : PanosRestApiBase, Authentication.IAuthentication
    {
        public AuthenticationApi( RestClient restClient ) :
            base( restClient, "auth" )
        {
        }

        public Authentication.Properties GetProperties()
        {
            return GetProperties<Authentication.Properties>();
        }

        public void SetProperties( Authentication.Properties props )
        {
            SetProperties<Authentication.Properties>( props );
        }

        /// <summary>
        /// The LoginResult is returned as received. The caller must check the result code and the
        /// token, as PanosRestConnection does.
        /// </summary>
        public Authentication.LoginResult Login( string username, string password )
        {
            string methodName = GetRestMethodName( MethodBase.GetCurrentMethod() );
            var param = new AuthenticationRest.LoginParams() { username = username, password = password };
            var res = CallFunction<AuthenticationRest.LoginParams, Authentication.LoginResult>( methodName, param );
            return res;
        }

        public string Renew()
        {
            // The server answers with a StringData wrapper, and only its data, the new token, is
            // returned.
            return CallFunction<StringData>( GetRestMethodName( MethodBase.GetCurrentMethod() ) ).data;
        }

        public string RenewDuration( UInt32 duration )
        {
            string methodName = GetRestMethodName( MethodBase.GetCurrentMethod() );
            var param = new AuthenticationRest.RenewDurationParams() { duration = duration };
            return CallFunction<AuthenticationRest.RenewDurationParams, StringData>( methodName, param ).data;
        }

        /// <summary>
        /// Defaults to a user-initiated logout.
        /// </summary>
        public void Logout( Authentication.ELogoutType logout_type = Authentication.ELogoutType.User )
        {
            string methodName = GetRestMethodName( MethodBase.GetCurrentMethod() );
            var param = new AuthenticationRest.LogoutParams() { logout_type = logout_type };
            CallFunction( methodName, param );
        }

        public Authentication.EResult SetInitialUser( string username, string name, string description, string password )
        {
            string methodName = GetRestMethodName( MethodBase.GetCurrentMethod() );
            var param = new AuthenticationRest.SetInitialUserParams() { username = username, password = password, name = name, description = description };
            // The reply carries a plain unsigned number that is cast straight to EResult, so 0
            // becomes Success.
            return ( Authentication.EResult ) CallFunction<AuthenticationRest.SetInitialUserParams, UintData>( methodName, param ).data;
        }
    }
}
