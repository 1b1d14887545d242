/*
 * Holds the shared connection string and hands out OLE DB connections and commands to the history
 * classes. OpenNewConnection opens a separate connection per call, using the static connection
 * string. Constructing an instance copies that string from user preferences, and ConnectionString
 * can replace it. A single static connection with Open and Close is also kept, along with a shared
 * lock object.
 */
using System;
using System.Data;
using JetOleDb;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace DLHelper
{
    public class RawSqlDataHelperClass
    {
        /// <summary>
        /// Exposed through Lock for callers; nothing in this class takes the lock itself.
        /// </summary>
        private static object _lock = new object();

        /// <summary>
        /// Empty until an instance is constructed or ConnectionString is set; each new connection
        /// uses the value held at that moment.
        /// </summary>
        private static string _ConnectionString = "";

        public HistoryStringClass StringHistory = new HistoryStringClass();
        public HistoryCellResistanceClass ResistanceHistory = new HistoryCellResistanceClass();

        public DischargeSummaryRecords DischargeHistory = new DischargeSummaryRecords();

        /// <summary>
        /// Every new instance overwrites the static string, which affects all connections opened
        /// afterwards.
        /// </summary>
        public RawSqlDataHelperClass()
        {
            _ConnectionString = BLayer.Misc.UserPreferences.Instance.SQLConnectionString;
        }

        public static object Lock
        {
            get
            {
                return _lock;
            }
        }

        private static OleDbConnection _Connection;

        public class HistoryDatesArgs : EventArgs
        {
            public uint BatteryID;
            public uint StringID;
            public List<DateTime> HistoryDates;
            public HistoryType HistType;
        }

        public enum HistoryType
        {
            CellHistory = 0,
            CellResistance,
            IntertierResistance,
            InterCellResistance
        }

        /// <summary>
        /// Opens the static connection only when it is not already open, first applying the current
        /// connection string. _Connection must be assigned through Connection beforehand; otherwise
        /// reading State on null throws.
        /// </summary>
        public static OleDbConnection Open()
        {
            if (_Connection.State != ConnectionState.Open)
            {
                _Connection.ConnectionString = _ConnectionString;
                _Connection.Open();
            }

            return _Connection;
        }

        public static void Close()
        {
            if ((_Connection != null) && _Connection.State == ConnectionState.Open)
                _Connection.Close();
        }

        /// <summary>
        /// Binds a new text command to the given connection without setting a transaction.
        /// </summary>
        public static OleDbCommand CreateNewCommand(OleDbConnection C)
        {
            OleDbCommand cmd = new OleDbCommand();



            cmd.Connection = C;

            cmd.CommandType = CommandType.Text;

            return cmd;

        }

        /// <summary>
        /// Each call returns a new open connection owned by the caller, who must close it; the
        /// history classes close theirs in finally blocks.
        /// </summary>
        public static OleDbConnection OpenNewConnection()
        {
            OleDbConnection con = new OleDbConnection(_ConnectionString);

            con.Open();

            return con;
        }


        public static OleDbConnection Connection
        {
            get { return _Connection; }
            set { _Connection = value; }
        }


        public static string ConnectionString
        {
            get { return _ConnectionString; }
            set { _ConnectionString = value; }
        }
    }
}
