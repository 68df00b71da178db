/*
 * Tests the Alrotec protocol reaching devices outside the scanned local subnet, through a proxy
 * field device or a diagnostic gateway. The proxy test discovers one remote device by address,
 * expects the devices behind it to appear, and then uses the proxy's session API through
 * reflection to check that a write waits for other sessions. The gateway test starts a
 * DiagnosticGateway on the local subnet and checks that its neighbour is read through calls that
 * the gateway records.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Devices;
using LORVONOR.Tests.Support;
using LorvonorAlrotecProtocol;
using LorvonorCore;
using Xunit;
using FTIPAddress = LORVINOR.FT.Net.IPAddress;

namespace LORVONOR.Tests.Protocols
{
    // The remote subnet is shared: a gateway of one test would also show another's remote devices.
    [Collection("Remote subnet")]
    public class AlrotecRemoteSubnetTests
    {
        /// <summary>
        /// The "relay" setting points the proxy at Remote(0). The device behind it is never
        /// discovered directly.
        /// </summary>
        [Fact]
        public void DiscoverOfAProxyDeviceFindsTheDevicesBehindItAndAWriteToItHoldsTheProxy()
        {
            // The proxy device stands in the remote subnet: the program reaches it by unicast, not by broadcast.
            using (AlrotecFieldDevice proxy = AlrotecProtocolTests.Device(PlantNetwork.Remote(10), "1310", "relay=" + PlantNetwork.Remote(0), "tag=Proxy"))
            using (AlrotecFieldDevice behind = AlrotecProtocolTests.Device(PlantNetwork.Remote(11), "1311", "tag=Behind"))
            using (var run = new ProtocolRun(new AlrotecProtocol()))
            {
                var results = new List<LorvonorDiscoverResult>();
                run.Dispatcher.Run(() => run.Protocol.Discover(new FTIPAddress(PlantNetwork.Remote(10)), (sender, result) => results.Add(result)));
                ILorvonorDevice proxyDevice = AlrotecProtocolTests.Reached(run, PlantNetwork.Remote(10));
                ILorvonorDevice behindDevice = AlrotecProtocolTests.Reached(run, PlantNetwork.Remote(11));
                // A single Discover call yields exactly one callback, even though it makes two
                // devices known.
                Assert.Equal(1, results.Count);
                Assert.Equal("Behind", behindDevice.Data.Tag);
                Assert.StartsWith("Remote subnet", behindDevice.Subnet);
                // Relayed counts the traffic the proxy passed on. A positive value shows that the
                // device behind it was reached through the proxy.
                Assert.True(proxy.Relayed > 0);

                // A write to the proxy device waits for the sessions of other users of the proxy to end.
                var servedProxy = (AlrotecProxy)typeof(AlrotecDevice).GetProperty("ServedProxy", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(proxyDevice);
                var user = new object();
                // A foreign session is opened first, so the write below has to wait for it to end.
                Assert.True(servedProxy.StartSession(user));
                var written = new List<LorvonorWriteResult>();
                run.Dispatcher.Run(() =>
                {
                    bool restart;
                    return proxyDevice.Write("write", new LorvonorConfigData { Tag = "Proxy 2", TagApplicable = true }, out restart, (sender, result) => written.Add(result));
                });
                // For 1.5 seconds no write result may arrive, and the simulated proxy must keep
                // its old tag.
                System.Threading.Thread.Sleep(1500);
                Assert.Empty(written);
                Assert.Equal("Proxy", proxy.Tag);
                servedProxy.EndSession(user);
                Wait.Until(() => written.Count == 1, 5000, "the write");
                Assert.Equal("Proxy 2", proxy.Tag);
                // Starting a session succeeds again after the write, which shows that the write
                // released the proxy.
                Assert.True(servedProxy.StartSession(user));
            }
        }

        [Fact]
        public void GatewayOnTheLocalSubnetListsItsNeighboursAndTunnelsToThem()
        {
            // The gateway relays to the same Remote(0) as the proxy test, which is why both
            // classes share the collection.
            using (var gateway = new DiagnosticGateway(new Settings("address=" + PlantNetwork.Device(12), "mac=00-0D-81-00-14-12", "serial=1412", "relay=" + PlantNetwork.Remote(0))))
            using (AlrotecFieldDevice neighbour = AlrotecProtocolTests.Device(PlantNetwork.Remote(12), "1512", "tag=Segment 1"))
            {
                gateway.Start();
                using (var run = new ProtocolRun(new AlrotecProtocol()))
                {
                    ILorvonorDevice gatewayDevice = AlrotecProtocolTests.Reached(run, PlantNetwork.Device(12));
                    // The protocol represents the gateway with its own device type, not as a plain
                    // field device.
                    Assert.IsType<DGW>(gatewayDevice);
                    ILorvonorDevice neighbourDevice = AlrotecProtocolTests.Reached(run, PlantNetwork.Remote(12));
                    Assert.Equal("Segment 1", neighbourDevice.Data.Tag);
                    Assert.Equal("1512", neighbourDevice.Data.SerialNo);
                    // The gateway logs the calls it served. These two entries show that the
                    // neighbour was listed and its data was fetched through the tunnel.
                    Assert.Contains("FindNeighbours", gateway.Calls);
                    Assert.Contains("TunnelALROTEC", gateway.Calls);
                }
            }
        }
    }
}
