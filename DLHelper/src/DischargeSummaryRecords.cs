/*
 * Moves battery-string discharge data between the application and an OLE DB database. It reads
 * summary rows for a string, writes deduplicated batches of summary rows and history points,
 * deletes history, and rebuilds two playback tables from the stored history points of one
 * discharge. Methods that open their own connection to write enter the shared
 * RawSqlDataHelperClass.Lock, take a fresh connection from RawSqlDataHelperClass, work inside a
 * transaction and close the connection in finally. Batch writers first strip duplicates with a
 * private contains/compare pair, then call the public per-row insert methods, which reuse the
 * caller's transaction. The playback builder empties its two target tables through the
 * connection-taking delete methods before it inserts new snapshots.
 */
using NordeTra.FdmHelpers;
using BLayer.Misc;
using System;
using System.Collections.Generic;
using System.Data;
using JetOleDb;
using System.Diagnostics;
using System.Threading;

namespace DLHelper
{

    /// <summary>
    /// Holds no fields; each method works only through its arguments and RawSqlDataHelperClass.
    /// </summary>
    public class DischargeSummaryRecords
    {
        public DischargeSummaryRecords()
        {
        }

        #region Data Reading
        /// <summary>
        /// Returns one DischargesSummaryData per StringDischargeSummary row whose StringID matches.
        /// LinkerSerialNumber is not selected, so it keeps its default in the results. Any failure,
        /// including a parse error on one row, is logged, and the rows converted before it are
        /// returned, so an empty list can mean either no matches or an error.
        /// </summary>
        public List<DischargesSummaryData> ReadDischargeEvents(ushort stringID)
        {
            List<DischargesSummaryData> Details = new List<DischargesSummaryData>();
            OleDbConnection conn;
            conn = RawSqlDataHelperClass.OpenNewConnection();
            try
            {
             
                int count = 0;
                string query = "SELECT BatteryID, DischargeID, Duration, highestStringCurrent, LowestCellVoltage, StartTime, StringID, LowestOverallVoltage FROM StringDischargeSummary WHERE StringID = @StringID";
                OleDbDataAdapter dataAdapter = new OleDbDataAdapter(query, conn);
                dataAdapter.SelectCommand.Parameters.AddWithValue("@StringID", stringID);
                DataSet ds = new DataSet();
                dataAdapter.Fill(ds, "StringDischargeSummary");
                ds = DateTimeHelper.SetKindOnDateTimeValuesToUtc(ds);
                DataTable dataTable = ds.Tables[0];
                foreach (DataRow row in dataTable.Rows)
                {
                    DischargesSummaryData data = new DischargesSummaryData();
                    // Columns are read by position, so indexes 0 to 7 must follow the SELECT list
                    // order: BatteryID, DischargeID, Duration, highestStringCurrent,
                    // LowestCellVoltage, StartTime, StringID, LowestOverallVoltage. Each value
                    // goes through ToString and Parse, so a DBNull cell makes the parse throw and
                    // ends the read.
                    data.BatteryID = ushort.Parse(row[0].ToString());
                    data.DischargeID = ushort.Parse(row[1].ToString());
                    data.DurationTime = int.Parse(row[2].ToString());
                    data.HighestStringCurrent = float.Parse(row[3].ToString());
                    data.LowestCellVoltage = float.Parse(row[4].ToString());
                    data.StartTime = DateTime.Parse(row[5].ToString());
                    data.StringID = ushort.Parse(row[6].ToString());
                    data.StringLowestOverallVoltage = float.Parse(row[7].ToString());
                    Details.Add(data);
                }
                return Details;
            }
            catch (Exception ex)
            {
                Debug.WriteLine("ReadDischargeEvents Exception: " + ex.Message);
            }
            finally
            {
                // Closing in finally covers the return inside try as well as the catch path.
                if (conn != null && conn.State == ConnectionState.Open)
                    conn.Close();
            }

            return Details;
        }
        #endregion

