/*
 * Declares two enumerations: four log severity levels, and nine state-image keys whose first
 * member is pinned to 0.
 */
namespace NewMiniBatteryExplorer.BusinessLayer
{
    #region Logging

    public enum Enum_LogLevel
    {
        enInformational,
        enWarning,
        enError,
        enCritical
    }
#endregion

    public enum Enum_StateImageKeys 
    {
        hwInstall = 0,
        hwConfig,
        hwValidation,
        strValidationPending,
        strAlarmCritical,
        strAlarmMaintenance,
        batteryMaintenance,
        stringMaintenance,
        stringInDischarge
    }

}
