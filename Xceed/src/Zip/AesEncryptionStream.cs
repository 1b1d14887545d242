/*
 * Wraps a stream so that bytes written to it are encrypted with AES in counter mode, or bytes read
 * from it are decrypted, using keys derived from a password and a salt. When writing, the random
 * salt and a two-byte password verifier wait in m_header and go to the inner stream just before
 * the first non-empty Write. Each written block is encrypted, then fed to an HMAC-SHA1, and
 * Dispose appends the first 10 bytes of that hash. When reading, the constructor consumes the salt
 * and verifier and checks the verifier; Dispose compares the computed hash with the 10 trailing
 * bytes held by a HeaderFooterStream and then closes the inner stream.
 */
using System;
using System.Security.Cryptography;
using System.IO;
using Xceed.Utils.Encryption;
using Xceed.Utils.Exceptions;
using Xceed.Utils.Streams;

namespace Xceed.Zip
{
  /// <summary>
  /// The writing flag given at construction fixes the mode for the object's lifetime: CanRead,
  /// CanWrite and Flush all test only whether m_footerStream was created.
  /// </summary>
  internal class AesEncryptionStream : Stream
  {
    /// <summary>
    /// SHA-1 hashes are 20 bytes long, so only the first 10 bytes of the HMAC are stored after the
    /// data and compared on reading.
    /// </summary>
    public const int AuthenticationCodeLength = 0xA;

    /// <summary>
    /// Turns authentication on: the code is written when writing and checked when reading.
    /// </summary>
    public AesEncryptionStream( Stream innerStream, string password, int strength, bool writing )
      : this( innerStream, password, strength, writing, true )
    {
    }

    /// <summary>
    /// In reading mode this constructor consumes the salt and verifier from innerStream right away,
    /// so innerStream must be positioned at the first byte of the encrypted entry. With
    /// computeAuthenticationCode false, no HMAC is created and no footer bytes are held back.
    /// </summary>
    public AesEncryptionStream( Stream innerStream, string password,
      int strength, bool writing, bool computeAuthenticationCode )
    {
      if( innerStream == null )
        throw new ArgumentException( "innerStream" );
      if( writing && !innerStream.CanWrite )
        throw new ArgumentException( "The inner stream must be writable.", "innerStream" );
      if( !writing && !innerStream.CanRead )
        throw new ArgumentException( "The inner stream must be readable.", "innerStream" );
      if( password == null )
        throw new ArgumentNullException( "password" );
      if( password.Length == 0 )
        throw new ArgumentException( "The password cannot be empty.", "password" );

      // Any other strength throws before a field is set or a byte is read.
      switch( strength )
      {
        case 128:
        case 192:
        case 256:
          m_innerStream = innerStream;

          // The size of the salt is equal to the strength of the key, in bits, divided by 16.
          // So for example if the strength is 256 bits, then the salt is 16 bytes long.
          byte[] salt = new byte[ strength / 16 ];

          if( writing )
          {
            // Generate the salt.
            RNGCryptoServiceProvider random = new RNGCryptoServiceProvider();
            random.GetBytes( salt );

            // Add the salt to a header that can later be written.
            m_header = new MemoryStream();
            m_header.Write( salt, 0, salt.Length );
          }
          else
          {
            // Read the salt from the stream.
            int totalBytesRead = 0;
            // Read may return fewer bytes than asked for, so the loop runs until the whole salt is
            // in. A zero return means the stream ended inside the header.
            while( totalBytesRead < salt.Length )
            {
              int bytesRead = innerStream.Read(
                salt, totalBytesRead, salt.Length - totalBytesRead );

              if( bytesRead == 0 )
                throw new IOException( "Unexpected end of stream while reading encrypted stream." );

              totalBytesRead += bytesRead;
            }
          }

          // Get keys. The length of the keys is equal to the strength of the key in bytes. 
          DeriveBytesRfc2898 keyDeriver = new DeriveBytesRfc2898( password, salt );

          // Both modes make these GetBytes calls in the same order and with the same lengths, so a
          // matching password and salt yield the same keys and verifier. For strength 192: a
          // 12-byte salt, two 24-byte keys and a 2-byte verifier.
          int keyLength = strength / 8;
          byte[] encryptionKey = keyDeriver.GetBytes( keyLength );
          byte[] authenticationKey = keyDeriver.GetBytes( keyLength );

          // Get the two-byte password verifier.
          byte[] passwordVerifier = keyDeriver.GetBytes( 2 );

          if( writing )
          {
            // Add the password verifier to the header.
            m_header.Write( passwordVerifier, 0, passwordVerifier.Length );
          }
          else
          {
            // Read the password verifier from the stream.
            byte[] passwordVerifier2 = new byte[ 2 ];

            // Reads up to two bytes; a short first read is followed by one more single-byte read.
            int bytesRead = innerStream.Read( passwordVerifier2, 0, 2 );

            if( bytesRead == 1 )
              bytesRead = innerStream.Read( passwordVerifier2, 1, 1 );

            if( bytesRead == 0 )
              throw new IOException( "Unexpected end of stream while reading encrypted stream." );

            // A differing verifier rejects the password before any data is decrypted. The HMAC
            // check in Dispose is what covers the data itself.
            if( passwordVerifier[ 0 ] != passwordVerifier2[ 0 ] ||
              passwordVerifier[ 1 ] != passwordVerifier2[ 1 ] )
            {
              throw new InvalidDecryptionPasswordException( "The provided password does not match the verifier key." );
            }
          }

          // Instantiate the Rijndael module,
          m_rijndael = new RijndaelCtrMode( encryptionKey, 0x10 );

          if( !writing )
          {
            // With authentication on, the last 10 bytes of the inner stream are reserved as the
            // stored code, so Read never hands them out as data.
            m_footerStream = new HeaderFooterStream( m_innerStream );
            if( computeAuthenticationCode )
              m_footerStream.ReservedFooter = AuthenticationCodeLength;
          }

          // Without authentication m_hmacSha1 stays null, and every use of it in Read, Write and
          // Dispose is guarded by m_computeAuthenticationCode.
          if( computeAuthenticationCode )
            m_hmacSha1 = new HMACSHA1( authenticationKey );

          m_computeAuthenticationCode = computeAuthenticationCode;
          m_authenticationKey = authenticationKey;

          break;

        default:
          throw new ArgumentException( "The strength must be 128, 192 or 256.", "strength" );
      }
    }

