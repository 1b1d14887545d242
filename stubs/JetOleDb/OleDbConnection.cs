// Jet engine stand-in: a connection to the database file named by "Data Source" in a Jet connection
// string. That file is a SQLite file, opened through Mono.Data.Sqlite.
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace JetOleDb
{
    public sealed class OleDbConnection : DbConnection, ICloneable
    {
        private string m_connectionString = string.Empty;
        private SqliteConnection m_sqlite;

        public OleDbConnection()
        {
        }

        public OleDbConnection(string connectionString)
        {
            m_connectionString = connectionString;
        }

        public override string ConnectionString
        {
            get { return m_connectionString; }
            set
            {
                if (State != ConnectionState.Closed)
                    throw new InvalidOperationException("The ConnectionString property cannot be changed while the connection is open.");
                m_connectionString = value ?? string.Empty;
            }
        }

        /// <summary>
        /// The file named by "Data Source"; Windows separators are read as this system's separator.
        /// </summary>
        public override string DataSource
        {
            get
            {
                DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
                builder.ConnectionString = m_connectionString;
                object source;
                if (!builder.TryGetValue("Data Source", out source))
                    return string.Empty;
                return source.ToString().Replace('\\', Path.DirectorySeparatorChar);
            }
        }

        public override string Database
        {
            get { return string.Empty; }
        }

        public override string ServerVersion
        {
            get { return "04.00.0000"; }
        }

        public override ConnectionState State
        {
            get { return m_sqlite == null ? ConnectionState.Closed : ConnectionState.Open; }
        }

        /// <summary>
        /// Opens the file as Jet does: a missing file is an error, not a new empty database.
        /// </summary>
        public override void Open()
        {
            if (m_sqlite != null)
                throw new InvalidOperationException("The connection is already open.");
            string file = DataSource;
            if (file.Length == 0 || !File.Exists(file))
                throw new InvalidOperationException("Could not find file '" + file + "'.");

            SqliteConnectionStringBuilder sqliteString = new SqliteConnectionStringBuilder();
            sqliteString.DataSource = file;
            SqliteConnection sqlite = new SqliteConnection(sqliteString.ToString());
            sqlite.Open();
            m_sqlite = sqlite;
            OnStateChange(new StateChangeEventArgs(ConnectionState.Closed, ConnectionState.Open));
        }

        public override void Close()
        {
            if (m_sqlite == null)
                return;
            m_sqlite.Dispose();
            m_sqlite = null;
            OnStateChange(new StateChangeEventArgs(ConnectionState.Open, ConnectionState.Closed));
        }

        public new OleDbTransaction BeginTransaction()
        {
            return new OleDbTransaction(this, Sqlite.BeginTransaction());
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return BeginTransaction();
        }

        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException();
        }

        public new OleDbCommand CreateCommand()
        {
            return new OleDbCommand(string.Empty, this);
        }

        protected override DbCommand CreateDbCommand()
        {
            return CreateCommand();
        }

        public object Clone()
        {
            return new OleDbConnection(m_connectionString);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Close();
            base.Dispose(disposing);
        }

        internal SqliteConnection Sqlite
        {
            get
            {
                if (m_sqlite == null)
                    throw new InvalidOperationException("The connection is not open.");
                return m_sqlite;
            }
        }
    }
}
