using System;
using System.IO;

using Xceed.FileSystem;
using Xceed.Compression;

namespace Xceed.Zip
{
  /// <summary>
  /// One file entry inside a ZIP archive, addressed by its absolute path. The only state kept is
  /// that path and the handler. Every member resolves the entry again by name, so the instance
  /// holds no entry data of its own.
  /// </summary>
  public class ZippedFile : AbstractFile
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="Xceed.Zip.ZippedFile"/> class.
    /// </summary>
    /// <param name="zipFile">An <see cref="Xceed.FileSystem.AbstractFile"/> object that represents the ZIP file containing the item.</param>
    /// <param name="fileName">The absolute path to the item.</param>
    /// <exception cref="System.ArgumentNullException">
    /// <para><paramref name="fileName"/> is null.</para>
    /// <para>-or-</para>
    /// <para><paramref name="zipFile"/> is null.</para>
    /// </exception>
    /// <exception cref="System.ArgumentException">
    /// <para><paramref name="fileName"/> is empty or contains only whitespace.</para>
    /// <para>-or-</para>
    /// <para><paramref name="fileName"/> contains one or more invalid characters (see <see cref="System.IO.Path.InvalidPathChars"/>).</para>
    /// <para>-or-</para>
    /// <para><paramref name="fileName"/> ends with "/" or "\" (i.e. represents a folder).</para>
    /// </exception>
    /// <exception cref="Xceed.FileSystem.UnexpectedFileFormatException"><paramref name="zipFile"/> points to a file that is not a ZIP archive.
    /// <para>-or-</para>
    /// <para><paramref name="fileName"/> uses an unsupported feature in the ZIP archive.</para>
    /// </exception>
    /// <exception cref="System.IO.FileLoadException">The file specified in <paramref name="zipFile"/> uses one or more unsupported features.</exception>
    /// <exception cref="System.IO.FileLoadException">An attempt was made to load the file specified in <paramref name="zipFile"/> while already loading it.</exception>
    /// <exception cref="Xceed.FileSystem.ItemAlreadyExistsException">The zipped file specified by <paramref name="fileName"/> already exists.</exception>
    /// <exception cref="System.IO.FileNotFoundException">The file specified in <paramref name="zipFile"/> was not found.</exception>
    /// <exception cref="Xceed.FileSystem.ItemDoesNotExistException">One or more parent folders of the zipped file specified by <paramref name="fileName"/> do not exist.</exception>
    /// <exception cref="System.IO.IOException">
    /// <para>The path in <paramref name="fileName"/> is too long.</para>
    /// </exception>
    /// <exception cref="Xceed.FileSystem.FileSystemLicenseException">
    /// <para>The library is not licensed to perform this action.</para>
    /// <para>-or-</para>
    /// <para>An evaluation version limitation has been reached.</para>
    /// </exception>
    /// <exception cref="System.Exception">Other unknown exceptions can be thrown under some circumstances. Please contact Xceed for more information.</exception>
    public ZippedFile( AbstractFile zipFile, string fileName ) :
      this( FileSystemEvents.Empty, null, zipFile, fileName )
    {
    }

    /// <summary>
    /// These tags are matched against ExtraHeader.Signature in both the getter and the setter of
    /// ExtraHeaders. The setter also uses them to find the existing header, so they must stay in
    /// step with the header types it adds.
    /// </summary>
    private const short UnicodeHeaderTag = 21838;
    private const short FileTimesHeaderTag = 10;
    private const short ExtendedTimeStampHeaderTag = 21589;

    /// <summary>
    /// The absolute path starts with the main directory separator and is the key for every
    /// GetItemToken call. A rename updates it.
    /// </summary>
    private string m_fullName = string.Empty;
    private ZipHandler m_zipHandler;

    /// <summary>
    /// Initializes a new instance of the <see cref="Xceed.Zip.ZippedFile"/> class.
    /// </summary>
    /// <param name="events">A <see cref="Xceed.FileSystem.FileSystemEvents"/> instance descendant.</param>
    /// <param name="userData">An optional object purely to be used by the programmer.</param>
    /// <param name="zipFile">An <see cref="Xceed.FileSystem.AbstractFile"/> object that represents the ZIP file containing the item.</param>
    /// <param name="fileName">The absolute path to the item.</param>
    /// <exception cref="System.ArgumentNullException">
    /// <para><paramref name="events"/> is null.</para>
    /// <para>-or-</para>
    /// <para><paramref name="fileName"/> is null.</para>
    /// <para>-or-</para>
    /// <para><paramref name="zipFile"/> is null.</para>
    /// </exception>
    /// <exception cref="System.ArgumentException">
    /// <para><paramref name="fileName"/> is empty or contains only whitespace.</para>
    /// <para>-or-</para>
    /// <para><paramref name="fileName"/> contains one or more invalid characters (see <see cref="System.IO.Path.InvalidPathChars"/>).</para>
    /// <para>-or-</para>
    /// <para><paramref name="fileName"/> ends with "/" or "\" (i.e. represents a folder).</para>
    /// </exception>
    /// <exception cref="Xceed.FileSystem.UnexpectedFileFormatException"><paramref name="zipFile"/> points to a file that is not a ZIP archive.
    /// <para>-or-</para>
    /// <para><paramref name="fileName"/> uses an unsupported feature in the ZIP archive.</para>
    /// </exception>
    /// <exception cref="System.IO.FileLoadException">The file specified in <paramref name="zipFile"/> uses one or more unsupported features.</exception>
    /// <exception cref="System.IO.FileLoadException">An attempt was made to load the file specified in <paramref name="zipFile"/> while already loading it.</exception>
    /// <exception cref="Xceed.FileSystem.ItemAlreadyExistsException">The zipped file specified by <paramref name="fileName"/> already exists.</exception>
    /// <exception cref="System.IO.FileNotFoundException">The file specified in <paramref name="zipFile"/> was not found.</exception>
    /// <exception cref="Xceed.FileSystem.ItemDoesNotExistException">One or more parent folders of the zipped file specified by <paramref name="fileName"/> do not exist.</exception>
    /// <exception cref="System.IO.IOException">
    /// <para>The path in <paramref name="fileName"/> is too long.</para>
    /// </exception>
    /// <exception cref="Xceed.FileSystem.FileSystemLicenseException">
    /// <para>The library is not licensed to perform this action.</para>
    /// <para>-or-</para>
    /// <para>An evaluation version limitation has been reached.</para>
    /// </exception>
    /// <exception cref="System.Exception">Other unknown exceptions can be thrown under some circumstances. Please contact Xceed for more information.</exception>
    public ZippedFile( FileSystemEvents events, object userData, AbstractFile zipFile, string fileName )
    {
      // The license is checked before any argument. An unlicensed call fails with
      // FileSystemLicenseException even when every argument is null.
      Licenser.VerifyLicense();

      if( events == null )
        throw new ArgumentNullException( "events" );

      if( zipFile == null )
        throw new ArgumentNullException( "zipFile" );

      if( fileName == null )
        throw new ArgumentNullException( "fileName" );

      // Check for invalid characters
      fileName = fileName.TrimEnd();

      // TrimEnd ran first, so a name made only of whitespace is empty here and is rejected.
      // Leading whitespace is kept.
      if( fileName.Length == 0 )
        throw new ArgumentException( "The file name is empty or contains only whitespace.", "fileName" );

      if( fileName.IndexOfAny( InvalidChars ) != -1 )
        throw new ArgumentException( "The file name contains invalid characters.", "fileName" );

      // Replace the alternate directory separator with the main directory separator
      fileName = fileName.Replace( Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar );

      // Check if it is not a folder
      if( fileName.EndsWith( Path.DirectorySeparatorChar.ToString() ) )
        throw new ArgumentException( "The file name represents a folder.", "fileName" );

      // Make sure the path is absolute
      if( !fileName.StartsWith( Path.DirectorySeparatorChar.ToString() ) )
        fileName = Path.DirectorySeparatorChar + fileName;

      // By here the name is trimmed at the end, uses only the main separator and starts with it.
      // On Windows, "docs/a.txt " becomes "\docs\a.txt".
      try
      {
        // If GetZipHandler throws, m_zipHandler stays null and m_fullName keeps its empty default.
        FileSystemEventsSession session = events.CreateSession( this, userData );
        m_zipHandler = ZipHandler.GetZipHandler( session, zipFile );
      }
      catch( Exception exception )
      {
        // The overload that takes zipFile is needed here because m_zipHandler has not been
        // assigned yet, and the other overload reads its LastZipFile. When PrepareException
        // returns null, "throw;" rethrows the original and keeps its stack trace.
        Exception newException = PrepareException( exception, zipFile );

        if( newException != null )
          throw newException;
        else
          throw;
      }

      // Finally, set the full name
      m_fullName = fileName;
    }

