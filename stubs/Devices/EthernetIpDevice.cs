// Stand-in (not part of the program): an EtherNet/IP device that answers a ListIdentity request on
// UDP 44818 with an identity item built from its own vendor, device type, product code, revision,
// status, serial number, product name, state and address, echoing the sender context.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace Devices
{
    public class EthernetIpDevice : UdpDevice
    {
        public const int Port = 44818;
        private const ushort ListIdentity = 0x0063;
        private const ushort IdentityItem = 0x000C;

        /// <summary>
        /// address, vendor, devicetype, productcode, revision (major.minor), status, serial, name, state.
        /// </summary>
        public EthernetIpDevice(Settings settings)
            : base(settings.GetAddress("address", "127.0.0.1"), Port)
        {
            VendorId = (ushort)settings.GetNumber("vendor", 1);
            DeviceType = (ushort)settings.GetNumber("devicetype", 0x0C);
            ProductCode = (ushort)settings.GetNumber("productcode", 1);
            Revision = Version.Parse(settings.Get("revision", "1.1"));
            Status = (ushort)settings.GetNumber("status", 0);
            Serial = settings.GetNumber("serial", 1);
            ProductName = settings.Get("name", "EtherNet/IP Adapter");
            State = (byte)settings.GetNumber("state", 3);
        }

        public ushort VendorId { get; set; }
        public ushort DeviceType { get; set; }
        public ushort ProductCode { get; set; }
        public Version Revision { get; set; }
        public ushort Status { get; set; }
        public uint Serial { get; set; }
        public string ProductName { get; set; }
        public byte State { get; set; }

        protected override IEnumerable<byte[]> Answer(byte[] request, IPEndPoint sender, bool broadcast)
        {
            // A ListIdentity request has no data; replies of other devices do.
            if (request.Length < 24 || BitConverter.ToUInt16(request, 0) != ListIdentity || BitConverter.ToUInt16(request, 2) != 0)
                yield break;

            byte[] name = Encoding.GetEncoding("ISO-8859-1").GetBytes(ProductName);
            var item = new MemoryStream();
            Write(item, (ushort)1);                                     // encapsulation protocol version
            item.Write(new byte[] { 0x00, 0x02, 0xAF, 0x12 }, 0, 4);    // sockaddr: AF_INET, port 44818 (big-endian)
            item.Write(Address.GetAddressBytes(), 0, 4);
            item.Write(new byte[8], 0, 8);
            Write(item, VendorId);
            Write(item, DeviceType);
            Write(item, ProductCode);
            item.WriteByte((byte)Revision.Major);
            item.WriteByte((byte)Revision.Minor);
            Write(item, Status);
            item.Write(BitConverter.GetBytes(Serial), 0, 4);
            item.WriteByte((byte)name.Length);
            item.Write(name, 0, name.Length);
            item.WriteByte(State);

            var data = new MemoryStream();
            Write(data, (ushort)1);                                     // item count
            Write(data, IdentityItem);
            Write(data, (ushort)item.Length);
            item.WriteTo(data);

            var reply = new MemoryStream();
            Write(reply, ListIdentity);
            Write(reply, (ushort)data.Length);
            reply.Write(new byte[8], 0, 8);                             // session handle, status
            reply.Write(request, 12, 8);                                // sender context, echoed
            reply.Write(new byte[4], 0, 4);                             // options
            data.WriteTo(reply);
            yield return reply.ToArray();
        }

        private static void Write(Stream stream, ushort value)
        {
            stream.Write(BitConverter.GetBytes(value), 0, 2);
        }
    }
}
