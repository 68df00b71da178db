using System;
using System.Collections.Generic;
using System.Net;

namespace LORVINOR.FT.Net.NetworkInterfaceManager
{
    /// <summary>
    /// What every protocol request carries besides its frame: where it goes, how often it is
    /// retried, how long each try waits, and whether several replies are collected.
    /// </summary>
    public abstract class ProtocolRequest
    {
        public const uint DefaultRetries = 2;
        public const uint DefaultTimeoutMs = 1000;

        protected ProtocolRequest(IPAddress targetAddress)
        {
            TargetAddress = targetAddress;
            Retries = DefaultRetries;
            TimeoutMs = DefaultTimeoutMs;
        }

        public IPAddress TargetAddress { get; protected set; }

        /// <summary>
        /// Tries after the first one.
        /// </summary>
        public uint Retries { get; set; }

        /// <summary>
        /// How long each try waits for replies.
        /// </summary>
        public uint TimeoutMs { get; set; }

        /// <summary>
        /// False: the first matching reply completes the request. True: every try runs to its
        /// timeout and all matching replies are kept.
        /// </summary>
        public bool MultipleResponsesExpected { get; set; }
    }


    /// <summary>
    /// One reply: the local end it came in on, the sender, the parsed frame, how long after the
    /// request it came and when.
    /// </summary>
    public class ProtocolResponseFrame<TFrame>
    {
        public ProtocolResponseFrame(IPEndPoint localEndPoint, IPEndPoint remoteEndPoint, TFrame frame, TimeSpan? delay = null, DateTime? time = null)
        {
            LocalEndPoint = localEndPoint;
            RemoteEndPoint = remoteEndPoint;
            Frame = frame;
            Delay = delay;
            Time = time;
        }

        public IPEndPoint LocalEndPoint { get; protected set; }

        public IPEndPoint RemoteEndPoint { get; protected set; }

        public TFrame Frame { get; protected set; }

        public TimeSpan? Delay { get; private set; }

        public DateTime? Time { get; private set; }
    }


    /// <summary>
    /// All replies to one request; empty when none came.
    /// </summary>
    public class ProtocolResponse<TRequest, TResponseFrame> where TResponseFrame : class
    {
        public ProtocolResponse(TRequest request)
        {
            Request = request;
            Responses = new List<TResponseFrame>();
        }

        public TRequest Request { get; private set; }

        public List<TResponseFrame> Responses { get; private set; }

        /// <summary>
        /// The first reply, or null.
        /// </summary>
        public TResponseFrame Response
        {
            get { return Responses.Count > 0 ? Responses[0] : null; }
        }

        public static bool IsEmpty(ProtocolResponse<TRequest, TResponseFrame> response)
        {
            return response == null || response.Responses.Count == 0;
        }

        public void AddResponses(IEnumerable<TResponseFrame> responses)
        {
            Responses.AddRange(responses);
        }
    }
}
