namespace NewMiniBatteryExplorer.Controls.Views
{
    /// <summary>
    /// Last page of the operational parameter wizards: title and help text only.
    /// </summary>
    public class WizardPageFinish : WizardPage
    {
    }
}
