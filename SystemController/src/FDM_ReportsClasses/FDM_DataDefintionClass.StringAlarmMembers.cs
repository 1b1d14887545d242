using System;
using System.Collections.Generic;
using PelnoRen;
using NordeTra.Schema;
using BLayer.VOW.Entities;

namespace SystemController.FDM_ReportsClasses
{
    public partial class FDM_DataDefintionClass
    {
        public partial class Strings_AlarmsConfig
        {
            /// <summary>
            /// Binds each alarm configuration and threshold descriptor of the string to its GUID.
            /// </summary>
            public static void Initialize(vClient client)
            {
                client.getDataPointInfo(CFDMGUIDs.m_AlarmConfigurationOfString__st_bstg_globalAlarmReportingEnable, m_AlarmCnf__st_bstg_globalAlarmReportingEnable);
                client.getDataPointInfo(CFDMGUIDs.m_AlarmConfigurationOfString__st_bstg_acknowledgeAlarms, m_AlarmCnf__st_bstg_acknowledgeAlarms);
                client.getDataPointInfo(CFDMGUIDs.m_AlarmConfigurationOfString__st_bstg_globalAlarmEnable, m_AlarmCnf__st_bstg_globalAlarmEnable);
                client.getDataPointInfo(CFDMGUIDs.m_AlarmConfigurationOfString__AlarmEnableOnString, m_AlarmCnf__AlarmEnableOnString);
                client.getDataPointInfo(CFDMGUIDs.m_AlarmConfigurationOfString__AlarmLatchOnString, m_AlarmCnf__AlarmLatchOnString);
                client.getDataPointInfo(CFDMGUIDs.m_AlarmConfigurationOfString__AlarmReportingOnString, m_AlarmCnf__AlarmReportingOnString);
                client.getDataPointInfo(CFDMGUIDs.m_AlarmConfigurationOfString__AlarmContactOnString, m_AlarmCnf__AlarmContactOnString);
                client.getDataPointInfo(CFDMGUIDs.m_AlarmConfigurationOfString__AlarmEnableOnCell, m_AlarmCnf__AlarmEnableOnCell);
                client.getDataPointInfo(CFDMGUIDs.m_AlarmConfigurationOfString__AlarmLatchOnCell, m_AlarmCnf__AlarmLatchOnCell);
                client.getDataPointInfo(CFDMGUIDs.m_AlarmConfigurationOfString__AlarmReportingOnCell, m_AlarmCnf__AlarmReportingOnCell);
                client.getDataPointInfo(CFDMGUIDs.m_AlarmConfigurationOfString__AlarmContactOnCell, m_AlarmCnf__AlarmContactOnCell);
                client.getDataPointInfo(CFDMGUIDs.m_AlarmConfigurationOfString__AlarmEnableOnStringSetB, m_AlarmCnf__AlarmEnableOnStringSetB);
                client.getDataPointInfo(CFDMGUIDs.m_AlarmConfigurationOfString__AlarmLatchOnStringSetB, m_AlarmCnf__AlarmLatchOnStringSetB);
                client.getDataPointInfo(CFDMGUIDs.m_AlarmConfigurationOfString__AlarmReportingOnStringSetB, m_AlarmCnf__AlarmReportingOnStringSetB);
                client.getDataPointInfo(CFDMGUIDs.m_AlarmConfigurationOfString__AlarmContactOnStringSetB, m_AlarmCnf__AlarmContactOnStringSetB);
                client.getDataPointInfo(CFDMGUIDs.m_AlarmConfigurationOfString__st_bstg_triggerForThermalRunaway, m_AlarmThres__ThermalRunaway_Trigger);

                client.getDataPointInfo(CFDMGUIDs.m_AlarmThresholdsOfString__IndividualThresholdEnable, m_AlarmThres__IndividualThresholdEnable);
                client.getDataPointInfo(CFDMGUIDs.m_AlarmThresholdsOfString__val_bstg_tmp_ambientTemperatureLowGlobalThreshold, m_AlarmThres__val_bstg_tmp_ambientTemperatureLowGlobalThreshold);
                client.getDataPointInfo(CFDMGUIDs.m_AlarmThresholdsOfString__val_bstg_tmp_ambientTemperatureHighGlobalThreshold, m_AlarmThres__val_bstg_tmp_ambientTemperatureHighGlobalThreshold);
                client.getDataPointInfo(CFDMGUIDs.m_AlarmThresholdsOfString__val_bstg_tmp_ambientTemperatureLowIndvThreshold, m_AlarmThres__val_bstg_tmp_ambientTemperatureLowIndvThreshold);
                client.getDataPointInfo(CFDMGUIDs.m_AlarmThresholdsOfString__val_bstg_tmp_ambientTemperatureHighIndvThreshold, m_AlarmThres__val_bstg_tmp_ambientTemperatureHighIndvThreshold);
                client.getDataPointInfo(CFDMGUIDs.m_AlarmThresholdsOfString__val_bstg_ep_overallVoltageLowThreshold, m_AlarmThres__val_bstg_ep_overallVoltageLowThreshold);
                client.getDataPointInfo(CFDMGUIDs.m_AlarmThresholdsOfString__val_bstg_ep_overallVoltageHighThreshold, m_AlarmThres__val_bstg_ep_overallVoltageHighThreshold);
                client.getDataPointInfo(CFDMGUIDs.m_AlarmThresholdsOfString__val_bstg_ec_stringCurrentHighThreshold, m_AlarmThres__val_bstg_ec_stringCurrentHighThreshold);
                client.getDataPointInfo(CFDMGUIDs.m_AlarmThresholdsOfString__val_bstg_ec_floatCurrentLowThreshold, m_AlarmThres__val_bstg_ec_floatCurrentLowThreshold);
                client.getDataPointInfo(CFDMGUIDs.m_AlarmThresholdsOfString__val_bstg_ec_floatCurrentHighThreshold, m_AlarmThres__val_bstg_ec_floatCurrentHighThreshold);
                client.getDataPointInfo(CFDMGUIDs.m_AlarmThresholdsOfString__val_bstg_ec_rippleCurrentHighThreshold, m_AlarmThres__val_bstg_ec_rippleCurrentHighThreshold);
                client.getDataPointInfo(CFDMGUIDs.m_AlarmThresholdsOfString__val_bstg_ep_cellVoltageLowGlobalThreshold, m_AlarmThres__val_bstg_ep_cellVoltageLowGlobalThreshold);
                client.getDataPointInfo(CFDMGUIDs.m_AlarmThresholdsOfString__val_bstg_ep_cellVoltageHighGlobalThreshold, m_AlarmThres__val_bstg_ep_cellVoltageHighGlobalThreshold);
                client.getDataPointInfo(CFDMGUIDs.m_AlarmThresholdsOfString__val_bstg_tmp_cellTemperatureLowGlobalThreshold, m_AlarmThres__val_bstg_tmp_cellTemperatureLowGlobalThreshold);
                client.getDataPointInfo(CFDMGUIDs.m_AlarmThresholdsOfString__val_bstg_tmp_cellTemperatureHighGlobalThreshold, m_AlarmThres__val_bstg_tmp_cellTemperatureHighGlobalThreshold);
                client.getDataPointInfo(CFDMGUIDs.m_AlarmThresholdsOfString__val_bstg_internalResistanceLowGlobalThreshold, m_AlarmThres__val_bstg_internalResistanceLowGlobalThreshold);
                client.getDataPointInfo(CFDMGUIDs.m_AlarmThresholdsOfString__val_bstg_internalResistanceHighGlobalThreshold, m_AlarmThres__val_bstg_internalResistanceHighGlobalThreshold);
                client.getDataPointInfo(CFDMGUIDs.m_AlarmThresholdsOfString__val_bstg_interCellResistanceHighGlobalThreshold, m_AlarmThres__val_bstg_interCellResistanceHighGlobalThreshold);
                client.getDataPointInfo(CFDMGUIDs.m_AlarmThresholdsOfString__val_bstg_ep_interCellVoltageDischargeGlobalThreshold, m_AlarmThres__val_bstg_ep_interCellVoltageDischargeGlobalThreshold);
                client.getDataPointInfo(CFDMGUIDs.m_AlarmThresholdsOfString__val_bstg_interTierResistanceHighGlobalThreshold, m_AlarmThres__val_bstg_intertierResistanceHighGlobalThreshold);
                client.getDataPointInfo(CFDMGUIDs.m_AlarmThresholdsOfString__val_bstg_tmp_cellToCellTemperatureThreshold, m_AlarmThres__val_bstg_tmp_maxCellToCellTemperatureDeviationThreshold);
                client.getDataPointInfo(CFDMGUIDs.m_AlarmThresholdsOfString__val_bstg_tmp_cellToAmbientTemperatureThreshold, m_AlarmThres__val_bstg_tmp_maxCellToAmbientTemperatureDeviationThreshold);
                client.getDataPointInfo(CFDMGUIDs.m_AlarmThresholdsOfString__val_bstg_tmp_btrm_cellToCellTemperatureThreshold, m_AlarmThres__ThermalRunaway_CellToCellTemperature);
                client.getDataPointInfo(CFDMGUIDs.m_AlarmThresholdsOfString__val_bstg_tmp_btrm_cellToAmbientTemperatureThreshold, m_AlarmThres__ThermalRunaway_CellToAmbientTemperature);
                client.getDataPointInfo(CFDMGUIDs.m_AlarmThresholdsOfString__val_bstg_ec_btrm_chargerCurrentLevelOneThreshold, m_AlarmThres__ThermalRunaway_ChargerCurrentLevel1);
                client.getDataPointInfo(CFDMGUIDs.m_AlarmThresholdsOfString__val_bstg_ec_btrm_chargerCurrentLevelTwoThreshold, m_AlarmThres__ThermalRunaway_ChargerCurrentLevel2);
                client.getDataPointInfo(CFDMGUIDs.m_AlarmThresholdsOfString__val_bstg_ep_equalizeModeOverallVoltageHighThreshold, m_AlarmThres__val_bstg_ep_equalizeModeOverallVoltageHighThreshold);
            }

