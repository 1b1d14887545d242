/*
 * Builds license objects for this component: CreateLicense makes an instance, lets the base class
 * initialize it from the key and licenser type, and returns null when no key results. The
 * overrides name Licenser as the licensee type and list the product versions the base class
 * accepts.
 */
using System;
using Xceed.Utils.Licensing;

namespace Xceed.Zip
{
	internal class ZipLicense : License
	{
		/// <summary>
		/// Private, so instances come only from CreateLicense.
		/// </summary>
		private ZipLicense()
		{
		}

		public static License CreateLicense(string licenseKey, Type licenserType)
		{
			License license = new ZipLicense();
			license.Initialize(licenseKey, licenserType);

			if (license.LicenseKey == null || license.LicenseKey.Length == 0)
			{
				// The license we inherit did not take into account the invalid trial key value.
				return null;
			}

			return license;
		}

		protected override Type LicenseeType
		{
			get
			{
				return typeof(Licenser);
			}
		}

		protected override License.ProductVersion[] AllowedVersions
		{
			get
			{
				// Each entry pairs a product type with two version numbers.
				return new ProductVersion[]
					{
						new ProductVersion(ProductType.XceedZipNET,
										new License.VersionNumber(4, 2),
										new License.VersionNumber(4, 2)),
						new ProductVersion(ProductType.XceedFtpNET,
										new License.VersionNumber(4, 2),
										new License.VersionNumber(4, 2)),
						new ProductVersion(ProductType.XceedWorkflowActivitiesNET,
										new License.VersionNumber(1, 4),
										new License.VersionNumber(1, 3)),
						new ProductVersion(ProductType.XceedZipNETSfx,
										new License.VersionNumber(4, 2),
										new License.VersionNumber(4, 2)),

					};
			}
		}
	}
}