    /// <summary>
    /// Gets the <see cref="Xceed.Compression.CompressionLevel"/> used for this file.
    /// </summary>
    /// <exception cref="System.ObjectDisposedException">This instance's <see cref="Xceed.FileSystem.FileSystemItem.HostFile"/> has been disposed.</exception>
    /// <exception cref="Xceed.FileSystem.InvalidPasswordException">The password previously used to open the ZIP file is not valid.</exception>
    /// <exception cref="Xceed.FileSystem.ItemDoesNotExistException">The underlying ZIP file does not exist.</exception>
    /// <exception cref="System.IO.IOException">
    /// <para>An unexpected error occurred when attempting to reload the ZIP file because it has been modified.</para>
    /// </exception>
    /// <exception cref="Xceed.FileSystem.UnexpectedFileFormatException">An unexpected error occurred when attempting to reload the ZIP file because it has been modified: it is not in the expected format.
    /// <para>-or-</para>
    /// <para>The ZIP file contains one or more corrupted or unsupported parts.</para>
    /// </exception>
    /// <exception cref="System.Exception">Other unknown exceptions can be thrown under some circumstances. Please contact Xceed for more information.</exception>
    public virtual CompressionLevel CompressionLevel
    {
      get
      {
        // The entry is looked up by m_fullName through a token that is disposed once the value has
        // been read. The same lookup-and-translate pattern recurs in the members below.
        try
        {
          using( ZipItemHandlerToken token = m_zipHandler.GetItemToken( m_fullName ) )
          {
            return token.ZipItemHandler.CompressionLevel;
          }
        }
        catch( Exception exception )
        {
          Exception newException = PrepareException( exception );

          if( newException != null )
            throw newException;
          else
            throw;
        }
      }
    }

    /// <summary>
    /// Gets the <see cref="Xceed.Compression.CompressionMethod"/> used for this file.
    /// </summary>
    /// <exception cref="System.ObjectDisposedException">This instance's <see cref="Xceed.FileSystem.FileSystemItem.HostFile"/> has been disposed.</exception>
    /// <exception cref="Xceed.FileSystem.InvalidPasswordException">The password previously used to open the ZIP file is not valid.</exception>
    /// <exception cref="Xceed.FileSystem.ItemDoesNotExistException">The underlying ZIP file does not exist.</exception>
    /// <exception cref="System.IO.IOException">
    /// <para>An unexpected error occurred when attempting to reload the ZIP file because it has been modified.</para>
    /// </exception>
    /// <exception cref="Xceed.FileSystem.UnexpectedFileFormatException">An unexpected error occurred when attempting to reload the ZIP file because it has been modified: it is not in the expected format.
    /// <para>-or-</para>
    /// <para>The ZIP file contains one or more corrupted or unsupported parts.</para>
    /// </exception>
    /// <exception cref="System.Exception">Other unknown exceptions can be thrown under some circumstances. Please contact Xceed for more information.</exception>
    public virtual CompressionMethod CompressionMethod
    {
      get
      {
        try
        {
          using( ZipItemHandlerToken token = m_zipHandler.GetItemToken( m_fullName ) )
          {
            return token.ZipItemHandler.CompressionMethod;
          }
        }
        catch( Exception exception )
        {
          Exception newException = PrepareException( exception );

          if( newException != null )
            throw newException;
          else
            throw;
        }
      }
    }

    /// <summary>
    /// Gets the value calculated for the 32-bit CRC stored in the ZIP file (see RFC 1952).
    /// </summary>
    /// <exception cref="System.ObjectDisposedException">This instance's <see cref="Xceed.FileSystem.FileSystemItem.HostFile"/> has been disposed.</exception>
    /// <exception cref="Xceed.FileSystem.InvalidPasswordException">The password previously used to open the ZIP file is not valid.</exception>
    /// <exception cref="Xceed.FileSystem.ItemDoesNotExistException">The underlying ZIP file does not exist.</exception>
    /// <exception cref="System.IO.IOException">
    /// <para>An unexpected error occurred when attempting to reload the ZIP file because it has been modified.</para>
    /// </exception>
    /// <exception cref="Xceed.FileSystem.UnexpectedFileFormatException">An unexpected error occurred when attempting to reload the ZIP file because it has been modified: it is not in the expected format.
    /// <para>-or-</para>
    /// <para>The ZIP file contains one or more corrupted or unsupported parts.</para>
    /// </exception>
    /// <exception cref="System.Exception">Other unknown exceptions can be thrown under some circumstances. Please contact Xceed for more information.</exception>
    public virtual Int32 Crc32
    {
      get
      {
        try
        {
          using( ZipItemHandlerToken token = m_zipHandler.GetItemToken( m_fullName ) )
          {
            // The stored CRC is unsigned. The unchecked cast keeps the same 32 bits, so a stored
            // 0xFFFFFFFF comes back as -1 and 0x80000000 as Int32.MinValue.
            return unchecked( (Int32)( token.ZipItemHandler.Crc32 ) );
          }
        }
        catch( Exception exception )
        {
          Exception newException = PrepareException( exception );

          if( newException != null )
            throw newException;
          else
            throw;
        }
      }
    }

    /// <summary>
    /// Gets the size in bytes of the file in its compressed state.
    /// </summary>
    /// <exception cref="System.ObjectDisposedException">This instance's <see cref="Xceed.FileSystem.FileSystemItem.HostFile"/> has been disposed.</exception>
    /// <exception cref="Xceed.FileSystem.InvalidPasswordException">The password previously used to open the ZIP file is not valid.</exception>
    /// <exception cref="Xceed.FileSystem.ItemDoesNotExistException">The underlying ZIP file does not exist.</exception>
    /// <exception cref="System.IO.IOException">
    /// <para>An unexpected error occurred when attempting to reload the ZIP file because it has been modified.</para>
    /// </exception>
    /// <exception cref="Xceed.FileSystem.UnexpectedFileFormatException">An unexpected error occurred when attempting to reload the ZIP file because it has been modified: it is not in the expected format.
    /// <para>-or-</para>
    /// <para>The ZIP file contains one or more corrupted or unsupported parts.</para>
    /// </exception>
    /// <exception cref="System.Exception">Other unknown exceptions can be thrown under some circumstances. Please contact Xceed for more information.</exception>
    /// <remarks>
    /// The size can be 0 (zero) if the file is empty or if the compression level and compression method used are such that the file is in fact compressed to 0 bytes (because of empty input for example).
    /// </remarks>
    public virtual Int64 CompressedSize
    {
      get
      {
        try
        {
          using( ZipItemHandlerToken token = m_zipHandler.GetItemToken( m_fullName ) )
          {
            return token.ZipItemHandler.CompressedSize;
          }
        }
        catch( Exception exception )
        {
          Exception newException = PrepareException( exception );

          if( newException != null )
            throw newException;
          else
            throw;
        }
      }
    }

    /// <summary>
    /// Gets or sets the comment associated with this FileSystemItem.
    /// </summary>
    /// <exception cref="System.ObjectDisposedException">This instance's <see cref="Xceed.FileSystem.FileSystemItem.HostFile"/> has been disposed.</exception>
    /// <exception cref="System.ArgumentException">The string passed is larger than 65,535 characters (due to ZIP file format restrictions).</exception>
    /// <exception cref="System.IO.IOException">The ZIP file has been opened in read-only mode.</exception>
    /// <exception cref="Xceed.FileSystem.InvalidPasswordException">The password previously used to open the ZIP file is not valid.</exception>
    /// <exception cref="Xceed.FileSystem.ItemDoesNotExistException">The underlying ZIP file does not exist.</exception>
    /// <exception cref="Xceed.FileSystem.UnexpectedFileFormatException">An unexpected error occurred when attempting to reload the ZIP file because it has been modified: it is not in the expected format.
    /// <para>-or-</para>
    /// <para>The ZIP file contains one or more corrupted or unsupported parts.</para>
    /// </exception>
    /// <exception cref="System.Exception">Other unknown exceptions can be thrown under some circumstances. Please contact Xceed for more information.</exception>
    public virtual string Comment
    {
      get
      {
        try
        {
          using( ZipItemHandlerToken token = m_zipHandler.GetItemToken( m_fullName ) )
          {
            return token.ZipItemHandler.FileComment;
          }
        }
        catch( Exception exception )
        {
          Exception newException = PrepareException( exception );

          if( newException != null )
            throw newException;
          else
            throw;
        }
      }

      set
      {
        try
        {
          using( ZipItemHandlerToken token = m_zipHandler.GetItemToken( m_fullName ) )
          {
            token.ZipItemHandler.FileComment = value;
          }
        }
        catch( Exception exception )
        {
          Exception newException = PrepareException( exception );

          if( newException != null )
            throw newException;
          else
            throw;
        }
      }
    }

    /// <summary>
    /// Gets a value indicating whether the ZippedFile uses compatible or AES encryption.
    /// </summary>
    /// <exception cref="System.ObjectDisposedException">This instance's <see cref="Xceed.FileSystem.FileSystemItem.HostFile"/> has been disposed.</exception>
    /// <exception cref="Xceed.FileSystem.InvalidPasswordException">The password previously used to open the ZIP file is not valid.</exception>
    /// <exception cref="Xceed.FileSystem.ItemDoesNotExistException">The underlying ZIP file does not exist.</exception>
    /// <exception cref="Xceed.FileSystem.UnexpectedFileFormatException">An unexpected error occurred when attempting to reload the ZIP file because it has been modified: it is not in the expected format.
    /// <para>-or-</para>
    /// <para>The ZIP file contains one or more corrupted or unsupported parts.</para>
    /// </exception>
    /// <exception cref="System.Exception">Other unknown exceptions can be thrown under some circumstances. Please contact Xceed for more information.</exception>
    public virtual bool Encrypted
    {
      get
      {
        try
        {
          using( ZipItemHandlerToken token = m_zipHandler.GetItemToken( m_fullName ) )
          {
            return token.ZipItemHandler.Encrypted;
          }
        }
        catch( Exception exception )
        {
          Exception newException = PrepareException( exception );

          if( newException != null )
            throw newException;
          else
            throw;
        }
      }
    }

