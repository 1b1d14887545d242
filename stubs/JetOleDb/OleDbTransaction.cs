// Jet engine stand-in: a local transaction on one connection (a SQLite transaction underneath).
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace JetOleDb
{
    public sealed class OleDbTransaction : DbTransaction
    {
        private readonly OleDbConnection m_connection;
        private readonly SqliteTransaction m_sqlite;

        internal OleDbTransaction(OleDbConnection connection, SqliteTransaction sqlite)
        {
            m_connection = connection;
            m_sqlite = sqlite;
        }

        public new OleDbConnection Connection
        {
            get { return m_connection; }
        }

        protected override DbConnection DbConnection
        {
            get { return m_connection; }
        }

        public override IsolationLevel IsolationLevel
        {
            get { return m_sqlite.IsolationLevel; }
        }

        public override void Commit()
        {
            m_sqlite.Commit();
        }

        public override void Rollback()
        {
            m_sqlite.Rollback();
        }
    }
}
