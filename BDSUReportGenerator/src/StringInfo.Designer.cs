#region ActiveReport Designer generated code

namespace BDSUReportGenerator
{
    using DataDynamics.ActiveReports;
    using DataDynamics.ActiveReports.Document;
    
    public partial class StringInfo : ActiveReport
	{
		private DataDynamics.ActiveReports.DataSources.OleDBDataSource adp;
        private DataDynamics.ActiveReports.Detail Detail;
        private DataDynamics.ActiveReports.TextBox TextBox;
        private DataDynamics.ActiveReports.Label Label;
        private DataDynamics.ActiveReports.Label Label1;
        private DataDynamics.ActiveReports.Label LabelBattery;
        private DataDynamics.ActiveReports.Label Label2;
        private DataDynamics.ActiveReports.Label Label3;
        private DataDynamics.ActiveReports.TextBox TextBox1;
        private DataDynamics.ActiveReports.TextBox TextBox2;
        private DataDynamics.ActiveReports.TextBox TextBox3;
        private DataDynamics.ActiveReports.TextBox TextBox4;
        private DataDynamics.ActiveReports.Label Label4;
        private DataDynamics.ActiveReports.SubReport SRStringReport;
        private DataDynamics.ActiveReports.TextBox TBStringID;
        private ReportsDetailTrend DetailTrendReport;
        private ReportDischarge ReportDischargeReport;
        private ReportStringSummary StringSummaryReport;

        public void InitializeReport()
		{
            this.LoadLayout(this.GetType(), "BDSUReportGenerator.StringInfo.rpx");
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.LabelBattery = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
            this.TextBox = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[1]));
            this.Label1 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
            this.Label = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
            this.Label2 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
            this.Label3 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
            this.TextBox1 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[6]));
            this.TextBox2 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[7]));
            this.TextBox3 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[8]));
            this.TextBox4 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[9]));
            this.Label4 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[10]));
            this.SRStringReport = ((DataDynamics.ActiveReports.SubReport)(this.Detail.Controls[11]));
            this.TBStringID = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[12]));
            this.DataInitialize += new System.EventHandler(this.StringInfo_DataInitialize);
            this.Detail.Format += new System.EventHandler(this.Detail_Format);
        }
	}
}
#endregion
