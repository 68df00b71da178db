using System;

namespace LORVINOR.FT.Net.NetworkInterfaceManager
{
    /// <summary>
    /// One IPv4 address of a local network adapter, with its subnet mask. An adapter with several
    /// addresses gives one NetworkInterface per address.
    /// </summary>
    public class NetworkInterface
    {
        internal NetworkInterface(System.Net.NetworkInformation.NetworkInterface networkInterface, IPAddress ipAddress, IPAddress subnetMask)
        {
            Interface = networkInterface;
            IPAddress = ipAddress;
            SubnetMask = subnetMask;
            Id = string.Format("{0}/{1}", networkInterface.Id, ipAddress);
        }

        /// <summary>
        /// Stable while the adapter keeps this address: "&lt;adapter id&gt;/&lt;address&gt;".
        /// </summary>
        public object Id { get; private set; }

        public IPAddress IPAddress { get; private set; }

        internal IPAddress SubnetMask { get; private set; }

        public System.Net.NetworkInformation.NetworkInterface Interface { get; private set; }

        internal int PrefixLength
        {
            get
            {
                int prefixLength = 0;
                foreach (byte b in SubnetMask.AddressBytes)
                {
                    for (int bit = 7; bit >= 0 && (b & (1 << bit)) != 0; bit--)
                        prefixLength++;
                }
                return prefixLength;
            }
        }

        /// <summary>
        /// True when the address lies in this interface's subnet.
        /// </summary>
        internal bool Contains(IPAddress address)
        {
            byte[] own = IPAddress.AddressBytes, mask = SubnetMask.AddressBytes, other = address.AddressBytes;
            if (other.Length != own.Length || mask.Length != own.Length)
                return false;
            for (int i = 0; i < own.Length; i++)
            {
                if ((own[i] & mask[i]) != (other[i] & mask[i]))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// The parts a subnet title is made of: the given label, the adapter's name and its
        /// address with prefix length, e.g. { "Local", "eth0", "192.168.0.10/24" }.
        /// </summary>
        public string[] GetTitleParts(string localText)
        {
            return new string[] { localText, Interface.Name, string.Format("{0}/{1}", IPAddress, PrefixLength) };
        }

        public string GetTitle(string localText)
        {
            return string.Join("   |   ", GetTitleParts(localText));
        }
    }


    public class NetworkInterfaceEventArgs : EventArgs
    {
        public NetworkInterfaceEventArgs(NetworkInterface networkInterface)
        {
            Interface = networkInterface;
        }

        public NetworkInterface Interface { get; private set; }
    }
}
