using System;
using System.Collections.Generic;
using System.Diagnostics;
using PelnoRen;
using NordeTra.Schema;
using BLayer.HW;
using BLayer.Misc;
using BLayer.VOW;
using BLayer.VOW.Entities;
using HardwareStartupConfig = BLayer.HW.HardwareStartupConfig;

namespace SystemController.FDM_ReportsClasses
{
    /// <summary>
    /// The bit operations of Write_AlarmEventBit. The value is the bit number the write changes:
    /// clearing an event acknowledges it, which is bit 2 of the event word.
    /// </summary>
    public enum enum_BitOperationType
    {
        Clear = 2,
    }

    public partial class FDM_DataDefintionClass
    {
        public partial class FDM_HardwareStartup
        {
            /// <summary>
            /// The discover-devices response word; its COV releases SendDiscoverDevicesMsg.
            /// </summary>
            public static CDataPointInfo Field_DiscoverDevicesResponse
            {
                get { return m_DiscoverDevices__st_dsc_discoverResponse; }
                set { m_DiscoverDevices__st_dsc_discoverResponse = value; }
            }

            public static void Initialize(vClient client)
            {
                client.getDataPointInfo(CFDMGUIDs.m_DiscoverDevices__val_dsc_SAM_NODE_ID, m_DiscoverDevices__val_dsc_SAM_NODE_ID);
                client.getDataPointInfo(CFDMGUIDs.m_DiscoverDevices__st_dsc_discover, m_DiscoverDevices__st_dsc_discover);
                client.getDataPointInfo(CFDMGUIDs.m_DiscoverDevices__st_dsc_discoverResponse, m_DiscoverDevices__st_dsc_discoverResponse);
                client.getDataPointInfo(CFDMGUIDs.m_LinkerSetup__st_lnk_configurationState, m_LinkerSetup__st_lnk_configurationState);
                client.getDataPointInfo(CFDMGUIDs.m_DeviceStatusAndControl__val_dsc_batteryID, m_DeviceStatusAndControl__val_dsc_batteryID);
                client.getDataPointInfo(CFDMGUIDs.m_DeviceStatusAndControl__val_dsc_stringID, m_DeviceStatusAndControl__val_dsc_stringID);
                client.getDataPointInfo(CFDMGUIDs.m_DeviceStatusAndControl__val_dsc_provisionSAM_NODE_ID, m_DeviceStatusAndControl__val_dsc_provisionSAM_NODE_ID);
                client.getDataPointInfo(CFDMGUIDs.m_DeviceStatusAndControl__st_dsc_provision, m_DeviceStatusAndControl__st_dsc_provision);
                client.getDataPointInfo(CFDMGUIDs.m_Linker__val_sys_tm_dateTime, m_DeviceStatusAndControl__val_sys_tm_dateTime);
            }

            private static bool Respond(CAbsHWResponse res, V_ErrorCodes rc, string failText)
            {
                bool ok = (V_ErrorCodes.I_CMD_SUCCESS == rc);
                if (null != res)
                {
                    res.CommErrorCode = (ushort)rc;
                    res.CommErrorDescription = rc.ToString();
                    res.ReturnCode = ok ? CAbsHWResponse.RETURN_CODE_OK : CAbsHWResponse.RETURN_CODE_NOT_OK;
                    res.ReturnCodeDescription = ok ? "OK" : failText;
                }
                return ok;
            }

            /// <summary>
            /// Refreshes the SAM and BAM reports of every slot, so the cache holds the devices and
            /// addresses the monitor has after a discovery.
            /// </summary>
            private static V_ErrorCodes UpdateCacheAfterDiscoveryRequest(vClient client)
            {
                CDataPointInfo[] samReports = { SAM.m_SAM__val_sam_SAM_NODE_ID, SAM.m_SAMProvisioning__val_sam_assignedStringID };
                CDataPointInfo[] bamReports = { BAM.m_BAM_NODE_ID, BAM.m_assignedStringID };
                V_ErrorCodes res = V_ErrorCodes.I_CMD_SUCCESS;
                foreach (CDataPointInfo dp in samReports)
                    if (V_ErrorCodes.I_CMD_SUCCESS == res)
                        res = client.updateCache(dp.ReportID, EnumSecLevel.enCommission, (ushort)(Constants.MaxStringsInSystem - 1), 0);
                foreach (CDataPointInfo dp in bamReports)
                    if (V_ErrorCodes.I_CMD_SUCCESS == res)
                        res = client.updateCache(dp.ReportID, EnumSecLevel.enCommission, (ushort)(Constants.MaxBamsInSystem - 1), 0);
                return res;
            }

