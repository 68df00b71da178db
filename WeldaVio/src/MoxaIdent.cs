/*
 * Maps a 16-bit device ID to a product name string, with a generic fallback label for any ID that
 * is not listed.
 */
using System;

namespace WeldaVio
{
    public static class MoxaIdent
    {
        /// <summary>
        /// Each case pairs exactly one ID with one name, so passing 0x5110 returns the first name
        /// in the list. IDs are matched exactly, with no masking of bits.
        /// </summary>
        public static string GetProductFromDeviceId(UInt16 deviceId)
        {
            switch(deviceId)
            {
                case 0x5110: return "NPort 5110";
                case 0x5130: return "NPort 5130";
                case 0x5150: return "NPort 5150";
                case 0x504: return "NPort 5410";
                case 0x534: return "NPort 5430";
                case 0x1534: return "NPort 5430I";
                case 0x312: return "NPort 5230";
                case 0x322: return "NPort 5210";
                case 0x332: return "NPort 5232";
                case 0x1332: return "NPort 5232I";
                case 0x511A: return "NPort 5110A";
                case 0x513A: return "NPort 5130A";
                case 0x515A: return "NPort 5150A";
                case 0x5151: return "NPort IA-5150";
                case 0x521A: return "NPort 5210A";
                case 0x523A: return "NPort 5230A";
                case 0x525A: return "NPort 5250A";
                case 0x5618: return "NPort 5610-8";
                case 0x5613: return "NPort 5610-16";
                case 0x5638: return "NPort 5630-8";
                case 0x5633: return "NPort 5630-16";
                case 0x5157: return "NPort P5150A";
                // Unlisted IDs, zero included, return this label rather than null or an exception,
                // so callers always get a string.
                default: return "Nport (unknown)";
            }
        }
    }
}
