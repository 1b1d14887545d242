using Xceed.Compression.CompressionEngine.Managed;

namespace Xceed.Compression
{
    /// <summary>
    /// Deflate64 variant that changes only the method and window size passed to the engine.
    /// </summary>
    internal class ManagedDeflate64Compressor : ManagedDeflateCompressor
    {
        public ManagedDeflate64Compressor(int compressionLevel)
            : base(compressionLevel)
        {
            // present solely to trigger license validation at construct time
            Licenser.VerifyLicense(FeatureID.Deflate64);
        }

        public ManagedDeflate64Compressor(int compressionLevel, bool useZlibHeaders)
            : base(compressionLevel, useZlibHeaders)
        {
            // present solely to trigger license validation at construct time
            Licenser.VerifyLicense(FeatureID.Deflate64);
        }

        public override int Method
        {
            get
            {
                // Method 9 selects Deflate64 in the engine.
                return 9;
            }
        }

        public override int MaxWindowBits
        {
            get
            {
                // A 16-bit window gives the 64 KiB history that Deflate64 uses.
                return 16;
            }
        }
    }
}