            /// <summary>
            /// Reads the SAM and BAM tables of the monitor into the model again: the old SAM and
            /// BAM nodes go, the devices found now are added, and the listeners are told.
            /// </summary>
            private static void ReloadSAMBAMTables(vClient client)
            {
                CVOWMgr vow = SystemControllerClass.Instance.VOW;
                HardwareBO hw = vow.FindDefaultHardware();
                if (null == hw)
                    return;
                foreach (SAMBO sam in vow.FindAllSAMs(false))
                    vow.DeleteFromVOW(sam);
                foreach (BAMBO bam in vow.FindAllBAMs(false))
                    vow.DeleteFromVOW(bam);
                HardwareDiscovery.DiscoverSamConfigInfo(client, ref hw);
                HardwareDiscovery.DiscoverBamConfigInfo(client, ref hw);
                SystemControllerClass.Instance.Fire_SAMBAMTablesLoaded();
            }

            #region Startup wizard handlers
            /// <summary>
            /// Clears the string assignments of every SAM and BAM (discover command 1).
            /// </summary>
            public static bool ResetHardwareConfiguration(vClient client, DispatcherHandlerContext ctx)
            {
                V_ErrorCodes rc = SendDiscoverDevicesMsg(client, Enum_Discover.enClearStringAssignments);
                return Respond(ctx.GetResponseCtx<CAbsHWResponse>(), rc, "Unable to reset the hardware configuration");
            }

            public static void OnAfterResetHardwareConfiguration(vClient client, DispatcherHandlerContext ctx)
            {
                UpdateCacheAfterDiscoveryRequest(client);
                ReloadSAMBAMTables(client);
            }

            /// <summary>
            /// Has the monitor look for SAMs and BAMs on its network (discover command 2).
            /// </summary>
            public static bool AddNewHardware(vClient client, DispatcherHandlerContext ctx)
            {
                V_ErrorCodes rc = SendDiscoverDevicesMsg(client, Enum_Discover.enDiscoverNetwork);
                return Respond(ctx.GetResponseCtx<CAbsHWResponse>(), rc, "Unable to detect the network configuration");
            }

            public static void OnAfterAddNewHardware(vClient client, DispatcherHandlerContext ctx)
            {
                UpdateCacheAfterDiscoveryRequest(client);
                ReloadSAMBAMTables(client);
            }

            private static bool StringAssignment(vClient client, DispatcherHandlerContext ctx, Enum_StringAssignment cmd)
            {
                HardwareStartupConfig.StringAssignmentReq req = ctx.GetRequestCtx<HardwareStartupConfig.StringAssignmentReq>();
                V_ErrorCodes rc = SendStringAssignmentMsg(client, req.BatteryID, req.StringID, req.SamNodeID, cmd);
                if (V_ErrorCodes.I_CMD_SUCCESS == rc)
                {
                    SAMBO sam = SystemControllerClass.Instance.VOW.FindSAMByNodeID(req.SamNodeID);
                    UpdateSAMVowData(client, ref sam);
                    foreach (BAMBO bam in SystemControllerClass.Instance.VOW.FindBAMsBySAMNodeID(req.SamNodeID))
                    {
                        BAMBO b = bam;
                        UpdateBAMVowData(client, ref b);
                    }
                }
                return Respond(ctx.GetResponseCtx<CAbsHWResponse>(), rc, "Unable to change the string assignment");
            }

            /// <summary>
            /// Assigns the string (battery ID, string ID) to the SAM with the given node ID and
            /// the BAMs behind it.
            /// </summary>
            public static bool AssignString(vClient client, DispatcherHandlerContext ctx)
            {
                return StringAssignment(client, ctx, Enum_StringAssignment.enProvisionString);
            }

            public static bool AssignStringRemove(vClient client, DispatcherHandlerContext ctx)
            {
                return StringAssignment(client, ctx, Enum_StringAssignment.enRemoveStringProvisioning);
            }

            public static bool SetLinkerConfigState(vClient client, DispatcherHandlerContext ctx)
            {
                HardwareStartupConfig.SetLinkerConfigStateReq req = ctx.GetRequestCtx<HardwareStartupConfig.SetLinkerConfigStateReq>();
                V_ErrorCodes rc = Linker_ConfigAndSetup.Write_LinkerConfigState(client, req.ConfigurationState);
                if (V_ErrorCodes.I_CMD_SUCCESS == rc)
                {
                    HardwareBO hw = SystemControllerClass.Instance.VOW.FindDefaultHardware();
                    if (null != hw)
                        hw.Data.LinkerConfigurationState = req.ConfigurationState;
                }
                return Respond(ctx.GetResponseCtx<CAbsHWResponse>(), rc, "Unable to set the monitor configuration state");
            }

            public static bool SetStartupEngineerInfo(vClient client, DispatcherHandlerContext ctx)
            {
                HardwareStartupConfig.SetStartupEngineerInfoReq req = ctx.GetRequestCtx<HardwareStartupConfig.SetStartupEngineerInfoReq>();
                V_ErrorCodes rc = Strings_Configuration.Write_StartupEngineerInfo(client, req.EngineerInfo, req.StringMMX);
                if (V_ErrorCodes.I_CMD_SUCCESS == rc)
                {
                    StringBO str = SystemControllerClass.Instance.VOW.FindBatteryStringByMMX(req.StringMMX);
                    if (null != str)
                        str.StartupEngineerData = (StringStartupEngineerData)req.EngineerInfo.Clone();
                }
                return Respond(ctx.GetResponseCtx<CAbsHWResponse>(), rc, "Unable to update the startup engineer information");
            }

