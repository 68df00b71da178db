/*
 * Adapts the generic SimpleProtocolClient to encapsulation frames. It names the server port, turns
 * a request frame into bytes, parses received bytes into a frame, and pairs a response with a
 * request when both carry the same encapsulation command. NextRequestId hands out increasing ids
 * under a lock on the client.
 */
using System;
using System.Net;
using System.IO;
using LORVINOR.FT.Net.NetworkInterfaceManager;
using LORVINOR.FT.Net;

namespace EvlaDor
{
	public class EthernetIPClient : SimpleProtocolClient<EthernetIPFrame>
	{
		UInt64 requestId;

		public EthernetIPClient()
		{
			var r = new Random();
			requestId = (UInt64)(UInt32.MaxValue * r.Next());
		}

		public UInt64 NextRequestId
		{
			get
			{
				lock (this)
				{
					// Pre-increment, so the first id returned is one above the value chosen in the
					// constructor.
					return ++requestId;
				}
			}
		}

		#region implementation of SimpleProtocolClient

		public override ushort Port
		{
			get { return EthernetIPConsts.DefaultServerPort; }
		}

		protected override byte[] GetRequestData(SimpleProtocolClient<EthernetIPFrame>.Request request)
		{
			MemoryStream bytes = new MemoryStream();
			request.Frame.Serialize(bytes);
			return bytes.ToArray();
		}

		protected override bool ParseResponse2(IPEndPoint remoteEndPoint, byte[] data, out EthernetIPFrame protocolFrame)
		{
			// Data that is null or shorter than the encapsulation header is rejected with a null
			// frame instead of being parsed.
			if (data != null && data.Length >= EncapsulationHeader.Size)
			{
				EthernetIPFrame frame = EthernetIPFrame.Parse(data);
				protocolFrame = frame;
				return true;
			}

			protocolFrame = null;
			return false;
		}

		protected override bool IsMatch2(IPEndPoint remoteEndPoint, EthernetIPFrame protocolFrame, SimpleProtocolClient<EthernetIPFrame>.Request request)
		{
			// Only the command is compared; the sender and every other header field are ignored,
			// so any response with the same command matches.
			return (request.Frame.Header.Command == protocolFrame.Header.Command);
		}

		#endregion

		public SimpleProtocolClient<EthernetIPFrame>.Response GetResponse(UInt16 command)
		{
			// Selects the pending response whose originating request used the given command.
			return base.GetResponse((response, responseId) =>
				{
					return (response.Request.Frame.Header.Command == command);
				});
		}

		public void OpenEncapsulationSession(LORVINOR.FT.Net.IPAddress address)
		{

		}
	}
}
