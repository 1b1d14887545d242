// Stand-in for the DataDynamics ActiveReports report engine: the one place where OleDBDataSource reaches the
// database. It goes through the OleDb classes; the project's Jet stand-in provides them (point the using line
// and a ProjectReference at it), since Mono's own System.Data.OleDb throws.
using System.Data;
using System.Data.OleDb;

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
