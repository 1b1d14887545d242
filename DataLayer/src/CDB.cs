/*
 * Keeps one shared OLE DB connection for the process, created lazily from the connection string in
 * user preferences, and hands it out with a DataAdapters object. When that connection reaches the
 * Open state, a StateChange handler points the adapters' commands at it, so callers must call Open
 * before filling or updating through Adapters. CreateCommand gives commands bound to the shared
 * connection, while OpenNewConnection returns a separate, already open connection that the caller
 * owns. A new ConnectionString reaches the shared connection only at the next Open made while it
 * is not open.
 */
using JetOleDb;
using BLayer.Misc;
using System.Data;

namespace DataLayer
{
    public class CDB
    {
        /// <summary>
        /// Guards the creation of m_instance in Instance, so that only one CDB is ever built.
        /// </summary>
        private static object m_rwLock = new object();
        private static CDB m_instance = null;
        /// <summary>
        /// Stored copy of the connection string. It is pushed onto m_conn only in Open, and
        /// OpenNewConnection reads it directly.
        /// </summary>
        private string m_connectionString;
        /// <summary>
        /// The single shared connection. Its StateChange event drives the rebinding of the
        /// adapters.
        /// </summary>
        private OleDbConnection m_conn;
        private DataAdapters m_dataAdaptersCtrl;

        /// <summary>
        /// Reached only through Instance. The handler is hooked up before any Open can happen, so
        /// the very first successful Open already rebinds the adapters.
        /// </summary>
        private CDB()
        {
            m_connectionString = UserPreferences.Instance.SQLConnectionString;
            m_conn = new OleDbConnection();
            m_conn.ConnectionString = m_connectionString;	
            m_conn.StateChange += new StateChangeEventHandler(m_conn_StateChange);
            m_dataAdaptersCtrl = new DataAdapters();
        }

        public DataAdapters Adapters
        {
            get
            {
                return m_dataAdaptersCtrl;
            }
        }

        /// <summary>
        /// Acts only on a change to Open and ignores Closed and all other states. A close followed
        /// by a reopen therefore rebinds the same commands to the same connection object again. Any
        /// command not assigned here keeps whatever Connection it had before.
        /// </summary>
        void m_conn_StateChange(object sender, StateChangeEventArgs e)
        {
            if (e.CurrentState == ConnectionState.Open)
            {
                
                // For this adapter only the Select, Update and Insert commands are rebound. Delete
                // is not touched.
                m_dataAdaptersCtrl.adpStartup_SAMValidation.SelectCommand.Connection = m_conn;
                m_dataAdaptersCtrl.adpStartup_SAMValidation.UpdateCommand.Connection = m_conn;
                m_dataAdaptersCtrl.adpStartup_SAMValidation.InsertCommand.Connection = m_conn;

                m_dataAdaptersCtrl.adpStartup_BAMValidationCellDetail.SelectCommand.Connection = m_conn;
                m_dataAdaptersCtrl.adpStartup_BAMValidationCellDetail.UpdateCommand.Connection = m_conn;
                m_dataAdaptersCtrl.adpStartup_BAMValidationCellDetail.InsertCommand.Connection = m_conn;
                m_dataAdaptersCtrl.adpStartup_BAMValidationCellDetail.DeleteCommand.Connection = m_conn;

                m_dataAdaptersCtrl.adpStringHistoryCellRes.SelectCommand.Connection = m_conn;
                m_dataAdaptersCtrl.adpStringHistoryCellRes.UpdateCommand.Connection = m_conn;
                m_dataAdaptersCtrl.adpStringHistoryCellRes.InsertCommand.Connection = m_conn;
                m_dataAdaptersCtrl.adpStringHistoryCellRes.DeleteCommand.Connection = m_conn;

                m_dataAdaptersCtrl.adpStringHistoryIntertierRes.SelectCommand.Connection = m_conn;
                m_dataAdaptersCtrl.adpStringHistoryIntertierRes.UpdateCommand.Connection = m_conn;
                m_dataAdaptersCtrl.adpStringHistoryIntertierRes.InsertCommand.Connection = m_conn;
                m_dataAdaptersCtrl.adpStringHistoryIntertierRes.DeleteCommand.Connection = m_conn;

                m_dataAdaptersCtrl.adpStringHistoryRecords.SelectCommand.Connection = m_conn;
                m_dataAdaptersCtrl.adpStringHistoryRecords.UpdateCommand.Connection = m_conn;
                m_dataAdaptersCtrl.adpStringHistoryRecords.InsertCommand.Connection = m_conn;
                m_dataAdaptersCtrl.adpStringHistoryRecords.DeleteCommand.Connection = m_conn;

                m_dataAdaptersCtrl.adpStringHistoryCellData.SelectCommand.Connection = m_conn;
                m_dataAdaptersCtrl.adpStringHistoryCellData.UpdateCommand.Connection = m_conn;
                m_dataAdaptersCtrl.adpStringHistoryCellData.InsertCommand.Connection = m_conn;
                m_dataAdaptersCtrl.adpStringHistoryCellData.DeleteCommand.Connection = m_conn;

                m_dataAdaptersCtrl.adpStringHistoryCell_RtPairs.SelectCommand.Connection = m_conn;
                m_dataAdaptersCtrl.adpStringHistoryCell_RtPairs.UpdateCommand.Connection = m_conn;
                m_dataAdaptersCtrl.adpStringHistoryCell_RtPairs.InsertCommand.Connection = m_conn;
                m_dataAdaptersCtrl.adpStringHistoryCell_RtPairs.DeleteCommand.Connection = m_conn;

                m_dataAdaptersCtrl.adpStringHistoryCellResPairs.SelectCommand.Connection = m_conn;
                m_dataAdaptersCtrl.adpStringHistoryCellResPairs.UpdateCommand.Connection = m_conn;
                m_dataAdaptersCtrl.adpStringHistoryCellResPairs.InsertCommand.Connection = m_conn;
                m_dataAdaptersCtrl.adpStringHistoryCellResPairs.DeleteCommand.Connection = m_conn;


                // From here on, each adapter gets Select, Insert and Delete rebound. UpdateCommand
                // is left as it was.
                m_dataAdaptersCtrl.adpCustomerInfo.SelectCommand.Connection = m_conn;
                m_dataAdaptersCtrl.adpCustomerInfo.InsertCommand.Connection = m_conn;
                m_dataAdaptersCtrl.adpCustomerInfo.DeleteCommand.Connection = m_conn;

                m_dataAdaptersCtrl.adpLocationInfo.SelectCommand.Connection = m_conn;
                m_dataAdaptersCtrl.adpLocationInfo.InsertCommand.Connection = m_conn;
                m_dataAdaptersCtrl.adpLocationInfo.DeleteCommand.Connection = m_conn;

                m_dataAdaptersCtrl.adpBatteryInfo.SelectCommand.Connection = m_conn;
                m_dataAdaptersCtrl.adpBatteryInfo.InsertCommand.Connection = m_conn;
                m_dataAdaptersCtrl.adpBatteryInfo.DeleteCommand.Connection = m_conn;

                m_dataAdaptersCtrl.adpStringInfo.SelectCommand.Connection = m_conn;
                m_dataAdaptersCtrl.adpStringInfo.InsertCommand.Connection = m_conn;
                m_dataAdaptersCtrl.adpStringInfo.DeleteCommand.Connection = m_conn;

                m_dataAdaptersCtrl.adpCellThresholds.SelectCommand.Connection = m_conn;
                m_dataAdaptersCtrl.adpCellThresholds.InsertCommand.Connection = m_conn;
                m_dataAdaptersCtrl.adpCellThresholds.DeleteCommand.Connection = m_conn;

                m_dataAdaptersCtrl.adpCVStringDetailDates.SelectCommand.Connection = m_conn;
                m_dataAdaptersCtrl.adpCVStringDetailDates.InsertCommand.Connection = m_conn;
                m_dataAdaptersCtrl.adpCVStringDetailDates.DeleteCommand.Connection = m_conn;

                m_dataAdaptersCtrl.adpCellHistoryData_wThresholdInfo.SelectCommand.Connection = m_conn;
                m_dataAdaptersCtrl.adpCellHistoryData_wThresholdInfo.InsertCommand.Connection = m_conn;
                m_dataAdaptersCtrl.adpCellHistoryData_wThresholdInfo.DeleteCommand.Connection = m_conn;


            }
        }

