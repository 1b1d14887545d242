using System;
using System.Data;
using JetOleDb;

namespace DataLayer.Entities
{
    /// <summary>
    /// The alarm filter chosen for each string: analysis period, date range and the selected event IDs.
    /// </summary>
    public class dsSettings_AlarmFilters : DataSet
    {
        private readonly Settings_AlarmFiltersDataTable m_table = new Settings_AlarmFiltersDataTable();

        public dsSettings_AlarmFilters()
        {
            DataSetName = "dsSettings_AlarmFilters";
            Tables.Add(m_table);
        }

        public Settings_AlarmFiltersDataTable Settings_AlarmFilters
        {
            get { return m_table; }
        }

        public class Settings_AlarmFiltersDataTable : TypedDataTable<Settings_AlarmFiltersRow>
        {
            public Settings_AlarmFiltersDataTable()
                : base("Settings_AlarmFilters",
                    "LinkerSerialNumber", typeof(string), "BatteryID", typeof(short), "StringID", typeof(short), "AnalysisPeriod", typeof(short),
                    "DateRangeFrom", typeof(DateTime), "DateRangeTo", typeof(DateTime), "SelectedAlarms", typeof(string),
                    "RowUpdUser", typeof(string), "RowUpdDateTime", typeof(DateTime))
            {
            }

            public Settings_AlarmFiltersRow NewSettings_AlarmFiltersRow()
            {
                return (Settings_AlarmFiltersRow)NewRow();
            }

            public void AddSettings_AlarmFiltersRow(Settings_AlarmFiltersRow row)
            {
                Rows.Add(row);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new Settings_AlarmFiltersRow(builder);
            }
        }

        public class Settings_AlarmFiltersRow : TypedDataRow
        {
            internal Settings_AlarmFiltersRow(DataRowBuilder rb) : base(rb)
            {
            }

            public string LinkerSerialNumber { get { return Get<string>("LinkerSerialNumber"); } set { this["LinkerSerialNumber"] = value; } }
            public short BatteryID { get { return Get<short>("BatteryID"); } set { this["BatteryID"] = value; } }
            public short StringID { get { return Get<short>("StringID"); } set { this["StringID"] = value; } }
            public short AnalysisPeriod { get { return Get<short>("AnalysisPeriod"); } set { this["AnalysisPeriod"] = value; } }
            public DateTime DateRangeFrom { get { return Get<DateTime>("DateRangeFrom"); } set { this["DateRangeFrom"] = value; } }
            public DateTime DateRangeTo { get { return Get<DateTime>("DateRangeTo"); } set { this["DateRangeTo"] = value; } }
            public string SelectedAlarms { get { return Get<string>("SelectedAlarms"); } set { this["SelectedAlarms"] = value; } }
            public string RowUpdUser { get { return Get<string>("RowUpdUser"); } set { this["RowUpdUser"] = value; } }
            public DateTime RowUpdDateTime { get { return Get<DateTime>("RowUpdDateTime"); } set { this["RowUpdDateTime"] = value; } }
        }
    }
}

namespace DataLayer.Entities.dsSettings_AlarmFiltersTableAdapters
{
    public class Settings_AlarmFiltersTableAdapter : TableAdapterBase
    {
        public dsSettings_AlarmFilters.Settings_AlarmFiltersDataTable GetData(string LinkerSerialNumber, short? BatteryID, short? StringID)
        {
            dsSettings_AlarmFilters.Settings_AlarmFiltersDataTable table = new dsSettings_AlarmFilters.Settings_AlarmFiltersDataTable();
            FillTable(table, "SELECT LinkerSerialNumber, BatteryID, StringID, AnalysisPeriod, DateRangeFrom, DateRangeTo, SelectedAlarms, RowUpdUser, RowUpdDateTime " +
                "FROM Settings_AlarmFilters WHERE (LinkerSerialNumber = ?) AND (BatteryID = ?) AND (StringID = ?)",
                LinkerSerialNumber, BatteryID, StringID);
            return table;
        }

        /// <summary>
        /// Inserts the row if it is new, writes its changes if it was read; returns the rows written.
        /// </summary>
        public int Update(dsSettings_AlarmFilters.Settings_AlarmFiltersRow dataRow)
        {
            OleDbDataAdapter adapter = new OleDbDataAdapter();
            adapter.InsertCommand = new OleDbCommand("INSERT INTO Settings_AlarmFilters (LinkerSerialNumber, BatteryID, StringID, AnalysisPeriod, DateRangeFrom, " +
                "DateRangeTo, SelectedAlarms, RowUpdUser, RowUpdDateTime) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?)", Connection);
            foreach (string column in new string[] { "LinkerSerialNumber", "BatteryID", "StringID", "AnalysisPeriod", "DateRangeFrom", "DateRangeTo", "SelectedAlarms", "RowUpdUser", "RowUpdDateTime" })
            {
                adapter.InsertCommand.Parameters.Add(SourceParameter(column, DataRowVersion.Current));
            }
            adapter.UpdateCommand = new OleDbCommand("UPDATE Settings_AlarmFilters SET AnalysisPeriod = ?, DateRangeFrom = ?, DateRangeTo = ?, SelectedAlarms = ?, " +
                "RowUpdUser = ?, RowUpdDateTime = ? WHERE (LinkerSerialNumber = ?) AND (BatteryID = ?) AND (StringID = ?)", Connection);
            foreach (string column in new string[] { "AnalysisPeriod", "DateRangeFrom", "DateRangeTo", "SelectedAlarms", "RowUpdUser", "RowUpdDateTime" })
            {
                adapter.UpdateCommand.Parameters.Add(SourceParameter(column, DataRowVersion.Current));
            }
            foreach (string column in new string[] { "LinkerSerialNumber", "BatteryID", "StringID" })
            {
                adapter.UpdateCommand.Parameters.Add(SourceParameter(column, DataRowVersion.Original));
            }
            return adapter.Update(new DataRow[] { dataRow });
        }
    }
}
