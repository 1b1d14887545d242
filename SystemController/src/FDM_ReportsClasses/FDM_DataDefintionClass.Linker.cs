using System;
using System.Diagnostics;
using PelnoRen;
using NordeTra.Schema;
using NordeTra.FdmHelpers;
using BLayer.Misc;
using BLayer.VOW.Entities;

namespace SystemController.FDM_ReportsClasses
{
    public partial class FDM_DataDefintionClass
    {
        //----------------------------------------------------------------------
        //  LINKER (the monitor itself)
        //----------------------------------------------------------------------
        /// <summary>
        /// The monitor's own reports: identity and firmware, setup (phone numbers, clock,
        /// configuration state), status, diagnostics, device control and the discovery reports.
        /// </summary>
        public class Linker_ConfigAndSetup
        {
            #region Data point infos
            private static CDataPointInfo m_Linker__val_lnk_heartbeat = new CDataPointInfo();
            private static CDataPointInfo m_Linker__st_lnk_operatingStatus = new CDataPointInfo();
            private static CDataPointInfo m_Linker__val_sys_tm_dateTime = new CDataPointInfo();
            private static CDataPointInfo m_Linker__val_lnk_pct_persistentStorageAvailable = new CDataPointInfo();

            public static CDataPointInfo m_LinkerConfiguration__str_lnk_serialNumber = new CDataPointInfo();
            public static CDataPointInfo m_LinkerConfiguration_006__str_lnk_bootloaderFirmwareVersion = new CDataPointInfo();
            private static CDataPointInfo m_LinkerConfiguration__str_lnk_applicationFirmwareVersion = new CDataPointInfo();
            private static CDataPointInfo m_LinkerConfiguration__str_lnk_equipmentTagNumber = new CDataPointInfo();
            private static CDataPointInfo m_LinkerConfiguration_007__str_lnk_radioFirmwareVersion = new CDataPointInfo();
            private static CDataPointInfo m_LinkerConfiguration_007__str_lnk_hardwareRevision = new CDataPointInfo();
            private static CDataPointInfo m_LinkerConfiguration_007__str_sys_modelNumber = new CDataPointInfo();
            private static CDataPointInfo m_LinkerCommission__st_lnk_commission = new CDataPointInfo();

            private static CDataPointInfo m_LinkerSetup__str_lnk_dialInPhoneNumber = new CDataPointInfo();
            private static CDataPointInfo m_LinkerSetup__str_lnk_dialOutPhoneNumber = new CDataPointInfo();
            private static CDataPointInfo m_LinkerSetup__st_lnk_configurationState = new CDataPointInfo();
            private static CDataPointInfo m_LinkerSetup__val_lnk_tm_setDateTime = new CDataPointInfo();

            public static CDataPointInfo m_DeviceStatusAndControl__val_dsc_pct_fileWriteProgress = new CDataPointInfo();
            public static CDataPointInfo m_DeviceStatusAndControl__val_dsc_pct_firmwareUpdateProgress = new CDataPointInfo();
            private static CDataPointInfo m_DeviceStatusAndControl__val_dsc_resetLinker = new CDataPointInfo();
            private static CDataPointInfo m_DeviceStatusAndControl__val_dsc_NODE_ID = new CDataPointInfo();
            private static CDataPointInfo m_DeviceStatusAndControl__st_dsc_operationMode = new CDataPointInfo();

            public static CDataPointInfo m_diagnosticsfrontPanelState = new CDataPointInfo();
            public static CDataPointInfo m_diagnosticsTestStatus = new CDataPointInfo();
            public static CDataPointInfo m_diagnosticsTestType = new CDataPointInfo();

            public static CDataPointInfo m_DiscoveryInformation__str_dis_customerName = new CDataPointInfo();
            public static CDataPointInfo m_BatteryDiscovery__val_dbat_batteryId = new CDataPointInfo();
            public static CDataPointInfo m_BatteryDiscovery__str_dbat_batteryName = new CDataPointInfo();
            public static CDataPointInfo m_BatteryStringDiscovery__val_dbs_batteryId = new CDataPointInfo();
            public static CDataPointInfo m_BatteryStringDiscovery__val_dbs_stringId = new CDataPointInfo();
            public static CDataPointInfo m_BatteryStringDiscovery__str_dbs_stringName = new CDataPointInfo();
            #endregion

