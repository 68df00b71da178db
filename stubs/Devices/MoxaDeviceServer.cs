// Stand-in (not part of the program): a Moxa device server answering Moxa's discovery protocol on
// UDP 4800 from its own state: discovery (0x01) with its address, the reads of version and serial
// (0x16), tag (0x10), IP mode (0x24), mask (0x22), gateway (0x23) and DNS servers (0x27), and
// locate (0x02), which switches its locate flag on or off.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;

namespace Devices
{
    public class MoxaDeviceServer : UdpDevice
    {
        public const int Port = 4800;

        /// <summary>
        /// address, mac, apid, deviceid (e.g. 0x5110), version (up to four digits, e.g. 1.3),
        /// serial, tag, ipmode (0 static, 1 DHCP), mask, gateway, dns1, dns2.
        /// </summary>
        public MoxaDeviceServer(Settings settings)
            : base(settings.GetAddress("address", "127.0.0.1"), Port)
        {
            Mac = settings.GetMac("mac", "00-90-E8-00-00-01");
            Apid = settings.GetNumber("apid", 0x80000001);
            DeviceId = (ushort)settings.GetNumber("deviceid", 0x5110);
            Version = settings.Get("version", "1.3");
            Serial = settings.GetNumber("serial", 4711);
            Tag = settings.Get("tag", "");
            IpMode = (byte)settings.GetNumber("ipmode", 0);
            Mask = settings.GetAddress("mask", "255.255.255.0");
            Gateway = settings.GetAddress("gateway", "0.0.0.0");
            Dns1 = settings.GetAddress("dns1", "0.0.0.0");
            Dns2 = settings.GetAddress("dns2", "0.0.0.0");
        }

        public byte[] Mac { get; set; }
        public uint Apid { get; set; }
        public ushort DeviceId { get; set; }
        public string Version { get; set; }
        public uint Serial { get; set; }
        public string Tag { get; set; }
        public byte IpMode { get; set; }
        public IPAddress Mask { get; set; }
        public IPAddress Gateway { get; set; }
        public IPAddress Dns1 { get; set; }
        public IPAddress Dns2 { get; set; }
        public bool Locating { get; private set; }

        protected override IEnumerable<byte[]> Answer(byte[] request, IPEndPoint sender, bool broadcast)
        {
            // Requests have function codes below 0x80 and say their own length in byte 3.
            if (request.Length < 8 || request[0] >= 0x80 || request[3] != request.Length)
                yield break;
            byte functionCode = request[0];
            if (functionCode != 0x01 && (request.Length < 20 || !request.Skip(14).Take(6).SequenceEqual(Mac)))
                yield break;

            byte[] payload;
            switch (functionCode)
            {
                case 0x01: payload = Address.GetAddressBytes(); break;
                case 0x02:
                    if (request.Length < 21)
                        yield break;
                    Locating = request[20] == 1;
                    payload = new byte[0];
                    break;
                case 0x16:
                    // Version digits from the last to the first, then 4 bytes, the serial
                    // (little-endian) and 4 bytes.
                    payload = new byte[16];
                    string[] digits = Version.Split('.');
                    for (int i = 0; i < digits.Length && i < 4; i++)
                        payload[3 - i] = byte.Parse(digits[i]);
                    BitConverter.GetBytes(Serial).CopyTo(payload, 8);
                    break;
                case 0x10:
                    payload = new byte[40];
                    Encoding.ASCII.GetBytes(Tag).CopyTo(payload, 0);
                    break;
                case 0x24: payload = new[] { IpMode }; break;
                case 0x22: payload = Mask.GetAddressBytes(); break;
                case 0x23: payload = Gateway.GetAddressBytes(); break;
                case 0x27: payload = Dns1.GetAddressBytes().Concat(Dns2.GetAddressBytes()).ToArray(); break;
                default: yield break;
            }

            var reply = new List<byte> { (byte)(functionCode | 0x80), 0, 0, (byte)(20 + payload.Length) };
            reply.AddRange(request.Skip(4).Take(4));                   // sequence number, echoed
            reply.AddRange(BitConverter.GetBytes(Apid).Reverse());
            reply.AddRange(BitConverter.GetBytes(DeviceId).Reverse());
            reply.AddRange(Mac);
            reply.AddRange(payload);
            yield return reply.ToArray();
        }
    }
}
