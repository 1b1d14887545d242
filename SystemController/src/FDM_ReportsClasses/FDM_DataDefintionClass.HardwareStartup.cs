using System;
using System.Collections.Generic;
using System.Threading;
using System.Diagnostics;

using PelnoRen;
using DLHelper;  // std unit conversions
using BLayer.HW.HardwareStartupConfig;
using BLayer.HW;
using BLayer.VOW.Entities; // Entities
using BLayer.VOW;
using COV = SystemController.CovProcessingClass; // Alias for COV Exchange
using HardwareStartupConfig = BLayer.HW.HardwareStartupConfig;

/*
 *  Module:  Processing Interface Hardware Configuration methods Definition
 *  
 *  Notes:  Velocity Definition Classes must not have any doProcesses
 *          methods, hence the need for this class.
*/
namespace SystemController.FDM_ReportsClasses
{
    public partial class FDM_DataDefintionClass
    {
        public partial class FDM_HardwareStartup
        {
            public static bool UpdateSAMVowData(vClient client, ref SAMBO sam)
            {
                if (null == sam)
                    return false;

                V_ErrorCodes result;

                // Get device data and update our vow data
                SAMData samDevice = new SAMData();
                SAMCommissionData samCdata = new SAMCommissionData();
                result = FDM_DataDefintionClass.SAM.Read_SamDeviceAndCfg(client, sam.Data.MMX, ref samDevice);
                // The device read fills a fresh object that may not carry the MMX. Copying the
                // address back before the replacement keeps later reads, and the SAM's identity in
                // the VOW, tied to the same module.
                samDevice.MMX = sam.Data.MMX; // copy current MMX to restore
                // The VOW entry is replaced even when the read failed, so on error sam.Data holds
                // whatever the failed read left, plus the original MMX.
                sam.Data = samDevice;
                if (result == V_ErrorCodes.OK)
                {
                    result = FDM_DataDefintionClass.SAM.Read_SamCommission(client, sam.Data.MMX, ref samCdata);
                    sam.CommissionData = samCdata;
                    // Base SAMs stop after the commission read, so their result is the commission
                    // read's status. Other SAMs are judged by the BAM read instead, which
                    // overwrites the commission status.
                    if (sam.Data.SAMDeviceType != EnumSamDeviceType.UXSM)
                    {
                        // Only non-base SAMs have BAMs, if this a base then we're done
                        BAMData bamData = new BAMData();
                        BAMCommissionData bamCData = new BAMCommissionData();
                        result = FDM_DataDefintionClass.BAM.Read_BamDeviceAndCfg(client, sam.Data.MMX, ref bamData);
                        // Only the firmware version is taken from the BAM, and only when its read
                        // succeeded. A failed read leaves the version from the SAM read and makes
                        // the method return false.
                        if (result == V_ErrorCodes.OK)
                            sam.Data.ApplicationFirmwareVersion = bamData.ApplicationFirmwareVersion;
                    }
                }

                return (result == V_ErrorCodes.OK);
            }

            public static bool RegisterForCOVs(vClient client, DispatcherHandlerContext ctx)
            {                        
                // Registration runs inline and can outlast the command timeout. The handler always
                // returns true, whatever happens during registration.
                COV.RegisterForCOVs(); // This can be a very long process and will timeout a command.

                return true;
            }