    public virtual EncryptionMethod EncryptionMethod
    {
      get
      {
        try
        {
          using( ZipItemHandlerToken token = m_zipHandler.GetItemToken( m_fullName ) )
          {
            return token.ZipItemHandler.EncryptionMethod;
          }
        }
        catch( Exception exception )
        {
          Exception newException = PrepareException( exception );

          if( newException != null )
            throw newException;
          else
            throw;
        }
      }
    }

    public virtual Int32 EncryptionStrength
    {
      get
      {
        try
        {
          using( ZipItemHandlerToken token = m_zipHandler.GetItemToken( m_fullName ) )
          {
            return token.ZipItemHandler.EncryptionStrength;
          }
        }
        catch( Exception exception )
        {
          Exception newException = PrepareException( exception );

          if( newException != null )
            throw newException;
          else
            throw;
        }
      }
    }

    /// <summary>
    /// One-based disk number, with 0 returned for the UInt32.MaxValue marker.
    /// </summary>
    public virtual Int32 DiskNumber
    {
      get
      {
        try
        {
          using( ZipItemHandlerToken token = m_zipHandler.GetItemToken( m_fullName ) )
          {
            UInt32 diskNumber = token.ZipItemHandler.DiskNumber;

            // Adjust for the first disk being 0 or UInt32.MaxValue .
            if( diskNumber == UInt32.MaxValue )
              return 0;

            // Stored numbers are zero-based and are returned one-based, so a stored 0 gives 1 and
            // a stored 2 gives 3. The cast is unchecked, so a stored value above Int32.MaxValue
            // wraps instead of throwing.
            return unchecked( (Int32)( diskNumber ) ) + 1;
          }
        }
        catch( Exception exception )
        {
          Exception newException = PrepareException( exception );

          if( newException != null )
            throw newException;
          else
            throw;
        }
      }
    }

    public ExtraHeaders ExtraHeaders
    {
      get
      {
        Xceed.Zip.ExtraHeaders result = Xceed.Zip.ExtraHeaders.None;

        using( ZipItemHandlerToken token = m_zipHandler.GetItemToken( m_fullName ) )
        {
          // A header whose signature matches none of the three tags is skipped. Several headers
          // with one tag set its flag only once, and an entry with no extra headers yields None.
          foreach( ExtraHeader headerToTest in token.ZipItemHandler.ExtraHeaders )
          {
            switch( headerToTest.Signature )
            {
              case UnicodeHeaderTag:
                result |= Xceed.Zip.ExtraHeaders.Unicode;
                break;
              case FileTimesHeaderTag:
                result |= Xceed.Zip.ExtraHeaders.FileTimes;
                break;
              case ExtendedTimeStampHeaderTag:
                result |= Xceed.Zip.ExtraHeaders.ExtendedTimeStamp;
                break;
            }
          }
        }

        return result;
      }

      set
      {
        // Any bit outside Unicode, FileTimes and ExtendedTimeStamp makes the masked value differ
        // from the input. An unknown flag is therefore rejected before the token is taken or any
        // header is touched.
        if( ( value & ( Xceed.Zip.ExtraHeaders.Unicode | Xceed.Zip.ExtraHeaders.FileTimes | Xceed.Zip.ExtraHeaders.ExtendedTimeStamp ) ) != value )
          throw new ArgumentException( "Unknown extra header flag.", "DefaultExtraHeaders" );

        using( ZipItemHandlerToken token = m_zipHandler.GetItemToken( m_fullName ) )
        {
          try
          {
            ZipItemHandler zipItemHandler = token.ZipItemHandler;
            ExtraHeader extra;

            // Each of the three flags is applied on its own. A header is added only when its flag
            // is set and none is present, and removed only when the flag is clear and one is
            // present. Setting the current value again changes nothing and leaves Dirty as it was.
            extra = zipItemHandler.ExtraHeaders.Find( UnicodeHeaderTag );

            if( ( value & Xceed.Zip.ExtraHeaders.Unicode ) == Xceed.Zip.ExtraHeaders.Unicode )
            {
              if( extra == null )
              {
                zipItemHandler.ExtraHeaders.Add( new UnicodeExtraHeader() );
                // Dirty is set only where the header list actually changed.
                m_zipHandler.Dirty = Dirtiness.Dirty;
              }
            }
            else
            {
              if( extra != null )
              {
                zipItemHandler.ExtraHeaders.Remove( extra );
                m_zipHandler.Dirty = Dirtiness.Dirty;
              }
            }

            extra = zipItemHandler.ExtraHeaders.Find( FileTimesHeaderTag );

            if( ( value & Xceed.Zip.ExtraHeaders.FileTimes ) == Xceed.Zip.ExtraHeaders.FileTimes )
            {
              if( extra == null )
              {
                zipItemHandler.ExtraHeaders.Add( new FileTimesExtraHeader() );
                m_zipHandler.Dirty = Dirtiness.Dirty;
              }
            }
            else
            {
              if( extra != null )
              {
                zipItemHandler.ExtraHeaders.Remove( extra );
                m_zipHandler.Dirty = Dirtiness.Dirty;
              }
            }

            extra = zipItemHandler.ExtraHeaders.Find( ExtendedTimeStampHeaderTag );

            if( ( value & Xceed.Zip.ExtraHeaders.ExtendedTimeStamp ) == Xceed.Zip.ExtraHeaders.ExtendedTimeStamp )
            {
              if( extra == null )
              {
                zipItemHandler.ExtraHeaders.Add( new ExtendedTimeStampExtraHeader() );
                m_zipHandler.Dirty = Dirtiness.Dirty;
              }
            }
            else
            {
              if( extra != null )
              {
                zipItemHandler.ExtraHeaders.Remove( extra );
                m_zipHandler.Dirty = Dirtiness.Dirty;
              }
            }
          }
          finally
          {
            // We can't keep the capacity to load the raw data unchanged because
            // the file times are no longer accessible. We won't be able to 
            // preserve the initial headers for this item.
            m_zipHandler.RequiresUpdate();
          }
        }
      }
    }

    public override AbstractFile HostFile
    {
      get
      {
        // This is read from the handler on every call rather than stored on this item.
        return m_zipHandler.LastZipFile;
      }
    }

    /// <summary>
    /// Gets the <see cref="Xceed.FileSystem.TextEncoding"/> used to encode the Name and FileComment of this file.
    /// </summary>
    /// <exception cref="System.ObjectDisposedException">This instance's <see cref="Xceed.FileSystem.FileSystemItem.HostFile"/> has been disposed.</exception>
    /// <exception cref="Xceed.FileSystem.InvalidPasswordException">The password previously used to open the ZIP file is not valid.</exception>
    /// <exception cref="Xceed.FileSystem.ItemDoesNotExistException">The underlying ZIP file does not exist.</exception>
    /// <exception cref="System.IO.IOException">
    /// <para>An unexpected error occurred when attempting to reload the ZIP file because it has been modified.</para>
    /// </exception>
    /// <exception cref="Xceed.FileSystem.UnexpectedFileFormatException">An unexpected error occurred when attempting to reload the ZIP file because it has been modified: it is not in the expected format.
    /// <para>-or-</para>
    /// <para>The ZIP file contains one or more corrupted or unsupported parts.</para>
    /// </exception>
    /// <exception cref="System.Exception">Other unknown exceptions can be thrown under some circumstances. Please contact Xceed for more information.</exception>
    public virtual TextEncoding TextEncoding
    {
      get
      {
        try
        {
          using( ZipItemHandlerToken token = m_zipHandler.GetItemToken( m_fullName ) )
          {
            // A set LanguageEncoding flag means UTF-8, and a clear one means CP437.
            return ( token.ZipItemHandler.LanguageEncoding ? TextEncoding.Utf8 : TextEncoding.CP437 );
          }
        }
        catch( Exception exception )
        {
          Exception newException = PrepareException( exception );

          if( newException != null )
            throw newException;
          else
            throw;
        }
      }
    }

