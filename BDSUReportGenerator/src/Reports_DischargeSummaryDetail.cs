using DataDynamics.ActiveReports;

namespace BDSUReportGenerator
{
	/// <summary>
	/// The table under the summary report's discharge chart: one row per discharge-time interval
	/// of the string from Reports_DischargeInterval (hits, share of the discharge time, total time).
	/// ReportsData.FillDischargeIntervalTable empties the table and writes only the rows of the
	/// report's string, so the query needs no filter.
	/// </summary>
	public class Reports_DischargeSummaryDetail : ActiveReport
	{
		private DataDynamics.ActiveReports.DataSources.OleDBDataSource adp;

		public Reports_DischargeSummaryDetail(int String_ID)
		{
			this.LoadLayout(this.GetType(), "BDSUReportGenerator.Reports_DischargeSummaryDetail.rpx");
			adp = new DataDynamics.ActiveReports.DataSources.OleDBDataSource();
			adp.ConnectionString = ReportForm.ReportConnectString();
			adp.SQL = "SELECT Reports_DischargeInterval.* FROM Reports_DischargeInterval ORDER BY DischargeIndex";
			DataSource = adp;
		}
	}
}
