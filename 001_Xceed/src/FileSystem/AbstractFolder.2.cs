using System.Diagnostics;

using Xceed.Utils;
using Xceed.Utils.Security;
using Xceed.Utils.Exceptions;
using Xceed.FileSystem.Resources;

namespace Xceed.FileSystem
{
  [DebuggerDisplay( "Name = {Name}" )]
  public abstract partial class AbstractFolder : FileSystemItem
  {
  }
}
