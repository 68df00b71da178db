/*
 * Checks HART frame encoding and parsing: long and short addresses, the master bit, commands above
 * 255, XOR checksums, and responses with their status bytes. It then checks the parsing of command
 * 0 and command 20 response data into typed results. Each test builds its bytes by hand and either
 * compares them with the encoder's output or feeds them to TryParse.
 */
using System;
using System.Linq;
using System.Text;
using LORVINOR.FT.Communication.Hart;
using Xunit;

namespace LORVONOR.Tests.Hart
{
    public class HartFrameTests
    {
        [Fact]
        public void LongAddressRequestIsFramedWithPreamblesMasterBitAndXorChecksum()
        {
            var request = new HartRequest(1, new HartLongAddress(0x26, 0x05, 0x12, 0x34, 0x56), 20);

            // Five 0xFF preambles come first, then delimiter 0x82 and the long address with 0x80
            // set in its first byte for a primary master (0x26 | 0x80 = 0xA6). After them come
            // command 20, byte count 0 and checksum 0x45, which is the XOR of every byte from the
            // delimiter on, with the preambles left out.
            byte[] raw = request.GetRawFrame(5, PhysicalLayerType.Asynchronous, MasterType.Primary);

            Assert.Equal(new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0x82, 0xA6, 0x05, 0x12, 0x34, 0x56, 20, 0x00, 0x45 }, raw);
        }

        [Fact]
        public void ShortAddressRequestWithDataRoundTripsThroughTryParse()
        {
            var request = new HartRequest(2, new HartShortAddress(3), 13, new byte[] { 0xA1, 0xB2 });
            // A secondary master leaves the master bit clear, so polling address 3 goes out as
            // 0x03 after delimiter 0x02.
            byte[] raw = request.GetRawFrame(3, masterType: MasterType.Secondary);

            Assert.Equal(new byte[] { 0xFF, 0xFF, 0xFF, 0x02, 0x03, 13, 2, 0xA1, 0xB2, (byte)(0x02 ^ 0x03 ^ 13 ^ 2 ^ 0xA1 ^ 0xB2) }, raw);
            HartFrame frame;
            Assert.True(HartFrame.TryParse(raw, out frame));
            var parsed = Assert.IsType<HartRequest>(frame);
            Assert.Equal((byte)3, parsed.PreambleCount);
            Assert.Equal(new HartShortAddress(3), parsed.Address);
            Assert.Equal(13, parsed.Command);
            Assert.Equal(new byte[] { 0xA1, 0xB2 }, parsed.Data);
        }

        [Fact]
        public void CommandAbove255GoesOutAs31WithTwoExtraBytesAndParsesBack()
        {
            var request = new HartRequest(3, new HartShortAddress(0), 0x0203, new byte[] { 7 });
            // 0x0203 does not fit in a byte, so command 31 is sent with byte count 3: the two
            // command bytes high byte first, then data byte 7; short address 0 carries the master
            // bit as 0x80.
            byte[] raw = request.GetRawFrame(2);

            Assert.Equal(new byte[] { 0xFF, 0xFF, 0x02, 0x80, 31, 3, 0x02, 0x03, 7 }, raw.Take(9).ToArray());
            HartFrame frame;
            Assert.True(HartFrame.TryParse(raw, out frame));
            Assert.Equal(0x0203, ((HartRequest)frame).Command);
            Assert.Equal(new byte[] { 7 }, ((HartRequest)frame).Data);
        }

