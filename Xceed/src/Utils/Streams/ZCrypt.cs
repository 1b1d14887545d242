/*
 * Implements the traditional zip stream cipher: three 32-bit keys seeded from the password and
 * advanced by every plaintext byte, plus a 12-byte encryption header. The reading constructor
 * pulls the header from a stream, decrypts it and checks its last byte against the user seed. The
 * writing constructor builds a random header, encrypts it and hands it back through an out
 * parameter. Both leave the keys advanced past the header, so the next Crypt or Decrypt call
 * continues the same keystream. Because each byte's key update depends on the plaintext before it,
 * data must pass through in stream order, each byte exactly once.
 */
using System.IO;
using System.Text;
using System.Security.Cryptography;

using Xceed.Utils.Exceptions;

namespace Xceed.Utils.Streams
{
    internal class ZCrypt
    {
        #region Constructors

        /// <summary>
        /// Reads HeaderLength bytes from the stream at construction, so the stream must be
        /// positioned at the header; a mismatch throws ZCryptException.
        /// </summary>
        public ZCrypt( Stream stream, string password, long userSeed )
        {
            m_zcrypt.Password = password;
            m_zcrypt.UserSeed = userSeed;
            m_zcrypt.Header = new byte[ ZCrypt.HeaderLength ];

            this.ReadHeader( stream );
        }

