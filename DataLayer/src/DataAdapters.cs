/*
 * Sets up one shared Jet OLE DB connection and a set of public data adapters that callers use to
 * fill and save DataSets for string history, startup validation and report tables. The constructor
 * runs InitializeComponent, which first creates every command and adapter and then configures
 * them. Each command gets its SQL inline or from the class resources, is bound to the one
 * connection and receives parameters mapped to source columns. Each adapter then gets its select,
 * insert, update and delete commands. Because all commands share a single connection, opening or
 * closing it affects every adapter at once.
 */
namespace DataLayer
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using JetOleDb;
    
    /// <summary>
    ///Represents a set of data commands and a database connection.
    ///</summary>
    public class DataAdapters : System.ComponentModel.Component {
        private JetOleDb.OleDbCommand sqliteSelectCommand1;        
        
        private JetOleDb.OleDbCommand sqliteInsertCommand1;
        
        private JetOleDb.OleDbCommand sqliteUpdateCommand1;
        
        /// <summary>
        /// Has insert, select and update commands but no delete command, and maps the source table
        /// "Table" to Startup_SAMValidation.
        /// </summary>
        public JetOleDb.OleDbDataAdapter adpStartup_SAMValidation;
        
        /// <summary>
        /// The only connection object; every command in this class is assigned to it, and its
        /// connection string is set in InitializeComponent.
        /// </summary>
        private JetOleDb.OleDbConnection OleDbConection1;
        
        private JetOleDb.OleDbCommand sqliteSelectCommand2;
        
        private JetOleDb.OleDbCommand sqliteInsertCommand2;
        
        private JetOleDb.OleDbCommand sqliteUpdateCommand2;
        
        private JetOleDb.OleDbCommand sqliteDeleteCommand1;
        
        private JetOleDb.OleDbCommand sqLiteCommand1;
        
        private JetOleDb.OleDbCommand sqLiteCommand2;
        
        private JetOleDb.OleDbCommand sqLiteCommand3;
        
        private JetOleDb.OleDbCommand sqLiteCommand4;
        
        /// <summary>
        /// Its select returns resistance history for one BatteryID, StringID and CellIndex.
        /// </summary>
        public JetOleDb.OleDbDataAdapter adpStringHistoryCellRes;
        
        public JetOleDb.OleDbDataAdapter adpStringHistoryIntertierRes;
        
        public JetOleDb.OleDbDataAdapter adpStringHistoryRecords;
        
        private JetOleDb.OleDbCommand sqLiteCommand5;
        
        private JetOleDb.OleDbCommand sqLiteCommand6;
        
        private JetOleDb.OleDbCommand sqLiteCommand7;
        
        private JetOleDb.OleDbCommand sqLiteCommand8;
        
        public JetOleDb.OleDbDataAdapter adpStringHistoryCellData;
        
        private JetOleDb.OleDbCommand sqLiteCommand9;
        
        private JetOleDb.OleDbCommand sqLiteCommand10;
        
        private JetOleDb.OleDbCommand sqLiteCommand11;
        
        private JetOleDb.OleDbCommand sqLiteCommand12;
        
        public JetOleDb.OleDbDataAdapter adpStringHistoryAlarms;
        
        private JetOleDb.OleDbCommand sqLiteCommand13;
        
        private JetOleDb.OleDbCommand sqLiteCommand14;
        
        private JetOleDb.OleDbCommand sqLiteCommand15;
        
        private JetOleDb.OleDbCommand sqLiteCommand16;
        
        private JetOleDb.OleDbCommand sqliteSelectCommand4;
        
        private JetOleDb.OleDbCommand sqliteInsertCommand4;
        
        private JetOleDb.OleDbCommand sqliteUpdateCommand4;
        
        private JetOleDb.OleDbCommand sqliteDeleteCommand3;
        
        /// <summary>
        /// Rows are identified by LinkerSerialNumber, BAM_NODE_ID, ReadingType and CellID; the
        /// update command reads these from the Original row version, so a row whose key was edited
        /// still targets its stored record.
        /// </summary>
        public JetOleDb.OleDbDataAdapter adpStartup_BAMValidationCellDetail;
        
        /// <summary>
        /// Its select reads StringHistoryCellRes rows for one battery and string at one exact
        /// RecordTime, rather than per cell index.
        /// </summary>
        public JetOleDb.OleDbDataAdapter adpStringHistoryCellResPairs;
        
        private JetOleDb.OleDbCommand sqLiteCommand17;
        
        private JetOleDb.OleDbCommand sqLiteCommand18;
        
        private JetOleDb.OleDbCommand sqLiteCommand19;
        
        private JetOleDb.OleDbCommand sqLiteCommand20;
        
        /// <summary>
        /// Its select reads CellVoltage and CellTemperature from StringHistoryCellData for one
        /// battery, string and exact RecordTime.
        /// </summary>
        public JetOleDb.OleDbDataAdapter adpStringHistoryCell_RtPairs;
        
        private JetOleDb.OleDbCommand sqLiteCommand21;
        
        private JetOleDb.OleDbCommand sqLiteCommand22;
        
        private JetOleDb.OleDbCommand sqLiteCommand23;
        
        private JetOleDb.OleDbCommand sqLiteCommand24;
        
        /// <summary>
        /// Its select is fixed to Customer_ID = 1, and its insert parameters carry no source
        /// column, so their values must be set on the command before it runs.
        /// </summary>
        public JetOleDb.OleDbDataAdapter adpCustomerInfo;
        
        private JetOleDb.OleDbCommand oleDbCmdCustomerInfoDelete;
        
        private JetOleDb.OleDbCommand oleDbCmdCustomerInfoInsert;
        
        private JetOleDb.OleDbCommand oleDbCmdCustomerInfoSelect;
        
        private JetOleDb.OleDbCommand oleDbCommand4;
        
        /// <summary>
        /// Its select is fixed to Location_ID = 1; as with the customer adapter, its insert
        /// parameter values must be set directly.
        /// </summary>
        public JetOleDb.OleDbDataAdapter adpLocationInfo;
        
        private JetOleDb.OleDbCommand oleDbCmdLocationInfoDelete;
        
        private JetOleDb.OleDbCommand oleDbCmdLocationInfoInsert;
        
        private JetOleDb.OleDbCommand oleDbCmdLocationInfoSelect;
        
        private JetOleDb.OleDbCommand oleDbCommand5;
        
        public JetOleDb.OleDbDataAdapter adpBatteryInfo;
        
        private JetOleDb.OleDbCommand oleDbCommand1;
        
        private JetOleDb.OleDbCommand oleDbCommand2;
        
        private JetOleDb.OleDbCommand oleDbCommand3;
        
        private JetOleDb.OleDbCommand oleDbCommand6;
        
        /// <summary>
        /// Its select returns every column of Reports_StringInfo for one String_ID, bound to the
        /// Current row version.
        /// </summary>
        public JetOleDb.OleDbDataAdapter adpStringInfo;
        
        private JetOleDb.OleDbCommand oleDbCommand7;
        
        private JetOleDb.OleDbCommand oleDbCommand8;
        
        private JetOleDb.OleDbCommand oleDbCommand9;
        
        private JetOleDb.OleDbCommand oleDbCommand10;
        
        public JetOleDb.OleDbDataAdapter adpCellThresholds;
        
        private JetOleDb.OleDbCommand oleDbCommand11;
        
        private JetOleDb.OleDbCommand oleDbCommand12;
        
        private JetOleDb.OleDbCommand oleDbCommand13;
        
        private JetOleDb.OleDbCommand oleDbCommand14;
        
        public JetOleDb.OleDbDataAdapter adpCVStringDetailDates;
        
        private JetOleDb.OleDbCommand oleDbCommand15;
        
        private JetOleDb.OleDbCommand oleDbCommand16;
        
        private JetOleDb.OleDbCommand oleDbCommand17;
        
        private JetOleDb.OleDbCommand oleDbCommand18;
        
        public JetOleDb.OleDbDataAdapter adpCellHistoryData_wThresholdInfo;
        
        private JetOleDb.OleDbCommand oleDbCommand19;
        
        private JetOleDb.OleDbCommand oleDbCommand20;
        
        private JetOleDb.OleDbCommand oleDbCommand21;
        
        private JetOleDb.OleDbCommand oleDbCommand22;
        
        /// <summary>
        /// InitializeComponent never assigns this, so it stays null and Dispose goes straight to
        /// base.Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        
        /// <summary>
        ///Конструктор по умолчанию.
        ///</summary>
        public DataAdapters() {
            // No adapter has commands or a connection until this call completes.
            this.InitializeComponent();
        }
        
        /// <summary>
        ///Освобождение всех используемых ресурсов.
        ///</summary>
        protected override void Dispose(bool disposing) {
            if ((disposing && (components != null))) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// All objects are created before any is configured, so an adapter can refer to a command
        /// that is set up later in the method; ComponentResourceManager supplies the longer SQL
        /// under keys named after each command.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataAdapters));
            this.sqliteSelectCommand1 = new JetOleDb.OleDbCommand();
            this.OleDbConection1 = new JetOleDb.OleDbConnection();
            this.sqliteInsertCommand1 = new JetOleDb.OleDbCommand();
            this.sqliteUpdateCommand1 = new JetOleDb.OleDbCommand();
            this.adpStartup_SAMValidation = new JetOleDb.OleDbDataAdapter();
            this.sqliteSelectCommand2 = new JetOleDb.OleDbCommand();
            this.sqliteInsertCommand2 = new JetOleDb.OleDbCommand();
            this.sqliteUpdateCommand2 = new JetOleDb.OleDbCommand();
            this.sqliteDeleteCommand1 = new JetOleDb.OleDbCommand();
            this.adpStringHistoryCellRes = new JetOleDb.OleDbDataAdapter();
            this.adpStringHistoryIntertierRes = new JetOleDb.OleDbDataAdapter();
            this.sqLiteCommand1 = new JetOleDb.OleDbCommand();
            this.sqLiteCommand2 = new JetOleDb.OleDbCommand();
            this.sqLiteCommand3 = new JetOleDb.OleDbCommand();
            this.sqLiteCommand4 = new JetOleDb.OleDbCommand();
            this.adpStringHistoryRecords = new JetOleDb.OleDbDataAdapter();
            this.sqLiteCommand5 = new JetOleDb.OleDbCommand();
            this.sqLiteCommand6 = new JetOleDb.OleDbCommand();
            this.sqLiteCommand7 = new JetOleDb.OleDbCommand();
            this.sqLiteCommand8 = new JetOleDb.OleDbCommand();
            this.adpStringHistoryCellData = new JetOleDb.OleDbDataAdapter();
            this.sqLiteCommand9 = new JetOleDb.OleDbCommand();
            this.sqLiteCommand10 = new JetOleDb.OleDbCommand();
            this.sqLiteCommand11 = new JetOleDb.OleDbCommand();
            this.sqLiteCommand12 = new JetOleDb.OleDbCommand();
            this.adpStringHistoryAlarms = new JetOleDb.OleDbDataAdapter();
            this.sqLiteCommand13 = new JetOleDb.OleDbCommand();
            this.sqLiteCommand14 = new JetOleDb.OleDbCommand();
            this.sqLiteCommand15 = new JetOleDb.OleDbCommand();
            this.sqLiteCommand16 = new JetOleDb.OleDbCommand();
            this.sqliteSelectCommand4 = new JetOleDb.OleDbCommand();
            this.sqliteInsertCommand4 = new JetOleDb.OleDbCommand();
            this.sqliteUpdateCommand4 = new JetOleDb.OleDbCommand();
            this.sqliteDeleteCommand3 = new JetOleDb.OleDbCommand();
            this.adpStartup_BAMValidationCellDetail = new JetOleDb.OleDbDataAdapter();
            this.adpStringHistoryCellResPairs = new JetOleDb.OleDbDataAdapter();
            this.sqLiteCommand17 = new JetOleDb.OleDbCommand();
            this.sqLiteCommand18 = new JetOleDb.OleDbCommand();
            this.sqLiteCommand19 = new JetOleDb.OleDbCommand();
            this.sqLiteCommand20 = new JetOleDb.OleDbCommand();
            this.adpStringHistoryCell_RtPairs = new JetOleDb.OleDbDataAdapter();
            this.sqLiteCommand21 = new JetOleDb.OleDbCommand();
            this.sqLiteCommand22 = new JetOleDb.OleDbCommand();
            this.sqLiteCommand23 = new JetOleDb.OleDbCommand();
            this.sqLiteCommand24 = new JetOleDb.OleDbCommand();
            this.adpCustomerInfo = new JetOleDb.OleDbDataAdapter();
            this.oleDbCmdCustomerInfoDelete = new JetOleDb.OleDbCommand();
            this.oleDbCmdCustomerInfoInsert = new JetOleDb.OleDbCommand();
            this.oleDbCmdCustomerInfoSelect = new JetOleDb.OleDbCommand();
            this.oleDbCommand4 = new JetOleDb.OleDbCommand();
            this.adpLocationInfo = new JetOleDb.OleDbDataAdapter();
            this.oleDbCmdLocationInfoDelete = new JetOleDb.OleDbCommand();
            this.oleDbCmdLocationInfoInsert = new JetOleDb.OleDbCommand();
            this.oleDbCmdLocationInfoSelect = new JetOleDb.OleDbCommand();
            this.oleDbCommand5 = new JetOleDb.OleDbCommand();
            this.adpBatteryInfo = new JetOleDb.OleDbDataAdapter();
            this.oleDbCommand1 = new JetOleDb.OleDbCommand();
            this.oleDbCommand2 = new JetOleDb.OleDbCommand();
            this.oleDbCommand3 = new JetOleDb.OleDbCommand();
            this.oleDbCommand6 = new JetOleDb.OleDbCommand();
            this.adpStringInfo = new JetOleDb.OleDbDataAdapter();
            this.oleDbCommand7 = new JetOleDb.OleDbCommand();
            this.oleDbCommand8 = new JetOleDb.OleDbCommand();
            this.oleDbCommand9 = new JetOleDb.OleDbCommand();
            this.oleDbCommand10 = new JetOleDb.OleDbCommand();
            this.adpCellThresholds = new JetOleDb.OleDbDataAdapter();
            this.oleDbCommand11 = new JetOleDb.OleDbCommand();
            this.oleDbCommand12 = new JetOleDb.OleDbCommand();
            this.oleDbCommand13 = new JetOleDb.OleDbCommand();
            this.oleDbCommand14 = new JetOleDb.OleDbCommand();
            this.adpCVStringDetailDates = new JetOleDb.OleDbDataAdapter();
            this.oleDbCommand15 = new JetOleDb.OleDbCommand();
            this.oleDbCommand16 = new JetOleDb.OleDbCommand();
            this.oleDbCommand17 = new JetOleDb.OleDbCommand();
            this.oleDbCommand18 = new JetOleDb.OleDbCommand();
            this.adpCellHistoryData_wThresholdInfo = new JetOleDb.OleDbDataAdapter();
            this.oleDbCommand19 = new JetOleDb.OleDbCommand();
            this.oleDbCommand20 = new JetOleDb.OleDbCommand();
            this.oleDbCommand21 = new JetOleDb.OleDbCommand();
            this.oleDbCommand22 = new JetOleDb.OleDbCommand();
            // 
            // sqliteSelectCommand1
            // 
            this.sqliteSelectCommand1.CommandText = resources.GetString("sqliteSelectCommand1.CommandText");
            this.sqliteSelectCommand1.Connection = this.OleDbConection1;
            this.sqliteSelectCommand1.Parameters.AddRange(new JetOleDb.OleDbParameter[] {
                        new JetOleDb.OleDbParameter("@LinkerSerialNumber", JetOleDb.OleDbType.VarWChar, 30, "LinkerSerialNumber"),
                        new JetOleDb.OleDbParameter("@SAM_NODE_ID", JetOleDb.OleDbType.VarWChar, 2, "SAM_NODE_ID")});
            // 
            // OleDbConection1
            // 
            this.OleDbConection1.ConnectionString = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=..\NewMiniBatteryExplorer\bin\Debug\BDSUReport.mdb";
            // 
            // sqliteInsertCommand1
            // 
            this.sqliteInsertCommand1.CommandText = resources.GetString("sqliteInsertCommand1.CommandText");
            this.sqliteInsertCommand1.Connection = this.OleDbConection1;
            this.sqliteInsertCommand1.Parameters.AddRange(new JetOleDb.OleDbParameter[] {
                        new JetOleDb.OleDbParameter("@LinkerSerialNumber", JetOleDb.OleDbType.VarWChar, 30, "LinkerSerialNumber"),
                        new JetOleDb.OleDbParameter("@SAM_NODE_ID", JetOleDb.OleDbType.VarWChar, 2, "SAM_NODE_ID"),
                        new JetOleDb.OleDbParameter("@SAMSeqNumber", JetOleDb.OleDbType.VarWChar, 2, "SAMSeqNumber"),
                        new JetOleDb.OleDbParameter("@TagID", JetOleDb.OleDbType.VarWChar, 30, "TagID"),
                        new JetOleDb.OleDbParameter("@StringCurrentTransRatio", JetOleDb.OleDbType.VarWChar, 8, "StringCurrentTransRatio"),
                        new JetOleDb.OleDbParameter("@RippleCurrentTransRatio", JetOleDb.OleDbType.VarWChar, 8, "RippleCurrentTransRatio"),
                        new JetOleDb.OleDbParameter("@FloatCurrentTransRatio", JetOleDb.OleDbType.VarWChar, 8, "FloatCurrentTransRatio"),
                        new JetOleDb.OleDbParameter("@StringCurrentTransRatioUser", JetOleDb.OleDbType.VarWChar, 8, "StringCurrentTransRatioUser"),
                        new JetOleDb.OleDbParameter("@RippleCurrentTransRatioUser", JetOleDb.OleDbType.VarWChar, 8, "RippleCurrentTransRatioUser"),
                        new JetOleDb.OleDbParameter("@FloatCurrentTransRatioUser", JetOleDb.OleDbType.VarWChar, 8, "FloatCurrentTransRatioUser"),
                        new JetOleDb.OleDbParameter("@StringCurrent", JetOleDb.OleDbType.VarWChar, 8, "StringCurrent"),
                        new JetOleDb.OleDbParameter("@RippleCurrent", JetOleDb.OleDbType.VarWChar, 8, "RippleCurrent"),
                        new JetOleDb.OleDbParameter("@FloatCurrent", JetOleDb.OleDbType.VarWChar, 8, "FloatCurrent"),
                        new JetOleDb.OleDbParameter("@AmbientTemperature1", JetOleDb.OleDbType.VarWChar, 8, "AmbientTemperature1"),
                        new JetOleDb.OleDbParameter("@AmbientTemperature2", JetOleDb.OleDbType.VarWChar, 8, "AmbientTemperature2"),
                        new JetOleDb.OleDbParameter("@StringCurrentUser", JetOleDb.OleDbType.VarWChar, 8, "StringCurrentUser"),
                        new JetOleDb.OleDbParameter("@RippleCurrentUser", JetOleDb.OleDbType.VarWChar, 8, "RippleCurrentUser"),
                        new JetOleDb.OleDbParameter("@FloatCurrentUser", JetOleDb.OleDbType.VarWChar, 8, "FloatCurrentUser"),
                        new JetOleDb.OleDbParameter("@AmbientTemperature1User", JetOleDb.OleDbType.VarWChar, 8, "AmbientTemperature1User"),
                        new JetOleDb.OleDbParameter("@AmbientTemperature2User", JetOleDb.OleDbType.VarWChar, 8, "AmbientTemperature2User"),
                        new JetOleDb.OleDbParameter("@StringCurrentFlg", JetOleDb.OleDbType.VarWChar, 2, "StringCurrentFlg"),
                        new JetOleDb.OleDbParameter("@RippleCurrentFlg", JetOleDb.OleDbType.VarWChar, 2, "RippleCurrentFlg"),
                        new JetOleDb.OleDbParameter("@FloatCurrentFlg", JetOleDb.OleDbType.VarWChar, 2, "FloatCurrentFlg"),
                        new JetOleDb.OleDbParameter("@AmbientTemperature1Flg", JetOleDb.OleDbType.VarWChar, 2, "AmbientTemperature1Flg"),
                        new JetOleDb.OleDbParameter("@AmbientTemperature2Flg", JetOleDb.OleDbType.VarWChar, 2, "AmbientTemperature2Flg"),
                        new JetOleDb.OleDbParameter("@RowUpdUser", JetOleDb.OleDbType.VarWChar, 40, "RowUpdUser"),
                        new JetOleDb.OleDbParameter("@RowUpdDateTime", JetOleDb.OleDbType.VarWChar, 8, "RowUpdDateTime")});
            // 
            // sqliteUpdateCommand1
            // 
            this.sqliteUpdateCommand1.CommandText = resources.GetString("sqliteUpdateCommand1.CommandText");
            this.sqliteUpdateCommand1.Connection = this.OleDbConection1;
            this.sqliteUpdateCommand1.Parameters.AddRange(new JetOleDb.OleDbParameter[] {
                        new JetOleDb.OleDbParameter("@SAMSeqNumber", JetOleDb.OleDbType.VarWChar, 2, "SAMSeqNumber"),
                        new JetOleDb.OleDbParameter("@TagID", JetOleDb.OleDbType.VarWChar, 30, "TagID"),
                        new JetOleDb.OleDbParameter("@StringCurrentTransRatio", JetOleDb.OleDbType.VarWChar, 8, "StringCurrentTransRatio"),
                        new JetOleDb.OleDbParameter("@RippleCurrentTransRatio", JetOleDb.OleDbType.VarWChar, 8, "RippleCurrentTransRatio"),
                        new JetOleDb.OleDbParameter("@FloatCurrentTransRatio", JetOleDb.OleDbType.VarWChar, 8, "FloatCurrentTransRatio"),
                        new JetOleDb.OleDbParameter("@StringCurrentTransRatioUser", JetOleDb.OleDbType.VarWChar, 8, "StringCurrentTransRatioUser"),
                        new JetOleDb.OleDbParameter("@RippleCurrentTransRatioUser", JetOleDb.OleDbType.VarWChar, 8, "RippleCurrentTransRatioUser"),
                        new JetOleDb.OleDbParameter("@FloatCurrentTransRatioUser", JetOleDb.OleDbType.VarWChar, 8, "FloatCurrentTransRatioUser"),
                        new JetOleDb.OleDbParameter("@StringCurrent", JetOleDb.OleDbType.VarWChar, 8, "StringCurrent"),
                        new JetOleDb.OleDbParameter("@RippleCurrent", JetOleDb.OleDbType.VarWChar, 8, "RippleCurrent"),
                        new JetOleDb.OleDbParameter("@FloatCurrent", JetOleDb.OleDbType.VarWChar, 8, "FloatCurrent"),
                        new JetOleDb.OleDbParameter("@AmbientTemperature1", JetOleDb.OleDbType.VarWChar, 8, "AmbientTemperature1"),
                        new JetOleDb.OleDbParameter("@AmbientTemperature2", JetOleDb.OleDbType.VarWChar, 8, "AmbientTemperature2"),
                        new JetOleDb.OleDbParameter("@StringCurrentUser", JetOleDb.OleDbType.VarWChar, 8, "StringCurrentUser"),
                        new JetOleDb.OleDbParameter("@RippleCurrentUser", JetOleDb.OleDbType.VarWChar, 8, "RippleCurrentUser"),
                        new JetOleDb.OleDbParameter("@FloatCurrentUser", JetOleDb.OleDbType.VarWChar, 8, "FloatCurrentUser"),
                        new JetOleDb.OleDbParameter("@AmbientTemperature1User", JetOleDb.OleDbType.VarWChar, 8, "AmbientTemperature1User"),
                        new JetOleDb.OleDbParameter("@AmbientTemperature2User", JetOleDb.OleDbType.VarWChar, 8, "AmbientTemperature2User"),
                        new JetOleDb.OleDbParameter("@StringCurrentFlg", JetOleDb.OleDbType.VarWChar, 2, "StringCurrentFlg"),
                        new JetOleDb.OleDbParameter("@RippleCurrentFlg", JetOleDb.OleDbType.VarWChar, 2, "RippleCurrentFlg"),
                        new JetOleDb.OleDbParameter("@FloatCurrentFlg", JetOleDb.OleDbType.VarWChar, 2, "FloatCurrentFlg"),
                        new JetOleDb.OleDbParameter("@AmbientTemperature1Flg", JetOleDb.OleDbType.VarWChar, 2, "AmbientTemperature1Flg"),
                        new JetOleDb.OleDbParameter("@AmbientTemperature2Flg", JetOleDb.OleDbType.VarWChar, 2, "AmbientTemperature2Flg"),
                        new JetOleDb.OleDbParameter("@RowUpdUser", JetOleDb.OleDbType.VarWChar, 40, "RowUpdUser"),
                        new JetOleDb.OleDbParameter("@RowUpdDateTime", JetOleDb.OleDbType.VarWChar, 8, "RowUpdDateTime"),
                        new JetOleDb.OleDbParameter("@LinkerSerialNumber", JetOleDb.OleDbType.VarWChar, 30, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "LinkerSerialNumber", System.Data.DataRowVersion.Original, null),
                        new JetOleDb.OleDbParameter("@SAM_NODE_ID", JetOleDb.OleDbType.VarWChar, 2, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "SAM_NODE_ID", System.Data.DataRowVersion.Original, null)});
            // 
            // adpStartup_SAMValidation
            // 
            this.adpStartup_SAMValidation.InsertCommand = this.sqliteInsertCommand1;
            this.adpStartup_SAMValidation.SelectCommand = this.sqliteSelectCommand1;
            this.adpStartup_SAMValidation.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
                        new System.Data.Common.DataTableMapping("Table", "Startup_SAMValidation", new System.Data.Common.DataColumnMapping[] {
                                new System.Data.Common.DataColumnMapping("LinkerSerialNumber", "LinkerSerialNumber"),
                                new System.Data.Common.DataColumnMapping("SAMID", "SAMID"),
                                new System.Data.Common.DataColumnMapping("StringCurrentTransRatio", "StringCurrentTransRatio"),
                                new System.Data.Common.DataColumnMapping("RippleCurrentTransRatio", "RippleCurrentTransRatio"),
                                new System.Data.Common.DataColumnMapping("FloatCurrentTransRatio", "FloatCurrentTransRatio"),
                                new System.Data.Common.DataColumnMapping("StringCurrentTransRatioUser", "StringCurrentTransRatioUser"),
                                new System.Data.Common.DataColumnMapping("RippleCurrentTransRatioUser", "RippleCurrentTransRatioUser"),
                                new System.Data.Common.DataColumnMapping("FloatCurrentTransRatioUser", "FloatCurrentTransRatioUser"),
                                new System.Data.Common.DataColumnMapping("StringCurrent", "StringCurrent"),
                                new System.Data.Common.DataColumnMapping("RippleCurrent", "RippleCurrent"),
                                new System.Data.Common.DataColumnMapping("FloatCurrent", "FloatCurrent"),
                                new System.Data.Common.DataColumnMapping("AmbientTemperature1", "AmbientTemperature1"),
                                new System.Data.Common.DataColumnMapping("AmbientTemperature2", "AmbientTemperature2"),
                                new System.Data.Common.DataColumnMapping("StringCurrentUser", "StringCurrentUser"),
                                new System.Data.Common.DataColumnMapping("RippleCurrentUser", "RippleCurrentUser"),
                                new System.Data.Common.DataColumnMapping("FloatCurrentUser", "FloatCurrentUser"),
                                new System.Data.Common.DataColumnMapping("AmbientTemperature1User", "AmbientTemperature1User"),
                                new System.Data.Common.DataColumnMapping("AmbientTemperature2User", "AmbientTemperature2User"),
                                new System.Data.Common.DataColumnMapping("StringCurrentFlg", "StringCurrentFlg"),
                                new System.Data.Common.DataColumnMapping("RippleCurrentFlg", "RippleCurrentFlg"),
                                new System.Data.Common.DataColumnMapping("FloatCurrentFlg", "FloatCurrentFlg"),
                                new System.Data.Common.DataColumnMapping("AmbientTemperature1Flg", "AmbientTemperature1Flg"),
                                new System.Data.Common.DataColumnMapping("AmbientTemperature2Flg", "AmbientTemperature2Flg"),
                                new System.Data.Common.DataColumnMapping("RowUpdUser", "RowUpdUser"),
                                new System.Data.Common.DataColumnMapping("RowUpdDateTime", "RowUpdDateTime")})});
            this.adpStartup_SAMValidation.UpdateCommand = this.sqliteUpdateCommand1;
            // 
            // sqliteSelectCommand2
            // 
            this.sqliteSelectCommand2.CommandText = @"SELECT     InternalResistance, IntercellResistance, RecordTime
