using System;
using LORVINOR.FT.Communication.Alrotec;
using LORVINOR.FT.Net.NetworkInterfaceManager;
using LorvonorCore;

namespace LorvonorAlrotecProtocol
{
    public class AlrotecDeviceEventArgs : EventArgs
    {
        public AlrotecDeviceEventArgs(IAlrotecDevice alrotecDevice)
        {
            AlrotecDevice = alrotecDevice;
        }

        public IAlrotecDevice AlrotecDevice { get; private set; }
    }

    /// <summary>
    /// Asks the handler which device class serves the identified device; it sets
    /// AlrotecDeviceInstance, or leaves it null to reject the device.
    /// </summary>
    public class AlrotecDeviceIdentificationEventArgs : EventArgs
    {
        public AlrotecDeviceIdentificationEventArgs(AlrotecDeviceIdentificationData identificationData)
        {
            IdentificationData = identificationData;
        }

        public AlrotecDeviceIdentificationData IdentificationData { get; private set; }

        public IAlrotecDevice AlrotecDeviceInstance { get; set; }
    }

    /// <summary>
    /// What a plug-in gets to create its device class with.
    /// </summary>
    public class AlrotecPluginDeviceIdentificationEventArgs : AlrotecDeviceIdentificationEventArgs
    {
        public AlrotecPluginDeviceIdentificationEventArgs(AlrotecDeviceIdentificationData identificationData, AlrotecClient alrotecHandler,
            ILorvonorFrameApplication frameApplication, NetworkInterfaceManager networkIfManager)
            : base(identificationData)
        {
            AlrotecHandler = alrotecHandler;
            FrameApplication = frameApplication;
            NetworkIfManager = networkIfManager;
        }

        public AlrotecClient AlrotecHandler { get; private set; }

        public ILorvonorFrameApplication FrameApplication { get; private set; }

        public NetworkInterfaceManager NetworkIfManager { get; private set; }
    }

    /// <summary>
    /// Lets a subscriber of AlrotecProtocol.DeviceIdentification veto a device.
    /// </summary>
    public class AlrotecExtDeviceIdentificationEventArgs : EventArgs
    {
        public AlrotecExtDeviceIdentificationEventArgs(AlrotecDeviceIdentificationData identificationData)
        {
            IdentificationData = identificationData;
            AddDevice = true;
        }

        public AlrotecDeviceIdentificationData IdentificationData { get; private set; }

        public bool AddDevice { get; set; }
    }
}