    /// <summary>
    /// Gets the <see cref="Xceed.Zip.UnicodeUsagePolicy"/> used to determine whether to use the Info-ZIP Unicode Path extra header when storing this file.
    /// </summary>
    /// <exception cref="System.ObjectDisposedException">This instance's <see cref="Xceed.FileSystem.FileSystemItem.HostFile"/> has been disposed.</exception>
    /// <exception cref="Xceed.FileSystem.InvalidPasswordException">The password previously used to open the ZIP file is not valid.</exception>
    /// <exception cref="Xceed.FileSystem.ItemDoesNotExistException">The underlying ZIP file does not exist.</exception>
    /// <exception cref="System.IO.IOException">
    /// <para>An unexpected error occurred when attempting to reload the ZIP file because it has been modified.</para>
    /// </exception>
    /// <exception cref="Xceed.FileSystem.UnexpectedFileFormatException">An unexpected error occurred when attempting to reload the ZIP file because it has been modified: it is not in the expected format.
    /// <para>-or-</para>
    /// <para>The ZIP file contains one or more corrupted or unsupported parts.</para>
    /// </exception>
    /// <exception cref="System.Exception">Other unknown exceptions can be thrown under some circumstances. Please contact Xceed for more information.</exception>
    public virtual UnicodeUsagePolicy UnicodeUsagePolicy
    {
      get
      {
        try
        {
          using( ZipItemHandlerToken token = m_zipHandler.GetItemToken( m_fullName ) )
          {
            return ( token.ZipItemHandler.UnicodeOnNonASCIIOnly ? UnicodeUsagePolicy.NonASCIIOnly : UnicodeUsagePolicy.Always );
          }
        }
        catch( Exception exception )
        {
          Exception newException = PrepareException( exception );

          if( newException != null )
            throw newException;
          else
            throw;
        }
      }
    }

    /// <summary>
    /// Opens the file as a <see cref="Stream"/>, for reading.
    /// </summary>
    /// <param name="decryptionPassword">The password used to decrypt the file, or a null reference is no decryption is required.</param>
    /// <exception cref="System.ObjectDisposedException">This instance's <see cref="Xceed.FileSystem.FileSystemItem.HostFile"/> has been disposed.</exception>
    /// <exception cref="Xceed.FileSystem.InvalidPasswordException">The password previously used to open the ZIP file is not valid.</exception>
    /// <exception cref="Xceed.FileSystem.ItemDoesNotExistException">The underlying ZIP file does not exist.</exception>
    /// <exception cref="System.IO.IOException">
    /// <para>An unexpected error occurred when attempting to reload the ZIP file because it has been modified.</para>
    /// </exception>
    /// <exception cref="Xceed.FileSystem.UnexpectedFileFormatException">An unexpected error occurred when attempting to reload the ZIP file because it has been modified: it is not in the expected format.
    /// <para>-or-</para>
    /// <para>The ZIP file contains one or more corrupted or unsupported parts.</para>
    /// </exception>
    /// <exception cref="System.Exception">Other unknown exceptions can be thrown under some circumstances. Please contact Xceed for more information.</exception>
    /// <returns>The opened stream.</returns>
    public Stream OpenRead( string decryptionPassword )
    {
      return this.OpenRead( FileShare.Read, decryptionPassword );
    }

    /// <summary>
    /// Opens the file as a <see cref="Stream"/>, for reading.
    /// </summary>
    /// <param name="share">A <see cref="System.IO.FileShare"/> constant that determines how the file will be shared by processes. Only <see cref="System.IO.FileShare.None"/> and <see cref="System.IO.FileShare.Read"/> are supported.</param>
    /// <param name="decryptionPassword">The password used to decrypt the file, or a null reference is no decryption is required.</param>
    /// <exception cref="Xceed.FileSystem.FileSystemNotSupportedException">Another value than <see cref="System.IO.FileShare.None"/> or <see cref="System.IO.FileShare.Read"/> was specified.</exception>
    /// <exception cref="System.ObjectDisposedException">This instance's <see cref="Xceed.FileSystem.FileSystemItem.HostFile"/> has been disposed.</exception>
    /// <exception cref="Xceed.FileSystem.InvalidPasswordException">The password previously used to open the ZIP file is not valid.</exception>
    /// <exception cref="Xceed.FileSystem.ItemDoesNotExistException">The underlying ZIP file does not exist.</exception>
    /// <exception cref="System.IO.IOException">
    /// <para>An unexpected error occurred when attempting to reload the ZIP file because it has been modified.</para>
    /// </exception>
    /// <exception cref="Xceed.FileSystem.UnexpectedFileFormatException">An unexpected error occurred when attempting to reload the ZIP file because it has been modified: it is not in the expected format.
    /// <para>-or-</para>
    /// <para>The ZIP file contains one or more corrupted or unsupported parts.</para>
    /// </exception>
    /// <exception cref="System.Exception">Other unknown exceptions can be thrown under some circumstances. Please contact Xceed for more information.</exception>
    /// <returns>The opened stream.</returns>
    public Stream OpenRead( FileShare share, string decryptionPassword )
    {
      return this.OpenRead( FileSystemEvents.Empty, null, share, decryptionPassword );
    }

    /// <summary>
    /// Opens a file as a <see cref="Stream"/>, for reading.
    /// </summary>
    /// <param name="events">A <see cref="Xceed.FileSystem.FileSystemEvents"/> instance descendant.</param>
    /// <param name="userData">An optional object purely to be used by the programmer.</param> 
    /// <param name="decryptionPassword">The password used to decrypt the file, or a null reference is no decryption is required.</param>
    /// <exception cref="System.ArgumentNullException"><paramref name="events"/> is null.</exception>
    /// <exception cref="Xceed.FileSystem.FileSystemNotSupportedException">Another value than <see cref="System.IO.FileShare.None"/> or <see cref="System.IO.FileShare.Read"/> was specified.</exception>
    /// <exception cref="System.ObjectDisposedException">This instance's <see cref="Xceed.FileSystem.FileSystemItem.HostFile"/> has been disposed.</exception>
    /// <exception cref="Xceed.FileSystem.InvalidPasswordException">The password previously used to open the ZIP file is not valid.</exception>
    /// <exception cref="Xceed.FileSystem.ItemDoesNotExistException">The underlying ZIP file does not exist.</exception>
    /// <exception cref="System.IO.IOException">
    /// <para>An unexpected error occurred when attempting to reload the ZIP file because it has been modified.</para>
    /// </exception>
    /// <exception cref="Xceed.FileSystem.UnexpectedFileFormatException">An unexpected error occurred when attempting to reload the ZIP file because it has been modified: it is not in the expected format.
    /// <para>-or-</para>
    /// <para>The ZIP file contains one or more corrupted or unsupported parts.</para>
    /// </exception>
    /// <exception cref="System.Exception">Other unknown exceptions can be thrown under some circumstances. Please contact Xceed for more information.</exception>
    /// <returns>The opened stream.</returns>
    public Stream OpenRead( FileSystemEvents events, object userData, string decryptionPassword )
    {
      return this.OpenRead( events, userData, FileShare.Read, decryptionPassword );
    }

    /// <summary>
    /// Opens a file as a <see cref="Stream"/>, for reading.
    /// </summary>
    /// <param name="events">A <see cref="Xceed.FileSystem.FileSystemEvents"/> instance descendant.</param>
    /// <param name="userData">An optional object purely to be used by the programmer.</param> 
    /// <param name="share">A <see cref="System.IO.FileShare"/> constant that determines how the file will be shared by processes. Only <see cref="System.IO.FileShare.None"/> and <see cref="System.IO.FileShare.Read"/> are supported.</param>
    /// <param name="decryptionPassword">The password used to decrypt the file, or a null reference is no decryption is required.</param>
    /// <exception cref="System.ArgumentNullException"><paramref name="events"/> is null.</exception>
    /// <exception cref="Xceed.FileSystem.FileSystemNotSupportedException">Another value than <see cref="System.IO.FileShare.None"/> or <see cref="System.IO.FileShare.Read"/> was specified.</exception>
    /// <exception cref="System.ObjectDisposedException">This instance's <see cref="Xceed.FileSystem.FileSystemItem.HostFile"/> has been disposed.</exception>
    /// <exception cref="Xceed.FileSystem.InvalidPasswordException">The password previously used to open the ZIP file is not valid.</exception>
    /// <exception cref="Xceed.FileSystem.ItemDoesNotExistException">The underlying ZIP file does not exist.</exception>
    /// <exception cref="System.IO.IOException">
    /// <para>An unexpected error occurred when attempting to reload the ZIP file because it has been modified.</para>
    /// </exception>
    /// <exception cref="Xceed.FileSystem.UnexpectedFileFormatException">An unexpected error occurred when attempting to reload the ZIP file because it has been modified: it is not in the expected format.
    /// <para>-or-</para>
    /// <para>The ZIP file contains one or more corrupted or unsupported parts.</para>
    /// </exception>
    /// <exception cref="System.Exception">Other unknown exceptions can be thrown under some circumstances. Please contact Xceed for more information.</exception>
    /// <returns>The opened stream.</returns>
    public Stream OpenRead( FileSystemEvents events, object userData, FileShare share, string decryptionPassword )
    {
      if( events == null )
        throw new ArgumentNullException( "events" );

      // Only None and Read are passed on. Any other value, including combinations such as
      // ReadWrite, is refused.
      switch( share )
      {
        case FileShare.None:
        case FileShare.Read:
          try
          {
            FileSystemEventsSession session = events.CreateSession( this, userData );
            session.CurrentItem = this;

            return this.DoOpenRead( session, share, decryptionPassword );
          }
          catch( Exception exception )
          {
            Exception newException = PrepareException( exception );

            if( newException != null )
              throw newException;
            else
              throw;
          }
        default:
          throw new FileSystemNotSupportedException( "ZippedFile objects can only be opened with FileShare.None or FileShare.Read for reading.", this );
      }
    }

