using System;
using System.Collections.Generic;
using PelnoRen;
using BLayer.HW;
using BLayer.HW.HardwareSetup;
using BLayer.Misc;
using BLayer.VOW;
using BLayer.VOW.Entities;
using HardwareStartupConfig = BLayer.HW.HardwareStartupConfig;

namespace SystemController.FDM_ReportsClasses
{
    public partial class FDM_DataDefintionClass
    {
        /// <summary>
        /// Dispatcher handlers of the setup writes (string, battery, alarm and discharge
        /// thresholds, diagnostics). Each writes through the FDM classes, fills the response and
        /// returns true on success; the after-handlers bring the model up to date.
        /// </summary>
        public class FDM_HardwareSetup
        {
            /// <summary>
            /// The strings a write request is about: the one string, or every string of the
            /// battery for a battery-wide write. Strings not in the model are left out.
            /// </summary>
            public static List<StringBO> GetAffectedStrings(ushort batteryId, ushort stringId, Enum_WriteType writeType)
            {
                if (Enum_WriteType.enEntireBattery == writeType)
                    return SystemControllerClass.Instance.VOW.FindStrings(batteryId);

                List<StringBO> strings = new List<StringBO>();
                StringBO str = SystemControllerClass.Instance.VOW.FindBatteryString(batteryId, stringId);
                if (null != str)
                    strings.Add(str);
                return strings;
            }

            private static bool Respond(CAbsHWResponse res, V_ErrorCodes rc, string failText)
            {
                bool ok = (V_ErrorCodes.V_OK == rc);
                if (null != res)
                {
                    res.CommErrorCode = (ushort)rc;
                    res.CommErrorDescription = rc.ToString();
                    res.ReturnCode = ok ? CAbsHWResponse.RETURN_CODE_OK : CAbsHWResponse.RETURN_CODE_NOT_OK;
                    res.ReturnCodeDescription = ok ? "OK" : failText;
                }
                return ok;
            }

            #region String setup
            public static bool BatteryString_WriteReq(vClient client, DispatcherHandlerContext ctx)
            {
                BLayer.HW.HardwareSetup.BatteryString_WriteReq req = ctx.GetRequestCtx<BLayer.HW.HardwareSetup.BatteryString_WriteReq>();
                StringBO str = SystemControllerClass.Instance.VOW.FindBatteryString(req.BatteryID, req.StringID);
                V_ErrorCodes rc = V_ErrorCodes.W_SAM_DATA_NOT_AVAILABLE;
                if (null != str)
                    rc = Strings_Configuration.Setup_BatteryString_WriteReq(client, str.Data.MMX, req, true);
                return Respond(ctx.GetResponseCtx<CAbsHWResponse>(), rc, "Unable to update string configuration");
            }

            /// <summary>
            /// Reads the written string configuration back into the string's model node.
            /// </summary>
            public static void OnAfter_BatteryString_WriteReq(vClient client, DispatcherHandlerContext ctx)
            {
                BLayer.HW.HardwareSetup.BatteryString_WriteReq req = ctx.GetRequestCtx<BLayer.HW.HardwareSetup.BatteryString_WriteReq>();
                StringBO str = SystemControllerClass.Instance.VOW.FindBatteryString(req.BatteryID, req.StringID);
                if (null == str)
                    return;
                StringData data = str.Data;
                Strings_Configuration.Read_StringConfiguration(client, str.Data.MMX, ref data);
                SystemControllerClass.Instance.VOW.NotifyVOWChanged(str, ReasonVOWNodeVisitEnum.enEditVOWNode);
            }
            #endregion