FROM         StringHistoryCellRes
WHERE     (BatteryID = @BatteryID) AND (StringID = @StringID) AND (CellIndex = @CellIndex)";
            this.sqliteSelectCommand2.Connection = this.OleDbConection1;
            this.sqliteSelectCommand2.Parameters.AddRange(new JetOleDb.OleDbParameter[] {
                        new JetOleDb.OleDbParameter("@BatteryID", JetOleDb.OleDbType.Integer, 0, "BatteryID"),
                        new JetOleDb.OleDbParameter("@StringID", JetOleDb.OleDbType.Integer, 0, "StringID"),
                        new JetOleDb.OleDbParameter("@CellIndex", JetOleDb.OleDbType.Integer, 0, "CellIndex"),
                        new JetOleDb.OleDbParameter("@BatteryID", JetOleDb.OleDbType.Integer, 0, "BatteryID"),
                        new JetOleDb.OleDbParameter("@StringID", JetOleDb.OleDbType.Integer, 0, "StringID"),
                        new JetOleDb.OleDbParameter("@RecordTime", JetOleDb.OleDbType.Date, 0, "RecordTime"),
                        new JetOleDb.OleDbParameter("@CellIndex", JetOleDb.OleDbType.Integer, 0, "CellIndex"),
                        new JetOleDb.OleDbParameter("@InternalResistance", JetOleDb.OleDbType.Integer, 0, "InternalResistance"),
                        new JetOleDb.OleDbParameter("@IntercellResistance", JetOleDb.OleDbType.Integer, 0, "IntercellResistance")});
            // 
            // sqliteInsertCommand2
            // 
            this.sqliteInsertCommand2.CommandText = resources.GetString("sqliteInsertCommand2.CommandText");
            this.sqliteInsertCommand2.Connection = this.OleDbConection1;
            // 
            // sqliteUpdateCommand2
            // 
            this.sqliteUpdateCommand2.Connection = this.OleDbConection1;
            // 
            // sqliteDeleteCommand1
            // 
            this.sqliteDeleteCommand1.CommandText = "DELETE FROM StringHistoryCellRes";
            this.sqliteDeleteCommand1.Connection = this.OleDbConection1;
            // 
            // adpStringHistoryCellRes
            // 
            this.adpStringHistoryCellRes.DeleteCommand = this.sqliteDeleteCommand1;
            this.adpStringHistoryCellRes.InsertCommand = this.sqliteInsertCommand2;
            this.adpStringHistoryCellRes.SelectCommand = this.sqliteSelectCommand2;
            this.adpStringHistoryCellRes.UpdateCommand = this.sqliteUpdateCommand2;
            // 
            // adpStringHistoryIntertierRes
            // 
            this.adpStringHistoryIntertierRes.DeleteCommand = this.sqLiteCommand1;
            this.adpStringHistoryIntertierRes.InsertCommand = this.sqLiteCommand2;
            this.adpStringHistoryIntertierRes.SelectCommand = this.sqLiteCommand3;
            this.adpStringHistoryIntertierRes.UpdateCommand = this.sqLiteCommand4;
            // 
            // sqLiteCommand1
            // 
            this.sqLiteCommand1.CommandText = "DELETE FROM StringHistoryIntertierRes";
            this.sqLiteCommand1.Connection = this.OleDbConection1;
            // 
            // sqLiteCommand2
            // 
            this.sqLiteCommand2.CommandText = resources.GetString("sqLiteCommand2.CommandText");
            this.sqLiteCommand2.Connection = this.OleDbConection1;
            this.sqLiteCommand2.Parameters.AddRange(new JetOleDb.OleDbParameter[] {
                        new JetOleDb.OleDbParameter("@BatteryID", JetOleDb.OleDbType.Integer, 0, "BatteryID"),
                        new JetOleDb.OleDbParameter("@StringID", JetOleDb.OleDbType.Integer, 0, "StringID"),
                        new JetOleDb.OleDbParameter("@RecordTime", JetOleDb.OleDbType.Date, 0, "RecordTime"),
                        new JetOleDb.OleDbParameter("@ITIndex", JetOleDb.OleDbType.Integer, 0, "ITIndex"),
                        new JetOleDb.OleDbParameter("@IntertierResistance", JetOleDb.OleDbType.Integer, 0, "IntertierResistance")});
            // 
            // sqLiteCommand3
            // 
            this.sqLiteCommand3.CommandText = @"SELECT     IntertierResistance, RecordTime
