using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using LORVINOR.FT.Net.NetworkInterfaceManager;

namespace LORVINOR.FT.Communication.Alrotec
{
    /// <summary>
    /// A request to the device at TargetAddress (or to every device, at the broadcast address).
    /// </summary>
    public class AlrotecRequest : ProtocolRequest
    {
        public AlrotecRequest(LORVINOR.FT.Net.IPAddress targetAddress, AlrotecFrame frame)
            : base(targetAddress)
        {
            Frame = frame;
        }

        public AlrotecFrame Frame { get; private set; }

        /// <summary>
        /// Turns the request into one that the proxy device relays: it goes to the proxy, and the
        /// frame names the original target in its proxy part. Done once; converting again keeps
        /// the first target.
        /// </summary>
        public void ConvertToProxyRequest(LORVINOR.FT.Net.IPAddress proxyIpAddress, AlrotecAddressMac proxyMacAddress)
        {
            if ((Frame.Header.PacketType & AlrotecFrame.ProxyFlag) == 0)
            {
                Frame.Header.PacketType |= AlrotecFrame.ProxyFlag;
                Frame.Header.ProxyTarget = TargetAddress;
            }
            Frame.Header.ProxyAddress = proxyMacAddress;
            TargetAddress = proxyIpAddress;
        }
    }


    public class AlrotecResponseFrame : ProtocolResponseFrame<AlrotecFrame>
    {
        public AlrotecResponseFrame(IPEndPoint localEndPoint, IPEndPoint remoteEndPoint, AlrotecFrame frame, TimeSpan? delay = null, DateTime? time = null)
            : base(localEndPoint, remoteEndPoint, frame, delay, time)
        {
        }

        /// <summary>
        /// Makes a reply relayed by a proxy device look as if the device behind it had sent it.
        /// </summary>
        public void ConvertToRegularResponse()
        {
            if ((Frame.Header.PacketType & AlrotecFrame.ProxyFlag) == 0)
                return;
            Frame.Header.PacketType &= ~AlrotecFrame.ProxyFlag;
            RemoteEndPoint = new IPEndPoint(Frame.Header.ProxyTarget.DotNetIpAddress, AlrotecClient.DefaultPort);
        }
    }


    public class AlrotecResponse : ProtocolResponse<AlrotecRequest, AlrotecResponseFrame>
    {
        public AlrotecResponse(AlrotecRequest request)
            : base(request)
        {
        }

        public void AddResponse(IPEndPoint localEndPoint, IPEndPoint remoteEndPoint, AlrotecFrame frame, TimeSpan? delay, DateTime? time)
        {
            Responses.Add(new AlrotecResponseFrame(localEndPoint, remoteEndPoint, frame, delay, time));
        }
    }


    /// <summary>
    /// The ALROTEC client on UDP 25062: replies are matched to requests by request id; each
    /// response is handed out once by GetResponse.
    /// </summary>
    public class AlrotecClient : ProtocolClient
    {
        public const ushort DefaultPort = 25062;

        private uint requestId;

        public AlrotecClient()
        {
            requestId = (uint)new Random().Next(0, int.MaxValue);
        }

        /// <summary>
        /// With ownSocket set, the client also has a socket of its own and works without a
        /// NetworkInterfaceManager.
        /// </summary>
        public AlrotecClient(bool ownSocket)
            : base(ownSocket)
        {
            requestId = (uint)new Random().Next(0, int.MaxValue);
        }

        public override ushort Port
        {
            get { return DefaultPort; }
        }

        public uint NextRequestId
        {
            get
            {
                lock (this)
                {
                    return ++requestId;
                }
            }
        }

        public WaitHandle Send(AlrotecRequest request)
        {
            return SendRequest(request, null, null);
        }

        /// <summary>
        /// The completed response to the request with that id, or null; it is handed out once.
        /// </summary>
        public AlrotecResponse GetResponse(uint requestId)
        {
            return (AlrotecResponse)TakeResponse(response => ((AlrotecResponse)response).Request.Frame.Header.RequestId == requestId);
        }

        protected override byte[] SerializeRequest(ProtocolRequest request)
        {
            var stream = new MemoryStream();
            ((AlrotecRequest)request).Frame.Serialize(new AlrotecWriter(stream));
            return stream.ToArray();
        }

        protected override object ParseResponse(IPEndPoint remoteEndPoint, byte[] data)
        {
            var frame = new AlrotecFrame(data);
            return (frame.Header.PacketType & 0xFFFF) == AlrotecFrame.PacketTypeResponse ? frame : null;
        }

        protected override bool IsMatch(IPEndPoint remoteEndPoint, object frame, ProtocolRequest request)
        {
            return ((AlrotecFrame)frame).Header.RequestId == ((AlrotecRequest)request).Frame.Header.RequestId;
        }

        protected override object CreateResponse(ProtocolRequest request, IList<ReceivedFrame> frames)
        {
            var response = new AlrotecResponse((AlrotecRequest)request);
            foreach (ReceivedFrame frame in frames)
                response.AddResponse(frame.LocalEndPoint, frame.RemoteEndPoint, (AlrotecFrame)frame.Frame, frame.Delay, frame.Time);
            return response;
        }
    }
}
