using System;
using System.IO;
using System.Reflection;

namespace Xceed.Compression
{
  /// <summary>
  /// Compresses what is written to the inner stream and decompresses what is read from it. Each
  /// direction's engine is created on first use unless one is supplied. The stream never seeks.
  /// </summary>
  public class CompressedStream : Stream
  {
    #region Private members

    /// <summary>
    /// Size of each block read from the inner stream; m_compressed holds one block.
    /// </summary>
    private const int m_readSize = 32768;
    private Stream m_stream;

    private Compressor m_compressor;
    private Decompressor m_decompressor;

    private bool m_delayedInitialization;
    private CompressionMethod m_compressionMethod;
    private CompressionLevel m_compressionLevel;

    /// <summary>
    /// Output last returned by the decompressor; offset and count track its unread part.
    /// </summary>
    private byte[] m_decompressed;
    private int m_decompressedCount;
    private int m_decompressedOffset;

    private byte[] m_compressed = new byte[ m_readSize ];
    private int m_compressedCount;
    private int m_compressedOffset;

    private bool m_endOfData;

    private bool m_transient;
    private bool m_noCompression;

    /// <summary>
    /// Starts empty, so GetRemainingStream still works when the decompressor left nothing over.
    /// </summary>
    private byte[] m_remainingBytes = new byte[ 0 ];
    private int m_remainingOffset;
    private int m_compressedReadCount;
    private bool m_enforceFormatIntegrity;

    private bool m_disposed;
    private bool m_dataWritten;

    private bool m_useZlibHeaders;

    internal static Assembly m_ppmdAssembly = null;

    #endregion Private Members

    #region Constructors

    /// <summary>
    /// Defaults to Deflated at the Highest level.
    /// </summary>
    public CompressedStream( Stream inner )
      : this( inner, CompressionMethod.Deflated, CompressionLevel.Highest )
    {
    }

    public CompressedStream( Stream inner, CompressionMethod method, CompressionLevel level )
      : this( inner, method, level, true )
    {
    }

    /// <summary>
    /// A method or level above 127 carries a zlib-header flag and is reduced by 128, so 130 becomes
    /// 2. Only the method flag reaches the engines. The level flag only stops Stored or Off from
    /// making the stream pass-through.
    /// </summary>
    public CompressedStream( Stream inner, CompressionMethod method, CompressionLevel level, bool enforceFormatIntegrity )
      : this( inner, null, null )
    {
      m_enforceFormatIntegrity = enforceFormatIntegrity;

      if( (int)method > 127 )
      {
        m_useZlibHeaders = true;
        method = method - 128;
      }

      bool zlibHeaders = m_useZlibHeaders;

      if( (int)level > 127 )
      {
        zlibHeaders = true;
        level = level - 128;
      }

      // Checked after the flag is stripped; the level is not checked here.
      if( !Enum.IsDefined( typeof( CompressionMethod ), method ) )
        Xceed.Utils.Exceptions.ThrowException.ThrowArgumentOutOfRangeException( "method", method, "The compression method is not a valid CompressionMethod member." );

      m_compressionMethod = method;
      m_compressionLevel = level;
      m_delayedInitialization = true;

      // Stored or Off without zlib headers sends Read, Write, CanRead and CanWrite straight to the
      // inner stream, and no engine is ever created.
      if( !zlibHeaders )
      {
        if( m_compressionMethod == CompressionMethod.Stored || level == CompressionLevel.None )
          m_noCompression = true;
      }
    }

    public CompressedStream( Stream inner, Compressor compressor )
      : this( inner, compressor, null )
    {
    }

    public CompressedStream( Stream inner, Decompressor decompressor )
      : this( inner, null, decompressor )
    {
    }