FROM         StringHistoryIntertierRes
WHERE     (BatteryID = @BatteryID) AND (StringID = @StringID) AND (ITIndex = @ITIndex)";
            this.sqLiteCommand3.Connection = this.OleDbConection1;
            this.sqLiteCommand3.Parameters.AddRange(new JetOleDb.OleDbParameter[] {
                        new JetOleDb.OleDbParameter("@BatteryID", JetOleDb.OleDbType.Integer, 0, "BatteryID"),
                        new JetOleDb.OleDbParameter("@StringID", JetOleDb.OleDbType.Integer, 0, "StringID"),
                        new JetOleDb.OleDbParameter("@ITIndex", JetOleDb.OleDbType.Integer, 0, "ITIndex")});
            // 
            // sqLiteCommand4
            // 
            this.sqLiteCommand4.Connection = this.OleDbConection1;
            // 
            // adpStringHistoryRecords
            // 
            this.adpStringHistoryRecords.DeleteCommand = this.sqLiteCommand5;
            this.adpStringHistoryRecords.InsertCommand = this.sqLiteCommand6;
            this.adpStringHistoryRecords.SelectCommand = this.sqLiteCommand7;
            this.adpStringHistoryRecords.UpdateCommand = this.sqLiteCommand8;
            // 
            // sqLiteCommand5
            // 
            this.sqLiteCommand5.CommandText = "DELETE FROM StringHistoryRecords";
            this.sqLiteCommand5.Connection = this.OleDbConection1;
            // 
            // sqLiteCommand6
            // 
            this.sqLiteCommand6.CommandText = resources.GetString("sqLiteCommand6.CommandText");
            this.sqLiteCommand6.Connection = this.OleDbConection1;
            this.sqLiteCommand6.Parameters.AddRange(new JetOleDb.OleDbParameter[] {
                        new JetOleDb.OleDbParameter("@BatteryID", JetOleDb.OleDbType.Integer, 0, "BatteryID"),
                        new JetOleDb.OleDbParameter("@StringID", JetOleDb.OleDbType.Integer, 0, "StringID"),
                        new JetOleDb.OleDbParameter("@RecordTime", JetOleDb.OleDbType.Date, 0, "RecordTime"),
                        new JetOleDb.OleDbParameter("@OverallVoltage", JetOleDb.OleDbType.Double, 0, "OverallVoltage"),
                        new JetOleDb.OleDbParameter("@StringCurrent", JetOleDb.OleDbType.Double, 0, "StringCurrent"),
                        new JetOleDb.OleDbParameter("@FloatCurrent", JetOleDb.OleDbType.Double, 0, "FloatCurrent"),
                        new JetOleDb.OleDbParameter("@RippleCurrent", JetOleDb.OleDbType.Double, 0, "RippleCurrent"),
                        new JetOleDb.OleDbParameter("@AmbientTemperature1", JetOleDb.OleDbType.Double, 0, "AmbientTemperature1"),
                        new JetOleDb.OleDbParameter("@AmbientTemperature2", JetOleDb.OleDbType.Double, 0, "AmbientTemperature2")});
            // 
            // sqLiteCommand7
            // 
            this.sqLiteCommand7.CommandText = resources.GetString("sqLiteCommand7.CommandText");
            this.sqLiteCommand7.Connection = this.OleDbConection1;
            this.sqLiteCommand7.Parameters.AddRange(new JetOleDb.OleDbParameter[] {
                        new JetOleDb.OleDbParameter("@BatteryID", JetOleDb.OleDbType.Integer, 0, "BatteryID"),
                        new JetOleDb.OleDbParameter("@StringID", JetOleDb.OleDbType.Integer, 0, "StringID")});
            // 
            // sqLiteCommand8
            // 
            this.sqLiteCommand8.Connection = this.OleDbConection1;
            // 
            // adpStringHistoryCellData
            // 
            this.adpStringHistoryCellData.DeleteCommand = this.sqLiteCommand9;
            this.adpStringHistoryCellData.InsertCommand = this.sqLiteCommand10;
            this.adpStringHistoryCellData.SelectCommand = this.sqLiteCommand11;
            this.adpStringHistoryCellData.UpdateCommand = this.sqLiteCommand12;
            // 
            // sqLiteCommand9
            // 
            this.sqLiteCommand9.CommandText = "DELETE FROM StringHistoryCellData";
            this.sqLiteCommand9.Connection = this.OleDbConection1;
            // 
            // sqLiteCommand10
            // 
            this.sqLiteCommand10.CommandText = resources.GetString("sqLiteCommand10.CommandText");
            this.sqLiteCommand10.Connection = this.OleDbConection1;
            this.sqLiteCommand10.Parameters.AddRange(new JetOleDb.OleDbParameter[] {
                        new JetOleDb.OleDbParameter("@BatteryID", JetOleDb.OleDbType.Integer, 0, "BatteryID"),
                        new JetOleDb.OleDbParameter("@StringID", JetOleDb.OleDbType.Integer, 0, "StringID"),
                        new JetOleDb.OleDbParameter("@RecordTime", JetOleDb.OleDbType.VarWChar, 0, "RecordTime"),
                        new JetOleDb.OleDbParameter("@CellIndex", JetOleDb.OleDbType.Integer, 0, "CellIndex"),
                        new JetOleDb.OleDbParameter("@CellVoltage", JetOleDb.OleDbType.Double, 0, "CellVoltage"),
                        new JetOleDb.OleDbParameter("@CellTemperature", JetOleDb.OleDbType.Double, 0, "CellTemperature")});
            // 
            // sqLiteCommand11
            // 
            this.sqLiteCommand11.CommandText = resources.GetString("sqLiteCommand11.CommandText");
            this.sqLiteCommand11.Connection = this.OleDbConection1;
            this.sqLiteCommand11.Parameters.AddRange(new JetOleDb.OleDbParameter[] {
                        new JetOleDb.OleDbParameter("@BatteryID", JetOleDb.OleDbType.Integer, 0, "BatteryID"),
                        new JetOleDb.OleDbParameter("@StringID", JetOleDb.OleDbType.Integer, 0, "StringID"),
                        new JetOleDb.OleDbParameter("@CellIndex", JetOleDb.OleDbType.Integer, 0, "CellIndex")});
            // 
            // sqLiteCommand12
            // 
            this.sqLiteCommand12.Connection = this.OleDbConection1;
            // 
            // adpStringHistoryAlarms
            // 
            this.adpStringHistoryAlarms.DeleteCommand = this.sqLiteCommand13;
            this.adpStringHistoryAlarms.InsertCommand = this.sqLiteCommand14;
            this.adpStringHistoryAlarms.SelectCommand = this.sqLiteCommand15;
            this.adpStringHistoryAlarms.UpdateCommand = this.sqLiteCommand16;
            // 
            // sqLiteCommand13
            // 
            this.sqLiteCommand13.CommandText = "DELETE FROM StringHistoryAlarms";
            this.sqLiteCommand13.Connection = this.OleDbConection1;
            // 
            // sqLiteCommand14
            // 
            this.sqLiteCommand14.CommandText = resources.GetString("sqLiteCommand14.CommandText");
            this.sqLiteCommand14.Connection = this.OleDbConection1;
            this.sqLiteCommand14.Parameters.AddRange(new JetOleDb.OleDbParameter[] {
                        new JetOleDb.OleDbParameter("@EventBitField", JetOleDb.OleDbType.Integer, 0, "eventBitField"),
                        new JetOleDb.OleDbParameter("@EventTime", JetOleDb.OleDbType.Date, 0, "eventTime"),
                        new JetOleDb.OleDbParameter("@BatteryID", JetOleDb.OleDbType.Integer, 0, "BatteryID"),
                        new JetOleDb.OleDbParameter("@StringID", JetOleDb.OleDbType.Integer, 0, "StringID"),
                        new JetOleDb.OleDbParameter("@CellNumber", JetOleDb.OleDbType.Integer, 0, "CellNumber"),
                        new JetOleDb.OleDbParameter("@EventIdentifier", JetOleDb.OleDbType.Integer, 0, "eventIdentifier"),
                        new JetOleDb.OleDbParameter("@EventStateType", JetOleDb.OleDbType.Integer, 0, "eventStateType"),
                        new JetOleDb.OleDbParameter("@EventPeakValue", JetOleDb.OleDbType.Integer, 0, "eventpeakValue"),
                        new JetOleDb.OleDbParameter("@EventThreshold", JetOleDb.OleDbType.Integer, 0, "eventThreshold")});
            // 
            // sqLiteCommand15
            // 
            this.sqLiteCommand15.CommandText = resources.GetString("sqLiteCommand15.CommandText");
            this.sqLiteCommand15.Connection = this.OleDbConection1;
            this.sqLiteCommand15.Parameters.AddRange(new JetOleDb.OleDbParameter[] {
                        new JetOleDb.OleDbParameter("@BatteryID", JetOleDb.OleDbType.Integer, 0, "BatteryID"),
                        new JetOleDb.OleDbParameter("@StringID", JetOleDb.OleDbType.Integer, 0, "StringID")});
            // 
            // sqLiteCommand16
            // 
            this.sqLiteCommand16.Connection = this.OleDbConection1;
            // 
            // sqliteSelectCommand4
            // 
            this.sqliteSelectCommand4.CommandText = resources.GetString("sqliteSelectCommand4.CommandText");
            this.sqliteSelectCommand4.Connection = this.OleDbConection1;
            this.sqliteSelectCommand4.Parameters.AddRange(new JetOleDb.OleDbParameter[] {
                        new JetOleDb.OleDbParameter("@LinkerSerialNumber", JetOleDb.OleDbType.VarWChar, 30, "LinkerSerialNumber"),
                        new JetOleDb.OleDbParameter("@BAM_NODE_ID", JetOleDb.OleDbType.SmallInt, 0, "BAM_NODE_ID")});
            // 
            // sqliteInsertCommand4
            // 
            this.sqliteInsertCommand4.CommandText = resources.GetString("sqliteInsertCommand4.CommandText");
            this.sqliteInsertCommand4.Connection = this.OleDbConection1;
            this.sqliteInsertCommand4.Parameters.AddRange(new JetOleDb.OleDbParameter[] {
                        new JetOleDb.OleDbParameter("@LinkerSerialNumber", JetOleDb.OleDbType.VarWChar, 30, "LinkerSerialNumber"),
                        new JetOleDb.OleDbParameter("@BAM_NODE_ID", JetOleDb.OleDbType.SmallInt, 0, "BAM_NODE_ID"),
                        new JetOleDb.OleDbParameter("@ReadingType", JetOleDb.OleDbType.VarWChar, 5, "ReadingType"),
                        new JetOleDb.OleDbParameter("@CellID", JetOleDb.OleDbType.SmallInt, 0, "CellID"),
                        new JetOleDb.OleDbParameter("@CellNum", JetOleDb.OleDbType.SmallInt, 0, "CellNum"),
                        new JetOleDb.OleDbParameter("@ReadingFromDevice", JetOleDb.OleDbType.Double, 0, "ReadingFromDevice"),
                        new JetOleDb.OleDbParameter("@ReadingFromUser", JetOleDb.OleDbType.Double, 0, "ReadingFromUser"),
                        new JetOleDb.OleDbParameter("@ReadingFlg", JetOleDb.OleDbType.SmallInt, 0, "ReadingFlg"),
                        new JetOleDb.OleDbParameter("@IsSelectedInValidation", JetOleDb.OleDbType.Boolean, 0, "IsSelectedInValidation"),
                        new JetOleDb.OleDbParameter("@RowUpdUser", JetOleDb.OleDbType.VarWChar, 40, "RowUpdUser"),
                        new JetOleDb.OleDbParameter("@RowUpdDateTime", JetOleDb.OleDbType.Date, 0, "RowUpdDateTime")});
            // 
            // sqliteUpdateCommand4
            // 
            this.sqliteUpdateCommand4.CommandText = resources.GetString("sqliteUpdateCommand4.CommandText");
            this.sqliteUpdateCommand4.Connection = this.OleDbConection1;
            this.sqliteUpdateCommand4.Parameters.AddRange(new JetOleDb.OleDbParameter[] {
                        new JetOleDb.OleDbParameter("@CellNum", JetOleDb.OleDbType.SmallInt, 0, "CellNum"),
                        new JetOleDb.OleDbParameter("@ReadingFromDevice", JetOleDb.OleDbType.Double, 0, "ReadingFromDevice"),
                        new JetOleDb.OleDbParameter("@ReadingFromUser", JetOleDb.OleDbType.Double, 0, "ReadingFromUser"),
                        new JetOleDb.OleDbParameter("@ReadingFlg", JetOleDb.OleDbType.SmallInt, 0, "ReadingFlg"),
                        new JetOleDb.OleDbParameter("@IsSelectedInValidation", JetOleDb.OleDbType.Boolean, 0, "IsSelectedInValidation"),
                        new JetOleDb.OleDbParameter("@RowUpdUser", JetOleDb.OleDbType.VarWChar, 40, "RowUpdUser"),
                        new JetOleDb.OleDbParameter("@RowUpdDateTime", JetOleDb.OleDbType.Date, 0, "RowUpdDateTime"),
                        new JetOleDb.OleDbParameter("@LinkerSerialNumber", JetOleDb.OleDbType.VarWChar, 30, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "LinkerSerialNumber", System.Data.DataRowVersion.Original, null),
                        new JetOleDb.OleDbParameter("@BAM_NODE_ID", JetOleDb.OleDbType.SmallInt, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "BAM_NODE_ID", System.Data.DataRowVersion.Original, null),
                        new JetOleDb.OleDbParameter("@ReadingType", JetOleDb.OleDbType.VarWChar, 5, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ReadingType", System.Data.DataRowVersion.Original, null),
                        new JetOleDb.OleDbParameter("@CellID", JetOleDb.OleDbType.SmallInt, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "CellID", System.Data.DataRowVersion.Original, null)});
            // 
            // sqliteDeleteCommand3
            // 
            this.sqliteDeleteCommand3.CommandText = @"DELETE FROM Startup_BAMValidationCellDetail
WHERE     (LinkerSerialNumber = @LinkerSerialNumber) AND (BAM_NODE_ID = @BAM_NODE_ID)";
            this.sqliteDeleteCommand3.Connection = this.OleDbConection1;
            this.sqliteDeleteCommand3.Parameters.AddRange(new JetOleDb.OleDbParameter[] {
                        new JetOleDb.OleDbParameter("@LinkerSerialNumber", JetOleDb.OleDbType.VarWChar, 30, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "LinkerSerialNumber", System.Data.DataRowVersion.Original, null),
                        new JetOleDb.OleDbParameter("@BAM_NODE_ID", JetOleDb.OleDbType.SmallInt, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "BAM_NODE_ID", System.Data.DataRowVersion.Original, null)});
            // 
            // adpStartup_BAMValidationCellDetail
            // 
            this.adpStartup_BAMValidationCellDetail.DeleteCommand = this.sqliteDeleteCommand3;
            this.adpStartup_BAMValidationCellDetail.InsertCommand = this.sqliteInsertCommand4;
            this.adpStartup_BAMValidationCellDetail.SelectCommand = this.sqliteSelectCommand4;
            this.adpStartup_BAMValidationCellDetail.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
                        new System.Data.Common.DataTableMapping("Table", "Startup_BAMValidationCellDetail", new System.Data.Common.DataColumnMapping[] {
                                new System.Data.Common.DataColumnMapping("LinkerSerialNumber", "LinkerSerialNumber"),
                                new System.Data.Common.DataColumnMapping("BAM_NODE_ID", "BAM_NODE_ID"),
                                new System.Data.Common.DataColumnMapping("ReadingType", "ReadingType"),
                                new System.Data.Common.DataColumnMapping("CellNum", "CellNum"),
                                new System.Data.Common.DataColumnMapping("ReadingFromDevice", "ReadingFromDevice"),
                                new System.Data.Common.DataColumnMapping("ReadingFromUser", "ReadingFromUser"),
                                new System.Data.Common.DataColumnMapping("ReadingFlg", "ReadingFlg"),
                                new System.Data.Common.DataColumnMapping("IsSelectedInValidationColumn", "IsSelectedInValidationColumn"),
                                new System.Data.Common.DataColumnMapping("RowUpdUser", "RowUpdUser"),
                                new System.Data.Common.DataColumnMapping("RowUpdDateTime", "RowUpdDateTime")})});
            this.adpStartup_BAMValidationCellDetail.UpdateCommand = this.sqliteUpdateCommand4;
            // 
            // adpStringHistoryCellResPairs
            // 
            this.adpStringHistoryCellResPairs.DeleteCommand = this.sqLiteCommand17;
            this.adpStringHistoryCellResPairs.InsertCommand = this.sqLiteCommand18;
            this.adpStringHistoryCellResPairs.SelectCommand = this.sqLiteCommand19;
            this.adpStringHistoryCellResPairs.UpdateCommand = this.sqLiteCommand20;
            // 
            // sqLiteCommand17
            // 
            this.sqLiteCommand17.CommandText = "DELETE FROM StringHistoryCellRes";
            this.sqLiteCommand17.Connection = this.OleDbConection1;
            // 
            // sqLiteCommand18
            // 
            this.sqLiteCommand18.Connection = this.OleDbConection1;
            this.sqLiteCommand18.Parameters.AddRange(new JetOleDb.OleDbParameter[] {
                        new JetOleDb.OleDbParameter("@BatteryID", JetOleDb.OleDbType.Integer, 0, "BatteryID"),
                        new JetOleDb.OleDbParameter("@StringID", JetOleDb.OleDbType.Integer, 0, "StringID"),
                        new JetOleDb.OleDbParameter("@RecordTime", JetOleDb.OleDbType.Date, 0, "RecordTime"),
                        new JetOleDb.OleDbParameter("@CellIndex", JetOleDb.OleDbType.Integer, 0, "CellIndex"),
                        new JetOleDb.OleDbParameter("@InternalResistance", JetOleDb.OleDbType.Integer, 0, "InternalResistance"),
                        new JetOleDb.OleDbParameter("@IntercellResistance", JetOleDb.OleDbType.Integer, 0, "IntercellResistance")});
            // 
            // sqLiteCommand19
            // 
            this.sqLiteCommand19.CommandText = @"SELECT     InternalResistance, IntercellResistance, RecordTime
