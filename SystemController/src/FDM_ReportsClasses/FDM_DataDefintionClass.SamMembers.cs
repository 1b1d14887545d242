using System;
using PelnoRen;
using NordeTra.Schema;
using BLayer.Misc;
using BLayer.VOW.Entities;
using HardwareStartupConfig = BLayer.HW.HardwareStartupConfig;

namespace SystemController.FDM_ReportsClasses
{
    public partial class FDM_DataDefintionClass
    {
        public partial class SAM
        {
            /// <summary>
            /// Binds each static data-point descriptor to its GUID. The SAM unit ID and the SAM
            /// resistance test have no field in the schema and keep their defaults.
            /// </summary>
            public static void Initialize(vClient client)
            {
                client.getDataPointInfo(CFDMGUIDs.m_SAM__val_sam_SAM_NODE_ID, m_SAM__val_sam_SAM_NODE_ID);
                client.getDataPointInfo(CFDMGUIDs.m_SAM__val_sam_SAM_SEQ_ID, m_SAM__val_sam_SAM_SEQ_ID);
                client.getDataPointInfo(CFDMGUIDs.m_SAM__st_sam_operatingStatus, m_SAMoperatingState);

                client.getDataPointInfo(CFDMGUIDs.m_SAMConfiguration__str_sam_modelNumber, m_SAMConfiguration__str_sam_modelNumber);
                client.getDataPointInfo(CFDMGUIDs.m_SAMConfiguration__str_sam_serialNumber, m_SAMConfiguration__str_sam_serialNumber);
                client.getDataPointInfo(CFDMGUIDs.m_SAMConfiguration__str_sam_equipmentTagNumber, m_SAMConfiguration__str_sam_equipmentTagNumber);
                client.getDataPointInfo(CFDMGUIDs.m_SAMConfiguration__str_sam_applicationFirmwareVersion, m_SAMConfiguration__str_sam_applicationFirmwareVersion);
                client.getDataPointInfo(CFDMGUIDs.m_SAMConfiguration_010__str_sam_bootloaderFirmwareVersion, m_SAMConfiguration_008__str_sam_bootloaderFirmwareVersion);
                client.getDataPointInfo(CFDMGUIDs.m_SAMConfiguration_010__str_sam_radioFirmwareVersion, m_SAMConfiguration_008__str_sam_radioFirmwareVersion);
                client.getDataPointInfo(CFDMGUIDs.m_SAMConfiguration_010__str_sam_hardwareRevision, m_SAMConfiguration_008__str_sam_hardwareRevision);
                client.getDataPointInfo(CFDMGUIDs.m_SAMConfiguration_010__val_sam_ambientTemperatureCount, m_SAMConfiguration_009__val_sam_ambientTemperatureCount);
                client.getDataPointInfo(CFDMGUIDs.m_SAMConfiguration_010__val_sam_deviceConfigurationType, m_SAMSetup__val_sam_deviceConfigurationType);

                client.getDataPointInfo(CFDMGUIDs.m_SAMSetup__SAM_MonitorControl, m_SAMSetup__SAM_MonitorControl);
                client.getDataPointInfo(CFDMGUIDs.m_SAMSetup__val_sam_deviceType, m_SAMSetup__val_sam_deviceType);
                client.getDataPointInfo(CFDMGUIDs.m_SAMSetup__st_sam_chargerFrequency, m_SAMSetup__st_sam_chargerFrequency);

                client.getDataPointInfo(CFDMGUIDs.m_SAMProvisioning__val_sam_assignedBatteryID, m_SAMProvisioning__val_sam_assignedBatteryID);
                client.getDataPointInfo(CFDMGUIDs.m_SAMProvisioning__val_sam_assignedStringID, m_SAMProvisioning__val_sam_assignedStringID);

                client.getDataPointInfo(CFDMGUIDs.m_SAMCommission__SAM_CommissionState, m_SAMCommission__SAM_CommissionState);
                client.getDataPointInfo(CFDMGUIDs.m_SAMCommission__val_sam_ec_stringCurrentAtCommission, m_SAMCommission__val_sam_ec_stringCurrentAtCommission);
                client.getDataPointInfo(CFDMGUIDs.m_SAMCommission__val_sam_ec_rippleCurrentAtCommission, m_SAMCommission__val_sam_ec_rippleCurrentAtCommission);
                client.getDataPointInfo(CFDMGUIDs.m_SAMCommission__val_sam_floatCurrentAtCommission, m_SAMCommission__val_sam_floatCurrentAtCommission);
                client.getDataPointInfo(CFDMGUIDs.m_SAMCommission__val_sam_tmp_ambientTempOneAtCommission, m_SAMCommission__val_sam_tmp_ambientTempOneAtCommission);
                client.getDataPointInfo(CFDMGUIDs.m_SAMCommission__val_sam_tmp_ambientTempTwoAtCommission, m_SAMCommission__val_sam_tmp_ambientTempTwoAtCommission);
            }

