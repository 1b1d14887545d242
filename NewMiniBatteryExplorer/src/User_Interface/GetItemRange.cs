/*
 * Defines two enums numbered from zero; GetItemRange has three values and rtValueTypeEnum has six.
 */
namespace NewMiniBatteryExplorer.User_Interface
{
    public enum GetItemRange { HIGH_VALUE, AVG_VALUE, LOW_VALUE }
    public enum rtValueTypeEnum { OverallVoltage, StringCurrent, FloatCurrent, RippleCurrent, AmbientTemp1, AmbientTemp2 }
}
