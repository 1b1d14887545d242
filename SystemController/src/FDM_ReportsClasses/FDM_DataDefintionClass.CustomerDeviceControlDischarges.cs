/*
 * Moves customer records, device-management commands and per-string discharge settings between the
 * program and a PelnoRen.vClient, finding each value through a CDataPointInfo record that gives
 * its report ID, field offset, width and, for numbers, resolution. Customer writes send strings
 * one field at a time, stop at the first error and then refresh that report's cache. Customer
 * deletion writes a command word, resets the linker configuration state and only then clears the
 * whole client cache. Linker_DeviceStatusAndControl fills its records by GUID in Initialize, which
 * Write_ManageDevices calls on first use; Discharges.Initialize fills the discharge records but
 * Read_DischargeConfiguration does not call it. Discharge settings are read from the client cache,
 * not the server, and decoded from bit-field words and scaled integers into a StringDischargeData.
 */
using System;

namespace SystemController.FDM_ReportsClasses
{
    public partial class FDM_DataDefintionClass
    {

        public partial class Customer
        {
            #region Private Members VDI and Reports
            /// <summary>
            /// Each record starts as a new empty CDataPointInfo, and here only its ReportID,
            /// FieldOffset and FieldWidth are read. The writers take the report ID from one record
            /// of a group and reuse it for every field in that group, so the 000 fields are all
            /// written into one report and the 001 fields into another.
            /// </summary>
            private static PelnoRen.CDataPointInfo m_Customer__str_sys_cstName = new PelnoRen.CDataPointInfo();
            private static PelnoRen.CDataPointInfo m_Customer__str_sys_cstStreetAddress = new PelnoRen.CDataPointInfo();
            private static PelnoRen.CDataPointInfo m_Customer__str_sys_cstCity = new PelnoRen.CDataPointInfo();
            private static PelnoRen.CDataPointInfo m_Customer_000__str_sys_cstState = new PelnoRen.CDataPointInfo();
            private static PelnoRen.CDataPointInfo m_Customer_000__str_sys_cstZipCode = new PelnoRen.CDataPointInfo();
            private static PelnoRen.CDataPointInfo m_Customer_000__str_sys_cstContactPerson = new PelnoRen.CDataPointInfo();
            private static PelnoRen.CDataPointInfo m_Customer_000__str_sys_cstPhoneNumber = new PelnoRen.CDataPointInfo();
            private static PelnoRen.CDataPointInfo m_Customer_000__str_sys_cstPhoneExtension = new PelnoRen.CDataPointInfo();
            private static PelnoRen.CDataPointInfo m_Customer_001__str_sys_cstCellPhoneNumber = new PelnoRen.CDataPointInfo();
            private static PelnoRen.CDataPointInfo m_Customer_001__str_sys_cstFaxNumber = new PelnoRen.CDataPointInfo();
            private static PelnoRen.CDataPointInfo m_Customer_001__str_sys_cstEMailAddress = new PelnoRen.CDataPointInfo();
            /// <summary>
            /// Its FieldWidth sets the length of the command buffer that DeleteCustomer sends, and
            /// its offset is where that buffer starts.
            /// </summary>
            private static PelnoRen.CDataPointInfo m_Customer_001__val_cus_deleteCustomer = new PelnoRen.CDataPointInfo();
            #endregion

            #region Private Function Declarations
            /// <summary>
            /// Sends contact person, phone extension, phone number, state and zip code, in that
            /// order, into the report that holds the contact person field. It returns the first
            /// error, or No_Errors when all five sends succeed. The cache refresh at the end runs
            /// whether or not a send failed.
            /// </summary>
            private static PelnoRen.V_ErrorCodes Write_CustomerInfo2(PelnoRen.vClient client, BLayer.VOW.Entities.CustomerData info)
            {
                TrimCustomerStrings(ref info);
                PelnoRen.V_ErrorCodes err;

                // Only the contact person's report ID is read; the four later sends change just
                // the offset and width, so all five strings go to this one report.
                ushort u16_ReportID = m_Customer_000__str_sys_cstContactPerson.ReportID;
                ushort u8_FieldOffset = m_Customer_000__str_sys_cstContactPerson.FieldOffset;
                ushort u8_FieldWidth = m_Customer_000__str_sys_cstContactPerson.FieldWidth;

                u8_FieldWidth = m_Customer_000__str_sys_cstContactPerson.FieldWidth;
                // The offset is narrowed to a byte, so only values below 256 land where the record
                // says; an offset of 260 would become 4.
                err = client.Send_String(info.ContactPerson, u16_ReportID, (byte)u8_FieldOffset, 0, PelnoRen.EnumSecLevel.Level3, u8_FieldWidth);
                // Each later send is guarded by the previous result, so after a failure no further
                // field is written and err keeps the failing code.
                if (PelnoRen.V_ErrorCodes.No_Errors == err)
                {

                    u8_FieldOffset = m_Customer_000__str_sys_cstPhoneExtension.FieldOffset;
                    u8_FieldWidth = m_Customer_000__str_sys_cstPhoneExtension.FieldWidth;
                    err = client.Send_String(info.PhoneExt, u16_ReportID, (byte)u8_FieldOffset, 0, PelnoRen.EnumSecLevel.Level3, u8_FieldWidth);
                }
                if (PelnoRen.V_ErrorCodes.No_Errors == err)
                {

                    u8_FieldOffset = m_Customer_000__str_sys_cstPhoneNumber.FieldOffset;
                    u8_FieldWidth = m_Customer_000__str_sys_cstPhoneNumber.FieldWidth;
                    err = client.Send_String(info.Phone, u16_ReportID, (byte)u8_FieldOffset, 0, PelnoRen.EnumSecLevel.Level3, u8_FieldWidth);
                }
                if (PelnoRen.V_ErrorCodes.No_Errors == err)
                {

                    u8_FieldOffset = m_Customer_000__str_sys_cstState.FieldOffset;
                    u8_FieldWidth = m_Customer_000__str_sys_cstState.FieldWidth;
                    err = client.Send_String(info.State, u16_ReportID, (byte)u8_FieldOffset, 0, PelnoRen.EnumSecLevel.Level3, u8_FieldWidth);
                }
                if (PelnoRen.V_ErrorCodes.No_Errors == err)
                {

                    u8_FieldOffset = m_Customer_000__str_sys_cstZipCode.FieldOffset;
                    u8_FieldWidth = m_Customer_000__str_sys_cstZipCode.FieldWidth;
                    err = client.Send_String(info.Zip, u16_ReportID, (byte)u8_FieldOffset, 0, PelnoRen.EnumSecLevel.Level3, u8_FieldWidth);
                }
                // Runs even after a failed send, so the cache for this report is refreshed with
                // whatever was written before the failure.
                client.updateCache(u16_ReportID, PelnoRen.EnumSecLevel.Level3, 0, 0);
                return err;
            }

