/*
 * Decides which compression features the registered license keys allow, and rejects a feature that
 * none of them grants. Setting LicenseKey builds a license object and stores it in a shared static
 * list, replacing any entry with the same product and version. VerifyLicense() adds a license from
 * an empty key when the list is empty, except at design time. VerifyLicense(FeatureID) then asks
 * the matching Allow property, which scans every stored license. On refusal it shows an upgrade
 * notice built from the newest license and throws a license exception.
 */
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections;
using System;

using Xceed.Utils.Exceptions;
using Xceed.Utils.Licensing;

namespace Xceed.Compression
{
    public static class Licenser
    {
        /// <summary>
        /// Holds every license built so far, shared process-wide. The last element is the one most
        /// recently added, so VerifyLicense(FeatureID) uses it for the version it reports.
        /// </summary>
        private static List<XceedLicense> LicenseList = new List<XceedLicense>();
        /// <summary>
        /// Changes only after CreateLicense returns, so a key that fails to build a license leaves
        /// the previous key in place.
        /// </summary>
        private static string _licenseKey = string.Empty;

        public static string LicenseKey
        {
            get
            {
                return _licenseKey;
            }
            set
            {
                // An empty string passes this check and is handled by CreateLicense like any other
                // key, the same as the default license that VerifyLicense() creates.
                if( value == null )
                    throw new ArgumentNullException( "LicenseKey" );

                CreateLicense( value );
                _licenseKey = value;
            }
        }

        internal static void VerifyLicense()
        {
            // Creates a license only when none exists yet. Once any key has been set, or a default
            // license has been made, later calls do nothing.
            if( ( LicenseList.Count == 0 ) && ( LicenseManager.UsageMode != LicenseUsageMode.Designtime ) )
            {
                CreateLicense( string.Empty );
            }
        }

        internal static void VerifyLicense( FeatureID featureId )
        {
            Licenser.VerifyLicense();
            // At design time the list can still be empty here, and the feature check is then
            // skipped entirely.
            if( LicenseList.Count == 0 )
                return;

            string message = null;

            // A FeatureID without a case here leaves message null and is always allowed.
            switch( featureId )
            {
                case FeatureID.BZip2_BWT:
                    if( !Licenser.AllowBZip2_BWT )
                    {
                        message = "BZip2 and BWT feature available in Xceed Zip for .NET v3.4 or higher";
                    }
                    break;

                case FeatureID.Deflate64:
                    if( !Licenser.AllowDeflate64 )
                    {
                        message = "Deflate64 feature available in Xceed Zip for .NET v2.0 or higher";
                    }
                    break;

                case FeatureID.PPMd:
                    if( !Licenser.AllowPPMd )
                    {
                        message = "PPMd feature available in Xceed Zip for .NET v3.5 or higher";
                    }
                    break;

                case FeatureID.LZMA:
                    if( !Licenser.AllowLZMA )
                    {
                        message = "LZMA compression is available in Xceed Zip for .NET v4.1 or higher";
                    }
                    break;
            }

            if( message != null )
            {
                // Only the newest license's product and version go into the notice and exception
                // text, even if an older license in the list was the one checked.
                XceedLicense licence = Licenser.LicenseList[ Licenser.LicenseList.Count - 1 ];

                // Shows the notice before the exception is thrown, so the caller gets both the
                // notice and the failure.
                licence.DisplayFeatureRequireUpgrade(
                    licence.VersionMajor,
                    licence.VersionMinor,
                    licence.Product,
                    message );

                ThrowException.ThrowLicenseException(
                    null,
                    null,
                    "You are using a v" + licence.VersionMajor + "." + licence.VersionMinor + " registered license key but are accessing the " + message + "." );
            }

        }


