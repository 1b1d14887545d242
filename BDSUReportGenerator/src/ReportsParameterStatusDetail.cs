/*
 * Lists the Reports_ParameterStatus rows for one string ID. The constructor stores the ID and
 * attaches an OLE DB source that has no query yet. The DataInitialize handler writes the query
 * when the report begins pulling data, and the NoData handler cancels the run when that query
 * matches nothing. Both handlers depend on the event hookups at the end of InitializeReport.
 */
#region Using directives

using System;
using System.ComponentModel;

using DataDynamics.ActiveReports;

#endregion

namespace BDSUReportGenerator
{
	/// <summary>
	/// Summary description for ReportsParameterStatusDetail.
	/// </summary>
	public class ReportsParameterStatusDetail : DataDynamics.ActiveReports.ActiveReport
	{
		/// <summary>
		/// Held from construction until DataInitialize, the only place it's read.
		/// </summary>
		private int String_ID;

		public ReportsParameterStatusDetail(int StrID)
		{
			// Stored before anything else so the value is in place whenever the data events fire.
			this.String_ID = StrID;
			//
			// Required for Windows Form Designer support
			//
			InitializeReport();
			//
			// Create and connect the data source and assign it to the report.
			//	
			adp = new DataDynamics.ActiveReports.DataSources.OleDBDataSource();
			adp.ConnectionString = ReportForm.ReportConnectString();
			DataSource = adp;
		}	


		#region Event Handlers

		private void ReportsParameterStatusDetail_DataInitialize(object sender, System.EventArgs eArgs)
		{
			// For example, a StrID of 42 yields a query ending in "Where StringID = 42". Building
			// it here rather than in the constructor reads String_ID at the moment data is
			// requested.
			adp.SQL = "SELECT    Reports_ParameterStatus.* FROM    Reports_ParameterStatus Where StringID = " + this.String_ID.ToString() ;
		}

		private void ReportsParameterStatusDetail_NoData(object sender, System.EventArgs eArgs)
		{
			// Cancel ends the run when no row matches the string ID.
			this.Cancel();
		}

		#endregion

        #region ActiveReports Designer generated code
        private DataDynamics.ActiveReports.DataSources.OleDBDataSource adp;
        private DataDynamics.ActiveReports.Detail Detail;
        private DataDynamics.ActiveReports.TextBox TextBox;
        private DataDynamics.ActiveReports.Label LabelStatus;
        private DataDynamics.ActiveReports.Label Label1;
        private DataDynamics.ActiveReports.TextBox TextBox1;
        private DataDynamics.ActiveReports.TextBox TextBox2;
        private DataDynamics.ActiveReports.TextBox TextBox3;
        private DataDynamics.ActiveReports.TextBox TextBox4;
        private DataDynamics.ActiveReports.Line Line;
        public void InitializeReport()
		{
            this.LoadLayout(this.GetType(), "BDSUReportGenerator.ReportsParameterStatusDetail.rpx");
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.TextBox = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[0]));
            this.LabelStatus = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
            this.Label1 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
            this.TextBox1 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[3]));
            this.TextBox2 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[4]));
            this.TextBox3 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[5]));
            this.TextBox4 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[6]));
            this.Line = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[7]));
            // Without these two hookups the query would never be assigned and the empty-result
            // case would not be handled.
            this.DataInitialize += new System.EventHandler(this.ReportsParameterStatusDetail_DataInitialize);
            this.NoData += new System.EventHandler(this.ReportsParameterStatusDetail_NoData);
        }

        #endregion

	}
}