            /// <summary>
            /// Sends cell phone, e-mail and fax, in that order, into the report that holds the cell
            /// phone field. It follows the same pattern as Write_CustomerInfo2: it stops at the
            /// first failed send and returns that code, and it still refreshes the cache.
            /// </summary>
            private static PelnoRen.V_ErrorCodes Write_CustomerInfo3(PelnoRen.vClient client, BLayer.VOW.Entities.CustomerData info)
            {
                TrimCustomerStrings(ref info);
                PelnoRen.V_ErrorCodes err;

                ushort u16_ReportID = m_Customer_001__str_sys_cstCellPhoneNumber.ReportID;
                ushort u8_FieldOffset = m_Customer_001__str_sys_cstCellPhoneNumber.FieldOffset;
                ushort u8_FieldWidth = m_Customer_001__str_sys_cstCellPhoneNumber.FieldWidth;

                // This uses the cell phone record's offset and width set just above; the two sends
                // below replace only offset and width, never the report ID.
                err = client.Send_String(info.Cell, u16_ReportID, (byte)u8_FieldOffset, 0, PelnoRen.EnumSecLevel.Level3, u8_FieldWidth);
                if (PelnoRen.V_ErrorCodes.No_Errors == err)
                {

                    u8_FieldOffset = m_Customer_001__str_sys_cstEMailAddress.FieldOffset;
                    u8_FieldWidth = m_Customer_001__str_sys_cstEMailAddress.FieldWidth;
                    err = client.Send_String(info.EMail, u16_ReportID, (byte)u8_FieldOffset, 0, PelnoRen.EnumSecLevel.Level3, u8_FieldWidth);
                }
                if (PelnoRen.V_ErrorCodes.No_Errors == err)
                {

                    u8_FieldOffset = m_Customer_001__str_sys_cstFaxNumber.FieldOffset;
                    u8_FieldWidth = m_Customer_001__str_sys_cstFaxNumber.FieldWidth;
                    err = client.Send_String(info.Fax, u16_ReportID, (byte)u8_FieldOffset, 0, PelnoRen.EnumSecLevel.Level3, u8_FieldWidth);
                }

                // Like Write_CustomerInfo2, this refreshes the report's cache even when a send
                // failed, and returns the code of the last send tried.
                client.updateCache(u16_ReportID, PelnoRen.EnumSecLevel.Level3, 0, 0);
                return err;

            }

