/*
 * Carries the header of the item being written and the uncompressed bytes written to it so far,
 * raised after each data write.
 */
using System;

namespace Xceed.Zip.ReaderWriter
{
    public class ZipWriterByteProgressionEventArgs : EventArgs
    {
        private long m_bytesProcessed;
        private ZipItemLocalHeader m_zipItemLocalHeader;

        public ZipWriterByteProgressionEventArgs( ZipItemLocalHeader zipItemLocalHeader, long bytesProcessed )
        {
            m_bytesProcessed = bytesProcessed;
            m_zipItemLocalHeader = zipItemLocalHeader;
        }

        public long BytesProcessed
        {
            get
            {
                return m_bytesProcessed;
            }
        }

        public ZipItemLocalHeader ZipItemLocalHeader
        {
            get
            {
                // Throws instead of returning null when no header was given.
                if( m_zipItemLocalHeader == null )
                    throw new System.NullReferenceException( "ZipItemLocalHeader is null." );

                return m_zipItemLocalHeader;
            }
        }
    }
}
