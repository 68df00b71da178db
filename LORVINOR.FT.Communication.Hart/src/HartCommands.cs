/*
 * Decodes the data bytes of HART responses to commands 0, 4 (block 1), 13 and 20 into read-only
 * objects. Each nested class holds four things: its command number, a minimum response length, the
 * request payload in RequestData, and a pair of TryParseResponse overloads. The two-argument
 * overload calls the three-argument one and writes the error text to Trace when parsing fails. The
 * parsers take only the data field of a response and read it at fixed indices. They always hand
 * back a result object through the out parameter, even when they return false, so callers must
 * check the return value before using it.
 */
using System;
using System.Diagnostics;


namespace LORVINOR.FT.Communication.Hart
{
    /// <summary>
    /// Holds no state; it only groups the nested command classes.
    /// </summary>
    public abstract class HartCommands
    {
        protected HartCommands()
        {
        }


        /// <summary>
        /// Result of command 0, whose layout grows with the reported revision: 10 bytes in the form
        /// without the 254 prefix, 12 with it, 17 with the revision 6 fields and 22 with the
        /// revision 7 fields.
        /// </summary>
        public class ReadUniqueIdentifier
        {
            public const uint CommandNumber = 0;
            public const int ResponseLengthHart4 = 10;
            public const int ResponseLengthHart5 = 12;
            public const int ResponseLengthHart6 = 17;
            public const int ResponseLengthHart7 = 22;

            public byte ManufacturerIDShort { get; private set; }
            public byte DeviceType { get; private set; }
            public byte MinPreambles { get; private set; }
            public byte HARTMajorRevision { get; private set; }
            public byte DeviceRevisionLevel { get; private set; }
            public byte SoftwareRevisionLevel { get; private set; }
            public byte HardwareRevisionLevel { get; private set; }
            public byte PhysicalSignalingCode { get; private set; }
            public byte FlagAssignments { get; private set; }
            public uint DeviceId { get; private set; }

            /// <summary>
            /// These stay null unless the reply reports major revision 6 or higher and at least 17
            /// bytes arrived.
            /// </summary>
            public byte? MinResponsePreambles { get; private set; }
            public byte? MaxNumberOfDeviceVariables { get; private set; }
            public UInt16? ConfigChangeCounter { get; private set; }
            public ExtendedFieldDeviceStatus? ExtendedFieldDeviceStatus { get; private set; }
            /// <summary>
            /// PrivateLabelDistributorCode and DeviceProfile stay null unless the reply reports
            /// revision 7 or higher and at least 22 bytes arrived.
            /// </summary>
            public UInt16? PrivateLabelDistributorCode { get; private set; }
            public byte? DeviceProfile { get; private set; }

            /// <summary>
            /// ExpandedDeviceType and ManufacturerID are first derived from the short manufacturer
            /// byte. ManufacturerID is replaced by the 16-bit code from bytes 17 and 18 when the
            /// revision 7 fields are present, while ExpandedDeviceType and UniqueId keep the short
            /// byte.
            /// </summary>
            public UInt16 ExpandedDeviceType { get; private set; }
            public UInt16 ManufacturerID { get; private set; }
            public byte[] UniqueId { get; private set; }


            /// <summary>
            /// Instances come only from TryParseResponse.
            /// </summary>
            private ReadUniqueIdentifier()
            {
            }


            /// <summary>
            /// Same as the three-argument overload, but the error text is sent to Trace instead of
            /// being returned.
            /// </summary>
            public static bool TryParseResponse(byte[] data, out ReadUniqueIdentifier result)
            {
                string error;
                bool success = TryParseResponse(data, out result, out error);
                if (!success)
                {
                    Trace.WriteLine(string.Format("HartCommunication.HartCommands.ReadUniqueIdentifier > {0}", error));
                }
                return success;
            }