            public static CDataPointInfo HeartBeat
            {
                get { return m_Linker__val_lnk_heartbeat; }
                set { m_Linker__val_lnk_heartbeat = value; }
            }

            public static CDataPointInfo OperatingStatus
            {
                get { return m_Linker__st_lnk_operatingStatus; }
                set { m_Linker__st_lnk_operatingStatus = value; }
            }

            public static CDataPointInfo SystemDateTime
            {
                get { return m_Linker__val_sys_tm_dateTime; }
                set { m_Linker__val_sys_tm_dateTime = value; }
            }

            public static CDataPointInfo DialInPhoneNumber
            {
                get { return m_LinkerSetup__str_lnk_dialInPhoneNumber; }
                set { m_LinkerSetup__str_lnk_dialInPhoneNumber = value; }
            }

            public static CDataPointInfo DialOutPhoneNumber
            {
                get { return m_LinkerSetup__str_lnk_dialOutPhoneNumber; }
                set { m_LinkerSetup__str_lnk_dialOutPhoneNumber = value; }
            }

            public static void Initialize(vClient client)
            {
                client.getDataPointInfo(CFDMGUIDs.m_Linker__val_lnk_heartbeat, m_Linker__val_lnk_heartbeat);
                client.getDataPointInfo(CFDMGUIDs.m_Linker__st_lnk_operatingStatus, m_Linker__st_lnk_operatingStatus);
                client.getDataPointInfo(CFDMGUIDs.m_Linker__val_sys_tm_dateTime, m_Linker__val_sys_tm_dateTime);
                client.getDataPointInfo(CFDMGUIDs.m_Linker__val_lnk_pct_persistentStorageAvailable, m_Linker__val_lnk_pct_persistentStorageAvailable);

                client.getDataPointInfo(CFDMGUIDs.m_LinkerConfiguration__str_lnk_serialNumber, m_LinkerConfiguration__str_lnk_serialNumber);
                client.getDataPointInfo(CFDMGUIDs.m_LinkerConfiguration__str_lnk_bootloaderFirmwareVersion, m_LinkerConfiguration_006__str_lnk_bootloaderFirmwareVersion);
                client.getDataPointInfo(CFDMGUIDs.m_LinkerConfiguration__str_lnk_applicationFirmwareVersion, m_LinkerConfiguration__str_lnk_applicationFirmwareVersion);
                client.getDataPointInfo(CFDMGUIDs.m_LinkerConfiguration__str_lnk_equipmentTagNumber, m_LinkerConfiguration__str_lnk_equipmentTagNumber);
                client.getDataPointInfo(CFDMGUIDs.m_LinkerConfiguration_007__str_lnk_radioFirmwareVersion, m_LinkerConfiguration_007__str_lnk_radioFirmwareVersion);
                client.getDataPointInfo(CFDMGUIDs.m_LinkerConfiguration_007__str_lnk_hardwareRevision, m_LinkerConfiguration_007__str_lnk_hardwareRevision);
                client.getDataPointInfo(CFDMGUIDs.m_LinkerConfiguration_007__str_sys_modelNumber, m_LinkerConfiguration_007__str_sys_modelNumber);
                client.getDataPointInfo(CFDMGUIDs.m_LinkerCommission__st_lnk_commission, m_LinkerCommission__st_lnk_commission);

                client.getDataPointInfo(CFDMGUIDs.m_LinkerSetup__str_lnk_dialInPhoneNumber, m_LinkerSetup__str_lnk_dialInPhoneNumber);
                client.getDataPointInfo(CFDMGUIDs.m_LinkerSetup__str_lnk_dialOutPhoneNumber, m_LinkerSetup__str_lnk_dialOutPhoneNumber);
                client.getDataPointInfo(CFDMGUIDs.m_LinkerSetup__st_lnk_configurationState, m_LinkerSetup__st_lnk_configurationState);
                client.getDataPointInfo(CFDMGUIDs.m_LinkerSetup__val_lnk_tm_setDateTime, m_LinkerSetup__val_lnk_tm_setDateTime);

                client.getDataPointInfo(CFDMGUIDs.m_DeviceStatusAndControl__val_dsc_pct_fileWriteProgress, m_DeviceStatusAndControl__val_dsc_pct_fileWriteProgress);
                client.getDataPointInfo(CFDMGUIDs.m_DeviceStatusAndControl__val_dsc_pct_firmwareUpdateProgress, m_DeviceStatusAndControl__val_dsc_pct_firmwareUpdateProgress);
                client.getDataPointInfo(CFDMGUIDs.m_DeviceStatusAndControl__val_dsc_resetLinker, m_DeviceStatusAndControl__val_dsc_resetLinker);
                client.getDataPointInfo(CFDMGUIDs.m_DeviceStatusAndControl__val_dsc_NODE_ID, m_DeviceStatusAndControl__val_dsc_NODE_ID);
                client.getDataPointInfo(CFDMGUIDs.m_DeviceStatusAndControl__st_dsc_operationMode, m_DeviceStatusAndControl__st_dsc_operationMode);

                client.getDataPointInfo(CFDMGUIDs.m_LinkerDiagnostics__val_dgn_frontPanelState, m_diagnosticsfrontPanelState);
                client.getDataPointInfo(CFDMGUIDs.m_LinkerDiagnostics__st_dgn_testStatus, m_diagnosticsTestStatus);
                client.getDataPointInfo(CFDMGUIDs.m_LinkerDiagnostics__st_dgn_testType, m_diagnosticsTestType);

                client.getDataPointInfo(CFDMGUIDs.m_DiscoveryInformation__str_dis_customerName, m_DiscoveryInformation__str_dis_customerName);
                client.getDataPointInfo(CFDMGUIDs.m_BatteryDiscovery__val_dbat_batteryId, m_BatteryDiscovery__val_dbat_batteryId);
                client.getDataPointInfo(CFDMGUIDs.m_BatteryDiscovery__str_dbat_batteryName, m_BatteryDiscovery__str_dbat_batteryName);
                client.getDataPointInfo(CFDMGUIDs.m_BatteryStringDiscovery__val_dbs_batteryId, m_BatteryStringDiscovery__val_dbs_batteryId);
                client.getDataPointInfo(CFDMGUIDs.m_BatteryStringDiscovery__val_dbs_stringId, m_BatteryStringDiscovery__val_dbs_stringId);
                client.getDataPointInfo(CFDMGUIDs.m_BatteryStringDiscovery__str_dbs_stringName, m_BatteryStringDiscovery__str_dbs_stringName);
            }