            /// <summary>
            /// Reads the string's individual-threshold enable word into the record's ten
            /// per-cell and ambient enable flags.
            /// </summary>
            public static V_ErrorCodes Read_AlarmConfigOfString_IndividualThesholdsEnables(vClient client, ref StringAlarmData cfg, ushort MMX)
            {
                if (null == cfg)
                    cfg = new StringAlarmData();

                CDataPointInfo dp = m_AlarmThres__IndividualThresholdEnable;
                ushort[] data = new ushort[dp.FieldWidth];
                V_ErrorCodes ret = client.readCache(data, dp.ReportID, (byte)dp.FieldOffset, MMX, dp.FieldWidth);
                if (V_ErrorCodes.V_OK != ret)
                    return ret;

                NordeTra.FdmHelpers.vHelper_StringAlarmIndividualEnable aux = new NordeTra.FdmHelpers.vHelper_StringAlarmIndividualEnable();
                aux.RawData = data[0];
                cfg.LowCellVoltageIndividualThresholdEnable = (EnumStringAlarmConfigState)aux.LowCellVoltageIndividual;
                cfg.HighCellVoltageIndividualThresholdEnable = (EnumStringAlarmConfigState)aux.HighCellVoltageIndividual;
                cfg.LowCellTemperatureIndividualThresholdEnable = (EnumStringAlarmConfigState)aux.LowCellTemperatureIndividual;
                cfg.HighCellTemperatureIndividualThresholdEnable = (EnumStringAlarmConfigState)aux.HighCellTemperatureIndividual;
                cfg.LowCellResistanceIndividualThresholdEnable = (EnumStringAlarmConfigState)aux.LowCellResistanceIndividual;
                cfg.HighCellResistanceIndividualThresholdEnable = (EnumStringAlarmConfigState)aux.HighCellResistanceIndividual;
                cfg.HighInterCellResistanceIndividualThresholdEnable = (EnumStringAlarmConfigState)aux.HighIntercellResistanceIndividual;
                cfg.HighIntertierResistanceIndividualThresholdEnable = (EnumStringAlarmConfigState)aux.HighIntertierResistanceIndividual;
                cfg.LowAmbientTemperatureIndividualThresholdEnable = (EnumStringAlarmConfigState)aux.LowAmbientTemperatureIndividual;
                cfg.HighAmbientTempratureIndividualThresholdEnable = (EnumStringAlarmConfigState)aux.HighAmbientTemperatureIndividual;
                return ret;
            }

