using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;

namespace LORVINOR.FT.Net.NetworkInterfaceManager
{
    /// <summary>
    /// Keeps the list of the machine's IPv4 interfaces that are up (loopback left out) and hands
    /// every registered protocol client one UDP socket per interface, so that a broadcast goes out
    /// of every local subnet. With monitoring on, the list is read again every few seconds and
    /// added or removed interfaces are reported and passed on to the clients.
    /// </summary>
    public class NetworkInterfaceManager
    {
        private const int MonitorIntervalMs = 5000;

        private readonly object lockGuard = new object();
        private readonly List<NetworkInterface> interfaces = new List<NetworkInterface>();
        private readonly List<ProtocolClient> clients = new List<ProtocolClient>();
        private Timer monitorTimer;


        /// <summary>
        /// Reads the interfaces at once; events are raised only for later changes.
        /// </summary>
        public NetworkInterfaceManager(bool monitorChanges)
        {
            interfaces.AddRange(ReadInterfaces());
            if (monitorChanges)
                monitorTimer = new Timer(state => Refresh(), null, MonitorIntervalMs, MonitorIntervalMs);
        }


        public event EventHandler<NetworkInterfaceEventArgs> NetworkInterfaceAdded;

        public event EventHandler<NetworkInterfaceEventArgs> NetworkInterfaceRemoved;


        /// <summary>
        /// Gives the client a socket on every current interface, and on every one that appears
        /// later, until it is unregistered or the manager is closed.
        /// </summary>
        public void RegisterProtocolClient(ProtocolClient client)
        {
            lock (lockGuard)
            {
                if (clients.Contains(client))
                    return;
                clients.Add(client);
                foreach (NetworkInterface networkInterface in interfaces)
                    client.AddInterface(networkInterface);
            }
        }

        public void UnregisterProtocolClient(ProtocolClient client)
        {
            lock (lockGuard)
            {
                if (clients.Remove(client))
                    client.RemoveAllInterfaces();
            }
        }

        /// <summary>
        /// The interface that owns the address, else the one whose subnet contains it, else null.
        /// </summary>
        public NetworkInterface GetRelatedInterface(IPAddress address)
        {
            lock (lockGuard)
            {
                return interfaces.FirstOrDefault(i => i.IPAddress == address) ??
                    interfaces.FirstOrDefault(i => i.Contains(address));
            }
        }

        /// <summary>
        /// The current interface with that id, or null when it has gone.
        /// </summary>
        public NetworkInterface GetNetworkInterfaceById(object id)
        {
            lock (lockGuard)
            {
                return interfaces.FirstOrDefault(i => i.Id.Equals(id));
            }
        }

        /// <summary>
        /// Stops monitoring and closes the sockets of all registered clients.
        /// </summary>
        public void Close()
        {
            lock (lockGuard)
            {
                if (monitorTimer != null)
                {
                    monitorTimer.Dispose();
                    monitorTimer = null;
                }
                foreach (ProtocolClient client in clients)
                    client.RemoveAllInterfaces();
                clients.Clear();
            }
        }


        private void Refresh()
        {
            List<NetworkInterface> added = new List<NetworkInterface>(), removed = new List<NetworkInterface>();
            lock (lockGuard)
            {
                if (monitorTimer == null)
                    return;

                List<NetworkInterface> current = ReadInterfaces();
                removed.AddRange(interfaces.Where(i => !current.Any(c => c.Id.Equals(i.Id))));
                added.AddRange(current.Where(c => !interfaces.Any(i => i.Id.Equals(c.Id))));

                foreach (NetworkInterface networkInterface in removed)
                {
                    interfaces.Remove(networkInterface);
                    foreach (ProtocolClient client in clients)
                        client.RemoveInterface(networkInterface);
                }
                foreach (NetworkInterface networkInterface in added)
                {
                    interfaces.Add(networkInterface);
                    foreach (ProtocolClient client in clients)
                        client.AddInterface(networkInterface);
                }
            }

            foreach (NetworkInterface networkInterface in removed)
            {
                EventHandler<NetworkInterfaceEventArgs> handler = NetworkInterfaceRemoved;
                if (handler != null)
                    handler(this, new NetworkInterfaceEventArgs(networkInterface));
            }
            foreach (NetworkInterface networkInterface in added)
            {
                EventHandler<NetworkInterfaceEventArgs> handler = NetworkInterfaceAdded;
                if (handler != null)
                    handler(this, new NetworkInterfaceEventArgs(networkInterface));
            }
        }

        private static List<NetworkInterface> ReadInterfaces()
        {
            var result = new List<NetworkInterface>();
            foreach (System.Net.NetworkInformation.NetworkInterface adapter in System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces())
            {
                // Mono reports some virtual adapters as Unknown although they carry traffic.
                if (adapter.NetworkInterfaceType == NetworkInterfaceType.Loopback ||
                    (adapter.OperationalStatus != OperationalStatus.Up && adapter.OperationalStatus != OperationalStatus.Unknown))
                    continue;

                foreach (UnicastIPAddressInformation address in adapter.GetIPProperties().UnicastAddresses)
                {
                    if (address.Address.AddressFamily != AddressFamily.InterNetwork || System.Net.IPAddress.IsLoopback(address.Address))
                        continue;
                    result.Add(new NetworkInterface(adapter, new IPAddress(address.Address), new IPAddress(address.IPv4Mask)));
                }
            }
            return result;
        }
    }
}
