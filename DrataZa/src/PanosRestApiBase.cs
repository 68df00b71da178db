using LORVINOR.FT.Communication.Rest;

namespace DrataZa
{
    /// <summary>
    /// Base class of the PanosApi and all PanosApiInstances.
    /// Contains all basic methodes with the default client.
    /// </summary>
    public class PanosRestApiBase : RestApiBase
    {
        public PanosRestApiBase( RestClient defaultClient, string basePath = null ) : base( defaultClient, basePath ) { }

        /// <summary>
        /// Returns all operations allowed for the current user on any of the methods called via a rest path
        /// So the names of the union of all IPanosInstance interfaces
        /// </summary>
        /// <returns>all allowed operations of this method.</returns>
        public RestAPIs.Permissions GetPermissions()
        {
            // Calls the "GetPermissions" endpoint under this API's base path, using the default
            // client.
            return CallFunction<RestAPIs.Permissions>( "GetPermissions" );
        }
    }
}
