/*
 * Builds a per-battery report that lists the battery's strings, each row holding a nested
 * subreport. The constructor loads the layout, which wires the data-initialize and detail-format
 * handlers, then binds an OleDB source and adjusts the page for landscape. When data starts, the
 * query is filtered by Battery_ID, which the caller sets before running the report. Each detail
 * row then reads its string ID, picks a subreport from ReportForm.ReportType and copies the row's
 * name and install date into ReportForm.
 */
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace BDSUReportGenerator
{
		
	public partial class StringInfo : ActiveReport
	{
        /// <summary>
        /// Read only when the query is built, so it must be set before the report runs; left at 0
        /// the query filters on battery 0.
        /// </summary>
        public int Battery_ID = 0;

		public StringInfo()
		{

            // Must run before the landscape block, since it binds SRStringReport from the loaded
            // layout.
            InitializeReport();

            // Apparently need this to make the report populate
            adp = new DataDynamics.ActiveReports.DataSources.OleDBDataSource();
            adp.ConnectionString = ReportForm.ReportConnectString();
            DataSource = adp;

            if (ReportForm.ReportPageOrientation == PageOrientation.Landscape)
            {
                this.PageSettings.Orientation = DataDynamics.ActiveReports.Document.PageOrientation.Landscape;
                // An 11-inch sheet with a 10-inch print width; the subreport is widened to the
                // same 10 inches so it spans the row.
                this.PageSettings.PaperWidth = 11.0F;
                this.PrintWidth = 10.0F;
                SRStringReport.Width = 10f;
            }

        }

        private void StringInfo_ReportStart(object sender, System.EventArgs eArgs)
        {
       
        }

        private void StringInfo_DataInitialize(object sender, System.EventArgs eArgs)
        {
            // For Battery_ID 7 the query ends with "WHERE Reports_StringInfo.Battery_ID = 7".
            adp.SQL = "SELECT     Reports_StringInfo.* " +
                      "FROM         Reports_StringInfo " +
                      "WHERE     Reports_StringInfo.Battery_ID = " + Battery_ID.ToString();
        }

        private void StringInfo_FetchData(object sender, ActiveReport.FetchEventArgs eArgs)
        {
            
        }

        private void StringInfo_PageStart(object sender, System.EventArgs eArgs)
        {
            
        }
        private void Detail_Format(object sender, System.EventArgs eArgs)
        {
            // Unboxing needs the field value to be a boxed short; any other type throws
            // InvalidCastException. The short then widens to int.
            int s_id = (short)TBStringID.Value;

            // We have to create the subreports at this point to accurately set the field values
            // in the parent report!!!
            switch (ReportForm.ReportType)
            {
                // A new subreport is built on every row so it receives that row's string ID;
                // report types not listed leave SRStringReport.Report unchanged.
                case ReportForm.Report_Type.CellVoltageDetail:
                case ReportForm.Report_Type.CellResistanceDetail:
                case ReportForm.Report_Type.CellTemperatureDetail:
                case ReportForm.Report_Type.InterCellresistanceDetail:
                case ReportForm.Report_Type.CellVoltageTrend:
                case ReportForm.Report_Type.CellResistanceTrend:
                case ReportForm.Report_Type.CellTemperatureTrend:
                case ReportForm.Report_Type.InterCellresistanceTrend:
                case ReportForm.Report_Type.OverAllVoltageTrend:
                case ReportForm.Report_Type.StringCurrentTrend:
                case ReportForm.Report_Type.FloatCurrentTrend:
                case ReportForm.Report_Type.RippleCurrentTrend:
                case ReportForm.Report_Type.AmbientTemperature1Trend:
                case ReportForm.Report_Type.AmbientTemperature2Trend:
                    this.DetailTrendReport = new ReportsDetailTrend(s_id, ReportForm.ReportType);
                    SRStringReport.Report = DetailTrendReport;
                    break;

                case ReportForm.Report_Type.SummaryDetail:
                    this.StringSummaryReport = new ReportStringSummary(s_id, ReportForm.IncludeDischargeSummary); 
                    SRStringReport.Report = this.StringSummaryReport;
                    break;
                // Unlike the other cases, this subreport is built with no string ID.
                case ReportForm.Report_Type.DischargeDetail:

                    this.ReportDischargeReport = new ReportDischarge();
                    SRStringReport.Report = this.ReportDischargeReport;
                    break;
               
               
            }
            // Runs on every detail row, so after the report finishes ReportForm holds the name and
            // install date of the last string formatted. A DBNull gives a null name or the default
            // date.
            ReportForm.StringName = Fields["Name"].Value as string;  //From the MDB reader were working with
            ReportForm.Installdate = Fields["InstallationDate"].Value is System.DateTime ? (System.DateTime)Fields["InstallationDate"].Value : default(System.DateTime);

        }
	}
}