            /// <summary>
            /// Returns false in four cases: null input, fewer than 10 bytes, a 254-prefixed reply
            /// under 12 bytes, or a revision 6+ reply of at least 17 bytes in the unprefixed
            /// layout. The result is then a fresh object that may be partly filled.
            /// </summary>
            public static bool TryParseResponse(byte[] data, out ReadUniqueIdentifier result, out string error)
            {
                result = new ReadUniqueIdentifier();
                error = null;

                // at least reply-length for HART 4 is expected
                if ((data == null) || (data.Length < ResponseLengthHart4))
                {
                    error = string.Format("At least {0} bytes are required for command 0! {1}", ResponseLengthHart4, (data is null) ? "<null>" : data.Length.ToString());
                    return false;
                }

                // if byte 0 is 254 -> HART 5
                int offset;
                // Without the 254 prefix, the first byte is the device type and the manufacturer
                // is fixed to 38. With the prefix, bytes 1 and 2 hold manufacturer and device
                // type. Either way, offset then points at the preamble count, so the shared fields
                // below use the same relative indices.
                if (data[0] != 254)
                {
                    result.ManufacturerIDShort = 38;    // default ID
                    result.DeviceType = data[0];
                    offset = 1;
                }
                else
                {
                    // if not HART 5>= reply-length is expected
                    if (data.Length < ResponseLengthHart5)
                    {
                        error = string.Format("Expected {0} (HART 5) or {1} (HART 6) or >={2} (HART >=7) bytes for the UniqueIdentifier Record! {3}", ResponseLengthHart5, ResponseLengthHart6, ResponseLengthHart7, data.Length);
                        return false;
                    }
                    result.ManufacturerIDShort = data[1];
                    result.DeviceType = data[2];
                    offset = 3;
                }
                result.ManufacturerID = result.ManufacturerIDShort;
                // High byte is the manufacturer, low byte the device type: manufacturer 0x11 and
                // device type 0x22 give 0x1122.
                result.ExpandedDeviceType = (UInt16)((result.ManufacturerIDShort << 8) | result.DeviceType);
                // Five bytes: manufacturer, device type and the three device ID bytes at offset+6
                // to offset+8. With offset 3 these are indices 9 to 11, still inside the 12 bytes
                // checked above.
                result.UniqueId = new byte[] { result.ManufacturerIDShort, result.DeviceType, data[offset + 6], data[offset + 7], data[offset + 8] };

                result.MinPreambles = data[offset];
                result.HARTMajorRevision = data[offset + 1];
                result.DeviceRevisionLevel = data[offset + 2];
                result.SoftwareRevisionLevel = data[offset + 3];
                // One byte carries both values: its upper five bits are the hardware revision, its
                // lower three the signaling code. For example, 0x1A gives hardware 3 and code 2.
                result.HardwareRevisionLevel = (byte)((data[offset + 4] & 0xF8) >> 3);
                result.PhysicalSignalingCode = (byte)(data[offset + 4] & 0x07);
                result.FlagAssignments = data[offset + 5];
                // Big-endian 24-bit value: bytes 0x12, 0x34, 0x56 give 0x123456.
                result.DeviceId = (UInt32)data[offset + 6] << 16 | (UInt32)data[offset + 7] << 8 | data[offset + 8];

                // A revision 6 device that sent only 12 bytes still parses successfully, with the
                // extended fields left null.
                if ((result.HARTMajorRevision >= 6) && (data.Length >= ResponseLengthHart6))
                {
                    // The extended fields are read at fixed indices 12 to 16, which only line up
                    // with the 254-prefixed layout.
                    if (offset != 3)
                    {
                        error = string.Format("Offset has to be 3 for HART >=6! {0}", offset);
                        return false;
                    }
                    // ResponseLengthHart5 serves as index 12, the first byte after the 12-byte
                    // block; ResponseLengthHart6 below likewise serves as index 17.
                    result.MinResponsePreambles = data[ResponseLengthHart5];
                    result.MaxNumberOfDeviceVariables = data[13];
                    // Big-endian: bytes 0x01 and 0x02 give 258.
                    result.ConfigChangeCounter = (UInt16)((data[14] << 8) | data[15]);
                    result.ExtendedFieldDeviceStatus = (ExtendedFieldDeviceStatus)data[16];

                    if ((result.HARTMajorRevision >= 7) && (data.Length >= ResponseLengthHart7))
                    {
                        result.ManufacturerID = (UInt16)((data[ResponseLengthHart6] << 8) | data[18]);
                        result.PrivateLabelDistributorCode = (UInt16)((data[19] << 8) | data[20]);
                        result.DeviceProfile = data[21];
                    }
                }

                return true;
            }


            /// <summary>
            /// Command 0 sends no data bytes.
            /// </summary>
            public static readonly byte[] RequestData = new byte[] { };
        }


        /// <summary>
        /// Result of command 4 read with block number 1: a block number byte followed by the same
        /// tag, descriptor and date layout as command 13.
        /// </summary>
        public class ReadCommonStaticData1
        {
            public const uint CommandNumber = 4;
            public const int ResponseLength = 25;

            public string Tag { get; private set; }
            public string Descriptor { get; private set; }
            public DateTime Date { get; private set; }


            private ReadCommonStaticData1()
            {
            }


            public static bool TryParseResponse(byte[] data, out ReadCommonStaticData1 result)
            {
                string error;
                bool success = TryParseResponse(data, out result, out error);
                if (!success)
                {
                    Trace.WriteLine(string.Format("HartCommunication.HartCommands.ReadCommonStaticData1 > {0}", error));
                }
                return success;
            }


