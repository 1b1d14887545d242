/*
 * Hosts two subreports in one detail section: a threshold subreport, attached only for the cell
 * detail and trend report types listed in the switch, and a string-dates subreport, attached for
 * every report type. The layout comes from an embedded .rpx resource. The two subreport controls
 * are fetched by their position in the Detail section. The subreports are built in the Detail
 * Format event, using the string ID and report type that the constructor stores.
 */
using System;
using BDSUReportGenerator;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace BDSUReportGenerator
{
	public class ReportsDetailTrend : DataDynamics.ActiveReports.ActiveReport
	{
		private StringDates StringDatesReport;
		private ThresholdDetail ThresholdDetailReport;
		private ReportForm.Report_Type ReportType;
		private DataDynamics.ActiveReports.Detail Detail;
		private DataDynamics.ActiveReports.SubReport SRThresholdDetail;
		private DataDynamics.ActiveReports.SubReport SRStringDates;
		/// <summary>
		/// Passed unchanged to both subreport constructors; it stays 0 until the constructor
		/// assigns it.
		/// </summary>
		private int StringID=0;

		public ReportsDetailTrend(int StrID, ReportForm.Report_Type RT)
		{
			StringID = StrID;
			ReportType = RT;
			InitializeReport();
			// The orientation is read from a static on ReportForm once, at construction. Page
			// width is set to 11.0, and print width and both subreport widths to 10.0 so the
			// subreports span the wider page.
			if (ReportForm.ReportPageOrientation == PageOrientation.Landscape)
			{
				PageSettings.Orientation = PageOrientation.Landscape;
				PageSettings.PaperWidth = (float)11.0;
				PrintWidth = (float)10.0;
				SRThresholdDetail.Width = (float)10.0;
				SRStringDates.Width = (float)10.0;
			}
		}



		/// <summary>
		/// Runs each time the Detail section formats, and builds new subreport instances each time
		/// rather than reusing earlier ones.
		/// </summary>
		private void Detail_Format(object sender, System.EventArgs eArgs)
		{
			// For a report type not listed here, this code assigns no report to SRThresholdDetail;
			// only the string-dates subreport is filled.
			switch (ReportType)
				{
				case ReportForm.Report_Type.CellVoltageDetail:
				case ReportForm.Report_Type.CellResistanceDetail:
				case ReportForm.Report_Type.CellTemperatureDetail:
				case ReportForm.Report_Type.InterCellresistanceDetail:
				//These are the descrete monitoring trend reports
				case ReportForm.Report_Type.CellVoltageTrend:
				case ReportForm.Report_Type.CellResistanceTrend:
				case ReportForm.Report_Type.CellTemperatureTrend:
				case ReportForm.Report_Type.InterCellresistanceTrend:
				case ReportForm.Report_Type.AmbientTemperature1Trend:
				case ReportForm.Report_Type.AmbientTemperature2Trend:
					ThresholdDetailReport =new ThresholdDetail(StringID, ReportType);
					SRThresholdDetail.Report = ThresholdDetailReport;
					break;
				}
			StringDatesReport = new StringDates(StringID, ReportType);
			SRStringDates.Report = StringDatesReport;
			// Called after the report is attached to its control; this code makes no such call for
			// the threshold subreport.
			StringDatesReport.Data_Initialize();
		}

		public void InitializeReport()
		{
			this.LoadLayout(this.GetType(), "BDSUReportGenerator.ReportsDetailTrend.rpx");
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			// Index 0 must be the threshold subreport and index 1 the string-dates subreport, or
			// the wrong report lands in each control.
			this.SRThresholdDetail = ((DataDynamics.ActiveReports.SubReport)(this.Detail.Controls[0]));
			this.SRStringDates = ((DataDynamics.ActiveReports.SubReport)(this.Detail.Controls[1]));
			this.Detail.Format += new System.EventHandler(this.Detail_Format);
		}

	}
}
