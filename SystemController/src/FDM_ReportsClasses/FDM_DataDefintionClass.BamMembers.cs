using System;
using System.Collections.Generic;
using System.Diagnostics;
using PelnoRen;
using BLayer.Misc;
using BLayer.VOW.Entities;

namespace SystemController.FDM_ReportsClasses
{
    public partial class FDM_DataDefintionClass
    {
        public partial class BAM
        {
            #region Data point infos
            /// <summary>
            /// Filled by Initialize. The readers above and the COV parsing use them by name.
            /// </summary>
            public static CDataPointInfo m_BAM_NODE_ID = new CDataPointInfo();
            public static CDataPointInfo m_BAM_SEQ_ID = new CDataPointInfo();
            public static CDataPointInfo m_SAM_NODE_ID = new CDataPointInfo();
            public static CDataPointInfo m_BAMoperatingState = new CDataPointInfo();
            public static CDataPointInfo m_bamResistanceTest = new CDataPointInfo();
            public static CDataPointInfo m_bamResistanceTestResult = new CDataPointInfo();

            public static CDataPointInfo m_CellTempMonPresent = new CDataPointInfo();
            public static CDataPointInfo m_BTMOperatingStatus = new CDataPointInfo();
            public static CDataPointInfo m_BTMSensorCode = new CDataPointInfo();
            public static CDataPointInfo m_BTMSensorCount = new CDataPointInfo();
            public static CDataPointInfo m_BTMModelNumber = new CDataPointInfo();
            public static CDataPointInfo m_BTMSerialNumber = new CDataPointInfo();
            public static CDataPointInfo m_BTMEquipmentTagNumber = new CDataPointInfo();
            public static CDataPointInfo m_BTMAppFirmwareVersion = new CDataPointInfo();
            public static CDataPointInfo m_BTMBootloaderFirmwareVersion = new CDataPointInfo();
            public static CDataPointInfo m_BTMHardwareRevision = new CDataPointInfo();

            public static CDataPointInfo m_modelNumber = new CDataPointInfo();
            public static CDataPointInfo m_serialNumber = new CDataPointInfo();
            public static CDataPointInfo m_equipmentTagNumber = new CDataPointInfo();
            public static CDataPointInfo m_applicationFirmwareVersion = new CDataPointInfo();
            public static CDataPointInfo m_bootloaderFirmwareVersion = new CDataPointInfo();
            public static CDataPointInfo m_radioFirmwareVersion = new CDataPointInfo();
            public static CDataPointInfo m_hardwareRevision = new CDataPointInfo();
            public static CDataPointInfo m_cellCountMonitored = new CDataPointInfo();
            public static CDataPointInfo m_monitorControl = new CDataPointInfo();
            public static CDataPointInfo m_BAMConfiguration__str_bam_applicationFirmwareVersion = new CDataPointInfo();

            public static CDataPointInfo m_assignedBatteryID = new CDataPointInfo();
            public static CDataPointInfo m_assignedStringID = new CDataPointInfo();

            public static CDataPointInfo m_BAMCommission__BAM_CommissionState = new CDataPointInfo();
            public static CDataPointInfo m_BAMCommission__BAM_CellCommissionState = new CDataPointInfo();
            public static CDataPointInfo m_BAMCommission__val_bam_cellNumberVoltageCommission = new CDataPointInfo();
            public static CDataPointInfo m_BAMCommission__val_bam_cellNumberTemperatureCommission = new CDataPointInfo();
            public static CDataPointInfo m_BAMCommission__val_bam_ep_cellVoltageAtCommission = new CDataPointInfo();
            public static CDataPointInfo m_BAMCommission__val_bam_tmp_cellTempAtCommission = new CDataPointInfo();
            #endregion