FROM         StringHistoryCellRes
WHERE     (BatteryID = @BatteryID) AND (StringID = @StringID) AND (RecordTime = @RecordTime)";
            this.sqLiteCommand19.Connection = this.OleDbConection1;
            this.sqLiteCommand19.Parameters.AddRange(new JetOleDb.OleDbParameter[] {
                        new JetOleDb.OleDbParameter("@BatteryID", JetOleDb.OleDbType.Integer, 0, "BatteryID"),
                        new JetOleDb.OleDbParameter("@StringID", JetOleDb.OleDbType.Integer, 0, "StringID"),
                        new JetOleDb.OleDbParameter("@RecordTime", JetOleDb.OleDbType.Date, 0, "RecordTime")});
            // 
            // sqLiteCommand20
            // 
            this.sqLiteCommand20.Connection = this.OleDbConection1;
            // 
            // adpStringHistoryCell_RtPairs
            // 
            this.adpStringHistoryCell_RtPairs.DeleteCommand = this.sqLiteCommand21;
            this.adpStringHistoryCell_RtPairs.InsertCommand = this.sqLiteCommand22;
            this.adpStringHistoryCell_RtPairs.SelectCommand = this.sqLiteCommand23;
            this.adpStringHistoryCell_RtPairs.UpdateCommand = this.sqLiteCommand24;
            // 
            // sqLiteCommand21
            // 
            this.sqLiteCommand21.CommandText = "DELETE FROM StringHistoryCellRes";
            this.sqLiteCommand21.Connection = this.OleDbConection1;
            // 
            // sqLiteCommand22
            // 
            this.sqLiteCommand22.Connection = this.OleDbConection1;
            this.sqLiteCommand22.Parameters.AddRange(new JetOleDb.OleDbParameter[] {
                        new JetOleDb.OleDbParameter("@BatteryID", JetOleDb.OleDbType.Integer, 0, "BatteryID"),
                        new JetOleDb.OleDbParameter("@StringID", JetOleDb.OleDbType.Integer, 0, "StringID"),
                        new JetOleDb.OleDbParameter("@RecordTime", JetOleDb.OleDbType.Date, 0, "RecordTime"),
                        new JetOleDb.OleDbParameter("@CellIndex", JetOleDb.OleDbType.Integer, 0, "CellIndex"),
                        new JetOleDb.OleDbParameter("@InternalResistance", JetOleDb.OleDbType.Integer, 0, "InternalResistance"),
                        new JetOleDb.OleDbParameter("@IntercellResistance", JetOleDb.OleDbType.Integer, 0, "IntercellResistance")});
            // 
            // sqLiteCommand23
            // 
            this.sqLiteCommand23.CommandText = @"SELECT     CellVoltage, CellTemperature, RecordTime