        #region Data Writing
        /// <summary>
        /// Inserts the deduplicated list in one transaction under the shared lock and reports
        /// success as a bool. Duplicates are removed only within the given list; rows already in
        /// the table are not checked. InsertSummaryRecord catches its own errors and returns 0, so
        /// a failing row does not reach the catch here and the remaining rows still commit. False
        /// comes from errors outside the per-row ExecuteNonQuery, such as opening the connection or
        /// committing.
        /// </summary>
        public bool WriteSummaryHistoryRecords(List<DischargesSummaryData> SummaryData)
        {
            bool bSuccess = true;
            int rowsAffected = 0;

            SummaryData = RemoveSummaryDataDuplicates(SummaryData);

            OleDbTransaction transaction = null;
            OleDbConnection conn = null;
            try
            {
                // Enter is the first statement in the try, and Exit in finally releases the lock
                // on every path; the same lock serializes this class's other writers.
                Monitor.Enter(RawSqlDataHelperClass.Lock);
                conn = RawSqlDataHelperClass.OpenNewConnection();
                transaction = conn.BeginTransaction();

                foreach (DischargesSummaryData data in SummaryData)
                {
                    rowsAffected += InsertSummaryRecord(data, ref transaction);
                }
                // Commit runs once after all rows, so an exception thrown before this point rolls
                // back every insert of the batch.
                transaction.Commit();
            }
            catch (Exception ex)
            {
                //failed
                bSuccess = false;
                // Rollback runs only if BeginTransaction succeeded; a failure while opening the
                // connection leaves transaction null.
                if (transaction != null)
                    transaction.Rollback();

                Debug.WriteLine("InsertRecord:: " + ex.ToString());
            }
            finally
            {
                if (conn != null && conn.State == ConnectionState.Open)
                    conn.Close();

                Monitor.Exit(RawSqlDataHelperClass.Lock);
            }

            return bSuccess;
        }
        /// <summary>
        /// Keeps the first occurrence of each key and preserves order by scanning the kept list for
        /// every item, so cost grows with the square of the list size. Example: three entries with
        /// the same LinkerSerialNumber, BatteryID, StringID and DischargeID but different StartTime
        /// leave only the first.
        /// </summary>
        private List<DischargesSummaryData> RemoveSummaryDataDuplicates(List<DischargesSummaryData> SummaryData)
        {
            List<DischargesSummaryData> tempSummaryData = new List<DischargesSummaryData>();
            foreach (DischargesSummaryData data in SummaryData)
            {
                bool bFound = DischargesSummaryDataContains(data, tempSummaryData);
                if (!bFound)
                {
                    tempSummaryData.Add(data);
                }
            }
            return tempSummaryData;
        }
        private bool DischargesSummaryDataContains(DischargesSummaryData data, List<DischargesSummaryData> SummaryData)
        {
            foreach (DischargesSummaryData item in SummaryData)
            {
                if (CompareDischargesSummaryData(item, data)) return true;
            }
            return false;
        }
        /// <summary>
        /// A summary's identity is this four-field key; StartTime, Duration and the measured values
        /// play no part.
        /// </summary>
        private bool CompareDischargesSummaryData(DischargesSummaryData a, DischargesSummaryData b)
        {
            if (a.LinkerSerialNumber == b.LinkerSerialNumber &&
                a.BatteryID == b.BatteryID &&
                a.StringID == b.StringID &&
                a.DischargeID == b.DischargeID)
                return true;

            return false;
        }