            #region String alarm thresholds
            /// <summary>
            /// Writes the individual ambient temperature thresholds (one value per probe, in the
            /// user's temperature unit) of every affected string and enables them.
            /// </summary>
            public static bool StringAlarmIndividualThresholds_WriteReq(vClient client, DispatcherHandlerContext ctx)
            {
                HardwareStartupConfig.StringAlarmIndividualThresholdWriteReq req = ctx.GetRequestCtx<HardwareStartupConfig.StringAlarmIndividualThresholdWriteReq>();
                V_ErrorCodes rc = V_ErrorCodes.VTRAnoSAMSfound;

                foreach (StringBO str in GetAffectedStrings(req.BatteryID, req.StringID, req.WriteType))
                {
                    StringAlarmData cfg = (StringAlarmData)str.AlarmData.Clone();
                    foreach (HardwareStartupConfig.StringAlarmIndividualThresholdWriteReq.BatchInfo batch in req.Batch)
                    {
                        float probe1 = (batch.m_thresholdValues.Count > 0) ? (float)UserPreferences.Instance.SetConvertedTemperature(batch.m_thresholdValues[0], false) : 0;
                        float probe2 = (batch.m_thresholdValues.Count > 1) ? (float)UserPreferences.Instance.SetConvertedTemperature(batch.m_thresholdValues[1], false) : probe1;
                        if (HardwareStartupConfig.StringAlarmIndividualThresholdWriteReq.Enum_ThresholdType.LowAmbientTemperature == batch.m_thresholdType)
                        {
                            cfg.LowAmbientTemperatureIndividualThreshold1_Hw = probe1;
                            cfg.LowAmbientTemperatureIndividualThreshold2_Hw = probe2;
                            cfg.LowAmbientTemperatureIndividualThresholdEnable = EnumStringAlarmConfigState.Enabled;
                        }
                        else if (HardwareStartupConfig.StringAlarmIndividualThresholdWriteReq.Enum_ThresholdType.HighAmbientTemperature == batch.m_thresholdType)
                        {
                            cfg.HighAmbientTemperatureIndividualThreshold1_Hw = probe1;
                            cfg.HighAmbientTemperatureIndividualThreshold2_Hw = probe2;
                            cfg.HighAmbientTempratureIndividualThresholdEnable = EnumStringAlarmConfigState.Enabled;
                        }
                    }

                    rc = Strings_AlarmsConfig.Write_AlarmConfigOfString_Thresholds(client, cfg, str.Data.MMX, true);
                    if (V_ErrorCodes.V_OK == rc)
                        rc = Strings_AlarmsConfig.Write_AlarmConfigOfString_IndividualThresholdsEnables(client, cfg, str.Data.MMX, true);
                    if (V_ErrorCodes.V_OK != rc)
                        break;
                    str.AlarmData = cfg;
                }
                return Respond(ctx.GetResponseCtx<CAbsHWResponse>(), rc, "Unable to update individual string alarm thresholds");
            }
            #endregion