    /// <summary>
    /// Opens or creates a ZipItem as a <see cref="Stream"/>, for writing.
    /// </summary>
    /// <param name="overwrite">If this parameter is <b>true</b> and the file exists, overwrite it.</param>
    /// <param name="compressionMethod">The <see cref="Xceed.Compression.CompressionMethod"/> to use for the ZipItem once the <see cref="Stream"/> is closed.</param>
    /// <param name="compressionLevel">The <see cref="Xceed.Compression.CompressionLevel"/> to use for the ZipItem once the <see cref="Stream"/> is closed.</param>
    /// <param name="encryptionPassword">A string that specifies the password to use to encrypt the ZipItem once the <see cref="Stream"/> is closed.</param>
    /// <exception cref="Xceed.FileSystem.ItemIsReadOnlyException">This item is read-only.</exception>
    /// <exception cref="System.ObjectDisposedException">This instance's <see cref="Xceed.FileSystem.FileSystemItem.HostFile"/> has been disposed.</exception>
    /// <exception cref="Xceed.FileSystem.InvalidPasswordException">The password previously used to open the ZIP file is not valid.</exception>
    /// <exception cref="Xceed.FileSystem.ItemDoesNotExistException">The underlying ZIP file does not exist.</exception>
    /// <exception cref="System.IO.IOException">The ZIP file has been opened in read-only mode.
    /// <para>-or-</para>
    /// <para>An unexpected error occurred when attempting to reload the ZIP file because it has been modified.</para>
    /// </exception>
    /// <exception cref="Xceed.FileSystem.UnexpectedFileFormatException">An unexpected error occurred when attempting to reload the ZIP file because it has been modified: it is not in the expected format.
    /// <para>-or-</para>
    /// <para>The ZIP file contains one or more corrupted or unsupported parts.</para>
    /// </exception>
    /// <exception cref="System.Exception">Other unknown exceptions can be thrown under some circumstances. Please contact Xceed for more information.</exception>
    /// <returns>The opened stream.</returns>
    public Stream OpenWrite( bool overwrite, CompressionMethod compressionMethod, CompressionLevel compressionLevel, string encryptionPassword )
    {
      // Defaults share to FileShare.None, the only mode writing accepts.
      return this.OpenWrite( overwrite, FileShare.None, compressionMethod, compressionLevel, encryptionPassword );
    }

    /// <summary>
    /// Opens or creates a ZipItem as a <see cref="Stream"/>, for writing.
    /// </summary>
    /// <param name="compressionMethod">The <see cref="Xceed.Compression.CompressionMethod"/> to use for the ZipItem once the <see cref="Stream"/> is closed.</param>
    /// <param name="compressionLevel">The <see cref="Xceed.Compression.CompressionLevel"/> to use for the ZipItem once the <see cref="Stream"/> is closed.</param>
    /// <param name="encryptionPassword">A string that specifies the password to use to encrypt the ZipItem once the <see cref="Stream"/> is closed.</param>
    /// <param name="encryptionMethod">An <see cref="Xceed.Zip.EncryptionMethod"/> enumeration indicating the method for compressing the ZipItem.</param>
    /// <param name="encryptionStrength">When encryptionMethod is set to <b>EncryptionMethod.AES</b>, an Int32 specifying the prefered encryption strength. Any other value than '128', '256' or 0 will throw an exception. When encryptionMethod is set to any other value, the encryptionStrength value will be ignored.</param>
    /// <exception cref="Xceed.FileSystem.ItemIsReadOnlyException">This item is read-only.</exception>
    /// <exception cref="System.ObjectDisposedException">This instance's <see cref="Xceed.FileSystem.FileSystemItem.HostFile"/> has been disposed.</exception>
    /// <exception cref="Xceed.FileSystem.InvalidPasswordException">The password previously used to open the ZIP file is not valid.</exception>
    /// <exception cref="Xceed.FileSystem.ItemDoesNotExistException">The underlying ZIP file does not exist.</exception>
    /// <exception cref="System.IO.IOException">The ZIP file has been opened in read-only mode.
    /// <para>-or-</para>
    /// <para>An unexpected error occurred when attempting to reload the ZIP file because it has been modified.</para>
    /// </exception>
    /// <exception cref="Xceed.FileSystem.UnexpectedFileFormatException">An unexpected error occurred when attempting to reload the ZIP file because it has been modified: it is not in the expected format.
    /// <para>-or-</para>
    /// <para>The ZIP file contains one or more corrupted or unsupported parts.</para>
    /// </exception>
    /// <exception cref="System.Exception">Other unknown exceptions can be thrown under some circumstances. Please contact Xceed for more information.</exception>
    /// <returns>The opened stream.</returns>
    public Stream OpenWrite( CompressionMethod compressionMethod, CompressionLevel compressionLevel, string encryptionPassword, EncryptionMethod encryptionMethod, Int32 encryptionStrength )
    {
      return this.OpenWrite( FileSystemEvents.Empty, null, compressionMethod, compressionLevel, encryptionPassword, encryptionMethod, encryptionStrength );
    }

    /// <summary>
    /// Opens or creates a ZipItem as a <see cref="Stream"/>, for writing.
    /// </summary>
    /// <param name="overwrite">If this parameter is <b>true</b> and the file exists, overwrite it.</param>
    /// <param name="share">A <see cref="System.IO.FileShare"/> constant that determines how the file will be shared by processes. Only <see cref="System.IO.FileShare.None"/> is supported.</param>
    /// <param name="compressionMethod">The <see cref="Xceed.Compression.CompressionMethod"/> to use for the ZipItem once the <see cref="Stream"/> is closed.</param>
    /// <param name="compressionLevel">The <see cref="Xceed.Compression.CompressionLevel"/> to use for the ZipItem once the <see cref="Stream"/> is closed.</param>
    /// <param name="encryptionPassword">A string that specifies the password to use to encrypt the ZipItem once the <see cref="Stream"/> is closed.</param>
    /// <exception cref="Xceed.FileSystem.FileSystemNotSupportedException">overwrite is false. Another value than <see cref="System.IO.FileShare.None"/> was specified.</exception>
    /// <exception cref="Xceed.FileSystem.ItemIsReadOnlyException">This item is read-only.</exception>
    /// <exception cref="System.ObjectDisposedException">This instance's <see cref="Xceed.FileSystem.FileSystemItem.HostFile"/> has been disposed.</exception>
    /// <exception cref="Xceed.FileSystem.InvalidPasswordException">The password previously used to open the ZIP file is not valid.</exception>
    /// <exception cref="Xceed.FileSystem.ItemDoesNotExistException">The underlying ZIP file does not exist.</exception>
    /// <exception cref="System.IO.IOException">The ZIP file has been opened in read-only mode.
    /// <para>-or-</para>
    /// <para>An unexpected error occurred when attempting to reload the ZIP file because it has been modified.</para>
    /// </exception>
    /// <exception cref="Xceed.FileSystem.UnexpectedFileFormatException">An unexpected error occurred when attempting to reload the ZIP file because it has been modified: it is not in the expected format.
    /// <para>-or-</para>
    /// <para>The ZIP file contains one or more corrupted or unsupported parts.</para>
    /// </exception>
    /// <exception cref="System.Exception">Other unknown exceptions can be thrown under some circumstances. Please contact Xceed for more information.</exception>
    /// <returns>The opened stream.</returns>
    public Stream OpenWrite( bool overwrite, FileShare share, CompressionMethod compressionMethod, CompressionLevel compressionLevel, string encryptionPassword )
    {
      return this.OpenWrite( FileSystemEvents.Empty, null, overwrite, share, compressionMethod, compressionLevel, encryptionPassword );
    }

    /// <summary>
    /// Opens or creates a ZipItem as a <see cref="Stream"/>, for writing.
    /// </summary>
    /// <param name="events">A <see cref="Xceed.FileSystem.FileSystemEvents"/> instance descendant.</param>
    /// <param name="userData">An optional object purely to be used by the programmer.</param>
    /// <param name="overwrite">If this parameter is <b>true</b> and the file exists, overwrite it.</param>
    /// <param name="compressionMethod">The <see cref="Xceed.Compression.CompressionMethod"/> to use for the ZipItem once the <see cref="Stream"/> is closed.</param>
    /// <param name="compressionLevel">The <see cref="Xceed.Compression.CompressionLevel"/> to use for the ZipItem once the <see cref="Stream"/> is closed.</param>
    /// <param name="encryptionPassword">A string that specifies the password to use to encrypt the ZipItem once the <see cref="Stream"/> is closed.</param>
    /// <exception cref="System.ArgumentNullException"><paramref name="events"/> is null.</exception>
    /// <exception cref="Xceed.FileSystem.FileSystemNotSupportedException">overwrite is false.</exception>
    /// <exception cref="Xceed.FileSystem.ItemIsReadOnlyException">This item is read-only.</exception>
    /// <exception cref="System.ObjectDisposedException">This instance's <see cref="Xceed.FileSystem.FileSystemItem.HostFile"/> has been disposed.</exception>
    /// <exception cref="Xceed.FileSystem.InvalidPasswordException">The password previously used to open the ZIP file is not valid.</exception>
    /// <exception cref="Xceed.FileSystem.ItemDoesNotExistException">The underlying ZIP file does not exist.</exception>
    /// <exception cref="System.IO.IOException">The ZIP file has been opened in read-only mode.
    /// <para>-or-</para>
    /// <para>An unexpected error occurred when attempting to reload the ZIP file because it has been modified.</para>
    /// </exception>
    /// <exception cref="Xceed.FileSystem.UnexpectedFileFormatException">An unexpected error occurred when attempting to reload the ZIP file because it has been modified: it is not in the expected format.
    /// <para>-or-</para>
    /// <para>The ZIP file contains one or more corrupted or unsupported parts.</para>
    /// </exception>
    /// <exception cref="System.Exception">Other unknown exceptions can be thrown under some circumstances. Please contact Xceed for more information.</exception>
    /// <returns>The opened stream.</returns>
    public Stream OpenWrite( FileSystemEvents events, object userData, bool overwrite, CompressionMethod compressionMethod, CompressionLevel compressionLevel, string encryptionPassword )
    {
      return this.OpenWrite( events, userData, overwrite, FileShare.None, compressionMethod, compressionLevel, encryptionPassword );
    }

