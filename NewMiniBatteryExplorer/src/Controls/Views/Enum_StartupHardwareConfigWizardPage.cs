/*
 * Pages of the hardware configuration wizard, starting from an explicit 0 for the home page, and
 * the wizard's two modes.
 */
namespace NewMiniBatteryExplorer.Controls.Views
{
    public enum Enum_StartupHardwareConfigWizardPage
    {
        enHome = 0,
        enAutoConfigStart,
        enAssignString,
        enAssignIntertier,
        enSummaryReport,
        enHardwareConfig
    }

    public enum Enum_HardwareConfigWizardMode
    {
        enNormal,
        enAssignIntertiers
    }
}
