/*
 * Extends the abstract file type with a private FileSystemItemStream field that starts out null.
 */
using Xceed;
using Xceed.Utils.Security;
using Xceed.Utils.Exceptions;
using Xceed.FileSystem;
using Xceed.FileSystem.Internal;
using Xceed.FileSystem.Resources;

namespace Xceed.FileSystem
{
  public abstract class AbstractFile : FileSystemItem
  {   
    private FileSystemItemStream m_stream = null;
  }
}
