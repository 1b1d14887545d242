/*
 * Handles hardware-startup and commissioning requests from a dispatcher, and keeps the descriptors
 * and cache refresh for cell data. Each public handler takes a vClient and a
 * DispatcherHandlerContext and reads a typed request and response from the context. It then talks
 * to the hardware through the client, updates the matching in-memory record found through
 * SystemControllerClass.Instance.VOW, and fills CommErrorCode, CommErrorDescription, ReturnCode
 * and ReturnCodeDescription. The private discover and string-assignment helpers write commands
 * into report fields described by static CDataPointInfo descriptors, then refresh the cache. Those
 * descriptors must already hold real report IDs, offsets and widths before any helper or cache
 * refresh runs.
 */
namespace SystemController.FDM_ReportsClasses
{
    using System;
    using System.Diagnostics;
    using System.Linq;
    using PelnoRen;
    using NordeTra.Schema;
    using SystemControllerLibrary;
    using BLayer.VOW;
    using BLayer.VOW.Entities;
    using DataLayer;
    using BLayer.HW;
    using BLayer.Misc;

    using SystemController;
    using HardwareStartupConfig = BLayer.HW.HardwareStartupConfig;


    #region FDMMsg
    public partial class FDM_DataDefintionClass
    {
        public partial class FDM_HardwareStartup
        {
            /// <summary>
            /// Static descriptors shared by every call; each starts empty, and the helpers below
            /// read ReportID, FieldOffset and FieldWidth from them. Of these, the methods here read
            /// only m_DiscoverDevices__st_dsc_discover and
            /// m_DeviceStatusAndControl__val_dsc_batteryID.
            /// </summary>
            private static CDataPointInfo m_DiscoverDevices__val_dsc_SAM_NODE_ID = new CDataPointInfo();
            private static CDataPointInfo m_DiscoverDevices__st_dsc_discover = new CDataPointInfo();
            private static CDataPointInfo m_DiscoverDevices__st_dsc_discoverResponse = new CDataPointInfo();
            private static CDataPointInfo m_LinkerSetup__st_lnk_configurationState = new CDataPointInfo();
            private static CDataPointInfo m_DeviceStatusAndControl__val_dsc_batteryID = new CDataPointInfo();
            private static CDataPointInfo m_DeviceStatusAndControl__val_dsc_stringID = new CDataPointInfo();
            private static CDataPointInfo m_DeviceStatusAndControl__val_dsc_provisionSAM_NODE_ID = new CDataPointInfo();
            private static CDataPointInfo m_DeviceStatusAndControl__st_dsc_provision = new CDataPointInfo();
            private static CDataPointInfo m_DeviceStatusAndControl__val_sys_tm_dateTime = new CDataPointInfo();

            /// <summary>
            /// The numeric value is written as the first word of the discover field by
            /// SendDiscoverDevicesMsg, so these numbers are what the hardware receives; for
            /// example, enRebuildNetwork sends 3.
            /// </summary>
            private enum Enum_Discover : int
            {
                enNone = 0,
                enClearStringAssignments = 1,
                enDiscoverNetwork = 2,
                enRebuildNetwork = 3
            }
            /// <summary>
            /// Written as the fourth word of the string-assignment block by
            /// SendStringAssignmentMsg, so the numbers here go to the hardware unchanged.
            /// </summary>
            private enum Enum_StringAssignment : int
            {
                enNone = 0,
                enProvisionString = 1,
                enRemoveStringProvisioning = 2
            }
            /// <summary>
            /// Queries the size of each requested server file in turn and records it under the
            /// file's name in FileSizes. ok starts true, so only a failed query marks the call as
            /// failed.
            /// </summary>
            public static bool GetFileSizes(PelnoRen.vClient client, DispatcherHandlerContext ctx)
            {
                PelnoRen.V_ErrorCodes rc = PelnoRen.V_ErrorCodes.W_FILE_SIZE_FAILED;
                bool ok = true;
                HardwareStartupConfig.FileSizeRequest msg = ctx.GetRequestCtx<HardwareStartupConfig.FileSizeRequest>();
                HardwareStartupConfig.FileSizeResponse ret = ctx.GetResponseCtx<HardwareStartupConfig.FileSizeResponse>();
                uint fileSize = 0;
                // Stops at the first failed query. FileSizes keeps the entries gathered before
                // that file, and CommErrorCode carries the failing file's code. For example, with
                // three files where the second fails, one entry is returned with
                // RETURN_CODE_NOT_OK.
                foreach (HardwareStartupConfig.FileData item in msg.FileList)
                {
                    rc = client.getServerFileSize(item.ServerFile, PelnoRen.EnumSecLevel.enCommission, out fileSize);
                    if (rc == V_ErrorCodes.I_CMD_SUCCESS)
                    {
                        ret.FileSizes.Add(item.ServerFile, fileSize);
                    }
                    else
                    {
                        ok = false;
                        break;
                    }
                }

                // rc holds the code of the last query made, which is I_CMD_SUCCESS when every file
                // succeeded.
                ret.CommErrorCode = (ushort)rc;
                ret.CommErrorDescription = rc.ToString();
                ret.ReturnCode = ok ? CAbsHWResponse.RETURN_CODE_OK : CAbsHWResponse.RETURN_CODE_NOT_OK;
                ret.ReturnCodeDescription = ok ? "OK" : "Unable to get file sizes from hardware monitor";

                return ok;
            }

