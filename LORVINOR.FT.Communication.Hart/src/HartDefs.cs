/*
 * Encodes and decodes HART frames and works out the link timing values that go with them. HartDefs
 * holds static helpers for three things: millisecond timings computed from the baud rate, the bit
 * layout of the delimiter byte, and the flag bits of the first address byte. HartAddress, in its
 * one-byte polling and five-byte unique forms, supplies the address bytes that
 * HartFrame.GetRawFrame writes and that HartFrame.Parse rebuilds after masking off the master and
 * burst flags. Received bytes collect in HartReceiveBuffer until the frame length read from the
 * header is reached. HartFrame.TryParse then checks length and checksum and builds a HartResponse
 * for ACK and BACK frames or a HartRequest for STX frames.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace LORVINOR.FT.Communication.Hart
{
    /// <summary>
    /// Abstract with a protected constructor, so it serves only as a container for the nested
    /// helper classes and is not created directly.
    /// </summary>
    public abstract class HartDefs
    {
        protected HartDefs() { }

        /// <summary>
        /// Timing helpers that take the baud rate in bits per second and return milliseconds. At
        /// 1200 baud and below every value is a multiple of the character time; faster links add
        /// fixed parts.
        /// </summary>
        public abstract class Communication
        {
            protected Communication() { }

            /// <summary>
            /// Each character counts as 11 bits, and every timing method below builds on the
            /// character time derived from this.
            /// </summary>
            public const int BitsPerCharacter = 11;

            /// <summary>
            /// Returns the time in milliseconds a single character takes to be transmitted over HART.
            /// </summary>
            public static float GetSingleCharacterTime(int baudRate)
            {
                // Seconds per bit times 1000 times 11 bits. At 1200 baud this gives 1/1200 * 1000
                // * 11, about 9.17 ms per character.
                return 1f / baudRate * 1000f * BitsPerCharacter;
            }

            /// <summary>
            /// Returns the link grant time in ms.
            /// </summary>
            public static int GetLinkGrantTime(int baudrate)
            {
                // Above 1200 baud the grant time is a fixed 3 ms plus 6 character times, otherwise
                // 8 character times. Convert.ToInt32 rounds to the nearest integer: at 1200 baud 8
                // * 9.17 = 73.3 gives 73, and at 9600 baud 3 + 6 * 1.146 = 9.9 gives 10.
                return Convert.ToInt32(baudrate > 1200
                    ? 3f + 6f * GetSingleCharacterTime(baudrate)
                    : 8f * GetSingleCharacterTime(baudrate));
            }

            /// <summary>
            /// Returns the link quiet time in ms.
            /// </summary>
            public static int GetLinkQuietTime(int baudrate, MasterType masterType)
            {
                // Primary masters get the shorter quiet time: above 1200 baud 32 ms plus 5
                // character times, otherwise 33 character times.
                if (masterType == MasterType.Primary)
                {
                    return Convert.ToInt32(baudrate > 1200
                        ? 32f + 5f * GetSingleCharacterTime(baudrate)
                        : 33f * GetSingleCharacterTime(baudrate));
                }
                // Any other master type takes the longer values, 35 ms plus 11 character times or
                // 41 character times. At 1200 baud, 41 * 9.17 = 375.8 rounds to 376.
                return Convert.ToInt32(baudrate > 1200
                    ? 35f + 11f * GetSingleCharacterTime(baudrate)
                    : 41f * GetSingleCharacterTime(baudrate));
            }

            public static int GetHoldTime(int baudrate)
            {
                // At 1200 baud and below the hold time is two character times, 2 * 9.17 = 18.3
                // rounding to 18; faster links use a fixed 3 ms.
                if (baudrate <= 1200)
                {
                    return Convert.ToInt32(2f * GetSingleCharacterTime(baudrate));
                }
                return 3;
            }

            public static int GetSlaveTimeout(int baudrate)
            {
                // Same split as the hold time: 28 character times at 1200 baud or below (28 * 9.17
                // = 256.7, so 257), otherwise a fixed 32 ms.
                if (baudrate <= 1200)
                {
                    return Convert.ToInt32(28f * GetSingleCharacterTime(baudrate));
                }
                return 32;
            }

        }

        /// <summary>
        /// Reads and builds the delimiter byte. Bit 7 holds the address type, bits 6 and 5 the
        /// expansion byte count, bits 4 and 3 the physical layer, and bits 2 to 0 the frame type.
        /// </summary>
        public abstract class Delimiter
        {
            protected Delimiter() { }

            public static AddressType ExtractAddressType(byte delimiter)
            {
                // Shifting a byte right by 7 leaves only 0 or 1, matching AddressType.Polling and
                // AddressType.Unique.
                return (AddressType)(delimiter >> 7);
            }

            public static PhysicalLayerType ExtractPhysicalLayerType(byte delimiter)
            {
                // Two bits give 0 to 3, so every result maps to a declared PhysicalLayerType
                // member.
                return (PhysicalLayerType)((delimiter >> 3) & 0x03);
            }

            public static byte ExtractExpansionByteCount(byte delimiter)
            {
                // Two bits allow at most 3 expansion bytes; CreateDelimiter and
                // HartRequest.ExpansionBytes enforce the same limit when building.
                return (byte)((delimiter >> 5) & 0x03);
            }

            public static FrameType ExtractFrameType(byte delimiter)
            {
                byte frameTypeValue = (byte)(delimiter & 0x07);
                // Of the eight possible 3-bit values only 1, 2 and 6 are declared, so the rest
                // come back as FrameType.Unknown, which TryParse then rejects.
                if (!Enum.IsDefined(typeof(FrameType), frameTypeValue))
                {
                    return FrameType.Unknown;
                }
                return (FrameType)frameTypeValue;
            }

            public static byte CreateDelimiter(AddressType addressType, byte expansionByteCount,
                PhysicalLayerType physicalLayerType, FrameType frameType)
            {
                if (expansionByteCount > 3)
                {
                    throw new ArgumentOutOfRangeException("expansionByteCount", "3 expansion bytes are allowed at max.");
                }
                // Example: a unique address, no expansion bytes, the asynchronous layer and STX
                // give 0x80 | 0x02 = 0x82; the same frame as ACK gives 0x86.
                return (byte)(((int)addressType << 7) | (expansionByteCount << 5) | ((int)physicalLayerType << 3) | (byte)frameType);
            }
        }

        /// <summary>
        /// Flag bits carried in the first address byte above its 6-bit value. GetRawFrame sets
        /// them, Parse reads them, and address equality masks them off with 0x3F.
        /// </summary>
        public abstract class Address
        {
            protected Address() { }

            /// <summary>
            /// Set means primary master; MasterType.Primary = 1 shifted left by 7 produces exactly
            /// this bit.
            /// </summary>
            public const byte MasterTypeMask = 0x80;
            public const byte BurstModeMask = 0x40;
        }
    }

    /// <summary>
    /// Base for the two address forms. Equality and hashing work on the bytes from GetAddressBytes,
    /// with the two flag bits of the first byte ignored.
    /// </summary>
    public abstract class HartAddress
    {
        protected HartAddress() { }

        public abstract AddressType AddressType { get; }

        public abstract byte[] GetAddressBytes();

        public override bool Equals(object obj)
        {
            HartAddress other = obj as HartAddress;
            if (other == null)
            {
                return false;
            }
            // Polling and unique addresses never compare equal.
            if (other.AddressType != this.AddressType)
            {
                return false;
            }
            byte[] ownBytes = GetAddressBytes();
            byte[] otherBytes = other.GetAddressBytes();
            if (ownBytes.Length != otherBytes.Length)
            {
                return false;
            }
            // Clearing the master and burst bits makes two addresses that differ only in those
            // flags compare equal, for instance one built by the byte-array constructor from bytes
            // that still carry them. Changing the arrays in place is possible here because both
            // shown subclasses build a new array on each GetAddressBytes call.
            ownBytes[0] &= 0x3F;
            otherBytes[0] &= 0x3F;
            for (int i = 0; i < ownBytes.Length; i++)
            {
                if (ownBytes[i] != otherBytes[i])
                {
                    return false;
                }
            }
            return true;
        }

        public override int GetHashCode()
        {
            // Masks the first byte the same way Equals does, so equal addresses hash alike.
            byte[] bytes = GetAddressBytes();
            if (bytes.Length > 0)
            {
                bytes[0] &= 0x3F;
            }
            // Seeds with length + 1, then folds in each byte by multiplying by 257 and XORing.
            // Polling address 5 gives 2 * 257 = 514, then 514 ^ 5 = 519.
            int hash = bytes.Length + 1;
            for (int i = 0; i < bytes.Length; i++)
            {
                hash *= 257;
                hash ^= bytes[i];
            }
            return hash;
        }
    }

    public class HartShortAddress : HartAddress
    {
        public const int Length = 1;

        public readonly byte PollingAddress;

        public HartShortAddress(byte pollingAddress)
        {
            // Only 6 bits are available because bits 7 and 6 of the address byte hold the master
            // and burst flags, so values of 64 and above are rejected.
            if (pollingAddress >= 64)
            {
                throw new ArgumentOutOfRangeException("pollingAddress", "Valid range: 0..63");
            }
            PollingAddress = pollingAddress;
        }
        public override AddressType AddressType
        {
            get { return AddressType.Polling; }
        }

        public override byte[] GetAddressBytes()
        {
            return new byte[] { PollingAddress };
        }

        public override string ToString()
        {
            return PollingAddress.ToString();
        }
    }

    /// <summary>
    /// Five-byte unique address. ManufacturerId is the byte that shares its top two bits with the
    /// master and burst flags once framed.
    /// </summary>
    public class HartLongAddress : HartAddress
    {
        public const int Length = 5;


        public readonly byte ManufacturerId;

        public readonly byte DeviceType;

        public readonly byte Address1;

        public readonly byte Address2;

        public readonly byte Address3;

        public HartLongAddress(byte manufacturerId, byte deviceType, byte address1, byte address2, byte address3)
        {
            ManufacturerId = manufacturerId;
            DeviceType = deviceType;
            Address1 = address1;
            Address2 = address2;
            Address3 = address3;
        }

        /// <summary>
        /// Reads five consecutive bytes starting at offset and keeps them as they are, flag bits
        /// included.
        /// </summary>
        public HartLongAddress(byte[] addressBytes, int offset = 0)
        {
            if (offset < 0)
            {
                throw new ArgumentOutOfRangeException("offset", "'offset' has to be greater than or equal to zero");
            }
            // Example: a 7-byte array accepts offsets 0 to 2, since offset + 5 must not exceed the
            // length.
            if (addressBytes == null || offset + Length > addressBytes.Length)
            {
                throw new ArgumentException("'addressBytes' array needs a size of at least 5 bytes (or 'offset+5' bytes if an offset is passed)", "addressBytes");
            }
            ManufacturerId = addressBytes[offset];
            DeviceType = addressBytes[offset + 1];
            Address1 = addressBytes[offset + 2];
            Address2 = addressBytes[offset + 3];
            Address3 = addressBytes[offset + 4];
        }

        public override AddressType AddressType
        {
            get { return AddressType.Unique; }
        }

        public override byte[] GetAddressBytes()
        {
            return new byte[] { ManufacturerId, DeviceType, Address1, Address2, Address3 };
        }

        public override string ToString()
        {
            return ToString(" ", false);
        }

        public string ToString(string separator, bool upperCase = false)
        {
            // Each byte prints as two hex digits, with the separator in argument slot 5 between
            // them, so ToString() gives a form like 1a 2b 3c 4d 5e.
            string format = upperCase
                ? "{0:X2}{5}{1:X2}{5}{2:X2}{5}{3:X2}{5}{4:X2}"
                : "{0:x2}{5}{1:x2}{5}{2:x2}{5}{3:x2}{5}{4:x2}";
            return string.Format(format, ManufacturerId, DeviceType, Address1, Address2, Address3, separator);
        }

        /// <summary>
        /// Accepts either ten hex digits with no inner whitespace, or five whitespace-separated
        /// tokens of up to three characters each, read as hex or decimal. address stays null on any
        /// failure.
        /// </summary>
        public static bool TryParse(string value, out HartLongAddress address)
        {
            address = null;
            if (value == null)
            {
                return false;
            }
            value = value.Trim();
            if (value.Length == 0)
            {
                return false;
            }

            char[] whitespace = new char[] { ' ', '\t', '\r', '\n' };
            bool isHex;
            string[] parts = new string[Length];

            // With no inner whitespace (the ends were trimmed above), the string is read as five
            // two-digit hex pairs, so 0a1b2c3d4e becomes 0x0a, 0x1b, 0x2c, 0x3d, 0x4e.
            if (value.IndexOfAny(whitespace) < 0)
            {
                if (value.Length != 10)
                {
                    return false;
                }
                isHex = true;
                for (int i = 0; i < Length; i++)
                {
                    parts[i] = value.Substring(i * 2, 2);
                }
            }
            else
            {
                // Split leaves empty strings between repeated separators. These are skipped, so
                // any run of spaces, tabs or line breaks acts as one separator.
                string[] tokens = value.Split(whitespace);
                int count = 0;
                bool allTwoChars = true;
                foreach (string token in tokens)
                {
                    if (token.Length > 0)
                    {
                        // A sixth non-empty token fails the parse at once rather than being
                        // ignored.
                        if (count >= parts.Length)
                        {
                            return false;
                        }
                        // Three characters are enough for any decimal byte up to 255.
                        if (token.Length > 3)
                        {
                            return false;
                        }
                        parts[count] = token;
                        count++;
                        allTwoChars &= token.Length == 2;
                    }
                }
                if (count < parts.Length)
                {
                    return false;
                }
                // The base is guessed. Any lowercase a to f anywhere forces hex; otherwise tokens
                // that are all exactly two characters are read as hex, and anything else as
                // decimal. So 10 20 30 40 50 is hex 0x10 to 0x50, while 1 2 3 4 200 is decimal.
                if (value.IndexOfAny(new char[] { 'a', 'b', 'c', 'd', 'e', 'f' }) >= 0)
                {
                    isHex = true;
                }
                else
                {
                    isHex = allTwoChars;
                }
            }

            byte[] bytes = new byte[parts.Length];
            NumberStyles style = isHex ? NumberStyles.HexNumber : NumberStyles.Integer;
            for (int i = 0; i < parts.Length; i++)
            {
                // Any token outside 0 to 255, or not valid in the chosen base, fails the whole
                // parse.
                if (!byte.TryParse(parts[i], style, NumberFormatInfo.CurrentInfo, out bytes[i]))
                {
                    return false;
                }
            }
            address = new HartLongAddress(bytes[0], bytes[1], bytes[2], bytes[3], bytes[4]);
            return true;
        }
    }

    /// <summary>
    /// Collects incoming chunks until a whole frame is present, learning the frame length from the
    /// header once enough bytes have arrived. Call Reset before starting on the next frame.
    /// </summary>
    public class HartReceiveBuffer
    {
        private List<byte> buffer = new List<byte>();

        /// <summary>
        /// Stays -1 until the byte count field has arrived. After that it holds the total frame
        /// length, preambles and checksum included, and is not recomputed until Reset.
        /// </summary>
        private int frameLength = -1;

        public HartReceiveBuffer()
        {
        }

        /// <summary>
        /// More bytes than frameLength also count as complete; the surplus bytes remain in Data.
        /// </summary>
        public bool IsComplete { get { return frameLength >= 0 && buffer.Count >= frameLength; } }

        public void Reset()
        {
            buffer.Clear();
            frameLength = -1;
        }

        /// <summary>
        /// Returns a new array holding everything appended so far.
        /// </summary>
        public byte[] Data { get { return buffer.ToArray(); } }

        /// <summary>
        /// Returns the expected total frame length, or -1 while the header is still incomplete.
        /// </summary>
        public int Append(byte[] data)
        {
            buffer.AddRange(data);
            if (frameLength < 0)
            {
                int index = 0;
                // Skips the 0xFF preamble bytes; if only preambles have arrived, there is no
                // delimiter yet.
                while (index < buffer.Count && buffer[index] == 0xFF)
                {
                    index++;
                }
                if (index >= buffer.Count)
                {
                    return -1;
                }
                byte delimiter = buffer[index];
                index++;
                // Walks the header in order: delimiter, 1 or 5 address bytes, 0 to 3 expansion
                // bytes, then the command byte, ending on the byte count.
                if (HartDefs.Delimiter.ExtractAddressType(delimiter) == AddressType.Unique)
                {
                    index += HartLongAddress.Length;
                }
                else
                {
                    index += HartShortAddress.Length;
                }
                index += HartDefs.Delimiter.ExtractExpansionByteCount(delimiter);
                index++;
                if (index >= buffer.Count)
                {
                    return -1;
                }
                byte byteCount = buffer[index];
                // Adds the byte count field, the data and one checksum byte. Example: 5 preambles,
                // delimiter at 5, polling address at 6, command at 7 and byte count 2 at 8 give 8
                // + 1 + 2 + 1 = 12 bytes.
                frameLength = index + 1 + byteCount + 1;
            }
            return frameLength;
        }
    }

    /// <summary>
    /// Common state for requests and responses. The fields mirror the frame's header and body and
    /// are filled either by a derived constructor for sending or by Parse from received bytes.
    /// </summary>
    public abstract class HartFrame
    {
        public object Tag { get; set; }
        protected HartFrame() { }

        /// <summary>
        /// Used by TryParse only after it has checked length, structure and checksum. Parse relies
        /// on that and reads fields at fixed positions.
        /// </summary>
        protected HartFrame(byte[] rawData)
        {
            this.rawData = rawData;
            Parse(rawData);
        }

        /// <summary>
        /// Null means GetRawFrame uses the default preamble count passed to it.
        /// </summary>
        protected internal System.Nullable<byte> preambleCount;

        protected internal FrameType frameType;

        protected internal PhysicalLayerType physicalLayerType;

        protected internal MasterType masterType = MasterType.Primary;

        protected internal bool fieldDeviceInBurstMode;

        protected internal HartAddress address;

        protected internal byte[] expansionBytes;

        /// <summary>
        /// Holds the full command number; values of 256 and above are sent through the extended
        /// command mechanism.
        /// </summary>
        protected internal ushort command;

        /// <summary>
        /// Payload only: the response code, status and extended command bytes are not included.
        /// </summary>
        protected internal byte[] data;

        protected internal byte responseCode;

        protected internal CommunicationError communicationError;

        protected internal FieldDeviceStatus fieldDeviceStatus;

        /// <summary>
        /// Set by the parsing constructor or by the last GetRawFrame call; null until either
        /// happens.
        /// </summary>
        protected byte[] rawData;

        /// <summary>
        /// Builds the wire bytes in this order: preambles, delimiter, address, expansion bytes,
        /// command, byte count, optional extended command number, data and checksum. The nullable
        /// arguments override the frame's physical layer, master type and burst flag for this call
        /// only and leave the fields unchanged.
        /// </summary>
        public virtual byte[] GetRawFrame(byte defaultPreambleCount,
            System.Nullable<PhysicalLayerType> physicalLayerType = null,
            System.Nullable<MasterType> masterType = null,
            System.Nullable<bool> fieldDeviceInBurstMode = null)
        {
            if (address == null)
            {
                throw new Exception("'Address' must not be empty!");
            }
            List<byte> frame = new List<byte>();
            byte[] expansion = expansionBytes ?? new byte[0];
            int byteCount = data != null ? data.Length : 0;
            // A preamble count stored on the frame wins over defaultPreambleCount.
            int preambles = preambleCount.GetValueOrDefault(defaultPreambleCount);

            for (int i = 0; i < preambles; i++)
            {
                frame.Add(0xFF);
            }

            frame.Add(HartDefs.Delimiter.CreateDelimiter(address.AddressType, (byte)expansion.Length,
                physicalLayerType.GetValueOrDefault(this.physicalLayerType), frameType));

            byte[] addressBytes = address.GetAddressBytes();
            // Only the low 6 bits of the address value are kept; the master bit (bit 7, primary =
            // 1) and the burst bit (bit 6) are then ORed in.
            addressBytes[0] &= 0x3F;
            addressBytes[0] |= (byte)((int)masterType.GetValueOrDefault(this.masterType) << 7);
            addressBytes[0] |= (byte)(fieldDeviceInBurstMode.GetValueOrDefault(this.fieldDeviceInBurstMode) ? HartDefs.Address.BurstModeMask : 0);
            frame.AddRange(addressBytes);

            if (expansion.Length > 0)
            {
                frame.AddRange(expansion);
            }

            // Command numbers above 255 go out as command 31, followed by the two-byte number
            // inside the data area, which is why the byte count grows by 2.
            if (command < 256)
            {
                frame.Add((byte)command);
            }
            else
            {
                frame.Add((byte)HartCommand.ExtendedCommandNumber);
                byteCount += 2;
            }

            // Checked after the extended command bytes are added, so an extended command leaves
            // room for at most 253 payload bytes.
            if (byteCount > 255)
            {
                throw new Exception("Cannot send frames with more than 255 data bytes!");
            }
            frame.Add((byte)byteCount);

            if (command >= 256)
            {
                // High byte first: command 1024 (0x0400) is written as 0x04, 0x00.
                frame.Add((byte)(command >> 8));
                frame.Add((byte)(command & 0xFF));
            }

            if (data != null && data.Length > 0)
            {
                frame.AddRange(data);
            }

            byte checksum = 0;
            // XOR of every byte from the delimiter to the last data byte, with preambles excluded.
            // Receivers XOR the checksum in as well and expect 0.
            for (int i = preambles; i < frame.Count; i++)
            {
                checksum ^= frame[i];
            }
            frame.Add(checksum);

            // Cached so that RawData on requests and responses returns the last built frame.
            rawData = frame.ToArray();
            return rawData;
        }

        /// <summary>
        /// Treats everything from offset to the end of the array as the candidate frame.
        /// </summary>
        public static bool TryParse(byte[] rawFrameData, int offset, out HartFrame hartFrame)
        {
            if (rawFrameData == null)
            {
                throw new ArgumentNullException("rawFrameData");
            }
            return TryParse(rawFrameData, offset, rawFrameData.Length - offset, out hartFrame);
        }
        public static bool TryParse(byte[] rawFrameData, int offset, int length, out HartFrame hartFrame)
        {
            if (rawFrameData == null)
            {
                throw new ArgumentNullException("rawFrameData");
            }
            if (offset < 0)
            {
                throw new ArgumentOutOfRangeException("offset", "'offset' has to be >= 0");
            }
            if (offset + length > rawFrameData.Length)
            {
                throw new ArgumentOutOfRangeException("length", "'offset + length' has to fit into passed 'rawFrameData' array");
            }
            // Copies the slice, so the parsed frame keeps raw bytes separate from the caller's
            // buffer.
            byte[] frameData = new byte[length];
            Array.Copy(rawFrameData, offset, frameData, 0, length);
            return TryParse(frameData, out hartFrame);
        }

        /// <summary>
        /// Returns false unless the bytes form exactly one complete frame. No trailing bytes are
        /// allowed, the byte count must cover the mandatory fields, and the checksum must match.
        /// </summary>
        public static bool TryParse(byte[] rawFrameData, out HartFrame hartFrame)
        {
            if (rawFrameData == null)
            {
                throw new ArgumentNullException("rawFrameData");
            }
            hartFrame = null;

            int index = 0;
            while (index < rawFrameData.Length && rawFrameData[index] == 0xFF)
            {
                index++;
            }
            if (index >= rawFrameData.Length)
            {
                return false;
            }

            int delimiterIndex = index;
            byte minimumByteCount = 0;
            byte delimiter = rawFrameData[index];
            index++;

            if (HartDefs.Delimiter.ExtractAddressType(delimiter) == AddressType.Unique)
            {
                index += HartLongAddress.Length;
            }
            else
            {
                index += HartShortAddress.Length;
            }

            FrameType frameType = HartDefs.Delimiter.ExtractFrameType(delimiter);
            // Responses carry a response code and a status byte ahead of the payload, so their
            // byte count must be at least 2.
            if (frameType == FrameType.ACK || frameType == FrameType.BACK)
            {
                minimumByteCount += 2;
            }

            index += HartDefs.Delimiter.ExtractExpansionByteCount(delimiter);
            if (index >= rawFrameData.Length)
            {
                return false;
            }
            // index now points at the command byte. Command 31 means two more bytes of command
            // number are counted in the byte count.
            if (rawFrameData[index] == (byte)HartCommand.ExtendedCommandNumber)
            {
                minimumByteCount += 2;
            }
            index++;
            if (index >= rawFrameData.Length)
            {
                return false;
            }

            byte byteCount = rawFrameData[index];
            if (byteCount < minimumByteCount)
            {
                return false;
            }
            index++;
            index += byteCount;
            // The byte after the data must be the last one in the array, the checksum. A frame
            // with extra bytes, or one cut short, fails here.
            if (index + 1 != rawFrameData.Length)
            {
                return false;
            }

            byte checksum = 0;
            // XORs from the delimiter through the checksum byte; a matching checksum cancels
            // everything to 0.
            for (int i = delimiterIndex; i < rawFrameData.Length; i++)
            {
                checksum ^= rawFrameData[i];
            }
            if (checksum != 0)
            {
                return false;
            }

            // ACK and BACK become responses and STX becomes a request. An Unknown frame type is
            // rejected only here, after all other checks have passed.
            if (frameType == FrameType.ACK || frameType == FrameType.BACK)
            {
                hartFrame = new HartResponse(rawFrameData);
            }
            else if (frameType == FrameType.STX)
            {
                hartFrame = new HartRequest(rawFrameData);
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Walks the frame in wire order, mirroring GetRawFrame, and strips the response and
        /// extended command bytes so that data holds only the payload.
        /// </summary>
        private void Parse(byte[] rawData)
        {
            int index = 0;
            while (rawData[index] == 0xFF)
            {
                index++;
            }
            // Stored so that a later GetRawFrame on this frame reproduces the same number of
            // preambles.
            preambleCount = (byte)index;

            byte delimiter = rawData[index];
            frameType = HartDefs.Delimiter.ExtractFrameType(delimiter);
            physicalLayerType = HartDefs.Delimiter.ExtractPhysicalLayerType(delimiter);
            expansionBytes = new byte[HartDefs.Delimiter.ExtractExpansionByteCount(delimiter)];
            AddressType addressType = HartDefs.Delimiter.ExtractAddressType(delimiter);
            index++;

            // Bit 7 set means primary master, matching the shift GetRawFrame uses.
            masterType = (rawData[index] & HartDefs.Address.MasterTypeMask) == HartDefs.Address.MasterTypeMask
                ? MasterType.Primary
                : MasterType.Secondary;
            fieldDeviceInBurstMode = (rawData[index] & HartDefs.Address.BurstModeMask) == HartDefs.Address.BurstModeMask;
            // The flags are removed before the address is built, so a polling value passes the
            // 0..63 check in HartShortAddress.
            byte firstAddressByte = (byte)(rawData[index] & 0x3F);

            if (addressType == AddressType.Unique)
            {
                address = new HartLongAddress(firstAddressByte, rawData[index + 1], rawData[index + 2], rawData[index + 3], rawData[index + 4]);
                index += HartLongAddress.Length;
            }
            else
            {
                address = new HartShortAddress(firstAddressByte);
                index += HartShortAddress.Length;
            }

            if (expansionBytes.Length > 0)
            {
                Array.Copy(rawData, index, expansionBytes, 0, expansionBytes.Length);
                index += expansionBytes.Length;
            }

            // Still the raw single byte at this point; it is replaced below when it is 31.
            command = rawData[index];
            index++;
            byte byteCount = rawData[index];
            index++;

            // In responses the first body byte is either a communication error, recognisable by
            // bit 7, or a response code, and the next byte is the field device status. Both count
            // toward byteCount, hence the subtraction of 2.
            if (frameType == FrameType.ACK || frameType == FrameType.BACK)
            {
                if ((rawData[index] & (byte)CommunicationError.IndicatorBit) != 0)
                {
                    // When an error is reported, responseCode is left at 0.
                    communicationError = (CommunicationError)rawData[index];
                }
                else
                {
                    communicationError = CommunicationError.None;
                    responseCode = rawData[index];
                }
                index++;
                fieldDeviceStatus = (FieldDeviceStatus)rawData[index];
                index++;
                byteCount -= 2;
            }

            // The extended command number follows the status bytes in responses and comes directly
            // after the byte count in requests, high byte first in both.
            if (command == (ushort)HartCommand.ExtendedCommandNumber)
            {
                command = (ushort)((rawData[index] << 8) | rawData[index + 1]);
                index += 2;
                byteCount -= 2;
            }

            // Example: a response with byte count 6 for extended command 1024 leaves 6 - 2 - 2 = 2
            // payload bytes.
            data = new byte[byteCount];
            if (byteCount > 0)
            {
                Array.Copy(rawData, index, data, 0, byteCount);
            }
        }

        /// <summary>
        /// Produces a summary such as STX &gt; 5 &gt; 0 &gt; 1 &gt; 0A 0B, with frame type,
        /// address, response code, command and hex payload. When a communication error is set, the
        /// error value replaces the response code and command.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(frameType.ToString());
            builder.Append(" > ");
            if (address != null)
            {
                builder.Append(address.ToString());
                builder.Append(" > ");
            }
            if ((byte)communicationError != 0)
            {
                builder.AppendFormat("communication error={0:X2}", (int)(byte)communicationError);
            }
            else
            {
                builder.Append(responseCode.ToString());
                builder.Append(" > ");
                builder.Append(command);
            }
            if (data != null)
            {
                builder.Append(" > ");
                for (int i = 0; i < data.Length; i++)
                {
                    builder.AppendFormat("{0:X2} ", data[i]);
                }
            }
            return builder.ToString();
        }
    }

    /// <summary>
    /// Request frame for sending. It is created with frame type STX and no stored preamble count,
    /// so GetRawFrame falls back to its default.
    /// </summary>
    public class HartRequest : HartFrame
    {
        public readonly uint RequestId;

        public HartRequest(uint requestId, HartAddress address, ushort command, byte[] data = null)
        {
            RequestId = requestId;
            frameType = FrameType.STX;
            this.address = address;
            this.command = command;
            this.data = data;
        }

        internal HartRequest(byte[] rawData) : base(rawData) { }

        public System.Nullable<byte> PreambleCount
        {
            get { return preambleCount; }
            set
            {
                if (value != preambleCount)
                {
                    preambleCount = value;
                }
            }
        }

        public HartAddress Address
        {
            get { return address; }
            set { address = value; }
        }

        public byte[] ExpansionBytes
        {
            get { return expansionBytes; }
            set
            {
                // Matches the two-bit expansion count field in the delimiter; null is accepted and
                // sent as no expansion bytes.
                if (value != null && value.Length > 3)
                {
                    throw new ArgumentOutOfRangeException("ExpansionBytes", "3 expansion bytes are allowed at max.");
                }
                expansionBytes = value;
            }
        }

        public ushort Command
        {
            get { return command; }
            set { command = value; }
        }

        public byte[] Data
        {
            get { return data; }
            set { data = value; } 
        }

        /// <summary>
        /// Null until GetRawFrame has run on a request built with the public constructor.
        /// </summary>
        public byte[] RawData
        {
            get { return rawData; }
        }
    }

    /// <summary>
    /// Read-only view of a received response; only Request can be set, and only from within the
    /// assembly.
    /// </summary>
    public class HartResponse : HartFrame
    {
        private HartRequest request;

        private HartResponse() : base() { }

        internal HartResponse(byte[] rawData) : base(rawData) { }

        /// <summary>
        /// Builds a placeholder ACK with IndicatorBit as its communication error and no address, so
        /// ToString shows ACK &gt; communication error=80.
        /// </summary>
        public static HartResponse CreateEmptyResponse()
        {
            HartResponse response = new HartResponse();
            response.frameType = FrameType.ACK;
            response.communicationError = CommunicationError.IndicatorBit;
            return response;
        }

        public byte[] RawData
        {
            get { return rawData; }
        }

        public PhysicalLayerType PhysicalLayerType
        {
            get { return physicalLayerType; }
        }

        public bool FieldDeviceInBurstMode
        {
            get { return fieldDeviceInBurstMode; }
        }

        public MasterType MasterType
        {
            get { return masterType; }
        }

        public HartRequest Request
        {
            get { return request; }
            internal set { request = value; }
        }

        public System.Nullable<byte> PreambleCount
        {
            get { return preambleCount; }
        }

        public HartAddress Address
        {
            get { return address; }
        }

        public byte[] ExpansionBytes
        {
            get { return expansionBytes; }
        }

        public ushort Command
        {
            get { return command; }
        }

        public byte ResponseCode
        {
            get { return responseCode; }
        }

        public CommunicationError CommunicationError
        {
            get { return communicationError; }
        }

        public FieldDeviceStatus FieldDeviceStatus
        {
            get { return fieldDeviceStatus; }
        }

        public byte[] Data
        {
            get { return data; }
        }
    }

    /// <summary>
    /// The type of HART address. Used to determine the length of the address bytes.
    /// </summary>
    public enum AddressType
    {
        /// <summary>
        /// Polling address (1 byte)
        /// </summary>
        Polling = 0,
        /// <summary>
        /// Unique address (5 bytes)
        /// </summary>
        Unique = 1
    }

    /// <summary>
    /// Parse stores the whole first response byte here when bit 7 is set, otherwise None, so
    /// several error bits can appear together.
    /// </summary>
    [Flags]
    public enum CommunicationError : byte
    {
        None = 0x00,
        /// <summary>
        /// Only used in the first response byte. The master should ignore all other communication error bits if this
        /// one is set.
        /// </summary>
        IndicatorBit = 0x80,
        VerticalParityError = 0x40,
        OverrunError = 0x20,
        FramingError = 0x10,
        LongitudinalParityError = 0x08,
        Reserved4 = 0x04,
        BufferOverflow = 0x02,
        Reserved1 = 0x01
    }

    [Flags]
    public enum ExtendedFieldDeviceStatus : byte
    {
        None = 0x00,
        Reserved7 = 0x80,
        Reserved6 = 0x40,
        FunctionCheck = 0x20,
        OutOfSpecification = 0x10,
        Failure = 0x08,
        CriticalPowerFailure = 0x04,
        DeviceVariableAlert = 0x02,
        MaintenanceRequired = 0x01
    }

    /// <summary>
    /// Parse copies the status byte that follows the response code straight into this enum, so
    /// several flags may be set at once.
    /// </summary>
    [Flags]
    public enum FieldDeviceStatus : byte
    {
        None = 0x00,
        DeviceMalfunction = 0x80,
        ConfigurationChanged = 0x40,
        ColdStart = 0x20,
        MoreStatusAvailable = 0x10,
        LoopCurrentFixed = 0x8,
        LoopCurrentSaturated = 0x04,
        NonPrimaryVariableOutOfLimits = 0x02,
        PrimaryVariableOutOfLimits = 0x01
    }

    /// <summary>
    /// ACK, BACK and STX are values of the low three delimiter bits. Unknown lies outside that
    /// range and only marks an unrecognised value from ExtractFrameType.
    /// </summary>
    public enum FrameType : byte
    {
        ACK = 0x06,
        BACK = 0x01,
        STX = 0x02,
        Unknown = 0xff
    }

    public enum HartCommand
    {
        /// <summary>
        /// Command byte value meaning that the real 16-bit command number follows in the next two
        /// bytes.
        /// </summary>
        ExtendedCommandNumber = 31
    }

    public delegate void HartProtocolLogDelegate(HartFrame frame);

    public delegate void HartRequestCompletedDelegate(HartResponse response);

    public enum HartResponseCode
    {
        PassedParameterTooLarge = 3,
        AccessRestricted = 16,
        Busy = 32
    }

    /// <summary>
    /// Primary master gets the right to transmit after a specified link quiet time. 
    /// Secondary master gets the next right to transmit after a specified link grant time.
    /// 
    /// NOTE: See HART9 Physical Layer spec 5.3.2.5 for more details.
    /// </summary>
    public enum MasterType
    {
        /// <summary>
        /// Value 1 is shifted into bit 7 of the first address byte, so a primary master sets
        /// MasterTypeMask.
        /// </summary>
        Primary = 1, 
        Secondary = 0
    }

    public enum PhysicalLayerType
    {
        /// <summary>
        /// Stored in bits 4 and 3 of the delimiter; all four 2-bit values are declared.
        /// </summary>
        Asynchronous = 0, 
        Synchronous = 1, 
        Reserved2 = 2, 
        Reserved3 = 3
    }
}
