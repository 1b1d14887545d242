/*
 * Addresses fields on a remote device through a vClient, using static CDataPointInfo descriptors
 * that each hold a report ID, field offset, field width and resolution. Write_SamCommission sends
 * the optional tag number as a string, then five scaled commissioning readings of one word each,
 * then a packed state word, and finally refreshes the client cache for the tag and state reports.
 * Any failing step stops the rest of the sequence. COV registers for change reports on the
 * operating-state field. Strings_AlarmsConfig only exposes static alarm descriptors as settable
 * properties. The write and register methods read the descriptors when they are called, so those
 * descriptors must already hold the device's report IDs, offsets and widths.
 */
using System;
using System.Diagnostics;
using PelnoRen;
using BLayer.Misc;

namespace SystemController.FDM_ReportsClasses
{
    public partial class FDM_DataDefintionClass
    {

        #region "SAM"

        public partial class SAM
        {
            #region "Request Datastructure"
            /// <summary>
            /// Writes the commissioning data (and optionally the tag number) to the SAM
            /// </summary>
            /// <param name="client">The client which will handle the connection</param>
            public static PelnoRen.V_ErrorCodes Write_SamCommission(vClient client, ushort MMX, BLayer.HW.HardwareStartupConfig.SAMCommission_WriteReq req)
            {


                // ret always holds the status of the most recent device call, so after each
                // successful step it is SUCCESS again; the catch block relies on this to tell a
                // reported failure from one that threw without a status.
                V_ErrorCodes ret = V_ErrorCodes.SUCCESS;
                ushort ReportID = 0;
                ushort Offset = 0;
                ushort FieldWidth = 0;
                // This one-element array is only a starting value: every field below allocates its
                // own array, sized from that field's width.
                ushort[] datavec = new ushort[1];

                // Steps run in a fixed order: tag, ripple, string and float currents, the two
                // ambient temperatures, commission state, then the cache refreshes. A failure
                // skips every later step, including the cache refreshes.
                try
                {

                    // Write Tag number
                    if (req.UpdateTagID)
                    {
                        ReportID = m_SAMConfiguration__str_sam_equipmentTagNumber.ReportID;
                        Offset = m_SAMConfiguration__str_sam_equipmentTagNumber.FieldOffset;
                        FieldWidth = m_SAMConfiguration__str_sam_equipmentTagNumber.FieldWidth;

                        // Unlike the numeric fields, the tag goes through Send_String rather than
                        // writeServer, and the descriptor's width is passed as the last argument.
                        ret = client.Send_String(req.TagID, ReportID, Offset, MMX, EnumSecLevel.SUPERVISOR, FieldWidth);
                        if (ret != V_ErrorCodes.SUCCESS)
                        {
                            // The message carries the status, report ID, offset and MMX, which is
                            // all the catch block writes to the trace.
                            throw new Exception(string.Format("write failed status={0}  report id={1} offset={2}  MMX={3}", ret, ReportID, Offset, MMX));
                        }
                    }

                    // write CommissionReadingRippleCurrent
                    ReportID = m_SAMCommission__val_sam_ec_rippleCurrentAtCommission.ReportID;
                    Offset = m_SAMCommission__val_sam_ec_rippleCurrentAtCommission.FieldOffset;
                    FieldWidth = m_SAMCommission__val_sam_ec_rippleCurrentAtCommission.FieldWidth;
                    // The array takes the descriptor's full width, but only element 0 is filled
                    // and the rest stay zero. If FieldWidth is 0, the next assignment throws
                    // IndexOutOfRangeException; ret is still SUCCESS then, so the catch reports
                    // W_CANNOT_UPDATE_SAM_COMMISSION_DATA.
                    datavec = new ushort[FieldWidth];

                    // The reading is multiplied by the factor that SetFloatNormalization derives
                    // from the field's Resolution, and then cast. For example, with a factor of
                    // 10, a reading of 2.57 gives 25.7, which the ushort cast cuts to 25. Only
                    // results inside 0..65535 keep their value through the cast.
                    float Rfloat = SystemControllerClass.SetFloatNormalization(m_SAMCommission__val_sam_ec_rippleCurrentAtCommission.Resolution);
                    datavec[0] = (ushort)(req.CommissionData.commissionReadingRippleCurrent * Rfloat);
                    // writeServer takes the offset and width as bytes, so both descriptor values
                    // must fit in 0..255 or they wrap when narrowed.
                    ret = client.writeServer(ReportID, (byte)Offset, (ushort[])datavec, (byte)FieldWidth, MMX, EnumSecLevel.SUPERVISOR);
                    if (ret != V_ErrorCodes.SUCCESS)
                    {
                        // Each field's failure message gives its own report ID and offset, so the
                        // trace shows which field stopped the sequence.
                        throw new Exception(string.Format("write failed status={0}  report id={1} offset={2}  MMX={3}", ret, ReportID, Offset, MMX));
                    }

                    // write CommissionReadingStringCurrent
                    ReportID = m_SAMCommission__val_sam_ec_stringCurrentAtCommission.ReportID;
                    Offset = m_SAMCommission__val_sam_ec_stringCurrentAtCommission.FieldOffset;
                    FieldWidth = m_SAMCommission__val_sam_ec_stringCurrentAtCommission.FieldWidth;
                    // The string current follows the same scale, truncate and single-word write
                    // pattern as the ripple current.
                    datavec = new ushort[FieldWidth];

                    Rfloat = SystemControllerClass.SetFloatNormalization(m_SAMCommission__val_sam_ec_stringCurrentAtCommission.Resolution);
                    // The same truncation applies here. With a factor of 100, for example, 1.234
                    // becomes 123.4 and is written as 123.
                    datavec[0] = (ushort)(req.CommissionData.commissionReadingStringCurrent * Rfloat);
                    ret = client.writeServer(ReportID, (byte)Offset, (ushort[])datavec, (byte)FieldWidth, MMX, EnumSecLevel.SUPERVISOR);
                    if (ret != V_ErrorCodes.SUCCESS)
                    {
                        throw new Exception(string.Format("write failed status={0}  report id={1} offset={2}  MMX={3}", ret, ReportID, Offset, MMX));
                    }


                    // write CommissionReadingFloatCurrent
                    ReportID = m_SAMCommission__val_sam_floatCurrentAtCommission.ReportID;
                    Offset = m_SAMCommission__val_sam_floatCurrentAtCommission.FieldOffset;
                    FieldWidth = m_SAMCommission__val_sam_floatCurrentAtCommission.FieldWidth;
                    // The float current uses its own descriptor and resolution, so its scaling
                    // factor can differ from the other two currents.
                    datavec = new ushort[FieldWidth];
                    Rfloat = SystemControllerClass.SetFloatNormalization(m_SAMCommission__val_sam_floatCurrentAtCommission.Resolution);
                    datavec[0] = (ushort)(req.CommissionData.commissionReadingFloatCurrent * Rfloat);
                    ret = client.writeServer(ReportID, (byte)Offset, (ushort[])datavec, (byte)FieldWidth, MMX, EnumSecLevel.SUPERVISOR);
                    if (ret != V_ErrorCodes.SUCCESS)
                    {
                        throw new Exception(string.Format("write failed status={0}  report id={1} offset={2}  MMX={3}", ret, ReportID, Offset, MMX));
                    }

                    // write CommissionReadingAmbientTemp1
                    ReportID = m_SAMCommission__val_sam_tmp_ambientTempOneAtCommission.ReportID;
                    Offset = m_SAMCommission__val_sam_tmp_ambientTempOneAtCommission.FieldOffset;
                    FieldWidth = m_SAMCommission__val_sam_tmp_ambientTempOneAtCommission.FieldWidth;
                    datavec = new ushort[FieldWidth];
                    Rfloat = SystemControllerClass.SetFloatNormalization(m_SAMCommission__val_sam_tmp_ambientTempOneAtCommission.Resolution);
                    // Unlike the three currents, each ambient temperature first goes through the
                    // user-preference temperature conversion with the flag false. Only then is it
                    // scaled and truncated to a ushort.
                    float temp = (float)UserPreferences.Instance.SetConvertedTemperature((double)req.CommissionData.commissionReadingAmbientTemp1, false);
                    datavec[0] = (ushort)(temp * Rfloat);
                    ret = client.writeServer(ReportID, (byte)Offset, (ushort[])datavec, (byte)FieldWidth, MMX, EnumSecLevel.SUPERVISOR);
                    if (ret != V_ErrorCodes.SUCCESS)
                    {
                        throw new Exception(string.Format("write failed status={0}  report id={1} offset={2}  MMX={3}", ret, ReportID, Offset, MMX));
                    }

                    // write CommissionReadingAmbientTemp2
                    ReportID = m_SAMCommission__val_sam_tmp_ambientTempTwoAtCommission.ReportID;
                    Offset = m_SAMCommission__val_sam_tmp_ambientTempTwoAtCommission.FieldOffset;
                    FieldWidth = m_SAMCommission__val_sam_tmp_ambientTempTwoAtCommission.FieldWidth;
                    datavec = new ushort[FieldWidth];
                    Rfloat = SystemControllerClass.SetFloatNormalization(m_SAMCommission__val_sam_tmp_ambientTempTwoAtCommission.Resolution);
                    // The second ambient temperature reuses temp and goes through the same
                    // conversion and scaling as the first, but uses its own descriptor.
                    temp = (float)UserPreferences.Instance.SetConvertedTemperature((double)req.CommissionData.commissionReadingAmbientTemp2, false);
                    datavec[0] = (ushort)(temp * Rfloat);
                    ret = client.writeServer(ReportID, (byte)Offset, (ushort[])datavec, (byte)FieldWidth, MMX, EnumSecLevel.SUPERVISOR);
                    if (ret != V_ErrorCodes.SUCCESS)
                    {
                        throw new Exception(string.Format("write failed status={0}  report id={1} offset={2}  MMX={3}", ret, ReportID, Offset, MMX));
                    }

                    // write CommissionState
                    ReportID = m_SAMCommission__SAM_CommissionState.ReportID;
                    Offset = m_SAMCommission__SAM_CommissionState.FieldOffset; ;
                    // The width is fixed at 1 rather than read from the descriptor, because the
                    // whole commission state fits in one packed word.
                    FieldWidth = 1;
                    // The helper gathers the overall state and the five per-reading commission
                    // values. Its RawData gives the single word that is written, and how the six
                    // values are combined into it is set by vHelper_SAM_Commission.
                    NordeTra.FdmHelpers.vHelper_SAM_Commission aux = new NordeTra.FdmHelpers.vHelper_SAM_Commission();
                    aux.SamCommission = (ushort)req.CommissionData.commissionState;
                    aux.StringCurrentCommission = (ushort)req.CommissionData.commissionStringCurrent;
                    aux.RippleCurrentCommission = (ushort)req.CommissionData.commissionRippleCurrent;
                    aux.FloatCurrentCommission = (ushort)req.CommissionData.commissionFloatCurrent;
                    aux.AmbientTemperature1Commission = (ushort)req.CommissionData.commissionAmbientTemp1;
                    aux.AmbientTemperature2Commission = (ushort)req.CommissionData.commissionAmbientTemp2;

                    datavec = new ushort[FieldWidth];
                    // Only RawData reaches the device; the helper's separate properties are not
                    // sent one by one.
                    datavec[0] = aux.RawData;

                    ret = client.writeServer(ReportID, (byte)Offset, (ushort[])datavec, (byte)FieldWidth, MMX, EnumSecLevel.SUPERVISOR);
                    if (ret != V_ErrorCodes.SUCCESS)
                    {
                        throw new Exception(string.Format("write failed status={0}  report id={1} offset={2}  MMX={3}", ret, ReportID, Offset, MMX));
                    }

                    // Update cache
                    ReportID = m_SAMConfiguration__str_sam_equipmentTagNumber.ReportID;
                    // This refresh runs only after every write has succeeded, so the cache never
                    // reloads from a partly written sequence.
                    ret = client.updateCache(ReportID, EnumSecLevel.SUPERVISOR, MMX, MMX);
                    if (ret != V_ErrorCodes.SUCCESS)
                    {
                        throw new Exception(string.Format("update cache failed status={0}  report id={1} MMX={2}", ret, ReportID, MMX));
                    }

                    // The state report is reloaded last, after the tag report. A failure in the
                    // tag refresh skips this one.
                    ReportID = m_SAMCommission__SAM_CommissionState.ReportID;
                    ret = client.updateCache(ReportID, EnumSecLevel.SUPERVISOR, MMX, MMX);
                    if (ret != V_ErrorCodes.SUCCESS)
                    {
                        throw new Exception(string.Format("update cache failed status={0}  report id={1} MMX={2}", ret, ReportID, MMX));
                    }


                }
                catch (Exception ex)
                {
                    // Any failed step is logged and not rethrown. The caller learns of the failure
                    // only through the returned code: the failing status, or, when the step threw
                    // before giving one, W_CANNOT_UPDATE_SAM_COMMISSION_DATA. Writes that finished
                    // before the failure stay on the device.
                    Trace.WriteLine(ex.ToString());
                    // A status already stored in ret is kept, so the caller sees the exact device
                    // code, such as the one from the failing writeServer call.
                    if (ret == V_ErrorCodes.SUCCESS)
                        ret = V_ErrorCodes.W_CANNOT_UPDATE_SAM_COMMISSION_DATA;
                }

                // The result is SUCCESS only when every write and both cache refreshes returned
                // SUCCESS.
                return ret;

            }
            #endregion

