/*
 * Coordinates the alarm screens of the explorer: active alarms, graphical and tabular alarm
 * history, and the alarm filter settings, each held as a sub-module wrapping its own view.
 * Selections in the main form's three-pane panel set the current battery string, and that string
 * is pushed into whichever sub-views are visible. History data is requested from the system
 * controller as a filtered event history file download. The download status callback posts a
 * status message, moves onto the UI thread, reloads the current history view and shows a result
 * dialog. History views are filled through GetHistoricalAlarmsForView, which reads event rows from
 * the local database, attaches current readings from the in-memory string and cells, and then
 * filters them by monitored hardware and by the user's alarm selection. The selected string and
 * the last selected view are the shared state that connects these paths.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using SystemController;
using BLayer.VOW.Entities;
using System.Diagnostics;
using DataLayer;
using DataLayer.Entities;
using DataLayer.Entities.dsStringEventHistoryTableAdapters;
using CustomUIControls1;
using System.Windows.Forms;

namespace NewMiniBatteryExplorer.Controls.Views
{
    /// <summary>
    /// Owns the four alarm sub-modules and routes tree selections, download results and filter
    /// changes to them; one instance subscribes to global events for its whole lifetime.
    /// </summary>
    public class CAlarms_Mod
    {
        #region constants

        #endregion  // constants

        #region fields

        private CAlarms_ActiveMod    m_alarmsMod_Active;
        private CAlarms_GraphHistoryMod m_alarmsMod_GraphicalHistory;
        private CAlarms_TabularHistoryMod m_alarmsMod_TabularHistory;
        private CAlarms_SettingsMod  m_alarmsMod_Settings;
        /// <summary>
        /// String chosen in the tree; null until a string alarm node is selected and again after
        /// the model is cleared, and PromptAndDownloadAlarmHistory refuses to run while it is null.
        /// </summary>
        private StringBO             m_selectedString;
        /// <summary>
        /// Last alarm view the user opened; only the OnAlarmViewSelected methods change it from its
        /// initial None, and SafeViewUpdate and the declined-download path read it to decide which
        /// history view to reload.
        /// </summary>
        private Enum_ActiveView      m_activeView;
        /// <summary>
        /// Most recent download report; it is seeded for the event history transfer and replaced by
        /// every status callback, whatever file type it concerns, and ShowDownloadCompletionStatus
        /// reads its fields.
        /// </summary>
        private BLayer.Misc.downloadInfoClass m_downloadStatus;
        /// <summary>
        /// Limits the automatic download prompt for empty history to once per instance; it is set
        /// even when the prompt returns early, and nothing in this class clears it.
        /// </summary>
        private Boolean               m_promptedForAlarmHistory = false;
        #endregion  // fields

        #region constructors

        /// <summary>
        /// Must run after MainApplicationForm.currentInstance is set, because it subscribes to that
        /// form's three-pane panel here; the tabular history view arrives typed as IAlarms_Active
        /// and is handed as-is to the tabular module.
        /// </summary>
        public CAlarms_Mod(
            IAlarms_Active                  activeAlarmsView,
            IAlarms_GraphHistory            graphicalHistoryAlarmsView,
            IAlarms_Active                  tabularHistoryAlarmsView,
            IAlarms_Settings                alarmSettings,
            IAlarms_Active                  batteryAlarmsView)
        {
            m_selectedString        = null;
            m_activeView            = Enum_ActiveView.None;
            m_downloadStatus        = new BLayer.Misc.downloadInfoClass(BLayer.Misc.EnumFileToDownload.EventHistoryFileTransfer);
            m_alarmsMod_Active      = new CAlarms_ActiveMod(activeAlarmsView,batteryAlarmsView);
            // Both history modules receive this instance as a constructor argument, alongside
            // their views.
            m_alarmsMod_GraphicalHistory = new CAlarms_GraphHistoryMod(graphicalHistoryAlarmsView, this);
            m_alarmsMod_TabularHistory = new CAlarms_TabularHistoryMod(tabularHistoryAlarmsView, this);
            m_alarmsMod_Settings    = new CAlarms_SettingsMod(alarmSettings);
            
            // assign the events of CAlarms_Settings
            m_alarmsMod_Settings.View.OnApply              += new System.EventHandler(m_alarmsMod_Settings_View_OnApply);

            // Bind events of the "three pane panel" form (containing this view)
            MainApplicationForm.currentInstance.ThreePanePanel.OnStringAlarmNodeSelected  += ThreePanePanel_OnStringAlarmNodeSelected;
            MainApplicationForm.currentInstance.ThreePanePanel.OnMainBatteryNodeSelected += ThreePanePanel_OnMainBatteryNodeSelected;


            // The system controller will now call back into this instance for cell loads and
            // download status changes.
            SystemControllerClass.Instance.Register_CellEntitiesLoaded(this.OnCellEntitiesLoaded);
            SystemControllerClass.Instance.Register_FileDownLoadStatusChanged(this.OnFileDownLoadStatusChanged, true);

            // Checking starts only after every subscription above is in place.
            m_alarmsMod_Active.StartChecking();
        }
        #endregion  // constructors

        #region properties

        /// <summary>
        /// Read-only access to the sub-modules created in the constructor; this class never
        /// replaces them.
        /// </summary>
        public CAlarms_ActiveMod alarmsMod_Active
        {
            get { return m_alarmsMod_Active; }
        }

        public CAlarms_GraphHistoryMod alarmsMod_GraphicalHistory
        {
            get { return m_alarmsMod_GraphicalHistory; }
        }

        public CAlarms_TabularHistoryMod alarmsMod_TabularHistory
        {
            get { return m_alarmsMod_TabularHistory; }
        }

        public CAlarms_SettingsMod alarmsMod_Settings
        {
            get { return m_alarmsMod_Settings; }
        }
        #endregion  // properties

        #region methods

        #region Reacting to VOW state changes
        //**********************************************************************
        public void OnVOWRebuilt()
        //**********************************************************************
        {
            try
            {
            }
            catch (Exception e)
            {
                Debug.WriteLine("Exception in CAlarms::OnVOWRebuilt()");
                Debug.WriteLine(e.ToString());
            }
        }


        //**********************************************************************
        public void OnVOWCleared()
        //**********************************************************************
        {
            try
            {
                // Dropping the selection and giving null to every sub-view keeps them from showing
                // data of the discarded model; all calls share one try, so an exception in one
                // skips the ones after it.
                m_selectedString  = null;
                m_alarmsMod_Active.UpdateView_Battery(null,Enum_EventIdentifier.AllAlarms,false);
                m_alarmsMod_Active.UpdateView_String(null,Enum_EventIdentifier.AllAlarms,false);
                m_alarmsMod_GraphicalHistory.UpdateView(null);
                m_alarmsMod_Settings.UpdateView(null);
                m_alarmsMod_TabularHistory.UpdateView(null);
            }
            catch (Exception e)
            {
                Debug.WriteLine("Exception in CAlarms::OnVOWCleared()");
                Debug.WriteLine(e.ToString());
            }
        }

        /// <summary>
        /// Registered with the system controller in the constructor; its body is empty, so a cell
        /// load triggers no refresh here.
        /// </summary>
        void OnCellEntitiesLoaded(object sender, EventArgs e)
        {
        }
        #endregion  // Reacting to VOW state changes

        #region Current Alarm Events
        //**********************************************************************
        private void ThreePanePanel_OnStringAlarmNodeSelected(object sender, StringAlarmEventArgs args)
        //**********************************************************************
        {
            // The settings view always follows the new string, while the three alarm views are
            // refreshed only if visible; each refresh also sets m_activeView, so if several are
            // visible the last one checked, the tabular view, ends up recorded.
            m_selectedString  = args.BatteryString;
            m_alarmsMod_Settings.UpdateView(m_selectedString);
            if (m_alarmsMod_Active.View.ViewControl.Visible)
            {
                OnAlarmViewSelected_Active();
            }

            if (m_alarmsMod_GraphicalHistory.View.ViewControl.Visible)
            {
                OnAlarmViewSelected_GraphicalHistory();
            }

            if (m_alarmsMod_TabularHistory.View.ViewControl.Visible)
            {
                OnAlarmViewSelected_TabularHistory();
            }
            
        }

        //**********************************************************************
        private void ThreePanePanel_OnMainBatteryNodeSelected(object sender, MainBatteryEventArgs args)
        //**********************************************************************
        {
            // A battery node only refreshes the active battery view and leaves the selected string
            // and active view untouched.
            m_alarmsMod_Active.UpdateView_Battery(args.Battery,Enum_EventIdentifier.AllAlarms,true);
        }
        #endregion  // Current Alarm Events

        #region Current Alarms View
        //**********************************************************************
        public void OnAlarmViewSelected_Active()
        //**********************************************************************
        {
            Debug.WriteLine("Active Alarms Selected");
            // Recording the view here is what later lets a finished download reload the right
            // screen.
            m_activeView      = Enum_ActiveView.ActiveAlarms;
            m_alarmsMod_Active.UpdateView_String(m_selectedString,Enum_EventIdentifier.AllAlarms,true);
        }

        //**********************************************************************
        public void OnAlarmViewSelected_GraphicalHistory()
        //**********************************************************************
        {
            Debug.WriteLine("Graphical History Alarms Selected");
            m_activeView      = Enum_ActiveView.GraphicalHistoryAlarms;
            // Passes the possibly null selected string straight to the graphical module.
            m_alarmsMod_GraphicalHistory.UpdateView(m_selectedString);
        }


        //**********************************************************************
        public void OnAlarmViewSelected_TabularHistory()
        //**********************************************************************
        {
            Debug.WriteLine("Tabular History Alarms Selected");
            m_activeView      = Enum_ActiveView.TabularHistoryAlarms;
            m_alarmsMod_TabularHistory.UpdateView(m_selectedString);
        }

        /// <summary>
        /// selectedString must not be null, since its Data is read at once; the request is
        /// fire-and-forget from here, and the result is handled in OnFileDownLoadStatusChanged.
        /// </summary>
        public void DownloadHistoryData(StringBO selectedString)
        {
            DateTime startTime,endTime;
            // The return value says whether the user enabled a date range; startTime and endTime
            // are used only when it is true.
            Boolean enableFilter = this.m_alarmsMod_Settings.GetSelectedDateRange(out startTime, out endTime);
             
            BLayer.Misc.FilterBaseClass sendfilter = new BLayer.Misc.FilterBaseClass();
            sendfilter.StringID = selectedString.Data.ID;
            sendfilter.BatteryID = selectedString.Data.BatteryID;
            // Without an enabled range the filter is sent with only the string and battery IDs
            // set, leaving its time fields untouched.
            if (enableFilter == true)
            {
                sendfilter.TmStartTime = startTime;
                sendfilter.TmEndTime = endTime;
            }
            
            SystemController.SystemControllerClass.Instance.HistoryFiles_Get(BLayer.Misc.EnumFileToDownload.EventHistoryFileTransfer,sendfilter);


        }
        #endregion  // Current Alarms View

        #region Data Download methods and events
        //**********************************************************************
        private void OnFileDownLoadStatusChanged(object sender, BLayer.Misc.DownloadedFileEventArgs args)
        //**********************************************************************
        {
            // Any exception inside is caught and only its message is written to debug output, so a
            // failed report never reaches the caller.
            try
            {
           
                Debug.WriteLine("OnFileDownLoadStatusChanged");
                Debug.WriteLine(args.DownLoadInfo.ToString());
                // Stored before anything else because ShowDownloadCompletionStatus, reached
                // through SafeViewUpdate, reads this field rather than the event arguments.
                m_downloadStatus = args.DownLoadInfo;
                string successMessage;

                switch (args.DownLoadInfo.FileToDownload)
                {
                    case BLayer.Misc.EnumFileToDownload.EventHistoryFileTransfer:
                        if (args.DownLoadInfo.FileDownloadStatus == BLayer.Misc.EnumFileDownloadStatus.Downloaded)
                        {
                            // For example a completed transfer with NumRecords of 0 posts "No
                            // alarm history records", and one with 12 posts the downloaded
                            // message.
                            if (args.DownLoadInfo.NumRecords > 0)
                            {
                                successMessage = "Alarm history file has been downloaded";
                            }
                            else
                            {
                                successMessage = "No alarm history records";
                            }
                            BLayer.Misc.StatusUpdateClass.Instance.FireOnStatusChanged(this, true, successMessage);

                        }
                        else
                        {
                            successMessage = String.Format("Failed to download alarm history file. Reason code: {0}",
                                                                    args.DownLoadInfo.FileDownloadStatus);
                            BLayer.Misc.StatusUpdateClass.Instance.FireOnStatusChanged(this, true, successMessage);
                        }
                        break;
                    // Other file types post no status text here but still continue to the view
                    // update and completion dialog below.
                    default:
                        break;
                }

                // Runs for every report, whatever file was downloaded and whether it succeeded.
                SafeViewUpdate();
            }
            catch (Exception e)
            {
                Debug.WriteLine("==CRASH in OnFileDownLoadStatusChanged==");
                Debug.WriteLine(e.Message);
            }
        }


        /// <summary>
        /// presents a thread safe update of the graphical or tabular alarm views
        /// </summary>
        private void SafeViewUpdate()
        {
            // The control picked here is used only to test and reach the UI thread; the fallback
            // to the three-pane panel covers the Active and None views.
            Control targetControl = null;

            // Pick which view we are working with.  
            switch (m_activeView)
            {
                case Enum_ActiveView.GraphicalHistoryAlarms:
                    targetControl = m_alarmsMod_GraphicalHistory.View.ViewControl;
                    break;
                case Enum_ActiveView.TabularHistoryAlarms:
                    targetControl = m_alarmsMod_TabularHistory.View.ViewControl;
                    break;
                default:
                    break;
            }

             // If we got NULL from the current view then use the MainApp form
             if (null == targetControl)
                   targetControl = MainApplicationForm.currentInstance.ThreePanePanel;

            // If we hit NULL on the first two and MainApp then we can just exit
            if (null == targetControl)
                return;

            // From a worker thread the method re-enters itself through Invoke on the control's UI
            // thread, where InvokeRequired is false and the else branch runs; Invoke waits, so the
            // calling thread stays blocked until the modal dialog below is closed.
            if (targetControl.InvokeRequired)
            {
                targetControl.Invoke((ThreadStart)(() =>
                {
                    SafeViewUpdate();
                }));
            }
            else
            {
                try
                {
                    // Re-running the selection method reloads the history view with the newly
                    // downloaded data; for Active or None nothing is reloaded, but the dialog is
                    // still shown.
                    switch (m_activeView)
                    {
                        case Enum_ActiveView.GraphicalHistoryAlarms:
                            OnAlarmViewSelected_GraphicalHistory();
                            break;
                        case Enum_ActiveView.TabularHistoryAlarms:
                            OnAlarmViewSelected_TabularHistory();
                            break;
                        default:
                            break;
                    }
                    ShowDownloadCompletionStatus();

                }
                catch (Exception e)
                {
                    Trace.WriteLine("==Exception in CAlarms_Mod::SafeViewUpdate()");
                    Trace.WriteLine(e.ToString());
                }
            }
        }


        /// <summary>
        /// Builds and shows a modal message from m_downloadStatus: information on success,
        /// exclamation for an empty file or a failure, and no dialog at all for a completed
        /// download whose file type is NotDefined_Last.
        /// </summary>
        private void ShowDownloadCompletionStatus()
        {
            string    logMessage      = string.Empty;
            string    statusMessage   = string.Empty;
            string    serverFileName  = string.Empty;
            string    friendlyName    = string.Empty;
            Form_ThemeMessageBox statusWindow = new Form_ThemeMessageBox();
            statusWindow.BoxType      = Form_ThemeMessageBox.MsgBoxType.OK;
            serverFileName            = m_downloadStatus.ServerFilename ;

            if (!string.IsNullOrEmpty(m_downloadStatus.FriendlyName))
            {
                friendlyName = m_downloadStatus.FriendlyName;
                // Upper-cases only the first character, so "alarm history" becomes "Alarm
                // history"; the non-empty check above keeps the index valid.
                friendlyName = friendlyName[0].ToString().ToUpper() + friendlyName.Substring(1);
            }

            if (m_downloadStatus.FileDownloadStatus == BLayer.Misc.EnumFileDownloadStatus.Downloaded)
            {
                statusWindow.ICON = Form_ThemeMessageBox.IconEnum.ICON_INFORMATION;
                if (m_downloadStatus.FileToDownload != BLayer.Misc.EnumFileToDownload.NotDefined_Last)
                {
                    logMessage      = String.Format("history file {0} has been downloaded", serverFileName);
                    // The combined voltage and resistance download always gets one fixed message,
                    // whatever its record count.
                    if (m_downloadStatus.FileToDownload != BLayer.Misc.EnumFileToDownload.StringHistoryAndResistanceHistory)
                    {

                        // An empty file counts as a successful transfer but is shown with a
                        // warning icon; when no friendly name exists, the log text doubles as the
                        // user message.
                        if (m_downloadStatus.NumRecords == 0)
                        {
                            statusWindow.ICON = Form_ThemeMessageBox.IconEnum.ICON_EXCLAMATION;
                            logMessage = String.Format("No history records on file {0}", serverFileName);
                            if (!string.IsNullOrEmpty(friendlyName))
                            {
                                statusMessage = friendlyName + " data contains no records.";
                            }
                            else statusMessage = logMessage;

                        }
                        else
                        {
                            statusWindow.ICON = Form_ThemeMessageBox.IconEnum.ICON_INFORMATION;
                            if (!string.IsNullOrEmpty(friendlyName))
                            {
                                statusMessage = friendlyName + " data has been downloaded.";
                            }
                            else statusMessage = logMessage;

                        }
                    }
                    else
                    {
                        statusMessage = "Voltage and resistance history data has been downloaded.";
                    }
                    statusWindow.StatusText = string.Empty;
                    statusWindow.StatusText = statusMessage;
                    // The dialog is owned by the main form and blocks until dismissed; the debug
                    // line after it is written only once it closes.
                    statusWindow.ShowDialog(MainApplicationForm.currentInstance);
                    
                    Debug.WriteLine(logMessage);

                }

                
            }
            else
            {

                logMessage = String.Format("Unable to download {0} history file. Reason code: {1}",
                                      serverFileName, m_downloadStatus.FileDownloadStatus);
                // On failure the user text includes the status code, and when no friendly name is
                // available the full log text is shown instead.
                if (!string.IsNullOrEmpty(friendlyName))
                {
                    statusMessage = friendlyName + " data file failed to download. Error code:" + m_downloadStatus.FileDownloadStatus;
                }
                else statusMessage = logMessage;
                statusWindow.StatusText = string.Empty;
                statusWindow.StatusText = statusMessage;
                statusWindow.ICON = Form_ThemeMessageBox.IconEnum.ICON_EXCLAMATION;
                statusWindow.ShowDialog(MainApplicationForm.currentInstance);
            }

        }
        #endregion  // Data Download methods and events

        #region Display History View

        /// <summary>
        /// Turns stored event history rows for one string into alarm entries; any exception ends
        /// the read, and the rows converted so far are returned, so callers get an empty or partial
        /// list instead of an error.
        /// </summary>
        private List<CAlarmInfo> ReadHistoricalAlarms(StringBO selectedString)
        {
            List<CAlarmInfo> results = new List<CAlarmInfo>();

            try
            {
                CAlarmInfo alarmInfo;
                // Cells and discharge settings are looked up once per call and reused for every
                // row.
                List<CellBO> cells = selectedString.VOWMgr.FindCells(selectedString.Data.BatteryID, selectedString.Data.ID);
                StringDischargeBO stringDischarge = selectedString.VOWMgr.FindStringDischarge(selectedString.Data.BatteryID, selectedString.Data.ID);
                // A blank discharge object stands in when none exists, so the discharge-current
                // case below always has one to test.
                if (null == stringDischarge)
                    stringDischarge = new StringDischargeBO();

                // Open connection
                JetOleDb.OleDbConnection conn = CDB.Instance.OpenNewConnection();

                StringEventHistoryTableAdapter adapter_StringEventHistoryTableAdapter = CHardwareStartup.CreateAdapter_StringEventHistory(conn);

                dsStringEventHistory.StringEventHistoryDataTable eventTable;
                
                HardwareBO defaultHardware = selectedString.VOWMgr.FindDefaultHardware();

                // When no default hardware is found, the query runs with string.Empty as the
                // serial number.
                String hardwareSN = string.Empty;
                if (defaultHardware != null)
                {
                    hardwareSN = defaultHardware.Data.SerialNumber;
                }
                // Selects the rows of this hardware serial, battery and string.
                eventTable = adapter_StringEventHistoryTableAdapter.GetDataByBatteryString(hardwareSN, selectedString.Data.BatteryID, selectedString.Data.ID);
                

                foreach (dsStringEventHistory.StringEventHistoryRow row in eventTable)
                {
                    alarmInfo = new CAlarmInfo();
                    EventData eventData = new EventData();
                    // The stored bit field is cast to 16 bits, parsed into event flags and decoded
                    // into the alarm entry.
                    SystemController.CovParsing.ParseEventBitField((UInt16)row.eventBitField, ref eventData);
                     
                    CAlarmInfo.DecodeAlarmEvent(eventData, alarmInfo);

                    // These are assigned after decoding, so the row's own columns take precedence
                    // for type, cell and start time.
                    alarmInfo.alarmType = (Enum_EventIdentifier)row.eventIdentifier;
                    alarmInfo.cellNumber = (UInt16)row.CellNumber;
                    alarmInfo.startTime = row.eventTime;
                    
                    // Event Threshold convert for temperature events only
                    if (alarmInfo.alarmType == Enum_EventIdentifier.HighAmbientTemperature ||
                    alarmInfo.alarmType == Enum_EventIdentifier.HighAmbientTemperature2 ||
                    alarmInfo.alarmType == Enum_EventIdentifier.HighCellTemperature ||
                    alarmInfo.alarmType == Enum_EventIdentifier.LowCellTemperature ||
                    alarmInfo.alarmType == Enum_EventIdentifier.LowAmbientTemperature ||
                    alarmInfo.alarmType == Enum_EventIdentifier.LowAmbientTemperature2)
                    {
                        // These are absolute temperatures, so false is passed: the converter
                        // would treat true as a temperature difference and leave out the offset.
                        alarmInfo.threshold = (float)BLayer.Misc.UserPreferences.Instance.GetConvertedTemperature((double)row.eventThreshold, false);
                        alarmInfo.peakValue = (float)BLayer.Misc.UserPreferences.Instance.GetConvertedTemperature((double)row.eventpeakValue, false);
                    }
                    else
                    {
                        // Non-temperature thresholds and peaks are kept in their stored units.
                        alarmInfo.threshold = row.eventThreshold;
                        alarmInfo.peakValue = row.eventpeakValue;
                    }
                    // A linear search picks the first cell whose number matches the event; when
                    // none matches, the cell-based actual value below stays unset.
                    CellBO currentCell = null;

                    foreach (CellBO cell in cells)
                    {

                        if (cell.Data.CellNumber == alarmInfo.cellNumber)
                        {
                            currentCell = cell;

                            break;
                        }

                    }
                    if (currentCell != null)
                    {
                        // The actual value comes from the cell's present reading in the model, not
                        // from the history row, so every event of one cell and type shows the same
                        // value.
                        switch (alarmInfo.alarmType)
                        {
                            case Enum_EventIdentifier.LowCellVoltage:
                                alarmInfo.actualValue = currentCell.Data.Voltage;
                                break;
                            case Enum_EventIdentifier.HighCellVoltage:
                                alarmInfo.actualValue = currentCell.Data.Voltage;
                                break;
                            case Enum_EventIdentifier.HighInternalResistance:
                                alarmInfo.actualValue = currentCell.Data.DiagInternalResistance;
                                break;
                            case Enum_EventIdentifier.HighInterCellResistance:
                                alarmInfo.actualValue = currentCell.Data.DiagIntercellResistance;
                                break;
                            case Enum_EventIdentifier.HighCellTemperature:
                                alarmInfo.actualValue = currentCell.Data.Temperature;
                                break;
                            case Enum_EventIdentifier.LowCellTemperature:
                                alarmInfo.actualValue = currentCell.Data.Temperature;
                                break;
                            default:
                                break;

                        }

                    }

                    // String-level alarms take their actual value from the string's current data;
                    // cell-level types fall to the default case and keep what the previous switch
                    // set.
                    switch (alarmInfo.alarmType)
                    {
                        case Enum_EventIdentifier.HighAmbientTemperature:
                            alarmInfo.actualValue             = selectedString.Data.AmbientTemp1;
                            break;
                        case Enum_EventIdentifier.LowAmbientTemperature:
                            alarmInfo.actualValue             = selectedString.Data.AmbientTemp1;
                            break;
                        case Enum_EventIdentifier.HighAmbientTemperature2:
                            alarmInfo.actualValue             = selectedString.Data.AmbientTemp2;
                            break;
                        case Enum_EventIdentifier.LowAmbientTemperature2:
                            alarmInfo.actualValue             = selectedString.Data.AmbientTemp2;
                            break;
                        case Enum_EventIdentifier.HighOverallVoltage:
                            alarmInfo.actualValue             = selectedString.Data.OverVoltage;
                            break;
                        case Enum_EventIdentifier.LowOverallVoltage:
                            alarmInfo.actualValue             = selectedString.Data.OverVoltage;
                            break;
                        case Enum_EventIdentifier.HighStringCurrent:
                            alarmInfo.actualValue             = selectedString.Data.StringCurrent;
                            break;
                        case Enum_EventIdentifier.HighFloatCurrent:
                            alarmInfo.actualValue             = selectedString.Data.FloatCurrent;
                            break;
                        case Enum_EventIdentifier.LowFloatCurrent:
                            alarmInfo.actualValue             = selectedString.Data.FloatCurrent;
                            break;
                        case Enum_EventIdentifier.HighRippleCurrent:
                            alarmInfo.actualValue             = selectedString.Data.RippleCurrent;
                            break;
                        case Enum_EventIdentifier.StringDischargeHighCurrent:
                            // For a discharge-current alarm the value depends on the discharge
                            // trigger. With a Current trigger it is the string current, with
                            // Voltage it is OverVoltage, and with any other trigger it is
                            // 0. When no discharge record exists, the default object built above
                            // decides which branch runs.
                            if (stringDischarge.Data.TriggerForDischarge == Enum_DischargeTrigger.Current)
                            {
                                alarmInfo.actualValue = selectedString.Data.StringCurrent;
                               
                            }
                            else if (stringDischarge.Data.TriggerForDischarge == Enum_DischargeTrigger.Voltage)
                            {
                                alarmInfo.actualValue = selectedString.Data.OverVoltage;
                            }
                            else
                            {
                                alarmInfo.actualValue = 0;
                            }
                            break;
                        case Enum_EventIdentifier.StringDischargeLowOverallVoltage:
                            alarmInfo.actualValue             = selectedString.Data.OverVoltage;
                            break;
                        case Enum_EventIdentifier.StringDischargeMaxTimeExceeded:
                            alarmInfo.actualValue             = selectedString.Data.TimeDischarge;
                            break;
                        default:
                            break;
                    }

                    // Enum.Parse accepts a member name or a number; text that is neither throws,
                    // which ends the loop through the catch below with the entries read so far.
                    alarmInfo.eventStateType = (Enum_EventStateType)Enum.Parse(typeof(Enum_EventStateType), row.eventStateType.ToString());
                    results.Add(alarmInfo);
                }
                conn.Close();
            }
            catch (Exception e)
            {
                Trace.WriteLine("Exception in CLarms_TabularHistoryMod::UpdateView()");
                Trace.WriteLine(e.Message);

            }

            return results;

        }

        /// <summary>
        /// Supplies history views with the alarms to display: the stored events, cut to those the
        /// string's hardware can monitor and then to the types chosen in the settings view.
        /// </summary>
        public List<CAlarmInfo> GetHistoricalAlarmsForView(StringBO selectedString)
        {
            List<CAlarmInfo> results = ReadHistoricalAlarms(selectedString);
            CAlarmInfo alarmInfo;
  
            // Prompt for an alarm history download
            if (results.Count == 0 && !m_promptedForAlarmHistory)
            {
                EventArgs e = new EventArgs();
                PromptAndDownloadAlarmHistory(this, e, false);
                m_promptedForAlarmHistory = true;
                results = ReadHistoricalAlarms(selectedString);
            }

            // Filter out alarms that the current MiniBatteryExplorer system does not 
            // have the hardware to monitor.  Return an empty list if the selectedString
            // does not have the hardware to monitor any of the alarms selected in the filter
            List<CAlarmInfo> validResults = new List<CAlarmInfo>();

            // Both filter loops walk backwards, so each reverses the order and the second restores
            // it; rows A, B, C become C, B, A after the hardware filter and A, B, C again after
            // the user filter.
            for (Int32 index = results.Count - 1; index >= 0; index--)
            {
                alarmInfo        = results[index];
                if (CAlarms_Mod.IsOptionalParameterAvailable(selectedString, alarmInfo.alarmType))
                    validResults.Add(alarmInfo);
            }
            results = validResults;


            // Now apply the user settings as a filter on the alarms
            List<CAlarmInfo> userSelectedAlarms = new List<CAlarmInfo>();
            for (Int32 index = results.Count - 1; index >= 0; index--)
            {
                alarmInfo = results[index];
                // An empty selection list in the settings view lets nothing through, giving an
                // empty result.
                if (AlarmTypeIsSelected(alarmInfo.alarmType, m_alarmsMod_Settings.View.Selected) )
                {
                    userSelectedAlarms.Add(alarmInfo);
                }
            }
            return userSelectedAlarms;
        }

        /// <summary>
        /// Linear scan; true as soon as any chosen identifier's EventID equals the alarm type.
        /// </summary>
        private Boolean AlarmTypeIsSelected(Enum_EventIdentifier eventIdentifier, List<EventIdentifier> chosenList)
        {
            foreach (EventIdentifier id in chosenList)
            {
                if (eventIdentifier == id.EventID)
                    return true;
            }

            return false;
        }

        private void m_alarmsMod_Settings_View_OnApply(object sender, EventArgs e)
        {
            // Applying filter settings is the path that asks for view data to be updated before
            // downloading.
            PromptAndDownloadAlarmHistory(sender, e, true);
        }

        /// <summary>
        /// Returns true only when the user confirms and the download request has been issued; a
        /// missing selected string or an empty alarm filter returns false before the confirmation
        /// dialog appears.
        /// </summary>
        public Boolean PromptAndDownloadAlarmHistory(object sender, EventArgs e, Boolean updateDataInView)
        {
            if (null == m_selectedString)
                return false;

            if(m_alarmsMod_Settings.View.Selected.Count < 1)
            {
                Form_ThemeMessageBox window1        = new Form_ThemeMessageBox();
                window1.BoxType     = Form_ThemeMessageBox.MsgBoxType.OK;
                window1.StatusText  = "Cannot apply changes, Historical Alarm Filter is set to not show any alarms.";
                window1.ShowDialog(MainApplicationForm.currentInstance);
                return false;
            }


            Form_ThemeMessageBox window        = new Form_ThemeMessageBox();
            window.BoxType     = Form_ThemeMessageBox.MsgBoxType.YES_NO;
            window.StatusText  = "Alarm history file download for the current filter settings will now begin.  Continue?";
            DialogResult dlgResult = window.ShowDialog();
            if (dlgResult == DialogResult.Yes)
            {
                if (updateDataInView)
                {
                    // On the confirmed Apply path the settings view's UpdateData runs before
                    // DownloadHistoryData, which reads the date range from the settings module.
                    m_alarmsMod_Settings.View.UpdateData();
                }
                DownloadHistoryData(m_selectedString);
                return true;
            }
            else
            {
                if (updateDataInView)
                {
                    // When the user declines from Apply, the current history view is still
                    // reloaded from local data with the new settings; for the Active or None view
                    // nothing is reloaded.
                    switch (m_activeView)
                    {
                        case Enum_ActiveView.GraphicalHistoryAlarms:
                            OnAlarmViewSelected_GraphicalHistory();
                            break;
                        case Enum_ActiveView.TabularHistoryAlarms:
                            OnAlarmViewSelected_TabularHistory();
                            break;
                        default:
                            break;
                    }
                }
                return false;
            }
        }


        /// <summary>
        /// Starts from true, so only the listed monitoring checks can exclude an alarm type;
        /// Unknown, the overall voltage, discharge and internal resistance types and any unlisted
        /// type are always kept.
        /// </summary>
        public static Boolean IsOptionalParameterAvailable(StringBO vowString,Enum_EventIdentifier alarmType)
        {
            Boolean isAvailable = true;

            switch (alarmType)
            {
                case Enum_EventIdentifier.Unknown:
                    break;
                case Enum_EventIdentifier.LowAmbientTemperature:
                case Enum_EventIdentifier.HighAmbientTemperature:
                    // The first ambient sensor needs monitoring enabled and at least one probe;
                    // with exactly one probe these types pass while the second-sensor types below
                    // are dropped.
                    if (vowString.Data.Enable_AmbientTempMonitoring != EnumMonitorEnable.Enabled ||
                        vowString.Data.NumberOfAmbientTemperatureProbes <= 0)
                    {
                        isAvailable = false;
                    }
                    break;
                case Enum_EventIdentifier.LowAmbientTemperature2:
                case Enum_EventIdentifier.HighAmbientTemperature2:
                    // The second ambient sensor needs at least two probes as well as monitoring
                    // enabled.
                    if (vowString.Data.Enable_AmbientTempMonitoring != EnumMonitorEnable.Enabled ||
                        vowString.Data.NumberOfAmbientTemperatureProbes <= 1)
                    {
                        isAvailable = false;
                    }
                    break;
                case Enum_EventIdentifier.HighOverallVoltage:
                    break;
                case Enum_EventIdentifier.LowOverallVoltage:
                    break;
                case Enum_EventIdentifier.HighStringCurrent:
                    if (vowString.Data.Enable_StringCurrentMonitoring != EnumMonitorEnable.Enabled)
                    {
                        isAvailable = false;
                    }
                    break;
                case Enum_EventIdentifier.HighFloatCurrent:
                case Enum_EventIdentifier.LowFloatCurrent:
                    if (vowString.Data.Enable_FloatCurrentMonitoring != EnumMonitorEnable.Enabled)
                    {
                        isAvailable = false;
                    }
                    break;
                case Enum_EventIdentifier.HighRippleCurrent:
                    if (vowString.Data.Enable_RippleCurrentMonitoring != EnumMonitorEnable.Enabled)
                    {
                        isAvailable = false;
                    }
                    break;
                case Enum_EventIdentifier.StringDischargeHighCurrent:
                    break;
                case Enum_EventIdentifier.StringDischargeLowOverallVoltage:
                    break;
                case Enum_EventIdentifier.StringDischargeMaxTimeExceeded:
                    break;
                case Enum_EventIdentifier.HighCellTemperature:
                case Enum_EventIdentifier.LowCellTemperature:
                    // Low and high cell temperature share one switch: individual cell temperature
                    // monitoring.
                    if (vowString.Data.Enable_IndividualCellTempMonitoring != EnumMonitorEnable.Enabled)
                    {
                        isAvailable = false;
                    }
                    break;
                case Enum_EventIdentifier.HighInternalResistance:
                    break;
                case Enum_EventIdentifier.HighInterCellResistance:
                    if (vowString.Data.Enable_IntercellResistanceMonitoring != EnumMonitorEnable.Enabled)
                    {
                        isAvailable = false;
                    }
                    break;
                default:
                    break;
            }

            return isAvailable;
        }
        #endregion  // Display History View


        #endregion  // methods

        #region enumerations
        /// <summary>
        /// Which alarm view was last opened; None until the first OnAlarmViewSelected call, and
        /// only the two history values lead to a reload after a download.
        /// </summary>
        private enum Enum_ActiveView
        {
            None,
            ActiveAlarms,
            GraphicalHistoryAlarms,
            TabularHistoryAlarms
        }
        #endregion  // enumerations
    }
}
