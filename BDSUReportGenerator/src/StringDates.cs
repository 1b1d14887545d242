/*
 * Lays out one group per detail date for a battery string. The constructor records the string ID
 * and report type and points an OLE DB source at ReportForm's connection, and Data_Initialize
 * selects that string's rows from Reports_CVStringDetailDates. When a group header formats, its
 * caption is set from the report type. When the detail formats, it reads the row's threshold and
 * scaling flags and its date, then builds either a GraphDetail or a StringGraph for the graph
 * subreport, plus a StringText for the text subreport. The battery and string names come from
 * static values on ReportForm.
 */
using System;
using System.ComponentModel;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace BDSUReportGenerator
{
	public class StringDates : ActiveReport
	{
		private StringText StrText;
        private GraphDetail GrphDetail;
        private StringGraph StrGraph;
        /// <summary>
        /// Battery_ID is left at 0 in this class; String_ID is set from the constructor argument
        /// only at runtime, so it stays 0 under the designer.
        /// </summary>
        public int Battery_ID = 0;
        public int String_ID = 0;
		private DataDynamics.ActiveReports.DataSources.OleDBDataSource adp;
        private ReportForm.Report_Type ReportType;
        private GroupHeader GHDetailDates;
        private Label Label;
        private TextBox TBDetailDate;
        private Label LabelString;
        private TextBox StringNameTextBox;
        private Label Labelbattery;
        private TextBox BatteryNameTextBox;
        private TextBox TBString_ID;
        private TextBox TBDetailID;
        private Detail Detail;
        private SubReport SRDetail;
        private SubReport SRGraph;
        private GroupFooter GroupFooter1;
        private SubReport SR_Violations;

        /// <summary>
        /// The names are filled in every mode, but the ID, report type and data source are set only
        /// at runtime, so in design mode adp stays null and ReportType keeps its default value.
        /// </summary>
        public StringDates(int Str_ID, ReportForm.Report_Type RT)
        {
            //
            // Required for Win Form Designer support
            //
            InitializeReport();
            BatteryNameTextBox.Text = ReportForm.BatteryName;
            StringNameTextBox.Text = ReportForm.StringName;
            if (System.ComponentModel.LicenseManager.UsageMode == LicenseUsageMode.Runtime)
            {
                String_ID = Str_ID;
                ReportType = RT;
                adp = new DataDynamics.ActiveReports.DataSources.OleDBDataSource();
                adp.ConnectionString = ReportForm.ReportConnectString();
                this.DataSource = adp;

                // Same landscape adjustment as the other reports: paper 11 wide with a print width
                // of 10, and both subreports widened to 10 to fill it.
                if (ReportForm.ReportPageOrientation == PageOrientation.Landscape)
                {
                    this.PageSettings.Orientation = PageOrientation.Landscape;
                    this.PageSettings.PaperWidth = 11f;
                    this.PrintWidth = 10f;
                    SRGraph.Width = 10f;
                    SRDetail.Width = 10f;
                }
            }
        }

/// <summary>
/// Nothing in InitializeReport hooks this method to an event, so it runs only when called; it needs
/// adp, which exists only after runtime construction, and it must run before rows are read.
/// </summary>
public void Data_Initialize()
{
            adp.SQL = "SELECT     Reports_CVStringDetailDates.* FROM         Reports_CVStringDetailDates WHERE     Reports_CVStringDetailDates.String_ID = " + String_ID.ToString();
}
        /// <summary>
        /// Reads the current row's settings and builds new subreports for that row on every format;
        /// each cast unboxes, so the fields must arrive exactly as int, double and DateTime.
        /// </summary>
        private void Detail_Format(object sender, EventArgs eArgs)
        {
            bool OverRideThresholds;
            bool GlobalLowThreshold;
            bool GlobalHighThreshold;
            bool OverRideGraphScaling;
            double MaxGraphScaling;
            double MinGraphScaling;
            DateTime DetailDateValue;


            // The flags use different encodings: OverRideThresholds is true only for 1, the two
            // global threshold flags are true only for 0, and OverRideGraphScaling is true only
            // for -1; any other value, for example 1 for GlobalLowThreshold, gives false.
            if ((int)this.Fields["OverRideThresholds"].Value == 1)
                OverRideThresholds = true;
            else
                OverRideThresholds = false;

            if ((int)this.Fields["GlobalLowThreshold"].Value == 0)
                GlobalLowThreshold = true;
            else
                GlobalLowThreshold = false;

            if ((int)this.Fields["GlobalHighThreshold"].Value == 0)
                GlobalHighThreshold = true;
            else
                GlobalHighThreshold = false;

            if ((int)this.Fields["OverRideGraphScaling"].Value == -1)
                OverRideGraphScaling = true;
            else
                OverRideGraphScaling = false;

            MaxGraphScaling = (double)this.Fields["MaxGraphScaling"].Value;
            MinGraphScaling = (double)this.Fields["MinGraphScaling"].Value;

            DetailDateValue = (DateTime)this.Fields["DetailDate"].Value;

            // Detail types chart one date's readings through GraphDetail, keyed by the header's
            // string ID and this date; trend types chart through StringGraph, which also gets the
            // row's TrendCellNumber. A report type not listed here leaves SRGraph without a new
            // report.
            switch (ReportType)
            {
                case ReportForm.Report_Type.CellVoltageDetail:
                case ReportForm.Report_Type.CellResistanceDetail:
                case ReportForm.Report_Type.CellTemperatureDetail:
                case ReportForm.Report_Type.InterCellresistanceDetail:
                    GrphDetail = new GraphDetail();
                    SRGraph.Report = GrphDetail;
                    GrphDetail.Data_Initialize(ReportType, (int)TBString_ID.Value, DetailDateValue, OverRideThresholds,
                        GlobalLowThreshold, GlobalHighThreshold, OverRideGraphScaling, MaxGraphScaling, MinGraphScaling);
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
                    StrGraph = new StringGraph(ReportType, OverRideThresholds, GlobalLowThreshold,
                        GlobalHighThreshold, OverRideGraphScaling, MaxGraphScaling, MinGraphScaling);
                    SRGraph.Report = StrGraph;
                    StrGraph.Data_Initialize((int)TBString_ID.Value, (int)this.Fields["TrendCellNumber"].Value, 0, DetailDateValue);
                    break;
            }
            
            // The text subreport is built for every report type, including types the switch above
            // skips.
            StrText = new StringText(ReportType);
            SRDetail.Report = StrText;
            StrText.Data_Initialize((int)TBString_ID.Value, DetailDateValue,(int)this.Fields["TrendCellNumber"].Value);
        }
        /// <summary>
        /// Sets the group caption: detail types show the date, while trend types hide the date box
        /// and write a fixed caption into Label, widened to fit.
        /// </summary>
        private void GHDetailDates_Format(object sender, EventArgs eArgs)
        {
            switch (ReportType)
            {
                case ReportForm.Report_Type.CellVoltageDetail:
                case ReportForm.Report_Type.CellResistanceDetail:
                case ReportForm.Report_Type.CellTemperatureDetail:
                case ReportForm.Report_Type.InterCellresistanceDetail:
                    DateTime DetailDateValue = (DateTime)this.Fields["DetailDate"].Value;
                    // The stored date is treated as UTC whatever kind it was read with, then
                    // shifted to the machine's local zone, so the header shows local time while
                    // Detail_Format passes the unconverted value to the subreports.
                    DetailDateValue = System.DateTime.SpecifyKind(DetailDateValue, DateTimeKind.Utc);
                    DetailDateValue = DetailDateValue.ToLocalTime();
                    // Two spaces separate the date from the time, hh uses the 12-hour clock, and
                    // tt appends the AM or PM designator.
                    TBDetailDate.Text = DetailDateValue.ToString("MM/dd/yy  hh:mm:ss tt");
                    break;
                case ReportForm.Report_Type.CellVoltageTrend:
                case ReportForm.Report_Type.CellResistanceTrend:
                case ReportForm.Report_Type.CellTemperatureTrend:
                case ReportForm.Report_Type.InterCellresistanceTrend:
                    Int32 CellNumber = (Int32)this.Fields["TrendCellNumber"].Value;
                    TBDetailDate.Visible = false;
                    // In this custom numeric format the 0 is a digit placeholder and the rest is
                    // literal, so cell 7 prints as Cell 7 and cell 12 as Cell 12; the label is
                    // narrowed to 0.6 to fit.
                    Label.Text = CellNumber.ToString("Cell 0");
                    Label.Width = 0.6f;
                    break;
                case ReportForm.Report_Type.OverAllVoltageTrend:
                    TBDetailDate.Visible = false;
                    Label.Text = "Overall Voltage";
                    Label.Width = 1.5f;
                    break;
                case ReportForm.Report_Type.StringCurrentTrend:
                    TBDetailDate.Visible = false;
                    Label.Text = "String Current";
                    Label.Width = 1.5f;
                    break;
                case ReportForm.Report_Type.FloatCurrentTrend:
                    TBDetailDate.Visible = false;
                    Label.Text = "Float Current";
                    Label.Width = 1.5f;
                    break;
                case ReportForm.Report_Type.RippleCurrentTrend:
                    TBDetailDate.Visible = false;
                    Label.Text = "Ripple Current";
                    Label.Width = 1.5f;
                    break;
                case ReportForm.Report_Type.AmbientTemperature1Trend:
                    TBDetailDate.Visible = false;
                    Label.Text = "Ambient Temperature 1";
                    Label.Width = 1.5f;
                    break;
                case ReportForm.Report_Type.AmbientTemperature2Trend:
                    TBDetailDate.Visible = false;
                    Label.Text = "Ambient Temperature 2";
                    Label.Width = 1.5f;
                    break;

            }
            
        }

		#region ActiveReports Designer generated code

        /// <summary>
        /// Control indices must match the order in the .rpx resource; both event hooks are added
        /// here, so neither handler runs unless this method has been called.
        /// </summary>
        public void InitializeReport()
        {
            this.LoadLayout(this.GetType(), "BDSUReportGenerator.StringDates.rpx");
            this.GHDetailDates = ((GroupHeader)(this.Sections["GHDetailDates"]));
            this.Detail = ((Detail)(this.Sections["Detail"]));
            this.GroupFooter1 = ((GroupFooter)(this.Sections["GroupFooter1"]));
            this.Label = ((Label)(this.GHDetailDates.Controls[0]));
            this.TBDetailDate = ((TextBox)(this.GHDetailDates.Controls[1]));
            this.LabelString = ((Label)(this.GHDetailDates.Controls[2]));
            this.StringNameTextBox = ((TextBox)(this.GHDetailDates.Controls[3]));
            this.Labelbattery = ((Label)(this.GHDetailDates.Controls[4]));
            this.BatteryNameTextBox = ((TextBox)(this.GHDetailDates.Controls[5]));
            this.TBString_ID = ((TextBox)(this.GHDetailDates.Controls[6]));
            this.TBDetailID = ((TextBox)(this.GHDetailDates.Controls[7]));
            this.SRDetail = ((SubReport)(this.Detail.Controls[0]));
            this.SRGraph = ((SubReport)(this.Detail.Controls[1]));
            this.SR_Violations = ((SubReport)(this.GroupFooter1.Controls[0]));
            this.Detail.Format += new System.EventHandler(this.Detail_Format);
            this.GHDetailDates.Format += new System.EventHandler(this.GHDetailDates_Format);
        }

		#endregion
	}
}
