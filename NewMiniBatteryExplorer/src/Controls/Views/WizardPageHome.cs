namespace NewMiniBatteryExplorer.Controls.Views
{
    /// <summary>
    /// Welcome page of the operational parameter wizards: title and help text only.
    /// </summary>
    public class WizardPageHome : WizardPage
    {
    }
}
