/*
 * Wraps a single subreport in a page with a header and a footer. What goes into the subreport
 * depends on the report type passed to the constructor: detail types get a StringDetail, trend
 * types get a StringTrend, and each is built with that same type value. Page orientation is read
 * from ReportForm's shared ReportPageOrientation at construction. Data_Initialize is called after
 * construction; it stores the string ID and date and forwards them, or the trend cell number, to
 * whichever child was created.
 */
using System;

namespace BDSUReportGenerator
{
    /// <summary>
    /// Summary description for StringText.
    /// </summary>
    public class StringText : DataDynamics.ActiveReports.ActiveReport
    {
        /// <summary>
        /// These two are set by Data_Initialize. The constructor never reads them.
        /// </summary>
        DateTime DetailID;
        int String_ID;
        ReportForm.Report_Type ReportType;
        /// <summary>
        /// Only one of these two is created, depending on ReportType. The other stays null.
        /// </summary>
        StringDetail StrDetail = null;
        StringTrend StrTrend = null;

        public StringText(ReportForm.Report_Type Report_Type)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeReport();
            // ReportType is stored so that Data_Initialize takes the same branch the constructor
            // took.
            ReportType = Report_Type;
            //changing the page settings & fields width & column count
            if (ReportForm.ReportPageOrientation == DataDynamics.ActiveReports.Document.PageOrientation.Landscape)
            {
                // In landscape the paper is 11 inches wide and the print area and subreport are 10
                // inches, leaving one inch of paper width outside the printed area.
                this.PageSettings.Orientation = DataDynamics.ActiveReports.Document.PageOrientation.Landscape;
                this.PageSettings.PaperWidth = 11f;
                this.PrintWidth = 10f;
                SRText.Width = 10f;
            }

            // A type listed in neither group leaves SRText without a report and leaves both
            // StrDetail and StrTrend null.
            switch (ReportType)
            {
                case ReportForm.Report_Type.CellVoltageDetail:
                case ReportForm.Report_Type.CellResistanceDetail:
                case ReportForm.Report_Type.CellTemperatureDetail:
                case ReportForm.Report_Type.InterCellresistanceDetail:
                    StrDetail = new StringDetail(ReportType);
                    SRText.Report = StrDetail;
                    break;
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
                    StrTrend = new StringTrend(ReportType);
                    SRText.Report = StrTrend;
                    break;
            }
        }
        /// <summary>
        /// Call this after the constructor. For a detail type, D_ID is passed on and
        /// TrendCellNumber is ignored. For a trend type, TrendCellNumber is passed on and D_ID is
        /// only stored. For example, a CellVoltageTrend report with Str_ID 3 and TrendCellNumber 5
        /// calls StrTrend.Data_Initialize(3, 5).
        /// </summary>
        public void Data_Initialize(int Str_ID, DateTime D_ID, int TrendCellNumber)
        {
            String_ID = Str_ID;
            DetailID = D_ID;

            // The case groups must match those in the constructor. Each branch calls the child
            // that the matching constructor branch created; any other child is null.
            switch (ReportType)
            {
                case ReportForm.Report_Type.CellVoltageDetail:
                case ReportForm.Report_Type.CellResistanceDetail:
                case ReportForm.Report_Type.CellTemperatureDetail:
                case ReportForm.Report_Type.InterCellresistanceDetail:
                    StrDetail.Data_Initialize(String_ID, DetailID);
                    break;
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
                    StrTrend.Data_Initialize(String_ID, TrendCellNumber);
                    break;
            }
        }

        #region ActiveReports Designer generated code
        private DataDynamics.ActiveReports.PageHeader PageHeader;
        private DataDynamics.ActiveReports.Detail Detail;
        private DataDynamics.ActiveReports.SubReport SRText;
        private DataDynamics.ActiveReports.PageFooter PageFooter;

        public void InitializeReport()
        {
            this.LoadLayout(this.GetType(), "BDSUReportGenerator.StringText.rpx");
            this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            // The subreport is the only control bound from Detail. Controls in the header and
            // footer are not bound to fields.
            this.SRText = ((DataDynamics.ActiveReports.SubReport)(this.Detail.Controls[0]));
        }

        #endregion

    }
}
