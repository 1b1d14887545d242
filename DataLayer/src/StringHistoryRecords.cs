/*
 * Static helpers write, read, count and delete rows of the StringHistoryRecords table, and delete
 * rows through the adpStringHistoryCellData adapter, all via the shared CDB.Instance and its
 * adapters. Every method except GetStringHistoryRecordCount holds the static _lock while it opens
 * the database, runs one OLE DB command and closes it again, so those calls run one at a time.
 * Writes set values on the adapter's shared insert command. Reads build a parameterized query and
 * copy the matching row into the nested StringHistoryRecord. Every failure is printed to debug
 * output; the write, count and string deletes then rethrow, while the read and the cell deletes
 * return defaults.
 */
using System;

namespace DataLayer
{
    /// <summary>
    /// This class is used to store the information about string history records
    /// </summary>
    public static class StringHistoryRecords
    {
        /// <summary>
        /// Guards the shared adapter commands and the CDB open/close sequence, so two callers never
        /// set parameters or open and close the connection at the same time.
        /// </summary>
        private static object _lock = new Object();

        /// <summary>
        /// This method should write the selected data to the appropriate table in the database.
        /// </summary>
        /// <returns>false when error</returns>
        public static bool WriteStringHistoryRecords(int BatteryID, int StringID, DateTime RecordTime, float OverallVoltage, float StringCurrent, float FloatCurrent, float RippleCurrent, float AmbientTemperature1, float AmbientTemperature2, bool bOpen)
        {
            bool success = true;
            try
            {
                System.Threading.Monitor.Enter(_lock);

                // When bOpen is false the method neither opens nor closes, so the caller must
                // already have opened CDB.Instance and must close it afterwards.
                if (bOpen == true)
                    CDB.Instance.Open();

                // insert command
                JetOleDb.OleDbCommand cmdInsert = CDB.Instance.Adapters.adpStringHistoryRecords.InsertCommand;
                // The adapter's single InsertCommand is reused, and its parameter values are
                // overwritten on each call; holding _lock keeps two threads from mixing values of
                // different rows.
                cmdInsert.Parameters["@BatteryID"].Value = BatteryID;
                cmdInsert.Parameters["@StringID"].Value = StringID;
                cmdInsert.Parameters["@RecordTime"].Value = RecordTime;
                cmdInsert.Parameters["@OverallVoltage"].Value = OverallVoltage;
                cmdInsert.Parameters["@StringCurrent"].Value = StringCurrent;
                cmdInsert.Parameters["@FloatCurrent"].Value = FloatCurrent;
                cmdInsert.Parameters["@RippleCurrent"].Value = RippleCurrent;
                cmdInsert.Parameters["@AmbientTemperature1"].Value = AmbientTemperature1;
                cmdInsert.Parameters["@AmbientTemperature2"].Value = AmbientTemperature2;
                int nNonQueryRetVal = cmdInsert.ExecuteNonQuery();

                // If the insert throws, this close is skipped; the finally block only releases the
                // lock.
                if (bOpen == true)
                    CDB.Instance.Close();
            }
            catch (Exception e)
            {
                success = false;
                System.Diagnostics.Debug.WriteLine("WriteStringHistoryRecords:: " + e.ToString());
                // The exception is rethrown after logging, so the return below is reached only
                // after a successful insert.
                throw;
            }

            finally
            {
                System.Threading.Monitor.Exit(_lock);
            }

            return success;
        }//WriteStringHistoryRecords

