using System;
using PelnoRen;
using BLayer.VOW.Entities;
using NordeTra.FdmHelpers;

namespace SystemController.FDM_ReportsClasses
{
    public partial class FDM_DataDefintionClass
    {
        public partial class Discharges
        {
            #region Private Members
            private static CDataPointInfo m_DischargeConfigurationOfString__st_bstg_stringDischargeCaptureEnable = new CDataPointInfo();
            private static CDataPointInfo m_DischargeConfigurationOfString__st_bstg_triggerForDischarge = new CDataPointInfo();
            private static CDataPointInfo m_DischargeConfigurationOfString__val_bstg_peukertConstant = new CDataPointInfo();
            private static CDataPointInfo m_DischargeConfigurationOfString__DischargeAlarmEnable = new CDataPointInfo();
            private static CDataPointInfo m_DischargeConfigurationOfString__DischargeAlarmLatch = new CDataPointInfo();
            private static CDataPointInfo m_DischargeConfigurationOfString__DischargeAlarmReporting = new CDataPointInfo();
            private static CDataPointInfo m_DischargeConfigurationOfString__DischargeAlarmContact = new CDataPointInfo();

            private static CDataPointInfo m_DischargeThresholdsOfString__val_bstg_ep_lowCellVoltageDuringDischargeThreshold = new CDataPointInfo();
            private static CDataPointInfo m_DischargeThresholdsOfString__val_bstg_ep_lowOverallVoltageDuringDischargeThreshold = new CDataPointInfo();
            private static CDataPointInfo m_DischargeThresholdsOfString__val_bstg_ec_stringCurrentHighDuringDischargeThreshold = new CDataPointInfo();
            private static CDataPointInfo m_DischargeThresholdsOfString__val_bstg_tm_maxDischargeTimeAllowedThreshold = new CDataPointInfo();
            private static CDataPointInfo m_DischargeThresholdsOfString__val_bstg_ep_cellVoltageLogThreshold = new CDataPointInfo();
            private static CDataPointInfo m_DischargeThresholdsOfString__val_bstg_ep_overallVoltageLogThreshold = new CDataPointInfo();
            private static CDataPointInfo m_DischargeThresholdsOfString__val_bstg_ec_stringCurrentLogThreshold = new CDataPointInfo();
            private static CDataPointInfo m_DischargeThresholdsOfString__val_bstg_ec_dischargeCurrentTrigger = new CDataPointInfo();
            private static CDataPointInfo m_DischargeThresholdsOfString__val_bstg_ep_dischargeVoltageTrigger = new CDataPointInfo();
            #endregion

            #region Write functions
            /// <summary>
            /// Writes the given words in order, each to its own field of the string at MMX, and
            /// stops at the first failure. With updCache the reports written are refreshed.
            /// </summary>
            private static V_ErrorCodes WriteWords(vClient client, ushort MMX, CDataPointInfo[] fields, ushort[] values, bool updCache)
            {
                V_ErrorCodes err = V_ErrorCodes.No_Errors;
                for (int i = 0; i < fields.Length && V_ErrorCodes.No_Errors == err; i++)
                {
                    ushort[] data = new ushort[fields[i].FieldWidth];
                    data[0] = values[i];
                    err = client.writeServer(fields[i].ReportID, (byte)fields[i].FieldOffset, data, (byte)fields[i].FieldWidth, MMX, EnumSecLevel.Level3);
                }
                for (int i = 0; i < fields.Length && updCache && V_ErrorCodes.No_Errors == err; i++)
                    err = client.updateCache(fields[i].ReportID, EnumSecLevel.Level3, MMX, MMX);
                return err;
            }

            /// <summary>
            /// The raw word of a value in the units Read_DischargeConfiguration gives, scaled by
            /// the field's resolution. Signed fields are the ones that reader reads as signed.
            /// </summary>
            private static ushort Raw(CDataPointInfo field, float value, bool signedValue)
            {
                double raw = Math.Round(value * SystemControllerClass.SetFloatNormalization(field.Resolution));
                return signedValue ? (ushort)(short)raw : (ushort)raw;
            }

