/*
 * Tests the EtherNet/IP protocol against two simulated adapters, and tests the frame parser on
 * hand-built replies. The first test checks how identity fields are shown, then how state changes
 * and silent devices are handled with and without the KeepLostDevicesInList option. Reply and Item
 * build a reply frame from an item count and items, each item being a type, a length and a zeroed
 * body.
 */
using System;
using System.IO;
using System.Linq;
using Devices;
using EvlaDor;
using LORVONOR.Tests.Support;
using LorvonorCore;
using Xunit;

namespace LORVONOR.Tests.Protocols
{
    public class EthernetIPProtocolTests
    {
        [Fact]
        public void FindsDevicesFollowsStateChangesAndKeepsOrDropsLostDevices()
        {
            using (var first = new EthernetIpDevice(new Settings("address=" + PlantNetwork.Device(2), "vendor=1", "devicetype=0x0C", "productcode=77", "revision=2.3", "serial=0x12345678", "name=Adapter A")))
            using (var second = new EthernetIpDevice(new Settings("address=" + PlantNetwork.Device(3), "vendor=4242", "devicetype=0x2B", "serial=99", "name=")))
            {
                first.Start();
                second.Start();
                using (var run = new ProtocolRun(new EthernetIPProtocol()))
                {
                    // Waits for a full scan, so that both simulated adapters have answered before
                    // the count is checked.
                    run.WaitForScan(10000);
                    Assert.Equal(2, run.Found.Count);
                    ILorvonorDevice a = run.Device(PlantNetwork.FTDevice(2));
                    ILorvonorDevice b = run.Device(PlantNetwork.FTDevice(3));
                    Assert.Equal("Rockwell Automation/Allen-Bradley [1]", a.Data.Manufacturer);
                    Assert.Equal("Adapter A [77]", a.Data.ProductType);
                    // The revision "2.3" is shown with a three-digit minor part, "2.003". The
                    // serial 0x12345678 is shown in decimal as 305419896, and device type 0x0C
                    // appears as its name with [12].
                    Assert.Equal("2.003", a.Data.SoftwareRevision);
                    Assert.Equal("305419896", a.Data.SerialNo);
                    Assert.Equal("Communications Adapter [12]", a.Data.CustomValues["DeviceType"].Value);
                    // An unknown vendor 4242 is shown as the bare number, without a name in
                    // brackets.
                    Assert.Equal("4242", b.Data.Manufacturer);
                    Assert.Equal("1", b.Data.ProductType);
                    Assert.Equal(LorvonorDeviceState.Online, a.State);

                    bool changed = false;
                    a.DeviceDataChanged += (sender, e) => changed = true;
                    run.Dispatcher.Run(() => run.Protocol.Options |= LorvonorProtocolOptions.KeepLostDevicesInList);
                    // Changing the state of the first adapter must raise DeviceDataChanged. The
                    // second adapter stops answering altogether.
                    first.State = 4;
                    second.Silent = true;
                    run.WaitForScan();

                    Assert.True(changed);
                    Assert.Equal(LorvonorDeviceState.Unknown, b.State);
                    // While KeepLostDevicesInList is set, the silent device only turns Unknown and
                    // is not reported lost.
                    Assert.Empty(run.Lost);

                    run.Dispatcher.Run(() => run.Protocol.Options &= ~LorvonorProtocolOptions.KeepLostDevicesInList);
                    // Clearing the option reports the silent device as lost at once, without a
                    // further scan, and leaves only a in the device list.
                    Assert.Equal(new[] { b }, run.Lost);
                    Assert.Equal(new[] { a }, run.Protocol.GetDeviceList());
                }
            }
        }

        /// <summary>
        /// The frame is a 2-byte command, a 2-byte data length and 20 zero bytes, followed by the
        /// data: a 2-byte item count and the items. BitConverter writes the numbers in the
        /// machine's byte order.
        /// </summary>
        private static byte[] Reply(params byte[][] items)
        {
            var data = new MemoryStream();
            data.Write(BitConverter.GetBytes((ushort)items.Length), 0, 2);
            foreach (byte[] item in items)
                data.Write(item, 0, item.Length);
            var frame = new MemoryStream();
            frame.Write(new byte[] { 0x63, 0 }, 0, 2);
            frame.Write(BitConverter.GetBytes((ushort)data.Length), 0, 2);
            frame.Write(new byte[20], 0, 20);
            data.WriteTo(frame);
            return frame.ToArray();
        }

        private static byte[] Item(ushort type, int length)
        {
            // For example, Item(0x0C, 34) gives 38 bytes: 2 for the type, 2 for the length, and 34
            // zeros.
            return BitConverter.GetBytes(type).Concat(BitConverter.GetBytes((ushort)length)).Concat(new byte[length]).ToArray();
        }

        [Fact]
        public void ReplyWithoutIdentityItemOrWithATooShortOneIsRefused()
        {
            // A 34-byte zeroed identity item parses, and its product name comes out empty.
            var identity = Assert.IsType<ListIdentityResponse>(EthernetIPFrame.Parse(Reply(Item(0x0C, 34))));
            Assert.Equal(string.Empty, identity.Identity.ProductName);

            // A reply whose only item has a different type is refused, and so is a 33-byte
            // identity item, one byte short of the 34 that parse.
            Assert.ThrowsAny<Exception>(() => EthernetIPFrame.Parse(Reply(Item(0x86, 16))));
            Assert.ThrowsAny<Exception>(() => EthernetIPFrame.Parse(Reply(Item(0x0C, 33))));
        }
    }
}
