using System;
using System.Data;

namespace DataLayer.Entities
{
    /// <summary>
    /// Per-cell readings of a BAM checked in the string validation wizard. CHardwareStartup reads
    /// and writes its columns by name.
    /// </summary>
    public class dsStartup_BAMValidationCellDetail : DataSet
    {
        private readonly Startup_BAMValidationCellDetailDataTable m_table = new Startup_BAMValidationCellDetailDataTable();

        public dsStartup_BAMValidationCellDetail()
        {
            DataSetName = "dsStartup_BAMValidationCellDetail";
            Tables.Add(m_table);
        }

        public Startup_BAMValidationCellDetailDataTable Startup_BAMValidationCellDetail
        {
            get { return m_table; }
        }

        public class Startup_BAMValidationCellDetailDataTable : TypedDataTable<Startup_BAMValidationCellDetailRow>
        {
            public Startup_BAMValidationCellDetailDataTable()
                : base("Startup_BAMValidationCellDetail",
                    "LinkerSerialNumber", typeof(string), "BAM_NODE_ID", typeof(short), "ReadingType", typeof(string), "CellID", typeof(short),
                    "CellNum", typeof(short), "ReadingFromDevice", typeof(double), "ReadingFromUser", typeof(double), "ReadingFlg", typeof(short),
                    "IsSelectedInValidation", typeof(bool), "RowUpdUser", typeof(string), "RowUpdDateTime", typeof(DateTime))
            {
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new Startup_BAMValidationCellDetailRow(builder);
            }
        }

        public class Startup_BAMValidationCellDetailRow : TypedDataRow
        {
            internal Startup_BAMValidationCellDetailRow(DataRowBuilder rb) : base(rb)
            {
            }
        }
    }
}

namespace DataLayer.Entities.dsStartup_BAMValidationCellDetailTableAdapters
{
    public class Startup_BAMValidationCellDetailTableAdapter : TableAdapterBase
    {
    }
}

namespace DataLayer.Entities.dsStartup_StringValidationTableAdapters
{
    /// <summary>
    /// Only created (CHardwareStartup.CreateAdapter_StringValidation); nothing queries it.
    /// </summary>
    public class Startup_StringValidationTableAdapter : TableAdapterBase
    {
    }
}

namespace DataLayer.Entities.dsStartup_CheckOffListTableAdapters
{
    /// <summary>
    /// Only created (CHardwareStartup.CreateAdapter_CheckOffList); nothing queries it.
    /// </summary>
    public class Startup_CheckOffListTableAdapter : TableAdapterBase
    {
    }
}
