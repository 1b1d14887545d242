/*
 * Lists every row of the Reports_DischargeSummary view in one detail band of five text boxes, with
 * no filter and no event handlers. The constructor loads the layout first and only then creates
 * the OLE DB source, sets its query and assigns it as the report's data source. Which column feeds
 * each text box is defined in the .rpx layout.
 */
#region Using directives

using System.ComponentModel;

using DataDynamics.ActiveReports;


#endregion

namespace BDSUReportGenerator
{
	/// <summary>
	/// Summary description for ReportDischargeSummaryDetail.
	/// </summary>
	public class ReportDischargeSummaryDetail : DataDynamics.ActiveReports.ActiveReport
	{
		/// <summary>
		/// InitializeReport runs before the data source exists, so the layout's controls are in
		/// place when the source is attached.
		/// </summary>
		public ReportDischargeSummaryDetail()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeReport();
			//
			// Create and connect the data source and assign it to the report.
			//	
			adp = new DataDynamics.ActiveReports.DataSources.OleDBDataSource();
			adp.ConnectionString = ReportForm.ReportConnectString();
			//
			// Define a SQL statement...
			//	
            adp.SQL = "SELECT     Reports_DischargeSummary.* FROM         Reports_DischargeSummary ";
			// The query is already set when the source is attached, so the report opens with the
			// full unfiltered statement.
			DataSource = adp;

		}
		#region ActiveReports Designer generated code
        private DataDynamics.ActiveReports.DataSources.OleDBDataSource adp;
        private DataDynamics.ActiveReports.Detail Detail;
        private DataDynamics.ActiveReports.TextBox TextBox;
        private DataDynamics.ActiveReports.TextBox TextBox1;
        private DataDynamics.ActiveReports.TextBox TextBox2;
        private DataDynamics.ActiveReports.TextBox TextBox3;
        private DataDynamics.ActiveReports.TextBox TextBox4;
        public void InitializeReport()
		{
            this.LoadLayout(this.GetType(), "BDSUReportGenerator.ReportDischargeSummaryDetail.rpx");
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            // The five text boxes sit at indices 0 to 4 of the detail band, and this order must
            // match the layout.
            this.TextBox = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[0]));
            this.TextBox1 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[1]));
            this.TextBox2 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[2]));
            this.TextBox3 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[3]));
            this.TextBox4 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[4]));
        }

        #endregion
	}
}
