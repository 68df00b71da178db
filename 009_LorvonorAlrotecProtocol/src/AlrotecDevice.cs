using System.Net;
using System.Windows.Forms;
using System.Xml.Serialization;

using LorvonorCore;
using LORVINOR.FT.Communication;
using LORVINOR.FT.Communication.Alrotec;
using LORVINOR.FT.DataTypes;
using LORVINOR.FT.Net;
using LORVINOR.FT.Net.NetworkInterfaceManager;
using LORVINOR.FT.Utilities;

namespace LorvonorAlrotecProtocol
{
    #region IAlrotecDevice
    public interface IAlrotecDevice : ILorvonorDevice
    {
        AlrotecCommunicationMode CommunicationMode { get; set; }

        /// <summary>
        /// Initialize receives the identification data before Start supplies the address and proxy.
        /// </summary>
        void Initialize(AlrotecDeviceIdentificationData identificationData, string baseSubnet);
        
        void Start(LORVINOR.FT.Net.IPAddress ipAddress, AlrotecProxy proxy, AlrotecCommunicationMode communicationMode);

        void AnnounceReceived(LORVINOR.FT.Net.IPAddress ipAddress);

        void UpdateSubnetName(string baseSubnet);

        void ShutDown();

        /// <summary>
        /// WaitDown follows ShutDown and waits for the device to finish stopping.
        /// </summary>
        void WaitDown();

        IAlrotecDeviceProxy GetDeviceProxy();
    }
    #endregion


    public enum AlrotecCommunicationMode
    {
        Default,
        /// <summary>
        /// BroadcastOnly stops the device from switching to unicast requests.
        /// </summary>
        BroadcastOnly
    }
}
