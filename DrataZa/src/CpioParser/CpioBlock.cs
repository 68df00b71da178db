/*
 * Holds one parsed entry of a CPIO archive: the entry's name, where its content starts, its size,
 * whether it is the trailer entry, and its bytes.
 */
namespace DrataZa.CpioParser
{
    public class CpioBlock
    {
        public string Filename { get; private set; }
        public long FileContentStart { get; private set; }
        public long FileSize { get; private set; }
        public bool IsTrailer { get; private set; }
        public byte[] Data { get; private set; }

        /// <summary>
        /// Every property is set only here, so a block never changes after construction, though the
        /// stored data array stays shared with the caller.
        /// </summary>
        public CpioBlock(string filename, long fileContentStart, long fileSize, bool isTrailer, byte[] data)
        {
            Filename = filename;
            FileContentStart = fileContentStart;
            FileSize = fileSize;
            IsTrailer = isTrailer;
            Data = data;
        }
    }
}
