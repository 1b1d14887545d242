/*
 * Recognises a self-extractor stub by a byte signature and a version word, splits off the
 * configuration block that follows it, and turns that block into editable settings: dialog texts,
 * button captions, post-extraction actions, registry keys, a program group and file associations.
 * SetInternalSourceModule validates the stub, hands the trailing bytes to ReadConfiguration, then
 * truncates the module so only the executable part is stored. WriteSfxPrefix emits the stub, with
 * an optionally patched icon, and then either copies the kept configuration bytes verbatim or,
 * once any setting has changed, re-serializes every field. Each stored value is encoded with a
 * 16-bit key that changes after every field, so the reader and the writer must visit the fields in
 * exactly the same order. Percent codes such as %d in the stored text become tags such as
 * <DestinationFolder> on the way in, and turn back into percent codes on the way out.
 */
using System;
using System.IO;
using System.Drawing;
using Xceed.Utils.Streams;
using Xceed.FileSystem;

namespace Xceed.Zip.Sfx
{
  /// <summary>
  /// Represents the Xceed SFX Prefix.
  /// </summary>
  public class XceedSfxPrefix : SfxPrefix
  {
    #region Private fields

    /// <summary>
    /// Byte pattern searched for within the module; finding it is the first test a module must
    /// pass, after which the version word is read at the stream's current position.
    /// </summary>
    private static readonly byte[] SfxSignature = new byte[]
    {
      20, 201, 43, 112, 92, 69
    };

    // old format
    private static readonly byte[] ConfigSignature = new byte[]
    {
      154, 175, 177, 138, 175, 174
    };

    // new format
    private static readonly byte[] ConfigSignatureV2 = new byte[]
    {
      154, 175, 177, 159, 251, 138, 175, 174
    };

    /// <summary>
    /// Versions use the layout (a &lt;&lt; 24) + (b &lt;&lt; 16) + (c &lt;&lt; 8) + d and are
    /// compared only after masking with VersionMask; both limits equal 0x00010300 (66304), so
    /// exactly one masked version is accepted.
    /// </summary>
    private const int MinimumVersion = ( ( 0 << 24 ) + ( 1 << 16 ) + ( 3 << 8 ) + 0 ); // 1.3.0.0
    private const int MaximumVersion = ( ( 0 << 24 ) + ( 1 << 16 ) + ( 3 << 8 ) + 0 ); // 1.3.0.0

    /// <summary>
    /// Keeps bits 8 to 23: a version word of 0x10010305 yields 0x00010300. The top byte is checked
    /// separately as the module ID, and the low byte is ignored entirely.
    /// </summary>
    private const int VersionMask = 0x00FFFF00; // discards build and rev. numbers

    // 1, 3, 0
    private const int UnicodeVersion = 66304;

    /// <summary>
    /// Upper bounds, in encoded bytes, that ReadEncodedString enforces on each field; a stored
    /// length above the bound for its field makes the whole module invalid. They are checked only
    /// when reading.
    /// </summary>
    private const int MaximumPasswordSize = 80;
    private const int MaximumFileNameSize = 255;
    private const int MaximumCaptionSize = 30;
    private const int MaximumStringSize = 256;
    private const int MaximumMessageSize = 2000;
    private const int MaximumLicenseSize = 8000;
    private const int MaximumTitleSize = 100;

    // configuration strings
    private string m_defaultPassword = string.Empty;
    private string m_defaultDestinationFolder = string.Empty;
    /// <summary>
    /// On read, collects the single-command slot plus every action line that is not a recognised
    /// #C, #R or #K entry; on write, its items are appended last to the action text.
    /// </summary>
    private StringList m_executeAfter = new StringList();
    private ExtensionAssociationList m_extensionsToAssociate = new ExtensionAssociationList();
    /// <summary>
    /// Serialized as '#C' source '|' destination lines in the action text and rebuilt from those
    /// lines on read.
    /// </summary>
    private FileCopyList m_filesToCopy = new FileCopyList();
    /// <summary>
    /// Serialized as '#R' lines in the action text, one line per entry.
    /// </summary>
    private StringList m_dllsToRegister = new StringList();
    /// <summary>
    /// Starts with an empty title; ReadConfiguration replaces both its title and its items.
    /// </summary>
    private ProgramGroup m_programGroup = new ProgramGroup( "" );
    /// <summary>
    /// Serialized as '#K' lines with three '|'-separated fields; the third field's form depends on
    /// the value's type.
    /// </summary>
    private RegistryKeyList m_registryKeys = new RegistryKeyList();
    private ButtonCaptionList m_buttonCaptions = new ButtonCaptionList();
    private DialogMessageList m_dialogMessages = new DialogMessageList();
    private DialogStringList m_dialogStrings = new DialogStringList();

    private string m_trialTitle = string.Empty;
    private string m_trialMessage = string.Empty;

    /// <summary>
    /// This string and the next are written as they are, without placeholder conversion, into the
    /// two slots that ReadConfiguration reads only to skip.
    /// </summary>
    private const string ShareNameDialogString = "%s on '%c'";
    private const string NetworkDialogString = "Entire Network";
    /// <summary>
    /// Written into the trial-title slot only when Licenser.IsTrial is set; otherwise that slot
    /// receives an empty string.
    /// </summary>
    private const string TrialTitle = "Xceed Zip Self-Extractor - Trial Version";
    private const string TrialMessage = "This self-extracting zip file was created with the free trial version of Xceed Zip for .NET.  You cannot distribute files created with the free trial version of Xceed Zip for .NET.  Registering your copy of Xceed Zip for .NET will remove this screen.\n\nwww.mivovio.com";

    // other configuration values
    private MemoryFile m_configuration;
    /// <summary>
    /// True only while SetInternalSourceModule is loading a module that carries a configuration
    /// block (held in m_configuration). While it is set, OnChanged leaves m_configuration in place,
    /// so the many list changes ReadConfiguration makes do not discard the block it has just
    /// stored.
    /// </summary>
    private bool m_keepConfig;
    private int m_configVersion;

    private ExistingFileBehavior m_existingFileBehavior;
    private Icon m_icon;
    private bool m_deleteUnzippedFiles;
    /// <summary>
    /// Selects both the signature and the character encoding of every string field on write;
    /// ReadConfiguration sets it from whichever signature the loaded block carries.
    /// </summary>
    private bool m_writeUnicodeStrings;
    
    private const string InvalidSfxConfigMessage = "Invalid SFX configuration.";
    #endregion

    #region Constructors/Destructor

    /// <summary>
    /// Initializes a new instance of the XceedSfxPrefix class based on the 
    /// specified Sfx prefix file.
    /// </summary>
    /// <param name="sourceModule">An AbstractFile instance representing the stand-alone 
    /// Sfx prefix File.</param>
    public XceedSfxPrefix( AbstractFile sourceModule )
      : base( sourceModule )
    {
      // Handlers are attached only after the base constructor has run. C# field initializers run
      // before the base constructor, so the lists already exist at that point, but any changes
      // made to them during base construction don't reach MemberChanged.
      this.Init();
    }

    /// <summary>
    /// The int argument only selects this overload and is passed on unchanged to the matching base
    /// constructor.
    /// </summary>
    internal XceedSfxPrefix( MemoryFile storageFile, int dummy )
      : base( storageFile, dummy )
    {
      this.Init();
    }

