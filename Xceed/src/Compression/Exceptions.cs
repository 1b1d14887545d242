using System;

namespace Xceed.Compression
{
  /// <summary>
  /// A compression engine failed to compress or decompress the data.
  /// </summary>
  public class CompressionException : ApplicationException
  {
    public CompressionException( string message )
      : base( message )
    {
    }

    public CompressionException( string message, Exception inner )
      : base( message, inner )
    {
    }
  }

  /// <summary>
  /// Wraps an unexpected failure inside a compression engine.
  /// </summary>
  public class CompressionInternalException : CompressionException
  {
    public CompressionInternalException( string message )
      : base( message )
    {
    }

    public CompressionInternalException( Exception inner )
      : base( "An internal error occurred in the compression engine.", inner )
    {
    }

    public CompressionInternalException( string message, Exception inner )
      : base( message, inner )
    {
    }
  }
}
