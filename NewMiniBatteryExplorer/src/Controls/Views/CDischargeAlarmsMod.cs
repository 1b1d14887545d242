/*
 * Connects a discharge-alarm view to the discharge record that the VOW manager keeps for one
 * battery string. UpdateView looks up the record for the selected string. It turns the record into
 * five alarm rows plus the log thresholds, the detection trigger and the Peukert value, and loads
 * them into the view. DoCommit works in the opposite direction. It first pulls the control values
 * back with the view's UpdateData, then copies them onto a clone of the record, creating the
 * record if it is missing. It then sends that clone as a write request through HALSetupMode.
 * Commits always act on the string last passed to UpdateView, and both paths record errors for
 * LastErrorDescription instead of throwing.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Collections.Generic;
using System.Linq;
using BLayer.HW;
using HardwareStartupConfig = BLayer.HW.HardwareStartupConfig;
using BLayer.VOW.Entities;
using NewMiniBatteryExplorer.Hardware;


namespace NewMiniBatteryExplorer.Controls.Views
{
    /// <summary>
    /// Class for a Discharge alarms control. Encapsulates all the discharge alarm settings
    /// Including ability to commit the configuration issues to the system
    /// </summary>
    public class CDischargeAlarmsMod
    {

        #region Private Interface

        /// <summary>
        /// The view being driven. UpdateView writes into its properties and its AlarmSettings list,
        /// and DoCommit reads them back from the same places.
        /// </summary>
        private IDischargeAlarmsView m_view;
        /// <summary>
        /// Write type copied into each request's WriteType. It changes through the CommitMode
        /// setter or the DoCommit(Enum_WriteType) overload, and it stays in effect for all later
        /// commits.
        /// </summary>
        private Enum_WriteType m_commitMode;
        /// <summary>
        /// The string whose discharge record is read and written. It is replaced on every
        /// UpdateView call. Until the first call, it is the empty StringBO created in the
        /// constructor.
        /// </summary>
        private StringBO m_selectedString;
        /// <summary>
        /// Message from the most recent UpdateView or DoCommit. Each of those methods clears it at
        /// the start, and it is set on a caught exception or a failed hardware write.
        /// </summary>
        string m_lastErrorDesc;

        #endregion

        #region Constructors
        /// <summary>
        /// Construct with view to use - typically user control
        /// </summary>
        public CDischargeAlarmsMod(IDischargeAlarmsView view, Enum_WriteType commitMode)
        {
            // The view is dereferenced below to hook its Apply event, so a null view throws during
            // construction.
            m_view = view;
            m_commitMode = commitMode; //set initial commit mode from param
            m_lastErrorDesc = string.Empty;
            m_selectedString = new StringBO();

            // Apply on the view runs a full commit with granularity All. The handler discards the
            // bool result, so a failed Apply is visible only through LastErrorDescription.
            m_view.OnApplySelected += new EventHandler(m_view_OnApplySelected);
        }


        // User has pressed Apply button; apply all changes to ALL discharge config settings for this string
        void m_view_OnApplySelected(object sender, EventArgs e)
        {
            // Default behavior is to apply all of the discharge config settings to this string:
            bool ret = DoCommit(HardwareStartupConfig.StringDischargeAlarmThresholdWriteReq.EnumWriteRequestGranularity.All);
        }
        #endregion


        #region Properties
        /// <summary>
        /// Available for testing at Form level
        /// </summary>
        public IDischargeAlarmsView View
        {
            get { return m_view;}
        }

        /// <summary>
        /// property access for external control of property
        /// </summary>
        public Enum_WriteType CommitMode
        {
            get { return m_commitMode; }
            set{ m_commitMode = value;}
        }
        #endregion


        #region Public Interface
        /// <summary>
        /// For updating with new string selection. Read data from system.
        /// For new system providing DATA ONLY that VOW can use to manage and provide to this function.
        /// </summary>
        public void UpdateView(StringBO selectedString)
        {
            // Every exception inside this block is caught and its message kept for
            // LastErrorDescription. The view is then left in whatever partly refreshed state it
            // had reached, and its UpdateView is not called.
            try
            {
                // Stored first, so a later DoCommit targets this string even if the lookup or view
                // update below throws.
                m_selectedString = selectedString;
                m_lastErrorDesc = string.Empty;
                //is data available?

                bool isValidData = false;

                // The lookup is keyed by battery ID and string ID. Null means no discharge record
                // exists yet for this string; DoCommit creates one on its first write.
                StringDischargeBO stringDischargeBo = m_selectedString.VOWMgr.FindStringDischarge(m_selectedString.Data.BatteryID, 
                    m_selectedString.Data.ID);

                isValidData = stringDischargeBo != null;

                // Cleared unconditionally, so a string without a record shows an empty alarm list
                // rather than the previous string's rows.
                m_view.AlarmSettings.Clear();
                if(isValidData)
                {
                    List<CDischargeAlarmSettings> alarmSettings;
                    // GetAlarmSettings always returns five rows in this fixed order:
                    // DischargeEvent, LowCellVoltage, LowOverallVoltage, HighStringCurrent,
                    // MaxDischargeTime.
                    alarmSettings = GetAlarmSettings(stringDischargeBo.Data);

                    if (alarmSettings != null && alarmSettings.Count > 0)
                    {
                        // The view's list receives the same objects as alarmSettings, so the
                        // IsDisabled flags set in the loop below are seen through the view's list
                        // too.
                        m_view.AlarmSettings.AddRange(alarmSettings);
                    }

                    // Additional special handling of HighStringCurrent alarm
                    foreach (CDischargeAlarmSettings dischargeAlarm in alarmSettings)
                    {
                        // Only the HighStringCurrent row can become disabled, and only while the
                        // string's own current monitoring is set to Disabled. Every other row, and
                        // HighStringCurrent when monitoring is on, gets IsDisabled false
                        // explicitly.
                        if (dischargeAlarm.AlarmType == Enum_DischargeAlarmType.HighStringCurrent &&
                            m_selectedString.Data.Enable_StringCurrentMonitoring == EnumMonitorEnable.Disabled)
                        {
                            // Special case: Underlying string current monitoring has been DISABLED!
                            //  - In this case, we should disable the string current monitor:
                            dischargeAlarm.IsDisabled = true;
                        }
                        else
                        {
                            dischargeAlarm.IsDisabled = false;
                        }
                    }

                }

                //potential problem! effects of late binding can cause trouble if you forget to update the values
                //in the view first - fix to reduce late binding issues.
                m_view.CellVoltage = m_view.OverallVoltage = m_view.StringCurrent = 0.0f;
                if (isValidData)
                {
                    // The three log thresholds are copied straight from the record. Without a
                    // record they stay at the 0 set just above.
                    m_view.CellVoltage = stringDischargeBo.Data.DischThreshold_CellVoltageLog;
                    m_view.OverallVoltage = stringDischargeBo.Data.DischThreshold_OverallVoltageLog;
                    m_view.StringCurrent = stringDischargeBo.Data.DischThreshold_StringCurrentLog;
                }

                m_view.DischargeDetectionMethod = Enum_DischargeDetectionMethod.enUnknown; // default is unknown for radio checkboxes!
                m_view.LevelAmps = 0f;
                if (isValidData)
                {
                    // LevelAmps carries the threshold for whichever trigger is active: the current
                    // trigger threshold for Current, and the voltage trigger threshold for
                    // Voltage. Any other trigger value leaves the method at enUnknown and
                    // LevelAmps at 0, exactly as when no record exists.
                    switch (stringDischargeBo.Data.TriggerForDischarge)
                    {
                        case Enum_DischargeTrigger.Current:
                            m_view.DischargeDetectionMethod = Enum_DischargeDetectionMethod.enCurrentMode;
                            m_view.LevelAmps = stringDischargeBo.Data.DischThreshold_CurrentTrigger;
                            break;
                        case Enum_DischargeTrigger.Voltage:
                            m_view.DischargeDetectionMethod = Enum_DischargeDetectionMethod.enVoltageMode;
                            m_view.LevelAmps = stringDischargeBo.Data.DischThreshold_VoltageTrigger;
                            break;
                    }
                }

                // The Peukert constant is shown as stored, or 0 when the string has no record.
                m_view.PeukertNumber = 0.0f;
                if (isValidData)
                {
                    m_view.PeukertNumber = stringDischargeBo.Data.PeukertConstant;
                }


                // Called last, so the view renders only after every property and the alarm list
                // hold the new string's values.
                m_view.UpdateView();
            }
            catch (Exception e3)
            {
                Debug.WriteLine(e3.ToString());
                // The message is what LastErrorDescription returns; the full exception text goes
                // only to debug output.
                m_lastErrorDesc = e3.Message;
            }
        }

        /// <summary>
        /// Commit changes to hardware system directly for all changes
        /// </summary>
        public bool DoCommit()
        {
            // Order is default out-of-box value complete (all settings applied)!
            bool ret = DoCommit(HardwareStartupConfig.StringDischargeAlarmThresholdWriteReq.EnumWriteRequestGranularity.All);
            // Uses whatever CommitMode is currently set, and always writes the full set of values.
            return ret;
        }

        /// <summary>
        /// Commit changes to hardware system directly for all changes
        /// </summary>
        public bool DoCommit(Enum_WriteType commitMode)
        {
            // The passed write type replaces the stored one permanently, so later commits through
            // the other overloads use it as well.
            m_commitMode = commitMode;
            // Order is default out-of-box value complete (all settings applied)!
            bool ret = DoCommit(HardwareStartupConfig.StringDischargeAlarmThresholdWriteReq.EnumWriteRequestGranularity.All);
            return ret;
        }

        /// <summary>
        /// Commit changes to hardware system, with granularity parameter
        /// (Parameter added to allow partial writes (specific alarm configuration writes)
        /// </summary>
        public bool DoCommit(HardwareStartupConfig.StringDischargeAlarmThresholdWriteReq.EnumWriteRequestGranularity granularity)
        {
            // Stays false on any failure: a record that could not be found or created, a failed
            // hardware write, or an exception.
            bool ret = false;

            // UpdateData runs before anything else is read. This way the view properties and
            // AlarmSettings used below hold what the user entered, not what UpdateView last loaded
            // into them.
            try
            {
                //update view from controls
                m_view.UpdateData(); // save latest control values into local memory thresholds
                
                HardwareStartupConfig.StringDischargeAlarmThresholdWriteReq wReq = new HardwareStartupConfig.StringDischargeAlarmThresholdWriteReq();
                // Response object passed to Write_Req. Its ToString becomes the error text when
                // the write fails.
                CAbsHWResponse wResp = new CAbsHWResponse();
                    
                m_lastErrorDesc = string.Empty;

                // Looked up again at commit time instead of reusing the result from UpdateView, so
                // the record is whatever the manager holds now.
                StringDischargeBO stringDischargeBo = m_selectedString.VOWMgr.FindStringDischarge(m_selectedString.Data.BatteryID, 
                    m_selectedString.Data.ID);

                // If nothing found, then MUST make a new row for Discharge alarm!
                if (null == stringDischargeBo)
                {
                    // A missing record is created through the system controller's VOW for the
                    // selected string. If that also returns null, nothing below runs and no
                    // request is sent.
                    stringDischargeBo = SystemController.SystemControllerClass.Instance.VOW.CreateStringDischarge(m_selectedString);
                }

                ret = stringDischargeBo != null;

                if (!ret)
                {
                    // The error text is set here, and every later step is guarded by ret, so the
                    // method returns false with this message.
                    m_lastErrorDesc = "Internal error, can't create string discharge node";
                }
                 
                StringDischargeData modData = null;
                
                if (ret) 
                {
                    // All edits go to the object returned by Clone(), which later becomes the
                    // request's Data. Fields outside the chosen granularity keep the values they
                    // had in the stored record.
                    modData = (StringDischargeData)stringDischargeBo.Data.Clone();
                    // The request is addressed by the same battery ID and string ID used for the
                    // lookup.
                    wReq.BatteryID = m_selectedString.Data.BatteryID;
                    wReq.StringID = m_selectedString.Data.ID;
                    wReq.Granularity = granularity; // Allow overriden write configuration type to write singified subset of 
                                                    // values during commit (Useful for individual alarm configuration writing)
                    wReq.WriteType = m_commitMode;          //setup specific write type (local, broadcast, pc only)
                }
      
                //commit alarm chasis
               if (ret && (granularity == HardwareStartupConfig.StringDischargeAlarmThresholdWriteReq.EnumWriteRequestGranularity.All ||
                   granularity == HardwareStartupConfig.StringDischargeAlarmThresholdWriteReq.EnumWriteRequestGranularity.OperationalParams_AlarmThresholdEnables))
                {
               
                    // Rows are matched to record fields by AlarmType. A type missing from the
                    // view's list leaves its fields as cloned. A type that appears twice is
                    // applied twice, and the later row wins.
                    foreach (CDischargeAlarmSettings dischargeSetting in m_view.AlarmSettings)
                    {
                        switch (dischargeSetting.AlarmType)
                        {
                            // DischargeEvent has no threshold field, so only its enable, report,
                            // contact and latch flags are copied.
                            case Enum_DischargeAlarmType.DischargeEvent: 
                                    if (dischargeSetting.AlarmEnabled) {
                                        modData.DischAlarmEnable_DischargeDetected = Enum_DischargeEnableDisable.Enabled;
                                    }
                                    else {
                                        modData.DischAlarmEnable_DischargeDetected = Enum_DischargeEnableDisable.Disabled;
                                    }

                                    if ( dischargeSetting.ReportEnabled ) {
                                        modData.DischAlarmReporting_DischargeDetected = Enum_DischargeEnableDisable.Enabled;
                                    }
                                    else {
                                        modData.DischAlarmReporting_DischargeDetected = Enum_DischargeEnableDisable.Disabled;
                                    }

                                    // Maintenance is checked after Critical, so if both boxes are
                                    // set the contact ends up as Maintenance. If neither is set,
                                    // the cloned contact value is kept unchanged. The same rule
                                    // applies to every alarm type below.
                                    if( dischargeSetting.CriticalContact ) {
                                        modData.DischAlarmContact_DischargeDetected = Enum_DischargeContactType.Critical;
                                    }

                                    if( dischargeSetting.MaintenanceContact ) {
                                        modData.DischAlarmContact_DischargeDetected = Enum_DischargeContactType.Maintenance;
                                    }

                                    if( dischargeSetting.LatchEvent ) {
                                        modData.DischAlarmLatch_DischargeDetected = Enum_DischargeLatchingType.Latched;
                                    }
                                    else {
                                        modData.DischAlarmLatch_DischargeDetected = Enum_DischargeLatchingType.Unlatched;
                                    }

                                break;
                            // Same flag mapping as DischargeEvent, plus the row's ThresholdValue
                            // copied into the low cell voltage threshold.
                            case Enum_DischargeAlarmType.LowCellVoltage:
                                    if( dischargeSetting.AlarmEnabled ) {
                                        modData.DischAlarmEnable_LowCellVoltage = Enum_DischargeEnableDisable.Enabled;
                                    }
                                    else {
                                        modData.DischAlarmEnable_LowCellVoltage = Enum_DischargeEnableDisable.Disabled;
                                    }

                                    if( dischargeSetting.ReportEnabled ) {
                                        modData.DischAlarmReporting_LowCellVoltage = Enum_DischargeEnableDisable.Enabled;
                                    }
                                    else {
                                        modData.DischAlarmReporting_LowCellVoltage = Enum_DischargeEnableDisable.Disabled;
                                    }

                                    if( dischargeSetting.CriticalContact ) {
                                        modData.DischAlarmContact_LowCellVoltage = Enum_DischargeContactType.Critical;
                                    }

                                    if( dischargeSetting.MaintenanceContact ) {
                                        modData.DischAlarmContact_LowCellVoltage = Enum_DischargeContactType.Maintenance;
                                    }

                                    if( dischargeSetting.LatchEvent ) {
                                        modData.DischAlarmLatch_LowCellVoltage = Enum_DischargeLatchingType.Latched;
                                    }
                                    else {
                                        modData.DischAlarmLatch_LowCellVoltage = Enum_DischargeLatchingType.Unlatched;
                                    }
                                    modData.DischThreshold_LowCellVoltage = dischargeSetting.ThresholdValue;

                                break;
                            // Same mapping, with the threshold going to
                            // DischThreshold_LowOverallVoltage.
                            case Enum_DischargeAlarmType.LowOverallVoltage : 
                                    if( dischargeSetting.AlarmEnabled ) {
                                        modData.DischAlarmEnable_LowOverallVoltage = Enum_DischargeEnableDisable.Enabled;
                                    }
                                    else {
                                        modData.DischAlarmEnable_LowOverallVoltage = Enum_DischargeEnableDisable.Disabled;
                                    }

                                    if( dischargeSetting.ReportEnabled ) {
                                        modData.DischAlarmReporting_LowOverallVoltage = Enum_DischargeEnableDisable.Enabled;
                                    }
                                    else {
                                        modData.DischAlarmReporting_LowOverallVoltage = Enum_DischargeEnableDisable.Disabled;
                                    }

                                    if( dischargeSetting.CriticalContact ) {
                                        modData.DischAlarmContact_LowOverallVoltage = Enum_DischargeContactType.Critical;
                                    }

                                    if( dischargeSetting.MaintenanceContact ) {
                                        modData.DischAlarmContact_LowOverallVoltage = Enum_DischargeContactType.Maintenance;
                                    }

                                    if( dischargeSetting.LatchEvent ) {
                                        modData.DischAlarmLatch_LowOverallVoltage = Enum_DischargeLatchingType.Latched;
                                    }
                                    else {
                                        modData.DischAlarmLatch_LowOverallVoltage = Enum_DischargeLatchingType.Unlatched;
                                    }
                                    modData.DischThreshold_LowOverallVoltage = dischargeSetting.ThresholdValue;
                                break;
                            // Same mapping. The threshold is written even when UpdateView marked
                            // this row IsDisabled, because that flag is not checked here.
                            case Enum_DischargeAlarmType.HighStringCurrent : 
                                    if( dischargeSetting.AlarmEnabled ) {
                                        modData.DischAlarmEnable_HighStringCurrent = Enum_DischargeEnableDisable.Enabled;
                                    }
                                    else {
                                        modData.DischAlarmEnable_HighStringCurrent = Enum_DischargeEnableDisable.Disabled;
                                    }

                                    if( dischargeSetting.ReportEnabled ) {
                                        modData.DischAlarmReporting_HighStringCurrent = Enum_DischargeEnableDisable.Enabled;
                                    }
                                    else {
                                        modData.DischAlarmReporting_HighStringCurrent = Enum_DischargeEnableDisable.Disabled;
                                    }

                                    if( dischargeSetting.CriticalContact ) {
                                        modData.DischAlarmContact_HighStringCurrent = Enum_DischargeContactType.Critical;
                                    }

                                    if( dischargeSetting.MaintenanceContact ) {
                                        modData.DischAlarmContact_HighStringCurrent = Enum_DischargeContactType.Maintenance;
                                    }

                                    if( dischargeSetting.LatchEvent ) {
                                        modData.DischAlarmLatch_HighStringCurrent = Enum_DischargeLatchingType.Latched;
                                    }
                                    else {
                                        modData.DischAlarmLatch_HighStringCurrent = Enum_DischargeLatchingType.Unlatched;
                                    }
                                    modData.DischThreshold_HighStringCurrent = dischargeSetting.ThresholdValue;

                                break;
                            // MaxDischargeTime maps onto the MaxTimeExceeded fields, and its
                            // threshold goes to DischThreshold_MaxTimeAllowed.
                            case Enum_DischargeAlarmType.MaxDischargeTime :
                                    if( dischargeSetting.AlarmEnabled ) {
                                        modData.DischAlarmEnable_MaxTimeExceeded = Enum_DischargeEnableDisable.Enabled;
                                    }
                                    else {
                                        modData.DischAlarmEnable_MaxTimeExceeded = Enum_DischargeEnableDisable.Disabled;
                                    }

                                    if( dischargeSetting.ReportEnabled ) {
                                        modData.DischAlarmReporting_MaxTimeExceeded = Enum_DischargeEnableDisable.Enabled;
                                    }
                                    else {
                                        modData.DischAlarmReporting_MaxTimeExceeded = Enum_DischargeEnableDisable.Disabled;
                                    }

                                    if( dischargeSetting.CriticalContact ) {
                                        modData.DischAlarmContact_MaxTimeExceeded = Enum_DischargeContactType.Critical;
                                    }

                                    if( dischargeSetting.MaintenanceContact ) {
                                        modData.DischAlarmContact_MaxTimeExceeded = Enum_DischargeContactType.Maintenance;
                                    }

                                    if( dischargeSetting.LatchEvent ) {
                                        modData.DischAlarmLatch_MaxTimeExceeded = Enum_DischargeLatchingType.Latched;
                                    }
                                    else {
                                        modData.DischAlarmLatch_MaxTimeExceeded = Enum_DischargeLatchingType.Unlatched;
                                    }
                                    modData.DischThreshold_MaxTimeAllowed = dischargeSetting.ThresholdValue;
                                break;
                        }
                    }
                }

                //commit trigger
                if (ret && (granularity == HardwareStartupConfig.StringDischargeAlarmThresholdWriteReq.EnumWriteRequestGranularity.All ||
                    granularity == HardwareStartupConfig.StringDischargeAlarmThresholdWriteReq.EnumWriteRequestGranularity.OperationalParams_DischargeDetectionMethod))
                {
                    // Only enCurrentMode selects the current trigger; enVoltageMode and enUnknown
                    // both fall to the voltage trigger. LevelAmps is written only into the
                    // threshold for the chosen trigger, so the other trigger's threshold stays as
                    // cloned. Example: mode enUnknown with LevelAmps 12 writes TriggerForDischarge
                    // Voltage and DischThreshold_VoltageTrigger 12.
                    if( m_view.DischargeDetectionMethod == Enum_DischargeDetectionMethod.enCurrentMode )
                    {
                        modData.TriggerForDischarge = Enum_DischargeTrigger.Current;
                        modData.DischThreshold_CurrentTrigger = m_view.LevelAmps;
                    }
                    else
                    {
                        modData.TriggerForDischarge = Enum_DischargeTrigger.Voltage;
                        modData.DischThreshold_VoltageTrigger = m_view.LevelAmps;
                    }
                }

                //commit peukert numbe
                if (ret && (granularity == HardwareStartupConfig.StringDischargeAlarmThresholdWriteReq.EnumWriteRequestGranularity.All ||
                    granularity == HardwareStartupConfig.StringDischargeAlarmThresholdWriteReq.EnumWriteRequestGranularity.OperationalParams_TimeToGo))
                {
                    // Written only for granularity All or OperationalParams_TimeToGo.
                    modData.PeukertConstant = m_view.PeukertNumber;
                }
                    
                //commit logical limits
                if (ret && (granularity == HardwareStartupConfig.StringDischargeAlarmThresholdWriteReq.EnumWriteRequestGranularity.All ||
                    granularity == HardwareStartupConfig.StringDischargeAlarmThresholdWriteReq.EnumWriteRequestGranularity.OperationalParams_DeviationStorageThresholds))
                {
                    // The three log thresholds are written only for granularity All or
                    // OperationalParams_DeviationStorageThresholds.
                    modData.DischThreshold_CellVoltageLog = m_view.CellVoltage;
                    modData.DischThreshold_OverallVoltageLog = m_view.OverallVoltage;
                    modData.DischThreshold_StringCurrentLog = m_view.StringCurrent;
                }

                // A granularity value other than the five checked above runs none of the blocks,
                // but the request is still sent, carrying the record's cloned values unchanged.
                if (ret) wReq.Data = modData;
                

                //at end send the write request
                if (ret)
                {
                    // The bool returned by the HALSetupMode singleton's Write_Req becomes this
                    // method's result. It is reached only when a record was found or created.
                    ret = HALSetupMode.Instance.Write_Req<HardwareStartupConfig.StringDischargeAlarmThresholdWriteReq,CAbsHWResponse>(wReq,wResp);
                    if (!ret)
                    {
                        // The failure text comes from the response object, not from an exception.
                        m_lastErrorDesc = wResp.ToString();
                    }
                }
            }
            catch (Exception exc)
            {
                // An exception from any step, including the view's UpdateData, becomes a false
                // result, with its message kept for LastErrorDescription.
                ret = false;
                Debug.WriteLine(exc.ToString());
                m_lastErrorDesc = exc.Message;
            }
            return ret;
        }

        /// <summary>
        /// For error details
        /// </summary>
        public string LastErrorDescription
        {
            get { return m_lastErrorDesc; }
        }
        #endregion

        #region Private Interface
        /// <summary>
        /// Maps the record's flat per-alarm fields to one settings object per alarm type. Each
        /// boolean is true only when its field equals Enabled, Latched, Critical or Maintenance, so
        /// any other enum value reads as false. Critical and Maintenance come from a single contact
        /// field, so at most one of the two is true, and both are false for any other contact
        /// value.
        /// </summary>
        private List<CDischargeAlarmSettings> GetAlarmSettings(StringDischargeData stringDischargeData) {

            List<CDischargeAlarmSettings> alarmSettings = new List<CDischargeAlarmSettings>();

            // 1.) Discharge detected alarm
            CDischargeAlarmSettings alarmSetting = new CDischargeAlarmSettings(Enum_DischargeAlarmType.DischargeEvent);

            // Discharge Detected alarm settings
            alarmSetting.AlarmEnabled = stringDischargeData.DischAlarmEnable_DischargeDetected == Enum_DischargeEnableDisable.Enabled;   
            alarmSetting.ReportEnabled = stringDischargeData.DischAlarmReporting_DischargeDetected == Enum_DischargeEnableDisable.Enabled;  

            alarmSetting.CriticalContact = stringDischargeData.DischAlarmContact_DischargeDetected == Enum_DischargeContactType.Critical;     
            alarmSetting.MaintenanceContact = stringDischargeData.DischAlarmContact_DischargeDetected == Enum_DischargeContactType.Maintenance;  

            alarmSetting.LatchEvent = stringDischargeData.DischAlarmLatch_DischargeDetected == Enum_DischargeLatchingType.Latched;  
            alarmSetting.ReportEnabled = stringDischargeData.DischAlarmReporting_DischargeDetected == Enum_DischargeEnableDisable.Enabled;  
            // DischargeEvent has no stored threshold, so 0f is used and DoCommit never writes it
            // back.
            alarmSetting.ThresholdValue = 0f; // DischThreshold_... not written for EnumDischargeAlarmType.DischargeEvent

            alarmSettings.Add(alarmSetting);

            // 2.) Low cell voltage alarm
            alarmSetting = new CDischargeAlarmSettings(Enum_DischargeAlarmType.LowCellVoltage);

            // Low Cell Voltage alarm settings
            alarmSetting.AlarmEnabled = stringDischargeData.DischAlarmEnable_LowCellVoltage == Enum_DischargeEnableDisable.Enabled;   
            alarmSetting.ReportEnabled = stringDischargeData.DischAlarmReporting_LowCellVoltage == Enum_DischargeEnableDisable.Enabled;  

            alarmSetting.CriticalContact = stringDischargeData.DischAlarmContact_LowCellVoltage == Enum_DischargeContactType.Critical;    
            alarmSetting.MaintenanceContact = stringDischargeData.DischAlarmContact_LowCellVoltage == Enum_DischargeContactType.Maintenance; 

            alarmSetting.LatchEvent = stringDischargeData.DischAlarmLatch_LowCellVoltage == Enum_DischargeLatchingType.Latched;  
            alarmSetting.ReportEnabled = stringDischargeData.DischAlarmReporting_LowCellVoltage == Enum_DischargeEnableDisable.Enabled; 
            // Each threshold is read from the same field that DoCommit writes it back to, so a
            // load followed by a commit with no edits rewrites the same values.
            alarmSetting.ThresholdValue = stringDischargeData.DischThreshold_LowCellVoltage;

            alarmSettings.Add(alarmSetting);

            // 3.) Low overall voltage alarm
            alarmSetting = new CDischargeAlarmSettings(Enum_DischargeAlarmType.LowOverallVoltage);

            // Low Overall Voltage alarm settings
            alarmSetting.AlarmEnabled = stringDischargeData.DischAlarmEnable_LowOverallVoltage == Enum_DischargeEnableDisable.Enabled;   
            alarmSetting.ReportEnabled = stringDischargeData.DischAlarmReporting_LowOverallVoltage == Enum_DischargeEnableDisable.Enabled; 

            alarmSetting.CriticalContact = stringDischargeData.DischAlarmContact_LowOverallVoltage == Enum_DischargeContactType.Critical;   
            alarmSetting.MaintenanceContact = stringDischargeData.DischAlarmContact_LowOverallVoltage == Enum_DischargeContactType.Maintenance; 

            alarmSetting.LatchEvent = stringDischargeData.DischAlarmLatch_LowOverallVoltage == Enum_DischargeLatchingType.Latched;  
            alarmSetting.ReportEnabled = stringDischargeData.DischAlarmReporting_LowOverallVoltage == Enum_DischargeEnableDisable.Enabled; 
            alarmSetting.ThresholdValue = stringDischargeData.DischThreshold_LowOverallVoltage;

            alarmSettings.Add(alarmSetting);

            // 4.) High String Current alarm
            alarmSetting = new CDischargeAlarmSettings(Enum_DischargeAlarmType.HighStringCurrent);

            // High String Current alarm settings
            alarmSetting.AlarmEnabled = stringDischargeData.DischAlarmEnable_HighStringCurrent == Enum_DischargeEnableDisable.Enabled; 
            alarmSetting.ReportEnabled = stringDischargeData.DischAlarmReporting_HighStringCurrent == Enum_DischargeEnableDisable.Enabled; 

            alarmSetting.CriticalContact = stringDischargeData.DischAlarmContact_HighStringCurrent == Enum_DischargeContactType.Critical;  
            alarmSetting.MaintenanceContact = stringDischargeData.DischAlarmContact_HighStringCurrent == Enum_DischargeContactType.Maintenance;

            alarmSetting.LatchEvent = stringDischargeData.DischAlarmLatch_HighStringCurrent == Enum_DischargeLatchingType.Latched; 
            alarmSetting.ReportEnabled = stringDischargeData.DischAlarmReporting_HighStringCurrent == Enum_DischargeEnableDisable.Enabled;    
            alarmSetting.ThresholdValue = stringDischargeData.DischThreshold_HighStringCurrent;

            alarmSettings.Add(alarmSetting);

            // 5.) MaxDischargeTime alarm
            alarmSetting = new CDischargeAlarmSettings(Enum_DischargeAlarmType.MaxDischargeTime);

            // MaxDischargeTime alarm settings
            alarmSetting.AlarmEnabled = stringDischargeData.DischAlarmEnable_MaxTimeExceeded == Enum_DischargeEnableDisable.Enabled;    
            alarmSetting.ReportEnabled = stringDischargeData.DischAlarmReporting_MaxTimeExceeded == Enum_DischargeEnableDisable.Enabled; 

            alarmSetting.CriticalContact = stringDischargeData.DischAlarmContact_MaxTimeExceeded == Enum_DischargeContactType.Critical; 
            alarmSetting.MaintenanceContact = stringDischargeData.DischAlarmContact_MaxTimeExceeded == Enum_DischargeContactType.Maintenance;

            alarmSetting.LatchEvent = stringDischargeData.DischAlarmLatch_MaxTimeExceeded == Enum_DischargeLatchingType.Latched;  
            alarmSetting.ReportEnabled = stringDischargeData.DischAlarmReporting_MaxTimeExceeded == Enum_DischargeEnableDisable.Enabled; 
            // MaxDischargeTime takes its threshold from DischThreshold_MaxTimeAllowed.
            alarmSetting.ThresholdValue = stringDischargeData.DischThreshold_MaxTimeAllowed;

            alarmSettings.Add(alarmSetting);

            // The list always holds exactly five entries and is never null.
            return alarmSettings;

        }
        #endregion



    }
}//eof namespace