            #region "Data Structures - Variables"
            /// <summary>
            /// The descriptors from here through m_SAMoperatingState are public static, so code
            /// outside SAM can both read them and replace them.
            /// </summary>
            public static CDataPointInfo m_SAM__val_sam_SAM_NODE_ID= new CDataPointInfo();
            public static CDataPointInfo m_SAM__val_sam_SAM_SEQ_ID= new CDataPointInfo();

            /// <summary>
            /// These configuration descriptors describe identity strings and values. Of them, only
            /// the equipment tag number is used by the write method here.
            /// </summary>
            public static CDataPointInfo m_SAMConfiguration__val_sam_SAM_Unit_ID= new CDataPointInfo();
            public static CDataPointInfo m_SAMConfiguration__str_sam_modelNumber= new CDataPointInfo();
            public static CDataPointInfo m_SAMConfiguration__str_sam_serialNumber= new CDataPointInfo();
            public static CDataPointInfo m_SAMConfiguration__str_sam_equipmentTagNumber= new CDataPointInfo();
            public static CDataPointInfo m_SAMConfiguration__str_sam_applicationFirmwareVersion= new CDataPointInfo();

            /// <summary>
            /// The _008 descriptors form a separate group from the plain SAMConfiguration ones
            /// above.
            /// </summary>
            public static CDataPointInfo m_SAMConfiguration_008__str_sam_bootloaderFirmwareVersion = new CDataPointInfo();
            public static CDataPointInfo m_SAMConfiguration_008__str_sam_radioFirmwareVersion= new CDataPointInfo();
            public static CDataPointInfo m_SAMConfiguration_008__str_sam_hardwareRevision= new CDataPointInfo();