            /// <summary>
            /// After the hardware configuration, reads the cell table and/or the SAM and BAM
            /// tables of the monitor into the model.
            /// </summary>
            public static bool PostHardwareConfigurationTask(vClient client, DispatcherHandlerContext ctx)
            {
                HardwareStartupConfig.PostHardwareConfigurationTaskReq req = ctx.GetRequestCtx<HardwareStartupConfig.PostHardwareConfigurationTaskReq>();
                HardwareBO hw = SystemControllerClass.Instance.VOW.FindDefaultHardware();
                if (null == hw)
                    return Respond(ctx.GetResponseCtx<CAbsHWResponse>(), V_ErrorCodes.V_BAD_POINTER, "No hardware monitor in the model");

                if (HardwareStartupConfig.PostHardwareConfigurationTaskReq.WriteHWConfigGranularity.SAMBAMTables != req.WriteHWGranularity)
                {
                    HardwareDiscovery.VOW_UpdateCellConfigInfo(client, ref hw);
                    HardwareDiscovery.VOW_UpdateCellAlarmThresholds(client, ref hw);
                }
                if (HardwareStartupConfig.PostHardwareConfigurationTaskReq.WriteHWConfigGranularity.CellTable != req.WriteHWGranularity)
                    ReloadSAMBAMTables(client);

                return Respond(ctx.GetResponseCtx<CAbsHWResponse>(), V_ErrorCodes.I_CMD_SUCCESS, "");
            }
            #endregion

            /// <summary>
            /// Starts or stops the resistance test of a string and shows it in the test status.
            /// </summary>
            public static bool StringResistanceTest(vClient client, DispatcherHandlerContext ctx)
            {
                HardwareStartupConfig.StringResistanceTestReq req = ctx.GetRequestCtx<HardwareStartupConfig.StringResistanceTestReq>();
                V_ErrorCodes rc = Strings_Configuration.Write_StringResistanceTest(client, req.StringMMX, req.ResistanceTestAction);
                if (V_ErrorCodes.I_CMD_SUCCESS == rc)
                {
                    App.Instance.RTest.SetUIStatus(req.StringMMX, (Enum_StringResistanceTestAction.Start == req.ResistanceTestAction)
                                                                     ? RTestProgress.EnumRTestStatus.Running
                                                                     : RTestProgress.EnumRTestStatus.Cancelling);
                }
                return Respond(ctx.GetResponseCtx<CAbsHWResponse>(), rc, "String resistance test command failed");
            }
        }

        public partial class HardwareDiscovery
        {
            /// <summary>
            /// Reads the monitor's configuration into the model (the view of the world): the
            /// customer and location, the monitor itself, its batteries and strings with their
            /// alarm and discharge settings, the SAMs and BAMs, and the cells. The model is
            /// cleared first. Listeners see the population in progress through the status flag,
            /// and learn at the end that the model was rebuilt.
            /// </summary>
            public static void PopulateViewOfTheWorld(vClient client)
            {
                CVOWMgr vow = SystemControllerClass.Instance.VOW;
                StatusUpdateClass.Instance.VowPopulationInProgress = true;
                try
                {
                    int start_t = Environment.TickCount;
                    vow.ClearAll();

                    CustomerBO customer = vow.CreateCustomer();
                    CustomerData customerData = customer.Data;
                    Customer.Read_CustomerInfo(client, ref customerData);
                    customer.NodeName = "Customer";
                    customer.NodeCaption = customerData.Name;

                    LocationBO location = vow.CreateLocation(customer);
                    LocationData locationData = location.Data;
                    Location.Read_LocationInfo(client, ref locationData);
                    location.NodeName = "Location";
                    location.NodeCaption = locationData.Name;

                    HardwareBO hw = DisoveryBDSUSetup(client, ref location);
                    DiscoveryLinkerSetup(client, ref hw);

                    DiscoverSamConfigInfo(client, ref hw);
                    DiscoverBamConfigInfo(client, ref hw);
                    DiscoverIntertierConfigInfo(client, ref hw);
                    SystemControllerClass.Instance.Fire_SAMBAMTablesLoaded();

                    VOW_UpdateCellConfigInfo(client, ref hw);
                    VOW_UpdateCellAlarmThresholds(client, ref hw);

                    string s = String.Format("View of the world loaded in [{0}] ms", Environment.TickCount - start_t);
                    client.LogToFile(s);
                    Debug.WriteLine(s);
                }
                finally
                {
                    StatusUpdateClass.Instance.VowPopulationInProgress = false;
                }
                vow.NotifyVOWRebuilt();
            }
        }
    }
}
