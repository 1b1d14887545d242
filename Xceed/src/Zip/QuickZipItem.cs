/*
 * Exposes the zip-specific details of one archived file, read on each access from the ZippedFile
 * it wraps; QuickZip.GetZipContents returns these items.
 */
using System;
using Xceed.Compression;
using Xceed.FileSystem;
using Xceed.FileSystem.Quick;

namespace Xceed.Zip
{
  public class QuickZipItem : AbstractQuickActionItem
  {
    #region Constructor
    /// <summary>
    /// The base constructor receives zippedFile before this null check runs.
    /// </summary>
    internal QuickZipItem( ZippedFile zippedFile )
      : base( zippedFile )
    {
      if( zippedFile == null )
        throw new ArgumentNullException( "zippedFile" );
    }

    #endregion

    #region CompressedSize Property

    /// <summary>
    /// Each property below reads m_abstractFile cast to ZippedFile, the type the only constructor
    /// accepts.
    /// </summary>
    public long CompressedSize
    {
      get
      {
        return ( ( ZippedFile )m_abstractFile ).CompressedSize;
      }
    }
    #endregion

    #region CompressionRatio Property

    /// <summary>
    /// The percentage saved, truncated. Example: Size 1000 and CompressedSize 250 give (750 * 100)
    /// / 1000 = 75. It returns 0 when Size is 0 or the compressed form is no smaller.
    /// </summary>
    public byte CompressionRatio
    {
      get
      {
        if( this.Size == 0 || this.CompressedSize >= this.Size)
          return 0;

        return ( byte )( ( ( this.Size - this.CompressedSize ) * 100 ) / this.Size );
      }
    }
    #endregion

    #region Crc Property

    public int Crc32
    {
      get
      {
        return ( ( ZippedFile )m_abstractFile ).Crc32;
      }
    }
    #endregion

    #region CompressionMethod Property

    public CompressionMethod CompressionMethod
    {
      get
      {
        return ( ( ZippedFile )m_abstractFile ).CompressionMethod;
      }
    }
    #endregion

    #region Encrypted Property

    public bool Encrypted
    {
      get
      {
        return ( ( ZippedFile )m_abstractFile ).Encrypted;
      }
    }
    #endregion

    #region EncryptionMethod Property

    public EncryptionMethod EncryptionMethod
    {
      get
      {
        return ( ( ZippedFile )m_abstractFile ).EncryptionMethod;
      }
    }
    #endregion

    #region EncryptionStrength Property

    public int EncryptionStrength
    {
      get
      {
        return ( ( ZippedFile )m_abstractFile ).EncryptionStrength;
      }
    }
    #endregion

    #region Comment Property

    public string Comment
    {
      get
      {
        return ( ( ZippedFile )m_abstractFile ).Comment;
      }
    }
    #endregion
  }
}
