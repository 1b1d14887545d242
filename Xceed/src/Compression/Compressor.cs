/*
 * Abstract base for compressors whose protected constructor runs Licenser.VerifyLicense before any
 * derived constructor body runs.
 */
namespace Xceed.Compression
{
	public abstract class Compressor
	{
        #region Constructors

        protected Compressor()
        {
            Licenser.VerifyLicense();
        }

        #endregion

        public abstract int Compress( byte[] buffer, int offset, int count, bool endOfData, out byte[] compressed );
    }
}