    public Stream InnerStream
    {
      get
      {
        return m_innerStream;
      }
    }

    /// <summary>
    /// Returns the derived key array itself rather than a copy.
    /// </summary>
    public byte[] AuthenticationKey
    {
      get
      {
        return m_authenticationKey;
      }
    }

    #region Stream Support

    public override bool CanRead
    {
      get
      {
        return ( m_footerStream != null );
      }
    }

    public override bool CanSeek
    {
      get
      {
        return false;
      }
    }

    public override bool CanWrite
    {
      get
      {
        return ( m_footerStream == null );
      }
    }

    public override long Length
    {
      get
      {
        throw new NotSupportedException( "Cannot return the length of an AesEncryptionStream." );
      }
    }

    public override long Position
    {
      get
      {
        throw new NotSupportedException( "Cannot return the position of an AesEncryptionStream." );
      }
      set
      {
        throw new NotSupportedException( "Cannot seek in an AesEncryptionStream." );
      }
    }

    /// <summary>
    /// Flushes the inner stream when writing and the footer stream when reading.
    /// </summary>
    public override void Flush()
    {
      if( m_footerStream == null )
      {
        m_innerStream.Flush();
      }
      else
      {
        m_footerStream.Flush();
      }
    }

    /// <summary>
    /// With authentication, data comes through the footer stream. The HMAC is fed the ciphertext
    /// first and the bytes are then decrypted in place, matching the writer, which hashes after
    /// encrypting. Counter mode applies the same transform in both directions, so Encrypt is what
    /// decrypts here.
    /// </summary>
    public override int Read( byte[] buffer, int offset, int count )
    {
      int bytesRead;
      if( m_computeAuthenticationCode )
      {
        if( m_footerStream == null )
          throw new NotSupportedException( "Cannot read from this stream. It is open for writing." );

        bytesRead = m_footerStream.Read( buffer, offset, count );
      }
      else
      {
        // Without authentication, reads go straight to the inner stream.
        bytesRead = m_innerStream.Read( buffer, offset, count );
      }

      if( bytesRead > 0 )
      {
        if( m_computeAuthenticationCode )
          m_hmacSha1.TransformBlock( buffer, offset, bytesRead, buffer, offset );

        m_rijndael.Encrypt( buffer, offset, bytesRead );
      }

      return bytesRead;
    }

    public override long Seek( long offset, SeekOrigin origin )
    {
      throw new NotSupportedException( "Cannot seek in an AesEncryptionStream." );
    }

    public override void SetLength( long value )
    {
      throw new NotSupportedException( "Cannot set the length of an AesEncryptionStream." );
    }

