using System;
using PelnoRen;
using BLayer.VOW.Entities;
using NordeTra.FdmHelpers;
using ThresholdType = BLayer.HW.HardwareStartupConfig.CellThresholdWriteReq.Enum_ThresholdType;

namespace SystemController.FDM_ReportsClasses
{
    public partial class FDM_DataDefintionClass
    {
        public partial class CELL
        {
            #region Data point infos
            /// <summary>
            /// Filled by Initialize; the properties and the COV parsing read them by these names.
            /// </summary>
            public static CDataPointInfo m_Cell__val_cell_batteryID = new CDataPointInfo();
            public static CDataPointInfo m_Cell__val_cell_stringID = new CDataPointInfo();
            public static CDataPointInfo m_Cell__val_cell_BAM_Cell_Number = new CDataPointInfo();
            public static CDataPointInfo m_Cell__val_cell_InterTierID = new CDataPointInfo();
            public static CDataPointInfo m_Cell__val_cell_ep_cellVoltage = new CDataPointInfo();
            public static CDataPointInfo m_Cell__val_cell_tmp_cellTemperature = new CDataPointInfo();
            public static CDataPointInfo m_Cell__val_cell_tm_cellTimeToGo = new CDataPointInfo();
            public static CDataPointInfo m_Cell__val_cell_ampHoursRemaining = new CDataPointInfo();
            public static CDataPointInfo m_Cell__val_cell_tm_dischargeTime = new CDataPointInfo();

            public static CDataPointInfo m_Cell__evt_cell_lowCellVoltage = new CDataPointInfo();
            public static CDataPointInfo m_Cell__evt_cell_highCellVoltage = new CDataPointInfo();
            public static CDataPointInfo m_Cell__evt_cell_lowCellTemperature = new CDataPointInfo();
            public static CDataPointInfo m_Cell__evt_cell_highCellTemperature = new CDataPointInfo();
            public static CDataPointInfo m_Cell__evt_cell_lowInternalCellResistance = new CDataPointInfo();
            public static CDataPointInfo m_Cell__evt_cell_highInternalCellResistance = new CDataPointInfo();
            public static CDataPointInfo m_Cell__evt_cell_highInterCellResistance = new CDataPointInfo();
            public static CDataPointInfo m_Cell__evt_cell_highInterTierResistance = new CDataPointInfo();
            public static CDataPointInfo m_Cell__evt_cell_dischargeLowCellVoltage = new CDataPointInfo();

            public static CDataPointInfo m_ThresholdsOfCell__val_cell_ep_interCellVoltageDischargeThreshold = new CDataPointInfo();
            public static CDataPointInfo m_ThresholdsOfCell__val_cell_ep_cellVoltageLowThreshold = new CDataPointInfo();
            public static CDataPointInfo m_ThresholdsOfCell__val_cell_ep_cellVoltageHighThreshold = new CDataPointInfo();
            public static CDataPointInfo m_ThresholdsOfCell__val_cell_tmp_cellTemperatureLowThreshold = new CDataPointInfo();
            public static CDataPointInfo m_ThresholdsOfCell__val_cell_tmp_cellTemperatureHighThreshold = new CDataPointInfo();
            public static CDataPointInfo m_ThresholdsOfCell__val_cell_internalResistanceLowThreshold = new CDataPointInfo();
            public static CDataPointInfo m_ThresholdsOfCell__val_cell_internalResistanceHighThreshold = new CDataPointInfo();
            public static CDataPointInfo m_ThresholdsOfCell__val_cell_interCellResistanceHighThreshold = new CDataPointInfo();

            public static CDataPointInfo m_DiagnosticsOfCell__val_cell_ep_interCellVoltage = new CDataPointInfo();
            public static CDataPointInfo m_DiagnosticsOfCell__val_cell_internalResistance = new CDataPointInfo();
            public static CDataPointInfo m_DiagnosticsOfCell__val_cell_interCellResistance = new CDataPointInfo();
            public static CDataPointInfo m_DiagnosticsOfCell__val_cell_ec_internalTestCurrent = new CDataPointInfo();
            #endregion