            /// <summary>
            /// One word of the SAM at MMX; the read status comes back through err.
            /// </summary>
            private static ushort ReadWord(vClient client, CDataPointInfo dp, ushort MMX, ref V_ErrorCodes err)
            {
                ushort[] data = new ushort[Math.Max((ushort)1, dp.FieldWidth)];
                err = client.readCache(data, dp.ReportID, (byte)dp.FieldOffset, MMX, dp.FieldWidth);
                return data[0];
            }

            private static string ReadText(vClient client, CDataPointInfo dp, ushort MMX, ref V_ErrorCodes err)
            {
                return Constants.TrimString(client.ReadString(dp.ReportID, (byte)dp.FieldOffset, MMX, (ushort)(dp.FieldWidth - 1), ref err));
            }

            /// <summary>
            /// Reads the SAM at MMX: identity, configuration, setup, provisioning and operating
            /// state. Only the node ID read can fail the call, as in BAM.Read_BamDeviceAndCfg; a
            /// slot with no SAM fails there and info keeps only what it had.
            /// </summary>
            public static V_ErrorCodes Read_SamDeviceAndCfg(vClient client, ushort MMX, ref SAMData info)
            {
                if (null == info)
                    info = new SAMData();

                V_ErrorCodes err = V_ErrorCodes.V_OK;
                ushort nodeID = ReadWord(client, m_SAM__val_sam_SAM_NODE_ID, MMX, ref err);
                if (V_ErrorCodes.V_OK != err)
                    return err;
                info.SAM_NODE_ID = nodeID;
                info.SequenceNumber = ReadWord(client, m_SAM__val_sam_SAM_SEQ_ID, MMX, ref err);

                info.ModelNumber = ReadText(client, m_SAMConfiguration__str_sam_modelNumber, MMX, ref err);
                info.SerialNumber = ReadText(client, m_SAMConfiguration__str_sam_serialNumber, MMX, ref err);
                info.EquipmentTagNumber = ReadText(client, m_SAMConfiguration__str_sam_equipmentTagNumber, MMX, ref err);
                info.ApplicationFirmwareVersion = ReadText(client, m_SAMConfiguration__str_sam_applicationFirmwareVersion, MMX, ref err);
                info.BootloaderFirmwareVersion = ReadText(client, m_SAMConfiguration_008__str_sam_bootloaderFirmwareVersion, MMX, ref err);
                info.RadioFirmwareVersion = ReadText(client, m_SAMConfiguration_008__str_sam_radioFirmwareVersion, MMX, ref err);
                info.HardwareRevision = ReadText(client, m_SAMConfiguration_008__str_sam_hardwareRevision, MMX, ref err);
                info.AmbientTemperatureCount = ReadWord(client, m_SAMConfiguration_009__val_sam_ambientTemperatureCount, MMX, ref err);

                info.SAMDeviceType = (EnumSamDeviceType)ReadWord(client, m_SAMSetup__val_sam_deviceType, MMX, ref err);
                info.DeviceConfigurationType = ReadWord(client, m_SAMSetup__val_sam_deviceConfigurationType, MMX, ref err);
                info.RippleFrequencyIndex = ReadWord(client, m_SAMSetup__st_sam_chargerFrequency, MMX, ref err);

                // The monitor control word is decoded bit-wise by the helper.
                NordeTra.FdmHelpers.vHelper_SAM_MonitorControl monitors = new NordeTra.FdmHelpers.vHelper_SAM_MonitorControl();
                monitors.RawData = ReadWord(client, m_SAMSetup__SAM_MonitorControl, MMX, ref err);
                info.Monitor_StringCurrentControlMonitor = (EnumSamCfgAction)monitors.Monitor_StringCurrentMonitorControl;
                info.Monitor_RippleCurrentControlMonitor = (EnumSamCfgAction)monitors.Monitor_RippleCurrentMonitor;
                info.Monitor_FloatCurrentControlMonitor = (EnumSamCfgAction)monitors.Monitor_FloatCurrentMonitor;

                info.AssignedBatteryID = ReadWord(client, m_SAMProvisioning__val_sam_assignedBatteryID, MMX, ref err);
                info.AssignedStringID = ReadWord(client, m_SAMProvisioning__val_sam_assignedStringID, MMX, ref err);
                info.SamOperatingState = (EnumSamOperatingState)ReadWord(client, m_SAMoperatingState, MMX, ref err);

                return V_ErrorCodes.V_OK;
            }

