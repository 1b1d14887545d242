using System;

namespace Xceed.FileSystem.Quick
{
  /// <summary>
  /// Abstract base class for all "actions" items returned by actions such as 
  /// GetContent or ListFile.
  /// </summary>
  /// 
  /// <remarks>
  /// This is an infrastructure class and thus should not be used by applications. 
  /// Instances returned should only be used with actions, not directly in code.
  /// </remarks>
  [System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )]
  public class AbstractQuickActionItem
  {
    /// <summary>
    /// Every property reads through to this file; the item stores none of the values itself.
    /// </summary>
    protected AbstractFile m_abstractFile = null;

    /// <summary>
    /// AbstractQuickActionItem Constructor
    /// </summary>
    /// 
    /// <param name="abstractFile">
    /// the inner abstract file to be used.
    /// </param>
    protected AbstractQuickActionItem( AbstractFile abstractFile )
    {
      // All properties dereference the wrapped file, so null is refused here.
      if( abstractFile == null )
        throw new ArgumentNullException( "abstractFile" );

      m_abstractFile = abstractFile;
    }

    /// <summary>
    /// Returns the name of this file system item relative to its parent folder.
    /// If the item has no parent folder (as is the case for root folders), then empty string is returned.
    /// </summary>
    /// 
    /// <remarks>
    /// 
    /// <para>
    /// This property returns a valid value for absolute path filenames. A filename is absolute
    /// if it contains a root and that the path is complete. For example, the path "C:\folder1\file.txt" is
    /// valid but "C:file.txt" is not (because it does not include the folder where the file resides and is
    /// considered a relative path name).
    /// </para>
    /// 
    /// <para>
    /// If a relative path name is used when creating a DiskFolder instance, this is not a problem because
    /// the file system item spots the problem and automatically make it an absolute path. It forces the
    /// path into becoming an absolute path by using the <see cref="System.IO.DirectoryInfo.FullName" /> value.
    /// When <see cref="Name"/> is called later, the property is already normalized into absolute path and works
    /// correctly.
    /// </para>
    /// 
    /// </remarks>
    ///
    /// <example>
    /// In this example, we open the file specified by the user and display its name.
    ///	<para/>
    ///	<code>
    ///	DiskFile diskFile = new DiskFile( @"C:\temp\readme.txt" );
    ///	Console.WriteLine( diskFile.Name );
    ///	</code>
    /// </example>
    public string Name
    {
      get
      {
        return m_abstractFile.Name;
      }
    }

    /// <summary>
    /// Returns the full (or absolute) path of this file system item. The path of the item must have been specified
    /// as a relative path (with <see cref="System.IO.DirectoryInfo"/> instance, which is normal for disk folders).
    /// Please note that moving or renaming a file system item must be done with either the MoveTo or the Rename method.
    /// </summary>
    /// 
    /// <remarks>
    /// <para>
    /// In the event that the name of the specified file, folder or archive was not an absolute (full)
    /// path, this property will return the full path name of the file instead of the value passed
    /// to the constructor.
    /// </para>
    /// 
    /// <para>
    /// For example, if the current directory was <c>c:\temp</c> and the name of the archive folder
    /// that was specified in the constructor was <c>archive.zip</c>, the value of <c>FullName</c>
    /// would be <c>c:\temp\archive.zip</c>.
    /// </para>
    /// </remarks>
    ///
    /// <example>
    ///	<para>
    ///	In this example, we get the full path of a folder.
    ///	</para>
    ///	<para>
    ///	<code>
    ///	DiskFolder diskFolder = new DiskFolder( @"temp" );
    ///	Console.WriteLine( diskFolder.FullName );
    ///	</code>
    ///	</para>
    /// </example>
    public string FullName
    {
      get
      {
        return m_abstractFile.FullName;
      }
    }

    /// <summary>
    /// Gets the attributes for this item ( read-only, hidden, system, etc.). The attributes are defined in the System.IO.FileAttributes enumeration.
    /// </summary>
    public System.IO.FileAttributes Attributes
    {
      get
      {
        return m_abstractFile.Attributes;
      }
    }

    /// <summary>
    /// Gets the date and time of the last write to the file, in the local time.
    /// </summary>
    public DateTime LastWriteDateTime
    {
      get
      {
        return m_abstractFile.LastWriteDateTime;
      }
    }

    /// <summary>
    /// Gets the last access date and time for the current file or directory, in the local time.
    /// </summary>
    public DateTime LastAccessDateTime
    {
      get
      {
        return m_abstractFile.LastAccessDateTime;
      }
    }

    /// <summary>
    /// Gets the creation date and time for this file, in the local time.
    /// </summary>
    public DateTime CreationDateTime
    {
      get
      {
        return m_abstractFile.CreationDateTime;
      }
    }

    /// <summary>
    /// Returns the physical size of a the file on the file system that it resides in.
    /// </summary>
    /// 
    /// <remarks>
    /// <para>
    /// The physical size of an file is the amounf of space it takes on the physical file system.
    /// For example, if the file is 2000 bytes big, the actual space it will be taken on the physical file
    /// system will be 4096 if the cluster (or minimum allocation unit) size is 4096.
    /// </para>
    /// 
    /// <para>
    /// In case of archives, the Size property does not return the physical size of the archive file on disk,
    /// but rather then the total size of all its item when all added together.
    /// </para>
    /// 
    /// </remarks>
    public long Size
    {
      get
      {
        // Size means whatever the wrapped file reports; for an archive that is the sum of its
        // items, as described above.
        return m_abstractFile.Size;
      }
    }
  }
}
