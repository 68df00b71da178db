namespace LorvonorAlrotecProtocol
{
    public interface IAlrotecPluginDevice
    {
        /// <summary>
        /// Sets e.AlrotecDeviceInstance to claim the device; leaving it null passes the device to the
        /// next handler.
        /// </summary>
        void IdentifyDevice(object sender, AlrotecPluginDeviceIdentificationEventArgs e);
    }
}
