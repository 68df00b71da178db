/*
 * Reads and writes the 8-byte HART-IP header: version, message type, message ID and status code,
 * then the sequence number and byte count as two-byte big-endian values. Type and ID values that
 * fall outside their enums are read as Unknown.
 */
using System;
using System.IO;
using System.Text;

using LORVINOR.FT.Communication.Hart;
using LORVINOR.FT.Net;

namespace DorsaNor
{
    public class HartIPHeader
    {
        public const int HeaderSize = 8;


        public byte Version { get; set; }


        public HartIPMessageType MessageType { get; set; }

        
        public HartIPMessageID MessageID { get; set; }


        public byte StatusCode { get; set; }


        public ushort SequenceNumber { get; set; }


        public ushort ByteCount { get; set; }


        public HartIPHeader()
        {
            // MessageID, SequenceNumber and ByteCount keep their default zero values until set,
            // and HartIPFrame.Serialize fills in ByteCount.
            Version = 1;
            MessageType = HartIPMessageType.Request;
            StatusCode = 0x00;
        }


        /// <summary>
        /// Reads eight bytes from the stream's current position and leaves the stream just past
        /// them.
        /// </summary>
        public HartIPHeader(MemoryStream stream)
        {
            Version = (byte)stream.ReadByte();

            byte type = (byte)stream.ReadByte();
            // Only the low four bits carry the message type, and the upper bits are dropped before
            // the enum lookup.
            type = (byte)(type & 0x0F);
            if (!Enum.IsDefined(typeof(HartIPMessageType), (int)type))
            {
                MessageType = HartIPMessageType.Unknown;
            }
            else
            {
                MessageType = (HartIPMessageType)type;
            }

            byte id = (byte)stream.ReadByte();
            if (!Enum.IsDefined(typeof(HartIPMessageID), (int)id))
            {
                MessageID = HartIPMessageID.Unknown;
            }
            else
            {
                MessageID = (HartIPMessageID)id;
            }

            StatusCode = (byte)stream.ReadByte();

            byte[] bytes = new byte[] { 0x00, 0x00 };
            stream.Read(bytes, 0, bytes.Length);
            // Reversing turns the most-significant-first wire order into the little-endian order
            // that BitConverter expects on such hosts.
            Array.Reverse(bytes);
            SequenceNumber = BitConverter.ToUInt16(bytes, 0);

            stream.Read(bytes, 0, bytes.Length);
            Array.Reverse(bytes);
            ByteCount = BitConverter.ToUInt16(bytes, 0);
        }


        public void Serialize(MemoryStream stream)
        {
            stream.WriteByte(Version);

            byte type = Convert.ToByte(MessageType);
            // The type is also masked to four bits on the way out, which matches the parser.
            type = (byte)(type & 0x0F);
            stream.WriteByte(type);

            stream.WriteByte(Convert.ToByte(MessageID));

            stream.WriteByte(StatusCode);

            byte[] bytes = BitConverter.GetBytes(SequenceNumber);
            Array.Reverse(bytes);
            stream.Write(bytes, 0, bytes.Length);

            bytes = BitConverter.GetBytes(ByteCount);
            Array.Reverse(bytes);
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
