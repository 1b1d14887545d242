using System;
using System.Data;

namespace DataLayer.Entities
{
    /// <summary>
    /// BAM inventory checked in the string validation wizard, one row per monitor and BAM node.
    /// </summary>
    public class dsStartup_BAMValidation : DataSet
    {
        private readonly Startup_BAMValidationDataTable m_table = new Startup_BAMValidationDataTable();

        public dsStartup_BAMValidation()
        {
            DataSetName = "dsStartup_BAMValidation";
            Tables.Add(m_table);
        }

        public Startup_BAMValidationDataTable Startup_BAMValidation
        {
            get { return m_table; }
        }

        public class Startup_BAMValidationDataTable : TypedDataTable<Startup_BAMValidationRow>
        {
            public Startup_BAMValidationDataTable()
                : base("Startup_BAMValidation",
                    "LinkerSerialNumber", typeof(string), "BAM_NODE_ID", typeof(short), "BAMSeqNumber", typeof(short), "TagID", typeof(string),
                    "MonitoredPointFrom", typeof(short), "MonitoredPointTo", typeof(short), "TotalCellCount", typeof(short), "NominalVoltage", typeof(double),
                    "MonitoredPointFlg", typeof(short), "TotalCellCountFlg", typeof(short), "NominalVoltageFlg", typeof(short), "ReadingsFlg", typeof(short),
                    "ResistanceTestResults", typeof(string), "ResistanceTestFlg", typeof(short), "RowUpdUser", typeof(string), "RowUpdDateTime", typeof(DateTime))
            {
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new Startup_BAMValidationRow(builder);
            }
        }

        public class Startup_BAMValidationRow : TypedDataRow
        {
            internal Startup_BAMValidationRow(DataRowBuilder rb) : base(rb)
            {
            }

            public string LinkerSerialNumber { get { return Get<string>("LinkerSerialNumber"); } set { this["LinkerSerialNumber"] = value; } }
            public short BAM_NODE_ID { get { return Get<short>("BAM_NODE_ID"); } set { this["BAM_NODE_ID"] = value; } }
            public short BAMSeqNumber { get { return Get<short>("BAMSeqNumber"); } set { this["BAMSeqNumber"] = value; } }
            public string TagID { get { return Get<string>("TagID"); } set { this["TagID"] = value; } }
            public short MonitoredPointFrom { get { return Get<short>("MonitoredPointFrom"); } set { this["MonitoredPointFrom"] = value; } }
            public short MonitoredPointTo { get { return Get<short>("MonitoredPointTo"); } set { this["MonitoredPointTo"] = value; } }
            public short TotalCellCount { get { return Get<short>("TotalCellCount"); } set { this["TotalCellCount"] = value; } }
            public double NominalVoltage { get { return Get<double>("NominalVoltage"); } set { this["NominalVoltage"] = value; } }
            public short MonitoredPointFlg { get { return Get<short>("MonitoredPointFlg"); } set { this["MonitoredPointFlg"] = value; } }
            public short TotalCellCountFlg { get { return Get<short>("TotalCellCountFlg"); } set { this["TotalCellCountFlg"] = value; } }
            public short NominalVoltageFlg { get { return Get<short>("NominalVoltageFlg"); } set { this["NominalVoltageFlg"] = value; } }
            public short ReadingsFlg { get { return Get<short>("ReadingsFlg"); } set { this["ReadingsFlg"] = value; } }
            public string ResistanceTestResults { get { return Get<string>("ResistanceTestResults"); } set { this["ResistanceTestResults"] = value; } }
            public short ResistanceTestFlg { get { return Get<short>("ResistanceTestFlg"); } set { this["ResistanceTestFlg"] = value; } }
            public string RowUpdUser { get { return Get<string>("RowUpdUser"); } set { this["RowUpdUser"] = value; } }
            public DateTime RowUpdDateTime { get { return Get<DateTime>("RowUpdDateTime"); } set { this["RowUpdDateTime"] = value; } }

            public bool IsReadingsFlgNull()
            {
                return IsNull("ReadingsFlg");
            }
        }
    }
}

