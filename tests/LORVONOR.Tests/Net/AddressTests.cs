/*
 * Checks parsing, comparison and sorting of the program's IP and MAC address types, and the lookup
 * of a vendor in an OUI list read from text.
 */
using System;
using System.IO;
using System.Text;
using LORVINOR.FT.Net;
using Xunit;

namespace LORVONOR.Tests.Net
{
    public class AddressTests
    {
        [Fact]
        public void AddressesAreParsedFromTheirTextBadTextIsRefusedAndIPAddressesSortNumerically()
        {
            IPAddress parsed;
            Assert.True(IPAddress.TryParse("192.168.10.254", out parsed));
            Assert.Equal("192.168.10.254", parsed.ToString());
            Assert.True(parsed == new IPAddress(new byte[] { 192, 168, 10, 254 }));
            // The uint is read with its lowest byte as the first octet, so 0x0100007F gives 7F,
            // 00, 00, 01, which is 127.0.0.1.
            Assert.True(new IPAddress(0x0100007Fu) == new IPAddress("127.0.0.1"));
            Assert.True(IPAddress.TryParse("fe80::1", out parsed));
            // The two-argument overload accepts IPv6 text, while the overload with true and false
            // refuses it along with each malformed IPv4 text below.
            Assert.False(IPAddress.TryParse("fe80::1", true, false, out parsed));
            foreach (string text in new[] { "", "1", "1.2.3", "1.2.3.4.5", "256.1.1.1", "1..2.3", "a.b.c.d", "1.2.3.4;5.6.7.8" })
                Assert.False(IPAddress.TryParse(text, true, false, out parsed), text);
            Assert.Throws<FormatException>(() => new IPAddress("10.0.0"));

            var mac = new MacAddress(new byte[] { 0x00, 0x90, 0xE8, 0x11, 0x22, 0x3A });
            MacAddress parsedMac;
            Assert.True(MacAddress.TryParse(mac.ToString(), out parsedMac) && parsedMac == mac);
            Assert.True(MacAddress.TryParse("00:90:e8:11:22:3a", out parsedMac) && parsedMac == mac);
            // Refused: empty text, five or seven groups, a one-digit group, and non-hex digits.
            foreach (string text in new[] { "", "00-90-E8-11-22", "00-90-E8-11-22-3A-44", "0-90-E8-11-22-3A", "00-90-E8-11-22-GG" })
                Assert.False(MacAddress.TryParse(text, out parsedMac), text);

            var sorted = new[] { new IPAddress("10.0.0.20"), new IPAddress("10.0.0.3"), new IPAddress("9.255.255.255") };
            Array.Sort(sorted);
            Assert.Equal(new[] { "9.255.255.255", "10.0.0.3", "10.0.0.20" }, Array.ConvertAll(sorted, a => a.ToString()));
        }

        [Fact]
        public void OuiListFindsTheVendorByTheFirstThreeBytes()
        {
            // The text follows the layout of the IEEE registry listing, with a (hex) line and a
            // (base 16) line for the same prefix.
            string text = "OUI/MA-L    Organization\r\n\r\n00-90-E8   (hex)\t\tMOXA TECHNOLOGIES CORP.\r\n0090E8     (base 16)\t\tMOXA TECHNOLOGIES CORP.\r\n\t\t\t\tTaiwan\r\n";
            var list = new MacOuiList(new MemoryStream(Encoding.ASCII.GetBytes(text)));

            Assert.Equal("MOXA TECHNOLOGIES CORP.", list.GetVendor(new MacAddress(new byte[] { 0x00, 0x90, 0xE8, 1, 2, 3 })).Vendor);
            // Only the first three bytes count, so 00-90-E9 finds no vendor and gives null.
            Assert.Null(list.GetVendor(new MacAddress(new byte[] { 0x00, 0x90, 0xE9, 1, 2, 3 })));
        }
    }
}
