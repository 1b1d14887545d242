/*
 * Configuration stages numbered 0 to 5, from not configured to fully configured, so a later stage
 * always has a larger value.
 */
namespace BLayer.VOW.Entities
{
    using System;
    
    
    [System.SerializableAttribute()]
    public enum EnumLinkerConfigurationState
    {
        
        NotConfigured = 0,
        
        SetupWizardComplete = 1,
        
        InstallValidationComplete = 2,
        
        HardwareConfigurationComplete = 3,
        
        StringValidationComplete = 4,
        
        LinkerFullyConfigured = 5,
    }
}
