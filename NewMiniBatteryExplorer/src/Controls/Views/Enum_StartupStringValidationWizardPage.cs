/*
 * Per-device validation outcomes, and the string validation wizard pages, numbered from an
 * explicit 0.
 */
namespace NewMiniBatteryExplorer.Controls.Views
{
    public enum Enum_ValidationResult
    {
        Unchecked,
        Pass,
        Fail,
        Unavailable
    }

    public enum Enum_StartupStringValidationWizardPage
    {
        enHome = 0,
        enSelectString,
        enAgentInfo,
        enValidateSAM,
        enValidateBAM,
        enStringComplete
    }
}