            #region Helpers
            private static ushort ReadWord(vClient client, CDataPointInfo dp, ref V_ErrorCodes err)
            {
                ushort[] data = new ushort[Math.Max((ushort)1, dp.FieldWidth)];
                err = client.readCache(data, dp.ReportID, (byte)dp.FieldOffset, 0, dp.FieldWidth);
                return data[0];
            }

            private static string ReadText(vClient client, CDataPointInfo dp, ref V_ErrorCodes err)
            {
                return Constants.TrimString(client.ReadString(dp.ReportID, (byte)dp.FieldOffset, 0, dp.FieldWidth, ref err));
            }

            /// <summary>
            /// Writes one word of the monitor (MMX 0) and refreshes its report in the cache.
            /// </summary>
            private static V_ErrorCodes WriteWords(vClient client, CDataPointInfo dp, params ushort[] values)
            {
                ushort[] data = new ushort[Math.Max(dp.FieldWidth, (ushort)values.Length)];
                Array.Copy(values, data, values.Length);
                V_ErrorCodes err = client.writeServer(dp.ReportID, (byte)dp.FieldOffset, data, (byte)dp.FieldWidth, 0, EnumSecLevel.enCommission);
                if (V_ErrorCodes.V_OK == err)
                    err = client.updateCache(dp.ReportID, EnumSecLevel.enCommission, 0, 0);
                return err;
            }
            #endregion

