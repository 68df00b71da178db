using LORVINOR.FT.Communication.Rest;
using System;
using Newtonsoft.Json;

namespace DrataZa.RestAPIs
{
    /// <summary>
    /// Models for the diagnosis manager, whose summary status follows the NE 107 categories.
    /// </summary>
    public static class DiagnosisManager
    {
        public class Properties : JsonObjectBase
        {
            public Timestamp current_time { get; set; }
            public NE107SummaryStatus top_summary_status { get; set; }
        }

        /// <summary>
        /// Values 2 and 4 are not used. An unlisted value from the device will not match any named
        /// member.
        /// </summary>
        public enum NE107SummaryStatus : UInt32
        {
            Off_Disabled = 0, // The device is switched off.
            Good = 1, // The device is or is running ideally.
            OutOfSpecification = 3, // The device is running outside of its tolerated range, but external effects have not (yet) been quantifiable.
            MaintenanceRequired = 5, // The device cannot work reliable anymore and shows first symptoms of failures, maintenance action is recommended.
            FunctionCheck = 6, // Maintenance, maintenance work is carried out. 
            Failure = 7  // The device suffered a fatal error.
        }

        public interface IDiagnosisManager
        {
            /// <summary>
            /// Any logged-in role may read, but not EUserRole.None.
            /// </summary>
            [AllowedByRoleAttribute( EUserRole.Admin, EUserRole.Engineer, EUserRole.Maintainer, EUserRole.Observer )]
            Properties GetProperties();

            [AllowedByRoleAttribute( EUserRole.Admin, EUserRole.Engineer, EUserRole.Maintainer, EUserRole.Observer )]
            UInt32 GetDeviceStatus();
        }
    }
}