FROM         StringHistoryCellData
WHERE     (BatteryID = @BatteryID) AND (StringID = @StringID) AND (RecordTime = @RecordTime)";
            this.sqLiteCommand23.Connection = this.OleDbConection1;
            this.sqLiteCommand23.Parameters.AddRange(new JetOleDb.OleDbParameter[] {
                        new JetOleDb.OleDbParameter("@BatteryID", JetOleDb.OleDbType.Integer, 0, "BatteryID"),
                        new JetOleDb.OleDbParameter("@StringID", JetOleDb.OleDbType.Integer, 0, "StringID"),
                        new JetOleDb.OleDbParameter("@RecordTime", JetOleDb.OleDbType.Date, 0, "RecordTime")});
            // 
            // sqLiteCommand24
            // 
            this.sqLiteCommand24.Connection = this.OleDbConection1;
            // 
            // adpCustomerInfo
            // 
            this.adpCustomerInfo.DeleteCommand = this.oleDbCmdCustomerInfoDelete;
            this.adpCustomerInfo.InsertCommand = this.oleDbCmdCustomerInfoInsert;
            this.adpCustomerInfo.SelectCommand = this.oleDbCmdCustomerInfoSelect;
            this.adpCustomerInfo.UpdateCommand = this.oleDbCommand4;
            // 
            // oleDbCmdCustomerInfoDelete
            // 
            this.oleDbCmdCustomerInfoDelete.CommandText = "DELETE FROM Reports_CustomerInfo";
            this.oleDbCmdCustomerInfoDelete.Connection = this.OleDbConection1;
            // 
            // oleDbCmdCustomerInfoInsert
            // 
            this.oleDbCmdCustomerInfoInsert.CommandText = resources.GetString("oleDbCmdCustomerInfoInsert.CommandText");
            this.oleDbCmdCustomerInfoInsert.Connection = this.OleDbConection1;
            this.oleDbCmdCustomerInfoInsert.Parameters.AddRange(new JetOleDb.OleDbParameter[] {
                        new JetOleDb.OleDbParameter("@Customer_ID", JetOleDb.OleDbType.Integer),
                        new JetOleDb.OleDbParameter("@Name", JetOleDb.OleDbType.VarWChar),
                        new JetOleDb.OleDbParameter("@City", JetOleDb.OleDbType.VarWChar),
                        new JetOleDb.OleDbParameter("@State", JetOleDb.OleDbType.VarWChar),
                        new JetOleDb.OleDbParameter("@Zip", JetOleDb.OleDbType.VarWChar),
                        new JetOleDb.OleDbParameter("@Contact", JetOleDb.OleDbType.VarWChar),
                        new JetOleDb.OleDbParameter("@PhoneNumber", JetOleDb.OleDbType.VarWChar),
                        new JetOleDb.OleDbParameter("@PhoneExt", JetOleDb.OleDbType.VarWChar),
                        new JetOleDb.OleDbParameter("@CellNumber", JetOleDb.OleDbType.VarWChar),
                        new JetOleDb.OleDbParameter("@FaxNumber", JetOleDb.OleDbType.VarWChar),
                        new JetOleDb.OleDbParameter("@Email", JetOleDb.OleDbType.VarWChar)});
            // 
            // oleDbCmdCustomerInfoSelect
            // 
            this.oleDbCmdCustomerInfoSelect.CommandText = @"SELECT     Customer_ID, Name, Address, City, State, Zip, Contact, PhoneNumber, PhoneExt, CellNumber, FaxNumber, Email
