using System;
using System.Collections.Generic;
using System.Data;
using JetOleDb;

namespace BDSUReportGenerator
{
	/// <summary>
	/// The setup dialog of a cell detail report: the user ticks the recorded data sets (by their
	/// record time) that the report shows, one section each.
	/// </summary>
	public class DetailBaseSetup : TrendOptionalParmsBaseSetup
	{
		/// <summary>Lists the distinct RecordTime values of the rows that the SQL returns.</summary>
		public void FillDateDetailCheckList(string sql)
		{
			labelCheckList.Text = "Data Sets";
			labelCheckList.Visible = true;
			CheckList.Visible = true;
			CheckList.Items.Clear();
			DataTable table = new DataTable();
			using (OleDbDataAdapter adapter = new OleDbDataAdapter(sql, ReportData.GetReportConnection()))
				adapter.Fill(table);
			foreach (DataRow row in table.Rows)
				if (!CheckList.Items.Contains(row["RecordTime"]))
					CheckList.Items.Add(row["RecordTime"]);
		}

		/// <summary>
		/// Writes the cell thresholds (the user's, when overridden) and one detail row per ticked
		/// data set; returns the number of rows.
		/// </summary>
		public int BuildDetailTable(ReportForm.Report_Type ReportType)
		{
			ReportData.DeleteCellThresholdsTable();
			ReportData.FillCellThresholdTable(BatteryID, StringID, CBOverRideThresholds.Checked,
				(float)MinThreshold.Value, (float)MaxThreshold.Value);
			ReportData.DeleteStringDetailDates();
			List<DateTime> dates = new List<DateTime>();
			foreach (object item in CheckList.CheckedItems)
				dates.Add((DateTime)item);
			return AddDetailDates(ReportType, dates.ToArray(), new int[dates.Count]);
		}
	}
}