            #region String discharge thresholds
            public static bool StringDischargeAlarmThresholds_WriteReq(vClient client, DispatcherHandlerContext ctx)
            {
                HardwareStartupConfig.StringDischargeAlarmThresholdWriteReq req = ctx.GetRequestCtx<HardwareStartupConfig.StringDischargeAlarmThresholdWriteReq>();
                StringDischargeData d = req.Data;
                V_ErrorCodes rc = V_ErrorCodes.VTRAnoSAMSfound;

                foreach (StringBO str in GetAffectedStrings(req.BatteryID, req.StringID, req.WriteType))
                {
                    ushort mmx = str.Data.MMX;
                    switch (req.Granularity)
                    {
                        case HardwareStartupConfig.StringDischargeAlarmThresholdWriteReq.EnumWriteRequestGranularity.All:
                            rc = Discharges.Write_DischargeAlarmThresholdEnables(client, mmx, d, true);
                            if (V_ErrorCodes.V_OK == rc)
                                rc = Discharges.Write_DischargeAlarm_LogThresholds(client, mmx, d.DischThreshold_CellVoltageLog, d.DischThreshold_OverallVoltageLog, d.DischThreshold_StringCurrentLog, true);
                            if (V_ErrorCodes.V_OK == rc)
                                rc = Discharges.Write_DischargeAlarm_Trigger(client, mmx, d, true);
                            if (V_ErrorCodes.V_OK == rc)
                                rc = Discharges.Write_DischargeAlarm_PeukertNumber(client, mmx, d.PeukertConstant, true);
                            break;
                        case HardwareStartupConfig.StringDischargeAlarmThresholdWriteReq.EnumWriteRequestGranularity.OperationalParams_AlarmThresholdEnables:
                            rc = Discharges.Write_DischargeAlarmThresholdEnables(client, mmx, d, true);
                            break;
                        case HardwareStartupConfig.StringDischargeAlarmThresholdWriteReq.EnumWriteRequestGranularity.OperationalParams_DeviationStorageThresholds:
                            rc = Discharges.Write_DischargeAlarm_LogThresholds(client, mmx, d.DischThreshold_CellVoltageLog, d.DischThreshold_OverallVoltageLog, d.DischThreshold_StringCurrentLog, true);
                            break;
                        case HardwareStartupConfig.StringDischargeAlarmThresholdWriteReq.EnumWriteRequestGranularity.OperationalParams_DischargeDetectionMethod:
                            rc = Discharges.Write_DischargeAlarm_Trigger(client, mmx, d, true);
                            break;
                        case HardwareStartupConfig.StringDischargeAlarmThresholdWriteReq.EnumWriteRequestGranularity.OperationalParams_TimeToGo:
                            rc = Discharges.Write_DischargeAlarm_PeukertNumber(client, mmx, d.PeukertConstant, true);
                            break;
                    }
                    if (V_ErrorCodes.V_OK != rc)
                        break;
                }
                return Respond(ctx.GetResponseCtx<CAbsHWResponse>(), rc, "Unable to update String Discharge Alarm settings");
            }

            /// <summary>
            /// Reads the written discharge settings back into the discharge nodes of the
            /// affected strings, creating a node where a string has none.
            /// </summary>
            public static void OnAfter_StringDischargeAlarmThresholds_WriteReq(vClient client, DispatcherHandlerContext ctx)
            {
                HardwareStartupConfig.StringDischargeAlarmThresholdWriteReq req = ctx.GetRequestCtx<HardwareStartupConfig.StringDischargeAlarmThresholdWriteReq>();
                foreach (StringBO str in GetAffectedStrings(req.BatteryID, req.StringID, req.WriteType))
                {
                    StringDischargeBO dis = str.VOWMgr.FindStringDischarge(str.Data.BatteryID, str.Data.ID);
                    if (null == dis)
                        dis = SystemControllerClass.Instance.VOW.CreateStringDischarge(str);
                    if (null == dis)
                        continue;
                    StringDischargeData data = (StringDischargeData)dis.Data.Clone();
                    if (V_ErrorCodes.V_OK == Discharges.Read_DischargeConfiguration(client, str.Data.MMX, ref data))
                        dis.Data = data;
                }
            }
            #endregion

            #region Battery setup
            public static bool Battery_WriteReq(vClient client, DispatcherHandlerContext ctx)
            {
                BLayer.HW.HardwareSetup.Battery_WriteReq req = ctx.GetRequestCtx<BLayer.HW.HardwareSetup.Battery_WriteReq>();
                ushort mmx = 0;
                V_ErrorCodes rc = V_ErrorCodes.INVALID_PARAMETER;
                if (Battery.BatteryExists(req.BatteryID, ref mmx))
                    rc = Battery.Write_Battery_Request(client, mmx, req);

                if (V_ErrorCodes.V_OK == rc)
                {
                    BatteryBO bat = SystemControllerClass.Instance.VOW.FindBatteryByID(req.BatteryID);
                    if (null != bat)
                    {
                        BatteryData data = bat.Data;
                        Battery.Read_BatteryConfiguration(client, ref data, mmx);
                        bat.NodeCaption = data.Name;
                    }
                }
                return Respond(ctx.GetResponseCtx<CAbsHWResponse>(), rc, "Unable to update battery configuration");
            }
            #endregion