            /// <summary>
            /// Packs the ten individual-threshold enable flags into the enable word and writes it.
            /// </summary>
            public static V_ErrorCodes Write_AlarmConfigOfString_IndividualThresholdsEnables(vClient client, StringAlarmData cfg, ushort MMX, bool updateCache)
            {
                NordeTra.FdmHelpers.vHelper_StringAlarmIndividualEnable aux = new NordeTra.FdmHelpers.vHelper_StringAlarmIndividualEnable();
                aux.RawData = 0;
                aux.LowCellVoltageIndividual = (ushort)cfg.LowCellVoltageIndividualThresholdEnable;
                aux.HighCellVoltageIndividual = (ushort)cfg.HighCellVoltageIndividualThresholdEnable;
                aux.LowCellTemperatureIndividual = (ushort)cfg.LowCellTemperatureIndividualThresholdEnable;
                aux.HighCellTemperatureIndividual = (ushort)cfg.HighCellTemperatureIndividualThresholdEnable;
                aux.LowCellResistanceIndividual = (ushort)cfg.LowCellResistanceIndividualThresholdEnable;
                aux.HighCellResistanceIndividual = (ushort)cfg.HighCellResistanceIndividualThresholdEnable;
                aux.HighIntercellResistanceIndividual = (ushort)cfg.HighInterCellResistanceIndividualThresholdEnable;
                aux.HighIntertierResistanceIndividual = (ushort)cfg.HighIntertierResistanceIndividualThresholdEnable;
                aux.LowAmbientTemperatureIndividual = (ushort)cfg.LowAmbientTemperatureIndividualThresholdEnable;
                aux.HighAmbientTemperatureIndividual = (ushort)cfg.HighAmbientTempratureIndividualThresholdEnable;

                CDataPointInfo dp = m_AlarmThres__IndividualThresholdEnable;
                ushort[] data = new ushort[dp.FieldWidth];
                data[0] = aux.RawData;
                V_ErrorCodes err = client.writeServer(dp.ReportID, (byte)dp.FieldOffset, data, (byte)dp.FieldWidth, MMX, EnumSecLevel.Service);
                if (V_ErrorCodes.NONE == err && updateCache)
                    err = client.updateCache(dp.ReportID, EnumSecLevel.Service, MMX, MMX);
                return err;
            }

