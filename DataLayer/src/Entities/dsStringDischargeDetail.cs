using System;
using System.Data;

namespace DataLayer.Entities
{
    /// <summary>
    /// The measurements recorded during one discharge (table StringDischargeHistory).
    /// </summary>
    public class dsStringDischargeDetail : DataSet
    {
        private readonly StringDischargeHistoryDataTable m_table = new StringDischargeHistoryDataTable();

        public dsStringDischargeDetail()
        {
            DataSetName = "dsStringDischargeDetail";
            Tables.Add(m_table);
        }

        public StringDischargeHistoryDataTable StringDischargeHistory
        {
            get { return m_table; }
        }

        public class StringDischargeHistoryDataTable : TypedDataTable<StringDischargeHistoryRow>
        {
            public StringDischargeHistoryDataTable()
                : base("StringDischargeHistory",
                    "DischargeID", typeof(int), "recordID", typeof(int), "LinkerSerialNumber", typeof(string), "BatteryID", typeof(int),
                    "StringID", typeof(int), "measurementTime", typeof(DateTime), "cellNumber", typeof(int), "measuredType", typeof(int),
                    "measuredValue", typeof(float))
            {
            }

            public StringDischargeHistoryRow NewStringDischargeHistoryRow()
            {
                return (StringDischargeHistoryRow)NewRow();
            }

            public void AddStringDischargeHistoryRow(StringDischargeHistoryRow row)
            {
                Rows.Add(row);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new StringDischargeHistoryRow(builder);
            }
        }

        public class StringDischargeHistoryRow : TypedDataRow
        {
            internal StringDischargeHistoryRow(DataRowBuilder rb) : base(rb)
            {
            }

            public int DischargeID { get { return Get<int>("DischargeID"); } set { this["DischargeID"] = value; } }
            public int recordID { get { return Get<int>("recordID"); } set { this["recordID"] = value; } }
            public string LinkerSerialNumber { get { return Get<string>("LinkerSerialNumber"); } set { this["LinkerSerialNumber"] = value; } }
            public int BatteryID { get { return Get<int>("BatteryID"); } set { this["BatteryID"] = value; } }
            public int StringID { get { return Get<int>("StringID"); } set { this["StringID"] = value; } }
            public DateTime measurementTime { get { return Get<DateTime>("measurementTime"); } set { this["measurementTime"] = value; } }
            public int cellNumber { get { return Get<int>("cellNumber"); } set { this["cellNumber"] = value; } }
            public int measuredType { get { return Get<int>("measuredType"); } set { this["measuredType"] = value; } }
            public float measuredValue { get { return Get<float>("measuredValue"); } set { this["measuredValue"] = value; } }
        }
    }
}

namespace DataLayer.Entities.dsStringDischargeDetailTableAdapters
{
    /// <summary>
    /// Only created (CDischargePlaybackMod); the detail rows come from the discharge data in memory.
    /// </summary>
    public class StringDischargeHistoryTableAdapter : TableAdapterBase
    {
    }
}
