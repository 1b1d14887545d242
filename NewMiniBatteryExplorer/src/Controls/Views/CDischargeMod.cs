/*
 * Coordinates the discharge-history screen for one selected battery string. It loads the string's
 * discharge summary table from a CDischargeDataHandler and keeps a per-string list of row states
 * that drive each summary row's download button. It hands the selected discharge to a
 * CDischargePlaybackMod for detail playback. Tree selection, settings changes, grid button clicks
 * and row changes arrive as view events. Download results arrive later through the data handler's
 * completion events, which update the stored row states and redraw the views only when they
 * concern the string still selected. Settings are copied both ways between the summary view and
 * App.Instance.DischargeSettings.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using BLayer.Misc;
using DataLayer.Entities;
using BLayer.VOW.Entities;
using NewMiniBatteryExplorer.Controls.Views;
using Gigasoft.ProEssentials.Style;
using CustomUIControls1;
namespace NewMiniBatteryExplorer.Controls.Views
{
    public class CDischargeMod
    {
        private IDischargeSummary m_dischargeSummaryView;
        private IDischargePlaybackView m_dischargePlaybackView;
        StringBO m_selectedString;
        private CDischargeDataHandler m_dischargeDataHandler;
        private CDischargePlaybackMod m_dischargePlaybackMod;
        /// <summary>
        /// Row states per string, keyed "batteryID_stringID" (battery 3, string 12 gives "3_12");
        /// each list's position matches the row order of that string's summary table, so states
        /// such as downloaded are kept while switching between strings.
        /// </summary>
        private Dictionary<string, List<DischargeSummaryRowState>> m_dischargeEventStatesAllStrings;
        /// <summary>
        /// Summary table last fetched for the selected string; replaced on every summary-grid
        /// refresh and when the VOW is cleared.
        /// </summary>
        private DataLayer.Entities.dsStringDischargeSummary.StringDischargeSummaryDataTable m_currentStringDischargeSummary;

        public CDischargeMod(IDischargeSummary dischargeSummaryView, IDischargePlaybackView dischargePlaybackView)
        {
            m_selectedString = new StringBO();
            m_dischargeEventStatesAllStrings = new Dictionary<string, List<DischargeSummaryRowState>>();
            m_currentStringDischargeSummary = new DataLayer.Entities.dsStringDischargeSummary.StringDischargeSummaryDataTable();
            
            m_dischargeDataHandler = new CDischargeDataHandler();
            // Download completions come back through these events; the handlers below update row
            // states and redraw only when the event's battery and string match the current
            // selection.
            m_dischargeDataHandler.OnDischargeDetailDownloadComplete += new EventHandler<DischargeDetailDownloadCompleteEventArgs>(m_dischargeDataHandler_OnDischargeDetailDownloadComplete);
            m_dischargeDataHandler.OnDischargeSummaryDownloadComplete += new EventHandler<DischargeSummaryDownloadCompleteEventArgs>(m_dischargeDataHandler_OnDischargeSummaryDownloadComplete);


            m_dischargeSummaryView = dischargeSummaryView;
            m_dischargePlaybackView = dischargePlaybackView;

            m_dischargePlaybackMod = new CDischargePlaybackMod(dischargePlaybackView, m_dischargeDataHandler);

            // Requires MainApplicationForm.currentInstance and its ThreePanePanel to exist when
            // this object is constructed; selecting a string's discharges node there calls
            // UpdateView with that string.
            MainApplicationForm.currentInstance.ThreePanePanel.OnStringDischargesNodeSelected += new OnStringDischargesSelectedHandler(ThreePanePanel_OnStringDischargesNodeSelected);
            m_dischargeSummaryView.OnApplySettings += new EventHandler(m_dischargeSummaryView_OnApplySettings);
            m_dischargeSummaryView.OnGridButtonActionSelected += new EventHandler(m_dischargeSummaryView_OnGridButtonActionSelected);
            m_dischargeSummaryView.OnSelectedDischargeSummaryIndexChanged += new EventHandler(m_dischargeSummaryView_OnSelectedDischargeSummaryIndexChanged);

            m_dischargePlaybackView.OnGetSummaryHistory += new EventHandler(m_dischargePlaybackView_OnGetSummaryHistory);
        }

        public CDischargePlaybackMod PlaybackMod
        {
            get { return m_dischargePlaybackMod; }
        }

        public void OnAppInitialize()
        {
            // listen to file download status change event
            m_dischargeDataHandler.Register_OnFileDownLoadStatusChangedEvent();
        }

        public void OnVOWRebuilt()
        {

        }


        public void OnVOWCleared()
        {
            // Drops the selected string and the cached summary table, then the per-string row
            // states.
            m_selectedString = new StringBO();
            m_currentStringDischargeSummary = new DataLayer.Entities.dsStringDischargeSummary.StringDischargeSummaryDataTable();
            try
            {
                // Each list is emptied before the dictionary is cleared, so any other code still
                // holding one of these list references also sees it empty.
                foreach (List<DischargeSummaryRowState> dischargeEventStates in m_dischargeEventStatesAllStrings.Values)
                {
                    dischargeEventStates.Clear();
                }
                m_dischargeEventStatesAllStrings.Clear();
            }
            catch (Exception err)
            {
                Trace.WriteLine(err.ToString());
            }
            // The playback module clears its own state last.
            m_dischargePlaybackMod.OnVOWCleared();
        }

        /// <summary>
        /// Makes the download-history question appear at most once per instance; it is set after
        /// the dialog whatever the answer, and also whenever a summary download is started.
        /// </summary>
        private bool promptedUserToDownloadHistory = false;

        private void ThreePanePanel_OnStringDischargesNodeSelected(object sender, BatteryStringEventArgs args)
        {
            UpdateView(args.BatteryString);
        }

        private void m_dischargeDataHandler_OnDischargeSummaryDownloadComplete(object sender, DischargeSummaryDownloadCompleteEventArgs e)
        {
            try
            {
                m_dischargePlaybackMod.SetPlaybackToolbarState(CDischargePlaybackMod.Enum_PlaybackState.enDownloadHistoryComplete);
                // Emptying the string's row-state list makes the next summary-grid refresh find a
                // count mismatch with the new table and rebuild every state as ready to download;
                // with an empty table both counts are 0 and the list simply stays empty.
                List<DischargeSummaryRowState> dischargeEventStates = GetStringDischargeEventStateList(e.m_batteryID, e.m_stringID);
                dischargeEventStates.Clear();
                // Completions for a string that is no longer selected only update stored state;
                // the views are redrawn only when the event matches the selection, passing true so
                // the summary view redraws immediately.
                if (m_selectedString.Data.BatteryID == e.m_batteryID && m_selectedString.Data.ID == e.m_stringID)
                {
                    UpdateView_SummaryGrid(true);
                    UpdateView_Detail();
                }
                else
                {


                }
            }
            catch (Exception err)
            {
                Trace.WriteLine(err.ToString());
            }
        }

        private void m_dischargeDataHandler_OnDischargeDetailDownloadComplete(object sender, DischargeDetailDownloadCompleteEventArgs e)
        {
            try
            {
                m_dischargePlaybackMod.SetPlaybackToolbarState(CDischargePlaybackMod.Enum_PlaybackState.enDownloadHistoryComplete);
                // Marks the row whose discharge ID matches as downloaded, in the state list of the
                // event's string even when another string is selected; only the grid buttons and
                // detail are refreshed, not the summary table.
                SetDischargeDetailEventState(e.m_batteryID, e.m_stringID, e.m_dischargeID, Enum_DischargeSummaryRowState.enDownloaded);
                if (m_selectedString.Data.BatteryID == e.m_batteryID && m_selectedString.Data.ID == e.m_stringID)
                {
                    UpdateView_SummaryGridButtons();
                    UpdateView_Detail();
                }
                else
                {
                }
            }
            catch (Exception err)
            {
                Trace.WriteLine(err.ToString());
            }
        }
        
        public void UpdateView(StringBO selectedString)
        {
            try
            {
                // Assigned before the null check, so a null argument also leaves the selection
                // null and returns without touching any view.
                m_selectedString = selectedString;

                if (null == m_selectedString)
                    return;

                // Asked once, only after the VOW is populated; answering Yes starts the same
                // summary download as the playback toolbar's history request.
                if (!promptedUserToDownloadHistory && SystemController.SystemControllerClass.Instance.bVowIsPopulated) 
                {
                    var dupdate = new Form_ThemeMessageBox()
                    {
                        BoxType = Form_ThemeMessageBox.MsgBoxType.YES_NO,
                        StatusText = "Would you like to download Discharge history?",
                        ICON = Form_ThemeMessageBox.IconEnum.ICON_INFORMATION
                    };                    
                    var dialogResult = dupdate.ShowDialog();
                    if (dialogResult == DialogResult.Yes)
                    {
                        m_dischargePlaybackView_OnGetSummaryHistory(null, null);
                    }                    
                    promptedUserToDownloadHistory = true;
                }

                // Order matters: UpdateView_Summary fills the view's Settings and its row-state
                // list, which UpdateView_Detail then reads for the selected discharge and playback
                // settings; the playback module is initialized in between with the string's total
                // measurement points.
                UpdateView_Summary();

                m_dischargePlaybackMod.InitializeView(m_selectedString.Data.TotalMeasurementPoints);

                UpdateView_Detail();

            }
            catch (Exception err)
            {
                Trace.WriteLine(err.ToString());
            }
        }

        private void UpdateView_Summary()
        {
            try
            {
                // restore settings
                App.Instance.DischargeSettings.LoadFromUserPreferences();

                // update settings UI
                if (App.Instance.DischargeSettings.PlaybackInterval == EnumPlaybackIntervalType.Time)
                    m_dischargeSummaryView.Settings.playbackIntervalSelection = CDischargeSettings.Enum_PlaybackInterval.enTime;
                else
                    m_dischargeSummaryView.Settings.playbackIntervalSelection = CDischargeSettings.Enum_PlaybackInterval.enOVDeviation;
                // The stored hours, minutes and seconds are rebuilt into one interval, e.g. 1, 30
                // and 0 give 01:30:00.
                m_dischargeSummaryView.Settings.playbackIntervalTime = new TimeSpan(App.Instance.DischargeSettings.Hours,
                                                                                    App.Instance.DischargeSettings.Minutes,
                                                                                    App.Instance.DischargeSettings.Seconds);
                m_dischargeSummaryView.Settings.playbackIntervalOVDeviation = App.Instance.DischargeSettings.OV_Deviation;

                if (App.Instance.DischargeSettings.GraphSettings == EnumGraphSettings.Auto)
                    m_dischargeSummaryView.Settings.graphScalingSelection = CDischargeSettings.Enum_GraphScaling.enAuto;
                else
                    m_dischargeSummaryView.Settings.graphScalingSelection = CDischargeSettings.Enum_GraphScaling.enManual;
                m_dischargeSummaryView.Settings.graphScalingMin = App.Instance.DischargeSettings.GraphSettingsMinVolts;
                m_dischargeSummaryView.Settings.graphScalingMax = App.Instance.DischargeSettings.GraphSettingsMaxVolts;

                if (App.Instance.DischargeSettings.Analysis == EnumAnalysis.OverridePresets)
                    m_dischargeSummaryView.Settings.analysisSelection = CDischargeSettings.Enum_Analysis.enOverridePreset;
                else
                    m_dischargeSummaryView.Settings.analysisSelection = CDischargeSettings.Enum_Analysis.enUsePreset;
                m_dischargeSummaryView.Settings.analysisLowCellThreshold = App.Instance.DischargeSettings.AnalysisLowCellThreshold;
                m_dischargeSummaryView.Settings.analysisLowOVThreshold = App.Instance.DischargeSettings.AnalysisLowOvThreshold;

                // update summarry table and mini-graph
                UpdateView_SummaryGrid(false);

                // now update the view
                m_dischargeSummaryView.UpdateView();

            }
            catch (Exception err)
            {
                Trace.WriteLine(err.ToString());
                // Rethrown so UpdateView stops before initializing playback and the detail view.
                throw;
            }
        }

        private void UpdateView_SummaryGrid(bool refreshUI)
        {
            try
            {
                // update view
                string serialNum = string.Empty;
                // With no default hardware the serial number stays empty and is passed on as such.
                HardwareBO hw = m_selectedString.VOWMgr.FindDefaultHardware();
                if (null != hw)
                {
                    serialNum = hw.Data.SerialNumber;
                }
                m_currentStringDischargeSummary = m_dischargeDataHandler.GetDataSummary(serialNum, m_selectedString.Data.BatteryID, m_selectedString.Data.ID);
                // Must run before the state list is given to the view, so the list already has one
                // entry per table row.
                ResetStringDischargeSummaryButtonStates(m_currentStringDischargeSummary, m_selectedString.Data.BatteryID, m_selectedString.Data.ID);

                m_dischargeSummaryView.StringDischargeSummaryDataTable = m_currentStringDischargeSummary;
                m_dischargeSummaryView.StringDischargeSummaryRecordsState = GetStringDischargeEventStateList(m_selectedString.Data.BatteryID, m_selectedString.Data.ID);
                // UpdateView_Summary passes false because it pushes the settings and redraws the
                // view itself afterwards; the summary-download handler passes true.
                if (refreshUI)
                {
                    m_dischargeSummaryView.UpdateView();
                }
            }
            catch (Exception err)
            {
                Trace.WriteLine(err.ToString());
                throw;
            }
        }

        /// <summary>
        /// Rebuilds the string's row states only when their count differs from the table's row
        /// count; e.g. 5 rows and 5 states keeps every existing state, including downloaded ones,
        /// while 6 rows against 5 states discards them all and creates 6 new ready-to-download
        /// states indexed 0 to 5. Rows are counted, not compared by ID.
        /// </summary>
        private void ResetStringDischargeSummaryButtonStates(DataLayer.Entities.dsStringDischargeSummary.StringDischargeSummaryDataTable tbl, ushort batteryID, ushort stringID)
        {
            bool reset = false;
            List<DischargeSummaryRowState> dischargeEventStates = GetStringDischargeEventStateList(batteryID, stringID);
            reset = (tbl.Rows.Count != dischargeEventStates.Count);

            if (reset)
            {
                dischargeEventStates.Clear();
                foreach (DataLayer.Entities.dsStringDischargeSummary.StringDischargeSummaryRow row in tbl.Rows)
                {
                    DischargeSummaryRowState summaryState = new DischargeSummaryRowState((ushort)dischargeEventStates.Count, Enum_DischargeSummaryRowState.enReadyToDownload);
                    // Each state records its row's discharge ID, which is how the
                    // detail-completion handler finds it later, and the row's start time.
                    summaryState.m_dischargeID = (ushort)row.DischargeID;
                    summaryState.m_currentStartTime = row.StartTime;
                    dischargeEventStates.Add(summaryState);
                }
            }
        }

        private void UpdateView_SummaryGridButtons()
        {
            try
            {
                // Re-sends the state list and asks the view to redraw only the row buttons,
                // without fetching the summary table again.
                m_dischargeSummaryView.StringDischargeSummaryRecordsState = GetStringDischargeEventStateList(m_selectedString.Data.BatteryID, m_selectedString.Data.ID);
                m_dischargeSummaryView.ResetSummaryGridButtonsState();
            }
            catch (Exception err)
            {
                Trace.WriteLine(err.ToString());
                throw;
            }
        }

        private void UpdateView_Detail()
        {
            try
            {
                // The selected row's state supplies the discharge ID that the playback module
                // shows.
                DischargeSummaryRowState dischargeState = GetSelectedDischargeRowState();
                ushort dischargeID = dischargeState.m_dischargeID;

                string serialNum = string.Empty;
                HardwareBO hw = m_selectedString.VOWMgr.FindDefaultHardware();
                if (null != hw)
                {
                    serialNum = hw.Data.SerialNumber;
                }
                // The summary view's current Settings are passed along so playback uses the
                // interval, scaling and analysis values already loaded or applied.
                m_dischargePlaybackMod.UpdateView(serialNum, m_selectedString.Data.BatteryID, m_selectedString.Data.ID, dischargeID, m_dischargeSummaryView.Settings);
            }
            catch (Exception err)
            {
                Trace.WriteLine(err.ToString());
                throw;
            }
        }

        #region Discharge Action Event Handlers

        void m_dischargePlaybackView_OnGetSummaryHistory(object sender, EventArgs e)
        {
            try
            {
                // The toolbar enters the download-begin state here and returns to complete through
                // the summary-completion handler, or through the catch below if starting the
                // download throws; the flag is set so the startup question is not asked after a
                // manual download.
                m_dischargePlaybackMod.SetPlaybackToolbarState(CDischargePlaybackMod.Enum_PlaybackState.enDownloadHistoryBegin);
                promptedUserToDownloadHistory = true;
                // This handler is also invoked directly from UpdateView with null sender and
                // arguments.
                m_dischargeDataHandler.DownloadDischargeSummary(string.Empty, m_selectedString.Data.BatteryID, m_selectedString.Data.ID);
            }
            catch (Exception err)
            {
                Trace.WriteLine(err.ToString());
                m_dischargePlaybackMod.SetPlaybackToolbarState(CDischargePlaybackMod.Enum_PlaybackState.enDownloadHistoryComplete);
            }
        }

        void m_dischargeSummaryView_OnApplySettings(object sender, EventArgs e)
        {
            try
            {
                // Pulls the values currently entered in the view into its Settings before they are
                // copied out.
                m_dischargeSummaryView.UpdateData();

                // persist settings
                if (m_dischargeSummaryView.Settings.playbackIntervalSelection == CDischargeSettings.Enum_PlaybackInterval.enTime)
                    App.Instance.DischargeSettings.PlaybackInterval = EnumPlaybackIntervalType.Time;
                else
                    App.Instance.DischargeSettings.PlaybackInterval = EnumPlaybackIntervalType.OverallVoltsDeviation;
                // Only the hour, minute and second components are stored; UpdateView_Summary
                // rebuilds the interval from them.
                App.Instance.DischargeSettings.Hours = m_dischargeSummaryView.Settings.playbackIntervalTime.Hours;
                App.Instance.DischargeSettings.Minutes = m_dischargeSummaryView.Settings.playbackIntervalTime.Minutes;
                App.Instance.DischargeSettings.Seconds = m_dischargeSummaryView.Settings.playbackIntervalTime.Seconds;
                App.Instance.DischargeSettings.OV_Deviation = m_dischargeSummaryView.Settings.playbackIntervalOVDeviation;

                if (m_dischargeSummaryView.Settings.graphScalingSelection == CDischargeSettings.Enum_GraphScaling.enAuto)
                    App.Instance.DischargeSettings.GraphSettings = EnumGraphSettings.Auto;
                else
                    App.Instance.DischargeSettings.GraphSettings = EnumGraphSettings.Manual;
                App.Instance.DischargeSettings.GraphSettingsMinVolts = m_dischargeSummaryView.Settings.graphScalingMin;
                App.Instance.DischargeSettings.GraphSettingsMaxVolts = m_dischargeSummaryView.Settings.graphScalingMax;

                if (m_dischargeSummaryView.Settings.analysisSelection == CDischargeSettings.Enum_Analysis.enOverridePreset)
                    App.Instance.DischargeSettings.Analysis = EnumAnalysis.OverridePresets;
                else
                    App.Instance.DischargeSettings.Analysis = EnumAnalysis.UsePresetThresholds;
                App.Instance.DischargeSettings.AnalysisLowCellThreshold = m_dischargeSummaryView.Settings.analysisLowCellThreshold;
                App.Instance.DischargeSettings.AnalysisLowOvThreshold = m_dischargeSummaryView.Settings.analysisLowOVThreshold;
                // Saved before the redraw, because UpdateView reloads the settings from user
                // preferences and pushes them back into the view.
                App.Instance.DischargeSettings.SaveToUserPreferences();

                // re-draw view
                UpdateView(m_selectedString);
            }
            catch (Exception err)
            {
                Trace.WriteLine(err.ToString());
            }
        }

        void m_dischargeSummaryView_OnGridButtonActionSelected(object sender, EventArgs e)
        {
            try
            {
                DischargeSummaryRowState dischargeState = GetSelectedDischargeRowState();
                // A negative index means GetSelectedDischargeRowState found no selected row within
                // the view's state list.
                if (dischargeState.m_rowIdx < 0)
                {
                    throw (new Exception("Invalid summary record index! Make sure StringDischargeSummaryRecordsState list count is equal to StringDischargeSummaryDataTable row count"));
                }

                Enum_DischargeSummaryRowState state = dischargeState.m_state;
                switch (state)
                {
                    // Only a ready row can start a download; it becomes downloading at once and
                    // moves to downloaded when the detail-completion handler finds its discharge
                    // ID. Any other state, such as a row already downloading, reaches the default
                    // branch and is only traced.
                    case Enum_DischargeSummaryRowState.enReadyToDownload:
                        m_dischargeDataHandler.DownloadDischargeDetail(string.Empty, m_selectedString.Data.BatteryID, m_selectedString.Data.ID, dischargeState.m_dischargeID);
                        
                        // update summary grid
                        dischargeState.m_state = Enum_DischargeSummaryRowState.enDownloading;
                        m_dischargeSummaryView.ResetSummaryGridButtonsState();
                        // update playback toolbar button states
                        m_dischargePlaybackMod.SetPlaybackToolbarState(CDischargePlaybackMod.Enum_PlaybackState.enDownloadHistoryBegin);
                        break;
                    default:
                        throw (new Exception(string.Format("Invalid discharge summary button state: {0}", state)));
                }
            }
            catch (Exception err)
            {
                Trace.WriteLine(err.ToString());
            }
        }

        void m_dischargeSummaryView_OnSelectedDischargeSummaryIndexChanged(object sender, EventArgs e)
        {
            try
            {

                // reset view
                UpdateView_Detail();
            }
            catch (Exception err)
            {
                Trace.WriteLine(err.ToString());
            }
        }

        #endregion

        /// <summary>
        /// Calls the view's UpdateData first so the selected index reflects the UI; an index
        /// outside 0 to count-1 of the view's state list returns a new state with index -1 and
        /// enUnknown instead of throwing.
        /// </summary>
        DischargeSummaryRowState GetSelectedDischargeRowState()
        {
            DischargeSummaryRowState selectedRecordState = new DischargeSummaryRowState(-1, Enum_DischargeSummaryRowState.enUnknown);
            m_dischargeSummaryView.UpdateData();
            int selectedRecordIdx = m_dischargeSummaryView.SelectedDischargeSummaryIndex;
            if (selectedRecordIdx >= 0 && selectedRecordIdx < m_dischargeSummaryView.StringDischargeSummaryRecordsState.Count)
            {
                selectedRecordState = m_dischargeSummaryView.StringDischargeSummaryRecordsState[selectedRecordIdx];
            }
            return selectedRecordState;
        }

        /// <summary>
        /// Never returns null: a missing key creates and stores an empty list, so changes made to
        /// the returned list persist in the dictionary.
        /// </summary>
        List<DischargeSummaryRowState> GetStringDischargeEventStateList(ushort batteryID, ushort StringID)
        {
            List<DischargeSummaryRowState> dischargeEventStates = null;
            string strDischargeEventStatesKey = string.Format("{0}_{1}", batteryID, StringID);
            if (m_dischargeEventStatesAllStrings.ContainsKey(strDischargeEventStatesKey))
            {
                dischargeEventStates = m_dischargeEventStatesAllStrings[strDischargeEventStatesKey];
            }
            else
            {
                dischargeEventStates = new List<DischargeSummaryRowState>();
                m_dischargeEventStatesAllStrings[strDischargeEventStatesKey] = dischargeEventStates;
            }

            return dischargeEventStates;
        }

        /// <summary>
        /// Sets the state of the first entry with the given discharge ID; if none matches, e.g.
        /// because the list was rebuilt or cleared meanwhile, nothing changes.
        /// </summary>
        void SetDischargeDetailEventState(ushort batteryID, ushort stringID, ushort dischargeID, Enum_DischargeSummaryRowState state)
        {
            List<DischargeSummaryRowState> dischargeEventStates = GetStringDischargeEventStateList(batteryID, stringID);
            DischargeSummaryRowState detailState = null;
            for (int i = 0; i < dischargeEventStates.Count; ++i)
            {
                if (dischargeEventStates[i].m_dischargeID == dischargeID)
                {
                    detailState = dischargeEventStates[i];
                    break;
                }
            }
            if (null != detailState)
            {
                detailState.m_state = state;
            }
        }

    }
}