    /// <summary>
    /// Finalizes an instance of the XceedSfxPrefix class.
    /// </summary>
    ~XceedSfxPrefix()
    {
      // removes the attached events handlers
      ( m_executeAfter as INotifyChanges ).Changed -= new ChangedEventHandler( this.MemberChanged );
      ( m_extensionsToAssociate as INotifyChanges ).Changed -= new ChangedEventHandler( this.MemberChanged );
      ( m_filesToCopy as INotifyChanges ).Changed -= new ChangedEventHandler( this.MemberChanged );
      ( m_dllsToRegister as INotifyChanges ).Changed -= new ChangedEventHandler( this.MemberChanged );
      ( m_registryKeys as INotifyChanges ).Changed -= new ChangedEventHandler( this.MemberChanged );
      ( m_buttonCaptions as INotifyChanges ).Changed -= new ChangedEventHandler( this.MemberChanged );
      ( m_dialogMessages as INotifyChanges ).Changed -= new ChangedEventHandler( this.MemberChanged );
      ( m_dialogStrings as INotifyChanges ).Changed -= new ChangedEventHandler( this.MemberChanged );
      ( m_programGroup as INotifyChanges ).Changed -= new ChangedEventHandler( this.MemberChanged );
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Routes change notifications from all nine collection members into OnChanged, which drops any
    /// kept configuration so that the next write re-serializes every field; the finalizer detaches
    /// the same nine handlers.
    /// </summary>
    private void Init()
    {
      // attaches events handlers
      ( m_executeAfter as INotifyChanges ).Changed += new ChangedEventHandler( this.MemberChanged );
      ( m_extensionsToAssociate as INotifyChanges ).Changed += new ChangedEventHandler( this.MemberChanged );
      ( m_filesToCopy as INotifyChanges ).Changed += new ChangedEventHandler( this.MemberChanged );
      ( m_dllsToRegister as INotifyChanges ).Changed += new ChangedEventHandler( this.MemberChanged );
      ( m_registryKeys as INotifyChanges ).Changed += new ChangedEventHandler( this.MemberChanged );
      ( m_buttonCaptions as INotifyChanges ).Changed += new ChangedEventHandler( this.MemberChanged );
      ( m_dialogMessages as INotifyChanges ).Changed += new ChangedEventHandler( this.MemberChanged );
      ( m_dialogStrings as INotifyChanges ).Changed += new ChangedEventHandler( this.MemberChanged );
      ( m_programGroup as INotifyChanges ).Changed += new ChangedEventHandler( this.MemberChanged );
    }

    #endregion

    #region Public properties

    /// <summary>
    /// Gets or sets the default password assigned to the Password button.
    /// </summary>
    public string DefaultPassword
    {
      get
      {
        return m_defaultPassword;
      }

      // The password is serialized on write, but ReadConfiguration reads the stored password and
      // discards it, so loading a module leaves this value as it was.
      set
      {
        m_defaultPassword = value;
        this.OnChanged();
      }
    }

    /// <summary>
    /// Gets or sets the default destination folder.
    /// </summary>
    public string DefaultDestinationFolder
    {
      get
      {
        return m_defaultDestinationFolder;
      }

      set
      {
        m_defaultDestinationFolder = value;
        this.OnChanged();
      }
    }

    /// <summary>
    /// Gets a list of processes to launch after the operation has been completed.
    /// </summary>
    public StringList ExecuteAfter
    {
      get
      {
        return m_executeAfter;
      }
    }

    /// <summary>
    /// Gets or sets what do do when attempting to write over an existing file.
    /// </summary>
    public ExistingFileBehavior ExistingFileBehavior
    {
      get
      {
        return m_existingFileBehavior;
      }

      set
      {
        // Enum.IsDefined rejects casted numbers outside the declared members; the value is written
        // as a 16-bit word, and on read only values 0 to 3 are accepted.
        if( !Enum.IsDefined( typeof( ExistingFileBehavior ), value ) )
          throw new ArgumentException( "Unknown enumeration value.", "value" );

        m_existingFileBehavior = value;
        this.OnChanged();
      }
    }

    /// <summary>
    /// Gets a list of file types to be associated with an application.
    /// </summary>
    public ExtensionAssociationList ExtensionsToAssociate
    {
      get
      {
        return m_extensionsToAssociate;
      }
    }

    /// <summary>
    /// Gets a list of files to be copied to a specific folder at extraction time.
    /// </summary>
    public FileCopyList FilesToCopy
    {
      get
      {
        return m_filesToCopy;
      }
    }

    /// <summary>
    /// Gets a list of files to register as Dlls.
    /// </summary>
    public StringList DllsToRegister
    {
      get
      {
        return m_dllsToRegister;
      }
    }

    /// <summary>
    /// Gets or sets the Icon to use.
    /// </summary>
    public Icon Icon
    {
      get
      {
        return m_icon;
      }

      set
      {
        // The previous icon belongs to this object and is disposed before it is replaced; the icon
        // passed in is never disposed here and stays the caller's.
        if( m_icon != null )
        {
          m_icon.Dispose();
          m_icon = null;
        }

        if( value == null )
        {
          m_icon = null;
        }
        else
        {
          if( ( value.Width != 32 ) || ( value.Height != 32 ) )
            throw new ArgumentException( "The icon size must be 32 by 32.", "Icon" );
          
          // workaround for the System.Drawing.Icon.get_Size Win 98 bug  
          // we do it by creating a new icon from a memory stream, 
          // thus avoiding the normal way of loading an icon         
          MemoryStream stream = new MemoryStream( 1024 );
          // Round-tripping through a stream gives this object its own Icon instance, independent
          // of the one passed in, which is why disposing it on the next set is allowed.
          value.Save( stream );
          stream.Seek( 0, SeekOrigin.Begin );
          m_icon = new Icon( stream );
          stream.Close();
        }

        // OnChanged is raised even when the icon is cleared, so any kept configuration block is
        // dropped and regenerated on the next write, although the icon is not stored in that
        // block.
        this.OnChanged();
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether files that were extracted should automatically 
    /// be deleted when the user exits the application.
    /// </summary>
    public bool DeleteUnzippedFiles
    {
      get
      {
        return m_deleteUnzippedFiles;
      }

      set
      {
        m_deleteUnzippedFiles = value;
        this.OnChanged();
      }
    }

    /// <summary>
    /// Gets the program group.
    /// </summary>
    public ProgramGroup ProgramGroup
    {
      get
      {
        return m_programGroup;
      }
    }

    /// <summary>
    /// Gets a list of registry keys to add.
    /// </summary>
    public RegistryKeyList RegistryKeys
    {
      get
      {
        return m_registryKeys;
      }
    }

    /// <summary>
    /// Gets the captions of the buttons of the main dialog.
    /// </summary>
    public ButtonCaptionList ButtonCaptions
    {
      get
      {
        return m_buttonCaptions;
      }
    }

    /// <summary>
    /// Gets the message to display for each operationg stage.
    /// </summary>
    public DialogMessageList DialogMessages
    {
      get
      {
        return m_dialogMessages;
      }
    }

    /// <summary>
    /// Gets the title strings displayed on the main window.
    /// </summary>
    public DialogStringList DialogStrings
    {
      get
      {
        return m_dialogStrings;
      }
    }

    /// <summary>
    /// Gets or sets a value indicating if all configuration strings should be written as Unicode
    /// strings.
    /// </summary>
    public bool WriteConfigurationStringsAsUnicode
    {
      get
      {
        return m_writeUnicodeStrings;
      }

      // This setter does not call OnChanged: if a configuration block was kept from a loaded
      // module, that block is still copied verbatim, and the flag only takes effect on a later
      // full re-serialization.
      set
      {
        m_writeUnicodeStrings = value;
      }
    }

    #endregion

    #region Protected methods

    protected override void SetInternalSourceModule( MemoryFile sourceModule )
    {
      try
      {
        // The stream is opened on the in-memory module so that the configuration can be cut off
        // through it (via SetLength) before the base class stores the module.
        using( Stream module = sourceModule.OpenRead() )
        {
          // check if this is an Xceed SFX
          if( !XceedSfxPrefix.IsXceedSfx( module, sourceModule.Size ) )
            throw new InvalidSfxModuleException( "This module is not recognized as an Xceed Sfx Module." );

          // check the version
          int version = XceedSfxPrefix.GetXceedSfxVersion( module );

          // check if the version has the right ID
          if( ( ( version & 0xFF000000 ) != ( 1 << 28 ) ) &&
              ( ( version & 0xFF000000 ) != ( 2 << 28 ) ) )
            throw new InvalidSfxModuleException( "This module is not recognized as an Xceed Sfx Module." );

          // Example: stored bytes 10 01 03 05 read as 0x10010305. The top byte equals 1 << 28, so
          // the ID test passes, and masking gives 0x00010300, equal to both limits, so the module
          // is accepted. Bytes 10 01 04 00 would mask to 0x00010400 and fail the maximum test.
          if( ( version & VersionMask ) < MinimumVersion )
            throw new InvalidSfxModuleException( "The version of this Xceed Sfx Module is not supported." );

          if( ( version & VersionMask ) > MaximumVersion )
            throw new InvalidSfxModuleException( "The version of this Xceed Sfx Module is not supported." );

          // Stored masked, so the build and revision bytes are not kept.
          m_configVersion = ( version & VersionMask );

          // read the configuration
          long offset = module.Position;
          // Everything from the current position, just after the version word, to the end of the
          // module is treated as the configuration. A module that ends right there skips reading,
          // and the current settings stay as they are.
          if( offset < sourceModule.Size )
          {
            // Must be set before reading, so that the list changes ReadConfiguration triggers do
            // not wipe the block it has just stored.
            m_keepConfig = true;
            this.ReadConfiguration( module, sourceModule.Size - offset );
          }

          // delete the configuration
          module.SetLength( offset );
        }

        // we chain to the base class to avoid recursion
        base.SetInternalSourceModule( sourceModule );
      }
      finally
      {
        // Reset on both success and failure, so that later edits drop the kept block as usual.
        m_keepConfig = false;
      }
    }

    override internal protected void WriteSfxPrefix( Stream stream )
    {
      MemoryFile oldModule = null;

      // Icon patching works on a temporary copy so the stored module is never altered;
      // base.WriteSfxPrefix reads from m_sourceModule, which is why the copy is swapped in for the
      // duration of that call.
      if( m_icon != null )
      {
        // copy the module to another module to change the icon
        oldModule = m_sourceModule;
        m_sourceModule = new MemoryFile();
        oldModule.CopyTo( m_sourceModule, true );

        // Save the icon to memory
        MemoryStream memoryStream = new MemoryStream();

        try
        {
          m_icon.Save( memoryStream );
        }
        finally
        {
          // MemoryStream.ToArray still returns the contents after Close, so closing here does not
          // lose the saved icon bytes.
          memoryStream.Close();
        }

        // Workaround for 24 bit icons that crust on Windows95/98/Me/CE.  If the icon is 24-bit,
        // we set the depth to 128.  This is a magical # that we use in UncompressIcon to know
        // if we have to deal with the 24-bit icon problem.  This works on NT-based platforms too.
        byte[] buffer = memoryStream.ToArray();

        // Only a saved icon of exactly this byte length is patched into the module copy; for any
        // other size, the copy is written out unchanged from the stored module.
        if( buffer.Length == 766 )
        {
          // This byte is changed before the header is copied below, so the search pattern already
          // contains the changed value.
          buffer[ 42 ] = 128;

          // The 24 bytes starting at offset 22 of the saved icon form the pattern that is looked
          // for in the module copy.
          byte[] header = new byte[ 24 ];
          Array.Copy( buffer, 22, header, 0, header.Length );

          long iconPos = -1;
          using( Stream sourceStream = m_sourceModule.OpenRead() )
          {
            StreamSearcher searcher = new StreamSearcher( sourceStream );
            // The stream position after a successful Find becomes the write point; if the pattern
            // is absent, iconPos stays -1 and nothing is written.
            if( searcher.Find( header ) )
              iconPos = sourceStream.Position;
          }

          if( iconPos != -1 )
          {
            using( Stream tempStream = m_sourceModule.OpenWrite( false ) )
            {
              tempStream.Seek( iconPos, SeekOrigin.Begin );
              // Writes the remaining icon bytes, from offset 46 (22 + 24) to the end, which is 720
              // bytes for a 766-byte icon, over the module copy at that position.
              tempStream.Write( buffer, 22 + header.Length, buffer.Length - 22 - header.Length );
            }
          }
        }
      }

      // Writes the executable part; the configuration then follows directly after it in the same
      // stream.
      base.WriteSfxPrefix( stream );

      // Deletes the patched copy and puts the stored module back, so that later writes start again
      // from the unpatched module.
      if( oldModule != null )
      {
        // cleanup the new module
        m_sourceModule.Delete();
        m_sourceModule = oldModule;
      }

      // A null m_configuration means either that no block was loaded or that a setting has changed
      // since loading, so every field is re-serialized from the properties; otherwise the loaded
      // bytes are copied as they are.
      if( m_configuration == null )
      {
        BinaryWriter writer = new BinaryWriter( new TransientStream( stream ) );

        try
        {
          XceedSfxPrefix.WriteConfigSignature( writer, m_writeUnicodeStrings );

          // Seed for the rolling key; ReadConfiguration starts from the same value. Every field
          // written after this point changes the key, so this sequence must match the read order
          // field for field.
          ushort key = 15510;

          // The eight leading flags record whether each message is non-empty; ReadConfiguration
          // reads them only to advance the key and then discards them.
          XceedSfxPrefix.WriteEncodedBoolean( writer, ( m_dialogMessages[ Xceed.Zip.Sfx.DialogMessages.DestinationFolder ].Length > 0 ), ref key );
          XceedSfxPrefix.WriteEncodedBoolean( writer, ( m_dialogMessages[ Xceed.Zip.Sfx.DialogMessages.Progress ].Length > 0 ), ref key );
          XceedSfxPrefix.WriteEncodedBoolean( writer, ( m_dialogMessages[ Xceed.Zip.Sfx.DialogMessages.Password ].Length > 0 ), ref key );
          XceedSfxPrefix.WriteEncodedBoolean( writer, ( m_dialogMessages[ Xceed.Zip.Sfx.DialogMessages.CreateFolder ].Length > 0 ), ref key );
          XceedSfxPrefix.WriteEncodedBoolean( writer, ( m_dialogMessages[ Xceed.Zip.Sfx.DialogMessages.Success ].Length > 0 ), ref key );
          XceedSfxPrefix.WriteEncodedBoolean( writer, ( m_dialogMessages[ Xceed.Zip.Sfx.DialogMessages.Error ].Length > 0 ), ref key );
          XceedSfxPrefix.WriteEncodedBoolean( writer, ( m_dialogMessages[ Xceed.Zip.Sfx.DialogMessages.ErrorCreatingFolder ].Length > 0 ), ref key );
          XceedSfxPrefix.WriteEncodedBoolean( writer, ( m_dialogMessages[ Xceed.Zip.Sfx.DialogMessages.Introduction ].Length > 0 ), ref key );
          // Writes one caption for each Buttons value from Unzip through Refresh, in enum order;
          // the reader loops over the same range.
          for( int i = (int)Buttons.Unzip; i <= (int)Buttons.Refresh; i++ )
            XceedSfxPrefix.WriteEncodedString( writer, m_buttonCaptions[ (Buttons)i ], m_writeUnicodeStrings, ref key );
          XceedSfxPrefix.WriteEncodedString( writer, m_defaultPassword, m_writeUnicodeStrings, ref key );
          // Written as a 16-bit word; the reader rejects any value above 3.
          XceedSfxPrefix.WriteEncodedWord( writer, (ushort)m_existingFileBehavior, ref key );
          XceedSfxPrefix.WriteEncodedString( writer, ReplaceNewVariables( m_defaultDestinationFolder ), m_writeUnicodeStrings, ref key );
          // An empty string goes into the single-command slot; ReadConfiguration would add a
          // non-empty value there to ExecuteAfter. All commands are written into the action text
          // below instead.
          XceedSfxPrefix.WriteEncodedString( writer, String.Empty, m_writeUnicodeStrings, ref key );

          // The action text has one entry per line, separated by CRLF: copy entries first, then
          // DLL registrations, then registry keys, then plain commands. ReadConfiguration sorts
          // each line back into its list by the #C, #R or #K prefix.
          string buttonActions = String.Empty;

          foreach( FileCopy fileCopy in m_filesToCopy )
          {
            if( buttonActions.Length > 0 )
              buttonActions += "\r\n";

            // Example: source a.txt with destination <TempFolder>\a.txt gives the line
            // #Ca.txt|<TempFolder>\a.txt, and the tag becomes %t when the whole text passes
            // through ReplaceNewVariables.
            buttonActions += "#C" + fileCopy.SourceFileName + "|" + fileCopy.DestinationFileName;
          }

          foreach( string dllToRegister in m_dllsToRegister )
          {
            if( buttonActions.Length > 0 )
              buttonActions += "\r\n";

            buttonActions += "#R" + dllToRegister;
          }

          foreach( RegistryKey registryKey in m_registryKeys )
          {
            if( buttonActions.Length > 0 )
              buttonActions += "\r\n";

            // The reader splits this line on every '|' and requires exactly three fields: key
            // name, value name and value.
            string thisKey = "#K" + registryKey.KeyName + "|" + registryKey.ValueName + "|";
            // An int is written bare and read back with int.Parse; a byte array gets the X"..."
            // form; any other value is written as its ToString text in double quotes.
            if( registryKey.Value is int )
              thisKey += ( (int)registryKey.Value ).ToString();
            else if( registryKey.Value is byte[] )
            {
              // Example: the bytes { 0x0A, 0xFF } become X"\x00A\x0FF". Each byte takes exactly
              // five characters, which is the layout ReadConfiguration checks with length % 5.
              thisKey += "X\"";
              foreach( byte value in (byte[])registryKey.Value )
                thisKey += @"\x" + value.ToString( "X3" );

              thisKey += "\"";
            }
            else
              thisKey += ( "\"" + registryKey.Value.ToString() + "\"" );
            buttonActions += ( thisKey );
          }

          foreach( string toExecute in m_executeAfter )
          {
            if( buttonActions.Length > 0 )
              buttonActions += "\r\n";

            // Plain commands are written without a prefix; on read, any line that is not a
            // recognised prefixed entry goes back to ExecuteAfter.
            buttonActions += toExecute;
          }

          // The whole action text is turned back into % codes in one pass, so tags inside file
          // names and commands are converted as well.
          XceedSfxPrefix.WriteEncodedString( writer, ReplaceNewVariables( buttonActions ), m_writeUnicodeStrings, ref key );

          // The message slots follow in a fixed order that ReadConfiguration mirrors one for one;
          // each slot has its <Tag> placeholders turned back into % codes.
          XceedSfxPrefix.WriteEncodedString( writer, ReplaceNewVariables( m_dialogMessages[ Xceed.Zip.Sfx.DialogMessages.DestinationFolder ] ), m_writeUnicodeStrings, ref key );
          XceedSfxPrefix.WriteEncodedString( writer, ReplaceNewVariables( m_dialogMessages[ Xceed.Zip.Sfx.DialogMessages.Password ] ), m_writeUnicodeStrings, ref key );
          XceedSfxPrefix.WriteEncodedString( writer, ReplaceNewVariables( m_dialogMessages[ Xceed.Zip.Sfx.DialogMessages.InsertLastDisk ] ), m_writeUnicodeStrings, ref key );
          XceedSfxPrefix.WriteEncodedString( writer, ReplaceNewVariables( m_dialogMessages[ Xceed.Zip.Sfx.DialogMessages.InsertDisk ] ), m_writeUnicodeStrings, ref key );
          XceedSfxPrefix.WriteEncodedString( writer, ReplaceNewVariables( m_dialogMessages[ Xceed.Zip.Sfx.DialogMessages.AbortUnzip ] ), m_writeUnicodeStrings, ref key );

          XceedSfxPrefix.WriteEncodedString( writer, ReplaceNewVariables( m_dialogMessages[ Xceed.Zip.Sfx.DialogMessages.CreateFolder ] ), m_writeUnicodeStrings, ref key );
          XceedSfxPrefix.WriteEncodedString( writer, ReplaceNewVariables( m_dialogMessages[ Xceed.Zip.Sfx.DialogMessages.Overwrite ] ), m_writeUnicodeStrings, ref key );
          XceedSfxPrefix.WriteEncodedString( writer, ReplaceNewVariables( m_dialogMessages[ Xceed.Zip.Sfx.DialogMessages.Progress ] ), m_writeUnicodeStrings, ref key );
          XceedSfxPrefix.WriteEncodedString( writer, ReplaceNewVariables( m_dialogStrings[ Xceed.Zip.Sfx.DialogStrings.ProgressBar ] ), m_writeUnicodeStrings, ref key );
          XceedSfxPrefix.WriteEncodedString( writer, ReplaceNewVariables( m_dialogStrings[ Xceed.Zip.Sfx.DialogStrings.Title ] ), m_writeUnicodeStrings, ref key );
          XceedSfxPrefix.WriteEncodedString( writer, ReplaceNewVariables( m_dialogStrings[ Xceed.Zip.Sfx.DialogStrings.CurrentFolder ] ), m_writeUnicodeStrings, ref key );
          // These two fixed strings go out without placeholder conversion; the reader skips both
          // slots.
          XceedSfxPrefix.WriteEncodedString( writer, ShareNameDialogString, m_writeUnicodeStrings, ref key );
          XceedSfxPrefix.WriteEncodedString( writer, NetworkDialogString, m_writeUnicodeStrings, ref key );

          // The trial-title slot depends only on Licenser.IsTrial and never on a value read from a
          // loaded module.
          if( Licenser.IsTrial )
            XceedSfxPrefix.WriteEncodedString( writer, TrialTitle, m_writeUnicodeStrings, ref key );
          else
            XceedSfxPrefix.WriteEncodedString( writer, "", m_writeUnicodeStrings, ref key );

          XceedSfxPrefix.WriteEncodedString( writer, ReplaceNewVariables( m_dialogMessages[ Xceed.Zip.Sfx.DialogMessages.Success ] ), m_writeUnicodeStrings, ref key );

          XceedSfxPrefix.WriteEncodedString( writer, ReplaceNewVariables( m_dialogMessages[ Xceed.Zip.Sfx.DialogMessages.Error ] ), m_writeUnicodeStrings, ref key );
          XceedSfxPrefix.WriteEncodedString( writer, ReplaceNewVariables( m_dialogMessages[ Xceed.Zip.Sfx.DialogMessages.ErrorCreatingFolder ] ), m_writeUnicodeStrings, ref key );
          XceedSfxPrefix.WriteEncodedString( writer, ReplaceNewVariables( m_dialogMessages[ Xceed.Zip.Sfx.DialogMessages.Introduction ] ), m_writeUnicodeStrings, ref key );

          if( Licenser.IsTrial )
            XceedSfxPrefix.WriteEncodedString( writer, TrialMessage, m_writeUnicodeStrings, ref key );
          else
            XceedSfxPrefix.WriteEncodedString( writer, "", m_writeUnicodeStrings, ref key );

          // The program group is written as its title followed by a single multi-line string
          // holding its items.
          XceedSfxPrefix.WriteEncodedString( writer, ReplaceNewVariables( m_programGroup.Title ), m_writeUnicodeStrings, ref key );

          string programGroup = String.Empty;
          foreach( ProgramGroupItem item in m_programGroup.Items )
          {
            if( programGroup.Length > 0 )
              programGroup += "\r\n";

            // Each item line has the form FileToOpen|Description; the reader requires exactly two
            // '|'-separated fields.
            programGroup += item.FileToOpen + "|" + item.Description;
          }
          XceedSfxPrefix.WriteEncodedString( writer, ReplaceNewVariables( programGroup ), m_writeUnicodeStrings, ref key );


          string extensionsToAssociate = String.Empty;
          foreach( ExtensionAssociation extensionAssociation in m_extensionsToAssociate )
          {
            if( extensionsToAssociate.Length > 0 )
              extensionsToAssociate += "\r\n";

            // Three fields per line, matching the reader's check for exactly three parts.
            extensionsToAssociate += extensionAssociation.Extension + "|" + extensionAssociation.Application + "|" + extensionAssociation.Description;
          }
          XceedSfxPrefix.WriteEncodedString( writer, ReplaceNewVariables( extensionsToAssociate ), m_writeUnicodeStrings, ref key );


          // From here on, the remaining fields must stay in this order: the delete flag, license
          // text, license flag, the Agree and Refuse captions, then the padding words.
          XceedSfxPrefix.WriteEncodedBoolean( writer, m_deleteUnzippedFiles, ref key );
          XceedSfxPrefix.WriteEncodedString( writer, ReplaceNewVariables( m_dialogMessages[ Xceed.Zip.Sfx.DialogMessages.License ] ), m_writeUnicodeStrings, ref key );
          // This flag mirrors whether the license text is non-empty; the reader discards it.
          XceedSfxPrefix.WriteEncodedBoolean( writer, ( m_dialogMessages[ Xceed.Zip.Sfx.DialogMessages.License ].Length > 0 ), ref key );
          XceedSfxPrefix.WriteEncodedString( writer, m_buttonCaptions[ Buttons.Agree ], m_writeUnicodeStrings, ref key );
          XceedSfxPrefix.WriteEncodedString( writer, m_buttonCaptions[ Buttons.Refuse ], m_writeUnicodeStrings, ref key );

          XceedSfxPrefix.WriteEncodedWord( writer, 0, ref key ); // unused, but required
          XceedSfxPrefix.WriteEncodedWord( writer, 0, ref key ); // unused, but required
          XceedSfxPrefix.WriteEncodedWord( writer, 0, ref key ); // unused, but required
          XceedSfxPrefix.WriteEncodedWord( writer, 0, ref key ); // unused, but required
          XceedSfxPrefix.WriteEncodedBoolean( writer, false, ref key ); // unused, but required
        }
        finally
        {
          writer.Close();
        }
      }
      else
      {
        // Verbatim copy of the block read at load time, including its signature, so the string
        // encoding found at load is preserved.
        using( Stream source = m_configuration.OpenRead() )
        {
          StreamCopy.Copy( source, stream, m_configuration.Size );
        }
      }
    }

    /// <summary>
    /// Drops the kept configuration block unless a load is in progress, which forces the next
    /// WriteSfxPrefix to re-serialize every field from the current property values.
    /// </summary>
    override protected void OnChanged()
    {
      if( !m_keepConfig )
        m_configuration = null;

      base.OnChanged();
    }

    #endregion

    #region Internal methods

    /// <summary>
    /// Searches only the first maxSize bytes of the prefix for SfxSignature, through a window over
    /// the caller's stream; SetInternalSourceModule then reads the version word at that stream's
    /// current position.
    /// </summary>
    internal static bool IsXceedSfx( Stream prefix, long maxSize )
    {
      using( Stream stream = new WindowStream( new TransientStream( prefix ), 0, maxSize ) )
      {
        StreamSearcher searcher = new StreamSearcher( stream );
        return searcher.Find( SfxSignature );
      }
    }

    /// <summary>
    /// Reads exactly four bytes, looping because Read may return fewer than requested, and throws
    /// EndOfStreamException if the stream ends first. The bytes are combined big-endian: 10 01 03
    /// 00 yields 0x10010300.
    /// </summary>
    internal static int GetXceedSfxVersion( Stream prefix )
    {
      byte[] version = new byte[ 4 ];

      int totalRead = 0;
      while( totalRead < 4 )
      {
        int read = prefix.Read( version, totalRead, version.Length - totalRead );
        if( read == 0 )
          throw new EndOfStreamException( "Premature end of stream reached." );

        totalRead += read;
      }

      return (int)( version[ 3 ] + ( version[ 2 ] << 8 ) + ( version[ 1 ] << 16 ) + ( version[ 0 ] << 24 ) );
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Copies size bytes from the module's current position into a MemoryFile, keeps that file as
    /// m_configuration, and then decodes it field by field with the same rolling key the writer
    /// uses. Every field must be read, even the discarded ones, because each read advances the key;
    /// skipping one would garble every field after it.
    /// </summary>
    private void ReadConfiguration( Stream moduleStream, long size )
    {
      if( size > int.MaxValue )
        throw new OverflowException( "Cannot handle configurations bigger than 2 gigs."  );

      // we copy the configuration to another stream so that we don't use up a lot of memory
      MemoryFile configurationFile = new MemoryFile();

      if( !configurationFile.Exists )
        configurationFile.Create();

      using( Stream tempStream = configurationFile.OpenWrite( true ) )
      {
        StreamCopy.Copy( moduleStream, tempStream, size );
      }

      // Stored before parsing, so that WriteSfxPrefix can copy these exact bytes back out if
      // nothing changes afterwards.
      m_configuration = configurationFile;

      BinaryReader reader = new BinaryReader( m_configuration.OpenRead() );

      try
      {
        bool decodeAsUnicode;
        // The detected format sets the string encoding for the rest of this block and for later
        // writes.
        XceedSfxPrefix.ReadConfigSignature( reader, out decodeAsUnicode );
        m_writeUnicodeStrings = decodeAsUnicode;

        // Same seed as the writer; the sequence of reads below must match WriteSfxPrefix exactly.
        ushort key = 15510;

        // Show destination folder;  no longer used
        XceedSfxPrefix.ReadEncodedBoolean( reader, ref key );
        // Show progress; no longer used
        XceedSfxPrefix.ReadEncodedBoolean( reader, ref key );
        // Show password; no longer used
        XceedSfxPrefix.ReadEncodedBoolean( reader, ref key );

        // The remaining five flags are also read only to advance the key.
        XceedSfxPrefix.ReadEncodedBoolean( reader, ref key );
        XceedSfxPrefix.ReadEncodedBoolean( reader, ref key );
        XceedSfxPrefix.ReadEncodedBoolean( reader, ref key );
        XceedSfxPrefix.ReadEncodedBoolean( reader, ref key );
        XceedSfxPrefix.ReadEncodedBoolean( reader, ref key );

        // Button captions
        for( int i = (int)Buttons.Unzip; i <= (int)Buttons.Refresh; i++ )
          m_buttonCaptions[ (Buttons)i ] = XceedSfxPrefix.ReadEncodedString( reader, MaximumCaptionSize, decodeAsUnicode, ref key );
        // Password; no longer used
        XceedSfxPrefix.ReadEncodedString( reader, MaximumPasswordSize, decodeAsUnicode, ref key );

        // existing files
        ushort existingFileBehavior = XceedSfxPrefix.ReadEncodedWord( reader, ref key );
        // Values above 3 make the module invalid.
        if( ( existingFileBehavior < 0 ) || ( existingFileBehavior > 3 ) )
          throw new InvalidSfxModuleException( InvalidSfxConfigMessage );

        m_existingFileBehavior = (ExistingFileBehavior)existingFileBehavior;

        // destination folder
        string temp = XceedSfxPrefix.ReadEncodedString( reader, MaximumFileNameSize, decodeAsUnicode, ref key );
        // Percent codes become <Tag> placeholders; because allowNumbers is false, %e becomes
        // <SfxFolder>.
        m_defaultDestinationFolder = ReplaceOldVariables( temp, false );

        // The four lists fed by action lines are cleared first, so a load replaces their contents
        // instead of adding to them.
        m_executeAfter.Clear();
        m_filesToCopy.Clear();
        m_dllsToRegister.Clear();
        m_registryKeys.Clear();

        // Files to parse on buttons
        temp = XceedSfxPrefix.ReadEncodedString( reader, MaximumFileNameSize, decodeAsUnicode, ref key );

        // A non-empty single-command slot goes to ExecuteAfter; WriteSfxPrefix always leaves this
        // slot empty.
        if( temp.Length > 0 )
          m_executeAfter.Add( ReplaceOldVariables( temp, false ) );

        // Files to parse on buttons
        temp = XceedSfxPrefix.ReadEncodedString( reader, MaximumMessageSize, decodeAsUnicode, ref key );

        // Each line of the action text is examined for a type prefix and sorted into its list.
        StringList lines = new StringList( ReplaceOldVariables( temp, false ) );
        foreach( string unparsedLine in lines )
        {
          if( unparsedLine.Length > 0 )
          {
            bool applyToAllButtons = true;

            // A '#' line needs at least two characters to be examined; Substring(2) drops the '#'
            // and the type letter, so '#Rfoo.dll' gives 'foo.dll'.
            if( ( unparsedLine[ 0 ] == '#' ) && ( unparsedLine.Length > 1 ) )
            {
              string parsedLine = unparsedLine.Substring( 2, unparsedLine.Length - 2 );

              // A bare '#C' with nothing after the letter, or a line with an unrecognised letter,
              // falls through with applyToAllButtons still true, so the whole line lands in
              // ExecuteAfter.
              if( parsedLine != null && parsedLine.Length > 0 )
              {
                switch( unparsedLine[ 1 ] )
                {
                  // file to copy
                  case 'C':
                  case 'c':
                    // Must split into exactly a source and a destination; any other count rejects
                    // the whole module.
                    string[] values = parsedLine.Split( new char[] { '|' } );
                    if( values.Length != 2 )
                      throw new InvalidSfxModuleException( InvalidSfxConfigMessage );

                    m_filesToCopy.Add( values[ 0 ], values[ 1 ] );
                    applyToAllButtons = false;
                    break;

                  // DLL to register
                  case 'R':
                  case 'r':
                    m_dllsToRegister.Add( parsedLine );
                    applyToAllButtons = false;
                    break;

                  // registry key
                  case 'K':
                  case 'k':
                    values = parsedLine.Split( new char[] { '|' } );
                    object keyValue = null;

                    if( values.Length != 3 )
                      throw new InvalidSfxModuleException( InvalidSfxConfigMessage );

                    // A quoted value becomes a string without its quotes; an empty value has no
                    // closing quote and is rejected; an X"..." value becomes a byte array;
                    // anything else must parse as an int.
                    if( values[ 2 ].Length == 0 || values[ 2 ].StartsWith( "\"" ) )
                    {
                      if( !values[ 2 ].EndsWith( "\"" ) )
                        throw new InvalidSfxModuleException( InvalidSfxConfigMessage );

                      keyValue = values[ 2 ].Substring( 1, values[ 2 ].Length - 2 );
                    }
                    else if( ( values[ 2 ].Length >= 3 ) && values[ 2 ].StartsWith( "X\"" ) && values[ 2 ].EndsWith( "\"" ) )
                    {
                      // Drops the leading X" and the trailing quote. Example: X"\x00A\x0FF" leaves
                      // \x00A\x0FF, of length 10, giving two bytes. Each parse takes the three hex
                      // digits after the two-character \x, yielding 10 and 255.
                      string hex = values[ 2 ].Substring( 2, values[ 2 ].Length - 3 );
                      if( ( hex.Length % 5 ) != 0 )
                        throw new InvalidSfxModuleException( InvalidSfxConfigMessage );

                      byte[] bytes = new byte[ hex.Length / 5 ];
                      try
                      {
                        for( int j = 0; j < bytes.Length; j++ )
                          bytes[ j ] = byte.Parse( hex.Substring( j * 5 + 2, 3 ), System.Globalization.NumberStyles.HexNumber );
                      }
                      catch
                      {
                        // Any parse failure, including three digits worth more than 0xFF, is
                        // reported as an invalid configuration.
                        throw new InvalidSfxModuleException( InvalidSfxConfigMessage );
                      }

                      keyValue = bytes;
                    }
                    else
                    {
                      try
                      {
                        // Example: 42 becomes the boxed int 42, while text such as abc fails and
                        // is reported as an invalid configuration.
                        keyValue = int.Parse( values[ 2 ] );
                      }
                      catch
                      {
                        throw new InvalidSfxModuleException( InvalidSfxConfigMessage );
                      }
                    }

                    m_registryKeys.Add( values[ 0 ], values[ 1 ], keyValue );
                    applyToAllButtons = false;
                    break;
                }
              }
            }

            // Lines that don't start with '#', or that weren't taken by a recognised prefix, are
            // kept whole as commands.
            if( applyToAllButtons )
              m_executeAfter.Add( unparsedLine );
          }
        }

        // Destination folder message
        temp = XceedSfxPrefix.ReadEncodedString( reader, MaximumStringSize, decodeAsUnicode, ref key );
        // The message and string slots that follow mirror the writer's order one for one.
        m_dialogMessages[ Xceed.Zip.Sfx.DialogMessages.DestinationFolder ] = ReplaceOldVariables( temp, false );

        // Password message
        temp = XceedSfxPrefix.ReadEncodedString( reader, MaximumStringSize, decodeAsUnicode, ref key );
        m_dialogMessages[ Xceed.Zip.Sfx.DialogMessages.Password ] = ReplaceOldVariables( temp, false );

        // Insert last disk message
        temp = XceedSfxPrefix.ReadEncodedString( reader, MaximumStringSize, decodeAsUnicode, ref key );
        m_dialogMessages[ Xceed.Zip.Sfx.DialogMessages.InsertLastDisk ] = ReplaceOldVariables( temp, false );

        // insert disk message
        temp = XceedSfxPrefix.ReadEncodedString( reader, MaximumStringSize, decodeAsUnicode, ref key );
        // allowNumbers is true here and for the Error message below, so %e becomes <ErrorNumber>
        // and %n becomes <DiskNumber> instead of %e becoming <SfxFolder>.
        m_dialogMessages[ Xceed.Zip.Sfx.DialogMessages.InsertDisk ] = ReplaceOldVariables( temp, true );

        // Abort unzip message
        temp = XceedSfxPrefix.ReadEncodedString( reader, MaximumStringSize, decodeAsUnicode, ref key );
        m_dialogMessages[ Xceed.Zip.Sfx.DialogMessages.AbortUnzip ] = ReplaceOldVariables( temp, false );

        // Create folder message
        temp = XceedSfxPrefix.ReadEncodedString( reader, MaximumStringSize, decodeAsUnicode, ref key );
        m_dialogMessages[ Xceed.Zip.Sfx.DialogMessages.CreateFolder ] = ReplaceOldVariables( temp, false );

        // Overwrite message
        temp = XceedSfxPrefix.ReadEncodedString( reader, MaximumStringSize, decodeAsUnicode, ref key );
        m_dialogMessages[ Xceed.Zip.Sfx.DialogMessages.Overwrite ] = ReplaceOldVariables( temp, false );

        // Progress message
        temp = XceedSfxPrefix.ReadEncodedString( reader, MaximumStringSize, decodeAsUnicode, ref key );
        m_dialogMessages[ Xceed.Zip.Sfx.DialogMessages.Progress ] = ReplaceOldVariables( temp, false );

        // Progress bar strig
        temp = XceedSfxPrefix.ReadEncodedString( reader, MaximumStringSize, decodeAsUnicode, ref key );
        m_dialogStrings[ Xceed.Zip.Sfx.DialogStrings.ProgressBar ] = ReplaceOldVariables( temp, false );

        // Title bar string
        temp = XceedSfxPrefix.ReadEncodedString( reader, MaximumTitleSize, decodeAsUnicode, ref key );
        m_dialogStrings[ Xceed.Zip.Sfx.DialogStrings.Title ] = ReplaceOldVariables( temp, false );

        // Current folder string
        temp = XceedSfxPrefix.ReadEncodedString( reader, MaximumStringSize, decodeAsUnicode, ref key );
        m_dialogStrings[ Xceed.Zip.Sfx.DialogStrings.CurrentFolder ] = ReplaceOldVariables( temp, false );

        // read these just to skip them
        XceedSfxPrefix.ReadEncodedString( reader, MaximumStringSize, decodeAsUnicode, ref key );
        // These two slots hold the fixed share-name and network strings that the writer always
        // supplies, so they are not kept.
        XceedSfxPrefix.ReadEncodedString( reader, MaximumStringSize, decodeAsUnicode, ref key );

        // trial title string
        temp = XceedSfxPrefix.ReadEncodedString( reader, MaximumTitleSize, decodeAsUnicode, ref key );
        m_trialTitle = temp;

        // success message
        temp = XceedSfxPrefix.ReadEncodedString( reader, MaximumMessageSize, decodeAsUnicode, ref key );
        m_dialogMessages[ Xceed.Zip.Sfx.DialogMessages.Success ] = ReplaceOldVariables( temp, false );

        temp = XceedSfxPrefix.ReadEncodedString( reader, MaximumMessageSize, decodeAsUnicode, ref key );
        m_dialogMessages[ Xceed.Zip.Sfx.DialogMessages.Error ] = ReplaceOldVariables( temp, true );

        temp = XceedSfxPrefix.ReadEncodedString( reader, MaximumMessageSize, decodeAsUnicode, ref key );
        m_dialogMessages[ Xceed.Zip.Sfx.DialogMessages.ErrorCreatingFolder ] = ReplaceOldVariables( temp, false );

        // Introductory message
        temp = XceedSfxPrefix.ReadEncodedString( reader, MaximumMessageSize, decodeAsUnicode, ref key );
        m_dialogMessages[ Xceed.Zip.Sfx.DialogMessages.Introduction ] = ReplaceOldVariables( temp, false );

        // trial message
        temp = XceedSfxPrefix.ReadEncodedString( reader, MaximumMessageSize, decodeAsUnicode, ref key );
        m_trialMessage = temp;

        // Items are cleared before the title and item lines are read, so a load replaces the
        // group's contents.
        m_programGroup.Items.Clear();
        // program group title
        temp = XceedSfxPrefix.ReadEncodedString( reader, MaximumTitleSize, decodeAsUnicode, ref key );
        m_programGroup.Title = ReplaceOldVariables( temp, false );

        temp = XceedSfxPrefix.ReadEncodedString( reader, MaximumMessageSize, decodeAsUnicode, ref key );

        lines = new StringList( ReplaceOldVariables( temp, false ) );
        foreach( string line in lines )
        {
          string[] split = line.Split( new char[] { '|' } );
          if( ( split == null ) || ( split.Length != 2 ) )
            throw new InvalidSfxModuleException( InvalidSfxConfigMessage );

          // The stored line is FileToOpen|Description, so Items.Add receives the two fields in
          // reverse of their stored order.
          m_programGroup.Items.Add( split[ 1 ], split[ 0 ] );
        }

        // Cleared so that a load replaces the associations rather than appending to them.
        m_extensionsToAssociate.Clear();

        temp = XceedSfxPrefix.ReadEncodedString( reader, MaximumMessageSize, decodeAsUnicode, ref key );

        lines = new StringList( ReplaceOldVariables( temp, false ) );
        foreach( string line in lines )
        {
          string[] split = line.Split( new char[] { '|' } );
          if( ( split == null ) || ( split.Length != 3 ) )
            throw new InvalidSfxModuleException( InvalidSfxConfigMessage );

          // Fields are passed in stored order: extension, application, description.
          m_extensionsToAssociate.Add( split[ 0 ], split[ 1 ], split[ 2 ] );
        }

        m_deleteUnzippedFiles = XceedSfxPrefix.ReadEncodedBoolean( reader, ref key );

        // The license text may be up to MaximumLicenseSize bytes, the largest bound of any field.
        temp = XceedSfxPrefix.ReadEncodedString( reader, MaximumLicenseSize, decodeAsUnicode, ref key );
        m_dialogMessages[ Xceed.Zip.Sfx.DialogMessages.License ] = ReplaceOldVariables( temp, false );

        // Present License; no longer used
        XceedSfxPrefix.ReadEncodedBoolean( reader, ref key );

        // The Agree and Refuse captions sit after the license fields, outside the Unzip through
        // Refresh range read earlier.
        m_buttonCaptions[ Buttons.Agree ] = XceedSfxPrefix.ReadEncodedString( reader, MaximumCaptionSize, decodeAsUnicode, ref key );
        m_buttonCaptions[ Buttons.Refuse ] = XceedSfxPrefix.ReadEncodedString( reader, MaximumCaptionSize, decodeAsUnicode, ref key );

        // unused...
        XceedSfxPrefix.ReadEncodedWord( reader, ref key );
        // unused...
        XceedSfxPrefix.ReadEncodedWord( reader, ref key );
        // unused...
        XceedSfxPrefix.ReadEncodedWord( reader, ref key );
        // unused...
        XceedSfxPrefix.ReadEncodedWord( reader, ref key );
        // unused...
        XceedSfxPrefix.ReadEncodedBoolean( reader, ref key );
      }
      finally
      {
        // Closing the reader closes its stream over m_configuration; the MemoryFile itself stays
        // available for verbatim copying on write.
        reader.Close();
      }
    }

    /// <summary>
    /// Any change notification from a collection member ends up in OnChanged, with the same effect
    /// as a property setter.
    /// </summary>
    private void MemberChanged( object sender, EventArgs e )
    {
      this.OnChanged();
    }

    /// <summary>
    /// Compares incoming bytes against both signatures at once. The two signatures share their
    /// first three bytes and differ at the fourth: an old-format block fails the V2 comparison
    /// there, matches all six old bytes and stops after six reads, while a V2 block fails the old
    /// comparison there and all eight bytes are read. A byte that matches neither signature rejects
    /// the block.
    /// </summary>
    private static void ReadConfigSignature( BinaryReader reader, out bool readUnicodeStrings )
    {
      bool readOldStrings = true;
      bool readUnicodeStringsInternal = true;
      int oldSigLength = ConfigSignature.Length;
      int newSigLength = ConfigSignatureV2.Length;

      for( int i = 0; i < newSigLength; i++ )
      {
        // Stops after six bytes only when the old signature still matches and the V2 signature no
        // longer does.
        if( ( i == oldSigLength ) && readOldStrings && !readUnicodeStringsInternal )
          break;

        byte val = reader.ReadByte();

        if( val != ConfigSignatureV2[ i ] )
          readUnicodeStringsInternal = false;
        if( ( i < oldSigLength ) && ( val != ConfigSignature[ i ] ) )
          readOldStrings = false;

        if( !readOldStrings && !readUnicodeStringsInternal )
          throw new InvalidSfxModuleException( InvalidSfxConfigMessage );
      }

      readUnicodeStrings = readUnicodeStringsInternal;
    }

    /// <summary>
    /// The signature written here is what the reader uses to pick Default or Unicode decoding for
    /// every string field.
    /// </summary>
    private static void WriteConfigSignature( BinaryWriter writer, bool writeUnicodeStrings )
    {
      byte[] signature;

      if( !writeUnicodeStrings )
        signature = XceedSfxPrefix.ConfigSignature;
      else
        signature = XceedSfxPrefix.ConfigSignatureV2;

      writer.Write( signature, 0, signature.Length );
    }

    /// <summary>
    /// Inverse of WriteEncodedString: the length word is rotated left by 11 and then XORed with the
    /// key, undoing the writer's XOR followed by a rotate left by 5, since 5 + 11 = 16. Each data
    /// word likewise uses 9 to undo 7. The key is rotated by 1 after the length and by 2 after each
    /// data word, exactly as in the writer.
    /// </summary>
    private static string ReadEncodedString( BinaryReader reader, int maxLength, bool readAsUnicode, ref ushort key )
    {
      ushort length = reader.ReadUInt16();
      length = XceedSfxPrefix.ShiftAndEncode( length, 11, key );
      key = XceedSfxPrefix.ShiftAndEncode( key, 1, 0 );

      // The length is in bytes, so for Unicode text each bound allows half as many characters.
      if( length > maxLength )
        throw new InvalidSfxModuleException( InvalidSfxConfigMessage );

      // Data is stored in whole 16-bit words: a length of 5 gives alignedLength 6, so three words
      // are read and only the first five bytes are decoded, dropping the padding byte.
      int alignedLength = ( ( length + 1 ) / 2 ) * 2;

      byte[] cString = new byte[ alignedLength ];

      for( int i = 0; i < alignedLength; i += 2 )
      {
        ushort chars = reader.ReadUInt16();
        chars = XceedSfxPrefix.ShiftAndEncode( chars, 9, key );
        // The low byte comes first, matching how the writer packs each pair.
        cString[ i ] = (byte)( chars & 0xFF );
        cString[ i + 1 ] = (byte)( chars >> 8 );
        key = XceedSfxPrefix.ShiftAndEncode( key, 2, 0 );
      }

      // Encoding.Default is the system's ANSI code page, so non-Unicode text decodes according to
      // the machine's settings.
      if( !readAsUnicode )
        return System.Text.Encoding.Default.GetString( cString, 0, (int)length );
      else
        return System.Text.Encoding.Unicode.GetString( cString, 0, (int)length );
    }

    private static void WriteEncodedString( BinaryWriter writer, string value, bool writeAsUnicode, ref ushort key )
    {
      ushort length;

      // The length counts bytes of the chosen encoding: "Ab" is 2 bytes with Default and 4 with
      // Unicode, at two bytes per UTF-16 code unit.
      if( !writeAsUnicode )
        length = (ushort)System.Text.Encoding.Default.GetByteCount( value );
      else
        length = (ushort)( value.Length * 2 );

      writer.Write( XceedSfxPrefix.EncodeAndShift( length, 5, key ) );
      key = XceedSfxPrefix.ShiftAndEncode( key, 1, 0 );

      // we need to call the encoding object as the length 
      // of the encoded string can differ from the length
      // of the string
      byte[] buffer;

      if( !writeAsUnicode )
        buffer = System.Text.Encoding.Default.GetBytes( value );
      else
        buffer = System.Text.Encoding.Unicode.GetBytes( value );

      // Bytes are packed two per word, low byte first; an odd final byte goes out with a zero high
      // byte, which the reader's alignment absorbs.
      for( int i = 0; i < length; i += 2 )
      {
        ushort writeValue = buffer[ i ];

        if( ( i + 1 ) < length )
          writeValue |= (ushort)( buffer[ i + 1 ] << 8 );

        writer.Write( XceedSfxPrefix.EncodeAndShift( writeValue, 7, key ) );
        key = XceedSfxPrefix.ShiftAndEncode( key, 2, 0 );
      }
    }

    /// <summary>
    /// The key advances by a rotate of 3 after every word, booleans included, in both the reader
    /// and the writer.
    /// </summary>
    private static ushort ReadEncodedWord( BinaryReader reader, ref ushort key )
    {
      ushort value = reader.ReadUInt16();
      value = XceedSfxPrefix.ShiftAndEncode( value, 11, key );
      key = XceedSfxPrefix.ShiftAndEncode( key, 3, 0 );

      return value;
    }

    /// <summary>
    /// Example with the starting key 0x3C96 (15510) and the value 1: 1 XOR 0x3C96 = 0x3C97, which
    /// rotated left by 5 gives 0x92E7, and that word is written. Reading rotates 0x92E7 left by 11
    /// back to 0x3C97, and the XOR returns 1. The key then becomes 0xE4B1.
    /// </summary>
    private static void WriteEncodedWord( BinaryWriter writer, ushort value, ref ushort key )
    {
      writer.Write( XceedSfxPrefix.EncodeAndShift( value, 5, key ) );
      key = XceedSfxPrefix.ShiftAndEncode( key, 3, 0 );
    }

    /// <summary>
    /// Any non-zero word counts as true.
    /// </summary>
    private static bool ReadEncodedBoolean( BinaryReader reader, ref ushort key )
    {
      ushort temp = XceedSfxPrefix.ReadEncodedWord( reader, ref key );
      return ( temp == 0 ) ? false : true;
    }

    private static void WriteEncodedBoolean( BinaryWriter writer, bool value, ref ushort key )
    {
      // we always use 16 bits instead of just one bit
      XceedSfxPrefix.WriteEncodedWord( writer, value ? (ushort)1u : (ushort)0u, ref key );
    }

    /// <summary>
    /// A 16-bit rotate left by leftShift, followed by an XOR with the key; with a key of 0 it is a
    /// plain rotation, which is how every key update is done. Rotating left by n and then by 16 - n
    /// returns the input, which is why reads use 11 and 9 against the writer's 5 and 7.
    /// </summary>
    private static ushort ShiftAndEncode( ushort value, int leftShift, ushort key )
    {
      uint v = (uint)value;

      v = ( ( ( ( v << leftShift ) | ( v >> ( 16 - leftShift ) ) ) & 0xFFFF ) ^ key );

      return (ushort)v;
    }

    /// <summary>
    /// XOR first, then rotate, the reverse order of ShiftAndEncode, so the two functions undo each
    /// other when their rotations add up to 16 and the same key is used.
    /// </summary>
    private static ushort EncodeAndShift( ushort value, int leftShift, ushort key )
    {
      uint v = (uint)value;

      v ^= key;
      v = ( ( ( v << leftShift ) | ( v >> ( 16 - leftShift ) ) ) & 0xFFFF );

      return (ushort)v;
    }

    /// <summary>
    /// %e is ambiguous. With allowNumbers, it is replaced first by &lt;ErrorNumber&gt;, leaving
    /// none for the later &lt;SfxFolder&gt; step; without it, %e becomes &lt;SfxFolder&gt; and %n
    /// stays as it is. Example: Error %e on disk %n becomes Error &lt;ErrorNumber&gt; on disk
    /// &lt;DiskNumber&gt; when allowNumbers is true.
    /// </summary>
    private static string ReplaceOldVariables( string oldString, bool allowNumbers )
    {
      if( allowNumbers )
      {
        oldString = oldString.Replace( "%e", "<ErrorNumber>" );
        oldString = oldString.Replace( "%n", "<DiskNumber>" );
      }

      oldString = oldString.Replace( "%f", "<DestinationFile>" );
      oldString = oldString.Replace( "%d", "<DestinationFolder>" );
      oldString = oldString.Replace( "%p", "<ProgramFilesFolder>" );
      oldString = oldString.Replace( "%r", "<RandomFolder>" );
      oldString = oldString.Replace( "%e", "<SfxFolder>" );
      oldString = oldString.Replace( "%v", "<SystemDrive>" );
      oldString = oldString.Replace( "%s", "<SystemFolder>" );
      oldString = oldString.Replace( "%t", "<TempFolder>" );
      oldString = oldString.Replace( "%w", "<WindowsFolder>" );

      return oldString;
    }

    /// <summary>
    /// Both &lt;ErrorNumber&gt; and &lt;SfxFolder&gt; map to %e, so after a write and a reload, the
    /// tag a field gets back depends only on whether that field is read with allowNumbers.
    /// </summary>
    private static string ReplaceNewVariables( string oldString )
    {
      oldString = oldString.Replace( "<ErrorNumber>", "%e" );
      oldString = oldString.Replace( "<DiskNumber>", "%n" );
      oldString = oldString.Replace( "<DestinationFile>", "%f" );
      oldString = oldString.Replace( "<DestinationFolder>", "%d" );
      oldString = oldString.Replace( "<ProgramFilesFolder>", "%p" );
      oldString = oldString.Replace( "<RandomFolder>", "%r" );
      oldString = oldString.Replace( "<SfxFolder>", "%e" );
      oldString = oldString.Replace( "<SystemDrive>", "%v" );
      oldString = oldString.Replace( "<SystemFolder>", "%s" );
      oldString = oldString.Replace( "<TempFolder>", "%t" );
      oldString = oldString.Replace( "<WindowsFolder>", "%w" );

      return oldString;
    }

    #endregion
  }
}
