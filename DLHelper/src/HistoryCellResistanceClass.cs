/*
 * Reads cell resistance and intertier resistance history for one battery string from the
 * StringHistoryCellRes and StringHistoryIntertierRes tables, using connections from
 * RawSqlDataHelperClass.OpenNewConnection. Each private overload takes an open transaction by ref
 * and requires a DateTime whose Kind is Local or Utc. It converts that time to UTC for the query
 * and fills a record object with one entry per row. Each public overload opens its own connection
 * and transaction around a private overload, commits, and turns values equal to NotANumber into
 * null. GetAllGetStringHistoryRecords runs both private readers for every requested time inside
 * one transaction. SelectResistanceHistoryCellDataTimes lists the distinct times stored for one
 * cell.
 */
using System;
using System.Data;
using JetOleDb;
using System.Diagnostics;
using System.Collections.Generic;

namespace DLHelper
{
    public class HistoryCellResistanceClass
    {
        /// <summary>
        /// Sentinel compared against stored resistances: 0x7fff is 32767, and the int? fields are
        /// promoted to double for the comparison, so a stored 32767 matches and a null never does.
        /// </summary>
        private const double NotANumber = 0x7fff;

        public HistoryCellResistanceClass()
        {

        }

        /// <summary>
        /// Builds two parallel lists, so index i in both refers to the same kept entry of
        /// RecordTimes. Returns the number of cell resistance rows read; intertier rows are not
        /// counted. Any exception, including one for an Unspecified Kind, rolls back, is written to
        /// debug output and is swallowed. The lists then hold the entries added before the failure,
        /// and the count covers only completed reads.
        /// </summary>
        public int GetAllGetStringHistoryRecords(int BatteryID, int StringID, List<DateTime> RecordTimes,
            out List<CellResHistRecords> StringResRecordsList,
            out List<IntertierResHistRecords> IntertierResRecordsList)
        {
            OleDbTransaction transaction = null;
            OleDbConnection connection = null;

            // Created before the try, so callers get non-null lists even when opening the
            // connection fails.
            StringResRecordsList = new List<CellResHistRecords>();
            IntertierResRecordsList = new List<IntertierResHistRecords>();

            int recordsReceived = 0;
            try
            {
                connection = RawSqlDataHelperClass.OpenNewConnection();

                // One transaction spans every per-time query, so all reads share this connection.
                transaction = connection.BeginTransaction();

                foreach (DateTime recordTime in RecordTimes)
                {
                    // Times in year 1971 or earlier are skipped without a query: a 1971 time is
                    // dropped, a 1972 time is read.
                    if (recordTime.Year <= 1971)
                        continue;

                    recordsReceived += GetStringResHistoryRecord(BatteryID, StringID, recordTime, ref transaction, out CellResHistRecords stringRecord);
                    // Replaces the local time set by the reader with the caller's own value, so
                    // the record keeps the caller's Kind.
                    stringRecord.Time = recordTime;
                    StringResRecordsList.Add(stringRecord);

                    // This reader's row count is discarded, and it leaves Time unset, so the next
                    // line is the only place the intertier record gets a time.
                    GetStringIntertierResHistoryRecord(BatteryID, StringID, recordTime, ref transaction, out IntertierResHistRecords intertierRecord);
                    intertierRecord.Time = recordTime;
                    IntertierResRecordsList.Add(intertierRecord);
                }

                transaction.Commit();
            }
            catch (Exception exc)
            {
                // transaction is still null if opening the connection or beginning the transaction
                // threw.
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
        /// Opens its own connection and transaction, reads through the private overload, commits,
        /// then sets InternalResistance or InterCellResistance to null wherever it equals
        /// NotANumber. The returned Time is the query time in local time. Exceptions, including one
        /// for an Unspecified Kind, reach the caller; the finally only closes the connection, and a
        /// failure in OpenNewConnection occurs before the try.
        /// </summary>
        public CellResHistRecords GetStringResHistoryRecord(int BatteryID, int StringID, DateTime RecordTime)
        {
            OleDbConnection connection;
            OleDbTransaction transaction;

            connection = RawSqlDataHelperClass.OpenNewConnection();
            try
            {
                transaction = connection.BeginTransaction();

                CellResHistRecords Record = new CellResHistRecords();

                GetStringResHistoryRecord(BatteryID, StringID, RecordTime, ref transaction, out Record);


                transaction.Commit();

                // CellData holds the same objects the record returns, so these assignments change
                // it: a row with InternalResistance 32767 and InterCellResistance 120 ends as null
                // and 120.
                foreach (CellResHistRecords.CellResHistRecord r in Record.CellData)
                {
                    if (r.InterCellResistance == NotANumber)
                        r.InterCellResistance = null;
                    if (r.InternalResistance == NotANumber)
                        r.InternalResistance = null;
                }



                return Record;
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Runs one parameterized select on the caller's transaction and appends one
        /// CellResHistRecord per row. An Unspecified Kind throws before any query. A Local time is
        /// converted to UTC, so the table is always matched against UTC time. Returns the number of
        /// rows added, which is zero when nothing matches.
        /// </summary>
        private int GetStringResHistoryRecord(int BatteryID, int StringID, DateTime RecordTime, ref OleDbTransaction Transaction, out CellResHistRecords StringRecord)
        {

            if (RecordTime.Kind == DateTimeKind.Unspecified)
            {
                throw new Exception("GetStringResHistoryRecord: param 'RecordTime' must not have kind = Unspecified");
            }

            if (RecordTime.Kind == DateTimeKind.Local)
            {
                RecordTime = RecordTime.ToUniversalTime();
            }

            // The equality filter gives every row the same RecordTime, so the secondary RecordTime
            // DESC sort leaves the rows ordered by CellIndex alone.
            string query = "SELECT InternalResistance, IntercellResistance, CellIndex, RecordTime " +
                           "FROM StringHistoryCellRes " +
                           "WHERE (BatteryID = @BatteryID) AND (StringID = @StringID) AND (RecordTime = @RecordTime) " +
                           "ORDER BY CellIndex ASC, RecordTime DESC";

            OleDbDataReader reader = null;
            StringRecord = new CellResHistRecords();
            // The UTC query time is converted back to local, so this Time is local whatever Kind
            // the caller passed.
            StringRecord.Time = RecordTime.ToLocalTime();

            int recordsReceived = 0;

            OleDbCommand cmd = new OleDbCommand(query, Transaction.Connection);
            cmd.Transaction = Transaction;
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = query;

            // Parameters are added in the order their placeholders appear in the query.
            cmd.Parameters.Add(new OleDbParameter("BatteryID", BatteryID));
            cmd.Parameters.Add(new OleDbParameter("StringID", StringID));
            cmd.Parameters.Add(new OleDbParameter("RecordTime", RecordTime));

            reader = cmd.ExecuteReader();

            if (reader.HasRows)
            {
                while (reader.Read())
                {
                    DateTime recordTime = reader.GetDateTime(3);

                    // Rows dated 1971 or earlier are neither stored nor counted.
                    if (recordTime.Year <= 1971)
                        continue;

                    // Ordinals 0 to 2 follow the SELECT column order; all three values are read as
                    // 32-bit integers.
                    int internalRes = reader.GetInt32(0);
                    int interCellRes = reader.GetInt32(1);
                    int cellIndex = reader.GetInt32(2);
                    StringRecord.CellData.Add(new CellResHistRecords.CellResHistRecord(internalRes, interCellRes, cellIndex));
                    recordsReceived++;
                }
            }
            if (reader != null)
                reader.Close();

            return recordsReceived;
        }

        /// <summary>
        /// Intertier counterpart of the cell resistance reader: it opens and commits its own
        /// transaction and sets IntertierResistance to null where it equals NotANumber. The private
        /// overload never sets Time, so the returned record keeps the default DateTime. Exceptions
        /// reach the caller after the connection is closed.
        /// </summary>
        public IntertierResHistRecords GetStringIntertierResHistoryRecord(int BatteryID, int StringID, DateTime RecordTime)
        {
            OleDbConnection connection;
            OleDbTransaction transaction;

            connection = RawSqlDataHelperClass.OpenNewConnection();
            try
            {
                transaction = connection.BeginTransaction();

                IntertierResHistRecords Record = new IntertierResHistRecords();

                GetStringIntertierResHistoryRecord(BatteryID, StringID, RecordTime, ref transaction, out Record);

                transaction.Commit();

                // CellDataArray is a new array, but its elements are the same objects the record
                // holds, so the null assignment changes the returned record.
                foreach (IntertierResHistRecords.IntertierResHistRecord r in Record.CellDataArray)
                {
                    if (r.IntertierResistance == NotANumber)
                    {
                        r.IntertierResistance = null;
                    }
                }

                return Record;
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Same contract as the cell resistance overload: it rejects an Unspecified Kind, queries
        /// by UTC and returns the number of rows added. IntertierRecord.Time is left at its default
        /// value.
        /// </summary>
        private int GetStringIntertierResHistoryRecord(int BatteryID, int StringID, DateTime RecordTime, ref OleDbTransaction Transaction, out IntertierResHistRecords IntertierRecord)
        {

            if (RecordTime.Kind == DateTimeKind.Unspecified)
            {
                throw new Exception("GetStringIntertierResHistoryRecord: param 'RecordTime' must not have kind = Unspecified");
            }

            if (RecordTime.Kind == DateTimeKind.Local)
            {
                RecordTime = RecordTime.ToUniversalTime();
            }

            string query = "SELECT IntertierResistance, ITIndex, RecordTime " +
                           "FROM StringHistoryIntertierRes " +
                           "WHERE (BatteryID = @BatteryID) AND (StringID = @StringID) AND (RecordTime = @RecordTime) " +
                           "ORDER BY ITIndex ASC, RecordTime DESC";

            OleDbDataReader reader = null;
            // Time is not set here; GetAllGetStringHistoryRecords assigns it after the call.
            IntertierRecord = new IntertierResHistRecords();

            int recordsReceived = 0;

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
                    DateTime recordTime = reader.GetDateTime(2);

                    if (recordTime.Year <= 1971)
                        continue;

                    int res = reader.GetInt32(0);
                    int itIndex = reader.GetInt32(1);
                    IntertierRecord.CellData.Add(new IntertierResHistRecords.IntertierResHistRecord(res, itIndex));
                    recordsReceived++;
                }
            }
            if (reader != null)
                reader.Close();

            return recordsReceived;
        }

        /// <summary>
        /// Lists the distinct record times stored for one cell index, newest first, as local times,
        /// skipping years up to 1971. Errors are logged and swallowed. The list then holds the
        /// times read before the failure, and the returned count always equals the list length.
        /// </summary>
        public int SelectResistanceHistoryCellDataTimes(int CellNumber, uint BatteryID, uint StringID, out List<DateTime> RecordDates)
        {
            string query = "SELECT DISTINCT RecordTime FROM StringHistoryCellRes WHERE (BatteryID = @BatteryID)  AND (StringID = @StringID) AND (CellIndex = @CellIndex) ORDER BY RecordTime DESC";

            OleDbConnection connection = null;
            OleDbDataReader reader = null;

            RecordDates = new List<DateTime>();
            DateTime temp;
            int recordsReceived = 0;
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

                        if (temp.Year > 1971)
                        {
                            DateTime.SpecifyKind(temp, DateTimeKind.Utc);

                            // ToLocalTime treats a value whose Kind is Unspecified or Utc as UTC,
                            // so the stored time is shifted to local time here.
                            temp = temp.ToLocalTime();
                            RecordDates.Add(temp);
                            recordsReceived++;
                        }

                        Console.WriteLine(temp.ToShortDateString() + " " + temp.ToLongTimeString());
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
        /// Cell resistances of one string at one time. CellData follows query order, and
        /// CellDataArray returns a new copy on every access.
        /// </summary>
        public class CellResHistRecords
        {
            public DateTime Time;
            public List<CellResHistRecord> CellData = new List<CellResHistRecord>();

            public CellResHistRecords()
            {

            }

            public CellResHistRecord[] CellDataArray
            {
                get { return CellData.ToArray(); }
            }

            /// <summary>
            /// Resistances are nullable so the public reader can replace sentinel values with null;
            /// the constructor itself always stores non-null values.
            /// </summary>
            public class CellResHistRecord
            {
                public Nullable<int> InternalResistance;
                public Nullable<int> InterCellResistance;
                public int CellIndex;

                public CellResHistRecord(int IR, int ICR, int Index)
                {
                    InternalResistance = IR;
                    InterCellResistance = ICR;
                    CellIndex = Index;
                }
            }
        }
        /// <summary>
        /// Intertier resistances of one string at one time, ordered by ITIndex as read. Only
        /// GetAllGetStringHistoryRecords sets Time.
        /// </summary>
        public class IntertierResHistRecords
        {
            public DateTime Time;
            public List<IntertierResHistRecord> CellData = new List<IntertierResHistRecord>();

            public IntertierResHistRecords()
            {

            }

            public IntertierResHistRecord[] CellDataArray
            {
                get { return CellData.ToArray(); }
            }

            /// <summary>
            /// IntertierResistance is nullable so sentinel values can be cleared; the constructor
            /// always stores a value.
            /// </summary>
            public class IntertierResHistRecord
            {
                public Nullable<int> IntertierResistance;
                public int ITIndex;

                public IntertierResHistRecord(int ITR, int Index)
                {
                    IntertierResistance = ITR;
                    ITIndex = Index;
                }
            }
        }
    }
}
