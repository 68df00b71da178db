using System;
using System.IO;
using LORVINOR.FT.Net;

namespace LORVINOR.FT.Communication.Alrotec
{
    /// <summary>
    /// One ALROTEC datagram (UDP port 25062). Layout, multi-byte fields big-endian:
    /// <code>
    /// 'A' 'L' | version major u8 | version minor u8 | packet type u32 | request id u32 | status u32
    /// | source address: kind u8 (0 none, 1 MAC) + 6 bytes | destination address: the same
    /// | proxy part, only when the packet type has bit 0x00010000: target IPv4 (4) + proxy MAC (6)
    /// | variable count u16 | variables: type u8 | key length u8 | key (ASCII) | value length u16 | value
    /// </code>
    /// Packet types: 0x0000 request, 0x0001 response; with 0x00010000 added, the same relayed by a
    /// proxy device, whose proxy part names the device behind the proxy. Status 0 means OK. Bytes
    /// after the last variable are ignored; a frame that ends early is refused.
    /// </summary>
    public class AlrotecFrame
    {
        public const uint PacketTypeRequest = 0x0000;
        public const uint PacketTypeResponse = 0x0001;
        public const uint ProxyFlag = 0x00010000;

        private static readonly byte[] Magic = { (byte)'A', (byte)'L' };

        public AlrotecFrame()
        {
            Header = new AlrotecFrameHeader();
            Variables = new AlrotecVariableList();
        }

        public AlrotecFrame(byte[] data)
            : this()
        {
            var reader = new AlrotecReader(data);
            byte[] magic = reader.ReadBytes(2);
            if (magic[0] != Magic[0] || magic[1] != Magic[1])
                throw new FormatException("Not an ALROTEC frame!");

            Header.ProtocolVersion = new Version(reader.ReadByte(), reader.ReadByte());
            Header.PacketType = reader.ReadUInt32();
            Header.RequestId = reader.ReadUInt32();
            Header.Status = reader.ReadUInt32();
            Header.SourceAddress = ReadAddress(reader);
            Header.DestinationAddress = ReadAddress(reader);
            if ((Header.PacketType & ProxyFlag) != 0)
            {
                Header.ProxyTarget = new IPAddress(reader.ReadBytes(4));
                Header.ProxyAddress = new AlrotecAddressMac(new MacAddress(reader.ReadBytes(6)));
            }

            ushort count = reader.ReadUInt16();
            for (int i = 0; i < count; i++)
                Variables.Add(AlrotecVariable.Read(reader));
        }

        public AlrotecFrameHeader Header { get; private set; }

        public AlrotecVariableList Variables { get; private set; }

        /// <summary>
        /// The variable with that key if it has the type asked for, else null.
        /// </summary>
        public T GetVariable<T>(string key) where T : AlrotecVariable
        {
            return Variables[key] as T;
        }

        public void Serialize(AlrotecWriter writer)
        {
            writer.Write(Magic);
            writer.Write((byte)Header.ProtocolVersion.Major);
            writer.Write((byte)Header.ProtocolVersion.Minor);
            writer.Write(Header.PacketType);
            writer.Write(Header.RequestId);
            writer.Write(Header.Status);
            WriteAddress(writer, Header.SourceAddress);
            WriteAddress(writer, Header.DestinationAddress);
            if ((Header.PacketType & ProxyFlag) != 0)
            {
                writer.Write(Header.ProxyTarget.AddressBytes);
                writer.Write(Header.ProxyAddress == null ? new byte[6] : Header.ProxyAddress.MacAddress.MACAddressBytes);
            }

            writer.Write((ushort)Variables.Count);
            foreach (AlrotecVariable variable in Variables)
                variable.Write(writer);
        }

        private static AlrotecAddressMac ReadAddress(AlrotecReader reader)
        {
            byte kind = reader.ReadByte();
            byte[] mac = reader.ReadBytes(6);
            return kind == 1 ? new AlrotecAddressMac(new MacAddress(mac)) : null;
        }

        private static void WriteAddress(AlrotecWriter writer, AlrotecAddressMac address)
        {
            writer.Write((byte)(address == null ? 0 : 1));
            writer.Write(address == null ? new byte[6] : address.MacAddress.MACAddressBytes);
        }
    }


    public class AlrotecFrameHeader
    {
        public AlrotecFrameHeader()
        {
            ProtocolVersion = new Version(1, 1);
            ProxyTarget = IPAddress.EmptyIPv4Address;
        }

        public Version ProtocolVersion { get; set; }

        public uint PacketType { get; set; }

        public uint RequestId { get; set; }

        public uint Status { get; set; }

        /// <summary>
        /// The sender, or null when it is not given.
        /// </summary>
        public AlrotecAddressMac SourceAddress { get; set; }

        /// <summary>
        /// The addressee, or null for every device that receives the frame.
        /// </summary>
        public AlrotecAddressMac DestinationAddress { get; set; }

        /// <summary>
        /// In a relayed frame: the device behind the proxy the request goes to or the reply came
        /// from.
        /// </summary>
        public IPAddress ProxyTarget { get; set; }

        /// <summary>
        /// In a relayed frame: the proxy device that relays it.
        /// </summary>
        public AlrotecAddressMac ProxyAddress { get; set; }
    }


    /// <summary>
    /// A device address in an ALROTEC header: its MAC address.
    /// </summary>
    public class AlrotecAddressMac
    {
        public AlrotecAddressMac(MacAddress macAddress)
        {
            MacAddress = macAddress;
        }

        public MacAddress MacAddress { get; private set; }
    }
}