        /// <summary>
        /// Double-checked creation. The outer test skips the lock once the instance exists. The
        /// inner test stops two threads that both saw null from each building a CDB.
        /// </summary>
        public static CDB Instance
        {
            get
            {
                if (null == m_instance)
                {
                    lock (m_rwLock)
                    {
                        if (null == m_instance)
                        {
                            m_instance = new CDB();
                        }
                    }
                }

                return (m_instance);
            }

        }
        /// <summary>
        /// The command shares m_conn with every adapter. It can only execute after Open has been
        /// called, and a Close elsewhere affects it too.
        /// </summary>
        public OleDbCommand CreateCommand()
        {
            OleDbCommand comm = new OleDbCommand();
            comm.Connection = m_conn;
            return comm;
        }

        /// <summary>
        /// The setter only stores the value. If m_conn is already open it keeps the old string
        /// until Close and then Open are called.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                return m_connectionString;
            }
            set
            {
                m_connectionString = value;
            }
        }

        /// <summary>
        /// Copies the stored string in just before opening, so a changed ConnectionString takes
        /// effect here. A successful Open raises StateChange, which rebinds the adapters. If the
        /// connection is already open, nothing happens.
        /// </summary>
        public void Open()
        {
            if (m_conn.State != ConnectionState.Open)
            {
                m_conn.ConnectionString = m_connectionString;
                m_conn.Open();
            }
        }
        /// <summary>
        /// Opens an independent connection that is not linked to the adapters or to the StateChange
        /// handler. The caller must close it. Failures from Open reach the caller unchanged.
        /// </summary>
        public OleDbConnection OpenNewConnection()
        {
            OleDbConnection conn = new OleDbConnection(m_connectionString);
            conn.Open();
            return conn;
        }
        /// <summary>
        /// Does nothing when the connection is already closed. The adapters keep their reference to
        /// m_conn, so a later Open makes them usable again.
        /// </summary>
        public void Close()
        {
            if (m_conn.State != ConnectionState.Closed)
            {
                m_conn.Close();
            }
        }

        /// <summary>
        /// Returns the shared object itself, so opening or closing it here has the same effect as
        /// calling Open or Close on this class.
        /// </summary>
        public OleDbConnection Connection()
        {
            return m_conn;
        }
    }
}
