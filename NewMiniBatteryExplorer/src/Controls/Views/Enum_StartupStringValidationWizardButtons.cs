/*
 * The five buttons of the string validation wizard.
 */
namespace NewMiniBatteryExplorer.Controls.Views
{
    public enum Enum_StartupStringValidationWizardButtons
    { 
        enClose,  
        enBack,   
        enNext,     
        enCommit,  
        enFinish
    }
}
