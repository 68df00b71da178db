/*
 * Reads the plant network's addresses from environment variables set by stubs/plant-network and
 * parses them on each call.
 */
using System;
using System.Linq;
using System.Net;

namespace LORVONOR.Tests.Support
{
    /// <summary>The addresses stubs/plant-network hands to the tests it runs.</summary>
    internal static class PlantNetwork
    {
        public static IPAddress ToolAddress
        {
            // Without the variable, IPAddress.Parse gets null and throws.
            get { return IPAddress.Parse(Environment.GetEnvironmentVariable("PLANT_TOOL_ADDRESS")); }
        }

        public static IPAddress Device(int index)
        {
            return Address("PLANT_DEVICE_ADDRESSES", index);
        }

        /// <summary>Index 0 is the relay's own address in the remote subnet.</summary>
        public static IPAddress Remote(int index)
        {
            return Address("PLANT_REMOTE_ADDRESSES", index);
        }

        private static IPAddress Address(string variable, int index)
        {
            string addresses = Environment.GetEnvironmentVariable(variable);
            if (string.IsNullOrEmpty(addresses))
                throw new InvalidOperationException("The protocol tests run inside stubs/plant-network.");
            // The addresses are separated by single spaces, so Device(1) takes the second; an
            // index past the list throws.
            return IPAddress.Parse(addresses.Split(' ')[index]);
        }

        public static LORVINOR.FT.Net.IPAddress FTDevice(int index)
        {
            // This gives the same address in the LORVINOR.FT.Net type that run.Device and IsKnown
            // take.
            return new LORVINOR.FT.Net.IPAddress(Device(index));
        }
    }
}
