namespace BLayer.VOW.Entities
{
    /// <summary>
    /// Zero means no action; each other value selects one device operation, numbered 1 to 10.
    /// </summary>
    [System.SerializableAttribute()]
    public enum EnumManageDevice
    {
        None = 0,

        RemoveDevice = 1,

        ReplaceDevice = 2,

        ValidateDevice = 3,

        DisableDevice = 4,

        EnableDevice = 5,

        CalibrateDevice = 6,      

        ConfigureDevice = 7,

        DetectTempMonitor = 8,

        DiscoverTemperatureSensors = 9,

        eDeviceAutoDiscoverUXCM = 10,
    }
}
