/*
 * Keeps the payload of any item whose type id has no registered class as raw bytes, so it can be
 * read past and written back unchanged.
 */
using System;
using System.IO;

namespace EvlaDor
{
	public class GenericCpfItem : CpfItem
	{
		public const UInt16 TypeId_ = 0xFFFF;
		public override UInt16 TypeId { get { return 0xFFFF; } }

		public byte[] Data { get; set; }

		public GenericCpfItem()
		{

		}

		public override void DeserializeData(Stream stream, int length)
		{
			// The array matches the given length; a length of 0 leaves an empty array.
			Data = new byte[length];

			if (length > 0)
			{
				stream.Read(Data, 0, length);
			}
		}

		public override int SerializeData(Stream stream)
		{
			if (Data != null && Data.Length > 0)
			{
				stream.Write(Data, 0, Data.Length);
				return Data.Length;
			}

			return 0;
		}
	}
}
