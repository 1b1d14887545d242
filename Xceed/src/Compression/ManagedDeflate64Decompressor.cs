using Xceed.Compression.CompressionEngine.Managed;

namespace Xceed.Compression
{
    /// <summary>
    /// Deflate64 decompressor; the engine method and window size differ from the base class.
    /// </summary>
    internal class ManagedDeflate64Decompressor : ManagedDeflateDecompressor
    {
        /// <summary>
        /// This constructor chains to the base defaults: raw Deflate with format enforcement.
        /// </summary>
        public ManagedDeflate64Decompressor()
        {
            // present solely to trigger license validation at construct time
            Licenser.VerifyLicense(FeatureID.Deflate64);
        }
        
        public ManagedDeflate64Decompressor(bool useZlibHeaders)
            : base(useZlibHeaders, true)
        {
            // present solely to trigger license validation at construct time
            Licenser.VerifyLicense(FeatureID.Deflate64);
        }

        public ManagedDeflate64Decompressor(bool useZlibHeaders, bool enforceFormatIntegrity)
            : base(useZlibHeaders, enforceFormatIntegrity)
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
                // A 16-bit window matches the 64 KiB history of Deflate64.
                return 16;
            }
        }
    }
}
