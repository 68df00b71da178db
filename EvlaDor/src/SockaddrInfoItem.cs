/*
 * Models the 16-byte socket address item: a 2-byte family, a 2-byte port, a 4-byte IPv4 address
 * and 8 bytes of padding. The two concrete subclasses share that layout and differ only in their
 * type ids, 0x8000 and 0x8001. CipIdentityItem reuses the layout by calling DeserializeData
 * directly.
 */
using System;
using LORVINOR.FT.Net;
using System.IO;
using System.Diagnostics;

namespace EvlaDor
{
	public abstract class SockaddrInfoItem : CpfItem
	{
		public const int MinSize = 16;
		public const int Sin_zeroSize = 8;

		byte[] sin_zero;

		public Int16 Sin_family { get; set; }
		public UInt16 Sin_port { get; set; }
		public IPAddress Sin_addr { get; set; }
		public byte[] Sin_zero
		{
			get { return sin_zero; }
			set 
			{
				if (value != sin_zero)
				{
					// Padding longer than 8 bytes trips this assertion; shorter arrays are
					// accepted and padded when written.
					Trace.Assert(value == null || value.Length <= Sin_zeroSize, "Sin_zero has a maximum size of 8 bytes!");
					sin_zero = value;
				}
			}
		}

		public override int SerializeData(Stream stream)
		{
			stream.Write(BitConverter.GetBytes(Sin_family), 0, 2);
			stream.Write(BitConverter.GetBytes(Sin_port), 0, 2);
			// Sin_addr must be set and provide at least four address bytes before serializing.
			stream.Write(Sin_addr.AddressBytes, 0, 4);

			byte[] zero;
			if (Sin_zero != null && Sin_zero.Length == Sin_zeroSize)
			{
				stream.Write(Sin_zero, 0, Sin_zero.Length);
			}
			else
			{
				// Example: a 3-byte Sin_zero is written as those 3 bytes followed by 5 zero bytes,
				// keeping the item at 16 bytes.
				zero = new byte[Sin_zeroSize];
				if (Sin_zero != null && Sin_zero.Length > 0)
				{
					Sin_zero.CopyTo(zero, 0);
				}
				stream.Write(zero, 0, zero.Length);
			}

			return MinSize;
		}

		public override void DeserializeData(Stream stream, int length)
		{
			if (length < MinSize)
			{
				throw new Exception("Invalid length for Sockaddr Info Item. At least " + MinSize + " bytes are required, but is " + length + "!");
			}

			byte[] temp2 = new byte[2];
			byte[] temp4 = new byte[4];

			stream.Read(temp2, 0, temp2.Length);
			Sin_family = BitConverter.ToInt16(temp2, 0);

			stream.Read(temp2, 0, temp2.Length);
			Sin_port = BitConverter.ToUInt16(temp2, 0);

			stream.Read(temp4, 0, temp4.Length);
			Sin_addr = new IPAddress(temp4);

			// Exactly 16 bytes are consumed even when length is larger; CpfItem.Deserialize skips
			// any remainder.
			Sin_zero = new byte[Sin_zeroSize];
			stream.Read(Sin_zero, 0, Sin_zeroSize);
		}
	}

	public class SockaddrInfoItemOT : SockaddrInfoItem
	{
		public const UInt16 TypeId_ = 0x8000;
		public override UInt16 TypeId { get { return 0x8000; } }
	}

	public class SockaddrInfoItemTO : SockaddrInfoItem
	{
		public const UInt16 TypeId_ = 0x8001;
		public override UInt16 TypeId { get { return 0x8001; } }
	}
}