            /// <summary>
            /// Copies each requested server file to its client path, one at a time, and stops at
            /// the first failure. The response reports how many files completed before the stop.
            /// </summary>
            public static bool FileXFerDownload(PelnoRen.vClient client, DispatcherHandlerContext ctx)
            {
                PelnoRen.V_ErrorCodes rc = PelnoRen.V_ErrorCodes.W_FILE_SIZE_FAILED;
                bool result = false;
                HardwareStartupConfig.FileXferRequest msg = ctx.GetRequestCtx<HardwareStartupConfig.FileXferRequest>();
                HardwareStartupConfig.FileXferResponse ret = ctx.GetResponseCtx<HardwareStartupConfig.FileXferResponse>();

                ret.NumFilesTransfered = 0;
                // An empty request list never enters the loop, so rc keeps its initial
                // W_FILE_SIZE_FAILED value and the call reports failure with zero files
                // transferred.
                foreach (HardwareStartupConfig.FileData item in msg.FileXferReqList)
                {
                    // An entry with an empty client or server name is not sent to the hardware. It
                    // is recorded as F_INVALID_PARAMETERS, which then stops the loop like any
                    // other failure.
                    if (item.ClientFile != String.Empty && item.ServerFile != String.Empty)
                    {
                        rc = client.readFile(item.ClientFile, item.ServerFile, PelnoRen.EnumSecLevel.enCommission, 999999999);
                    }
                    else
                    {
                        rc = PelnoRen.V_ErrorCodes.F_INVALID_PARAMETERS;
                    }

                    // NumFilesTransfered counts only the files finished before the first failure.
                    // For example, if the third of four files fails, the count is 2.
                    if (V_ErrorCodes.I_CMD_SUCCESS == rc)
                    {
                        ++ret.NumFilesTransfered;
                    }
                    else
                    {
                        break;
                    }
                }

                // Success is judged only from the last rc. Because the loop breaks on the first
                // failure, this equals "every file copied" whenever the list is non-empty.
                result = (rc == V_ErrorCodes.I_CMD_SUCCESS);

                ret.CommErrorCode = (ushort)rc;
                ret.CommErrorDescription = rc.ToString();
                ret.ReturnCode = result ? CAbsHWResponse.RETURN_CODE_OK : CAbsHWResponse.RETURN_CODE_NOT_OK;
                ret.ReturnCodeDescription = result ? "OK" : "Unable to download file(s) from hardware monitor";

                return result;
            }

            /// <summary>
            /// This only queues each file with the download engine and returns without waiting for
            /// the transfers. NumFilesTransfered therefore counts queued files. Every entry is
            /// queued as LinkerBackupFileTransfer, whatever the file is. An empty name stops the loop and
            /// fails the call, but entries already queued stay queued. No CommErrorCode is set
            /// here.
            /// </summary>
            public static bool FileXFerDownloadEngine(PelnoRen.vClient client, DispatcherHandlerContext ctx)
            {
                bool ret = true;
                HardwareStartupConfig.FileXferRequest msg = ctx.GetRequestCtx<HardwareStartupConfig.FileXferRequest>();
                HardwareStartupConfig.FileXferResponse res = ctx.GetResponseCtx<HardwareStartupConfig.FileXferResponse>();

                res.NumFilesTransfered = 0;
                foreach (HardwareStartupConfig.FileData item in msg.FileXferReqList)
                {
                    if (item.ClientFile != String.Empty && item.ServerFile != String.Empty)
                    {
                        // A new info object per entry gives each queued request its own status and
                        // file names.
                        downloadInfoClass di = new downloadInfoClass(EnumFileToDownload.LinkerBackupFileTransfer);

                        di.FileDownloadStatus = EnumFileDownloadStatus.NotDownloaded;
                        di.LocalFilename = item.ClientFile;
                        di.ServerFilename = item.ServerFile;

                       SystemControllerClass.Instance.DownloadEngine.DownloadFile(di);
                    }
                    else
                    {
                        ret = false;
                        break;
                    }

                    ++res.NumFilesTransfered;
                }

                res.ReturnCode = ret ? CAbsHWResponse.RETURN_CODE_OK : CAbsHWResponse.RETURN_CODE_NOT_OK;
                res.ReturnCodeDescription = ret ? "OK" : "Unable to download file(s) from hardware monitor";

                return ret;
            }


