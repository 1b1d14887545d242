using System;
using System.Data;

namespace DataLayer.Entities
{
    /// <summary>
    /// The event (alarm) history of the strings, as the alarm views list it.
    /// </summary>
    public class dsStringEventHistory : DataSet
    {
        private readonly StringEventHistoryDataTable m_table = new StringEventHistoryDataTable();

        public dsStringEventHistory()
        {
            DataSetName = "dsStringEventHistory";
            Tables.Add(m_table);
        }

        public StringEventHistoryDataTable StringEventHistory
        {
            get { return m_table; }
        }

        public class StringEventHistoryDataTable : TypedDataTable<StringEventHistoryRow>
        {
            public StringEventHistoryDataTable()
                : base("StringEventHistory",
                    "LinkerSerialNumber", typeof(string), "BatteryID", typeof(int), "StringID", typeof(int), "CellNumber", typeof(int),
                    "eventBitField", typeof(int), "eventIdentifier", typeof(int), "eventStateType", typeof(int), "eventTime", typeof(DateTime),
                    "eventpeakValue", typeof(float), "eventThreshold", typeof(float))
            {
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new StringEventHistoryRow(builder);
            }
        }

        public class StringEventHistoryRow : TypedDataRow
        {
            internal StringEventHistoryRow(DataRowBuilder rb) : base(rb)
            {
            }

            public int CellNumber { get { return Get<int>("CellNumber"); } set { this["CellNumber"] = value; } }
            public int eventBitField { get { return Get<int>("eventBitField"); } set { this["eventBitField"] = value; } }
            public int eventIdentifier { get { return Get<int>("eventIdentifier"); } set { this["eventIdentifier"] = value; } }
            public int eventStateType { get { return Get<int>("eventStateType"); } set { this["eventStateType"] = value; } }
            public DateTime eventTime { get { return Get<DateTime>("eventTime"); } set { this["eventTime"] = value; } }
            public float eventpeakValue { get { return Get<float>("eventpeakValue"); } set { this["eventpeakValue"] = value; } }
            public float eventThreshold { get { return Get<float>("eventThreshold"); } set { this["eventThreshold"] = value; } }
        }
    }
}

namespace DataLayer.Entities.dsStringEventHistoryTableAdapters
{
    public class StringEventHistoryTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// The events of one string of one monitor, oldest first.
        /// </summary>
        public dsStringEventHistory.StringEventHistoryDataTable GetDataByBatteryString(string LinkerSerialNumber, int BatteryID, int StringID)
        {
            dsStringEventHistory.StringEventHistoryDataTable table = new dsStringEventHistory.StringEventHistoryDataTable();
            FillTable(table, "SELECT LinkerSerialNumber, BatteryID, StringID, CellNumber, eventBitField, eventIdentifier, eventStateType, eventTime, " +
                "eventpeakValue, eventThreshold FROM StringEventHistory WHERE (LinkerSerialNumber = ?) AND (BatteryID = ?) AND (StringID = ?) ORDER BY eventTime",
                LinkerSerialNumber, BatteryID, StringID);
            return table;
        }
    }
}