            /// <summary>
            /// Waits for BAM/SAM to enter upgrade mode
            /// </summary>
            public static void WaitForUpgradeToStart(HardwareStartupConfig.HardwareType hwType, bool AllSAMBAMS , ushort nodeID)
            {
                Debug.WriteLine("WaitForUpgradeToStart: invoked");        

                // The VOW state is polled every 50 ms for at most 5 seconds. A timeout is only
                // logged, and the caller gets no signal of it.
                TimeSpan maxExecTime = new TimeSpan(0,0,5); // 5 seconds
                List<BAMBO> bams = new List<BAMBO>();
                List<SAMBO> sams = new List<SAMBO>();
                CVOWMgr vow = SystemControllerClass.Instance.VOW;
                if (!AllSAMBAMS)
                {
                    // With a single node, a missing lookup adds null to the list, and the loop
                    // below would then dereference it.
                    if (hwType == HardwareStartupConfig.HardwareType.BAM)
                        bams.Add(vow.FindBAMByNodeID(nodeID));
                    else
                        sams.Add(vow.FindSAMByNodeID(nodeID));
                }
                else
                {
                    if (hwType == HardwareStartupConfig.HardwareType.BAM)
                        bams = vow.FindAllBAMs(false);
                    else
                        sams = vow.FindAllSAMs(false);
                }
                    
                
                DateTime elapsedWaitTime = System.DateTime.Now;
                bool inprogress = false;
                bool timedOut = false;

                EnumBamOperatingState bamOperatingFlag = EnumBamOperatingState.FirmwareUpgrade;
                EnumSamOperatingState samOperatingFlag = EnumSamOperatingState.FirmwareUpgrade;
                // With an empty list, inprogress stays false, so the loop waits out the full 5
                // seconds.
                do // Loop until BAM Operation or until timeout
                {
                    // check for Latest BAMs State from VOW
                    if (hwType == HardwareStartupConfig.HardwareType.BAM)
                    {
                        foreach (BAMBO bam in bams)
                        {
                            // The state is a bit set, so the upgrade flag is matched with a mask
                            // and other bits may be set at the same time. The break stops at the
                            // first module found in upgrade, which is enough to end the wait.
                            inprogress = (bam.Data.BamOperatingState & bamOperatingFlag) == bamOperatingFlag;
                            if (inprogress)
                            {
                                Debug.WriteLine("WaitForUpgradeToStart: inprogress = true");
                                break;
                            }
                        }
                    }
                    else
                    {
                        foreach (SAMBO sam in sams)
                        {
                            inprogress = (sam.Data.SamOperatingState & samOperatingFlag) == samOperatingFlag;
                            if (inprogress)
                            {
                                Debug.WriteLine("WaitForUpgradeToStart: inprogress = true");
                                break;
                            }
                        }
   
                    }

                    // check wait time on operation 
                    timedOut = ((System.DateTime.Now - elapsedWaitTime) > maxExecTime);
                    if (timedOut)
                    {
                        Debug.WriteLine("WaitForUpgradeToStart: timed out");
                    }
                    // The sleep also runs on the final pass, so a return always comes at least 50
                    // ms after the condition is met.
                    Thread.Sleep(50);
                } while (!timedOut && !inprogress);

                Debug.WriteLine("WaitForUpgradeToStart: done");
            }

            /// <summary>
            /// Waits for BAM/SAM to wake back up
            /// </summary>
            public static void WaitForUpgradeToComplete(HardwareStartupConfig.HardwareType hwType, bool AllSAMBAMS, ushort nodeID)
            {
                Debug.WriteLine("WaitForUpgradeToComplete: invoked");

                // The completion wait is capped at one minute, polling every 50 ms. An empty list
                // ends it after the first pass.
                TimeSpan maxMinutesToLookBelch = new TimeSpan(0, 1, 0);  
                List<BAMBO> bams = new List<BAMBO>();
                List<SAMBO> sams = new List<SAMBO>();
                CVOWMgr vow = SystemControllerClass.Instance.VOW;
                if (!AllSAMBAMS)
                {
                    if (hwType == HardwareStartupConfig.HardwareType.BAM)
                        bams.Add(vow.FindBAMByNodeID(nodeID));
                    else
                        sams.Add(vow.FindSAMByNodeID(nodeID));
                }
                else
                {
                    if (hwType == HardwareStartupConfig.HardwareType.BAM)
                        bams = vow.FindAllBAMs(false);
                    else
                        sams = vow.FindAllSAMs(false);
                }


                DateTime elapsedWaitTime = System.DateTime.Now;
                bool inOperation = false;
                bool timedOut = false;

                EnumBamOperatingState bamOperatingFlag = EnumBamOperatingState.FirmwareUpgrade;
                EnumSamOperatingState samOperatingFlag = EnumSamOperatingState.FirmwareUpgrade;
                do // Loop until BAM Operation or until timeout
                {
                    // check for Latest BAMs State from VOW
                    if (hwType == HardwareStartupConfig.HardwareType.BAM)
                    {
                        foreach (BAMBO bam in bams)
                        {
                            // The break fires on the first module still in upgrade. When no module
                            // is in upgrade, inOperation keeps the value for the last module in
                            // the list, which is false.
                            inOperation = (bam.Data.BamOperatingState & bamOperatingFlag) == bamOperatingFlag;
                            if (inOperation)
                                break;
                        }
                    }
                    else
                    {
                        foreach (SAMBO sam in sams)
                        {
                            inOperation = (sam.Data.SamOperatingState & samOperatingFlag) == samOperatingFlag;
                            if (inOperation)
                                break;
                        }
                    }

                    // check wait time on operation 
                    timedOut = ((System.DateTime.Now - elapsedWaitTime) > maxMinutesToLookBelch);
                    if (timedOut)
                    {
                        Debug.WriteLine("WaitForUpgradeToComplete: timed out");
                    }
                    Thread.Sleep(50);
                } while (!timedOut && inOperation);

                Debug.WriteLine("WaitForUpgradeToComplete: done");
            }            

