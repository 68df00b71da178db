/*
 * Carries a device timestamp as a JSON object with boot count, uptime, wall-clock value and a
 * quality flag. ToString picks an Uptime or WallClock label depending on whether quality is
 * NotSynced.
 */
using DrataZa.RestAPIs;
using System;

namespace DrataZa.RestAPIs
{
    public class Timestamp : JsonObjectBase
    {
        public UInt32 bootcount { get; set; }
        public UInt64 uptime { get; set; }
        public UInt64 wall_clock { get; set; }
        public ETimestampQuality quality { get; set; }

        public override string ToString()
        {
            var ts = "not implemented";
            return ( quality == ETimestampQuality.NotSynced ) ? "Uptime: " + ts.ToString() : "WallClock: " + ts.ToString();
        }
    }
}
