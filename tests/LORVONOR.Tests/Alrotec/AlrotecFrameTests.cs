using System;
using System.IO;
using System.Linq;
using System.Net;
using LORVINOR.FT.Communication.Alrotec;
using LORVINOR.FT.Net;
using Xunit;
using FTIPAddress = LORVINOR.FT.Net.IPAddress;

namespace LORVONOR.Tests.Alrotec
{
    public class AlrotecFrameTests
    {
        private static readonly MacAddress DeviceMac = new MacAddress(new byte[] { 0, 0x0D, 0x81, 1, 2, 3 });

        private static byte[] Bytes(AlrotecFrame frame)
        {
            var stream = new MemoryStream();
            frame.Serialize(new AlrotecWriter(stream));
            return stream.ToArray();
        }

        [Fact]
        public void EveryVariableTypeIsWrittenAndReadBack()
        {
            var frame = new AlrotecFrame();
            // Four different bytes, so a swapped byte order would not read back equal.
            frame.Header.RequestId = 0x01020304;
            frame.Header.DestinationAddress = new AlrotecAddressMac(DeviceMac);
            // A non-ASCII letter checks that the string encoding survives the round trip.
            frame.Variables.Add(new AlrotecVarString("Tag", "Kessel ä"));
            // The top bit is set to check the full unsigned 32-bit range.
            frame.Variables.Add(new AlrotecVarUnsignedInteger("Device.Capabilities", 0x80000001));
            frame.Variables.Add(new AlrotecVarBoolean("Cmd.Locate", true));
            frame.Variables.Add(new AlrotecVarIPAddress("IP.0.AddrIpv4", new FTIPAddress("10.1.2.3")));
            frame.Variables.Add(new AlrotecVarMacAddress("Ethernet.0.MacAddress", DeviceMac));
            frame.Variables.Add(new AlrotecVarGetConfigurationKeys(new[] { "Serial", "Tag" }));

            var read = new AlrotecFrame(Bytes(frame));

            // Never set above, yet the written frame carries version 1.1.
            Assert.Equal(new Version(1, 1), read.Header.ProtocolVersion);
            Assert.Equal(0x01020304u, read.Header.RequestId);
            Assert.Equal(DeviceMac, read.Header.DestinationAddress.MacAddress);
            // A header address left unset reads back as null.
            Assert.Null(read.Header.SourceAddress);
            Assert.Equal("Kessel ä", read.GetVariable<AlrotecVarString>("Tag").Value);
            Assert.Equal(0x80000001u, read.GetVariable<AlrotecVarUnsignedInteger>("Device.Capabilities").Value);
            Assert.True(read.GetVariable<AlrotecVarBoolean>("Cmd.Locate").Value);
            Assert.Equal(new FTIPAddress("10.1.2.3"), read.GetVariable<AlrotecVarIPAddress>("IP.0.AddrIpv4").Value);
            Assert.Equal(DeviceMac, read.GetVariable<AlrotecVarMacAddress>("Ethernet.0.MacAddress").Value);
            Assert.Equal(new[] { "Serial", "Tag" }, read.Variables.OfType<AlrotecVarGetConfigurationKeys>().Single().Keys);
            // Asking for a name with the wrong variable type gives null rather than an exception.
            Assert.Null(read.GetVariable<AlrotecVarString>("Device.Capabilities"));
        }

        [Fact]
        public void ProxyRequestCarriesTheTargetAndTheRelayedReplyLooksDirect()
        {
            var request = new AlrotecRequest(new FTIPAddress("192.168.7.20"), new AlrotecFrame());
            request.ConvertToProxyRequest(new FTIPAddress("10.0.0.5"), new AlrotecAddressMac(DeviceMac));
            // Converting a second time keeps the original target as proxy target instead of
            // replacing it with the proxy's own address.
            request.ConvertToProxyRequest(new FTIPAddress("10.0.0.5"), new AlrotecAddressMac(DeviceMac));

            Assert.Equal(new FTIPAddress("10.0.0.5"), request.TargetAddress);
            var relayed = new AlrotecFrame(Bytes(request.Frame));
            Assert.Equal(0x00010000u, relayed.Header.PacketType);
            Assert.Equal(new FTIPAddress("192.168.7.20"), relayed.Header.ProxyTarget);
            Assert.Equal(DeviceMac, relayed.Header.ProxyAddress.MacAddress);

            // A relayed reply is response type 1 with the same 0x00010000 bit of a proxy request
            // set on top.
            relayed.Header.PacketType = 0x00010001;
            var reply = new AlrotecResponseFrame(null, new IPEndPoint(System.Net.IPAddress.Parse("10.0.0.5"), 25062), new AlrotecFrame(Bytes(relayed)));
            // Converting strips that bit back to 1 and reports the original target, not the proxy,
            // as the sender.
            reply.ConvertToRegularResponse();
            Assert.Equal(1u, reply.Frame.Header.PacketType);
            Assert.Equal("192.168.7.20", reply.RemoteEndPoint.Address.ToString());
        }

        [Fact]
        public void TrailingBytesAreIgnoredAndATruncatedFrameIsRefused()
        {
            var frame = new AlrotecFrame();
            frame.Variables.Add(new AlrotecVarString("Serial", "4711"));
            byte[] bytes = Bytes(frame);

            // Sixteen extra bytes after the frame are ignored.
            Assert.Equal("4711", new AlrotecFrame(bytes.Concat(new byte[16]).ToArray()).GetVariable<AlrotecVarString>("Serial").Value);
            // Being one byte short is enough to make reading fail.
            Assert.ThrowsAny<Exception>(() => new AlrotecFrame(bytes.Take(bytes.Length - 1).ToArray()));
            Assert.ThrowsAny<Exception>(() => new AlrotecFrame(bytes.Take(10).ToArray()));
        }
    }
}
