/*
 * Reads per-cell voltage and temperature history from StringHistoryCellData and per-string summary
 * history from StringHistoryRecords; it can also count or delete all of StringHistoryRecords. The
 * cell reads follow one pattern. A private reader takes an open transaction by ref, requires a
 * Local or Utc time, queries by UTC and fills a CellHistRecords. Public methods open a connection
 * from RawSqlDataHelperClass, wrap the reader in a transaction and close the connection
 * afterwards. SelectStringHistoryCellDataTimes returns times marked Utc, which the readers accept
 * without conversion.
 */
using System;
using System.Data;
using JetOleDb;
using System.Diagnostics;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace DLHelper
{
    public class HistoryStringClass
    {
        /// <summary>
        /// 0x7fff is 32767. Stored values are read as float and widened to double, and 32767 is
        /// exact in float, so a stored 32767 compares equal.
        /// </summary>
        private const double NotANumber = 0x7fff;

        public HistoryStringClass()
        {

        }

        /// <summary>
        /// Reads one CellHistRecords per entry of RecordTimes in a single transaction and returns
        /// the total number of cell rows. No year filter is applied, and values equal to NotANumber
        /// are left as read. Query errors are caught inside the private reader, so the loop goes on
        /// past them. An Unspecified Kind, or a failure opening the connection, goes to the catch
        /// instead; the catch rolls back and the exception is swallowed.
        /// </summary>
        public int GetAllStringHistoryCellRecords(int BatteryID, int StringID, List<DateTime> RecordTimes, out List<CellHistRecords> StringRecordsList)
        {
            OleDbTransaction transaction = null;
            OleDbConnection connection = null;
            StringRecordsList = new List<CellHistRecords>();

            int recordsReceived = 0;
            try
            {
                connection = RawSqlDataHelperClass.OpenNewConnection();

                transaction = connection.BeginTransaction();

                foreach (DateTime recordTime in RecordTimes)
                {
                    recordsReceived += GetStringHistoryCellDataRecord(BatteryID, StringID, recordTime, ref transaction, out CellHistRecords stringRecord);
                    // The record keeps the time as passed in: a Utc time, such as one from
                    // SelectStringHistoryCellDataTimes, is shown as local, and a Local time is
                    // already local.
                    if (stringRecord.Time.Kind == DateTimeKind.Utc)
                    {
                        stringRecord.Time = stringRecord.Time.ToLocalTime();
                    }
                    StringRecordsList.Add(stringRecord);
                }


                transaction.Commit();
            }
            catch (Exception exc)
            {
                // Reached only for errors outside the private reader's own try, such as an
                // Unspecified Kind or a failure opening the connection or beginning the
                // transaction.
                if (transaction != null)
                    transaction.Rollback();
                Debug.WriteLine("InsertRecord:: " + exc.ToString());
            }
            finally
            {
                if (connection != null)
                {
                    if (connection.State == ConnectionState.Open)
                        connection.Close();
                }
            }

            return recordsReceived;
        }

        /// <summary>
        /// The connection and transaction are opened before the try, so a failure there reaches the
        /// caller directly. An Unspecified Kind also reaches the caller after the connection is
        /// closed. A query error is swallowed by the private reader and yields an empty record.
        /// After the connection closes, voltage or temperature values equal to NotANumber become
        /// double.NaN. Time is the requested value with its original Kind.
        /// </summary>
        public CellHistRecords GetStringHistoryCellRecords(int BatteryID, int StringID, DateTime RecordTime)
        {
            OleDbConnection connection;
            OleDbTransaction transaction;

            connection = RawSqlDataHelperClass.OpenNewConnection();
            transaction = connection.BeginTransaction();

            CellHistRecords Record = new CellHistRecords();

            try
            {
                GetStringHistoryCellDataRecord(BatteryID, StringID, RecordTime, ref transaction, out Record);


                transaction.Commit();
            }
            finally
            {
                if (connection.State == ConnectionState.Open)
                    connection.Close();
            }

            // CellDataArray copies the list but shares its elements, so these assignments change
            // the returned record: a voltage of 32767 becomes NaN, while a temperature of 25 stays
            // 25.
            foreach (CellHistRecords.CellHistRecord r in Record.CellDataArray)
            {
                if (r.Temperature == NotANumber)
                    r.Temperature = double.NaN;

                if (r.Voltage == NotANumber)
                    r.Voltage = double.NaN;
            }



            return Record;
        }

        /// <summary>
        /// Time is assigned before the Kind check, so the record keeps the caller's value and Kind;
        /// only the query parameter is converted to UTC. An Unspecified Kind throws before the try
        /// and reaches the caller. Errors while querying are logged and swallowed, and the method
        /// returns the count of cells read until then.
        /// </summary>
        private int GetStringHistoryCellDataRecord(int BatteryID, int StringID, DateTime RecordTime, ref OleDbTransaction Transaction, out CellHistRecords StringRecord)
        {
            string query = "SELECT CellVoltage, CellTemperature, CellIndex " +
                           " FROM StringHistoryCellData " +
                           " WHERE (BatteryID = @BatteryID) AND (StringID = @StringID) AND (RecordTime = @RecordTime) " +
                           " ORDER BY CellIndex ASC";

            OleDbDataReader reader = null;
            StringRecord = new CellHistRecords();

            int recordsReceived = 0;

            StringRecord.Time = RecordTime;

            if (RecordTime.Kind == DateTimeKind.Unspecified)
            {
                throw new Exception("GetStringHistoryRecord: param  'RecordTime' must NOT have property Kind set to Unspecified.");
            }

            if (RecordTime.Kind == DateTimeKind.Local)
            {
                RecordTime = RecordTime.ToUniversalTime();
            }

            try
            {
                OleDbCommand cmd = new OleDbCommand(query, Transaction.Connection);
                cmd.Transaction = Transaction;
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = query;

                cmd.Parameters.Add(new OleDbParameter("BatteryID", BatteryID));
                cmd.Parameters.Add(new OleDbParameter("StringID", StringID));
                cmd.Parameters.Add(new OleDbParameter("RecordTime", RecordTime));

                reader = cmd.ExecuteReader();

                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        // Values are read as double, narrowed to float, then stored as double
                        // again, so they keep only float precision.
                        float voltage = (float)reader.GetDouble(0);
                        float temperature = (float)reader.GetDouble(1);
                        int cellIndex = reader.GetInt32(2);
                        CellHistRecords.CellHistRecord StringCell =
                            new HistoryStringClass.CellHistRecords.CellHistRecord(voltage, temperature, cellIndex);
                        StringRecord.CellData.Add(StringCell);
                        recordsReceived++;
                    }
                }
            }
            catch (Exception exc)
            {
                Debug.WriteLine("SelectDataPointsRecords:: " + exc.ToString());
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }

            return recordsReceived;
        }

        /// <summary>
        /// Lists the distinct record times for one cell index, newest first, skipping years up to
        /// 1971. Each value is only marked Utc, never shifted, so passing it back to the readers
        /// queries the stored value unchanged. Errors are logged and swallowed, and the returned
        /// count always equals the list length.
        /// </summary>
        public int SelectStringHistoryCellDataTimes(int CellNumber, uint BatteryID, uint StringID, out List<DateTime> RecordDates)
        {
            string query = "SELECT DISTINCT RecordTime FROM StringHistoryCellData WHERE (BatteryID = @BatteryID)  AND (StringID = @StringID) AND (CellIndex = @CellIndex) ORDER BY RecordTime DESC";

            OleDbConnection connection = null;
            OleDbDataReader reader = null;

            RecordDates = new List<DateTime>();

            int recordsReceived = 0;
            DateTime temp;
            try
            {
                connection = RawSqlDataHelperClass.OpenNewConnection();

                OleDbCommand cmd = RawSqlDataHelperClass.CreateNewCommand(connection);
                cmd.CommandText = query;
                cmd.Parameters.Add(new OleDbParameter("BatteryID", BatteryID));
                cmd.Parameters.Add(new OleDbParameter("StringID", StringID));
                cmd.Parameters.Add(new OleDbParameter("CellIndex", CellNumber));
                reader = cmd.ExecuteReader();

                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        temp = reader.GetDateTime(0);
                        // SpecifyKind changes only the Kind; the ticks stay as stored.
                        temp = DateTime.SpecifyKind(temp, DateTimeKind.Utc);

                        // The year check runs after marking, and a value that fails it is neither
                        // added nor counted.
                        if (temp.Year <= 1971)
                            continue;

                        RecordDates.Add(temp);
                        recordsReceived++;
                    }
                }
            }
            catch (Exception exc)
            {
                Debug.WriteLine("SelectDataPointsRecords:: " + exc.ToString());
            }
            finally
            {
                if (reader != null)
                    reader.Close();
                if (connection != null)
                {
                    if (connection.State == ConnectionState.Open)
                        connection.Close();
                }
            }

            return recordsReceived;
        }

        /// <summary>
        /// Loads every summary row for the battery and string, ordered by RecordTime ascending,
        /// into a DataSet table named StringHistoryRecords. The result goes through
        /// BLayer.Misc.DateTimeHelper.SetKindOnDateTimeValuesToUtc, and the DataSet that call
        /// returns is kept. Returns false after logging any exception; ds is then null if the
        /// failure came before it was created.
        /// </summary>
        public static bool ReadStringHistoryRecords(int BatteryID, int StringID, out DataSet ds)
        {
            ds = null;
            string query = string.Empty;
            bool ableToRead = true;
            OleDbCommand cmd;
            OleDbConnection connection = null;
            OleDbDataReader reader = null;

            try
            {
                query = "SELECT RecordTime, OverallVoltage, StringCurrent, FloatCurrent, RippleCurrent, AmbientTemperature1, AmbientTemperature2 FROM StringHistoryRecords WHERE (BatteryID = @BatteryID) AND (StringID = @StringID)";

                query += "ORDER BY RecordTime ASC";

                connection = RawSqlDataHelperClass.OpenNewConnection();

                cmd = RawSqlDataHelperClass.CreateNewCommand(connection);
                cmd.CommandText = query;
                cmd.Parameters.Add(new OleDbParameter("BatteryID", BatteryID));
                cmd.Parameters.Add(new OleDbParameter("StringID", StringID));

                reader = cmd.ExecuteReader();

                ds = new DataSet();
                // Reads the whole result set into a table named StringHistoryRecords; the reader
                // is closed in the finally block.
                ds.Load(reader, LoadOption.OverwriteChanges, "StringHistoryRecords");
                ds = BLayer.Misc.DateTimeHelper.SetKindOnDateTimeValuesToUtc(ds);
            }
            catch (Exception exc)
            {
                ableToRead = false;
                Debug.WriteLine("ReadStringHistoryRecords:: " + exc.ToString());
            }
            finally
            {
                if (reader != null)
                    reader.Close();
                if ((connection != null) && (connection.State == ConnectionState.Open))
                    connection.Close();
            }

            return ableToRead;
        }

        /// <summary>
        /// Deletes every row in StringHistoryRecords, across all batteries and strings, and returns
        /// the number of rows affected. Exceptions are logged and then rethrown to the caller.
        /// </summary>
        public static int DeleteAllStringHistoryRecords()
        {
            OleDbConnection connection = null;
            OleDbCommand cmd;
            string query = "DELETE FROM StringHistoryRecords";
            int recordsAffected = 0;

            try
            {
                connection = RawSqlDataHelperClass.OpenNewConnection();

                cmd = RawSqlDataHelperClass.CreateNewCommand(connection);
                cmd.CommandText = query;

                recordsAffected = cmd.ExecuteNonQuery();
            }
            catch (Exception exc)
            {
                Debug.WriteLine("DeleteAllStringHistoryRecords:: " + exc.ToString());
                throw;
            }
            finally
            {
                if ((connection != null) && (connection.State == ConnectionState.Open))
                    connection.Close();
            }

            return recordsAffected;
        }

        /// <summary>
        /// Counts the summary rows for one battery and string. The Count(*) value is read as a
        /// 32-bit integer, and 0 is returned if no row is read. Exceptions are logged and rethrown.
        /// </summary>
        public static int GetStringHistoryRecordCount(int BatteryID, int StringID)
        {
            OleDbConnection connection = null;
            string statement;
            int numOfRecords = 0;

            try
            {
                connection = RawSqlDataHelperClass.OpenNewConnection();

                statement = "Select Count(*) From StringHistoryRecords where (BatteryID = @BatteryID) and (StringID = @StringID)";

                OleDbCommand cmd = RawSqlDataHelperClass.CreateNewCommand(connection);
                cmd.CommandText = statement;
                cmd.Parameters.Add(new OleDbParameter("BatteryID", BatteryID));
                cmd.Parameters.Add(new OleDbParameter("StringID", StringID));
                OleDbDataReader reader = cmd.ExecuteReader();

                if (reader.Read())
                {
                    numOfRecords = reader.GetInt32(0);
                }
                reader.Close();
            }
            catch (Exception exc)
            {
                numOfRecords = -1;
                Debug.WriteLine("GetStringHistoryRecordCount:: " + exc.ToString());
                throw;
            }
            finally
            {
                if ((connection != null) && (connection.State == ConnectionState.Open))
                    connection.Close();
            }

            return numOfRecords;
        }

        /// <summary>
        /// Returns the six summary columns for one exact record time. The struct stays all zeros
        /// when no row matches or a query error is logged and swallowed. SnapshotTime and
        /// PointIndex are not set here.
        /// </summary>
        public static StringOverallSummaryData GetOverallSummary(int BatteryID, int StringID, DateTime RecordTime)
        {
            StringOverallSummaryData record;

            record = new StringOverallSummaryData();

            string query =
            "SELECT OverallVoltage, StringCurrent, FloatCurrent, RippleCurrent, AmbientTemperature1, AmbientTemperature2 " +
            " FROM StringHistoryRecords " +
            " WHERE (BatteryID = @BatteryID) AND (StringID = @StringID) AND (RecordTime = @RecordTime) ";


            OleDbDataReader reader = null;
            OleDbCommand cmd;
            OleDbConnection connection = null;

            // Thrown before the try, so this exception reaches the caller instead of the debug
            // log.
            if (RecordTime.Kind == DateTimeKind.Unspecified)
            {
                throw new Exception("GetOverallSummary: param  'RecordTime' must NOT have property Kind set to Unspecified.");
            }

            if (RecordTime.Kind == DateTimeKind.Local)
            {
                RecordTime = RecordTime.ToUniversalTime();
            }

            try
            {

                OleDbTransaction transaction;

                connection = RawSqlDataHelperClass.OpenNewConnection();
                transaction = connection.BeginTransaction();

                cmd = new OleDbCommand(query, transaction.Connection);
                cmd.Transaction = transaction;
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = query;

                cmd.Parameters.Add(new OleDbParameter("BatteryID", BatteryID));
                cmd.Parameters.Add(new OleDbParameter("StringID", StringID));
                cmd.Parameters.Add(new OleDbParameter("RecordTime", RecordTime));
                reader = cmd.ExecuteReader();

                if (reader.HasRows)
                {
                    // Each row overwrites all six fields, so when several rows match, the last one
                    // read is kept.
                    while (reader.Read())
                    {
                        record.OverallVoltage = (float)reader.GetDouble(0);
                        record.StringCurrent = (float)reader.GetDouble(1);
                        record.FloatCurrent = (float)reader.GetDouble(2);
                        record.RippleCurrent = (float)reader.GetDouble(3);
                        record.AmbientTemp1 = (float)reader.GetDouble(4);
                        record.AmbientTemp2 = (float)reader.GetDouble(5);
                    }
                }
            }
            catch (Exception exc)
            {
                Debug.WriteLine("SelectDataPointsRecords:: " + exc.ToString());
            }
            finally
            {
                if (reader != null)
                    reader.Close();
                if ((connection != null) && (connection.State == ConnectionState.Open))
                    connection.Close();
            }

            return record;
        }

        /// <summary>
        /// Cell voltages and temperatures of one string at one time, ordered by CellIndex.
        /// CellDataArray returns a new copy on each access.
        /// </summary>
        public class CellHistRecords
        {
            public DateTime Time;
            public List<CellHistRecord> CellData = new List<CellHistRecord>();

            public CellHistRecords()
            {

            }

            public CellHistRecord[] CellDataArray
            {
                get { return CellData.ToArray(); }
            }

            /// <summary>
            /// Voltage and Temperature are doubles, so GetStringHistoryCellRecords can replace
            /// sentinel values with NaN.
            /// </summary>
            public class CellHistRecord
            {
                private double m_voltage;

                public double Voltage
                {
                    get { return m_voltage; }
                    set { m_voltage = value; }
                }
                private double m_temperature;

                public double Temperature
                {
                    get { return m_temperature; }
                    set { m_temperature = value; }
                }
                private int m_cellIndex;

                public int CellIndex
                {
                    get { return m_cellIndex; }
                    set { m_cellIndex = value; }
                }

                public CellHistRecord(double V, double T, int Index)
                {
                    Voltage = V;
                    Temperature = T;
                    CellIndex = Index;
                }
            }
        }

        /// <summary>
        /// Value type: callers get a copy, and any field not assigned stays zero or
        /// DateTime.MinValue.
        /// </summary>
        public struct StringOverallSummaryData
        {
            public DateTime SnapshotTime;
            public int PointIndex;
            public float OverallVoltage;
            public float StringCurrent;
            public float FloatCurrent;
            public float RippleCurrent;
            public float AmbientTemp1;
            public float AmbientTemp2;
        }
    }
}
