/*
 * Reads and writes cell resistance history in the StringHistoryCellRes table, through the data
 * adapters held by the CDB singleton and their shared connection. Writes and deletes are
 * serialized on one static lock and share the adapters' command objects; reads take no lock. Most
 * methods open CDB, run a command or fill a dataset, then close CDB; WriteCellResistances leaves
 * opening and closing to the caller through bOpen. Errors are logged to debug output and rethrown,
 * so the bool or count return values only describe runs that succeed.
 */
using System;
using System.Collections.Generic;
using JetOleDb;
using System.Diagnostics;

namespace DataLayer
{
    public static class StringHistoryCellResistanceData
    {
        /// <summary>
        /// Shared by WriteCellResistances and both delete methods so they do not use the shared
        /// adapter commands at the same time.
        /// </summary>
        static object _lock = new object();

        /// <summary>
        /// Writes one Cell Resistance Record to the DB
        /// </summary>
        /// <param name="BatteryID"></param>
        /// <param name="StringID"></param>
        /// <param name="RecordTime"></param>
        /// <param name="CellIndex"></param>
        /// <param name="InternalResistance"></param>
        /// <param name="IntercellResistance"></param>
        /// <param name="bOpen"></param>
        /// <returns></returns>
        public static bool WriteCellResistances(int BatteryID, int StringID, DateTime RecordTime, int CellIndex, int InternalResistance, int IntercellResistance, bool bOpen)
        {
            bool bRetVal = true;
            try
            {
                //CellResistance >>>
                System.Threading.Monitor.Enter(_lock);
                int RowsAffected = 0;
                // Callers writing many rows can open CDB once, pass false for each row, and close
                // it themselves.
                if (bOpen) CDB.Instance.Open();

                OleDbCommand insertCommand = CDB.Instance.Adapters.adpStringHistoryCellRes.InsertCommand;
                // The adapter's InsertCommand is shared, so its parameters are added on the first
                // call only; later calls only replace the values.
                if (insertCommand.Parameters.Count == 0)
                {
                    insertCommand.Parameters.AddRange
                    (new OleDbParameter[]{  new OleDbParameter("@BatteryID", OleDbType.VarWChar, 4, "BatteryID"),
		                                    new OleDbParameter("@StringID", OleDbType.VarWChar, 4, "StringID"),
                                            new OleDbParameter("@RecordTime", OleDbType.Date, 8, "RecordTime"),
		                                    new OleDbParameter("@CellIndex", OleDbType.VarWChar, 4, "CellIndex"),
		                                    new OleDbParameter("@InternalResistance", OleDbType.Integer, 4, "InternalResistance"),
		                                    new OleDbParameter("@IntercellResistance", OleDbType.Integer, 4, "IntercellResistance")});
                }
                insertCommand.Parameters["@BatteryID"].Value = BatteryID;
                insertCommand.Parameters["@StringID"].Value = StringID;
                insertCommand.Parameters["@RecordTime"].Value = RecordTime;
                insertCommand.Parameters["@CellIndex"].Value = CellIndex;
                insertCommand.Parameters["@InternalResistance"].Value = InternalResistance;
                insertCommand.Parameters["@IntercellResistance"].Value = IntercellResistance;

                // The count of affected rows is not returned; the method returns true when the
                // insert does not throw.
                RowsAffected = insertCommand.ExecuteNonQuery();
                if (bOpen) CDB.Instance.Close();
                //CellResistance <<<
            }
            catch (Exception ex)
            {
                bRetVal = false;
                System.Diagnostics.Debug.WriteLine(ex.ToString());
                throw;
            }
            finally
            {
                // Signal next thread
                System.Threading.Monitor.Exit(_lock);
            }
            return bRetVal;
        }