    public override void Write( byte[] buffer, int offset, int count )
    {
      // A reader without authentication passes this check and writes anyway.
      if( m_computeAuthenticationCode && m_footerStream != null )
        throw new NotSupportedException( "Cannot write in this stream. It is open for reading." );

      if( buffer == null )
        throw new ArgumentNullException( "buffer" );
      if( offset < 0 )
        ThrowException.ThrowArgumentOutOfRangeException( "offset", offset, "The offset cannot be less than zero." );
      if( count < 0 )
        ThrowException.ThrowArgumentOutOfRangeException( "count", count, "The count cannot be less than zero." );
      if( count > buffer.Length - offset )
        ThrowException.ThrowArgumentOutOfRangeException( "count", count, "The count exceeds the buffer's remaining length after offset." );

      if( count > 0 )
      {
        // Write the header, if we have one.
        if( m_header != null )
        {
          m_header.Close();
          byte[] headerBytes = m_header.ToArray();
          m_innerStream.Write( headerBytes, 0, headerBytes.Length );
          m_header = null;
        }

        // Encrypts a copy, so the caller's buffer keeps its contents.
        byte[] encryptedBuffer = new byte[ count ];
        Buffer.BlockCopy( buffer, offset, encryptedBuffer, 0, count );
        buffer = encryptedBuffer;
        offset = 0;
        // Encrypts before hashing, so the HMAC covers the ciphertext, in the same order Read uses.
        m_rijndael.Encrypt( buffer, offset, count );

        if( m_computeAuthenticationCode )
          m_hmacSha1.TransformBlock( buffer, offset, count, buffer, offset );
      }

      // Write the encrypted bytes to the inner stream.
      m_innerStream.Write( buffer, offset, count );
    }
    #endregion

    #region Dispose Pattern Implementation

    private bool m_disposed = false;
    private Stream m_innerStream;
    private HeaderFooterStream m_footerStream;
    private RijndaelCtrMode m_rijndael;
    private HMACSHA1 m_hmacSha1;
    private bool m_computeAuthenticationCode;
    private byte[] m_authenticationKey;
    private MemoryStream m_header;

    ~AesEncryptionStream()
    {
      this.Dispose( false );
    }

    /// <summary>
    /// With disposing true, the authentication step finishes before the inner stream is closed: a
    /// writer appends the code, and a reader verifies it and throws on a mismatch. The finalizer
    /// path only clears references.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( !m_disposed )
      {
        if( disposing )
        {
          if( m_computeAuthenticationCode )
          {
            if( m_footerStream == null )
            {
              // If the header is still pending, no data was written, so neither the header nor a
              // code goes out.
              if( m_header == null )
              {
                // The hash is produced after the actual data.
                m_hmacSha1.TransformFinalBlock( new byte[ 0 ], 0, 0 );
                byte[] authenticationValue = m_hmacSha1.Hash;

                if( authenticationValue.Length < AesEncryptionStream.AuthenticationCodeLength )
                  throw new Xceed.FileSystem.FileSystemInternalException( "Unexpected HMACSHA1 authentication value length." );

                // Example with strength 256 and N data bytes: the entry totals 16 salt + 2
                // verifier + N + 10 code bytes.
                m_innerStream.Write( authenticationValue, 0, AesEncryptionStream.AuthenticationCodeLength );
              }
            }
            else
            {
              // Get the authentication code that is at the end of the stream.
              byte[] storedAuthenticationCode = new byte[ m_footerStream.ReservedFooter ];
              m_footerStream.GetFooter( storedAuthenticationCode, 0 );

              // Compare this code with the calculated code after ending the stream.
              m_hmacSha1.TransformFinalBlock( new byte[ 0 ], 0, 0 );
              byte[] calculatedAuthenticationCode = m_hmacSha1.Hash;

              if( calculatedAuthenticationCode.Length < storedAuthenticationCode.Length )
                throw new Xceed.FileSystem.FileSystemInternalException( "Unexpected HMACSHA1 authentication value length." );

              // Compares only the stored length, which is 10 bytes when ReservedFooter was set in
              // the constructor.
              for( int i = 0; i < storedAuthenticationCode.Length; i++ )
              {
                if( calculatedAuthenticationCode[ i ] != storedAuthenticationCode[ i ] )
                  throw new ZipIOException( "The calculated authentication value does not match the reported value." );
              }
            }

            m_hmacSha1.Clear();
          }

          // The inner stream is closed in both modes, so this object owns it.
          Stream stream = m_innerStream;
          stream.Close();

          if( m_rijndael != null )
            m_rijndael.Dispose();
        }

        // Objects are cleaned up here.
        m_innerStream = null;
        m_rijndael = null;
        m_hmacSha1 = null;

        m_disposed = true;
      }
    }

    private void CheckIfDisposed()
    {
      if( m_disposed )
        throw new ObjectDisposedException( "ChecksumStream", "Cannot access a stream once it has been closed." );
    }

    #endregion
  }
}
