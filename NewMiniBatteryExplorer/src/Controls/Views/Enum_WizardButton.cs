/*
 * Generic wizard buttons, and the three progress states of a wizard.
 */
namespace NewMiniBatteryExplorer.Controls.Views
{
    public enum Enum_WizardButton
    {
        enClose,
        enNext,
        enBack,
        enFinish,
        enCommit,
        enContinue
    }

    public enum Enum_WizardProgressState
    {
        enNotStarted,
        enInProgress,
        enComplete
    }
}
