using LorvonorCore;

namespace LorvonorAlrotecProtocol
{
    /// <summary>
    /// Delegates shared by the device manager and the protocol that subscribes to its events.
    /// </summary>
    internal delegate void AlrotecDeviceEventHandler(object sender, AlrotecDeviceEventArgs e);

    internal delegate void AlrotecDeviceIdentificationEventHandler(object sender, AlrotecDeviceIdentificationEventArgs e);

    internal delegate void AlrotecDiscoverCompletedCallback(AlrotecDeviceManager sender, LorvonorDiscoverResult result);
}
