/*
 * Lists the low and high threshold of each cell for one string, read through an OLE DB data
 * source. Based on the report type, the constructor picks which columns the two threshold text
 * boxes bind to and how they are formatted. It then attaches a data source whose connection string
 * comes from ReportForm. Data_Initialize sets the SQL that filters rows by string ID, so it must
 * run before the report fetches data. In landscape, the detail section prints in seven columns.
 */
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.DataSources;

namespace BDSUReportGenerator
{
    /// <summary>
    /// Summary description for ThresholdInfo.
    /// </summary>
    public class ThresholdInfo : DataDynamics.ActiveReports.ActiveReport
    {
        /// <summary>
        /// Created in the constructor and given its SQL in Data_Initialize. It is also this
        /// report's DataSource.
        /// </summary>
        OleDBDataSource adp;
        ReportForm.Report_Type ReportType;

        public ThresholdInfo(ReportForm.Report_Type Report_Type)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeReport();
            ReportType = Report_Type;
            // Report types without a case keep whatever DataField and OutputFormat the layout gave
            // the two text boxes.
            switch (ReportType)
            {
                case ReportForm.Report_Type.CellVoltageDetail:
                case ReportForm.Report_Type.CellVoltageTrend:
                    // The format #0.0 prints one decimal place with at least one integer digit, so
                    // 2.157 prints as 2.2.
                    TBLowThreshold.DataField = "LowVoltageThreshold";
                    TBLowThreshold.OutputFormat = "#0.0";
                    TBHighThreshold.DataField = "HighVoltageThreshold";
                    TBHighThreshold.OutputFormat = "#0.0";
                    break;
                case ReportForm.Report_Type.CellResistanceDetail:
                    TBLowThreshold.DataField = "LowResistancethreshold";
                    // Resistance thresholds print as whole numbers, so 1234.6 prints as 1235.
                    TBLowThreshold.OutputFormat = "0";
                    TBHighThreshold.DataField = "HighResistanceThreshold";
                    TBHighThreshold.OutputFormat = "0";
                    break;
                case ReportForm.Report_Type.CellResistanceTrend:
                    TBLowThreshold.DataField = "LowResistancethreshold";
                    TBLowThreshold.OutputFormat = "0";
                    TBHighThreshold.DataField = "HighResistanceThreshold";
                    TBHighThreshold.OutputFormat = "0";
                    break;
                case ReportForm.Report_Type.InterCellresistanceTrend:
                    TBLowThreshold.DataField = "LowResistancethreshold";
                    TBLowThreshold.OutputFormat = "N/A";
                    TBHighThreshold.DataField = "HighInterCellResistance";
                    // The format #00.00 prints at least two integer digits and two decimals, so
                    // 3.5 prints as 03.50.
                    TBHighThreshold.OutputFormat = "#00.00";
                    break;
                case ReportForm.Report_Type.CellTemperatureDetail:
                case ReportForm.Report_Type.CellTemperatureTrend:
                case ReportForm.Report_Type.AmbientTemperature1Trend:
                case ReportForm.Report_Type.AmbientTemperature2Trend:
                    TBLowThreshold.DataField = "LowTemperatureThreshold";
                    // The format ##0 prints a whole number with at least one digit, so 0.4 prints
                    // as 0 and 25.7 prints as 26.
                    TBLowThreshold.OutputFormat = "##0";
                    TBHighThreshold.DataField = "HighTemperatureThreshold";
                    TBHighThreshold.OutputFormat = "##0";
                    break;
                // Clearing DataField leaves the low box unbound, so it shows the fixed text set on
                // the next line instead of a column value.
                case ReportForm.Report_Type.InterCellresistanceDetail:
                    TBLowThreshold.DataField = "";
                    TBLowThreshold.Text = "n/a";
                    TBLowThreshold.OutputFormat = " ";
                    TBHighThreshold.DataField = "HighInterCellResistance";
                    // The format ##0.0 prints one decimal place, so 12.34 prints as 12.3.
                    TBHighThreshold.OutputFormat = "##0.0";
                    break;
            }
            
            adp = new OleDBDataSource();

            // The connection string is read once, at construction.
            adp.ConnectionString = ReportForm.ReportConnectString();

            this.DataSource = adp;
            //changing the page settings & fields width & column count
            if (ReportForm.ReportPageOrientation == DataDynamics.ActiveReports.Document.PageOrientation.Landscape)
            {
                this.PageSettings.Orientation = DataDynamics.ActiveReports.Document.PageOrientation.Landscape;
                this.PageSettings.PaperWidth = 10f;
                this.PrintWidth = 9.45f;
                // In landscape, seven detail columns share the 9.45-inch print width. Portrait
                // keeps the column count from the layout.
                this.ThresholdDetail.ColumnCount = 7;
            }
        }
        /// <summary>
        /// Must be called after the constructor, because adp is created there. Str_ID is converted
        /// to text and placed directly in the WHERE clause. Cell_Number adds one to the stored
        /// CellNumber, so a stored 0 is shown as cell 1.
        /// </summary>
        public void Data_Initialize(int Str_ID)
        {
            adp.SQL = "SELECT     Reports_CellThresholds.* , (Reports_CellThresholds.CellNumber + 1) AS Cell_Number " +
                "FROM         Reports_CellThresholds WHERE     Reports_CellThresholds.String_ID = " + Str_ID.ToString();
        }

        #region ActiveReports Designer generated code
        /// <summary>
        /// This field is the report's Detail section, named ThresholdDetail in the layout. It
        /// shares that name with the ThresholdDetail report class but refers to the section.
        /// </summary>
        private DataDynamics.ActiveReports.Detail ThresholdDetail;
        private DataDynamics.ActiveReports.TextBox TextBox;
        private DataDynamics.ActiveReports.TextBox TBLowThreshold;
        private DataDynamics.ActiveReports.TextBox TBHighThreshold;
        private DataDynamics.ActiveReports.Label Label;
        private DataDynamics.ActiveReports.Label Label1;

        public void InitializeReport()
        {
            this.LoadLayout(this.GetType(), "BDSUReportGenerator.ThresholdInfo.rpx");
            this.ThresholdDetail = ((DataDynamics.ActiveReports.Detail)(this.Sections["ThresholdDetail"]));
            this.TextBox = ((DataDynamics.ActiveReports.TextBox)(this.ThresholdDetail.Controls[0]));
            // The two threshold boxes must stay at indices 1 and 2 so that the constructor's
            // switch configures the right controls.
            this.TBLowThreshold = ((DataDynamics.ActiveReports.TextBox)(this.ThresholdDetail.Controls[1]));
            this.TBHighThreshold = ((DataDynamics.ActiveReports.TextBox)(this.ThresholdDetail.Controls[2]));
            this.Label = ((DataDynamics.ActiveReports.Label)(this.ThresholdDetail.Controls[3]));
            this.Label1 = ((DataDynamics.ActiveReports.Label)(this.ThresholdDetail.Controls[4]));
        }

        #endregion

    }
}
