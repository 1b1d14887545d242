/*
 * Bulk maintenance for the Jet/OLE DB database reached through the CDB singleton: it empties whole
 * tables, deletes discharge data for one string, and answers with a cached check whether cell
 * history exists for a battery/string pair. ClearAllDataTables first runs
 * ClearDataTablesUserConnect and then clears the settings and startup tables, so it empties both
 * sets. Both table-clearing methods open the shared CDB connection, pass it to ClearDataTable once
 * per table, and close it in finally. The two history checks keep static dictionaries that hold a
 * key until the process ends, and query through GetNumberOfRowsInTable on a separate connection
 * built from the CDB connection string.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Data;
using JetOleDb;
using BLayer;

namespace DataLayer
{
    /// <summary>
    /// DataTableMethods 
    ///     This class is a container to hold all functions that need to make a series of changes to all the Data tables,
    ///     instead of the usual single record.
    ///     It's because we are eventually going to have a dozen or so tables, many of them completely independant, that
    ///     we need a global "users connect" table,  initialization table and clearing tables.
    /// </summary>
    public class DataTableMethods
    {

        /// <summary>
        /// ClearAllDataTables
        ///     Clear all the data tables to start with a fresh plate.
        /// </summary>
        public static void ClearAllDataTables()
        {
            // Runs first and opens and closes CDB itself, so CDB is reopened on the next lines for
            // the second set of tables.
            ClearDataTablesUserConnect();

            CDB cdb = CDB.Instance;
            cdb.Open();

            OleDbConnection Connection = cdb.Connection();
            try {
                // ClearDataTable catches its own exceptions and returns false, so one failing
                // table is logged and the rest are still cleared; the outer catch only sees errors
                // from opening or getting the connection.
                ClearDataTable("Settings_AlarmFilters", Connection);
                ClearDataTable("Startup_BAMValidation", Connection);
                ClearDataTable("Startup_BAMValidationCellDetail", Connection);
                ClearDataTable("Startup_CheckOffList", Connection);
                ClearDataTable("Startup_EquipmentOwner", Connection);
                ClearDataTable("Startup_SAMValidation", Connection);
                ClearDataTable("Startup_StringValidation", Connection);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("ClearAllDataTables: EXCEPTION: " + ex.Message);
            }
            finally
            {
                CDB.Instance.Close();
            }

        }
 
        /// <summary>
        /// ClearDataTablesUserConnect
        ///     Clear all the data tables EXCEPT initialization/settings/utility tables related
        ///     to connecting and init
        /// </summary>
        public static void ClearDataTablesUserConnect()
        {

            CDB cdb = CDB.Instance;
            cdb.Open();

            OleDbConnection Connection = cdb.Connection();
            try {
                ClearDataTable("BAM", Connection);
                ClearDataTable("Cell_Violations", Connection);

                ClearDataTable("Reports_BatteryInfo", Connection);
                ClearDataTable("Reports_CellThresholds", Connection);
                ClearDataTable("Reports_CustomerInfo", Connection);
                ClearDataTable("Reports_CVStringDetailDates", Connection);
                ClearDataTable("Reports_DischargeDetail", Connection);
                ClearDataTable("Reports_DischargeDetailsummary", Connection);
                ClearDataTable("Reports_DischargeInterval", Connection);
                ClearDataTable("Reports_DischargeSummary", Connection);
                ClearDataTable("Reports_GraphLayout", Connection);
                ClearDataTable("Reports_LocationInfo", Connection);
                ClearDataTable("Reports_ParameterStatus", Connection);
                ClearDataTable("Reports_StringInfo", Connection);

                ClearDataTable("SAM", Connection);

                ClearDataTable("StringDischargeHistory", Connection);
                ClearDataTable("StringDischargeSummary", Connection);
                ClearDataTable("StringEventHistory", Connection);

                ClearDataTable("StringHistoryCellData", Connection);
                ClearDataTable("StringHistoryCellRes", Connection);
                ClearDataTable("StringHistoryIntertierRes", Connection);
                ClearDataTable("StringHistoryRecords", Connection);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("ClearDataTablesUserConnect: EXCEPTION: " + ex.Message);
            }
            finally
            {
                CDB.Instance.Close();
            }
        }

        /// <summary>
        /// ClearDataTable
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="Connection"></param>
        /// <returns></returns>
        private static bool ClearDataTable(String TableName, OleDbConnection Connection)
        {
            // Deletes every row of TableName in its own committed transaction, so tables cleared
            // before a failure stay cleared. TableName is concatenated into the SQL, so it must be
            // a literal table name like the ones the callers pass. Returns true only after the
            // commit.
            bool bRetVal = false;
            
            try
            {
                // The connection passed in should already be open; if it is not, it is opened, the
                // thread waits five seconds, and the state is checked again before giving up with
                // false.
                if (Connection.State != ConnectionState.Open)
                {
                    Connection.Open();
                    System.Threading.Thread.Sleep(5000);
                    if (Connection.State != ConnectionState.Open)
                    {
                        System.Diagnostics.Debug.WriteLine("ClearDataTable: ERROR: Cannot Open Connection: Connection.State=" + Connection.State.ToString());
                        return false;
                    }
                }
                OleDbTransaction trans = Connection.BeginTransaction();
                // Jet's DELETE * form; the row count it reports is only written to the debug
                // output.
                OleDbCommand Cmd = new OleDbCommand("DELETE * FROM " + TableName, Connection, trans);
                int nDeleted = Cmd.ExecuteNonQuery();
                trans.Commit();
                System.Diagnostics.Debug.WriteLine("ClearDataTable: table:" + TableName + " rows deleted:" + nDeleted);
                bRetVal = true;
            }
            catch (Exception ex)
            {
                bRetVal = false;
                System.Diagnostics.Debug.WriteLine("ClearDataTable: EXCEPTION: " + ex.Message);
            }
           
            return bRetVal;
        }

        private static Dictionary<string, bool> CellHistoryTableHasRecordsDict = null;
        private static Dictionary<string, bool> CellResistanceHistoryTableHasRecordsDict = null;
        public static bool HasCellHistoryBeenDownloaded(string BatteryID, string StringID)
        {
            // Created lazily on first call and never cleared.
            if (null == CellHistoryTableHasRecordsDict)
                CellHistoryTableHasRecordsDict = new Dictionary<string, bool>();

            // Null or empty IDs return false before any query, so UInt32.Parse in
            // GetNumberOfRowsInTable never sees an empty string.
            if ((null == BatteryID) || (null == StringID) || (string.Empty == BatteryID) || (string.Empty == StringID))
                return false;

            bool bRetVal;
            // Key joins the two IDs with a colon, e.g. BatteryID "3" and StringID "1" give "3:1".
            string HashKey = BatteryID + ":" + StringID;

            bool bGotValue = CellHistoryTableHasRecordsDict.TryGetValue(HashKey, out bRetVal);
            // Only a cached true is trusted. A missing key or a cached false queries the table
            // again, so a pair that had no rows is rechecked on each call until rows appear, after
            // which true is kept.
            if ((bGotValue == false) || (bRetVal == false))
                bRetVal = (GetNumberOfRowsInTable("StringHistoryRecords", BatteryID, StringID) == 0) ? false : true;
            else
                return bRetVal;

                // Stores the result of the query, including false.
                CellHistoryTableHasRecordsDict[HashKey] = bRetVal;
            return bRetVal;
        }

        /// <summary>
        /// Same caching rules as HasCellHistoryBeenDownloaded, but counts rows in
        /// StringHistoryCellRes and uses its own dictionary.
        /// </summary>
        public static bool HasCellResistanceHistoryBeenDownloaded(string BatteryID, string StringID)
        {
            if (null == CellResistanceHistoryTableHasRecordsDict)
                CellResistanceHistoryTableHasRecordsDict = new Dictionary<string, bool>();

            if ((null == BatteryID) || (null == StringID) || (string.Empty == BatteryID) || (string.Empty == StringID))
                return false;

            bool bRetVal;
            string HashKey = BatteryID + ":" + StringID;

            bool bGotValue = CellResistanceHistoryTableHasRecordsDict.TryGetValue(HashKey, out bRetVal);
            if ((bGotValue == false) || (bRetVal == false))
                bRetVal = GetNumberOfRowsInTable("StringHistoryCellRes", BatteryID, StringID) == 0 ? false : true;
            else
                return bRetVal;

            CellResistanceHistoryTableHasRecordsDict[HashKey] = bRetVal;
            return bRetVal;
        }

        /// <summary>
        /// Both IDs are parsed as unsigned integers, so non-numeric or negative text throws before
        /// the query; errors in the query are logged and rethrown to the caller.
        /// </summary>
        private static int GetNumberOfRowsInTable(String tablename, string batteryIDString, string stringIDString)
        {
            int RecordCount = 0;
            uint BatteryID = UInt32.Parse(batteryIDString);
            uint StringID = UInt32.Parse(stringIDString);
            
            CDB cdb = CDB.Instance;
            // Uses its own connection from the connection string rather than the shared CDB
            // connection, and closes it in finally whether or not the read succeeds.
            OleDbConnection connection = new OleDbConnection(cdb.ConnectionString);
            // The table name is concatenated; the two ID values go through positional ?
            // parameters, bound in the order they are added below.
            String SQLselect =  "SELECT COUNT(*) FROM " + tablename + " WHERE BatteryID = ? AND StringID = ?";
            OleDbCommand cmd = new OleDbCommand(SQLselect, connection);

            OleDbParameter batteryIDParam = new OleDbParameter();
            OleDbParameter stringIDParam = new OleDbParameter();

            cmd.Parameters.Add(batteryIDParam);
            cmd.Parameters.Add(stringIDParam);

            batteryIDParam.Value = BatteryID;
            stringIDParam.Value = StringID;


            try
            {
                connection.Open();
                OleDbDataReader oleDbDataReader = cmd.ExecuteReader();
                if (oleDbDataReader.HasRows)
                {
                    while (oleDbDataReader.Read())
                    {
                        // COUNT(*) yields a single row, so this keeps that one value; it stays 0
                        // if no row is read.
                        RecordCount = oleDbDataReader.GetInt32(0);
                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.Message);
                throw ex;
            }
            finally
            {
                connection.Close();
            }
            return RecordCount;
        }

        /// <summary>
        /// Returns false without touching the database when both flags are false. Otherwise returns
        /// true unless the summary delete throws.
        /// </summary>
        public static bool ClearDischargeData(String LinkerSerialNumber, UInt16 BatteryID, UInt16 StringID, bool ClearSummary, bool ClearHistory)
        {

            if (!ClearSummary && !ClearHistory)
                return false;

            bool bRetVal = true;

            CDB cdb = CDB.Instance;
            cdb.Open();
            OleDbConnection Connection = cdb.Connection();

            // Same five-second wait after opening as in ClearDataTable.
            if (Connection.State != ConnectionState.Open)
            {
                Connection.Open();
                System.Threading.Thread.Sleep(5000);
            }

            // OLE DB binds parameters by position, so the three parameters must be added in the
            // order LinkerSerialNumber, BatteryID, StringID to match this SQL.
            String SQLCmd_DeletePartA = "DELETE from StringDischargeSummary where LinkerSerialNumber = @LinkerSerialNumber AND BatteryID = @BatteryID AND StringID = @StringID";

            OleDbTransaction trans = Connection.BeginTransaction();
            OleDbCommand cmd = new OleDbCommand(SQLCmd_DeletePartA, Connection, trans);

            cmd.Parameters.Add(new OleDbParameter("LinkerSerialNumber", LinkerSerialNumber));
            cmd.Parameters.Add(new OleDbParameter("BatteryID", BatteryID));
            cmd.Parameters.Add(new OleDbParameter("StringID", StringID));

            try
            {
                if (ClearSummary)
                {
                    int i = cmd.ExecuteNonQuery();
                    System.Diagnostics.Debug.WriteLine("ClearDischargeData: deleted a total of " + i + " from SUMMARY discharge table.");
                }

                if (ClearHistory)
                {
                    // AllData true means DischargeID 0 is ignored and every history row for this
                    // linker, battery and string is deleted. Its errors are caught inside it, so
                    // they do not reach this catch.
                    ClearDischargeHistoryData(LinkerSerialNumber, BatteryID, StringID, 0, true);
                }
                trans.Commit();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("ClearDischargeData: ERROR trying to clear discharge data:" + ex.Message);
                bRetVal = false;
            }

            return bRetVal;
        }

        /// <summary>
        /// Deletes rows from StringDischargeHistory for one linker, battery and string, and for one
        /// DischargeID only when AllData is false. Returns the number of rows deleted, or 0 if the
        /// delete throws, since RowsDeleted is only set on success.
        /// </summary>
        public static int  ClearDischargeHistoryData(String LinkerSerialNumber, UInt16 BatteryID, UInt16 StringID, UInt16 DischargeID, bool AllData)
        {
            CDB cdb = CDB.Instance;
            cdb.Open();
            OleDbConnection Connection = cdb.Connection();

            String SQLCmd_DeletePartA = "DELETE from StringDischargeHistory where LinkerSerialNumber = @LinkerSerialNumber AND BatteryID = @BatteryID AND StringID = @StringID";

            // The extra filter and its parameter are both added only when AllData is false,
            // keeping the SQL and the positional parameter list the same length.
            if (!AllData)
            {
                SQLCmd_DeletePartA += " AND DischargeID = @DischargeID";
            }

            OleDbTransaction trans = Connection.BeginTransaction();
            OleDbCommand cmd = new OleDbCommand(SQLCmd_DeletePartA, Connection, trans);

            cmd.Parameters.Add(new OleDbParameter("LinkerSerialNumber", LinkerSerialNumber));
            cmd.Parameters.Add(new OleDbParameter("BatteryID", BatteryID));
            cmd.Parameters.Add(new OleDbParameter("StringID", StringID));
            if (!AllData)
            {
                cmd.Parameters.Add(new OleDbParameter("DischargeID", DischargeID));
            }

            int RowsDeleted = 0;
            try
            {
                RowsDeleted = cmd.ExecuteNonQuery();
                System.Diagnostics.Debug.WriteLine("ClearDischargeHistoryData: deleted a total of " + RowsDeleted + " from HISTORY discharge table.");
                trans.Commit();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("ClearDischargeHistoryData: ERROR trying to clear discharge data:" + ex.Message);
            }

            return RowsDeleted;
        }


        // Use Reflection to access the instance members of the DataAdapters class to get the names of the Data Tables
        //
        private static List<String> GetTableNamesViaReflection()
        {
            CDB cdb = CDB.Instance;
            cdb.Open();

            // The property names of the Adapters object are taken as table names.
            DataAdapters dataAdapters = CDB.Instance.Adapters;
            Type t = dataAdapters.GetType();

            // GetMembers returns public members, including ones inherited from object; the
            // declaring-type check below keeps only those declared on DataLayer.DataAdapters,
            // whether fields, properties or methods.
            System.Reflection.MemberInfo[] m = t.GetMembers();

            List<String> stringList = new List<String>();    
            foreach (System.Reflection.MemberInfo minfo in m)
            {   
                if(minfo.DeclaringType.FullName == "DataLayer.DataAdapters")
                {
                    stringList.Add(minfo.Name);
                }   
            }
            CDB.Instance.Close();

            return stringList;
        }
    }
}
