/*
 * Models the typed key/value variables carried in an ALROTEC frame. Each concrete subclass holds
 * one kind of value and supplies its value bytes, while the abstract base writes the shared type,
 * key and length framing and parses incoming variables back into the matching subclass. The wire
 * type code comes from the object's runtime class, so Write and Read agree as long as each
 * subclass maps to one VariableType. AlrotecVariableList looks variables up by key, and
 * AlrotecKeys builds the key strings, including the indexed ones for per-interface values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using LORVINOR.FT.Net;

namespace LORVINOR.FT.Communication.Alrotec
{
    /// <summary>
    /// A keyed value in an ALROTEC frame. On the wire: type u8, key length u8, key (ASCII), value
    /// length u16, value.
    /// </summary>
    public abstract class AlrotecVariable
    {
        /// <summary>
        /// These are the codes of the first byte of each variable; Read maps them back, and any
        /// other code makes Read throw.
        /// </summary>
        private enum VariableType : byte
        {
            String = 1,
            UnsignedInteger = 2,
            Boolean = 3,
            IPAddress = 4,
            MacAddress = 5,
            GetConfigurationKeys = 6
        }

        protected AlrotecVariable(string key)
        {
            Key = key;
        }

        public string Key { get; private set; }

        /// <summary>
        /// The type is derived from the runtime class rather than stored; a subclass not tested
        /// here is written with the GetConfigurationKeys code.
        /// </summary>
        private VariableType Type
        {
            get
            {
                if (this is AlrotecVarString) return VariableType.String;
                if (this is AlrotecVarUnsignedInteger) return VariableType.UnsignedInteger;
                if (this is AlrotecVarBoolean) return VariableType.Boolean;
                if (this is AlrotecVarIPAddress) return VariableType.IPAddress;
                if (this is AlrotecVarMacAddress) return VariableType.MacAddress;
                return VariableType.GetConfigurationKeys;
            }
        }

        /// <summary>
        /// The value's bytes, without the length.
        /// </summary>
        protected abstract byte[] GetValueBytes();

        /// <summary>
        /// Example: an AlrotecVarString with key "Tag" and value "x" is written as 01 03 'T' 'a'
        /// 'g' 00 01 'x', that is type, key length, key, big-endian value length and value.
        /// </summary>
        internal void Write(AlrotecWriter writer)
        {
            byte[] key = Encoding.ASCII.GetBytes(Key);
            byte[] value = GetValueBytes();
            writer.Write((byte)Type);
            writer.Write((byte)key.Length);
            writer.Write(key);
            writer.Write((ushort)value.Length);
            writer.Write(value);
        }

        /// <summary>
        /// The whole value is read with the outer reader first, so the frame's position moves past
        /// it however the value is decoded. The value itself is parsed by a separate reader, which
        /// throws EndOfStreamException when the value is too short and leaves extra value bytes
        /// unread.
        /// </summary>
        internal static AlrotecVariable Read(AlrotecReader reader)
        {
            var type = (VariableType)reader.ReadByte();
            string key = Encoding.ASCII.GetString(reader.ReadBytes(reader.ReadByte()));
            byte[] value = reader.ReadBytes(reader.ReadUInt16());
            var valueReader = new AlrotecReader(value);
            switch (type)
            {
                case VariableType.String:
                    // Keys are ASCII but string values are UTF-8, matching GetValueBytes of
                    // AlrotecVarString.
                    return new AlrotecVarString(key, Encoding.UTF8.GetString(value));
                case VariableType.UnsignedInteger:
                    // Four big-endian bytes: 00 00 01 2C reads as 300.
                    return new AlrotecVarUnsignedInteger(key, valueReader.ReadUInt32());
                case VariableType.Boolean:
                    return new AlrotecVarBoolean(key, valueReader.ReadByte() != 0);
                case VariableType.IPAddress:
                    return new AlrotecVarIPAddress(key, new IPAddress(valueReader.ReadBytes(4)));
                case VariableType.MacAddress:
                    return new AlrotecVarMacAddress(key, new MacAddress(valueReader.ReadBytes(6)));
                case VariableType.GetConfigurationKeys:
                    var keys = new List<string>();
                    // offset follows valueReader's position, since each entry is a length byte and
                    // that many key bytes. The value 03 'a' 'b' 'c' 01 'd' gives offsets 0, 4 and
                    // 6 and the keys "abc" and "d"; a length running past the value makes
                    // valueReader throw.
                    for (int offset = 0; offset < value.Length; offset += 1 + value[offset])
                        keys.Add(Encoding.ASCII.GetString(valueReader.ReadBytes(valueReader.ReadByte())));
                    // The key read from the wire is dropped; the constructor always names this
                    // variable GetConfigurationKeys.
                    return new AlrotecVarGetConfigurationKeys(keys);
                default:
                    // The exception leaves Read, so a frame being parsed with this variable fails
                    // as a whole.
                    throw new FormatException(string.Format("Unknown ALROTEC variable type {0} for '{1}'!", (byte)type, key));
            }
        }
    }

    public class AlrotecVarString : AlrotecVariable
    {
        /// <summary>
        /// A null value is stored as the empty string, so GetValueBytes never sees null.
        /// </summary>
        public AlrotecVarString(string key, string value) : base(key) { Value = value ?? ""; }

        public string Value { get; private set; }

        protected override byte[] GetValueBytes() { return Encoding.UTF8.GetBytes(Value); }
    }

    public class AlrotecVarUnsignedInteger : AlrotecVariable
    {
        public AlrotecVarUnsignedInteger(string key, uint value) : base(key) { Value = value; }

        public uint Value { get; private set; }

        /// <summary>
        /// Big-endian, as ReadUInt32 expects: 0x01020304 becomes 01 02 03 04.
        /// </summary>
        protected override byte[] GetValueBytes() { return new[] { (byte)(Value >> 24), (byte)(Value >> 16), (byte)(Value >> 8), (byte)Value }; }
    }

    public class AlrotecVarBoolean : AlrotecVariable
    {
        public AlrotecVarBoolean(string key, bool value) : base(key) { Value = value; }

        public bool Value { get; private set; }

        /// <summary>
        /// Written as 1 or 0; Read takes any nonzero byte as true.
        /// </summary>
        protected override byte[] GetValueBytes() { return new[] { (byte)(Value ? 1 : 0) }; }
    }

    public class AlrotecVarIPAddress : AlrotecVariable
    {
        public AlrotecVarIPAddress(string key, IPAddress value) : base(key) { Value = value; }

        public IPAddress Value { get; private set; }

        /// <summary>
        /// Read takes the first four value bytes as the address.
        /// </summary>
        protected override byte[] GetValueBytes() { return Value.AddressBytes; }
    }

    public class AlrotecVarMacAddress : AlrotecVariable
    {
        public AlrotecVarMacAddress(string key, MacAddress value) : base(key) { Value = value; }

        public MacAddress Value { get; private set; }

        protected override byte[] GetValueBytes() { return Value.MACAddressBytes; }
    }

    /// <summary>
    /// Asks the device for the values of the listed keys; it answers with one variable per key it
    /// knows.
    /// </summary>
    public class AlrotecVarGetConfigurationKeys : AlrotecVariable
    {
        public AlrotecVarGetConfigurationKeys(IEnumerable<string> keys)
            : base("GetConfigurationKeys")
        {
            // The keys are copied into a new list, so later changes to the source sequence do not
            // affect them.
            Keys = keys.ToList();
        }

        public IList<string> Keys { get; private set; }

        /// <summary>
        /// No count is written: a reader knows the number of keys only from the value length.
        /// </summary>
        protected override byte[] GetValueBytes()
        {
            var bytes = new MemoryStream();
            foreach (string key in Keys)
            {
                byte[] keyBytes = Encoding.ASCII.GetBytes(key);
                bytes.WriteByte((byte)keyBytes.Length);
                bytes.Write(keyBytes, 0, keyBytes.Length);
            }
            return bytes.ToArray();
        }
    }


    public class AlrotecVariableList : List<AlrotecVariable>
    {
        /// <summary>
        /// The first variable with that key, or null.
        /// </summary>
        public AlrotecVariable this[string key]
        {
            // This is a linear search with ordinal key comparison; when a key appears twice, only
            // the first is returned.
            get { return this.FirstOrDefault(v => v.Key == key); }
        }
    }


    /// <summary>
    /// The keys of the values an ALROTEC device holds. Keys of the n-th interface carry its index.
    /// </summary>
    public static class AlrotecKeys
    {
        public const string Serial = "Serial";
        public const string Tag = "Tag";
        public const string Hostname = "Hostname";

        public static class Device
        {
            public const string Manufacturer = "Device.Manufacturer";
            public const string ProductType = "Device.ProductType";
            /// <summary>Comma separated.</summary>
            public const string ProductGroup = "Device.ProductGroup";
            public const string SoftwareRevision = "Device.SoftwareRevision";
            /// <summary>UInt32 bit set: the capabilities the device offers.</summary>
            public const string Capabilities = "Device.Capabilities";
            /// <summary>The path of the firmware update page of the device's web interface.</summary>
            public const string FirmwareUpdateUrl = "Device.FirmwareUpdateUrl";
        }

        public static class Ethernet
        {
            /// <summary>
            /// index 1 gives "Ethernet.1.MacAddress"; the default 0 is the key
            /// AlrotecDeviceIdentificationData requests.
            /// </summary>
            public static string MacAddress(int index = 0) { return string.Format("Ethernet.{0}.MacAddress", index); }
        }

        public static class IP
        {
            /// <summary>
            /// The IP keys follow the same pattern: AddrIpv4(2) is "IP.2.AddrIpv4".
            /// </summary>
            public static string AddrIpv4(int index = 0) { return string.Format("IP.{0}.AddrIpv4", index); }
            public static string NetmaskIpv4(int index = 0) { return string.Format("IP.{0}.NetmaskIpv4", index); }
            public static string GatewayIpv4(int index = 0) { return string.Format("IP.{0}.GatewayIpv4", index); }
            public static string Dhcp(int index = 0) { return string.Format("IP.{0}.Dhcp", index); }
        }

        public static class Dns
        {
            /// <summary>
            /// Unlike the interface keys, the DNS server number has no default: Server(1) is
            /// "Dns.1".
            /// </summary>
            public static string Server(int number) { return string.Format("Dns.{0}", number); }
            public const string Domain = "Dns.Domain";
        }

        public static class Log
        {
            /// <summary>Comma separated.</summary>
            public const string Names = "Log.Names";
        }

        /// <summary>Commands: variables that are only written.</summary>
        public static class Command
        {
            public const string Locate = "Cmd.Locate";
            public const string Reboot = "Cmd.Reboot";
            public const string ResetToDefaults = "Cmd.ResetToDefaults";
            /// <summary>The name of the log to stream; with LogDumpTarget and LogDumpPort.</summary>
            public const string LogDump = "Cmd.LogDump";
            public const string LogDumpTarget = "Cmd.LogDumpTarget";
            public const string LogDumpPort = "Cmd.LogDumpPort";
            /// <summary>The name of the log to clear.</summary>
            public const string LogClear = "Cmd.LogClear";
        }
    }
}
