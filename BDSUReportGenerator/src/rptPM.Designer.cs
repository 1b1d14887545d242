namespace BDSUReportGenerator {
    using DataDynamics.ActiveReports;
    using DataDynamics.ActiveReports.Document;
    
    /// <summary>
    /// Summary description for rptCommissioning.
    /// </summary>
    public partial class rptPM : DataDynamics.ActiveReports.ActiveReport {
        private DataDynamics.ActiveReports.ReportHeader ReportHeader;
        private DataDynamics.ActiveReports.Label Label2;
        private DataDynamics.ActiveReports.Picture picLogo;
        private DataDynamics.ActiveReports.PageBreak PageBreak4;
        private DataDynamics.ActiveReports.Label lblCompanyInfo;
        private DataDynamics.ActiveReports.PageHeader PageHeader;
        private DataDynamics.ActiveReports.Label Label7;
        private DataDynamics.ActiveReports.Picture picLogoPageHeader;
        private DataDynamics.ActiveReports.Detail Detail;
        private DataDynamics.ActiveReports.SubReport subStringInfo;
        private DataDynamics.ActiveReports.SubReport subStartupDetails;
        private DataDynamics.ActiveReports.SubReport subCustomerInfo;
        private DataDynamics.ActiveReports.SubReport subLocationInfo;
        private DataDynamics.ActiveReports.SubReport subOptionalParameters;
        private DataDynamics.ActiveReports.SubReport subStartupAgent;
        private DataDynamics.ActiveReports.SubReport subPMChecklist;
        private DataDynamics.ActiveReports.Label Label;
        private DataDynamics.ActiveReports.SubReport subLinkerSummary;
        private DataDynamics.ActiveReports.SubReport subSAMSummary;
        private DataDynamics.ActiveReports.SubReport subBAMSummary;
        private DataDynamics.ActiveReports.PageBreak PageBreak2;
        private DataDynamics.ActiveReports.SubReport subParamSetup;
        private DataDynamics.ActiveReports.SubReport subCharts;
        private DataDynamics.ActiveReports.Line Line;
        private DataDynamics.ActiveReports.Line Line2;
        private DataDynamics.ActiveReports.Line Line4;
        private DataDynamics.ActiveReports.PageBreak PageBreak5;
        private DataDynamics.ActiveReports.SubReport SubPMMemo;
        private DataDynamics.ActiveReports.PageBreak PageBreak;
        private DataDynamics.ActiveReports.PageBreak PageBreak3;
        private DataDynamics.ActiveReports.PageBreak PageBreak1;
        private DataDynamics.ActiveReports.PageFooter PageFooter;
        private DataDynamics.ActiveReports.Label Label5;
        private DataDynamics.ActiveReports.Line Line7;
        private DataDynamics.ActiveReports.Line Line8;
        private DataDynamics.ActiveReports.TextBox txtPageNumFrom;
        private DataDynamics.ActiveReports.TextBox txtPageNumTo;
        private DataDynamics.ActiveReports.Label Label6;
        private DataDynamics.ActiveReports.Label Label8;
        private DataDynamics.ActiveReports.Label Label1;
        private DataDynamics.ActiveReports.Label Label3;
        private DataDynamics.ActiveReports.Label Label4;
        private DataDynamics.ActiveReports.TextBox txtBatteryName;
        private DataDynamics.ActiveReports.TextBox txtStringName;
        private DataDynamics.ActiveReports.TextBox txtStartupDate;
        private DataDynamics.ActiveReports.ReportFooter ReportFooter;

        public rptPM() {
            this.InitializeReport();
        }

        public void InitializeReport() {
            //
            //Loads the Generated RPX file contents
            //
            this.LoadLayout(this.GetType(), "BDSUReportGenerator.rptPM.rpx");
            this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
            this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
            this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
            this.picLogo = ((DataDynamics.ActiveReports.Picture)(this.ReportHeader.Controls[1]));
            this.PageBreak4 = ((DataDynamics.ActiveReports.PageBreak)(this.ReportHeader.Controls[2]));
            this.lblCompanyInfo = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[3]));
            this.Label7 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
            this.picLogoPageHeader = ((DataDynamics.ActiveReports.Picture)(this.PageHeader.Controls[1]));
            this.subStringInfo = ((DataDynamics.ActiveReports.SubReport)(this.Detail.Controls[0]));
            this.subStartupDetails = ((DataDynamics.ActiveReports.SubReport)(this.Detail.Controls[1]));
            this.subCustomerInfo = ((DataDynamics.ActiveReports.SubReport)(this.Detail.Controls[2]));
            this.subLocationInfo = ((DataDynamics.ActiveReports.SubReport)(this.Detail.Controls[3]));
            this.subOptionalParameters = ((DataDynamics.ActiveReports.SubReport)(this.Detail.Controls[4]));
            this.subStartupAgent = ((DataDynamics.ActiveReports.SubReport)(this.Detail.Controls[5]));
            this.subPMChecklist = ((DataDynamics.ActiveReports.SubReport)(this.Detail.Controls[6]));
            this.Label = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[7]));
            this.subLinkerSummary = ((DataDynamics.ActiveReports.SubReport)(this.Detail.Controls[8]));
            this.subSAMSummary = ((DataDynamics.ActiveReports.SubReport)(this.Detail.Controls[9]));
            this.subBAMSummary = ((DataDynamics.ActiveReports.SubReport)(this.Detail.Controls[10]));
            this.PageBreak2 = ((DataDynamics.ActiveReports.PageBreak)(this.Detail.Controls[11]));
            this.subParamSetup = ((DataDynamics.ActiveReports.SubReport)(this.Detail.Controls[12]));
            this.subCharts = ((DataDynamics.ActiveReports.SubReport)(this.Detail.Controls[13]));
            this.Line = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[14]));
            this.Line2 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[15]));
            this.Line4 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[16]));
            this.PageBreak5 = ((DataDynamics.ActiveReports.PageBreak)(this.Detail.Controls[17]));
            this.SubPMMemo = ((DataDynamics.ActiveReports.SubReport)(this.Detail.Controls[18]));
            this.PageBreak = ((DataDynamics.ActiveReports.PageBreak)(this.Detail.Controls[19]));
            this.PageBreak3 = ((DataDynamics.ActiveReports.PageBreak)(this.Detail.Controls[20]));
            this.PageBreak1 = ((DataDynamics.ActiveReports.PageBreak)(this.Detail.Controls[21]));
            this.Label5 = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[0]));
            this.Line7 = ((DataDynamics.ActiveReports.Line)(this.PageFooter.Controls[1]));
            this.Line8 = ((DataDynamics.ActiveReports.Line)(this.PageFooter.Controls[2]));
            this.txtPageNumFrom = ((DataDynamics.ActiveReports.TextBox)(this.PageFooter.Controls[3]));
            this.txtPageNumTo = ((DataDynamics.ActiveReports.TextBox)(this.PageFooter.Controls[4]));
            this.Label6 = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[5]));
            this.Label8 = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[6]));
            this.Label1 = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[7]));
            this.Label3 = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[8]));
            this.Label4 = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[9]));
            this.txtBatteryName = ((DataDynamics.ActiveReports.TextBox)(this.PageFooter.Controls[10]));
            this.txtStringName = ((DataDynamics.ActiveReports.TextBox)(this.PageFooter.Controls[11]));
            this.txtStartupDate = ((DataDynamics.ActiveReports.TextBox)(this.PageFooter.Controls[12]));
            this.PageStart += new System.EventHandler(this.rptCommissioning_PageStart);
            this.Detail.Format += new System.EventHandler(this.Detail_Format);
            this.ReportStart += new System.EventHandler(this.rptCommissioning_ReportStart);
            this.PageFooter.Format += new System.EventHandler(this.PageFooter_Format);
            this.ReportEnd += new System.EventHandler(this.rptCommissioning_ReportEnd);
        }
    }
}