    /// <summary>
    /// Opens or creates a ZipItem as a <see cref="Stream"/>, for writing.
    /// </summary>
    /// <param name="events">A <see cref="Xceed.FileSystem.FileSystemEvents"/> instance descendant.</param>
    /// <param name="userData">An optional object purely to be used by the programmer.</param>
    /// <param name="compressionMethod">The <see cref="Xceed.Compression.CompressionMethod"/> to use for the ZipItem once the <see cref="Stream"/> is closed.</param>
    /// <param name="compressionLevel">The <see cref="Xceed.Compression.CompressionLevel"/> to use for the ZipItem once the <see cref="Stream"/> is closed.</param>
    /// <param name="encryptionPassword">A string that specifies the password to use to encrypt the ZipItem once the <see cref="Stream"/> is closed.</param>
    /// <param name="encryptionMethod">An <see cref="Xceed.Zip.EncryptionMethod"/> enumeration indicating the method to use for encrypting the ZipItem.</param>
    /// <param name="encryptionStrength">When encryptionMethod is set to <b>EncryptionMethod.AES</b>, an Int32 specifying the prefered encryption strength. Any other value than '128', '256' or 0 will throw an exception. When encryptionMethod is set to any other value, the encryptionStrength value will be ignored.</param>
    /// <exception cref="System.ArgumentNullException"><paramref name="events"/> is null.</exception>
    /// <exception cref="Xceed.FileSystem.ItemIsReadOnlyException">This item is read-only.</exception>
    /// <exception cref="System.ObjectDisposedException">This instance's <see cref="Xceed.FileSystem.FileSystemItem.HostFile"/> has been disposed.</exception>
    /// <exception cref="Xceed.FileSystem.InvalidPasswordException">The password previously used to open the ZIP file is not valid.</exception>
    /// <exception cref="Xceed.FileSystem.ItemDoesNotExistException">The underlying ZIP file does not exist.</exception>
    /// <exception cref="System.IO.IOException">The ZIP file has been opened in read-only mode.
    /// <para>-or-</para>
    /// <para>An unexpected error occurred when attempting to reload the ZIP file because it has been modified.</para>
    /// </exception>
    /// <exception cref="Xceed.FileSystem.UnexpectedFileFormatException">An unexpected error occurred when attempting to reload the ZIP file because it has been modified: it is not in the expected format.
    /// <para>-or-</para>
    /// <para>The ZIP file contains one or more corrupted or unsupported parts.</para>
    /// </exception>
    /// <exception cref="System.Exception">Other unknown exceptions can be thrown under some circumstances. Please contact Xceed for more information.</exception>
    /// <returns>The opened stream.</returns>
    public Stream OpenWrite( FileSystemEvents events, object userData, CompressionMethod compressionMethod, CompressionLevel compressionLevel, string encryptionPassword, EncryptionMethod encryptionMethod, Int32 encryptionStrength )
    {
      // This overload always passes overwrite as true and FileShare.None. It never reaches the
      // overwrite or share refusals of the other public overload.
      if( events == null )
        throw new ArgumentNullException( "events" );

      // Check if the item is readonly.
      if( ( this.Attributes & FileAttributes.ReadOnly ) == FileAttributes.ReadOnly )
        throw new ItemIsReadOnlyException( this );

      // The read-only check ran before any session is created for this call.
      try
      {
        FileSystemEventsSession session = events.CreateSession( this, userData );
        session.CurrentItem = this;

        return this.DoOpenWrite( session, true, FileShare.None, compressionMethod, compressionLevel, encryptionPassword, encryptionMethod, encryptionStrength );
      }
      catch( Exception exception )
      {
        Exception newException = PrepareException( exception );

        if( newException != null )
          throw newException;
        else
          throw;
      }
    }

    /// <summary>
    /// Opens or creates a ZipItem as a <see cref="Stream"/>, for writing.
    /// </summary>
    /// <param name="events">A <see cref="Xceed.FileSystem.FileSystemEvents"/> instance descendant.</param>
    /// <param name="userData">An optional object purely to be used by the programmer.</param>
    /// <param name="overwrite">If this parameter is <b>true</b> and the file exists, overwrite it.</param>
    /// <param name="share">A <see cref="System.IO.FileShare"/> constant that determines how the file will be shared by processes. Only <see cref="System.IO.FileShare.None"/> is supported.</param>
    /// <param name="compressionMethod">The <see cref="Xceed.Compression.CompressionMethod"/> to use for the ZipItem once the <see cref="Stream"/> is closed.</param>
    /// <param name="compressionLevel">The <see cref="Xceed.Compression.CompressionLevel"/> to use for the ZipItem once the <see cref="Stream"/> is closed.</param>
    /// <param name="encryptionPassword">A string that specifies the password to use to encrypt the ZipItem once the <see cref="Stream"/> is closed.</param>
    /// <exception cref="System.ArgumentNullException"><paramref name="events"/> is null.</exception>
    /// <exception cref="Xceed.FileSystem.FileSystemNotSupportedException">overwrite is false. Another value than <see cref="System.IO.FileShare.None"/> was specified.</exception>
    /// <exception cref="Xceed.FileSystem.ItemIsReadOnlyException">This item is read-only.</exception>
    /// <exception cref="System.ObjectDisposedException">This instance's <see cref="Xceed.FileSystem.FileSystemItem.HostFile"/> has been disposed.</exception>
    /// <exception cref="Xceed.FileSystem.InvalidPasswordException">The password previously used to open the ZIP file is not valid.</exception>
    /// <exception cref="Xceed.FileSystem.ItemDoesNotExistException">The underlying ZIP file does not exist.</exception>
    /// <exception cref="System.IO.IOException">The ZIP file has been opened in read-only mode.
    /// <para>-or-</para>
    /// <para>An unexpected error occurred when attempting to reload the ZIP file because it has been modified.</para>
    /// </exception>
    /// <exception cref="Xceed.FileSystem.UnexpectedFileFormatException">An unexpected error occurred when attempting to reload the ZIP file because it has been modified: it is not in the expected format.
    /// <para>-or-</para>
    /// <para>The ZIP file contains one or more corrupted or unsupported parts.</para>
    /// </exception>
    /// <exception cref="System.Exception">Other unknown exceptions can be thrown under some circumstances. Please contact Xceed for more information.</exception>
    /// <returns>The opened stream.</returns>
    public Stream OpenWrite( FileSystemEvents events, object userData, bool overwrite, FileShare share, CompressionMethod compressionMethod, CompressionLevel compressionLevel, string encryptionPassword )
    {
      if( events == null )
        throw new ArgumentNullException( "events" );

      // Writing only replaces content, so overwrite must be true. It is tested before read-only
      // and share, so it wins when several conditions fail at once.
      if( !overwrite )
        throw new FileSystemNotSupportedException( this );

      // Check if the item is readonly.
      if( ( this.Attributes & FileAttributes.ReadOnly ) == FileAttributes.ReadOnly )
        throw new ItemIsReadOnlyException( this );

      // Writing accepts only FileShare.None, while reading also accepts FileShare.Read.
      switch( share )
      {
        case FileShare.None:
          break;
        default:
          throw new FileSystemNotSupportedException( "ZippedFile objects can only be opened with FileShare.None for writing.", this );
      }

      try
      {
        FileSystemEventsSession session = events.CreateSession( this, userData );
        session.CurrentItem = this;

        return this.DoOpenWrite( session, overwrite, share, compressionMethod, compressionLevel, encryptionPassword );
      }
      catch( Exception exception )
      {
        Exception newException = PrepareException( exception );

        if( newException != null )
          throw newException;
        else
          throw;
      }
    }