            /// <summary>
            /// Byte 0 must echo block 1. The tag is unpacked from bytes 1 to 6 (8 characters), the
            /// descriptor from 7 to 18 (16 characters), and the date from 19 to 21. An invalid date
            /// does not fail the parse: Date becomes 1900-01-01, error is filled in, and the method
            /// still returns true.
            /// </summary>
            public static bool TryParseResponse(byte[] data, out ReadCommonStaticData1 result, out string error)
            {
                error = null;
                result = new HartCommands.ReadCommonStaticData1();

                if ((data == null) || (data.Length < ResponseLength))
                {
                    error = string.Format("At least {0} bytes are required for command 4.1! {1}", ResponseLength, (data == null) ? "<null>" : data.Length.ToString());
                    return false;
                }

                if (data[0] != 1)
                {
                    error = string.Format("First response byte does not contain requested block number! {0}", data[0]);
                    return false;
                }

                result.Tag = HartSupport.UnpackPackedAscii(data, 1, 6).TrimEnd();
                result.Descriptor = HartSupport.UnpackPackedAscii(data, 7, 12).TrimEnd();
                try
                {
                    // Day, month, then year counted from 1900: bytes 15, 6, 120 give 15 June 2020.
                    // A month of 0 makes the DateTime constructor throw and lands in the catch.
                    result.Date = new DateTime(1900 + data[21], data[20], data[19]);
                }
                catch
                {
                    error = string.Format("HartCommunication.HartCommands.ReadCommonStaticData1 > Invalid date returned in Cmd 4.1! (d:{0};m:{1};y{2})", data[19], data[20], data[21]);
                    result.Date = new DateTime(1900, 1, 1);
                }

                return true;
            }

            /// <summary>
            /// The single data byte selects block 1, which the parser expects echoed back in byte
            /// 0.
            /// </summary>
            public static readonly byte[] RequestData = new byte[] { 1 };
        }


        /// <summary>
        /// Result of command 13: the same fields as ReadCommonStaticData1 without the leading block
        /// byte, so every index is one lower.
        /// </summary>
        public class TagDescriptorDate
        {
            public const uint CommandNumber = 13;
            public const int ResponseLength = 21;

            public string Tag { get; private set; }
            public string Descriptor { get; private set; }
            public DateTime Date { get; private set; }


            private TagDescriptorDate()
            {
            }


            public static bool TryParseResponse(byte[] data, out TagDescriptorDate result)
            {
                string error;
                bool success = TryParseResponse(data, out result, out error);
                if (!success)
                {
                    Trace.WriteLine(string.Format("HartCommunication.HartCommands.TagDescriptorDate > {0}", error));
                }
                return success;
            }


            /// <summary>
            /// The tag comes from bytes 0 to 5, the descriptor from 6 to 17, and the date from 18
            /// to 20 as day, month and year minus 1900. As with command 4.1, an invalid date yields
            /// 1900-01-01 with error set and true returned.
            /// </summary>
            public static bool TryParseResponse(byte[] data, out TagDescriptorDate result, out string error)
            {
                error = null;
                result = new HartCommands.TagDescriptorDate();

                if ((data == null) || (data.Length < ResponseLength))
                {
                    error = string.Format("At least {0} bytes are required for command 13! {1}", ResponseLength, (data == null) ? "<null>" : data.Length.ToString());
                    return false;
                }

                // Six packed bytes unpack to eight characters; TrimEnd drops trailing padding
                // spaces.
                result.Tag = HartSupport.UnpackPackedAscii(data, 0, 6).TrimEnd();
                result.Descriptor = HartSupport.UnpackPackedAscii(data, 6, 12).TrimEnd();
                try
                {
                    result.Date = new DateTime(1900 + data[20], data[19], data[18]);
                }
                catch
                {
                    error = string.Format("Invalid date returned in Cmd 13! (d:{0};m:{1};y{2})", data[18], data[19], data[20]);
                    result.Date = new DateTime(1900, 1, 1);
                }

                return true;
            }

            public static readonly byte[] RequestData = new byte[] { };
        }


        /// <summary>
        /// Result of command 20: a 32-byte tag stored as plain Latin-1 text rather than packed
        /// ASCII.
        /// </summary>
        public class LongTag
        {
            public const uint CommandNumber = 20;
            public const int ResponseLength = 32;

            public string Tag { get; private set; }


            private LongTag()
            {
            }


            public static bool TryParseResponse(byte[] data, out LongTag result)
            {
                string error;
                bool success = TryParseResponse(data, out result, out error);
                if (!success)
                {
                    Trace.WriteLine(string.Format("HartCommunication.HartCommands.LongTag > {0}", error));
                }
                return success;
            }


            public static bool TryParseResponse(byte[] data, out LongTag result, out string error)
            {
                error = null;
                result = new HartCommands.LongTag();

                if ((data == null) || (data.Length < ResponseLength))
                {
                    error = string.Format("At least {0} bytes are required for command 20! {1}", ResponseLength, (data == null) ? "<null>" : data.Length.ToString());
                    return false;
                }

                System.Text.Encoding iso8859Encoding = System.Text.Encoding.GetEncoding("ISO-8859-1");
                // Only the first 32 bytes are decoded even if more arrived, and trailing
                // whitespace is trimmed.
                result.Tag = iso8859Encoding.GetString(data, 0, ResponseLength).TrimEnd();

                return true;
            }

            public static readonly byte[] RequestData = new byte[] { };
        }

    }
}