            /// <summary>
            /// Reads the monitor's identity and site identifier, firmware versions, setup and status
            /// into info. The network fields are left as they are; the caller takes them from the
            /// connection.
            /// Returns the code of the first read that fails, after reading what it can.
            /// </summary>
            public static V_ErrorCodes Read_LinkerDeviceAndCfg(vClient client, ref HardwareData info)
            {
                if (null == info)
                    info = new HardwareData();

                V_ErrorCodes err = V_ErrorCodes.V_OK;
                V_ErrorCodes first = V_ErrorCodes.V_OK;
                Action keep = () => { if (V_ErrorCodes.V_OK == first) first = err; };

                info.SerialNumber = ReadText(client, m_LinkerConfiguration__str_lnk_serialNumber, ref err); keep();
                info.AppFirmwareVersion = ReadText(client, m_LinkerConfiguration__str_lnk_applicationFirmwareVersion, ref err); keep();
                info.BootLoaderFirmwareVersion = ReadText(client, m_LinkerConfiguration_006__str_lnk_bootloaderFirmwareVersion, ref err); keep();
                info.EquipmentTagNumber = ReadText(client, m_LinkerConfiguration__str_lnk_equipmentTagNumber, ref err); keep();
                info.SiteIdentifier = ReadText(client, FDM_StartupWiz_EquipmentOwnerInfo.m_SiteInformation__str_sys_siteIdentifier, ref err); keep();
                info.AppRadioFirmwareVersion = ReadText(client, m_LinkerConfiguration_007__str_lnk_radioFirmwareVersion, ref err); keep();
                info.HardwareRevision = ReadText(client, m_LinkerConfiguration_007__str_lnk_hardwareRevision, ref err); keep();
                info.ModelNumber = ReadText(client, m_LinkerConfiguration_007__str_sys_modelNumber, ref err); keep();
                info.PhoneDialIn = ReadText(client, m_LinkerSetup__str_lnk_dialInPhoneNumber, ref err); keep();
                info.PhoneDialOut = ReadText(client, m_LinkerSetup__str_lnk_dialOutPhoneNumber, ref err); keep();

                info.LinkerConfigurationState = (EnumLinkerConfigurationState)ReadWord(client, m_LinkerSetup__st_lnk_configurationState, ref err); keep();
                info.commissionState = (EnumCommissionState)ReadWord(client, m_LinkerCommission__st_lnk_commission, ref err); keep();
                info.LinkerOperatingState = (EnumLinkerOperatingState)ReadWord(client, m_Linker__st_lnk_operatingStatus, ref err); keep();
                info.Heartbeat = ReadWord(client, m_Linker__val_lnk_heartbeat, ref err); keep();
                info.PersistentStorageAvailable = ReadWord(client, m_Linker__val_lnk_pct_persistentStorageAvailable, ref err); keep();

                DateTime linkerTime;
                err = ReadLinkerDateTime(client, out linkerTime); keep();
                if (V_ErrorCodes.V_OK == err)
                    info.LinkerDateTime = linkerTime;

                return first;
            }

            /// <summary>
            /// Writes the monitor's setup fields the program edits: the dial-in and dial-out phone
            /// numbers. The identity fields are read-only on the monitor.
            /// </summary>
            public static V_ErrorCodes Write_LinkerDeviceAndCfg(vClient client, HardwareData info)
            {
                CDataPointInfo dp = m_LinkerSetup__str_lnk_dialInPhoneNumber;
                V_ErrorCodes err = client.Send_String(Constants.TrimString(info.PhoneDialIn), dp.ReportID, dp.FieldOffset, 0, EnumSecLevel.Level3, dp.FieldWidth);
                if (V_ErrorCodes.V_OK == err)
                {
                    dp = m_LinkerSetup__str_lnk_dialOutPhoneNumber;
                    err = client.Send_String(Constants.TrimString(info.PhoneDialOut), dp.ReportID, dp.FieldOffset, 0, EnumSecLevel.Level3, dp.FieldWidth);
                }
                client.updateCache(dp.ReportID, EnumSecLevel.Level3, 0, 0);
                return err;
            }

