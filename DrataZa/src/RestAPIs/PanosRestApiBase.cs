/*
 * Shared REST API types: an enum for timestamp synchronisation quality with uint storage, a method
 * attribute listing the user roles allowed to call a method, the role enum, and a base interface
 * whose GetPermissions is open to all four non-None roles.
 */
using System;
using LORVINOR.FT.Communication.Rest;

namespace DrataZa.RestAPIs
{
    public enum ETimestampQuality : uint
    {
        /** system time not synchronized */
        NotSynced = 0,
        /** system time synchronized, timestamps possibly unprecise */
        SyncedUnprecise = 1,
        /** system time synchronized */
        Synced = 2,
    }

    /// <summary>
    /// AllowMultiple lets a single method carry several role lists.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class AllowedByRole : Attribute
    {
        public EUserRole[] AllowedRoles { get; set; }

        public AllowedByRole(params EUserRole[] allowedRoles)
        {
            this.AllowedRoles = allowedRoles;
        }
    }

    public enum EUserRole
    {
        /// <summary>
        /// None is 0, so it is the value of any role field that is never assigned.
        /// </summary>
        None = 0,
        Admin = 1,
        Engineer = 2,
        Maintainer = 3,
        Observer = 4
    };

}

namespace DrataZa
{
    public interface IPanosRestApiBase
    {
        [RestAPIs.AllowedByRoleAttribute(RestAPIs.EUserRole.Admin, RestAPIs.EUserRole.Engineer, RestAPIs.EUserRole.Maintainer, RestAPIs.EUserRole.Observer)]
        RestAPIs.Permissions GetPermissions();
    }
}