            /// <summary>
            /// Maps a cell alarm event to the data point of the reading it is about, so a logged
            /// peak or threshold can be scaled with that reading's resolution. Returns null for
            /// events that are not cell events.
            /// </summary>
            public static CDataPointInfo CheckFDMField_ActualReadings(Enum_EventIdentifier eventType)
            {
                CDataPointInfo newDataPointInfo = null;
                switch (eventType)
                {
                    case Enum_EventIdentifier.LowCellVoltage:
                    case Enum_EventIdentifier.HighCellVoltage:
                    case Enum_EventIdentifier.LowCellVoltageDuringDischarge:
                        newDataPointInfo = m_Cell__val_cell_ep_cellVoltage; break;
                    case Enum_EventIdentifier.LowCellTemperature:
                    case Enum_EventIdentifier.HighCellTemperature:
                        newDataPointInfo = m_Cell__val_cell_tmp_cellTemperature; break;
                    case Enum_EventIdentifier.LowInternalResistance:
                    case Enum_EventIdentifier.HighInternalResistance:
                        newDataPointInfo = m_DiagnosticsOfCell__val_cell_internalResistance; break;
                    // Intertier readings are taken from the intercell resistance, as
                    // Read_Cell_AlarmThresholds does for their threshold.
                    case Enum_EventIdentifier.HighInterCellResistance:
                    case Enum_EventIdentifier.HighIntertierResistance:
                        newDataPointInfo = m_DiagnosticsOfCell__val_cell_interCellResistance; break;
                    case Enum_EventIdentifier.HighInterCellVoltageDuringDischarge:
                        newDataPointInfo = m_DiagnosticsOfCell__val_cell_ep_interCellVoltage; break;
                    default:
                        break;
                }
                return newDataPointInfo;
            }

            /// <summary>
            /// The event word of a cell event, or null for events that are not cell events.
            /// </summary>
            private static CDataPointInfo CheckFDMField_Event(Enum_EventIdentifier eventType)
            {
                switch (eventType)
                {
                    case Enum_EventIdentifier.LowCellVoltage: return m_Cell__evt_cell_lowCellVoltage;
                    case Enum_EventIdentifier.HighCellVoltage: return m_Cell__evt_cell_highCellVoltage;
                    case Enum_EventIdentifier.LowCellTemperature: return m_Cell__evt_cell_lowCellTemperature;
                    case Enum_EventIdentifier.HighCellTemperature: return m_Cell__evt_cell_highCellTemperature;
                    case Enum_EventIdentifier.LowInternalResistance: return m_Cell__evt_cell_lowInternalCellResistance;
                    case Enum_EventIdentifier.HighInternalResistance: return m_Cell__evt_cell_highInternalCellResistance;
                    case Enum_EventIdentifier.HighInterCellResistance: return m_Cell__evt_cell_highInterCellResistance;
                    case Enum_EventIdentifier.HighIntertierResistance: return m_Cell__evt_cell_highInterTierResistance;
                    case Enum_EventIdentifier.LowCellVoltageDuringDischarge: return m_Cell__evt_cell_dischargeLowCellVoltage;
                    default: return null;
                }
            }

