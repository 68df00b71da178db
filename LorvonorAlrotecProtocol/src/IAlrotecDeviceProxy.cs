/*
 * The contract of a device that relays requests for others: its address and MAC address, setup,
 * sending a request on behalf of a task with an error code and the response as results, restart
 * and shutdown.
 */
using System.Net;

using LORVINOR.FT.Communication;
using LORVINOR.FT.Communication.Alrotec;
using LORVINOR.FT.Net;
using LORVINOR.FT.Net.NetworkInterfaceManager;

namespace LorvonorAlrotecProtocol
{
    #region IAlrotecDeviceProxy / AlrotecDeviceProxy
    public interface IAlrotecDeviceProxy
    {
        LORVINOR.FT.Net.IPAddress IPAddress {get;}
        
        LORVINOR.FT.Net.MacAddress MACAddress { get; }

        void Initialize();

        ErrorCode Send(ICommTask requester, AlrotecRequest request, out AlrotecResponse response);

        void Restart();

        void ShutDown();
    }
    #endregion
}