            /// <summary>
            /// Writes the capture enable, the four alarm words (enable, latch, reporting and
            /// contact, one bit per discharge alarm) and the four alarm thresholds.
            /// </summary>
            public static V_ErrorCodes Write_DischargeAlarmThresholdEnables(vClient client, ushort MMX, StringDischargeData Info, bool updCache)
            {
                vHelper_AlarmEnableOnDischarge AlarmEnable = new vHelper_AlarmEnableOnDischarge();
                AlarmEnable.RawData = 0;
                AlarmEnable.DischargeDetected = (ushort)Info.DischAlarmEnable_DischargeDetected;
                AlarmEnable.DischargeMaxTimeExceeded = (ushort)Info.DischAlarmEnable_MaxTimeExceeded;
                AlarmEnable.LowOverallVoltage = (ushort)Info.DischAlarmEnable_LowOverallVoltage;
                AlarmEnable.LowCellVoltageDuringDischarge = (ushort)Info.DischAlarmEnable_LowCellVoltage;
                AlarmEnable.HighStringCurrentDuringDischarge = (ushort)Info.DischAlarmEnable_HighStringCurrent;

                vHelper_AlarmLatchingOnDischarge AlarmLatch = new vHelper_AlarmLatchingOnDischarge();
                AlarmLatch.RawData = 0;
                AlarmLatch.DischargeDetected = (ushort)Info.DischAlarmLatch_DischargeDetected;
                AlarmLatch.DischargeMaxTimeExceeded = (ushort)Info.DischAlarmLatch_MaxTimeExceeded;
                AlarmLatch.LowOverallVoltage = (ushort)Info.DischAlarmLatch_LowOverallVoltage;
                AlarmLatch.LowCellVoltageDuringDischarge = (ushort)Info.DischAlarmLatch_LowCellVoltage;
                AlarmLatch.HighStringCurrentDuringDischarge = (ushort)Info.DischAlarmLatch_HighStringCurrent;

                vHelper_AlarmReportingOnDischarge AlarmReporting = new vHelper_AlarmReportingOnDischarge();
                AlarmReporting.RawData = 0;
                AlarmReporting.DischargeDetected = (ushort)Info.DischAlarmReporting_DischargeDetected;
                AlarmReporting.DischargeMaxTimeExceeded = (ushort)Info.DischAlarmReporting_MaxTimeExceeded;
                AlarmReporting.LowOverallVoltage = (ushort)Info.DischAlarmReporting_LowOverallVoltage;
                AlarmReporting.LowCellVoltageDuringDischarge = (ushort)Info.DischAlarmReporting_LowCellVoltage;
                AlarmReporting.HighStringCurrentDuringDischarge = (ushort)Info.DischAlarmReporting_HighStringCurrent;

                // The contact word has the enable word's layout, as in Read_DischargeConfiguration.
                vHelper_AlarmEnableOnDischarge AlarmContact = new vHelper_AlarmEnableOnDischarge();
                AlarmContact.RawData = 0;
                AlarmContact.DischargeDetected = (ushort)Info.DischAlarmContact_DischargeDetected;
                AlarmContact.DischargeMaxTimeExceeded = (ushort)Info.DischAlarmContact_MaxTimeExceeded;
                AlarmContact.LowOverallVoltage = (ushort)Info.DischAlarmContact_LowOverallVoltage;
                AlarmContact.LowCellVoltageDuringDischarge = (ushort)Info.DischAlarmContact_LowCellVoltage;
                AlarmContact.HighStringCurrentDuringDischarge = (ushort)Info.DischAlarmContact_HighStringCurrent;

                CDataPointInfo[] fields = new CDataPointInfo[]
                {
                    m_DischargeConfigurationOfString__st_bstg_stringDischargeCaptureEnable,
                    m_DischargeConfigurationOfString__DischargeAlarmEnable,
                    m_DischargeConfigurationOfString__DischargeAlarmLatch,
                    m_DischargeConfigurationOfString__DischargeAlarmReporting,
                    m_DischargeConfigurationOfString__DischargeAlarmContact,
                    m_DischargeThresholdsOfString__val_bstg_ep_lowCellVoltageDuringDischargeThreshold,
                    m_DischargeThresholdsOfString__val_bstg_ep_lowOverallVoltageDuringDischargeThreshold,
                    m_DischargeThresholdsOfString__val_bstg_ec_stringCurrentHighDuringDischargeThreshold,
                    m_DischargeThresholdsOfString__val_bstg_tm_maxDischargeTimeAllowedThreshold,
                };
                ushort[] values = new ushort[]
                {
                    (ushort)Info.DischargeCaptureEnable,
                    AlarmEnable.RawData,
                    AlarmLatch.RawData,
                    AlarmReporting.RawData,
                    AlarmContact.RawData,
                    Raw(fields[5], Info.DischThreshold_LowCellVoltage, true),
                    Raw(fields[6], Info.DischThreshold_LowOverallVoltage, false),
                    Raw(fields[7], Info.DischThreshold_HighStringCurrent, true),
                    Raw(fields[8], Info.DischThreshold_MaxTimeAllowed, false),
                };
                return WriteWords(client, MMX, fields, values, updCache);
            }