FROM         Reports_CustomerInfo
WHERE     (Customer_ID = 1)";
            this.oleDbCmdCustomerInfoSelect.Connection = this.OleDbConection1;
            // 
            // oleDbCommand4
            // 
            this.oleDbCommand4.Connection = this.OleDbConection1;
            // 
            // adpLocationInfo
            // 
            this.adpLocationInfo.DeleteCommand = this.oleDbCmdLocationInfoDelete;
            this.adpLocationInfo.InsertCommand = this.oleDbCmdLocationInfoInsert;
            this.adpLocationInfo.SelectCommand = this.oleDbCmdLocationInfoSelect;
            this.adpLocationInfo.UpdateCommand = this.oleDbCommand5;
            // 
            // oleDbCmdLocationInfoDelete
            // 
            this.oleDbCmdLocationInfoDelete.CommandText = "DELETE FROM Reports_LocationInfo";
            this.oleDbCmdLocationInfoDelete.Connection = this.OleDbConection1;
            // 
            // oleDbCmdLocationInfoInsert
            // 
            this.oleDbCmdLocationInfoInsert.CommandText = resources.GetString("oleDbCmdLocationInfoInsert.CommandText");
            this.oleDbCmdLocationInfoInsert.Connection = this.OleDbConection1;
            this.oleDbCmdLocationInfoInsert.Parameters.AddRange(new JetOleDb.OleDbParameter[] {
                        new JetOleDb.OleDbParameter("@Location_ID", JetOleDb.OleDbType.Integer),
                        new JetOleDb.OleDbParameter("@Name", JetOleDb.OleDbType.VarWChar),
                        new JetOleDb.OleDbParameter("@City", JetOleDb.OleDbType.VarWChar),
                        new JetOleDb.OleDbParameter("@State", JetOleDb.OleDbType.VarWChar),
                        new JetOleDb.OleDbParameter("@Zip", JetOleDb.OleDbType.VarWChar),
                        new JetOleDb.OleDbParameter("@Contact", JetOleDb.OleDbType.VarWChar),
                        new JetOleDb.OleDbParameter("@PhoneNumber", JetOleDb.OleDbType.VarWChar),
                        new JetOleDb.OleDbParameter("@PhoneExt", JetOleDb.OleDbType.VarWChar),
                        new JetOleDb.OleDbParameter("@CellNumber", JetOleDb.OleDbType.VarWChar),
                        new JetOleDb.OleDbParameter("@FaxNumber", JetOleDb.OleDbType.VarWChar),
                        new JetOleDb.OleDbParameter("@Email", JetOleDb.OleDbType.VarWChar)});
            // 
            // oleDbCmdLocationInfoSelect
            // 
            this.oleDbCmdLocationInfoSelect.CommandText = @"SELECT     Location_ID, Name, Address, City, State, Zip, Contact, PhoneNumber, PhoneExt, CellNumber, FaxNumber, Email