            /// <summary>
            /// Writes the requested install-validation state to the linker and mirrors it into the
            /// default hardware record. The response reflects only the hardware write.
            /// </summary>
            public static bool LinkerInstallValidation_WriteReq(PelnoRen.vClient client, DispatcherHandlerContext ctx)
            {
                PelnoRen.V_ErrorCodes rc = V_ErrorCodes.W_READ_FAILED;

                bool ok = false;
                HardwareStartupConfig.LinkerInstallValidation_WriteReq msg = ctx.GetRequestCtx<HardwareStartupConfig.LinkerInstallValidation_WriteReq>();
                CAbsHWResponse ret = ctx.GetResponseCtx<CAbsHWResponse>();

                // The request's state is narrowed to ushort for the write.
                rc = Linker_ConfigAndSetup.LinkerInstallValidation_Write(client, (ushort)msg.installValidationState);
                ok = (V_ErrorCodes.I_CMD_SUCCESS == rc);

                // This update runs whether or not the write succeeded, so the in-memory
                // commissionState follows the request even when the response reports failure. If
                // no default hardware record exists, nothing is updated.
                HardwareBO hwObj = SystemControllerClass.Instance.VOW.FindDefaultHardware();
                if (hwObj != null)
                {
                    hwObj.Data.commissionState = msg.installValidationState;
                }



                ret.CommErrorCode = (ushort)rc;
                ret.CommErrorDescription = rc.ToString();
                ret.ReturnCode = ok ? CAbsHWResponse.RETURN_CODE_OK : CAbsHWResponse.RETURN_CODE_NOT_OK;
                ret.ReturnCodeDescription = ok ? "OK" : "Unable to update install validation data";


                return ok;
            }

            /// <summary>
            /// Looks up the SAM by node ID, writes its commission data to the device addressed by
            /// that SAM's MMX, and updates the in-memory SAM only after the device accepts the
            /// write.
            /// </summary>
            public static bool SAMCommission_WriteReq(PelnoRen.vClient client, DispatcherHandlerContext ctx)
            {
                PelnoRen.V_ErrorCodes rc = V_ErrorCodes.W_READ_FAILED;

                bool ok = true;
                HardwareStartupConfig.SAMCommission_WriteReq msg = ctx.GetRequestCtx<HardwareStartupConfig.SAMCommission_WriteReq>();
                CAbsHWResponse ret = ctx.GetResponseCtx<CAbsHWResponse>();

                // An unknown node ID fails the call with W_CANNOT_UPDATE_SAM_COMMISSION_DATA
                // without contacting the hardware.
                SAMBO samObj = SystemControllerClass.Instance.VOW.FindSAMByNodeID(msg.SAM_NODE_ID);
                if (null == samObj)
                {
                    rc = PelnoRen.V_ErrorCodes.W_CANNOT_UPDATE_SAM_COMMISSION_DATA;
                    ok = false;
                }

                if (ok)
                {
                    // The device is addressed by the MMX stored on the found record, not by the
                    // node ID from the request.
                    rc = SAM.Write_SamCommission(client, samObj.Data.MMX, msg);
                    ok = (V_ErrorCodes.I_CMD_SUCCESS == rc);
                }

                if (ok)
                {
                    // The record keeps the result of Clone() rather than the request's own object,
                    // and takes the tag ID from the request.
                    samObj.CommissionData = (SAMCommissionData)msg.CommissionData.Clone();
                    samObj.Data.EquipmentTagNumber = msg.TagID;
                }

                ret.CommErrorCode = (ushort)rc;
                ret.CommErrorDescription = rc.ToString();
                ret.ReturnCode = ok ? CAbsHWResponse.RETURN_CODE_OK : CAbsHWResponse.RETURN_CODE_NOT_OK;
                ret.ReturnCodeDescription = ok ? "OK" : "Unable to update uxsm validation data";


                return ok;
            }

            /// <summary>
            /// Looks up the SAM by MMX, writes the new charger frequency, then reads it back. The
            /// in-memory index changes only when the read-back value equals the requested one.
            /// </summary>
            public static bool SAMChangeFrequency_WriteReq(PelnoRen.vClient client, DispatcherHandlerContext ctx)
            {
                PelnoRen.V_ErrorCodes rc = V_ErrorCodes.W_READ_FAILED;

                bool ok = true;
                HardwareStartupConfig.ChangeSAMFrequencyReq msg = ctx.GetRequestCtx<HardwareStartupConfig.ChangeSAMFrequencyReq>();
                CAbsHWResponse ret = ctx.GetResponseCtx<CAbsHWResponse>();

                SAMBO samObj = SystemControllerClass.Instance.VOW.FindSAMByMMX(msg.MMX);
                if (null == samObj)
                {
                    rc = PelnoRen.V_ErrorCodes.W_CANNOT_UPDATE_SAM_COMMISSION_DATA;
                    ok = false;
                }

                if (ok)
                {
                    rc = SAM.Write_SAMFrequency(client, samObj.Data.MMX, msg);
                    ok = (V_ErrorCodes.I_CMD_SUCCESS == rc);
                }

                // The read-back runs whenever the SAM was found, and its rc and ok replace those
                // of the write. For example, a request for index 2 that reads back 1 returns
                // RETURN_CODE_NOT_OK with CommErrorCode I_CMD_SUCCESS, and the stored index is
                // left unchanged.
                ushort frequencyIndex = 0;
                if (null != samObj)
                {
                    rc = SAM.Read_SamDeviceChargerFrequency(client, samObj.Data.MMX, out frequencyIndex);
                    ok = (V_ErrorCodes.I_CMD_SUCCESS == rc) && (frequencyIndex == msg.FrequencyIndex);
                }


                // When the SAM is missing, ok is already false here, so samObj is never
                // dereferenced.
                if (ok)
                {
                    samObj.Data.RippleFrequencyIndex = msg.FrequencyIndex;
                }

                ret.CommErrorCode = (ushort)rc;
                ret.CommErrorDescription = rc.ToString();
                ret.ReturnCode = ok ? CAbsHWResponse.RETURN_CODE_OK : CAbsHWResponse.RETURN_CODE_NOT_OK;
                ret.ReturnCodeDescription = ok ? "OK" : "Unable to update uxsm charger frequency";


                return ok;
            }