        // Reads all data for ONE CELL of STRING at most recent time
        public static bool ReadCellResistances(int BatteryID, int StringID, int CellIndex, out DataLayer.Entities.dsStringHistoryCellRes ds)
        {
            String e = String.Empty;
            bool bRetVal = true;
            try
            {
                CDB.Instance.Open();
                // Uses the adapter's own select command, which must already define parameters
                // named @BatteryID, @StringID and @CellIndex; each call overwrites their values.
                OleDbCommand selectCommand = CDB.Instance.Adapters.adpStringHistoryCellRes.SelectCommand;
                selectCommand.Parameters["@BatteryID"].Value = BatteryID;
                selectCommand.Parameters["@StringID"].Value = StringID;
                selectCommand.Parameters["@CellIndex"].Value = CellIndex;

                ds = new DataLayer.Entities.dsStringHistoryCellRes();
                // The rows go into a new dataset returned through ds.
                CDB.Instance.Adapters.adpStringHistoryCellRes.Fill(ds);
                CDB.Instance.Close();
            }

            catch (Exception ex)
            {
                bRetVal = false;
                System.Diagnostics.Debug.WriteLine(ex.ToString());
                throw;
            }
            return bRetVal;
        }
        // Reads internal resistances for all cells of a battery record at most recent  time
        public static bool ReadCellResistances(int BatteryID, int StringID, int CellCount, out List<double> Values)
        {
            String e = String.Empty;
            bool bRetVal = true;

            try
            {
                Values = new List<double>();
                CDB.Instance.Open();

                // Runs an ad hoc query on the connection belonging to the adapter's select
                // command, which CDB.Open has just opened.
                var conn = CDB.Instance.Adapters.adpStringHistoryCellRes.SelectCommand.Connection;
                // IDs are ints formatted into the SQL; only the newest RecordTime is read, in CellIndex order.
                String strQuery = string.Format("Select InternalResistance from StringHistoryCellRes WHERE (BatteryID = {0}) and (StringID = {1}) and (RecordTime = (Select MAX(RecordTime) from StringHistoryCellRes WHERE (BatteryID = {0}) and (StringID = {1}))) ORDER BY RecordTime DESC, CellIndex ASC", BatteryID, StringID);
                OleDbCommand selectCommand = new OleDbCommand(strQuery, conn);

                OleDbDataReader reader = selectCommand.ExecuteReader();
                if (reader.HasRows)
                {
                    int i = 0;
                    // With CellCount 24 and 30 rows at the newest RecordTime, only the values for
                    // the first 24 cell indexes are returned.
                    while (reader.Read())
                    {
                        int nValue = (int)reader.GetInt32(0);
                        Values.Add((double)nValue);
                        // Stops after CellCount values, so a CellCount of 0 or below still returns
                        // the newest row. Rows come from the newest RecordTime only, ordered by
                        // CellIndex.
                        if (++i >= CellCount)
                            break;
                    }
                }
                // The reader is closed before CDB is closed; on an exception neither is reached
                // before the rethrow.
                reader.Close();
                CDB.Instance.Close();
            }

            catch (Exception ex)
            {
                bRetVal = false;
                System.Diagnostics.Debug.WriteLine(ex.ToString());
                throw;
            }
            return bRetVal;
        }
        /// <summary>
        /// Passes a null RecordTime, which selects the query across all record times.
        /// </summary>
        public static bool ReadIntercellResistance(int BatteryID, int StringID, out List<double> Values)
        {
            return ReadIntercellResistance(BatteryID, StringID, null, out Values);
        }
        // Reads the Intercell resistance values last loaded for the battery at RecordTime
        public static bool ReadIntercellResistance(int BatteryID, int StringID, DateTime? RecordTime, out List<double> Values)
        {
            String e = String.Empty;
            bool bRetVal = true;

            try
            {
                Values = new List<double>();
                CDB.Instance.Open();

                var conn = CDB.Instance.Adapters.adpStringHistoryCellRes.SelectCommand.Connection;
                OleDbCommand selectCommand;
                string strQuery;
                // With no RecordTime, every IntercellResistance row for the battery and string is
                // returned, across all record times, newest RecordTime first. Within one time the
                // order of cells is not set by the query.
                if (!RecordTime.HasValue)
                {
                    strQuery = string.Format("Select IntercellResistance from StringHistoryCellRes WHERE (BatteryID = {0}) and (StringID = {1}) ORDER BY RecordTime DESC", BatteryID, StringID);
                    selectCommand = new OleDbCommand(strQuery, conn);
                }
                else
                {
                    strQuery = "Select IntercellResistance from  StringHistoryCellRes WHERE (BatteryID = @BatteryID) and (StringID = @StringID) and (RecordTime = @RecordTime) ORDER BY CellIndex ASC";
                    selectCommand = new OleDbCommand(strQuery, conn);
                    selectCommand.CommandType = System.Data.CommandType.Text;

                    selectCommand.Parameters.Add(new OleDbParameter("BatteryID", BatteryID));
                    selectCommand.Parameters.Add(new OleDbParameter("StringID", StringID));
                    // The given time is converted to UTC before matching; with RecordTime also
                    // set, rows come back in CellIndex order.
                    selectCommand.Parameters.Add(new OleDbParameter("RecordTime", RecordTime.Value.ToUniversalTime()));
                }

                OleDbDataReader reader = selectCommand.ExecuteReader();
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        int nValue = (int)reader.GetInt32(0);
                        Values.Add((double)nValue);
                    }
                }
                reader.Close();
                CDB.Instance.Close();
            }

