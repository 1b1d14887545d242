/*
 * Reads battery-monitor device details and file-transfer record counts out of a client-side report
 * cache and copies them into BAMData objects or ref outputs. Every read takes a report ID, field
 * offset and, for most reads, a field width from a static data-point field, then calls
 * client.readCache for numeric words or client.ReadString for text, selecting the device by MMX.
 * BAM.Initialize gives each of its BAM data-point fields to client.getDataPointInfo together with
 * a GUID constant, and the BAM readers take their coordinates from those same fields.
 * Read_BamDeviceAndCfg chains the device, configuration, temperature-module and provisioning reads
 * into one BAMData. FileTransferFilters refreshes the cache and reads a record count for each
 * download file kind, and sends a startup-summary filter through Write_FileFilter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NordeTra;
using NordeTra.Schema;
using PelnoRen;
using System.IO;
using BLayer;
using BLayer.Misc;
using BLayer.VOW;
using BLayer.VOW.Entities;
using FdmHelpers = NordeTra.FdmHelpers;

namespace SystemController.FDM_ReportsClasses
{
    // BAM reports

    public partial class FDM_DataDefintionClass
    {
        #region Transfer File Filters

        public partial class FileTransferFilters
        {
            /// <summary>
            /// Gets the record count from the cache.  this value has to be read by MODBUS
            /// </summary>
            public static V_ErrorCodes
                Read_RecordCountFromCache(   vClient client, BLayer.Misc.EnumFileToDownload file, ref ushort recCount)
            {
                // err starts as a non-zero code. If file matches none of the cases, reportId stays
                // 0, no cache call is made, and this starting code is returned with recCount left
                // at 0.
                V_ErrorCodes err = (V_ErrorCodes)0x7FFF;
                UInt16 reportId = 0, blockOffset = 0;


                // recCount is cleared first, so any path that never reaches the read hands back
                // zero to the caller.
                recCount = 0;

                // Each case takes its report ID and offset from the record-count data point for
                // that download file. Any other enum value leaves both at 0.
                switch (file)
                {
                    case BLayer.Misc.EnumFileToDownload.StringHistory:
                        reportId = m_COV_StringDataHistoryFileTransfer__val_bds_stringDataRecordCount.ReportID;
                        blockOffset = m_COV_StringDataHistoryFileTransfer__val_bds_stringDataRecordCount.FieldOffset;
                        break;

                    case BLayer.Misc.EnumFileToDownload.ResistanceHistory:
                        reportId = m_COV_ResistanceDataHistoryFileTransfer__val_bds_resistanceDataRecordCount.ReportID;
                        blockOffset = m_COV_ResistanceDataHistoryFileTransfer__val_bds_resistanceDataRecordCount.FieldOffset;
                        break;

                    case BLayer.Misc.EnumFileToDownload.DischargeSummaryFileTransfer:
                        reportId = m_COV_DischargeSummaryFileTransfer__val_bds_dischargeSummaryRecordCount.ReportID;
                        blockOffset = m_COV_DischargeSummaryFileTransfer__val_bds_dischargeSummaryRecordCount.FieldOffset;
                        break;

                    case BLayer.Misc.EnumFileToDownload.DischargeHistoryFileTransfer:
                        reportId = m_COV_DischargeHistoryFileTransfer__val_bds_dischargeHistoryRecordCount.ReportID;
                        blockOffset = m_COV_DischargeHistoryFileTransfer__val_bds_dischargeHistoryRecordCount.FieldOffset;
                        break;

                    case BLayer.Misc.EnumFileToDownload.EventHistoryFileTransfer:
                        // EVENT_HISTORY takes its report and offset from the event-history
                        // record-count data point.
                        reportId = m_COV_EventHistoryFileTransfer__val_bds_eventHistoryRecordCount.ReportID;
                        blockOffset = m_COV_EventHistoryFileTransfer__val_bds_eventHistoryRecordCount.FieldOffset;
                        break;
                }

                // reportId 0 means no case matched, or the data point carries ID 0. Either way the
                // cache is neither refreshed nor read.
                if (reportId > 0)
                {
                    // The cache for this report is refreshed first, and the read below only runs
                    // when the refresh returns 0. Otherwise its error is returned and recCount
                    // stays 0.
                    err = client.updateCache(reportId, EnumSecLevel.Read_Write, 0, 0);

                    if ((V_ErrorCodes)0x00 == err)
                    {
                        // The buffer has room for two words, but only ret[0] is copied into
                        // recCount.
                        UInt16[] ret = new UInt16[(int)2];

                        // This reads one word at blockOffset with 0 as the MMX argument. The
                        // (byte) cast keeps only the low 8 bits of the offset, so an offset of 300
                        // would become 44.
                        err = (V_ErrorCodes)client.readCache(ret, reportId, (byte)blockOffset, 0, 1);
                        // recCount takes ret[0] whatever readCache returned. The readCache result
                        // is what goes back to the caller.
                        recCount = ret[0];

                        // The cache's unavailable-field marker is turned into 0, so callers get a
                        // count of zero instead of the marker value.
                        if (recCount == BLayer.Misc.Constants.UnavailableFieldValue)
                        {
                            recCount = 0;
                        }
                    }
                }

                return err;

            }
            /// <summary>
            /// Writes a file filter for the startup-summary download. It uses the report and offset
            /// of the startup-summary battery-ID filter data point and returns whatever
            /// Write_FileFilter returns.
            /// </summary>
            public static V_ErrorCodes
                Write_FileFilter_StartupSummaryHistory(vClient client, BLayer.Misc.FilterBaseClass filter)
            {
                V_ErrorCodes err;
                UInt16 reportId = 0, fieldOffset = 0;

                reportId = m_StartupSummaryFileTransfer__val_bds_startupSummaryFilterBatteryID.ReportID;
                fieldOffset = m_StartupSummaryFileTransfer__val_bds_startupSummaryFilterBatteryID.FieldOffset;

                err = Write_FileFilter(client, reportId, fieldOffset, filter);
                return err;
            }
        }



        #endregion

        public partial class BAM
        {
            /// <summary>
            /// Pairs each BAM data-point field with its GUID through client.getDataPointInfo. The
            /// BAM read methods in this class take ReportID, FieldOffset and FieldWidth from these
            /// fields.
            /// </summary>
            public static void Initialize(vClient client)
            {

                // These are the node and sequence IDs used by Read_BamDevice. Read_BamDevice reads
                // the BAM node ID first and stops if that read fails.
                client.getDataPointInfo(CFDMGUIDs.m_BAM__val_bam_BAM_NODE_ID, BAM.m_BAM_NODE_ID);
                client.getDataPointInfo(CFDMGUIDs.m_BAM__val_bam_BAM_SEQ_ID, BAM.m_BAM_SEQ_ID);
                client.getDataPointInfo(CFDMGUIDs.m_BAM__val_bam_SAM_NODE_ID, BAM.m_SAM_NODE_ID);

                // These are the temperature-monitor and BTM configuration points.
                // Read_BamCellTemperatureModuleData reads them, and it only reads the BTM points
                // after the presence flag reads as 1.
                client.getDataPointInfo(CFDMGUIDs.m_BTMTemperatureMonitor__st_bam_temperatureMonitorPresent, BAM.m_CellTempMonPresent);
                client.getDataPointInfo(CFDMGUIDs.m_BTMTemperatureMonitor__st_btm_operatingStatus, BAM.m_BTMOperatingStatus);
                client.getDataPointInfo(CFDMGUIDs.m_BTMTemperatureMonitor__val_btm_sensorCode, BAM.m_BTMSensorCode);
                client.getDataPointInfo(CFDMGUIDs.m_BTMConfiguration__str_btm_modelNumber, BAM.m_BTMModelNumber);
                client.getDataPointInfo(CFDMGUIDs.m_BTMConfiguration__str_btm_serialNumber, BAM.m_BTMSerialNumber);
                client.getDataPointInfo(CFDMGUIDs.m_BTMConfiguration__str_btm_equipmentTagNumber, BAM.m_BTMEquipmentTagNumber);
                client.getDataPointInfo(CFDMGUIDs.m_BTMConfiguration__str_btm_applicationFirmwareVersion, BAM.m_BTMAppFirmwareVersion);
                client.getDataPointInfo(CFDMGUIDs.m_BTMConfiguration_009__str_btm_bootloaderFirmwareVersion, BAM.m_BTMBootloaderFirmwareVersion);
                client.getDataPointInfo(CFDMGUIDs.m_BTMConfiguration_009__str_btm_hardwareRevision, BAM.m_BTMHardwareRevision);
                client.getDataPointInfo(CFDMGUIDs.m_BTMTemperatureMonitor__val_btm_sensorCount, BAM.m_BTMSensorCount);

                // These configuration points are split between Read_BamConfiguration1, which reads
                // the first four, and Read_BamConfiguration2, which reads the rest, including the
                // monitor-control word.
                client.getDataPointInfo(CFDMGUIDs.m_BAMConfiguration__str_bam_modelNumber, BAM.m_modelNumber);
                client.getDataPointInfo(CFDMGUIDs.m_BAMConfiguration__str_bam_serialNumber, BAM.m_serialNumber);
                client.getDataPointInfo(CFDMGUIDs.m_BAMConfiguration__str_bam_equipmentTagNumber, BAM.m_equipmentTagNumber);
                client.getDataPointInfo(CFDMGUIDs.m_BAMConfiguration__str_bam_applicationFirmwareVersion, BAM.m_applicationFirmwareVersion);
                client.getDataPointInfo(CFDMGUIDs.m_BAMConfiguration_008__str_bam_bootloaderFirmwareVersion, BAM.m_bootloaderFirmwareVersion);
                client.getDataPointInfo(CFDMGUIDs.m_BAMConfiguration_008__str_bam_radioFirmwareVersion, BAM.m_radioFirmwareVersion);
                client.getDataPointInfo(CFDMGUIDs.m_BAMConfiguration_008__str_bam_hardwareRevision, BAM.m_hardwareRevision);
                client.getDataPointInfo(CFDMGUIDs.m_BAMSetup__val_bam_cellCountMonitored, BAM.m_cellCountMonitored);
                client.getDataPointInfo(CFDMGUIDs.m_BAMSetup__BAM_MonitorControl, BAM.m_monitorControl);

                // These are the provisioning points that Read_BamProvisioningInformation reads
                // into its two ref outputs.
                client.getDataPointInfo(CFDMGUIDs.m_BAMProvisioning__val_bam_assignedBatteryID, BAM.m_assignedBatteryID);
                client.getDataPointInfo(CFDMGUIDs.m_BAMProvisioning__val_bam_assignedStringID, BAM.m_assignedStringID);

                // The operating status and the resistance-test result are read into BAMData by
                // Read_BamDevice.
                client.getDataPointInfo(CFDMGUIDs.m_BAM__st_bam_operatingStatus, BAM.m_BAMoperatingState);
                client.getDataPointInfo(CFDMGUIDs.m_BAM__st_bam_resistanceTestCtrl, BAM.m_bamResistanceTest);
                client.getDataPointInfo(CFDMGUIDs.m_BAM__st_bam_resistanceTestResult, BAM.m_bamResistanceTestResult);


                client.getDataPointInfo(CFDMGUIDs.m_BAMCommission__BAM_CommissionState, BAM.m_BAMCommission__BAM_CommissionState);
                client.getDataPointInfo(CFDMGUIDs.m_BAMCommission__BAM_CellCommissionState, BAM.m_BAMCommission__BAM_CellCommissionState);
                client.getDataPointInfo(CFDMGUIDs.m_BAMCommission__val_bam_cellNumberVoltageCommission, BAM.m_BAMCommission__val_bam_cellNumberVoltageCommission);
                client.getDataPointInfo(CFDMGUIDs.m_BAMCommission__val_bam_cellNumberTemperatureCommission, BAM.m_BAMCommission__val_bam_cellNumberTemperatureCommission);
                client.getDataPointInfo(CFDMGUIDs.m_BAMCommission__val_bam_ep_cellVoltageAtCommission, BAM.m_BAMCommission__val_bam_ep_cellVoltageAtCommission);
                client.getDataPointInfo(CFDMGUIDs.m_BAMCommission__val_bam_tmp_cellTempAtCommission, BAM.m_BAMCommission__val_bam_tmp_cellTempAtCommission);
                // This uses the same GUID as the m_applicationFirmwareVersion registration above,
                // so two separate fields are set up from one data point.
                client.getDataPointInfo(CFDMGUIDs.m_BAMConfiguration__str_bam_applicationFirmwareVersion, BAM.m_BAMConfiguration__str_bam_applicationFirmwareVersion);


            }

            public static V_ErrorCodes
            Read_BamConfiguration1(   vClient client, UInt16 MMX, ref BAMData info)
            {
                // err is passed by ref into each ReadString call below, so the returned value is
                // whatever those calls leave in it. If none of them sets it, this starting code
                // comes back.
                V_ErrorCodes err = (V_ErrorCodes)0x7FFE;

                // Because info is a ref parameter, a BAMData created here for a null argument is
                // handed back to the caller.
                if (null == info)
                {
                    info = new BAMData();
                }

                UInt16 reportId, blockOffset, fieldWidth;

                // read the model number
                reportId = m_modelNumber.ReportID;
                blockOffset = m_modelNumber.FieldOffset;
                // The width passed is one less than the data point's FieldWidth. A FieldWidth of 0
                // would give -1, which the UInt16 cast turns into 65535. The BTM strings in
                // Read_BamCellTemperatureModuleData pass the full width instead.
                fieldWidth = (UInt16)(m_modelNumber.FieldWidth - 1);
                info.ModelNumber = client.ReadString(reportId, (byte)blockOffset, MMX, fieldWidth, ref err);
                // The raw string is replaced by the result of Constants.TrimString. The other
                // three strings in this method get the same treatment.
                info.ModelNumber = BLayer.Misc.Constants.TrimString(info.ModelNumber);

                // read the serial number
                reportId = m_serialNumber.ReportID;
                blockOffset = m_serialNumber.FieldOffset;
                fieldWidth = (UInt16)(m_serialNumber.FieldWidth - 1);
                info.SerialNumber = client.ReadString(reportId, (byte)blockOffset, MMX, fieldWidth, ref err);
                info.SerialNumber = BLayer.Misc.Constants.TrimString(info.SerialNumber);

                // read the equipment tag number
                reportId = m_equipmentTagNumber.ReportID;
                blockOffset = m_equipmentTagNumber.FieldOffset;
                fieldWidth = (UInt16)(m_equipmentTagNumber.FieldWidth - 1);
                info.EquipmentTagNumber = client.ReadString(reportId, (byte)blockOffset, MMX, fieldWidth, ref err);
                info.EquipmentTagNumber = BLayer.Misc.Constants.TrimString(info.EquipmentTagNumber);

                // read the application firmware version
                reportId = m_applicationFirmwareVersion.ReportID;
                blockOffset = m_applicationFirmwareVersion.FieldOffset;
                fieldWidth = (UInt16)(m_applicationFirmwareVersion.FieldWidth - 1);
                info.ApplicationFirmwareVersion = client.ReadString(reportId, (byte)blockOffset, MMX, fieldWidth, ref err);
                info.ApplicationFirmwareVersion = BLayer.Misc.Constants.TrimString(info.ApplicationFirmwareVersion);

                return err;
            }
            public static V_ErrorCodes
                Read_BamConfiguration2(vClient client, UInt16 MMX, ref BAMData info)
            {
                // The first three string reads share err by ref. The two readCache calls below
                // then assign err directly, so the returned code is the one from the
                // monitor-control read.
                V_ErrorCodes err = (V_ErrorCodes)0x7FFF;

                if (null == info)
                {
                    info = new BAMData();
                }

                UInt16 reportId, blockOffset, fieldWidth;
                // read the boot load firmware version
                reportId = m_bootloaderFirmwareVersion.ReportID;
                blockOffset = m_bootloaderFirmwareVersion.FieldOffset;
                fieldWidth = (UInt16)(m_bootloaderFirmwareVersion.FieldWidth - 1);
                info.BootloaderFirmwareVersion = client.ReadString(reportId, (byte)blockOffset, MMX, fieldWidth, ref err);
                info.BootloaderFirmwareVersion = BLayer.Misc.Constants.TrimString(info.BootloaderFirmwareVersion);

                // read radio firmware version
                reportId = m_radioFirmwareVersion.ReportID;
                blockOffset = m_radioFirmwareVersion.FieldOffset;
                fieldWidth = (UInt16)(m_radioFirmwareVersion.FieldWidth - 1);
                info.RadioFirmwareVersion = client.ReadString(reportId, (byte)blockOffset, MMX, fieldWidth, ref err);
                info.RadioFirmwareVersion = BLayer.Misc.Constants.TrimString(info.RadioFirmwareVersion);

                // read the hardware revision
                reportId = m_hardwareRevision.ReportID;
                blockOffset = m_hardwareRevision.FieldOffset;
                fieldWidth = (UInt16)(m_hardwareRevision.FieldWidth - 1);
                info.HardwareRevision = client.ReadString(reportId, (byte)blockOffset, MMX, fieldWidth, ref err);
                info.HardwareRevision = BLayer.Misc.Constants.TrimString(info.HardwareRevision);

                // read the cell count monitored
                reportId = m_cellCountMonitored.ReportID;
                blockOffset = m_cellCountMonitored.FieldOffset;
                fieldWidth = 1;

                // This is a one-word buffer. The cell count is the first word at the data point's
                // offset for this MMX.
                UInt16[] i = new UInt16[fieldWidth];
                err = (V_ErrorCodes)client.readCache(i, reportId, (byte)blockOffset, MMX, fieldWidth);
                info.CellCountMonitored = i[0];

                // This debug trace prints the MMX and the raw cell count read from the cache.
                System.Diagnostics.Debug.WriteLine("Read_BamConfiguration2: MMX:" + MMX + " CellCountMonitored:" + i[0]);
                // read BAM monitors information
                reportId = m_monitorControl.ReportID;
                blockOffset = m_monitorControl.FieldOffset;
                fieldWidth = 1;

                i = new UInt16[fieldWidth];
                err = (V_ErrorCodes)client.readCache(i, reportId, (byte)blockOffset, MMX, fieldWidth);
                // The raw monitor-control word is loaded into a vHelper_Bam. Each of its four
                // monitor properties is then cast to EnumBamCfgAction, giving the inter-cell,
                // internal and inter-tier resistance monitors and the temperature monitor.
                FdmHelpers.vHelper_Bam bamMon = new FdmHelpers.vHelper_Bam();
                bamMon.RawData = i[0];

                info.BamInterCellResistanceMonitor = (BLayer.VOW.Entities.EnumBamCfgAction)bamMon.Monitor_BamInterCellResistanceMonitor;
                info.BamInternalResistanceMonitor = (BLayer.VOW.Entities.EnumBamCfgAction)bamMon.Monitor_BamInternalResistanceMonitor;
                info.BamInterTierResistanceMonitor = (BLayer.VOW.Entities.EnumBamCfgAction)bamMon.Monitor_BamInterTierResistanceMonitor;
                info.BamTemperatureMonitor = (BLayer.VOW.Entities.EnumBamCfgAction)bamMon.Monitor_BamTemperatureMonitorControl;

                return err;
            }
            /// <summary>
            /// added: CellTempMod bool,  read a whole bunch of sensor info
            /// </summary>
            public static V_ErrorCodes
            Read_BamCellTemperatureModuleData(   vClient client, UInt16 MMX, ref BAMData info)
            {
                // Any exception thrown inside the try makes this method return this same code
                // after a debug message. Fields already copied into info before the throw stay
                // set.
                V_ErrorCodes err = (V_ErrorCodes)0x7FFF;

                if (null == info)
                {
                    info = new BAMData();
                }

                try
                {
                    UInt16 reportId, blockOffset, fieldWidth;

                    reportId = m_CellTempMonPresent.ReportID;
                    blockOffset = m_CellTempMonPresent.FieldOffset;
                    // Unlike the other readers, this one sizes the buffer from FieldWidth. A width
                    // of 0 makes i[0] throw, which the catch turns into the error code above.
                    fieldWidth = (UInt16)m_CellTempMonPresent.FieldWidth;

                    UInt16[] i = new UInt16[fieldWidth];
                    err = (V_ErrorCodes)client.readCache(i, reportId, (byte)blockOffset, MMX, fieldWidth);
                    // Only a value of exactly 1 counts as present. Any other word, such as 0 or 2,
                    // sets CellTempMonPresent to false and skips every BTM read.
                    info.CellTempMonPresent = (i[0] == 1);

                    if (info.CellTempMonPresent)
                    {

                        reportId = m_BTMOperatingStatus.ReportID;
                        blockOffset = m_BTMOperatingStatus.FieldOffset;
                        fieldWidth = (UInt16)m_BTMOperatingStatus.FieldWidth;

                        i = new UInt16[fieldWidth];
                        // The return values of the readCache calls in this branch are not stored,
                        // so err here only changes through the ReadString calls that take it by
                        // ref.
                        client.readCache(i, reportId, (byte)blockOffset, MMX, fieldWidth);
                        info.BTMOperatingState = (EnumBamBTMOperatingState)i[0];

                        reportId = m_BTMSensorCode.ReportID;
                        blockOffset = m_BTMSensorCode.FieldOffset;
                        fieldWidth = (UInt16)m_BTMSensorCode.FieldWidth;

                        // The sensor code is read into the buffer allocated for the operating
                        // status, not into a new one.
                        client.readCache(i, reportId, (byte)blockOffset, MMX, fieldWidth);
                        // The raw code is turned into display text by GetUXCMSensorCode. A value
                        // outside its five cases becomes an empty string.
                        info.BTMSensorCode = GetUXCMSensorCode(i[0]);

                        reportId = m_BTMModelNumber.ReportID;
                        blockOffset = m_BTMModelNumber.FieldOffset;
                        fieldWidth = (UInt16)m_BTMModelNumber.FieldWidth;
                        // The BTM strings are read with the full FieldWidth and stored without
                        // TrimString, unlike the BAM strings in Read_BamConfiguration1 and 2.
                        info.BTMModelNumber = client.ReadString(reportId, (byte)blockOffset, MMX, fieldWidth, ref err);

                        reportId = m_BTMSerialNumber.ReportID;
                        blockOffset = m_BTMSerialNumber.FieldOffset;
                        fieldWidth = (UInt16)m_BTMSerialNumber.FieldWidth;
                        info.BTMSerialNumber = client.ReadString(reportId, (byte)blockOffset, MMX, fieldWidth, ref err);

                        reportId = m_BTMEquipmentTagNumber.ReportID;
                        blockOffset = m_BTMEquipmentTagNumber.FieldOffset;
                        fieldWidth = (UInt16)m_BTMEquipmentTagNumber.FieldWidth;
                        info.BTMEquipmentTagNumber = client.ReadString(reportId, (byte)blockOffset, MMX, fieldWidth, ref err);

                        reportId = m_BTMAppFirmwareVersion.ReportID;
                        blockOffset = m_BTMAppFirmwareVersion.FieldOffset;
                        fieldWidth = (UInt16)m_BTMAppFirmwareVersion.FieldWidth;
                        info.BTMAppFirmwareVersion = client.ReadString(reportId, (byte)blockOffset, MMX, fieldWidth, ref err);

                        reportId = m_BTMBootloaderFirmwareVersion.ReportID;
                        blockOffset = m_BTMBootloaderFirmwareVersion.FieldOffset;
                        fieldWidth = (UInt16)m_BTMBootloaderFirmwareVersion.FieldWidth;
                        info.BTMBootloaderFirmwareVersion = client.ReadString(reportId, (byte)blockOffset, MMX, fieldWidth, ref err);

                        reportId = m_BTMHardwareRevision.ReportID;
                        blockOffset = m_BTMHardwareRevision.FieldOffset;
                        fieldWidth = (UInt16)m_BTMHardwareRevision.FieldWidth;
                        info.BTMHardwareRevision = client.ReadString(reportId, (byte)blockOffset, MMX, fieldWidth, ref err);

                        reportId = m_BTMSensorCount.ReportID;
                        blockOffset = m_BTMSensorCount.FieldOffset;
                        fieldWidth = (UInt16)m_BTMSensorCount.FieldWidth;

                        i = new UInt16[fieldWidth];
                        client.readCache(i, reportId, (byte)blockOffset, MMX, fieldWidth);
                        // The width check means a zero-width data point gives a sensor count of 0
                        // without indexing the empty buffer.
                        info.BTMSensorCount = (fieldWidth > 0) ? (int)i[0] : 0;

                    }

                }
                catch (Exception exc)
                {
                    // Only one level of InnerException is unwrapped, and its message goes into the
                    // debug line.
                    if (null != exc.InnerException)
                        exc = exc.InnerException;

                    String str = "BX: Read_BamCellTemperatureModuleData threw exception" + exc.Message;
                    System.Diagnostics.Debug.WriteLine(str);

                    return (V_ErrorCodes)0x7FFF;
                }
                return err;
            }
            /// <summary>
            /// Maps a UXCM_SensorCodes value to a fixed label by comparing code with each enum
            /// member cast to UInt32.
            /// </summary>
            public static string GetUXCMSensorCode(UInt32 code)
            {
                switch (code)
                {
                    case (UInt32)UXCM_SensorCodes.SENSOR_ELEMENT_LIST_END:
                        return "End Of Element List";

                    case (UInt32)UXCM_SensorCodes.SENSOR_VALUE_NOT_SPECIFIED:
                        return "Value Not Specified";

                    case (UInt32)UXCM_SensorCodes.SENSOR_NO_MEASURED_VALUE:
                        return "No Measured Value";

                    case (UInt32)UXCM_SensorCodes.SENSOR_TIME_UNAVAILABLE:
                        return "Time Unavailable";

                    case (UInt32)UXCM_SensorCodes.SENSOR_ALL_NODES:
                        return "All Nodes";

                    // A code that matches no case is logged to the debug output and yields an
                    // empty string, which callers then store as the sensor code.
                    default:
                    {
                        String str = "BX: ERROR: GetUXCMSensorCode: Got invalid sensor code of " + code + ". Valid values are 1 to 5, inclusive.";
                        System.Diagnostics.Debug.WriteLine(str);
                        return "";
                    }
                }
            }
            public static V_ErrorCodes
              Read_BamProvisioningInformation(vClient client, UInt16 MMX, ref UInt16 n_assignedBatteryID, ref UInt16 n_assignedStringID)
            {
                // Both outputs are cleared before reading. err is overwritten by the second read,
                // so the returned code is the one from the string-ID read.
                V_ErrorCodes err;

                n_assignedStringID = n_assignedBatteryID = 0;

                UInt16 reportId, blockOffset, fieldWidth;

                //read assigned battery ID
                reportId = m_assignedBatteryID.ReportID;
                // The offset is cast to byte here and cast again in the readCache call. Either way
                // only its low 8 bits reach the cache.
                blockOffset = (byte)m_assignedBatteryID.FieldOffset;
                fieldWidth = 1;

                UInt16[] i = new UInt16[fieldWidth];
                err = (V_ErrorCodes)client.readCache(i, reportId, (byte)blockOffset, MMX, fieldWidth);
                // The battery ID is stored whatever the first readCache returned, since only the
                // later read decides the result.
                n_assignedBatteryID = i[0];

                //read assigned string ID
                reportId = m_assignedStringID.ReportID;
                blockOffset = (byte)m_assignedStringID.FieldOffset;
                fieldWidth = 1;

                i = new UInt16[fieldWidth];
                err = (V_ErrorCodes)client.readCache(i, reportId, (byte)blockOffset, MMX, fieldWidth);
                n_assignedStringID = i[0];

                return err;
            }
            /// <summary>
            /// new version of  read the specified BAM from the cache
            /// </summary>
            public static V_ErrorCodes Read_BamDevice(vClient client, UInt16 MMX,
                                                                        ref BAMData info)
            {
                // A null info is replaced with a new BAMData that the caller receives through the
                // ref parameter.
                if (null == info)
                {
                    info = new BAMData();
                }

                V_ErrorCodes err;
                UInt16 reportId, blockOffset, fieldWidth;

                reportId = m_BAM_NODE_ID.ReportID;
                blockOffset = (byte)m_BAM_NODE_ID.FieldOffset;
                fieldWidth = 1;

                UInt16[] i = new UInt16[fieldWidth];
                // The node ID read is the only one that is checked. If it fails, the method
                // returns at once and info keeps its earlier values for every field.
                err = (V_ErrorCodes)client.readCache(i, reportId, (byte)blockOffset, MMX, fieldWidth);
                if ((V_ErrorCodes)0 != err)
                    return err;

                info.BAM_NODE_ID = i[0];

                reportId = m_BAM_SEQ_ID.ReportID;
                blockOffset = (byte)m_BAM_SEQ_ID.FieldOffset;
                fieldWidth = 1;

                i = new UInt16[fieldWidth];
                // From here on each read overwrites err without checking it, so the method returns
                // the code from the operating-state read.
                err = (V_ErrorCodes)client.readCache(i, reportId, (byte)blockOffset, MMX, fieldWidth);

                info.SequenceNumber = i[0];

                reportId = m_SAM_NODE_ID.ReportID;
                blockOffset = (byte)m_SAM_NODE_ID.FieldOffset;
                fieldWidth = 1;

                i = new UInt16[fieldWidth];
                err = (V_ErrorCodes)client.readCache(i, reportId, (byte)blockOffset, MMX, fieldWidth);
                info.SAM_NODE_ID = i[0];

                reportId = m_bamResistanceTestResult.ReportID;
                blockOffset = (byte)m_bamResistanceTestResult.FieldOffset;
                fieldWidth = 1;

                i = new UInt16[fieldWidth];
                err = (V_ErrorCodes)client.readCache(i, reportId, (byte)blockOffset, MMX, fieldWidth);
                // The raw word is cast straight to the enum. C# allows any numeric value in that
                // cast, so an unexpected word ends up as an unnamed enum value.
                info.BamResistanceTestResults = (EnumBamResistanceTestResults)i[0];

                reportId = m_BAMoperatingState.ReportID;
                blockOffset = (byte)m_BAMoperatingState.FieldOffset;
                fieldWidth = 1;

                i = new UInt16[fieldWidth];
                err = (V_ErrorCodes)client.readCache(i, reportId, (byte)blockOffset, MMX, fieldWidth);
                info.BamOperatingState = (EnumBamOperatingState)i[0];

                return err;
            }
            /// <summary>
            /// new version of  read the specified BAM from the cache
            /// added: CellTempMod bool,  read a whole bunch of sensor info
            /// </summary>
            public static V_ErrorCodes
               Read_BamDeviceAndCfg(vClient client,
                                                     UInt16 MMX,
                                                     ref BAMData info)
            {
                // The device read acts as a gate. If it fails, its error is returned and none of
                // the configuration, temperature or provisioning reads run.
                V_ErrorCodes err = Read_BamDevice(client, MMX, ref info);
                if ((V_ErrorCodes)0 != err)
                    return err;

                //This reads:   modelNumber
                //              serialNumber
                //              equipmentTagNumber
                //              applicationFirmwareVersion
                err = Read_BamConfiguration1(client,
                                                        MMX, ref info);



                //This reads:   bootloaderFirmwareVersion
                //              radioFirmwareVersion
                //              hardwareRevision
                //              cellCountMonitored
                err = Read_BamConfiguration2(client,
                                                        MMX, ref info);



                // get Temp mod info
                err = Read_BamCellTemperatureModuleData(client, MMX, ref info);


                // The two IDs are read into locals and then copied onto info after the call.
                UInt16 ui1 = 0, ui2 = 0;
                //This reads:   assignedBatteryID
                //              assignedStringID
                err = Read_BamProvisioningInformation(client,
                                                        MMX, ref ui1, ref ui2);

                info.AssignedBatteryID = ui1;
                info.AssignedStringID = ui2;

                // err is reset to 0 here, so failures from the configuration, temperature and
                // provisioning reads do not reach the caller.
                err = (V_ErrorCodes)0x0;
                return err;
            }
        }
    }
}
