using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Threading;

namespace LORVINOR.FT.Net.NetworkInterfaceManager
{
    /// <summary>
    /// Base of a UDP protocol client with frames of type T. The subclass names the port,
    /// serializes a request's frame, parses a reply into a frame and says which request it
    /// answers; sending, retries, timeouts and the collection of replies are done here.
    /// </summary>
    public abstract class SimpleProtocolClient<T> : ProtocolClient where T : class
    {
        public class Request : ProtocolRequest
        {
            public Request(IPAddress targetAddress, T frame)
                : base(targetAddress)
            {
                Frame = frame;
            }

            public T Frame { get; private set; }
        }

        public class ResponseFrame : ProtocolResponseFrame<T>
        {
            public ResponseFrame(IPEndPoint localEndPoint, IPEndPoint remoteEndPoint, T frame, TimeSpan? delay = null, DateTime? time = null)
                : base(localEndPoint, remoteEndPoint, frame, delay, time)
            {
            }
        }

        public class Response : ProtocolResponse<Request, ResponseFrame>
        {
            public Response(Request request)
                : base(request)
            {
            }

            public void AddResponse(IPEndPoint localEndPoint, IPEndPoint remoteEndPoint, T frame, TimeSpan? delay, DateTime? time)
            {
                Responses.Add(new ResponseFrame(localEndPoint, remoteEndPoint, frame, delay, time));
            }
        }

        public delegate void RequestCompletedDelegate(Request request);

        public delegate bool ResponseMatchDelegate(Response response, object responseId);


        protected SimpleProtocolClient()
        {
        }

        protected SimpleProtocolClient(bool ownSocket)
            : base(ownSocket)
        {
        }


        protected abstract byte[] GetRequestData(Request request);

        protected abstract bool ParseResponse2(IPEndPoint remoteEndPoint, byte[] data, out T protocolFrame);

        protected abstract bool IsMatch2(IPEndPoint remoteEndPoint, T protocolFrame, Request request);


        public WaitHandle Send(Request request)
        {
            return SendRequest(request, null, null);
        }

        /// <summary>
        /// The delegate runs once, on the target's thread, after a reply or after the last try
        /// timed out; the response is then ready for GetResponse.
        /// </summary>
        public WaitHandle Send(Request request, ISynchronizeInvoke completedTarget, RequestCompletedDelegate completedDelegate)
        {
            return SendRequest(request, completedTarget, completedDelegate == null ? (Action)null : () => completedDelegate(request));
        }

        /// <summary>
        /// The first completed response that the delegate accepts; it is handed out once.
        /// </summary>
        protected Response GetResponse(ResponseMatchDelegate match, object responseId = null)
        {
            return (Response)TakeResponse(response => match((Response)response, responseId));
        }


        protected override byte[] SerializeRequest(ProtocolRequest request)
        {
            return GetRequestData((Request)request);
        }

        protected override object ParseResponse(IPEndPoint remoteEndPoint, byte[] data)
        {
            T frame;
            return ParseResponse2(remoteEndPoint, data, out frame) ? frame : null;
        }

        protected override bool IsMatch(IPEndPoint remoteEndPoint, object frame, ProtocolRequest request)
        {
            return request is Request && frame is T && IsMatch2(remoteEndPoint, (T)frame, (Request)request);
        }

        protected override object CreateResponse(ProtocolRequest request, IList<ReceivedFrame> frames)
        {
            var response = new Response((Request)request);
            foreach (ReceivedFrame frame in frames)
                response.AddResponse(frame.LocalEndPoint, frame.RemoteEndPoint, (T)frame.Frame, frame.Delay, frame.Time);
            return response;
        }
    }
}
