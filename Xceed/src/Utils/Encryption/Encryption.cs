using System;
using System.Security.Cryptography;

namespace Xceed.Utils.Encryption
{
  /// <summary>
  /// PBKDF2 with HMAC-SHA1 and 1000 iterations, as WinZip AES derives its keys.
  /// </summary>
  internal class DeriveBytesRfc2898 : Rfc2898DeriveBytes
  {
    public DeriveBytesRfc2898( string password, byte[] salt )
      : base( password, salt, 1000 )
    {
    }
  }

  /// <summary>
  /// AES in counter mode as WinZip AES uses it: a little-endian counter starting at 1 is
  /// encrypted and XORed with the data. Encrypting and decrypting are the same operation.
  /// </summary>
  internal class RijndaelCtrMode : IDisposable
  {
    public RijndaelCtrMode( byte[] key, int blockSize )
    {
      m_aes = Aes.Create();
      m_aes.Mode = CipherMode.ECB;
      m_aes.Padding = PaddingMode.None;
      m_aes.Key = key;
      m_encryptor = m_aes.CreateEncryptor();

      m_counter = new byte[ blockSize ];
      m_keyStream = new byte[ blockSize ];
      m_keyStreamIndex = blockSize;
    }

    public void Encrypt( byte[] buffer, int offset, int count )
    {
      for( int i = offset; i < offset + count; i++ )
      {
        if( m_keyStreamIndex == m_keyStream.Length )
        {
          for( int j = 0; j < m_counter.Length && ++m_counter[ j ] == 0; j++ )
          {
          }

          m_encryptor.TransformBlock( m_counter, 0, m_counter.Length, m_keyStream, 0 );
          m_keyStreamIndex = 0;
        }

        buffer[ i ] ^= m_keyStream[ m_keyStreamIndex++ ];
      }
    }

    public void Dispose()
    {
      m_encryptor.Dispose();
      m_aes.Dispose();
    }

    private Aes m_aes;
    private ICryptoTransform m_encryptor;
    private byte[] m_counter;
    private byte[] m_keyStream;
    private int m_keyStreamIndex;
  }
}
