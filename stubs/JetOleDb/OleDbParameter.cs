// Jet engine stand-in: one command parameter. Parameters bind by their position in the collection, as
// under OLE DB; the name only serves the collection's lookup by name.
using System;
using System.Data;
using System.Data.Common;

namespace JetOleDb
{
    public sealed class OleDbParameter : DbParameter, ICloneable
    {
        private OleDbType m_oleDbType = OleDbType.VarWChar;
        private DbType m_dbType = DbType.String;
        private string m_parameterName = string.Empty;
        private string m_sourceColumn = string.Empty;
        private DataRowVersion m_sourceVersion = DataRowVersion.Current;
        private ParameterDirection m_direction = ParameterDirection.Input;
        private object m_value;

        public OleDbParameter()
        {
        }

        public OleDbParameter(string name, object value)
        {
            m_parameterName = name;
            m_value = value;
        }

        public OleDbParameter(string name, OleDbType dataType)
        {
            m_parameterName = name;
            OleDbType = dataType;
        }

        public OleDbParameter(string name, OleDbType dataType, int size) : this(name, dataType)
        {
            Size = size;
        }

        public OleDbParameter(string name, OleDbType dataType, int size, string sourceColumn) : this(name, dataType, size)
        {
            m_sourceColumn = sourceColumn;
        }

        public OleDbParameter(string parameterName, OleDbType dbType, int size, ParameterDirection direction, bool isNullable,
            byte precision, byte scale, string srcColumn, DataRowVersion srcVersion, object value)
            : this(parameterName, dbType, size, srcColumn)
        {
            m_direction = direction;
            IsNullable = isNullable;
            Precision = precision;
            Scale = scale;
            m_sourceVersion = srcVersion;
            m_value = value;
        }

        public OleDbType OleDbType
        {
            get { return m_oleDbType; }
            set
            {
                m_oleDbType = value;
                switch (value)
                {
                    case OleDbType.Boolean: m_dbType = DbType.Boolean; break;
                    case OleDbType.Date:
                    case OleDbType.DBTimeStamp: m_dbType = DbType.DateTime; break;
                    case OleDbType.DBDate: m_dbType = DbType.Date; break;
                    case OleDbType.Double: m_dbType = DbType.Double; break;
                    case OleDbType.Integer: m_dbType = DbType.Int32; break;
                    case OleDbType.Single: m_dbType = DbType.Single; break;
                    case OleDbType.SmallInt: m_dbType = DbType.Int16; break;
                    default: m_dbType = DbType.String; break;
                }
            }
        }

        public override DbType DbType
        {
            get { return m_dbType; }
            set { m_dbType = value; }
        }

        public override void ResetDbType()
        {
            OleDbType = OleDbType.VarWChar;
        }

        public override ParameterDirection Direction
        {
            get { return m_direction; }
            set { m_direction = value; }
        }

        public override bool IsNullable { get; set; }

        public override string ParameterName
        {
            get { return m_parameterName; }
            set { m_parameterName = value ?? string.Empty; }
        }

        public override int Size { get; set; }

        public override string SourceColumn
        {
            get { return m_sourceColumn; }
            set { m_sourceColumn = value ?? string.Empty; }
        }

        public override bool SourceColumnNullMapping { get; set; }

        public override DataRowVersion SourceVersion
        {
            get { return m_sourceVersion; }
            set { m_sourceVersion = value; }
        }

        public override object Value
        {
            get { return m_value; }
            set { m_value = value; }
        }

        /// <summary>
        /// The value as it is stored: dates (and times of day, which Jet keeps on 1899-12-30) as
        /// one text form whatever their Kind, so that a stored time compares equal to the same
        /// time bound later; enumerations as their numbers.
        /// </summary>
        internal object StoredValue
        {
            get { return ToStored(m_value, m_oleDbType); }
        }

        internal static object ToStored(object value, OleDbType dataType)
        {
            if (value == null || value is DBNull)
                return DBNull.Value;
            if (value is TimeSpan)
                value = new DateTime(1899, 12, 30).Add((TimeSpan)value);
            if (value is DateTime)
            {
                DateTime time = (DateTime)value;
                if (dataType == OleDbType.DBDate)
                    time = time.Date;
                return time.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF", System.Globalization.CultureInfo.InvariantCulture);
            }
            if (value is Enum)
                return Convert.ToInt64(value);
            return value;
        }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
