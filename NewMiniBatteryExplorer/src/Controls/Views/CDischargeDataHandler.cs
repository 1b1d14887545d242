using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

using BLayer.Misc;
using BLayer.VOW.Entities;
using DataLayer.Entities;
using DLHelper;
using JetOleDb;
using SystemController;

namespace NewMiniBatteryExplorer.Controls.Views
{
    /// <summary>
    /// The discharge data of the discharge views: asks the controller to download a string's
    /// discharge summaries or one discharge's detail (the controller writes them into the
    /// database), reports when each download has ended, reads the summaries and details back from
    /// the database and builds the playback frame at a given time.
    /// </summary>
    public class CDischargeDataHandler
    {
        public event EventHandler<DischargeSummaryDownloadCompleteEventArgs> OnDischargeSummaryDownloadComplete;
        public event EventHandler<DischargeDetailDownloadCompleteEventArgs> OnDischargeDetailDownloadComplete;

        /// <summary>
        /// Requests sent and not yet answered by a download-status event.
        /// </summary>
        private int m_downloadsPending;

        /// <summary>
        /// The thread that made the handler (the UI thread of the views): the download-complete
        /// events are raised there, since the downloads end on the controller's thread.
        /// </summary>
        private SynchronizationContext m_context = SynchronizationContext.Current;
        private int m_threadId = Thread.CurrentThread.ManagedThreadId;

        public bool DownloadInProgress
        {
            get { return m_downloadsPending > 0; }
        }

        public void Register_OnFileDownLoadStatusChangedEvent()
        {
            SystemControllerClass.Instance.Register_FileDownLoadStatusChanged(OnFileDownLoadStatusChanged);
        }

        #region Downloads
        public void DownloadDischargeSummary(string serialNum, ushort batteryID, ushort stringID)
        {
            FilterBaseClass filter = new FilterBaseClass();
            filter.BatteryID = batteryID;
            filter.StringID = stringID;
            Interlocked.Increment(ref m_downloadsPending);
            SystemControllerClass.Instance.HistoryFiles_Get(EnumFileToDownload.DischargeSummaryFileTransfer, filter);
        }

        public void DownloadDischargeDetail(string serialNum, ushort batteryID, ushort stringID, ushort dischargeID)
        {
            FilterBaseClass filter = new FilterBaseClass();
            filter.BatteryID = batteryID;
            filter.StringID = stringID;
            filter.DischargeID = dischargeID;
            Interlocked.Increment(ref m_downloadsPending);
            SystemControllerClass.Instance.HistoryFiles_Get(EnumFileToDownload.DischargeHistoryFileTransfer, filter);
        }

