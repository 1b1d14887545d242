/*
 * Numeric constants for the managed deflate engine, with the names and values zlib uses:
 * compression levels, strategies, data-type hints, flush modes and return codes, where negative
 * codes are errors.
 */
namespace Xceed.Compression.CompressionEngine.Managed
{
  internal enum CompressionLevel
  {
    Z_NO_COMPRESSION = 0,
    Z_BEST_SPEED = 1,
    Z_BEST_COMPRESSION = 9,
    /// <summary>
    /// -1 asks for the engine's default level rather than naming a level in the 0 to 9 range.
    /// </summary>
    Z_DEFAULT_COMPRESSION = -1,
  }

  internal enum CompressionStrategy
  {
    Z_FILTERED = 1,
    Z_HUFFMAN_ONLY = 2,
    Z_DEFAULT_STRATEGY = 0,
  }

  internal enum DataTypeValue
  {
    Z_BINARY = 0,
    Z_ASCII = 1,
    Z_UNKNOWN = 2,
  }

  internal enum FlushValue
  {
    Z_NO_FLUSH = 0,
    Z_PARTIAL_FLUSH = 1,
    Z_SYNC_FLUSH = 2,
    Z_FULL_FLUSH = 3,
    Z_FINISH = 4,
  }

  internal enum ReturnCode
  {
    Z_OK = 0,
    Z_STREAM_END = 1,
    Z_NEED_DICT = 2,
    Z_ERRNO = -1,
    Z_STREAM_ERROR = -2,
    Z_DATA_ERROR = -3,
    Z_MEM_ERROR = -4,
    Z_BUF_ERROR = -5,
    Z_VERSION_ERROR = -6,
    Z_INTERNAL_ERROR = -7,
  }
}
