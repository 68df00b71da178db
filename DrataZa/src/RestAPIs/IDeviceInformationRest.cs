/*
 * Parameter objects holding a data key and a CPU index for device-information requests.
 */
namespace DrataZa.RestAPIs
{
    public static class IDeviceInformationRest
    {
        public class GetDeviceDataParams : JsonObjectBase
        {
            public string key { get; set; }
        }

        public class ResetCpuLoadParams : JsonObjectBase
        {
            public byte cpu_idx { get; set; }
        }
    }
}