            /// <summary>
            /// Reads the commissioning record of the SAM at MMX, the counterpart of
            /// Write_SamCommission. Stops at the first failed read and returns its code.
            /// </summary>
            public static V_ErrorCodes Read_SamCommission(vClient client, ushort MMX, ref SAMCommissionData info)
            {
                if (null == info)
                    info = new SAMCommissionData();

                V_ErrorCodes err = V_ErrorCodes.V_OK;
                NordeTra.FdmHelpers.vHelper_SAM_Commission aux = new NordeTra.FdmHelpers.vHelper_SAM_Commission();
                aux.RawData = ReadWord(client, m_SAMCommission__SAM_CommissionState, MMX, ref err);
                if (V_ErrorCodes.V_OK != err)
                    return err;
                info.commissionState = (EnumCommissionState)aux.SamCommission;
                info.commissionStringCurrent = (EnumCommissionState)aux.StringCurrentCommission;
                info.commissionRippleCurrent = (EnumCommissionState)aux.RippleCurrentCommission;
                info.commissionFloatCurrent = (EnumCommissionState)aux.FloatCurrentCommission;
                info.commissionAmbientTemp1 = (EnumCommissionState)aux.AmbientTemperature1Commission;
                info.commissionAmbientTemp2 = (EnumCommissionState)aux.AmbientTemperature2Commission;

                CDataPointInfo dp = m_SAMCommission__val_sam_ec_rippleCurrentAtCommission;
                info.commissionReadingRippleCurrent = ReadWord(client, dp, MMX, ref err) * SystemControllerClass.GetFloatNormalization(dp.Resolution);
                if (V_ErrorCodes.V_OK != err)
                    return err;
                // The string current is a signed reading.
                dp = m_SAMCommission__val_sam_ec_stringCurrentAtCommission;
                info.commissionReadingStringCurrent = (short)ReadWord(client, dp, MMX, ref err) * SystemControllerClass.GetFloatNormalization(dp.Resolution);
                if (V_ErrorCodes.V_OK != err)
                    return err;
                dp = m_SAMCommission__val_sam_floatCurrentAtCommission;
                info.commissionReadingFloatCurrent = ReadWord(client, dp, MMX, ref err) * SystemControllerClass.GetFloatNormalization(dp.Resolution);
                if (V_ErrorCodes.V_OK != err)
                    return err;
                dp = m_SAMCommission__val_sam_tmp_ambientTempOneAtCommission;
                info.commissionReadingAmbientTemp1_Hw = ReadWord(client, dp, MMX, ref err) * SystemControllerClass.GetFloatNormalization(dp.Resolution);
                if (V_ErrorCodes.V_OK != err)
                    return err;
                dp = m_SAMCommission__val_sam_tmp_ambientTempTwoAtCommission;
                info.commissionReadingAmbientTemp2_Hw = ReadWord(client, dp, MMX, ref err) * SystemControllerClass.GetFloatNormalization(dp.Resolution);
                return err;
            }

            /// <summary>
            /// Reads the charger (ripple) frequency index of the SAM at MMX.
            /// </summary>
            public static V_ErrorCodes Read_SamDeviceChargerFrequency(vClient client, ushort MMX, out ushort frequencyIndex)
            {
                V_ErrorCodes err = V_ErrorCodes.V_OK;
                frequencyIndex = ReadWord(client, m_SAMSetup__st_sam_chargerFrequency, MMX, ref err);
                return err;
            }

            /// <summary>
            /// Writes one word of the SAM at MMX and refreshes its report in the cache.
            /// </summary>
            private static V_ErrorCodes WriteWord(vClient client, CDataPointInfo dp, ushort MMX, ushort value)
            {
                ushort[] data = new ushort[dp.FieldWidth];
                data[0] = value;
                V_ErrorCodes err = client.writeServer(dp.ReportID, (byte)dp.FieldOffset, data, (byte)dp.FieldWidth, MMX, EnumSecLevel.SUPERVISOR);
                if (V_ErrorCodes.V_OK == err)
                    err = client.updateCache(dp.ReportID, EnumSecLevel.SUPERVISOR, MMX, MMX);
                return err;
            }

            public static V_ErrorCodes Write_SAMFrequency(vClient client, ushort MMX, HardwareStartupConfig.ChangeSAMFrequencyReq req)
            {
                return WriteWord(client, m_SAMSetup__st_sam_chargerFrequency, MMX, req.FrequencyIndex);
            }

            public static V_ErrorCodes Write_SAMConfiguration(vClient client, ushort MMX, HardwareStartupConfig.ChangeSAMConfigurationReq req)
            {
                return WriteWord(client, m_SAMSetup__val_sam_deviceConfigurationType, MMX, req.ConfigNumber);
            }

            /// <summary>
            /// Refreshes the cached firmware version report after an upgrade: of every SAM, or of
            /// the one whose node ID is given in AddressID.
            /// </summary>
            public static V_ErrorCodes UpdateSAMCacheFWVer(vClient client, string AddressID, bool AllSAMBAMS)
            {
                ushort reportID = m_SAMConfiguration__str_sam_applicationFirmwareVersion.ReportID;
                if (AllSAMBAMS)
                    return client.updateCache(reportID, EnumSecLevel.enCommission, (ushort)(Constants.MaxStringsInSystem - 1), (ushort)0);

                SAMBO sam = SystemControllerClass.Instance.VOW.FindSAMByNodeID(ushort.Parse(AddressID));
                if (null == sam)
                    return V_ErrorCodes.W_SAM_DATA_NOT_AVAILABLE;
                return client.updateCache(reportID, EnumSecLevel.enCommission, sam.Data.MMX, sam.Data.MMX);
            }
        }
    }
}