        /// <summary>
        /// Writes deduplicated history points for one battery and string in a single transaction
        /// under the shared lock. BatteryID and StringID come from the arguments, not from each
        /// point. InsertDataPointsRecord rethrows, so any failing row rolls back the whole batch
        /// and the method returns false.
        /// </summary>
        public bool WriteHistoryDataPointsRecords(List<DischargeHistoryFileData> DataPoints, ushort BatteryID, ushort StringID)
        {
            bool bSuccess = true;
            int rowsAffected = 0;

            DataPoints = RemoveDataPointDuplicates(DataPoints);

            OleDbConnection conn = null;
            OleDbTransaction transaction = null;

            try
            {
                Monitor.Enter(RawSqlDataHelperClass.Lock);

                string baseDir = AppDomain.CurrentDomain.BaseDirectory;

                conn = RawSqlDataHelperClass.OpenNewConnection();
                transaction = conn.BeginTransaction();
                // lcv numbers the points from 0 in list order after deduplication and becomes each
                // row's recordID, so removed duplicates leave no gaps.
                int lcv = 0;
                foreach (DischargeHistoryFileData data in DataPoints)
                {
                    rowsAffected += InsertDataPointsRecord(data, BatteryID, StringID, lcv++, ref transaction);
                }

                transaction.Commit();

            }
            catch (Exception ex)
            {
                bSuccess = false;
                if (transaction != null)
                {
                    transaction.Rollback();
                }
                Debug.WriteLine("InsertDataPointsRecord:: " + ex.ToString());
            }
            finally
            {
                if (conn != null && conn.State == ConnectionState.Open)
                    conn.Close();

                Monitor.Exit(RawSqlDataHelperClass.Lock);
            }

            return bSuccess;
        }
        /// <summary>
        /// Uses the same first-occurrence, order-keeping scan as the summary version, applied to
        /// history points.
        /// </summary>
        private List<DischargeHistoryFileData> RemoveDataPointDuplicates(List<DischargeHistoryFileData> DataPoints)
        {
            List<DischargeHistoryFileData> tempDataPoints = new List<DischargeHistoryFileData>();
            foreach (DischargeHistoryFileData data in DataPoints)
            {
                bool bFound = DischargeHistoryFileDataContains(data, tempDataPoints);
                if (!bFound)
                {
                    tempDataPoints.Add(data);
                }
            }
            return tempDataPoints;
        }
        private bool DischargeHistoryFileDataContains(DischargeHistoryFileData dataPoint, List<DischargeHistoryFileData> DataPoints)
        {
            foreach (DischargeHistoryFileData item in DataPoints)
            {
                if (CompareDischargeHistoryFileData(item, dataPoint))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Both times lose their millisecond component before comparing, so points at 10:00:00.200
        /// and 10:00:00.900 with an otherwise equal key count as one.
        /// </summary>
        private bool CompareDischargeHistoryFileData(DischargeHistoryFileData a, DischargeHistoryFileData b)
        {
            a.MeasurementTime = a.MeasurementTime.AddMilliseconds(-a.MeasurementTime.Millisecond);
            b.MeasurementTime = b.MeasurementTime.AddMilliseconds(-b.MeasurementTime.Millisecond);

            /*Overall voltage points (cell -1) are never treated as duplicates*/
            if (-1 != (short)a.CellNumber)
            {
                // The key is linker serial, discharge, second-truncated time, measured type and
                // cell; battery and string are not part of it.
                if (a.LinkerSerialNumber == b.LinkerSerialNumber &&
                    a.DischargeID == b.DischargeID &&
                    a.MeasurementTime == b.MeasurementTime &&
                    a.MeasuredType == b.MeasuredType &&
                    a.CellNumber == b.CellNumber)
                    return true;
            }

            return false;
        }
        #endregion


        #region Playback
        /// <summary>
        /// Empties PlayBack_DischargeDetailsummary using the caller's open connection and a
        /// transaction it begins and commits itself. It takes no lock and does not close the
        /// connection, leaving both to the caller. Errors are logged and rethrown, so whenever it
        /// returns the result is true.
        /// </summary>
        public bool DeleteAll_PlayBack_SummaryHistoryRecords(OleDbConnection Connection)
        {

            bool bSuccess = true;
            try
            {
                string baseDir = AppDomain.CurrentDomain.BaseDirectory;
                string sqlStatement = "DELETE FROM PlayBack_DischargeDetailsummary";

                OleDbCommand cmd = RawSqlDataHelperClass.CreateNewCommand(Connection);
                cmd.Transaction = Connection.BeginTransaction();
                cmd.CommandText = sqlStatement;
                int rowsAffected = cmd.ExecuteNonQuery();

                cmd.Transaction.Commit();
            }
            catch (Exception ex)
            {
                bSuccess = false;
                Debug.WriteLine("DeleteAll_PlayBack_SummaryHistoryRecords:: " + ex.ToString());
                throw;
            }
            finally
            {

            }

            return bSuccess;
        }
        /// <summary>
        /// Follows the same pattern for PlayBack_DischargeDetail: caller's connection, own
        /// committed transaction, no lock, errors rethrown.
        /// </summary>
        public bool DeleteAll_PlayBack_DischargeDetail(OleDbConnection Connection)
        {

            bool bSuccess = true;
            try
            {
                string baseDir = AppDomain.CurrentDomain.BaseDirectory;
                string sqlStatement = "DELETE FROM PlayBack_DischargeDetail";

                OleDbCommand cmd = RawSqlDataHelperClass.CreateNewCommand(Connection);
                cmd.Transaction = Connection.BeginTransaction();
                cmd.CommandText = sqlStatement;
                int rowsAffected = cmd.ExecuteNonQuery();

                cmd.Transaction.Commit();
            }
            catch (Exception ex)
            {
                bSuccess = false;
                Debug.WriteLine("DeleteAll_PlayBack_SummaryHistoryRecords:: " + ex.ToString());
                throw;
            }
            finally
            {

            }

            return bSuccess;
        }
        //DataPoints will be read from a select statement from the history table in playback
        //figure out the intervalTime out of it through looking at the seconds between conversion 
        //upon first instance for each CellNumber on the first discharges, that is the initial Cell Voltage, overall voltage...
        //then every new newInterval, increase
        //
        //use cellCount to know how many new rows to insert in detail table
        public int Build_PlayBack_DischargeDetail(int DischargeID, int CellCount, int interval, DateTime StartDateTime, bool UseOVDeviation, float OVDeviation)
        {
            // Rebuilds the playback tables from one discharge's history. It replays rows in
            // measurementTime order into running per-cell and string-level state, and at each
            // trigger writes that state as one snapshot. In time mode a row later than the next
            // scheduled time triggers; in deviation mode a change of overall voltage greater than
            // OVDeviation since the last snapshot triggers. Snapshots are numbered from 1, and one
            // final snapshot is always added, so the return value equals the number of snapshots
            // written.
            int currentSummaryDetailID = 1;


            //default values of CellConnection for ambients
            float Ambient1 = 0f;
            float Ambient2 = 0f;

            //values front CellCount for cell connections
            List<float> Cell_Temps = new List<float>();
            // One slot per cell, with index equal to cell number minus 1, all starting at 0, so a
            // cell with no reading yet is written as 0.
            List<float> Cell_Voltages = new List<float>();
            //figure out the intervalTime out of it through looking at the seconds between conversion 
            DateTime time = DateTime.MinValue;

            #region temporary values for each instance
            float OverAllVoltage = 0, StringCurrent = 0;
            int measurementType = -1;    //-1 will be nothing, 1 will be voltage, 2 will be temperature, 4 overall voltage
            float tempSodiumValue = 0;

            // Overall voltage at the last snapshot; deviation mode compares the running value
            // against it.
            float lastOA = 0f;
            // Next scheduled snapshot time in time mode, starting at StartDateTime marked as UTC
            // and moving by interval seconds per snapshot.
            DateTime eventID = DateTime.SpecifyKind(StartDateTime, DateTimeKind.Utc);
            #endregion

            //--
            for (int i = 1; i <= CellCount; i++)
            {
                Cell_Temps.Add(tempSodiumValue);
                Cell_Voltages.Add(tempSodiumValue);
            }
            OleDbConnection conn = null;
            try
            {
                // The lock is held across the table clears, the read and both insert passes, so no
                // other writer of this class runs in between.
                Monitor.Enter(RawSqlDataHelperClass.Lock);

                conn = RawSqlDataHelperClass.OpenNewConnection();
                // Both playback tables are emptied and committed before any new data is read, so a
                // later failure leaves them empty or partly filled.
                DeleteAll_PlayBack_DischargeDetail(conn);
                DeleteAll_PlayBack_SummaryHistoryRecords(conn);

                List<DischargesSummaryDetailData> TempDS = new List<DischargesSummaryDetailData>();

                string detailCommandText = "INSERT INTO PlayBack_DischargeDetail ( DetailID, CellNumber, CellVoltage, CellTemperature " +
                                                ") VALUES( @DetailID, @CellNumber, @CellVoltage, @CellTemperature " +
                                                ")";
                string detailsummaryCommandText = "INSERT INTO PlayBack_DischargeDetailsummary ( DetailID, IntervalTime, ActualTime, OverAllVoltage, StringCurrent, Power" +
                                                ", AmbientTemp1, AmbientTemp2 " +
                                                ") VALUES( @DetailID, @IntervalTime, @ActualTime, @OverAllVoltage, @StringCurrent, @Power" +
                                                ", @AmbientTemp1, @AmbientTemp2 " +
                                                ")";





                // Rows come back sorted by measurementTime, which the trigger logic depends on: a
                // snapshot holds everything applied from rows up to that point.
                string sql = "SELECT StringDischargeHistory.*  FROM StringDischargeHistory Where DischargeID = @DischargeID order by measurementTime";
                
                OleDbDataAdapter dataAdapter = new OleDbDataAdapter(sql, conn);
                dataAdapter.SelectCommand.Parameters.AddWithValue("@DischargeID", DischargeID);
                DataSet ds = new DataSet();
                dataAdapter.Fill(ds);

            
                DataTable dataTable = ds.Tables[0];




                // One command with four reusable parameter objects, added in placeholder order;
                // each insert only reassigns their values.
                OleDbCommand detailCommand = new OleDbCommand(detailCommandText, conn);
                OleDbParameter DetailID = new OleDbParameter("DetailID", OleDbType.Integer);
                OleDbParameter CellNumber = new OleDbParameter("CellNumber", OleDbType.Integer);
                OleDbParameter CellVoltage = new OleDbParameter("CellVoltage", OleDbType.Single);
                OleDbParameter CellTemperature = new OleDbParameter("CellTemperature", OleDbType.Single);

                detailCommand.Parameters.Add(DetailID);
                detailCommand.Parameters.Add(CellNumber);
                detailCommand.Parameters.Add(CellVoltage);
                detailCommand.Parameters.Add(CellTemperature);
                // All detail rows go into this first transaction.
                detailCommand.Transaction = conn.BeginTransaction();



                // Columns are located by name, so the order of SELECT * does not matter. The
                // unboxing casts below require cellnumber and measuredType to come back as int,
                // measuredValue as float and measurementTime as DateTime, otherwise they throw.
                int ColCellNum = dataTable.Columns.IndexOf("Cellnumber");
                int ColMeasValue = dataTable.Columns.IndexOf("measuredValue");
                int ColMeasType = dataTable.Columns.IndexOf("measuredType");
                int ColMeasTime = dataTable.Columns.IndexOf("measurementTime");

                // CompareTime carries the elapsed offset from StartDateTime as a time of day on
                // 0001-01-01 and becomes the IntervalTime column.
                DateTime CompareTime = new DateTime(1, 1, 1, 0, 0, 0); //start a 12 am

                foreach (DataRow row in dataTable.Rows)
                {
                    int currentCellNumber = (int)row[ColCellNum];
                    tempSodiumValue = (float)row[ColMeasValue];
                    measurementType = (int)row[ColMeasType];
                    time = (DateTime)row[ColMeasTime];


                    // The trigger is tested before the current row is applied, so a snapshot holds
                    // state from earlier rows only. Time mode trace with interval 60 and start
                    // 10:00:00: a row at 10:00:30 is later than eventID and writes snapshot 1 with
                    // all-zero state at offset 00:00:00, then eventID becomes 10:01:00. Rows up to
                    // and including 10:01:00 only update state, and a row at 10:01:05 writes
                    // snapshot 2 at offset 00:01:00. A longer gap still advances eventID by one
                    // interval per triggering row.
                    if ((time.CompareTo(eventID) > 0 && !UseOVDeviation) || (Math.Abs(lastOA - OverAllVoltage) > OVDeviation && UseOVDeviation))
                    {
                        #region Insert

                        // Each snapshot writes CellCount detail rows that share one DetailID, with
                        // cell numbers 1 to CellCount.
                        DetailID.Value = currentSummaryDetailID;
                        for (int i = 0; i < CellCount; i++)
                        {
                            CellNumber.Value = (i + 1); // by this time cellNumbers will be 1 up
                            CellVoltage.Value = Cell_Voltages[i];
                            CellTemperature.Value = Cell_Temps[i];
                            detailCommand.ExecuteNonQuery();
                        }

                        // In time mode ActualTime is the scheduled eventID turned into local time,
                        // not the time of the row that triggered it. In deviation mode it is the
                        // triggering row's time.
                        DateTime localTime = (UseOVDeviation ? DateTime.SpecifyKind(time, DateTimeKind.Utc) : eventID).ToLocalTime(); //UTC -> Kind or Local...then stoed on database
                        // The summary part is only buffered in TempDS; it is inserted after all
                        // detail rows are committed.
                        DischargesSummaryDetailData ds1 = new DischargesSummaryDetailData(currentSummaryDetailID++); //returns current then increments
                        ds1.OverAllVoltage = OverAllVoltage;
                        ds1.StringCurrent = StringCurrent;
                        // Power is the running overall voltage times the most recent SetCurrent
                        // value.
                        ds1.Power = OverAllVoltage * StringCurrent;
                        ds1.IntervalTimeParameter = CompareTime; //the user defined intervalTime
                        ds1.ActualTime = localTime;
                        // An ambient reading equal to 10996 is replaced by NaN in the buffered
                        // record.
                        if (Ambient1 == 10996f)
                            ds1.AmbientTemp1 = float.NaN;
                        else
                            ds1.AmbientTemp1 = Ambient1;

                        if (Ambient2 == 10996f)
                            ds1.AmbientTemp2 = float.NaN;
                        else
                            ds1.AmbientTemp2 = Ambient2;

                        TempDS.Add(ds1);

                        //---

                        if (!UseOVDeviation)
                        {
                            CompareTime = CompareTime.AddSeconds(interval);
                            eventID = eventID.AddSeconds(interval);
                        }
                        else
                        {
                            // Deviation trace with OVDeviation 0.5: lastOA and OverAllVoltage both
                            // start at 0, and a first overall-voltage row of 48.0 is applied
                            // without a trigger. The next row sees a difference of 48 > 0.5 and
                            // writes a snapshot holding 48.0, then lastOA becomes 48.0, so the
                            // voltage must next move beyond 47.5 or 48.5. The offset computed here
                            // from the triggering row's time is stored in CompareTime and labels
                            // the next snapshot, so the first deviation snapshot has offset
                            // 00:00:00.
                            DateTime tempTime = new DateTime(1, 1, 1, 0, 0, 0);
                            tempTime = tempTime.Add(time.Subtract(StartDateTime));

                            CompareTime = tempTime;
                        }
                        // lastOA is updated in both modes, though only deviation mode reads it.
                        lastOA = OverAllVoltage;
                        #endregion
                    }



                    // Rows with a cell number above CellCount are skipped whatever their type,
                    // including overall-voltage, board-temperature and set-current rows.
                    if (currentCellNumber <= CellCount)
                    {

                        // Voltage and temperature rows overwrite the slot at cell minus 1, and
                        // overall voltage and set current replace the string-level values. Board
                        // temperature on cell 1 or 2 sets the matching ambient, and on other cells
                        // it is ignored. OTC, ESP and unknown types change nothing.
                        switch ((EnumDischargeMeasType)measurementType)
                        {
                            case EnumDischargeMeasType.OverAllVoltage:
                                OverAllVoltage = tempSodiumValue;
                                break;
                            case EnumDischargeMeasType.Voltage:
                                Cell_Voltages[currentCellNumber - 1] = tempSodiumValue;
                                break;
                            case EnumDischargeMeasType.Temperature:
                                Cell_Temps[currentCellNumber - 1] = tempSodiumValue;
                                break;
                            case EnumDischargeMeasType.OTC:
                                break;
                            case EnumDischargeMeasType.ESP:
                                break;
                            case EnumDischargeMeasType.BoardTemperature:
                                if (1 == currentCellNumber)
                                    Ambient1 = tempSodiumValue;
                                else if (2 == currentCellNumber)
                                    Ambient2 = tempSodiumValue;
                                break;
                            case EnumDischargeMeasType.SetCurrent:
                                StringCurrent = tempSodiumValue;
                                break;
                            default:
                                break;
                        }
                    }
                }

                //latest reading 
                // dublicate insert quickly..
                #region Insert+++
                DetailID.Value = currentSummaryDetailID;
                // The final snapshot reuses currentSummaryDetailID without incrementing, so after
                // N triggered snapshots it gets ID N + 1, which is also the return value. With no
                // history rows it is the only snapshot: ID 1, holding zeros.
                for (int i = 0; i < CellCount; i++)
                {
                    CellNumber.Value = (i + 1); // by this time cellNumbers will be 1 up
                    CellVoltage.Value = Cell_Voltages[i];
                    CellTemperature.Value = Cell_Temps[i];
                    detailCommand.ExecuteNonQuery();
                }
                // The detail transaction commits here, before the summary transaction is begun on
                // the same connection.
                detailCommand.Transaction.Commit();

                DateTime NewIntervalTime = new DateTime(1, 1, 1, 0, 0, 0);
                // In time mode the final offset is eventID minus start, the next scheduled point
                // one interval past the last triggered snapshot; in deviation mode it is the last
                // row's time minus start. Example: start 10:00:00, interval 60 and two triggers
                // give 00:02:00.
                if (!UseOVDeviation)
                {
                    NewIntervalTime = NewIntervalTime.Add(eventID.Subtract(StartDateTime));
                }
                else
                {
                    NewIntervalTime = NewIntervalTime.Add(time.Subtract(StartDateTime));
                }

                DateTime localTime2 = (UseOVDeviation ? DateTime.SpecifyKind(time, DateTimeKind.Utc) : eventID).ToLocalTime(); //UTC -> Kind or Local...then stoed on database
                DischargesSummaryDetailData ds2 = new DischargesSummaryDetailData(currentSummaryDetailID);
                ds2.OverAllVoltage = OverAllVoltage;
                ds2.StringCurrent = StringCurrent;
                ds2.Power = OverAllVoltage * StringCurrent;
                ds2.IntervalTimeParameter = NewIntervalTime; //the user defined intervalTime
                ds2.ActualTime = localTime2;
                // Ambients are copied raw here; the check in the insert loop below turns 10996
                // into NaN for this record as well.
                ds2.AmbientTemp1 = Ambient1;
                ds2.AmbientTemp2 = Ambient2;
                TempDS.Add(ds2);
                #endregion

                #region InsertSummaryDetail

                // The summary command uses eight reusable parameters, added in placeholder order,
                // inside a second transaction.
                OleDbCommand detailsummaryCommand = new OleDbCommand(detailsummaryCommandText, conn);
                OleDbParameter detailSummaryDetailID = new OleDbParameter("DetailID", OleDbType.Integer);
                OleDbParameter detailSummaryIntervalTime = new OleDbParameter("IntervalTime", OleDbType.DBTimeStamp);
                OleDbParameter detailSummaryActualTime = new OleDbParameter("ActualTime", OleDbType.DBTimeStamp);
                OleDbParameter detailSummaryOverAllVoltage = new OleDbParameter("OverAllVoltage", OleDbType.Single);
                OleDbParameter detailSummaryStringCurrent = new OleDbParameter("StringCurrent", OleDbType.Single);
                OleDbParameter detailSummaryPower = new OleDbParameter("Power", OleDbType.Single);
                OleDbParameter detailSummaryAmbient1 = new OleDbParameter("AmbientTemp1", OleDbType.Single);
                OleDbParameter detailSummaryAmbient2 = new OleDbParameter("AmbientTemp2", OleDbType.Single);

                detailsummaryCommand.Parameters.Add(detailSummaryDetailID);
                detailsummaryCommand.Parameters.Add(detailSummaryIntervalTime);
                detailsummaryCommand.Parameters.Add(detailSummaryActualTime);
                detailsummaryCommand.Parameters.Add(detailSummaryOverAllVoltage);
                detailsummaryCommand.Parameters.Add(detailSummaryStringCurrent);
                detailsummaryCommand.Parameters.Add(detailSummaryPower);
                detailsummaryCommand.Parameters.Add(detailSummaryAmbient1);
                detailsummaryCommand.Parameters.Add(detailSummaryAmbient2);
                detailsummaryCommand.Transaction = conn.BeginTransaction();


                //uppon successful insertion then insert summary detail
                //so before we inserted dischargeSummaryDetail, first ensure dischargeDetail has been stored
                //then store the dischargeDetail
                for (int i = 0; i < TempDS.Count; i++)
                {
                    // Records are inserted in TempDS order, so DetailIDs ascend from 1 and match
                    // the detail rows already committed.
                    detailSummaryDetailID.Value = TempDS[i].SummaryDetailID;
                    detailSummaryIntervalTime.Value = TempDS[i].IntervalTimeParameter;
                    detailSummaryActualTime.Value = TempDS[i].ActualTime;
                    detailSummaryOverAllVoltage.Value = TempDS[i].OverAllVoltage;
                    detailSummaryStringCurrent.Value = TempDS[i].StringCurrent;
                    detailSummaryPower.Value = TempDS[i].Power;

                    if (TempDS[i].AmbientTemp1 == 10996f) //-273C
                        detailSummaryAmbient1.Value = float.NaN; //No electronic value will have this value
                    else
                        detailSummaryAmbient1.Value = TempDS[i].AmbientTemp1;

                    if (TempDS[i].AmbientTemp2 == 10996f) //-273C
                        detailSummaryAmbient2.Value = float.NaN; //No electronic value will have this value
                    else
                        detailSummaryAmbient2.Value = TempDS[i].AmbientTemp2;

                    detailsummaryCommand.ExecuteNonQuery();
                }
                detailsummaryCommand.Transaction.Commit();
                #endregion
            }

            catch (Exception ex)
            {
                //failed
                currentSummaryDetailID = 0;
                Debug.WriteLine("Build_PlayBack_DischargeDetail: " + ex.ToString());
                throw;
            }
            finally
            {
                if (conn != null && conn.State == ConnectionState.Open)
                    conn.Close();

                Monitor.Exit(RawSqlDataHelperClass.Lock);
            }


            return currentSummaryDetailID;

        }


        #endregion



        /// <summary>
        /// Inserts one summary row on the transaction's connection and enlists it in that
        /// transaction. Parameters are added in exactly the order of the VALUES placeholders, and
        /// several names differ from their placeholders, so keep both lists in the same order when
        /// editing. Errors are logged and swallowed and the method returns 0; a successful insert
        /// returns the affected count.
        /// </summary>
        public int InsertSummaryRecord(DischargesSummaryData data, ref OleDbTransaction Transaction)
        {
            int rowsChanged = 0;

            string commandText = "INSERT INTO StringDischargeSummary ( DischargeID, LinkerSerialNumber, StartTime, Duration, BatteryID, StringID, LowestOverallVoltage, HighestStringCurrent, LowestCellVoltage" +
                                                                ") VALUES( @DischargeID, @LinkerSerialNumber, @StartTime, @DurationTime, @BatteryID, @StringID, @StringLowestOverallVoltage, @HighestStringCurrent, @LowestCellVoltage" +
                                                                ")";
            OleDbCommand cmd = new OleDbCommand(commandText, Transaction.Connection);
            cmd.Transaction = Transaction;
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = commandText;

            cmd.Parameters.Add(new OleDbParameter("DischargeID", data.DischargeID));
            cmd.Parameters.Add(new OleDbParameter("LinkerSerialNumber", data.LinkerSerialNumber));
            cmd.Parameters.Add(new OleDbParameter("StartTime", data.StartTime));
            cmd.Parameters.Add(new OleDbParameter("Duration", data.DurationTime));
            cmd.Parameters.Add(new OleDbParameter("BatteryID", data.BatteryID));
            cmd.Parameters.Add(new OleDbParameter("StringID", data.StringID));
            cmd.Parameters.Add(new OleDbParameter("LowestOverallVoltage", data.StringLowestOverallVoltage));
            cmd.Parameters.Add(new OleDbParameter("highestStringCurrent", data.HighestStringCurrent));
            cmd.Parameters.Add(new OleDbParameter("LowestCellVoltage", data.LowestCellVoltage));

            try
            {
                rowsChanged = cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Debug.WriteLine("InsertRecord:: " + ex.ToString());
            }

            return rowsChanged;
        }

        /// <summary>
        /// Inserts one history point inside the caller's transaction, taking battery and string
        /// from the arguments and recordID as the caller numbered it. Every row is written to the
        /// debug log before it executes. Unlike InsertSummaryRecord it rethrows, which lets the
        /// batch writer roll everything back.
        /// </summary>
        public int InsertDataPointsRecord(DischargeHistoryFileData data, ushort BatteryID, ushort StringID, int recordID, ref OleDbTransaction Transaction)
        {
            string commandText = "INSERT INTO StringDischargeHistory ( DischargeID, recordID, LinkerSerialNumber, BatteryID, StringID, measurementTime, cellNumber, measuredType, measuredValue" +
                                                                ") VALUES( @DischargeID, @recordID, @LinkerSerialNumber, @BatteryID, @StringID, @measurementTime, @cellNumber, @measuredType, @measuredValue" +
                                                                ")";
            OleDbCommand cmd = new OleDbCommand(commandText, Transaction.Connection);
            cmd.Transaction = Transaction;
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = commandText;
            cmd.Parameters.Add(new OleDbParameter("DischargeID", data.DischargeID));
            cmd.Parameters.Add(new OleDbParameter("recordID", recordID));
            cmd.Parameters.Add(new OleDbParameter("LinkerSerialNumber", data.LinkerSerialNumber));
            cmd.Parameters.Add(new OleDbParameter("BatteryID", BatteryID));
            cmd.Parameters.Add(new OleDbParameter("StringID", StringID));
            cmd.Parameters.Add(new OleDbParameter("measurementTime", data.MeasurementTime));
            cmd.Parameters.Add(new OleDbParameter("cellNumber", data.CellNumber));
            // MeasuredType is stored as its integer value, which the playback builder casts back
            // to EnumDischargeMeasType.
            cmd.Parameters.Add(new OleDbParameter("measuredType", (int)(data.MeasuredType)));
            cmd.Parameters.Add(new OleDbParameter("measuredValue", data.MeasuredValue));


            int rowsChanged;
            String debugString;

            try
            {

                debugString = String.Format("InsertDataPointsRecord: recordID:{0} DischargeID:{1} LinkerSerNum:{2} BattID:{3} StringID:{4} mTime:{5} cellNum:{6} mType:{7} mVal{8}", recordID, data.DischargeID, data.LinkerSerialNumber, BatteryID, StringID, data.MeasurementTime, data.CellNumber, (int)(data.MeasuredType), data.MeasuredValue);
                Debug.WriteLine(debugString);

                rowsChanged = cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                debugString = "InsertDataPointsRecord: ERROR! Exception thrown: ";
                Debug.WriteLine(debugString + ex.Message);
                throw;
            }

            return rowsChanged;
        }

        #region Deleting
        /// <summary>
        /// Removes every row of StringDischargeSummary, not just one string's, under the shared
        /// lock with its own connection and transaction. Errors are logged and rethrown, so it
        /// returns true whenever it returns.
        /// </summary>
        public bool DeleteAll_SummaryHistoryRecords()
        {

            bool bSuccess = true;
            OleDbConnection conn = null;
            try
            {
                Monitor.Enter(RawSqlDataHelperClass.Lock);

                string baseDir = AppDomain.CurrentDomain.BaseDirectory;
                string sqlStatement = "DELETE FROM StringDischargeSummary";

                conn = RawSqlDataHelperClass.OpenNewConnection();
                OleDbCommand cmd = RawSqlDataHelperClass.CreateNewCommand(conn);
                cmd.Transaction = conn.BeginTransaction();
                cmd.CommandText = sqlStatement;
                int rowsAffected = cmd.ExecuteNonQuery();

                cmd.Transaction.Commit();
            }
            catch (Exception ex)
            {
                bSuccess = false;
                Debug.WriteLine("DeleteAll_SummaryHistoryRecords:: " + ex.ToString());
                throw;
            }
            finally
            {
                if (conn != null && conn.State == ConnectionState.Open)
                    conn.Close();

                Monitor.Exit(RawSqlDataHelperClass.Lock);
            }

            return bSuccess;
        }

        /// <summary>
        /// Removes all history points of one discharge across every linker, battery and string,
        /// since only DischargeID filters. It uses the same lock, connection and rethrow pattern as
        /// the summary delete.
        /// </summary>
        public bool DeleteAll_DataPointsRecords(ushort DischargeID)
        {

            bool bSuccess = true;
            OleDbConnection conn = null;
            try
            {
                Monitor.Enter(RawSqlDataHelperClass.Lock);

                string baseDir = AppDomain.CurrentDomain.BaseDirectory;
                string sqlStatement = "DELETE FROM StringDischargeHistory WHERE DischargeID = @DischargeID";

                conn = RawSqlDataHelperClass.OpenNewConnection();
                OleDbCommand cmd = RawSqlDataHelperClass.CreateNewCommand(conn);
                cmd.Transaction = conn.BeginTransaction();
                cmd.CommandText = sqlStatement;
                cmd.Parameters.AddWithValue("@DischargeID", (int)DischargeID);
                int rowsAffected = cmd.ExecuteNonQuery();

                cmd.Transaction.Commit();
            }
            catch (Exception ex)
            {
                bSuccess = false;
                Debug.WriteLine("DeleteAll_DataPointsRecords:: " + ex.ToString());
                throw;
            }
            finally
            {
                if (conn != null && conn.State == ConnectionState.Open)
                    conn.Close();

                Monitor.Exit(RawSqlDataHelperClass.Lock);
            }

            return bSuccess;
        }

        #endregion

    }
    /// <summary>
    /// Buffered summary part of one playback snapshot, filled by Build_PlayBack_DischargeDetail and
    /// later written to PlayBack_DischargeDetailsummary.
    /// </summary>
    public class DischargesSummaryDetailData
    {
        public ushort SummaryDetailID;
        public DateTime IntervalTimeParameter; //DateTime with correct date info...we only need time(HH:MM:SS)
        public float OverAllVoltage;
        public float StringCurrent;
        public float Power;
        public DateTime ActualTime;
        public float AmbientTemp1;
        public float AmbientTemp2;

        /// <summary>
        /// The int is cast to ushort without a check, so in the default unchecked context 65536
        /// becomes 0.
        /// </summary>
        public DischargesSummaryDetailData(int D_ID)
        {
            SummaryDetailID = (ushort)D_ID;
        }
    }
}