            catch (Exception ex)
            {
                bRetVal = false;
                System.Diagnostics.Debug.WriteLine(ex.ToString());
                throw;
            }
            return bRetVal;
        }
        /// <summary>
        /// Returns the number of distinct record times for the battery and string, newest first.
        /// With no rows, RecordDates stays null and the return is 0, not an empty list.
        /// </summary>
        public static int GetHistoryRecordDates(int BatteryID, int StringID, out List<DateTime> RecordDates)
        {
            String e = String.Empty;
            int nRecords = 0;
            RecordDates = null;

            try
            {
                CDB.Instance.Open();

                // Borrows the connection of the StringHistoryRecords adapter, though the query
                // reads StringHistoryCellRes.
                var conn = CDB.Instance.Adapters.adpStringHistoryRecords.SelectCommand.Connection;
                String strQuery = string.Format("SELECT DISTINCT RecordTime From StringHistoryCellRes where (BatteryID = {0}) and (StringID = {1}) ORDER By RecordTime DESC", BatteryID, StringID);
                OleDbCommand selectCommand = new OleDbCommand(strQuery, conn);


                OleDbDataReader reader = selectCommand.ExecuteReader();
                if (reader.HasRows)
                {
                    RecordDates = new List<DateTime>();
                    while (reader.Read())
                    {
                        DateTime dt = reader.GetDateTime(0);
                        if (dt.Kind != DateTimeKind.Utc)
                        {
                            // SpecifyKind changes only the kind, not the clock value, so 10:00
                            // with an unspecified kind becomes 10:00 UTC.
                            dt = DateTime.SpecifyKind(dt, DateTimeKind.Utc);
                        }
                        RecordDates.Add(dt);
                        nRecords++;
                    }
                }
                reader.Close();
                CDB.Instance.Close();
            }
            catch (Exception ex)
            {
                nRecords = -1;
                System.Diagnostics.Debug.WriteLine("GetHistoryRecordDates:: " + ex.ToString());
                throw;
            }
            return nRecords;
        }
        public static bool ReadCellResistances(int BatteryID, int StringID, DateTime RecordTime, out DataLayer.Entities.dsStringHistoryCellRes ds)
        {
            String e = String.Empty;
            bool bRetVal = true;
            try
            {
                CDB.Instance.Open();
                // Uses the separate adpStringHistoryCellResPairs adapter and passes RecordTime as
                // given, without the UTC conversion done in ReadIntercellResistance.
                OleDbCommand selectCommand = CDB.Instance.Adapters.adpStringHistoryCellResPairs.SelectCommand;

                selectCommand.Parameters["@BatteryID"].Value = BatteryID;
                selectCommand.Parameters["@StringID"].Value = StringID;
                selectCommand.Parameters["@RecordTime"].Value = RecordTime;

                ds = new DataLayer.Entities.dsStringHistoryCellRes();
                CDB.Instance.Adapters.adpStringHistoryCellResPairs.Fill(ds);
                CDB.Instance.Close();
            }

            catch (Exception ex)
            {
                bRetVal = false;
                System.Diagnostics.Debug.WriteLine(ex.ToString());
                throw;
            }
            return bRetVal;
        }
        public static int DeleteCellResistances(int StringID)
        {
            int RowsAffected = 0;

            try
            {
                //CellResistance >>>
                System.Threading.Monitor.Enter(_lock);

                CDB.Instance.Open();

                // The clone keeps the shared DeleteCommand unchanged, so the appended filter does
                // not build up across calls.
                OleDbCommand DaoCommand = CDB.Instance.Adapters.adpStringHistoryCellRes.DeleteCommand.Clone() as OleDbCommand;
                // StringID is an int, so it is formatted as a number straight into the SQL. Every
                // battery's rows with this StringID are matched.
                DaoCommand.CommandText += " where StringID = " + StringID;

                RowsAffected = DaoCommand.ExecuteNonQuery();
                CDB.Instance.Close();

                //CellResistance <<<
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("DeleteAllCellResistances:: " + ex.ToString());
                throw;
            }
            finally
            {
                System.Threading.Monitor.Exit(_lock);
            }
            return RowsAffected;
        }
        public static int DeleteAllCellResistances()
        {
            int RowsAffected = 0;

            try
            {
                System.Threading.Monitor.Enter(_lock);
                CDB.Instance.Open();

                // Runs the adapter's DeleteCommand text unchanged, without the StringID filter
                // that DeleteCellResistances appends.
                OleDbCommand insertCommand = CDB.Instance.Adapters.adpStringHistoryCellRes.DeleteCommand;
                RowsAffected = insertCommand.ExecuteNonQuery();
                CDB.Instance.Close();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("DeleteAllCellResistances:: " + ex.ToString());
                throw;
            }
            finally
            {
                System.Threading.Monitor.Exit(_lock);
            }
            return RowsAffected;
        }
    }
}