namespace DataLayer.Entities.dsStartup_BAMValidationTableAdapters
{
    public class Startup_BAMValidationTableAdapter : TableAdapterBase
    {
        private const string SelectColumns = "SELECT LinkerSerialNumber, BAM_NODE_ID, BAMSeqNumber, TagID, MonitoredPointFrom, MonitoredPointTo, TotalCellCount, NominalVoltage, " +
            "MonitoredPointFlg, TotalCellCountFlg, NominalVoltageFlg, ReadingsFlg, ResistanceTestResults, ResistanceTestFlg, RowUpdUser, RowUpdDateTime FROM Startup_BAMValidation ";

        public int Fill(dsStartup_BAMValidation.Startup_BAMValidationDataTable dataTable, string LinkerSerialNumber, short BAM_NODE_ID)
        {
            return FillTable(dataTable, SelectColumns + "WHERE (LinkerSerialNumber = ?) AND (BAM_NODE_ID = ?)", LinkerSerialNumber, BAM_NODE_ID);
        }

        public int FillByLinkerSerialNumber(dsStartup_BAMValidation.Startup_BAMValidationDataTable dataTable, string LinkerSerialNumber)
        {
            return FillTable(dataTable, SelectColumns + "WHERE (LinkerSerialNumber = ?) ORDER BY BAMSeqNumber", LinkerSerialNumber);
        }

        public int Insert(string LinkerSerialNumber, short BAM_NODE_ID, short? BAMSeqNumber, string TagID, short? MonitoredPointFrom, short? MonitoredPointTo,
            short? TotalCellCount, double? NominalVoltage, short? MonitoredPointFlg, short? TotalCellCountFlg, short? NominalVoltageFlg, short? ReadingsFlg,
            string ResistanceTestResults, short? ResistanceTestFlg, string RowUpdUser, DateTime? RowUpdDateTime)
        {
            return ExecuteNonQuery("INSERT INTO Startup_BAMValidation (LinkerSerialNumber, BAM_NODE_ID, BAMSeqNumber, TagID, MonitoredPointFrom, MonitoredPointTo, " +
                "TotalCellCount, NominalVoltage, MonitoredPointFlg, TotalCellCountFlg, NominalVoltageFlg, ReadingsFlg, ResistanceTestResults, ResistanceTestFlg, " +
                "RowUpdUser, RowUpdDateTime) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)",
                LinkerSerialNumber, BAM_NODE_ID, BAMSeqNumber, TagID, MonitoredPointFrom, MonitoredPointTo, TotalCellCount, NominalVoltage,
                MonitoredPointFlg, TotalCellCountFlg, NominalVoltageFlg, ReadingsFlg, ResistanceTestResults, ResistanceTestFlg, RowUpdUser, RowUpdDateTime);
        }

        public int Update(string LinkerSerialNumber, short BAM_NODE_ID, short? BAMSeqNumber, string TagID, short? MonitoredPointFrom, short? MonitoredPointTo,
            short? TotalCellCount, double? NominalVoltage, short? MonitoredPointFlg, short? TotalCellCountFlg, short? NominalVoltageFlg, short? ReadingsFlg,
            string ResistanceTestResults, short? ResistanceTestFlg, string RowUpdUser, DateTime? RowUpdDateTime, string Original_LinkerSerialNumber, short Original_BAM_NODE_ID)
        {
            return ExecuteNonQuery("UPDATE Startup_BAMValidation SET LinkerSerialNumber = ?, BAM_NODE_ID = ?, BAMSeqNumber = ?, TagID = ?, MonitoredPointFrom = ?, " +
                "MonitoredPointTo = ?, TotalCellCount = ?, NominalVoltage = ?, MonitoredPointFlg = ?, TotalCellCountFlg = ?, NominalVoltageFlg = ?, ReadingsFlg = ?, " +
                "ResistanceTestResults = ?, ResistanceTestFlg = ?, RowUpdUser = ?, RowUpdDateTime = ? WHERE (LinkerSerialNumber = ?) AND (BAM_NODE_ID = ?)",
                LinkerSerialNumber, BAM_NODE_ID, BAMSeqNumber, TagID, MonitoredPointFrom, MonitoredPointTo, TotalCellCount, NominalVoltage,
                MonitoredPointFlg, TotalCellCountFlg, NominalVoltageFlg, ReadingsFlg, ResistanceTestResults, ResistanceTestFlg, RowUpdUser, RowUpdDateTime,
                Original_LinkerSerialNumber, Original_BAM_NODE_ID);
        }
    }
}
