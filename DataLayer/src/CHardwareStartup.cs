/*
 * Creates OLE DB typed table adapters and reads and writes validation rows keyed by a linker
 * serial number plus a SAM or BAM node id, with cell rows further keyed by reading type and cell
 * id. Most CreateAdapter_ methods come in pairs: one binds the new adapter to a connection opened
 * through CDB.Instance.OpenNewConnection, the other to a connection the caller supplies. The
 * _Write methods first run a matching _Exists query on the same open connection and then pick an
 * update or an insert per row. The SAM and cell-detail paths reuse the command objects held in
 * CDB.Instance.Adapters, overwriting their Connection and parameter values on each call, so those
 * calls share state and interfere if run at once. Every _Read and _Write method writes a caught
 * exception to the debug output and then rethrows it.
 */
using System;
using DataLayer;
using DataLayer.Entities;
using DataLayer.Entities.dsStringEventHistoryTableAdapters;
using DataLayer.Entities.dsStartup_SAMValidationTableAdapters;
using DataLayer.Entities.dsStartup_StringValidationTableAdapters;
using DataLayer.Entities.dsStartup_BAMValidationCellDetailTableAdapters;
using DataLayer.Entities.dsSettings_AlarmFiltersTableAdapters;
using DataLayer.Entities.dsStartup_BAMValidationTableAdapters;
using DataLayer.Entities.dsStartup_CheckOffListTableAdapters;
using JetOleDb;
using System.Data;
using System.Data.SqlClient;

namespace DataLayer
{
    /// <summary>
    /// Static only; it keeps no fields of its own, and the only state it touches is the shared
    /// adapters reached through CDB.Instance.
    /// </summary>
    public static class CHardwareStartup
    {
        /// <summary>
        /// Following methods accept a Connection(if present) other wise create a connection internally and then return the table adapters
        /// </summary>
        #region dsStartup_CheckOffListTableAdapters
        public static DataLayer.Entities.dsStartup_CheckOffListTableAdapters.Startup_CheckOffListTableAdapter CreateAdapter_CheckOffList()
        {
            // The connection opened here is reachable afterwards only through adapter.Connection,
            // so closing it is left to the caller.
            DataLayer.Entities.dsStartup_CheckOffListTableAdapters.Startup_CheckOffListTableAdapter adapter;
           OleDbConnection conn = CDB.Instance.OpenNewConnection();
           adapter = new Startup_CheckOffListTableAdapter();
           adapter.Connection = conn;
           return adapter;
        }
        /// <summary>
        /// Lets several adapters share one connection, for example so that their work runs on the
        /// same open session.
        /// </summary>
        public static DataLayer.Entities.dsStartup_CheckOffListTableAdapters.Startup_CheckOffListTableAdapter CreateAdapter_CheckOffList(System.Data.Common.DbConnection conn)
        {
            DataLayer.Entities.dsStartup_CheckOffListTableAdapters.Startup_CheckOffListTableAdapter adapter;
            adapter = new Startup_CheckOffListTableAdapter();
            // The "as" cast yields null for any DbConnection that is not an OleDbConnection, so
            // such a connection leaves the adapter with no connection rather than failing here.
            adapter.Connection = conn as OleDbConnection;
            return adapter;
        }
        #endregion dsStartup_CheckOffListTableAdapters

        #region dsStartup_BAMValidationTableAdapters
        /// <summary>
        /// Same pattern as CreateAdapter_CheckOffList(): the returned adapter holds the newly
        /// opened connection and the caller must close it.
        /// </summary>
        public static DataLayer.Entities.dsStartup_BAMValidationTableAdapters.Startup_BAMValidationTableAdapter CreateAdapter_BAMValidation()
        {
            DataLayer.Entities.dsStartup_BAMValidationTableAdapters.Startup_BAMValidationTableAdapter adapter;
            OleDbConnection conn = CDB.Instance.OpenNewConnection();
            adapter = new Startup_BAMValidationTableAdapter();
            adapter.Connection = conn;
            return adapter;
        }
        /// <summary>
        /// A non-OleDb connection passed here leaves adapter.Connection null because of the "as"
        /// cast.
        /// </summary>
        public static DataLayer.Entities.dsStartup_BAMValidationTableAdapters.Startup_BAMValidationTableAdapter CreateAdapter_BAMValidation(System.Data.Common.DbConnection conn)
        {
            DataLayer.Entities.dsStartup_BAMValidationTableAdapters.Startup_BAMValidationTableAdapter adapter;
            adapter = new Startup_BAMValidationTableAdapter();
            adapter.Connection = conn as OleDbConnection;
            return adapter;
        }
        #endregion dsStartup_BAMValidationTableAdapters

