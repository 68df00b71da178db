// Stand-in (not part of the program): an ALROTEC device on UDP 25062, in the frame format of part
// LORVINOR.FT.Communication.Alrotec (described in AlrotecFrame.cs), answering from its own state: identity, network settings,
// tag, hostname, DNS, locate flag and logs. It takes a new address after it has answered, is
// silent for a while when it reboots, restores its factory values on a reset, and streams a log
// to the address and port it is told. With a relay address it also acts as a proxy device: it
// passes relayed requests on to the devices of that subnet and returns their replies.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Devices
{
    public class AlrotecFieldDevice : UdpDevice
    {
        public const int Port = 25062;
        private const uint ProxyFlag = 0x00010000;
        private const uint StatusRefused = 5;

        private enum VariableType : byte { String = 1, UnsignedInteger = 2, Boolean = 3, IPAddress = 4, MacAddress = 5, GetKeys = 6 }

        /// <summary>One frame as this stand-in reads and writes it.</summary>
        protected class Frame
        {
            public byte VersionMajor = 1, VersionMinor = 1;
            public uint PacketType, RequestId, Status;
            public byte[] Source, Destination;           // null: none
            public IPAddress ProxyTarget = IPAddress.Any;
            public byte[] ProxyMac = new byte[6];
            public readonly List<KeyValuePair<string, object>> Variables = new List<KeyValuePair<string, object>>();

            public static Frame Parse(byte[] data)
            {
                var reader = new BinaryReader(new MemoryStream(data));
                if (reader.ReadByte() != 'A' || reader.ReadByte() != 'L')
                    return null;
                var frame = new Frame { VersionMajor = reader.ReadByte(), VersionMinor = reader.ReadByte() };
                frame.PacketType = ReadUInt32(reader);
                frame.RequestId = ReadUInt32(reader);
                frame.Status = ReadUInt32(reader);
                frame.Source = ReadAddress(reader);
                frame.Destination = ReadAddress(reader);
                if ((frame.PacketType & ProxyFlag) != 0)
                {
                    frame.ProxyTarget = new IPAddress(reader.ReadBytes(4));
                    frame.ProxyMac = reader.ReadBytes(6);
                }
                int count = reader.ReadByte() << 8 | reader.ReadByte();
                for (int i = 0; i < count; i++)
                {
                    var type = (VariableType)reader.ReadByte();
                    string key = Encoding.ASCII.GetString(reader.ReadBytes(reader.ReadByte()));
                    byte[] value = reader.ReadBytes(reader.ReadByte() << 8 | reader.ReadByte());
                    object parsed;
                    switch (type)
                    {
                        case VariableType.String: parsed = Encoding.UTF8.GetString(value); break;
                        case VariableType.UnsignedInteger: parsed = (uint)(value[0] << 24 | value[1] << 16 | value[2] << 8 | value[3]); break;
                        case VariableType.Boolean: parsed = value[0] != 0; break;
                        case VariableType.IPAddress: parsed = new IPAddress(value); break;
                        case VariableType.MacAddress: parsed = value; break;
                        default:
                            var keys = new List<string>();
                            for (int offset = 0; offset < value.Length; offset += 1 + value[offset])
                                keys.Add(Encoding.ASCII.GetString(value, offset + 1, value[offset]));
                            parsed = keys;
                            break;
                    }
                    frame.Variables.Add(new KeyValuePair<string, object>(key, parsed));
                }
                return frame;
            }

            public byte[] ToBytes()
            {
                var stream = new MemoryStream();
                var writer = new BinaryWriter(stream);
                writer.Write(new[] { (byte)'A', (byte)'L', VersionMajor, VersionMinor });
                WriteUInt32(writer, PacketType);
                WriteUInt32(writer, RequestId);
                WriteUInt32(writer, Status);
                WriteAddress(writer, Source);
                WriteAddress(writer, Destination);
                if ((PacketType & ProxyFlag) != 0)
                {
                    writer.Write(ProxyTarget.GetAddressBytes());
                    writer.Write(ProxyMac);
                }
                writer.Write(new[] { (byte)(Variables.Count >> 8), (byte)Variables.Count });
                foreach (var variable in Variables)
                {
                    VariableType type;
                    byte[] value;
                    if (variable.Value is string) { type = VariableType.String; value = Encoding.UTF8.GetBytes((string)variable.Value); }
                    else if (variable.Value is uint) { uint v = (uint)variable.Value; type = VariableType.UnsignedInteger; value = new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }; }
                    else if (variable.Value is bool) { type = VariableType.Boolean; value = new[] { (byte)((bool)variable.Value ? 1 : 0) }; }
                    else if (variable.Value is IPAddress) { type = VariableType.IPAddress; value = ((IPAddress)variable.Value).GetAddressBytes(); }
                    else if (variable.Value is List<string>)
                    {
                        type = VariableType.GetKeys;
                        value = ((List<string>)variable.Value).SelectMany(k => new[] { (byte)k.Length }.Concat(Encoding.ASCII.GetBytes(k))).ToArray();
                    }
                    else { type = VariableType.MacAddress; value = (byte[])variable.Value; }
                    byte[] key = Encoding.ASCII.GetBytes(variable.Key);
                    writer.Write((byte)type);
                    writer.Write((byte)key.Length);
                    writer.Write(key);
                    writer.Write(new[] { (byte)(value.Length >> 8), (byte)value.Length });
                    writer.Write(value);
                }
                return stream.ToArray();
            }

            private static uint ReadUInt32(BinaryReader reader)
            {
                byte[] b = reader.ReadBytes(4);
                return (uint)(b[0] << 24 | b[1] << 16 | b[2] << 8 | b[3]);
            }

            private static void WriteUInt32(BinaryWriter writer, uint value)
            {
                writer.Write(new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value });
            }

            private static byte[] ReadAddress(BinaryReader reader)
            {
                byte kind = reader.ReadByte();
                byte[] mac = reader.ReadBytes(6);
                return kind == 1 ? mac : null;
            }

            private static void WriteAddress(BinaryWriter writer, byte[] mac)
            {
                writer.Write((byte)(mac == null ? 0 : 1));
                writer.Write(mac ?? new byte[6]);
            }
        }

        private readonly Settings factory;
        private readonly object stateLock = new object();
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();
        private readonly Dictionary<string, List<string>> logs = new Dictionary<string, List<string>>();
        private DateTime silentUntil = DateTime.MinValue;

        /// <summary>
        /// address, mask, gateway, mac, manufacturer, producttype, productgroup (comma separated),
        /// serial, tag, hostname, dns1, dns2, domain (default domain), dhcp, software, capabilities (the program's generic
        /// capability bits), logs (names, comma separated), fwurl, relay (address in the subnet
        /// it relays to, makes it a proxy device), rebootms, version (major.minor).
        /// </summary>
        public AlrotecFieldDevice(Settings settings)
            : base(settings.GetAddress("address", "127.0.0.1"), Port)
        {
            factory = settings;
            Mac = settings.GetMac("mac", "00-0D-81-00-00-01");
            Version version = Version.Parse(settings.Get("version", "1.1"));
            VersionMajor = (byte)version.Major;
            VersionMinor = (byte)version.Minor;
            RebootMs = (int)settings.GetNumber("rebootms", 3000);
            string relay = settings.Get("relay", null);
            RelayAddress = relay == null ? null : IPAddress.Parse(relay);
            ResetValues();
        }

        public byte[] Mac { get; private set; }
        public byte VersionMajor { get; private set; }
        public byte VersionMinor { get; private set; }
        public int RebootMs { get; set; }
        public IPAddress RelayAddress { get; private set; }
        public bool Locating { get; private set; }

        /// <summary>The number of requests received that needed a relayed answer.</summary>
        public int Relayed { get; private set; }

        public string Tag { get { return (string)Get("Tag"); } set { Set("Tag", value); } }

        public object Get(string key)
        {
            lock (stateLock)
                return values.ContainsKey(key) ? values[key] : null;
        }

        public void Set(string key, object value)
        {
            lock (stateLock)
                values[key] = value;
        }

        /// <summary>Silent (not answering) for the given time, as while rebooting.</summary>
        public void Restart(int silentMs)
        {
            silentUntil = DateTime.Now.AddMilliseconds(silentMs);
        }

        private bool IsSilent { get { return DateTime.Now < silentUntil; } }

        private void ResetValues()
        {
            Settings s = factory;
            lock (stateLock)
            {
                values.Clear();
                values["Device.Manufacturer"] = s.Get("manufacturer", "Dordevel+Quadalio");
                values["Device.ProductType"] = s.Get("producttype", "Field device");
                values["Device.ProductGroup"] = s.Get("productgroup", "FIELD_DEVICES");
                values["Device.SoftwareRevision"] = s.Get("software", "1.0.0");
                values["Device.Capabilities"] = s.GetNumber("capabilities", RelayAddress == null ? 31u : 63u);
                values["Serial"] = s.Get("serial", "1");
                values["Tag"] = s.Get("tag", "");
                values["Hostname"] = s.Get("hostname", "device");
                values["Ethernet.0.MacAddress"] = Mac;
                values["IP.0.AddrIpv4"] = Address;
                values["IP.0.NetmaskIpv4"] = s.GetAddress("mask", "255.255.255.0");
                values["IP.0.GatewayIpv4"] = s.GetAddress("gateway", "0.0.0.0");
                values["IP.0.Dhcp"] = bool.Parse(s.Get("dhcp", "false"));
                values["Dns.1"] = s.GetAddress("dns1", "0.0.0.0");
                values["Dns.2"] = s.GetAddress("dns2", "0.0.0.0");
                values["Dns.Domain"] = s.Get("domain", "");
                string fwurl = s.Get("fwurl", null);
                if (fwurl != null)
                    values["Device.FirmwareUpdateUrl"] = fwurl;
                string[] logNames = s.Get("logs", "system").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                values["Log.Names"] = string.Join(",", logNames);
                logs.Clear();
                foreach (string name in logNames)
                    logs[name] = Enumerable.Range(1, 200).Select(i => string.Format("{0:0000} {1}: {2} entry {3}", i, Address, name, i)).ToList();
            }
        }

        private bool InOwnSubnet(IPAddress other)
        {
            byte[] own = Address.GetAddressBytes(), mask = ((IPAddress)Get("IP.0.NetmaskIpv4")).GetAddressBytes(), them = other.GetAddressBytes();
            return Enumerable.Range(0, 4).All(i => (own[i] & mask[i]) == (them[i] & mask[i]));
        }

        protected override IEnumerable<byte[]> Answer(byte[] request, IPEndPoint sender, bool broadcast)
        {
            Frame frame;
            try { frame = Frame.Parse(request); }
            catch (Exception) { yield break; }
            if (frame == null || IsSilent || (frame.PacketType & 0xFFFF) != 0 || (broadcast && !InOwnSubnet(sender.Address)))
                yield break;

            if ((frame.PacketType & ProxyFlag) != 0)
            {
                if (RelayAddress == null || !frame.ProxyMac.SequenceEqual(Mac))
                    yield break;
                Relayed++;
                var inner = Frame.Parse(request);
                inner.PacketType = 0;
                bool toAll = frame.ProxyTarget.Equals(IPAddress.Broadcast);
                foreach (var reply in Relay(inner.ToBytes(), frame.ProxyTarget, toAll ? 500 : 1000, toAll))
                {
                    Frame relayed = Frame.Parse(reply.Value);
                    relayed.PacketType |= ProxyFlag;
                    relayed.ProxyTarget = reply.Key;
                    relayed.ProxyMac = Mac;
                    yield return relayed.ToBytes();
                }
                yield break;
            }

            if (frame.Destination != null && !frame.Destination.SequenceEqual(Mac))
                yield break;
            var answer = new Frame { VersionMajor = VersionMajor, VersionMinor = VersionMinor, PacketType = 1, RequestId = frame.RequestId, Source = Mac };
            var after = new List<Action>();
            foreach (var variable in frame.Variables)
            {
                if (variable.Value is List<string>)
                {
                    foreach (string key in (List<string>)variable.Value)
                    {
                        object value = Get(key);
                        if (value != null)
                            answer.Variables.Add(new KeyValuePair<string, object>(key, value));
                    }
                }
                else if (!Write(variable.Key, variable.Value, frame, after))
                    answer.Status = StatusRefused;
            }
            yield return answer.ToBytes();
            foreach (Action action in after)
                action();
        }

        /// <summary>Applies a written value or command; false for keys it does not take.</summary>
        private bool Write(string key, object value, Frame frame, List<Action> after)
        {
            switch (key)
            {
                case "Tag":
                case "Hostname":
                case "IP.0.NetmaskIpv4":
                case "IP.0.GatewayIpv4":
                case "IP.0.Dhcp":
                case "Dns.1":
                case "Dns.2":
                case "Dns.Domain":
                    Set(key, value);
                    return true;
                case "IP.0.AddrIpv4":
                    var address = (IPAddress)value;
                    Set(key, address);
                    if (!address.Equals(Address))
                        after.Add(() => MoveTo(address));
                    return true;
                case "Cmd.Locate":
                    Locating = (bool)value;
                    return true;
                case "Cmd.Reboot":
                    after.Add(() => Restart(RebootMs));
                    return true;
                case "Cmd.ResetToDefaults":
                    after.Add(() =>
                    {
                        ResetValues();
                        if (!Address.Equals(Get("IP.0.AddrIpv4")))
                            MoveTo((IPAddress)Get("IP.0.AddrIpv4"));
                        if ((bool)value)
                            Restart(RebootMs);
                    });
                    return true;
                case "Cmd.LogDump":
                    List<string> lines;
                    lock (stateLock)
                        if (!logs.TryGetValue((string)value, out lines))
                            return false;
                    after.Add(() => StreamLog(lines, frame));
                    return true;
                case "Cmd.LogDumpTarget":
                case "Cmd.LogDumpPort":
                    return true;
                case "Cmd.LogClear":
                    lock (stateLock)
                    {
                        if (!logs.ContainsKey((string)value))
                            return false;
                        logs[(string)value] = new List<string>();
                    }
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>Datagrams of a 4-byte big-endian offset and up to 1000 bytes of the log's text.</summary>
        private void StreamLog(List<string> lines, Frame frame)
        {
            var target = (IPAddress)frame.Variables.First(v => v.Key == "Cmd.LogDumpTarget").Value;
            var port = (uint)frame.Variables.First(v => v.Key == "Cmd.LogDumpPort").Value;
            byte[] text;
            lock (stateLock)
                text = Encoding.ASCII.GetBytes(string.Join("\r\n", lines) + (lines.Count > 0 ? "\r\n" : ""));
            using (var socket = new UdpClient(new IPEndPoint(Address, 0)))
            {
                for (int offset = 0; offset < text.Length; offset += 1000)
                {
                    int length = Math.Min(1000, text.Length - offset);
                    byte[] datagram = new[] { (byte)(offset >> 24), (byte)(offset >> 16), (byte)(offset >> 8), (byte)offset }
                        .Concat(text.Skip(offset).Take(length)).ToArray();
                    socket.Send(datagram, datagram.Length, new IPEndPoint(target, (int)port));
                    Thread.Sleep(2);
                }
            }
        }

        /// <summary>
        /// Sends a frame from the relay address to one device or to all of the relayed subnet and
        /// collects the replies (the first one only, for one device) with their senders.
        /// </summary>
        protected List<KeyValuePair<IPAddress, byte[]>> Relay(byte[] request, IPAddress target, int windowMs, bool allReplies)
        {
            var replies = new List<KeyValuePair<IPAddress, byte[]>>();
            using (var socket = new UdpClient(new IPEndPoint(RelayAddress, 0)))
            {
                socket.EnableBroadcast = true;
                socket.Send(request, request.Length, new IPEndPoint(target, Port));
                DateTime end = DateTime.Now.AddMilliseconds(windowMs);
                while (DateTime.Now < end && (allReplies || replies.Count == 0))
                {
                    socket.Client.ReceiveTimeout = Math.Max(1, (int)(end - DateTime.Now).TotalMilliseconds);
                    try
                    {
                        IPEndPoint from = null;
                        byte[] reply = socket.Receive(ref from);
                        if (!from.Address.Equals(Address))
                            replies.Add(new KeyValuePair<IPAddress, byte[]>(from.Address, reply));
                    }
                    catch (SocketException)
                    {
                        break;
                    }
                }
            }
            return replies;
        }
    }
}
