/*
 * Builds a read-only identity of a device from one response frame. The constructor copies the
 * frame's variables and protocol version, reads the string values through GetString, and reads the
 * MAC and IPv4 values by type. A missing or wrongly typed value becomes an empty string, an empty
 * group list, the empty MAC address or the sender's address.
 */
using System;
using System.Linq;
using LORVINOR.FT.Net;

namespace LORVINOR.FT.Communication.Alrotec
{
    /// <summary>
    /// Who a device is, read from its answer to the identification request (a read of
    /// DeviceIdentificationKeys).
    /// </summary>
    public class AlrotecDeviceIdentificationData
    {
        /// <summary>
        /// Capabilities and Tag get no property here; they can be read from Variables.
        /// </summary>
        public static readonly string[] DeviceIdentificationKeys =
        {
            AlrotecKeys.Device.Manufacturer, AlrotecKeys.Device.ProductType, AlrotecKeys.Device.ProductGroup, AlrotecKeys.Device.Capabilities,
            AlrotecKeys.Serial, AlrotecKeys.Tag, AlrotecKeys.Ethernet.MacAddress(), AlrotecKeys.IP.AddrIpv4(),
        };

        /// <summary>
        /// The device's IP address is the one it reports, else the one the answer came from.
        /// </summary>
        public AlrotecDeviceIdentificationData(AlrotecResponseFrame response)
        {
            AlrotecFrame frame = response.Frame;
            // This must be set first: GetString reads Variables, so the string properties below
            // depend on it.
            Variables = frame.Variables;
            AlrotecVersion = frame.Header.ProtocolVersion;
            Manufacturer = GetString(AlrotecKeys.Device.Manufacturer);
            ProductType = GetString(AlrotecKeys.Device.ProductType);
            string productGroup = GetString(AlrotecKeys.Device.ProductGroup);
            // Splitting an empty string would give one empty group, hence the length check; "A, B"
            // gives ["A", "B"] after trimming.
            ProductGroup = productGroup.Length == 0 ? new string[0] : productGroup.Split(',').Select(g => g.Trim()).ToArray();
            SerialNumber = GetString(AlrotecKeys.Serial);

            var mac = frame.GetVariable<AlrotecVarMacAddress>(AlrotecKeys.Ethernet.MacAddress());
            MacAddress = mac == null ? MacAddress.EmptyMACAddress : mac.Value;
            var ip = frame.GetVariable<AlrotecVarIPAddress>(AlrotecKeys.IP.AddrIpv4());
            // Without a reported IP.0.AddrIpv4, the address of the response's remote endpoint is
            // used.
            IPAddress = ip != null ? ip.Value : new IPAddress(response.RemoteEndPoint.Address);
        }

        public Version AlrotecVersion { get; private set; }

        public string Manufacturer { get; private set; }

        public string ProductType { get; private set; }

        public string[] ProductGroup { get; private set; }

        public string SerialNumber { get; private set; }

        public MacAddress MacAddress { get; private set; }

        public IPAddress IPAddress { get; private set; }

        /// <summary>
        /// Every value of the answer.
        /// </summary>
        public AlrotecVariableList Variables { get; private set; }

        private string GetString(string key)
        {
            var variable = Variables[key] as AlrotecVarString;
            return variable == null ? "" : variable.Value;
        }
    }
}
