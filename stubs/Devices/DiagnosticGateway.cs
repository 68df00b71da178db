// Stand-in (not part of the program): a diagnostic gateway. It is found as an ALROTEC device
// (product group DGW_V1) and answers two Hessian calls on TCP 25064 about the devices behind it,
// reached from its relay address: FindNeighbours lists them (return code, count, per device a
// type-length-value list: 1 MAC, 2 serial, 3 IPv4, 0x80 tag, 0x81 mask, 0x82 gateway, ended by
// 0/0) and TunnelALROTEC passes an ALROTEC frame to a device and returns its replies (return
// code, count, per reply: address length, IPv4, frame length, frame). Return code 4: nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using FDS.Tools.Hessiancsharp;

namespace Devices
{
    public class DiagnosticGateway : AlrotecFieldDevice
    {
        public const int HessianPort = 25064;
        private const uint Ok = 0, NoResponseAvailable = 4;
        private const uint MultipleResponses = 0xffffff00;

        private readonly TcpListener listener;

        /// <summary>As an ALROTEC device (productgroup DGW_V1 unless given), plus relay=ADDRESS.</summary>
        public DiagnosticGateway(Settings settings)
            : base(new Settings(new[] { "productgroup=DGW_V1", "producttype=Diagnostic gateway", "capabilities=31" }
                .Where(d => settings.Get(d.Split('=')[0], null) == null).Concat(settings.Pairs).ToArray()))
        {
            listener = new TcpListener(Address, HessianPort);
        }

        /// <summary>The Hessian calls answered so far, by method name.</summary>
        public readonly List<string> Calls = new List<string>();

        public override void Start()
        {
            base.Start();
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient client;
                    try { client = listener.AcceptTcpClient(); }
                    catch (Exception) { return; }
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }) { IsBackground = true, Name = "DiagnosticGateway " + Address }.Start();
        }

        public override void Dispose()
        {
            listener.Stop();
            base.Dispose();
        }

        private void Serve(TcpClient client)
        {
            using (client)
            {
                NetworkStream stream = client.GetStream();
                try
                {
                    while (true)
                    {
                        List<object> args;
                        string method = HessianCodec.ReadCall(stream, out args);
                        lock (Calls)
                            Calls.Add(method);
                        if (method == "FindNeighbours" && args.Count == 2)
                            HessianCodec.WriteReply(stream, FindNeighbours((uint)args[0]));
                        else if (method == "TunnelALROTEC" && args.Count == 4)
                            HessianCodec.WriteReply(stream, Tunnel(new IPAddress((byte[])args[0]), (uint)args[1], (uint)args[2] == MultipleResponses, (byte[])args[3]));
                        else
                            HessianCodec.WriteFault(stream, "NoSuchMethodException", "unknown method " + method);
                    }
                }
                catch (IOException) { }
                catch (ObjectDisposedException) { }
            }
        }

        private byte[] FindNeighbours(uint scanDurationMs)
        {
            var request = new Frame { RequestId = 1 };
            request.Variables.Add(new KeyValuePair<string, object>("GetConfigurationKeys",
                new List<string> { "Ethernet.0.MacAddress", "Serial", "IP.0.AddrIpv4", "Tag", "IP.0.NetmaskIpv4", "IP.0.GatewayIpv4" }));
            var replies = Relay(request.ToBytes(), IPAddress.Broadcast, (int)Math.Min(scanDurationMs, 1500), true);

            var data = new MemoryStream();
            Write(data, replies.Count == 0 ? NoResponseAvailable : Ok);
            Write(data, (uint)replies.Count);
            foreach (var reply in replies)
            {
                foreach (var variable in Frame.Parse(reply.Value).Variables)
                {
                    ushort type;
                    switch (variable.Key)
                    {
                        case "Ethernet.0.MacAddress": type = 1; break;
                        case "Serial": type = 2; break;
                        case "IP.0.AddrIpv4": type = 3; break;
                        case "Tag": type = 0x80; break;
                        case "IP.0.NetmaskIpv4": type = 0x81; break;
                        case "IP.0.GatewayIpv4": type = 0x82; break;
                        default: continue;
                    }
                    byte[] value = variable.Value is string ? Encoding.ASCII.GetBytes((string)variable.Value)
                        : variable.Value is IPAddress ? ((IPAddress)variable.Value).GetAddressBytes() : (byte[])variable.Value;
                    Write(data, type);
                    Write(data, (ushort)value.Length);
                    data.Write(value, 0, value.Length);
                }
                Write(data, (ushort)0);
                Write(data, (ushort)0);
            }
            return data.ToArray();
        }

        private byte[] Tunnel(IPAddress target, uint timeoutMs, bool multiple, byte[] frame)
        {
            var replies = Relay(frame, target, (int)Math.Min(timeoutMs, 1500), multiple);
            var data = new MemoryStream();
            Write(data, replies.Count == 0 ? NoResponseAvailable : Ok);
            Write(data, (uint)replies.Count);
            foreach (var reply in replies)
            {
                Write(data, 4u);
                data.Write(reply.Key.GetAddressBytes(), 0, 4);
                Write(data, (uint)reply.Value.Length);
                data.Write(reply.Value, 0, reply.Value.Length);
            }
            return data.ToArray();
        }

        private static void Write(Stream stream, uint value)
        {
            stream.Write(new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value }, 0, 4);
        }

        private static void Write(Stream stream, ushort value)
        {
            stream.Write(new[] { (byte)(value >> 8), (byte)value }, 0, 2);
        }
    }
}
