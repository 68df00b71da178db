/*
 * Holds one HART-IP message as an 8-byte header plus the payload bytes that follow it, and
 * converts between that form and its wire bytes.
 */
using System;
using System.IO;

using LORVINOR.FT.Communication.Hart;
using LORVINOR.FT.Net;

namespace DorsaNor
{
    public class HartIPFrame
    {
        public HartIPHeader Header { get; protected set; }


        public byte[] Payload { get; set; }


        public HartIPFrame()
        {
            Header = new HartIPHeader();
        }


        public HartIPFrame(byte[] data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }
            if (data.Length < HartIPHeader.HeaderSize)
            {
                throw new ArgumentException("Size of data needs to be at least the size of the HART IP header! ...but is " + data.Length.ToString(), "data");
            }

            MemoryStream stream = new MemoryStream(data);
            Header = new HartIPHeader(stream);

            // Everything after the header becomes payload, whatever the header's ByteCount says.
            Payload = new byte[data.Length - HartIPHeader.HeaderSize];
            stream.Read(Payload, 0, Payload.Length);

            stream.Close();
        }


        public void Serialize(MemoryStream stream)
        {
            byte[] payload = Payload != null ? Payload : new byte[0];
            // ByteCount is recomputed from the payload before writing, so a 38-byte payload gives
            // 46. A null payload is sent as the header alone.
            Header.ByteCount = (ushort)(HartIPHeader.HeaderSize + payload.Length);
            Header.Serialize(stream);
            stream.Write(payload, 0, payload.Length);
        }
    }
}
