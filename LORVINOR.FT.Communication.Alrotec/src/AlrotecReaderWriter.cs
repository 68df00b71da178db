using System;
using System.IO;

namespace LORVINOR.FT.Communication.Alrotec
{
    /// <summary>
    /// Reads the fields of ALROTEC data, big-endian unless told otherwise. Reading past the end
    /// throws EndOfStreamException.
    /// </summary>
    public class AlrotecReader
    {
        private readonly byte[] data;
        private int position;

        public AlrotecReader(byte[] data)
        {
            if (data == null)
                throw new ArgumentNullException("data");
            this.data = data;
        }

        public byte ReadByte()
        {
            return ReadBytes(1)[0];
        }

        public ushort ReadUInt16()
        {
            byte[] bytes = ReadBytes(2);
            return (ushort)(bytes[0] << 8 | bytes[1]);
        }

        /// <summary>
        /// With bigEndian false the bytes are read in the order they come, least significant
        /// first, as System.Net.IPAddress(long) expects an IPv4 address.
        /// </summary>
        public uint ReadUInt32(bool bigEndian = true)
        {
            byte[] bytes = ReadBytes(4);
            if (!bigEndian)
                Array.Reverse(bytes);
            return (uint)(bytes[0] << 24 | bytes[1] << 16 | bytes[2] << 8 | bytes[3]);
        }

        public byte[] ReadBytes(int count)
        {
            if (count < 0 || position + count > data.Length)
                throw new EndOfStreamException("ALROTEC data ends before the field does!");
            byte[] bytes = new byte[count];
            Array.Copy(data, position, bytes, 0, count);
            position += count;
            return bytes;
        }
    }


    /// <summary>
    /// Writes the fields of ALROTEC data, big-endian.
    /// </summary>
    public class AlrotecWriter
    {
        private readonly Stream stream;

        public AlrotecWriter(Stream stream)
        {
            this.stream = stream;
        }

        public void Write(byte value)
        {
            stream.WriteByte(value);
        }

        public void Write(ushort value)
        {
            Write(new byte[] { (byte)(value >> 8), (byte)value });
        }

        public void Write(uint value)
        {
            Write(new byte[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value });
        }

        public void Write(byte[] bytes)
        {
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