        #region dsStartup_BAMValidationCellDetailTableAdapters
        /// <summary>
        /// The adapter owns the connection opened here; nothing in this method closes it.
        /// </summary>
        public static DataLayer.Entities.dsStartup_BAMValidationCellDetailTableAdapters.Startup_BAMValidationCellDetailTableAdapter CreateAdapter_BAMValidationCellDetail()
        {
            DataLayer.Entities.dsStartup_BAMValidationCellDetailTableAdapters.Startup_BAMValidationCellDetailTableAdapter adapter;
            OleDbConnection conn = CDB.Instance.OpenNewConnection();
            adapter = new Startup_BAMValidationCellDetailTableAdapter();
            adapter.Connection = conn;
            return adapter;
        }
        /// <summary>
        /// The adapter is bound to the caller's connection, so that connection's lifetime stays
        /// with the caller.
        /// </summary>
        public static DataLayer.Entities.dsStartup_BAMValidationCellDetailTableAdapters.Startup_BAMValidationCellDetailTableAdapter CreateAdapter_BAMValidationCellDetail(System.Data.Common.DbConnection conn)
        {
            DataLayer.Entities.dsStartup_BAMValidationCellDetailTableAdapters.Startup_BAMValidationCellDetailTableAdapter adapter;
            adapter = new Startup_BAMValidationCellDetailTableAdapter();
            adapter.Connection = conn as OleDbConnection;
            return adapter;
        }
        #endregion dsStartup_BAMValidationCellDetail

        #region dsStartup_SAMValidationTableAdapters
        /// <summary>
        /// The connection opened for this adapter stays open until the caller closes
        /// adapter.Connection.
        /// </summary>
        public static DataLayer.Entities.dsStartup_SAMValidationTableAdapters.Startup_SAMValidationTableAdapter CreateAdapter_SAMValidation()
        {
            DataLayer.Entities.dsStartup_SAMValidationTableAdapters.Startup_SAMValidationTableAdapter adapter;
            OleDbConnection conn = CDB.Instance.OpenNewConnection();
            adapter = new Startup_SAMValidationTableAdapter();
            adapter.Connection = conn;
            return adapter;
        }
        /// <summary>
        /// Unlike SAMValidation_Read and SAMValidation_Write, this builds a fresh adapter rather
        /// than using the shared CDB.Instance.Adapters instance, so its commands are not shared.
        /// </summary>
        public static DataLayer.Entities.dsStartup_SAMValidationTableAdapters.Startup_SAMValidationTableAdapter CreateAdapter_SAMValidation(System.Data.Common.DbConnection conn)
        {
            DataLayer.Entities.dsStartup_SAMValidationTableAdapters.Startup_SAMValidationTableAdapter adapter;
            adapter = new Startup_SAMValidationTableAdapter();
            adapter.Connection = conn as OleDbConnection;
            return adapter;
        }
        #endregion dsStartup_SAMValidationTableAdapters

        #region dsStartup_StringValidationTableAdapters
        /// <summary>
        /// Returns an adapter already bound to a new connection, which the caller must close.
        /// </summary>
        public static DataLayer.Entities.dsStartup_StringValidationTableAdapters.Startup_StringValidationTableAdapter CreateAdapter_StringValidation()
        {
            DataLayer.Entities.dsStartup_StringValidationTableAdapters.Startup_StringValidationTableAdapter adapter;
            OleDbConnection conn = CDB.Instance.OpenNewConnection();
            adapter = new Startup_StringValidationTableAdapter();
            adapter.Connection = conn;
            return adapter;
        }
        /// <summary>
        /// A connection of any provider other than OLE DB becomes a null adapter.Connection.
        /// </summary>
        public static DataLayer.Entities.dsStartup_StringValidationTableAdapters.Startup_StringValidationTableAdapter CreateAdapter_StringValidation(System.Data.Common.DbConnection conn)
        {
            DataLayer.Entities.dsStartup_StringValidationTableAdapters.Startup_StringValidationTableAdapter adapter;
            adapter = new Startup_StringValidationTableAdapter();
            adapter.Connection = conn as OleDbConnection;
            return adapter;
        }
        #endregion dsStartup_StringValidationTableAdapters