    /// <summary>
    /// Every other constructor runs through this one. With supplied engines, delayed initialization
    /// stays off, so CanRead or CanWrite is false for a direction with no engine.
    /// </summary>
    public CompressedStream( Stream inner, Compressor compressor, Decompressor decompressor )
    {
      Licenser.VerifyLicense();

      if( inner == null )
        throw new ArgumentNullException( "inner", "The inner stream parameter cannot be null." );

      try
      {
        m_enforceFormatIntegrity = true;
        m_stream = inner;

        m_compressor = compressor;
        m_decompressor = decompressor;
      }
      catch( Exception ex )
      {
        // If the exception is one the Invariant data validation methods from 
        // ThrowHelper, then ignore it and let it propagate normally.
        if( Xceed.Utils.Exceptions.ExceptionFilter.IsPublicException( ex ) )
          throw;

        // otherwise, wrap it in an InternalException of some sort.
        throw new CompressionInternalException( "An unexpected internal failure prevented the CompressedStream object from being initialized properly.", ex );
      }
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Meaningful once the end of the compressed data is met. It is a zero or negative offset from
    /// the inner stream's position after its last read back to the first byte past the compressed
    /// data.
    /// </summary>
    public int RemainingOffset
    {
      get
      {
        return m_remainingOffset;
      }
    }

    #region CanRead Property

    public override bool CanRead
    {
      get
      {
        CheckIfDisposed();

        if( m_noCompression )
          return m_stream.CanRead;

        if( !m_stream.CanRead )
          return false;

        // if delayed initialization, we can't really tell, 
        // so let's just assume we can eventually decompress.

        if( m_delayedInitialization )
          return true;

        return ( m_decompressor != null );
      }
    }

    #endregion

    #region CanSeek Property

    public override bool CanSeek
    {
      get
      {
        CheckIfDisposed();
        return false;
      }
    }

    #endregion

    #region CanWrite Property

    public override bool CanWrite
    {
      get
      {
        CheckIfDisposed();

        if( m_noCompression )
          return m_stream.CanWrite;

        if( !m_stream.CanWrite )
          return false;

        // if delayed initialization, we can't really tell, 
        // so let's just assume we can eventually compress.

        if( m_delayedInitialization )
          return true;

        return ( m_compressor != null );
      }
    }

    #endregion

    #region InnerStream Property

    public Stream InnerStream
    {
      get
      {
        return m_stream;
      }
    }

    #endregion

    #region Length Property

    public override long Length
    {
      get
      {
        throw new NotSupportedException( "A CompressedStream object is not seekable." );
      }
    }

    #endregion

    #region Position Property

    public override long Position
    {
      get
      {
        throw new NotSupportedException( "A CompressedStream object is not seekable." );
      }
      set
      {
        throw new NotSupportedException( "A CompressedStream object is not seekable." );
      }
    }

    #endregion

    #region Transient Property

    /// <summary>
    /// When true, Dispose leaves the inner stream open, and GetRemainingStream may be called.
    /// </summary>
    public bool Transient
    {
      get
      {
        CheckIfDisposed();
        return m_transient;
      }

      set
      {
        CheckIfDisposed();
        m_transient = value;
      }
    }

    #endregion

    #endregion

    #region Public Methods

    /// <summary>
    /// A zero-length Write lets the compressor emit buffered output. It passes m_endOfData, which
    /// Dispose sets beforehand, so only the final flush ends the compressed format.
    /// </summary>
    public override void Flush()
    {
      CheckIfDisposed();

      if( !m_noCompression )
      {
        if( m_dataWritten )
          if( CanWrite )
            Write( new byte[ 0 ], 0, 0 );
      }

      m_stream.Flush();

      return;
    }

    #region Seek Method
    public override long Seek( long offset, SeekOrigin origin )
    {
      // although downstream streams may support seek operations, the compressed stream can't.
      throw new NotSupportedException( "A CompressedStream object is not seekable." );
    }
    #endregion

    #region SetLength Method
    public override void SetLength( long value )
    {
      // although downstream streams may support seek operations, the compressed stream can't.
      throw new NotSupportedException( "A CompressedStream object is not seekable." );
    }
    #endregion

    #region Read Method

    /// <summary>
    /// Returns fewer than count bytes only once the end of data is reached, and 0 after the
    /// buffered output is drained. Decompressed output not yet copied is kept for the next call.
    /// </summary>
    public override int Read( byte[] buffer, int offset, int count )
    {
      CheckIfDisposed();

      if( m_noCompression )
        return m_stream.Read( buffer, offset, count );

      if( !CanRead )
        throw new NotSupportedException( "This CompressedStream object does not support reading or decompressing." );

      if( buffer == null )
        throw new ArgumentNullException( "buffer", "The buffer parameter cannot be null." );

      if( offset < 0 )
        Xceed.Utils.Exceptions.ThrowException.ThrowArgumentOutOfRangeException( "offset", offset, "The offset parameter cannot be less than zero." );

      if( count < 0 )
        Xceed.Utils.Exceptions.ThrowException.ThrowArgumentOutOfRangeException( "count", count, "The count parameter cannot be less than zero." );

      if( count > ( buffer.Length - offset ) )
        Xceed.Utils.Exceptions.ThrowException.ThrowArgumentOutOfRangeException( "count", count, "The count parameter exceeds the buffer's remaining length after offset." );

      try
      {
        if( m_decompressor == null )
        {
          switch( m_compressionMethod )
          {
            case CompressionMethod.Deflated:
              m_decompressor = new ManagedDeflateDecompressor( m_useZlibHeaders, m_enforceFormatIntegrity );
              break;

            case CompressionMethod.Deflated64:
              m_decompressor = new ManagedDeflate64Decompressor( m_useZlibHeaders, m_enforceFormatIntegrity );
              break;

            case CompressionMethod.BZip2:
              m_decompressor = new ManagedBZip2Decompressor();
              break;

            case CompressionMethod.BWT:
              m_decompressor = new ManagedBZip2Decompressor( '\u0001' );
              break;

            // The assembly is cached in a static field shared by all instances. A null result
            // leaves the field null, so the next engine creation searches again.
            case CompressionMethod.PPMd:
              if( m_ppmdAssembly == null )
                m_ppmdAssembly = LoadAssemblyByDisplayName( "Xceed.Compression.PPMd" );

              m_decompressor = new ManagedPPMdDecompressor( m_ppmdAssembly );
              break;

            case CompressionMethod.LZMA:
              m_decompressor = new ManagedLZMADecompressor();
              break;

            default:
              throw new CompressionInternalException( "Unknown CompressionMethod value" );
          }
        }

        int bytesDecompressed = 0;

        while( true )
        {
          // if there is decompressed data, work with the buffered bytes

          if( m_decompressedCount > 0 )
          {
            // copy bytes from the decompressed buffer to the destination buffer,
            // as much as is requested up to the number of decompressed bytes available.

            int copyCount = ( count > m_decompressedCount ) ? m_decompressedCount : count;

            if( copyCount > 0 )
            {
              Buffer.BlockCopy( m_decompressed, m_decompressedOffset, buffer, offset, copyCount );

              m_decompressedOffset += copyCount;
              m_decompressedCount -= copyCount;

              offset += copyCount;
              count -= copyCount;
              bytesDecompressed += copyCount;

              // we've consumed all the decompressed bytes, set the buffer back to null
              if( m_decompressedCount == 0 )
              {
                m_decompressed = null;
                m_decompressedOffset = 0;
              }
            }
          }

          else if( m_decompressedCount == 0 )
          {
            m_decompressed = null;
          }

          // exit if we read the requested number of bytes, or if the end of file has been reached.

          if( count == 0 || m_endOfData )
            break;

          // get more compressed bytes, only when the current buffer has been consumed
          if( m_compressedCount == 0 )
          {
            m_compressedOffset = 0;
            // m_compressedReadCount keeps this block's size for the remaining-offset arithmetic. A
            // zero-byte read marks end of data, but the decompressor is still called below with
            // zero bytes and the flag set.
            m_compressedReadCount = m_compressedCount = m_stream.Read( m_compressed, 0, m_compressed.Length );
            m_endOfData = ( m_compressedCount == 0 );
          }

          // decompress some more ... 
          int bytesToProcess = ( m_compressedCount > 1024 ) ? 1024 : m_compressedCount;

          int bytesLeft = 0;

          // The decompressor may set m_endOfData itself when the compressed data ends. bytesLeft
          // is the part of this slice it did not consume.
          m_decompressedCount = m_decompressor.Decompress( m_compressed, m_compressedOffset, bytesToProcess, ref m_endOfData, out m_decompressed, out bytesLeft );

          // If we are detect the end of the compressed stream, save the 
          // offset for the first unconsumed byte for future use.
          if( m_endOfData )
          {
            // Example: a 32768-byte block, a slice at 2048, 1024 processed and 100 left gives 2048
            // + 1024 - 100 - 32768 = -29796. That is the distance back from the inner stream's
            // position to the first unconsumed byte.
            m_remainingOffset = m_compressedOffset + bytesToProcess - bytesLeft;
            m_remainingOffset -= m_compressedReadCount;
          }

          // stash the remaining bytes in a byte array
          if( bytesLeft > 0 || ( m_endOfData && m_compressedCount > bytesToProcess ) )
          {
            // The unconsumed tail of the current slice, plus the rest of the block once the end
            // of data is met, is kept, and it replaces any earlier copy.
            int keepCount = bytesLeft + ( m_endOfData ? m_compressedCount - bytesToProcess : 0 );
            m_remainingBytes = new byte[ keepCount ];
            Buffer.BlockCopy( m_compressed, m_compressedOffset + bytesToProcess - bytesLeft, m_remainingBytes, 0, keepCount );
          }

          // The whole slice counts as consumed even when bytes were left; those bytes survive only
          // in m_remainingBytes.
          m_compressedOffset += bytesToProcess;
          m_compressedCount -= bytesToProcess;
        }

        return bytesDecompressed;
      }
      catch( IOException )
      {
        // decompressed stream has been closed or
        // other problems with reading downstream.
        // rethrow exception ...
        throw;
      }
      catch( Exception ex )
      {
        // If the exception is one the Invariant data validation methods from 
        // ThrowHelper, then ignore it and let it propagate normally.
        if( Xceed.Utils.Exceptions.ExceptionFilter.IsPublicException( ex ) )
          throw;

        // otherwise, wrap it in an InternalException of some sort.
        throw new CompressionInternalException( ex );
      }
    }

    #endregion

    #region Write Method

    /// <summary>
    /// Zero-length writes before any data do nothing. A stream that never receives data writes
    /// nothing to the inner stream, even on Dispose.
    /// </summary>
    public override void Write( byte[] buffer, int offset, int count )
    {
      CheckIfDisposed();

      if( m_noCompression )
      {
        m_stream.Write( buffer, offset, count );

        return;
      }

      if( !CanWrite )
        throw new NotSupportedException( "This CompressedStream object does not support writing or compressing." );

      if( buffer == null )
        throw new ArgumentNullException( "buffer", "The buffer parameter cannot be null." );

      if( offset < 0 )
        Xceed.Utils.Exceptions.ThrowException.ThrowArgumentOutOfRangeException( "offset", offset, "The offset parameter cannot be less than zero." );

      if( count < 0 )
        Xceed.Utils.Exceptions.ThrowException.ThrowArgumentOutOfRangeException( "count", count, "The count parameter cannot be less than zero." );

      if( count > ( buffer.Length - offset ) )
        Xceed.Utils.Exceptions.ThrowException.ThrowArgumentOutOfRangeException( "count", count, "The count parameter exceeds the buffer's remaining length after offset." );

      try
      {
        if( !m_dataWritten )
          m_dataWritten = ( count > 0 );

        if( m_dataWritten )
        {
          if( m_compressor == null )
          {
            switch( m_compressionMethod )
            {
              case CompressionMethod.Deflated:
                m_compressor = new ManagedDeflateCompressor( (int)m_compressionLevel, m_useZlibHeaders );
                break;

              case CompressionMethod.Deflated64:
                m_compressor = new ManagedDeflate64Compressor( (int)m_compressionLevel, m_useZlibHeaders );
                break;

              case CompressionMethod.BZip2:
                m_compressor = new ManagedBZip2Compressor( (int)m_compressionLevel );
                break;

              case CompressionMethod.BWT:
                m_compressor = new ManagedBZip2Compressor( (int)m_compressionLevel, '\u0001' );
                break;

              case CompressionMethod.PPMd:
                if( m_ppmdAssembly == null )
                  m_ppmdAssembly = LoadAssemblyByDisplayName( "Xceed.Compression.PPMd" );

                m_compressor = new ManagedPPMdCompressor( m_ppmdAssembly );
                break;

              case CompressionMethod.LZMA:
                m_compressor = new ManagedLZMACompressor( m_compressionLevel );
                break;

              default:
                throw new CompressionInternalException( "Unknown CompressionMethod value" );
            }
          }

          byte[] compressedBuffer = null;
          int compressedCount = m_compressor.Compress( buffer, offset, count, m_endOfData, out compressedBuffer );

          if( compressedCount > 0 )
            m_stream.Write( compressedBuffer, 0, compressedCount );
        }
      }
      catch( IOException )
      {
        // compressed stream closed ...
        // rethrow exception ...
        throw;
      }
      catch( NotSupportedException notSupportedEx )
      {
        // this exception is ambiguous to use in the stream, so we'll change it to be clear.
        throw new NotSupportedException( "This CompressedStream object does not support writing or compressing.", notSupportedEx );
      }
      catch( Exception ex )
      {
        // If the exception is one the Invariant data validation methods from 
        // ThrowHelper, then ignore it and let it propagate normally.
        if( Xceed.Utils.Exceptions.ExceptionFilter.IsPublicException( ex ) )
          throw;

        // otherwise, wrap it in an InternalException of some sort.
        throw new CompressionInternalException( ex );
      }
    }

    #endregion

    #endregion

    #region Private Methods

    /// <summary>
    /// Finalization passes false, so nothing is flushed or closed. Compressed output is finished
    /// only by Dispose or Close.
    /// </summary>
    ~CompressedStream()
    {
      Dispose( false );
    }

    private CompressedStream()
    {
    }

    /// <summary>
    /// The compressor is finished before the inner stream is closed, because the final output is
    /// written to it.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      // protect against multiple calls to Dispose and finalize
      if( !m_disposed )
      {
        if( disposing )
        {
          try
          {
            // check if there is stuff left over in the compressedwriter.

            if( m_dataWritten )
            {
              // Set before Flush so that its zero-length Write tells the compressor the data is
              // complete.
              m_endOfData = true;
              Flush();
            }
          }
          catch( NotSupportedException )
          {
          }
          catch( Exception ex )
          {
            // If the exception is one the Invariant data validation methods from 
            // ThrowHelper, then ignore it and let it propagate normally.
            if( disposing )
            {
              if( Xceed.Utils.Exceptions.ExceptionFilter.IsPublicException( ex ) )
                throw;

              // otherwise, wrap it in an InternalException of some sort.
              throw new CompressionInternalException( ex );
            }
          }

          // only close underlying stream when Transient is not set.
          // if transient is set, we're expecting the caller to close it instead.
          if( !m_transient )
            m_stream.Close();

          // force the compressor and decompressor to destroy to free up unmanaged memory ASAP.
          IDisposable disp;

          disp = m_compressor as IDisposable;
          if( disp != null )
            disp.Dispose();

          disp = m_decompressor as IDisposable;
          if( disp != null )
            disp.Dispose();

          m_compressor = null;
          m_decompressor = null;
        }

        // Also runs on finalization, so the reference is dropped there without closing the inner
        // stream.
        m_stream = null;

        m_disposed = true;
      }
    }

