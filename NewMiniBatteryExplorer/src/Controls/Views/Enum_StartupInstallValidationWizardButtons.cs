/*
 * The five buttons of the install validation wizard.
 */
namespace NewMiniBatteryExplorer.Controls.Views
{
    public enum Enum_StartupInstallValidationWizardButtons
    { 
        enClose,  
        enBack,   
        enNext,     
        enCommit,  
        enFinish
    }
}