FROM         Reports_LocationInfo
WHERE     (Location_ID = 1)";
            this.oleDbCmdLocationInfoSelect.Connection = this.OleDbConection1;
            // 
            // oleDbCommand5
            // 
            this.oleDbCommand5.Connection = this.OleDbConection1;
            // 
            // adpBatteryInfo
            // 
            this.adpBatteryInfo.DeleteCommand = this.oleDbCommand1;
            this.adpBatteryInfo.InsertCommand = this.oleDbCommand2;
            this.adpBatteryInfo.SelectCommand = this.oleDbCommand3;
            this.adpBatteryInfo.UpdateCommand = this.oleDbCommand6;
            // 
            // oleDbCommand1
            // 
            this.oleDbCommand1.CommandText = "DELETE FROM Reports_BatteryInfo";
            this.oleDbCommand1.Connection = this.OleDbConection1;
            // 
            // oleDbCommand2
            // 
            this.oleDbCommand2.CommandText = @"INSERT INTO Reports_BatteryInfo
                      (Battery_ID, Name,Rating)
VALUES     (@ Battery_ID, @ Name, @ Rating)";
            this.oleDbCommand2.Connection = this.OleDbConection1;
            this.oleDbCommand2.Parameters.AddRange(new JetOleDb.OleDbParameter[] {
                        new JetOleDb.OleDbParameter("@Battery_ID", JetOleDb.OleDbType.Integer, 0, "Battery_ID"),
                        new JetOleDb.OleDbParameter("@Name", JetOleDb.OleDbType.VarWChar, 0, "Name"),
                        new JetOleDb.OleDbParameter("@Rating", JetOleDb.OleDbType.Integer, 0, "Rating")});
            // 
            // oleDbCommand3
            // 
            this.oleDbCommand3.CommandText = @"SELECT     Battery_ID, Name, Rating
