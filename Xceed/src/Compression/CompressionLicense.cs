/*
 * Builds a license object for the compression product from a key and a licenser type.
 * CreateLicense makes an instance, runs Initialize on it, and returns null instead of the instance
 * when the resulting LicenseKey is null or empty. The two overrides supply the base XceedLicense
 * with the product and version pairs it accepts and with Licenser as the licensee type.
 */
using System;
using Xceed.Utils.Licensing;

namespace Xceed.Compression
{
	/// <summary>
    /// Valide la licence du produit.
    /// </summary>
    internal class CompressionLicense : XceedLicense
    {
        /// <summary>
        /// Callers must check for null, because an empty or missing key is reported by the return
        /// value and not by an exception.
        /// </summary>
        public static XceedLicense CreateLicense( string licenseKey, Type licenserType )
        {
            XceedLicense license = new CompressionLicense();

            license.Initialize( licenseKey, licenserType );

            if( ( license.LicenseKey == null ) || ( license.LicenseKey.Length == 0 ) )
                return null;

            return license;
        }

        #region Private Constructors

        /// <summary>
        /// Private, so every instance comes from CreateLicense and has had Initialize run on it.
        /// </summary>
        private CompressionLicense()
        {
        }

        #endregion

		#region Protected Properties

		/// <summary>
		/// A new array is built on every read. Most entries pair 4.2 with 4.2, while the workflow
		/// and real-time entries carry two different version numbers.
		/// </summary>
		protected override XceedLicense.ProductVersion[] AllowedVersions
		{
			get
			{
				return new XceedLicense.ProductVersion[] 
				{ 
					new XceedLicense.ProductVersion( LicenseProduct.XceedZipNET, new XceedLicense.VersionNumber( 4, 2 ), new XceedLicense.VersionNumber( 4, 2 ) ), 
					new XceedLicense.ProductVersion( LicenseProduct.XceedFtpNET, new XceedLicense.VersionNumber( 4, 2 ), new XceedLicense.VersionNumber( 4, 2 ) ), 
					new XceedLicense.ProductVersion( LicenseProduct.XceedWorkflowActivitiesNET, new XceedLicense.VersionNumber( 1, 4 ), new XceedLicense.VersionNumber( 1, 3 ) ), 
					new XceedLicense.ProductVersion( LicenseProduct.XceedZipNETSfx, new XceedLicense.VersionNumber( 4, 2 ), new XceedLicense.VersionNumber( 4, 2 ) ), 
					new XceedLicense.ProductVersion( LicenseProduct.XceedRealTimeZipNET, new XceedLicense.VersionNumber( 4, 2 ), new XceedLicense.VersionNumber( 1, 1 ) ), 
				};
			}
		}

        protected override Type LicenseeType
        {
            get
            {
                return typeof( Licenser );
            }
        }
        #endregion
    }
}
