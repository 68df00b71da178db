/*
 * Sends HART-IP frames through the base protocol client and pairs replies with requests by header
 * sequence number. Outgoing frames are serialized to bytes, and incoming bytes become frames only
 * if they are version 1 responses. A reply matches the request that carries the same sequence
 * number.
 */
using System;
using System.IO;
using System.Net;

namespace DorsaNor
{
    public class HartIPClient : LORVINOR.FT.Net.NetworkInterfaceManager.SimpleProtocolClient<HartIPFrame>
    {

        ushort sequenceNumber;

        public HartIPClient()
            : base()
        {
            Random rand = new Random();
            // The counter starts at a random value from 0 to 65534, and callers take numbers
            // through NextSequenceNumber.
            sequenceNumber = (ushort)rand.Next(0, 65535);
        }


        public ushort NextSequenceNumber
        {
            get
            {
                // The increment and the read happen under one lock, so concurrent callers get
                // distinct numbers; after 65535 the ushort wraps to 0 unless the code is built as
                // checked.
                lock (this)
                {
                    sequenceNumber++;
                    return sequenceNumber;
                }
            }
        }


        public override ushort Port
        {
            get
            {
                return HartIPConsts.DefaultServerPort;
            }
        }

        protected override byte[] GetRequestData(Request request)
        {
            MemoryStream stream = new MemoryStream();
            request.Frame.Serialize(stream);
            return stream.ToArray();
        }

        protected override bool ParseResponse2(IPEndPoint remoteEndPoint, byte[] data, out HartIPFrame protocolFrame)
        {
            // Data shorter than a header, and frames of another version or type, are rejected with
            // a null frame.
            if (data != null && data.Length >= HartIPHeader.HeaderSize)
            {
                HartIPFrame hartIPFrame = new HartIPFrame(data);
                if (hartIPFrame.Header.Version == 1 && (hartIPFrame.Header.MessageType == HartIPMessageType.Response))
                {
                    protocolFrame = hartIPFrame;
                    return true;
                }
            }
            protocolFrame = null;
            return false;
        }

        protected override bool IsMatch2(IPEndPoint remoteEndPoint, HartIPFrame protocolFrame, Request request)
        {
            return (request.Frame.Header.SequenceNumber == protocolFrame.Header.SequenceNumber);
        }

        public Response GetResponse(ushort sequenceNumber)
        {
            return base.GetResponse(delegate(Response response, object responseId)
            {
                return (response.Request.Frame.Header.SequenceNumber == sequenceNumber);
            }, null);
        }
    }
}
