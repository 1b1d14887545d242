/*
 * Lets the user pick a baseline date for one alarm of one battery string, shows that baseline's
 * readings on a chart, and writes the chosen date to the hardware. UpdateView maps the alarm type
 * to a history table, reads that table's record times and passes them to PopulateView.
 * PopulateView fills the view's date list, selects the stored baseline date and then, through
 * ThreadSafeUIUpdate, runs the selection handler. The handler loads the chosen history snapshot
 * with ReadHistoryDataTable and turns it into chart points with UseHistoryData, or uses live
 * readings when the first "not available" entry is chosen. History files are fetched through the
 * system controller, and its status callback, registered between load and unload, reloads the
 * dates; DoCommit sends the selected date to HALSetupMode.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.Data;

using BLayer;
using BLayer.HW;
using HardwareStartupConfig = BLayer.HW.HardwareStartupConfig;
using BLayer.Misc;
using BLayer.VOW.Entities;
using System.Threading;
using System.Xml.Serialization;
using BLayer.VOW;
using CustomUIControls1;
using NewMiniBatteryExplorer.Hardware;

namespace NewMiniBatteryExplorer.Controls.Views
{
    /// <summary>
    /// Holds no UI of its own: every user action comes in as an event from the view, and every
    /// result goes back out through the view's properties or the chart module.
    /// </summary>
    public class CIndividualAlarmSettings_SelectBaselineMod
    {
        /// <summary>
        /// The view supplies the events, the baseline date list, the selected index and the control
        /// used for thread marshalling.
        /// </summary>
        private IFloatAlarms_IndividualSelectBaseline m_view;
        /// <summary>
        /// Set by UpdateView. It chooses which value is taken from each history row or live cell,
        /// and which stored baseline date PopulateView looks up.
        /// </summary>
        private Enum_AlarmType m_selectedAlarmType;
        /// <summary>
        /// Null until UpdateView runs. Only the get-files handler and PopulateView's auto-download
        /// check test it for null; the other methods dereference it directly, so they expect
        /// UpdateView to have been called first.
        /// </summary>
        private StringBO m_selectedString;
        /// <summary>
        /// Copied into the write request's WriteType by DoCommit and read nowhere else here.
        /// </summary>
        private Enum_WriteType m_commitMode;
        /// <summary>
        /// Built in the constructor around the view's cell-readings subview. It receives the final
        /// list of points, and PopulateView reads its DataPoints count to decide whether to
        /// auto-download.
        /// </summary>
        private CIndividualAlarmSettings_ReadingsChartMod m_chartMod;
        /// <summary>
        /// One zero-based intercell or intertier value from a history snapshot.
        /// ReadHistoryDataTable fills these, and UseHistoryData turns them into 1-based chart
        /// points.
        /// </summary>
        private struct CellData
        {
            public UInt32 index;
            public double value;
        }
        /// <summary>
        /// Selects the history source for the current alarm type. enNone, the default before
        /// UpdateView, matches no case in the read methods, so it gives an empty date list and no
        /// snapshot.
        /// </summary>
        private enum Enum_HistoryFileType
        {
            enNone,
            enCellVoltageAndTemperatureHist,
            enCellResistanceHist,
            enIntercellResistanceHist,
            enIntertierResistanceHist,
            enStringHist,
        }
        /// <summary>
        /// Written only by UpdateView. Alarm types that its switch does not list leave the value
        /// from the previous call in place.
        /// </summary>
        private Enum_HistoryFileType m_historyFileType;
        /// <summary>
        /// Each table starts empty and is replaced by ReadHistoryDataTable with the rows of one
        /// record time. UseHistoryData reads whichever one matches m_historyFileType.
        /// </summary>
        DataLayer.Entities.dsStringHistoryCellData.StringHistoryCellDataDataTable m_dtCellVoltAndTempHist = new DataLayer.Entities.dsStringHistoryCellData.StringHistoryCellDataDataTable();
        DataLayer.Entities.dsStringHistoryCellRes.StringHistoryCellResDataTable m_dtCellResHist = new DataLayer.Entities.dsStringHistoryCellRes.StringHistoryCellResDataTable();
        DataLayer.Entities.dsStringHistoryRecords.StringHistoryRecordsDataTable m_dtStringHist = new DataLayer.Entities.dsStringHistoryRecords.StringHistoryRecordsDataTable();
        /// <summary>
        /// Stays null until ReadHistoryDataTable reads an intercell or intertier snapshot. Several
        /// methods declare a local with the same name, so only code that writes this.CellDataList
        /// reaches this field.
        /// </summary>
        List<CellData> CellDataList;
        /// <summary>
        /// Local-time record times, shown after the leading "not available" entry. Each reload
        /// replaces the whole list.
        /// </summary>
        List<DateTime> m_historyRecordTimes = new List<DateTime>();
        /// <summary>
        /// Counts automatic download requests made by PopulateView. It is only ever incremented, so
        /// once one request has been made, an empty chart no longer triggers another.
        /// </summary>
        int m_autoDownloadCounter = 0;

        #region Constructor

        /// <summary>
        /// The chart module is created before the view events are hooked up. The download-status
        /// callback is not registered here; that waits for the view's load event.
        /// </summary>
        public CIndividualAlarmSettings_SelectBaselineMod(IFloatAlarms_IndividualSelectBaseline view)
        {
            m_view = view;
            m_chartMod = new CIndividualAlarmSettings_ReadingsChartMod(m_view.View_CellReadings, view);

            // Each handler is added once per instance here and never removed in this class.
            m_view.LoadEvent += new EventHandler(m_view_LoadEvent);
            m_view.UnloadEvent += new EventHandler(m_view_UnloadEvent);
            m_view.OnGetFilesSelected += new EventHandler(m_view_OnGetFilesSelected);
            m_view.BaselineDataSelectedIndexChanged += new EventHandler(m_view_BaselineDataSelectedIndexChanged);
        }

        #endregion Constructor

        /// <summary>
        /// The true flag registers the status callback and the false flag in the unload handler
        /// removes the same delegate, so history reloads only arrive while the view is loaded.
        /// </summary>
        void m_view_LoadEvent(object sender, EventArgs e)
        {
            SystemController.SystemControllerClass.Instance.Register_FileDownLoadStatusChanged(this.OnFileDownLoadStatusChanged, true);
        }

        void m_view_UnloadEvent(object sender, EventArgs e)
        {
            SystemController.SystemControllerClass.Instance.Register_FileDownLoadStatusChanged(this.OnFileDownLoadStatusChanged, false);
        }

        /// <summary>
        /// A manual request for history files. It is ignored until UpdateView has supplied a
        /// string.
        /// </summary>
        void m_view_OnGetFilesSelected(object sender, EventArgs e)
        {
            if (m_selectedString != null)
            {
                DownloadHistoryData(m_selectedString);
            }
        }

        /// <summary>
        /// Rebuilds the chart for the selected list entry. With the list [N/A, t1, t2] and index 2,
        /// the date is t2, so that snapshot is read and converted; index 0 gives the N/A flag and
        /// live readings; index -1 sends an empty list with the current time.
        /// </summary>
        void m_view_BaselineDataSelectedIndexChanged(object sender, EventArgs e)
        {
            // A local list that hides the field of the same name. It stays empty when nothing is
            // selected.
            List<CCellDataPoint> CellDataList = new List<CCellDataPoint>();

            bool bIndexSelected = false;
            DateTime date = DateTime.Now;

            // Pulls the control's state into the view first, so the selected index read next
            // matches what the user sees.
            m_view.UpdateData();

            bIndexSelected = m_view.BaselineDataSelectedIndex >= 0;

            if (bIndexSelected)
            {
                // The user selected a worthy baseline date.

                date = GetSelectedBaselineDate();

                // PopulateView always puts this flag at position 0, so matching it means the user
                // picked "not available" rather than a record time.
                if (date != m_view.BaselineDateNotAvailableFlag)
                {
                    // Use the data for the baseline.
                    ReadHistoryDataTable(m_historyFileType, date);
                    // Must follow ReadHistoryDataTable, because UseHistoryData only converts what
                    // that call stored in the tables or the CellDataList field.
                    CellDataList = UseHistoryData();
                }
                else
                {
                    // Use the current values for the baseline.
                    CellDataList = UseCurrentReadings(m_selectedAlarmType);
                }
            }

            // Update the screen.
            m_chartMod.UpdateView(m_selectedString, m_selectedAlarmType, date, CellDataList);
        }

        #region Public Methods

        ///************************************************************************************
        /// <summary>
        /// Update the view based on the selectedString and the selectedAlarmType.
        /// </summary>
        public void UpdateView(StringBO selectedString, Enum_AlarmType selectedAlarmType)
        {
            m_selectedString = selectedString;
            m_selectedAlarmType = selectedAlarmType;


            // Cell voltage and temperature share one history table, and all string-level alarms
            // share the string history table. Intercell and intertier each get their own type,
            // because their dates and values come from different readers.
            switch (m_selectedAlarmType)
            {
                // Cell voltage and temperature alarms.
                case Enum_AlarmType.LowCellVoltage:
                case Enum_AlarmType.HighCellVoltage:
                case Enum_AlarmType.LowCellTemp:
                case Enum_AlarmType.HighCellTemp:
                    m_historyFileType = Enum_HistoryFileType.enCellVoltageAndTemperatureHist;
                    break;

                // Internal Resistance alarms.
                case Enum_AlarmType.LowCellResistance:
                case Enum_AlarmType.HighCellResistance:
                    m_historyFileType = Enum_HistoryFileType.enCellResistanceHist;
                    break;

                // Intercell Resistance Baseline.
                case Enum_AlarmType.HighIntercellResistance:
                    m_historyFileType = Enum_HistoryFileType.enIntercellResistanceHist;
                    break;

                // Intertier Resistance Baseline.
                case Enum_AlarmType.HighIntertierResistance:
                    m_historyFileType = Enum_HistoryFileType.enIntertierResistanceHist;
                    break;

                // String alarms.
                case Enum_AlarmType.LowAmbientTemperature:
                case Enum_AlarmType.HighAmbientTemperature:
                case Enum_AlarmType.LowOverallVoltage:
                case Enum_AlarmType.HighOverallVoltage:
                case Enum_AlarmType.HighStringCurrent:
                case Enum_AlarmType.LowFloatCurrent:
                case Enum_AlarmType.HighFloatCurrent:
                case Enum_AlarmType.HighRippleCurrent:
                    m_historyFileType = Enum_HistoryFileType.enStringHist;
                    break;
            }
            
            #region Figure out the history records date times for display
            // We do a completely new load intentionally. What was there before doesn't matter any more.
            m_historyRecordTimes = ReadHistoryRecordTimes(m_historyFileType);

            // Rebuilds the date list from the new times. This also redraws the chart and may start
            // one automatic download when the chart comes out empty.
            PopulateView();
            #endregion Figure out the history records date times for display
        }

        /// <summary>
        /// Read the selected cell data from the database.
        /// </summary>
        private List<CCellDataPoint> UseHistoryData()
        {
            // Each history row becomes one point numbered CellIndex + 1, so a row with CellIndex 0
            // and voltage 2.25 becomes point (1, 2.25). String history adds two points per row,
            // and intercell and intertier copy the CellData field list.
            List<CCellDataPoint> CellDataList = new List<CCellDataPoint>();
            float floatValue;

            bool bUseFeature = true;
            if (bUseFeature && m_historyFileType == Enum_HistoryFileType.enCellVoltageAndTemperatureHist)
            {
                if (m_dtCellVoltAndTempHist != null)
                {
                    foreach (DataLayer.Entities.dsStringHistoryCellData.StringHistoryCellDataRow
                        cellData in m_dtCellVoltAndTempHist.Rows)
                    {
                        // Reset for every row, so an alarm type the inner switch does not handle
                        // still adds a point, with value 0, instead of carrying over the previous
                        // row's value.
                        floatValue = 0;
                        switch (m_selectedAlarmType)
                        {
                            // Cell voltage and temperature alarms.
                            case Enum_AlarmType.LowCellVoltage:
                            case Enum_AlarmType.HighCellVoltage:
                                floatValue = (float)cellData.CellVoltage;
                                break;
                            case Enum_AlarmType.LowCellTemp:
                            case Enum_AlarmType.HighCellTemp:
                                floatValue = (float)cellData.CellTemperature;
                                break;
                        }
                        // Adding 1 turns the zero-based row index back into the cell number shown
                        // on the chart.
                        CellDataList.Add(new CCellDataPoint((UInt16)(cellData.CellIndex + 1), floatValue)); //V132 water mark changes // +1 to get back the cellnumber
                    }
                }
            }
            else if (bUseFeature && m_historyFileType == Enum_HistoryFileType.enCellResistanceHist)
            {
                // Rows here serve both internal-resistance alarms and, through the inner switch,
                // the intercell column.
                if (m_dtCellResHist != null)
                {
                    foreach (DataLayer.Entities.dsStringHistoryCellRes.StringHistoryCellResRow
                        cellData in m_dtCellResHist.Rows)
                    {
                        floatValue = 0;
                        switch (m_selectedAlarmType)
                        {
                            // Internal Resistance alarms.
                            case Enum_AlarmType.LowCellResistance:
                            case Enum_AlarmType.HighCellResistance:
                                floatValue = cellData.InternalResistance;
                                break;
                            // Intercell Resistance Baseline.
                            case Enum_AlarmType.HighIntercellResistance:
                            case Enum_AlarmType.HighIntertierResistance:
                                floatValue = cellData.IntercellResistance;
                                break;
                        }
                        CellDataList.Add(new CCellDataPoint((UInt16)(cellData.CellIndex + 1), floatValue));
                    }
                }
            }
            else if (bUseFeature && m_historyFileType == Enum_HistoryFileType.enStringHist)
            {
                // Only the two ambient temperature alarms produce points from string history rows;
                // the other string alarms add nothing, so they give an empty chart.
                if (m_dtStringHist != null)
                {
                    foreach (DataLayer.Entities.dsStringHistoryRecords.StringHistoryRecordsRow
                        stringData in m_dtStringHist.Rows)
                    {
                        floatValue = 0;
                        switch (m_selectedAlarmType)
                        {
                            // AmbientTemperatures.
                            case Enum_AlarmType.LowAmbientTemperature:
                            case Enum_AlarmType.HighAmbientTemperature:
                                floatValue = (float)stringData.AmbientTemperature1;
                                // Ambient sensors are numbered 1 and 2, the same numbering
                                // UseCurrentReadings uses for live ambient values.
                                CellDataList.Add(new CCellDataPoint((UInt16)1, floatValue));        //V132 water mark changes
                                floatValue = (float)stringData.AmbientTemperature2;
                                CellDataList.Add(new CCellDataPoint((UInt16)2, floatValue));    //V132 water mark changes
                                break;
                        }
                    }
                }
            }
            else if (bUseFeature && m_historyFileType == Enum_HistoryFileType.enIntercellResistanceHist)
            {
                // Reads the field filled by ReadHistoryDataTable, not the local list, and adds 1
                // to each zero-based index to get the cell number.
                foreach (CellData cellData in this.CellDataList)
                {
                    CellData cell = cellData;
                    CellDataList.Add(new CCellDataPoint((UInt16)(cell.index + 1), (float)cell.value));    //V132 water mark changes
                }
            }
            else if (bUseFeature && m_historyFileType == Enum_HistoryFileType.enIntertierResistanceHist)
            {
                // Same conversion as the intercell branch, applied to the per-cell list built from
                // the intertier snapshot.
                foreach (CellData cellData in this.CellDataList)
                {
                    CellData cell = cellData;
                    CellDataList.Add(new CCellDataPoint((UInt16)(cell.index + 1), (float)cell.value));    //V132 water mark changes
                }
            }

            return CellDataList;
        }

        /// <summary>
        /// Read the selected cell data from the current readings.
        /// </summary>
        private List<CCellDataPoint> UseCurrentReadings(Enum_AlarmType selectedAlarmType)
        {
            // Returns an empty list when there is no string or no VOW manager. Otherwise it gives
            // one point per cell for cell alarms, or two ambient points for ambient temperature
            // alarms.
            List<CCellDataPoint> CellDataList = new List<CCellDataPoint>();

            if (null == m_selectedString)
                return CellDataList;

            if ( null == m_selectedString.VOWMgr )
                return CellDataList;

            if (selectedAlarmType != Enum_AlarmType.LowAmbientTemperature &&
                selectedAlarmType != Enum_AlarmType.HighAmbientTemperature)
            {
                // For every alarm type except ambient temperature, each cell of the string is
                // visited; the string-level types then drop out through the NaN check below.
                List<CellBO> cells = m_selectedString.VOWMgr.FindCells(m_selectedString.Data.BatteryID, m_selectedString.Data.ID);
                foreach (CellBO cell in cells)
                {
                    CCellDataPoint cellData = new CCellDataPoint();
                    cellData.CellNumber = cell.Data.CellNumber;
                    // NaN marks "no value for this alarm type". Only the cell-level cases
                    // overwrite it, so the string-level cases add no points.
                    cellData.Value = float.NaN;

                    switch (selectedAlarmType)
                    {
                        // Cell voltage and temperature alarms.
                        case Enum_AlarmType.LowCellVoltage:
                        case Enum_AlarmType.HighCellVoltage:
                            cellData.Value = cell.Data.Voltage;
                            break;
                        case Enum_AlarmType.LowCellTemp:
                        case Enum_AlarmType.HighCellTemp:
                            cellData.Value = cell.Data.Temperature;
                            break;

                        // Internal Resistance alarms.
                        case Enum_AlarmType.LowCellResistance:
                        case Enum_AlarmType.HighCellResistance:
                            cellData.Value = cell.Data.DiagInternalResistance;
                            break;

                        // Intercell Resistance alarm.
                        case Enum_AlarmType.HighIntercellResistance:
                            // A cell with IntertierID 0 or the unavailable marker reports its
                            // intercell resistance. Any other cell is drawn as 0, because its
                            // reading belongs to the intertier alarm.
                            if ( cell.Data.IntertierID == 0 || // V132 water mark changes
                                cell.Data.IntertierID == Constants.UnavailableFieldValue)
                            {
                                cellData.Value = cell.Data.DiagIntercellResistance;
                            }
                            else
                            {
                                cellData.Value = 0;
                            }
                            break;

                        // Intertier Resistance alarm.
                        case Enum_AlarmType.HighIntertierResistance:
                            // The opposite test to the intercell case: a cell with IntertierID 3
                            // gets its DiagIntercellResistance here but 0 under the intercell
                            // alarm.
                            if ( cell.Data.IntertierID != 0 && // V132 water mark changes
                                cell.Data.IntertierID != Constants.UnavailableFieldValue)
                            {
                                cellData.Value = cell.Data.DiagIntercellResistance;
                            }
                            else
                            {
                                cellData.Value = 0;
                            }
                            break;

                        // String alarms.
                        case Enum_AlarmType.LowAmbientTemperature:
                        case Enum_AlarmType.HighAmbientTemperature:
                            break;
                        case Enum_AlarmType.LowOverallVoltage:
                            break;
                        case Enum_AlarmType.HighOverallVoltage:
                            break;
                        case Enum_AlarmType.HighStringCurrent:
                            break;
                        case Enum_AlarmType.LowFloatCurrent:
                            break;
                        case Enum_AlarmType.HighFloatCurrent:
                            break;
                        case Enum_AlarmType.HighRippleCurrent:
                            break;
                    }

                    // Cells left at NaN are skipped, so the chart only shows cells that have a
                    // value for this alarm.
                    if (!float.IsNaN(cellData.Value))
                    {
                        CellDataList.Add(cellData);
                    }
                }
            }
            else
            {
                // Ambient alarms come from the string's own two sensors, numbered 1 and 2, not
                // from the cells.
                CCellDataPoint cellData;
                cellData = new CCellDataPoint((UInt16)1, m_selectedString.Data.AmbientTemp1);        //V132 water mark changes
                CellDataList.Add(cellData);
                cellData = new CCellDataPoint((UInt16)2, m_selectedString.Data.AmbientTemp2);    //V132 water mark changes
                CellDataList.Add(cellData);
            }

            return CellDataList;
        }

        #endregion

        #region Properties
        /// <summary>
        /// Gives callers the view this controller was built with.
        /// </summary>
        public IFloatAlarms_IndividualSelectBaseline View
        {
            get
            {
                return m_view;
            }
        }

        ///************************************************************************************
        /// <summary>
        /// Determines whether alarm settings are changed immediately or only saved.
        /// </summary>
        public Enum_WriteType CommitMode
        {
            set
            {
                // Kept until the next set and applied only when DoCommit builds its request.
                m_commitMode = value;
            }
            get
            {
                return m_commitMode;
            }
        }
        #endregion Properties

        #region Private Methods
        /// <summary>
        /// Starts at most one history download at a time. When a download is running or queued, it
        /// shows a modal error box and returns; otherwise it queues a request whose result arrives
        /// later through OnFileDownLoadStatusChanged.
        /// </summary>
        private void DownloadHistoryData(StringBO selectedString)
        {
            // Check whether the download of a previous file is complete or if there any
            // file download request in the queue already before issuing a new file download request
            if ((SystemController.SystemControllerClass.Instance.bFileDowloadInProgress == true)
                ||
                (SystemController.SystemControllerClass.Instance.NumberOfFileDownloadRequestsInQueue != 0))
            {
                // Display a dialog box to the user asking the user to try
                // again later.
                Form_ThemeMessageBox errorMsgBox = new Form_ThemeMessageBox()
                {
                    ICON = Form_ThemeMessageBox.IconEnum.ICON_ERROR,
                    BoxType = Form_ThemeMessageBox.MsgBoxType.OK,
                    StatusText = "Try again later, please wait until the existing file download operation completes."
                };
                // Blocks until the user closes the box, with the main application form as owner.
                errorMsgBox.ShowDialog(MainApplicationForm.currentInstance);

            }
            else
            {
                // Create a new file download request
                FilterBaseClass filter = new FilterBaseClass();
                // The filter limits the download to the selected string of the selected battery.
                filter.StringID = selectedString.Data.ID;
                filter.BatteryID = selectedString.Data.BatteryID;


                // String and voltage/temperature history come from the string history file. Every
                // other type, including intercell, intertier and enNone, requests the resistance
                // history file.
                if (
                    (m_historyFileType == Enum_HistoryFileType.enStringHist) ||
                    (m_historyFileType == Enum_HistoryFileType.enCellVoltageAndTemperatureHist)
                    )
                {
                    SystemController.SystemControllerClass.Instance.HistoryFiles_Get(EnumFileToDownload.StringHistory, filter);
                }
                else
                {
                    SystemController.SystemControllerClass.Instance.HistoryFiles_Get(EnumFileToDownload.ResistanceHistory, filter);
                }
            }
        }

        /// <summary>
        /// Runs on each download status change while the view is loaded. It records the status in
        /// the shared status object, then reloads dates for the current history type, whichever of
        /// the two file kinds changed. Other file kinds are ignored, and any exception is only
        /// written to debug output.
        /// </summary>
        private void OnFileDownLoadStatusChanged(object Sender, DownloadedFileEventArgs args)
        {
            Debug.WriteLine(String.Format("OnFileDownLoadStatusChanged"));

            try
            {
                Debug.WriteLine(args.DownLoadInfo.ToString());

                DLHelper.RawSqlDataHelperClass RawDataHelper = new DLHelper.RawSqlDataHelperClass();

                switch (args.DownLoadInfo.FileToDownload)
                {
                    case EnumFileToDownload.StringHistory:
                        FileDownloadStatusClass.Instance.Status_StringHistory = args.DownLoadInfo.FileDownloadStatus;
                        // Reads the database again so that records added by the download appear in
                        // the date list.
                        m_historyRecordTimes = ReadHistoryRecordTimes(m_historyFileType);
                        PopulateView();   
                        break;
                    case EnumFileToDownload.ResistanceHistory:
                        FileDownloadStatusClass.Instance.Status_ResistanceHistory = args.DownLoadInfo.FileDownloadStatus;
                        m_historyRecordTimes = ReadHistoryRecordTimes(m_historyFileType);
                        PopulateView();   
                        break;
                }
            }
            catch (Exception e)
            {
                Debug.WriteLine("==CRASH in CIndividualAlarmSettings_SelectBaselineMod::OnFileDownLoadStatusChanged==");
                Debug.WriteLine(e.Message);
            }
        }

        ///************************************************************************************
        /// <summary>
        /// Populate the baseline dates for this alarm.
        /// </summary>
        private void PopulateView()
        {
            // Builds the list as position 0 = the "not available" flag, then the record times in
            // the order the reader returned them.
            m_view.SourceBaselineData.Clear();

            // The first date is always N/A.
            m_view.SourceBaselineData.Add(m_view.BaselineDateNotAvailableFlag);

            // Add all the date-times from the sorted history records database tables.
            for (int i = 0; i < m_historyRecordTimes.Count; i++)
            {
                m_view.SourceBaselineData.Add(m_historyRecordTimes[i]);
            }

            // Figure out what is currently set for the baseline date
            DateTime date = m_view.BaselineDateNotAvailableFlag;
            // Finds the stored baseline for this alarm. The overall voltage and current alarms
            // have no case, so they keep the "not available" flag.
            switch (m_selectedAlarmType)
            {
                // Cell voltage and temperature alarms.
                case Enum_AlarmType.LowCellVoltage:
                    date = m_selectedString.Data.Date_CellVoltageLowBaseline;
                    break;
                case Enum_AlarmType.HighCellVoltage:
                    date = m_selectedString.Data.Date_CellVoltageHighBaseline;
                    break;
                case Enum_AlarmType.LowCellTemp:
                    date = m_selectedString.Data.Date_CellTemperatureLowBaseline;
                    break;
                case Enum_AlarmType.HighCellTemp:
                    date = m_selectedString.Data.Date_CellTemperatureHighBaseline;
                    break;

                // Ambient temperature alarms.
                case Enum_AlarmType.LowAmbientTemperature:
                    date = m_selectedString.Data.Date_AmbientTemperatureLowBaseline;
                    break;
                case Enum_AlarmType.HighAmbientTemperature:
                    date = m_selectedString.Data.Date_AmbientTemperatureHighBaseline;
                    break;

                // Internal Resistance alarms.
                case Enum_AlarmType.LowCellResistance:
                    date = m_selectedString.Data.Date_CellResistanceLowBaseline;
                    break;
                case Enum_AlarmType.HighCellResistance:
                    date = m_selectedString.Data.Date_CellResistanceHighBaseline;
                    break;

                // Intercell Resistance Baseline.
                case Enum_AlarmType.HighIntercellResistance:
                    date = m_selectedString.Data.Date_IntercellResistanceHighBaseline;
                    break;

                // Intertier Resistance Baseline.
                case Enum_AlarmType.HighIntertierResistance:
                    date = m_selectedString.Data.Date_IntertierResistanceHighBaseline;
                    break;
            }
            // Remembered on the view as the current baseline. DoCommit updates it after a
            // successful write.
            m_view.CurrentBaselineDate = date;

            // Find which item should be shown on the drop-down list by default.
            m_view.BaselineDataSelectedIndex = 0;
            // The search starts at 1 so the flag entry is never matched; with no match, index 0
            // stays selected. The equality check compares ticks and ignores DateTimeKind, so the
            // stored date only matches when it uses the same local clock as the list entries.
            for (int k = 1; k < m_view.SourceBaselineData.Count; k++)
            {
                if ((DateTime)m_view.SourceBaselineData[k] == date)
                {
                    m_view.BaselineDataSelectedIndex = k;
                    break;
                }
            }

            // Refreshes the view and recomputes the chart on the control's thread before the
            // empty-chart check below reads the chart's points.
            ThreadSafeUIUpdate();

            // An empty chart after the refresh leads to one automatic download per instance,
            // because the counter is never reset.
            if (m_chartMod.View.DataPoints.Count <= 0 && m_autoDownloadCounter < 1)
            {
                if (m_selectedString != null)
                {
                    DownloadHistoryData(m_selectedString);
                    m_autoDownloadCounter++;
                }
            }

        }

        /// <summary>
        /// When called off the UI thread, Invoke runs this same method on the control's thread and
        /// waits for it. The other branch then refreshes the view and reruns the selection handler
        /// there.
        /// </summary>
        private void ThreadSafeUIUpdate()
        {
            if (m_view.ViewControl.InvokeRequired)
            {
                m_view.ViewControl.Invoke(new ThreadStart(ThreadSafeUIUpdate));
            }
            else
            {
                m_view.UpdateView();
                m_view_BaselineDataSelectedIndexChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Open the baseline history file and populate the dates vector.
        /// </summary>
        /// <param name="historyFileType"></param>
        private List<DateTime> ReadHistoryRecordTimes(Enum_HistoryFileType historyFileType)
        {
            // Opens a new database connection shared by all three adapters, but queries only the
            // one that matches the type. Every time goes from UTC to local: an unspecified 12:00
            // becomes 14:00 on a machine at UTC+2.
            List<DateTime> historyRecordTimes = new List<DateTime>();

            ushort batteryID = m_selectedString.Data.BatteryID;
            ushort stringID = m_selectedString.Data.ID;
            DataLayer.Entities.dsStringHistoryCellDataTableAdapters.StringHistoryCellDataTableAdapter daCellVoltAndTemp = new DataLayer.Entities.dsStringHistoryCellDataTableAdapters.StringHistoryCellDataTableAdapter();
            DataLayer.Entities.dsStringHistoryCellResTableAdapters.StringHistoryCellResTableAdapter daCellRes = new DataLayer.Entities.dsStringHistoryCellResTableAdapters.StringHistoryCellResTableAdapter();
            DataLayer.Entities.dsStringHistoryRecordsTableAdapters.StringHistoryRecordsTableAdapter daString = new DataLayer.Entities.dsStringHistoryRecordsTableAdapters.StringHistoryRecordsTableAdapter();
            JetOleDb.OleDbConnection connection = DataLayer.CDB.Instance.OpenNewConnection();
            daCellVoltAndTemp.Connection = connection;
            daCellRes.Connection = connection;
            daString.Connection = connection;

            switch (historyFileType)
            {
                case Enum_HistoryFileType.enCellVoltageAndTemperatureHist:
                    DataLayer.Entities.dsStringHistoryCellData.StringHistoryCellDataDataTable dtCellVoltAndTemp = daCellVoltAndTemp.GetDataByBatteryIDStringID_UniqueRecordTime((int)batteryID, (int)stringID);
                    if (dtCellVoltAndTemp != null)
                    {
                        foreach (DataLayer.Entities.dsStringHistoryCellData.StringHistoryCellDataRow
                            x in dtCellVoltAndTemp.Rows)
                        {
                            // Assume the record time is in UTC
                            DateTime a = x.RecordTime;
                            // A time with no kind is taken as UTC, so the conversion below applies
                            // to it.
                            if (a.Kind == DateTimeKind.Unspecified)
                                a = DateTime.SpecifyKind(a, DateTimeKind.Utc);

                            // V1.3.8, CR#28, order by date
                            // Convert the recordtime from UTC to Local
                            if (a.Kind == DateTimeKind.Utc)
                                historyRecordTimes.Add(a.ToLocalTime());
                            else
                                historyRecordTimes.Add(a);
                        }
                    }
                    break;
                case Enum_HistoryFileType.enCellResistanceHist:
                // Intercell baselines use the dates of the cell resistance table, so both types
                // list the same record times.
                case Enum_HistoryFileType.enIntercellResistanceHist:
                    DataLayer.Entities.dsStringHistoryCellRes.StringHistoryCellResDataTable dtCellRes = daCellRes.GetDataByBatteryIDStringID_UniqueRecordTime((int)batteryID, (int)stringID);
                    if (dtCellRes != null)
                    {
                        foreach (DataLayer.Entities.dsStringHistoryCellRes.StringHistoryCellResRow
                            x in dtCellRes.Rows)
                        {
                            // Assume the record time is in UTC
                            DateTime a = x.RecordTime;
                            if (a.Kind == DateTimeKind.Unspecified)
                                a = DateTime.SpecifyKind(a, DateTimeKind.Utc);

                            // V1.3.8, CR#28, order by date
                            // Convert the recordtime from UTC to Local
                            if (a.Kind == DateTimeKind.Utc)
                                historyRecordTimes.Add(a.ToLocalTime());
                            else
                                historyRecordTimes.Add(a);
                        }
                    }
                    break;
                case Enum_HistoryFileType.enIntertierResistanceHist:
                    // Intertier dates come from a separate data-layer reader instead of a table
                    // adapter, but get the same UTC-to-local handling.
                    List<DateTime> dates = DataLayer.StringHistoryIntertierRes.GetCellIntertierHistoryDates((int)batteryID, (int)stringID);
                    foreach(DateTime a in dates)
                    {
                        // Assume the record time is in UTC
                        DateTime b = a;
                        if (b.Kind == DateTimeKind.Unspecified)
                            b = DateTime.SpecifyKind(b, DateTimeKind.Utc);

                        // V1.3.8, CR#28, order by date
                        // Convert the recordtime from UTC to Local
                        if (b.Kind == DateTimeKind.Utc)
                            historyRecordTimes.Add(b.ToLocalTime());
                        else
                            historyRecordTimes.Add(b);
                    }
                    break;
                case Enum_HistoryFileType.enStringHist:
                    DataLayer.Entities.dsStringHistoryRecords.StringHistoryRecordsDataTable dtString = daString.GetDataByBatteryIDStringID_UniqueRecordTime((int)batteryID, (int)stringID);
                    if (dtString != null)
                    {
                        foreach (DataLayer.Entities.dsStringHistoryRecords.StringHistoryRecordsRow
                            x in dtString.Rows)
                        {
                            // Assume the record time is in UTC
                            DateTime a = x.RecordTime;
                            if (a.Kind == DateTimeKind.Unspecified)
                                a = DateTime.SpecifyKind(a, DateTimeKind.Utc);

                            // V1.3.8, CR#28, order by date
                            // Convert the recordtime from UTC to Local
                            if (a.Kind == DateTimeKind.Utc)
                                historyRecordTimes.Add(a.ToLocalTime());
                            else
                                historyRecordTimes.Add(a);
                        }
                    }
                    break;
            }
            // Closes the connection only if it is still open, so a connection closed elsewhere is
            // not closed twice.
            if (connection.State == System.Data.ConnectionState.Open)
            {
                connection.Close();
            }

            return historyRecordTimes;
        }

        /// <summary>
        /// Open the baseline history file and take the data at the date
        /// specified and put it into a datatable.
        /// </summary>
        private void ReadHistoryDataTable(Enum_HistoryFileType historyFileType, DateTime selectedRecordTime)
        {
            // Convert it to UTC time
            if (selectedRecordTime.Kind == DateTimeKind.Unspecified)
                selectedRecordTime = DateTime.SpecifyKind(selectedRecordTime, DateTimeKind.Utc);

            // Reverses the conversion in ReadHistoryRecordTimes, so the selected entry matches the
            // stored UTC record. A local 14:00 at UTC+2 becomes 12:00 UTC; an unspecified time is
            // taken as already UTC.
            if (selectedRecordTime.Kind == DateTimeKind.Local)
                selectedRecordTime = selectedRecordTime.ToUniversalTime();

            ushort batteryID = m_selectedString.Data.BatteryID;
            ushort stringID = m_selectedString.Data.ID;
            DataLayer.Entities.dsStringHistoryCellDataTableAdapters.StringHistoryCellDataTableAdapter daCellVoltAndTemp = new DataLayer.Entities.dsStringHistoryCellDataTableAdapters.StringHistoryCellDataTableAdapter();
            DataLayer.Entities.dsStringHistoryCellResTableAdapters.StringHistoryCellResTableAdapter daCellRes = new DataLayer.Entities.dsStringHistoryCellResTableAdapters.StringHistoryCellResTableAdapter();
            DataLayer.Entities.dsStringHistoryRecordsTableAdapters.StringHistoryRecordsTableAdapter daString = new DataLayer.Entities.dsStringHistoryRecordsTableAdapters.StringHistoryRecordsTableAdapter();
            JetOleDb.OleDbConnection connection = DataLayer.CDB.Instance.OpenNewConnection();
            daCellVoltAndTemp.Connection = connection;
            daCellRes.Connection = connection;
            daString.Connection = connection;

            switch (historyFileType)
            {
                case Enum_HistoryFileType.enCellVoltageAndTemperatureHist:
                    // Replaces the field table with the rows of this one record time. Only the
                    // table that matches the type is refreshed; the others keep their earlier
                    // contents.
                    m_dtCellVoltAndTempHist = daCellVoltAndTemp.GetDataByBatteryIDStringIDRecordTime((int)batteryID, (int)stringID, selectedRecordTime);
                    break;
                case Enum_HistoryFileType.enCellResistanceHist:
                    m_dtCellResHist = daCellRes.GetDataByBatteryIDStringIDRecordTime((int)batteryID, (int)stringID, selectedRecordTime);
                    break;
                case Enum_HistoryFileType.enIntercellResistanceHist:
                    List<double> intercell;
                    // The values come back in cell order, so the position in the list becomes the
                    // zero-based cell index.
                    DataLayer.StringHistoryCellResistanceData.ReadIntercellResistance((int)batteryID, (int)stringID, selectedRecordTime, out intercell);
                    int index = 0;
                    // A new list for each read, so values from the previously selected date are
                    // not mixed in.
                    this.CellDataList = new List<CellData>();
                    foreach (double value in intercell)
                    {
	                   double temp = (double)value;
	                   CellData cell = new CellData();
                       cell.index = (uint)index++;
                       cell.value = temp;
                       this.CellDataList.Add(cell);
                    }
                    break;
                case Enum_HistoryFileType.enIntertierResistanceHist:
                    this.CellDataList = new List<CellData>();
                    List<DataLayer.ItInfoStruct> intertier;
                    DataLayer.StringHistoryIntertierRes.ReadCellIntertierResistances((int)batteryID, (int)stringID, selectedRecordTime, out intertier);
                    // Builds one entry per cell in the string's current configuration. Each cell
                    // takes the first intertier value whose ITIndex equals its zero-based
                    // position, or 0 if there is none; for example 4 cells with a single entry
                    // ITIndex 1 = 0.5 give [0, 0.5, 0, 0]. Entries with an ITIndex of the cell
                    // count or more are left out.
                    List<CellBO> cells = m_selectedString.VOWMgr.FindCells(batteryID, stringID);
                    int count = cells.Count;
                    for ( int ndx = 0; ndx < count; ndx++ )
                    {
                        CellData cell = new CellData();
                        cell.index = (uint)ndx;
                        bool found = false;
                        foreach (DataLayer.ItInfoStruct value in intertier)
                        {
                            if ( ndx == (int)value.ITIndex)
                            {
	                            cell.value = value.Value;
	                            this.CellDataList.Add(cell);
                                found = true;
	                            break;
                            }
                        }
                        if (!found )
                        {
                            cell.value = 0;
	                        this.CellDataList.Add(cell);
                        }
                    }
                    break;
                // String history snapshots serve the ambient temperature alarms in UseHistoryData.
                case Enum_HistoryFileType.enStringHist:
                    m_dtStringHist = daString.GetDataByBatteryIDStringIDRecordTime((int)batteryID, (int)stringID, selectedRecordTime);
                    break;
            }
            // Closed here because each call opens its own connection.
            if (connection.State == System.Data.ConnectionState.Open)
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Returns the list entry at the selected index; index 0 gives the "not available" flag
        /// itself. With no selection it falls back to the current time.
        /// </summary>
        private DateTime GetSelectedBaselineDate()
        {
            DateTime date = DateTime.Now;
            if (m_view.BaselineDataSelectedIndex >= 0)
            {
                { date = (DateTime)m_view.SourceBaselineData[m_view.BaselineDataSelectedIndex]; }
            }
            return date;
        }
        #endregion Private Methods

        #region COMMITTER
        ///************************************************************************************
        /// <summary>
        /// Perform a commit of changed data.
        /// </summary>
        /// <returns>true if successful.</returns>
        public bool DoCommit()
        {
            // Sends the selected date, which may be the "not available" flag, with the alarm type,
            // string and commit mode to the hardware layer. Only on success does it update the
            // view's current baseline and redraw; on failure the view is left as it was and false
            // is returned.
            bool bRet = true;

            // Pulls the control's state first so the committed date is the one the user sees
            // selected.
            m_view.UpdateData();

            DateTime date = GetSelectedBaselineDate();

            HardwareStartupConfig.BaselineDateWriteReq request = new HardwareStartupConfig.BaselineDateWriteReq();
            CAbsHWResponse response = new CAbsHWResponse();

            // Fill the request.
            request.AlarmType = (BLayer.VOW.Entities.Enum_AlarmType)m_selectedAlarmType;
            // The date is sent exactly as stored in the list, which holds local time, not the UTC
            // used for database lookups.
            request.BaselineDate = date;
            request.BatteryID = m_selectedString.Data.BatteryID;
            request.StringID = m_selectedString.Data.ID;
            request.WriteType = m_commitMode;
           
            // Send the writing request to the hardware mgr (via the file uploader).
            bRet = HALSetupMode.Instance.BaselineDate_Write(request, response);

            // Change the state of what is considered the current.
            if (bRet)
            {
                // Updating the current baseline only after a successful write keeps the view in
                // step with what the hardware accepted.
                m_view.CurrentBaselineDate = date;

                // Redisplay with the updated baseline date.
                m_view.UpdateView();
            }

            return bRet;
        }

        #endregion COMMITTER




    }
}
