/*
 * Runs the Alrotec protocol against simulated field devices on the plant network and checks what
 * it finds, writes, locates, reboots, resets, streams and discovers. Each test starts one or more
 * AlrotecFieldDevice instances through Device, then opens a ProtocolRun. Calls into the protocol
 * and its device objects go through run.Dispatcher.Run, while Wait.Until polls for results that
 * arrive by callback. Reached must succeed before a device is used, since it waits for both the
 * found list entry and the read device data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Devices;
using LORVONOR.Tests.Support;
using LorvonorAlrotecProtocol;
using LorvonorCore;
using Xunit;
using FTIPAddress = LORVINOR.FT.Net.IPAddress;

namespace LORVONOR.Tests.Protocols
{
    /// <summary>
    /// Shares the xUnit collection with AlrotecRemoteSubnetTests, so the two classes never run in
    /// parallel and never see each other's remote devices.
    /// </summary>
    [Collection("Remote subnet")]
    public class AlrotecProtocolTests
    {
        /// <summary>
        /// Builds and starts a simulated device whose MAC ends in the serial split into two byte
        /// pairs. For example, serial "1105" gives "00-0D-81-00-11-05", so the serial needs at
        /// least four characters or Substring throws. Extra settings are appended after the fixed
        /// ones.
        /// </summary>
        internal static AlrotecFieldDevice Device(IPAddress address, string serial, params string[] settings)
        {
            var device = new AlrotecFieldDevice(new Settings(new[] { "address=" + address, "serial=" + serial,
                "mac=00-0D-81-00-" + serial.Substring(0, 2) + "-" + serial.Substring(2, 2), "rebootms=2000" }.Concat(settings).ToArray()));
            device.Start();
            return device;
        }

        /// <summary>Waits until the device has been read and is reached by unicast.</summary>
        internal static ILorvonorDevice Reached(ProtocolRun run, IPAddress address)
        {
            // The found-list check runs on the dispatcher. The wait fails after 15 seconds with a
            // message naming the address.
            Wait.Until(() => run.Dispatcher.Run(() => run.Found.Any(d => d.IPAddress == new FTIPAddress(address))), 15000, "the device at " + address);
            ILorvonorDevice device = run.Device(new FTIPAddress(address));
            // A non-null SoftwareRevision is taken as the sign that the device data has been read,
            // not just that the device was found.
            Wait.Until(() => device.State == LorvonorDeviceState.UnicastConnection && device.Data.SoftwareRevision != null, 15000, "the device's data");
            return device;
        }

        /// <summary>
        /// Validates, then writes on the dispatcher, and asserts that exactly one write result
        /// arrives within 40 seconds and equals the expected one.
        /// </summary>
        private static void Write(ProtocolRun run, ILorvonorDevice device, LorvonorConfigData config, LorvonorWriteResult expected)
        {
            var results = new List<LorvonorWriteResult>();
            run.Dispatcher.Run(() =>
            {
                string error;
                bool restart;
                // A failed validation fails the test with the validation error as its message,
                // before any write is sent.
                Assert.True(device.Validate("write", config, out error), error);
                return device.Write("write", config, out restart, (sender, result) => results.Add(result));
            });
            Wait.Until(() => results.Count > 0, 40000, "the write");
            Assert.Equal(new List<LorvonorWriteResult> { expected }, results);
        }

        [Fact]
        public void FindsDevicesWritesTagAndAddressAndLocates()
        {
            // Device a has the richest settings and is checked field by field below. Device b only
            // serves the locate part and a second tag.
            using (AlrotecFieldDevice a = Device(PlantNetwork.Device(5), "1105", "tag=Boiler", "software=2.1.0", "dns1=10.77.0.53", "producttype=Transmitter T1"))
            using (AlrotecFieldDevice b = Device(PlantNetwork.Device(6), "1106", "tag=Pump"))
            using (var run = new ProtocolRun(new AlrotecProtocol()))
            {
                ILorvonorDevice deviceA = Reached(run, PlantNetwork.Device(5));
                ILorvonorDevice deviceB = Reached(run, PlantNetwork.Device(6));
                Assert.Equal("Dordevel+Quadalio", deviceA.Data.Manufacturer);
                Assert.Equal("Transmitter T1", deviceA.Data.ProductType);
                Assert.Equal("1105", deviceA.Data.SerialNo);
                Assert.Equal("2.1.0", deviceA.Data.SoftwareRevision);
                Assert.Equal("Boiler", deviceA.Data.Tag);
                Assert.Equal("Pump", deviceB.Data.Tag);
                Assert.Equal(new FTIPAddress("10.77.0.53"), deviceA.Data.NameServer1Act);
                Assert.Equal(new FTIPAddress("255.255.255.0"), deviceA.Data.EthernetInterfaces[0].IpConfigurations[0].SubnetMaskAct);
                // The subnet name is expected to contain "plant0", the local scanned subnet of the
                // simulated network.
                Assert.Contains("plant0", deviceA.Subnet);
                Assert.True(run.Protocol.IsKnown(new FTIPAddress(PlantNetwork.Device(6))));

                // Each Applicable flag marks its value for writing. The write is checked on both
                // sides: in the simulated device, and later in the protocol's re-read data.
                var tagAndDomain = new LorvonorConfigData { Tag = "Boiler 2", TagApplicable = true, DefaultDomain = "plant.local", DefaultDomainApplicable = true };
                Write(run, deviceA, tagAndDomain, LorvonorWriteResult.Successful);
                Assert.Equal("Boiler 2", a.Tag);
                Assert.Equal("plant.local", a.Get("Dns.Domain"));
                // The protocol's copy of the data updates only after a re-read, so it is polled
                // instead of asserted at once.
                Wait.Until(() => deviceA.Data.Tag == "Boiler 2" && deviceA.Data.DefaultDomainAct == "plant.local", 5000, "the new tag and default domain");

                var ip = new LorvonorConfigIpConfiguration
                {
                    Address = new FTIPAddress(PlantNetwork.Device(7)), SubnetMask = new FTIPAddress("255.255.255.0"), DefaultGateway = FTIPAddress.EmptyIPv4Address,
                    IpConfigurationApplicable = true, AddressApplicable = true, SubnetMaskApplicable = true, DefaultGatewayApplicable = true,
                };
                var addressChange = new LorvonorConfigData { EthernetInterfaces = new[] { new LorvonorConfigEthernetInterface { InterfaceApplicable = true, IpConfigurations = new[] { ip } } } };
                Write(run, deviceA, addressChange, LorvonorWriteResult.Successful);
                // After the address change the simulated device moves to Device(7), the protocol's
                // device object follows it, and the new address is known to the protocol.
                Assert.Equal(PlantNetwork.Device(7), a.Address);
                Assert.Equal(new FTIPAddress(PlantNetwork.Device(7)), deviceA.IPAddress);
                Wait.Until(() => deviceA.State == LorvonorDeviceState.UnicastConnection, 15000, "unicast at the new address");
                Assert.True(run.Protocol.IsKnown(new FTIPAddress(PlantNetwork.Device(7))));

                var located = new List<LorvonorLocateResult>();
                // Locate with true reports its result through the callback. Exactly one Success
                // result is expected, and the simulated device must be locating.
                run.Dispatcher.Run(() => { deviceB.Locate("locate", true, (sender, result) => located.Add(result)); return 0; });
                Wait.Until(() => located.Count == 1, 5000, "locate on");
                Assert.Equal(LorvonorLocateResult.Success, located[0]);
                Assert.True(b.Locating);
                Assert.Equal(LorvonorDeviceState.Locating, deviceB.State);
                // Switching locate off passes no callback, so the test watches the simulated
                // device and the state instead.
                run.Dispatcher.Run(() => { deviceB.Locate("locate", false); return 0; });
                Wait.Until(() => !b.Locating, 5000, "locate off");
                Assert.Equal(LorvonorDeviceState.Normal, deviceB.State);
            }
        }

        [Fact]
        public void RebootAndResetEndWhenTheDeviceAnswersAgainAndTheLogIsStreamed()
        {
            using (AlrotecFieldDevice c = Device(PlantNetwork.Device(8), "1108", "logs=system,network"))
            using (AlrotecFieldDevice d = Device(PlantNetwork.Device(9), "1109", "tag=Factory"))
            using (var run = new ProtocolRun(new AlrotecProtocol()))
            {
                ILorvonorDevice deviceC = Reached(run, PlantNetwork.Device(8));
                ILorvonorDevice deviceD = Reached(run, PlantNetwork.Device(9));
                // The tag is changed before the reset, so the later "Factory" check shows that the
                // reset restored the tag from the device's settings.
                d.Tag = "Changed";

                var results = new List<string>();
                run.Dispatcher.Run(() =>
                {
                    deviceC.Reboot("reboot", (sender, result) => results.Add("reboot " + (result == LorvonorResetRebootResult.Done)));
                    deviceD.ResetToDefaults("reset", true, (sender, result) => results.Add("reset " + (result == LorvonorResetRebootResult.Done)));
                    return 0;
                });
                // Reboot and reset callbacks may arrive in either order, so the results are sorted
                // before they are compared.
                Wait.Until(() => results.Count == 2, 40000, "reboot and reset");
                Assert.Equal(new[] { "reboot True", "reset True" }, results.OrderBy(r => r));
                Assert.Equal("Factory", d.Tag);

                Wait.Until(() => deviceC.State == LorvonorDeviceState.UnicastConnection, 15000, "the rebooted device");
                // After the reboot the log names are read again and keep the order given in the
                // "logs" setting.
                Assert.Equal(new[] { "system", "network" }, deviceC.Data.LogNames);
                using (var receiver = new UdpClient(new IPEndPoint(IPAddress.Any, 0)))
                {
                    // Binding to port 0 lets the system pick a free port, which is then passed to
                    // DumpLog as the target.
                    int port = ((IPEndPoint)receiver.Client.LocalEndPoint).Port;
                    Assert.True(run.Dispatcher.Run(() => deviceC.DumpLog("log", "network", new FTIPAddress(PlantNetwork.ToolAddress), (ushort)port)));
                    var text = new StringBuilder();
                    // The stream has no end marker. The receive loop ends when no datagram arrives
                    // for one second and Receive throws a SocketException.
                    receiver.Client.ReceiveTimeout = 1000;
                    try
                    {
                        while (true)
                        {
                            IPEndPoint from = null;
                            byte[] datagram = receiver.Receive(ref from);
                            // Each datagram starts with a 4-byte big-endian offset that must equal
                            // the text length received so far. For example, a second datagram
                            // after 50 bytes of text carries 0,0,0,50. This check also shows that
                            // no datagram was lost or reordered.
                            Assert.Equal(text.Length, datagram[0] << 24 | datagram[1] << 16 | datagram[2] << 8 | datagram[3]);
                            text.Append(Encoding.ASCII.GetString(datagram, 4, datagram.Length - 4));
                        }
                    }
                    catch (SocketException) { }
                    Assert.Contains("network entry 200", text.ToString());
                    // The network log is expected to hold 200 CRLF-separated lines, the last one
                    // being "network entry 200".
                    Assert.Equal(200, text.ToString().Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries).Length);
                }
                Assert.True(run.Dispatcher.Run(() => deviceC.ClearLog("log", "system")));
                // An unknown log name makes DumpLog return false.
                Assert.False(run.Dispatcher.Run(() => deviceC.DumpLog("log", "unknown", new FTIPAddress(PlantNetwork.ToolAddress), 9)));
            }
        }

        [Fact]
        public void DiscoverOfAnAddressInNoScannedSubnetCallsBackOnce()
        {
            // Remote(1) hosts a device, while Remote(2) hosts none. Neither address lies in a
            // subnet that the protocol scans by itself.
            using (Device(PlantNetwork.Remote(1), "1201", "tag=Remote"))
            using (var run = new ProtocolRun(new AlrotecProtocol()))
            {
                var results = new List<LorvonorDiscoverResult>();
                run.Dispatcher.Run(() => run.Protocol.Discover(new FTIPAddress(PlantNetwork.Remote(1)), (sender, result) => results.Add(result)));
                run.Dispatcher.Run(() => run.Protocol.Discover(new FTIPAddress(PlantNetwork.Remote(2)), (sender, result) => results.Add(result)));
                Wait.Until(() => results.Count == 2, 10000, "both callbacks");
                // The extra second gives any late second callback for the same address time to
                // arrive before the count is checked.
                System.Threading.Thread.Sleep(1000);

                // The results are compared as integers, in call order: Success for the device that
                // answered, NoResponse for the empty address.
                Assert.Equal(new[] { LorvonorDiscoverResult.Success, LorvonorDiscoverResult.NoResponse }.Cast<int>(), results.Cast<int>());
                ILorvonorDevice remote = Reached(run, PlantNetwork.Remote(1));
                Assert.Equal("Remote", remote.Data.Tag);
                Assert.StartsWith("Remote subnet", remote.Subnet);
                Assert.True(run.Protocol.IsKnown(new FTIPAddress(PlantNetwork.Remote(1))));
            }
        }
    }
}