            /// <summary>
            /// The setup descriptors cover monitor control, device type, configuration type and
            /// charger frequency.
            /// </summary>
            public static CDataPointInfo m_SAMSetup__SAM_MonitorControl= new CDataPointInfo();
            public static CDataPointInfo m_SAMSetup__val_sam_deviceType= new CDataPointInfo();
            public static CDataPointInfo m_SAMSetup__val_sam_deviceConfigurationType= new CDataPointInfo();
            public static CDataPointInfo m_SAMSetup__st_sam_chargerFrequency= new CDataPointInfo();

            public static CDataPointInfo m_SAMConfiguration_009__val_sam_ambientTemperatureCount = new CDataPointInfo();


            /// <summary>
            /// The provisioning descriptors hold the battery and string assignments.
            /// </summary>
            public static CDataPointInfo m_SAMProvisioning__val_sam_assignedBatteryID= new CDataPointInfo();
            public static CDataPointInfo m_SAMProvisioning__val_sam_assignedStringID= new CDataPointInfo();

            /// <summary>
            /// COV_Register_SAM_Status reads this descriptor's report ID and offset to choose the
            /// field it subscribes to.
            /// </summary>
            public static CDataPointInfo m_SAMoperatingState = new CDataPointInfo();
            private static CDataPointInfo m_samResistanceTest = new CDataPointInfo();
            
