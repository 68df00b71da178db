using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace LORVINOR.FT.Net.NetworkInterfaceManager
{
    /// <summary>
    /// The UDP request/response engine that every protocol client shares. Requests go out of one
    /// socket per network interface (handed in by the NetworkInterfaceManager) or of the client's
    /// own socket. A worker thread receives the replies, hands them to the subclass to parse and
    /// match, resends unanswered requests and completes each request after its last try: the
    /// response is stored first, then the wait handle is set, then the callback runs.
    /// </summary>
    public abstract class ProtocolClient
    {
        private class Endpoint
        {
            public NetworkInterface Interface;
            public Socket Socket;
        }

        private class Transaction
        {
            public ProtocolRequest Request;
            public byte[] Data;
            public uint TriesLeft;
            public DateTime SentAt;
            public DateTime Deadline;
            public List<ReceivedFrame> Frames = new List<ReceivedFrame>();
            public EventWaitHandle WaitHandle = new ManualResetEvent(false);
            public ISynchronizeInvoke CompletedTarget;
            public Action CompletedCallback;
        }

        /// <summary>
        /// One reply as the worker received it, before the subclass turns it into its own type.
        /// </summary>
        protected class ReceivedFrame
        {
            public IPEndPoint LocalEndPoint;
            public IPEndPoint RemoteEndPoint;
            public object Frame;
            public TimeSpan Delay;
            public DateTime Time;
        }

        private const int ReceiveBufferSize = 65536;
        private const int MaxSelectWaitMs = 50;

        private readonly object lockGuard = new object();
        private readonly List<Endpoint> endpoints = new List<Endpoint>();
        private readonly List<Transaction> transactions = new List<Transaction>();
        private readonly List<object> responses = new List<object>();
        private Thread workerThread;
        private volatile bool closed;


        protected ProtocolClient()
            : this(false)
        {
        }

        /// <summary>
        /// With ownSocket set, the client also sends and receives on a socket of its own, bound to
        /// any address, so it works without a NetworkInterfaceManager.
        /// </summary>
        protected ProtocolClient(bool ownSocket)
        {
            if (ownSocket)
                endpoints.Add(new Endpoint { Socket = OpenSocket(System.Net.IPAddress.Any) });

            workerThread = new Thread(WorkerThreadFunction);
            workerThread.Name = GetType().Name;
            workerThread.IsBackground = true;
            workerThread.Start();
        }


        /// <summary>
        /// The UDP port of the devices the requests go to.
        /// </summary>
        public abstract ushort Port { get; }


        protected abstract byte[] SerializeRequest(ProtocolRequest request);

        /// <summary>
        /// The protocol frame in the data, or null when it is not one of this protocol's replies.
        /// </summary>
        protected abstract object ParseResponse(IPEndPoint remoteEndPoint, byte[] data);

        protected abstract bool IsMatch(IPEndPoint remoteEndPoint, object frame, ProtocolRequest request);

        /// <summary>
        /// Builds the response that GetResponse hands out from the replies of a completed request
        /// (none when it timed out).
        /// </summary>
        protected abstract object CreateResponse(ProtocolRequest request, IList<ReceivedFrame> frames);


        /// <summary>
        /// Sends the request and returns a handle that is set once it has completed. The data is
        /// built at once, on the caller's thread.
        /// </summary>
        protected WaitHandle SendRequest(ProtocolRequest request, ISynchronizeInvoke completedTarget, Action completedCallback)
        {
            var transaction = new Transaction
            {
                Request = request,
                Data = SerializeRequest(request),
                TriesLeft = request.Retries + 1,
                CompletedTarget = completedTarget,
                CompletedCallback = completedCallback,
            };

            if (closed)
            {
                Complete(transaction);
                return transaction.WaitHandle;
            }

            lock (lockGuard)
            {
                transactions.Add(transaction);
                Transmit(transaction);
            }
            return transaction.WaitHandle;
        }

        /// <summary>
        /// Hands out the first stored response that matches, and forgets it.
        /// </summary>
        protected object TakeResponse(Func<object, bool> match)
        {
            lock (responses)
            {
                for (int i = 0; i < responses.Count; i++)
                {
                    if (match(responses[i]))
                    {
                        object response = responses[i];
                        responses.RemoveAt(i);
                        return response;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Stops the worker and closes every socket; pending requests complete empty, and so does
        /// every request sent afterwards.
        /// </summary>
        public virtual void Close()
        {
            closed = true;
            if (workerThread != null && workerThread.ManagedThreadId != Thread.CurrentThread.ManagedThreadId)
                workerThread.Join();
            workerThread = null;

            List<Transaction> pending;
            lock (lockGuard)
            {
                foreach (Endpoint endpoint in endpoints)
                    endpoint.Socket.Close();
                endpoints.Clear();
                pending = new List<Transaction>(transactions);
                transactions.Clear();
            }
            foreach (Transaction transaction in pending)
                Complete(transaction);
        }


        internal void AddInterface(NetworkInterface networkInterface)
        {
            lock (lockGuard)
            {
                if (closed || endpoints.Any(e => e.Interface != null && e.Interface.Id.Equals(networkInterface.Id)))
                    return;
                try
                {
                    endpoints.Add(new Endpoint { Interface = networkInterface, Socket = OpenSocket(networkInterface.IPAddress.DotNetIpAddress) });
                }
                catch (SocketException)
                {
                    // The address may already be gone again; the next refresh removes it.
                }
            }
        }

        internal void RemoveInterface(NetworkInterface networkInterface)
        {
            lock (lockGuard)
            {
                foreach (Endpoint endpoint in endpoints.Where(e => e.Interface != null && e.Interface.Id.Equals(networkInterface.Id)).ToList())
                {
                    endpoint.Socket.Close();
                    endpoints.Remove(endpoint);
                }
            }
        }

        internal void RemoveAllInterfaces()
        {
            lock (lockGuard)
            {
                foreach (Endpoint endpoint in endpoints.Where(e => e.Interface != null).ToList())
                {
                    endpoint.Socket.Close();
                    endpoints.Remove(endpoint);
                }
            }
        }


        private static Socket OpenSocket(System.Net.IPAddress localAddress)
        {
            var socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            socket.EnableBroadcast = true;
            socket.Bind(new IPEndPoint(localAddress, 0));
            return socket;
        }

        /// <summary>
        /// A broadcast goes out of every socket; a unicast out of the sockets whose subnet holds
        /// the target, else out of the own socket or the first one. Called under the lock.
        /// </summary>
        private void Transmit(Transaction transaction)
        {
            IPAddress target = transaction.Request.TargetAddress;
            IEnumerable<Endpoint> selected = endpoints;
            if (!target.IsEmpty && !target.IsBroadcast)
            {
                List<Endpoint> related = endpoints.Where(e => e.Interface != null && e.Interface.Contains(target)).ToList();
                if (related.Count == 0)
                    related = endpoints.Where(e => e.Interface == null).Concat(endpoints).Take(1).ToList();
                selected = related;
            }
            System.Net.IPAddress destination = target.IsEmpty ? System.Net.IPAddress.Broadcast : target.DotNetIpAddress;

            transaction.TriesLeft--;
            transaction.SentAt = DateTime.Now;
            transaction.Deadline = transaction.SentAt.AddMilliseconds(transaction.Request.TimeoutMs);
            foreach (Endpoint endpoint in selected)
            {
                try
                {
                    endpoint.Socket.SendTo(transaction.Data, new IPEndPoint(destination, Port));
                }
                catch (SocketException)
                {
                    // A failed try is a lost request; it is retried or times out.
                }
            }
        }

        private void WorkerThreadFunction()
        {
            byte[] buffer = new byte[ReceiveBufferSize];
            while (!closed)
            {
                List<Socket> readable;
                int waitMs = MaxSelectWaitMs;
                lock (lockGuard)
                {
                    readable = endpoints.Select(e => e.Socket).ToList();
                    if (transactions.Count > 0)
                    {
                        double untilDeadline = (transactions.Min(t => t.Deadline) - DateTime.Now).TotalMilliseconds;
                        waitMs = (int)Math.Max(0, Math.Min(waitMs, untilDeadline));
                    }
                }

                if (readable.Count == 0)
                    Thread.Sleep(Math.Max(waitMs, 1));
                else
                {
                    try
                    {
                        Socket.Select(readable, null, null, waitMs * 1000);
                    }
                    catch (ObjectDisposedException)
                    {
                        continue;
                    }
                    catch (SocketException)
                    {
                        continue;
                    }
                    foreach (Socket socket in readable)
                        Receive(socket, buffer);
                }

                CheckTimeouts();
            }
        }

        private void Receive(Socket socket, byte[] buffer)
        {
            EndPoint remote = new IPEndPoint(System.Net.IPAddress.Any, 0);
            int length;
            IPEndPoint local;
            try
            {
                length = socket.ReceiveFrom(buffer, ref remote);
                local = (IPEndPoint)socket.LocalEndPoint;
            }
            catch (ObjectDisposedException)
            {
                return;
            }
            catch (SocketException)
            {
                // e.g. an ICMP port unreachable reported on the socket.
                return;
            }

            byte[] data = new byte[length];
            Array.Copy(buffer, data, length);
            IPEndPoint remoteEndPoint = (IPEndPoint)remote;
            object frame;
            try
            {
                frame = ParseResponse(remoteEndPoint, data);
            }
            catch (Exception)
            {
                // A datagram the protocol cannot read is not a reply to any request.
                return;
            }
            if (frame == null)
                return;

            Transaction completed = null;
            DateTime now = DateTime.Now;
            lock (lockGuard)
            {
                foreach (Transaction transaction in transactions)
                {
                    if (!IsMatch(remoteEndPoint, frame, transaction.Request))
                        continue;
                    transaction.Frames.Add(new ReceivedFrame { LocalEndPoint = local, RemoteEndPoint = remoteEndPoint, Frame = frame, Delay = now - transaction.SentAt, Time = now });
                    if (!transaction.Request.MultipleResponsesExpected)
                    {
                        transactions.Remove(transaction);
                        completed = transaction;
                    }
                    break;
                }
            }
            if (completed != null)
                Complete(completed);
        }

        /// <summary>
        /// A request whose try has timed out is sent again while it has tries left; a request
        /// that expects several replies runs all its tries, collecting what comes in.
        /// </summary>
        private void CheckTimeouts()
        {
            List<Transaction> completed = new List<Transaction>();
            lock (lockGuard)
            {
                DateTime now = DateTime.Now;
                foreach (Transaction transaction in transactions.Where(t => t.Deadline <= now).ToList())
                {
                    if (transaction.TriesLeft > 0)
                        Transmit(transaction);
                    else
                    {
                        transactions.Remove(transaction);
                        completed.Add(transaction);
                    }
                }
            }
            foreach (Transaction transaction in completed)
                Complete(transaction);
        }

        private void Complete(Transaction transaction)
        {
            lock (responses)
            {
                responses.Add(CreateResponse(transaction.Request, transaction.Frames));
            }
            transaction.WaitHandle.Set();

            if (transaction.CompletedCallback != null)
            {
                if (transaction.CompletedTarget != null && transaction.CompletedTarget.InvokeRequired)
                    transaction.CompletedTarget.BeginInvoke(transaction.CompletedCallback, null);
                else
                    transaction.CompletedCallback();
            }
        }
    }
}
