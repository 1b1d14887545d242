using System.Security.Cryptography;
using Microsoft.Win32;

namespace Xceed.Utils.Licensing
{
  /// <summary>
  /// These are 32-bit HRESULT-style codes, hence the uint base type. They run consecutively from
  /// 0x80040300 to 0x8004030A.
  /// </summary>
  internal enum LicenseErrorCode : uint
  {
    InvalidProductCode = 0x80040300,
    InvalidOriginCode = 0x80040301,
    InvalidVersion = 0x80040302,
    BufferTooSmall = 0x80040303,
    UnsupportedKey = 0x80040304,
    InvalidKeyLength = 0x80040305,
    ChecksumFailed = 0x80040306,
    ProductMismatch = 0x80040307,
    VersionMismatch = 0x80040308,
    WriteRegistry = 0x80040309,
    ReadRegistry = 0x8004030A // Use only if storing license in registry... may not be accurate/the same for other systems (CF)
  }

  /// <summary>
  /// Specifies the kind of information requested from the license manager.
  /// </summary>
  internal enum LicenseInformationType
  {
    /// <summary>
    /// Zero means there is nothing to show. Each other value selects one of the notices described
    /// beside it.
    /// </summary>
    NoNotification = 0,
    TrialWelcome = 1,         // Demonstrate what is possible with the product
    FirstTrial = 2,           // "Nag Screen". Reminds user that (s)he cannot use product for profit-making activities.
    Trial = 3,                // Ground Reminder. Reminds user (s)he is using a trial version of the product.
    TrialExpired = 4,         // Product trial period is expired (no timeout, product not functional).
    RegisteredOlderVersion = 5, // Product registered but an older version (no sub.).
    FeatureRequireUpgrade = 6, // Product registered but requesting an unavailable feature (requires upgrade).
    AdvancedFeature = 7
  }
}