            /// <summary>
            /// The commission descriptors are private, so only code inside SAM, such as
            /// Write_SamCommission, can reach them.
            /// </summary>
            private static CDataPointInfo m_SAMCommission__SAM_CommissionState = new CDataPointInfo();
            private static CDataPointInfo m_SAMCommission__val_sam_ec_stringCurrentAtCommission = new CDataPointInfo();
            private static CDataPointInfo m_SAMCommission__val_sam_ec_rippleCurrentAtCommission = new CDataPointInfo();
            private static CDataPointInfo m_SAMCommission__val_sam_floatCurrentAtCommission = new CDataPointInfo();
            private static CDataPointInfo m_SAMCommission__val_sam_tmp_ambientTempOneAtCommission = new CDataPointInfo();
            private static CDataPointInfo m_SAMCommission__val_sam_tmp_ambientTempTwoAtCommission = new CDataPointInfo();

            #endregion


            #region "Call on change"
            /// <summary>
            /// The registration is done at SUPERVISOR security level, like every write in
            /// Write_SamCommission.
            /// </summary>
            public static class COV
            {
                /// <summary>
                /// Registers for cov reports in SAM status
                /// </summary>
                public static V_ErrorCodes COV_Register_SAM_Status(vClient client, ushort MMX)
                {
                    V_ErrorCodes ret;

                    // The report ID, offset and width are read when the method is called, so a
                    // descriptor replaced earlier is picked up at once.
                    ushort RepoID = FDM_DataDefintionClass.SAM.m_SAMoperatingState.ReportID;
                    ushort offset = FDM_DataDefintionClass.SAM.m_SAMoperatingState.FieldOffset;
                    ushort NoW = FDM_DataDefintionClass.SAM.m_SAMoperatingState.FieldWidth;

                    // Only the report ID and the offset, narrowed to a byte, select the
                    // subscription.
                    ret = client.RegisterForCov(RepoID, (byte)offset, MMX, EnumSecLevel.SUPERVISOR);
                    if (ret != V_ErrorCodes.SUCCESS) return ret;
                    // The method returns the RegisterForCov status unchanged and makes no retry.
                    return ret;
                }
            }