        #region dsStringEventHistory

        /// <summary>
        /// The connection opened here is owned by the returned adapter's caller.
        /// </summary>
        public static DataLayer.Entities.dsStringEventHistoryTableAdapters.StringEventHistoryTableAdapter CreateAdapter_StringEventHistory()
        {
            DataLayer.Entities.dsStringEventHistoryTableAdapters.StringEventHistoryTableAdapter adapter;
            OleDbConnection conn = CDB.Instance.OpenNewConnection();
            adapter = new DataLayer.Entities.dsStringEventHistoryTableAdapters.StringEventHistoryTableAdapter();
            adapter.Connection = conn;
            return adapter;
        }
        /// <summary>
        /// Binds to the caller's connection; a non-OleDb connection leaves the adapter without one.
        /// </summary>
        public static DataLayer.Entities.dsStringEventHistoryTableAdapters.StringEventHistoryTableAdapter CreateAdapter_StringEventHistory(System.Data.Common.DbConnection conn)
        {
            DataLayer.Entities.dsStringEventHistoryTableAdapters.StringEventHistoryTableAdapter adapter;
            adapter = new DataLayer.Entities.dsStringEventHistoryTableAdapters.StringEventHistoryTableAdapter();
            adapter.Connection = conn as OleDbConnection;
            return adapter;
        }
        #endregion dsStringEventHistory

        #region dsSettings_AlarmFiltersTableAdapters
        /// <summary>
        /// This table has only the connection-taking overload, so the caller always supplies and
        /// owns the connection.
        /// </summary>
        public static DataLayer.Entities.dsSettings_AlarmFiltersTableAdapters.Settings_AlarmFiltersTableAdapter CreateAdapter_Settings_AlarmFiltersTableAdapter(System.Data.Common.DbConnection conn)
        {
            DataLayer.Entities.dsSettings_AlarmFiltersTableAdapters.Settings_AlarmFiltersTableAdapter adapter;
            adapter = new Settings_AlarmFiltersTableAdapter();
            // Null results when conn is null or is not an OleDbConnection.
            adapter.Connection = conn as OleDbConnection;
            return adapter;
        }
        #endregion dsSettings_AlarmFiltersTableAdapters

