/*
 * Builds a report whose detail rows come from `Reports_GraphLayout` for one string, ordered by
 * `GraphDetailNumber`. For each row, `Detail_Format` creates a fresh `StringGraph` subreport for
 * that row's cell range at one record time. `Data_Initialize` must be called before the report
 * runs. It stores the report type, threshold and scaling options and sets the query; the
 * constructor only supplies the connection and landscape sizing.
 */
using System;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace BDSUReportGenerator
{
	/// <summary>
	///   Graph Detail Section.
	/// </summary>
	public class GraphDetail : DataDynamics.ActiveReports.ActiveReport
	{
		private DataDynamics.ActiveReports.DataSources.OleDBDataSource adp;
		private int Battery_ID = 0;
		private int String_ID = 0;
        private StringGraph StrGraph; 
        private DateTime DetailRecordTime;
        private ReportForm.Report_Type ReportType;
		private DataDynamics.ActiveReports.PageHeader PageHeader;
		private DataDynamics.ActiveReports.GroupHeader GroupHeader1;
		private DataDynamics.ActiveReports.Detail Detail;
		private DataDynamics.ActiveReports.SubReport SRGraph;
		private DataDynamics.ActiveReports.GroupFooter GroupFooter1;
		private DataDynamics.ActiveReports.PageFooter PageFooter;
		private Boolean OverRideThresholds = false;
		private Boolean GlobalLowThreshold = false;
		private Boolean GlobalHighThreshold = false;
		private Boolean OverRideGraphScaling = false;
		private double MaxGraphScaling = 0;
		private double MinGraphScaling = 0;

		public GraphDetail()
		{
            InitializeReport();
            this.adp = new DataDynamics.ActiveReports.DataSources.OleDBDataSource();
			this.adp.ConnectionString = ReportForm.ReportConnectString();
			this.DataSource = this.adp;

			if (ReportForm.ReportPageOrientation == DataDynamics.ActiveReports.Document.PageOrientation.Landscape)
			{
				this.PageSettings.Orientation = DataDynamics.ActiveReports.Document.PageOrientation.Landscape;
				this.PageSettings.PaperWidth = 11;
				this.PrintWidth = 10;
				this.SRGraph.Width = 10;
			}
        }

		/// <summary>
		/// Copies each argument into the matching field that `Detail_Format` reads later, and sets
		/// the query that selects the layout rows for `Str_ID`.
		/// </summary>
		public void Data_Initialize(ReportForm.Report_Type Report_Type, int Str_ID, DateTime RecordTime, Boolean ORT, Boolean GLT, Boolean GHT,
			Boolean ORGS, double MAXGS, double MINGS)
        {
            String_ID = Str_ID;
            DetailRecordTime = RecordTime;
            ReportType = Report_Type;
	        OverRideThresholds = ORT;
	        GlobalLowThreshold = GLT;
	        GlobalHighThreshold = GHT;
	        OverRideGraphScaling = ORGS;
	        MaxGraphScaling = MAXGS;
	        MinGraphScaling = MINGS;
        
            adp.SQL = "SELECT     Reports_GraphLayout.* FROM         Reports_GraphLayout WHERE     Reports_GraphLayout.StringID = " + Str_ID.ToString() + " order by Reports_GraphLayout.GraphDetailNumber";
        }

        /// <summary>
        /// Each detail row gets its own `StringGraph`, so every row's subreport covers only its
        /// `StartingCellNumber`..`EndingCellNumber` range. The casts assume both fields come back
        /// as `Int32`.
        /// </summary>
        private void Detail_Format(object sender, System.EventArgs eArgs)
        {
				StrGraph = new StringGraph(ReportType, OverRideThresholds, GlobalLowThreshold,
					GlobalHighThreshold, OverRideGraphScaling, MaxGraphScaling, MinGraphScaling);
                this.SRGraph.Report = StrGraph;
                // `Data_Initialize` on the subreport is called after it is assigned to `SRGraph`,
                // and receives the record time stored by this report's own `Data_Initialize`.
                StrGraph.Data_Initialize(String_ID, (Int32)Fields["StartingCellNumber"].Value, (Int32)Fields["EndingCellNumber"].Value, DetailRecordTime);
        }
		public void InitializeReport()
		{
			this.LoadLayout(this.GetType(), "BDSUReportGenerator.GraphDetail.rpx");
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.GroupHeader1 = ((DataDynamics.ActiveReports.GroupHeader)(this.Sections["GroupHeader1"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			this.GroupFooter1 = ((DataDynamics.ActiveReports.GroupFooter)(this.Sections["GroupFooter1"]));
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			this.SRGraph = ((DataDynamics.ActiveReports.SubReport)(this.Detail.Controls[0]));
            // The handler is attached after `Detail` is taken from the loaded layout, since
            // `Sections["Detail"]` exists only after `LoadLayout`.
            this.Detail.Format +=new EventHandler(Detail_Format);
		}
	}
}
