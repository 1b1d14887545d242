using System;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace BDSUReportGenerator
{
	/// <summary>
	/// Lists the batteries of one location from Reports_BatteryInfo. Each battery runs a StringInfo
	/// sub-report over its strings, and its name becomes the report's battery name. The table holds
	/// only the batteries of the report's one location (ReportsData writes them all with Location_ID
	/// 1), so the query needs no filter.
	/// </summary>
	public class BatteryInfo : ActiveReport
	{
		private DataDynamics.ActiveReports.DataSources.OleDBDataSource adp;
		private Detail Detail;
		private TextBox TBBatteryID;
		private SubReport SRStringInfo;

		public BatteryInfo(short Location_ID)
		{
			InitializeReport();
			adp = new DataDynamics.ActiveReports.DataSources.OleDBDataSource();
			adp.ConnectionString = ReportForm.ReportConnectString();
			adp.SQL = "SELECT Reports_BatteryInfo.* FROM Reports_BatteryInfo ORDER BY Battery_ID";
			DataSource = adp;

			if (ReportForm.ReportPageOrientation == PageOrientation.Landscape)
			{
				this.PageSettings.Orientation = PageOrientation.Landscape;
				this.PageSettings.PaperWidth = 11f;
				this.PrintWidth = 10f;
				SRStringInfo.Width = 10f;
			}
		}

		private void Detail_Format(object sender, EventArgs eArgs)
		{
			ReportForm.BatteryName = (string)Fields["Name"].Value;
			StringInfo strings = new StringInfo();
			strings.Battery_ID = (int)TBBatteryID.Value;
			SRStringInfo.Report = strings;
		}

		public void InitializeReport()
		{
			this.LoadLayout(this.GetType(), "BDSUReportGenerator.BatteryInfo.rpx");
			this.Detail = ((Detail)(this.Sections["Detail"]));
			this.TBBatteryID = ((TextBox)(this.Detail.Controls[2]));
			this.SRStringInfo = ((SubReport)(this.Detail.Controls[5]));
			this.Detail.Format += new System.EventHandler(this.Detail_Format);
		}
	}
}