        #region dsStartup_SAMValidation
        /// <summary>
        /// To Write the SAM validation details
        /// </summary>
        /// <param name="ds">DataSet holding the row to be written</param>
        /// <returns>bool</returns>
        public static bool SAMValidation_Write(dsStartup_SAMValidation ds)
        {
            // Stays true on success; the catch block sets it to false but then rethrows, so a
            // caller never receives false from this method.
            bool b = true;
            try
            {
                int recordeffected;
                bool b_exists;
                string str_linkerSerialNum;
                short n_SAM_NODE_ID;
                // The same connection serves the existence check and the insert or update, so both
                // run in the same session.
                OleDbConnection conn = CDB.Instance.OpenNewConnection();

                // Only the first row of the first table is written; an empty table makes Rows[0]
                // throw before any database work.
                System.Data.DataTable table = ds.Tables[0];
                System.Data.DataRow drRow = table.Rows[0];

                DataColumn column = table.Columns["LinkerSerialNumber"];
                // The unboxing casts require the key columns to hold exactly a string and an
                // Int16; DBNull or a wider integer type throws InvalidCastException.
                str_linkerSerialNum = (string)drRow[column];

                column = table.Columns["SAM_NODE_ID"];
                n_SAM_NODE_ID = (short)drRow[column];


                // Runs the shared SelectCommand on conn and closes its reader before returning,
                // which frees the connection for the insert or update below.
                b_exists = SAMValidation_Exists(conn, str_linkerSerialNum, n_SAM_NODE_ID);

                OleDbCommand command;
                // The insert-or-update choice rests on whether the select for this serial number
                // and node id returned any row.
                if (!b_exists)  //insert
                {
                    command = CDB.Instance.Adapters.adpStartup_SAMValidation.InsertCommand;
                }
                else  //Update
                {
                    command = CDB.Instance.Adapters.adpStartup_SAMValidation.UpdateCommand;
                }

                // The shared command is rebound to this call's connection; whatever connection it
                // held before is replaced.
                command.Connection = conn;
                command.Parameters["@LinkerSerialNumber"].Value = str_linkerSerialNum;
                command.Parameters["@SAM_NODE_ID"].Value = n_SAM_NODE_ID;


                column = table.Columns["SAMSeqNumber"];
                // Non-key values are copied straight from the row, so DBNull in the DataRow goes
                // to the database as a null parameter value.
                command.Parameters["@SAMSeqNumber"].Value = drRow[column];

                column = table.Columns["TagID"];
                command.Parameters["@TagID"].Value = drRow[column];

                column = table.Columns["StringCurrentTransRatio"];
                command.Parameters["@StringCurrentTransRatio"].Value = drRow[column];

                column = table.Columns["RippleCurrentTransRatio"];
                command.Parameters["@RippleCurrentTransRatio"].Value = drRow[column];

                column = table.Columns["FloatCurrentTransRatio"];
                command.Parameters["@FloatCurrentTransRatio"].Value = drRow[column];

                column = table.Columns["StringCurrentTransRatioUser"];
                command.Parameters["@StringCurrentTransRatioUser"].Value = drRow[column];

                column = table.Columns["RippleCurrentTransRatioUser"];
                command.Parameters["@RippleCurrentTransRatioUser"].Value = drRow[column];

                column = table.Columns["FloatCurrentTransRatioUser"];
                command.Parameters["@FloatCurrentTransRatioUser"].Value = drRow[column];

                column = table.Columns["StringCurrent"];
                command.Parameters["@StringCurrent"].Value = drRow[column];

                column = table.Columns["RippleCurrent"];
                command.Parameters["@RippleCurrent"].Value = drRow[column];

                column = table.Columns["FloatCurrent"];
                command.Parameters["@FloatCurrent"].Value = drRow[column];

                column = table.Columns["AmbientTemperature1"];
                command.Parameters["@AmbientTemperature1"].Value = drRow[column];

                column = table.Columns["AmbientTemperature2"];
                command.Parameters["@AmbientTemperature2"].Value = drRow[column];

                column = table.Columns["StringCurrentUser"];
                command.Parameters["@StringCurrentUser"].Value = drRow[column];

                column = table.Columns["RippleCurrentUser"];
                command.Parameters["@RippleCurrentUser"].Value = drRow[column];

                column = table.Columns["FloatCurrentUser"];
                command.Parameters["@FloatCurrentUser"].Value = drRow[column];

                column = table.Columns["AmbientTemperature1User"];
                command.Parameters["@AmbientTemperature1User"].Value = drRow[column];

                column = table.Columns["AmbientTemperature2User"];
                command.Parameters["@AmbientTemperature2User"].Value = drRow[column];

                column = table.Columns["StringCurrentFlg"];
                command.Parameters["@StringCurrentFlg"].Value = drRow[column];

                column = table.Columns["RippleCurrentFlg"];
                command.Parameters["@RippleCurrentFlg"].Value = drRow[column];

                column = table.Columns["FloatCurrentFlg"];
                command.Parameters["@FloatCurrentFlg"].Value = drRow[column];

                column = table.Columns["AmbientTemperature1Flg"];
                command.Parameters["@AmbientTemperature1Flg"].Value = drRow[column];

                column = table.Columns["AmbientTemperature2Flg"];
                command.Parameters["@AmbientTemperature2Flg"].Value = drRow[column];

                column = table.Columns["RowUpdUser"];
                command.Parameters["@RowUpdUser"].Value = drRow[column];

                column = table.Columns["RowUpdDateTime"];
                command.Parameters["@RowUpdDateTime"].Value = drRow[column];

                // The affected-row count is not checked, so an update that matches no row still
                // completes without error.
                recordeffected = command.ExecuteNonQuery();

                // Only reached when every step succeeds; an exception skips this Close and is
                // rethrown by the catch.
                conn.Close();
            }
            catch (Exception ex)
            {
                b = false;
                System.Diagnostics.Debug.WriteLine(ex.ToString());
                // A bare throw keeps the original stack trace while the debug output keeps a copy
                // of the message.
                throw;
            }
            return b;
        }


