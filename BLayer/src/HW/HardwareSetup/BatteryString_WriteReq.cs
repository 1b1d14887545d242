using System;
using BLayer.VOW.Entities;

namespace BLayer.HW.HardwareSetup
{
    /// <summary>
    /// Setup of one battery string (SETUP_STRING_WRITE): name, cells, monitoring switches,
    /// current-transformer multipliers and the clone and maintenance attributes. BatteryID and
    /// StringID name the string to write.
    /// </summary>
    public class BatteryString_WriteReq : CAbsHWRequest
    {
        public UInt16 BatteryID;
        public UInt16 StringID;

        public string m_batteryStringName = string.Empty;
        public string m_cellManufacturer = string.Empty;
        public string m_cellModelNumber = string.Empty;
        public DateTime m_installationDate = DateTime.Now;
        public UInt16 m_cellCapacity;
        public UInt16 m_cellVoltage;
        public UInt16 m_cellBaseLineResistance;
        public UInt16 m_totalMeasurementPoints;
        public UInt16 m_ambientTemperatureCount;
        public UInt16 m_stringCurrentMultiplier;
        public UInt16 m_rippleCurrentMultiplier;
        public UInt16 m_floatCurrentMultiplier;
        public EnumMonitorEnable m_cloneEnabled = EnumMonitorEnable.Disabled;
        public EnumMonitorEnable m_maintenanceModeEnabled = EnumMonitorEnable.Disabled;
        public EnumMonitorEnable m_enable_StringCurrentMonitoring = EnumMonitorEnable.Disabled;
        public EnumMonitorEnable m_enable_FloatCurrentMonitoring = EnumMonitorEnable.Disabled;
        public EnumMonitorEnable m_enable_RippleCurrentMonitoring = EnumMonitorEnable.Disabled;
        public EnumMonitorEnable m_enable_AmbientTempMonitoring = EnumMonitorEnable.Disabled;
        public EnumMonitorEnable m_enable_IndividualCellTempMonitoring = EnumMonitorEnable.Disabled;
        public EnumMonitorEnable m_enable_IntercellResistanceMonitoring = EnumMonitorEnable.Disabled;
    }
}
