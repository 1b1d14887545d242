// Stand-in for the DataDynamics ActiveReports report engine: the one place where OleDBDataSource reaches the
// database. It goes through the OleDb classes of the project's Jet stand-in (stubs/JetOleDb), since Mono's own
// System.Data.OleDb throws.
using System.Data;
using JetOleDb;

namespace DataDynamics.ActiveReports.DataSources
{
  internal static class JetQuery
  {
    internal static DataTable Fill(string connectionString, string sql)
    {
      DataTable table = new DataTable();
      using (OleDbConnection connection = new OleDbConnection(connectionString))
      using (OleDbDataAdapter adapter = new OleDbDataAdapter(sql, connection))
        adapter.Fill(table);
      return table;
    }
  }
}
