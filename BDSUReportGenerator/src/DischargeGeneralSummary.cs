/*
 * Builds a report that reads every row of the Reports_DischargeDetailsummary view over OLE DB and
 * shows a DischargeGeneralDetail subreport for each row. The constructor first loads the layout
 * and binds the controls in InitializeReport, then creates and attaches the data source.
 * Detail_Format then builds one subreport per detail record, using that record's DetailID.
 */
namespace BDSUReportGenerator
{
	using System;
	using DataDynamics.ActiveReports;
	using DataDynamics.ActiveReports.Document;

	/// <summary>
	/// Summary description for DischargeGeneralSummary.
	/// </summary>
	public class DischargeGeneralSummary : DataDynamics.ActiveReports.ActiveReport
	{
		/// <summary>
		/// OLE DB source created in the constructor; its connection string comes from
		/// ReportForm.ReportConnectString and its query has no WHERE clause, so every row of the
		/// view becomes a detail record.
		/// </summary>
		private DataDynamics.ActiveReports.DataSources.OleDBDataSource adp;
		private GroupHeader GroupHeader1;
		private TextBox TextBox;
		private TextBox TextBox1;
		private Label Label;
		private TextBox TextBox2;
		private Label Label1;
		private Line ThresholdLine;
		private Detail Detail;
		private SubReport SRDischargeSummaryInfo;
		private GroupFooter GroupFooter1;

		public DischargeGeneralSummary()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeReport();

			// Data Connection
        	adp = new DataDynamics.ActiveReports.DataSources.OleDBDataSource();
        	adp.ConnectionString = ReportForm.ReportConnectString();
        	this.DataSource = adp;
        	adp.SQL = "SELECT     Reports_DischargeDetailsummary.* FROM         Reports_DischargeDetailsummary ";
		}

		private void Detail_Format(object sender, EventArgs eArgs)
		{
			// Runs once per detail record and replaces the subreport with a new instance for that
			// record; the DetailID value must unbox as int, so DBNull or any other type makes the
			// cast throw.
			this.SRDischargeSummaryInfo.Report = new DischargeGeneralDetail((int)Fields["DetailID"].Value);
		}
    
        public void InitializeReport()
        {
            // The layout must load before the section and control lookups below, because they read
            // what it creates; controls are fetched by index, so reordering them in the layout
            // breaks these casts.
            this.LoadLayout(this.GetType(), "BDSUReportGenerator.DischargeGeneralSummary.rpx");
            this.GroupHeader1 = ((DataDynamics.ActiveReports.GroupHeader)(this.Sections["GroupHeader1"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.GroupFooter1 = ((DataDynamics.ActiveReports.GroupFooter)(this.Sections["GroupFooter1"]));
            this.TextBox = ((DataDynamics.ActiveReports.TextBox)(this.GroupHeader1.Controls[0]));
            this.TextBox1 = ((DataDynamics.ActiveReports.TextBox)(this.GroupHeader1.Controls[1]));
            this.Label = ((DataDynamics.ActiveReports.Label)(this.GroupHeader1.Controls[2]));
            this.TextBox2 = ((DataDynamics.ActiveReports.TextBox)(this.GroupHeader1.Controls[3]));
            this.Label1 = ((DataDynamics.ActiveReports.Label)(this.GroupHeader1.Controls[4]));
            this.ThresholdLine = ((DataDynamics.ActiveReports.Line)(this.GroupHeader1.Controls[5]));
            this.SRDischargeSummaryInfo = ((DataDynamics.ActiveReports.SubReport)(this.Detail.Controls[0]));
            this.Detail.Format += new System.EventHandler(this.Detail_Format);
        }
	}
}
