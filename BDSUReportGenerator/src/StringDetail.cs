/*
 * Builds a per-cell detail report for one string at one recorded time. The constructor loads the
 * layout, binds the value and threshold boxes to the columns for the chosen report type, and
 * creates an OleDB source. Data_Initialize then takes the string ID and timestamp and writes the
 * matching SQL. While the report runs, DetailText_Format compares each row's value with its
 * thresholds and sets the colours and marker labels. Aliases produced by the SQL, such as CellTemp
 * and Cell_Number, must match the DataField names chosen in the constructor.
 */
#region Using directives

using System;
using System.Diagnostics;

using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.DataSources;
using DataDynamics.ActiveReports.Document;

using SystemControllerLibrary;
using System.Windows.Forms;
using System.Drawing;

using System.Globalization;

using BLayer.Misc;
using Dundas.Charting.WinControl;

#endregion

namespace BDSUReportGenerator
{
	public class StringDetail : DataDynamics.ActiveReports.ActiveReport
	{
        /// <summary>
        /// Set by Data_Initialize and placed into the WHERE clause of the query it builds.
        /// </summary>
        private DateTime DetailDateTime;
        private int String_ID;
        /// <summary>
        /// Fixed in the constructor. It selects the column bindings, the SQL text and the threshold
        /// rules used when formatting each row.
        /// </summary>
        private ReportForm.Report_Type ReportType;

        /// <summary>
        /// Created once in the constructor. Data_Initialize reuses it, changing only its connection
        /// string and SQL.
        /// </summary>
        private DataDynamics.ActiveReports.DataSources.OleDBDataSource adp = null;

        public StringDetail(ReportForm.Report_Type Report_Type)
		{
            // The layout must load first, because the text boxes configured below are assigned in
            // InitializeReport.
            InitializeReport();
            
            ReportType = Report_Type;
            adp = new DataDynamics.ActiveReports.DataSources.OleDBDataSource();
            adp.ConnectionString = ReportForm.ReportConnectString();
            this.DataSource = adp;


            // Landscape widens the page and print area and splits the detail section into 9
            // columns, so more cell rows fit on a page.
            if ( ReportForm.ReportPageOrientation == DataDynamics.ActiveReports.Document.PageOrientation.Landscape)
            {
                this.PageSettings.Orientation = DataDynamics.ActiveReports.Document.PageOrientation.Landscape;
                this.PageSettings.PaperWidth = 11;
                this.PrintWidth = 9.9f;

                this.DetailText.ColumnCount = 9;
            }

            // Binds the shared value and threshold boxes for this report type. CellTemp is an
            // alias produced by Data_Initialize's SQL, not a table column. Other report types keep
            // the bindings from the layout.
            switch (ReportType)
            {
                case ReportForm.Report_Type.CellVoltageDetail:
                    this.TBDetailHighThreshold.DataField = "HighVoltageThreshold";
                    this.TBDetailLowThreshold.DataField = "LowVoltageThreshold";
                    this.TBDetailValue.DataField = "CellVoltage";
                    this.TBDetailValue.OutputFormat = "##.##0";

                    break;
                case ReportForm.Report_Type.CellTemperatureDetail:
                    this.TBDetailHighThreshold.DataField = "HighTemperatureThreshold";
                    this.TBDetailLowThreshold.DataField = "LowTemperatureThreshold";
                    this.TBDetailValue.DataField = "CellTemp";
                    this.TBDetailValue.OutputFormat = "####.0";
                    break;

                case ReportForm.Report_Type.CellResistanceDetail:
                    this.TBDetailHighThreshold.DataField = "HighResistanceThreshold";
                    this.TBDetailLowThreshold.DataField = "LowResistancethreshold";
                    this.TBDetailValue.DataField = "InternalResistance";
                    this.TBDetailValue.OutputFormat = "####0";

                    break;

                case ReportForm.Report_Type.InterCellresistanceDetail:
                    this.TBDetailHighThreshold.DataField = "HighInterCellResistance";
                    // Inter-cell resistance has only a high threshold, so no low-threshold column
                    // is bound. DetailText_Format accepts a null low threshold for this type.
                    this.TBDetailLowThreshold.DataField = "";
                    this.TBDetailValue.DataField = "IntercellResistance";
                    this.TBDetailValue.OutputFormat = "####0";
                    break;
            }
        }

