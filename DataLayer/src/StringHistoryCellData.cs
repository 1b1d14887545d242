/*
 * Stores and reads per-cell voltage and temperature history for a battery string through the
 * shared CDB instance and its table adapters. Writes fill the parameters of an adapter's insert
 * command and run it. Reads either fill a typed dsStringHistoryCellData dataset from an adapter
 * select or build an ad-hoc query for the distinct record times. Failures are caught, written to
 * debug output and reported through the return value rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using JetOleDb;
using System.Diagnostics;
using DataLayer.Entities;


namespace DataLayer
{
    public static class StringHistoryCellData 
    {
        #region internal data members
        /// <summary>
        /// Serializes the writer and the bulk delete, which reuse the adapter's shared command
        /// objects; the read methods do not take it.
        /// </summary>
        private static object _lock = new object();

        #endregion


        /// <summary>
        /// Sets the six parameters on the adapter's shared insert command and runs it under the
        /// lock, so two writers cannot interleave their parameter values. Passing bOpen false
        /// leaves opening and closing the connection to the caller. Returns false if any step
        /// throws.
        /// </summary>
        public static bool WriteStringCellDataRecords(int BatteryID, int StringID, DateTime RecordTime,
            int CellIndex, Single CellVoltage, Single CellTemperature,bool bOpen)
        {
            bool bOk = true;
            try
            {
                System.Threading.Monitor.Enter(_lock);
                if (bOpen) CDB.Instance.Open();

                OleDbCommand cmd = CDB.Instance.Adapters.adpStringHistoryCellData.InsertCommand;
                cmd.Parameters["@BatteryID"].Value = BatteryID;
                cmd.Parameters["@StringID"].Value = StringID;
                cmd.Parameters["@RecordTime"].Value = RecordTime;
                cmd.Parameters["@CellIndex"].Value = CellIndex;
                cmd.Parameters["@CellVoltage"].Value = CellVoltage;
                cmd.Parameters["@CellTemperature"].Value = CellTemperature;

                cmd.ExecuteNonQuery();

                if (bOpen) CDB.Instance.Close();
            }
            catch (Exception ex)
            {
                bOk = false;
                Debug.WriteLine("WriteStringCellDataRecords:: " + ex.ToString());
            }
            finally
            {
                System.Threading.Monitor.Exit(_lock);
            }
            return bOk;
        }
        /// <summary>
        /// Returns the count of distinct record times for the string, newest first, or -1 on
        /// failure. With no rows it returns 0 and leaves RecordDates null, so callers must check
        /// before iterating.
        /// </summary>
        public static int GetHistoryRecordDates(int BatteryID, int StringID, out List<DateTime> RecordDates)
        {
            String sSQL = String.Empty;
            int nCount = 0;
            RecordDates = null;
            try
            {
                CDB.Instance.Open();

                OleDbConnection oleConnection = CDB.Instance.Adapters.adpStringHistoryCellData.SelectCommand.Connection;
                sSQL = String.Format("SELECT DISTINCT RecordTime From {0} ","StringHistoryCellData");
                // OleDb binds ? placeholders by position, so the parameters below must be added
                // BatteryID first, then StringID.
                sSQL += "where (BatteryID = ?) and (StringID = ?) ORDER By RecordTime DESC";

                OleDbCommand cmd = new OleDbCommand(sSQL, oleConnection);
                cmd.Parameters.AddWithValue("@BatteryID", BatteryID);
                cmd.Parameters.AddWithValue("@StringID", StringID);
                OleDbDataReader oleReader = cmd.ExecuteReader();
                if (oleReader.HasRows)
                {
                    RecordDates = new List<DateTime>();

                    while (oleReader.Read())
                    {
                        DateTime RecordDate = oleReader.GetDateTime(0);
                        // Relabels rather than converts: a stored 10:00 with Unspecified kind
                        // stays 10:00 but is marked Utc.
                        if (RecordDate.Kind != DateTimeKind.Utc)
                        {
                            RecordDate = DateTime.SpecifyKind(RecordDate, DateTimeKind.Utc);
                        }
                        RecordDates.Add(RecordDate);
                        ++nCount;
                    }
                }
                oleReader.Close();

                CDB.Instance.Close();
            }
            catch (Exception ex)
            {
                nCount = -1;
                Debug.WriteLine("GetHistoryRecordDates:: " + ex.ToString());
            }
            return nCount;
        }
        /// <summary>
        /// Fills ds from the realtime-pairs adapter for one string at one record time. ds stays
        /// null if a step before its creation throws.
        /// </summary>
        public static bool ReadCellRealtimeValues(int BatteryID, int StringID, DateTime RecordTime,out dsStringHistoryCellData ds)
        {
            ds = null;
            bool bOk = true;
            try
            {
                CDB.Instance.Open();

                OleDbCommand cmd = CDB.Instance.Adapters.adpStringHistoryCell_RtPairs.SelectCommand;
                cmd.Parameters["@BatteryID"].Value = BatteryID;
                cmd.Parameters["@StringID"].Value = StringID;
                cmd.Parameters["@RecordTime"].Value = RecordTime;

                ds = new dsStringHistoryCellData();
                CDB.Instance.Adapters.adpStringHistoryCell_RtPairs.Fill(ds);
               
                CDB.Instance.Close();
            }
            catch (Exception ex)
            {
                bOk = false;
                Debug.WriteLine(ex.ToString());
            }
            return bOk;
        }
        public static bool ReadStringCellHistoryRecords(int BatteryID, int StringID, int CellIndex, out dsStringHistoryCellData ds)
        {
            ds = null;
            bool bOk = true;
            try
            {
                CDB.Instance.Open();

                // Sets the battery, string and cell index parameters on the history adapter's
                // shared select command before filling a new dataset.
                OleDbCommand cmd = CDB.Instance.Adapters.adpStringHistoryCellData.SelectCommand;
                cmd.Parameters["@BatteryID"].Value = BatteryID;
                cmd.Parameters["@StringID"].Value = StringID;
                cmd.Parameters["@CellIndex"].Value = CellIndex;

                ds = new dsStringHistoryCellData();
                CDB.Instance.Adapters.adpStringHistoryCellData.Fill(ds);

                CDB.Instance.Close();
            }
            catch (Exception ex)
            {
                bOk = false;
                Debug.WriteLine("ReadStringCellHistoryRecords:: " + ex.ToString());
            }

            return bOk;
        }

        /// <summary>
        /// Runs the adapter's delete command under the lock and returns its affected-row count. A
        /// failure also returns 0, so the result cannot tell an error from an empty table.
        /// </summary>
        public static int DeleteAllStringCellHistoryRecords()
        {
            int nResult = 0;
            try
            {
                System.Threading.Monitor.Enter(_lock);
                CDB.Instance.Open();
                OleDbCommand cm = CDB.Instance.Adapters.adpStringHistoryCellData.DeleteCommand;
                nResult = cm.ExecuteNonQuery();
                CDB.Instance.Close();
            }
            catch (Exception ex)
            {
                Debug.WriteLine("DeleteAllStringCellHistoryRecords:: " + ex.ToString());

            }
            finally
            {
                System.Threading.Monitor.Exit(_lock);
            }
            return nResult;
        }
    }
}