            /// ////////////////////////////////////////////////////////////////////////////////////////////////////
            /// Acknowledge Cell Alarm and Event Bits
            /// ////////////////////////////////////////////////////////////////////////////////////////////////////
            /// <summary>
            /// The cell counterpart of Strings_Configuration.Write_AlarmEventBit: reads the event
            /// word of the cell at cellMMX, changes the acknowledged bit (bit number 2) and writes
            /// the word back. Any other bit number writes nothing.
            /// </summary>
            static public V_ErrorCodes Write_AlarmEventBit(vClient client, Enum_EventIdentifier eventType, ushort bitNum,
                ushort bitValue, ushort cellMMX)
            {
                V_ErrorCodes err = (V_ErrorCodes)0x7FFF;
                CDataPointInfo info = CheckFDMField_Event(eventType);
                if (null == info)
                    return err;

                ushort[] Data = new ushort[info.FieldWidth];
                err = client.readCache(Data, info.ReportID, (byte)info.FieldOffset, cellMMX, info.FieldWidth);
                if (V_ErrorCodes.vNoError != err || 2 != bitNum)
                    return err;

                vHelper_Event au = new vHelper_Event();
                au.RawData = Data[0];
                au.Acknowledged = bitValue;

                Data = new ushort[info.FieldWidth];
                Data[0] = au.RawData;
                err = client.writeServer(info.ReportID, (byte)info.FieldOffset, Data, (byte)info.FieldWidth,
                    cellMMX, EnumSecLevel.vLev_Api);
                return err;
            }

            /// <summary>
            /// Writes one alarm threshold of the cell at MMX. The value is in the units the cell
            /// data shows (temperatures in the user's unit) and is scaled by the field's
            /// resolution; voltages are sent as signed words. The intertier threshold has no
            /// field of its own and goes to the intercell resistance threshold, the field that
            /// Read_Cell_AlarmThresholds reads it back from.
            /// </summary>
            public static V_ErrorCodes Write_Cell_AlarmThresholds(vClient client, ushort MMX, ThresholdType thresholdType, float thresholdValue)
            {
                CDataPointInfo info;
                bool signedValue = false;
                float value = thresholdValue;

                switch (thresholdType)
                {
                    case ThresholdType.InterCellVoltageDischargeThreshold:
                        info = m_ThresholdsOfCell__val_cell_ep_interCellVoltageDischargeThreshold; break;
                    case ThresholdType.CellVoltageLowThreshold:
                        info = m_ThresholdsOfCell__val_cell_ep_cellVoltageLowThreshold; signedValue = true; break;
                    case ThresholdType.CellVoltageHighThreshold:
                        info = m_ThresholdsOfCell__val_cell_ep_cellVoltageHighThreshold; signedValue = true; break;
                    case ThresholdType.CellTemperatureLowThreshold:
                        info = m_ThresholdsOfCell__val_cell_tmp_cellTemperatureLowThreshold;
                        value = (float)BLayer.Misc.UserPreferences.Instance.SetConvertedTemperature(thresholdValue, false); break;
                    case ThresholdType.CellTemperatureHighThreshold:
                        info = m_ThresholdsOfCell__val_cell_tmp_cellTemperatureHighThreshold;
                        value = (float)BLayer.Misc.UserPreferences.Instance.SetConvertedTemperature(thresholdValue, false); break;
                    case ThresholdType.InternalResistanceLowThreshold:
                        info = m_ThresholdsOfCell__val_cell_internalResistanceLowThreshold; break;
                    case ThresholdType.InternalResistanceHighThreshold:
                        info = m_ThresholdsOfCell__val_cell_internalResistanceHighThreshold; break;
                    case ThresholdType.InterCellResistanceHighThreshold:
                    case ThresholdType.IntertierResistanceHighThreshold:
                        info = m_ThresholdsOfCell__val_cell_interCellResistanceHighThreshold; break;
                    default:
                        return V_ErrorCodes.INVALID_PARAMETER;
                }

                double raw = Math.Round(value * SystemControllerClass.SetFloatNormalization(info.Resolution));
                ushort[] data = new ushort[info.FieldWidth];
                data[0] = signedValue ? (ushort)(short)raw : (ushort)raw;
                return client.writeServer(info.ReportID, (byte)info.FieldOffset, data, (byte)info.FieldWidth, MMX, EnumSecLevel.eTech);
            }
        }
    }
}