            #endregion

        }

        #endregion

        #region "Strings and Alarms Configuration"

        public partial class Strings_AlarmsConfig
        {
            #region "General Alarm Config"

            /// <summary>
            /// Alarm Configuration: enables/disables all reporting on strings
            /// </summary>
            public static CDataPointInfo GlobalAlarmReportingEnable
            {
                // Each property here only reads or replaces a static backing field declared
                // elsewhere in the class; none of them talks to the device itself.
                get { return m_AlarmCnf__st_bstg_globalAlarmReportingEnable; }
                // The setter swaps the static field, so every later reader of the property,
                // anywhere in the program, gets the new descriptor.
                set { m_AlarmCnf__st_bstg_globalAlarmReportingEnable = value; }
            }
            public static CDataPointInfo AcknowledgeAlarms
            {
                // AcknowledgeAlarms works like the other properties, reading and replacing its own
                // static field.
                get { return m_AlarmCnf__st_bstg_acknowledgeAlarms; }
                set { m_AlarmCnf__st_bstg_acknowledgeAlarms = value; }
            }

            /// <summary>
            /// Alarm Configuration: Global Alarm Enable
            /// </summary>
            public static CDataPointInfo GlobalAlarmEnable
            {
                get { return m_AlarmCnf__st_bstg_globalAlarmEnable; }
                set { m_AlarmCnf__st_bstg_globalAlarmEnable = value; }
            }

            /// <summary>
            /// Alarm Configuration for Strings: enables specific string alarm
            /// </summary>
            public static CDataPointInfo AlarmEnableOnString
            {
                // The four string properties, for enable, latch, reporting and contact, each map
                // to their own backing field; the cell and Set B groups below repeat the same
                // four.
                get { return m_AlarmCnf__AlarmEnableOnString; }
                set { m_AlarmCnf__AlarmEnableOnString = value; }
            }

            /// <summary>
            /// Alarm Configuration for Strings: latches specific string alarm. Set to ON means: set alarm and wait for confirmation
            /// </summary>
            public static CDataPointInfo AlarmLatchOnString
            {
                get { return m_AlarmCnf__AlarmLatchOnString; }
                set { m_AlarmCnf__AlarmLatchOnString = value; }
            }

            /// <summary>
            /// Alarm Configuration for Strings: sends ON alarms via ACU. Set ON to see alarms on ACU.
            /// </summary>
            public static CDataPointInfo AlarmReportingOnString
            {
                get { return m_AlarmCnf__AlarmReportingOnString; }
                set { m_AlarmCnf__AlarmReportingOnString = value; }
            }

            /// <summary>
            /// Alarm Configuration for Strings: set alarm contact, set ON alarm will trigger MCB open
            /// </summary>
            public static CDataPointInfo AlarmContactOnString
            {
                get { return m_AlarmCnf__AlarmContactOnString; }
                set { m_AlarmCnf__AlarmContactOnString = value; }
            }