FROM         Reports_BatteryInfo
WHERE     Battery_ID = @Battery_ID";
            this.oleDbCommand3.Connection = this.OleDbConection1;
            this.oleDbCommand3.Parameters.AddRange(new JetOleDb.OleDbParameter[] {
                        new JetOleDb.OleDbParameter("@Battery_ID", JetOleDb.OleDbType.Integer, 0, "Battery_ID")});
            // 
            // oleDbCommand6
            // 
            this.oleDbCommand6.Connection = this.OleDbConection1;
            // 
            // adpStringInfo
            // 
            this.adpStringInfo.DeleteCommand = this.oleDbCommand7;
            this.adpStringInfo.InsertCommand = this.oleDbCommand8;
            this.adpStringInfo.SelectCommand = this.oleDbCommand9;
            this.adpStringInfo.UpdateCommand = this.oleDbCommand10;
            // 
            // oleDbCommand7
            // 
            this.oleDbCommand7.CommandText = "DELETE FROM Reports_StringInfo";
            this.oleDbCommand7.Connection = this.OleDbConection1;
            // 
            // oleDbCommand8
            // 
            this.oleDbCommand8.CommandText = @"INSERT INTO Reports_BatteryInfo
                      (Battery_ID, Name,Rating)
VALUES     (@ Battery_ID, @ Name, @ Rating)";
            this.oleDbCommand8.Connection = this.OleDbConection1;
            this.oleDbCommand8.Parameters.AddRange(new JetOleDb.OleDbParameter[] {
                        new JetOleDb.OleDbParameter("@Battery_ID", JetOleDb.OleDbType.Integer, 0, "Battery_ID"),
                        new JetOleDb.OleDbParameter("@Name", JetOleDb.OleDbType.VarWChar, 0, "Name"),
                        new JetOleDb.OleDbParameter("@Rating", JetOleDb.OleDbType.Integer, 0, "Rating")});
            // 
            // oleDbCommand9
            // 
            this.oleDbCommand9.CommandText = @"SELECT     *
FROM         Reports_StringInfo
WHERE     String_ID = @String_ID";
            this.oleDbCommand9.Connection = this.OleDbConection1;
            this.oleDbCommand9.Parameters.AddRange(new JetOleDb.OleDbParameter[] {
                        new JetOleDb.OleDbParameter("@String_ID", JetOleDb.OleDbType.Integer, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "String_ID", System.Data.DataRowVersion.Current, "")});
            // 
            // oleDbCommand10
            // 
            this.oleDbCommand10.Connection = this.OleDbConection1;
            // 
            // adpCellThresholds
            // 
            this.adpCellThresholds.DeleteCommand = this.oleDbCommand11;
            this.adpCellThresholds.InsertCommand = this.oleDbCommand12;
            this.adpCellThresholds.SelectCommand = this.oleDbCommand13;
            this.adpCellThresholds.UpdateCommand = this.oleDbCommand14;
            // 
            // oleDbCommand11
            // 
            this.oleDbCommand11.CommandText = "DELETE FROM Reports_CellThresholds";
            this.oleDbCommand11.Connection = this.OleDbConection1;
            // 
            // oleDbCommand12
            // 
            this.oleDbCommand12.CommandText = @"INSERT INTO Reports_BatteryInfo
                      (Battery_ID, Name,Rating)
VALUES     (@ Battery_ID, @ Name, @ Rating)";
            this.oleDbCommand12.Connection = this.OleDbConection1;
            this.oleDbCommand12.Parameters.AddRange(new JetOleDb.OleDbParameter[] {
                        new JetOleDb.OleDbParameter("@Battery_ID", JetOleDb.OleDbType.Integer, 0, "Battery_ID"),
                        new JetOleDb.OleDbParameter("@Name", JetOleDb.OleDbType.VarWChar, 0, "Name"),
                        new JetOleDb.OleDbParameter("@Rating", JetOleDb.OleDbType.Integer, 0, "Rating")});
            // 
            // oleDbCommand13
            // 
            this.oleDbCommand13.CommandText = @"SELECT     *
FROM         Reports_CellThresholds
WHERE     String_ID = @String_ID";
            this.oleDbCommand13.Connection = this.OleDbConection1;
            this.oleDbCommand13.Parameters.AddRange(new JetOleDb.OleDbParameter[] {
                        new JetOleDb.OleDbParameter("@String_ID", JetOleDb.OleDbType.Integer, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "String_ID", System.Data.DataRowVersion.Current, "")});
            // 
            // oleDbCommand14
            // 
            this.oleDbCommand14.Connection = this.OleDbConection1;
            // 
            // adpCVStringDetailDates
            // 
            this.adpCVStringDetailDates.DeleteCommand = this.oleDbCommand15;
            this.adpCVStringDetailDates.InsertCommand = this.oleDbCommand16;
            this.adpCVStringDetailDates.SelectCommand = this.oleDbCommand17;
            this.adpCVStringDetailDates.UpdateCommand = this.oleDbCommand18;
            // 
            // oleDbCommand15
            // 
            this.oleDbCommand15.CommandText = "DELETE FROM Reports_CVStringDetailDates";
            this.oleDbCommand15.Connection = this.OleDbConection1;
            // 
            // oleDbCommand16
            // 
            this.oleDbCommand16.CommandText = @"INSERT INTO Reports_BatteryInfo
                      (Battery_ID, Name,Rating)
VALUES     (@ Battery_ID, @ Name, @ Rating)";
            this.oleDbCommand16.Connection = this.OleDbConection1;
            this.oleDbCommand16.Parameters.AddRange(new JetOleDb.OleDbParameter[] {
                        new JetOleDb.OleDbParameter("@Battery_ID", JetOleDb.OleDbType.Integer, 0, "Battery_ID"),
                        new JetOleDb.OleDbParameter("@Name", JetOleDb.OleDbType.VarWChar, 0, "Name"),
                        new JetOleDb.OleDbParameter("@Rating", JetOleDb.OleDbType.Integer, 0, "Rating")});
            // 
            // oleDbCommand17
            // 
            this.oleDbCommand17.CommandText = @"SELECT     *
FROM         Reports_CVStringDetailDates
WHERE     String_ID =  @String_ID";
            this.oleDbCommand17.Connection = this.OleDbConection1;
            this.oleDbCommand17.Parameters.AddRange(new JetOleDb.OleDbParameter[] {
                        new JetOleDb.OleDbParameter("@String_ID", JetOleDb.OleDbType.Integer, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "String_ID", System.Data.DataRowVersion.Current, "")});
            // 
            // oleDbCommand18
            // 
            this.oleDbCommand18.Connection = this.OleDbConection1;
            // 
            // adpCellHistoryData_wThresholdInfo
            // 
            this.adpCellHistoryData_wThresholdInfo.DeleteCommand = this.oleDbCommand19;
            this.adpCellHistoryData_wThresholdInfo.InsertCommand = this.oleDbCommand20;
            this.adpCellHistoryData_wThresholdInfo.SelectCommand = this.oleDbCommand21;
            this.adpCellHistoryData_wThresholdInfo.UpdateCommand = this.oleDbCommand22;
            // 
            // oleDbCommand19
            // 
            this.oleDbCommand19.CommandText = "DELETE FROM Reports_CVStringDetailDates";
            this.oleDbCommand19.Connection = this.OleDbConection1;
            // 
            // oleDbCommand20
            // 
            this.oleDbCommand20.CommandText = @"INSERT INTO Reports_BatteryInfo
                      (Battery_ID, Name,Rating)
VALUES     (@ Battery_ID, @ Name, @ Rating)";
            this.oleDbCommand20.Connection = this.OleDbConection1;
            this.oleDbCommand20.Parameters.AddRange(new JetOleDb.OleDbParameter[] {
                        new JetOleDb.OleDbParameter("@Battery_ID", JetOleDb.OleDbType.Integer, 0, "Battery_ID"),
                        new JetOleDb.OleDbParameter("@Name", JetOleDb.OleDbType.VarWChar, 0, "Name"),
                        new JetOleDb.OleDbParameter("@Rating", JetOleDb.OleDbType.Integer, 0, "Rating")});
            // 
            // oleDbCommand21
            // 
            this.oleDbCommand21.CommandText = resources.GetString("oleDbCommand21.CommandText");
            this.oleDbCommand21.Connection = this.OleDbConection1;
            this.oleDbCommand21.Parameters.AddRange(new JetOleDb.OleDbParameter[] {
                        new JetOleDb.OleDbParameter("@String_ID", JetOleDb.OleDbType.Integer, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "StringID", System.Data.DataRowVersion.Current, ""),
                        new JetOleDb.OleDbParameter("@DetailID", JetOleDb.OleDbType.Integer, 0, "DetailID")});
            // 
            // oleDbCommand22
            // 
            this.oleDbCommand22.Connection = this.OleDbConection1;
        }
    }
}
