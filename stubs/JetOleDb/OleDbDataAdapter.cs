// Jet engine stand-in: fills data sets from, and writes their changes through, the stand-in's commands.
// Filling, table mappings and updates are the framework's DbDataAdapter's own work.
using System.Data;
using System.Data.Common;

namespace JetOleDb
{
    public sealed class OleDbDataAdapter : DbDataAdapter, IDbDataAdapter
    {
        private OleDbCommand m_selectCommand;
        private OleDbCommand m_insertCommand;
        private OleDbCommand m_updateCommand;
        private OleDbCommand m_deleteCommand;

        public OleDbDataAdapter()
        {
        }

        public OleDbDataAdapter(OleDbCommand selectCommand)
        {
            m_selectCommand = selectCommand;
        }

        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
        {
            m_selectCommand = new OleDbCommand(selectCommandText, selectConnection);
        }

        public new OleDbCommand SelectCommand
        {
            get { return m_selectCommand; }
            set { m_selectCommand = value; }
        }

        public new OleDbCommand InsertCommand
        {
            get { return m_insertCommand; }
            set { m_insertCommand = value; }
        }

        public new OleDbCommand UpdateCommand
        {
            get { return m_updateCommand; }
            set { m_updateCommand = value; }
        }

        public new OleDbCommand DeleteCommand
        {
            get { return m_deleteCommand; }
            set { m_deleteCommand = value; }
        }

        IDbCommand IDbDataAdapter.SelectCommand
        {
            get { return m_selectCommand; }
            set { m_selectCommand = (OleDbCommand)value; }
        }

        IDbCommand IDbDataAdapter.InsertCommand
        {
            get { return m_insertCommand; }
            set { m_insertCommand = (OleDbCommand)value; }
        }

        IDbCommand IDbDataAdapter.UpdateCommand
        {
            get { return m_updateCommand; }
            set { m_updateCommand = (OleDbCommand)value; }
        }

        IDbCommand IDbDataAdapter.DeleteCommand
        {
            get { return m_deleteCommand; }
            set { m_deleteCommand = (OleDbCommand)value; }
        }
    }
}