        public static StringHistoryRecord ReadStringHistoryRecord(int BatteryID, int StringID, DateTime RecordTime)
        {
            // Every field starts at 0; if no row matches, the caller gets these zeros, not NaN.
            StringHistoryRecord record = new StringHistoryRecord();
            string Outputvalue = string.Empty;
            bool success = true;
            try
            {
                System.Threading.Monitor.Enter(_lock);
                // If several rows match, the loop below overwrites the record for each one, so the
                // values of the last row read are returned.
                string sQuery = "SELECT OverallVoltage, StringCurrent, FloatCurrent, RippleCurrent, AmbientTemperature1, AmbientTemperature2 FROM StringHistoryRecords " +
                                     " WHERE (BatteryID = @BatteryID) AND (StringID = @StringID) AND (RecordTime = @RecordTime) " +
                                     " ORDER BY RecordTime DESC";

                CDB.Instance.Open();
                JetOleDb.OleDbCommand cmd = CDB.Instance.CreateCommand();
                cmd.CommandText = sQuery;
                cmd.CommandType = System.Data.CommandType.Text;
                cmd.Parameters.Add(new JetOleDb.OleDbParameter("BatteryID", BatteryID));
                cmd.Parameters.Add(new JetOleDb.OleDbParameter("StringID", StringID));
                // ToUniversalTime leaves a Utc value unchanged but shifts a Local or Unspecified
                // value by the local offset before the exact-time match.
                cmd.Parameters.Add(new JetOleDb.OleDbParameter("RecordTime", RecordTime.ToUniversalTime()));
                JetOleDb.OleDbDataReader dr = cmd.ExecuteReader();

                if (dr.HasRows)
                {
                    while (dr.Read())
                    {
                        // GetDouble requires the column to hold a double; the cast to float drops
                        // precision. A stored 0 is turned into NaN, so a StringCurrent of 0.0
                        // comes back as NaN.
                        record.OverallVoltage = (float)dr.GetDouble(0);
                        if (0 == record.OverallVoltage)
                            record.OverallVoltage = float.NaN;

                        record.StringCurrent = (float)dr.GetDouble(1);
                        if (0 == record.StringCurrent)
                            record.StringCurrent = float.NaN;

                        record.FloatCurrent = (float)dr.GetDouble(2);
                        if (0 == record.FloatCurrent)
                            record.FloatCurrent = float.NaN;

                        record.RippleCurrent = (float)dr.GetDouble(3);
                        if (0 == record.RippleCurrent)
                            record.RippleCurrent = float.NaN;

                        // Unlike voltage and currents, the temperatures keep a stored 0 as 0.
                        record.AmbientTemperature1 = (float)dr.GetDouble(4);
                        record.AmbientTemperature2 = (float)dr.GetDouble(5);
                    }
                }
                dr.Close();
                CDB.Instance.Close();
            }
            catch (Exception e)
            {
                // The exception is not rethrown: the caller gets whatever fields were filled
                // before the failure, and the lock is still released in finally.
                success = false;
                System.Diagnostics.Debug.WriteLine("ReadStringHistoryRecords:: " + e.ToString());
            }
            finally
            {
                System.Threading.Monitor.Exit(_lock);
            }
            return record;
        }//ReadStringHistoryRecords

        /// <summary>
        /// Counts the rows for one battery and string; it opens and closes CDB.Instance without
        /// taking _lock.
        /// </summary>
        public static int GetStringHistoryRecordCount(int BatteryID, int StringID)
        {
            string Outputvalue = string.Empty;
            int nRecordCount = 0;
            try
            {
                CDB.Instance.Open();
                // Direct SQL does not work. Don't know why. Use SQL command 
                JetOleDb.OleDbCommand cmd;

                // The command is bound to the connection of the adapter's SelectCommand rather
                // than built with CDB.Instance.CreateCommand.
                JetOleDb.OleDbConnection objConectionObject = CDB.Instance.Adapters.adpStringHistoryRecords.SelectCommand.Connection;

                // Both IDs are ints, so the formatted text holds only digits and an optional minus
                // sign; for BatteryID 2 and StringID 5 it ends "(BatteryID = 2) and (StringID =
                // 5)".
                string sSelectCmd = string.Format(@"Select Count(*) From StringHistoryRecords where (BatteryID = {0}) and (StringID = {1})", BatteryID, StringID);

                cmd = new JetOleDb.OleDbCommand(sSelectCmd, objConectionObject);
                JetOleDb.OleDbDataReader dr = cmd.ExecuteReader();

                // Count(*) yields one row; GetInt32 needs the provider to return the count as a
                // 32-bit integer.
                if (dr.Read())
                {
                    nRecordCount = dr.GetInt32(0);
                }
                dr.Close();
                CDB.Instance.Close();
            }
            catch (Exception e)
            {
                // Because of the throw below, this -1 is not returned; callers receive the
                // exception instead.
                nRecordCount = -1;
                System.Diagnostics.Debug.WriteLine("GetStringHistoryRecordCount:: " + e.ToString());
                throw;
            }
            return nRecordCount;
        }//GetStringHistoryRecordCount

