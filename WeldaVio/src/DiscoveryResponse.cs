/*
 * Reads a discovery reply whose payload starts with the device's four-byte IP address. Both
 * constructors fill Header and Payload first, either from an already parsed frame or by base-class
 * parsing of raw bytes, and only then call ParsePayload.
 */
using System;
using LORVINOR.FT.Net;

namespace WeldaVio
{
    public class DiscoveryResponse : MoxaFrame
    {
        public const int MinSize = 4;

        public IPAddress DeviceIPAddress { get; private set; }

        /// <summary>
        /// Header and Payload are shared with the given frame, not copied.
        /// </summary>
        public DiscoveryResponse(MoxaFrame moxaFrame)
        {
            Header = moxaFrame.Header;
            Payload = moxaFrame.Payload;

            ParsePayload();
        }

        public DiscoveryResponse(byte[] data)
            : base(data)
        {
            ParsePayload();
        }

        private void ParsePayload()
        {
            // A null payload or one under four bytes throws, so DeviceIPAddress is always set once
            // construction succeeds.
            if (Payload == null || Payload.Length < MinSize)
                throw new Exception("Payload size is too small for a discover response!");

            byte[] buffer = new byte[4];
            Array.Copy(Payload, 0, buffer, 0, buffer.Length);
            DeviceIPAddress = new LORVINOR.FT.Net.IPAddress(buffer);
        }
    }
}
