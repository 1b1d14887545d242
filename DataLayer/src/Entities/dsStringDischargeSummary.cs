using System;
using System.Data;

namespace DataLayer.Entities
{
    /// <summary>
    /// The discharges of the strings: one summary row each.
    /// </summary>
    public class dsStringDischargeSummary : DataSet
    {
        private readonly StringDischargeSummaryDataTable m_table = new StringDischargeSummaryDataTable();

        public dsStringDischargeSummary()
        {
            DataSetName = "dsStringDischargeSummary";
            Tables.Add(m_table);
        }

        public StringDischargeSummaryDataTable StringDischargeSummary
        {
            get { return m_table; }
        }

        public class StringDischargeSummaryDataTable : TypedDataTable<StringDischargeSummaryRow>
        {
            public StringDischargeSummaryDataTable()
                : base("StringDischargeSummary",
                    "DischargeID", typeof(int), "LinkerSerialNumber", typeof(string), "StartTime", typeof(DateTime), "Duration", typeof(int),
                    "BatteryID", typeof(int), "StringID", typeof(int), "LowestOverallVoltage", typeof(double), "HighestStringCurrent", typeof(double),
                    "LowestCellVoltage", typeof(double))
            {
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new StringDischargeSummaryRow(builder);
            }
        }

        public class StringDischargeSummaryRow : TypedDataRow
        {
            internal StringDischargeSummaryRow(DataRowBuilder rb) : base(rb)
            {
            }

            public int DischargeID { get { return Get<int>("DischargeID"); } set { this["DischargeID"] = value; } }
            public DateTime StartTime { get { return Get<DateTime>("StartTime"); } set { this["StartTime"] = value; } }
        }
    }
}
