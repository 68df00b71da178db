/*
 * Runs the Moxa protocol against one simulated device server and follows a found device through
 * reading its values, a refresh after a change, and switching its locate signal on and off. Calls
 * into the device run on the run's dispatcher thread. Their results arrive later, so each step
 * waits with Wait.Until before it asserts. Last, the server falls silent and a locate request must
 * end in Error.
 */
using System.Collections.Generic;
using System.Linq;
using Devices;
using LORVONOR.Tests.Support;
using LorvonorCore;
using WeldaVio;
using Xunit;
using FTIPAddress = LORVINOR.FT.Net.IPAddress;

namespace LORVONOR.Tests.Protocols
{
    public class MoxaProtocolTests
    {
        [Fact]
        public void FindsDeviceReadsItsValuesRefreshesAndLocates()
        {
            // These settings give a static address setup (ipmode=0) and every value the assertions
            // read back; deviceid 0x5110 reappears in the product name NPort 5110.
            using (var moxa = new MoxaDeviceServer(new Settings("address=" + PlantNetwork.Device(4), "mac=00-90-E8-11-22-33", "deviceid=0x5110",
                "version=1.3", "serial=4711", "tag=Line 4", "ipmode=0", "mask=255.255.255.0", "gateway=10.77.0.254", "dns1=10.77.0.53", "dns2=10.77.0.54")))
            {
                moxa.Start();
                using (var run = new ProtocolRun(new MoxaProtocol()))
                {
                    run.WaitForScan(10000);
                    ILorvonorDevice device = run.Device(PlantNetwork.FTDevice(4));
                    ILorvonorData data = device.Data;
                    // The reads fill values one after another; the test waits on the second name
                    // server, taken as the last one filled, before it checks the rest.
                    Wait.Until(() => !data.NameServer2Act.IsEmpty, 5000, "the read chain");

                    Assert.Equal("Moxa", data.Manufacturer);
                    Assert.Equal("NPort 5110", data.ProductType);
                    Assert.Equal("1.3", data.SoftwareRevision);
                    Assert.Equal("4711", data.SerialNo);
                    Assert.Equal("Line 4", data.Tag);
                    ILorvonorIpConfiguration ip = data.EthernetInterfaces[0].IpConfigurations[0];
                    Assert.Equal(LorvonorIpAddressSource.Static, ip.AddressSource);
                    Assert.Equal(new FTIPAddress("255.255.255.0"), ip.SubnetMaskAct);
                    Assert.Equal(new FTIPAddress("10.77.0.254"), ip.DefaultGatewayAct);
                    Assert.Equal(new FTIPAddress("10.77.0.53"), data.NameServer1Act);
                    Assert.Equal(new FTIPAddress("10.77.0.54"), data.NameServer2Act);

                    moxa.Tag = "Line 5";
                    // RefreshData and Locate are called on the dispatcher thread; Run takes a
                    // function, hence the return of 0.
                    run.Dispatcher.Run(() => { device.RefreshData("refresh"); return 0; });
                    Wait.Until(() => data.Tag == "Line 5", 5000, "the refreshed tag");

                    var results = new List<LorvonorLocateResult>();
                    run.Dispatcher.Run(() => { device.Locate("locate", true, (sender, result) => results.Add(result)); return 0; });
                    Wait.Until(() => results.Count == 1, 5000, "locate on");
                    Assert.True(moxa.Locating);
                    run.Dispatcher.Run(() => { device.Locate("locate", false, (sender, result) => results.Add(result)); return 0; });
                    Wait.Until(() => results.Count == 2, 5000, "locate off");
                    Assert.False(moxa.Locating);

                    moxa.Silent = true;
                    run.Dispatcher.Run(() => { device.Locate("locate", true, (sender, result) => results.Add(result)); return 0; });
                    // The silent server never answers, so the third callback comes only once the
                    // protocol gives up; the wait allows 8 seconds for this.
                    Wait.Until(() => results.Count == 3, 8000, "locate without an answer");
                    // Callbacks arrive in request order: on, off, then the unanswered request.
                    Assert.Equal(new List<LorvonorLocateResult> { LorvonorLocateResult.Success, LorvonorLocateResult.Success, LorvonorLocateResult.Error }, results);
                }
            }
        }
    }
}