            /// <summary>
            /// Performs three steps in order: it writes the delete command, sets the linker
            /// configuration state to NotConfigured, then resets the whole client cache. The first
            /// step that fails returns its error at once, so later steps do not run.
            /// </summary>
            public static PelnoRen.V_ErrorCodes DeleteCustomer(PelnoRen.vClient client)
            {

                // Confirmation that the customer was deleted is that all of the 
                // values will be erased (set to zero) in response to the 
                // delete customer CST_deleteProject bit being set.

                PelnoRen.V_ErrorCodes err = PelnoRen.V_ErrorCodes.No_Errors;
                ushort[] u16_data;
                ushort u16_ReportID = m_Customer_001__val_cus_deleteCustomer.ReportID;
                ushort u16_FieldOffset = m_Customer_001__val_cus_deleteCustomer.FieldOffset;
                ushort u16_FieldWidth = m_Customer_001__val_cus_deleteCustomer.FieldWidth;

                // The start tick is taken before the command write, so the logged time covers both
                // server writes and the cache reset.
                int Start = Environment.TickCount;
                // The buffer is FieldWidth words long and a new ushort array starts zeroed, so
                // only word 0 carries the command value. A width of 3 sends {0xDEDE, 0, 0}; a
                // width of 0 makes the next line throw IndexOutOfRangeException.
                u16_data = new ushort[u16_FieldWidth];
                u16_data[0] = 0xDEDE;
                // Both offset and width are narrowed to byte, so this write expects each of them
                // to be below 256.
                err = client.writeServer(u16_ReportID, (byte)u16_FieldOffset, u16_data, (byte)u16_FieldWidth,
                                         0, PelnoRen.EnumSecLevel.Level3);
                // Returning here leaves the linker state and the client cache untouched.
                if (err != PelnoRen.V_ErrorCodes.No_Errors)
                    return err;

                // Set Linker Defaults.
                err = Linker_ConfigAndSetup.Write_LinkerConfigState(client, BLayer.VOW.Entities.EnumLinkerConfigurationState.NotConfigured);
                if (err != PelnoRen.V_ErrorCodes.No_Errors)
                    return err;

                // Reached only when both writes succeeded, so the cache is cleared only after the
                // server has taken the delete and the linker reset.
                client.ResetEntireCache();

                int elapsed = Environment.TickCount;
                // The elapsed time is the difference of two TickCount readings in milliseconds: a
                // start of 1000 and an end of 1450 logs 450 ms. It goes only to debug output and
                // does not affect the returned code.
                System.Diagnostics.Debug.WriteLine(String.Format("<-DT->Took {0} ms to delete customer and update cache", (elapsed - Start)));
                return err;
            }
            #endregion
        }

        /// <summary>
        /// Holds the data-point records for a device's node ID and manage field, and writes a
        /// manage command addressed to one device node.
        /// </summary>
        public class Linker_DeviceStatusAndControl
        {
            #region Private Members
            private static PelnoRen.CDataPointInfo m_DeviceStatusAndControl__val_dsc_NODE_ID = new PelnoRen.CDataPointInfo();
            private static PelnoRen.CDataPointInfo m_DeviceStatusAndControl__st_dsc_manage = new PelnoRen.CDataPointInfo();
            /// <summary>
            /// Set by Initialize so that Write_ManageDevices fetches the records only on its first
            /// call; it is never reset here.
            /// </summary>
            private static Boolean Initialized = false;
            #endregion

            #region Public Function Declarations
            /// <summary>
            /// Looks up both records by their schema GUID through the client and fills the static
            /// fields, then marks the class as initialized. Calling it again simply refetches the
            /// records.
            /// </summary>
            public static void Initialize(PelnoRen.vClient client)
            {
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_DeviceStatusAndControl__val_dsc_NODE_ID, 
                    m_DeviceStatusAndControl__val_dsc_NODE_ID);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_DeviceStatusAndControl__st_dsc_manage, 
                    m_DeviceStatusAndControl__st_dsc_manage);

                Initialized = true;
            }

            /// <summary>
            /// Builds a three-word block holding the node ID, a zero word and the manage command,
            /// and writes it to the server in one call starting at the node ID field. It returns
            /// the client's error code, and unlike the customer writers it does not refresh any
            /// cache.
            /// </summary>
            public static PelnoRen.V_ErrorCodes Write_ManageDevices(PelnoRen.vClient client, ushort deviceNodeID, BLayer.VOW.Entities.EnumManageDevice manageDevice)
            {
                if (!Initialized)
                    Initialize(client);

                PelnoRen.V_ErrorCodes err;
                ushort u16_ReportID, u16_FieldOffset;

                // The width is fixed at 3 rather than taken from a record, so the write always
                // covers exactly three consecutive words starting at the node ID offset.
                ushort u16_FieldWidth = 3;

                u16_ReportID = m_DeviceStatusAndControl__val_dsc_NODE_ID.ReportID;
                u16_FieldOffset = m_DeviceStatusAndControl__val_dsc_NODE_ID.FieldOffset;
                ushort[] u16_data = new ushort[u16_FieldWidth];
                // Layout example: node 5 with a manage value of 2 gives {5, 0, 2}, so the command
                // sits two words after the node ID and word 1 is always sent as zero.
                u16_data[0] = deviceNodeID;
                u16_data[1] = 0;
                u16_data[2] = (ushort)manageDevice;

                // Only the node ID record's report ID and offset are used; the manage record
                // fetched in Initialize does not steer this write.
                err =
                    client.writeServer(u16_ReportID, (byte)u16_FieldOffset, u16_data, (byte)u16_FieldWidth,
                                             0, PelnoRen.EnumSecLevel.Level3);

                return err;

            }