        /// <summary>
        /// Runs for each detail row. The same controls are reused for every row, so each branch
        /// sets both colours and both marker labels. The unboxing casts need the values boxed as
        /// exactly double for voltage and temperature values, float for thresholds and int for
        /// resistance values. Any other stored type throws InvalidCastException.
        /// </summary>
        private void DetailText_Format(object sender, EventArgs eArgs)
        {
            if (TBDetailValue != null && TBDetailLowThreshold != null)
            {
                switch (ReportType)
                {
                    case ReportForm.Report_Type.CellVoltageDetail:
                    case ReportForm.Report_Type.CellTemperatureDetail:
                        // If either the value or the low threshold is missing, the row skips all
                        // formatting.
                        if (TBDetailValue.Value != null && TBDetailLowThreshold.Value != null)
                        {
                            // A value below the low threshold gets yellow text on the highlight
                            // background, with markers pointing inward. For example, 1.9 against a
                            // low threshold of 2.0 takes this branch.
                            if ((double)TBDetailValue.Value < (float)TBDetailLowThreshold.Value)
                            {
                                TBDetailValue.ForeColor = System.Drawing.Color.Yellow;
                                TBDetailValue.BackColor = System.Drawing.Color.FromArgb(226, 112, 0);
                                LabelLeft.Text = ">";
                                LabelRight.Text = "<";
                            }
                            else 
                            {
                                // A value above the high threshold gets red text with outward
                                // markers. Both comparisons are strict, so a value equal to a
                                // threshold counts as normal.
                                if ((double)TBDetailValue.Value > (float)TBDetailHighThreshold.Value)
                                {
                                    TBDetailValue.ForeColor = System.Drawing.Color.Red;
                                    TBDetailValue.BackColor = System.Drawing.Color.FromArgb(226, 112, 0);
                                    LabelLeft.Text = "<";
                                    LabelRight.Text = ">";
                                }
                                else
                                {
                                    // The normal case resets the colours and fills the markers
                                    // with a space, which clears any highlight left by the
                                    // previous row.
                                    TBDetailValue.ForeColor = System.Drawing.Color.Black;
                                    TBDetailValue.BackColor = System.Drawing.Color.Transparent;
                                    LabelLeft.Text = " ";
                                    LabelRight.Text = " ";
                                }
                            }
                        }
                        break;

                    case ReportForm.Report_Type.CellResistanceDetail:
                    case ReportForm.Report_Type.InterCellresistanceDetail:
                        // Inter-cell resistance may have no low threshold, so each comparison
                        // below checks its own threshold for null before casting it.
                        if (TBDetailValue.Value != null && (TBDetailLowThreshold.Value != null || ReportType == ReportForm.Report_Type.InterCellresistanceDetail))
                        {
                            if (TBDetailLowThreshold.Value != null && (int)TBDetailValue.Value < (float)TBDetailLowThreshold.Value)
                            {
                                TBDetailValue.ForeColor = System.Drawing.Color.Yellow;
                                TBDetailValue.BackColor = System.Drawing.Color.FromArgb(226, 112, 0);
                                LabelLeft.Text = ">";
                                LabelRight.Text = "<";
                            }
                            else
                            {
                                // Unlike the voltage branch, a high resistance keeps a transparent
                                // background and is marked only by red text and the markers.
                                if (TBDetailHighThreshold.Value != null && (int)TBDetailValue.Value > (float)TBDetailHighThreshold.Value)
                                {
                                    TBDetailValue.ForeColor = System.Drawing.Color.Red;
                                    TBDetailValue.BackColor = System.Drawing.Color.Transparent;
                                    LabelLeft.Text = "<";
                                    LabelRight.Text = ">";
                                }
                                else
                                {
                                    TBDetailValue.ForeColor = System.Drawing.Color.Black;
                                    TBDetailValue.BackColor = System.Drawing.Color.Transparent;
                                    LabelLeft.Text = " ";
                                    LabelRight.Text = " ";
                                }
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Call this after construction and before the report runs, because the constructor sets no
        /// SQL. It reassigns the connection and data source, then builds the query for the stored
        /// report type.
        /// </summary>
        public void Data_Initialize( int Str_ID, DateTime D_DetailDateTime)
        {
            String_ID = Str_ID;
            DetailDateTime = D_DetailDateTime;

            adp.ConnectionString = ReportForm.ReportConnectString();
            this.DataSource = adp;

            // Formatting with en-US gives a fixed month/day/year text inside the # date delimiters
            // of the SQL, whatever the machine's culture.
            System.Globalization.CultureInfo ci1 = new System.Globalization.CultureInfo("en-US");

            string DetailDateTimeString = DetailDateTime.ToString(ci1);

            switch (ReportType)
            {
                case ReportForm.Report_Type.CellVoltageDetail:
                case ReportForm.Report_Type.CellTemperatureDetail:
                    string tempSqlString = @"SELECT     Reports_CellThresholds.*, StringHistoryCellData.* ,";
                    // Cells are stored zero-based, and adding 1 gives the number shown. CellNumber
                    // 0 appears as Cell_Number 1.
                    tempSqlString += " (Reports_CellThresholds.CellNumber + 1) AS Cell_Number, ";

                    // Preferences are reloaded on each call, so the query uses the current
                    // temperature unit.
                    UserPreferences.Instance.LoadPreferences();
                    Debug.WriteLine("StringDetail: UserPreference.TemperatureSelection = " + UserPreferences.Instance.UserPreference.TemperatureSelection);
                    // The unit conversion is done in SQL, so the CellTemp alias already holds the
                    // displayed unit. For example, 25 becomes 25*9/5+32 = 77.
                    if (UserPreferences.Instance.UserPreference.TemperatureSelection == EnumUserPreferencesTemperature.Celcius)
                    {
                        tempSqlString += @"StringHistoryCellData.CellTemperature";
                        Debug.WriteLine("StringDetail: User Preference == Celcius, no conversion");
                    }
                    else if (UserPreferences.Instance.UserPreference.TemperatureSelection == EnumUserPreferencesTemperature.Farenheight)
                    {
                        tempSqlString += @"((StringHistoryCellData.CellTemperature * 9 / 5) + 32)";
                        Debug.WriteLine("StringDetail: User Preference == Farenheight, converting to F with formula");
                    }

                    // The join pairs each threshold row with the history row for the same cell and
                    // string. Only readings stamped exactly at the requested time are kept,
                    // ordered by cell.
                    tempSqlString += @" AS CellTemp FROM         Reports_CellThresholds INNER JOIN
                    StringHistoryCellData ON Reports_CellThresholds.CellNumber = StringHistoryCellData.CellIndex AND 
                    Reports_CellThresholds.String_ID = StringHistoryCellData.StringID
                    WHERE     StringHistoryCellData.RecordTime = #" + DetailDateTimeString + "# AND StringHistoryCellData.StringID = " + String_ID.ToString() + 
                    " order by Reports_CellThresholds.CellNumber";

                    this.adp.SQL = tempSqlString;
                    Debug.WriteLine("StringDetail: SQL=" + this.adp.SQL);
                    break;

                case ReportForm.Report_Type.CellResistanceDetail:
                case ReportForm.Report_Type.InterCellresistanceDetail:
                    // Has the same shape as the temperature query but reads the resistance history
                    // table, and there is no computed temperature column.
                    this.adp.SQL = @"SELECT     Reports_CellThresholds.*, StringHistoryCellRes.* ,
                    (Reports_CellThresholds.CellNumber + 1) AS Cell_Number FROM         Reports_CellThresholds INNER JOIN
                    StringHistoryCellRes ON Reports_CellThresholds.CellNumber = StringHistoryCellRes.CellIndex AND 
                    Reports_CellThresholds.String_ID = StringHistoryCellRes.StringID
                    WHERE     StringHistoryCellRes.RecordTime = #" + DetailDateTimeString + "# AND StringHistoryCellRes.StringID = " + String_ID.ToString() +
                    " order by Reports_CellThresholds.CellNumber";
                    break;

                case ReportForm.Report_Type.AmbientTemperature1Trend:
                case ReportForm.Report_Type.AmbientTemperature2Trend:
                    Debug.WriteLine("StringDetail: Missing Ambient Temp SQL for thresholds?");
                    break;

            }


            
        }

        private void StringDetail_ReportStart(object sender, EventArgs eArgs)
        {
        }

        #region ActiveReports Designer generated code
        private DataDynamics.ActiveReports.Detail DetailText = null;
        private DataDynamics.ActiveReports.TextBox TBDetailValue = null;
        private DataDynamics.ActiveReports.TextBox TBDetailCellNumber = null;
        private DataDynamics.ActiveReports.Label Label = null;
        private DataDynamics.ActiveReports.TextBox TBDetailLowThreshold = null;
        private DataDynamics.ActiveReports.TextBox TBDetailHighThreshold = null;
        private DataDynamics.ActiveReports.Label LabelLeft = null;
        private DataDynamics.ActiveReports.Label LabelRight = null;

        /// <summary>
        /// The layout comes from the StringDetail.rpx resource. Controls are fetched by position,
        /// so reordering them in the layout would bind the wrong control or make these casts throw.
        /// </summary>
        public void InitializeReport()
        {
            this.LoadLayout(this.GetType(), "BDSUReportGenerator.StringDetail.rpx");
            this.DetailText = ((DataDynamics.ActiveReports.Detail)(this.Sections["DetailText"]));
            this.TBDetailValue = ((DataDynamics.ActiveReports.TextBox)(this.DetailText.Controls[0]));
            this.TBDetailCellNumber = ((DataDynamics.ActiveReports.TextBox)(this.DetailText.Controls[1]));
            this.Label = ((DataDynamics.ActiveReports.Label)(this.DetailText.Controls[2]));
            this.TBDetailLowThreshold = ((DataDynamics.ActiveReports.TextBox)(this.DetailText.Controls[3]));
            this.TBDetailHighThreshold = ((DataDynamics.ActiveReports.TextBox)(this.DetailText.Controls[4]));
            this.LabelLeft = ((DataDynamics.ActiveReports.Label)(this.DetailText.Controls[5]));
            this.LabelRight = ((DataDynamics.ActiveReports.Label)(this.DetailText.Controls[6]));
            // Hooks up the per-row handler that applies the threshold highlighting.
            this.DetailText.Format += new System.EventHandler(this.DetailText_Format);
            this.ReportStart += new System.EventHandler(this.StringDetail_ReportStart);
        }
        #endregion
    }
}