            /// <summary>
            /// Writes the cell voltage, overall voltage and string current steps at which a
            /// discharge is logged.
            /// </summary>
            public static V_ErrorCodes Write_DischargeAlarm_LogThresholds(vClient client, ushort MMX, float cellVoltageLog, float overallVoltageLog, float stringCurrentLog, bool updCache)
            {
                CDataPointInfo[] fields = new CDataPointInfo[]
                {
                    m_DischargeThresholdsOfString__val_bstg_ep_cellVoltageLogThreshold,
                    m_DischargeThresholdsOfString__val_bstg_ep_overallVoltageLogThreshold,
                    m_DischargeThresholdsOfString__val_bstg_ec_stringCurrentLogThreshold,
                };
                ushort[] values = new ushort[]
                {
                    Raw(fields[0], cellVoltageLog, true),
                    Raw(fields[1], overallVoltageLog, false),
                    Raw(fields[2], stringCurrentLog, true),
                };
                return WriteWords(client, MMX, fields, values, updCache);
            }

            /// <summary>
            /// Writes how a discharge is detected: the trigger type and its current and voltage
            /// levels.
            /// </summary>
            public static V_ErrorCodes Write_DischargeAlarm_Trigger(vClient client, ushort MMX, StringDischargeData Info, bool updCache)
            {
                CDataPointInfo[] fields = new CDataPointInfo[]
                {
                    m_DischargeConfigurationOfString__st_bstg_triggerForDischarge,
                    m_DischargeThresholdsOfString__val_bstg_ec_dischargeCurrentTrigger,
                    m_DischargeThresholdsOfString__val_bstg_ep_dischargeVoltageTrigger,
                };
                ushort[] values = new ushort[]
                {
                    (ushort)Info.TriggerForDischarge,
                    Raw(fields[1], Info.DischThreshold_CurrentTrigger, false),
                    Raw(fields[2], Info.DischThreshold_VoltageTrigger, false),
                };
                return WriteWords(client, MMX, fields, values, updCache);
            }

            /// <summary>
            /// Writes the Peukert constant used for the string's time to go.
            /// </summary>
            public static V_ErrorCodes Write_DischargeAlarm_PeukertNumber(vClient client, ushort MMX, float peukertConstant, bool updCache)
            {
                CDataPointInfo[] fields = new CDataPointInfo[] { m_DischargeConfigurationOfString__val_bstg_peukertConstant };
                return WriteWords(client, MMX, fields, new ushort[] { Raw(fields[0], peukertConstant, false) }, updCache);
            }
            #endregion
        }
    }
}
