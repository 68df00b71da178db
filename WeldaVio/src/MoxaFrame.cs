/*
 * Holds one frame as a header plus payload bytes, built by parsing received bytes or from a
 * function code for sending. Serialize sets the header's frame length before writing it, then
 * writes the payload.
 */
using System;
using System.IO;

namespace WeldaVio
{
    public class MoxaFrame
    {
        public MoxaHeader Header { get; protected set; }
        public byte[] Payload { get; set; }

        public MoxaFrame()
        {
            Header = new MoxaHeader();
        }

        /// <summary>
        /// Always parses HeaderSize bytes as the header and keeps everything after them as payload,
        /// so 24 input bytes give a 4-byte payload.
        /// </summary>
        public MoxaFrame(byte[] data)
        {
            if (data == null)
                throw new ArgumentNullException("data");
            if (data.Length < MoxaHeader.HeaderSize)
                throw new ArgumentException("Size of data needs to be at least the size of the Moxa header! ...but is "+data.Length.ToString(), "data");

            MemoryStream stream = new MemoryStream(data);
            Header = new MoxaHeader(stream);
            Payload = new byte[data.Length - MoxaHeader.HeaderSize];
            if (Payload.Length > 0)
                stream.Read(Payload, 0, Payload.Length);
            stream.Close();
        }

        public MoxaFrame(byte functionCode, byte[] payload = null)
            : this()
        {
            if (payload == null)
                payload = new byte[0];

            Header.FunctionCode = functionCode;
            // Cloning keeps later changes to the caller's array out of the frame.
            Payload = (byte[])payload.Clone();
        }

        public void Serialize(MemoryStream stream)
        {
            byte[] data = Payload == null ? new byte[0] : Payload;
            // Header.Size gives the full or short header length; a full header with a 4-byte
            // payload gives 24. The byte cast keeps only the low 8 bits of the sum.
            Header.FrameLength = (byte)(Header.Size + data.Length);
            Header.Serialize(stream);
            stream.Write(data, 0, data.Length);
        }
    }
}
