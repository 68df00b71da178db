/*
 * A single configuration key string, kept as a compile-time constant.
 */
namespace LorvonorAlrotecProtocol
{
    public static class DgwAlrotecKeys
    {
        public const string LockedBy = "DgwLockedBy";
    }
}
