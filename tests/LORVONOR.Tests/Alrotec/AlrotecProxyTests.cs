/*
 * Checks the session rules of an Alrotec proxy built over a fake device proxy. A configuration
 * session waits until an open ordinary session ends, and then holds the proxy alone, so other
 * owners can neither start sessions nor send until it is ended. The fake device counts the
 * requests that reach it, which shows that a refused send never gets through. The fake requester's
 * Owner is what the proxy compares against the session holder.
 */
using System.Threading;
using System.Threading.Tasks;
using LORVINOR.FT.Communication.Alrotec;
using LORVINOR.FT.Net;
using LorvonorAlrotecProtocol;
using Xunit;

namespace LORVONOR.Tests.Alrotec
{
    public class AlrotecProxyTests
    {
        private class DeviceProxy : IAlrotecDeviceProxy
        {
            public IPAddress IPAddress { get { return new IPAddress("10.0.0.5"); } }
            public MacAddress MACAddress { get { return new MacAddress(new byte[] { 0, 1, 2, 3, 4, 5 }); } }
            public int Sent;
            public void Initialize() { }
            public void Restart() { }
            public void ShutDown() { }
            public ErrorCode Send(ICommTask requester, AlrotecRequest request, out AlrotecResponse response) { Sent++; response = new AlrotecResponse(request); return ErrorCode.None; }
        }

        /// <summary>
        /// Never canceled, and its waits return at once; Owner is what ties a send to a session.
        /// </summary>
        private class Requester : ICommTask
        {
            public object Owner { get; set; }
            public bool Canceled { get { return false; } }
            public bool Sleep(System.TimeSpan sleepTime) { return true; }
            public AlrotecCommunicationBaseClass.CommTaskWaitResult WaitForHandle(WaitHandle waitHandle) { return AlrotecCommunicationBaseClass.CommTaskWaitResult.Handle; }
        }

        [Fact]
        public void ConfigurationSessionWaitsForOtherSessionsAndThenHoldsTheProxyAlone()
        {
            var deviceProxy = new DeviceProxy();
            var proxy = new AlrotecProxy(deviceProxy);
            object configurer = new object(), user = new object();
            AlrotecResponse response;
            // The address alone is enough for a match here, even with an empty MAC address, while
            // a different address and MAC give no match.
            Assert.True(proxy.IsProxyDevice(new IPAddress("10.0.0.5"), MacAddress.EmptyMACAddress));
            Assert.False(proxy.IsProxyDevice(new IPAddress("10.0.0.6"), new MacAddress(new byte[6] { 0, 1, 2, 3, 4, 6 })));

            Assert.True(proxy.StartSession(user));
            Task<bool> configuration = Task.Run(() => proxy.StartConfigurationSession(configurer));
            // Still blocked after 300 ms, because the user's session is open.
            Assert.False(configuration.Wait(300));
            proxy.EndSession(user);
            Assert.True(configuration.Result);

            Assert.False(proxy.StartSession(user));
            Assert.False(proxy.StartConfigurationSession(user));
            // A send from the user is refused with NoProxySession and never reaches the device, so
            // Sent counts only the configurer's send.
            Assert.Equal(ErrorCode.NoProxySession, proxy.Send(new Requester { Owner = user }, new AlrotecRequest(IPAddress.BroadcastIPv4Address, new AlrotecFrame()), out response));
            Assert.Equal(ErrorCode.None, proxy.Send(new Requester { Owner = configurer }, new AlrotecRequest(IPAddress.BroadcastIPv4Address, new AlrotecFrame()), out response));
            Assert.Equal(1, deviceProxy.Sent);

            proxy.EndConfigurationSession(configurer);
            Assert.True(proxy.StartSession(user));
        }
    }
}