            // Method called by dispatcher caller.
            // @return True on No errors, else False
            public static bool BAMSAMFileXfer(vClient client, DispatcherHandlerContext ctx)
            {                
                // Int16.MaxValue is a sentinel that never equals OK, so an empty FileXferReqList
                // leaves result unset and the handler reports failure rather than success.
                V_ErrorCodes result = (V_ErrorCodes)Int16.MaxValue;                
                bool success = false;

                // Msg Payload
                BAMSAMFileXfer_WriteReq req = ctx.GetRequestCtx<BAMSAMFileXfer_WriteReq>(); // request payload content
                CAbsHWResponse res = ctx.GetResponseCtx<CAbsHWResponse>(); // a response context an absolute minimum require.
                // all derived types can fit inside and will be accept by the report facility.

                // Loop through all files to send to BAM
                int fileTransferCount = 1;
                Debug.WriteLine("SystemController: BAMSAMFileXfer: total files to xfer = " + req.FileXferReqList.Count);
                foreach (FileData fd in req.FileXferReqList)
                {
                    // Only String.Empty is rejected. A null path passes this check and goes on to
                    // SendFileToLinker.
                    if ((fd.ClientFile == String.Empty) || (fd.ServerFile == String.Empty))
                    {
                        res.CommErrorCode = (ushort)V_ErrorCodes.UNSPECIFIED;
                        res.CommErrorDescription = "ClientFile or ServerFile not set in FileTransferRequest.";
                        res.ReturnCode = (ushort)ReturnCodes.FAIL;
                        res.ReturnCodeDescription = "Unable to transfer UXSM/UXBM firmware.";
                        // The count is cleared before the early return, because the shared clear
                        // below is skipped on this path.
                        UpdateFileCountStatus(0, 0);
                        return false;
                    }

                    Debug.WriteLine("SystemController: BAMSAMFileXfer: updating file count status in VOW(index, total): " + fileTransferCount + "," + req.FileXferReqList.Count);
                    // The index is 1-based, so the status reads for example 2 of 3 while the
                    // second file is sending. The count is published before the send, so observers
                    // see which file is in flight.
                    UpdateFileCountStatus(fileTransferCount, req.FileXferReqList.Count);
                    result = FDM_DataDefintionClass.Linker_ConfigAndSetup.SendFileToLinker(SystemControllerClass.Instance.vDefaultClientInstance, fd.ClientFile, fd.ServerFile);
                    if (result != V_ErrorCodes.OK)
                        break;
                    // Next File
                    fileTransferCount++;
                }                
            
                // clear it let's free up resources immediately, @see UpdateFileCountStatus
                UpdateFileCountStatus(0, 0);

                success = (result == V_ErrorCodes.OK);
                if (success)
                {
                    res.CommErrorCode = (ushort)V_ErrorCodes.OK;
                    res.ReturnCode = (ushort)ReturnCodes.OK;
                    res.ReturnCodeDescription = "Successfully transferred firmware";
                }
                else
                {
                    res.CommErrorCode = (ushort)result;
                    res.CommErrorDescription = "Error trying to send firmware.";                    
                    res.ReturnCode = (ushort)ReturnCodes.FAIL;
                    // The failing V_ErrorCodes name is reported as the description, while
                    // CommErrorCode carries its numeric value.
                    res.ReturnCodeDescription = result.ToString();
                }

                return success;
            }


            // Method called by dispatcher caller.
            // @return True on No errors, else False
            public static bool SendFiles(vClient client, DispatcherHandlerContext ctx)
            {
                FileXferRequest req = ctx.GetRequestCtx<FileXferRequest>(); // request payload content
                var res = ctx.GetResponseCtx<CAbsHWResponse>(); // a response context an absolute minimum require.

                // Loop through all files to send to BAM
                foreach (FileData fd in req.FileXferReqList)
                {
                    var result = FDM_DataDefintionClass.Linker_ConfigAndSetup.SendFileToLinker(SystemControllerClass.Instance.vDefaultClientInstance, fd.ClientFile, fd.ServerFile);
                    if (result != V_ErrorCodes.OK)
                    {
                        return false;
                    }
                }

                return true;
            }


