/*
 * Builds a trend report for one string. The constructor loads the layout and chooses which columns
 * the value and threshold text boxes show for the chosen report type. Data_Initialize must then be
 * called to give the OleDB source its query for a string ID and cell number. The column names
 * bound in the constructor must match the columns or aliases that query returns, such as CellTemp,
 * AmbTemp1 and AmbTemp2. While the report runs, each detail row's Format event compares the value
 * with its thresholds and sets the value's colours and the two marker labels.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;
using BLayer.Misc;

namespace BDSUReportGenerator
{
	/// <summary>
	/// Summary description for StringTrend.
	/// </summary>
	public class StringTrend : ActiveReport
	{
        #region Member Variables
        /// <summary>
        /// Set by Data_Initialize and used only in the WHERE clauses it builds.
        /// </summary>
        private int String_ID;
        /// <summary>
        /// Fixed at construction. It drives both the column bindings in the constructor and the
        /// query chosen in Data_Initialize, so the two switches must handle the same report types.
        /// </summary>
        private ReportForm.Report_Type ReportType;
        /// <summary>
        /// Created in the constructor and reused by Data_Initialize, which assigns its SQL; the
        /// report reads its rows from this source.
        /// </summary>
        private DataDynamics.ActiveReports.DataSources.OleDBDataSource adp = null;
        /// <summary>
        /// Detail section whose Format event is hooked to TrendText_Format in InitializeReport. Its
        /// ColumnCount is raised to 6 in landscape.
        /// </summary>
        private DataDynamics.ActiveReports.Detail DetailText;
        private DataDynamics.ActiveReports.TextBox TBTrendValue;
        private DataDynamics.ActiveReports.TextBox TBTrendDate;
        private DataDynamics.ActiveReports.Label Label;
        private DataDynamics.ActiveReports.TextBox TBTrendLowThreshold;
        private DataDynamics.ActiveReports.TextBox TBTrendHighThreshold;
        /// <summary>
        /// LabelLeft and LabelRight flank the value and are rewritten on every row by
        /// TrendText_Format, with markers or blanks.
        /// </summary>
        private DataDynamics.ActiveReports.Label LabelLeft;
        private DataDynamics.ActiveReports.Label LabelRight;
        #endregion

        #region Constructors
        /// <summary>
        /// InitializeReport must run first, because every control field used below is only assigned
        /// there and would still be null before it.
        /// </summary>
        public StringTrend(ReportForm.Report_Type Report_Type)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeReport();
            ReportType = Report_Type;
            adp = new DataDynamics.ActiveReports.DataSources.OleDBDataSource();
            adp.ConnectionString = ReportForm.ReportConnectString();
            this.DataSource = adp;

            // Only landscape is handled here; in portrait the paper width, print width and column
            // count stay as the layout sets them.
            if (ReportForm.ReportPageOrientation == DataDynamics.ActiveReports.Document.PageOrientation.Landscape)
            {
                this.PageSettings.Orientation = DataDynamics.ActiveReports.Document.PageOrientation.Landscape;
                this.PageSettings.PaperWidth = 11F;
                this.PrintWidth = 9.9F;
                this.DetailText.ColumnCount = 6;
            }

            //Data field must be set here to differentiate from default setup field
            //set different data fields depending on report type selected
            switch (ReportType)
            {
                // Report types not listed in this switch keep whatever data fields the layout
                // gives the three text boxes.
                case ReportForm.Report_Type.CellVoltageTrend:                    
                    this.TBTrendHighThreshold.DataField = "HighVoltageThreshold";
                    this.TBTrendLowThreshold.DataField = "LowVoltageThreshold";
                    this.TBTrendValue.DataField = "CellVoltage";
                    this.TBTrendValue.OutputFormat = "##.##0";
                 break;
                case ReportForm.Report_Type.CellTemperatureTrend:
                    this.TBTrendHighThreshold.DataField = "HighTemperatureThreshold";
                    this.TBTrendLowThreshold.DataField = "LowTemperatureThreshold";
                    // CellTemp is not a table column but the alias Data_Initialize gives its
                    // temperature expression, so the value shows in the user's chosen unit. The
                    // thresholds are read as stored, without that conversion.
                    this.TBTrendValue.DataField = "CellTemp";
                    this.TBTrendValue.OutputFormat = "####.0";
                    break;
                case ReportForm.Report_Type.CellResistanceTrend:
                    this.TBTrendHighThreshold.DataField = "HighResistanceThreshold";
                    this.TBTrendLowThreshold.DataField = "LowResistancethreshold";
                    this.TBTrendValue.DataField = "InternalResistance";
                    this.TBTrendValue.OutputFormat = "####0";
                    break;
                case ReportForm.Report_Type.InterCellresistanceDetail:
                case ReportForm.Report_Type.InterCellresistanceTrend:
                    this.TBTrendHighThreshold.DataField = "HighInterCellResistance";
                    // An empty field leaves the low threshold box with no bound column. If it then
                    // has no value, TrendText_Format uses Double.MinValue, and no reading is
                    // marked as too low.
                    this.TBTrendLowThreshold.DataField = "";
                    this.TBTrendValue.DataField = "IntercellResistance";
                    this.TBTrendValue.OutputFormat = "####0";
                    break;
                case ReportForm.Report_Type.OverAllVoltageTrend:
                    this.TBTrendHighThreshold.DataField = "HighOverallVoltage";
                    this.TBTrendLowThreshold.DataField = "LowOverallVoltage";
                    this.TBTrendValue.DataField = "OverallVoltage";
                    this.TBTrendValue.OutputFormat = "####.0";
                    break;
                case ReportForm.Report_Type.StringCurrentTrend:
                    this.TBTrendHighThreshold.DataField = "HighStringCurrent";
                    this.TBTrendLowThreshold.DataField = "";
                    this.TBTrendValue.DataField = "StringCurrent";
                    this.TBTrendValue.OutputFormat = "##0.0";
                    break;
                case ReportForm.Report_Type.FloatCurrentTrend:
                    this.TBTrendHighThreshold.DataField = "HighFloatCurrent";
                    this.TBTrendLowThreshold.DataField = "LowFloatCurrent";
                    this.TBTrendValue.DataField = "FloatCurrent";
                    this.TBTrendValue.OutputFormat = "##0.0";
                    break;
                case ReportForm.Report_Type.RippleCurrentTrend:
                    this.TBTrendHighThreshold.DataField = "HighRippleCurrent";
                    this.TBTrendLowThreshold.DataField = "";
                    this.TBTrendValue.DataField = "RippleCurrent";
                    this.TBTrendValue.OutputFormat = "##0.0";
                    break;
                case ReportForm.Report_Type.AmbientTemperature1Trend:
                    this.TBTrendHighThreshold.DataField = "HighAmbientTemperature1";
                    this.TBTrendLowThreshold.DataField = "LowAmbientTemperature1";
                    // AmbTemp1 and AmbTemp2 are aliases built in Data_Initialize from the ambient
                    // columns, converted in the same way as the cell temperature.
                    this.TBTrendValue.DataField = "AmbTemp1";
                    this.TBTrendValue.OutputFormat = "####.0";
                    break;
                case ReportForm.Report_Type.AmbientTemperature2Trend:
                    this.TBTrendHighThreshold.DataField = "HighAmbientTemperature2";
                    this.TBTrendLowThreshold.DataField = "LowAmbientTemperature2";
                    this.TBTrendValue.DataField = "AmbTemp2";
                    this.TBTrendValue.OutputFormat = "####.0";
                    break;
            }
        }
        #endregion Constructors

        #region Event Handlers
        /// <summary>
        /// Runs for each detail row before it is drawn. The same controls are reused from row to
        /// row, so each branch below sets both colours and both markers.
        /// </summary>
        private void TrendText_Format(object sender, EventArgs eArgs)
        {
            double dblItem, dblLow, dblHigh;

            // Colouring is skipped when the high threshold box is missing or has no value, and the
            // row then keeps the look it had before.
            if ((this.TBTrendValue != null) && (this.TBTrendHighThreshold != null))
            {
                if ((this.TBTrendValue.Value != null) && (this.TBTrendHighThreshold.Value != null))
                {
                    // Parses the ToString() text of the raw value in the current culture; a value
                    // that is not a number throws a FormatException here.
                    dblItem = Double.Parse(this.TBTrendValue.Value.ToString());
                    // With no low threshold value, Double.MinValue makes the too-low test below
                    // false for any reading.
                    dblLow = ((this.TBTrendLowThreshold != null) && (this.TBTrendLowThreshold.Value != null)) ? Double.Parse(this.TBTrendLowThreshold.Value.ToString()) : Double.MinValue;
                    dblHigh = Double.Parse(this.TBTrendHighThreshold.Value.ToString());
                    // The low test comes first, so if low is above high, a value under low is
                    // shown as too low. Equal values count as within bounds: with low 2.0 and high
                    // 2.3, both 2.0 and 2.3 are normal, and 2.35 is too high.
                    if (dblItem < dblLow)
                    {
                        //Value to low since it is less than low threshold
                        TBTrendValue.ForeColor = Color.Yellow;
                        TBTrendValue.BackColor = Color.FromArgb(226, 112, 0);
                        // The markers point inward for a low reading and outward in the high
                        // branch.
                        LabelLeft.Text = ">";
                        LabelRight.Text = "<";
                    }
                    else if (dblItem > dblHigh)
                    {
                        //Value to high since it is greater than high threshold
                        TBTrendValue.ForeColor = Color.Red;
                        TBTrendValue.BackColor = Color.Transparent;
                        LabelLeft.Text = "<";
                        LabelRight.Text = ">";
                    }
                    else
                    {
                        //within bounds
                        TBTrendValue.ForeColor = Color.Black;
                        TBTrendValue.BackColor = Color.Transparent;
                        // Blank markers replace any left by an earlier out-of-range row.
                        LabelLeft.Text = " ";
                        LabelRight.Text = " ";
                    }

                }

            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Must run after the constructor, which sets ReportType and creates adp, and before the
        /// report runs, since it assigns the data source's SQL. TrendCellNumber is taken as
        /// counting from 1 and is used only by the cell-level report types.
        /// </summary>
        public void Data_Initialize(int Str_ID, int TrendCellNumber)
        {
            String_ID = Str_ID;

            //Set Connect string
            adp.ConnectionString = ReportForm.ReportConnectString();
            this.DataSource = adp;

            //set up cell temperature selecttion
            string strCellTemperature = string.Empty;

            UserPreferences.Instance.LoadPreferences();

            System.Diagnostics.Debug.WriteLine("StringTrend: UserPreference.TemperatureSelection = " + UserPreferences.Instance.UserPreference.TemperatureSelection);

            // strCellTemperature holds a SQL expression, not a value, and is spliced into the
            // SELECT list below.
            if (UserPreferences.Instance.UserPreference.TemperatureSelection == EnumUserPreferencesTemperature.Celcius)
            {
                //The user preference is Celcius and the database is in Celcius, no modifications needed to query statements
                strCellTemperature = "StringHistoryCellData.CellTemperature";

                System.Diagnostics.Debug.WriteLine("StringTrend: User Preference == Celcius, no conversion");
            }
            else if (UserPreferences.Instance.UserPreference.TemperatureSelection == EnumUserPreferencesTemperature.Farenheight)
            {
                //User Databse is in Celcius, user preference is Farenheight, use sql to convert
                //The conversion formula is (°C x 9 / 5) + 32
                strCellTemperature = "((StringHistoryCellData.CellTemperature * 9 / 5) + 32)";

                // Example: a stored 25 becomes (25 * 9 / 5) + 32 = 77.
                System.Diagnostics.Debug.WriteLine("StringTrend: User Preference == Farenheight, converting to F with formula");
            }

            // Filled only for the string-level report types below.
            string strAmbientTemperature1 = string.Empty;
            string strAmbientTemperature2 = string.Empty;

            //Setup SQL statements based on report type
            switch (ReportType)
            {
                // Example: TrendCellNumber 1 selects CellNumber 0. The inner join needs a
                // threshold row that matches on both cell and string, so a cell without one yields
                // no rows.
                case ReportForm.Report_Type.CellVoltageTrend:
                case ReportForm.Report_Type.CellTemperatureTrend:
                    // Threshold rows and history both number the cells from zero.
                    this.adp.SQL = "SELECT     Reports_CellThresholds.*, StringHistoryCellData.*, " + strCellTemperature + " AS CellTemp " +
                        "FROM         Reports_CellThresholds INNER JOIN StringHistoryCellData " +
                        "ON Reports_CellThresholds.CellNumber = StringHistoryCellData.CellIndex " +
                        "AND Reports_CellThresholds.String_ID = StringHistoryCellData.StringID " +
                        "WHERE StringHistoryCellData.StringID = " + String_ID.ToString() +
                        " and Reports_CellThresholds.CellNumber = " + (TrendCellNumber-1).ToString() +
                        " order by StringHistoryCellData.RecordTime";
                    break;
                case ReportForm.Report_Type.CellResistanceTrend:
                case ReportForm.Report_Type.InterCellresistanceDetail:
                case ReportForm.Report_Type.InterCellresistanceTrend:
                    // No temperature expression is selected here, which matches the constructor
                    // binding only resistance columns for these types.
                    this.adp.SQL = "SELECT     Reports_CellThresholds.*, StringHistoryCellRes.* " +
                        "FROM         Reports_CellThresholds INNER JOIN StringHistoryCellRes " +
                        "ON Reports_CellThresholds.CellNumber = StringHistoryCellRes.CellIndex " +
                        "AND Reports_CellThresholds.String_ID = StringHistoryCellRes.StringID " +
                        "WHERE StringHistoryCellRes.StringID = " + String_ID.ToString() +
                        " and Reports_CellThresholds.CellNumber = " + (TrendCellNumber -1).ToString() +
                        " order by StringHistoryCellRes.RecordTime";
                    break;
                case ReportForm.Report_Type.OverAllVoltageTrend:
                case ReportForm.Report_Type.StringCurrentTrend:
                case ReportForm.Report_Type.FloatCurrentTrend:
                case ReportForm.Report_Type.RippleCurrentTrend:
                case ReportForm.Report_Type.AmbientTemperature1Trend:
                case ReportForm.Report_Type.AmbientTemperature2Trend:
                    //Replace StringHistoryCellData with StringHistoryRecords for trends foramtted around different cell numbers
                    strCellTemperature = strCellTemperature.Replace("StringHistoryCellData.", "StringHistoryRecords.");
                    strAmbientTemperature1 = strCellTemperature.Replace("CellTemperature", "AmbientTemperature1");
                    strAmbientTemperature2 = strCellTemperature.Replace("CellTemperature", "AmbientTemperature2");
                    // TrendCellNumber is not used here. These rows are per string, joined to the
                    // thresholds by string alone and ordered by RecordTime.
                    this.adp.SQL = "SELECT     Reports_OptionalParmsThresholds.*, StringHistoryRecords.*, " + 
                        strAmbientTemperature1 + " AS AmbTemp1, " + 
                        strAmbientTemperature2 + " AS AmbTemp2  " +
                        "FROM         Reports_OptionalParmsThresholds " +
                        "INNER JOIN StringHistoryRecords " +
                        "ON Reports_OptionalParmsThresholds.String_ID = StringHistoryRecords.StringID " +
                        "WHERE StringHistoryRecords.StringID = " + String_ID.ToString() +
                        " order by StringHistoryRecords.RecordTime";
                    break;
            }
        }
        #endregion

        #region ActiveReports Designer generated code
        /// <summary>
        /// Loads the layout from an embedded resource and binds the controls by their index in
        /// DetailText. Adding, removing or reordering controls in the layout gives a field the
        /// wrong control or makes its cast throw.
        /// </summary>
        public void InitializeReport()
        {
            this.LoadLayout(this.GetType(), "BDSUReportGenerator.StringTrend.rpx");
            this.DetailText = ((DataDynamics.ActiveReports.Detail)(this.Sections["DetailText"]));
            this.TBTrendValue = ((DataDynamics.ActiveReports.TextBox)(this.DetailText.Controls[0]));
            this.TBTrendDate = ((DataDynamics.ActiveReports.TextBox)(this.DetailText.Controls[1]));
            this.Label = ((DataDynamics.ActiveReports.Label)(this.DetailText.Controls[2]));
            this.TBTrendLowThreshold = ((DataDynamics.ActiveReports.TextBox)(this.DetailText.Controls[3]));
            this.TBTrendHighThreshold = ((DataDynamics.ActiveReports.TextBox)(this.DetailText.Controls[4]));
            this.LabelLeft = ((DataDynamics.ActiveReports.Label)(this.DetailText.Controls[5]));
            this.LabelRight = ((DataDynamics.ActiveReports.Label)(this.DetailText.Controls[6]));
            // The Format handler is attached here, once per report instance.
            this.DetailText.Format += new System.EventHandler(this.TrendText_Format);
        }
        #endregion
    }
}
