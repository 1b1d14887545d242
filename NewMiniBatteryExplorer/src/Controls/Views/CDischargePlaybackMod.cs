/*
 * Plays back one recorded string discharge. UpdateView loads the discharge's summary and detail
 * rows and rebuilds the detail table from the VOW data points. It then builds a list of frame
 * times, either evenly spaced over the span or at overall-voltage changes. UpdateView_NewFrame
 * asks the data handler for the frame at the current index and pushes its readings, alarm
 * thresholds and toolbar state into the view. Toolbar commands go through DoPlaybackCtrl on the UI
 * thread, while a background worker steps one frame forward about once a second while running; the
 * worker is commanded through two ManualResetEvents and a shared control field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Threading;

using BLayer;
using BLayer.VOW;
using BLayer.VOW.Entities;
using DataLayer.Entities;
using NewMiniBatteryExplorer.Controls.Views;

namespace NewMiniBatteryExplorer.Controls.Views
{
    /// <summary>
    /// The worker thread and the UI thread share m_thPlaybackCtrl and the two events. The worker
    /// reaches the view only through DoPlaybackCtrl, which re-posts itself to the UI thread.
    /// </summary>
    public class CDischargePlaybackMod
    {
        #region CDischargePlaybackMod Data

        private IDischargePlaybackView m_dischargePlaybackView;
        private CDischargeDataHandler m_dischargeDataHandler;
        private CDischargeSettings m_dischargeSettings;
        /// <summary>
        /// Detail rows of the discharge being shown. UpdateView refills this table from the VOW
        /// data points, and every frame is cut from it by time.
        /// </summary>
        private dsStringDischargeDetail.StringDischargeHistoryDataTable m_currentStringDischargeDetail;
        /// <summary>
        /// Its StartTime is the origin of the elapsed time shown for each frame. It is also the
        /// span start when there are no detail rows.
        /// </summary>
        private dsStringDischargeSummary.StringDischargeSummaryRow m_currentStringDischargeSummaryRec;
        /// <summary>
        /// Maps frame index to timestamp. UpdateView builds it, and the view's playbackCurrentFrame
        /// indexes it.
        /// </summary>
        private List<DateTime> m_playbackFrameTimes;

        /// <summary>
        /// Set by InitializeView and passed to GetPlaybackFrame for every frame; it stays 0 until
        /// InitializeView runs.
        /// </summary>
        int m_numCells; // number of points in string measurement
        /// <summary>
        /// Created once in the constructor and started by thPlaybackCtrl on the first command it
        /// sends.
        /// </summary>
        Thread m_playbackThread;
        /// <summary>
        /// thPlaybackCtrl sets this to hand a new command to the worker; the worker resets it after
        /// acknowledging.
        /// </summary>
        ManualResetEvent m_thCtrl;
        /// <summary>
        /// The worker sets this once it has seen a command, and thPlaybackCtrl waits on it.
        /// </summary>
        ManualResetEvent m_thRsp;

        /// <summary>
        /// Keys of the discharge last passed to UpdateView, reused for threshold lookups and for
        /// the trend dialog.
        /// </summary>
        string m_linkerSerialNum;
        ushort m_batteryID;
        ushort m_stringID;
        ushort m_dischargeID;

        // Playback frame delegate
        delegate void fn_DoPlaybackCtrl(Enum_PlaybackCtrl ctrl);

        // Playback thread enumerations
        enum Enum_PlaybackCtrl { enPlay, enPause, enResume, enStop, enForwardOneFrame, enBackOneFrame };
        /// <summary>
        /// Worker commands. enRun steps one frame on every loop pass, enStop idles, and enExit ends
        /// the loop after its acknowledgement.
        /// </summary>
        enum Enum_thCtrl { enRun, enStop, enExit };

        // Playback state enum
        public enum Enum_PlaybackState { enUnknown, enDataReady, enDataUnavailable, enDownloadHistoryBegin, enDownloadHistoryComplete,
                                         enPlayingBack, enTimeAtFirstFrame, enTimeAtLastFrame }
        /// <summary>
        /// Last state passed to SetPlaybackToolbarState; UpdateView resets it to enUnknown.
        /// </summary>
        Enum_PlaybackState m_currentPlaybackState;
        // Controls the playback thread
        Enum_thCtrl m_thPlaybackCtrl;
        #endregion

        /// <summary>
        /// Only reachable through the public constructor's this() chain. It builds the worker
        /// thread and the events but starts nothing. The thread is a background thread, so it does
        /// not keep the process alive. Both events start unsignalled, so the worker waits until the
        /// first command.
        /// </summary>
        private CDischargePlaybackMod()
        {
            m_dischargePlaybackView = null;
            m_dischargeDataHandler = null;
            m_currentStringDischargeDetail = null;
            m_currentStringDischargeSummaryRec = null;
            m_dischargeSettings = new CDischargeSettings();
            m_playbackFrameTimes = new List<DateTime>();

            m_playbackThread = new Thread(new ThreadStart(thPlayback));
            m_playbackThread.Name = "DischargePlayback";
            m_playbackThread.IsBackground = true;
            m_thCtrl = new ManualResetEvent(false);
            m_thRsp = new ManualResetEvent(false);
        }

        /// <summary>
        /// Hooks the toolbar events, plus the trend and data-change events of both bar charts. The
        /// view is used without a null check, so a null view fails on the first subscription.
        /// </summary>
        public CDischargePlaybackMod(IDischargePlaybackView dischargePlaybackView, CDischargeDataHandler dischargeDataHandler)
            :this()
        {
            m_dischargePlaybackView = dischargePlaybackView;
            m_dischargeDataHandler = dischargeDataHandler;

            m_dischargePlaybackView.OnPlaySelected += new EventHandler(m_dischargePlaybackView_OnPlaySelected);
            m_dischargePlaybackView.OnStopSelected += new EventHandler(m_dischargePlaybackView_OnStopSelected);
            m_dischargePlaybackView.DataChangedEvent += new EventHandler(m_dischargePlaybackView_DataChangedEvent);
            m_dischargePlaybackView.OnPlayStepBackSelected += new EventHandler(m_dischargePlaybackView_OnPlayStepBackSelected);
            m_dischargePlaybackView.OnPlayStepForwardSelected += new EventHandler(m_dischargePlaybackView_OnPlayStepForwardSelected);

            m_dischargePlaybackView.cellVoltageView.OnViewTrendSelected += new EventHandler(cellVoltageView_OnViewTrendSelected);
            m_dischargePlaybackView.cellTemperatureView.OnViewTrendSelected += new EventHandler(cellTemperatureView_OnViewTrendSelected);

            m_dischargePlaybackView.cellVoltageView.DataChangedEvent += new EventHandler(cellVoltageView_DataChangedEvent);
            m_dischargePlaybackView.cellTemperatureView.DataChangedEvent += new EventHandler(cellTemperatureView_DataChangedEvent);
        }

        public IDischargePlaybackView View
        {
            get { return m_dischargePlaybackView; }
        }

        /// <summary>
        /// Drops the loaded discharge and its frame times. Settings become null, so UpdateView must
        /// hand in new settings before any frame refresh, because UpdateView_NewFrame reads
        /// m_dischargeSettings before anything else.
        /// </summary>
        public void OnVOWCleared()
        {
            m_currentStringDischargeDetail = null;
            m_currentStringDischargeSummaryRec = null;
            m_dischargeSettings = null;
            m_playbackFrameTimes.Clear();
        }

        #region Thread ctrl

        /// <summary>
        /// Sends one command to the worker and waits up to 10 s for its acknowledgement, returning
        /// true if it came; no caller in this class uses the result. m_thRsp is reset before the
        /// command is posted, so an earlier acknowledgement is not taken for this one. The command
        /// field is written before m_thCtrl is set, so the worker reads the new value when it
        /// wakes.
        /// </summary>
        private bool thPlaybackCtrl(Enum_thCtrl ctrl)
        {
            bool rsp = false;

            try
            {
                // The worker is started on first use, followed by a half-second pause. A Thread
                // can only be started once, so if the worker has ended, Start throws and the
                // exception is only logged.
                if (!m_playbackThread.IsAlive)
                {
                    m_playbackThread.Start();
                    Thread.Sleep(500);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }

            try
            {
                // setup and startup thCtrl
                m_thRsp.Reset();

                // initiate thCtrl
                m_thPlaybackCtrl = ctrl;
                m_thCtrl.Set();

                // wait for thCtrl to respond
                rsp = m_thRsp.WaitOne(10000);
                // On timeout this returns false. The command field has already changed, so the
                // worker still acts on it at its next pass.
                if (rsp)
                {
                    m_thRsp.Reset();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }

            return rsp;
        }
        /// <summary>
        /// Worker loop. Each pass waits up to one second for a command, then acts on whatever
        /// m_thPlaybackCtrl holds. While that is enRun, a frame step is queued on every pass: once
        /// right after the command, then about once a second as the wait times out.
        /// </summary>
        void thPlayback()
        {
            do
            {
                bool stRsp = m_thCtrl.WaitOne(1000);

                switch (m_thPlaybackCtrl)
                {
                    case Enum_thCtrl.enRun:
                        DoPlaybackCtrl(Enum_PlaybackCtrl.enForwardOneFrame);
                        break;
                    case Enum_thCtrl.enStop:
                        break;
                    // enExit does nothing here; the loop condition ends the thread after the
                    // acknowledgement below.
                    default:    // Exit
                        break;
                }

                // Only a signalled pass is acknowledged. m_thCtrl is reset afterwards, so the next
                // wait runs its full second instead of returning at once.
                if (stRsp)
                {
                    //  rsp to start
                    m_thRsp.Set();
                    m_thCtrl.Reset();
                }
            } while (m_thPlaybackCtrl != Enum_thCtrl.enExit);
        }
        /// <summary>
        /// Applies one playback command to the frame index and redraws, always on the view's UI
        /// thread. Play and Stop reset the index to 0. Pause and Resume change only the worker's
        /// command and keep the index, and the step commands move it by one. The new index is kept
        /// only within 0..playbackTotalNumFrames-1; otherwise nothing is redrawn and only a trace
        /// line is written. Example: with 11 frames at index 10, a forward step gives 11, which is
        /// rejected, so frame 10 stays shown.
        /// </summary>
        void DoPlaybackCtrl(Enum_PlaybackCtrl ctrl)
        {
            try
            {
                // Called from the worker, this queues itself on the UI thread with BeginInvoke and
                // returns without waiting. A blocking call here could stall, because the UI thread
                // may itself be inside thPlaybackCtrl waiting for this worker's acknowledgement.
                if (m_dischargePlaybackView.ViewControl.InvokeRequired)
                {
                    fn_DoPlaybackCtrl dlg = new fn_DoPlaybackCtrl(DoPlaybackCtrl);
                    m_dischargePlaybackView.ViewControl.BeginInvoke(dlg, ctrl);
                    return;
                }

                // Get settings from the common playback toolbar
                m_dischargePlaybackView.UpdateData();
                // Steps start from the index the view holds after UpdateData.
                int currentFrame = m_dischargePlaybackView.playbackCurrentFrame;

                switch (ctrl)
                {
                    case Enum_PlaybackCtrl.enPlay:
                        thPlaybackCtrl(Enum_thCtrl.enRun);
                        currentFrame = 0;
                        break;
                    case Enum_PlaybackCtrl.enStop:
                        thPlaybackCtrl(Enum_thCtrl.enStop);
                        currentFrame = 0;
                        break;
                    case Enum_PlaybackCtrl.enPause:
                        thPlaybackCtrl(Enum_thCtrl.enStop);
                        break;
                    case Enum_PlaybackCtrl.enResume:
                        thPlaybackCtrl(Enum_thCtrl.enRun);
                        break;
                    case Enum_PlaybackCtrl.enForwardOneFrame:
                        currentFrame++;
                        break;
                    case Enum_PlaybackCtrl.enBackOneFrame:
                        currentFrame--;
                        break;
                }

                // Validate the playback frame now playing
                if ((currentFrame >= 0) && (currentFrame < m_dischargePlaybackView.playbackTotalNumFrames))
                {
                    m_dischargePlaybackView.playbackCurrentFrame = currentFrame;
                    UpdateView_NewFrame(true);
                }
                else
                {
                    Trace.WriteLine(String.Format("There is no playback frame to display at this time"));
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        #endregion

        #region PlaybackToolbar events

        /// <summary>
        /// Each toolbar handler pulls the toolbar's current values with UpdateData and passes the
        /// matching command to DoPlaybackCtrl. Exceptions are logged and swallowed, so none leaves
        /// the event handler.
        /// </summary>
        private void m_dischargePlaybackView_OnPlaySelected(object sender, EventArgs e)
        {
            try
            {
                m_dischargePlaybackView.UpdateData();
                DoPlaybackCtrl(Enum_PlaybackCtrl.enPlay);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }
        private void m_dischargePlaybackView_OnStopSelected(object sender, EventArgs e)
        {
            try
            {
                m_dischargePlaybackView.UpdateData();
                DoPlaybackCtrl(Enum_PlaybackCtrl.enStop);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// A change to the toolbar data redraws the current frame without sending any command to
        /// the worker.
        /// </summary>
        private void m_dischargePlaybackView_DataChangedEvent(object sender, EventArgs e)
        {
            try
            {
                m_dischargePlaybackView.UpdateData();
                UpdateView_NewFrame(true);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        private void m_dischargePlaybackView_OnPlayStepForwardSelected(object sender, EventArgs e)
        {
            try
            {
                m_dischargePlaybackView.UpdateData();
                DoPlaybackCtrl(Enum_PlaybackCtrl.enForwardOneFrame);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Step back uses the same range check as step forward, so stepping back from frame 0
        /// leaves frame 0 shown.
        /// </summary>
        private void m_dischargePlaybackView_OnPlayStepBackSelected(object sender, EventArgs e)
        {
            try
            {
                m_dischargePlaybackView.UpdateData();
                DoPlaybackCtrl(Enum_PlaybackCtrl.enBackOneFrame);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        #endregion

        #region Barchart events

        /// <summary>
        /// The chart type passed to ViewTrend decides which chart's selected cell the trend dialog
        /// starts on.
        /// </summary>
        private void cellTemperatureView_OnViewTrendSelected(object sender, EventArgs e)
        {
            ViewTrend(Enum_BarChartViewType.TemperatureDischarge);
        }

        private void cellVoltageView_OnViewTrendSelected(object sender, EventArgs e)
        {
            ViewTrend(Enum_BarChartViewType.VoltageDischarge);
        }

        /// <summary>
        /// Bar chart data changes redraw the current frame, so the summaries, selected-cell values
        /// and thresholds follow the chart.
        /// </summary>
        private void cellVoltageView_DataChangedEvent(object sender, EventArgs e)
        {
            try
            {
                // Update view if the overview barcharts change...
                UpdateView_NewFrame(true);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        private void cellTemperatureView_DataChangedEvent(object sender, EventArgs e)
        {
            try
            {
                // Update view if the overview barcharts change...
                UpdateView_NewFrame(true);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        #endregion

        /// <summary>
        /// Stops playback first, then stores the cell count used by every later GetPlaybackFrame
        /// call and resets the view to that many cells. Frames built afterwards use the new count.
        /// </summary>
        public void InitializeView(int totalStringMeasurementPoints)
        {
            try
            {
                thPlaybackCtrl(Enum_thCtrl.enStop);
                m_numCells = totalStringMeasurementPoints;
                m_dischargePlaybackView.ResetView(m_numCells);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Loads one discharge for playback and rebuilds the frame list. It stops the worker and
        /// clears the view, then fetches the summary row and the detail table. It refills that
        /// table from the VOW data points when the discharge is found there. It takes the first and
        /// last row times as the span, builds the frame times by interval or by voltage deviation,
        /// and publishes the frame count. Any failure is logged, and the finally block still
        /// redraws and refreshes the view.
        /// </summary>
        public void UpdateView(String linkerSerialNum, UInt16 batteryID, UInt16 stringID, UInt16 dischargeID,
                               CDischargeSettings dischargeSettings)
        {
            try
            {
                m_linkerSerialNum = linkerSerialNum;
                m_batteryID = batteryID;
                m_stringID = stringID;
                m_dischargeID = dischargeID;

                m_dischargeSettings = dischargeSettings;
                // A null settings object aborts the load here, before playback is stopped or the
                // view cleared; the finally block still runs.
                if (null == m_dischargeSettings) { throw new Exception("Discharge settings object is NULL"); }

                //  Stop play-back and clear the view prior to loading this 
                //   discharge event's string summary data 
                thPlaybackCtrl(Enum_thCtrl.enStop);
                m_dischargePlaybackView.ClearViewControls();
                m_currentPlaybackState = Enum_PlaybackState.enUnknown;
                // Index -1 and zero frames mark the view as empty. If any later step throws, the
                // redraw in finally sees -1, returns early and sets the data-unavailable toolbar
                // state.
                m_dischargePlaybackView.playbackCurrentFrame = -1;
                m_dischargePlaybackView.playbackTotalNumFrames = 0;


                // The summary row and the detail table are both required. A null from the data
                // handler aborts the load through the catch below.
                m_currentStringDischargeSummaryRec = m_dischargeDataHandler.GetDataSummaryRec(linkerSerialNum, batteryID, stringID, dischargeID);
                if (null == m_currentStringDischargeSummaryRec) { throw new Exception("Selected discharge summary record is NULL"); }

                //  The playback details data are retrieved from the VOW then loaded to local cache...
                m_currentStringDischargeDetail = m_dischargeDataHandler.GetDataDetail(linkerSerialNum, batteryID, stringID, dischargeID);
                if (null == m_currentStringDischargeDetail) { throw new Exception("Selected discharge playback detail table is NULL");}
               
                //  New code to work with the objects stored in the VOW...
                HardwareBO defaultHardware = SystemController.SystemControllerClass.Instance.VOW.FindDefaultHardware();

                StringBO batteryString = SystemController.SystemControllerClass.Instance.VOW.FindBatteryString(batteryID, stringID);

                // SingleOrDefault yields null when no detail set has this discharge ID, which
                // leaves the table from GetDataDetail as it is. It throws if more than one set
                // matches.
                DischargeHistoryDetailDataSet selectedDischargeDS = batteryString.DischargeHistoryDetailCollection.SingleOrDefault(d => d.DischargeID == dischargeID);

                DataLayer.Entities.dsStringDischargeDetailTableAdapters.StringDischargeHistoryTableAdapter shTA = new DataLayer.Entities.dsStringDischargeDetailTableAdapters.StringDischargeHistoryTableAdapter();

                if (null != selectedDischargeDS)
                {
                    // The table is emptied and refilled from the VOW data points in their stored
                    // order, with recordID numbered from 0. Battery, string and discharge IDs come
                    // from the arguments; the linker serial number comes from each point.
                    m_currentStringDischargeDetail.Clear();
                    
                    int recordID = 0;
                    foreach (DischargeHistoryFileData dp in selectedDischargeDS.DataPoints)
                    {
                        dsStringDischargeDetail.StringDischargeHistoryRow history = m_currentStringDischargeDetail.NewStringDischargeHistoryRow();
                        history.BatteryID = batteryID;
                        history.StringID = stringID;
                        history.cellNumber = dp.CellNumber;
                        history.DischargeID = dischargeID;
                        history.LinkerSerialNumber = dp.LinkerSerialNumber;
                        history.measuredType = (int)dp.MeasuredType;
                        history.measurementTime = dp.MeasurementTime;
                        history.measuredValue = dp.MeasuredValue;
                        history.recordID = recordID++;

                        m_currentStringDischargeDetail.AddStringDischargeHistoryRow(history);
                    }
                }

                // Set beginning/ending datetimes
                DateTime startTime = m_currentStringDischargeSummaryRec.StartTime;
                // Without detail rows, the span has zero length at the summary start time.
                // Otherwise it runs from the first row's time to the last row's, so this relies on
                // the table being in time order.
                DateTime endTime = startTime;

                if (m_currentStringDischargeDetail.Rows.Count > 0)
                {
                    dsStringDischargeDetail.StringDischargeHistoryRow row;
                    row = (dsStringDischargeDetail.StringDischargeHistoryRow)m_currentStringDischargeDetail.Rows[0];
                    startTime = row.measurementTime;
                    row = (dsStringDischargeDetail.StringDischargeHistoryRow)m_currentStringDischargeDetail.Rows[m_currentStringDischargeDetail.Rows.Count - 1];
                    endTime = row.measurementTime;
                }

                // Generate a list of datetimes -- each corresponds to a playback frame
                // Also create a string of measurements that define the the list of datetimes
                TimeSpan elapsedTime = endTime - startTime;
                m_dischargePlaybackView.playbackTotalNumFrames = 0;

                // Time mode spaces frames evenly: one second apart, or span/300 apart when the
                // span exceeds 300 seconds. Example: a 600 s span gives 2 s steps and frames at 0,
                // 2, ..., 598 and 600 s, 301 in all. A 10 s span gives 1 s steps and 11 frames.
                if (m_dischargeSettings.playbackIntervalSelection == CDischargeSettings.Enum_PlaybackInterval.enTime)
                {
                    TimeSpan frameTime = new TimeSpan(0, 0, 1);
                    int maxPlaybackPointsPerSet = 300;
                    if (elapsedTime.TotalSeconds > maxPlaybackPointsPerSet)
                    {
                        double elapsedSeconds = elapsedTime.TotalSeconds / maxPlaybackPointsPerSet;
                        frameTime = TimeSpan.FromSeconds(elapsedSeconds);
                    }

                    // Fill the things we play back
                    m_playbackFrameTimes.Clear();
                    DateTime currentTime = startTime;
                    Boolean finished = false;
                    do
                    {
                        m_playbackFrameTimes.Add(currentTime);

                        currentTime = currentTime.Add(frameTime);
                        TimeSpan remainingTime = endTime - currentTime;
                        // The last frame is always endTime: once less than one step remains, the
                        // remainder is added and the loop ends. Example: a 10.5 s span gives
                        // frames from 0 to 10 s and then 10.5 s. With a zero span, the start time
                        // is added twice.
                        if (remainingTime < frameTime)
                        {
                            currentTime = currentTime.Add(remainingTime);
                            m_playbackFrameTimes.Add(currentTime);

                            finished = true;
                        }
                    }
                    while ((currentTime <= endTime) && (!finished));
                }
                else
                {
                    // Find out what our playback frame times will be based on
                    // the current record set and the user's deviation configuration
                    float overallVoltagePrev = float.MinValue;
                    // Deviation mode keeps a frame at each reading whose measuredType is 4, when
                    // that reading differs from the last kept one by at least
                    // playbackIntervalOVDeviation. Starting from float.MinValue keeps the first
                    // such reading for any ordinary deviation. Keying the dictionary by time
                    // merges readings that share a timestamp into a single frame.
                    Dictionary<DateTime, DateTime> uniqueMeasurementTimes = new Dictionary<DateTime, DateTime>();

                    foreach (dsStringDischargeDetail.StringDischargeHistoryRow row in m_currentStringDischargeDetail.Rows)
                    {
                        if (row.measuredType == 4)
                        {
                            if (Math.Abs(row.measuredValue - overallVoltagePrev) >= m_dischargeSettings.playbackIntervalOVDeviation)
                            {
                                uniqueMeasurementTimes[row.measurementTime] = row.measurementTime;
                                overallVoltagePrev = row.measuredValue;
                            }
                            // The comparison is with the last kept reading, not the previous one.
                            // For example, with a 0.5 deviation, readings of 52.0, 51.8 and 51.6
                            // keep only the first.
                        }
                    }

                    m_playbackFrameTimes.Clear();
                    foreach (DateTime playbackTime in uniqueMeasurementTimes.Values)
                    {
                        m_playbackFrameTimes.Add(playbackTime);
                    }
                    Trace.WriteLine(String.Format("{0} playback frames found", m_playbackFrameTimes.Count));
                }

                // Load our total playback frames
                m_dischargePlaybackView.playbackCurrentFrame = 0;
                // Frames are published only when detail rows exist. An empty discharge therefore
                // shows zero frames, even though time mode still built frame times.
                m_dischargePlaybackView.playbackTotalNumFrames = 0;

                if(m_currentStringDischargeDetail.Rows.Count > 0)
                    m_dischargePlaybackView.playbackTotalNumFrames = m_playbackFrameTimes.Count;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
            finally
            {
                // First redraws the current frame without its own refresh, then refreshes the view
                // once. Each step has its own try, so a failure in the first does not skip the
                // second.
                try
                {
                    UpdateView_NewFrame(false);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.ToString());
                }

                try
                {
                    // Update the playback view to reflect the playback state
                    m_dischargePlaybackView.UpdateView();
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.ToString());
                }
            }
        }

        /// <summary>
        /// Records the state and sets which toolbar buttons are enabled. Play is enabled when data
        /// is ready, at the first frame, and in the unknown state. Stop and the step buttons follow
        /// the position; at the last frame, for example, only Stop and Back are enabled. Download
        /// is disabled while a download starts and during playback. In the other states it is
        /// enabled only when no download is in progress, and is otherwise left as it was.
        /// </summary>
        public void SetPlaybackToolbarState(Enum_PlaybackState state)
        {
            m_currentPlaybackState = state;
            switch (state)
            {
                case Enum_PlaybackState.enDataReady:
                    {
                        m_dischargePlaybackView.EnableViewControl(Enum_DischargePlaybackControls.enPlay, true);
                        m_dischargePlaybackView.EnableViewControl(Enum_DischargePlaybackControls.enStop, false);
                        m_dischargePlaybackView.EnableViewControl(Enum_DischargePlaybackControls.enBackOneFrame, false);
                        m_dischargePlaybackView.EnableViewControl(Enum_DischargePlaybackControls.enForwardOneFrame, false);
                        if (!m_dischargeDataHandler.DownloadInProgress)
                        {
                            m_dischargePlaybackView.EnableViewControl(Enum_DischargePlaybackControls.enDownloadHistory, true);
                        }
                    }
                    break;
                case Enum_PlaybackState.enDataUnavailable:
                    {
                        m_dischargePlaybackView.EnableViewControl(Enum_DischargePlaybackControls.enPlay, false);
                        m_dischargePlaybackView.EnableViewControl(Enum_DischargePlaybackControls.enStop, false);
                        m_dischargePlaybackView.EnableViewControl(Enum_DischargePlaybackControls.enBackOneFrame, false);
                        m_dischargePlaybackView.EnableViewControl(Enum_DischargePlaybackControls.enForwardOneFrame, false);
                        if (!m_dischargeDataHandler.DownloadInProgress)
                        {
                            m_dischargePlaybackView.EnableViewControl(Enum_DischargePlaybackControls.enDownloadHistory, true);
                        }
                    }
                    break;
                case Enum_PlaybackState.enDownloadHistoryBegin:
                    {
                        m_dischargePlaybackView.EnableViewControl(Enum_DischargePlaybackControls.enPlay, false);
                        m_dischargePlaybackView.EnableViewControl(Enum_DischargePlaybackControls.enStop, false);
                        m_dischargePlaybackView.EnableViewControl(Enum_DischargePlaybackControls.enBackOneFrame, false);
                        m_dischargePlaybackView.EnableViewControl(Enum_DischargePlaybackControls.enForwardOneFrame, false);
                        m_dischargePlaybackView.EnableViewControl(Enum_DischargePlaybackControls.enDownloadHistory, false);
                    }
                    break;
                case Enum_PlaybackState.enDownloadHistoryComplete:
                    {
                        m_dischargePlaybackView.EnableViewControl(Enum_DischargePlaybackControls.enPlay, false);
                        m_dischargePlaybackView.EnableViewControl(Enum_DischargePlaybackControls.enStop, false);
                        m_dischargePlaybackView.EnableViewControl(Enum_DischargePlaybackControls.enBackOneFrame, false);
                        m_dischargePlaybackView.EnableViewControl(Enum_DischargePlaybackControls.enForwardOneFrame, false);
                        if (!m_dischargeDataHandler.DownloadInProgress)
                        {
                            m_dischargePlaybackView.EnableViewControl(Enum_DischargePlaybackControls.enDownloadHistory, true);
                        }
                    }
                    break;
                case Enum_PlaybackState.enPlayingBack:
                    {
                        m_dischargePlaybackView.EnableViewControl(Enum_DischargePlaybackControls.enPlay, false);
                        m_dischargePlaybackView.EnableViewControl(Enum_DischargePlaybackControls.enStop, true);
                        m_dischargePlaybackView.EnableViewControl(Enum_DischargePlaybackControls.enBackOneFrame, true);
                        m_dischargePlaybackView.EnableViewControl(Enum_DischargePlaybackControls.enForwardOneFrame, true);
                        m_dischargePlaybackView.EnableViewControl(Enum_DischargePlaybackControls.enDownloadHistory, false);
                    }
                    break;
                case Enum_PlaybackState.enTimeAtFirstFrame:
                    {
                        m_dischargePlaybackView.EnableViewControl(Enum_DischargePlaybackControls.enPlay, true);
                        m_dischargePlaybackView.EnableViewControl(Enum_DischargePlaybackControls.enStop, false);
                        m_dischargePlaybackView.EnableViewControl(Enum_DischargePlaybackControls.enBackOneFrame, false);
                        m_dischargePlaybackView.EnableViewControl(Enum_DischargePlaybackControls.enForwardOneFrame, true);
                        if (!m_dischargeDataHandler.DownloadInProgress)
                        {
                            m_dischargePlaybackView.EnableViewControl(Enum_DischargePlaybackControls.enDownloadHistory, true);
                        }
                    }
                    break;
                case Enum_PlaybackState.enTimeAtLastFrame:
                    {
                        m_dischargePlaybackView.EnableViewControl(Enum_DischargePlaybackControls.enPlay, false);
                        m_dischargePlaybackView.EnableViewControl(Enum_DischargePlaybackControls.enStop, true);
                        m_dischargePlaybackView.EnableViewControl(Enum_DischargePlaybackControls.enBackOneFrame, true);
                        m_dischargePlaybackView.EnableViewControl(Enum_DischargePlaybackControls.enForwardOneFrame, false);
                        if (!m_dischargeDataHandler.DownloadInProgress)
                        {
                            m_dischargePlaybackView.EnableViewControl(Enum_DischargePlaybackControls.enDownloadHistory, true);
                        }
                    }
                    break;
                // Any unlisted value falls through to enUnknown, which enables every playback
                // button.
                default:    // Unknown
                case Enum_PlaybackState.enUnknown:
                    {
                        m_dischargePlaybackView.EnableViewControl(Enum_DischargePlaybackControls.enPlay, true);
                        m_dischargePlaybackView.EnableViewControl(Enum_DischargePlaybackControls.enStop, true);
                        m_dischargePlaybackView.EnableViewControl(Enum_DischargePlaybackControls.enBackOneFrame, true);
                        m_dischargePlaybackView.EnableViewControl(Enum_DischargePlaybackControls.enForwardOneFrame, true);
                        if (!m_dischargeDataHandler.DownloadInProgress)
                        {
                            m_dischargePlaybackView.EnableViewControl(Enum_DischargePlaybackControls.enDownloadHistory, true);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Redraws the view for the frame at playbackCurrentFrame. It applies graph scaling, asks
        /// the data handler for the frame at that index's time, and copies string readings, cell
        /// summaries and the selected cell into the view. It then sets alarm thresholds and picks
        /// the toolbar state from the position. refreshView controls only the final UpdateView
        /// call. Exceptions are logged and rethrown, and every caller in this class catches them.
        /// </summary>
        private void UpdateView_NewFrame(Boolean refreshView)
        {
            Trace.WriteLine(String.Format("Entering UpdateView_NewFrame()... Current Frame: {0}", m_dischargePlaybackView.playbackCurrentFrame));
            Boolean isDataAvailable = true;
            try
            {
                // Scaling is applied before the frame check, so it takes effect even when no frame
                // can be shown; only the voltage chart's axis is set here.
                if (m_dischargeSettings.graphScalingSelection == CDischargeSettings.Enum_GraphScaling.enManual)
                {
                    m_dischargePlaybackView.cellVoltageView.AxisYScaling = Enum_BarChartYAxisScaling.Manual;
                    m_dischargePlaybackView.cellVoltageView.AxisYScaleMin = m_dischargeSettings.graphScalingMin;
                    m_dischargePlaybackView.cellVoltageView.AxisYScaleMax = m_dischargeSettings.graphScalingMax;
                }
                else
                {
                    m_dischargePlaybackView.cellVoltageView.AxisYScaling = Enum_BarChartYAxisScaling.Auto;
                }

                isDataAvailable = true;
                // The index is checked against the frame time list rather than
                // playbackTotalNumFrames. With no detail rows the list can still hold times while
                // the published count is 0, and the row-count check further down handles that
                // case.
                if ((m_dischargePlaybackView.playbackCurrentFrame < 0) ||
                     (m_dischargePlaybackView.playbackCurrentFrame >= m_playbackFrameTimes.Count))
                {
                    Trace.WriteLine("No playback frame data available at this time");
                    isDataAvailable = false;
                    // Returning here still runs finally, which sets the data-unavailable state and
                    // refreshes if asked.
                    return;
                }

                CDischargePlaybackFrame frame = m_dischargeDataHandler.GetPlaybackFrame(m_currentStringDischargeDetail, m_playbackFrameTimes[m_dischargePlaybackView.playbackCurrentFrame], m_numCells);
                m_dischargePlaybackView.playbackActualTime = m_playbackFrameTimes[m_dischargePlaybackView.playbackCurrentFrame];
                // Elapsed time is measured from the summary's StartTime, not from the first frame.
                // If the first frame time is 5 s after the summary start, frame 0 shows 5 s
                // elapsed.
                m_dischargePlaybackView.playbackElapsedTime = m_dischargePlaybackView.playbackActualTime - m_currentStringDischargeSummaryRec.StartTime;

                m_dischargePlaybackView.stringSummaryStringCurrent = frame.StringData.m_floatCurrent;
                m_dischargePlaybackView.stringSummaryOverallVoltage = frame.StringData.m_overallVoltage;
                m_dischargePlaybackView.stringSummaryAmbientTemp1 = frame.StringData.m_ambientTemp1;
                m_dischargePlaybackView.stringSummaryAmbientTemp2 = frame.StringData.m_ambientTemp2;

                m_dischargePlaybackView.cellVoltageSummary.cellValueLow = frame.CellVoltMin;
                m_dischargePlaybackView.cellVoltageSummary.cellValueHigh = frame.CellVoltMax;
                m_dischargePlaybackView.cellVoltageSummary.cellValueAvg = frame.CellVoltAvg;
                m_dischargePlaybackView.cellVoltageSummary.cellNumberLow = frame.CellNumberVoltMin;
                m_dischargePlaybackView.cellVoltageSummary.cellNumberHigh = frame.CellNumberVoltMax;

                // With no cell selected, the first cell is selected when the chart has cells. An
                // index outside the frame's cell data shows cell number -1 and value 0.
                int selectedCell = m_dischargePlaybackView.cellVoltageView.SelectedCellIdx;
                if ((selectedCell < 0) && (m_dischargePlaybackView.cellVoltageView.NumCells > 0))
                {
                    selectedCell = 0;
                    m_dischargePlaybackView.cellVoltageView.SelectedCellIdx = 0;
                }
                if ((selectedCell >= 0) && (selectedCell < frame.CellVoltageData.Length))
                {
                    m_dischargePlaybackView.cellVoltageSummary.cellNumberSelected = frame.CellVoltageData[selectedCell].CellNumber;
                    m_dischargePlaybackView.cellVoltageSummary.cellValueSelected = frame.CellVoltageData[selectedCell].Value;
                }
                else
                {
                    m_dischargePlaybackView.cellVoltageSummary.cellNumberSelected = -1;
                    m_dischargePlaybackView.cellVoltageSummary.cellValueSelected = 0;
                }



                m_dischargePlaybackView.cellTemperatureSummary.cellValueLow = frame.CellTempMin;
                m_dischargePlaybackView.cellTemperatureSummary.cellValueHigh = frame.CellTempMax;
                m_dischargePlaybackView.cellTemperatureSummary.cellValueAvg = frame.CellTempAvg;
                m_dischargePlaybackView.cellTemperatureSummary.cellNumberLow = frame.CellNumberTempMin;
                m_dischargePlaybackView.cellTemperatureSummary.cellNumberHigh = frame.CellNumberTempMax;

                // Same selection rule as for the voltage chart.
                selectedCell = m_dischargePlaybackView.cellTemperatureView.SelectedCellIdx;
                if ((selectedCell < 0) && (m_dischargePlaybackView.cellTemperatureView.NumCells > 0))
                {
                    selectedCell = 0;
                    m_dischargePlaybackView.cellTemperatureView.SelectedCellIdx = 0;
                }
                if ((selectedCell >= 0) && (selectedCell < frame.CellTemperatureData.Length))
                {
                    m_dischargePlaybackView.cellTemperatureSummary.cellNumberSelected = frame.CellTemperatureData[selectedCell].CellNumber;
                    m_dischargePlaybackView.cellTemperatureSummary.cellValueSelected = frame.CellTemperatureData[selectedCell].Value;
                }
                else
                {
                    m_dischargePlaybackView.cellTemperatureSummary.cellNumberSelected = -1;
                    m_dischargePlaybackView.cellTemperatureSummary.cellValueSelected = 0;
                }

                // Cell data is assigned before thresholds are set, because
                // SetBarchartThresholdValues writes per-cell thresholds into each chart's CellData
                // array.
                m_dischargePlaybackView.cellVoltageView.CellData = frame.CellVoltageData;
                m_dischargePlaybackView.cellTemperatureView.CellData = frame.CellTemperatureData;

                // Availability depends on the detail row count, not on the frame that was
                // returned.
                isDataAvailable = m_currentStringDischargeDetail.Rows.Count > 0;

                HardwareBO defaultHardware = null;
                StringBO stringDetails = null;
                List<CellBO> cellDetails = null;
                // Threshold sources are looked up through the default hardware. Any lookup that
                // finds nothing stays null, and the threshold setters then only clear their
                // values.
                defaultHardware = SystemController.SystemControllerClass.Instance.VOW.FindDefaultHardware();
                if (null != defaultHardware)
                {
                    stringDetails = defaultHardware.VOWMgr.FindBatteryString(m_batteryID, m_stringID);
                    cellDetails = defaultHardware.VOWMgr.FindCells(m_batteryID, m_stringID);
                }

                StringDischargeBO dischargeDetails = null;
                if (null != stringDetails)
                {
                    dischargeDetails = stringDetails.VOWMgr.FindStringDischarge(stringDetails.Data.BatteryID, stringDetails.Data.ID);
                }

                SetDischargePlaybackThresholdValues(isDataAvailable, stringDetails, dischargeDetails, cellDetails);

                // Index 0 selects the first-frame state, even when there is only one frame.
                // Reaching the last index also stops the worker, so running playback ends there.
                if (isDataAvailable)
                {
                    if (m_dischargePlaybackView.playbackCurrentFrame == 0)
                    {
                        SetPlaybackToolbarState(Enum_PlaybackState.enTimeAtFirstFrame);
                    }
                    else if (m_dischargePlaybackView.playbackCurrentFrame >= m_dischargePlaybackView.playbackTotalNumFrames - 1)
                    {
                        SetPlaybackToolbarState(Enum_PlaybackState.enTimeAtLastFrame);
                        // This waits up to 10 s for the worker's acknowledgement. The worker only
                        // queues work on the UI thread, so it can answer while this runs.
                        thPlaybackCtrl(Enum_thCtrl.enStop);
                    }
                    else if ((m_dischargePlaybackView.playbackCurrentFrame > 0) && (m_dischargePlaybackView.playbackCurrentFrame < m_dischargePlaybackView.playbackTotalNumFrames - 1))
                    {
                        SetPlaybackToolbarState(Enum_PlaybackState.enPlayingBack);
                    }
                }
                else
                {
                    SetPlaybackToolbarState(Enum_PlaybackState.enDataUnavailable);

                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
                // Rethrown after logging; finally still refreshes the view if asked.
                throw;
            }
            finally
            {
                if (!isDataAvailable)
                {
                    SetPlaybackToolbarState(Enum_PlaybackState.enDataUnavailable);
                }

                try
                {
                    if (refreshView)
                    {
                        m_dischargePlaybackView.UpdateView();
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.ToString());
                }
            }
            Trace.WriteLine("...Leaving UpdateView_NewFrame()");
        }

        /// <summary>
        /// Clears every string-summary alarm threshold, then fills them only when playback data
        /// exists and a discharge configuration was found. It finishes by applying chart thresholds
        /// to both bar charts. Clearing first keeps a previously shown discharge's values from
        /// remaining when the lookups find nothing.
        /// </summary>
        private void SetDischargePlaybackThresholdValues(Boolean isPlaybackDataAvail, StringBO vowString, StringDischargeBO vowDischarge, List<CellBO> vowCells)
        {
            {
                m_dischargePlaybackView.stringSummaryOverallVoltageAlarmEnabled = false;
                m_dischargePlaybackView.stringSummaryOverallVoltageAlarmThresholdLow = 0;
                m_dischargePlaybackView.stringSummaryStringCurrentAlarmEnabled = false;
                m_dischargePlaybackView.stringSummaryStringCurrentAlarmThresholdHigh = 0;

                m_dischargePlaybackView.stringSummaryAmbientTemp1ThresholdHigh = 0;
                m_dischargePlaybackView.stringSummaryAmbientTemp1ThresholdHighEnabled = false;
                m_dischargePlaybackView.stringSummaryAmbientTemp1ThresholdLow = 0;
                m_dischargePlaybackView.stringSummaryAmbientTemp1ThresholdLowEnabled = false;

                m_dischargePlaybackView.stringSummaryAmbientTemp2ThresholdHigh = 0;
                m_dischargePlaybackView.stringSummaryAmbientTemp2ThresholdHighEnabled = false;
                m_dischargePlaybackView.stringSummaryAmbientTemp2ThresholdLow = 0;
                m_dischargePlaybackView.stringSummaryAmbientTemp2ThresholdLowEnabled = false;

                // vowString is read without its own check, because in UpdateView_NewFrame a
                // discharge configuration is only looked up through a non-null string. Both
                // ambient temperature readings get the same string-wide high and low thresholds.
                if ( (null != vowDischarge) && isPlaybackDataAvail )
                {
                    m_dischargePlaybackView.stringSummaryOverallVoltageAlarmEnabled = vowDischarge.Data.DischAlarmEnable_LowOverallVoltage == Enum_DischargeEnableDisable.Enabled;
                    m_dischargePlaybackView.stringSummaryOverallVoltageAlarmThresholdLow = vowDischarge.Data.DischThreshold_LowOverallVoltage;
                    m_dischargePlaybackView.stringSummaryStringCurrentAlarmEnabled = vowDischarge.Data.DischAlarmEnable_HighStringCurrent == Enum_DischargeEnableDisable.Enabled;
                    m_dischargePlaybackView.stringSummaryStringCurrentAlarmThresholdHigh = vowDischarge.Data.DischThreshold_HighStringCurrent;

                    m_dischargePlaybackView.stringSummaryAmbientTemp1ThresholdHigh = vowString.AlarmData.HighAmbientTemperatureGlobalThreshold;
                    m_dischargePlaybackView.stringSummaryAmbientTemp1ThresholdHighEnabled = vowString.AlarmData.HighAmbientTemperatureAlarmEnable == EnumStringAlarmConfigState.Enabled;
                    m_dischargePlaybackView.stringSummaryAmbientTemp1ThresholdLow = vowString.AlarmData.LowAmbientTemperatureGlobalThreshold;
                    m_dischargePlaybackView.stringSummaryAmbientTemp1ThresholdLowEnabled = vowString.AlarmData.LowAmbientTemperatureAlarmEnable == EnumStringAlarmConfigState.Enabled;

                    m_dischargePlaybackView.stringSummaryAmbientTemp2ThresholdHigh = vowString.AlarmData.HighAmbientTemperatureGlobalThreshold;
                    m_dischargePlaybackView.stringSummaryAmbientTemp2ThresholdHighEnabled = vowString.AlarmData.HighAmbientTemperatureAlarmEnable == EnumStringAlarmConfigState.Enabled;
                    m_dischargePlaybackView.stringSummaryAmbientTemp2ThresholdLow = vowString.AlarmData.LowAmbientTemperatureGlobalThreshold;
                    m_dischargePlaybackView.stringSummaryAmbientTemp2ThresholdLowEnabled = vowString.AlarmData.LowAmbientTemperatureAlarmEnable == EnumStringAlarmConfigState.Enabled;
                }
            }

            // Monitor & Discharge BarCharts
            SetBarchartThresholdValues(m_dischargePlaybackView.cellVoltageView, isPlaybackDataAvail, vowString, vowDischarge, vowCells);
            SetBarchartThresholdValues(m_dischargePlaybackView.cellTemperatureView, isPlaybackDataAvail, vowString, vowDischarge, vowCells);
        }

        /// <summary>
        /// Resets the chart's global and individual threshold settings, then returns unless string,
        /// cells and discharge configuration are all present and data is available. Voltage charts
        /// get only an individual low threshold on each bar, the discharge low cell voltage.
        /// Temperature charts get the string's global limits and each cell's own limits. Bars are
        /// matched to cells by position, and bars beyond the cell list get 0; with 24 bars and 20
        /// cells, bars 20 to 23 stay at 0. Other chart types keep only the reset.
        /// </summary>
        private void SetBarchartThresholdValues(IBarChartView view, Boolean isPlaybackDataAvail, StringBO vowString, StringDischargeBO vowDischarge, List<CellBO> vowCells)
        {
            try
            {
                view.GlobalThresholdHigh = 0;
                view.GlobalThresholdHighEnabled = false;
                view.GlobalThresholdLow = 0;
                view.GlobalThresholdLowEnabled = false;
                view.IndividualThresholdHighEnabled = false;
                view.IndividualThresholdLowEnabled = false;

                if (null == vowString) return;
                if (null == vowCells) return;
                if (null == vowDischarge) return;
                if (!isPlaybackDataAvail) return;

                int cellIdx;
                switch (view.ViewType)
                {
                    case Enum_BarChartViewType.Voltage:
                    case Enum_BarChartViewType.VoltageDischarge:
                        {
                            view.GlobalThresholdHigh = 0;
                            view.GlobalThresholdHighEnabled = false;
                            view.IndividualThresholdHighEnabled = false;

                            view.GlobalThresholdLow = 0;
                            view.GlobalThresholdLowEnabled = false;
                            view.IndividualThresholdLowEnabled = vowDischarge.Data.DischAlarmEnable_LowCellVoltage == Enum_DischargeEnableDisable.Enabled;

                            for (cellIdx = 0; cellIdx < view.CellData.Length; cellIdx++)
                            {
                                if (cellIdx < vowCells.Count)
                                {
                                    view.CellData[cellIdx].IndividualThresholdHigh = 0;
                                    view.CellData[cellIdx].IndividualThresholdLow = vowDischarge.Data.DischThreshold_LowCellVoltage;
                                }
                                else
                                {
                                    view.CellData[cellIdx].IndividualThresholdHigh = 0;
                                    view.CellData[cellIdx].IndividualThresholdLow = 0;
                                }
                            }
                        }
                        break;
                    case Enum_BarChartViewType.Temperature:
                    case Enum_BarChartViewType.TemperatureDischarge:
                        {
                            view.GlobalThresholdHigh = vowString.AlarmData.CellTemperatureHighGlobalThreshold;
                            view.GlobalThresholdHighEnabled = vowString.AlarmData.HighCellTemperatureAlarmEnable == EnumStringAlarmConfigState.Enabled;
                            view.GlobalThresholdLow = vowString.AlarmData.CellTemperatureLowGlobalThreshold;
                            view.GlobalThresholdLowEnabled = vowString.AlarmData.LowCellTemperatureAlarmEnable == EnumStringAlarmConfigState.Enabled;
                            view.IndividualThresholdHighEnabled = vowString.AlarmData.HighCellTemperatureIndividualThresholdEnable == EnumStringAlarmConfigState.Enabled;
                            view.IndividualThresholdLowEnabled = vowString.AlarmData.LowCellTemperatureIndividualThresholdEnable == EnumStringAlarmConfigState.Enabled;

                            for (cellIdx = 0; cellIdx < view.CellData.Length; cellIdx++)
                            {
                                if (cellIdx < vowCells.Count)
                                {
                                    view.CellData[cellIdx].IndividualThresholdHigh = vowCells[cellIdx].Data.CellTemperatureHighThreshold;
                                    view.CellData[cellIdx].IndividualThresholdLow = vowCells[cellIdx].Data.CellTemperatureLowThreshold;
                                }
                                else
                                {
                                    view.CellData[cellIdx].IndividualThresholdHigh = 0;
                                    view.CellData[cellIdx].IndividualThresholdLow = 0;
                                }
                            }

                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Opens the modal cell trend dialog for this discharge, starting on the chart's selected
        /// cell. Only the two discharge chart types open it, and any other type returns early. The
        /// finally block clears the main form's Trending flag on every path, including that early
        /// return and a failure.
        /// </summary>
        private void ViewTrend(Enum_BarChartViewType viewType)
        {
            try
            {
                // Get latest changes to playback widget...
                m_dischargePlaybackView.UpdateData();

                Form_CellHistoryTrend1 trendTool = new Form_CellHistoryTrend1();
                trendTool.CurrentString = SystemController.SystemControllerClass.Instance.VOW.FindBatteryString(m_batteryID, m_stringID);
                trendTool.CurrentDischargeID = m_dischargeID;
                if (viewType == Enum_BarChartViewType.VoltageDischarge)
                {
                    trendTool.viewParameterType = BLayer.Misc.EnumDataViewType.VoltageDischarge;
                    trendTool.CellClickedToTrend = m_dischargePlaybackView.cellVoltageView.SelectedCellIdx;
                }
                else if (viewType == Enum_BarChartViewType.TemperatureDischarge)
                {
                    trendTool.viewParameterType = BLayer.Misc.EnumDataViewType.TemperatureDischarge;
                    trendTool.CellClickedToTrend = m_dischargePlaybackView.cellTemperatureView.SelectedCellIdx;
                }
                else
                {
                    return;
                }
                // ShowDialog blocks until the dialog closes, so Trending is cleared only after
                // that.
                trendTool.ShowDialog(MainApplicationForm.currentInstance);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(String.Format("ViewTrend() Exception [{0}]", ex.Message));
            }
            finally
            {
                MainApplicationForm.currentInstance.Trending = false;
            }
        }
    }
}