            /// <summary>
            /// Same lookup-write-update pattern as the commission handler, but keyed by MMX. On
            /// success, it stores the request's ConfigNumber as the SAM's DeviceConfigurationType.
            /// </summary>
            public static bool SAMChangeConfiguration_WriteReq(PelnoRen.vClient client, DispatcherHandlerContext ctx)
            {
                PelnoRen.V_ErrorCodes rc = V_ErrorCodes.W_READ_FAILED;

                bool ok = true;
                HardwareStartupConfig.ChangeSAMConfigurationReq msg = ctx.GetRequestCtx<HardwareStartupConfig.ChangeSAMConfigurationReq>();
                CAbsHWResponse ret = ctx.GetResponseCtx<CAbsHWResponse>();

                // A missing SAM reports W_CANNOT_UPDATE_SAM_COMMISSION_DATA and skips the write.
                SAMBO samObj = SystemControllerClass.Instance.VOW.FindSAMByMMX(msg.MMX);
                if (null == samObj)
                {
                    rc = PelnoRen.V_ErrorCodes.W_CANNOT_UPDATE_SAM_COMMISSION_DATA;
                    ok = false;
                }

                if (ok)
                {
                    rc = SAM.Write_SAMConfiguration(client, samObj.Data.MMX, msg);
                    ok = (V_ErrorCodes.I_CMD_SUCCESS == rc);
                }

                if (ok)
                {
                    samObj.Data.DeviceConfigurationType = msg.ConfigNumber;
                }

                ret.CommErrorCode = (ushort)rc;
                ret.CommErrorDescription = rc.ToString();
                ret.ReturnCode = ok ? CAbsHWResponse.RETURN_CODE_OK : CAbsHWResponse.RETURN_CODE_NOT_OK;
                ret.ReturnCodeDescription = ok ? "OK" : "Unable to update uxsm validation data";

                return ok;
            }


            /// <summary>
            /// BAM counterpart of SAMCommission_WriteReq. It looks up the BAM by node ID, writes
            /// through its MMX, and on success stores the cloned commission data and tag ID.
            /// </summary>
            public static bool BAMCommission_WriteReq(PelnoRen.vClient client, DispatcherHandlerContext ctx)
            {
                PelnoRen.V_ErrorCodes rc = V_ErrorCodes.W_READ_FAILED;

                bool ok = true;
                HardwareStartupConfig.BAMCommission_WriteReq msg = ctx.GetRequestCtx<HardwareStartupConfig.BAMCommission_WriteReq>();
                CAbsHWResponse ret = ctx.GetResponseCtx<CAbsHWResponse>();

                // An unknown node ID reports W_CANNOT_UPDATE_BAM_COMMISSION_DATA without
                // contacting the hardware.
                BAMBO bamObj = SystemControllerClass.Instance.VOW.FindBAMByNodeID(msg.BAM_NODE_ID);
                if (null == bamObj)
                {
                    rc = PelnoRen.V_ErrorCodes.W_CANNOT_UPDATE_BAM_COMMISSION_DATA;
                    ok = false;
                }

                if (ok)
                {
                    rc = BAM.Write_BamCommission(client, bamObj.Data.MMX, msg);
                    ok = (V_ErrorCodes.I_CMD_SUCCESS == rc);
                }

                if (ok)
                {
                    bamObj.CommissionData = (BAMCommissionData)msg.CommissionData.Clone();
                    bamObj.Data.EquipmentTagNumber = msg.TagID;
                }

                ret.CommErrorCode = (ushort)rc;
                ret.CommErrorDescription = rc.ToString();
                ret.ReturnCode = ok ? CAbsHWResponse.RETURN_CODE_OK : CAbsHWResponse.RETURN_CODE_NOT_OK;
                ret.ReturnCodeDescription = ok ? "OK" : "Unable to update uxsm validation data";

                return ok;
            }