            // Method called by dispatcher caller.
            // @return True on No errors, else False
            public static bool LinkerUpdate(vClient client, DispatcherHandlerContext ctx)
            {
                // Int16.MaxValue is a sentinel that never equals OK, so an empty FileXferReqList
                // reports failure and no file count is ever published.
                V_ErrorCodes result = (V_ErrorCodes)Int16.MaxValue;
                bool success = false;

                // Msg Payload
                LinkerUpdate_WriteReq req = ctx.GetRequestCtx<LinkerUpdate_WriteReq>(); // request payload content
                CAbsHWResponse res = ctx.GetResponseCtx<CAbsHWResponse>(); // a response context an absolute minimum require.
                // all derived types can fit inside and will be accept by the report facility.

                // Loop through all files to send to BAM
                int fileTransferCount = 1;
                foreach (FileData fd in req.FileXferReqList)
                {
                    if ((fd.ClientFile == String.Empty) || (fd.ServerFile == String.Empty))
                    {
                        res.CommErrorCode = (ushort)V_ErrorCodes.UNSPECIFIED;
                        res.CommErrorDescription = "ClientFile or ServerFile not set in FileTransferRequest.";
                        res.ReturnCode = (ushort)ReturnCodes.FAIL;
                        res.ReturnCodeDescription = "Unable to update linker";
                        UpdateFileCountStatus(0, 0);
                        return false;
                    }

                    // The post-increment publishes the current 1-based index and then advances it
                    // for the next file.
                    UpdateFileCountStatus(fileTransferCount++, req.FileXferReqList.Count);
                    result = FDM_DataDefintionClass.Linker_ConfigAndSetup.SendFileToLinker(SystemControllerClass.Instance.vDefaultClientInstance, fd.ClientFile, fd.ServerFile);
                    if (result != V_ErrorCodes.OK)
                        break;
                }

                // clear it let's free up resources immediately, @see UpdateFileCountStatus
                UpdateFileCountStatus(0, 0);

                success = (result == V_ErrorCodes.OK);
                if (success)
                {
                    res.CommErrorCode = (ushort)V_ErrorCodes.OK;
                    res.ReturnCode = (ushort)ReturnCodes.OK;
                    res.ReturnCodeDescription = "Successfully updated linker";
                }
                else
                {
                    res.CommErrorCode = (ushort)result;
                    res.CommErrorDescription = "Error trying to update linker.";
                    res.ReturnCode = (ushort)ReturnCodes.FAIL;
                    res.ReturnCodeDescription = "Unable to update linker";
                }

                return success;
            }

            /// <summary>            
            ///  Locally synchronized getSystemTime from processing interface to any client.
            ///  and sets the VOW delta DateTime property based upon the SystemController's/OPC
            ///  system time versus the Processing Interface system time.
            ///  
            ///  OPC Ocassionally retains the old time that was set by the LinkerUpdateTime
            /// </summary>
            public static V_ErrorCodes RequestSystemDateTimeAndSetVOWDeltaValue(vClient client)
            {
                DateTime linkerTime;
                V_ErrorCodes result = FDM_HardwareStartup.ReadLinkerDateTime(client, out linkerTime); // local wrapper below

                if (result == V_ErrorCodes.OK)
                {
                    // The delta is local controller time minus linker time converted to local. For
                    // example, a controller at 10:00:05 and a linker at 10:00:00 local gives +5 s.
                    FDM_HardwareStartup.SetDeltaTime(DateTime.Now - linkerTime.ToLocalTime());
                    FDM_HardwareStartup.SetLinkerTimeInVow(linkerTime);
                }

                return result;
            }