            /// <summary>
            /// Writes the model and serial numbers held in info to the monitor (service login).
            /// </summary>
            public static V_ErrorCodes Write_LinkerModelAndSerialNumber(vClient client, HardwareData info)
            {
                CDataPointInfo dp = m_LinkerConfiguration_007__str_sys_modelNumber;
                V_ErrorCodes err = client.Send_String(Constants.TrimString(info.ModelNumber), dp.ReportID, dp.FieldOffset, 0, EnumSecLevel.Service, dp.FieldWidth);
                if (V_ErrorCodes.V_OK == err)
                {
                    dp = m_LinkerConfiguration__str_lnk_serialNumber;
                    err = client.Send_String(Constants.TrimString(info.SerialNumber), dp.ReportID, dp.FieldOffset, 0, EnumSecLevel.Service, dp.FieldWidth);
                }
                client.updateCache(dp.ReportID, EnumSecLevel.Service, 0, 0);
                return err;
            }

            /// <summary>
            /// Reads the monitor's clock (Unix seconds in two words, UTC).
            /// </summary>
            public static V_ErrorCodes ReadLinkerDateTime(vClient client, out DateTime linkerDateTime)
            {
                CDataPointInfo dp = m_Linker__val_sys_tm_dateTime;
                ushort[] data = new ushort[Math.Max((ushort)2, dp.FieldWidth)];
                V_ErrorCodes err = client.readCache(data, dp.ReportID, (byte)dp.FieldOffset, 0, 2);
                linkerDateTime = vUnixDateTime.ConvertFromUnixDateTime(data[0], data[1]);
                return err;
            }

            /// <summary>
            /// Sets the monitor's clock, to this PC's time when setFromPCTime is set, else to
            /// newTime.
            /// </summary>
            public static V_ErrorCodes WriteLinkerDateTime(vClient client, bool setFromPCTime, DateTime newTime)
            {
                DateTime t = setFromPCTime ? DateTime.Now : newTime;
                return WriteWords(client, m_LinkerSetup__val_lnk_tm_setDateTime, vUnixDateTime.ConvertToUnixDateTimeArray(t.ToUniversalTime()));
            }

            public static V_ErrorCodes Write_LinkerConfigState(vClient client, EnumLinkerConfigurationState state)
            {
                return WriteWords(client, m_LinkerSetup__st_lnk_configurationState, (ushort)state);
            }

            public static V_ErrorCodes LinkerInstallValidation_Write(vClient client, ushort installValidationState)
            {
                return WriteWords(client, m_LinkerCommission__st_lnk_commission, installValidationState);
            }

            /// <summary>
            /// Commands the monitor to restart.
            /// </summary>
            public static V_ErrorCodes ResetLinker(vClient client)
            {
                return WriteWords(client, m_DeviceStatusAndControl__val_dsc_resetLinker, 1);
            }

            public static bool ResetEntireCache(vClient client)
            {
                return FDM_CacheFunctions.ResetEntireCache(client);
            }

            /// <summary>
            /// Refreshes the default hardware node from the monitor's cached reports.
            /// </summary>
            public static V_ErrorCodes COV_ReadCache_LinkerDevice(vClient client)
            {
                HardwareBO hw = SystemControllerClass.Instance.VOW.FindDefaultHardware();
                if (null == hw)
                    return V_ErrorCodes.V_BAD_POINTER;
                HardwareData d = hw.Data;
                V_ErrorCodes err = Read_LinkerDeviceAndCfg(client, ref d);
                CovParsing.Read_LinkerEntity(client, 0, hw);
                return err;
            }

            /// <summary>
            /// Copies a local file to the monitor under serverFile. The monitor reports its
            /// progress through the file write progress COV.
            /// </summary>
            public static V_ErrorCodes SendFileToLinker(vClient client, string clientFile, string serverFile)
            {
                if (null == client)
                    return V_ErrorCodes.V_BAD_POINTER;

                Debug.WriteLine("SendFileToLinker: " + clientFile + " -> " + serverFile);
                V_ErrorCodes err = client.writeFile(clientFile, serverFile, EnumSecLevel.ADMIN, (10 * 1024 * 1024));
                Debug.WriteLine("SendFileToLinker: done with status " + err);
                return err;
            }