            /// <summary>
            /// Sends a discover command, waits for the system to signal a response, and turns the
            /// resulting discover outcome into an error code. Any failure in the write, refresh or
            /// read is returned as that step's code.
            /// </summary>
            private static V_ErrorCodes SendDiscoverDevicesMsg(vClient client, Enum_Discover cmd)
            {
                V_ErrorCodes res = V_ErrorCodes.W_INVALID_WRITE;
                ushort reportID;
                ushort fieldOffset;
                ushort fieldWidth;
                ushort[] data;
                bool ok = false;

                // The event is reset before the command is written, so a signal left from an
                // earlier request cannot be taken as this command's response.
                SystemControllerClass.Instance.Event_RequestResponseReady.Reset();

                reportID = m_DiscoverDevices__st_dsc_discover.ReportID;
                fieldOffset = m_DiscoverDevices__st_dsc_discover.FieldOffset;
                fieldWidth = m_DiscoverDevices__st_dsc_discover.FieldWidth;
                // The buffer spans the whole field, but only the first word carries the command;
                // the rest stay zero. FieldOffset and FieldWidth are cast to byte, so they must
                // stay below 256.
                data = new ushort[fieldWidth];
                data[0] = (ushort)cmd;

                res = client.writeServer(reportID, (byte)fieldOffset, data, (byte)fieldWidth, (ushort)0, EnumSecLevel.enCommission);

                System.Diagnostics.Debug.WriteLine("SendDiscoverDevicesMsg: result = " + res.ToString());

                ok = (V_ErrorCodes.I_CMD_SUCCESS == res);

                if (ok)
                {
                    reportID = m_DiscoverDevices__st_dsc_discover.ReportID;
                    // Refreshes the cached copy of the discover report after the write.
                    res = client.updateCache(reportID, EnumSecLevel.enCommission, (ushort)0, (ushort)0);
                    ok = (V_ErrorCodes.I_CMD_SUCCESS == res);
                }

                bool gotRequestResponse = false;
                if (ok)
                {
                    gotRequestResponse = SystemControllerClass.Instance.Event_RequestResponseReady.WaitOne(new TimeSpan(0, 2, 0)); // Wait for up to 120 seconds for the system to rebuild the network
                    System.Diagnostics.Debug.WriteLine("SendDiscoverDevicesMsg: gotRequestResponse = " + gotRequestResponse.ToString());
                }

                // Back-ward compatibility:
                HardwareBO obj = SystemControllerClass.Instance.VOW.FindDefaultHardware();
                // A zero report ID for the response field means it was never filled, which is the
                // down-rev case. When the event did fire instead, the discoverResponse already
                // stored on the hardware record is used as it stands.
                if (ok && (0 == Field_DiscoverDevicesResponse.ReportID))
                {
                    // We are connected to down-rev slim... which does NOT have the discoverResponse report
                    gotRequestResponse = true;
                    if (obj != null)
                    {
                        obj.Data.discoverResponse = EnumDiscoverResponse.RequestComplete;
                    }
                }

                // With no signal within the wait, the outcome is read directly: the report is
                // refreshed again and the first word of the response field is taken as the
                // discover outcome.
                if (ok && !gotRequestResponse)
                {
                    reportID = m_DiscoverDevices__st_dsc_discover.ReportID;
                    res = client.updateCache(reportID, EnumSecLevel.enCommission, (ushort)0, (ushort)0);
                    ok = (V_ErrorCodes.I_CMD_SUCCESS == res);

                    // If the refresh or read fails, this default is never stored, and res carries
                    // the failing step's code out of the method.
                    EnumDiscoverResponse resp = EnumDiscoverResponse.RequestError;

                    if (ok)
                    {
                        reportID = Field_DiscoverDevicesResponse.ReportID;
                        fieldOffset = Field_DiscoverDevicesResponse.FieldOffset;
                        fieldWidth = Field_DiscoverDevicesResponse.FieldWidth;
                        data = new ushort[fieldWidth];
                        // The outcome is taken from data[0] before rc is checked. It is stored on
                        // the hardware record only when the read succeeded.
                        res = (V_ErrorCodes)client.readCache(data, reportID, (byte)fieldOffset, (ushort)0, fieldWidth);
                        resp = (EnumDiscoverResponse)data[0];
                        ok = (V_ErrorCodes.I_CMD_SUCCESS == res);
                    }

                    if (ok)
                    {
                        if (obj != null)
                        {
                            obj.Data.discoverResponse = resp;
                        }
                    }
                }

                // This maps the stored discover outcome onto an error code. A value outside these
                // three cases leaves `res` as the code from the last write, refresh or read, which
                // is I_CMD_SUCCESS at this point.
                if (ok && (obj != null))
                {
                    // When no default hardware record exists, this mapping is skipped and res
                    // stays I_CMD_SUCCESS from the last successful step.
                    switch (obj.Data.discoverResponse)
                    {
                        case EnumDiscoverResponse.RequestComplete:
                            res = V_ErrorCodes.I_CMD_SUCCESS;
                            break;

                        case EnumDiscoverResponse.RequestError:
                            res = V_ErrorCodes.STM_INVALID_NUM_CELLS_PER_STRING_CONFIGURATION;
                            break;

                        case EnumDiscoverResponse.RequestTimeout:
                            res = V_ErrorCodes.E_RESPONSE_TIMED_OUT;
                            break;
                    }
                }

                return res;
            }
            /// <summary>
            /// Writes a battery/string/SAM assignment command and then refreshes the chosen SAM's
            /// assigned-string report so the cache shows the result. The return value is the
            /// write's code on failure, otherwise the refresh's code.
            /// </summary>
            private static V_ErrorCodes SendStringAssignmentMsg(vClient client, ushort n_batteryID, ushort n_stringID, ushort n_samNodeID, Enum_StringAssignment cmd)
            {
                V_ErrorCodes res = V_ErrorCodes.W_INVALID_WRITE;
                ushort reportID;
                ushort fieldOffset;
                ushort fieldWidth;
                ushort[] data;
                bool ok = false;

                reportID = m_DeviceStatusAndControl__val_dsc_batteryID.ReportID;
                fieldOffset = m_DeviceStatusAndControl__val_dsc_batteryID.FieldOffset;
                // The width is fixed at 4 rather than taken from the descriptor. Battery ID,
                // string ID, SAM node ID and command are written as four consecutive words
                // starting at the battery-ID field, so those fields must sit in that order in the
                // report.
                fieldWidth = 4;
                data = new ushort[fieldWidth];
                data[0] = n_batteryID;
                data[1] = n_stringID;
                data[2] = n_samNodeID;
                data[3] = (ushort)cmd;

                res = client.writeServer(reportID, (byte)fieldOffset, data, (byte)fieldWidth, (ushort)0, EnumSecLevel.enCommission);
                ok = (V_ErrorCodes.I_CMD_SUCCESS == res);

                // The refresh happens only after the write succeeds.
                if (V_ErrorCodes.I_CMD_SUCCESS == res)
                {
                    ushort mmx;
                    SAMBO obj = SystemControllerClass.Instance.VOW.FindSAMByNodeID(n_samNodeID);
                    if (obj != null)
                    {
                        mmx = obj.Data.MMX;
                        reportID = SAM.m_SAMProvisioning__val_sam_assignedStringID.ReportID;
                        // The SAM's MMX is passed as both range arguments, so only that SAM's
                        // entry is refreshed.
                        res = client.updateCache(reportID, EnumSecLevel.enCommission, mmx, mmx);
                    }
                    else
                    {
                        // A node ID with no matching SAM returns W_SAM_DATA_NOT_AVAILABLE even
                        // though the write itself already went through.
                        res = V_ErrorCodes.W_SAM_DATA_NOT_AVAILABLE;
                    }
                }

                return res;
            }
        }


