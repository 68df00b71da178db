/*
 * Reads and writes the frame header with multi-byte fields most significant byte first. The
 * parsing constructor always consumes 20 bytes: function code, two skipped bytes, frame length,
 * sequence number, APID, device ID and a six-byte MAC address. Serialize writes only the first
 * four bytes and the sequence number when APID, DeviceID and MacAddress are all empty. In that
 * case Size reports MoxaConsts.FrameMinSize instead of HeaderSize.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using LORVINOR.FT.Net;

namespace WeldaVio
{
    public class MoxaHeader
    {
        public const int HeaderSize = 20;
        public byte FunctionCode { get; set; }
        public byte FrameLength { get; set; }
        public UInt32 SequenceNumber { get; set; }
        public UInt32 APID { get; set; }
        public UInt16 DeviceID { get; set; }
        public MacAddress MacAddress { get; set; }

        /// <summary>
        /// This condition must match the one in Serialize, or the FrameLength set by MoxaFrame
        /// would not match the bytes actually written.
        /// </summary>
        public int Size
        {
            get      
            { 
                return (APID == 0 && DeviceID == 0 && MacAddress.IsEmpty) ? MoxaConsts.FrameMinSize : HeaderSize;
            }
        }

        public MoxaHeader()
        {
            // A new header starts with the empty MAC, so it serializes in short form until APID,
            // DeviceID or the MAC is set.
            MacAddress = MacAddress.EmptyMACAddress;
        }

        public MoxaHeader(MemoryStream stream)      
        {          
            byte[] tmpBuffer = new byte[4];

            FunctionCode = (byte)stream.ReadByte();
            // Skips the two bytes that Serialize writes as zero.
            stream.Seek(2, SeekOrigin.Current);
            FrameLength = (byte)stream.ReadByte();

            stream.Read(tmpBuffer, 0, tmpBuffer.Length);
            // Reversing the big-endian wire bytes lets BitConverter read the value on a
            // little-endian host.
            Array.Reverse(tmpBuffer);
            SequenceNumber = BitConverter.ToUInt32(tmpBuffer, 0);

            stream.Read(tmpBuffer, 0, tmpBuffer.Length);
            Array.Reverse(tmpBuffer);
            APID = BitConverter.ToUInt32(tmpBuffer, 0);

            byte[] tmpBuffer2 = new byte[2];
            stream.Read(tmpBuffer2, 0, tmpBuffer2.Length);
            Array.Reverse(tmpBuffer2);
            DeviceID = BitConverter.ToUInt16(tmpBuffer2, 0);

            byte[] tmpBuffer3 = new byte[6];
            stream.Read(tmpBuffer3, 0, tmpBuffer3.Length);
            MacAddress = new MacAddress(tmpBuffer3);
        }
        
        public void Serialize(MemoryStream stream)
        {
            stream.WriteByte(FunctionCode);
            stream.WriteByte(0);
            stream.WriteByte(0);
            stream.WriteByte(FrameLength);
            byte[] buffer = BitConverter.GetBytes(SequenceNumber);
            Array.Reverse(buffer);
            stream.Write(buffer, 0, buffer.Length);
            

            // Same emptiness test as Size; all three fields must be empty to drop them.
            if (!(APID == 0 && DeviceID == 0 && MacAddress.IsEmpty))
            {
                buffer = BitConverter.GetBytes(APID);
                Array.Reverse(buffer);
                stream.Write(buffer, 0, buffer.Length);
                buffer = BitConverter.GetBytes(DeviceID);
                Array.Reverse(buffer);
                stream.Write(buffer, 0, buffer.Length);
                buffer = MacAddress.MACAddressBytes;
                stream.Write(MacAddress.MACAddressBytes, 0, buffer.Length);
            }
        }
    }
}
