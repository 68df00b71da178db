/*
 * Parses the payload of a HART-IP discovery reply into typed fields. Both constructors pass the
 * frame's payload to ParsePayload, which checks a fixed 38-byte preamble (GUID, version, flags,
 * size, address, port) and then walks the command records that follow it. Records for command 0
 * and command 20 are decoded through the HartCommands parsers, and any other record is read and
 * dropped. A bad preamble throws, so every constructed object has its preamble fields set.
 */
using System;
using System.IO;

using LORVINOR.FT.Communication.Hart;
using HartCommands = LORVINOR.FT.Communication.Hart.HartCommands;
using static LORVINOR.FT.Communication.Hart.HartCommands;
using LORVINOR.FT.Net;


namespace DorsaNor
{
    public class DiscoveryResponse : HartIPFrame
    {
        #region Public types

        /// <summary>
        /// ParsePayload reads only bit 0, which selects a 16-byte IPv6 address instead of a 4-byte
        /// IPv4 one.
        /// </summary>
        [Flags]
        public enum Flags
        {
            IPV6 = (1 << 0),
            Reserved1 = (1 << 1),
            Reserved2 = (1 << 2),
            Reserved3 = (1 << 3),
            Reserved4 = (1 << 4),
            Reserved5 = (1 << 5),
            Reserved6 = (1 << 6),
            Reserved7 = (1 << 7)
        }

        #endregion

        #region Public properties

        public byte DiscoveryVersion { get; private set; }


        public Flags DiscoveryFlags { get; private set; }


        public ushort DiscoveryPayloadSize { get; private set; }


        public IPAddress DeviceIPAddress { get; private set; }


        public ushort DevicePort { get; private set; }


        /// <summary>
        /// Holds the status byte of the last command record parsed, because each record overwrites
        /// it.
        /// </summary>
        public FieldDeviceStatus FieldDeviceStatus { get; private set; }


        public ReadUniqueIdentifier Command0 { get; private set; }


        public LongTag Command20 { get; private set; }

        #endregion


        #region Constructors and destructors

        /// <summary>
        /// Shares the given frame's Header and Payload objects rather than copying them, then
        /// parses, throwing on a bad payload.
        /// </summary>
        public DiscoveryResponse(HartIPFrame hartIPFrame)
        {
            this.Header = hartIPFrame.Header;
            this.Payload = hartIPFrame.Payload;
            ParsePayload();
        }


        public DiscoveryResponse(byte[] data)
            : base(data)
        {
            ParsePayload();
        }

        #endregion


        #region Private functions

        private void ParsePayload()
        {
            // 38 is the fixed preamble: 16 GUID + 1 version + 1 flags + 2 size + 16 address + 2
            // port.
            if (Payload == null || Payload.Length < 38)
            {
                throw new Exception("Payload size is too small for a discover response!");
            }

            MemoryStream stream = new MemoryStream(this.Payload);

            byte[] bytes = new byte[16];
            stream.Read(bytes, 0, bytes.Length);
            Guid guid = new Guid(bytes);
            if (guid != HartIPConsts.DiscoveryGuid)
            {
                throw new Exception("Unexpected Discovery GUID in response! " + guid);
            }

            DiscoveryVersion = (byte)stream.ReadByte();
            if (DiscoveryVersion != 1)
            {
                throw new Exception("Unsupported Discovery payload version in response! " + DiscoveryVersion);
            }

            DiscoveryFlags = (Flags)stream.ReadByte();

            bytes = new byte[2];
            stream.Read(bytes, 0, bytes.Length);
            // The size is sent most significant byte first, and reversing it before BitConverter
            // yields the value on a little-endian host.
            Array.Reverse(bytes);
            DiscoveryPayloadSize = BitConverter.ToUInt16(bytes, 0);

            // The stated size must equal the whole payload length, preamble included.
            if (DiscoveryPayloadSize != this.Payload.Length)
            {
                throw new Exception("Stated payload size in Discovery response does not match the received payload size! " + DiscoveryPayloadSize.ToString() + "/" + this.Payload.Length.ToString());
            }

            if ((DiscoveryFlags & Flags.IPV6) != 0)
            {
                bytes = new byte[16];
                stream.Read(bytes, 0, bytes.Length);
                DeviceIPAddress = new IPAddress(bytes);
            }
            else
            {
                bytes = new byte[4];
                stream.Read(bytes, 0, bytes.Length);
                DeviceIPAddress = new IPAddress(bytes);
                // An IPv4 address still takes up the 16-byte address slot, so the remaining 12
                // bytes are skipped to reach the port.
                stream.Seek(12, SeekOrigin.Current);
            }

            bytes = new byte[2];
            stream.Read(bytes, 0, bytes.Length);
            Array.Reverse(bytes);
            DevicePort = BitConverter.ToUInt16(bytes, 0);


            // Each record has a 5-byte head: a 2-byte command number, a size byte, one skipped
            // byte and a status byte. The loop stops when 5 or fewer bytes remain.
            while (stream.Length - stream.Position > 5)
            {

                bytes = new byte[2];
                stream.Read(bytes, 0, bytes.Length);
                Array.Reverse(bytes);
                ushort commandNumber = BitConverter.ToUInt16(bytes, 0);

                int responseSize = stream.ReadByte();
                stream.ReadByte();
                FieldDeviceStatus = (FieldDeviceStatus)(byte)stream.ReadByte();
                // The size byte counts the skipped byte and the status byte, so the body is two
                // bytes shorter; a size of 24 gives a 22-byte body, and a size of 2 or less reads
                // no body.
                responseSize -= 2;

                if (responseSize > 0)
                {
                    bytes = new byte[responseSize];
                    stream.Read(bytes, 0, bytes.Length);

                    if (commandNumber == 0)
                    {
                        HartCommands.ReadUniqueIdentifier cmd;
                        if (HartCommands.ReadUniqueIdentifier.TryParseResponse(bytes, out cmd))
                        {
                            Command0 = cmd;
                        }
                        else
                        {
                            // A failed parse clears any earlier command 0 result rather than
                            // keeping it.
                            Command0 = null;
                        }
                    }
                    else if (commandNumber == 20)
                    {
                        HartCommands.LongTag cmd;
                        if (HartCommands.LongTag.TryParseResponse(bytes, out cmd))
                        {
                            Command20 = cmd;
                        }
                        else
                        {
                            Command20 = null;
                        }
                    }

                }
            }
        }

        #endregion
    }
}