        #region Status Of Cell
        public partial class CELL
        {
            #region Diagnostics of cell element

            #region Inter-cell Resistance

            /// <summary>
            /// Each property in this class reads or replaces a static descriptor. Replacing one
            /// means Initialize fills the new object, and later readers see that object.
            /// </summary>
            public static CDataPointInfo DiagnosticsOfCell_InterCellResistance
            {
                set { m_DiagnosticsOfCell__val_cell_interCellResistance = value; }
                get { return m_DiagnosticsOfCell__val_cell_interCellResistance; }
            }

            #endregion

            #region Cell Internal Resistance

            public static CDataPointInfo DiagnosticsOfCell_InternalResistance
            {
                set { m_DiagnosticsOfCell__val_cell_internalResistance = value; }
                get { return m_DiagnosticsOfCell__val_cell_internalResistance; }
            }

            #endregion

            #region Inter-Cell Voltage

            public static CDataPointInfo DiagnosticsOfCell_InterCellVoltage
            {
                set { m_DiagnosticsOfCell__val_cell_ep_interCellVoltage = value; }
                get { return m_DiagnosticsOfCell__val_cell_ep_interCellVoltage; }
            }

            #endregion

            #region Internal Test Current

            public static CDataPointInfo DiagnosticsOfCell_InternalTestCurrent
            {
                set { m_DiagnosticsOfCell__val_cell_ec_internalTestCurrent = value; }
                get { return m_DiagnosticsOfCell__val_cell_ec_internalTestCurrent; }
            }

            #endregion

            #endregion

            #region Cell Element

            #region Battery ID
            public static CDataPointInfo Cell_BatteryID
            {
                set { m_Cell__val_cell_batteryID = value; }
                get { return m_Cell__val_cell_batteryID; }
            }
            #endregion

            #region StringID

            public static CDataPointInfo StringID
            {
                set { m_Cell__val_cell_stringID = value; }
                get { return m_Cell__val_cell_stringID; }
            }
            #endregion

            #region Discharge Time

