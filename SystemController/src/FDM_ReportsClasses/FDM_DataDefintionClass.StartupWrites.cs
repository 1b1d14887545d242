/*
 * Request handlers that each take a typed request from a DispatcherHandlerContext, push its
 * settings to the hardware through the write routines of other FDM_DataDefintionClass nested
 * classes, and report the outcome in a CAbsHWResponse plus a bool result. After a successful
 * write, most handlers copy the new values into the in-memory objects found through
 * SystemControllerClass.Instance.VOW, so memory only changes once the hardware has accepted the
 * value. Several handlers write through SystemControllerClass.Instance.vDefaultClientInstance
 * rather than the client argument. Handlers that loop over several strings or cells stop at the
 * first failure and report that error code. The upgrade handler also waits for the device upgrade
 * to start and finish, then refreshes the cached firmware versions and the BAM or SAM objects in
 * memory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PelnoRen;
using BLayer;
using BLayer.VOW;
using BLayer.VOW.Entities;
using BLayer.HW;
using BLayer.HW.HardwareStartupConfig;
using HardwareStartupConfig = BLayer.HW.HardwareStartupConfig;

namespace SystemController.FDM_ReportsClasses
{
    public partial class FDM_DataDefintionClass
    {
        public partial class FDM_HardwareStartup
        {
            /// <summary>
            /// Writes the operating mode bit map
            /// </summary>
            public static bool UpdateStringOperatingMode(vClient client, DispatcherHandlerContext ctx)
            {
                V_ErrorCodes cErrorCode = V_ErrorCodes.VTRAconstantUnknownError;
                StringUpdateOperatingModeReq pRequest = ctx.GetRequestCtx<StringUpdateOperatingModeReq>();
                CAbsHWResponse pResponse = ctx.GetResponseCtx<CAbsHWResponse>();
                StringData _stringData = new StringData();

                // The bit map comes from this read, not from the request, so the request only has
                // to carry the StringMMX. Any read failure ends the call before memory is touched.
                cErrorCode = Strings_Configuration.Read_StringEntity(client, pRequest.StringMMX, ref _stringData, true);
                if (cErrorCode != V_ErrorCodes.VTRAerrCodeOperationOK)
                {
                    pResponse.ReturnCode = (ushort)(Enum_ProcExitCodes.VTRAconstantDataIOError);
                    return false;
                }

                // Only the presence of default hardware is checked here; the hw object itself is
                // not used further in this method.
                HardwareBO hw = SystemControllerClass.Instance.VOW.FindDefaultHardware();
                if (null == hw)
                {
                    // Return codes 2 and 3 are raw numbers rather than Enum_ProcExitCodes members.
                    // A caller tells these two failures apart only by the number, and no
                    // description is set for them.
                    pResponse.ReturnCode = (ushort)2;
                    return false;
                }
                StringBO stringInMemory = SystemControllerClass.Instance.VOW.FindBatteryStringByMMX(pRequest.StringMMX);
                if (null == stringInMemory)
                {
                    pResponse.ReturnCode = (ushort)3;
                    return false;
                }

                // The in-memory string may not have an operating-mode object yet. One is created
                // from the stored BatteryID and string ID before the bit map is assigned, so the
                // assignment below never dereferences null.
                if (null == stringInMemory.Data.StringOperatingMode)
                {
                    stringInMemory.Data.StringOperatingMode = new StringData.StringOperatingModeType(_stringData.BatteryID, _stringData.ID);
                }
                // The bit map is copied by assignment, so the StringBO ends up holding the value
                // that was read from storage a few lines earlier.
                stringInMemory.Data.StringOperatingMode.ValueBitMap = _stringData.StringOperatingMode.ValueBitMap;
                pResponse.ReturnCode = (ushort)(Enum_ProcExitCodes.VTRAconstantOperationOK);
                pResponse.ReturnCodeDescription = "Success";

                return true;                
            }

            /// <summary>
            /// Looks up the BAM by node ID and sends the requested resistance-test action to it by
            /// MMX. The outcome of the write sets both the comm error fields and the return code of
            /// the response.
            /// </summary>
            public static bool BAMResistanceTest(vClient client, DispatcherHandlerContext ctx)
            {
                V_ErrorCodes cErrorCode = V_ErrorCodes.VTRAconstantUnknownError;
                bool bReturnStatus = false;

                BAMResistanceTestReq pRequest = ctx.GetRequestCtx<BAMResistanceTestReq>();
                CAbsHWResponse pResponse = ctx.GetResponseCtx<CAbsHWResponse>();

                // If no BAM has the given node ID, nothing is written and the comm error fields
                // are left unset.
                BAMBO BAM_BO = SystemControllerClass.Instance.VOW.FindBAMByNodeID(pRequest.BAM_NODE_ID);
                if (null == BAM_BO)
                {
                    pResponse.ReturnCode = (ushort)(Enum_ProcExitCodes.VTRAconstantDataIOError);
                    pResponse.ReturnCodeDescription = "BAM Resistance test command failed.";
                    return false;
                }
                // When the BAM has no Data, 0xFFFF is sent as the MMX. For example, a BAM object
                // found with Data == null makes the write go out with sMMX = 65535.
                ushort sMMX = 0xFFFF;
                if (BAM_BO.Data != null)
                {
                    sMMX = BAM_BO.Data.MMX;
                }

                cErrorCode = FDM_DataDefintionClass.BAM.Write_BamResistanceTest(client, sMMX, pRequest.ResistanceTestAction);

                bReturnStatus = (V_ErrorCodes.VTRAerrCodeOperationOK == cErrorCode) ? true : false;

                pResponse.CommErrorCode = (ushort)(cErrorCode);
                pResponse.CommErrorDescription = cErrorCode.ToString();
                pResponse.ReturnCode = (bReturnStatus) ? (ushort)(Enum_ProcExitCodes.VTRAconstantOperationOK) : (ushort)(Enum_ProcExitCodes.VTRAconstantDataIOError);
                pResponse.ReturnCodeDescription = (bReturnStatus) ? "OK" : "BAM Resistance test command failed.";

                return bReturnStatus;
            }

            /// <summary>
            /// Passes the request's NODE_ID and the ManageDevice value, cast to EnumManageDevice,
            /// to the linker device-control write. The cast does not check the number, so any
            /// integer in the request reaches the write as it is.
            /// </summary>
            public static bool ManageDevices(vClient client, DispatcherHandlerContext ctx)
            {
                V_ErrorCodes cErrorCode;
                bool bReturnStatus = false;

                ManageDevicesReq pRequest = ctx.GetRequestCtx<ManageDevicesReq>();
                CAbsHWResponse pResponse = ctx.GetResponseCtx<CAbsHWResponse>();

                cErrorCode = FDM_DataDefintionClass.Linker_DeviceStatusAndControl.Write_ManageDevices(client, pRequest.NODE_ID, (EnumManageDevice)pRequest.ManageDevice);

                bReturnStatus = (V_ErrorCodes.VTRAerrCodeOperationOK == cErrorCode) ? true : false;

                pResponse.CommErrorCode = (ushort)(cErrorCode);
                pResponse.CommErrorDescription = cErrorCode.ToString();
                pResponse.ReturnCode = (bReturnStatus) ? (ushort)(Enum_ProcExitCodes.VTRAconstantOperationOK) : (ushort)(Enum_ProcExitCodes.VTRAconstantDataIOError);
                pResponse.ReturnCodeDescription = (bReturnStatus) ? "OK" : "Unable to update SAM Validation reports";

                return bReturnStatus;
            }

            /// <summary>
            /// Uses the same linker device-control write as ManageDevices, but with the action
            /// fixed to eDeviceAutoDiscoverUXCM and the request's MMX as the target.
            /// </summary>
            public static bool RediscoverUXCT(vClient client, DispatcherHandlerContext ctx)
            {
                V_ErrorCodes cErrorCode;
                bool bReturnStatus = false;

                RediscoverUXCTReq pRequest = ctx.GetRequestCtx<RediscoverUXCTReq>();
                CAbsHWResponse pResponse = ctx.GetResponseCtx<CAbsHWResponse>();

                EnumManageDevice eDeviceAction = EnumManageDevice.eDeviceAutoDiscoverUXCM;

                cErrorCode = FDM_DataDefintionClass.Linker_DeviceStatusAndControl.Write_ManageDevices(client, pRequest.MMX, eDeviceAction);

                bReturnStatus = (V_ErrorCodes.VTRAerrCodeOperationOK == cErrorCode) ? true : false;

                pResponse.CommErrorCode = (ushort)(cErrorCode);
                pResponse.CommErrorDescription = cErrorCode.ToString();
                pResponse.ReturnCode = (bReturnStatus) ? (ushort)(Enum_ProcExitCodes.VTRAconstantOperationOK) : (ushort)(Enum_ProcExitCodes.VTRAconstantDataIOError);
                pResponse.ReturnCodeDescription = (bReturnStatus) ? "OK" : "Unable to rediscover UXCM hardware";

                return bReturnStatus;
            }

            /// <summary>
            /// Writes discharge alarm settings for each string in pRequest.Data. Granularity picks
            /// either the full sequence of four writes or just one of them, and the loop stops at
            /// the first string whose writes fail.
            /// </summary>
            public static bool StringDischargeAlarmsWrite(vClient client, DispatcherHandlerContext ctx)
            {
                V_ErrorCodes cErrorCode;
                bool bReturnStatus = false;

                StringDischargeWriteReq pRequest = ctx.GetRequestCtx<StringDischargeWriteReq>();
                CAbsHWResponse pResponse = ctx.GetResponseCtx<CAbsHWResponse>();

                // A null or empty list is rejected before any write, with VTRAnoSAMSfound as the
                // comm error, so a call with no strings always reports failure.
                if ((null == pRequest.Data) || (pRequest.Data.Count < 1))
                {
                    pResponse.CommErrorCode = (ushort)V_ErrorCodes.VTRAnoSAMSfound;
                    pResponse.CommErrorDescription = "No battery strings specified";
                    pResponse.ReturnCode = (ushort)(Enum_ProcExitCodes.VTRAconstantDataIOError);
                    pResponse.ReturnCodeDescription = "Unable to update String Discharge Alarm settings";
                    return false;
                }

                cErrorCode = V_ErrorCodes.VTRAnoSAMSfound;          // for defensive programming

                foreach (StringDischargeData dischargeData in pRequest.Data)
                {
                    // If Granularity matches none of the cases below, cErrorCode keeps its value
                    // from before the switch. On the first string that is VTRAnoSAMSfound, so the
                    // loop breaks and the call fails.
                    switch (pRequest.Granularity)
                    {
                        case StringDischargeWriteReq.EnumWriteRequestGranularity.All:
                            // For All, the four writes run in a fixed order: enables, log
                            // thresholds, trigger, Peukert number. Each runs only if the one
                            // before succeeded. For example, if the log-threshold write fails, the
                            // trigger and Peukert writes are skipped and that error code is what
                            // the response reports.
                            cErrorCode = FDM_DataDefintionClass.Discharges.Write_DischargeAlarmThresholdEnables(SystemControllerClass.Instance.vDefaultClientInstance, dischargeData.StringMMX, dischargeData, true);
                            if (cErrorCode == V_ErrorCodes.VTRAerrCodeOperationOK)
                            {
                                cErrorCode = FDM_DataDefintionClass.Discharges.Write_DischargeAlarm_LogThresholds(SystemControllerClass.Instance.vDefaultClientInstance, dischargeData.StringMMX,
                                    dischargeData.DischThreshold_CellVoltageLog, dischargeData.DischThreshold_OverallVoltageLog, dischargeData.DischThreshold_StringCurrentLog, true);
                            }
                            if (cErrorCode == V_ErrorCodes.VTRAerrCodeOperationOK)
                            {
                                cErrorCode = FDM_DataDefintionClass.Discharges.Write_DischargeAlarm_Trigger(SystemControllerClass.Instance.vDefaultClientInstance, dischargeData.StringMMX, dischargeData, true);
                            }
                            if (cErrorCode == V_ErrorCodes.VTRAerrCodeOperationOK)
                            {
                                cErrorCode = FDM_DataDefintionClass.Discharges.Write_DischargeAlarm_PeukertNumber(SystemControllerClass.Instance.vDefaultClientInstance, dischargeData.StringMMX, dischargeData.PeukertConstant, true);
                            }
                            break;

                        // Each single-part granularity runs only one of the four writes used by
                        // All, with the same arguments.
                        case StringDischargeWriteReq.EnumWriteRequestGranularity.OperationalParams_AlarmThresholdEnables:
                            cErrorCode = FDM_DataDefintionClass.Discharges.Write_DischargeAlarmThresholdEnables(SystemControllerClass.Instance.vDefaultClientInstance, dischargeData.StringMMX, dischargeData, true);
                            break;

                        case StringDischargeWriteReq.EnumWriteRequestGranularity.OperationalParams_DeviationStorageThresholds:
                            cErrorCode = FDM_DataDefintionClass.Discharges.Write_DischargeAlarm_LogThresholds(SystemControllerClass.Instance.vDefaultClientInstance, dischargeData.StringMMX,
                                dischargeData.DischThreshold_CellVoltageLog, dischargeData.DischThreshold_OverallVoltageLog, dischargeData.DischThreshold_StringCurrentLog, true);
                            break;

                        case StringDischargeWriteReq.EnumWriteRequestGranularity.OperationalParams_DischargeDetectionMethod:
                            cErrorCode = FDM_DataDefintionClass.Discharges.Write_DischargeAlarm_Trigger(SystemControllerClass.Instance.vDefaultClientInstance, dischargeData.StringMMX, dischargeData, true);
                            break;

                        case StringDischargeWriteReq.EnumWriteRequestGranularity.OperationalParams_TimeToGo:
                            cErrorCode = FDM_DataDefintionClass.Discharges.Write_DischargeAlarm_PeukertNumber(SystemControllerClass.Instance.vDefaultClientInstance, dischargeData.StringMMX, dischargeData.PeukertConstant, true);
                            break;
                    }

                    // continue if success, break on error
                    bReturnStatus = (V_ErrorCodes.VTRAerrCodeOperationOK == cErrorCode) ? true : false;
                    // Strings before the failing one keep the values already written to them.
                    // Nothing is rolled back, so a failure part-way through leaves the strings
                    // partly updated.
                    if (bReturnStatus == false)
                    {
                        break;
                    }
                }

                // After a full loop, cErrorCode and bReturnStatus describe the last string
                // processed; after a break they describe the first failure.
                pResponse.CommErrorCode = (ushort)(cErrorCode);
                pResponse.CommErrorDescription = cErrorCode.ToString();
                pResponse.ReturnCode = (bReturnStatus) ? (ushort)(Enum_ProcExitCodes.VTRAconstantOperationOK) : (ushort)(Enum_ProcExitCodes.VTRAconstantDataIOError);
                pResponse.ReturnCodeDescription = (bReturnStatus) ? "OK" : "Unable to update String Discharge Alarm settings";

                return bReturnStatus;
            }

            /// <summary>
            /// Writes the full alarm configuration in pRequest.Data to every string chosen by
            /// GetAffectedStrings. For each string that accepts the write, the in-memory AlarmData
            /// is replaced with a copy of that configuration.
            /// </summary>
            public static bool StringAlarmsWrite(vClient client, DispatcherHandlerContext ctx)
            {
                V_ErrorCodes cErrorCode = V_ErrorCodes.VTRAconstantUnknownError;
                bool bReturnStatus = false;

                StringAlarmsWriteReq pRequest = ctx.GetRequestCtx<StringAlarmsWriteReq>();
                CAbsHWResponse pResponse = ctx.GetResponseCtx<CAbsHWResponse>();

                List<StringBO> stringsAffected;

                // pRequest.Data is used here without a null check, so the request must carry alarm
                // data.
                stringsAffected = FDM_DataDefintionClass.FDM_HardwareSetup.GetAffectedStrings(pRequest.Data.BatteryID, pRequest.Data.StringID, pRequest.WriteType);

                cErrorCode = V_ErrorCodes.VTRAnoSAMSfound;          // for defensive programming

                // If GetAffectedStrings returns an empty list, the loop body never runs and
                // cErrorCode stays VTRAnoSAMSfound, so the call reports failure.
                foreach (StringBO _batteryString in stringsAffected)
                {
                    cErrorCode = FDM_DataDefintionClass.Strings_AlarmsConfig.Write_AlarmConfigOfString_All(SystemControllerClass.Instance.vDefaultClientInstance,
                        pRequest.Data, _batteryString.Data.MMX);

                    if (V_ErrorCodes.VTRAerrCodeOperationOK == cErrorCode)
                    {
                        // Each string gets its own Clone of the request data, so strings never
                        // share one alarm object. The identity fields are then overwritten with
                        // that string's own battery and string identifiers, because the shared
                        // request data carries the requested IDs rather than each string's own.
                        _batteryString.AlarmData = ((StringAlarmData)pRequest.Data.Clone());
                        _batteryString.AlarmData.BatteryID = _batteryString.Data.BatteryID;
                        _batteryString.AlarmData.BatteryMMX = _batteryString.Data.BatteryMMX;
                        _batteryString.AlarmData.StringID = _batteryString.Data.ID;
                        _batteryString.AlarmData.StringMMX = _batteryString.Data.MMX;
                    }
                    else
                    {
                        // Strings already handled keep their new alarm data; the loop just stops
                        // at the first string whose write fails.
                        break;
                    }
                }

                bReturnStatus = (V_ErrorCodes.VTRAerrCodeOperationOK == cErrorCode) ? true : false;

                pResponse.CommErrorCode = (ushort)(cErrorCode);
                pResponse.CommErrorDescription = cErrorCode.ToString();
                pResponse.ReturnCode = (bReturnStatus) ? (ushort)(Enum_ProcExitCodes.VTRAconstantOperationOK) : (ushort)(Enum_ProcExitCodes.VTRAconstantDataIOError);
                pResponse.ReturnCodeDescription = (bReturnStatus) ? "OK" : "Unable to update String Alarm settings";

                return bReturnStatus;
            }

            /// <summary>
            /// Writes one baseline date, for one alarm type, to the chosen strings. It then mirrors
            /// the date into the matching Date_* field of each StringBO whose write succeeded.
            /// </summary>
            public static bool BaselineDateWrite(vClient client, DispatcherHandlerContext ctx)
            {
                V_ErrorCodes cErrorCode = V_ErrorCodes.VTRAconstantUnknownError;
                bool bReturnStatus = false;

                BaselineDateWriteReq pRequest = ctx.GetRequestCtx<BaselineDateWriteReq>();
                CAbsHWResponse pResponse = ctx.GetResponseCtx<CAbsHWResponse>();

                cErrorCode = V_ErrorCodes.VTRAnoSAMSfound;          // for defensive programming

                List<StringBO> BatteryStringsAffected = new List<StringBO>();
                // For WriteType EntireBattery the code targets every string of the battery; any other
                // write type targets only the single string given by BatteryID and StringID.
                if (pRequest.WriteType == Enum_WriteType.enEntireBattery)
                {
                    List<StringBO> Strings = new List<StringBO>();
                    // If no strings are found for the battery, BatteryStringsAffected stays empty
                    // and the call fails with the preset VTRAnoSAMSfound.
                    Strings = SystemControllerClass.Instance.VOW.FindStrings(pRequest.BatteryID);
                    if (Strings.Count > 0)
                    {
                        BatteryStringsAffected.AddRange(Strings);
                    }
                }
                else
                {
                    StringBO stringInMemory = SystemControllerClass.Instance.VOW.FindBatteryString(pRequest.BatteryID, pRequest.StringID);
                    if (stringInMemory != null)
                    {
                        BatteryStringsAffected.Add(stringInMemory);
                    }
                }

                foreach (StringBO BatteryString in BatteryStringsAffected)
                {
                    StringBO _batteryString = BatteryString;
                    // The alarm type goes to the device write as well as into the switch below, so
                    // the device is told which baseline the date belongs to.
                    cErrorCode = FDM_DataDefintionClass.Strings_Configuration.Write_IndividualBaselineDate(
                        SystemControllerClass.Instance.vDefaultClientInstance,
                        pRequest.BaselineDate, _batteryString.Data.MMX, pRequest.AlarmType, true);

                    if (V_ErrorCodes.VTRAerrCodeOperationOK == cErrorCode)
                    {
                        // update the BO now:
                        switch (pRequest.AlarmType)
                        {
                            case Enum_AlarmType.LowCellVoltage: _batteryString.Data.Date_CellVoltageLowBaseline = pRequest.BaselineDate; break;
                            case Enum_AlarmType.HighCellVoltage: _batteryString.Data.Date_CellVoltageHighBaseline = pRequest.BaselineDate; break;

                            case Enum_AlarmType.LowCellTemp: _batteryString.Data.Date_CellTemperatureLowBaseline = pRequest.BaselineDate; break;
                            case Enum_AlarmType.HighCellTemp: _batteryString.Data.Date_CellTemperatureHighBaseline = pRequest.BaselineDate; break;
                                
                            case Enum_AlarmType.LowAmbientTemperature: _batteryString.Data.Date_AmbientTemperatureLowBaseline = pRequest.BaselineDate; break;
                            case Enum_AlarmType.HighAmbientTemperature: _batteryString.Data.Date_AmbientTemperatureHighBaseline = pRequest.BaselineDate; break;
                                
                            case Enum_AlarmType.LowCellResistance: _batteryString.Data.Date_CellResistanceLowBaseline = pRequest.BaselineDate; break;
                            case Enum_AlarmType.HighCellResistance: _batteryString.Data.Date_CellResistanceHighBaseline = pRequest.BaselineDate; break;
                            
                            case Enum_AlarmType.HighIntercellResistance: _batteryString.Data.Date_IntercellResistanceHighBaseline = pRequest.BaselineDate; break;
                            case Enum_AlarmType.HighIntertierResistance: _batteryString.Data.Date_IntertierResistanceHighBaseline = pRequest.BaselineDate; break;
                                
                        }
                    }
                    else
                    {
                        // On a failed write the loop stops, and that string's BO keeps its old
                        // date. Strings before it keep the new one.
                        break;
                    }
                }

                bReturnStatus = (V_ErrorCodes.VTRAerrCodeOperationOK == cErrorCode) ? true : false;

                pResponse.CommErrorCode = (ushort)(cErrorCode);
                pResponse.CommErrorDescription = cErrorCode.ToString();
                pResponse.ReturnCode = (bReturnStatus) ? (ushort)(Enum_ProcExitCodes.VTRAconstantOperationOK) : (ushort)(Enum_ProcExitCodes.VTRAconstantDataIOError);
                pResponse.ReturnCodeDescription = (bReturnStatus) ? "OK" : "Unable to update baseline date settings";
                return bReturnStatus;
            }

            /// <summary>
            /// Writes pRequest.LoggingConfigData to the chosen strings, then reads each string's
            /// logging configuration back after a successful write.
            /// </summary>
            public static bool StringLoggingConfigWrite(vClient client, DispatcherHandlerContext ctx)
            {
                V_ErrorCodes cErrorCode = V_ErrorCodes.VTRAconstantUnknownError;
                bool bReturnStatus = false;

                StringLoggingConfigWriteReq pRequest = ctx.GetRequestCtx<StringLoggingConfigWriteReq>();
                CAbsHWResponse pResponse = ctx.GetResponseCtx<CAbsHWResponse>();

                cErrorCode = V_ErrorCodes.VTRAnoSAMSfound;          // for defensive programming

                List<StringBO> BatteryStringsAffected = new List<StringBO>();
                // Strings are picked the same way as in BaselineDateWrite: every string of the
                // battery for enEntireBattery, otherwise the single string matched by BatteryID
                // and StringID.
                if (pRequest.WriteType == Enum_WriteType.enEntireBattery)
                {
                    List<StringBO> Strings = new List<StringBO>();
                    Strings = SystemControllerClass.Instance.VOW.FindStrings(pRequest.BatteryID);
                    if (Strings.Count > 0)
                    {
                        BatteryStringsAffected.AddRange(Strings);
                    }
                }
                else
                {
                    StringBO stringInMemory = SystemControllerClass.Instance.VOW.FindBatteryString(pRequest.BatteryID, pRequest.StringID);
                    if (stringInMemory != null)
                    {
                        BatteryStringsAffected.Add(stringInMemory);
                    }
                }

                foreach (StringBO BatteryString in BatteryStringsAffected)
                {
                    StringBO _batteryString = BatteryString;
                    cErrorCode = FDM_DataDefintionClass.Strings_Configuration.Write_StringLoggingConfiguration(
                                        SystemControllerClass.Instance.vDefaultClientInstance,
                                        _batteryString.Data.MMX, pRequest.LoggingConfigData);

                    if (V_ErrorCodes.VTRAerrCodeOperationOK == cErrorCode)
                    {
                        // Read string logging configuration - to update the StringBO:
                        StringLoggingConfigData LoggingConfigData = _batteryString.LoggingConfigData;
                        // The read-back overwrites cErrorCode. A string whose write succeeds but
                        // whose read fails therefore ends as a failure once the loop finishes,
                        // even though its write went through.
                        cErrorCode = FDM_DataDefintionClass.Strings_Configuration.Read_StringLoggingConfiguration(
                                    SystemControllerClass.Instance.vDefaultClientInstance,
                                    _batteryString.Data.MMX, ref LoggingConfigData);
                    }
                    else
                    {
                        break;
                    }
                }

                // The loop only breaks on a write failure. A failed read-back on one string is
                // replaced by the next string's write result, so only the last string's read
                // decides the outcome.
                bReturnStatus = (V_ErrorCodes.VTRAerrCodeOperationOK == cErrorCode) ? true : false;

                pResponse.CommErrorCode = (ushort)(cErrorCode);
                pResponse.CommErrorDescription = cErrorCode.ToString();
                pResponse.ReturnCode = (bReturnStatus) ? (ushort)(Enum_ProcExitCodes.VTRAconstantOperationOK) : (ushort)(Enum_ProcExitCodes.VTRAconstantDataIOError);
                pResponse.ReturnCodeDescription = (bReturnStatus) ? "OK" : "Unable to update string logging configuration";

                return bReturnStatus;
            }

            /// <summary>
            /// Assigns an intertier to each cell in CellSelected and stops at the first cell that
            /// fails. The response fields are set only when the list is empty, and the result
            /// reaches the caller only through the returned bool.
            /// </summary>
            public static bool AssignIntertiers(vClient client, DispatcherHandlerContext ctx)
            {
                V_ErrorCodes cErrorCode;
                bool bReturnStatus = false;

                AssignIntertiersRequest pRequest = ctx.GetRequestCtx<AssignIntertiersRequest>();
                CAbsHWResponse pResponse = ctx.GetResponseCtx<CAbsHWResponse>();

                // CellSelected is used without a null check; only an empty list is turned into a
                // failure response.
                if (pRequest.CellSelected.Count == 0)
                {
                    pResponse.CommErrorCode = (ushort)V_ErrorCodes.VTRAnoSAMSfound;
                    pResponse.CommErrorDescription = "No Cell specified";
                    pResponse.ReturnCode = (ushort)(Enum_ProcExitCodes.VTRAconstantDataIOError);
                    pResponse.ReturnCodeDescription = "Unable to assign intertier to linker";
                    return false;
                }

                foreach (CellBO selectedCell in pRequest.CellSelected)
                {
                    cErrorCode = FDM_DataDefintionClass.InterTier.Assign_Intertier(SystemControllerClass.Instance.vDefaultClientInstance, selectedCell);
                    bReturnStatus = (V_ErrorCodes.VTRAerrCodeOperationOK == cErrorCode) ? true : false;
                    if (bReturnStatus == false)
                    {
                        break;
                    }
                }

                return bReturnStatus;
            }

            /// <summary>
            /// Mirror of AssignIntertiers: it reads the same AssignIntertiersRequest type, but
            /// works on CellDeSelected and calls DeAssign_Intertier for each cell.
            /// </summary>
            public static bool DeAssignIntertiers(vClient client, DispatcherHandlerContext ctx)
            {
                V_ErrorCodes cErrorCode;
                bool bReturnStatus = false;

                AssignIntertiersRequest pRequest = ctx.GetRequestCtx<AssignIntertiersRequest>();
                CAbsHWResponse pResponse = ctx.GetResponseCtx<CAbsHWResponse>();

                if (pRequest.CellDeSelected.Count == 0)
                {
                    pResponse.CommErrorCode = (ushort)V_ErrorCodes.VTRAnoSAMSfound;
                    pResponse.CommErrorDescription = "No Cell specified";
                    pResponse.ReturnCode = (ushort)(Enum_ProcExitCodes.VTRAconstantDataIOError);
                    pResponse.ReturnCodeDescription = "Unable to deAssign intertier to linker";
                    return false;
                }

                foreach (CellBO RemovedCell in pRequest.CellDeSelected)
                {
                    // Cells before a failing one stay deassigned. The loop breaks with
                    // bReturnStatus false, which is what the method returns.
                    cErrorCode = FDM_DataDefintionClass.InterTier.DeAssign_Intertier(SystemControllerClass.Instance.vDefaultClientInstance, RemovedCell);
                    bReturnStatus = (V_ErrorCodes.VTRAerrCodeOperationOK == cErrorCode) ? true : false;
                    if (bReturnStatus == false)
                    {
                        break;
                    }
                }

                return bReturnStatus;
            }

            /// <summary>
            /// Writes the commissioning status for one string. When the status is Commissioned it
            /// also sets the string's operating-mode attribute to Operational. Only after every
            /// write has succeeded does it update the StringBO in memory.
            /// </summary>
            public static bool StringCommissionedWrite(vClient client, DispatcherHandlerContext ctx)
            {
                V_ErrorCodes cErrorCode = V_ErrorCodes.VTRAconstantUnknownError;
                bool bReturnStatus = false;

                StringCommissioned_WriteReq pRequest = ctx.GetRequestCtx<StringCommissioned_WriteReq>();
                CAbsHWResponse pResponse = ctx.GetResponseCtx<CAbsHWResponse>();

                cErrorCode = V_ErrorCodes.VTRAnoSAMSfound;          // for defensive programming

                cErrorCode = FDM_DataDefintionClass.Strings_Configuration.Write_StringCommissioningStatus(SystemControllerClass.Instance.vDefaultClientInstance,
                            pRequest.StringCommissionedStatus, pRequest.StringMMX);

                bReturnStatus = (V_ErrorCodes.VTRAerrCodeOperationOK == cErrorCode) ? true : false;
                // The second write is attempted only after the status write succeeded. For any
                // status other than Commissioned it is skipped, and bReturnStatus stays the result
                // of the first write.
                if (bReturnStatus && (pRequest.StringCommissionedStatus == EnumStringCommissionedStatus.Commissioned))
                {
                    // Write the Operaitonal Mode on to the string cfg register
                    cErrorCode = FDM_DataDefintionClass.Strings_Configuration.Write_StringConfigurationAttributes(SystemControllerClass.Instance.vDefaultClientInstance,
                            pRequest.StringMMX, BLayer.VOW.Entities.Enum_BatteryStringOperatingModeAttributes.Operational, true);
                    bReturnStatus = (V_ErrorCodes.VTRAerrCodeOperationOK == cErrorCode) ? true : false;
                }

                // Memory is updated only when every device write in this call succeeded. If no
                // StringBO has this MMX, the call still reports success, because the device writes
                // did.
                if (bReturnStatus)
                {
                    StringBO _StringInVOW = SystemControllerClass.Instance.VOW.FindBatteryStringByMMX(pRequest.StringMMX);
                    if (_StringInVOW != null)
                    {
                        _StringInVOW.StartupEngineerData.CommissionedStatus = pRequest.StringCommissionedStatus;
                        if (pRequest.StringCommissionedStatus == EnumStringCommissionedStatus.Commissioned)
                        {
                            // The Operational attribute is set in memory only for Commissioned.
                            // Other statuses leave OperatingModeAttributes unchanged in memory,
                            // matching the device writes above.
                            _StringInVOW.Data.OperatingModeAttributes = Enum_BatteryStringOperatingModeAttributes.Operational;
                        }
                    }
                }

                pResponse.CommErrorCode = (ushort)(cErrorCode);
                pResponse.CommErrorDescription = cErrorCode.ToString();
                pResponse.ReturnCode = (bReturnStatus) ? (ushort)(Enum_ProcExitCodes.VTRAconstantOperationOK) : (ushort)(Enum_ProcExitCodes.VTRAconstantDataIOError);
                pResponse.ReturnCodeDescription = (bReturnStatus) ? "OK" : "Unable to update string commissioning state";

                return bReturnStatus;
            }

            /// <summary>
            /// Starts a firmware upgrade of one BAM or SAM by AddressID, or of all of them of one
            /// type. It waits for the upgrade to start and then to complete, refreshes the cached
            /// firmware versions, and reloads the affected BAM or SAM objects in memory.
            /// </summary>
            public static bool BAMSAMInitiateUpgrade(vClient client, DispatcherHandlerContext ctx)
            {
                V_ErrorCodes cErrorCode = V_ErrorCodes.VTRAKanyFilesFoundStatusCheck;    // To find no error
                BAMSAMUpgrade_WriteReq pRequest = ctx.GetRequestCtx<BAMSAMUpgrade_WriteReq>();
                CAbsHWResponse pResponse = ctx.GetResponseCtx<CAbsHWResponse>();

                // A request must name a target: with AllSAMBAMS false, an empty or null AddressID
                // is rejected before anything is sent.
                if (!pRequest.AllSAMBAMS && string.IsNullOrEmpty(pRequest.AddressID))
                {
                    pResponse.CommErrorCode = (ushort)V_ErrorCodes.VTRAconstantUnknownError;
                    pResponse.CommErrorDescription = "BAMSAMUpdate_WriteReq must either have AllSAMBAMS set to TRUE or an AddressID specified.";
                    pResponse.ReturnCode = (ushort)(Enum_ProcExitCodes.VTRAconstantDataIOError);
                    pResponse.ReturnCodeDescription = "Unable to update UXSM/UXBM";
                    return false;
                }

                // The all-devices flags are set only for the matching hardware type. For example,
                // HardwareType BAM with AllSAMBAMS true gives Update_All_SAM false and
                // Update_All_BAM true. With AllSAMBAMS false both flags are false and AddressID
                // picks the device.
                bool Update_All_SAM = pRequest.HardwareType == HardwareStartupConfig.HardwareType.SAM && pRequest.AllSAMBAMS;
                bool Update_All_BAM = pRequest.HardwareType == HardwareStartupConfig.HardwareType.BAM && pRequest.AllSAMBAMS;
                // Initiate Upgrade:
                cErrorCode = FDM_DataDefintionClass.Linker_ConfigAndSetup.DeviceUpgrade(client, pRequest.AddressID, Update_All_SAM, Update_All_BAM);

                if (cErrorCode == V_ErrorCodes.VTRAerrCodeOperationOK)
                {
                    // addressID stays 0 when all devices are upgraded. For a single device,
                    // ushort.Parse throws if AddressID isn't a whole number from 0 to 65535.
                    ushort addressID = 0;
                    if (pRequest.AllSAMBAMS == false)
                    {
                        addressID = ushort.Parse(pRequest.AddressID);
                    }

                    // Wait for the upgrade to start - by checking for bits to go low in the node status
                    WaitForUpgradeToStart(pRequest.HardwareType, pRequest.AllSAMBAMS, addressID);

                    // Wait for the upgrade to complete 
                    WaitForUpgradeToComplete(pRequest.HardwareType, pRequest.AllSAMBAMS, addressID);

                    // update calnorix.dat vars
                    if (pRequest.HardwareType == HardwareStartupConfig.HardwareType.BAM)
                    {
                        // The cache update's result replaces cErrorCode, so it decides the final
                        // return value unless a single-device memory update fails first. If
                        // HardwareType is neither BAM nor SAM, no cache update runs and the
                        // DeviceUpgrade result stands.
                        cErrorCode = FDM_DataDefintionClass.BAM.UpdateBAMCacheFWVer(client, pRequest.AddressID, pRequest.AllSAMBAMS);
                    }
                    else if (pRequest.HardwareType == HardwareStartupConfig.HardwareType.SAM)
                    {
                        cErrorCode = FDM_DataDefintionClass.SAM.UpdateSAMCacheFWVer(client, pRequest.AddressID, pRequest.AllSAMBAMS);
                    }

                    // update vow data now as well
                    CVOWMgr vowMgr = SystemControllerClass.Instance.VOW;
                    // In the all-devices case, the bool from UpdateBAMSAMVowData does not affect
                    // the return value.
                    if (pRequest.AllSAMBAMS)
                    {
                        UpdateBAMSAMVowData(client, pRequest.HardwareType);
                    }
                    else
                    {
                        // In the single-device case, any HardwareType other than BAM takes the SAM
                        // branch.
                        if (pRequest.HardwareType == HardwareStartupConfig.HardwareType.BAM)
                        {
                            // update BAM vow data
                            BAMBO BAM_BO = vowMgr.FindBAMByNodeID(addressID);
                            bool Success = UpdateBAMVowData(client, ref BAM_BO);
                            // A failed memory update returns false straight away, even if the
                            // upgrade and cache update succeeded.
                            if (!Success) return false;
                        }
                        else
                        {
                            // update SAM vow data
                            SAMBO SAM_BO = vowMgr.FindSAMByNodeID(addressID);

                            bool Success = UpdateSAMVowData(client, ref SAM_BO);
                            if (!Success) return false;
                        }
                    }
                }

                // When the upgrade succeeds, the response object is not filled in by this method;
                // the caller sees only this bool.
                return (cErrorCode == V_ErrorCodes.VTRAerrCodeOperationOK);
            }

            /// <summary>
            /// Reloads the in-memory data of every BAM, or otherwise every SAM, known to the
            /// default hardware's VOWMgr. Each device is reloaded on its own through
            /// UpdateBAMVowData or UpdateSAMVowData.
            /// </summary>
            public static bool UpdateBAMSAMVowData(vClient client, HardwareStartupConfig.HardwareType HWtype)
            {
                HardwareBO hw = SystemControllerClass.Instance.VOW.FindDefaultHardware();
                // The only false result comes from missing default hardware. Once hardware is
                // found the method returns true, whatever each device update returns.
                if (null == hw) return false;

                // Any HWtype other than BAM is handled as SAM.
                if (HWtype == HardwareStartupConfig.HardwareType.BAM)
                {
                    List<BAMBO> BAMS = hw.VOWMgr.FindAllBAMs(true);
                    for (int i = 0; i < BAMS.Count; ++i)
                    {
                        BAMBO BAM_BO = BAMS[i];
                        // A device whose reads fail keeps its old Data and CommissionData, and the
                        // loop moves on to the next device.
                        UpdateBAMVowData(client, ref BAM_BO);
                    }
                }
                else
                {
                    List<SAMBO> SAMS = hw.VOWMgr.FindAllSAMs(true);
                    for (int i = 0; i < SAMS.Count; ++i)
                    {
                        SAMBO SAM_BO = SAMS[i];
                        UpdateSAMVowData(client, ref SAM_BO);
                    }
                }

                return true;
            }

            /// <summary>
            /// Reloads a BAM's device configuration and commissioning data from the hardware. Both
            /// are replaced on the BAMBO only when both reads succeed, so a failure never leaves
            /// the object with a new configuration beside old commissioning data.
            /// </summary>
            public static bool UpdateBAMVowData(vClient client, ref BAMBO bam)
            {
                // Only bam and client are checked for null; bam.Data is read below without a
                // check, so it must be set.
                if ((null == bam) || (null == client)) return false;

                V_ErrorCodes cErrorCode;

                BAMData BAM_Data = new BAMData();
                BAMCommissionData BAM_CommissionData = new BAMCommissionData();

                // Read the BAM configuration
                BAM_Data.MMX = bam.Data.MMX;
                // The reads fill fresh BAMData and BAMCommissionData objects, not the BAM's
                // current ones. bam keeps its old values until the assignments below run.
                cErrorCode = FDM_DataDefintionClass.BAM.Read_BamDeviceAndCfg(client, bam.Data.MMX, ref BAM_Data);
                if (cErrorCode == V_ErrorCodes.VTRAerrCodeOperationOK)
                {
                    // The commissioning read is attempted only after the configuration read
                    // succeeded. If the first read fails, cErrorCode keeps that error and the
                    // method returns false.
                    cErrorCode = FDM_DataDefintionClass.BAM.Read_BamCommission(client, bam.Data.MMX, ref BAM_CommissionData);
                }

                if (cErrorCode == V_ErrorCodes.VTRAerrCodeOperationOK)
                {
                    bam.Data = BAM_Data;
                    bam.CommissionData = BAM_CommissionData;
                    return true;
                }

                return false;

            }

        }
    }
}
