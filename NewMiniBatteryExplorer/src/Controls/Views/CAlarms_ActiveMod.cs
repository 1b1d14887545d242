/*
 * Tracks the active and latched alarms of battery strings and feeds them to two alarm views, one
 * for a selected string and one for a selected battery. Two commands share one command handler.
 * The check command scans every battery, string and cell of the default hardware, decodes each
 * event into a CAlarmInfo, keeps a per-string dictionary of the alarms found Active or Latched,
 * and sets or clears each string's critical and maintenance flags. The polling command copies the
 * entries for the selected string or battery into the views and redraws a visible view when its
 * list changed or a refresh was forced. StartChecking must follow construction, and user
 * acknowledge and reset actions become EventAcknowledge_WriteReq batches written through
 * HALSetupMode.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using BLayer.HW;
using BLayer.HW.HardwareStartupConfig;
using BLayer.Misc;
using BLayer.VOW.Entities;
using CustomUIControls1;
using CustomUIControls1.utils;
using NewMiniBatteryExplorer.Hardware;
using SystemController;

namespace NewMiniBatteryExplorer.Controls.Views
{
    /// <summary>
    /// Holds the state shared by the command handlers and the UI event handlers: the cached alarm
    /// buckets, the selected string and battery, the hardware reference and the force-refresh flag.
    /// </summary>
    public class CAlarms_ActiveMod
    {
        /// <summary>
        /// Dictionary key for one alarm within a string: the cell number plus the event type.
        /// String-level events use Constants.UnavailableFieldValue as the cell number, so a string
        /// event and a cell event of the same type get different keys as long as no cell carries
        /// that number. As a struct with no Equals override, the key compares by both fields.
        /// </summary>
        private struct InfoKey
        {
            public UInt16 cellNumber;
            public Enum_EventIdentifier alarmType;
        }

        /// <summary>
        /// Alarm bucket for one string, identified by battery ID and string ID. m_alarms holds the
        /// CAlarmInfo entries the scan has kept, keyed by cell number and event type. The scan
        /// creates a bucket the first time it meets a battery/string pair and drops it once that
        /// pair is no longer on the hardware.
        /// </summary>
        private class ActiveAlarmsInfo
        {
            public UInt16 m_batteryID;
            public UInt16 m_stringID;
            /// <summary>
            /// Holds entries that were Active or Latched when they were added or last updated. An
            /// entry is dropped once its decoded state is neither.
            /// </summary>
            public Dictionary<InfoKey, CAlarmInfo> m_alarms;

            public ActiveAlarmsInfo()
            {
                m_batteryID = 0;
                m_stringID = 0;
                m_alarms = new Dictionary<InfoKey, CAlarmInfo>();
            }

            /// <summary>
            /// this() runs first, so m_alarms is always created before the IDs are set.
            /// </summary>
            public ActiveAlarmsInfo(UInt16 batteryID, UInt16 stringID): this()
            {
                m_batteryID = batteryID;
                m_stringID = stringID;
            }
        }

        /// <summary>
        /// Held for the whole of the check command's scan, so two scans never interleave their
        /// changes to m_activeAlarms. Only the check command's Update takes this lock.
        /// </summary>
        private object m_updLock = new object();

        #region Members

        /// <summary>
        /// Shows the alarms of m_selectedString. Its ViewControl also hosts the command handler.
        /// </summary>
        private IAlarms_Active m_stringAlarmsView;
        /// <summary>
        /// Shows the alarms of every string of m_selectedBattery.
        /// </summary>
        private IAlarms_Active m_batteryAlarmsView;
        /// <summary>
        /// The one handler that runs both commands. Stopping it, on either view's unload, halts
        /// polling and scanning together.
        /// </summary>
        private CCommandHandler m_cmdHandler;
        /// <summary>
        /// Copies cached alarms into the views in Update and redraws in Render.
        /// </summary>
        private CCommand m_pollingCmd;
        /// <summary>
        /// Scans the hardware and fills m_activeAlarms in Update.
        /// </summary>
        private CCommand m_checkActiveAlarmsCmd;        
        private StringBO m_selectedString;
        private BatteryBO m_selectedBattery;
        private HardwareBO m_hw;
        /// <summary>
        /// When true, the next polling Update marks both views dirty without comparing lists.
        /// UpdateView_String and UpdateView_Battery set it, and the polling Render clears it after
        /// a redraw.
        /// </summary>
        private bool m_forceRefresh;
        #endregion

        /// <summary>
        /// One ActiveAlarmsInfo per battery ID / string ID pair seen by the scan. The check command
        /// fills it, GetActiveAlarms reads it and ClearViewData empties it.
        /// </summary>
        private List<ActiveAlarmsInfo> m_activeAlarms;

        #region Construction
        /// <summary>
        /// Wires both views' events to this class and sets each view's mode. It then queues the
        /// check command ahead of the polling command on a handler built on the string view's
        /// control. StartChecking later calls Unlock on that handler.
        /// </summary>
        public CAlarms_ActiveMod(IAlarms_Active stringAlarmsView, IAlarms_Active batteryAlarmsView)
        {
            m_hw = null;
            m_forceRefresh = false;
            m_stringAlarmsView = stringAlarmsView;
            m_batteryAlarmsView = batteryAlarmsView;

            // Either view unloading stops the single shared handler.
            m_stringAlarmsView.UnloadEvent += new EventHandler(m_stringAlarmsView_UnloadEvent);
            m_batteryAlarmsView.UnloadEvent += new EventHandler(m_batteryAlarmsView_UnloadEvent);

            // The two views share one interface; ViewMode is what tells them apart.
            m_stringAlarmsView.ViewMode = Enum_AlarmsViewMode.ActiveStringAlarms;
            m_batteryAlarmsView.ViewMode = Enum_AlarmsViewMode.ActiveBatteryAlarms;

            //----------------
            // String related
            //----------------
            m_stringAlarmsView.OnAcknowledgeAlarm += new EventHandler(m_stringAlarmsView_OnAcknowledgeAlarm);
            m_stringAlarmsView.OnResetAllActiveAlarms += new EventHandler(m_stringAlarmsView_OnResetAllActiveAlarms);
            m_stringAlarmsView.OnSelectedAlarmType += new EventHandler(m_stringAlarmsView_OnSelectedAlarmType);

            m_stringAlarmsView.OnViewTrend += new EventHandler(m_stringAlarmsView_OnViewTrend);

            //----------------
            // Battery related
            //----------------
            m_batteryAlarmsView.OnAcknowledgeAlarm += new EventHandler(m_batteryAlarmsView_OnAcknowledgeAlarm);
            m_batteryAlarmsView.OnResetAllActiveAlarms += new EventHandler(m_batteryAlarmsView_OnResetAllActiveAlarms);
            m_batteryAlarmsView.OnSelectedAlarmType += new EventHandler(m_batteryAlarmsView_OnSelectedAlarmType);

            m_batteryAlarmsView.OnViewTrend += new EventHandler(m_batteryAlarmsView_OnViewTrend);
            // Starts empty; buckets appear only as the check command meets strings on the
            // hardware.
            m_activeAlarms = new List<ActiveAlarmsInfo>();

            // The check command's Render only re-adds the command to its handler. All the scanning
            // happens in Update.
            m_checkActiveAlarmsCmd = new CCommand();
            m_checkActiveAlarmsCmd.Update += new EventHandler(m_checkActiveAlarmsCmd_Update);
            m_checkActiveAlarmsCmd.Render += new EventHandler(m_checkActiveAlarmsCmd_Render);

            // The polling command's Update builds the lists and its Render redraws the visible
            // dirty views.
            m_pollingCmd = new CCommand();
            m_pollingCmd.Update += new System.EventHandler(this.m_pollingCmd_Update);
            m_pollingCmd.Render += new System.EventHandler(this.m_pollingCmd_Render);
            // The handler is bound to the string view's control, not the battery view's.
            m_cmdHandler = new CCommandHandler(stringAlarmsView.ViewControl);
            m_cmdHandler.AddCommand(m_checkActiveAlarmsCmd);
            m_cmdHandler.AddCommand(m_pollingCmd);
        }
               
        #endregion

        #region External Interface        
        /// <summary>
        /// Only the string view is exposed here; the battery view is reached only through the
        /// constructor argument.
        /// </summary>
        public IAlarms_Active View
        {
            get { return m_stringAlarmsView; }
        }

        /// <summary>
        /// Looks up the default hardware before the first scan, then calls Unlock on the handler
        /// that holds the two commands queued in the constructor. If the lookup returns null, the
        /// scan retries it on each call.
        /// </summary>
        public void StartChecking()
        {
            m_hw = SystemController.SystemControllerClass.Instance.VOW.FindDefaultHardware();
            m_cmdHandler.Unlock();                        
        }

        /// <summary>
        /// Shows the alarms of vowString in the string view. With collectActiveAlarms true it runs
        /// the polling Update synchronously. That also refreshes the battery view's list and blocks
        /// for at least one second in its finally block. A null string clears all cached alarm data
        /// through ClearViewData. Exceptions are only traced.
        /// </summary>
        public void UpdateView_String(StringBO vowString, Enum_EventIdentifier selectedAlarmOnChart, bool collectActiveAlarms)
        {
            try
            {
                // Stored before the list is rebuilt, so the grid title below uses the new
                // selection.
                m_stringAlarmsView.SelectedAlarmType = selectedAlarmOnChart;
                m_selectedString = vowString;

                if(collectActiveAlarms)
                {
                    // Forces the polling Update to rebuild the view's list even when it would
                    // compare equal to the cached alarms.
                    m_forceRefresh = true;
                    m_pollingCmd_Update(this, EventArgs.Empty);
                }

                if (m_selectedString != null)
                {
                    // The polling Render calls this method with collectActiveAlarms false, which
                    // sets the flag here. Render clears it again on return, so the flag ends false
                    // after a redraw.
                    m_forceRefresh = true;
                    string additionalInfo = string.Empty;
                    if (m_selectedString.Data.MaintenanceModeEnabled == EnumMonitorEnable.Enabled)
                        additionalInfo = "(In Maintenance Mode)";
                    // The count comes from the view's list, which was just refreshed if
                    // collectActiveAlarms was true. For example, a string named S1 with 3 listed
                    // alarms gives "Battery String: S1 Total Alarms: 3", and the maintenance note
                    // goes on a second line.
                    m_stringAlarmsView.ChartTitle = string.Format("Battery String: {0} Total Alarms: {1}", m_selectedString.Data.Name, m_stringAlarmsView.AlarmsInfo.Count);
                    if (additionalInfo.Length > 0)
                    {
                        m_stringAlarmsView.ChartTitle += Environment.NewLine + additionalInfo;
                    }

                    // Runs after the count is known, because the grid title depends on whether the
                    // list is empty.
                    SetAlarmsGridTitle(m_stringAlarmsView);
                }
                else
                {
                    // With no string, drops the hardware reference and every cached bucket. The
                    // next scan therefore looks up the default hardware again and rebuilds all
                    // buckets from scratch.
                    ClearViewData();
                }

                m_stringAlarmsView.UpdateView();
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception in CAlarms_ActiveMod::UpdateView(vowString)");
                Trace.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Same flow as UpdateView_String, but for the battery view, whose list gathers every
        /// string of the battery. Unlike the string case, a null battery only empties the battery
        /// view's list and leaves the cached buckets and hardware reference untouched.
        /// </summary>
        public void UpdateView_Battery(BatteryBO vowBattery, Enum_EventIdentifier selectedAlarmOnChart, bool collectActiveAlarms)
        {
            try
            {
                m_batteryAlarmsView.SelectedAlarmType = selectedAlarmOnChart;
                m_selectedBattery = vowBattery;

                if (collectActiveAlarms)
                {
                    m_forceRefresh = true;
                    m_pollingCmd_Update(this, EventArgs.Empty);
                }


                if (m_selectedBattery != null)
                {
                    m_forceRefresh = true;
                    string additionalInfo = string.Empty;
                    
                    if (m_selectedBattery.Data.MaintenanceModeEnabled == EnumMonitorEnable.Enabled)
                        additionalInfo = "(In Maintenance Mode)";
                    // The count covers alarms from all strings of the battery. For example, 2
                    // strings with 1 and 3 alarms give "Total Alarms: 4".
                    m_batteryAlarmsView.ChartTitle = string.Format("Battery: {0} Total Alarms: {1}", vowBattery.Data.Name, m_batteryAlarmsView.AlarmsInfo.Count);
                    if (additionalInfo.Length > 0)
                    {
                        m_batteryAlarmsView.ChartTitle += Environment.NewLine + additionalInfo;
                    }

                    SetAlarmsGridTitle(m_batteryAlarmsView);
                }
                else
                {
                    // Only the view's list is emptied; m_activeAlarms and m_hw keep their
                    // contents.
                    m_batteryAlarmsView.AlarmsInfo.Clear();
                }

                m_batteryAlarmsView.UpdateView();
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception in CAlarms_ActiveMod::UpdateView(vowBattery)");
                Trace.WriteLine(ex.Message);
            }
        }
        #endregion

        #region Internal - General
        /// <summary>
        /// Clears each bucket's dictionary before emptying the list of buckets. Only the string
        /// view is cleared and redrawn; the battery view keeps its current list until its next
        /// refresh. Setting m_hw to null makes the next scan look up the default hardware again.
        /// </summary>
        private void ClearViewData()
        {
            m_hw = null;
            foreach(ActiveAlarmsInfo info in m_activeAlarms)
            {
                info.m_alarms.Clear();
            }
            m_activeAlarms.Clear();

            m_stringAlarmsView.AlarmsInfo.Clear();

            m_stringAlarmsView.UpdateView();
        }
        #endregion

        #region Internal - View Edit Mode - Events
        private void m_stringAlarmsView_UnloadEvent(object sender, EventArgs e)
        {
            // Stops the shared handler, so unloading the string view also ends the battery view's
            // polling.
            m_cmdHandler.Stop();
        }

        /// <summary>
        /// A new alarm-type selection only changes the grid title here; the alarm list itself is
        /// not rebuilt.
        /// </summary>
        private void m_stringAlarmsView_OnSelectedAlarmType(object sender, EventArgs e)
        {
            SetAlarmsGridTitle(m_stringAlarmsView);
        }

        private void m_stringAlarmsView_OnResetAllActiveAlarms(object sender, EventArgs e)
        {
            // UpdateData runs first, so the view's state is current before the selection is
            // checked.
            m_stringAlarmsView.UpdateData();
            // With no string selected, a themed message box explains this and nothing is written
            // to the hardware.
            if (null == m_selectedString)
            {
                Form_ThemeMessageBox frmBox = new Form_ThemeMessageBox();
                frmBox.BoxType = Form_ThemeMessageBox.MsgBoxType.OK;
                frmBox.ICON = Form_ThemeMessageBox.IconEnum.ICON_EXCLAMATION;
                frmBox.StatusText = "No battery string has been selected";
                frmBox.ShowDialog(m_stringAlarmsView.ViewControl);
                return;
            }
            else
            {
                // Wraps the single selected string in a list, because Alarms_Reset works on a list
                // of strings.
                List<StringBO> lstStringBO = new List<StringBO>();
                lstStringBO.Add(m_selectedString);
                Alarms_Reset(lstStringBO);
            }
        }

        /// <summary>
        /// Acknowledges the alarms selected in the string view. At least one alarm must be
        /// selected, otherwise a message box asks for a selection and the handler returns.
        /// </summary>
        private void m_stringAlarmsView_OnAcknowledgeAlarm(object sender, EventArgs e)
        {
            m_stringAlarmsView.UpdateData();
            if (m_stringAlarmsView.SelectedAlarmsInfo.Count < 1)
            {
                Form_ThemeMessageBox frmBox = new Form_ThemeMessageBox();
                frmBox.BoxType = Form_ThemeMessageBox.MsgBoxType.OK;
                frmBox.ICON = Form_ThemeMessageBox.IconEnum.ICON_EXCLAMATION;
                frmBox.StatusText = "Select alarm(s) you want to acknowledge.";
                frmBox.ShowDialog(m_stringAlarmsView.ViewControl);
                return;
            }

            // The selected string goes in as a one-element list, so each selected alarm yields at
            // most one batch entry.
            List<StringBO> lstStringBO = new List<StringBO>();
            lstStringBO.Add(m_selectedString);

            Alarms_Acknowledge(lstStringBO, m_stringAlarmsView);
        }

        /// <summary>
        /// Wired to the view's trend event but does nothing.
        /// </summary>
        private void m_stringAlarmsView_OnViewTrend(object sender, EventArgs e)
        {
        }
        #endregion

        #region Internal - Monitoring Mode - Events
        private void m_batteryAlarmsView_UnloadEvent(object sender, EventArgs e)
        {
            // Same effect as the string view's unload: the one shared handler stops.
            m_cmdHandler.Stop();
        }

        private void m_batteryAlarmsView_OnSelectedAlarmType(object sender, EventArgs e)
        {
            SetAlarmsGridTitle(m_batteryAlarmsView);
        }

        /// <summary>
        /// Resets every string of the selected battery in one batch. A null battery shows a message
        /// box instead.
        /// </summary>
        private void m_batteryAlarmsView_OnResetAllActiveAlarms(object sender, EventArgs e)
        {
            m_batteryAlarmsView.UpdateData();
            if (null == m_selectedBattery)
            {
                Form_ThemeMessageBox frmBox = new Form_ThemeMessageBox();
                frmBox.BoxType = Form_ThemeMessageBox.MsgBoxType.OK;
                frmBox.ICON = Form_ThemeMessageBox.IconEnum.ICON_EXCLAMATION;
                frmBox.StatusText = "No battery has been selected";
                frmBox.ShowDialog(m_batteryAlarmsView.ViewControl);
                return;
            }
            else
                Alarms_Reset(m_selectedBattery.Strings);
        }

        /// <summary>
        /// Acknowledges the battery view's selected alarms against every string of the battery.
        /// Each selected alarm is paired with each string in Alarms_Acknowledge, so 2 selected
        /// alarms on a 3-string battery give up to 6 batch entries.
        /// </summary>
        private void m_batteryAlarmsView_OnAcknowledgeAlarm(object sender, EventArgs e)
        {
            m_batteryAlarmsView.UpdateData();
            if (m_batteryAlarmsView.SelectedAlarmsInfo.Count < 1)
            {
                Form_ThemeMessageBox frmBox = new Form_ThemeMessageBox();
                frmBox.BoxType = Form_ThemeMessageBox.MsgBoxType.OK;
                frmBox.ICON = Form_ThemeMessageBox.IconEnum.ICON_EXCLAMATION;
                frmBox.StatusText = "Select alarm(s) you want to acknowledge.";
                frmBox.ShowDialog(m_batteryAlarmsView.ViewControl);
                return;
            }
            else
                Alarms_Acknowledge(m_selectedBattery.Strings, m_batteryAlarmsView);
        }

        /// <summary>
        /// Wired to the battery view's trend event but does nothing.
        /// </summary>
        private void m_batteryAlarmsView_OnViewTrend(object sender, EventArgs e)
        {
        }
        #endregion

        #region Internal - Monitoring Mode - Methods
        /// <summary>
        /// Runs one scan of the default hardware. For each battery and string it ensures a bucket
        /// exists, reads the string's cells and discharge settings, and decodes each per-cell event
        /// for every cell and each string-level event once. It merges the results into the bucket
        /// and then sets or clears the string's Alarm_Active_Critical and Alarm_Active_Maintenance
        /// flags. Afterwards it removes buckets whose pair is gone. Exceptions are traced, and a 10
        /// ms sleep always follows.
        /// </summary>
        private void m_checkActiveAlarmsCmd_Update(object sender, EventArgs e)
        {
            try
            {
                lock(m_updLock)
                {
                    // Lazy lookup: retried on every call until it yields hardware. A null VOW is
                    // checked first and leaves m_hw null.
                    if (null == m_hw)
                    {
                        if (SystemController.SystemControllerClass.Instance.VOW != null)
                        {
                            m_hw = SystemController.SystemControllerClass.Instance.VOW.FindDefaultHardware();
                        }
                    }
                    // With no hardware, the method waits one second and returns with nothing
                    // scanned. The lock stays held during the wait.
                    if (null == m_hw)
                    {
                        Thread.Sleep(1000);
                        return;
                    }
                    // Locals are declared once and reused for every string and event. Both fields
                    // of key are assigned before each lookup, so no stale value carries over.
                    CAlarmInfo newInfo;
                    CAlarmInfo oldInfo;
                    EventData eventData;
                    InfoKey key;
                    Enum_EventIdentifier eventID;
                    List<CellBO> cells;
                    bool batteryAlarm;
                    bool batteryWarning;
                    bool activeAlarmFound;
                    ActiveAlarmsInfo activeAlarm;
                    StringDischargeBO stringDischargeBO;
                    foreach (BatteryBO battery in m_hw.Batteries)
                    {
                        foreach (StringBO bo in battery.Strings)
                        {
                            activeAlarm = null;
                            // Linear search for the bucket whose battery ID and string ID match
                            // the current battery and string.
                            foreach (ActiveAlarmsInfo item in m_activeAlarms)
                            {
                                if (item.m_batteryID == battery.Data.ID && item.m_stringID == bo.Data.ID)
                                {
                                    activeAlarm = item;
                                    break;
                                }
                            }
                            if (null == activeAlarm)
                            {
                                // The bucket is created before the cell lookup, so a string that
                                // yields no cell list still gets an empty bucket.
                                activeAlarm = new ActiveAlarmsInfo(battery.Data.ID, bo.Data.ID);
                                m_activeAlarms.Add(activeAlarm);
                            }

                            // A null cell list skips the rest of this string. Neither its
                            // string-level events nor its state flags are updated on this pass.
                            cells = m_hw.VOWMgr.FindCells(m_hw, bo.Data.BatteryID, bo.Data.ID, false, false);
                            if (null == cells) continue;

                            // With no discharge settings found, a freshly built StringDischargeBO
                            // supplies the thresholds for the discharge events below.
                            stringDischargeBO = m_hw.VOWMgr.FindStringDischarge(bo.Data.BatteryID, bo.Data.ID);
                            if (null == stringDischargeBO)
                                stringDischargeBO = new StringDischargeBO();

                            // Both flags restart false for each string and only ever turn true
                            // while that string's events are read.
                            batteryAlarm = batteryWarning = false;
                            // Each string costs at least 200 ms plus 50 ms per cell. A string of
                            // 24 cells adds at least 1.4 s to a scan, all while m_updLock is held.
                            Thread.Sleep(200);

                            foreach (CellBO cell in cells)
                            {
                                Thread.Sleep(50);
                                // Steps through every event ID from LowAmbientTemperature to
                                // StringThermalRunawayChargerCurrentLevel2 inclusive, keeping only
                                // per-cell types in this pass. IDs in that range with no case
                                // below leave eventData null and are skipped.
                                for (eventID = Enum_EventIdentifier.LowAmbientTemperature; eventID <= Enum_EventIdentifier.StringThermalRunawayChargerCurrentLevel2; eventID++)
                                {
                                    if (!CAlarmInfo.IsIndividualCellAlarm(eventID))
                                        continue;

                                    // A fresh object for each event, because it may be stored in
                                    // the dictionary as is.
                                    newInfo = new CAlarmInfo();
                                    eventData = null;
                                    switch (eventID)
                                    {
                                        case Enum_EventIdentifier.LowCellVoltage:
                                            eventData = cell.Data.Event_lowCellVoltage;
                                            // When the string enables individual thresholds for
                                            // this type, the cell's own threshold is used;
                                            // otherwise the string's global one is used. With
                                            // individual thresholds disabled, every cell reports
                                            // the same global value whatever its own setting.
                                            if (bo.AlarmData.LowCellVoltageIndividualThresholdEnable == EnumStringAlarmConfigState.Enabled)
                                                newInfo.threshold = cell.Data.CellVoltageLowThreshold;
                                            else
                                                newInfo.threshold = bo.AlarmData.CellVoltageLowGlobalThreshold;
                                            newInfo.actualValue = cell.Data.Voltage;
                                            break;
                                        case Enum_EventIdentifier.HighCellVoltage:
                                            eventData = cell.Data.Event_highCellVoltage;
                                            if (bo.AlarmData.HighCellVoltageIndividualThresholdEnable == EnumStringAlarmConfigState.Enabled)
                                                newInfo.threshold = cell.Data.CellVoltageHighThreshold;
                                            else
                                                newInfo.threshold = bo.AlarmData.CellVoltageHighGlobalThreshold;
                                            newInfo.actualValue = cell.Data.Voltage;
                                            break;
                                        case Enum_EventIdentifier.LowCellTemperature:
                                            eventData = cell.Data.Event_lowCellTemperature;
                                            if (bo.AlarmData.LowCellTemperatureIndividualThresholdEnable == EnumStringAlarmConfigState.Enabled)
                                                newInfo.threshold = cell.Data.CellTemperatureLowThreshold;
                                            else
                                                newInfo.threshold = bo.AlarmData.CellTemperatureLowGlobalThreshold;
                                            newInfo.actualValue = cell.Data.Temperature;
                                            break;
                                        case Enum_EventIdentifier.HighCellTemperature:
                                            eventData = cell.Data.Event_highCellTemperature;
                                            if (bo.AlarmData.HighCellTemperatureIndividualThresholdEnable == EnumStringAlarmConfigState.Enabled)
                                                newInfo.threshold = cell.Data.CellTemperatureHighThreshold;
                                            else
                                                newInfo.threshold = bo.AlarmData.CellTemperatureHighGlobalThreshold;
                                            newInfo.actualValue = cell.Data.Temperature;
                                            break;
                                        case Enum_EventIdentifier.LowInternalResistance:
                                            eventData = cell.Data.Event_lowInternalCellResistance;
                                            if (bo.AlarmData.LowCellResistanceIndividualThresholdEnable == EnumStringAlarmConfigState.Enabled)
                                                newInfo.threshold = cell.Data.InternalResistanceLowThreshold;
                                            else
                                                newInfo.threshold = bo.AlarmData.InternalResistanceLowGlobalThreshold;
                                            // The resistance reading is cast to float to fit
                                            // actualValue.
                                            newInfo.actualValue = (float)cell.Data.DiagInternalResistance;
                                            break;
                                        case Enum_EventIdentifier.HighInternalResistance:
                                            eventData = cell.Data.Event_highInternalCellResistance;
                                            if (bo.AlarmData.HighCellResistanceIndividualThresholdEnable == EnumStringAlarmConfigState.Enabled)
                                                newInfo.threshold = cell.Data.InternalResistanceHighThreshold;
                                            else
                                                newInfo.threshold = bo.AlarmData.InternalResistanceHighGlobalThreshold;
                                            newInfo.actualValue = (float)cell.Data.DiagInternalResistance;
                                            break;
                                        case Enum_EventIdentifier.HighInterCellResistance:
                                            eventData = cell.Data.Event_highInterCellResistance;
                                            if (bo.AlarmData.HighInterCellResistanceIndividualThresholdEnable == EnumStringAlarmConfigState.Enabled)
                                                newInfo.threshold = cell.Data.InterCellResistanceHighThreshold;
                                            else
                                                newInfo.threshold = bo.AlarmData.IntercellResistanceHighGlobalThreshold;
                                            newInfo.actualValue = (float)cell.Data.DiagIntercellResistance;
                                            break;
                                        case Enum_EventIdentifier.HighIntertierResistance:
                                            eventData = cell.Data.Event_highInterTierResistance;
                                            if (bo.AlarmData.HighIntertierResistanceIndividualThresholdEnable == EnumStringAlarmConfigState.Enabled)
                                                newInfo.threshold = cell.Data.IntertierResistanceHighThreshold;
                                            else
                                                newInfo.threshold = bo.AlarmData.IntertierResistanceHighGlobalThreshold;
                                            newInfo.actualValue = (float)cell.Data.DiagIntercellResistance;
                                            break;
                                        // The discharge threshold comes only from the string's
                                        // discharge settings; there is no per-cell choice here.
                                        case Enum_EventIdentifier.LowCellVoltageDuringDischarge:
                                            eventData = cell.Data.Event_dischargeLowCellVoltage;
                                            newInfo.threshold = stringDischargeBO.Data.DischThreshold_LowCellVoltage;
                                            newInfo.actualValue = cell.Data.Voltage;
                                            break;
                                    }
                                    // Only event types with a matching case and a non-null event
                                    // object on the cell get decoded and merged.
                                    if (null != eventData)
                                    {
                                        newInfo.batteryStringName = bo.Data.Name;
                                        newInfo.cellNumber = cell.Data.CellNumber;
                                        newInfo.alarmType = eventID;
                                        // The active, latched and severity fields tested below are
                                        // read after this call, so the merge depends on it running
                                        // first.
                                        CAlarmInfo.DecodeAlarmEvent(eventData, newInfo);

                                        key.cellNumber = newInfo.cellNumber;
                                        key.alarmType = newInfo.alarmType;
                                        oldInfo = null;
                                        // TryGetValue leaves oldInfo null when the key is absent.
                                        activeAlarm.m_alarms.TryGetValue(key, out oldInfo);
                                        if (null != oldInfo)
                                        {
                                            // An existing entry is updated in place with CopyFrom
                                            // rather than replaced, so the dictionary keeps the
                                            // same object.
                                            bool changed = !newInfo.Equals(oldInfo);
                                            if (changed)
                                            {
                                                oldInfo.CopyFrom(newInfo);
                                            }
                                            // An entry that now decodes as neither Active nor
                                            // Latched is removed. An alarm that is Latched but no
                                            // longer Active stays listed.
                                            if (newInfo.activeState != CAlarmInfo.Enum_ActiveState.Active &&
                                                newInfo.latchedState != CAlarmInfo.Enum_LatchedState.Latched)
                                            {
                                                activeAlarm.m_alarms.Remove(key);
                                                oldInfo = null;
                                            }
                                        }
                                        else
                                        {
                                            // A new key is stored only when its alarm is Active or
                                            // Latched, so quiet events never enter the bucket.
                                            if (newInfo.activeState == CAlarmInfo.Enum_ActiveState.Active ||
                                                newInfo.latchedState == CAlarmInfo.Enum_LatchedState.Latched)
                                            {
                                                activeAlarm.m_alarms[key] = newInfo;
                                            }
                                        }

                                        // Only event types for which IsOptionalParameterAvailable
                                        // returns true for this string count towards the flags.
                                        // Once a flag is true, later events cannot reset it within
                                        // this string.
                                        if (CAlarms_Mod.IsOptionalParameterAvailable(bo, newInfo.alarmType))
                                        {
                                            // Alarm severity drives the critical flag and Info
                                            // severity the maintenance flag. Any other severity
                                            // affects neither.
                                            if (!batteryAlarm)
                                                batteryAlarm = newInfo.alarmSeverity == CAlarmInfo.Enum_Severity.Alarm &&
                                                    (newInfo.activeState == CAlarmInfo.Enum_ActiveState.Active ||
                                                     newInfo.latchedState == CAlarmInfo.Enum_LatchedState.Latched);
                                            if (!batteryWarning)
                                                batteryWarning = newInfo.alarmSeverity == CAlarmInfo.Enum_Severity.Info &&
                                                    (newInfo.activeState == CAlarmInfo.Enum_ActiveState.Active ||
                                                     newInfo.latchedState == CAlarmInfo.Enum_LatchedState.Latched);
                                        }
                                    }
                                }
                            }

                            // Second pass over the same range, this time keeping only string-level
                            // types, which are read once per string instead of once per cell.
                            for (eventID = Enum_EventIdentifier.LowAmbientTemperature; eventID <= Enum_EventIdentifier.StringThermalRunawayChargerCurrentLevel2; eventID++)
                            {
                                if (CAlarmInfo.IsIndividualCellAlarm(eventID))
                                    continue;

                                newInfo = new CAlarmInfo();                                
                                eventData = null;
                                switch(eventID)
                                {
                                    case Enum_EventIdentifier.LowAmbientTemperature:
                                        eventData = bo.Data.Event_lowAmbientTemperature;
                                        newInfo.threshold = bo.AlarmData.LowAmbientTemperatureGlobalThreshold;
                                        newInfo.actualValue = bo.Data.AmbientTemp1;
                                        break;
                                    case Enum_EventIdentifier.HighAmbientTemperature:
                                        eventData = bo.Data.Event_highAmbientTemperature;
                                        newInfo.threshold = bo.AlarmData.HighAmbientTemperatureGlobalThreshold;
                                        newInfo.actualValue = bo.Data.AmbientTemp1;
                                        break;
                                    case Enum_EventIdentifier.LowAmbientTemperature2:
                                        eventData = bo.Data.Event_lowAmbientTemperature2;
                                        // The second ambient sensor is compared against the same
                                        // global thresholds as the first.
                                        newInfo.threshold = bo.AlarmData.LowAmbientTemperatureGlobalThreshold;
                                        newInfo.actualValue = bo.Data.AmbientTemp2;
                                        break;
                                    case Enum_EventIdentifier.HighAmbientTemperature2:
                                        eventData = bo.Data.Event_highAmbientTemperature2;
                                        newInfo.threshold = bo.AlarmData.HighAmbientTemperatureGlobalThreshold;
                                        newInfo.actualValue = bo.Data.AmbientTemp2;
                                        break;
                                    case Enum_EventIdentifier.LowOverallVoltage:
                                        eventData = bo.Data.Event_lowOverallVoltage;
                                        newInfo.threshold = bo.AlarmData.BatteryStringOverallVoltageLowThreshold;
                                        // OverVoltage supplies the string's overall voltage
                                        // reading for both overall-voltage events.
                                        newInfo.actualValue = bo.Data.OverVoltage;
                                        break;
                                    case Enum_EventIdentifier.HighOverallVoltage:
                                        eventData = bo.Data.Event_highOverallVoltage;
                                        newInfo.threshold = bo.AlarmData.BatteryStringOverallVoltageHighThreshold;
                                        newInfo.actualValue = bo.Data.OverVoltage;
                                        break;
                                    case Enum_EventIdentifier.HighStringCurrent:
                                        eventData = bo.Data.Event_highStringCurrent;
                                        newInfo.threshold = bo.AlarmData.BatteryStringCurrentHighThreshold;
                                        newInfo.actualValue = bo.Data.StringCurrent;
                                        break;
                                    case Enum_EventIdentifier.LowFloatCurrent:
                                        eventData = bo.Data.Event_lowFloatCurrent;
                                        newInfo.threshold = bo.AlarmData.BatteryStringFloatCurrentLowThreshold;
                                        newInfo.actualValue = bo.Data.FloatCurrent;
                                        break;
                                    case Enum_EventIdentifier.HighFloatCurrent:
                                        eventData = bo.Data.Event_highFloatCurrent;
                                        newInfo.threshold = bo.AlarmData.BatteryStringFloatCurrentHighThreshold;
                                        newInfo.actualValue = bo.Data.FloatCurrent;
                                        break;
                                    case Enum_EventIdentifier.HighRippleCurrent:
                                        eventData = bo.Data.Event_highRippleCurrent;
                                        newInfo.threshold = bo.AlarmData.BatteryStringRippleCurrentHighThreshold;
                                        newInfo.actualValue = bo.Data.RippleCurrent;
                                        break;
                                    case Enum_EventIdentifier.StringDischargeDetected:
                                        eventData = bo.Data.Event_dischargeDetected;
                                        // The threshold and reading follow the configured trigger:
                                        // current trigger with string current, voltage trigger
                                        // with overall voltage. Any other trigger reports 0 for
                                        // both.
                                        if (stringDischargeBO.Data.TriggerForDischarge == Enum_DischargeTrigger.Current)
                                        {
                                            newInfo.threshold = stringDischargeBO.Data.DischThreshold_CurrentTrigger;
                                            newInfo.actualValue = bo.Data.StringCurrent;
                                        }
                                        else if (stringDischargeBO.Data.TriggerForDischarge == Enum_DischargeTrigger.Voltage)
                                        {
                                            newInfo.threshold = stringDischargeBO.Data.DischThreshold_VoltageTrigger;
                                            newInfo.actualValue = bo.Data.OverVoltage;
                                        }
                                        else
                                        {
                                            newInfo.threshold = 0;
                                            newInfo.actualValue = 0;
                                        }
                                        break;
                                    case Enum_EventIdentifier.StringDischargeHighCurrent:
                                        eventData = bo.Data.Event_dischargeHighStringCurrent;
                                        newInfo.threshold = stringDischargeBO.Data.DischThreshold_HighStringCurrent;
                                        newInfo.actualValue = bo.Data.StringCurrent;
                                        break;
                                    case Enum_EventIdentifier.StringDischargeLowOverallVoltage:
                                        eventData = bo.Data.Event_dischargeLowOverallVoltage;
                                        newInfo.threshold = stringDischargeBO.Data.DischThreshold_LowOverallVoltage;
                                        newInfo.actualValue = bo.Data.OverVoltage;
                                        break;
                                    case Enum_EventIdentifier.StringDischargeMaxTimeExceeded:
                                        eventData = bo.Data.Event_dischargeMaxTimeExceeded;
                                        newInfo.threshold = stringDischargeBO.Data.DischThreshold_MaxTimeAllowed;
                                        // Integer division by 60 before the float cast drops the
                                        // remainder. For example, a TimeDischarge of 125 reports
                                        // 2.
                                        newInfo.actualValue = (float)(bo.Data.TimeDischarge / 60u);
                                        break;
                                    case Enum_EventIdentifier.StringMaxCellToAmbientTempDeviationExceeded:
                                        eventData = bo.Data.Event_maxCellToAmbientTemperatureDeviationExceeded;
                                        // Deviation and thermal-runaway events carry no single
                                        // reading, so actualValue is NaN while the threshold still
                                        // shows.
                                        newInfo.actualValue = float.NaN;
                                        newInfo.threshold = bo.AlarmData.CellToAmbientTemperatureDeviationThreshold;
                                        break;
                                    case Enum_EventIdentifier.StringMaxCellToCellTempDeviationExceeded:
                                        eventData = bo.Data.Event_maxCellToCellTemperatureDeviationExceeded;
                                        newInfo.actualValue = float.NaN;
                                        newInfo.threshold = bo.AlarmData.CellToCellTemperatureDeviationThreshold;
                                        break;
                                    case Enum_EventIdentifier.StringThermalRunawayDetected:
                                        eventData = bo.Data.Event_thermalRunawayDetected;
                                        newInfo.actualValue = float.NaN;
                                        // Neither a reading nor a threshold applies to this event,
                                        // so both are NaN.
                                        newInfo.threshold = float.NaN;
                                        break;
                                    case Enum_EventIdentifier.StringThermalRunawayCellToAmbientTemperature:
                                        eventData = bo.Data.Event_thCellToAmbientTemperature;
                                        newInfo.actualValue = float.NaN;
                                        newInfo.threshold = bo.AlarmData.ThermalRunaway_CellToAmbientTemperatureDeviationThreshold;
                                        break;
                                    case Enum_EventIdentifier.StringThermalRunawayCellToCellTemperature:
                                        eventData = bo.Data.Event_thCellToCellTemperature;
                                        newInfo.actualValue = float.NaN;
                                        newInfo.threshold = bo.AlarmData.ThermalRunaway_CellToCellTemperatureDeviationThreshold;
                                        break;
                                    case Enum_EventIdentifier.StringThermalRunawayChargerCurrentLevel1:
                                        eventData = bo.Data.Event_thChargerCurrentLevel1;
                                        newInfo.actualValue = float.NaN;
                                        newInfo.threshold = bo.AlarmData.ThermalRunaway_ChargerCurrentLevel1Threshold;
                                        break;
                                    case Enum_EventIdentifier.StringThermalRunawayChargerCurrentLevel2:
                                        eventData = bo.Data.Event_thChargerCurrentLevel2;
                                        newInfo.actualValue = float.NaN;
                                        newInfo.threshold = bo.AlarmData.ThermalRunaway_ChargerCurrentLevel2Threshold;
                                        break;

                                    case Enum_EventIdentifier.StringOfflineMode:
                                        eventData = bo.Data.Event_offlineMode;
                                        // Offline mode has neither a reading nor a threshold.
                                        newInfo.actualValue = float.NaN;
                                        newInfo.threshold = float.NaN;
                                        break;
                                    case Enum_EventIdentifier.StringEqualizeMode:
                                        eventData = bo.Data.Event_equalizeMode;
                                        // Equalize mode compares overall voltage against its own
                                        // alarm threshold.
                                        newInfo.actualValue = bo.Data.OverVoltage;
                                        newInfo.threshold = bo.AlarmData.EqualizeAlarmThreshold;
                                        break;
                                }
                                if (null != eventData)
                                {
                                    newInfo.batteryStringName = bo.Data.Name;
                                    // String-level entries share this cell number, so the key
                                    // varies only by event type within a bucket.
                                    newInfo.cellNumber = (ushort)Constants.UnavailableFieldValue;
                                    newInfo.alarmType = eventID;
                                    CAlarmInfo.DecodeAlarmEvent(eventData, newInfo);

                                    key.cellNumber = newInfo.cellNumber;
                                    key.alarmType = newInfo.alarmType;
                                    oldInfo = null;
                                    // Same merge as the cell pass: update in place, drop the entry
                                    // once it is neither Active nor Latched, and add new keys only
                                    // when Active or Latched.
                                    activeAlarm.m_alarms.TryGetValue(key, out oldInfo);
                                    if (null != oldInfo)
                                    {
                                        bool changed = !newInfo.Equals(oldInfo);
                                        if (changed)
                                        {
                                            oldInfo.CopyFrom(newInfo);
                                        }
                                        if (newInfo.activeState != CAlarmInfo.Enum_ActiveState.Active &&
                                            newInfo.latchedState != CAlarmInfo.Enum_LatchedState.Latched)
                                        {
                                            activeAlarm.m_alarms.Remove(key);
                                            oldInfo = null;
                                        }
                                    }
                                    else
                                    {
                                        if (newInfo.activeState == CAlarmInfo.Enum_ActiveState.Active ||
                                            newInfo.latchedState == CAlarmInfo.Enum_LatchedState.Latched)
                                        {
                                            activeAlarm.m_alarms[key] = newInfo;
                                        }
                                    }

                                    // Analize without-cell events
                                    if (CAlarms_Mod.IsOptionalParameterAvailable(bo, newInfo.alarmType))
                                    {
                                        if (!batteryAlarm)
                                            batteryAlarm = newInfo.alarmSeverity == CAlarmInfo.Enum_Severity.Alarm &&
                                                (newInfo.activeState == CAlarmInfo.Enum_ActiveState.Active ||
                                                 newInfo.latchedState == CAlarmInfo.Enum_LatchedState.Latched);
                                        if (!batteryWarning)
                                            batteryWarning = newInfo.alarmSeverity == CAlarmInfo.Enum_Severity.Info &&
                                                (newInfo.activeState == CAlarmInfo.Enum_ActiveState.Active ||
                                                 newInfo.latchedState == CAlarmInfo.Enum_LatchedState.Latched);
                                    }

                                }
                            }


                            // Flags are set or cleared on every pass, so a string whose last
                            // qualifying alarm clears loses its critical flag on the next scan.
                            if (batteryAlarm)
                            {
                                bo.StateFlags |= Enum_BatteryStringStateFlags.Alarm_Active_Critical;
                            }
                            else
                            {
                                bo.StateFlags &= ~Enum_BatteryStringStateFlags.Alarm_Active_Critical;
                            }
                            // Same handling for the maintenance flag, driven by Info-severity
                            // events.
                            if (batteryWarning)
                            {
                                bo.StateFlags |= Enum_BatteryStringStateFlags.Alarm_Active_Maintenance;
                            }
                            else
                            {
                                bo.StateFlags &= ~Enum_BatteryStringStateFlags.Alarm_Active_Maintenance;
                            }
                        }
                    }

                    // Iterates backwards so that RemoveAt does not shift buckets that are still
                    // unvisited.
                    for (int iActive = m_activeAlarms.Count - 1; iActive >= 0; iActive--)
                    {
                        activeAlarmFound = false;
                        activeAlarm = m_activeAlarms[iActive];
                        foreach (BatteryBO battery in m_hw.Batteries)
                        {
                            foreach (StringBO bo in battery.Strings)
                            {
                                // A bucket survives only if some battery on the hardware still has
                                // a string matching both of its IDs.
                                if (battery.Data.ID == activeAlarm.m_batteryID && bo.Data.ID == activeAlarm.m_stringID)
                                {
                                    activeAlarmFound = true;
                                    break;
                                }
                            }
                            if (activeAlarmFound)
                                break;
                        }
                        if (!activeAlarmFound)
                        {
                            // The dictionary is cleared before the bucket leaves the list.
                            activeAlarm.m_alarms.Clear();
                            m_activeAlarms.RemoveAt(iActive);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception in CAlarms_ActiveMod::m_checkActiveAlarmsCmd_Update()");
                Trace.WriteLine(ex.Message);
            }
            finally
            {
                // The 10 ms sleep follows every call, including the early return when no hardware
                // is found.
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Puts the check command back on its handler after each pass; a failure to re-add is only
        /// traced.
        /// </summary>
        private void m_checkActiveAlarmsCmd_Render(object sender, EventArgs e)
        {
            try
            {
                m_checkActiveAlarmsCmd.CommandHandler.AddCommand(m_checkActiveAlarmsCmd);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception in CAlarms_ActiveMod::m_checkActiveAlarmsCmd_Render()");
                Trace.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Copies the selected string's bucket, and every bucket of the selected battery, into
        /// fresh lists. A view is marked dirty when a refresh is forced or its list differs from
        /// the new one, and its list is replaced only when dirty. This runs from the handler or
        /// synchronously from UpdateView_*, and the one-second sleep in finally applies either way.
        /// </summary>
        private void m_pollingCmd_Update(object sender, EventArgs e)
        {
            try
            {
                List<CAlarmInfo> activeAlarms;
                // Get string active alarms
                if (m_selectedString != null)
                {
                    // Reads the cache without m_updLock, so it sees whatever the last completed or
                    // current scan has stored.
                    activeAlarms = GetActiveAlarms(m_selectedString.Data.BatteryID, m_selectedString.Data.ID);

                    if (m_forceRefresh)
                        m_stringAlarmsView.IsDirty = true;
                    else
                        m_stringAlarmsView.IsDirty = !CompareIfSame(m_stringAlarmsView.AlarmsInfo, activeAlarms);
                    if (m_stringAlarmsView.IsDirty)
                    {
                        // The list is cleared and refilled, so the view gets the copies and never
                        // the cached entries themselves.
                        m_stringAlarmsView.AlarmsInfo.Clear();
                        if (activeAlarms.Count > 0)
                        {
                            m_stringAlarmsView.AlarmsInfo.AddRange(activeAlarms);
                        }
                    }
                }
                // Get battery active alarms
                if (m_selectedBattery != null)
                {
                    // Gathers alarms from every string bucket of this battery, not just one.
                    activeAlarms = GetActiveAlarms(m_selectedBattery.Data.ID);

                    if (m_forceRefresh)
                        m_batteryAlarmsView.IsDirty = true;
                    else
                        m_batteryAlarmsView.IsDirty = !CompareIfSame(m_batteryAlarmsView.AlarmsInfo, activeAlarms);
                    if (m_batteryAlarmsView.IsDirty)
                    {
                        m_batteryAlarmsView.AlarmsInfo.Clear();
                        if (activeAlarms.Count > 0)
                        {
                            m_batteryAlarmsView.AlarmsInfo.AddRange(activeAlarms);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception in CAlarms_ActiveMod::m_pollingCmd_Update()");
                Trace.WriteLine(ex.Message);
            }
            finally
            {
                System.Threading.Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// Redraws each view that is both visible and dirty by calling its UpdateView_* with
        /// collectActiveAlarms false, so the lists are not rebuilt a second time. Each redraw has
        /// its own try block, so a failure in one still lets the other run.
        /// </summary>
        private void m_pollingCmd_Render(object sender, EventArgs e)
        {
            try
            {
                // Update controls
                if (m_stringAlarmsView.ViewControl.Visible && m_stringAlarmsView.IsDirty)
                {
                    try
                    {
                        UpdateView_String(m_selectedString, m_stringAlarmsView.SelectedAlarmType, false);
                        // Cleared only after a successful redraw. A failing UpdateView_String
                        // leaves the flag as that call left it.
                        m_forceRefresh = false;
                    }
                    catch (Exception ex1)
                    {
                        Trace.WriteLine("Exception in m_pollingCmd_Render::m_pollingCmd_Render(vowString)");
                        Trace.WriteLine(ex1.Message);
                    }
                }
                if (m_batteryAlarmsView.ViewControl.Visible && m_batteryAlarmsView.IsDirty)
                {
                    try
                    {
                        UpdateView_Battery(m_selectedBattery, m_batteryAlarmsView.SelectedAlarmType, false);
                        m_forceRefresh = false;
                    }
                    catch (Exception ex2)
                    {
                        Trace.WriteLine("Exception in m_pollingCmd_Render::m_pollingCmd_Render(vowBattery)");
                        Trace.WriteLine(ex2.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception in CAlarms_ActiveMod::m_pollingCmd_Render()");
                Trace.WriteLine(ex.Message);
            }
            finally
            {
                // Re-added in finally, so polling continues even after an exception in this
                // handler.
                m_pollingCmd.CommandHandler.AddCommand(m_pollingCmd);
            }
        }


        /// <summary>
        /// Returns copies of the entries in the first bucket that matches both IDs, or an empty
        /// list when none matches. The copies matter because the scan updates cached entries in
        /// place with CopyFrom. Without them, the view's items would change along with the cache,
        /// and CompareIfSame would never see a difference.
        /// </summary>
        private List<CAlarmInfo> GetActiveAlarms(UInt16 batteryID, UInt16 stringID)
        {
            List<CAlarmInfo> lstResult = new List<CAlarmInfo>();
            CAlarmInfo newInfo;
            foreach (ActiveAlarmsInfo alarmInfo in m_activeAlarms)
            {
                if (alarmInfo.m_batteryID == batteryID && alarmInfo.m_stringID == stringID)
                {
                    foreach (CAlarmInfo item in alarmInfo.m_alarms.Values)
                    {
                        newInfo = new CAlarmInfo();
                        newInfo.CopyFrom(item);
                        lstResult.Add(newInfo);
                    }
                    break;
                }
            }
            return lstResult;
        }

        /// <summary>
        /// Concatenates copies from every bucket with this battery ID. The order follows
        /// m_activeAlarms and then each dictionary's enumeration, which is the order CompareIfSame
        /// checks.
        /// </summary>
        private List<CAlarmInfo> GetActiveAlarms(UInt16 batteryID)
        {
            List<CAlarmInfo> lstResult = new List<CAlarmInfo>();
            CAlarmInfo newInfo;
            foreach (ActiveAlarmsInfo alarmInfo in m_activeAlarms)
            {
                if (alarmInfo.m_batteryID == batteryID)
                {
                    foreach (CAlarmInfo item in alarmInfo.m_alarms.Values)
                    {
                        newInfo = new CAlarmInfo();
                        newInfo.CopyFrom(item);
                        lstResult.Add(newInfo);
                    }
                }
            }
            return lstResult;
        }

        /// <summary>
        /// An empty list gives "No active alarms" whatever type is selected. Otherwise the title
        /// names either all alarms or the text for the selected type.
        /// </summary>
        private void SetAlarmsGridTitle(IAlarms_Active view)
        {
            if (view.AlarmsInfo.Count > 0)
            {
                if (view.SelectedAlarmType == Enum_EventIdentifier.AllAlarms)
                {
                    view.GridTitle = "All active alarms";
                }
                else
                {
                    view.GridTitle = string.Format("Active alarm type: {0}", CAlarmInfo.GetAlarmTypeText(view.SelectedAlarmType));
                }
            }
            else
            {
                view.GridTitle = "No active alarms";
            }
        }


        /// <summary>
        /// True only when both lists are non-null, have equal counts and hold pairwise-equal items
        /// in the same positions. For example, [A, B] against [B, A] gives false, and two empty
        /// lists give true.
        /// </summary>
        private bool CompareIfSame(List<CAlarmInfo> a, List<CAlarmInfo> b)
        {
            bool theSame = true;
            if (a == null || b == null)
                theSame = false;
            if (theSame)
            {
                if (!(a.Count == b.Count))
                    theSame = false;
            }
            if (theSame)
            {
                for (int i = 0; i < a.Count; i++)
                {
                    if (!a[i].Equals(b[i]))
                    {
                        theSame = false;
                        break;
                    }
                }
            }
            return theSame;
        }
        #endregion

        #region Internal - Operation Mode - Methods
        /// <summary>
        /// Builds one string batch per string with eventType Unknown and the Reset action, keyed by
        /// the string's MMX, and writes them in a single request. The status strip shows "ready" on
        /// success or the failure text otherwise. An empty list still sends a request with no
        /// string entries.
        /// </summary>
        private bool Alarms_Reset(List<StringBO> vowStrings)
        {
            bool ret = true;
            EventAcknowledge_WriteReq reset = new EventAcknowledge_WriteReq();
            EventAcknowledge_WriteReq.BatchInfoString batchString;
            CAbsHWResponse halResponse = new CAbsHWResponse();
            foreach (StringBO bo in vowStrings)
            {
                batchString = new EventAcknowledge_WriteReq.BatchInfoString();
                batchString.eventType = Enum_EventIdentifier.Unknown;
                batchString.resetAcknowledgeOnString = Enum_ResetAckAlarms.Reset;
                batchString.stringMMX = bo.Data.MMX;
                reset.BatchStringEvents.Add(batchString);
            }

            // Returns the HAL write result; halResponse is filled by the call but not read
            // afterwards.
            ret = HALSetupMode.Instance.EventAcknowledge_Write(reset, halResponse);

            if (ret)
            {
                MainApplicationForm.currentInstance.StatusStripText = "ready";
            }
            else
            {
                // The failure text includes the request's ToString output.
                MainApplicationForm.currentInstance.StatusStripText = string.Format("Hardware monitor update has failed. {0}", reset.ToString());
            }
            return ret;
        }

        /// <summary>
        /// For each string and each selected alarm, builds one cell batch and one string batch with
        /// pattern bit 1. The alarm type is routed to the cell batch for per-cell types and to the
        /// string batch otherwise. Only batches whose eventType left Unknown are added. The result
        /// is written in one request, and the status strip shows the outcome.
        /// </summary>
        private bool Alarms_Acknowledge(List<StringBO> vowStrings, IAlarms_Active view)
        {
            bool ret = true;

            List<CellBO> cells;
            EventAcknowledge_WriteReq ackn = new EventAcknowledge_WriteReq();
            EventAcknowledge_WriteReq.BatchInfoCell batchCell;
            EventAcknowledge_WriteReq.BatchInfoString batchString;
            CAbsHWResponse halResponse = new CAbsHWResponse();

            foreach (StringBO bo in vowStrings)
            {
                // Cell lookup goes through the system controller's VOW, not the m_hw used by the
                // scan.
                cells = SystemController.SystemControllerClass.Instance.VOW.FindCells(bo.Data.BatteryID, bo.Data.ID);
                foreach (CAlarmInfo info in view.SelectedAlarmsInfo)
                {
                    batchCell = new EventAcknowledge_WriteReq.BatchInfoCell();
                    batchCell.eventType = Enum_EventIdentifier.Unknown;
                    // 1 is the value written to the event word's acknowledged bit.
                    batchCell.patternBits = 1;
                    batchString = new EventAcknowledge_WriteReq.BatchInfoString();
                    batchString.eventType = Enum_EventIdentifier.Unknown;
                    batchString.stringMMX = bo.Data.MMX;
                    batchString.patternBits = 1;
                    // A cell number of 0 skips the search. When no cell matches, cellMMX keeps the
                    // value a new BatchInfoCell starts with.
                    if (info.cellNumber != 0)
                    {
                        foreach (CellBO cell in cells)
                        {
                            if (info.cellNumber == cell.Data.CellNumber)
                            {
                                batchCell.cellMMX = cell.Data.MMX;
                                break;
                            }
                        }
                    }
                    // Exactly one of the two batches receives the alarm type, so each selected
                    // alarm adds at most one entry per string.
                    if (CAlarmInfo.IsIndividualCellAlarm(info.alarmType))
                    {
                        batchCell.eventType = info.alarmType;
                    }
                    else
                    {
                        batchString.eventType = info.alarmType;
                    }
                    if (batchCell.eventType != Enum_EventIdentifier.Unknown)
                    {
                        ackn.BatchCellEvents.Add(batchCell);
                    }
                    if (batchString.eventType != Enum_EventIdentifier.Unknown)
                    {
                        ackn.BatchStringEvents.Add(batchString);
                    }
                }
            }

            // Write to HW
            ret = false;
            // ret was reset to false, so when no entry was built the method reports failure
            // without writing to the hardware.
            if (ackn.BatchCellEvents.Count > 0 || ackn.BatchStringEvents.Count > 0)
            {
                ret = HALSetupMode.Instance.EventAcknowledge_Write(ackn, halResponse);
            }

            if (ret)
            {
                MainApplicationForm.currentInstance.StatusStripText = "ready";
            }
            else
            {
                // An empty batch also ends up here and shows the failure text.
                MainApplicationForm.currentInstance.StatusStripText = string.Format("Hardware monitor update has failed. {0}", ackn.ToString());
            }
            return ret;
        }
        #endregion
    }
}