        /// <summary>
        /// To Read the SAM validation details
        /// </summary>
        /// <param name="str_linkerSerialNum">From Unit Entry Page</param>
        /// <param name="n_SAM_NODE_ID">from Navigation Tree Node</param>
        /// <param name="ds">DataSet to be filled and returned</param>
        /// <returns>bool</returns>
        public static bool SAMValidation_Read(string str_linkerSerialNum, UInt16 n_SAM_NODE_ID, out dsStartup_SAMValidation ds)
        {
            // As with SAMValidation_Write, the method either returns true or throws.
            bool b = true;
            try
            {               
                OleDbConnection conn = CDB.Instance.OpenNewConnection();
                
                // Fill below runs this shared SelectCommand, so the connection and key parameters
                // set here decide which rows are loaded.
                OleDbCommand command = CDB.Instance.Adapters.adpStartup_SAMValidation.SelectCommand;
                command.Connection = conn;
                command.Parameters["@LinkerSerialNumber"].Value = str_linkerSerialNum;
                // The UInt16 node id is stored as-is in the parameter Value, whereas
                // SAMValidation_Exists passes a short for the same parameter.
                command.Parameters["@SAM_NODE_ID"].Value = n_SAM_NODE_ID;

                ds = new dsStartup_SAMValidation();
                // Because conn is already open, Fill leaves it open, which is why it is closed
                // explicitly on the next line.
                CDB.Instance.Adapters.adpStartup_SAMValidation.Fill(ds);
                
                // After this, the shared SelectCommand still refers to the closed connection until
                // the next call rebinds it.
                conn.Close();
            }
            catch (Exception ex)
            {
                b = false;
                System.Diagnostics.Debug.WriteLine(ex.ToString());
                throw;
            }

            return b;
        }


        /// <summary>
        /// To determine whehter the row already exists or not
        /// </summary>
        static bool SAMValidation_Exists(OleDbConnection conn, string str_linkerSerialNum, short n_SAM_NODE_ID)
        {
            bool exists = false;

            // Uses the same shared SelectCommand as SAMValidation_Read, so a read running at the
            // same time would see these parameter values.
            OleDbCommand command = CDB.Instance.Adapters.adpStartup_SAMValidation.SelectCommand;
            command.Connection = conn;
            command.Parameters["@LinkerSerialNumber"].Value = str_linkerSerialNum;
            command.Parameters["@SAM_NODE_ID"].Value = n_SAM_NODE_ID;
            // The caller must pass an open connection, because ExecuteReader does not open one
            // itself.
            OleDbDataReader dr = command.ExecuteReader();
            // Only the presence of a first row matters; the column values are never read, and
            // duplicate rows still count as a match.
            if (dr.Read())
            {
                exists = true;
            }
            // The reader has to be closed before the caller runs its insert or update on the same
            // connection, because a connection cannot run another command while a data reader is
            // open on it.
            dr.Close();

            return exists;
        }
        #endregion dsStartup_SAMValidation



        #region dsStartup_BAMValidation

        /// <summary>
        /// To Read the BAM inventory details
        /// </summary>
        public static bool BAMValidation_Read(string str_linkerSerialNum, out dsStartup_BAMValidation ds)
        {
            bool b = true;
            // Declared outside the try so that it is in scope there, though the catch block does
            // not use it.
            OleDbConnection conn = null;
            try
            {
                conn = CDB.Instance.OpenNewConnection();
                
                // A new typed adapter is built on each call instead of the shared CDB.Instance
                // adapter, so this read shares no command state with other callers.
                Startup_BAMValidationTableAdapter bamAdapter = new Startup_BAMValidationTableAdapter();
                bamAdapter.Connection = conn;
                
                ds = new dsStartup_BAMValidation();
                // Loads every BAM row for the serial number regardless of node id; a serial number
                // with no rows leaves the table empty without error.
                bamAdapter.FillByLinkerSerialNumber(ds.Startup_BAMValidation, str_linkerSerialNum);
                // Fill left the already open connection open, so it is closed here on the success
                // path.
                conn.Close();
            }
            catch (Exception ex)
            {
                b = false;
                System.Diagnostics.Debug.WriteLine(ex.ToString());
                throw;
            }

            return b;
        }

