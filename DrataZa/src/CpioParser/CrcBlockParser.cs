/*
 * Parses one cpio entry that follows its magic: the 104-byte ASCII-hex header, the NUL-terminated
 * name and the file data, each followed by a skip to a four-byte boundary. NumReadBytes starts at
 * the offset the caller hands in and ends after the entry's padding, where the next entry begins.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace DrataZa.CpioParser
{
    public class CrcBlockParser
    {
        public long NumReadBytes { get; private set; }

        public CrcBlockParser(long numReadBytes)
        {
            NumReadBytes = numReadBytes;
        }

        public CpioBlock Parse(Stream stream)
        {
            var headerBuffer = new byte[104];
            NumReadBytes += stream.Read(headerBuffer, 0, headerBuffer.Length);

            // Header fields are eight hex digits each. Counted after the magic, offset 48 holds
            // the file size and offset 88 the name size.
            var filesizeBuffer = GetSubArray(headerBuffer, 48, 8);
            var filesize = Convert.ToInt32(Encoding.UTF8.GetString(filesizeBuffer), 16);

            var filenamelengthBuffer = GetSubArray(headerBuffer, 88, 8);
            var filenameLength = Convert.ToInt32(Encoding.UTF8.GetString(filenamelengthBuffer), 16);
            // The minimum is 1 because the name size includes the terminating NUL, which is
            // stripped below; a zero size would make Remove fail.
            CheckLength(stream, filenameLength, 1);
            var filenameBuffer = new byte[filenameLength];
            NumReadBytes += stream.Read(filenameBuffer, 0, filenameBuffer.Length);
            var filename = Encoding.UTF8.GetString(filenameBuffer);
            filename = filename.Remove(filename.Length - 1);
            var isTrailer = filename.StartsWith("TRAILER!!!");

            // filename buffer is pad to multiple of 4 bytes
            var padding = (int)((4 - (NumReadBytes % 4)) % 4);
            NumReadBytes += padding;
            for (; padding > 0; --padding)
                stream.ReadByte();

            // Offset of the data from the archive start, stored on the block.
            var filePosition = NumReadBytes;

            // A zero data size passes, so entries without content get an empty buffer.
            CheckLength(stream, filesize, 0);
            var databuffer = new byte[filesize];
            NumReadBytes += stream.Read(databuffer, 0, databuffer.Length);

            // data buffer is pad to multiple of 4 bytes
            padding = (int)((4 - (NumReadBytes % 4)) % 4);
            NumReadBytes += padding;
            for (; padding > 0; --padding)
                stream.ReadByte();

            return new CpioBlock(filename, filePosition, filesize, isTrailer, databuffer);
        }

        /// <summary>
        /// Rejects values below the minimum. Only seekable streams are also checked against the
        /// bytes remaining.
        /// </summary>
        private static void CheckLength(Stream stream, int length, int minimum)
        {
            if (length < minimum || (stream.CanSeek && length > stream.Length - stream.Position))
                throw new InvalidDataException("Invalid length in cpio header: " + length);
        }

        private static byte[] GetSubArray(byte[] data, int index, int length)
        {
            var result = new byte[length];
            Array.Copy(data, index, result, 0, length);
            return result;
        }
    }
}
