/*
 * Checkoff questions, hardware status, answer values and the install validation wizard pages.
 */
namespace NewMiniBatteryExplorer.Controls.Views
{
    public enum Enum_Checkoff_Question
    {
        IsHardwareSecure = 0,
        AreDiodesInstalled,
        IsChargerRippleCorrect,
        IsChargerProgrammed,
        AreFansWorking,
        AreHazardsCleanedUp,
        /// <summary>
        /// This last member equals the number of questions before it, 6, so it can size arrays or
        /// bound loops.
        /// </summary>
        NumQuestions
    }

    public enum Enum_HardwareStatus
    {
        NotApplicable,
        Pass,
        Fail
    }

    /// <summary>
    /// Because of the explicit values, declaration order differs from numeric order; Unchecked is
    /// 0, the default value of an unset field.
    /// </summary>
    public enum Enum_CheckoffListAnswer
    { 
        Disabled = 2,
        Unchecked = 0,
        Checked = 1
    }

    public enum Enum_StartupInstallValidationWizardPage
    {
        enHome = 0,
        enCheckoffList,
        enOwnerInfo
    }
}