        /// <summary>
        /// The out array is the same instance held in m_zcrypt.Header and already contains the
        /// encrypted header bytes.
        /// </summary>
        public ZCrypt( string password, long userSeed, out byte[] header )
        {
            m_zcrypt.Password = password;
            m_zcrypt.UserSeed = userSeed;
            m_zcrypt.Header = new byte[ ZCrypt.HeaderLength ];

            this.WriteHeader();
            header = m_zcrypt.Header;
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Encrypts in place. The keystream byte is taken before the keys absorb the plaintext
        /// byte, which is the same order Decrypt uses, so both sides stay in step. If offset plus
        /// count overflows int, the checked addition throws OverflowException.
        /// </summary>
        public void Crypt( byte[] buffer, int offset, int count )
        {
            int lastIndex = checked( count + offset ) ;

            for( int index = offset ; index < lastIndex; ++index )
            {
                //decrypt
                byte temp = this.DecryptByte();
                //then update the keys using the plain text
                this.UpdateKeys( buffer[ index ] );
                //encrypt
                buffer[ index ] = checked( ( byte )( temp ^ buffer[ index ] ) );
            }
        }

        /// <summary>
        /// Decrypts in place: XOR first recovers the plaintext, and that plaintext, not the
        /// ciphertext, then updates the keys.
        /// </summary>
        public void Decrypt( byte[] buffer, int offset, int count )
        {
            int lastIndex = checked( count + offset ) ; 

            for( int index = offset ; index < lastIndex; ++index )
            {
                //decrypt
                buffer[ index ] = checked( ( byte )( buffer[ index ] ^ this.DecryptByte() ) );
                //update the keys using the plaintext.
                this.UpdateKeys( buffer[ index ] );
            }
        }
        #endregion

        #region Private methods
        private void ReadHeader( Stream stream )
        {
            //read the Header
            int pos = 0;
            int length = ZCrypt.HeaderLength; //12
            int read;
            // Stops once 12 bytes are in or Read returns 0; on a short stream the remaining header
            // bytes keep their initial zero.
            do
            {
                read = stream.Read( m_zcrypt.Header, pos, length );
                pos = checked( pos + read );
                length = checked( length - read );
            } while( ( read > 0 ) && ( length > 0 ) );
            //re-init the encrypt keys
            this.InitializeKeys();
            //decrypt the header
            this.Decrypt( m_zcrypt.Header, 0, ZCrypt.HeaderLength );

            // Only byte 11, bits 8 to 15 of UserSeed, is checked; for example, seed 0x1234 expects
            // 0x12 after decryption.
            if( m_zcrypt.Header[ ZCrypt.HeaderLength - 1 ] != ( ( m_zcrypt.UserSeed >> 8 ) & 0xFF ) )
            {
                throw new ZCryptException( "Invalid decryption Password" );
            }
        }

        /// <summary>
        /// The header is filled before the keys are reset, and encrypting it advances the keys past
        /// all 12 header bytes.
        /// </summary>
        private void WriteHeader()
        {
            this.RandomizeHeader();

            this.InitializeKeys();
            this.Crypt( m_zcrypt.Header, 0, ZCrypt.HeaderLength );
        }

        /// <summary>
        /// Only the low 16 bits of Keys[2] are used, with bit 1 forced on. Example: 0x0102 gives
        /// 258 * 259 = 66822 = 0x10506, shifted to 0x105 and masked to 0x05. The product can wrap
        /// int, but bits 8 to 15 survive the wrap, so the result is still right.
        /// </summary>
        private byte DecryptByte()
        {
            ushort temp = (ushort)(m_zcrypt.Keys[2] | 2);
            return (byte)(( ( ( unchecked( temp * ( temp ^ 1 ) ) ) >> 8) ) & 0xFF);
        }

        private void RandomizeHeader()
        {
            byte[] randomBytes = new byte[ 10 ];

            // Uses a cryptographic generator for the 10 random bytes; the generator is disposed
            // right after use.
            using( RandomNumberGenerator random = RandomNumberGenerator.Create() )
            {
                random.GetBytes( randomBytes );
            }

            // Use up the first 10 bytes
            for( int i = 0; i < 10; ++i )
            {
                m_zcrypt.Header[ i ] = randomBytes[ i ];
            }

            // Split the userSeed into the last two bytes
            m_zcrypt.Header[ 10 ] = unchecked( ( byte )( m_zcrypt.UserSeed & 0xFF ) );
            m_zcrypt.Header[ 11 ] = unchecked( ( byte )( ( m_zcrypt.UserSeed >> 8 ) & 0xFF ) );
        }

        /// <summary>
        /// Resets the three keys to fixed starting values on every call, then feeds in each
        /// password byte. Encoding.ASCII replaces non-ASCII characters with '?', so such passwords
        /// differ only in their ASCII characters.
        /// </summary>
        private void InitializeKeys()
        {
            Encoding ascii = Encoding.ASCII;
            byte[] passwordBytes = ascii.GetBytes( m_zcrypt.Password );

            m_zcrypt.Keys = new uint[3];
            m_zcrypt.Keys[ 0 ] = 0x12345678;
            m_zcrypt.Keys[ 1 ] = 0x23456789;
            m_zcrypt.Keys[ 2 ] = 0x34567890;

            // Indexes the table with the low four bits of the freshly set Keys[1]; a zero entry
            // aborts with ZCryptException before the password is used.
            if( m_zcryptFast[ m_zcrypt.Keys[ 1 ] % 16 ] == 0 )
            {
                throw new ZCryptException( "Cannot initialize random encryption header" );
            }

            for( int i = 0; i < passwordBytes.Length; ++i )
            {
                this.UpdateKeys( passwordBytes[ i ] );
            }
        }

        /// <summary>
        /// Keys[0] absorbs the byte via ChecksumStream.UniqueCrc32. Keys[1] adds the low byte of
        /// Keys[0], then takes a multiply-plus-one step that wraps modulo 2^32. Keys[2] absorbs the
        /// top byte of Keys[1], a value from 0 to 255.
        /// </summary>
        private void UpdateKeys( byte b )
        {
            m_zcrypt.Keys[ 0 ] = Xceed.Utils.Streams.ChecksumStream.UniqueCrc32( m_zcrypt.Keys[ 0 ], b );
            m_zcrypt.Keys[ 1 ] += ( m_zcrypt.Keys[ 0 ] & 0xFF );
            m_zcrypt.Keys[ 1 ] = unchecked( ( m_zcrypt.Keys[ 1 ] * 0x8088405 ) + 1 );
            m_zcrypt.Keys[ 2 ] = ChecksumStream.UniqueCrc32( m_zcrypt.Keys[ 2 ], m_zcrypt.Keys[ 1 ] >> 24 );
        }

        #endregion

        private static byte[] m_zcryptFast = new byte[]
        { 
            0xC9, 0xF7, 0x18, 0x8F, 0x8A, 0x1E, 0x5D, 0x2A, 0xF6, 0x0C, 0x69, 0x19, 0x3E, 0x0B, 0x2F, 0xDB, 
            0xDA, 0x8F, 0x2A, 0xF8, 0x8D, 0x1D, 0x6A, 0x29, 0xE1, 0x0B, 0x60, 0x20, 0x47, 0x4E, 0x2A, 0xE7, 
            0xE6, 0xFA, 0x5F, 0xE6, 0xBC, 0x1B, 0x5C, 0x2C, 0xE0, 0x0C, 0x69, 0x23, 0x3E, 0x35, 0x2B, 0x9F, 
            0xED, 0xCC, 0x2D, 0xFB, 0xFF, 0x1E, 0x5D, 0x5E, 0xEB, 0x37, 0x5C, 0x5E, 0x76, 0x0B, 0x19, 0xD8, 
            0xD9, 0x8F, 0x15, 0xF4, 0x8F, 0x6F, 0x65, 0x1D, 0xE0, 0x08, 0x6E, 0x2E, 0x7D, 0x0B, 0x19, 0xA1, 
            0x9D, 0xD4, 0x2B, 0x8F, 0x84, 0x1A, 0x1B, 0x7B, 0xEE, 0x3F, 0x70, 0x2C, 0x45, 0x37, 0x26, 0xEB, 
            0x9D, 0xB7, 0x1A, 0xB4, 0xFF, 0x5D, 0x2B, 0x6E, 0xAC, 0x4F, 0x24, 0x5E, 0x76, 0x0B, 0x19, 0xD8, 
            0xD9, 0x8F, 0x0A, 0xFE, 0xB9, 0x1B, 0x72, 0x1D, 0xED, 0x08, 0x1B, 0x05, 0x40, 0x0B, 0x60
        };

        #region Private Structures

        /// <summary>
        /// A value type, stored directly in the m_zcrypt field and changed in place; copying it
        /// into a local first would lose the key updates.
        /// </summary>
        private struct zcryptStructure
        {
            #region Public Fields

            public uint[] Keys;
            public byte[] Header;
            public string Password;
            public long UserSeed;
            #endregion
        }
        #endregion

        #region Constants

        /// <summary>
        /// Ten random bytes plus two user seed bytes.
        /// </summary>
        private const ushort HeaderLength = 12;
        #endregion

        #region Private Fields

        private ZCrypt.zcryptStructure m_zcrypt;

        #endregion
    }

    /// <summary>
    /// The zip (traditional) encryption could not decrypt the data: the password is wrong.
    /// </summary>
    internal class ZCryptException : System.ApplicationException
    {
        public ZCryptException( string message )
            : base( message )
        {
        }
    }
}
