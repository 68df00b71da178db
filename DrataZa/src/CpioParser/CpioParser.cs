/*
 * Reads a cpio archive from a stream block by block until it reaches the trailer entry, and keeps
 * every parsed block, the trailer included, in Blocks. Each pass reads the six-byte magic and
 * hands the header and data to a fresh CrcBlockParser. It then takes back that parser's byte
 * count, so alignment stays relative to the archive start.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace DrataZa.CpioParser
{
    public class CpioParser
    {
        public const int MagicStringLength = 6;
        public const string CrcFormatMagicString = "070702";

        public List<CpioBlock> Blocks { get; private set; }

        /// <summary>
        /// Parse a stream as cpio.
        /// </summary>
        /// <param name="cpioStream">Byte-stream of cpio archive.</param>
        public CpioParser(Stream cpioStream)
        {
            Blocks = new List<CpioBlock>();

            // Running offset from the first byte read. It must carry over between blocks because
            // each block's padding is computed from it.
            long numReadBytes = 0;
            var isParsedCompletely = false;
            while (!isParsedCompletely)
            {
                // find out the format
                var formatStringBuffer = new byte[MagicStringLength];
                numReadBytes += cpioStream.Read(formatStringBuffer, 0, formatStringBuffer.Length);
                var formatString = Encoding.UTF8.GetString(formatStringBuffer);

                // Only the cpio "new ASCII with CRC" magic is handled; any other value throws
                // NotImplementedException.
                if (formatString != CrcFormatMagicString)
                    throw new NotImplementedException();

                var crcBlockParser = new CrcBlockParser(numReadBytes);
                var currBlock = crcBlockParser.Parse(cpioStream);
                numReadBytes = crcBlockParser.NumReadBytes;

                Blocks.Add(currBlock);

                isParsedCompletely = currBlock.IsTrailer;
            }
        }
    }
}