            /// <summary>
            /// Reads the commissioning record of the BAM at MMX: the packed commission and cell
            /// commission states, the commissioned cell numbers and the readings taken at
            /// commissioning. Stops at the first failed read and returns its code.
            /// </summary>
            public static V_ErrorCodes Read_BamCommission(vClient client, ushort MMX, ref BAMCommissionData info)
            {
                if (null == info)
                    info = new BAMCommissionData();

                ushort[] data;
                CDataPointInfo dp = m_BAMCommission__BAM_CommissionState;
                data = new ushort[dp.FieldWidth];
                V_ErrorCodes err = client.readCache(data, dp.ReportID, (byte)dp.FieldOffset, MMX, dp.FieldWidth);
                if (V_ErrorCodes.V_OK != err)
                    return err;
                NordeTra.FdmHelpers.vHelper_BAM_Commission state = new NordeTra.FdmHelpers.vHelper_BAM_Commission();
                state.RawData = data[0];
                info.commissionState = (EnumCommissionState)state.BamCommission;
                info.commissionTotalCellCount = (EnumCommissionState)state.TotalCellCountCommission;
                info.commissionCellsMonitored = (EnumCommissionState)state.CellsMonitoredCommission;

                dp = m_BAMCommission__BAM_CellCommissionState;
                data = new ushort[dp.FieldWidth];
                err = client.readCache(data, dp.ReportID, (byte)dp.FieldOffset, MMX, dp.FieldWidth);
                if (V_ErrorCodes.V_OK != err)
                    return err;
                NordeTra.FdmHelpers.vHelper_BAM_CellCommissionState cellState = new NordeTra.FdmHelpers.vHelper_BAM_CellCommissionState();
                cellState.RawData = data[0];
                info.commissionCellVoltage = (EnumCommissionState)cellState.VoltageCommission;
                info.commissionCellTemperature = (EnumCommissionState)cellState.TemperatureCommission;

                dp = m_BAMCommission__val_bam_cellNumberVoltageCommission;
                data = new ushort[dp.FieldWidth];
                err = client.readCache(data, dp.ReportID, (byte)dp.FieldOffset, MMX, dp.FieldWidth);
                if (V_ErrorCodes.V_OK != err)
                    return err;
                info.commissionCellNumberVoltage = data[0];

                dp = m_BAMCommission__val_bam_cellNumberTemperatureCommission;
                data = new ushort[dp.FieldWidth];
                err = client.readCache(data, dp.ReportID, (byte)dp.FieldOffset, MMX, dp.FieldWidth);
                if (V_ErrorCodes.V_OK != err)
                    return err;
                info.commissionCellNumberTemperature = data[0];

                // The cell voltage is a signed reading, like the live cell voltage.
                dp = m_BAMCommission__val_bam_ep_cellVoltageAtCommission;
                data = new ushort[dp.FieldWidth];
                err = client.readCache(data, dp.ReportID, (byte)dp.FieldOffset, MMX, dp.FieldWidth);
                if (V_ErrorCodes.V_OK != err)
                    return err;
                info.commissionReadingCellVoltage = (short)data[0] * SystemControllerClass.GetFloatNormalization(dp.Resolution);

                dp = m_BAMCommission__val_bam_tmp_cellTempAtCommission;
                data = new ushort[dp.FieldWidth];
                err = client.readCache(data, dp.ReportID, (byte)dp.FieldOffset, MMX, dp.FieldWidth);
                if (V_ErrorCodes.V_OK != err)
                    return err;
                info.commissionReadingCellTemperature_Hw = data[0] * SystemControllerClass.GetFloatNormalization(dp.Resolution);

                return err;
            }

            /// <summary>
            /// Writes the commissioning data (and optionally the tag number) to the BAM at MMX,
            /// in the same steps as SAM.Write_SamCommission. The first failing write ends the
            /// sequence and its code is returned.
            /// </summary>
            public static V_ErrorCodes Write_BamCommission(vClient client, ushort MMX, BLayer.HW.HardwareStartupConfig.BAMCommission_WriteReq req)
            {
                V_ErrorCodes ret = V_ErrorCodes.SUCCESS;
                CDataPointInfo dp;
                ushort[] datavec;

                if (req.UpdateTagID)
                {
                    dp = m_equipmentTagNumber;
                    ret = client.Send_String(req.TagID, dp.ReportID, dp.FieldOffset, MMX, EnumSecLevel.SUPERVISOR, dp.FieldWidth);
                    if (ret != V_ErrorCodes.SUCCESS)
                        return ret;
                }

                BAMCommissionData cd = req.CommissionData;
                ushort[] values = new ushort[]
                {
                    cd.commissionCellNumberVoltage,
                    cd.commissionCellNumberTemperature,
                    (ushort)(short)Math.Round(cd.commissionReadingCellVoltage * SystemControllerClass.SetFloatNormalization(m_BAMCommission__val_bam_ep_cellVoltageAtCommission.Resolution)),
                    (ushort)Math.Round(cd.commissionReadingCellTemperature_Hw * SystemControllerClass.SetFloatNormalization(m_BAMCommission__val_bam_tmp_cellTempAtCommission.Resolution)),
                };
                CDataPointInfo[] fields = new CDataPointInfo[]
                {
                    m_BAMCommission__val_bam_cellNumberVoltageCommission,
                    m_BAMCommission__val_bam_cellNumberTemperatureCommission,
                    m_BAMCommission__val_bam_ep_cellVoltageAtCommission,
                    m_BAMCommission__val_bam_tmp_cellTempAtCommission,
                };
                for (int i = 0; i < fields.Length; i++)
                {
                    dp = fields[i];
                    datavec = new ushort[dp.FieldWidth];
                    datavec[0] = values[i];
                    ret = client.writeServer(dp.ReportID, (byte)dp.FieldOffset, datavec, (byte)dp.FieldWidth, MMX, EnumSecLevel.SUPERVISOR);
                    if (ret != V_ErrorCodes.SUCCESS)
                        return ret;
                }

                // The states are packed into one word each through the helpers.
                NordeTra.FdmHelpers.vHelper_BAM_CellCommissionState cellState = new NordeTra.FdmHelpers.vHelper_BAM_CellCommissionState();
                cellState.VoltageCommission = (ushort)cd.commissionCellVoltage;
                cellState.TemperatureCommission = (ushort)cd.commissionCellTemperature;
                dp = m_BAMCommission__BAM_CellCommissionState;
                datavec = new ushort[] { cellState.RawData };
                ret = client.writeServer(dp.ReportID, (byte)dp.FieldOffset, datavec, 1, MMX, EnumSecLevel.SUPERVISOR);
                if (ret != V_ErrorCodes.SUCCESS)
                    return ret;

                NordeTra.FdmHelpers.vHelper_BAM_Commission state = new NordeTra.FdmHelpers.vHelper_BAM_Commission();
                state.BamCommission = (ushort)cd.commissionState;
                state.TotalCellCountCommission = (ushort)cd.commissionTotalCellCount;
                state.CellsMonitoredCommission = (ushort)cd.commissionCellsMonitored;
                dp = m_BAMCommission__BAM_CommissionState;
                datavec = new ushort[] { state.RawData };
                ret = client.writeServer(dp.ReportID, (byte)dp.FieldOffset, datavec, 1, MMX, EnumSecLevel.SUPERVISOR);
                if (ret != V_ErrorCodes.SUCCESS)
                    return ret;

                ret = client.updateCache(m_equipmentTagNumber.ReportID, EnumSecLevel.SUPERVISOR, MMX, MMX);
                if (ret == V_ErrorCodes.SUCCESS)
                    ret = client.updateCache(m_BAMCommission__BAM_CommissionState.ReportID, EnumSecLevel.SUPERVISOR, MMX, MMX);
                return ret;
            }