        /// <summary>
        /// Read function to get details from the single perticular BAM Node
        /// </summary>
        public static bool BAMValidation_Read(string str_linkerSerialNum, UInt16 n_BAM_NODE_ID, out dsStartup_BAMValidation ds)
        {
            bool b = true;
            OleDbConnection conn = null;
            try
            {
                conn = CDB.Instance.OpenNewConnection();
                
                Startup_BAMValidationTableAdapter bamAdapter = new Startup_BAMValidationTableAdapter();
                bamAdapter.Connection = conn;
                
                ds = new dsStartup_BAMValidation();
                // The UInt16 node id is narrowed to short; in an unchecked context 40000 becomes
                // 40000 - 65536 = -25536, so ids above 32767 query a negative id.
                bamAdapter.Fill(ds.Startup_BAMValidation, str_linkerSerialNum, (short)n_BAM_NODE_ID);
                conn.Close();
            }
            catch (Exception ex)
            {
                b = false;
                System.Diagnostics.Debug.WriteLine(ex.ToString());
                throw;
            }

            return b;
        }



        /// <summary>
        /// To Write the BAM Inventory Details
        /// </summary>
        public static bool BAMValidation_Write(dsStartup_BAMValidation.Startup_BAMValidationRow row)
        {
            bool b = true;
            try
            {
                // One connection carries both the existence check and the write.
                OleDbConnection conn = CDB.Instance.OpenNewConnection();
                
                Startup_BAMValidationTableAdapter bamAdapter = new Startup_BAMValidationTableAdapter();
                bamAdapter.Connection = conn;
                
                string str_linkerSerialNum;
                short n_BAM_NODE_ID;
                bool b_exists;
                str_linkerSerialNum = row.LinkerSerialNumber;
                n_BAM_NODE_ID = row.BAM_NODE_ID;

                // Loads matching rows into a throwaway DataSet on conn; because conn is already
                // open, Fill leaves it open for the Update or Insert below.
                b_exists = BAMValidation_Exists(conn, str_linkerSerialNum, n_BAM_NODE_ID);

                int i = 0;
                if (b_exists) //Update
                {
                    // A null ReadingsFlg is sent as 0 rather than DBNull, so for example a row
                    // whose ReadingsFlg is null is stored with ReadingsFlg = 0; the serial number
                    // and node id appear again as the final two arguments, after the updated
                    // values.
                    i = bamAdapter.Update(row.LinkerSerialNumber, row.BAM_NODE_ID, row.BAMSeqNumber,
                    row.TagID, row.MonitoredPointFrom, row.MonitoredPointTo, row.TotalCellCount,
                    row.NominalVoltage, row.MonitoredPointFlg, row.TotalCellCountFlg, row.NominalVoltageFlg,
                    !row.IsReadingsFlgNull() ? (short?)row.ReadingsFlg : (short?)0, row.ResistanceTestResults, 
                    row.ResistanceTestFlg,row.RowUpdUser, 
                    row.RowUpdDateTime, row.LinkerSerialNumber, 
                    row.BAM_NODE_ID);
                }
                else //Insert
                {
                    // The insert writes the same fields in the same order as the update, including
                    // the rule that a null ReadingsFlg becomes 0.
                    i = bamAdapter.Insert(row.LinkerSerialNumber,
                                        row.BAM_NODE_ID,
                                        row.BAMSeqNumber,
                                        row.TagID,
                                        row.MonitoredPointFrom,
                                        row.MonitoredPointTo,
                                        row.TotalCellCount,
                                        row.NominalVoltage,
                                        row.MonitoredPointFlg,
                                        row.TotalCellCountFlg,
                                        row.NominalVoltageFlg,
                                        !row.IsReadingsFlgNull() ? (short?)row.ReadingsFlg : (short?)0,
                                        row.ResistanceTestResults,
                                        row.ResistanceTestFlg,
                                        row.RowUpdUser,
                                        row.RowUpdDateTime
                                        );
                }

                // This is the only write here that can return false without throwing: when the
                // insert or update affects zero rows, b becomes false.
                b = (i > 0);
                conn.Close();
            }
            catch (Exception ex)
            {
                b = false;
                System.Diagnostics.Debug.WriteLine(ex.ToString());
                throw;
            }
            return b;
        }