        [Fact]
        public void ResponseIsParsedWithStatusBytesAndWrongChecksumOrLengthIsRefused()
        {
            // ACK from a polling address with response code 0, status ConfigurationChanged, 1 data byte.
            byte[] body = { 0x06, 0x80, 0x00, 0x03, 0x00, 0x40, 0x55 };
            // Covers the body from the delimiter 0x06 through address 0x80, command 0, byte count
            // 3 (two status bytes plus one data byte), response code 0, status 0x40 and data 0x55.
            byte checksum = body.Aggregate((byte)0, (a, b) => (byte)(a ^ b));
            byte[] raw = new byte[] { 0xFF, 0xFF }.Concat(body).Concat(new[] { checksum }).ToArray();

            HartFrame frame;
            Assert.True(HartFrame.TryParse(raw, out frame));
            var response = Assert.IsType<HartResponse>(frame);
            Assert.Equal(FieldDeviceStatus.ConfigurationChanged, response.FieldDeviceStatus);
            Assert.Equal(CommunicationError.None, response.CommunicationError);
            Assert.Equal(new byte[] { 0x55 }, response.Data);

            // A flipped checksum bit, a missing byte and an extra byte must each be refused.
            byte[] corrupted = (byte[])raw.Clone();
            corrupted[corrupted.Length - 1] ^= 0x01;
            Assert.False(HartFrame.TryParse(corrupted, out frame));
            Assert.False(HartFrame.TryParse(raw.Take(raw.Length - 1).ToArray(), out frame));
            Assert.False(HartFrame.TryParse(raw.Concat(new byte[] { 0 }).ToArray(), out frame));
        }
    }

    public class HartCommandsTests
    {
        /// <summary>
        /// Command 0 response in the HART 7 layout, with the major revision 7 in byte 4.
        /// </summary>
        private static readonly byte[] Hart7Command0 =
            { 0xFE, 0xE0, 0xA1, 0x05, 0x07, 0x02, 0x03, 0x9A, 0x00, 0x12, 0x34, 0x56, 0x05, 0x04, 0x00, 0x2A, 0x00, 0x00, 0x5D, 0x00, 0x5D, 0x03 };

        [Fact]
        public void Command0Hart7LayoutGivesUniqueIdRevisionsAndLongManufacturerId()
        {
            HartCommands.ReadUniqueIdentifier result;
            Assert.True(HartCommands.ReadUniqueIdentifier.TryParseResponse(Hart7Command0, out result));

            Assert.Equal(new byte[] { 0xE0, 0xA1, 0x12, 0x34, 0x56 }, result.UniqueId);
            Assert.Equal(0xE0A1, result.ExpandedDeviceType);
            Assert.Equal(93, result.ManufacturerID);
            Assert.Equal(0x123456u, result.DeviceId);
            Assert.Equal(7, result.HARTMajorRevision);
            Assert.Equal(19, result.HardwareRevisionLevel);
            Assert.Equal(2, result.PhysicalSignalingCode);
            Assert.Equal((ushort)42, result.ConfigChangeCounter);
            Assert.Equal((byte)3, result.DeviceProfile);
        }

        [Fact]
        public void Command0Hart5LayoutHasNoHart6FieldsAndShortDataIsRefused()
        {
            HartCommands.ReadUniqueIdentifier result;
            // The first 12 bytes with byte 4 set to 5 form a HART 5 response, in which the
            // manufacturer ID is the single byte 0xE0 and the later fields are null.
            Assert.True(HartCommands.ReadUniqueIdentifier.TryParseResponse(Hart7Command0.Take(12).Select((b, i) => i == 4 ? (byte)5 : b).ToArray(), out result));
            Assert.Equal(0xE0, result.ManufacturerID);
            Assert.Null(result.ConfigChangeCounter);
            Assert.Null(result.ExtendedFieldDeviceStatus);

            string error;
            // Eleven bytes are too few, and this overload reports an error text as well.
            Assert.False(HartCommands.ReadUniqueIdentifier.TryParseResponse(Hart7Command0.Take(11).ToArray(), out result, out error));
            Assert.NotNull(error);
            Assert.False(HartCommands.ReadUniqueIdentifier.TryParseResponse(new byte[9], out result, out error));
        }

        [Fact]
        public void LongTagIsTrimmedOfPaddingAndShortDataIsRefused()
        {
            // ISO-8859-1 stores each character, umlauts included, in one byte, so the padded tag
            // is exactly 32 bytes; parsing trims the trailing spaces.
            byte[] data = Encoding.GetEncoding("ISO-8859-1").GetBytes("TT-101 Kessel äö".PadRight(32));
            HartCommands.LongTag tag;
            Assert.True(HartCommands.LongTag.TryParseResponse(data, out tag));
            Assert.Equal("TT-101 Kessel äö", tag.Tag);

            // 31 bytes are one short of the 32-byte tag, so they are refused.
            Assert.False(HartCommands.LongTag.TryParseResponse(data.Take(31).ToArray(), out tag));
        }
    }
}
