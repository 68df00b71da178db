// Stand-in (not part of the program): the settings of one device stand-in, given on the command
// line as key=value pairs or by a test.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;

namespace Devices
{
    public class Settings
    {
        private readonly Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public Settings(params string[] pairs)
        {
            Pairs = pairs;
            foreach (string pair in pairs)
            {
                int split = pair.IndexOf('=');
                if (split <= 0)
                    throw new ArgumentException("Expected key=value, got " + pair);
                values[pair.Substring(0, split)] = pair.Substring(split + 1);
            }
        }

        /// <summary>The key=value pairs as given.</summary>
        public string[] Pairs { get; private set; }

        public string Get(string key, string defaultValue)
        {
            string value;
            return values.TryGetValue(key, out value) ? value : defaultValue;
        }

        /// <summary>Decimal, or hexadecimal with 0x.</summary>
        public uint GetNumber(string key, uint defaultValue)
        {
            string value = Get(key, null);
            if (value == null)
                return defaultValue;
            return value.StartsWith("0x", StringComparison.OrdinalIgnoreCase)
                ? uint.Parse(value.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture)
                : uint.Parse(value, CultureInfo.InvariantCulture);
        }

        public IPAddress GetAddress(string key, string defaultValue)
        {
            return IPAddress.Parse(Get(key, defaultValue));
        }

        public byte[] GetMac(string key, string defaultValue)
        {
            string[] parts = Get(key, defaultValue).Split('-', ':');
            return Array.ConvertAll(parts, p => byte.Parse(p, NumberStyles.HexNumber, CultureInfo.InvariantCulture));
        }
    }
}