        /// <summary>
        /// To determine whehter the row already exists or not
        /// </summary>
        static bool BAMValidation_Exists(OleDbConnection conn, string str_linkerSerialNum, short n_BAM_NODE_ID)
        {
            bool exists = false;

            // Uses a fresh typed adapter and its key-based Fill rather than a data reader, so no
            // reader is left open on conn.
            Startup_BAMValidationTableAdapter adapter = new Startup_BAMValidationTableAdapter();
            adapter.Connection = conn;
            dsStartup_BAMValidation ds = new dsStartup_BAMValidation();
            // The caller must supply an open connection so that Fill does not close it after
            // loading.
            adapter.Fill(ds.Startup_BAMValidation, str_linkerSerialNum, n_BAM_NODE_ID);
            // Any count of one or more matching rows, duplicates included, means the row exists.
            exists = (ds.Startup_BAMValidation.Rows.Count > 0);

            return exists;
        }

        #endregion dsStartup_BAMValidation

        #region dsStartup_BAMValidationCellDetail
        /// <summary>
        /// To Read the BAM cell details from DB
        /// </summary>
        public static bool BAMValidationCellDetail_Read(string str_linkerSerialNum, UInt16 n_BAM_NODE_ID, out dsStartup_BAMValidationCellDetail ds)
        {
            bool b = true;
            try
            {
                OleDbConnection conn = CDB.Instance.OpenNewConnection();

                // This and the Fill below use the shared cell-detail adapter, so the key values
                // written into its SelectCommand decide which cells are loaded.
                OleDbCommand command = CDB.Instance.Adapters.adpStartup_BAMValidationCellDetail.SelectCommand;
                command.Connection = conn;
                command.Parameters["@LinkerSerialNumber"].Value = str_linkerSerialNum;
                command.Parameters["@BAM_NODE_ID"].Value = n_BAM_NODE_ID;

                ds = new dsStartup_BAMValidationCellDetail();
                // Every reading type and cell for the serial number and node id is loaded, because
                // only those two keys are set.
                CDB.Instance.Adapters.adpStartup_BAMValidationCellDetail.Fill(ds);

                conn.Close();
            }
            catch (Exception ex)
            {
                b = false;
                System.Diagnostics.Debug.WriteLine(ex.ToString());
                throw;
            }

            return b;
        }
        /// <summary>
        /// To Write the cell details to DB
        /// </summary>
        public static bool BAMValidationCellDetail_Write(dsStartup_BAMValidationCellDetail ds)
        {
            bool b = true;
            try
            {
                int recordeffected;
                bool b_exists;
                string str_linkerSerialNum;
                short n_BAM_NODE_ID;
                string str_readingType;
                short n_cellID;
                                
                // All rows in the loop reuse this single connection for both their existence
                // checks and their writes.
                OleDbConnection conn = CDB.Instance.OpenNewConnection();

                // Only the first table of the DataSet is written, and every row in it is
                // processed.
                System.Data.DataTable table = ds.Tables[0];

                DataColumn column;

                OleDbCommand command;

                // Each row decides insert or update on its own, so one call can mix both; an empty
                // table runs no commands and returns true.
                foreach (DataRow drRow in table.Rows)
                {

                    column = table.Columns["LinkerSerialNumber"];
                    str_linkerSerialNum = (string)drRow[column];

                    column = table.Columns["BAM_NODE_ID"];
                    n_BAM_NODE_ID = (short)drRow[column];

                    column = table.Columns["ReadingType"];
                    str_readingType = (string)drRow[column];

                    column = table.Columns["CellID"];
                    n_cellID = (short)drRow[column];

                    // The existence check uses the full four-part key, so two rows that differ
                    // only in ReadingType or CellID are separate records.
                    b_exists = BAMValidationCellDetail_Exists(conn, str_linkerSerialNum, n_BAM_NODE_ID, str_readingType, n_cellID);

                    // The command chosen here is shared, so its parameter values from the previous
                    // row stay in place until they are overwritten below.
                    if (!b_exists)  //insert
                    {
                        command = CDB.Instance.Adapters.adpStartup_BAMValidationCellDetail.InsertCommand;
                    }
                    else  //Update
                    {
                        command = CDB.Instance.Adapters.adpStartup_BAMValidationCellDetail.UpdateCommand;
                    }

                    // Every parameter the loop uses is assigned again for each row, so values from
                    // an earlier row do not carry over into these names.
                    command.Connection = conn;
                    command.Parameters["@LinkerSerialNumber"].Value = str_linkerSerialNum;
                    command.Parameters["@BAM_NODE_ID"].Value = n_BAM_NODE_ID;
                    command.Parameters["@ReadingType"].Value = str_readingType;
                    command.Parameters["@CellID"].Value = n_cellID;
                    
                    column = table.Columns["CellNum"];
                    command.Parameters["@CellNum"].Value = drRow[column];

                    column = table.Columns["ReadingFromDevice"];
                    command.Parameters["@ReadingFromDevice"].Value = drRow[column];

                    column = table.Columns["ReadingFromUser"];
                    command.Parameters["@ReadingFromUser"].Value = drRow[column];

                    column = table.Columns["ReadingFlg"];
                    command.Parameters["@ReadingFlg"].Value = drRow[column];

                    column = table.Columns["IsSelectedInValidation"];
                    command.Parameters["@IsSelectedInValidation"].Value = drRow[column];

                    column = table.Columns["RowUpdUser"];
                    command.Parameters["@RowUpdUser"].Value = drRow[column];

                    column = table.Columns["RowUpdDateTime"];
                    command.Parameters["@RowUpdDateTime"].Value = drRow[column];

                    // Runs row by row; an exception on a later row leaves the catch to log and
                    // rethrow it, after earlier rows have already been executed.
                    recordeffected = command.ExecuteNonQuery();
                }
                // Only reached after every row has been written.
                conn.Close();
            }
            catch (Exception ex)
            {
                b = false;
                System.Diagnostics.Debug.WriteLine(ex.ToString());
                throw;
            }
            return b;
        }