            /// <summary>
            /// The raw word of a threshold, the reverse of Read_AlarmConfigOfString_Thresholds.
            /// </summary>
            private static ushort ThresholdWord(CDataPointInfo dp, float value)
            {
                return (ushort)Math.Round(value * SystemControllerClass.SetFloatNormalization(dp.Resolution));
            }

            /// <summary>
            /// Writes every threshold that Read_AlarmConfigOfString_Thresholds reads, in the same
            /// units and order (temperatures through their _Hw values), and stops at the first
            /// failed write.
            /// </summary>
            public static V_ErrorCodes Write_AlarmConfigOfString_Thresholds(vClient client, StringAlarmData cfg, ushort MMX, bool updateCache)
            {
                List<KeyValuePair<CDataPointInfo, ushort[]>> writes = new List<KeyValuePair<CDataPointInfo, ushort[]>>();
                Action<CDataPointInfo, float> add = (dp, v) => writes.Add(new KeyValuePair<CDataPointInfo, ushort[]>(dp, new ushort[] { ThresholdWord(dp, v) }));

                add(m_AlarmThres__val_bstg_tmp_ambientTemperatureLowGlobalThreshold, cfg.LowAmbientTemperatureGlobalThreshold_Hw);
                add(m_AlarmThres__val_bstg_tmp_ambientTemperatureHighGlobalThreshold, cfg.HighAmbientTemperatureGlobalThreshold_Hw);
                // The individual ambient thresholds hold probe 1 and probe 2 in two words.
                writes.Add(new KeyValuePair<CDataPointInfo, ushort[]>(m_AlarmThres__val_bstg_tmp_ambientTemperatureLowIndvThreshold, new ushort[] {
                    ThresholdWord(m_AlarmThres__val_bstg_tmp_ambientTemperatureLowIndvThreshold, cfg.LowAmbientTemperatureIndividualThreshold1_Hw),
                    ThresholdWord(m_AlarmThres__val_bstg_tmp_ambientTemperatureLowIndvThreshold, cfg.LowAmbientTemperatureIndividualThreshold2_Hw) }));
                writes.Add(new KeyValuePair<CDataPointInfo, ushort[]>(m_AlarmThres__val_bstg_tmp_ambientTemperatureHighIndvThreshold, new ushort[] {
                    ThresholdWord(m_AlarmThres__val_bstg_tmp_ambientTemperatureHighIndvThreshold, cfg.HighAmbientTemperatureIndividualThreshold1_Hw),
                    ThresholdWord(m_AlarmThres__val_bstg_tmp_ambientTemperatureHighIndvThreshold, cfg.HighAmbientTemperatureIndividualThreshold2_Hw) }));
                add(m_AlarmThres__val_bstg_ep_overallVoltageLowThreshold, cfg.BatteryStringOverallVoltageLowThreshold);
                add(m_AlarmThres__val_bstg_ep_overallVoltageHighThreshold, cfg.BatteryStringOverallVoltageHighThreshold);
                add(m_AlarmThres__val_bstg_ec_stringCurrentHighThreshold, cfg.BatteryStringCurrentHighThreshold);
                add(m_AlarmThres__val_bstg_ec_floatCurrentLowThreshold, cfg.BatteryStringFloatCurrentLowThreshold);
                add(m_AlarmThres__val_bstg_ec_floatCurrentHighThreshold, cfg.BatteryStringFloatCurrentHighThreshold);
                add(m_AlarmThres__val_bstg_ec_rippleCurrentHighThreshold, cfg.BatteryStringRippleCurrentHighThreshold);
                add(m_AlarmThres__val_bstg_ep_cellVoltageLowGlobalThreshold, cfg.CellVoltageLowGlobalThreshold);
                add(m_AlarmThres__val_bstg_ep_cellVoltageHighGlobalThreshold, cfg.CellVoltageHighGlobalThreshold);
                add(m_AlarmThres__val_bstg_tmp_cellTemperatureLowGlobalThreshold, cfg.CellTemperatureLowGlobalThreshold_Hw);
                add(m_AlarmThres__val_bstg_tmp_cellTemperatureHighGlobalThreshold, cfg.CellTemperatureHighGlobalThreshold_Hw);
                add(m_AlarmThres__val_bstg_internalResistanceLowGlobalThreshold, cfg.InternalResistanceLowGlobalThreshold);
                add(m_AlarmThres__val_bstg_internalResistanceHighGlobalThreshold, cfg.InternalResistanceHighGlobalThreshold);
                add(m_AlarmThres__val_bstg_interCellResistanceHighGlobalThreshold, cfg.IntercellResistanceHighGlobalThreshold);
                add(m_AlarmThres__val_bstg_ep_interCellVoltageDischargeGlobalThreshold, cfg.DischargeIntercellVoltageHighGlobalThreshold);
                add(m_AlarmThres__val_bstg_intertierResistanceHighGlobalThreshold, cfg.IntertierResistanceHighGlobalThreshold);
                add(m_AlarmThres__val_bstg_tmp_maxCellToCellTemperatureDeviationThreshold, cfg.CellToCellTemperatureDeviationThreshold_Hw);
                add(m_AlarmThres__val_bstg_tmp_maxCellToAmbientTemperatureDeviationThreshold, cfg.CellToAmbientTemperatureDeviationThreshold_Hw);
                add(m_AlarmThres__ThermalRunaway_CellToCellTemperature, cfg.ThermalRunaway_CellToCellTemperatureDeviationThreshold_Hw);
                add(m_AlarmThres__ThermalRunaway_CellToAmbientTemperature, cfg.ThermalRunaway_CellToAmbientTemperatureDeviationThreshold_Hw);
                add(m_AlarmThres__ThermalRunaway_ChargerCurrentLevel1, cfg.ThermalRunaway_ChargerCurrentLevel1Threshold);
                add(m_AlarmThres__ThermalRunaway_ChargerCurrentLevel2, cfg.ThermalRunaway_ChargerCurrentLevel2Threshold);
                writes.Add(new KeyValuePair<CDataPointInfo, ushort[]>(m_AlarmThres__ThermalRunaway_Trigger, new ushort[] { (ushort)cfg.ThermalRunaway_Trigger }));
                add(m_AlarmThres__val_bstg_ep_equalizeModeOverallVoltageHighThreshold, cfg.EqualizeAlarmThreshold);

                V_ErrorCodes err = V_ErrorCodes.NONE;
                List<ushort> reports = new List<ushort>();
                foreach (KeyValuePair<CDataPointInfo, ushort[]> w in writes)
                {
                    ushort[] data = new ushort[Math.Max(w.Key.FieldWidth, (ushort)w.Value.Length)];
                    Array.Copy(w.Value, data, w.Value.Length);
                    err = client.writeServer(w.Key.ReportID, (byte)w.Key.FieldOffset, data, (byte)w.Key.FieldWidth, MMX, EnumSecLevel.Service);
                    if (V_ErrorCodes.NONE != err)
                        return err;
                    if (!reports.Contains(w.Key.ReportID))
                        reports.Add(w.Key.ReportID);
                }
                foreach (ushort reportID in reports)
                {
                    if (updateCache && V_ErrorCodes.NONE == err)
                        err = client.updateCache(reportID, EnumSecLevel.Service, MMX, MMX);
                }
                return err;
            }
        }
    }
}