            /// <summary>
            /// Alarm Configuration for Cells: enables specific cell alarm
            /// </summary>
            public static CDataPointInfo AlarmEnableOnCell
            {
                // The cell properties map to backing fields separate from the string ones, so a
                // string descriptor and a cell descriptor can be changed on their own.
                get { return m_AlarmCnf__AlarmEnableOnCell; }
                set { m_AlarmCnf__AlarmEnableOnCell = value; }
            }

            /// <summary>
            /// Alarm Configuration for Cells: latches specific cell alarm. Set to ON means: set alarm and wait for confirmation
            /// </summary>
            public static CDataPointInfo AlarmLatchOnCell
            {
                get { return m_AlarmCnf__AlarmLatchOnCell; }
                set { m_AlarmCnf__AlarmLatchOnCell = value; }
            }

            /// <summary>
            /// Alarm Configuration for Cells: sends ON alarms via ACU. Set ON to see alarms on ACU.
            /// </summary>
            public static CDataPointInfo AlarmReportingOnCell
            {
                get { return m_AlarmCnf__AlarmReportingOnCell; }
                set { m_AlarmCnf__AlarmReportingOnCell = value; }
            }

            /// <summary>
            /// Alarm Configuration for Cells: set alarm contact, set ON alarm will trigger MCB open
            /// </summary>
            public static CDataPointInfo AlarmContactOnCell
            {
                get { return m_AlarmCnf__AlarmContactOnCell; }
                set { m_AlarmCnf__AlarmContactOnCell = value; }
            }

            #endregion

            #region "General Alarm Thresholds"

            /// <summary>
            /// Alarm Thresholds, enable the individual thresholds
            /// </summary>
            public static CDataPointInfo IndividualThresholdEnable
            {
                // IndividualThresholdEnable is kept apart from the low and high individual
                // temperature thresholds, each of which has its own descriptor.
                get { return m_AlarmThres__IndividualThresholdEnable; }
                set { m_AlarmThres__IndividualThresholdEnable = value; }
            }

            /// <summary>
            /// Alarm Thresholds, defines ambient temperature low global threshold
            /// </summary>
            public static CDataPointInfo AmbientTemperatureLowGlobalThreshold
            {
                // Each temperature threshold property returns only the descriptor. Any unit
                // conversion, such as the one Write_SamCommission applies, is up to the caller.
                get { return m_AlarmThres__val_bstg_tmp_ambientTemperatureLowGlobalThreshold; }
                set { m_AlarmThres__val_bstg_tmp_ambientTemperatureLowGlobalThreshold = value; }
            }

            /// <summary>
            /// Alarm Thresholds, defines ambient temperature high global threshold
            /// </summary>
            public static CDataPointInfo AmbientTemperatureHighGlobalThreshold
            {
                get { return m_AlarmThres__val_bstg_tmp_ambientTemperatureHighGlobalThreshold; }
                set { m_AlarmThres__val_bstg_tmp_ambientTemperatureHighGlobalThreshold = value;}
            }

            /// <summary>
            /// Alarm Thresholds, defines ambient temperature low individual threshold
            /// </summary>
            public static CDataPointInfo AmbientTemperatureLowIndividualThreshold
            {
                get { return m_AlarmThres__val_bstg_tmp_ambientTemperatureLowIndvThreshold; }
                set { m_AlarmThres__val_bstg_tmp_ambientTemperatureLowIndvThreshold = value;}
            }

            /// <summary>
            /// Alarm Thresholds, defines ambient temperature high individual threshold
            /// </summary>
            public static CDataPointInfo AmbientTemperatureHighIndividualThreshold
            {
                get { return m_AlarmThres__val_bstg_tmp_ambientTemperatureHighIndvThreshold; }
                set { m_AlarmThres__val_bstg_tmp_ambientTemperatureHighIndvThreshold = value; }
            }

            /// <summary>
            /// Alarm Thresholds, defines overall voltage low threshold
            /// </summary>
            public static CDataPointInfo OverallVoltageLowThreshold
            {
                // The overall voltage low and high thresholds have separate backing fields and do
                // not share one descriptor.
                get { return m_AlarmThres__val_bstg_ep_overallVoltageLowThreshold; }
                set { m_AlarmThres__val_bstg_ep_overallVoltageLowThreshold = value;}
            }