        /// <summary>
        /// To determine if the row already exists
        /// </summary>
        static bool BAMValidationCellDetail_Exists(OleDbConnection conn, string str_LinkerSerialNumber, short n_BAM_NODE_ID, string str_ReadingType, short n_CellID)
        {
            bool exists = false;

            // A new command is built on each call, so unlike the SAM check it shares no parameter
            // state with other callers.
            OleDbCommand command = new OleDbCommand();
            command.Connection = conn;
            // OLE DB binds the ? placeholders by position, not by name, so the four AddWithValue
            // calls below must stay in the same order as these placeholders.
            command.CommandText = "SELECT BAM_NODE_ID FROM Startup_BAMValidationCellDetail " +
                            "WHERE LinkerSerialNumber=? AND BAM_NODE_ID=? " +
                            "AND ReadingType=? AND CellID=?";
            // The parameter never receives null, because a null serial number or reading type is
            // swapped for string.Empty before AddWithValue sees it.
            command.Parameters.AddWithValue("@LinkerSerialNumber", (object)str_LinkerSerialNumber ?? string.Empty);
            command.Parameters.AddWithValue("@BAM_NODE_ID", n_BAM_NODE_ID);
            command.Parameters.AddWithValue("@ReadingType", (object)str_ReadingType ?? string.Empty);
            command.Parameters.AddWithValue("@CellID", n_CellID);
            // Text is already the default for a new command, so this assignment does not change
            // how the SQL is run.
            command.CommandType = CommandType.Text;
            OleDbDataReader dr = command.ExecuteReader();
            // One returned row is enough to report that the cell row exists; its selected
            // BAM_NODE_ID value is never read.
            if (dr.Read())
            {
                exists = true;
            }
            // Closing the reader frees the connection for the insert or update that
            // BAMValidationCellDetail_Write runs next.
            dr.Close();
            return exists;
        }

        #endregion dsStartup_BAMValidationCellDetail
    }
}