    /// <summary>
    /// Unlike the public constructor, this one runs no license check and does not trim or normalize
    /// the path. fullName is stored as given, so callers must pass the absolute, main-separator
    /// form, or token lookups and IsSameAs comparisons will not match.
    /// </summary>
    internal ZippedFile( ZipHandler handler, string fullName )
    {
      if( handler == null )
        throw new ArgumentNullException( "handler" );

      if( fullName == null )
        throw new ArgumentNullException( "fullName" );

      // The handler is taken through GetZipHandler rather than stored directly, so the finalizer's
      // RemoveZipHandler has a matching acquisition.
      m_zipHandler = ZipHandler.GetZipHandler( handler );

      // Finally, store the name.
      m_fullName = fullName;
    }

    /// <summary>
    /// Runs even for an instance whose constructor threw before m_zipHandler was assigned, which is
    /// why the handler is tested for null first. Every handler taken through GetZipHandler in a
    /// constructor is handed back here through RemoveZipHandler, so the two calls must stay paired.
    /// </summary>
    ~ZippedFile()
    {
      if( m_zipHandler != null )
        ZipHandler.RemoveZipHandler( m_zipHandler );
    }


    protected override string DoName
    {
      get
      {
        try
        {
          // Path.GetFileName keeps the text after the last separator, so "\docs\a.txt" gives
          // "a.txt".
          return Xceed.Utils.Strings.StringHelper.ReplaceNull( Path.GetFileName( m_fullName ) );
        }
        catch( Exception exception )
        {
          Exception newException = PrepareException( exception );

          if( newException != null )
            throw newException;
          else
            throw;
        }
      }
      set
      {
        try
        {
          using( ZipItemHandlerToken token = m_zipHandler.GetItemToken( m_fullName ) )
          {
            // The new full name is the parent's full name with value appended, so value stands
            // only for the last path component.
            string newName = token.ItemHandler.ParentFullName + value;
            token.ItemHandler.RenameTo( newName );

            // Need to make sure we don't keep the old value.
            m_fullName = token.ItemHandler.FullName;
          }
        }
        catch( Exception exception )
        {
          Exception newException = PrepareException( exception );

          if( newException != null )
            throw newException;
          else
            throw;
        }
      }
    }

    protected override string DoFullName
    {
      get
      {
        try
        {
          // Every constructor sets m_fullName, and only the rename in DoName changes it
          // afterwards.
          return m_fullName;
        }
        catch( Exception exception )
        {
          Exception newException = PrepareException( exception );

          if( newException != null )
            throw newException;
          else
            throw;
        }
      }
    }

    protected override FileAttributes DoAttributes
    {
      get
      {
        try
        {
          using( ZipItemHandlerToken token = m_zipHandler.GetItemToken( m_fullName ) )
          {
            return token.ZipItemHandler.FileAttributes;
          }
        }
        catch( Exception exception )
        {
          Exception newException = PrepareException( exception );

          if( newException != null )
            throw newException;
          else
            throw;
        }
      }
      set
      {
        try
        {
          using( ZipItemHandlerToken token = m_zipHandler.GetItemToken( m_fullName ) )
          {
            token.ZipItemHandler.FileAttributes = value;
          }
        }
        catch( Exception exception )
        {
          Exception newException = PrepareException( exception );

          if( newException != null )
            throw newException;
          else
            throw;
        }
      }
    }

    /// <summary>
    /// Always true for every entry, with no lookup.
    /// </summary>
    protected override bool DoHasCreationDateTime
    {
      get
      {
        return true;
      }
    }

    protected override DateTime DoCreationDateTime
    {
      get
      {
        try
        {
          using( ZipItemHandlerToken token = m_zipHandler.GetItemToken( m_fullName ) )
          {
            return token.ZipItemHandler.CreationDateTime;
          }
        }
        catch( Exception exception )
        {
          Exception newException = PrepareException( exception );

          if( newException != null )
            throw newException;
          else
            throw;
        }
      }
      set
      {
        try
        {
          using( ZipItemHandlerToken token = m_zipHandler.GetItemToken( m_fullName ) )
          {
            token.ZipItemHandler.CreationDateTime = value;
          }
        }
        catch( Exception exception )
        {
          Exception newException = PrepareException( exception );

          if( newException != null )
            throw newException;
          else
            throw;
        }
      }
    }

    protected override DateTime DoLastWriteDateTime
    {
      get
      {
        try
        {
          using( ZipItemHandlerToken token = m_zipHandler.GetItemToken( m_fullName ) )
          {
            return token.ZipItemHandler.LastModifiedDateTime;
          }
        }
        catch( Exception exception )
        {
          Exception newException = PrepareException( exception );

          if( newException != null )
            throw newException;
          else
            throw;
        }
      }
      set
      {
        try
        {
          using( ZipItemHandlerToken token = m_zipHandler.GetItemToken( m_fullName ) )
          {
            // DateTime.MinValue is treated as no value. The stored last-modified time stays
            // unchanged and no error is raised.
            if( value != DateTime.MinValue )
              token.ZipItemHandler.LastModifiedDateTime = value;
          }
        }
        catch( Exception exception )
        {
          Exception newException = PrepareException( exception );

          if( newException != null )
            throw newException;
          else
            throw;
        }
      }
    }

    /// <summary>
    /// Always true for every entry, with no lookup.
    /// </summary>
    protected override bool DoHasLastAccessDateTime
    {
      get
      {
        return true;
      }
    }

    protected override DateTime DoLastAccessDateTime
    {
      get
      {
        try
        {
          using( ZipItemHandlerToken token = m_zipHandler.GetItemToken( m_fullName ) )
          {
            return token.ZipItemHandler.LastAccessDateTime;
          }
        }
        catch( Exception exception )
        {
          Exception newException = PrepareException( exception );

          if( newException != null )
            throw newException;
          else
            throw;
        }
      }
      set
      {
        try
        {
          using( ZipItemHandlerToken token = m_zipHandler.GetItemToken( m_fullName ) )
          {
            // Unlike the last-write setter, DateTime.MinValue is passed through here unfiltered.
            token.ZipItemHandler.LastAccessDateTime = value;
          }
        }
        catch( Exception exception )
        {
          Exception newException = PrepareException( exception );

          if( newException != null )
            throw newException;
          else
            throw;
        }
      }
    }

    protected override AbstractFolder DoParentFolder
    {
      get
      {
        try
        {
          string parentFullName = ZipHandler.GetParentFullName( m_fullName );

          // A one-character parent name is the archive root. "\a.txt" gets a ZipArchive, while
          // "\docs\a.txt" gets a ZippedFolder for its parent.
          if( parentFullName.Length == 1 )
            return new ZipArchive( m_zipHandler );
          else
            return new ZippedFolder( m_zipHandler, parentFullName );
        }
        catch( Exception exception )
        {
          Exception newException = PrepareException( exception );

          if( newException != null )
            throw newException;
          else
            throw;
        }
      }
    }

    protected override AbstractFolder DoRootFolder
    {
      get
      {
        try
        {
          // A new ZipArchive object is built on every call over the same handler, so two results
          // are never the same reference.
          return new ZipArchive( m_zipHandler );
        }
        catch( Exception exception )
        {
          Exception newException = PrepareException( exception );

          if( newException != null )
            throw newException;
          else
            throw;
        }
      }
    }

    protected override bool DoExists
    {
      get
      {
        try
        {
          using( ZipItemHandlerToken token = m_zipHandler.GetItemToken( m_fullName ) )
          {
            return token.ItemHandler.Exists;
          }
        }
        catch( Exception exception )
        {
          Exception newException = PrepareException( exception );

          if( newException != null )
            throw newException;
          else
            throw;
        }
      }
    }

    protected override Int64 DoSize
    {
      get
      {
        try
        {
          using( ZipItemHandlerToken token = m_zipHandler.GetItemToken( m_fullName ) )
          {
            // Existence is confirmed before the size is read, so a missing entry throws
            // ItemDoesNotExistException instead of returning a size.
            if( !this.Exists )
              throw new ItemDoesNotExistException( this );

            return token.ZipItemHandler.UncompressedSize;
          }
        }
        catch( Exception exception )
        {
          Exception newException = PrepareException( exception );

          if( newException != null )
            throw newException;
          else
            throw;
        }
      }
    }

    protected override Stream DoOpenRead( FileSystemEventsSession session, FileShare share )
    {
      try
      {
        // Existence is tested before the share mode, so a missing entry reports
        // ItemDoesNotExistException even when share is also unsupported.
        if( !Exists )
          throw new ItemDoesNotExistException( this );

        switch( share )
        {
          case FileShare.None:
          case FileShare.Read:
            // This base-class entry point takes no password, so the handler's default decryption
            // password is used.
            return this.DoOpenRead( session, share, m_zipHandler.DefaultDecryptionPassword );
        }

        throw new FileSystemNotSupportedException( "ZippedFile objects can only be opened with FileShare.None or FileShare.Read for reading.", this );
      }
      catch( Exception exception )
      {
        Exception newException = PrepareException( exception );

        if( newException != null )
          throw newException;
        else
          throw;
      }
    }

    protected virtual Stream DoOpenRead( FileSystemEventsSession session, FileShare share, string decryptionPassword )
    {
      try
      {
        using( ZipItemHandlerToken token = m_zipHandler.GetItemToken( m_fullName ) )
        {
          // The stream is opened while the token holds the entry, and the token is disposed when
          // this method returns.
          return token.ZipItemHandler.OpenRead( session, share, decryptionPassword );
        }
      }
      catch( Exception exception )
      {
        Exception newException = PrepareException( exception );

        if( newException != null )
          throw newException;
        else
          throw;
      }
    }

