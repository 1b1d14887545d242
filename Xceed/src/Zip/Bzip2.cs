/*
 * Declares an internal class with no members and two empty namespace blocks.
 */
using Xceed.Utils.Exceptions;
using Xceed.Compression;
using Xceed.Compression.Internal;

namespace Xceed.Zip
{
}
namespace Xceed.Compression.Internal
{
  internal class Bzip2
  {
  }
}
namespace Xceed.Compression.Formats
{
}
