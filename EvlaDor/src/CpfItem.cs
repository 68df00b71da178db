/*
 * Reads and writes common packet format items, each made of a 2-byte type id, a 2-byte payload
 * length and the payload. A static registry maps type ids to item classes. Deserialize reads the
 * header and lets CreateInstanceFromType pick the class, falling back to GenericCpfItem for ids
 * with no entry, then hands the payload to that class's DeserializeData. Serialize goes the other
 * way: it asks the subclass for its payload first, so the length is known before the header is
 * written.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace EvlaDor
{
	public abstract class CpfItem
	{
		private static readonly Dictionary<UInt16, Type> registeredTypes;

		public abstract UInt16 TypeId { get; }

		static CpfItem()
		{
			registeredTypes = new Dictionary<UInt16, Type>();
			// Registered in the static constructor, so this entry exists before any lookup.
			RegisterType(CipIdentityItem.TypeId_, typeof(CipIdentityItem));
		}

		public static void RegisterType(UInt16 typeId, Type cpfItemType)
		{
			if (cpfItemType == null)
			{
				throw new ArgumentNullException("cpfItemType");
			}

			// A type id can be bound only once; a second registration throws rather than replacing
			// the first.
			if (registeredTypes.ContainsKey(typeId))
			{
				throw new ArgumentException("Passed 'typeId' already registered!");
			}

			registeredTypes.Add(typeId, cpfItemType);
		}

		public static CpfItem CreateInstanceFromType(UInt16 typeId)
		{
			Type instType;
			if (!registeredTypes.TryGetValue(typeId, out instType))
			{
				instType = typeof(GenericCpfItem);
			}

			// NonPublic is included so classes with non-public parameterless constructors can be
			// created too; a registered type that does not derive from CpfItem makes this return
			// null.
			return Activator.CreateInstance(instType, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.CreateInstance, null, null, null, null) as CpfItem;
		}

		public static CpfItem Deserialize(Stream stream)
		{
			byte[] temp = new byte[2];
			stream.Read(temp, 0, temp.Length);
			UInt16 typeId = BitConverter.ToUInt16(temp, 0);

			stream.Read(temp, 0, temp.Length);
			UInt16 length = BitConverter.ToUInt16(temp, 0);

			CpfItem item = CreateInstanceFromType(typeId);

			// The stream must support Position and Seek, since the bytes consumed by the subclass
			// are measured and any unread remainder is skipped.
			long beforePos = stream.Position;
			item.DeserializeData(stream, length);
			long afterPos = stream.Position;

			long readBytes = afterPos - beforePos;
			if (readBytes > length)
			{
				throw new Exception(string.Format("CpfItem read more bytes from datastream than allowed! (allowed: {0}; read: {1}; type {2})", length, readBytes, item));
			}
			else if (readBytes < length)
			{
				// Example: a length of 40 with 34 bytes read skips the last 6, leaving the stream
				// at the next item's header.
				stream.Seek(length - readBytes, SeekOrigin.Current);
			}

			return item;
		}

		public virtual int Serialize(Stream stream)
		{
			MemoryStream bytes = new MemoryStream();

			SerializeData(bytes);

			stream.Write(BitConverter.GetBytes(TypeId), 0, 2);
			stream.Write(BitConverter.GetBytes((UInt16)bytes.Length), 0, 2);

			if (bytes.Length > 0)
			{
				bytes.WriteTo(stream);
				// The count includes the 4 header bytes, so a 5-byte payload returns 9.
				return (int)bytes.Length + 4;
			}
			else
			{
				return 4;
			}
		}

		public abstract int SerializeData(Stream stream);
		public abstract void DeserializeData(Stream stream, int length);
	}
}
