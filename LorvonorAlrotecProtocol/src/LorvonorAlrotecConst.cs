/*
 * Timing and retry settings of the protocol, in seconds where the name ends in Sec or Interval:
 * scan and poll intervals, the locate refresh, the unicast check back-off from 5 to 60, and the
 * start, poll step and timeout of the waits after a reset or reboot and after a configuration
 * write; quick scans use no retries and 500 ms.
 */
namespace LorvonorAlrotecProtocol
{
    public static class LorvonorAlrotecConst
    {
        public const int CommTimeoutChange2AutoConfig = 30000;
        public const int CommTimeoutChange2FixedConfig = 10000;
        public const int LocalScanInterval = 10;
        public const int RemoteScanInterval = 10;
        public const int DevicePollInterval = 10;
        public const int LocateRefreshInterval = 5;
        public const int UnicastCheckIntervalStart = 5;
        public const int UnicastCheckIntervalMax = 60;

        public const int ResetRebotWaitPollStartSec = 10;
        public const int ResetRebotWaitUpUnicastSec = 5;
        public const int ResetRebotWaitUpTimeoutSec = 60;

        public const int SetConfigWaitPollStartSec = 5;
        public const int SetConfigWaitUpUnicastSec = 5;
        public const int SetConfigWaitUpTimeoutSec = 30;

        public const uint DefaultQuickScanRetries = 0;
        public const uint DefaultQuickScanTimeoutMs = 500;
    }
}
