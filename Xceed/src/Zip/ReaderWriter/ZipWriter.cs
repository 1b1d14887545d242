/*
 * Writes a ZIP archive to a stream one item at a time, driven by a state machine kept in
 * m_zipWriterState. WriteItemLocalHeader records an item's settings. The first WriteItemData call
 * for that item writes its local header and builds a checksum, compression and optional encryption
 * pipeline over the inner stream, and later calls feed data through that pipeline. The next
 * WriteItemLocalHeader or CloseZipFile ends the item: it closes the pipeline and appends a data
 * descriptor, or writes an empty stored entry if no data came. CloseZipFile then writes the
 * central directory from m_itemInfoList, followed by the Zip64 end record, its locator and the end
 * record.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Xceed.Compression;
using Xceed.Utils.Dates;
using Xceed.Utils.Streams;

namespace Xceed.Zip.ReaderWriter
{
    //'--------------------------------------------------------------------
    //' The ZipWriter class allows you to create a new Zip archive or simply add files to an existing Zip archive.
    //'--------------------------------------------------------------------
    public class ZipWriter : IDisposable
    {
        //'--------------------------------------------------------------------
        //' Properties
        //'--------------------------------------------------------------------
        private ZipWriterState m_zipWriterState;
        /// <summary>
        /// The stream must report Position, so a non-seekable stream is wrapped in PositionedStream
        /// by the constructor.
        /// </summary>
        private System.IO.Stream m_innerStream;
        private String m_decryptionPassword;
        private long m_uncompressedSize;
        private long m_compressedSize;
        /// <summary>
        /// The inner-stream position where compressed data starts; the compressed size is the
        /// position difference once the pipeline is closed.
        /// </summary>
        private long m_streamPositionBeforeCompression;
        private CompressedStream m_compressedStream;
        private ChecksumStream m_checksumStream;
        /// <summary>
        /// The top of the write pipeline: the checksum stream, or the compression stream for AES
        /// items. It is null between items.
        /// </summary>
        private System.IO.Stream m_zipWriterStream;
        /// <summary>
        /// Every item whose local header was written, in order; it is the source for the central
        /// directory and the item counts in the end records.
        /// </summary>
        private List< ReaderWriterItemInfo > m_itemInfoList;
        private long m_centralDirectoryOffset;
        private long m_centralDirectorySize;
        private ZipItemLocalHeader m_currentZipItemLocalHeader;
        private ReaderWriterItemInfo m_currentItemInfo;
        /// <summary>
        /// Set once the archive is finished, so further CloseZipFile calls do nothing.
        /// </summary>
        private bool m_zipFileClosed;
        private EventHandler<ZipWriterByteProgressionEventArgs> m_byteProgression;
        /// <summary>
        /// Defaults only; each WriteItemLocalHeader call overwrites these from its header.
        /// </summary>
        private CompressionMethod m_compressionMethod = CompressionMethod.Deflated64;
        private CompressionLevel m_compressionLevel = CompressionLevel.Normal;
        private EncryptionMethod m_encryptionMethod = EncryptionMethod.Compatible;

        /// <summary>
        /// Occurs while the data of a ZipItem is being written.
        /// </summary>
        /// <remarks>Use this event to get the number of bytes processed for the ZipItem currently being written.</remarks>
        public event EventHandler< ZipWriterByteProgressionEventArgs > ByteProgression
        {
            // Synchronized accessors lock on the instance, so handlers can be added and removed
            // from several threads.
            [System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.Synchronized )]
            add
            {
                m_byteProgression += value;
            }

            [System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.Synchronized )]
            remove
            {
                m_byteProgression -= value;
            }
        }

        //'--------------------------------------------------------------------
        //' Public GENERAL Methods
        //'--------------------------------------------------------------------
        //'---------------------------------------------------------------------------
        public ZipWriter( System.IO.Stream innerStream )
        {
            if( innerStream == null )
                throw new ArgumentNullException( "innerStream" );

            Licenser.VerifyLicense();

            // Positions of headers and data are read from the stream throughout, so a wrapper that
            // tracks position is needed when seeking is not supported.
            if( !( innerStream.CanSeek ) )
                innerStream = new PositionedStream( innerStream );

            m_innerStream = innerStream;
            m_itemInfoList = new List< ReaderWriterItemInfo >();
            m_uncompressedSize = 0;
            m_centralDirectorySize = 0;
            m_zipWriterState = ZipWriterState.ACQUIRE_LOCAL_HEADER;
        }

        //'---------------------------------------------------------------------------
        ~ZipWriter()
        {
            Dispose( false );
        }

        //'--------------------------------------------------------------------
        //' Public SPECIFIC Methods
        //'--------------------------------------------------------------------
        //'---------------------------------------------------------------------------
        public void WriteItemLocalHeader( ZipItemLocalHeader zipItemLocalHeader )
        {
            // Process itemInfo values
            if( m_zipWriterState == ZipWriterState.WRITE_LOCAL_HEADER )
            {
                // The item was declared but never received data, so it is written now as an empty,
                // unencrypted, stored entry with zero CRC and sizes and no descriptor.
                m_currentItemInfo.Streaming = false;
                m_currentItemInfo.Encrypted = false;
                m_currentItemInfo.HasDescriptorHeader = false;
                m_currentItemInfo.CompressionMethod = ZipCompressionMethod.Stored;
                m_currentItemInfo.CompressionLevel = CompressionLevel.Normal;
                m_currentItemInfo.Crc32 = 0;
                m_currentItemInfo.CompressedSize = 0;
                m_currentItemInfo.UncompressedSize = 0;
                m_currentItemInfo.LocalHeaderOffset = m_innerStream.Position;

                // Write itemInfo
                byte[] headerData = m_currentItemInfo.WriteLocalHeader( ReaderWriterItemInfo.AvailableExtraHeaders );
                m_innerStream.Write( headerData, 0, headerData.Length );

                // Add itemInfo to validation collection
                m_itemInfoList.Add( m_currentItemInfo );
                // The empty item is complete, so a new header can be taken.
                m_zipWriterState = ZipWriterState.ACQUIRE_LOCAL_HEADER;
            }
            else if( m_zipWriterState == ZipWriterState.WRITE_DATA )
            {
                // Write EndOfItemData
                m_zipWriterState = ZipWriterState.WRITE_DATA_DESCRIPTOR;
                // The previous item received data: closing its pipeline and writing its descriptor
                // finishes it before the next one starts.
                WriteItemDataDescriptor( m_currentItemInfo );
                m_zipWriterState = ZipWriterState.ACQUIRE_LOCAL_HEADER;
            }

            // Process header values
            if( zipItemLocalHeader == null )
                return;

            // A null header only finishes the current item, which is how CloseZipFile uses it.
            // After the archive is closed, the state is WRITE_CENTRAL_DIRECTORY and new headers
            // are refused.
            if( m_zipWriterState == ZipWriterState.WRITE_CENTRAL_DIRECTORY )
                throw new InvalidOperationException( "The Zip file has been completed. No new items can be added." );

            // These settings persist in fields until the next header, because InitializeZipWriter
            // reads them when the first data arrives.
            m_compressionMethod = zipItemLocalHeader.CompressionMethod;
            m_compressionLevel = zipItemLocalHeader.CompressionLevel;
            m_encryptionMethod = zipItemLocalHeader.EncryptionMethod;
            m_decryptionPassword = zipItemLocalHeader.EncryptionPassword;

            if( string.IsNullOrEmpty( zipItemLocalHeader.FileName ) )
                throw new ArgumentNullException( "FileName can't be null or empty." );

            m_currentZipItemLocalHeader = zipItemLocalHeader;
            m_currentItemInfo = new ReaderWriterItemInfo( zipItemLocalHeader );

            m_currentItemInfo.FileComment = zipItemLocalHeader.Comment;
            m_currentItemInfo.IsFolder = zipItemLocalHeader.IsFolder;
            // The per-item counters restart here, so the progress totals and sizes cover only the
            // new item.
            m_compressedSize = 0;
            m_uncompressedSize = 0;
            m_currentItemInfo.CompressionLevel = m_compressionLevel;

            // Encryption is switched on by a non-empty password alone; the method chosen only
            // matters in that case.
            if( !string.IsNullOrEmpty( m_decryptionPassword ) )
                m_currentItemInfo.Encrypted = true;

            m_currentItemInfo.EncryptionMethod = m_encryptionMethod;

            // Converts the library's compression choice to the matching ZIP method code; values
            // without a case are rejected before any bytes are written.
            switch( m_compressionMethod )
            {
                case CompressionMethod.BWT:
                    m_currentItemInfo.CompressionMethod = ZipCompressionMethod.BWT;
                    break;

                case CompressionMethod.BZip2:
                    m_currentItemInfo.CompressionMethod = ZipCompressionMethod.BZip2;
                    break;

                case CompressionMethod.Deflated:
                    m_currentItemInfo.CompressionMethod = ZipCompressionMethod.Deflated;
                    break;

                case CompressionMethod.Deflated64:
                    m_currentItemInfo.CompressionMethod = ZipCompressionMethod.Deflated64;
                    break;

                // LZMA items are flagged as ending with an end-of-stream marker, matching the
                // Zip-type LZMA compressor built in InitializeZipWriter.
                case CompressionMethod.LZMA:
                    m_currentItemInfo.CompressionMethod = ZipCompressionMethod.LZMA;
                    m_currentItemInfo.UsesLZMAEndOfStreamMarker = true;
                    break;

                case CompressionMethod.PPMd:
                    m_currentItemInfo.CompressionMethod = ZipCompressionMethod.PPMd;
                    break;

                case CompressionMethod.Stored:
                    m_currentItemInfo.CompressionMethod = ZipCompressionMethod.Stored;
                    break;

                default:
                    string friendlyName = null;
                    friendlyName = Enum.GetName( typeof( CompressionMethod ), m_compressionMethod );

                    throw new ZipWriterException
                                     ( "Compression method " + ( friendlyName != null ? friendlyName :
                                                                         m_compressionMethod.ToString() ) + " is not supported by " + this.GetType() );
            }

            // The local header is not written yet; that happens on the first data write, or at the
            // next header call if no data comes.
            m_zipWriterState = ZipWriterState.WRITE_LOCAL_HEADER;
        }

        //'---------------------------------------------------------------------------
        public void WriteItemData( byte[] buffer, int offset, int count )
        {
            // Empty or null writes are ignored, so an item fed only such writes stays in
            // WRITE_LOCAL_HEADER and is later written as an empty stored entry.
            if( ( count <= 0 ) || ( buffer == null ) )
                return;

            if( m_currentItemInfo.IsFolder )
                throw new ZipWriterException( "A folder item cannot have any data." );

            if( m_zipWriterState == ZipWriterState.WRITE_LOCAL_HEADER )
            {
                // Flushing first makes Position reflect every byte already written, so the local
                // header offset recorded below is exact.
                m_innerStream.Flush();

                // Write ItemInfo
                m_currentItemInfo.LocalHeaderOffset = m_innerStream.Position;
                byte[] headerData = m_currentItemInfo.WriteLocalHeader( ReaderWriterItemInfo.AvailableExtraHeaders );
                m_innerStream.Write( headerData, 0, headerData.Length );

                // Add ItemInfo to validation collection
                m_itemInfoList.Add( m_currentItemInfo );

                // Taken right after the local header, so any encryption header and the compressed
                // bytes are counted in the compressed size.
                m_streamPositionBeforeCompression = m_innerStream.Position;
                // Initialize stream pipeline
                InitializeZipWriter( m_currentItemInfo );
                m_zipWriterState = ZipWriterState.WRITE_DATA;
            }

            // Reached without a pending header, for example after an item was finished or before
            // any header was given.
            if( m_zipWriterState != ZipWriterState.WRITE_DATA )
                throw new InvalidOperationException( "You must call WriteItemLocalHeader() before calling WriteItemData()." );

            // Keeps a running uncompressed total for the item; it is reported to ByteProgression
            // after each write and stored in the descriptor.
            m_uncompressedSize += ( uint )count;
            m_zipWriterStream.Write( buffer, offset, count );
            OnByteProgression( m_uncompressedSize );
        }

        //'---------------------------------------------------------------------------
        public long WriteItemData( System.IO.Stream itemData )
        {
            return WriteItemData( itemData, 8192 );
        }

        //'---------------------------------------------------------------------------
        public long WriteItemData( System.IO.Stream itemData,
                                   int bufferSize )
        {
            // Allocates a fresh buffer per call; the 8192-byte default comes from the overload
            // above.
            byte [] buffer = new byte [bufferSize];

            return WriteItemData( itemData, buffer, 0, buffer.Length );
        }

        //'---------------------------------------------------------------------------
        public long WriteItemData( System.IO.Stream itemData,
                                   byte[] buffer,
                                   int offset,
                                   int count )
        {
            long totalLength = 0;

            // Copies until Read returns 0, reusing the same buffer region. A 20000-byte source
            // with an 8192-byte buffer is written in chunks, for example 8192, 8192 and 3616, and
            // the call returns 20000.
            int iBytes = itemData.Read( buffer, offset, count );
            while( iBytes > 0 )
            {
                WriteItemData( buffer, offset, iBytes );
                totalLength += iBytes;
                iBytes = itemData.Read( buffer, offset, count );
            }

            return totalLength;
        }

        //'---------------------------------------------------------------------------
        public void CloseZipFile()
        {
            CloseZipFile( null );
        }

        //'---------------------------------------------------------------------------
        public void CloseZipFile( ZipEndHeader endHeader )
        {
            // Closing twice is a no-op; Dispose relies on this.
            if( m_zipFileClosed )
                return;

            // A default end header is used when none is given, so the archive gets the end
            // record's comment-length field from a fresh ZipEndHeader.
            if( endHeader == null )
                endHeader = new ZipEndHeader();

            // close current item
            WriteItemLocalHeader( null );

            // Write Central Header
            m_zipWriterState = ZipWriterState.WRITE_CENTRAL_DIRECTORY;
            // Order matters. The central directory offset and size must be known before the Zip64
            // end record, and that record's offset is needed by the locator that follows it.
            WriteCentralHeader();

            // Write Zip64EndHeader
            ulong zip64EndHeaderOffset = WriteZip64EndHeader();

            // Write Zip64EndHeaderLocator
            WriteZip64EndHeaderLocator( zip64EndHeaderOffset );

            // Write EndHeader
            WriteZipEndHeader( endHeader );

            // close inner stream
            CloseInnerStreams();

            // The list is cleared but kept, so Dispose still sees a non-null list and runs, and
            // its CloseZipFile call returns at once.
            m_itemInfoList.Clear();

            m_zipFileClosed = true;
        }

        //'---------------------------------------------------------------------------
        public void Dispose()
        {
            Dispose( true );
            GC.SuppressFinalize( this );
        }

        //'---------------------------------------------------------------------------
        protected virtual void Dispose( bool explicitDispose )
        {
            // A null list marks the object as already disposed.
            if( m_itemInfoList == null )
                return;

            if( explicitDispose )
            {
                try
                {
                    // Only an explicit Dispose finishes the archive, and any error from it is
                    // swallowed. The finalizer path just drops references without writing.
                    CloseZipFile();
                }
                catch
                {
                }
            }

            // Drops every stream and item reference so they are not kept alive by this object.
            m_zipWriterStream = null;
            m_compressedStream = null;
            m_checksumStream = null;
            m_innerStream = null;
            m_currentZipItemLocalHeader = null;
            m_currentItemInfo = null;
            m_decryptionPassword = null;
            m_itemInfoList = null;
        }
        //'--------------------------------------------------------------------
        //' Methods INTERNAL
        //'--------------------------------------------------------------------
        //'---------------------------------------------------------------------------
        internal void CloseInnerStreams()
        {
            try
            {
                // Closing the pipeline pushes any buffered compressed or encrypted bytes down
                // toward the inner stream.
                if( m_zipWriterStream != null )
                    m_zipWriterStream.Close();
            }
            catch
            {
            }

            m_zipWriterStream = null;
            m_compressedStream = null;
            m_checksumStream = null;

            try
            {
                // The inner stream is flushed and released but not closed here.
                if( m_innerStream != null )
                    m_innerStream.Flush();
            }
            catch
            {
            }
            finally
            {
                m_innerStream = null;
            }
        }

        //'---------------------------------------------------------------------------
        internal void InitializeZipWriter( ReaderWriterItemInfo itemInfo )
        {
            // Builds the pipeline from the bottom up. Writes flow from the CRC stream to
            // compression, then to optional encryption, then through TransientStream to the inner
            // stream, so the CRC is computed over the uncompressed bytes.
            Stream tempStream = new TransientStream( m_innerStream );

            if( !string.IsNullOrEmpty( m_decryptionPassword ) )
            {
                if( itemInfo.EncryptionMethod == EncryptionMethod.Compatible )
                {
                    ushort dosTime;
                    ushort dosDate;
                    // The DOS time of the item's last-modified time is handed to the encryption
                    // stream.
                    Xceed.Utils.Dates.Dates.ToDosDateTime( itemInfo.LastModifiedDateTime, out dosDate, out dosTime );

                    // The compatible-encryption stream is given the item's last-modified DOS time.
                    tempStream = new Xceed.Utils.Streams.ZCryptStream( tempStream, m_decryptionPassword, ( long )dosTime, true, true );
                }
                else if( itemInfo.EncryptionMethod == EncryptionMethod.WinZipAes )
                {
                    tempStream = new AesEncryptionStream( tempStream, m_decryptionPassword, itemInfo.EncryptionStrength, true ); ;
                }
                else
                {
                    string friendlyName = null;
                    friendlyName = Enum.GetName( typeof( EncryptionMethod ), itemInfo.EncryptionMethod );

                    throw new ZipWriterException
                                     ( "Encryption method " + ( friendlyName != null ? friendlyName :
                                                                         itemInfo.EncryptionMethod.ToString() ) + " is not supported by " + this.GetType() );
                }
            }

            // LZMA needs an explicitly built compressor with the Zip header type; every other
            // method goes through the generic CompressedStream constructor.
            if( m_compressionMethod == CompressionMethod.LZMA )
                m_compressedStream = new CompressedStream( tempStream,
                                                           new ManagedLZMACompressor( m_compressionLevel, LZMAHeaderType.Zip ) );
            else
                m_compressedStream = new CompressedStream( tempStream, m_compressionMethod, m_compressionLevel );

            // AES items get no checksum stream, so their Crc32 stays 0 in the descriptor written
            // later.
            if( itemInfo.Encrypted && itemInfo.EncryptionMethod == EncryptionMethod.WinZipAes )
            {
                m_checksumStream = null;
                m_zipWriterStream = m_compressedStream;
            }
            else
            {
                m_checksumStream = new ChecksumStream( m_compressedStream, ChecksumType.CRC32 );
                m_zipWriterStream = m_checksumStream;
            }
        }

        //'---------------------------------------------------------------------------
        internal void WriteItemDataDescriptor( ReaderWriterItemInfo itemInfo )
        {
            // Closing the pipeline must happen before measuring, so the compressor's and
            // encryptor's final bytes are already in the inner stream.
            m_zipWriterStream.Close();
            m_zipWriterStream = null;

            // Example: if data began at offset 1000 and the stream now stands at 1500, the
            // compressed size is 500. Checked arithmetic throws on overflow.
            m_compressedSize = checked( m_innerStream.Position - m_streamPositionBeforeCompression );

            itemInfo.CompressedSize = m_compressedSize;
            itemInfo.UncompressedSize = m_uncompressedSize;

            if( m_checksumStream != null )
                itemInfo.Crc32 = ( uint )( m_checksumStream.Checksum );

            m_zipWriterState = ZipWriterState.WRITE_DATA_DESCRIPTOR;

            byte[] headerData = itemInfo.WriteDescriptorHeader();
            m_innerStream.Write( headerData, 0, headerData.Length );
        }

        //'---------------------------------------------------------------------------
        internal void WriteCentralHeader()
        {
            // The directory starts where the last item ended; its size is summed from each header
            // written below.
            m_centralDirectoryOffset = m_innerStream.Position;
            m_centralDirectorySize = 0;

            foreach( ReaderWriterItemInfo itemInfo in m_itemInfoList )
            {
                try
                {
                    byte[] headerData = itemInfo.WriteCentralHeader( ReaderWriterItemInfo.AvailableExtraHeaders );
                    m_innerStream.Write( headerData, 0, headerData.Length );
                    // The running size uses checked arithmetic, so overflow throws and is wrapped
                    // as a ZipWriterException with the original inside.
                    m_centralDirectorySize = checked( m_centralDirectorySize + headerData.Length );
                }
                catch( Exception ex )
                {
                    throw new ZipWriterException( "Error while writing central header.", ex );
                }
            }
        }

        //'---------------------------------------------------------------------------
        internal void WriteZip64EndHeaderLocator( ulong zip64EndHeaderOffset )
        {
            byte[] headerData = null;

            using( MemoryStream ms = new MemoryStream() )
            {
                var binaryWriter = new System.IO.BinaryWriter( ms );

                try
                {
                    // The locator is a fixed 20-byte block: a 4-byte marker, a zero, the 8-byte
                    // offset of the Zip64 end record, and a one.
                    binaryWriter.Write( ( uint )0x07064b50 );
                    binaryWriter.Write( ( uint )0x0 );
                    binaryWriter.Write( zip64EndHeaderOffset );
                    binaryWriter.Write( ( uint )0x1 );
                }
                finally
                {
                    binaryWriter.Close();
                }

                headerData = ms.ToArray();
            }

            m_innerStream.Write( headerData, 0, headerData.Length );
        }

        //'---------------------------------------------------------------------------
        internal ulong WriteZip64EndHeader()
        {
            byte[] headerData = null;
            ulong offset = 0;

            using( MemoryStream ms = new MemoryStream() )
            {
                var binaryWriter = new System.IO.BinaryWriter( ms );

                try
                {
                    // The record's own offset is captured before writing so the locator can point
                    // back to it.
                    offset = checked( ( ulong )m_innerStream.Position );

                    binaryWriter.Write( ( uint )0x06064b50 );
                    // The size field counts the bytes after the marker and this field:
                    // 2+2+4+4+8+8+8+8 = 44, which is 56 minus 12.
                    binaryWriter.Write( ( ulong )( 56 - 12 ));
                    binaryWriter.Write( ( ushort )45 );
                    binaryWriter.Write( ( ushort )45 );
                    binaryWriter.Write( ( uint )0 );
                    binaryWriter.Write( ( uint )0 );
                    // Both count fields get the same total, taken from the items written to the
                    // central directory.
                    binaryWriter.Write( checked( ( ulong )m_itemInfoList.Count ) );
                    binaryWriter.Write( checked( ( ulong )m_itemInfoList.Count ) );
                    binaryWriter.Write( checked( ( ulong )m_centralDirectorySize ) );
                    binaryWriter.Write( checked( ( ulong )m_centralDirectoryOffset ) );
                }
                finally
                {
                    binaryWriter.Close();
                }

                headerData = ms.ToArray();
            }

            m_innerStream.Write( headerData, 0, headerData.Length );

            return offset;
        }


        //'---------------------------------------------------------------------------
        internal void WriteZipEndHeader( ZipEndHeader endHeader )
        {
            byte[] headerData = null;

            using( MemoryStream ms = new MemoryStream() )
            {
                var binaryWriter = new System.IO.BinaryWriter( ms );

                try
                {
                    // The classic end record repeats the counts, size and offset at narrower
                    // widths through the ItemHeader helpers, then writes the comment length and
                    // the comment.
                    binaryWriter.Write( ( uint )0x06054b50 );
                    binaryWriter.Write( ( ushort )0 );
                    binaryWriter.Write( ( ushort )0 );
                    binaryWriter.Write( ItemHeader.SafeUInt16( m_itemInfoList.Count ) );
                    binaryWriter.Write( ItemHeader.SafeUInt16( m_itemInfoList.Count ) );
                    binaryWriter.Write( ItemHeader.SafeUInt32( m_centralDirectorySize ) );
                    binaryWriter.Write( ItemHeader.SafeUInt32( m_centralDirectoryOffset ) );
                    // The length field comes from m_zipCommentLength, not from the encoded bytes,
                    // so the two must agree for readers to find the comment's end.
                    binaryWriter.Write( endHeader.m_zipCommentLength );

                    if( endHeader.m_zipCommentLength > 0 )
                    {
                        // The comment is encoded with the platform's default encoding.
                        Encoding encoder = System.Text.Encoding.Default;
                        binaryWriter.Write( encoder.GetBytes( endHeader.m_zipComment ) );
                    }
                }
                finally
                {
                    binaryWriter.Close();
                }

                headerData = ms.ToArray();
            }

            m_innerStream.Write( headerData, 0, headerData.Length );
            // The current item is dropped once the archive is complete.
            m_currentItemInfo = null;
        }

        //'---------------------------------------------------------------------------
        internal void OnByteProgression( long totalProcessed )
        {
            if( m_byteProgression != null )
            {
                // Reports the current item's header together with that item's running uncompressed
                // total.
                ZipWriterByteProgressionEventArgs e = new ZipWriterByteProgressionEventArgs( m_currentZipItemLocalHeader, totalProcessed );
                m_byteProgression( this, e );
                e = null;
            }
        }
    }
}