    protected override Stream DoOpenWrite( FileSystemEventsSession session, bool overwrite, FileShare share )
    {
      try
      {
        // The checks run in this order: existence, overwrite, read-only, then share. The first one
        // that fails decides which exception the caller sees.
        if( !Exists )
          throw new ItemDoesNotExistException( this );

        // Only replacing the content is supported, so a false overwrite always fails.
        if( !overwrite )
          throw new FileSystemNotSupportedException( this );

        // Check if the item is readonly.
        if( ( this.Attributes & FileAttributes.ReadOnly ) == FileAttributes.ReadOnly )
          throw new ItemIsReadOnlyException( this );

        switch( share )
        {
          case FileShare.None:
            break;
          default:
            throw new FileSystemNotSupportedException( "ZippedFile objects can only be opened with FileShare.None for writing.", this );
        }

        // Every compression and encryption setting comes from the handler's defaults, including
        // method and strength. This path can therefore open an entry with a non-Compatible method,
        // unlike the six-argument DoOpenWrite.
        return this.DoOpenWrite( session, overwrite, share, m_zipHandler.DefaultCompressionMethod, m_zipHandler.DefaultCompressionLevel, m_zipHandler.DefaultEncryptionPassword, m_zipHandler.DefaultEncryptionMethod, m_zipHandler.DefaultEncryptionStrength );
      }
      catch( Exception exception )
      {
        Exception newException = PrepareException( exception );

        if( newException != null )
          throw newException;
        else
          throw;
      }
    }

    /// <summary>
    /// Used by the public OpenWrite overloads that take no encryption method. Whatever the handler
    /// defaults say, the encryption is always Compatible with strength 0.
    /// </summary>
    protected virtual Stream DoOpenWrite( FileSystemEventsSession session, bool overwrite, FileShare share, CompressionMethod compressionMethod, CompressionLevel compressionLevel, string encryptionPassword )
    {
      try
      {
        using( ZipItemHandlerToken token = m_zipHandler.GetItemToken( m_fullName ) )
        {
          // Using the Compatible encryption method to ensure that the previous behaviour is not changed.
          return token.ZipItemHandler.OpenWrite( session, share, compressionMethod, compressionLevel, encryptionPassword, EncryptionMethod.Compatible, 0, m_zipHandler.DefaultTextEncoding, m_zipHandler.DefaultDefaultUnicodeUsagePolicy );
        }
      }
      catch( Exception exception )
      {
        Exception newException = PrepareException( exception );

        if( newException != null )
          throw newException;
        else
          throw;
      }
    }

    /// <summary>
    /// Used by the encryption-aware OpenWrite and by the base DoOpenWrite. Text encoding and the
    /// Unicode policy always come from the handler's defaults, never from the caller.
    /// </summary>
    protected virtual Stream DoOpenWrite( FileSystemEventsSession session, bool overwrite, FileShare share, CompressionMethod compressionMethod, CompressionLevel compressionLevel, string encryptionPassword, EncryptionMethod encryptionMethod, Int32 encryptionStrength )
    {
      try
      {
        using( ZipItemHandlerToken token = m_zipHandler.GetItemToken( m_fullName ) )
        {
          return token.ZipItemHandler.OpenWrite( session, share, compressionMethod, compressionLevel, encryptionPassword, encryptionMethod, encryptionStrength, m_zipHandler.DefaultTextEncoding, m_zipHandler.DefaultDefaultUnicodeUsagePolicy );
        }
      }
      catch( Exception exception )
      {
        Exception newException = PrepareException( exception );

        if( newException != null )
          throw newException;
        else
          throw;
      }
    }

    protected internal override void DoCreate( FileSystemEventsSession session )
    {
      try
      {
        using( ZipItemHandlerToken token = m_zipHandler.GetItemToken( m_fullName ) )
        {
          // An existing entry is refused before the parent is looked at, so creating over an
          // existing file reports ItemAlreadyExistsException.
          if( token.ItemHandler.Exists )
            throw new ItemAlreadyExistsException( this );

          // Parent folders must already exist. A missing one is reported as an internal error, not
          // as ItemDoesNotExistException.
          if( !this.ParentFolder.Exists )
            throw new FileSystemInternalException( "An unexpected attempt was made to create an item in a folder that does not exist.", this );

          token.ZipItemHandler.Create();
        }
      }
      catch( Exception exception )
      {
        Exception newException = PrepareException( exception );

        if( newException != null )
          throw newException;
        else
          throw;
      }
    }

    protected internal override void DoDelete( FileSystemEventsSession session )
    {
      try
      {
        using( ZipItemHandlerToken token = m_zipHandler.GetItemToken( m_fullName ) )
        {
          // Deleting a missing entry throws rather than doing nothing.
          if( !token.ItemHandler.Exists )
            throw new ItemDoesNotExistException( this );

          token.ZipItemHandler.Delete();
        }
      }
      catch( Exception exception )
      {
        Exception newException = PrepareException( exception );

        if( newException != null )
          throw newException;
        else
          throw;
      }
    }

    protected override void DoRefresh( FileSystemEventsSession session )
    {
      try
      {
        // The refresh goes through the handler as a whole rather than through a token for this
        // entry.
        m_zipHandler.Refresh( session );
      }
      catch( Exception exception )
      {
        Exception newException = PrepareException( exception );

        if( newException != null )
          throw newException;
        else
          throw;
      }
    }

    /// <summary>
    /// Intentionally empty: no DateTime value is rejected by this check.
    /// </summary>
    protected override void EnsureDateIsValid( DateTime value )
    {
    }

    /// <summary>
    /// Two ZippedFile objects match only when they share the same handler instance and their full
    /// names are equal. String == is ordinal and case-sensitive, so "\A.txt" and "\a.txt" differ.
    /// Items of any other type never match.
    /// </summary>
    public override bool IsSameAs( FileSystemItem target )
    {
      if( target == null )
        return false;

      ZippedFile targetAsZippedFile = target as ZippedFile;

      if( targetAsZippedFile != null )
      {
        if( m_zipHandler == targetAsZippedFile.m_zipHandler )
          return ( m_fullName == targetAsZippedFile.m_fullName );
        else
          return false;
      }

      return false;
    }

    /// <summary>
    /// Always false for any path given to this item.
    /// </summary>
    protected override bool IsPathRooted( string path )
    {
      return false;
    }

    protected override void DoApplyPropertiesFrom( FileSystemEventsSession session, FileSystemItem sourceItem )
    {
      // Properties are copied only when a default password is set and the default method is
      // Compatible. Otherwise nothing is taken from sourceItem.
      if( m_zipHandler.DefaultEncryptionPassword.Length > 0 &&
          m_zipHandler.DefaultEncryptionMethod == EncryptionMethod.Compatible )
      {
        if( sourceItem.HasLastWriteDateTime )
        {
          using( ZipItemHandlerToken token = m_zipHandler.GetItemToken( m_fullName ) )
          {
            DateTime lastModified = sourceItem.LastWriteDateTime;
            // The time is set through SetLastModifiedDateTimeCore and TouchFile is turned off on
            // this entry. A source without a last-write time leaves the entry untouched.
            token.ZipItemHandler.SetLastModifiedDateTimeCore( lastModified );
            token.ZipItemHandler.TouchFile = false;
          }
        }
      }
    }

    protected override void DoApplyPropertiesTo( FileSystemEventsSession session, FileSystemItem targetItem )
    {
      try
      {
        ZippedFile targetAsFile = targetItem as ZippedFile;

        if( targetAsFile != null )
        {
          // Applying .Comment may throw an exception if the current ZIP file lacks the 65535-bytes overhead of a standard comment.
          // Just catch any exception and ignore it.
          try
          {
            targetAsFile.Comment = this.Comment;
          }
          catch( FileSystemException )
          {
          }
        }
        else
        {
          // A ZippedFolder target gets the same comment copy, also ignoring FileSystemException.
          // Any other target type gets no comment.
          ZippedFolder targetAsFolder = targetItem as ZippedFolder;

          if( targetAsFolder != null )
          {
            try
            {
              targetAsFolder.Comment = this.Comment;
            }
            catch( FileSystemException )
            {
            }
          }
        }
      }
      catch( Exception exception )
      {
        Exception newException = PrepareException( exception );

        if( newException != null )
          throw newException;
        else
          throw;
      }

      // This call runs after the comment copy and outside the try, so its exceptions are not
      // passed through PrepareException.
      base.DoApplyPropertiesTo( session, targetItem );
    }


    /// <summary>
    /// Reads the handler's LastZipFile, so this overload requires m_zipHandler to be assigned.
    /// </summary>
    private Exception PrepareException( Exception exception )
    {
      return ZipHandler.PrepareException( exception, this, m_zipHandler.LastZipFile );
    }

    /// <summary>
    /// Used by the constructor, where m_zipHandler cannot supply the ZIP file yet.
    /// </summary>
    private Exception PrepareException( Exception exception, AbstractFile zipFile )
    {
      return ZipHandler.PrepareException( exception, this, zipFile );
    }
  }
}
