/*
 * Decodes the fixed-layout identity record that CpfItem.Deserialize dispatches to for item type
 * 0x0C, reading each field in wire order straight from the stream. The embedded socket address is
 * parsed by a SockaddrInfoItemOT as a bare 16-byte block, without a type and length header of its
 * own. After the fixed fields come a one-byte name length, the name bytes and a final state byte.
 */
using System;
using System.Text;
using System.IO;

namespace EvlaDor
{
	public class CipIdentityItem : CpfItem
	{
		/// <summary>
		/// Constant twin of TypeId, usable where a compile-time value is needed, as in CpfItem's
		/// static registration.
		/// </summary>
		public const UInt16 TypeId_ = 0x0C;
		public override UInt16 TypeId { get { return 0x0C; } }

		/// <summary>
		/// 34 bytes is the fixed part: 2 version + 16 socket address + 2 vendor + 2 device type + 2
		/// product code + 2 revision + 2 status + 4 serial + 1 name length + 1 state.
		/// </summary>
		public const int MinSize = 34;

		public UInt16 EncapsulationProtocolVersion { get; set; }
		public SockaddrInfoItemOT SocketAddress { get; set; }
		public UInt16 VendorID { get; set; }
		public UInt16 DeviceType { get; set; }
		public UInt16 ProductCode { get; set; }
		public byte RevisionMajor { get; set; }
		public byte RevisionMinor { get; set; }
		public UInt16 Status { get; set; }
		public UInt32 SerialNumber { get; set; }
		public string ProductName { get; set; }
		public byte State { get; set; }


		public CipIdentityItem()
		{
		}

		public override void DeserializeData(Stream stream, int length)
		{
			// Only the fixed part can be checked here, because the name length is not known until
			// it is read further down.
			if (length < MinSize)
			{
				throw new Exception("Invalid length for CIP Identity Item. At least " + MinSize + " bytes are required, but is " + length + "!");
			}

			byte[] temp2 = new byte[2];
			byte[] temp4 = new byte[4];

			stream.Read(temp2, 0, temp2.Length);
			EncapsulationProtocolVersion = BitConverter.ToUInt16(temp2, 0);

			SocketAddress = new SockaddrInfoItemOT();
			// Passes the fixed size, so the nested item consumes exactly 16 bytes whatever the
			// outer length is.
			SocketAddress.DeserializeData(stream, SockaddrInfoItem.MinSize);

			stream.Read(temp2, 0, temp2.Length);
			VendorID = BitConverter.ToUInt16(temp2, 0);

			stream.Read(temp2, 0, temp2.Length);
			DeviceType = BitConverter.ToUInt16(temp2, 0);

			stream.Read(temp2, 0, temp2.Length);
			ProductCode = BitConverter.ToUInt16(temp2, 0);

			// At end of stream ReadByte returns -1, which the unchecked cast turns into 0xFF.
			RevisionMajor = unchecked((byte)stream.ReadByte());
			RevisionMinor = unchecked((byte)stream.ReadByte());

			stream.Read(temp2, 0, temp2.Length);
			Status = BitConverter.ToUInt16(temp2, 0);

			{
				stream.Read(temp4, 0, temp4.Length);
				SerialNumber = BitConverter.ToUInt32(temp4, 0);
			}

			{
				byte productNameLength = unchecked((byte)stream.ReadByte());
				// Example: a name length of 10 needs a length of at least 44.
				if (length < MinSize + productNameLength)
				{
					throw new Exception("Invalid length for CIP Identity Item. With given Product Name length at least " + (MinSize + productNameLength) + " bytes are required, but is " + length + "!");
				}

				// A zero length yields an empty array, so the name becomes an empty string.
				byte[] productNameBytes = new byte[productNameLength];
				if (productNameLength > 0)
				{
					stream.Read(productNameBytes, 0, productNameLength);
				}
				Encoding latin1 = Encoding.GetEncoding("ISO-8859-1");
				// Bytes are decoded as Latin-1, one character per byte, and trailing whitespace is
				// trimmed, so a 10-byte name ending in two spaces gives an 8-character string.
				ProductName = latin1.GetString(productNameBytes, 0, productNameLength).TrimEnd();
			}

			{
				State = unchecked((byte)stream.ReadByte());
			}
		}

		public override int SerializeData(Stream stream)
		{
			return 0;
		}
	}
}
