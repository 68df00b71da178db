/*
 * Stores six bytes in a cloned array and reads them through Bytes, so a default struct with a null
 * array behaves as all zeros. Parsing, equality, hashing and ordering all work on those bytes,
 * starting from the first.
 */
using System;
using System.Globalization;

namespace LORVINOR.FT.Net
{
    /// <summary>
    /// A 6-byte MAC address with value semantics; a default instance counts as empty (all zeros).
    /// </summary>
    public struct MacAddress : IEquatable<MacAddress>, IComparable<MacAddress>, IComparable
    {
        private const int Length = 6;

        /// <summary>
        /// Fallback for a default instance; it is only read or cloned, never handed out, so it
        /// stays zero.
        /// </summary>
        private static readonly byte[] EmptyBytes = new byte[Length];

        public static readonly MacAddress EmptyMACAddress = new MacAddress(new byte[Length]);

        private readonly byte[] addressBytes;


        public MacAddress(byte[] addressBytes)
        {
            if (addressBytes == null)
                throw new ArgumentNullException("addressBytes");
            if (addressBytes.Length != Length)
                throw new ArgumentException("A MAC address has 6 bytes!", "addressBytes");

            // Cloned so that later changes to the caller's array cannot alter this value.
            this.addressBytes = (byte[])addressBytes.Clone();
        }


        private byte[] Bytes
        {
            get { return addressBytes ?? EmptyBytes; }
        }

        /// <summary>
        /// A copy of the 6 bytes; zeros for an unset address, never null.
        /// </summary>
        public byte[] MACAddressBytes
        {
            get { return (byte[])Bytes.Clone(); }
        }

        public bool IsEmpty
        {
            get { return Array.TrueForAll(Bytes, b => b == 0); }
        }


        /// <summary>
        /// Accepts six hex pairs separated by '-' or ':' (as ToString writes them), or twelve hex
        /// digits without separators.
        /// </summary>
        public static bool TryParse(string text, out MacAddress address)
        {
            address = EmptyMACAddress;
            if (string.IsNullOrEmpty(text))
                return false;
            text = text.Trim();

            string[] parts = text.Split('-', ':');
            // With no separator present, a 12-character string is cut into six pairs, e.g.
            // 001A2B3C4D5E becomes 00, 1A, 2B, 3C, 4D, 5E.
            if (parts.Length == 1 && text.Length == 2 * Length)
            {
                parts = new string[Length];
                for (int i = 0; i < Length; i++)
                    parts[i] = text.Substring(2 * i, 2);
            }
            if (parts.Length != Length)
                return false;

            byte[] bytes = new byte[Length];
            for (int i = 0; i < Length; i++)
            {
                // Each part must be exactly two hex digits, so a one-digit part such as the 0 in
                // 0-1A-2B-3C-4D-5E fails; on any failure the address stays EmptyMACAddress.
                if (parts[i].Length != 2 ||
                    !byte.TryParse(parts[i], NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out bytes[i]))
                    return false;
            }
            address = new MacAddress(bytes);
            return true;
        }


        public override string ToString()
        {
            // BitConverter writes uppercase pairs joined by '-', e.g. 00-1A-2B-3C-4D-5E, which
            // TryParse reads back.
            return BitConverter.ToString(Bytes);
        }

        public bool Equals(MacAddress other)
        {
            // Equality goes through CompareTo, so a default instance equals EmptyMACAddress.
            return CompareTo(other) == 0;
        }

        public override bool Equals(object obj)
        {
            return obj is MacAddress && Equals((MacAddress)obj);
        }

        public override int GetHashCode()
        {
            // A default and an all-zero instance both read six zero bytes and so hash alike; equal
            // values give equal hashes.
            int hash = 17;
            foreach (byte b in Bytes)
                hash = hash * 31 + b;
            return hash;
        }

        public int CompareTo(MacAddress other)
        {
            byte[] bytes = Bytes, otherBytes = other.Bytes;
            // Comparing from the first byte gives the numeric order of the 48-bit value.
            for (int i = 0; i < Length; i++)
            {
                if (bytes[i] != otherBytes[i])
                    return bytes[i].CompareTo(otherBytes[i]);
            }
            return 0;
        }

        public int CompareTo(object obj)
        {
            // A null object sorts before every address.
            if (obj == null)
                return 1;
            if (!(obj is MacAddress))
                throw new ArgumentException("Object is not a MacAddress!", "obj");
            return CompareTo((MacAddress)obj);
        }

        public static bool operator ==(MacAddress left, MacAddress right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(MacAddress left, MacAddress right)
        {
            return !left.Equals(right);
        }
    }
}
