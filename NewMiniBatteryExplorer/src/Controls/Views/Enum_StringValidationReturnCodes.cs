/*
 * Outcomes a string validation step can report: success, a missing device class, no more devices,
 * a communication error or an exception.
 */
using BLayer;
using System.Windows.Forms;
using CustomUIControls1;

namespace NewMiniBatteryExplorer.Controls.Views
{
    public enum Enum_StringValidationReturnCodes
    {
        Success,
        NoLinkerFound,
        NoSAMsFound,
        NoBAMsFound,
        NoCellsFound,
        NoMoreDevicesToValidate,
        CommError,
        ExceptionThrown
    }
}
