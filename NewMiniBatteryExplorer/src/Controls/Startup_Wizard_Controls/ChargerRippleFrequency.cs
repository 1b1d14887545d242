/*
 * Charger ripple frequency choices; SixtyHz is first, so it is 0.
 */
using System.Windows.Forms;
using CustomUIControls1;

namespace NewMiniBatteryExplorer.Controls.Startup_Wizard_Controls
{
    public enum ChargerRippleFrequency
    {
        SixtyHz,
        FiftyHz
    }
} 
