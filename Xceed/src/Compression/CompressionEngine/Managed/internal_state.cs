/*
 * Abstract base for per-stream state; XInflate derives its own from it.
 */
namespace Xceed.Compression.CompressionEngine.Managed
{
	internal abstract class internal_state
	{
		protected internal_state()
		{
		}
	}
}