            /// <summary>
            /// Alarm Thresholds, defines overall voltage high threshold
            /// </summary>
            public static CDataPointInfo OverallVoltageHighThreshold
            {
                get { return m_AlarmThres__val_bstg_ep_overallVoltageHighThreshold; }
                set { m_AlarmThres__val_bstg_ep_overallVoltageHighThreshold = value;}
            }

            /// <summary>
            /// Alarm Thresholds, defines string current high threshold
            /// </summary>
            public static CDataPointInfo StringCurrentHighThreshold
            {
                // The current thresholds cover string current high, float current low and high,
                // and ripple current high; no string current low or ripple current low threshold
                // is exposed here.
                get { return m_AlarmThres__val_bstg_ec_stringCurrentHighThreshold; }
                set { m_AlarmThres__val_bstg_ec_stringCurrentHighThreshold = value;}
            }

            /// <summary>
            /// Alarm Thresholds, defines float current low threshold
            /// </summary>
            public static CDataPointInfo FloatCurrentLowThreshold
            {
                get { return m_AlarmThres__val_bstg_ec_floatCurrentLowThreshold; }
                set { m_AlarmThres__val_bstg_ec_floatCurrentLowThreshold = value;}
            }

            /// <summary>
            /// Alarm Thresholds, defines float current high threshold
            /// </summary>
            public static CDataPointInfo FloatCurrentHighThreshold
            {
                get { return m_AlarmThres__val_bstg_ec_floatCurrentHighThreshold; }
                set { m_AlarmThres__val_bstg_ec_floatCurrentHighThreshold = value; }
            }

            /// <summary>
            /// Alarm Thresholds, defines ripple current high threshold
            /// </summary>
            public static CDataPointInfo RippleCurrentHighThreshold
            {
                get { return m_AlarmThres__val_bstg_ec_rippleCurrentHighThreshold; }
                set { m_AlarmThres__val_bstg_ec_rippleCurrentHighThreshold = value;}
            }

            /// <summary>
            /// Alarm Thresholds, defines cell voltage low global threshold
            /// </summary>
            public static CDataPointInfo CellVoltageLowGlobalThreshold
            {
                // The cell voltage, cell temperature and internal resistance limits each come as a
                // global low and high pair.
                get { return m_AlarmThres__val_bstg_ep_cellVoltageLowGlobalThreshold; }
                set { m_AlarmThres__val_bstg_ep_cellVoltageLowGlobalThreshold = value;}
            }

            /// <summary>
            /// Alarm Thresholds, defines cell voltage high global threshold
            /// </summary>
            public static CDataPointInfo CellVoltageHighGlobalThreshold
            {
                get { return m_AlarmThres__val_bstg_ep_cellVoltageHighGlobalThreshold; }
                set { m_AlarmThres__val_bstg_ep_cellVoltageHighGlobalThreshold = value; }
            }

            /// <summary>
            /// Alarm Thresholds, defines cell temperature low threshold
            /// </summary>
            public static CDataPointInfo CellTemperatureLowGlobalThreshold
            {
                get { return m_AlarmThres__val_bstg_tmp_cellTemperatureLowGlobalThreshold; }
                set { m_AlarmThres__val_bstg_tmp_cellTemperatureLowGlobalThreshold = value;}
            }

            /// <summary>
            /// Alarm Thresholds, defines cell temperature high threshold
            /// </summary>
            public static CDataPointInfo CellTemperatureHighGlobalThreshold
            {
                get { return m_AlarmThres__val_bstg_tmp_cellTemperatureHighGlobalThreshold; }
                set { m_AlarmThres__val_bstg_tmp_cellTemperatureHighGlobalThreshold = value;}
            }

            /// <summary>
            /// Alarm Thresholds, defines cell resistance low threshold
            /// </summary>
            public static CDataPointInfo InternalResistanceLowGlobalThreshold
            {
                get { return m_AlarmThres__val_bstg_internalResistanceLowGlobalThreshold; }
                set { m_AlarmThres__val_bstg_internalResistanceLowGlobalThreshold = value;}
            }

            /// <summary>
            /// Alarm Thresholds, defines cell resistance high threshold
            /// </summary>
            public static CDataPointInfo InternalResistanceHighGlobalThreshold
            {
                get { return m_AlarmThres__val_bstg_internalResistanceHighGlobalThreshold; }
                set { m_AlarmThres__val_bstg_internalResistanceHighGlobalThreshold = value;}
            }

