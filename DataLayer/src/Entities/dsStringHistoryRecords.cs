using System;
using System.Data;

namespace DataLayer.Entities
{
    /// <summary>
    /// String-level history: overall voltage, currents and ambient temperatures.
    /// </summary>
    public class dsStringHistoryRecords : DataSet
    {
        private readonly StringHistoryRecordsDataTable m_table = new StringHistoryRecordsDataTable();

        public dsStringHistoryRecords()
        {
            DataSetName = "dsStringHistoryRecords";
            Tables.Add(m_table);
        }

        public StringHistoryRecordsDataTable StringHistoryRecords
        {
            get { return m_table; }
        }

        public class StringHistoryRecordsDataTable : TypedDataTable<StringHistoryRecordsRow>
        {
            public StringHistoryRecordsDataTable()
                : base("StringHistoryRecords",
                    "BatteryID", typeof(int), "StringID", typeof(int), "RecordTime", typeof(DateTime),
                    "OverallVoltage", typeof(double), "StringCurrent", typeof(double), "FloatCurrent", typeof(double),
                    "RippleCurrent", typeof(double), "AmbientTemperature1", typeof(double), "AmbientTemperature2", typeof(double))
            {
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new StringHistoryRecordsRow(builder);
            }
        }

        public class StringHistoryRecordsRow : TypedDataRow
        {
            internal StringHistoryRecordsRow(DataRowBuilder rb) : base(rb)
            {
            }

            public double AmbientTemperature1 { get { return Get<double>("AmbientTemperature1"); } set { this["AmbientTemperature1"] = value; } }
            public double AmbientTemperature2 { get { return Get<double>("AmbientTemperature2"); } set { this["AmbientTemperature2"] = value; } }
            public DateTime RecordTime { get { return Get<DateTime>("RecordTime"); } set { this["RecordTime"] = value; } }
        }
    }
}

namespace DataLayer.Entities.dsStringHistoryRecordsTableAdapters
{
    public class StringHistoryRecordsTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// One row per record time of the string, newest first; only RecordTime is filled.
        /// </summary>
        public dsStringHistoryRecords.StringHistoryRecordsDataTable GetDataByBatteryIDStringID_UniqueRecordTime(int BatteryID, int StringID)
        {
            dsStringHistoryRecords.StringHistoryRecordsDataTable table = new dsStringHistoryRecords.StringHistoryRecordsDataTable();
            FillTable(table, "SELECT DISTINCT RecordTime FROM StringHistoryRecords WHERE (BatteryID = ?) AND (StringID = ?) ORDER BY RecordTime DESC", BatteryID, StringID);
            return table;
        }

        /// <summary>
        /// The rows of the string recorded at RecordTime.
        /// </summary>
        public dsStringHistoryRecords.StringHistoryRecordsDataTable GetDataByBatteryIDStringIDRecordTime(int BatteryID, int StringID, DateTime RecordTime)
        {
            dsStringHistoryRecords.StringHistoryRecordsDataTable table = new dsStringHistoryRecords.StringHistoryRecordsDataTable();
            FillTable(table, "SELECT BatteryID, StringID, RecordTime, OverallVoltage, StringCurrent, FloatCurrent, RippleCurrent, AmbientTemperature1, AmbientTemperature2 FROM StringHistoryRecords WHERE (BatteryID = ?) AND (StringID = ?) AND (RecordTime = ?)", BatteryID, StringID, RecordTime);
            return table;
        }
    }
}
