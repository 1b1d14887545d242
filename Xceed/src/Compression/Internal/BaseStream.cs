/*
 * Declares an internal class in the compression namespace with no members.
 */
using Xceed.Utils.Exceptions;
using Xceed.Compression;
using Xceed.Compression.Formats;
using Xceed.Compression.Internal;

namespace Xceed.Compression.Internal
{
  internal class BaseStream
  {
  }
}