            /// <summary>
            /// Alarm Thresholds, defines intercell resistance high threshold
            /// </summary>
            public static CDataPointInfo InterCellResistanceHighGlobalThreshold
            {
                // The inter-cell resistance, inter-cell voltage discharge and intertier resistance
                // thresholds each have a single global descriptor, with no low or high partner.
                get { return m_AlarmThres__val_bstg_interCellResistanceHighGlobalThreshold; }
                set { m_AlarmThres__val_bstg_interCellResistanceHighGlobalThreshold = value; }
            }

            /// <summary>
            /// Alarm Thresholds, defines inter cell voltage discharge threshold
            /// </summary>
            public static CDataPointInfo InterCellVoltageDischargeGlobalThreshold
            {
                get { return m_AlarmThres__val_bstg_ep_interCellVoltageDischargeGlobalThreshold; }
                set { m_AlarmThres__val_bstg_ep_interCellVoltageDischargeGlobalThreshold = value; }
            }

            /// <summary>
            /// Alarm Thresholds, defines intertier resistance high threshold
            /// </summary>
            public static CDataPointInfo IntertierResistanceHighGlobalThreshold
            {
                get { return m_AlarmThres__val_bstg_intertierResistanceHighGlobalThreshold; }
                set { m_AlarmThres__val_bstg_intertierResistanceHighGlobalThreshold = value; }
            }


            /// <summary>
            /// Alarm Thresholds, defines max cell to cell temperature deviation
            /// </summary>
            public static CDataPointInfo MaxCellToCellTemperatureDeviationThreshold
            {
                // The two deviation thresholds hold the largest spread allowed, one between cells
                // and one between a cell and ambient.
                get { return m_AlarmThres__val_bstg_tmp_maxCellToCellTemperatureDeviationThreshold; }
                set { m_AlarmThres__val_bstg_tmp_maxCellToCellTemperatureDeviationThreshold = value;}
            }

            /// <summary>
            /// Alarm Thresholds, defines max cell to ambient temperature deviation
            /// </summary>
            public static CDataPointInfo MaxCellToAmbientTemperatureDeviationThreshold
            {
                get { return m_AlarmThres__val_bstg_tmp_maxCellToAmbientTemperatureDeviationThreshold; }
                set { m_AlarmThres__val_bstg_tmp_maxCellToAmbientTemperatureDeviationThreshold = value;}
            }
            #endregion

            #region "Strings B Alarms Config"
            /// <summary>
            /// Alarm Configuration for Strings B: enables specific string alarm
            /// </summary>
            public static CDataPointInfo AlarmEnableOnStringSetB
            {
                // The Set B properties map to fields separate from the first string group's, so
                // the two groups of strings can be set up on their own.
                get { return m_AlarmCnf__AlarmEnableOnStringSetB; }
                set { m_AlarmCnf__AlarmEnableOnStringSetB = value;}
            }

            /// <summary>
            /// Alarm Configuration for Strings B: latches specific string alarm. Set to ON means: set alarm and wait for confirmation
            /// </summary>
            public static CDataPointInfo AlarmLatchOnStringSetB
            {
                get { return m_AlarmCnf__AlarmLatchOnStringSetB; }
                set { m_AlarmCnf__AlarmLatchOnStringSetB = value;}
            }

            /// <summary>
            /// Alarm Configuration for Strings B: sends ON alarms via ACU. Set ON to see alarms on ACU.
            /// </summary>
            public static CDataPointInfo AlarmReportingOnStringSetB
            {
                get { return m_AlarmCnf__AlarmReportingOnStringSetB; }
                set { m_AlarmCnf__AlarmReportingOnStringSetB = value;}
            }

            /// <summary>
            /// Alarm Configuration for Strings B: set alarm contact, set ON alarm will trigger MCB open
            /// </summary>
            public static CDataPointInfo AlarmContactOnStringSetB
            {
                // Like AlarmContactOnString, this holds the contact setting, but only for the Set
                // B strings.
                get { return m_AlarmCnf__AlarmContactOnStringSetB; }
                set { m_AlarmCnf__AlarmContactOnStringSetB = value;}
            }
            #endregion
        }
        #endregion
    }
}
