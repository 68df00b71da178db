/*
 * Checks the callback of a simple UDP protocol client against a loopback echo peer. A text request
 * goes to the peer, and the reply is parsed and matched to its request by the ID before the colon.
 * The callback runs once, and by then the response can already be fetched. xUnit builds a new peer
 * and client for each test and disposes both afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using LORVINOR.FT.Net.NetworkInterfaceManager;
using Xunit;
using FTIPAddress = LORVINOR.FT.Net.IPAddress;

namespace LORVONOR.Tests.Net
{
    /// <summary>
    /// A UDP peer on 127.0.0.1 that answers each request "id:text" with "id:reply0".
    /// </summary>
    internal sealed class EchoPeer : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system choose a free port, which Port then reads back.
        /// </summary>
        private readonly UdpClient udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
        private readonly Thread thread;

        public EchoPeer()
        {
            thread = new Thread(() =>
            {
                try
                {
                    // Loops until Dispose closes the socket, which ends the receive with one of
                    // the caught exceptions.
                    while (true)
                    {
                        IPEndPoint sender = null;
                        byte[] data = udp.Receive(ref sender);
                        // Keeps the text before the first colon, so 5:ask is answered with
                        // 5:reply0.
                        byte[] reply = Encoding.ASCII.GetBytes(Encoding.ASCII.GetString(data).Split(':')[0] + ":reply0");
                        udp.Send(reply, reply.Length, sender);
                    }
                }
                catch (SocketException) { }
                catch (ObjectDisposedException) { }
            }) { IsBackground = true };
            thread.Start();
        }

        public ushort Port { get { return (ushort)((IPEndPoint)udp.Client.LocalEndPoint).Port; } }

        public void Dispose() { udp.Close(); }
    }

    /// <summary>A client of the shape EvlaDor, DorsaNor and WeldaVio write: text frames matched by their id.</summary>
    internal sealed class TextClient : SimpleProtocolClient<string>
    {
        private readonly ushort port;
        public TextClient(ushort port) : base(true) { this.port = port; }
        public override ushort Port { get { return port; } }
        protected override byte[] GetRequestData(Request request) { return Encoding.ASCII.GetBytes(request.Frame); }
        protected override bool ParseResponse2(IPEndPoint remoteEndPoint, byte[] data, out string protocolFrame)
        {
            protocolFrame = Encoding.ASCII.GetString(data);
            // Frames that do not contain :reply are not taken as responses.
            return protocolFrame.Contains(":reply");
        }
        protected override bool IsMatch2(IPEndPoint remoteEndPoint, string protocolFrame, Request request)
        {
            return protocolFrame.Split(':')[0] == request.Frame.Split(':')[0];
        }
        public Response GetResponse(string id)
        {
            // Adding the colon keeps ID 5 from matching a request such as 50:ask.
            return GetResponse((response, responseId) => response.Request.Frame.StartsWith(id + ":"), null);
        }
    }

    public class ProtocolClientTests : IDisposable
    {
        private readonly EchoPeer peer = new EchoPeer();
        private readonly TextClient client;
        private static readonly FTIPAddress Loopback = new FTIPAddress("127.0.0.1");

        public ProtocolClientTests() { client = new TextClient(peer.Port); }

        public void Dispose() { client.Close(); peer.Dispose(); }

        [Fact]
        public void CallbackRunsOnceOnTheTargetAfterTheResponseIsStored()
        {
            var calls = new List<string>();
            var done = new ManualResetEvent(false);
            client.Send(new TextClient.Request(Loopback, "5:ask") { TimeoutMs = 1000 }, null, request =>
            {
                // Fetching the response inside the callback shows that it is already stored when
                // the callback runs.
                lock (calls) calls.Add(client.GetResponse("5").Response.Frame);
                done.Set();
            });
            Assert.True(done.WaitOne(2000));
            // Waits a little longer, so that a second callback would show up as a second entry.
            Thread.Sleep(200);
            Assert.Equal(new[] { "5:reply0" }, calls);
        }
    }
}
