using System;
using System.ComponentModel;
using System.Data;
using JetOleDb;

namespace DataLayer.Entities
{
    /// <summary>
    /// Base of the typed tables of the DataLayer.Entities datasets (their designer files are not in the
    /// tree): a table of TRow rows with the columns given by name and type.
    /// </summary>
    public abstract class TypedDataTable<TRow> : TypedTableBase<TRow> where TRow : DataRow
    {
        protected TypedDataTable(string tableName, params object[] columnNamesAndTypes)
        {
            TableName = tableName;
            for (int i = 0; i < columnNamesAndTypes.Length; i += 2)
            {
                Columns.Add((string)columnNamesAndTypes[i], (Type)columnNamesAndTypes[i + 1]);
            }
        }

        public int Count
        {
            get { return Rows.Count; }
        }

        public TRow this[int index]
        {
            get { return (TRow)Rows[index]; }
        }

        protected override Type GetRowType()
        {
            return typeof(TRow);
        }
    }

    /// <summary>
    /// Base of the typed rows: a column read as its type, and StrongTypingException for a DBNull,
    /// as in designer-made rows.
    /// </summary>
    public abstract class TypedDataRow : DataRow
    {
        protected TypedDataRow(DataRowBuilder rb) : base(rb)
        {
        }

        protected T Get<T>(string columnName)
        {
            object value = this[columnName];
            if (value is DBNull)
            {
                throw new StrongTypingException("The value for column '" + columnName + "' in table '" + Table.TableName + "' is DBNull.", null);
            }
            return (T)value;
        }
    }

    /// <summary>
    /// Base of the TableAdapters: the connection that their users set, and queries that take their
    /// values as parameters, bound in order. A closed connection is opened for the call and closed
    /// again.
    /// </summary>
    public abstract class TableAdapterBase : Component
    {
        public OleDbConnection Connection { get; set; }

        protected OleDbCommand CreateCommand(string sql, params object[] values)
        {
            OleDbCommand command = new OleDbCommand(sql, Connection);
            foreach (object value in values)
            {
                command.Parameters.Add(new OleDbParameter("?", value ?? DBNull.Value));
            }
            return command;
        }

        /// <summary>
        /// Empties the table and fills it with the query's rows; returns the number of rows.
        /// </summary>
        protected int FillTable(DataTable table, string sql, params object[] values)
        {
            table.Clear();
            return new OleDbDataAdapter(CreateCommand(sql, values)).Fill(table);
        }

        protected int ExecuteNonQuery(string sql, params object[] values)
        {
            OleDbCommand command = CreateCommand(sql, values);
            bool wasClosed = (Connection.State == ConnectionState.Closed);
            if (wasClosed)
            {
                Connection.Open();
            }
            try
            {
                return command.ExecuteNonQuery();
            }
            finally
            {
                if (wasClosed)
                {
                    Connection.Close();
                }
            }
        }

        /// <summary>
        /// A parameter that takes its value from a row's column (the Original value for keys).
        /// </summary>
        protected static OleDbParameter SourceParameter(string columnName, DataRowVersion version)
        {
            return new OleDbParameter(columnName, OleDbType.VarWChar, 0, ParameterDirection.Input, true, 0, 0, columnName, version, null);
        }
    }
}