            /// <summary>            
            /// Plugin Method. Returns systemtime from processing interface as a reply to a commuimcation caller.
            /// </summary>
            public static bool RequestSystemDateTime(vClient client, DispatcherHandlerContext ctx)
            {
                LinkerGetSystemTimeReq req = ctx.GetRequestCtx<LinkerGetSystemTimeReq>();
                CAbsHWResponse res = ctx.GetResponseCtx<CAbsHWResponse>();

                V_ErrorCodes result = RequestSystemDateTimeAndSetVOWDeltaValue(client);
                if (result == V_ErrorCodes.OK)
                {
                    res.CommErrorCode = (ushort)V_ErrorCodes.OK;
                    res.ReturnCode = (ushort)ReturnCodes.OK;
                    res.ReturnCodeDescription = "Successfully requested system time";
                }
                else
                {
                    res.CommErrorCode = (ushort)V_ErrorCodes.UNSPECIFIED;
                    res.CommErrorDescription = "Error trying to request system time";
                    res.ReturnCode = (ushort)ReturnCodes.FAIL;
                    res.ReturnCodeDescription = "Unable to request system time";
                    // The linker's failure code is replaced with UNSPECIFIED, so its cause does
                    // not reach the response.
                    return false;
                }

                return true;
            }


            /// <summary>
            /// Plugin Method. Returns given the SAM MMX, reqread the particular SAMs configuration.
            /// </summary>
            public static bool RequestSAMReread(vClient client, DispatcherHandlerContext ctx)
            {
                V_ErrorCodes result;
                ReadSAMConfigurationReq req = ctx.GetRequestCtx<ReadSAMConfigurationReq>();
                CAbsHWResponse res = ctx.GetResponseCtx<CAbsHWResponse>();

                var hw = SystemControllerClass.Instance.VOW.FindDefaultHardware();
                // The lookup result is used without a null check, so an unknown MMX throws here.
                SAMBO SAM = hw.VOWMgr.FindSAMByMMX(req.MMX);
                SAMData SamData = SAM.Data;

                // Read SAM Config and update in the VOW
                result = FDM_DataDefintionClass.SAM.Read_SamDeviceAndCfg(client, req.MMX, ref SamData);
                if (result == V_ErrorCodes.OK)
                {
                    SAM.Data = SamData;
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Plugin Method. Returns given the BAM MMX, reqread the particular BAMs configuration.
            /// </summary>
            public static bool RequestBAMReread(vClient client, DispatcherHandlerContext ctx)
            {
                V_ErrorCodes result;
                ReadBAMConfigurationReq req = ctx.GetRequestCtx<ReadBAMConfigurationReq>();
                CAbsHWResponse res = ctx.GetResponseCtx<CAbsHWResponse>();

                var hw = SystemControllerClass.Instance.VOW.FindDefaultHardware();
                // The lookup result is used without a null check, so an unknown MMX throws here.
                BAMBO bam = hw.VOWMgr.FindBAMByMMX(req.MMX);
                BAMData bamData = bam.Data;

                // Read BAM Config and update in the VOW
                result = FDM_DataDefintionClass.BAM.Read_BamDevice(client, req.MMX, ref bamData);
                if (result == V_ErrorCodes.OK)
                {
                    bam.Data = bamData;
                    // The BAM's operating state is mirrored only onto a SAM of INTERR type found
                    // through the lower byte of its SAM node ID, so that SAM reflects the BAM's
                    // upgrade state.
                    SAMBO sam = SystemControllerClass.Instance.VOW.FindSAMByNodeID(bam.Data.SAM_NODE_ID_LowerByte);
                    if ((sam != null) && (sam.Data.SAMDeviceType == EnumSamDeviceType.UXBM50))
                    {
                        sam.Data.BamOperatingState = bamData.BamOperatingState;
                    }
                    return true;
                }
                return false;
            }


            /// <summary>
            ///  Plugin Method. Reports any BAM/SAMs of fware current oipm
            /// </summary>
            public static bool RequestBamSamUpgradeStatus(vClient client, DispatcherHandlerContext ctx)
            {
                V_ErrorCodes result;
                bool isInUpgrade = false;
                ReadReportBAMSAMUpgrade_WriteReq req = ctx.GetRequestCtx<ReadReportBAMSAMUpgrade_WriteReq>();
                CAbsHWResponse res = ctx.GetResponseCtx<CAbsHWResponse>();

                if (!req.AllSAMBAMS)
                {
                    if (req.HardwareType == HardwareStartupConfig.HardwareType.BAM)
                    {
                        BAMData datum = new BAMData();
                        // UInt16.Parse throws on an empty, non-numeric or out-of-range AddressID,
                        // for example "70000", and no catch exists here.
                        result = FDM_DataDefintionClass.BAM.Read_BamDevice(client, UInt16.Parse(req.AddressID), ref datum);
                        // Exact equality again, so extra state bits make this read as not in
                        // upgrade. The datum is checked before result, so after a failed read the
                        // flag is ignored because of the return below.
                        isInUpgrade = (datum.BamOperatingState) == EnumBamOperatingState.FirmwareUpgrade;
                    }
                    else
                    {
                        SAMData datum = new SAMData();
                        result = FDM_DataDefintionClass.SAM.Read_SamDeviceAndCfg(client, UInt16.Parse(req.AddressID), ref datum);
                        isInUpgrade = (datum.SamOperatingState) == EnumSamOperatingState.FirmwareUpgrade;
                    }

                    if (result != V_ErrorCodes.OK)
                        return false;
                }
                else
                {
                    // Read BAM Config and update in the VOW
                    UpdateBAMSAMVowData(client, req.HardwareType);
                    isInUpgrade = AreAnyBAMSAMsInUpgrade(req.HardwareType);
                }

                // Package up some results.
                if (isInUpgrade)
                {
                    res.ReturnCode = (ushort)ReturnCodes.FAIL;
                    res.ReturnCodeDescription = "BAM(s)/SAM(s) are in Firmware Upgrade State";
                }
                else
                {
                    // 2 is a raw return code, not a ReturnCodes member. Note that the in-upgrade
                    // case is the one reported as FAIL, while the handler still returns true in
                    // both cases.
                    res.ReturnCode = 2;
                    res.ReturnCodeDescription = "BAM(s)/SAM(s) are NOT in Firmware Upgrade State";
                }
                return true;
            }

            /// <summary>
            /// Local Method. Returns Boolean if any Hardware indicaes Firmware upgrade state
            /// </summary>
            private static bool AreAnyBAMSAMsInUpgrade(HardwareStartupConfig.HardwareType hwType)
            {   
                var vow = SystemControllerClass.Instance.VOW;
                // When no VOW exists this reports no upgrade, instead of failing.
                if (null == vow)
                    return false;

                if (hwType == HardwareStartupConfig.HardwareType.BAM)
                {
                    List<BAMBO> vowBams = vow.FindAllBAMs(false);

                    foreach (var vowBam in vowBams)
                    {
                        // This uses plain equality, not the mask used by the wait loops, so a
                        // module with any other state bit set alongside the upgrade flag is not
                        // counted here.
                        if (vowBam.Data.BamOperatingState == EnumBamOperatingState.FirmwareUpgrade)
                            return true;
                    }
                }
                else
                if (hwType == HardwareStartupConfig.HardwareType.SAM)
                {
                    List<SAMBO> vowSams = vow.FindAllSAMs(false);

                    foreach (var vowSam in vowSams)
                    {
                        if (vowSam.Data.SamOperatingState == EnumSamOperatingState.FirmwareUpgrade)
                            return true;
                    }
                }                

                return false;
            }


            /// <summary>
            /// Local Method. Syncs the system controller time with the processing interface system time
            /// This becomes the master time for the full module pack.
            /// </summary>
            private static V_ErrorCodes ReadLinkerDateTime(vClient client, out DateTime linkerDateTime)
            {
                // The out value is only meaningful when the result is OK, and callers check for
                // that before using it.
                return FDM_DataDefintionClass.Linker_ConfigAndSetup.ReadLinkerDateTime(client, out  linkerDateTime);
            }


            /// <summary>
            /// Set Datetime linker delta in VOW
            /// </summary>
            private static bool SetDeltaTime(TimeSpan deltaTime)
            {
                // Returns false when no default hardware exists, but the callers ignore that
                // return value.
                HardwareBO hw = SystemControllerClass.Instance.VOW.FindDefaultHardware();
                if (null == hw)
                {
                    return false;
                }
              
                hw.Data.DeltaDateTime = deltaTime;
                return true;
            }

            /// <summary>
            /// Set Datetime linker time in VOW
            /// </summary>
            private static bool SetLinkerTimeInVow(DateTime dateTime)
            {
                HardwareBO hw = SystemControllerClass.Instance.VOW.FindDefaultHardware();
                if (null == hw)
                {
                    return false;
                }

                hw.Data.LinkerDateTime = dateTime;
                return true;
            }

            /// <summary>
            /// Update file transfer count status in VOW
            /// </summary>
            private static void UpdateFileCountStatus(int fileIndex , int totalFileCount, bool ClearProgressData = true)
            {
                // This silently does nothing when no default hardware exists, so progress is not
                // reported in that case.
                HardwareBO hw = SystemControllerClass.Instance.VOW.FindDefaultHardware();
                if (null == hw)
                {
                    return;
                }

                if (hw.Data.TransferFileCount == null)
                {
                    // The counts object is created on first use, so the two assignments below
                    // never run against null.
                    hw.Data.TransferFileCount = new HardwareData.TransferFileCounts();
                }

                hw.Data.TransferFileCount.FilesTransferred = fileIndex;
                hw.Data.TransferFileCount.TotalFiles = totalFileCount;

                // Progress is cleared by default on every call, including the per-file updates, so
                // each new file starts its progress at 0.
                if (ClearProgressData)
                {
                    Debug.WriteLine("SystemController: UpdateFileCountStatus: setting hw.Data.FileUploadProgress = 0");

                    hw.Data.FileUploadProgress = 0;
                }                
            }

            /// <summary>
            /// Plugin Method. Sets the processing interface system time as requested by a commuimcation caller.
            /// </summary>
            public static bool SetSystemTime(vClient client, DispatcherHandlerContext ctx)
            {
                V_ErrorCodes result;
                LinkerUpdateTimeReq req = ctx.GetRequestCtx<LinkerUpdateTimeReq>();
                var res = ctx.GetResponseCtx<CAbsHWResponse>();

                // update linker date and time
                result = FDM_DataDefintionClass.Linker_ConfigAndSetup.WriteLinkerDateTime(client, req.SetFromPCTime, req.NewLinkerTime);
                if (result != V_ErrorCodes.OK)
                {
                    // The write's failure code is replaced with UNSPECIFIED, so its cause does not
                    // reach the response.
                    res.CommErrorCode = (ushort)V_ErrorCodes.UNSPECIFIED;
                    res.CommErrorDescription = "Error trying to set system time";
                    res.ReturnCode = (ushort)ReturnCodes.FAIL;
                    res.ReturnCodeDescription = "Unable to set system time";
                    return false;
                }
                else
                {
                    // Since writes get cached locally, updated the delta time with our read
                    DateTime returnedTime = new DateTime();
                    V_ErrorCodes err = ReadLinkerDateTime(client, out returnedTime);
                    if (err == V_ErrorCodes.OK)
                    {
                        // This uses UtcNow minus the raw returned time, while
                        // RequestSystemDateTimeAndSetVOWDeltaValue uses Now minus ToLocalTime. The
                        // two deltas agree only if the linker time is UTC.
                        SetDeltaTime(DateTime.UtcNow - returnedTime);
                    }
                }

                return true;
            }


            /// <summary>
            /// Plugin Method. Bulk-updates local cache with new data.
            /// </summary>
            public static bool BulkUpdateCache(vClient client, DispatcherHandlerContext ctx)
            {
                var res = ctx.GetResponseCtx<CAbsHWResponse>();

                // A full cache reset, and its bool result is returned unchanged. The failure
                // CommErrorCode is a raw 1, not a V_ErrorCodes value.
                bool result = FDM_CacheFunctions.ResetEntireCache(client);
                if (result)
                {
                    res.CommErrorCode = (ushort)V_ErrorCodes.OK;
                    res.ReturnCode = (ushort)ReturnCodes.OK;
                    res.ReturnCodeDescription = "Successfully bulk-updated cache";
                }
                else
                {
                    res.CommErrorCode = 1;
                    res.CommErrorDescription = "Error trying bulk update cache: ";
                    res.ReturnCode = (ushort)ReturnCodes.FAIL;
                    res.ReturnCodeDescription = "Unable to bulk update cache";
                }

                return result;
            }

            /// <summary>
            /// Plugin Method. Reconfigure all bams 
            /// </summary>
            public static bool ReconfigureBAMs(vClient client, DispatcherHandlerContext ctx)
            {
                V_ErrorCodes result;
                ReconfigureAllBamsReq req = ctx.GetRequestCtx<ReconfigureAllBamsReq>();
                var res = ctx.GetResponseCtx<CAbsHWResponse>();
                // Reconfiguration runs on the default client instance, while the cache update
                // below uses the caller's client.
                result = FDM_DataDefintionClass.BAM.ReconfigureALLBAMS(SystemControllerClass.Instance.vDefaultClientInstance);
                if (result == V_ErrorCodes.OK)
                {
                	// Needed to update cache with new addresses and re-organize devices on cache
                    result = UpdateCacheAfterDiscoveryRequest(client);
                }

                return (result == V_ErrorCodes.OK);
            }


            /// <summary>
            /// Plugin Method. Performs a Linker Reset
            /// </summary>
            public static bool LinkerReset(vClient client, DispatcherHandlerContext ctx)
            {
                V_ErrorCodes result;
                bool success = false;

                // Msg Payload
                LinkerReset_WriteReq req = ctx.GetRequestCtx<LinkerReset_WriteReq>(); // request payload content
                CAbsHWResponse res = ctx.GetResponseCtx<CAbsHWResponse>(); // a response context an absolute minimum require.
                // all derived types can fit inside and will be accept by the report facility.

                result = FDM_DataDefintionClass.Linker_ConfigAndSetup.ResetLinker(SystemControllerClass.Instance.vDefaultClientInstance);
                
                success = (result == V_ErrorCodes.OK);
                if (success)
                {
                    res.CommErrorCode = (ushort)V_ErrorCodes.OK;
                    res.ReturnCode = (ushort)ReturnCodes.OK;
                    res.ReturnCodeDescription = "Successfully reset linker";
                }
                else
                {
                    res.CommErrorCode = (ushort)result;
                    res.CommErrorDescription = "Error trying to reset linker: " + result;
                    res.ReturnCode = (ushort)ReturnCodes.FAIL;
                    res.ReturnCodeDescription = "Unable to reset linker";
                }

                return success;
            }


            /// <summary>
            /// Plugin Method. Acknowledges critical errors based of id flowing
            /// </summary>
            public static bool EventAcknowledge_Write(vClient client, DispatcherHandlerContext ctx)
            {
                V_ErrorCodes result = V_ErrorCodes.UNSPECIFIED;
                bool success = false;

                // Msg Payload
                EventAcknowledge_WriteReq req = ctx.GetRequestCtx<EventAcknowledge_WriteReq>(); // request payload content
                CAbsHWResponse res = ctx.GetResponseCtx<CAbsHWResponse>(); // a response context an absolute minimum require.

                // MISSING_ARGUMENT stays as the result only when both the cell and string lists
                // are empty, so a request with nothing to acknowledge reports failure.
                result = V_ErrorCodes.MISSING_ARGUMENT;
                // Process Cells
                foreach (EventAcknowledge_WriteReq.BatchInfoCell cellevent in req.BatchCellEvents)
                {
                    result = CELL.Write_AlarmEventBit(SystemControllerClass.Instance.vDefaultClientInstance, cellevent.eventType,
                                                          (int)(enum_BitOperationType.Clear),
                                                          cellevent.patternBits,
                                                          cellevent.cellMMX);
                    // A failed cell stops the cell loop. The string loop below still runs, and the
                    // cell failure is put back into result afterwards so the response reports it.
                    if (result != V_ErrorCodes.OK)
                        break; // can't send an ack on this cell
                }
                V_ErrorCodes cellResult = result;

                // Process Strings
                foreach (EventAcknowledge_WriteReq.BatchInfoString stringevent in req.BatchStringEvents)
                {
                    // Any other event type clears the pattern bits. The ack-alarms type resets
                    // acknowledgement for the whole string using resetAcknowledgeOnString instead.
                    if (stringevent.eventType != Enum_EventIdentifier.Unknown) // general public use
                    {
                        result = Strings_Configuration.Write_AlarmEventBit(SystemControllerClass.Instance.vDefaultClientInstance, stringevent.eventType,
                                                                  (int)(enum_BitOperationType.Clear),
                                                                  stringevent.patternBits,
                                                                  stringevent.stringMMX);
                    }
                    else  // advanced use, used for clearing a string's string and module alarms and not its cells
                    {
                        result = Strings_Configuration.Write_ResetAckAlarmsOnString(SystemControllerClass.Instance.vDefaultClientInstance, stringevent.resetAcknowledgeOnString, stringevent.stringMMX);
                    }

                    // Breaking here leaves a failing result in place. A failed cell write still
                    // takes precedence over the string result once this loop ends.
                    if (result != V_ErrorCodes.OK)
                        break; // can't send an ack on this string
                }

                if (cellResult != V_ErrorCodes.OK && cellResult != V_ErrorCodes.MISSING_ARGUMENT)
                    result = cellResult;

                success = (result == V_ErrorCodes.OK);
                res.CommErrorCode = (ushort)result;
                res.CommErrorDescription = result.ToString();
                res.ReturnCode = (success) ? (ushort)ReturnCodes.OK : (ushort)ReturnCodes.FAIL;
                res.ReturnCodeDescription = (success) ? "OK" : "Unable to acknowledge event";

                return success;
            }
        }
    }
}
