using System;
using System.Data;

namespace DataLayer.Entities
{
    /// <summary>
    /// Cell voltage and temperature history of the strings.
    /// </summary>
    public class dsStringHistoryCellData : DataSet
    {
        private readonly StringHistoryCellDataDataTable m_table = new StringHistoryCellDataDataTable();

        public dsStringHistoryCellData()
        {
            DataSetName = "dsStringHistoryCellData";
            Tables.Add(m_table);
        }

        public StringHistoryCellDataDataTable StringHistoryCellData
        {
            get { return m_table; }
        }

        public class StringHistoryCellDataDataTable : TypedDataTable<StringHistoryCellDataRow>
        {
            public StringHistoryCellDataDataTable()
                : base("StringHistoryCellData",
                    "BatteryID", typeof(int), "StringID", typeof(int), "RecordTime", typeof(DateTime), "CellIndex", typeof(int),
                    "CellVoltage", typeof(double), "CellTemperature", typeof(double))
            {
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new StringHistoryCellDataRow(builder);
            }
        }

        public class StringHistoryCellDataRow : TypedDataRow
        {
            internal StringHistoryCellDataRow(DataRowBuilder rb) : base(rb)
            {
            }

            public int CellIndex { get { return Get<int>("CellIndex"); } set { this["CellIndex"] = value; } }
            public double CellVoltage { get { return Get<double>("CellVoltage"); } set { this["CellVoltage"] = value; } }
            public double CellTemperature { get { return Get<double>("CellTemperature"); } set { this["CellTemperature"] = value; } }
            public DateTime RecordTime { get { return Get<DateTime>("RecordTime"); } set { this["RecordTime"] = value; } }
        }
    }
}

namespace DataLayer.Entities.dsStringHistoryCellDataTableAdapters
{
    public class StringHistoryCellDataTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// One row per record time of the string, newest first; only RecordTime is filled.
        /// </summary>
        public dsStringHistoryCellData.StringHistoryCellDataDataTable GetDataByBatteryIDStringID_UniqueRecordTime(int BatteryID, int StringID)
        {
            dsStringHistoryCellData.StringHistoryCellDataDataTable table = new dsStringHistoryCellData.StringHistoryCellDataDataTable();
            FillTable(table, "SELECT DISTINCT RecordTime FROM StringHistoryCellData WHERE (BatteryID = ?) AND (StringID = ?) ORDER BY RecordTime DESC", BatteryID, StringID);
            return table;
        }

        /// <summary>
        /// The rows of the string recorded at RecordTime, by cell.
        /// </summary>
        public dsStringHistoryCellData.StringHistoryCellDataDataTable GetDataByBatteryIDStringIDRecordTime(int BatteryID, int StringID, DateTime RecordTime)
        {
            dsStringHistoryCellData.StringHistoryCellDataDataTable table = new dsStringHistoryCellData.StringHistoryCellDataDataTable();
            FillTable(table, "SELECT BatteryID, StringID, RecordTime, CellIndex, CellVoltage, CellTemperature FROM StringHistoryCellData WHERE (BatteryID = ?) AND (StringID = ?) AND (RecordTime = ?) ORDER BY CellIndex", BatteryID, StringID, RecordTime);
            return table;
        }
    }
}
