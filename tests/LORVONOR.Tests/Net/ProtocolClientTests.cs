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
    /// A UDP peer on 127.0.0.1 that answers each request "id:text" with "id:reply" a given number
    /// of times, after ignoring the first requests it is told to drop.
    /// </summary>
    internal sealed class EchoPeer : IDisposable
    {
        private readonly UdpClient udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
        private readonly Thread thread;
        public int Drop;
        public int Replies = 1;
        public int Received;

        public EchoPeer()
        {
            thread = new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        IPEndPoint sender = null;
                        byte[] data = udp.Receive(ref sender);
                        Received++;
                        if (Drop > 0) { Drop--; continue; }
                        string id = Encoding.ASCII.GetString(data).Split(':')[0];
                        for (int i = 0; i < Replies; i++)
                        {
                            byte[] reply = Encoding.ASCII.GetBytes(id + ":reply" + i);
                            udp.Send(reply, reply.Length, sender);
                        }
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

    /// <summary>A client of the shape 005–007 write: text frames matched by their id.</summary>
    internal sealed class TextClient : SimpleProtocolClient<string>
    {
        private readonly ushort port;
        public TextClient(ushort port) : base(true) { this.port = port; }
        public override ushort Port { get { return port; } }
        protected override byte[] GetRequestData(Request request) { return Encoding.ASCII.GetBytes(request.Frame); }
        protected override bool ParseResponse2(IPEndPoint remoteEndPoint, byte[] data, out string protocolFrame)
        {
            protocolFrame = Encoding.ASCII.GetString(data);
            return protocolFrame.Contains(":reply");
        }
        protected override bool IsMatch2(IPEndPoint remoteEndPoint, string protocolFrame, Request request)
        {
            return protocolFrame.Split(':')[0] == request.Frame.Split(':')[0];
        }
        public Response GetResponse(string id)
        {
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

        private TextClient.Request NewRequest(string id, uint retries, uint timeoutMs, bool multiple = false)
        {
            return new TextClient.Request(Loopback, id + ":ask") { Retries = retries, TimeoutMs = timeoutMs, MultipleResponsesExpected = multiple };
        }

        [Fact]
        public void SingleReplyCompletesAtOnceAndIsHandedOutOnce()
        {
            var started = DateTime.Now;
            Assert.True(client.Send(NewRequest("1", 0, 3000)).WaitOne(2000));
            Assert.True(DateTime.Now - started < TimeSpan.FromMilliseconds(1500));

            TextClient.Response response = client.GetResponse("1");
            Assert.False(TextClient.Response.IsEmpty(response));
            Assert.Equal("1:reply0", response.Response.Frame);
            Assert.Equal(peer.Port, response.Response.RemoteEndPoint.Port);
            Assert.Null(client.GetResponse("1"));
        }

        [Fact]
        public void RequestExpectingSeveralRepliesCollectsThemAll()
        {
            peer.Replies = 3;
            Assert.True(client.Send(NewRequest("2", 0, 300, true)).WaitOne(2000));
            Assert.Equal(new[] { "2:reply0", "2:reply1", "2:reply2" }, client.GetResponse("2").Responses.Select(r => r.Frame));
        }

        [Fact]
        public void LostReplyIsRetriedAndTimeoutGivesEmptyResponse()
        {
            peer.Drop = 1;
            Assert.True(client.Send(NewRequest("3", 1, 500)).WaitOne(2000));
            Assert.Equal(2, peer.Received);
            Assert.Equal("3:reply0", client.GetResponse("3").Response.Frame);

            peer.Drop = 10;
            Assert.True(client.Send(NewRequest("4", 2, 300)).WaitOne(2000));
            Assert.Equal(5, peer.Received);
            TextClient.Response empty = client.GetResponse("4");
            Assert.NotNull(empty);
            Assert.True(TextClient.Response.IsEmpty(empty));
        }

        [Fact]
        public void CallbackRunsOnceOnTheTargetAfterTheResponseIsStored()
        {
            var calls = new List<string>();
            var done = new ManualResetEvent(false);
            client.Send(NewRequest("5", 0, 1000), null, request =>
            {
                lock (calls) calls.Add(client.GetResponse("5").Response.Frame);
                done.Set();
            });
            Assert.True(done.WaitOne(2000));
            Thread.Sleep(200);
            Assert.Equal(new[] { "5:reply0" }, calls);
        }

        [Fact]
        public void SendAfterCloseCompletesEmpty()
        {
            client.Close();
            Assert.True(client.Send(NewRequest("6", 0, 100)).WaitOne(1000));
            Assert.True(TextClient.Response.IsEmpty(client.GetResponse("6")));
        }
    }
}