        /// <summary>
        /// True as soon as any one license qualifies, so adding a key can only widen the features
        /// allowed. An empty list yields false.
        /// </summary>
        internal static bool AllowDeflate64
        {
            get
            {
                foreach( XceedLicense license in LicenseList )
                {
                    LicenseProduct licenseProduct = license.Product;

                    switch( licenseProduct )
                    {
                        case LicenseProduct.XceedZipNET:
                        case LicenseProduct.XceedZipNETCF:
                            if( license.VersionMajor >= 2 )
                            {
                                // A version 1.x license of this product fails, and 2.0 or higher
                                // passes.
                                return true;
                            }
                            break;

                        case LicenseProduct.XceedFtpNET:
                            if( license.VersionMajor >= 3 )
                                return true;
                            break;
                        case LicenseProduct.XceedFtpNETCF:
                            // Needs at least 3.5. For example, 3.4 fails, while 3.5 and 4.0 pass.
                            if( ( license.VersionMajor > 3 )
                                || ( ( ( license.VersionMajor == 3 ) && ( license.VersionMinor >= 5 ) ) ) )
                                return true;
                            break;

                        case LicenseProduct.XceedCompressNET:
                            // This product allows the feature at any version.
                            return true;

                        case LicenseProduct.XceedZipNETSfx:
                            if( license.VersionMajor >= 2 )
                                return true;
                            break;

                        case LicenseProduct.XceedRealTimeZipNET:
                        case LicenseProduct.XceedRealTimeZipNETCF:
                        case LicenseProduct.XceedRealTimeZipSilverlight:
                            if( license.VersionMajor >= 1 )
                                return true;
                            break;

                        case LicenseProduct.XceedWorkflowActivitiesNET:
                            if( license.VersionMajor >= 1 )
                                return true;
                            break;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Same scan as AllowDeflate64 with different thresholds. Products without a case here
        /// never grant BZip2 or BWT.
        /// </summary>
        internal static bool AllowBZip2_BWT
        {
            get
            {
                foreach( XceedLicense license in LicenseList )
                {
                    switch( license.Product )
                    {
                        case LicenseProduct.XceedZipNET:
                        case LicenseProduct.XceedZipNETCF:
                        case LicenseProduct.XceedFtpNET:
                        case LicenseProduct.XceedZipNETSfx:
                            // Needs 3.4 or above. For example, 3.3 fails, 3.4 passes, and 4.0
                            // passes through the major test alone.
                            if( license.VersionMajor > 3 || ( license.VersionMajor == 3 && license.VersionMinor >= 4 ) )
                                return true;
                            break;
                        case LicenseProduct.XceedRealTimeZipNET:
                        case LicenseProduct.XceedRealTimeZipNETCF:
                        case LicenseProduct.XceedRealTimeZipSilverlight:
                            if( license.VersionMajor >= 1 )
                                return true;
                            break;
                        case LicenseProduct.XceedWorkflowActivitiesNET:
                            if( license.VersionMajor >= 1 )
                                return true;
                            break;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Fewer products qualify here than for the other features, and only the first four cases
        /// listed can grant PPMd.
        /// </summary>
        internal static bool AllowPPMd
        {
            get
            {
                foreach( XceedLicense license in LicenseList )
                {
                    LicenseProduct licenseProduct = license.Product;

                    switch( licenseProduct )
                    {
                        case LicenseProduct.XceedZipNET:
                        case LicenseProduct.XceedFtpNET:
                        case LicenseProduct.XceedZipNETSfx:
                            if( license.VersionMajor > 3 || ( license.VersionMajor == 3 && license.VersionMinor >= 5 ) )
                                return true;
                            break;
                        case LicenseProduct.XceedRealTimeZipNET:
                            if( license.VersionMajor >= 1 )
                                return true;
                            break;
                        case LicenseProduct.XceedWorkflowActivitiesNET:
                            // Needs 1.1 or above. For example, 1.0 fails and 1.1 passes.
                            if( license.VersionMajor > 1 || ( license.VersionMajor == 1 && license.VersionMinor >= 1 ) )
                                return true;
                            break;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Needs 4.1 for the first product group and major 1 for the others. A 4.0 license of the
        /// first group therefore fails.
        /// </summary>
        internal static bool AllowLZMA
        {
            get
            {
                foreach( XceedLicense license in LicenseList )
                {
                    switch( license.Product )
                    {
                        case LicenseProduct.XceedZipNET:
                        case LicenseProduct.XceedZipNETCF:
                        case LicenseProduct.XceedFtpNET:
                        case LicenseProduct.XceedZipNETSfx:
                            if( license.VersionMajor > 4 || ( license.VersionMajor == 4 && license.VersionMinor >= 1 ) )
                                return true;
                            break;
                        case LicenseProduct.XceedRealTimeZipNET:
                        case LicenseProduct.XceedRealTimeZipNETCF:
                        case LicenseProduct.XceedRealTimeZipSilverlight:
                            if( license.VersionMajor > 1 || ( license.VersionMajor == 1 && license.VersionMinor >= 0 ) )
                                return true;
                            break;
                        case LicenseProduct.XceedWorkflowActivitiesNET:
                            if( license.VersionMajor >= 1 )
                                return true;
                            break;
                    }
                }
                return false;
            }
        }

        private static void CreateLicense( string licenseKey )
        {
            // The license is built before the lock is taken, so a key that fails to build throws
            // without touching the list.
            XceedLicense license = CompressionLicense.CreateLicense( licenseKey, typeof( Licenser ) );

            ICollection collection = LicenseList;
            // Locks the list's SyncRoot so that concurrent key registrations cannot interleave the
            // remove-and-add below.
            lock( collection.SyncRoot )
            {
                // Each stored element is cast to CompressionLicense as it is enumerated.
                foreach( CompressionLicense previousLicense in LicenseList )
                {
                    if( previousLicense.Product == license.Product &&
                        previousLicense.VersionMajor == license.VersionMajor &&
                        previousLicense.VersionMinor == license.VersionMinor )
                    {
                        // Stops after the first match, so the list is never changed while the
                        // enumeration continues. The new license takes the removed entry's place
                        // at the end of the list.
                        LicenseList.Remove( previousLicense );
                        break;
                    }
                }
                LicenseList.Add( license );
            }
        }
    }
}
