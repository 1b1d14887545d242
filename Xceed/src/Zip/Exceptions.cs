using System;

using Xceed.FileSystem;

namespace Xceed.Zip
{
  /// <summary>
  /// Base of the errors about a zip file; ZipFile is the zip file concerned.
  /// </summary>
  public class ZipException : FileSystemException
  {
    public ZipException( string message )
      : base( message )
    {
    }

    public ZipException( string message, AbstractFile zipFile )
      : base( message )
    {
      m_zipFile = zipFile;
    }

    public ZipException( string message, AbstractFile zipFile, Exception inner )
      : base( message, inner )
    {
      m_zipFile = zipFile;
    }

    public AbstractFile ZipFile
    {
      get { return m_zipFile; }
      set { m_zipFile = value; }
    }

    private AbstractFile m_zipFile;
  }

  /// <summary>
  /// Reading or writing the zip file failed.
  /// </summary>
  public class ZipIOException : ZipException
  {
    public ZipIOException( string message )
      : base( message )
    {
    }

    public ZipIOException( AbstractFile zipFile, Exception inner )
      : base( "An I/O error occurred while accessing the zip file.", zipFile, inner )
    {
    }

    public ZipIOException( string message, AbstractFile zipFile, Exception inner )
      : base( message, zipFile, inner )
    {
    }
  }

  /// <summary>
  /// The zip file is damaged or is not a zip file.
  /// </summary>
  public class InvalidZipStructureException : ZipException
  {
    public InvalidZipStructureException( string message )
      : base( message )
    {
    }

    public InvalidZipStructureException( string message, AbstractFile zipFile )
      : base( message, zipFile )
    {
    }

    public InvalidZipStructureException( string message, AbstractFile zipFile, Exception inner )
      : base( message, zipFile, inner )
    {
    }
  }

  /// <summary>
  /// The password given does not decrypt the zipped file.
  /// </summary>
  public class InvalidDecryptionPasswordException : ZipException
  {
    public InvalidDecryptionPasswordException( string message )
      : base( message )
    {
    }

    public InvalidDecryptionPasswordException( string message, AbstractFile zipFile )
      : base( message, zipFile )
    {
    }
  }

  /// <summary>
  /// A QuickZip operation failed; the cause is the inner exception.
  /// </summary>
  public class QuickZipException : ZipException
  {
    public QuickZipException( string message, Exception inner )
      : base( message, null, inner )
    {
    }
  }
}
