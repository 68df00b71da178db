/*
 * Method-level attributes for tagging interface methods. AllowedByRole carries a list of roles,
 * while the other four hold no data and act only as markers.
 */
using System;

namespace DrataZa.RestAPIs
{
    [AttributeUsage( AttributeTargets.Method )]
    public sealed class AllowedByRoleAttribute : Attribute
    {
        public EUserRole[] AllowedRoles { get; private set; }
        public AllowedByRoleAttribute( params EUserRole[] roles )
        {
            AllowedRoles = roles;
        }

        /// <summary>
        /// Linear search over the roles given to the constructor. An attribute built with no roles
        /// allows none.
        /// </summary>
        public bool AllowedFor( EUserRole role )
        {
            foreach ( var r in AllowedRoles )
            {
                if ( r == role )
                {
                    return true;
                }
            }
            return false;
        }
    }

    [AttributeUsage( AttributeTargets.Method )]
    public sealed class HiddenMethodAttribute : Attribute
    {
    }

    [AttributeUsage( AttributeTargets.Method )]
    public sealed class LocalTestMethodAttribute : Attribute
    {
    }

    [AttributeUsage( AttributeTargets.Method )]
    public sealed class StableOnlyMethodAttribute : Attribute
    {
    }

    [AttributeUsage( AttributeTargets.Method )]
    public sealed class DevelopmentOnlyMethodAttribute : Attribute
    {
    }
}
