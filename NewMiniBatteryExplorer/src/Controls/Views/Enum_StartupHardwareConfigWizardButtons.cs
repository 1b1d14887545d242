/*
 * Buttons of the hardware configuration wizard: six navigation buttons plus network-rebuild and
 * add-hardware actions.
 */
namespace NewMiniBatteryExplorer.Controls.Views
{
    public enum Enum_StartupHardwareConfigWizardButtons
    { 
        enClose,  
        enBack,   
        enNext,   
        enStart,   
        enCommit, 
        enFinish,
        
        enRebuildNetwork,
        enAddNewHardware
    }
}
