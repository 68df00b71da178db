using System;

namespace LorvonorCore
{
    /// <summary>
    /// Event arguments for LORVONOR events
    /// </summary>
    public class LorvonorDeviceEventArgs : EventArgs
    {
        private ILorvonorDevice lorvonorDevice;

        public ILorvonorDevice LorvonorDevice
        {
            get
            {
                return lorvonorDevice;
            }
        }

        /// <param name="lorvonorDevice">The LORVONOR device the event refers to</param>
        public LorvonorDeviceEventArgs(ILorvonorDevice lorvonorDevice)
        {
            // Stored as given; a null device is not rejected.
            this.lorvonorDevice = lorvonorDevice;
        }
    }
}
