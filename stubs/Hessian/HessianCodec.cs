// Stand-in (not part of the program): the part of Hessian 1.0 the gateway calls need: a call
// ('c' 1 0 'm' name args 'z'), a reply ('r' 1 0 value 'z') or fault ('r' 1 0 'f' ... 'z'), with
// 32-bit integers ('I'), binary data ('b' chunks, 'B' last chunk), strings ('S') and null ('N').
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace FDS.Tools.Hessiancsharp
{
    internal static class HessianCodec
    {
        public static void WriteCall(Stream stream, string method, object[] args)
        {
            var output = new MemoryStream();
            output.Write(new byte[] { (byte)'c', 1, 0, (byte)'m' }, 0, 4);
            WriteLength(output, Encoding.UTF8.GetByteCount(method));
            byte[] name = Encoding.UTF8.GetBytes(method);
            output.Write(name, 0, name.Length);
            foreach (object arg in args)
                WriteValue(output, arg);
            output.WriteByte((byte)'z');
            output.WriteTo(stream);
            stream.Flush();
        }

        /// <summary>Reads a call; returns the method name and its arguments.</summary>
        public static string ReadCall(Stream stream, out List<object> args)
        {
            Expect(stream, 'c');
            ReadExact(stream, 2);
            // A call must have 'm' right after the two version bytes, so a call that carries
            // Hessian 1.0 headers ('H') before the method name fails here with IOException.
            Expect(stream, 'm');
            string method = Encoding.UTF8.GetString(ReadExact(stream, ReadLength(stream)));
            args = new List<object>();
            int tag;
            while ((tag = ReadTag(stream)) != 'z')
                args.Add(ReadValue(stream, tag));
            return method;
        }

        public static void WriteReply(Stream stream, object value)
        {
            var output = new MemoryStream();
            output.Write(new byte[] { (byte)'r', 1, 0 }, 0, 3);
            WriteValue(output, value);
            output.WriteByte((byte)'z');
            output.WriteTo(stream);
            stream.Flush();
        }

        public static void WriteFault(Stream stream, string code, string message)
        {
            var output = new MemoryStream();
            output.Write(new byte[] { (byte)'r', 1, 0, (byte)'f' }, 0, 4);
            foreach (string text in new[] { "code", code, "message", message })
                WriteValue(output, text);
            output.WriteByte((byte)'z');
            output.WriteByte((byte)'z');
            output.WriteTo(stream);
            stream.Flush();
        }

        /// <summary>Reads a reply; a fault is thrown as an exception.</summary>
        public static object ReadReply(Stream stream)
        {
            Expect(stream, 'r');
            ReadExact(stream, 2);
            int tag = ReadTag(stream);
            if (tag == 'f')
            {
                var fault = new StringBuilder("Hessian fault:");
                while ((tag = ReadTag(stream)) != 'z')
                    fault.Append(' ').Append(ReadValue(stream, tag));
                throw new IOException(fault.ToString());
            }
            object value = ReadValue(stream, tag);
            Expect(stream, 'z');
            return value;
        }

        private static void WriteValue(Stream output, object value)
        {
            if (value == null)
                output.WriteByte((byte)'N');
            else if (value is uint || value is int)
            {
                uint number = value is uint ? (uint)value : unchecked((uint)(int)value);
                output.WriteByte((byte)'I');
                output.Write(new[] { (byte)(number >> 24), (byte)(number >> 16), (byte)(number >> 8), (byte)number }, 0, 4);
            }
            else if (value is string)
            {
                byte[] text = Encoding.UTF8.GetBytes((string)value);
                output.WriteByte((byte)'S');
                WriteLength(output, ((string)value).Length);
                output.Write(text, 0, text.Length);
            }
            else
            {
                // Any value other than null, int, uint or string is cast to byte[], so another
                // type throws InvalidCastException instead of being written as its own Hessian
                // type.
                byte[] bytes = (byte[])value;
                int offset = 0;
                do
                {
                    int chunk = Math.Min(0xFFFF, bytes.Length - offset);
                    output.WriteByte((byte)(offset + chunk < bytes.Length ? 'b' : 'B'));
                    WriteLength(output, chunk);
                    output.Write(bytes, offset, chunk);
                    offset += chunk;
                } while (offset < bytes.Length);
            }
        }

        private static object ReadValue(Stream stream, int tag)
        {
            switch (tag)
            {
                case 'N':
                    return null;
                case 'I':
                    byte[] number = ReadExact(stream, 4);
                    // Gives a uint, while Hessian's 'I' is a signed 32-bit integer. For example,
                    // the bytes FF FF FF FF read as 4294967295, not -1.
                    return (uint)(number[0] << 24 | number[1] << 16 | number[2] << 8 | number[3]);
                case 'S':
                    // The length counts characters; the gateway's texts are ASCII.
                    return Encoding.UTF8.GetString(ReadExact(stream, ReadLength(stream)));
                case 'b':
                case 'B':
                    var bytes = new MemoryStream();
                    while (true)
                    {
                        byte[] chunk = ReadExact(stream, ReadLength(stream));
                        bytes.Write(chunk, 0, chunk.Length);
                        if (tag == 'B')
                            return bytes.ToArray();
                        tag = ReadTag(stream);
                    }
                // Only the tags N, I, S, b and B are read. Any other tag throws here, although
                // Hessian 1.0 also has booleans, longs, doubles, dates, lists, maps and
                // references.
                default:
                    throw new IOException(string.Format("Unsupported Hessian value '{0}'", (char)tag));
            }
        }

        private static void WriteLength(Stream output, int length)
        {
            output.WriteByte((byte)(length >> 8));
            output.WriteByte((byte)length);
        }

        private static int ReadLength(Stream stream)
        {
            byte[] length = ReadExact(stream, 2);
            return length[0] << 8 | length[1];
        }

        private static int ReadTag(Stream stream)
        {
            return ReadExact(stream, 1)[0];
        }

        private static void Expect(Stream stream, char tag)
        {
            int read = ReadTag(stream);
            if (read != tag)
                throw new IOException(string.Format("Expected Hessian '{0}', got '{1}'", tag, (char)read));
        }

        private static byte[] ReadExact(Stream stream, int count)
        {
            byte[] bytes = new byte[count];
            for (int offset = 0; offset < count; )
            {
                int read = stream.Read(bytes, offset, count - offset);
                if (read <= 0)
                    throw new EndOfStreamException("Hessian connection closed");
                offset += read;
            }
            return bytes;
        }
    }
}
