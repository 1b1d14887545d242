/*
 * Declares serializable enums for BAM device data: resistance test command, device type, operating
 * state bits, test results, config action, BTM state bits and hardware type. The two [Flags] enums
 * may hold several members at once, while the others hold one value each.
 */
using System;
using System.Xml.Serialization;
using BLayer.HW.HardwareStartupConfig;

namespace BLayer.VOW.Entities
{
    [Serializable]
    public enum EnumBamResistanceTest
    {
        /// <summary>
        /// Stop is 0, the default for an unset field.
        /// </summary>
        Stop,
        Start,
        Deferred
    }

    /// <summary>
    /// Backed by uint, so a raw unsigned device code casts to it directly; unlisted codes stay as
    /// plain numbers.
    /// </summary>
    [Serializable()]
    public enum EnumBamDeviceType : uint
    {
        FDM_NOTDEFINED          = 0x0000,
        UXBM                    = 0x0001,
        UXTM                    = 0x0002,
        UXIM                    = 0x0003,
        UXBM50                  = 0x0004,
        UXBM60                  = 0x0005
    };

    /// <summary>
    /// Bits combine, e.g. 0x0005 is PoweredUpAndOperational with ResistanceTestInProgress; 0 means
    /// no bit set.
    /// </summary>
    [Serializable()]
    [Flags()]
    public enum EnumBamOperatingState : uint
    {
        FDM_NOTDEFINED              = 0x0000,
        PoweredUpAndOperational     = 0x0001,
        CoolDownMode                = 0x0002,
        ResistanceTestInProgress    = 0x0004,
        ScanMode                    = 0x0008,
        Calibrate                   = 0x0010,
        CommError                   = 0x0020,
        FirmwareUpgrade             = 0x0040,
        FirmwareFileError           = 0x0080,
        SignatureError              = 0x0100,
        BootLoaderMode              = 0x0200
    };

    /// <summary>
    /// Not flags: one result code per value, 0x00 through 0x09.
    /// </summary>
    [Serializable()]
    public enum EnumBamResistanceTestResults
    {
        FDM_NOTDEFINED                                          = 0x00,
        ResistanceTestVerificationOkay                          = 0x01,
        HighAmbientTemperatureDetected                          = 0x02,
        TemperatureSensorFailed                                 = 0x03,
        WrongHardwareConfiguration                              = 0x04,
        HighVoltageDetected                                     = 0x05,
        LowVoltageDetected                                      = 0x06,
        HighTestCurrentDetected                                 = 0x07,
        LowTestCurrentDetected                                  = 0x08,
        MLMConfigurationError                                   = 0x09
    };

    [Serializable]
    public enum EnumBamCfgAction
    {
        Disabled,
        Enabled
    }

    /// <summary>
    /// Bits combine, e.g. 0x28 is SensorNetworkError with CommLinkError_RS485.
    /// </summary>
    [Serializable]
    [Flags]
    public enum EnumBamBTMOperatingState : uint
    {
        FDM_NOTDEFINED     = 0x00,
        NormalOperation    = 0x01,
        BootloaderMode     = 0x02,
        MaintenanceMode    = 0x04,
        SensorNetworkError = 0x08,
        SensorDeviceError  = 0x10,
        CommLinkError_RS485= 0x20
    };

    /// <summary>
    /// Values are single bits but there is no Flags attribute, so ToString of Flash with RAM, value
    /// 3, prints 3 rather than names.
    /// </summary>
    [Serializable]
    public enum EnumBamHardwareType
    {
        FDM_NOTDEFINED  =  0x0000,
        Flash           =  0x0001,
        RAM             =  0x0002,
        Intelislot      =  0x0004,
        Unknown1        =  0x0008,
        Unknown2        =  0x0010,
        Unknown3        =  0x0020,
        Unknown4        =  0x0040,
        Unknown5        =  0x0080,
        Unknown6        =  0x0100
    };
}
