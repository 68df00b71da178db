// Stand-in (not part of the program) for the Hessian client's proxy factory: it makes an object
// that implements a service interface by calling the service's methods as Hessian 1.0 calls over
// a TCP connection of its own (one per proxy, opened on the first call).
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace FDS.Tools.Hessiancsharp.Client
{
    public class CHessianProxyFactory
    {
        private readonly List<SocketProxy> proxies = new List<SocketProxy>();

        public object CreateSocketProxy(Type type, string host, int port)
        {
            var proxy = new SocketProxy(type, host, port);
            lock (proxies)
                proxies.Add(proxy);
            return proxy.GetTransparentProxy();
        }

        /// <summary>How long a call waits for its reply before it fails.</summary>
        public void SetReceiveTimeout(object proxy, uint timeoutMs)
        {
            ((SocketProxy)RemotingServices.GetRealProxy(proxy)).ReceiveTimeoutMs = (int)timeoutMs;
        }

        public void CloseAll()
        {
            lock (proxies)
            {
                foreach (SocketProxy proxy in proxies)
                    proxy.Close();
                proxies.Clear();
            }
        }

        private class SocketProxy : RealProxy
        {
            private readonly string host;
            private readonly int port;
            private TcpClient connection;

            public SocketProxy(Type type, string host, int port)
                : base(type)
            {
                this.host = host;
                this.port = port;
                ReceiveTimeoutMs = 10000;
            }

            public int ReceiveTimeoutMs { get; set; }

            public void Close()
            {
                lock (this)
                {
                    if (connection != null)
                        connection.Close();
                    connection = null;
                }
            }

            public override IMessage Invoke(IMessage message)
            {
                var call = (IMethodCallMessage)message;
                try
                {
                    lock (this)
                    {
                        if (connection == null)
                            connection = new TcpClient(host, port);
                        connection.ReceiveTimeout = ReceiveTimeoutMs;
                        NetworkStream stream = connection.GetStream();
                        HessianCodec.WriteCall(stream, call.MethodName, call.Args);
                        return new ReturnMessage(HessianCodec.ReadReply(stream), null, 0, call.LogicalCallContext, call);
                    }
                }
                catch (Exception e)
                {
                    Close();
                    return new ReturnMessage(e, call);
                }
            }
        }
    }
}
