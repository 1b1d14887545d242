// Jet engine stand-in: a command. Its Jet SQL is turned into SQLite SQL (JetSql) and run on the
// connection's SQLite file; parameters bind by position, as under OLE DB, whatever their names.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace JetOleDb
{
    public sealed class OleDbCommand : DbCommand, ICloneable
    {
        private string m_commandText = string.Empty;
        private OleDbConnection m_connection;
        private OleDbTransaction m_transaction;
        private readonly OleDbParameterCollection m_parameters = new OleDbParameterCollection();

        public OleDbCommand()
        {
            CommandType = CommandType.Text;
            CommandTimeout = 30;
            UpdatedRowSource = UpdateRowSource.Both;
        }

        public OleDbCommand(string cmdText, OleDbConnection connection) : this()
        {
            CommandText = cmdText;
            m_connection = connection;
        }

        public OleDbCommand(string cmdText, OleDbConnection connection, OleDbTransaction transaction) : this(cmdText, connection)
        {
            m_transaction = transaction;
        }

        public override string CommandText
        {
            get { return m_commandText; }
            set { m_commandText = value ?? string.Empty; }
        }

        public override int CommandTimeout { get; set; }

        public override CommandType CommandType { get; set; }

        public override bool DesignTimeVisible { get; set; }

        public override UpdateRowSource UpdatedRowSource { get; set; }

        public new OleDbConnection Connection
        {
            get { return m_connection; }
            set { m_connection = value; }
        }

        protected override DbConnection DbConnection
        {
            get { return m_connection; }
            set { m_connection = (OleDbConnection)value; }
        }

        public new OleDbParameterCollection Parameters
        {
            get { return m_parameters; }
        }

        protected override DbParameterCollection DbParameterCollection
        {
            get { return m_parameters; }
        }

        public new OleDbTransaction Transaction
        {
            get { return m_transaction; }
            set { m_transaction = value; }
        }

        protected override DbTransaction DbTransaction
        {
            get { return m_transaction; }
            set { m_transaction = (OleDbTransaction)value; }
        }

        public override int ExecuteNonQuery()
        {
            using (SqliteCommand command = CreateSqliteCommand("ExecuteNonQuery"))
            {
                return command.ExecuteNonQuery();
            }
        }

        public override object ExecuteScalar()
        {
            using (SqliteCommand command = CreateSqliteCommand("ExecuteScalar"))
            {
                return command.ExecuteScalar();
            }
        }

        public new OleDbDataReader ExecuteReader()
        {
            return ExecuteReader(CommandBehavior.Default);
        }

        public new OleDbDataReader ExecuteReader(CommandBehavior behavior)
        {
            SqliteCommand command = CreateSqliteCommand("ExecuteReader");
            // Closing the connection with the reader is done here, so that this connection knows it.
            return new OleDbDataReader(command, command.ExecuteReader(behavior & ~CommandBehavior.CloseConnection),
                (behavior & CommandBehavior.CloseConnection) != 0 ? m_connection : null);
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            return ExecuteReader(behavior);
        }

        public new OleDbParameter CreateParameter()
        {
            return new OleDbParameter();
        }

        protected override DbParameter CreateDbParameter()
        {
            return CreateParameter();
        }

        public override void Cancel()
        {
        }

        public override void Prepare()
        {
        }

        public OleDbCommand Clone()
        {
            OleDbCommand copy = new OleDbCommand(m_commandText, m_connection, m_transaction);
            copy.CommandType = CommandType;
            copy.CommandTimeout = CommandTimeout;
            copy.UpdatedRowSource = UpdatedRowSource;
            foreach (OleDbParameter parameter in m_parameters)
                copy.Parameters.Add((OleDbParameter)parameter.Clone());
            return copy;
        }

        object ICloneable.Clone()
        {
            return Clone();
        }

        /// <summary>
        /// Binds the first parameters to the placeholders in order; parameters beyond the
        /// placeholders stay unbound. Too few parameters is Jet's error.
        /// </summary>
        private SqliteCommand CreateSqliteCommand(string method)
        {
            if (m_connection == null || m_connection.State != ConnectionState.Open)
                throw new InvalidOperationException(method + " requires an open and available Connection.");

            int placeholderCount;
            List<DateTime> dates;
            string sql = JetSql.Translate(m_commandText, out placeholderCount, out dates);
            if (placeholderCount > m_parameters.Count)
                throw new InvalidOperationException("No value given for one or more required parameters.");

            SqliteCommand command = m_connection.Sqlite.CreateCommand();
            command.CommandText = sql;
            command.CommandTimeout = CommandTimeout;
            for (int i = 0; i < placeholderCount; i++)
                command.Parameters.Add(new SqliteParameter("@p" + i, m_parameters[i].StoredValue));
            for (int i = 0; i < dates.Count; i++)
                command.Parameters.Add(new SqliteParameter("@d" + i, OleDbParameter.ToStored(dates[i], OleDbType.Date)));
            return command;
        }
    }
}