            /// <summary>
            /// Starts the firmware upgrade of the SAMs and BAMs from the files already sent to
            /// the monitor: of all SAMs (operation mode 1), all BAMs (2) or the one node given in
            /// AddressID (3). The upgrade then shows in the devices' operating states and in the
            /// firmware update progress COV.
            /// </summary>
            public static V_ErrorCodes DeviceUpgrade(vClient client, string AddressID, bool Update_All_SAM, bool Update_All_BAM)
            {
                ushort node = 0;
                ushort mode = 3;
                if (Update_All_SAM)
                    mode = 1;
                else if (Update_All_BAM)
                    mode = 2;
                else if (!ushort.TryParse(AddressID, out node))
                    return V_ErrorCodes.INVALID_PARAMETER;

                V_ErrorCodes err = WriteWords(client, m_DeviceStatusAndControl__val_dsc_NODE_ID, node);
                if (V_ErrorCodes.V_OK == err)
                    err = WriteWords(client, m_DeviceStatusAndControl__st_dsc_operationMode, mode);
                return err;
            }
        }

        /// <summary>
        /// Provisioning of the monitor: how many batteries and intertiers it holds, adding and
        /// removing batteries.
        /// </summary>
        public class Linker_Provisioning
        {
            private static CDataPointInfo m_BatteryMonitoringAndControl__val_bmc_numberOfBatteries = new CDataPointInfo();
            private static CDataPointInfo m_BatteryMonitoringAndControl__val_bmc_numberOfInterTiers = new CDataPointInfo();
            private static CDataPointInfo m_BatteryMonitoringAndControl__val_sys_totalActiveAlarms = new CDataPointInfo();
            private static CDataPointInfo m_ProvisioningOfMonitorAndControl__val_bmc_addBattery = new CDataPointInfo();
            private static CDataPointInfo m_ProvisioningOfMonitorAndControl__val_bmc_removeBattery = new CDataPointInfo();

            public static CDataPointInfo NumberOfBatteriesFieldInfo
            {
                get { return m_BatteryMonitoringAndControl__val_bmc_numberOfBatteries; }
                set { m_BatteryMonitoringAndControl__val_bmc_numberOfBatteries = value; }
            }

            public static void Initialize(vClient client)
            {
                client.getDataPointInfo(CFDMGUIDs.m_BatteryMonitoringAndControl__val_bmc_numberOfBatteries, m_BatteryMonitoringAndControl__val_bmc_numberOfBatteries);
                client.getDataPointInfo(CFDMGUIDs.m_BatteryMonitoringAndControl__val_bmc_numberOfInterTiers, m_BatteryMonitoringAndControl__val_bmc_numberOfInterTiers);
                client.getDataPointInfo(CFDMGUIDs.m_BatteryMonitoringAndControl__val_sys_totalActiveAlarms, m_BatteryMonitoringAndControl__val_sys_totalActiveAlarms);
                client.getDataPointInfo(CFDMGUIDs.m_ProvisioningOfMonitorAndControl__val_bmc_addBattery, m_ProvisioningOfMonitorAndControl__val_bmc_addBattery);
                client.getDataPointInfo(CFDMGUIDs.m_ProvisioningOfMonitorAndControl__val_bmc_removeBattery, m_ProvisioningOfMonitorAndControl__val_bmc_removeBattery);
            }

            private static V_ErrorCodes ReadWord(vClient client, CDataPointInfo dp, out ushort value)
            {
                ushort[] data = new ushort[Math.Max((ushort)1, dp.FieldWidth)];
                V_ErrorCodes err = client.readCache(data, dp.ReportID, (byte)dp.FieldOffset, 0, dp.FieldWidth);
                value = data[0];
                return err;
            }

            private static V_ErrorCodes WriteWord(vClient client, CDataPointInfo dp, ushort value)
            {
                ushort[] data = new ushort[dp.FieldWidth];
                data[0] = value;
                V_ErrorCodes err = client.writeServer(dp.ReportID, (byte)dp.FieldOffset, data, (byte)dp.FieldWidth, 0, EnumSecLevel.enCommission);
                if (V_ErrorCodes.V_OK == err)
                    err = client.updateCache(dp.ReportID, EnumSecLevel.enCommission, 0, 0);
                return err;
            }

