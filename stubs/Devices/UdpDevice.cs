// Stand-in (not part of the program): the UDP side every device stand-in shares. It listens for
// broadcasts on the protocol's port (bound to 255.255.255.255, shared with the other stand-ins of
// that protocol, so that a unicast to an address no stand-in holds reaches none of them) and for
// unicasts on its own address, and answers from its own address.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Devices
{
    public abstract class UdpDevice : IDisposable
    {
        private readonly int port;
        private Socket broadcastSocket;
        private Socket ownSocket;
        private Thread thread;
        private volatile bool stopped;
        private readonly object socketLock = new object();

        protected UdpDevice(IPAddress address, int port)
        {
            Address = address;
            this.port = port;
        }

        public IPAddress Address { get; private set; }

        /// <summary>While set, the device receives but does not answer (switched off, rebooting).</summary>
        public bool Silent { get; set; }

        public virtual void Start()
        {
            broadcastSocket = OpenSocket(IPAddress.Broadcast);
            ownSocket = OpenSocket(Address);
            thread = new Thread(ReceiveLoop) { IsBackground = true, Name = GetType().Name + " " + Address };
            thread.Start();
        }

        public virtual void Dispose()
        {
            stopped = true;
            lock (socketLock)
            {
                if (broadcastSocket != null) broadcastSocket.Close();
                if (ownSocket != null) ownSocket.Close();
            }
            if (thread != null) thread.Join(2000);
        }

        /// <summary>The replies to one request; none when the request is not for this device.
        /// broadcast tells whether it came to the broadcast address.</summary>
        protected abstract IEnumerable<byte[]> Answer(byte[] request, IPEndPoint sender, bool broadcast);

        protected void Send(byte[] data, IPEndPoint target)
        {
            lock (socketLock)
            {
                ownSocket.SendTo(data, target);
            }
        }

        /// <summary>Takes another address; later unicasts go there and replies come from there.</summary>
        protected void MoveTo(IPAddress address)
        {
            lock (socketLock)
            {
                Socket old = ownSocket;
                Address = address;
                ownSocket = OpenSocket(address);
                old.Close();
            }
        }

        private Socket OpenSocket(IPAddress address)
        {
            var socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            socket.EnableBroadcast = true;
            socket.Bind(new IPEndPoint(address, port));
            return socket;
        }

        private void ReceiveLoop()
        {
            byte[] buffer = new byte[65536];
            while (!stopped)
            {
                List<Socket> readable;
                lock (socketLock)
                {
                    readable = new List<Socket> { broadcastSocket, ownSocket };
                }
                try
                {
                    Socket.Select(readable, null, null, 100000);
                    foreach (Socket socket in readable)
                    {
                        EndPoint sender = new IPEndPoint(IPAddress.Any, 0);
                        int length = socket.ReceiveFrom(buffer, ref sender);
                        byte[] request = new byte[length];
                        Array.Copy(buffer, request, length);
                        if (Silent)
                            continue;
                        foreach (byte[] reply in Answer(request, (IPEndPoint)sender, socket == broadcastSocket))
                            Send(reply, (IPEndPoint)sender);
                    }
                }
                catch (ObjectDisposedException)
                {
                }
                catch (SocketException)
                {
                }
            }
        }
    }
}
