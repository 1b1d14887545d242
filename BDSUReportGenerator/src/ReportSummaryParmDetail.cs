/*
 * Lists the detail dates stored for one string and, for each row, fills two subreports: a graph
 * and a text breakdown chosen by that row's report type, trend cell and date. The constructor
 * records the string ID and creates the OLE DB data source. DataInitialize then sets the SQL
 * filtered by that ID, and each Detail Format builds new subreport objects from the current row's
 * fields. When the query returns no rows the NoData handler cancels the report. At design time the
 * constructor stops after loading the layout, so no data source exists.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;
using DataDynamics.ActiveReports.DataSources;
using DataDynamics.ActiveReports.ExportFormats;
 using DataDynamics.ActiveReports.ExportFormats.Excel;

namespace BDSUReportGenerator
{
	/// <summary>
	/// Summary description for rptReportSummaryParmDetail.
	/// </summary>
	public class ReportSummaryParmDetail : ActiveReport
	{
		private StringText StrText;
		private StringGraph StrGraph;
		public int Battery_ID=0;
		/// <summary>
		/// Set by the constructor; used both in the SQL filter and in initialising each row's
		/// subreports.
		/// </summary>
		public int String_ID=0;
		private DataDynamics.ActiveReports.DataSources.OleDBDataSource adp;
		private GroupHeader GroupHeader1;
		private DataDynamics.ActiveReports.Label LabelParameterType;
		private DataDynamics.ActiveReports.TextBox TextBox;
		private Detail Detail;
		private SubReport SRGraph;
		private SubReport SRDetail;
		private GroupFooter GroupFooter1;

		public ReportSummaryParmDetail(int Str_ID)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeReport();
			// Outside runtime, such as when hosted in a designer, the constructor returns here, so
			// adp stays null and String_ID keeps 0.
			if (LicenseManager.UsageMode != LicenseUsageMode.Runtime)
				return;
			String_ID=Str_ID;
			adp = new DataDynamics.ActiveReports.DataSources.OleDBDataSource();
			adp.ConnectionString = ReportForm.ReportConnectString();
			this.DataSource = (DataDynamics.ActiveReports.DataSources.OleDBDataSource) adp; 
		}

		private void Detail_Format(object sender, System.EventArgs eArgs)
		{
				// ReportType is cast straight to the enum; a null or non-integer field value
				// throws. The same value selects both the graph and the text subreport variants.
				ReportForm.Report_Type rpttype = (ReportForm.Report_Type)this.Fields["ReportType"].Value;
				// A new graph is made for each detail row, so each row's chart holds only that
				// row's data; the flags and zeros are passed as given.
				StrGraph = new StringGraph(rpttype, false, false, false, false, 0, 0);
				SRGraph.Report = StrGraph;
				// The graph and the text subreport below both take the cell number as stored.
				StrGraph.Data_Initialize(String_ID, (int)this.Fields["TrendCellNumber"].Value, 0, (DateTime) this.Fields["DetailDate"].Value);
				
				// The text subreport is also recreated per row and gets the same string, date and
				// cell as the graph, in a different argument order.
				StrText = new StringText(rpttype);
				SRDetail.Report = StrText;
				StrText.Data_Initialize(String_ID, (DateTime) this.Fields["DetailDate"].Value, (int)this.Fields["TrendCellNumber"].Value);
			}

		private void ReportSummaryParmDetail_DataInitialize(object sender, System.EventArgs eArgs)
		{
			// Runs after the constructor has set String_ID; for example, String_ID 7 gives a query
			// ending in String_ID = 7.
			adp.SQL = "SELECT     Reports_CVStringDetailDates.* FROM         Reports_CVStringDetailDates WHERE     Reports_CVStringDetailDates.String_ID = "  + String_ID.ToString();
			}

		private void ReportSummaryParmDetail_NoData(object sender, System.EventArgs eArgs)
		{
			// Cancel stops the report when the query returned no rows, so a string without detail
			// dates produces no pages.
			this.Cancel();
			}

		#region ActiveReports Designer generated code



        public void InitializeReport()
        {
            this.LoadLayout(this.GetType(), "BDSUReportGenerator.ReportSummaryParmDetail.rpx");
            this.GroupHeader1 = ((DataDynamics.ActiveReports.GroupHeader)(this.Sections["GroupHeader1"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.GroupFooter1 = ((DataDynamics.ActiveReports.GroupFooter)(this.Sections["GroupFooter1"]));
            this.LabelParameterType = ((DataDynamics.ActiveReports.Label)(this.GroupHeader1.Controls[0]));
            this.TextBox = ((DataDynamics.ActiveReports.TextBox)(this.GroupHeader1.Controls[1]));
            this.SRGraph = ((DataDynamics.ActiveReports.SubReport)(this.Detail.Controls[0]));
            this.SRDetail = ((DataDynamics.ActiveReports.SubReport)(this.Detail.Controls[1]));
            this.Detail.Format += new System.EventHandler(this.Detail_Format);
            this.DataInitialize += new System.EventHandler(this.ReportSummaryParmDetail_DataInitialize);
            this.NoData += new System.EventHandler(this.ReportSummaryParmDetail_NoData);
        }


		#endregion

	}
}
