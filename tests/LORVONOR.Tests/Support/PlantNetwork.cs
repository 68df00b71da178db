using System;
using System.Linq;
using System.Net;

namespace LORVONOR.Tests.Support
{
    /// <summary>The addresses stubs/plant-network hands to the tests it runs.</summary>
    internal static class PlantNetwork
    {
        public static IPAddress Device(int index)
        {
            string addresses = Environment.GetEnvironmentVariable("PLANT_DEVICE_ADDRESSES");
            if (string.IsNullOrEmpty(addresses))
                throw new InvalidOperationException("The protocol tests run inside stubs/plant-network.");
            return IPAddress.Parse(addresses.Split(' ')[index]);
        }

        public static LORVINOR.FT.Net.IPAddress FTDevice(int index)
        {
            return new LORVINOR.FT.Net.IPAddress(Device(index));
        }
    }
}
