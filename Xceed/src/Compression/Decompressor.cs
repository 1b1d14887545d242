/*
 * Abstract base for decompressors: the protected constructor calls Licenser.VerifyLicense before
 * any derived constructor body.
 */
namespace Xceed.Compression
{
	public abstract class Decompressor
	{
        #region Constructors

        protected Decompressor()
        {
            Licenser.VerifyLicense();
        }

        #endregion

        public abstract int Decompress( byte[] buffer, int offset, int count, ref bool endOfData, out byte[] decompressed, out int remaining );
    }
}
