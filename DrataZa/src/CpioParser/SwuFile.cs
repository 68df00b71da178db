/*
 * Loads a whole cpio archive into memory through CpioParser and answers name queries over its
 * blocks. Lookups compare ToLowerInvariant forms, so they ignore case, and the first matching
 * block wins. The trailer entry is a block too, so its name appears in GetFilenames.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace DrataZa.CpioParser
{
    public class SwuFile
    {
        private readonly List<CpioBlock> blocks;

        public SwuFile( System.IO.Stream stream )
        {
            var parser = new CpioParser( stream );
            blocks = parser.Blocks;
        }

        public IList<string> GetFilenames()
        {
            var result = new List<string>();
            foreach ( var block in blocks )
            {
                result.Add( block.Filename );
            }

            return result;
        }

        public bool ContainsFile( string fileName )
        {
            // Lower-casing both sides with the invariant culture keeps the match independent of
            // the current locale.
            fileName = fileName.ToLowerInvariant();
            foreach ( var block in blocks )
            {
                if ( block.Filename.ToLowerInvariant() == fileName )
                    return true;
            }

            return false;
        }

        public string GetFileText( string fileName )
        {
            var data = GetFileBytes( fileName );
            // Decodes the matched block's bytes as UTF-8.
            return Encoding.UTF8.GetString( data );
        }

        public byte[] GetFileBytes( string fileName )
        {
            fileName = fileName.ToLowerInvariant();
            CpioBlock result = null;
            foreach ( var block in blocks )
            {
                if ( block.Filename.ToLowerInvariant() == fileName )
                {
                    result = block;
                    break;
                }
            }

            return result.Data;
        }
    }
}
