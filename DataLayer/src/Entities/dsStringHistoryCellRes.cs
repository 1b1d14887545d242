using System;
using System.Data;

namespace DataLayer.Entities
{
    /// <summary>
    /// Cell internal and intercell resistance history of the strings.
    /// </summary>
    public class dsStringHistoryCellRes : DataSet
    {
        private readonly StringHistoryCellResDataTable m_table = new StringHistoryCellResDataTable();

        public dsStringHistoryCellRes()
        {
            DataSetName = "dsStringHistoryCellRes";
            Tables.Add(m_table);
        }

        public StringHistoryCellResDataTable StringHistoryCellRes
        {
            get { return m_table; }
        }

        public class StringHistoryCellResDataTable : TypedDataTable<StringHistoryCellResRow>
        {
            public StringHistoryCellResDataTable()
                : base("StringHistoryCellRes",
                    "BatteryID", typeof(int), "StringID", typeof(int), "RecordTime", typeof(DateTime), "CellIndex", typeof(int),
                    "InternalResistance", typeof(int), "IntercellResistance", typeof(int))
            {
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new StringHistoryCellResRow(builder);
            }
        }

        public class StringHistoryCellResRow : TypedDataRow
        {
            internal StringHistoryCellResRow(DataRowBuilder rb) : base(rb)
            {
            }

            public int CellIndex { get { return Get<int>("CellIndex"); } set { this["CellIndex"] = value; } }
            public int InternalResistance { get { return Get<int>("InternalResistance"); } set { this["InternalResistance"] = value; } }
            public int IntercellResistance { get { return Get<int>("IntercellResistance"); } set { this["IntercellResistance"] = value; } }
            public DateTime RecordTime { get { return Get<DateTime>("RecordTime"); } set { this["RecordTime"] = value; } }
        }
    }
}

namespace DataLayer.Entities.dsStringHistoryCellResTableAdapters
{
    public class StringHistoryCellResTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// One row per record time of the string, newest first; only RecordTime is filled.
        /// </summary>
        public dsStringHistoryCellRes.StringHistoryCellResDataTable GetDataByBatteryIDStringID_UniqueRecordTime(int BatteryID, int StringID)
        {
            dsStringHistoryCellRes.StringHistoryCellResDataTable table = new dsStringHistoryCellRes.StringHistoryCellResDataTable();
            FillTable(table, "SELECT DISTINCT RecordTime FROM StringHistoryCellRes WHERE (BatteryID = ?) AND (StringID = ?) ORDER BY RecordTime DESC", BatteryID, StringID);
            return table;
        }

        /// <summary>
        /// The rows of the string recorded at RecordTime, by cell.
        /// </summary>
        public dsStringHistoryCellRes.StringHistoryCellResDataTable GetDataByBatteryIDStringIDRecordTime(int BatteryID, int StringID, DateTime RecordTime)
        {
            dsStringHistoryCellRes.StringHistoryCellResDataTable table = new dsStringHistoryCellRes.StringHistoryCellResDataTable();
            FillTable(table, "SELECT BatteryID, StringID, RecordTime, CellIndex, InternalResistance, IntercellResistance FROM StringHistoryCellRes WHERE (BatteryID = ?) AND (StringID = ?) AND (RecordTime = ?) ORDER BY CellIndex", BatteryID, StringID, RecordTime);
            return table;
        }
    }
}
