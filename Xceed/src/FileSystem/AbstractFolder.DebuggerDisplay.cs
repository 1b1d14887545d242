using System.Diagnostics;

using Xceed.Utils;
using Xceed.Utils.Exceptions;

namespace Xceed.FileSystem
{
  [DebuggerDisplay( "Name = {Name}" )]
  public abstract partial class AbstractFolder : FileSystemItem
  {
  }
}