        /// <summary>
        /// to delete the string history data from the database
        /// </summary>
        /// <returns></returns>
        public static int DeleteStringHistoryRecords(uint StringID)
        {
            // The lock is taken before the try, so the finally block only runs once it is held.
            System.Threading.Monitor.Enter(_lock);
            int result = 0;
            try
            {
                CDB.Instance.Open();
                // Cloning keeps the appended filter off the adapter's shared DeleteCommand, which
                // DeleteAllStringHistoryRecords runs unfiltered. For StringID 3 the clone's text
                // gets " where StringID = 3".
                JetOleDb.OleDbCommand cmdDelete = CDB.Instance.Adapters.adpStringHistoryRecords.DeleteCommand.Clone();
                cmdDelete.CommandText += " where StringID = " + StringID.ToString();
                // The result is the number of rows the provider reports as deleted.
                result = cmdDelete.ExecuteNonQuery();
                CDB.Instance.Close();
            }
            catch (Exception e)
            {
                System.Diagnostics.Debug.WriteLine("DeleteStringHistoryRecords: Exception: " + e.ToString());
                throw;
            }
            finally
            {
                System.Threading.Monitor.Exit(_lock);
            }

            return result;
        }//DeleteStringHistoryRecords

        /// <summary>
        /// to delete all the string history data from the database
        /// </summary>
        /// <returns></returns>
        public static int DeleteAllStringHistoryRecords()
        {
            System.Threading.Monitor.Enter(_lock);
            int result = 0;
            try
            {
                CDB.Instance.Open();
                // The adapter's DeleteCommand runs unchanged, with no StringID filter.
                JetOleDb.OleDbCommand cmdDelete = CDB.Instance.Adapters.adpStringHistoryRecords.DeleteCommand;
                result = cmdDelete.ExecuteNonQuery();
                CDB.Instance.Close();
            }
            catch (Exception e)
            {
                System.Diagnostics.Debug.WriteLine("DeleteAllStringHistoryRecords:: " + e.ToString());
                throw;
            }
            finally
            {
                System.Threading.Monitor.Exit(_lock);
            }
            return result;
        }//DeleteAllStringHistoryRecords

        /// <summary>
        /// to delete the string cell history data from the database
        /// </summary>
        /// <returns></returns>
        public static int DeleteStringCellHistoryRecords(uint StringID)
        {
            int result = 0;
            try
            {
                System.Threading.Monitor.Enter(_lock);
                CDB.Instance.Open();
                // Same clone-and-filter pattern as DeleteStringHistoryRecords, applied to the
                // adpStringHistoryCellData adapter's DeleteCommand.
                JetOleDb.OleDbCommand cmdDelete = CDB.Instance.Adapters.adpStringHistoryCellData.DeleteCommand.Clone();
                cmdDelete.CommandText += " where StringID = " + StringID.ToString();
                result = cmdDelete.ExecuteNonQuery();
                CDB.Instance.Close();
            }
            catch (Exception e)
            {
                // The exception is swallowed, so a failure returns 0, which the caller cannot tell
                // apart from zero rows deleted.
                System.Diagnostics.Debug.WriteLine("DeleteStringCellHistoryRecords: " + e.ToString());
            }
            finally
            {
                System.Threading.Monitor.Exit(_lock);
            }
            return result;
        }//DeleteStringCellHistoryRecords

        /// <summary>
        /// to delete all the string cell history data from the database
        /// </summary>
        /// <returns></returns>
        public static int DeleteAllStringCellHistoryRecords()
        {
            int result = 0;
            try
            {
                System.Threading.Monitor.Enter(_lock);
                CDB.Instance.Open();
                // Runs the cell-data adapter's DeleteCommand as-is, with no filter added.
                JetOleDb.OleDbCommand cmdDelete = CDB.Instance.Adapters.adpStringHistoryCellData.DeleteCommand;
                result = cmdDelete.ExecuteNonQuery();
                CDB.Instance.Close();
            }
            catch (Exception e)
            {
                // As in DeleteStringCellHistoryRecords, errors are only logged and 0 is returned.
                System.Diagnostics.Debug.WriteLine("DeleteAllStringCellHistoryRecords:: " + e.ToString());
            }
            finally
            {
                System.Threading.Monitor.Exit(_lock);
            }
            return result;
        }//DeleteAllStringCellHistoryRecords

        /// <summary>
        /// Holds the six measured values of one row. ReadStringHistoryRecord fills it and sets NaN
        /// where voltage or a current is stored as 0.
        /// </summary>
        public class StringHistoryRecord
        {
            public float OverallVoltage;
            public float StringCurrent;
            public float FloatCurrent;
            public float RippleCurrent;
            public float AmbientTemperature1;
            public float AmbientTemperature2;
        }
    }//class StringHistoryRecords
}//namespace DataLayer