            #region Linker
            /// <summary>
            /// Starts a diagnostic test of the monitor. A clear-then-test run first sets the test
            /// type back to none, which ends any earlier test and its result.
            /// </summary>
            public static bool LinkerDiagnostics_WriteReq(vClient client, DispatcherHandlerContext ctx)
            {
                Diagnostics_WriteReq req = ctx.GetRequestCtx<Diagnostics_WriteReq>();
                CDataPointInfo dp = Linker_ConfigAndSetup.m_diagnosticsTestType;
                ushort[] data = new ushort[dp.FieldWidth];
                V_ErrorCodes rc = V_ErrorCodes.V_OK;

                if (Diagnostics_WriteReq.EnumDiagnostics_TestRun.DT_CLEAR_THEN_DIAG == req.testRun)
                {
                    data[0] = (ushort)EnumDiagnostics_TestType.Unknown;
                    rc = client.writeServer(dp.ReportID, (byte)dp.FieldOffset, data, (byte)dp.FieldWidth, 0, EnumSecLevel.Service);
                }
                if (V_ErrorCodes.V_OK == rc)
                {
                    data[0] = (ushort)req.testType;
                    rc = client.writeServer(dp.ReportID, (byte)dp.FieldOffset, data, (byte)dp.FieldWidth, 0, EnumSecLevel.Service);
                }
                if (V_ErrorCodes.V_OK == rc)
                {
                    HardwareBO hw = SystemControllerClass.Instance.VOW.FindDefaultHardware();
                    if (null != hw)
                        hw.Data.diagTestType = req.testType;
                }
                return Respond(ctx.GetResponseCtx<CAbsHWResponse>(), rc, "Unable to start the diagnostic test");
            }

            /// <summary>
            /// Asks the string's monitoring to take its present readings as the new normal
            /// (override normalization mode 1).
            /// </summary>
            public static bool OverrideNormalization_WriteReq(vClient client, DispatcherHandlerContext ctx)
            {
                BLayer.HW.HardwareSetup.OverrideNormalization_WriteReq req = ctx.GetRequestCtx<BLayer.HW.HardwareSetup.OverrideNormalization_WriteReq>();
                StringBO str = SystemControllerClass.Instance.VOW.FindBatteryString(req.batteryID, req.stringID);
                V_ErrorCodes rc = V_ErrorCodes.W_SAM_DATA_NOT_AVAILABLE;
                if (null != str)
                    rc = Strings_Configuration.Write_OverrideNormalization(client, str.Data.MMX, 1);
                return Respond(ctx.GetResponseCtx<CAbsHWResponse>(), rc, "Unable to override normalization");
            }

            /// <summary>
            /// The request carries no values: the model and serial numbers that the service form put
            /// into the default hardware node are written to the monitor, then read back into it.
            /// </summary>
            public static bool LinkerSetSerialNumber_WriteReq(vClient client, DispatcherHandlerContext ctx)
            {
                HardwareBO hw = SystemControllerClass.Instance.VOW.FindDefaultHardware();
                V_ErrorCodes rc = V_ErrorCodes.V_BAD_POINTER;
                if (null != hw)
                {
                    HardwareData data = hw.Data;
                    rc = Linker_ConfigAndSetup.Write_LinkerModelAndSerialNumber(client, data);
                    if (V_ErrorCodes.V_OK == rc)
                        rc = Linker_ConfigAndSetup.Read_LinkerDeviceAndCfg(client, ref data);
                }
                return Respond(ctx.GetResponseCtx<CAbsHWResponse>(), rc, "Unable to update model and serial numbers");
            }
            #endregion
        }
    }
}
