/*
 * Application state flags, panel layouts and tools menu items.
 */
using System.Windows.Forms;
using CustomUIControls1;
using BLayer;

namespace NewMiniBatteryExplorer
{
    #region ApplicationManager

    /// <summary>
    /// The values are distinct bits, so states combine with bitwise or: InSetupWizard |
    /// InStartupWizard is 6, and each can still be tested on its own.
    /// </summary>
    public enum Enum_ApplicationStateFlgs
    {
        None = 0,
        JustConnected = 1,
        InSetupWizard = 2,
        InStartupWizard = 4
    }

    #endregion
    
    public enum PanelLayout
    {
        Layout_3 = 0,
        Layout_Fullsize,
        Layout_vertical
    }
 
    public enum Enum_ToolsMenuItem
    {
        Calibrate = 0,
        Diagnostics,
        UpgradeDevice
    }
}