        /// <summary>
        /// The controller reports a download only once it has ended, downloaded or failed.
        /// </summary>
        private void OnFileDownLoadStatusChanged(object sender, DownloadedFileEventArgs args)
        {
            if (null != m_context && Thread.CurrentThread.ManagedThreadId != m_threadId)
            {
                m_context.Send(delegate { OnFileDownLoadStatusChanged(sender, args); }, null);
                return;
            }
            try
            {
                downloadInfoClass info = args.DownLoadInfo;
                if (info.FileToDownload != EnumFileToDownload.DischargeSummaryFileTransfer &&
                    info.FileToDownload != EnumFileToDownload.DischargeHistoryFileTransfer)
                    return;

                if (m_downloadsPending > 0)
                    Interlocked.Decrement(ref m_downloadsPending);

                string serialNum = string.Empty;
                HardwareBO hw = SystemControllerClass.Instance.VOW.FindDefaultHardware();
                if (null != hw)
                    serialNum = hw.Data.SerialNumber;
                bool success = (info.FileDownloadStatus == EnumFileDownloadStatus.Downloaded);

                if (info.FileToDownload == EnumFileToDownload.DischargeSummaryFileTransfer)
                {
                    DischargeSummaryDownloadCompleteEventArgs e = new DischargeSummaryDownloadCompleteEventArgs(serialNum, info.FileFilterInfo.BatteryID, info.FileFilterInfo.StringID);
                    e.m_downloadSuccess = success;
                    if (null != OnDischargeSummaryDownloadComplete)
                        OnDischargeSummaryDownloadComplete(this, e);
                }
                else
                {
                    DischargeDetailDownloadCompleteEventArgs e = new DischargeDetailDownloadCompleteEventArgs(serialNum, info.FileFilterInfo.BatteryID, info.FileFilterInfo.StringID, info.FileFilterInfo.DischargeID);
                    e.m_downloadSuccess = success;
                    if (null != OnDischargeDetailDownloadComplete)
                        OnDischargeDetailDownloadComplete(this, e);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }
        #endregion

        #region Data
        /// <summary>
        /// The string's discharges, oldest first.
        /// </summary>
        public dsStringDischargeSummary.StringDischargeSummaryDataTable GetDataSummary(string serialNum, ushort batteryID, ushort stringID)
        {
            dsStringDischargeSummary.StringDischargeSummaryDataTable table = new dsStringDischargeSummary.StringDischargeSummaryDataTable();
            Fill(table, "SELECT DischargeID, LinkerSerialNumber, StartTime, Duration, BatteryID, StringID, LowestOverallVoltage, HighestStringCurrent, LowestCellVoltage " +
                        "FROM StringDischargeSummary WHERE (LinkerSerialNumber = @LinkerSerialNumber) AND (BatteryID = @BatteryID) AND (StringID = @StringID) ORDER BY StartTime",
                 serialNum, batteryID, stringID);
            return table;
        }

        /// <summary>
        /// The summary row of one discharge, or null.
        /// </summary>
        public dsStringDischargeSummary.StringDischargeSummaryRow GetDataSummaryRec(string serialNum, ushort batteryID, ushort stringID, ushort dischargeID)
        {
            foreach (dsStringDischargeSummary.StringDischargeSummaryRow row in GetDataSummary(serialNum, batteryID, stringID).Rows)
            {
                if (row.DischargeID == dischargeID)
                    return row;
            }
            return null;
        }

        /// <summary>
        /// The measurements of one discharge in time order.
        /// </summary>
        public dsStringDischargeDetail.StringDischargeHistoryDataTable GetDataDetail(string serialNum, ushort batteryID, ushort stringID, ushort dischargeID)
        {
            dsStringDischargeDetail.StringDischargeHistoryDataTable table = new dsStringDischargeDetail.StringDischargeHistoryDataTable();
            Fill(table, "SELECT DischargeID, recordID, LinkerSerialNumber, BatteryID, StringID, measurementTime, cellNumber, measuredType, measuredValue " +
                        "FROM StringDischargeHistory WHERE (LinkerSerialNumber = @LinkerSerialNumber) AND (BatteryID = @BatteryID) AND (StringID = @StringID) AND (DischargeID = @DischargeID) " +
                        "ORDER BY measurementTime, recordID",
                 serialNum, batteryID, stringID, dischargeID);
            return table;
        }

        private static void Fill(System.Data.DataTable table, string query, params object[] values)
        {
            OleDbConnection connection = null;
            try
            {
                connection = RawSqlDataHelperClass.OpenNewConnection();
                OleDbCommand cmd = RawSqlDataHelperClass.CreateNewCommand(connection);
                cmd.CommandText = query;
                foreach (object value in values)
                {
                    cmd.Parameters.Add(new OleDbParameter("?", value));
                }
                new OleDbDataAdapter(cmd).Fill(table);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("CDischargeDataHandler::Fill " + ex.ToString());
            }
            finally
            {
                if (null != connection)
                    connection.Close();
            }
        }

        /// <summary>
        /// The readings at frameTime: for each cell and each string value, the latest measurement
        /// taken at or before that time, with the lowest, highest and average cell. Temperatures
        /// are given in the user's unit.
        /// </summary>
        public CDischargePlaybackFrame GetPlaybackFrame(dsStringDischargeDetail.StringDischargeHistoryDataTable detail, DateTime frameTime, int numCells)
        {
            CDischargePlaybackFrame frame = new CDischargePlaybackFrame(numCells);
            foreach (dsStringDischargeDetail.StringDischargeHistoryRow row in detail.Rows)
            {
                if (row.measurementTime > frameTime)
                    break;
                int cellIdx = row.cellNumber - 1;
                float value = row.measuredValue;
                switch ((EnumDischargeMeasType)row.measuredType)
                {
                    case EnumDischargeMeasType.CellVoltage:
                        if (cellIdx >= 0 && cellIdx < frame.CellVoltageData.Length)
                            frame.CellVoltageData[cellIdx].Value = value;
                        break;
                    case EnumDischargeMeasType.CellTemperature:
                        if (cellIdx >= 0 && cellIdx < frame.CellTemperatureData.Length)
                            frame.CellTemperatureData[cellIdx].Value = (float)UserPreferences.Instance.GetConvertedTemperature(value, false);
                        break;
                    case EnumDischargeMeasType.StrOverallVoltage:
                        frame.StringData.m_overallVoltage = value;
                        break;
                    case EnumDischargeMeasType.StringCurrent:
                        frame.StringData.m_floatCurrent = value;
                        break;
                    case EnumDischargeMeasType.StringAmbTemp:
                        // The ambient probes are told apart by their number, 1 or 2.
                        if (row.cellNumber == 1)
                            frame.StringData.m_ambientTemp1 = (float)UserPreferences.Instance.GetConvertedTemperature(value, false);
                        else if (row.cellNumber == 2)
                            frame.StringData.m_ambientTemp2 = (float)UserPreferences.Instance.GetConvertedTemperature(value, false);
                        break;
                }
            }

            float min, max, avg;
            ushort minCell, maxCell;
            Summarize(frame.CellVoltageData, out min, out max, out avg, out minCell, out maxCell);
            frame.CellVoltMin = min;
            frame.CellVoltMax = max;
            frame.CellVoltAvg = avg;
            frame.CellNumberVoltMin = minCell;
            frame.CellNumberVoltMax = maxCell;
            Summarize(frame.CellTemperatureData, out min, out max, out avg, out minCell, out maxCell);
            frame.CellTempMin = min;
            frame.CellTempMax = max;
            frame.CellTempAvg = avg;
            frame.CellNumberTempMin = minCell;
            frame.CellNumberTempMax = maxCell;
            return frame;
        }

        /// <summary>
        /// Lowest, highest and average of the cells that have a reading; all zero when none has.
        /// </summary>
        private static void Summarize(CCellDataPoint[] cells, out float min, out float max, out float avg, out ushort minCell, out ushort maxCell)
        {
            min = max = avg = 0;
            minCell = maxCell = 0;
            int count = 0;
            float total = 0;
            foreach (CCellDataPoint cell in cells)
            {
                if (!cell.IsPointValueInitialized)
                    continue;
                if (count == 0 || cell.Value < min)
                {
                    min = cell.Value;
                    minCell = cell.CellNumber;
                }
                if (count == 0 || cell.Value > max)
                {
                    max = cell.Value;
                    maxCell = cell.CellNumber;
                }
                total += cell.Value;
                count++;
            }
            if (count > 0)
                avg = total / count;
        }
        #endregion
    }
}