            /// <summary>
            /// Starts or stops the resistance test of the BAM at MMX through its test control
            /// word; the result word is then reported by COV.
            /// </summary>
            public static V_ErrorCodes Write_BamResistanceTest(vClient client, ushort MMX, EnumBamResistanceTest action)
            {
                CDataPointInfo dp = m_bamResistanceTest;
                ushort[] data = new ushort[dp.FieldWidth];
                data[0] = (ushort)action;
                V_ErrorCodes err = client.writeServer(dp.ReportID, (byte)dp.FieldOffset, data, (byte)dp.FieldWidth, MMX, EnumSecLevel.eTech);
                if (V_ErrorCodes.V_OK == err)
                    err = client.updateCache(dp.ReportID, EnumSecLevel.eTech, MMX, MMX);
                return err;
            }

            /// <summary>
            /// Refreshes the cached firmware version report after an upgrade: of every BAM, or of
            /// the one whose node ID is given in AddressID.
            /// </summary>
            public static V_ErrorCodes UpdateBAMCacheFWVer(vClient client, string AddressID, bool AllSAMBAMS)
            {
                ushort reportID = m_BAMConfiguration__str_bam_applicationFirmwareVersion.ReportID;
                if (AllSAMBAMS)
                    return client.updateCache(reportID, EnumSecLevel.enCommission, (ushort)(Constants.MaxBamsInSystem - 1), (ushort)0);

                BAMBO bam = SystemControllerClass.Instance.VOW.FindBAMByNodeID(ushort.Parse(AddressID));
                if (null == bam)
                    return V_ErrorCodes.W_SAM_DATA_NOT_AVAILABLE;
                return client.updateCache(reportID, EnumSecLevel.enCommission, bam.Data.MMX, bam.Data.MMX);
            }

            /// <summary>
            /// Asks the monitor to configure every BAM in the model again, one manage-device
            /// command per BAM node. Stops at the first refused command.
            /// </summary>
            public static V_ErrorCodes ReconfigureALLBAMS(vClient client)
            {
                V_ErrorCodes err = V_ErrorCodes.V_OK;
                List<BAMBO> bams = SystemControllerClass.Instance.VOW.FindAllBAMs(true);
                foreach (BAMBO bam in bams)
                {
                    err = Linker_DeviceStatusAndControl.Write_ManageDevices(client, bam.Data.BAM_NODE_ID, EnumManageDevice.ConfigureDevice);
                    Debug.WriteLine("ReconfigureALLBAMS: node " + bam.Data.BAM_NODE_ID + " " + err);
                    if (V_ErrorCodes.V_OK != err)
                        break;
                }
                return err;
            }
        }
    }
}
