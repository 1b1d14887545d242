/*
 * Declares serializable enums for commissioning results and front-panel and relay diagnostics.
 */
using System;
using System.Xml.Serialization;
using BLayer.VOW;
using BLayer.HW.HardwareStartupConfig;

namespace BLayer.VOW.Entities
{
    [Serializable]
    public enum EnumCommissionState
    {
        Unchecked,
        Pass,
        Fail,
        Unavailable
    }

    /// <summary>
    /// Bits combine, e.g. 0x11 is CriticalAlarm with USBDiskConnected; 0 is Unknown.
    /// </summary>
    [Serializable()]
    [Flags()]
    public enum EnumDiagnostics_FrontPanelState : uint
    {
        	 Unknown            = 0x00000,
	    	 CriticalAlarm      = 0x00001,
        	 MaintenanceAlarm   = 0x00002,
	    	 ResetButtonActive  = 0x00004,
	    	 USBPeripheralConnected = 0x00008, 
 	    	 USBDiskConnected   = 0x00010
    }
    
    /// <summary>
    /// Each test type is a single value starting at Unknown, 0.
    /// </summary>
    [Serializable()]
    public enum EnumDiagnostics_TestType
    {
        Unknown,
        CriticalRelay,
        MaintenanceRelay, 
        HWFailureRelay,
        LEDTest,
        InitiateNetworkCheck,
        TerminateNetworkCheck
    }
    /// <summary>
    /// Pass is 0, so an unset status reads as Pass.
    /// </summary>
    [Serializable()]
    public enum EnumDiagnostics_TestStatus
    {
        Pass,
        Fail,
        InProgress
    }
}
