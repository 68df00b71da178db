using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace LORVINOR.FT.Net
{
    /// <summary>
    /// The organisation that an OUI (the first three bytes of a MAC address) is assigned to.
    /// </summary>
    public class MacOui
    {
        public MacOui(string vendor)
        {
            Vendor = vendor;
        }

        public string Vendor { get; private set; }
    }


    /// <summary>
    /// The IEEE OUI list, read whole in the constructor from text in the IEEE oui.txt format: only
    /// the lines "XX-XX-XX   (hex)&lt;tabs&gt;Vendor" are used, every other line is skipped.
    /// </summary>
    public class MacOuiList
    {
        private const string HexMarker = "(hex)";

        private readonly Dictionary<uint, MacOui> vendors = new Dictionary<uint, MacOui>();


        public MacOuiList(Stream stream)
        {
            // The caller owns the stream and closes it.
            var reader = new StreamReader(stream);
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                int marker = line.IndexOf(HexMarker, StringComparison.Ordinal);
                if (marker < 0)
                    continue;

                uint oui;
                string prefix = line.Substring(0, marker).Trim().Replace("-", "");
                if (prefix.Length != 6 || !uint.TryParse(prefix, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out oui))
                    continue;

                string vendor = line.Substring(marker + HexMarker.Length).Trim();
                if (!vendors.ContainsKey(oui))
                    vendors.Add(oui, new MacOui(vendor));
            }
        }


        /// <summary>
        /// The vendor of the address's OUI, or null when it is not in the list.
        /// </summary>
        public MacOui GetVendor(MacAddress address)
        {
            byte[] bytes = address.MACAddressBytes;
            MacOui oui;
            vendors.TryGetValue((uint)(bytes[0] << 16 | bytes[1] << 8 | bytes[2]), out oui);
            return oui;
        }
    }
}
