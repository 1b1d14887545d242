using System;
using System.Data;

namespace DataLayer.Entities
{
    /// <summary>
    /// SAM readings checked in the string validation wizard, one row per monitor and SAM node.
    /// CHardwareStartup reads and writes its columns by name.
    /// </summary>
    public class dsStartup_SAMValidation : DataSet
    {
        private readonly Startup_SAMValidationDataTable m_table = new Startup_SAMValidationDataTable();

        public dsStartup_SAMValidation()
        {
            DataSetName = "dsStartup_SAMValidation";
            Tables.Add(m_table);
        }

        public Startup_SAMValidationDataTable Startup_SAMValidation
        {
            get { return m_table; }
        }

        public class Startup_SAMValidationDataTable : TypedDataTable<Startup_SAMValidationRow>
        {
            public Startup_SAMValidationDataTable()
                : base("Startup_SAMValidation",
                    "LinkerSerialNumber", typeof(string), "SAM_NODE_ID", typeof(short), "SAMSeqNumber", typeof(string), "TagID", typeof(string),
                    "StringCurrentTransRatio", typeof(string), "RippleCurrentTransRatio", typeof(string), "FloatCurrentTransRatio", typeof(string),
                    "StringCurrentTransRatioUser", typeof(string), "RippleCurrentTransRatioUser", typeof(string), "FloatCurrentTransRatioUser", typeof(string),
                    "StringCurrent", typeof(string), "RippleCurrent", typeof(string), "FloatCurrent", typeof(string),
                    "AmbientTemperature1", typeof(string), "AmbientTemperature2", typeof(string),
                    "StringCurrentUser", typeof(string), "RippleCurrentUser", typeof(string), "FloatCurrentUser", typeof(string),
                    "AmbientTemperature1User", typeof(string), "AmbientTemperature2User", typeof(string),
                    "StringCurrentFlg", typeof(string), "RippleCurrentFlg", typeof(string), "FloatCurrentFlg", typeof(string),
                    "AmbientTemperature1Flg", typeof(string), "AmbientTemperature2Flg", typeof(string),
                    "RowUpdUser", typeof(string), "RowUpdDateTime", typeof(DateTime))
            {
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new Startup_SAMValidationRow(builder);
            }
        }

        public class Startup_SAMValidationRow : TypedDataRow
        {
            internal Startup_SAMValidationRow(DataRowBuilder rb) : base(rb)
            {
            }
        }
    }
}

namespace DataLayer.Entities.dsStartup_SAMValidationTableAdapters
{
    public class Startup_SAMValidationTableAdapter : TableAdapterBase
    {
    }
}
