// Stand-in (not part of the program): a HART-IP field device that answers the discovery request
// (message ID 128 with the discovery GUID) on UDP 5094 with its address and the command 0 and
// command 20 blocks built from its own identity and tag.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace Devices
{
    public class HartIpDevice : UdpDevice
    {
        public const int Port = 5094;
        private static readonly byte[] DiscoveryGuid = new Guid("4C0F38AC-48AE-4935-B689-8F21F85FC030").ToByteArray();

        /// <summary>address, and the identity's settings (HartIdentity).</summary>
        public HartIpDevice(Settings settings)
            : base(settings.GetAddress("address", "127.0.0.1"), Port)
        {
            Identity = new HartIdentity(settings);
        }

        public HartIdentity Identity { get; private set; }

        public string Tag
        {
            get { return Identity.Tag; }
            set { Identity.Tag = value; }
        }

        protected override IEnumerable<byte[]> Answer(byte[] request, IPEndPoint sender, bool broadcast)
        {
            // Version 1, request, discovery, and the GUID as the payload.
            if (request.Length < 24 || request[0] != 1 || (request[1] & 0x0F) != 0 || request[2] != 0x80)
                yield break;
            for (int i = 0; i < DiscoveryGuid.Length; i++)
                if (request[8 + i] != DiscoveryGuid[i])
                    yield break;

            var payload = new MemoryStream();
            payload.Write(DiscoveryGuid, 0, DiscoveryGuid.Length);
            payload.WriteByte(1);                                  // discovery version
            payload.WriteByte(0);                                  // flags: IPv4
            payload.Write(new byte[2], 0, 2);                      // payload size, filled in below
            payload.Write(Address.GetAddressBytes(), 0, 4);
            payload.Write(new byte[12], 0, 12);
            WriteBigEndian(payload, Port);
            WriteBlock(payload, 0, Identity.Command0Data());
            if (Identity.HartRevision >= 6)
                WriteBlock(payload, 20, Identity.Command20Data());
            byte[] payloadBytes = payload.ToArray();
            payloadBytes[18] = (byte)(payloadBytes.Length >> 8);
            payloadBytes[19] = (byte)payloadBytes.Length;

            var reply = new MemoryStream();
            reply.WriteByte(1);                                    // version
            reply.WriteByte(1);                                    // response
            reply.WriteByte(0x80);                                 // discovery
            reply.WriteByte(0);                                    // status
            reply.WriteByte(request[4]);                           // sequence number, echoed
            reply.WriteByte(request[5]);
            WriteBigEndian(reply, 8 + payloadBytes.Length);
            reply.Write(payloadBytes, 0, payloadBytes.Length);
            yield return reply.ToArray();
        }

        /// <summary>Command number, byte count (response code and status included), response code, status, data.</summary>
        private void WriteBlock(Stream stream, int command, byte[] data)
        {
            WriteBigEndian(stream, command);
            stream.WriteByte((byte)(data.Length + 2));
            stream.WriteByte(0);
            stream.WriteByte(Identity.Status);
            stream.Write(data, 0, data.Length);
        }

        private static void WriteBigEndian(Stream stream, int value)
        {
            stream.WriteByte((byte)(value >> 8));
            stream.WriteByte((byte)value);
        }
    }

    /// <summary>
    /// The identity of a HART device stand-in: manufacturer (16-bit id), devicetype (expanded,
    /// 16 bit), deviceid (24 bit), tag, revision (HART major revision: 5 or 7), status (field
    /// device status byte); and the command 0 and 20 data built from it.
    /// </summary>
    public class HartIdentity
    {
        public HartIdentity(Settings settings)
        {
            ManufacturerId = (ushort)settings.GetNumber("manufacturer", 93);
            DeviceType = (ushort)settings.GetNumber("devicetype", 0xE0A1);
            DeviceId = settings.GetNumber("deviceid", 0x123456);
            Tag = settings.Get("tag", "");
            HartRevision = (byte)settings.GetNumber("revision", 7);
            Status = (byte)settings.GetNumber("status", 0);
        }

        public ushort ManufacturerId { get; set; }
        public ushort DeviceType { get; set; }
        public uint DeviceId { get; set; }
        public string Tag { get; set; }
        public byte HartRevision { get; set; }
        public byte Status { get; set; }

        /// <summary>Command 0 data: the HART 7 layout (22 bytes), or the HART 5 layout (12 bytes).</summary>
        public byte[] Command0Data()
        {
            var data = new List<byte>
            {
                0xFE, (byte)(DeviceType >> 8), (byte)DeviceType,
                5, HartRevision, 1, 3, 0x9A, 0,
                (byte)(DeviceId >> 16), (byte)(DeviceId >> 8), (byte)DeviceId,
            };
            if (HartRevision >= 7)
                data.AddRange(new byte[] { 5, 4, 0, 42, 0, (byte)(ManufacturerId >> 8), (byte)ManufacturerId, (byte)(ManufacturerId >> 8), (byte)ManufacturerId, 3 });
            return data.ToArray();
        }

        /// <summary>Command 20 data: the long tag in 32 bytes of ISO 8859-1, padded with spaces.</summary>
        public byte[] Command20Data()
        {
            byte[] data = new byte[32];
            byte[] text = Encoding.GetEncoding("ISO-8859-1").GetBytes(Tag);
            for (int i = 0; i < data.Length; i++)
                data[i] = i < text.Length ? text[i] : (byte)' ';
            return data;
        }
    }
}
