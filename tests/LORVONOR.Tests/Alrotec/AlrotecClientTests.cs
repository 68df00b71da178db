using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using LORVINOR.FT.Communication.Alrotec;
using Xunit;
using FTIPAddress = LORVINOR.FT.Net.IPAddress;

namespace LORVONOR.Tests.Alrotec
{
    /// <summary>
    /// Runs an AlrotecClient on its own socket against a UDP peer on 127.0.0.1:25062 that answers
    /// a request with its request id, as often as told, after dropping the first ones it is told.
    /// </summary>
    public class AlrotecClientTests : IDisposable
    {
        private readonly UdpClient peer = new UdpClient();
        private readonly AlrotecClient client = new AlrotecClient(true);
        private int drop, replies = 1, received;

        public AlrotecClientTests()
        {
            // Shared with the device stand-ins that other tests run on the same port.
            peer.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            peer.Client.Bind(new IPEndPoint(IPAddress.Loopback, AlrotecClient.DefaultPort));
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        IPEndPoint sender = null;
                        var request = new AlrotecFrame(peer.Receive(ref sender));
                        received++;
                        // Counts down once per request, so drop = 1 skips only the next one.
                        // received still counts every request, dropped or not.
                        if (drop-- > 0)
                            continue;
                        for (int i = 0; i < replies; i++)
                        {
                            var reply = new AlrotecFrame();
                            reply.Header.PacketType = AlrotecFrame.PacketTypeResponse;
                            reply.Header.RequestId = request.Header.RequestId;
                            // Numbered in sending order so the multi-reply check can tell the
                            // replies apart.
                            reply.Variables.Add(new AlrotecVarUnsignedInteger("Reply", (uint)i));
                            var stream = new MemoryStream();
                            reply.Serialize(new AlrotecWriter(stream));
                            peer.Send(stream.ToArray(), (int)stream.Length, sender);
                        }
                    }
                }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            client.Close();
            peer.Close();
        }

        private AlrotecResponse Exchange(uint retries, uint timeoutMs, bool multiple = false)
        {
            var frame = new AlrotecFrame();
            frame.Header.RequestId = client.NextRequestId;
            var request = new AlrotecRequest(new FTIPAddress("127.0.0.1"), frame) { Retries = retries, TimeoutMs = timeoutMs, MultipleResponsesExpected = multiple };
            // Three seconds is above the longest exchange used here, which is three tries of 500
            // ms.
            Assert.True(client.Send(request).WaitOne(3000));
            AlrotecResponse response = client.GetResponse(frame.Header.RequestId);
            // Fetching removes the response, so a second fetch for the same id finds nothing.
            Assert.Null(client.GetResponse(frame.Header.RequestId));
            return response;
        }

        [Fact]
        public void RepliesAreCollectedByRequestId()
        {
            Assert.Single(Exchange(0, 1000).Responses);

            replies = 3;
            // With multiple responses expected, all three replies to one id are kept, in the order
            // they were sent.
            Assert.Equal(new uint[] { 0, 1, 2 }, Exchange(0, 300, true).Responses.Select(r => r.Frame.GetVariable<AlrotecVarUnsignedInteger>("Reply").Value));
        }

        [Fact]
        public void LostReplyIsRetriedTimeoutGivesEmptyResponseAndSoDoesSendAfterClose()
        {
            drop = 1;
            // Two retries allow three tries. The first is dropped and the second answered, so the
            // peer sees two requests.
            Assert.False(AlrotecResponse.IsEmpty(Exchange(2, 500)));
            Assert.Equal(2, received);

            drop = 10;
            // One retry means two tries, both dropped, so the count rises from 2 to 4 and the
            // response is empty.
            Assert.True(AlrotecResponse.IsEmpty(Exchange(1, 300)));
            Assert.Equal(4, received);

            client.Close();
            // Even after Close the handle is set, so the caller does not hang.
            Assert.True(AlrotecResponse.IsEmpty(Exchange(0, 100)));
        }
    }
}