            /// <summary>
            /// Reads the number of batteries and intertiers and the active alarm count of the
            /// monitor. Stops at the first failed read.
            /// </summary>
            public static V_ErrorCodes Read_MonitorProvisioning(vClient client, ref HardwareData info)
            {
                if (null == info)
                    info = new HardwareData();

                ushort value;
                V_ErrorCodes err = ReadWord(client, m_BatteryMonitoringAndControl__val_bmc_numberOfBatteries, out value);
                if (V_ErrorCodes.V_OK != err)
                    return err;
                info.NumberOfBatteries = value;
                err = ReadWord(client, m_BatteryMonitoringAndControl__val_bmc_numberOfInterTiers, out value);
                if (V_ErrorCodes.V_OK != err)
                    return err;
                info.NumberOfInterTiers = value;
                err = ReadWord(client, m_BatteryMonitoringAndControl__val_sys_totalActiveAlarms, out value);
                if (V_ErrorCodes.V_OK == err)
                    info.TotalActiveAlarms = value;
                return err;
            }

            /// <summary>
            /// Asks the monitor for a new battery (writes 1 to the add-battery word); the monitor
            /// answers in the same word with the new battery's MMX (Read_AddBattery).
            /// </summary>
            public static V_ErrorCodes Write_AddBattery(vClient client)
            {
                return WriteWord(client, m_ProvisioningOfMonitorAndControl__val_bmc_addBattery, 1);
            }

            public static V_ErrorCodes Read_AddBattery(vClient client, ref ushort mmx)
            {
                return ReadWord(client, m_ProvisioningOfMonitorAndControl__val_bmc_addBattery, out mmx);
            }

            /// <summary>
            /// Adds a battery and writes the given battery's name and rating to it.
            /// </summary>
            public static V_ErrorCodes WriteAddBattery(vClient client, BatteryBO battery)
            {
                ushort mmx = 0;
                V_ErrorCodes err = Write_AddBattery(client);
                if (V_ErrorCodes.V_OK == err)
                    err = Read_AddBattery(client, ref mmx);
                if (V_ErrorCodes.V_OK == err)
                {
                    battery.Data.MMX = mmx;
                    err = Battery.Write_Battery_Configuration(client, mmx, battery.Data);
                }
                return err;
            }

            /// <summary>
            /// Removes a battery: the value written to the remove-battery word selects it.
            /// </summary>
            public static V_ErrorCodes Write_DeleteBattery(vClient client, ushort battery)
            {
                return WriteWord(client, m_ProvisioningOfMonitorAndControl__val_bmc_removeBattery, battery);
            }
        }

        /// <summary>
        /// The data points of the monitor's protocol report.
        /// </summary>
        public class Linker_Protocol
        {
            private static CDataPointInfo m_Protocol__standardVersion = new CDataPointInfo();
            private static CDataPointInfo m_Protocol__stdCompliance = new CDataPointInfo();
            private static CDataPointInfo m_Protocol__errorCompliance = new CDataPointInfo();
            private static CDataPointInfo m_Protocol__serverClass = new CDataPointInfo();
            private static CDataPointInfo m_Protocol__serverTimeout = new CDataPointInfo();

            public static void Initialize(vClient client)
            {
                client.getDataPointInfo(CFDMGUIDs.m_Protocol__standardVersion, m_Protocol__standardVersion);
                client.getDataPointInfo(CFDMGUIDs.m_Protocol__stdCompliance, m_Protocol__stdCompliance);
                client.getDataPointInfo(CFDMGUIDs.m_Protocol__errorCompliance, m_Protocol__errorCompliance);
                client.getDataPointInfo(CFDMGUIDs.m_Protocol__serverClass, m_Protocol__serverClass);
                client.getDataPointInfo(CFDMGUIDs.m_Protocol__serverTimeout, m_Protocol__serverTimeout);
            }
        }
    }
}
