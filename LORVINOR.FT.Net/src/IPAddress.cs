using System;
using System.Globalization;

namespace LORVINOR.FT.Net
{
    /// <summary>
    /// An IPv4 or IPv6 address with value semantics. The bytes are kept in network order; a
    /// default instance counts as the empty IPv4 address 0.0.0.0.
    /// </summary>
    public struct IPAddress : IEquatable<IPAddress>, IComparable<IPAddress>, IComparable
    {
        private const int IPv4Length = 4;
        private const int IPv6Length = 16;

        public static readonly IPAddress EmptyIPv4Address = new IPAddress(new byte[IPv4Length]);
        public static readonly IPAddress BroadcastIPv4Address = new IPAddress(new byte[] { 255, 255, 255, 255 });

        private readonly byte[] addressBytes;


        /// <summary>
        /// Takes 4 (IPv4) or 16 (IPv6) bytes in network order; the array is copied.
        /// </summary>
        public IPAddress(byte[] addressBytes)
        {
            if (addressBytes == null)
                throw new ArgumentNullException("addressBytes");
            if (addressBytes.Length != IPv4Length && addressBytes.Length != IPv6Length)
                throw new ArgumentException("An address has 4 (IPv4) or 16 (IPv6) bytes!", "addressBytes");

            this.addressBytes = (byte[])addressBytes.Clone();
        }

        public IPAddress(System.Net.IPAddress address)
            : this(address == null ? null : address.GetAddressBytes())
        {
        }

        /// <summary>
        /// Reads the value as System.Net.IPAddress(long) does: the least significant byte is the
        /// first octet.
        /// </summary>
        public IPAddress(uint address)
            : this(new byte[] { (byte)address, (byte)(address >> 8), (byte)(address >> 16), (byte)(address >> 24) })
        {
        }

        public IPAddress(string address)
            : this(Parse(address).addressBytes)
        {
        }


        private static readonly byte[] EmptyBytes = new byte[IPv4Length];

        private byte[] Bytes
        {
            get { return addressBytes ?? EmptyBytes; }
        }

        public byte this[int index]
        {
            get { return Bytes[index]; }
        }

        /// <summary>
        /// A copy of the bytes in network order; 4 zero bytes for an unset address, never null.
        /// </summary>
        public byte[] AddressBytes
        {
            get { return (byte[])Bytes.Clone(); }
        }

        private bool IsIPv6
        {
            get { return Bytes.Length == IPv6Length; }
        }

        public bool IsEmpty
        {
            get { return Array.TrueForAll(Bytes, b => b == 0); }
        }

        /// <summary>
        /// True for the limited broadcast address 255.255.255.255.
        /// </summary>
        public bool IsBroadcast
        {
            get { return !IsIPv6 && Array.TrueForAll(Bytes, b => b == 255); }
        }

        public System.Net.IPAddress DotNetIpAddress
        {
            get { return new System.Net.IPAddress(Bytes); }
        }

        /// <summary>
        /// The base URL of the address, ending in "/": http://192.168.0.1/ or http://[fe80::1]/.
        /// </summary>
        public string GetURL(bool https)
        {
            return string.Format(IsIPv6 ? "{0}://[{1}]/" : "{0}://{1}/", https ? "https" : "http", this);
        }


        public static bool TryParse(string text, out IPAddress address)
        {
            return TryParse(text, true, true, out address);
        }

        /// <summary>
        /// IPv4 is accepted only as four dotted decimal numbers (0-255), IPv6 in any form
        /// System.Net reads that contains a colon.
        /// </summary>
        public static bool TryParse(string text, bool allowIPv4, bool allowIPv6, out IPAddress address)
        {
            address = EmptyIPv4Address;
            if (string.IsNullOrEmpty(text))
                return false;
            text = text.Trim();

            if (text.Contains(":"))
            {
                System.Net.IPAddress ipv6;
                if (!allowIPv6 || !System.Net.IPAddress.TryParse(text, out ipv6) ||
                    ipv6.AddressFamily != System.Net.Sockets.AddressFamily.InterNetworkV6)
                    return false;
                address = new IPAddress(ipv6);
                return true;
            }

            string[] parts = text.Split('.');
            if (!allowIPv4 || parts.Length != IPv4Length)
                return false;
            byte[] bytes = new byte[IPv4Length];
            for (int i = 0; i < IPv4Length; i++)
            {
                if (parts[i].Length == 0 || parts[i].Length > 3 ||
                    !byte.TryParse(parts[i], NumberStyles.None, CultureInfo.InvariantCulture, out bytes[i]))
                    return false;
            }
            address = new IPAddress(bytes);
            return true;
        }

        public static IPAddress Parse(string text)
        {
            IPAddress address;
            if (!TryParse(text, out address))
                throw new FormatException(string.Format("'{0}' is not a valid IP address!", text));
            return address;
        }


        public override string ToString()
        {
            if (IsIPv6)
                return DotNetIpAddress.ToString();
            byte[] bytes = Bytes;
            return string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}.{3}", bytes[0], bytes[1], bytes[2], bytes[3]);
        }

        public bool Equals(IPAddress other)
        {
            return CompareTo(other) == 0;
        }

        public override bool Equals(object obj)
        {
            return obj is IPAddress && Equals((IPAddress)obj);
        }

        public override int GetHashCode()
        {
            int hash = 17;
            foreach (byte b in Bytes)
                hash = hash * 31 + b;
            return hash;
        }

        /// <summary>
        /// Numeric order; IPv4 addresses sort before IPv6 addresses.
        /// </summary>
        public int CompareTo(IPAddress other)
        {
            byte[] bytes = Bytes, otherBytes = other.Bytes;
            if (bytes.Length != otherBytes.Length)
                return bytes.Length.CompareTo(otherBytes.Length);
            for (int i = 0; i < bytes.Length; i++)
            {
                if (bytes[i] != otherBytes[i])
                    return bytes[i].CompareTo(otherBytes[i]);
            }
            return 0;
        }

        public int CompareTo(object obj)
        {
            if (obj == null)
                return 1;
            if (!(obj is IPAddress))
                throw new ArgumentException("Object is not an IPAddress!", "obj");
            return CompareTo((IPAddress)obj);
        }

        public static bool operator ==(IPAddress left, IPAddress right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(IPAddress left, IPAddress right)
        {
            return !left.Equals(right);
        }
    }
}