            public static CDataPointInfo DischargeTime
            {
                set { m_Cell__val_cell_tm_dischargeTime = value; }
                get { return m_Cell__val_cell_tm_dischargeTime; }
            }
            #endregion

            #region Cell Voltage
            public static CDataPointInfo CellVoltage
            {
                set { m_Cell__val_cell_ep_cellVoltage = value; }
                get { return m_Cell__val_cell_ep_cellVoltage; }
            }
            #endregion

            #region Cell Temperature

            public static CDataPointInfo CellTemperature
            {
                set { m_Cell__val_cell_tmp_cellTemperature = value; }
                get { return m_Cell__val_cell_tmp_cellTemperature; }
            }

            #endregion

            #region Cell Time To Go

            public static CDataPointInfo CellTimeToGo
            {
                set { m_Cell__val_cell_tm_cellTimeToGo = value; }
                get { return m_Cell__val_cell_tm_cellTimeToGo; }
            }

            #endregion

            #region Amp. Hours Remaining

            public static CDataPointInfo AmpHoursRemaining
            {
                set { m_Cell__val_cell_ampHoursRemaining = value; }
                get { return m_Cell__val_cell_ampHoursRemaining; }
            }

            #endregion

            #endregion

            #region Thresholds of Cell

            public static CDataPointInfo InterCellVoltageDischargeThreshold
            {
                get { return m_ThresholdsOfCell__val_cell_ep_interCellVoltageDischargeThreshold; }
                set { m_ThresholdsOfCell__val_cell_ep_interCellVoltageDischargeThreshold = value; }
            }

            #endregion

            #region Function

            #region Initialize
            /// <summary>
            /// Fills every cell descriptor from the client by GUID; this must run before
            /// Cache_UpdateCellEntity, which reads their ReportID values. Each call hands an
            /// existing descriptor object to getDataPointInfo to be filled.
            /// </summary>
            public static void Initialize(PelnoRen.vClient client)
            {
                #region Cell element
                client.getDataPointInfo(CFDMGUIDs.m_Cell__val_cell_batteryID, m_Cell__val_cell_batteryID);
                client.getDataPointInfo(CFDMGUIDs.m_Cell__val_cell_stringID, m_Cell__val_cell_stringID);

                client.getDataPointInfo(CFDMGUIDs.m_Cell__val_cell_number, m_Cell__val_cell_BAM_Cell_Number);
                client.getDataPointInfo(CFDMGUIDs.m_Cell__val_cell_InterTierID, m_Cell__val_cell_InterTierID);
                client.getDataPointInfo(CFDMGUIDs.m_Cell__val_cell_ep_cellVoltage, m_Cell__val_cell_ep_cellVoltage);
                client.getDataPointInfo(CFDMGUIDs.m_Cell__val_cell_tmp_cellTemperature, m_Cell__val_cell_tmp_cellTemperature);
                client.getDataPointInfo(CFDMGUIDs.m_Cell__evt_cell_lowCellVoltage, m_Cell__evt_cell_lowCellVoltage);
                client.getDataPointInfo(CFDMGUIDs.m_Cell__evt_cell_highCellVoltage, m_Cell__evt_cell_highCellVoltage);
                client.getDataPointInfo(CFDMGUIDs.m_Cell__evt_cell_lowCellTemperature, m_Cell__evt_cell_lowCellTemperature);
                client.getDataPointInfo(CFDMGUIDs.m_Cell__evt_cell_highCellTemperature, m_Cell__evt_cell_highCellTemperature);
                client.getDataPointInfo(CFDMGUIDs.m_Cell__evt_cell_lowInternalCellResistance, m_Cell__evt_cell_lowInternalCellResistance);
                client.getDataPointInfo(CFDMGUIDs.m_Cell__evt_cell_highInternalCellResistance, m_Cell__evt_cell_highInternalCellResistance);
                client.getDataPointInfo(CFDMGUIDs.m_Cell__evt_cell_highInterCellResistance, m_Cell__evt_cell_highInterCellResistance);
                client.getDataPointInfo(CFDMGUIDs.m_Cell__evt_cell_highInterTierResistance, m_Cell__evt_cell_highInterTierResistance);
                client.getDataPointInfo(CFDMGUIDs.m_Cell__evt_cell_dischargeLowCellVoltage, m_Cell__evt_cell_dischargeLowCellVoltage);
                client.getDataPointInfo(CFDMGUIDs.m_Cell__val_cell_tm_cellTimeToGo, m_Cell__val_cell_tm_cellTimeToGo);
                client.getDataPointInfo(CFDMGUIDs.m_Cell__val_cell_ampHoursRemaining, m_Cell__val_cell_ampHoursRemaining);
                client.getDataPointInfo(CFDMGUIDs.m_Cell__val_cell_tm_dischargeTime, m_Cell__val_cell_tm_dischargeTime);
                #endregion

                #region Thresholds of cell
                // Here the GUID names differ from the field names, for example a
                // dischargeHighInterCellVoltage GUID filling the inter-cell voltage discharge
                // threshold. The pairing is set by these lines, not by matching names.
                client.getDataPointInfo(CFDMGUIDs.m_ThresholdsOfCell__val_cell_dischargeHighInterCellVoltage, m_ThresholdsOfCell__val_cell_ep_interCellVoltageDischargeThreshold);
                client.getDataPointInfo(CFDMGUIDs.m_ThresholdsOfCell__val_cell_ep_cellVoltageLowThreshold, m_ThresholdsOfCell__val_cell_ep_cellVoltageLowThreshold);
                client.getDataPointInfo(CFDMGUIDs.m_ThresholdsOfCell__val_cell_ep_cellVoltageHighThreshold, m_ThresholdsOfCell__val_cell_ep_cellVoltageHighThreshold);
                client.getDataPointInfo(CFDMGUIDs.m_ThresholdsOfCell__val_cell_tmp_cellTemperatureLowThreshold, m_ThresholdsOfCell__val_cell_tmp_cellTemperatureLowThreshold);
                client.getDataPointInfo(CFDMGUIDs.m_ThresholdsOfCell__val_cell_tmp_cellTemperatureHighThreshold, m_ThresholdsOfCell__val_cell_tmp_cellTemperatureHighThreshold);
                client.getDataPointInfo(CFDMGUIDs.m_ThresholdsOfCell__val_cell_internalResistanceLowThreshold, m_ThresholdsOfCell__val_cell_internalResistanceLowThreshold);
                client.getDataPointInfo(CFDMGUIDs.m_ThresholdsOfCell__val_cell_internalResistanceHighThreshold, m_ThresholdsOfCell__val_cell_internalResistanceHighThreshold);
                client.getDataPointInfo(CFDMGUIDs.m_ThresholdsOfCell__val_cell_interCellResistanceHighThreshold, m_ThresholdsOfCell__val_cell_interCellResistanceHighThreshold);
                #endregion

                #region Diagnostics of cell
                // The diagnostics descriptors are filled from AncillaryMetricsOfCell and Cell
                // GUIDs, not DiagnosticsOfCell ones.
                client.getDataPointInfo(CFDMGUIDs.m_AncillaryMetricsOfCell__val_cell_ep_interCellVoltage, m_DiagnosticsOfCell__val_cell_ep_interCellVoltage);
                client.getDataPointInfo(CFDMGUIDs.m_Cell__val_cell_internalResistance, m_DiagnosticsOfCell__val_cell_internalResistance);
                client.getDataPointInfo(CFDMGUIDs.m_Cell__val_cell_interCellResistance, m_DiagnosticsOfCell__val_cell_interCellResistance);
                client.getDataPointInfo(CFDMGUIDs.m_AncillaryMetricsOfCell__val_cell_ec_internalTestCurrent, m_DiagnosticsOfCell__val_cell_ec_internalTestCurrent);
                #endregion
            }
            #endregion

