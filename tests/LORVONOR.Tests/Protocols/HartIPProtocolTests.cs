/*
 * Drives the HART-IP protocol against simulated field devices and checks how discovery replies are
 * parsed. The first test starts three devices and waits for a scan. It checks the data each device
 * reports, then silences one and renames another, and checks that the next scan follows both. The
 * second test builds a well-formed discovery reply byte by byte and spoils it four ways, each of
 * which the DiscoveryResponse constructor must refuse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Devices;
using DorsaNor;
using LORVONOR.Tests.Support;
using LorvonorCore;
using Xunit;

namespace LORVONOR.Tests.Protocols
{
    public class HartIPProtocolTests
    {
        [Fact]
        public void FindsDevicesAndFollowsSilenceAndTagChanges()
        {
            // The first two devices give no maker setting, and their maker and product come out as
            // plain numbers; the third gives a maker and a type that the lists name.
            using (var first = new HartIpDevice(new Settings("address=" + PlantNetwork.Device(0), "deviceid=0x123456", "devicetype=0xE0A1", "tag=TT-101 Kessel")))
            using (var second = new HartIpDevice(new Settings("address=" + PlantNetwork.Device(1), "deviceid=0x000042", "devicetype=0xE1A2", "tag=PT-7")))
            using (var listed = new HartIpDevice(new Settings("address=" + PlantNetwork.Device(10), "deviceid=0x000043", "manufacturer=0x26", "devicetype=0x260D", "revision=5")))
            {
                first.Start();
                second.Start();
                listed.Start();
                using (var run = new ProtocolRun(new HartIPProtocol()))
                {
                    run.WaitForScan(10000);
                    Assert.Equal(3, run.Found.Count);
                    ILorvonorDevice a = run.Device(PlantNetwork.FTDevice(0));
                    ILorvonorDevice b = run.Device(PlantNetwork.FTDevice(1));
                    Assert.Equal("93", a.Data.Manufacturer);
                    Assert.Equal("161", a.Data.ProductType);
                    Assert.Equal("57762", b.Data.ProductType);
                    // A device of the HART lists shows its maker's and its own name.
                    ILorvonorDevice c = run.Device(PlantNetwork.FTDevice(10));
                    Assert.Equal("Rosemount [38]", c.Data.Manufacturer);
                    // 0x26 is 38 and the low byte of 0x260D is 13, the numbers shown in brackets
                    // after the names.
                    Assert.Equal("3044C temperature transmitter [13]", c.Data.ProductType);
                    // The serial number is the device id read as a number: 0x123456 is 1193046.
                    Assert.Equal("1193046", a.Data.SerialNo);
                    Assert.Equal("TT-101 Kessel", a.Data.Tag);
                    Assert.Contains("plant0", a.Subnet);
                    Assert.NotNull(a.SubnetId);
                    Assert.Equal(LorvonorDeviceState.Ready, a.State);
                    Assert.True(run.Protocol.IsKnown(PlantNetwork.FTDevice(1)));
                    // No device was started at index 2, so the protocol must not know that
                    // address.
                    Assert.False(run.Protocol.IsKnown(PlantNetwork.FTDevice(2)));

                    bool changed = false;
                    // The handler is attached before the tag changes so that the event raised by
                    // the next scan is seen.
                    b.DeviceDataChanged += (sender, e) => changed = true;
                    // Both changes fall before the same scan: the silenced device must drop to
                    // NotReady, and the renamed one must report its new tag.
                    first.Silent = true;
                    second.Tag = "PT-7 new";
                    run.WaitForScan();

                    Assert.Equal(LorvonorDeviceState.NotReady, a.State);
                    Assert.True(changed);
                    Assert.Equal("PT-7 new", b.Data.Tag);
                }
            }
        }
    }

    public class HartIPDiscoveryResponseTests
    {
        private static HartIPFrame Reply(Func<byte[], byte[]> change)
        {
            // Layout: 16 GUID bytes, then bytes 16 to 19 with 1 at 16 and a big-endian length in
            // the last two, the IPv4 address at 20 to 23, twelve zero bytes and two final bytes,
            // 38 bytes in all.
            var payload = new List<byte>(HartIPConsts.DiscoveryGuid.ToByteArray()) { 1, 0, 0, 0 };
            payload.AddRange(new byte[] { 10, 0, 0, 5 }.Concat(new byte[12]).Concat(new byte[] { 0x13, 0xE6 }));
            byte[] bytes = payload.ToArray();
            bytes[18] = 0;
            // The length 38 fits in one byte, so the high byte at 18 stays zero.
            bytes[19] = (byte)bytes.Length;
            return new HartIPFrame { Payload = change(bytes) };
        }

        [Fact]
        public void WrongGuidVersionOrSizeIsRefused()
        {
            Assert.Equal(new LORVINOR.FT.Net.IPAddress("10.0.0.5"), new DiscoveryResponse(Reply(p => p)).DeviceIPAddress);
            // Each spoiled reply changes one thing: a GUID bit, 2 instead of 1 at byte 16, a
            // length one too high, or the last byte cut off so that 37 bytes remain against a
            // length of 38.
            Assert.ThrowsAny<Exception>(() => new DiscoveryResponse(Reply(p => { p[0] ^= 1; return p; })));
            Assert.ThrowsAny<Exception>(() => new DiscoveryResponse(Reply(p => { p[16] = 2; return p; })));
            Assert.ThrowsAny<Exception>(() => new DiscoveryResponse(Reply(p => { p[19]++; return p; })));
            Assert.ThrowsAny<Exception>(() => new DiscoveryResponse(Reply(p => p.Take(37).ToArray())));
        }
    }
}
