/*
 * Keeps an in-memory copy of an SFX module and writes it back out on request. Each constructor
 * calls Licenser.VerifyLicense first. The public constructors start empty or copy a given module
 * file, and the internal one adopts storage that is already filled. CreatePrefixStorage copies a
 * stream into a new MemoryFile. CreateSfxPrefix wraps that storage in an XceedSfxPrefix, and falls
 * back to a plain SfxPrefix when that attempt throws InvalidSfxModuleException or
 * LicenseException. Replacing the module raises the INotifyChanges Changed event.
 */
namespace Xceed.Zip.Sfx
{
  using System;
  using System.ComponentModel;
  using System.IO;
  using Xceed.FileSystem;
  using Xceed.Utils.Streams;

  public class SfxPrefix : INotifyChanges
  {
    private ChangedEventHandler ChangedStorage;
    internal MemoryFile m_sourceModule;

    public SfxPrefix()
    {
      Licenser.VerifyLicense( FeatureID.NewSfx );
      m_sourceModule = new MemoryFile();
    }

    public SfxPrefix( AbstractFile sfxModule )
    {
      Licenser.VerifyLicense( FeatureID.NewSfx );
      SetSourceModule( sfxModule );
    }

    /// <summary>
    /// The int argument is not read.
    /// </summary>
    internal SfxPrefix( MemoryFile storageFile, int dummy )
    {
      Licenser.VerifyLicense( FeatureID.NewSfx );
      SetInternalSourceModule( storageFile );
    }

    public long SourceModuleSize
    {
      get
      {
        // Reports 0 instead of reading Size when the memory file does not exist.
        if( !m_sourceModule.Exists )
          return 0L;

        return m_sourceModule.Size;
      }
    }

    public void SetSourceModule( AbstractFile sfxModule )
    {
      if( sfxModule == null )
        throw new ArgumentNullException( "sfxModule", "The SFX module cannot be null. To remove any ZIP file SFX, set the ZipArchive's SfxPrefix property to null." );

      // The source is opened with FileShare.Read, read to its end (-1), and closed before the new
      // storage replaces the current module.
      using( Stream source = sfxModule.OpenRead( FileShare.Read ) )
      {
        SetInternalSourceModule( CreatePrefixStorage( source, -1L ) );
      }
    }

    protected virtual void SetInternalSourceModule( MemoryFile storageFile )
    {
      if( storageFile == null )
        throw new ArgumentNullException( "storageFile", "The storage file cannot be null." );

      m_sourceModule = storageFile;
      OnChanged();
    }

    protected internal virtual void WriteSfxPrefix( Stream stream )
    {
      if( stream == null )
        throw new ArgumentNullException( "stream", "You must provide the stream to write the prefix to." );

      if( !stream.CanWrite )
        throw new ArgumentException( "The stream must be writable.", "stream" );

      // Copies the whole stored module; only the source stream is disposed here, and the target
      // stays open for the caller.
      using( Stream source = m_sourceModule.OpenRead() )
      {
        StreamCopy.Copy( source, stream, -1L );
      }
    }

    internal static MemoryFile CreatePrefixStorage( Stream prefixSource, long prefixSize )
    {
      if( prefixSource == null )
        throw new ArgumentNullException( "prefixSource" );

      // Valid sizes are -1, meaning copy to the end of the stream, or a positive byte count; 0 and
      // anything below -1, such as -2, throw.
      if( prefixSize < -1L || prefixSize == 0L )
        throw new ArgumentOutOfRangeException( "prefixSize", prefixSize, "The module size can be -1 for up to end-of-file, or a value greater than 0." );

      MemoryFile storage = new MemoryFile();

      // The new MemoryFile is created only if it does not exist yet, so that it can be opened for
      // writing.
      if( !storage.Exists )
        storage.Create();

      using( Stream destination = storage.OpenWrite( true ) )
      {
        StreamCopy.Copy( prefixSource, destination, prefixSize );
      }

      return storage;
    }

    internal static SfxPrefix CreateSfxPrefix( Stream prefixSource, long prefixSize )
    {
      MemoryFile storage = CreatePrefixStorage( prefixSource, prefixSize );

      try
      {
        // If this throws InvalidSfxModuleException or LicenseException, the same storage is reused
        // for a plain SfxPrefix below; other exceptions propagate.
        return new XceedSfxPrefix( storage, 0 );
      }
      catch( InvalidSfxModuleException )
      {
      }
      catch( LicenseException )
      {
      }

      return new SfxPrefix( storage, 0 );
    }

    event ChangedEventHandler INotifyChanges.Changed
    {
      add { ChangedStorage += value; }
      remove { ChangedStorage -= value; }
    }

    protected virtual void OnChanged()
    {
      if( ChangedStorage != null )
        ChangedStorage( this, new EventArgs() );
    }
  }
}