            #endregion
        }

        public partial class Discharges
        {
            #region Public Function Declarations
            /// <summary>
            /// Fills sixteen discharge records by schema GUID, covering the capture enable, trigger
            /// type, Peukert constant, four alarm words and nine thresholds.
            /// Read_DischargeConfiguration uses the report IDs, offsets, widths and resolutions
            /// filled here, and does not call this itself.
            /// </summary>
            public static void Initialize(PelnoRen.vClient client)
            {
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_DischargeConfigurationOfString__st_bstg_stringDischargeCaptureEnable, 
                    m_DischargeConfigurationOfString__st_bstg_stringDischargeCaptureEnable);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_DischargeConfigurationOfString__st_bstg_triggerForDischarge, 
                    m_DischargeConfigurationOfString__st_bstg_triggerForDischarge);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_DischargeConfigurationOfString__val_bstg_peukertConstant, 
                    m_DischargeConfigurationOfString__val_bstg_peukertConstant);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_DischargeConfigurationOfString__DischargeAlarmEnable, 
                    m_DischargeConfigurationOfString__DischargeAlarmEnable);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_DischargeConfigurationOfString__DischargeAlarmLatch, 
                    m_DischargeConfigurationOfString__DischargeAlarmLatch);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_DischargeConfigurationOfString__DischargeAlarmReporting, 
                    m_DischargeConfigurationOfString__DischargeAlarmReporting);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_DischargeConfigurationOfString__DischargeAlarmContact, 
                    m_DischargeConfigurationOfString__DischargeAlarmContact);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_DischargeThresholdsOfString__val_bstg_ep_lowCellVoltageDuringDischargeThreshold, 
                    m_DischargeThresholdsOfString__val_bstg_ep_lowCellVoltageDuringDischargeThreshold);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_DischargeThresholdsOfString__val_bstg_ep_lowOverallVoltageDuringDischargeThreshold, 
                    m_DischargeThresholdsOfString__val_bstg_ep_lowOverallVoltageDuringDischargeThreshold);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_DischargeThresholdsOfString__val_bstg_ec_stringCurrentHighDuringDischargeThreshold, 
                    m_DischargeThresholdsOfString__val_bstg_ec_stringCurrentHighDuringDischargeThreshold);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_DischargeThresholdsOfString__val_bstg_tm_maxDischargeTimeAllowedThreshold, 
                    m_DischargeThresholdsOfString__val_bstg_tm_maxDischargeTimeAllowedThreshold);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_DischargeThresholdsOfString__val_bstg_ep_cellVoltageLogThreshold, 
                    m_DischargeThresholdsOfString__val_bstg_ep_cellVoltageLogThreshold);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_DischargeThresholdsOfString__val_bstg_ep_overallVoltageLogThreshold, 
                    m_DischargeThresholdsOfString__val_bstg_ep_overallVoltageLogThreshold);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_DischargeThresholdsOfString__val_bstg_ec_stringCurrentLogThreshold, 
                    m_DischargeThresholdsOfString__val_bstg_ec_stringCurrentLogThreshold);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_DischargeThresholdsOfString__val_bstg_ec_dischargeCurrentTrigger, 
                    m_DischargeThresholdsOfString__val_bstg_ec_dischargeCurrentTrigger);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_DischargeThresholdsOfString__val_bstg_ep_dischargeVoltageTrigger, 
                    m_DischargeThresholdsOfString__val_bstg_ep_dischargeVoltageTrigger);
            }

            #endregion

            #region Helper functions
            /// <summary>
            /// Reads a chain of values from the client cache, with MMX passed to every read, and
            /// fills Info. First it reads the four alarm bit-field words, then eight scaled numbers
            /// and the trigger enum. Every read runs only if all earlier reads succeeded. The
            /// returned code is No_Errors or the first failure, and fields after a failure keep the
            /// values Info came in with.
            /// </summary>
            public static PelnoRen.V_ErrorCodes Read_DischargeConfiguration(PelnoRen.vClient client, ushort MMX, ref BLayer.VOW.Entities.StringDischargeData Info)
            {
                PelnoRen.V_ErrorCodes err;
                ushort u16_ReportID, u16_FieldOffset, u16_FieldWidth;
                ushort[] u16_data;
                Boolean Noerror;
                float floatNormalization;
                float tempVal;

                // Each helper decodes one raw word into per-alarm fields. The contact word is
                // decoded with the same helper type as the enable word, so both are read with one
                // bit layout.
                NordeTra.FdmHelpers.vHelper_AlarmEnableOnDischarge AlarmEnable = new NordeTra.FdmHelpers.vHelper_AlarmEnableOnDischarge();
                NordeTra.FdmHelpers.vHelper_AlarmReportingOnDischarge AlarmReporting = new NordeTra.FdmHelpers.vHelper_AlarmReportingOnDischarge();
                NordeTra.FdmHelpers.vHelper_AlarmEnableOnDischarge AlarmContact = new NordeTra.FdmHelpers.vHelper_AlarmEnableOnDischarge();
                NordeTra.FdmHelpers.vHelper_AlarmLatchingOnDischarge AlarmLatch = new NordeTra.FdmHelpers.vHelper_AlarmLatchingOnDischarge();
                
                u16_ReportID = m_DischargeConfigurationOfString__DischargeAlarmEnable.ReportID;
                u16_FieldOffset = m_DischargeConfigurationOfString__DischargeAlarmEnable.FieldOffset;
                u16_FieldWidth = m_DischargeConfigurationOfString__DischargeAlarmEnable.FieldWidth;
                u16_data = new ushort[u16_FieldWidth];
                // readCache's result is cast to V_ErrorCodes, and the data comes from the client
                // cache, so it reflects the last cache fill rather than a fresh server read.
                err = (PelnoRen.V_ErrorCodes)client.readCache(u16_data, u16_ReportID, (byte)u16_FieldOffset, MMX, u16_FieldWidth);
                // The word is decoded before the error is checked, so a failed read still leaves
                // the helper holding whatever the buffer contains, which is zero for a fresh
                // array.
                AlarmEnable.RawData = u16_data[0];
                Noerror = (PelnoRen.V_ErrorCodes.No_Errors == err);

                // Noerror carries the chain forward: once a read fails, every later block is
                // skipped and err keeps that failure's code.
                if (Noerror)
                {
                    u16_ReportID = m_DischargeConfigurationOfString__DischargeAlarmLatch.ReportID;
                    u16_FieldOffset = m_DischargeConfigurationOfString__DischargeAlarmLatch.FieldOffset;
                    u16_FieldWidth = m_DischargeConfigurationOfString__DischargeAlarmLatch.FieldWidth;
                    u16_data = new ushort[u16_FieldWidth];
                    err = (PelnoRen.V_ErrorCodes)client.readCache(u16_data, u16_ReportID, (byte)u16_FieldOffset, MMX, u16_FieldWidth);
                    AlarmLatch.RawData = u16_data[0];
                    Noerror = (PelnoRen.V_ErrorCodes.No_Errors == err);
                }

                if (Noerror)
                {
                    u16_ReportID = m_DischargeConfigurationOfString__DischargeAlarmReporting.ReportID;
                    u16_FieldOffset = m_DischargeConfigurationOfString__DischargeAlarmReporting.FieldOffset;
                    u16_FieldWidth = m_DischargeConfigurationOfString__DischargeAlarmReporting.FieldWidth;
                    u16_data = new ushort[u16_FieldWidth];
                    err = (PelnoRen.V_ErrorCodes)client.readCache(u16_data, u16_ReportID, (byte)u16_FieldOffset, MMX, u16_FieldWidth);
                    AlarmReporting.RawData = u16_data[0];
                    Noerror = (PelnoRen.V_ErrorCodes.No_Errors == err);
                }

                if (Noerror)
                {
                    u16_ReportID = m_DischargeConfigurationOfString__DischargeAlarmContact.ReportID;
                    u16_FieldOffset = m_DischargeConfigurationOfString__DischargeAlarmContact.FieldOffset;
                    u16_FieldWidth = m_DischargeConfigurationOfString__DischargeAlarmContact.FieldWidth;
                    u16_data = new ushort[u16_FieldWidth];
                    err = (PelnoRen.V_ErrorCodes)client.readCache(u16_data, u16_ReportID, (byte)u16_FieldOffset, MMX, u16_FieldWidth);
                    AlarmContact.RawData = u16_data[0];
                    Noerror = (PelnoRen.V_ErrorCodes.No_Errors == err);
                }
                // These twenty assignments run whatever Noerror holds, so after an early failure
                // the alarm words that were never read are copied from their helpers' default
                // state.
                Info.DischAlarmContact_DischargeDetected = (BLayer.VOW.Entities.Enum_DischargeContactType)AlarmContact.DischargeDetected;
                Info.DischAlarmContact_HighStringCurrent = (BLayer.VOW.Entities.Enum_DischargeContactType)AlarmContact.HighStringCurrentDuringDischarge;
                Info.DischAlarmContact_LowCellVoltage = (BLayer.VOW.Entities.Enum_DischargeContactType)AlarmContact.LowCellVoltageDuringDischarge;
                Info.DischAlarmContact_LowOverallVoltage = (BLayer.VOW.Entities.Enum_DischargeContactType)AlarmContact.LowOverallVoltage;
                Info.DischAlarmContact_MaxTimeExceeded = (BLayer.VOW.Entities.Enum_DischargeContactType)AlarmContact.DischargeMaxTimeExceeded;
                Info.DischAlarmLatch_DischargeDetected = (BLayer.VOW.Entities.Enum_DischargeLatchingType)AlarmLatch.DischargeDetected;
                Info.DischAlarmLatch_HighStringCurrent = (BLayer.VOW.Entities.Enum_DischargeLatchingType)AlarmLatch.HighStringCurrentDuringDischarge;
                Info.DischAlarmLatch_LowCellVoltage = (BLayer.VOW.Entities.Enum_DischargeLatchingType)AlarmLatch.LowCellVoltageDuringDischarge;
                Info.DischAlarmLatch_LowOverallVoltage = (BLayer.VOW.Entities.Enum_DischargeLatchingType)AlarmLatch.LowOverallVoltage;
                Info.DischAlarmLatch_MaxTimeExceeded = (BLayer.VOW.Entities.Enum_DischargeLatchingType)AlarmLatch.DischargeMaxTimeExceeded;
                Info.DischAlarmEnable_DischargeDetected = (BLayer.VOW.Entities.Enum_DischargeEnableDisable)AlarmEnable.DischargeDetected;
                Info.DischAlarmEnable_HighStringCurrent = (BLayer.VOW.Entities.Enum_DischargeEnableDisable)AlarmEnable.HighStringCurrentDuringDischarge;
                Info.DischAlarmEnable_LowCellVoltage = (BLayer.VOW.Entities.Enum_DischargeEnableDisable)AlarmEnable.LowCellVoltageDuringDischarge;
                Info.DischAlarmEnable_LowOverallVoltage = (BLayer.VOW.Entities.Enum_DischargeEnableDisable)AlarmEnable.LowOverallVoltage;
                Info.DischAlarmEnable_MaxTimeExceeded = (BLayer.VOW.Entities.Enum_DischargeEnableDisable)AlarmEnable.DischargeMaxTimeExceeded;
                Info.DischAlarmReporting_DischargeDetected = (BLayer.VOW.Entities.Enum_DischargeEnableDisable)AlarmReporting.DischargeDetected;
                Info.DischAlarmReporting_HighStringCurrent = (BLayer.VOW.Entities.Enum_DischargeEnableDisable)AlarmReporting.HighStringCurrentDuringDischarge;
                Info.DischAlarmReporting_LowCellVoltage = (BLayer.VOW.Entities.Enum_DischargeEnableDisable)AlarmReporting.LowCellVoltageDuringDischarge;
                Info.DischAlarmReporting_LowOverallVoltage = (BLayer.VOW.Entities.Enum_DischargeEnableDisable)AlarmReporting.LowOverallVoltage;
                Info.DischAlarmReporting_MaxTimeExceeded = (BLayer.VOW.Entities.Enum_DischargeEnableDisable)AlarmReporting.DischargeMaxTimeExceeded;

                                
                // The numeric reads start only if all four alarm words were read, and each one
                // scales a raw word by a factor that GetFloatNormalization derives from that
                // record's Resolution.
                if (Noerror)
                {
                    u16_ReportID = m_DischargeThresholdsOfString__val_bstg_ep_lowCellVoltageDuringDischargeThreshold.ReportID;
                    u16_FieldOffset = m_DischargeThresholdsOfString__val_bstg_ep_lowCellVoltageDuringDischargeThreshold.FieldOffset;
                    u16_FieldWidth = m_DischargeThresholdsOfString__val_bstg_ep_lowCellVoltageDuringDischargeThreshold.FieldWidth;
                    u16_data = new ushort[u16_FieldWidth];
                    err =
                        (PelnoRen.V_ErrorCodes)client.readCache(u16_data, u16_ReportID, (byte)u16_FieldOffset, MMX, u16_FieldWidth);
                    // As with the alarm words, the value is stored into Info before err is tested,
                    // so a failing read still overwrites this field.
                    floatNormalization = SystemControllerClass.GetFloatNormalization(m_DischargeThresholdsOfString__val_bstg_ep_lowCellVoltageDuringDischargeThreshold.Resolution);
                    // The raw word is read as signed here. With an assumed factor of 0.01, a raw
                    // 0xFFF6 becomes -10 and then -0.1, where an unsigned read would give 655.26.
                    tempVal = Convert.ToSingle((Int16)u16_data[0]);
                    Info.DischThreshold_LowCellVoltage = tempVal * floatNormalization;
                    Noerror = (PelnoRen.V_ErrorCodes.No_Errors == err);
                }

                if (Noerror)
                {
                    u16_ReportID = m_DischargeThresholdsOfString__val_bstg_ep_lowOverallVoltageDuringDischargeThreshold.ReportID;
                    u16_FieldOffset = m_DischargeThresholdsOfString__val_bstg_ep_lowOverallVoltageDuringDischargeThreshold.FieldOffset;
                    u16_FieldWidth = m_DischargeThresholdsOfString__val_bstg_ep_lowOverallVoltageDuringDischargeThreshold.FieldWidth;
                    u16_data = new ushort[u16_FieldWidth];
                    err =
                        (PelnoRen.V_ErrorCodes)client.readCache(u16_data, u16_ReportID, (byte)u16_FieldOffset, MMX, u16_FieldWidth);
                    floatNormalization = SystemControllerClass.GetFloatNormalization(m_DischargeThresholdsOfString__val_bstg_ep_lowOverallVoltageDuringDischargeThreshold.Resolution);
                    // This word is read as unsigned, so raw values span 0 to 65535 before scaling;
                    // only low cell voltage, high string current, cell voltage log and string
                    // current log are read as signed.
                    tempVal = Convert.ToSingle(u16_data[0]);
                    Info.DischThreshold_LowOverallVoltage = tempVal * floatNormalization;
                    Noerror = (PelnoRen.V_ErrorCodes.No_Errors == err);
                }

                if (Noerror)
                {
                    u16_ReportID = m_DischargeThresholdsOfString__val_bstg_ec_stringCurrentHighDuringDischargeThreshold.ReportID;
                    u16_FieldOffset = m_DischargeThresholdsOfString__val_bstg_ec_stringCurrentHighDuringDischargeThreshold.FieldOffset;
                    u16_FieldWidth = m_DischargeThresholdsOfString__val_bstg_ec_stringCurrentHighDuringDischargeThreshold.FieldWidth;
                    u16_data = new ushort[u16_FieldWidth];
                    err =
                        (PelnoRen.V_ErrorCodes)client.readCache(u16_data, u16_ReportID, (byte)u16_FieldOffset, MMX, u16_FieldWidth);
                    floatNormalization = SystemControllerClass.GetFloatNormalization( m_DischargeThresholdsOfString__val_bstg_ec_stringCurrentHighDuringDischargeThreshold.Resolution);
                    tempVal = Convert.ToSingle((Int16)u16_data[0]);
                    Info.DischThreshold_HighStringCurrent = tempVal * floatNormalization;
                    Noerror = (PelnoRen.V_ErrorCodes.No_Errors == err);
                }

                if (Noerror)
                {
                    u16_ReportID = m_DischargeThresholdsOfString__val_bstg_tm_maxDischargeTimeAllowedThreshold.ReportID;
                    u16_FieldOffset = m_DischargeThresholdsOfString__val_bstg_tm_maxDischargeTimeAllowedThreshold.FieldOffset;
                    u16_FieldWidth = m_DischargeThresholdsOfString__val_bstg_tm_maxDischargeTimeAllowedThreshold.FieldWidth;
                    u16_data = new ushort[u16_FieldWidth];
                    err =
                        (PelnoRen.V_ErrorCodes)client.readCache(u16_data, u16_ReportID, (byte)u16_FieldOffset, MMX, u16_FieldWidth);
                        floatNormalization = SystemControllerClass.GetFloatNormalization( m_DischargeThresholdsOfString__val_bstg_tm_maxDischargeTimeAllowedThreshold.Resolution);
                    // Unsigned like the other time and trigger values, so a raw 0xFFFF scales from
                    // 65535, never from a negative number.
                    tempVal = Convert.ToSingle(u16_data[0]);
                    Info.DischThreshold_MaxTimeAllowed = tempVal * floatNormalization;
                    Noerror = (PelnoRen.V_ErrorCodes.No_Errors == err);
                }

                if (Noerror)
                {
                    u16_ReportID = m_DischargeConfigurationOfString__st_bstg_triggerForDischarge.ReportID;
                    u16_FieldOffset = m_DischargeConfigurationOfString__st_bstg_triggerForDischarge.FieldOffset;
                    u16_FieldWidth = m_DischargeConfigurationOfString__st_bstg_triggerForDischarge.FieldWidth;
                    u16_data = new ushort[u16_FieldWidth];
                    err =
                        (PelnoRen.V_ErrorCodes)client.readCache(u16_data, u16_ReportID, (byte)u16_FieldOffset, MMX, u16_FieldWidth);
                    // The raw word is cast straight to the enum with no range check, so an
                    // undefined number passes through as it is.
                    Info.TriggerForDischarge = (BLayer.VOW.Entities.Enum_DischargeTrigger)u16_data[0];
                    Noerror = (PelnoRen.V_ErrorCodes.No_Errors == err);
                }

                if (Noerror)
                {
                    u16_ReportID = m_DischargeThresholdsOfString__val_bstg_ec_dischargeCurrentTrigger.ReportID;
                    u16_FieldOffset = m_DischargeThresholdsOfString__val_bstg_ec_dischargeCurrentTrigger.FieldOffset;
                    u16_FieldWidth = m_DischargeThresholdsOfString__val_bstg_ec_dischargeCurrentTrigger.FieldWidth;
                    u16_data = new ushort[u16_FieldWidth];
                    err =
                        (PelnoRen.V_ErrorCodes)client.readCache(u16_data, u16_ReportID, (byte)u16_FieldOffset, MMX, u16_FieldWidth);
                        floatNormalization = SystemControllerClass.GetFloatNormalization( m_DischargeThresholdsOfString__val_bstg_ec_dischargeCurrentTrigger.Resolution);
                    tempVal = Convert.ToSingle(u16_data[0]);
                    Info.DischThreshold_CurrentTrigger = tempVal * floatNormalization;
                    Noerror = (PelnoRen.V_ErrorCodes.No_Errors == err);
                }

                if (Noerror)
                {
                    u16_ReportID = m_DischargeThresholdsOfString__val_bstg_ep_dischargeVoltageTrigger.ReportID;
                    u16_FieldOffset = m_DischargeThresholdsOfString__val_bstg_ep_dischargeVoltageTrigger.FieldOffset;
                    u16_FieldWidth = m_DischargeThresholdsOfString__val_bstg_ep_dischargeVoltageTrigger.FieldWidth;
                    u16_data = new ushort[u16_FieldWidth];
                    err =
                        (PelnoRen.V_ErrorCodes)client.readCache(u16_data, u16_ReportID, (byte)u16_FieldOffset, MMX, u16_FieldWidth);
                    floatNormalization = SystemControllerClass.GetFloatNormalization(m_DischargeThresholdsOfString__val_bstg_ep_dischargeVoltageTrigger.Resolution);
                    tempVal = Convert.ToSingle(u16_data[0]);
                    Info.DischThreshold_VoltageTrigger = tempVal * floatNormalization;
                    Noerror = (PelnoRen.V_ErrorCodes.No_Errors == err);
                }

                if (Noerror)
                {
                    // The Peukert constant is scaled like the thresholds, by the factor from its
                    // own record's Resolution, and read as unsigned.
                    u16_ReportID = m_DischargeConfigurationOfString__val_bstg_peukertConstant.ReportID;
                    u16_FieldOffset = m_DischargeConfigurationOfString__val_bstg_peukertConstant.FieldOffset;
                    u16_FieldWidth = m_DischargeConfigurationOfString__val_bstg_peukertConstant.FieldWidth;
                    u16_data = new ushort[u16_FieldWidth];
                    err =
                        (PelnoRen.V_ErrorCodes)client.readCache(u16_data, u16_ReportID, (byte)u16_FieldOffset, MMX, u16_FieldWidth);
                    floatNormalization = SystemControllerClass.GetFloatNormalization(m_DischargeConfigurationOfString__val_bstg_peukertConstant.Resolution);
                    tempVal = Convert.ToSingle(u16_data[0]);
                    Info.PeukertConstant = tempVal * floatNormalization;
                    Noerror = (PelnoRen.V_ErrorCodes.No_Errors == err);
                }

                if (Noerror)
                {
                    // Signed again, so a log threshold stored below zero keeps its sign after
                    // scaling.
                    u16_ReportID = m_DischargeThresholdsOfString__val_bstg_ep_cellVoltageLogThreshold.ReportID;
                    u16_FieldOffset = m_DischargeThresholdsOfString__val_bstg_ep_cellVoltageLogThreshold.FieldOffset;
                    u16_FieldWidth = m_DischargeThresholdsOfString__val_bstg_ep_cellVoltageLogThreshold.FieldWidth;
                    u16_data = new ushort[u16_FieldWidth];
                    err =
                        (PelnoRen.V_ErrorCodes)client.readCache(u16_data, u16_ReportID, (byte)u16_FieldOffset, MMX, u16_FieldWidth);
                        floatNormalization = SystemControllerClass.GetFloatNormalization(m_DischargeThresholdsOfString__val_bstg_ep_cellVoltageLogThreshold.Resolution);
                    tempVal = Convert.ToSingle((Int16)u16_data[0]);
                    Info.DischThreshold_CellVoltageLog = tempVal * floatNormalization;
                    Noerror = (PelnoRen.V_ErrorCodes.No_Errors == err);
                }

                if (Noerror)
                {
                    u16_ReportID = m_DischargeThresholdsOfString__val_bstg_ep_overallVoltageLogThreshold.ReportID;
                    u16_FieldOffset = m_DischargeThresholdsOfString__val_bstg_ep_overallVoltageLogThreshold.FieldOffset;
                    u16_FieldWidth = m_DischargeThresholdsOfString__val_bstg_ep_overallVoltageLogThreshold.FieldWidth;
                    u16_data = new ushort[u16_FieldWidth];
                    err =
                        (PelnoRen.V_ErrorCodes)client.readCache(u16_data, u16_ReportID, (byte)u16_FieldOffset, MMX, u16_FieldWidth);
                    floatNormalization = SystemControllerClass.GetFloatNormalization(m_DischargeThresholdsOfString__val_bstg_ep_overallVoltageLogThreshold.Resolution);
                    tempVal = Convert.ToSingle(u16_data[0]);
                    Info.DischThreshold_OverallVoltageLog = tempVal * floatNormalization;
                    Noerror = (PelnoRen.V_ErrorCodes.No_Errors == err);
                }

                if (Noerror)
                {
                    // Signed like the cell voltage log threshold, so a current stored below zero
                    // keeps its sign after scaling.
                    u16_ReportID = m_DischargeThresholdsOfString__val_bstg_ec_stringCurrentLogThreshold.ReportID;
                    u16_FieldOffset = m_DischargeThresholdsOfString__val_bstg_ec_stringCurrentLogThreshold.FieldOffset;
                    u16_FieldWidth = m_DischargeThresholdsOfString__val_bstg_ec_stringCurrentLogThreshold.FieldWidth;
                    u16_data = new ushort[u16_FieldWidth];
                    err =
                        (PelnoRen.V_ErrorCodes)client.readCache(u16_data, u16_ReportID, (byte)u16_FieldOffset, MMX, u16_FieldWidth);
                    floatNormalization = SystemControllerClass.GetFloatNormalization(m_DischargeThresholdsOfString__val_bstg_ec_stringCurrentLogThreshold.Resolution);
                    tempVal = Convert.ToSingle((Int16)u16_data[0]);
                    Info.DischThreshold_StringCurrentLog = tempVal * floatNormalization;
                    Noerror = (PelnoRen.V_ErrorCodes.No_Errors == err);
                } 
                // err holds the code of the last read attempted: No_Errors if every read
                // succeeded, or else the failure that stopped the chain.
                return err;
            }
            #endregion
        }

    }

}
