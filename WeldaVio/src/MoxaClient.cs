/*
 * Builds and matches Moxa discovery frames for the shared protocol client. Outgoing requests are
 * serialized from their frame. Incoming datagrams are accepted only as well-formed reply frames,
 * and replies are paired with requests by header sequence number, so each request needs a fresh
 * number from NextSequenceNumber before it is sent.
 */
using System;
using System.IO;
using System.Net;
using LORVINOR.FT.Net;
using LORVINOR.FT.Net.NetworkInterfaceManager;

namespace WeldaVio
{
	public class MoxaClient: SimpleProtocolClient<MoxaFrame>
	{
		private uint sequenceNumber;

		public MoxaClient()
		{
			var random = new Random();
			// Random start between 0 and int.MaxValue minus one, so separate client instances are
			// unlikely to reuse the same numbers.
			sequenceNumber = (uint)random.Next(0, int.MaxValue);
		}

		public uint NextSequenceNumber { get { lock (this) { sequenceNumber++; return sequenceNumber; } } }

		#region Port

		public override ushort Port { get { return MoxaConsts.DefaultServerPort; } }

		#endregion

		protected override byte[] GetRequestData(Request request)
		{
			var stream = new MemoryStream();
			request.Frame.Serialize(stream);
			return stream.ToArray();
		}

		protected override bool ParseResponse2(IPEndPoint remoteEndPoint, byte[] data, out MoxaFrame protocolFrame)
		{
			if (data != null && data.Length >= MoxaHeader.HeaderSize)
			{
				var frame = new MoxaFrame(data);
				// Replies carry function codes of 0x80 and above, and a declared frame length that
				// differs from the datagram size rejects the data.
				if (frame.Header.FunctionCode >= 0x80 && frame.Header.FrameLength == data.Length)
				{
					protocolFrame = frame;
					return true;
				}
			}
			protocolFrame = null;
			return false;
		}

		protected override bool IsMatch2(IPEndPoint remoteEndPoint, MoxaFrame protocolFrame, Request request)
		{
			return request.Frame.Header.SequenceNumber == protocolFrame.Header.SequenceNumber;
		}

		public Response GetResponse(uint sequenceNumber)
		{
			return GetResponse((response, responseId) => response.Request.Frame.Header.SequenceNumber == sequenceNumber, null);
		}
	}
}
