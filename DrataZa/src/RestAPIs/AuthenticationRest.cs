/*
 * Request parameter holders for authentication calls, each deriving from JsonObjectBase. Their
 * lowercase and underscore property names are kept as written, which is why the naming inspection
 * is disabled.
 */
using System;
using LORVINOR.FT.Communication.Rest;

// ReSharper disable InconsistentNaming

// ReSharper disable once CheckNamespace
namespace DrataZa.RestAPIs
{
    public static class AuthenticationRest
    {
        public class LoginParams : JsonObjectBase
        {
            public string username { get; set; }
            public string password { get; set; }
        }

        public class RenewDurationParams : JsonObjectBase
        {
            public UInt32 duration { get; set; }
        }

        /// <summary>
        /// Carries both the credentials and the display details for creating the initial user in
        /// one request.
        /// </summary>
        public class SetInitialUserParams : JsonObjectBase
        {
            public string username { get; set; }
            public string password { get; set; }
            public string name { get; set; }
            public string description { get; set; }
        }

        public class LogoutParams : JsonObjectBase
        {
            /// <summary>
            /// The logout kind is an Authentication.ELogoutType value.
            /// </summary>
            public Authentication.ELogoutType logout_type { get; set; }
        }

    }


}