    private void CheckIfDisposed()
    {
      if( m_disposed )
        throw new ObjectDisposedException( "CompressedStream", "Cannot access a stream once it has been closed." );
    }
    #endregion

    #region Transient Data Accessors
    /// <summary>
    /// Joins the unconsumed bytes with the rest of the inner stream. It requires Transient, so the
    /// inner stream is still open, and the end of data. A second call fails because the bytes are
    /// cleared.
    /// </summary>
    public Stream GetRemainingStream()
    {
      CheckIfDisposed();

      if( !Transient )
        throw new InvalidOperationException( "An attempt was made to access the remaining data while the CompressedStream is not transient." );

      if( !m_endOfData )
        throw new InvalidOperationException( "An attempt was made to access the remaining stream before the end of the CompressedStream was reached." );

      if( m_remainingBytes == null )
        throw new NotSupportedException( "GetRemainingStream can only be called once." );

      Stream remaining = new Xceed.Utils.Streams.CombinedStream( m_remainingBytes, m_stream );

      m_remainingBytes = null;

      return remaining;
    }
    #endregion

    /// <summary>
    /// Takes the first loaded assembly whose simple name contains the given text, then tries
    /// AppDomain.Load and Assembly.Load. Failures are swallowed, so the result is null when none
    /// succeeds.
    /// </summary>
    internal static Assembly LoadAssemblyByDisplayName( string assemblyDisplayName )
    {
      Assembly assembly = null;

      foreach( Assembly asb in AppDomain.CurrentDomain.GetAssemblies() )
      {
        if( asb.GetName().Name.Contains( assemblyDisplayName ) )
        {
          assembly = asb;
          break;
        }
      }

      // Otherwise, try to load the assembly from AppDomain.Load(string). This will work if it is
      // in the same directory/execution context, or otherwise available to the probing rules.
      if( assembly == null )
      {
        try
        {
          assembly = AppDomain.CurrentDomain.Load( assemblyDisplayName );
        }
        catch( Exception )
        {
          // Swallow the exception and try Assembly.Load(string)
        }
      }

      if( assembly == null )
      {
        try
        {
          // Then, try to load the assembly from Assembly.Load(string).
          assembly = Assembly.Load( assemblyDisplayName );
        }
        catch( Exception )
        {
          // Swallow the exception and return null
        }
      }

      return assembly;
    }
  }
}
