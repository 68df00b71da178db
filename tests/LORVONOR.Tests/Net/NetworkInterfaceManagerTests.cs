/*
 * Checks that the network interface manager matches an address to the local interface whose subnet
 * holds it. The test uses the first IPv4 address of a non-loopback adapter on the test machine,
 * and First throws if there is none.
 */
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using LORVINOR.FT.Net.NetworkInterfaceManager;
using Xunit;
using FTIPAddress = LORVINOR.FT.Net.IPAddress;

namespace LORVONOR.Tests.Net
{
    public class NetworkInterfaceManagerTests
    {
        [Fact]
        public void RelatedInterfaceIsTheOneWhoseSubnetHoldsTheAddress()
        {
            var adapter = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces()
                .Where(a => a.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .SelectMany(a => a.GetIPProperties().UnicastAddresses.Select(u => new { a.Name, u.Address, u.IPv4Mask }))
                .First(u => u.Address.AddressFamily == AddressFamily.InterNetwork);
            byte[] own = adapter.Address.GetAddressBytes(), mask = adapter.IPv4Mask.GetAddressBytes();
            byte[] neighbour = own.Select((b, i) => (byte)((b & mask[i]) | (~mask[i] & 0xFE))).ToArray();
            // Flipping the top bit of the first byte moves the address out of the subnet, turning
            // 192 into 64.
            byte[] outside = own.Select((b, i) => i == 0 ? (byte)(b ^ 0x80) : b).ToArray();

            var manager = new NetworkInterfaceManager(false);
            LORVINOR.FT.Net.NetworkInterfaceManager.NetworkInterface related = manager.GetRelatedInterface(new FTIPAddress(neighbour));

            Assert.NotNull(related);
            Assert.Equal(new FTIPAddress(own), related.IPAddress);
            Assert.Equal(adapter.Name, related.Interface.Name);
            Assert.Same(related, manager.GetRelatedInterface(new FTIPAddress(own)));
            Assert.Same(related, manager.GetNetworkInterfaceById(related.Id));
            Assert.Null(manager.GetRelatedInterface(new FTIPAddress(outside)));
            manager.Close();
        }
    }
}