            /// <summary>
            /// Get cell nominal data
            /// </summary>
            public static void ScaleCellRtData(ushort V, ref float VoltageScaled)
            {
                float signedValueInFloat = 0.0F;
                short voltage = 0;

                if ((V & 0x8000) != 0x8000)
                {
                    voltage = (short)V;
                }
                else
                {
                    voltage = (short)V;
                }

                signedValueInFloat = Convert.ToSingle(voltage);
                if (signedValueInFloat == 0)
                    signedValueInFloat = 0.0001f;


                // The result comes from the raw unsigned V: values above 24 are divided by 1000,
                // and 24 or below are kept as is. For example, 3300 gives 3.3, 12 gives 12.0, and
                // 40000 gives 40.0.
                VoltageScaled = V;
                if (VoltageScaled > 24) VoltageScaled = (VoltageScaled) / 1000;
            }


            /// <summary>
            /// Update Cell cache
            /// </summary>
            public static V_ErrorCodes Cache_UpdateCellEntity(PelnoRen.vClient client)
            {
                V_ErrorCodes res;
                ushort reportID;

                // Refreshes three cell reports in turn, each with MaxCellsInSystem - 1 and 0 as
                // the trailing arguments.
                reportID = m_Cell__val_cell_stringID.ReportID;
                res = client.updateCache(reportID, EnumSecLevel.enCommission, (ushort)(Constants.MaxCellsInSystem - 1), (ushort)0);

                reportID = m_DiagnosticsOfCell__val_cell_ep_interCellVoltage.ReportID;
                res = client.updateCache(reportID, EnumSecLevel.enCommission, (ushort)(Constants.MaxCellsInSystem - 1), (ushort)0);

                reportID = m_ThresholdsOfCell__val_cell_ep_cellVoltageHighThreshold.ReportID;
                res = client.updateCache(reportID, EnumSecLevel.enCommission, (ushort)(Constants.MaxCellsInSystem - 1), (ushort)0);

                // Each call overwrites res, so the returned code is that of the threshold-report
                // refresh alone.
                return res;
            }
            #endregion
        }

        #endregion
    }

    #endregion



}
