using System.Collections.Generic;
using BLayer.VOW.Entities;

namespace BDSUReportGenerator
{
	/// <summary>
	/// The setup dialog of a cell trend report: the user ticks the cells whose readings over time
	/// the report shows.
	/// </summary>
	public class TrendBaseSetup : TrendOptionalParmsBaseSetup
	{
		/// <summary>Lists the string's cells, numbered from 1.</summary>
		public void FillCellCheckList()
		{
			labelCheckList.Text = "Cells";
			labelCheckList.Visible = true;
			CheckList.Visible = true;
			CheckList.Items.Clear();
			StringBO stringBO = ReportData.GetStringInfo(BatteryID, StringID);
			for (int cell = 1; stringBO != null && cell <= stringBO.Data.TotalMeasurementPoints; cell++)
				CheckList.Items.Add("Cell " + cell.ToString());
		}

		/// <summary>
		/// Writes the cell thresholds (the user's, when overridden) and one trend row per ticked
		/// cell; returns the number of rows.
		/// </summary>
		public new int BuildTrendTable(ReportForm.Report_Type ReportType)
		{
			ReportData.DeleteCellThresholdsTable();
			ReportData.FillCellThresholdTable(BatteryID, StringID, CBOverRideThresholds.Checked,
				(float)MinThreshold.Value, (float)MaxThreshold.Value);
			ReportData.DeleteStringDetailDates();
			List<System.DateTime> dates = new List<System.DateTime>();
			List<int> cells = new List<int>();
			foreach (int index in CheckList.CheckedIndices)
			{
				dates.Add(System.DateTime.Now);
				cells.Add(index + 1);
			}
			return AddDetailDates(ReportType, dates.ToArray(), cells.ToArray());
		}
	}
}
