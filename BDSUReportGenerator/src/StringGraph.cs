/*
 * Builds a report whose detail section shows a chart of cell or string readings as a picture. The
 * constructor picks a chart helper and series bindings from the report type, copies the threshold
 * and scaling options, and wires an empty DataSet and an adapter to the chart. Data_Initialize
 * must then be called to build the SELECT for that type, fill the DataSet, shift date columns from
 * UTC to local time and bind the chart. When the detail section formats, Detail_Format colors
 * points against their thresholds, sets the Y-axis range and label interval, and copies the chart
 * image into picChart. ReportEnd then disposes the chart helpers.
 */
namespace BDSUReportGenerator
{
	/// <summary>
	/// Summary description for StringGraph.
	/// </summary>
	public class StringGraph : DataDynamics.ActiveReports.ActiveReport
	{
        #region Set Defaults

        /// <summary>
        /// Only the detail queries use this time, as an exact match on the history record time.
        /// </summary>
        private System.DateTime DetailRecordTime;
        private int String_ID;
        private Charts_CellDetail DetailChart;
        private Charts_CellTrend Trendchart;
        /// <summary>
        /// Chart maker taken from whichever chart helper was created; Detail_Format gets the
        /// rendered picture from it, and ReportEnd clears it.
        /// </summary>
        private CellReadingsChartMaker m_GraphPic;
        /// <summary>
        /// Chart taken from the helper; Detail_Format reads its Series[0], [1] and [2] by index as
        /// low threshold, value and high threshold.
        /// </summary>
        private Dundas.Charting.WinControl.Chart ReportGraph;
        private JetOleDb.OleDbDataAdapter adp;
        private JetOleDb.OleDbCommand SelectCommand;
        private JetOleDb.OleDbConnection GraphConnection;
        /// <summary>
        /// The chart's data source; it stays empty until Data_Initialize fills it, so that call has
        /// to happen before the report formats.
        /// </summary>
        private System.Data.DataSet ds;
        /// <summary>
        /// Every switch in this class branches on this value: chart helper, query text, threshold
        /// handling and point coloring.
        /// </summary>
        private ReportForm.Report_Type ReportType;

        /// <summary>
        /// The three threshold flags are passed on to DetailChart, and only for detail report
        /// types.
        /// </summary>
        private bool OverRideThresholds = false;
        private bool GlobalLowThreshold = false;
        private bool GlobalHighThreshold = false;
        /// <summary>
        /// When true, Detail_Format uses MaxGraphScaling and MinGraphScaling as the Y-axis range
        /// exactly as given, without the threshold widening or 20% padding.
        /// </summary>
        private bool OverRideGraphScaling = false;
        private double MaxGraphScaling = 0;
        private double MinGraphScaling = 0;
        #endregion Set Defaults

        /// <summary>
        /// Report_Type must match one of the cases in the first switch; for any other value
        /// ReportGraph stays null and the DataSource assignment further down throws a
        /// NullReferenceException.
        /// </summary>
        public StringGraph(ReportForm.Report_Type Report_Type, bool ORT, bool GLT, bool GHT, bool ORGS, double MAXGS, double MINGS)
		{
            //
            // Required for Windows Form Designer support
            //
            InitializeReport();
            // InitializeReport has just loaded the layout, so Detail and picChart exist before the
            // landscape code below resizes them.
            this.ReportEnd += new System.EventHandler(this.StringGraph_ReportEnd);

            ReportType = Report_Type;
            OverRideThresholds = ORT;
            GlobalLowThreshold = GLT;
            GlobalHighThreshold = GHT;
            OverRideGraphScaling = ORGS;
            MaxGraphScaling = MAXGS;
            MinGraphScaling = MINGS;

            // Each case creates a detail or trend chart helper, takes its chart maker and chart,
            // and titles the Y axis with the units string for that kind of reading. Trend cases
            // also bind Series[0], [1] and [2] to the low threshold, value and high threshold
            // columns, which Detail_Format reads by the same indexes.
            switch (Report_Type)
            {
                case ReportForm.Report_Type.CellVoltageDetail:
                    DetailChart = new Charts_CellDetail();
                    m_GraphPic = DetailChart.LoadChartMaker<CellReadingsChartMaker>("CellVoltage");
                    ReportGraph = DetailChart.GetCellVoltageChart();
                    ReportGraph.ChartAreas[0].AxisY.Title = "Cell Voltage" + BLayer.Misc.UserPreferences.Instance.GetTempUnitsString(BLayer.Misc.EnumDataViewType.Voltage);
                   break;
                case ReportForm.Report_Type.CellResistanceDetail:
                    DetailChart = new Charts_CellDetail();
                    m_GraphPic = DetailChart.LoadChartMaker<CellReadingsChartMaker>("CellResistance");
                    ReportGraph = DetailChart.GetCellResistanceChart();
                    ReportGraph.ChartAreas[0].AxisY.Title = "Cell Resistance";
                    break;
                case ReportForm.Report_Type.CellTemperatureDetail:
                    DetailChart = new Charts_CellDetail();
                    m_GraphPic = DetailChart.LoadChartMaker<CellReadingsChartMaker>("CellTemperature");
                    ReportGraph = DetailChart.GetCellTemperatureChart();
                    // Preferences are reloaded before the temperature units string is requested,
                    // so the title shows the current unit.
                    BLayer.Misc.UserPreferences.Instance.LoadPreferences();
                    ReportGraph.ChartAreas[0].AxisY.Title = "Cell Temperature " + BLayer.Misc.UserPreferences.Instance.GetTempUnitsString(BLayer.Misc.EnumDataViewType.Temperature);
                    ((Dundas.Charting.WinControl.AxisLabels)ReportGraph.ChartAreas[0].AxisY).LabelStyle.Format = "##";
                    break;
                case ReportForm.Report_Type.InterCellresistanceDetail:
                    DetailChart = new Charts_CellDetail();
                    m_GraphPic = DetailChart.LoadChartMaker<CellReadingsChartMaker>("CellICITResistance");
                    ReportGraph = DetailChart.GetInterCellresistanceChart();
                    ReportGraph.ChartAreas[0].AxisY.Title = "Intercell Resistance " + BLayer.Misc.UserPreferences.Instance.GetTempUnitsString(BLayer.Misc.EnumDataViewType.InterCellResistance);
                    break;
                case ReportForm.Report_Type.CellVoltageTrend:
                    Trendchart = new Charts_CellTrend();
                    m_GraphPic = Trendchart.LoadChartMaker<CellReadingsChartMaker>("chartTrend");
                    ReportGraph = Trendchart.GetTrendChart();
                    ReportGraph.Series[0].ValueMembersY = "LowVoltageThreshold";
                    ReportGraph.Series[1].ValueMembersY = "CellVoltage";
                    ReportGraph.Series[2].ValueMembersY = "HighVoltageThreshold";                    
                    ReportGraph.ChartAreas[0].AxisY.Title = "Cell Voltage " + BLayer.Misc.UserPreferences.Instance.GetTempUnitsString(BLayer.Misc.EnumDataViewType.Voltage);
                    ReportGraph.ChartAreas[0].AxisX.Interval = 2;
                    break;
                case ReportForm.Report_Type.CellTemperatureTrend:
                    Trendchart = new Charts_CellTrend();
                    m_GraphPic = Trendchart.LoadChartMaker<CellReadingsChartMaker>("chartTrend");
                    ReportGraph = Trendchart.GetTrendChart();
                    ReportGraph.Series[0].ValueMembersY = "LowTemperatureThreshold";
                    // CellTemp is the alias Data_Initialize gives to the temperature expression,
                    // which is already converted to Fahrenheit in the query when the user prefers
                    // it.
                    ReportGraph.Series[1].ValueMembersY = "CellTemp";
                    ReportGraph.Series[2].ValueMembersY = "HighTemperatureThreshold";                    
                    BLayer.Misc.UserPreferences.Instance.LoadPreferences();
                    ReportGraph.ChartAreas[0].AxisY.Title = "Cell Temperature" + BLayer.Misc.UserPreferences.Instance.GetTempUnitsString(BLayer.Misc.EnumDataViewType.Temperature);
                    break;
                case ReportForm.Report_Type.CellResistanceTrend:
                    Trendchart = new Charts_CellTrend();
                    m_GraphPic = Trendchart.LoadChartMaker<CellReadingsChartMaker>("chartTrend");
                    ReportGraph = Trendchart.GetTrendChart();
                    ReportGraph.Series[0].ValueMembersY = "LowResistanceThreshold";
                    ReportGraph.Series[1].ValueMembersY = "InternalResistance";
                    ReportGraph.Series[2].ValueMembersY = "HighResistanceThreshold";                    
                    ReportGraph.ChartAreas[0].AxisY.Title = "Cell Resistance " + BLayer.Misc.UserPreferences.Instance.GetTempUnitsString(BLayer.Misc.EnumDataViewType.CellResistance);
                    break;
                case ReportForm.Report_Type.InterCellresistanceTrend:
                    Trendchart = new Charts_CellTrend();
                    m_GraphPic = Trendchart.LoadChartMaker<CellReadingsChartMaker>("chartTrend");
                    ReportGraph = Trendchart.GetTrendChart();
                    // Only Series[1] and [2] are rebound in this case; Series[0] keeps the binding
                    // the trend chart came with.
                    ReportGraph.Series[1].ValueMembersY = "IntercellResistance";
                    ReportGraph.Series[2].ValueMembersY = "HighInterCellResistance";
                   
                    ReportGraph.ChartAreas[0].AxisY.Title = "Intercell Resistance " + BLayer.Misc.UserPreferences.Instance.GetTempUnitsString(BLayer.Misc.EnumDataViewType.InterCellResistance);
                    break;
                case ReportForm.Report_Type.OverAllVoltageTrend:
                    Trendchart = new Charts_CellTrend();
                    m_GraphPic = Trendchart.LoadChartMaker<CellReadingsChartMaker>("chartTrend");
                    ReportGraph = Trendchart.GetTrendChart();
                    ReportGraph.Series[0].ValueMembersY = "LowOverallVoltage";
                    ReportGraph.Series[1].ValueMembersY = "OverallVoltage";
                    ReportGraph.Series[2].ValueMembersY = "HighOverallVoltage";
                    ReportGraph.ChartAreas[0].AxisY.Title = "Overall Voltage " + BLayer.Misc.UserPreferences.Instance.GetTempUnitsString(BLayer.Misc.EnumDataViewType.Voltage);
                    break;
                case ReportForm.Report_Type.StringCurrentTrend:
                    Trendchart = new Charts_CellTrend();
                    m_GraphPic = Trendchart.LoadChartMaker<CellReadingsChartMaker>("chartTrend");
                    ReportGraph = Trendchart.GetTrendChart();
                    // These column names have to match columns returned by the optional-parameters
                    // query that Data_Initialize builds for these trend types.
                    ReportGraph.Series[0].ValueMembersY = "LowDummy";
                    ReportGraph.Series[1].ValueMembersY = "StringCurrent";
                    ReportGraph.Series[2].ValueMembersY = "HighStringCurrent";
                    ReportGraph.ChartAreas[0].AxisY.Title = "String Current " + BLayer.Misc.UserPreferences.Instance.GetTempUnitsString(BLayer.Misc.EnumDataViewType.CurrentAmps);
                    break;
                case ReportForm.Report_Type.FloatCurrentTrend:
                    Trendchart = new Charts_CellTrend();
                    m_GraphPic = Trendchart.LoadChartMaker<CellReadingsChartMaker>("chartTrend");
                    ReportGraph = Trendchart.GetTrendChart();
                    ReportGraph.Series[0].ValueMembersY = "LowFloatCurrent";
                    ReportGraph.Series[1].ValueMembersY = "FloatCurrent";
                    ReportGraph.Series[2].ValueMembersY = "HighFloatCurrent";
                    ReportGraph.ChartAreas[0].AxisY.Title = "Float Current " + BLayer.Misc.UserPreferences.Instance.GetTempUnitsString(BLayer.Misc.EnumDataViewType.CurrentMilliAmps);
                    break;
                case ReportForm.Report_Type.RippleCurrentTrend:
                    Trendchart = new Charts_CellTrend();
                    m_GraphPic = Trendchart.LoadChartMaker<CellReadingsChartMaker>("chartTrend");
                    ReportGraph = Trendchart.GetTrendChart();
                    ReportGraph.Series[0].ValueMembersY = "LowDummy";
                    ReportGraph.Series[1].ValueMembersY = "RippleCurrent";
                    ReportGraph.Series[2].ValueMembersY = "HighRippleCurrent";
                    ReportGraph.ChartAreas[0].AxisY.Title = "Ripple Current " + BLayer.Misc.UserPreferences.Instance.GetTempUnitsString(BLayer.Misc.EnumDataViewType.CurrentAmps);
                    break;
                case ReportForm.Report_Type.AmbientTemperature1Trend:
                    Trendchart = new Charts_CellTrend();
                    m_GraphPic = Trendchart.LoadChartMaker<CellReadingsChartMaker>("chartTrend");
                    ReportGraph = Trendchart.GetTrendChart();
                    ReportGraph.Series[0].ValueMembersY = "LowAmbientTemperature1";
                    // AmbTemp1 and AmbTemp2 are aliases computed in that query, in the user's
                    // temperature unit.
                    ReportGraph.Series[1].ValueMembersY = "AmbTemp1";
                    ReportGraph.Series[2].ValueMembersY = "HighAmbientTemperature1";
                    ReportGraph.ChartAreas[0].AxisY.Title = "Ambient Temperature 1 " + BLayer.Misc.UserPreferences.Instance.GetTempUnitsString(BLayer.Misc.EnumDataViewType.Temperature);
                    break;
                case ReportForm.Report_Type.AmbientTemperature2Trend:
                    Trendchart = new Charts_CellTrend();
                    m_GraphPic = Trendchart.LoadChartMaker<CellReadingsChartMaker>("chartTrend");
                    ReportGraph = Trendchart.GetTrendChart();
                    ReportGraph.Series[0].ValueMembersY = "LowAmbientTemperature2";
                    ReportGraph.Series[1].ValueMembersY = "AmbTemp2";
                    ReportGraph.Series[2].ValueMembersY = "HighAmbientTemperature2";
                    ReportGraph.ChartAreas[0].AxisY.Title = "Ambient Temperature 2 " + BLayer.Misc.UserPreferences.Instance.GetTempUnitsString(BLayer.Misc.EnumDataViewType.Temperature);
                    break;
            }

            // Threshold options reach only the detail chart helper; trend types fall through this
            // switch, since DetailChart is null for them.
            switch (ReportType)
            {
                case ReportForm.Report_Type.CellVoltageDetail:
                case ReportForm.Report_Type.CellResistanceDetail:
                case ReportForm.Report_Type.CellTemperatureDetail:
                    DetailChart.OverRideThresholds = OverRideThresholds;
                    DetailChart.GlobalLowThreshold = GlobalLowThreshold;
                    DetailChart.GlobalHighThreshold = GlobalHighThreshold;
                    break;

                case ReportForm.Report_Type.InterCellresistanceDetail:
                    DetailChart.OverRideThresholds = OverRideThresholds;
                    DetailChart.GlobalLowThreshold = false; //There is no low threshold for intercell resistance! ticket 2449
                    DetailChart.GlobalHighThreshold = GlobalHighThreshold;
                    break;
            }

            // The adapter's command gets a connection here but no text; Data_Initialize sets the
            // SELECT before it fills ds.
            System.Data.DataSet temp_ds = new System.Data.DataSet();
            JetOleDb.OleDbDataAdapter temp_adp = new JetOleDb.OleDbDataAdapter();
            JetOleDb.OleDbCommand temp_SelectCommand = new JetOleDb.OleDbCommand();
            temp_adp.SelectCommand = temp_SelectCommand;
            JetOleDb.OleDbConnection temp_GraphConnection = new JetOleDb.OleDbConnection(ReportForm.ReportConnectString());
            temp_adp.SelectCommand.Connection = temp_GraphConnection;
            // The fields keep these objects so Data_Initialize can reuse the same adapter and
            // DataSet.
            ds = temp_ds;
            adp = temp_adp;
            SelectCommand = temp_SelectCommand;
            GraphConnection = temp_GraphConnection;

            // The chart reads from ds, so rows that Data_Initialize adds later show up once it
            // calls DataBind.
            ReportGraph.DataSource = ds;
            // Landscape widens the page to 11 and the print width to 10, keeps the picture at 9.9
            // so it stays inside the print width, and sets a 3.0-high picture in a 3.1-high detail
            // section. Portrait only changes the chart height and keeps the other sizes from the
            // layout.
            if (ReportForm.ReportPageOrientation == DataDynamics.ActiveReports.Document.PageOrientation.Landscape)
            {
                this.PageSettings.Orientation = DataDynamics.ActiveReports.Document.PageOrientation.Landscape;
                this.PageSettings.PaperWidth = 11F;
                this.PrintWidth = 10.0F;
                this.picChart.Width = 9.9F;
                ReportGraph.Width = 990;
                ReportGraph.Height = 300;
                picChart.Height = 3.0F;
                this.Detail.Height = 3.1F;
            }
            else
            {
                ReportGraph.Height = 450;
            }
        }

        /// <summary>
        /// Both checks are needed because each report type creates only one of the two helpers; the
        /// other stays null.
        /// </summary>
        private void StringGraph_ReportEnd(object sender, System.EventArgs e)
        {
            if (DetailChart != null) 
            {
                DetailChart.Dispose();
                DetailChart = null;
            }

            if(Trendchart != null)
            {
                Trendchart.Dispose();
                Trendchart = null;
            }
            m_GraphPic = null;
        }

        /// <summary>
        /// Runs each time the detail section formats. The point count comes from Series[1], but
        /// Series[0] and [2] are read at the same index, so all three must hold at least that many
        /// points.
        /// </summary>
        private void Detail_Format(object sender, System.EventArgs eArgs)
        {
            double LowThreshold = 0;
            double cellValue;
            double HighThreshold = 0;
            // maxScale starts at 0 and minScale at 100000, so the first Math.Max and Math.Min
            // calls pick up real readings. If every reading is negative, maxScale stays 0.
            double maxScale = 0;
            double minScale = 100000;
            int x = ReportGraph.Series[1].Points.Count;
            double calculatedInterval;

            switch (ReportType)
            {
                case ReportForm.Report_Type.CellVoltageDetail:
                case ReportForm.Report_Type.CellResistanceDetail:
                case ReportForm.Report_Type.CellTemperatureDetail:
                    //Look for Yellow and Red and change the points base on threshold values at that time.
                    for (int i = 0; i < x; i++)
                    {
                        LowThreshold = ReportGraph.Series[0].Points[i].YValues[0];
                        cellValue = ReportGraph.Series[1].Points[i].YValues[0];
                        HighThreshold = ReportGraph.Series[2].Points[i].YValues[0];
                        
                        maxScale = System.Math.Max(maxScale, cellValue);
                        minScale = System.Math.Min(minScale, cellValue);

                        // Each point is compared with the thresholds in its own row, so every cell
                        // is checked against its own limits.
                        if (cellValue <= LowThreshold)
                        {
                            ReportGraph.Series[1].Points[i].Color = System.Drawing.Color.Yellow;
                        }
                        // Both tests run, so a value at or below the low threshold that is also at
                        // or above the high one ends up red.
                        if (cellValue >= HighThreshold)
                        {
                            ReportGraph.Series[1].Points[i].Color = System.Drawing.Color.Red;
                        }
                    }
                    break;

                // Only the high threshold is checked here. LowThreshold stays 0, so the scaling
                // below pulls the axis minimum down to 0 or lower.
                case ReportForm.Report_Type.InterCellresistanceDetail:
                    //Look for Yellow and Red and change the points base on threshold values at that time.
                    for (int i = 0; i < x; i++)
                    {
                        cellValue = ReportGraph.Series[1].Points[i].YValues[0];
                        HighThreshold = ReportGraph.Series[2].Points[i].YValues[0];

                        maxScale = System.Math.Max(maxScale, cellValue);
                        minScale = System.Math.Min(minScale, cellValue);

                        if (cellValue >= HighThreshold)
                        {
                            ReportGraph.Series[1].Points[i].Color = System.Drawing.Color.Red;
                        }
                    }
                    break;

                // Trend points are not recolored; the loop only collects the value range.
                // LowThreshold and HighThreshold end up holding the values of the last point.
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
                    for (int i = 0; i < x; i++)
                    {
                        cellValue = ReportGraph.Series[1].Points[i].YValues[0];
                        maxScale = System.Math.Max(maxScale, cellValue);
                        minScale = System.Math.Min(minScale, cellValue);

                        LowThreshold = ReportGraph.Series[0].Points[i].YValues[0];
                        HighThreshold = ReportGraph.Series[2].Points[i].YValues[0];


                    }
                    break;
            }

            //For Scaling the Graph ticket 2559: 
            if (OverRideGraphScaling)
            {
                // The user's range replaces the measured one, with no padding.
                maxScale = MaxGraphScaling;
                minScale = MinGraphScaling;
            }
            else if (0 == x || (0 == maxScale && 0 == minScale))
            {
                // Reached when there are no points, or when both extremes stay 0, for example all
                // readings are zero; the axis then runs from 0 to 0.5.
                System.Diagnostics.Debug.WriteLine("StringGraph: setting MaxValue = .5");
                minScale = 0;
                maxScale = .5;
            }
            else
            {
                // The range is widened to include the last point's thresholds. Example: readings
                // 2.1 to 2.3 with last thresholds 1.9 and 2.4 give a maximum of 2.4 + 0.48 = 2.88
                // and a minimum of 1.9 − 0.38 = 1.52.
                maxScale = System.Math.Max(maxScale, HighThreshold);
                minScale = System.Math.Min(minScale, LowThreshold);
                // maxScale cannot be negative here, because it started at 0, so adding 20% only
                // raises it or leaves it at 0.
                maxScale += (.2 * maxScale);
                // Subtracting 20% of the minimum's magnitude widens the range for a positive or a
                // negative minimum.
                minScale -= (.2 * System.Math.Abs(minScale));
                System.Diagnostics.Debug.WriteLine("StringGraph: Calculated Min and Max as " + minScale + "," + maxScale);
            }

            ((Dundas.Charting.WinControl.AxisScale)this.ReportGraph.ChartAreas[0].AxisY).Minimum = minScale;
            ((Dundas.Charting.WinControl.AxisScale)this.ReportGraph.ChartAreas[0].AxisY).Maximum = maxScale;

            calculatedInterval = 0.0;
            // This aims at about 20 label steps. Example: a range of 0 to 40 gives an interval of
            // 2. The range 1.52 to 2.88 gives 0.068, which the next line raises to 1.
            calculatedInterval = (maxScale - minScale) / 20.0;
            if (calculatedInterval < 1.0) calculatedInterval = 1.0;  //Never make the interval less than 1.
            System.Diagnostics.Debug.WriteLine("StringGraph: calculatedInterval=" + calculatedInterval);
            ((Dundas.Charting.WinControl.AxisLabels)this.ReportGraph.ChartAreas[0].AxisY).LabelStyle.Interval = calculatedInterval;

            // picChart gets a still image, so any chart change made after this point does not
            // appear in the report.
            this.ReportGraph.Invalidate();

            // get an image from the chart
            this.picChart.Image = (System.Drawing.Image)m_GraphPic.GetImage();
        }

        /// <summary>
        /// Call this after construction and before the report runs. Detail types use the cell index
        /// range and the exact record time; cell trend types use only StartingCellNumber; the other
        /// trend types filter by string alone.
        /// </summary>
        public void Data_Initialize(int Str_ID, int StartingCellNumber, int EndingCellNumber, System.DateTime RecordTime)
        {
            String_ID = Str_ID;
            DetailRecordTime = RecordTime;
            string T_Celcius;

            // Preferences are reloaded so the temperature choice checked below is current.
            BLayer.Misc.UserPreferences.Instance.LoadPreferences();
            System.Diagnostics.Debug.WriteLine("StringDetail: UserPreference.TemperatureSelection = " + BLayer.Misc.UserPreferences.Instance.UserPreference.TemperatureSelection);

            // T_Celcius holds an SQL expression rather than a value. It is the raw column for
            // Celsius or any unrecognized choice, and an in-query conversion for Fahrenheit (for
            // example, 25 becomes 25 * 9 / 5 + 32 = 77).
            if (BLayer.Misc.UserPreferences.Instance.UserPreference.TemperatureSelection == BLayer.Misc.EnumUserPreferencesTemperature.Celcius)
            {
                T_Celcius = "StringHistoryCellData.CellTemperature";
                System.Diagnostics.Debug.WriteLine("StringDetail: User Preference == Celcius, no conversion");
            }
            else if (BLayer.Misc.UserPreferences.Instance.UserPreference.TemperatureSelection == BLayer.Misc.EnumUserPreferencesTemperature.Farenheight)
            {
                T_Celcius = "((StringHistoryCellData.CellTemperature * 9 / 5) + 32)";
                System.Diagnostics.Debug.WriteLine("StringDetail: User Preference == Farenheight, converting to F with formula");
            }
            else
            {
                T_Celcius = "StringHistoryCellData.CellTemperature";
                System.Diagnostics.Debug.WriteLine("StringDetail: ERROR! User Preference=??, no conversion");
            }

            // en-US formatting gives the #-delimited date literal a fixed month/day/year form,
            // whatever the machine's culture.
            System.Globalization.CultureInfo us = new System.Globalization.CultureInfo("en-US");

            string RecordTimeStr = DetailRecordTime.ToString(us);

            switch (ReportType)
            {
                case ReportForm.Report_Type.CellVoltageDetail:
                case ReportForm.Report_Type.CellTemperatureDetail:
                    // Each cell's thresholds are joined to its readings on cell index and string,
                    // for one record time and the inclusive index range StartingCellNumber to
                    // EndingCellNumber. Cell_Number adds 1 to the stored number, so CellNumber 0
                    // is shown as 1.
                    this.adp.SelectCommand.CommandText = "SELECT     Reports_CellThresholds.*, StringHistoryCellData.* , (Reports_CellThresholds.CellNumber + 1) AS Cell_Number, "
                        + T_Celcius + " AS CellTemp"
                        + " FROM         Reports_CellThresholds INNER JOIN StringHistoryCellData ON Reports_CellThresholds.CellNumber = StringHistoryCellData.CellIndex AND Reports_CellThresholds.String_ID = StringHistoryCellData.StringID"
                        + " WHERE     StringHistoryCellData.RecordTime = #" + RecordTimeStr + "#"
                        + " AND StringHistoryCellData.StringID = " + String_ID.ToString()
                        + " and StringHistoryCellData.CellIndex >= " + StartingCellNumber.ToString()
                        + " and StringHistoryCellData.CellIndex <= " + EndingCellNumber.ToString()
                        + " order by Reports_CellThresholds.CellNumber ";
                    break;
                case ReportForm.Report_Type.CellResistanceDetail:
                case ReportForm.Report_Type.InterCellresistanceDetail:
                    // The same join against resistance history serves both cell and intercell
                    // resistance, with no temperature column.
                    this.adp.SelectCommand.CommandText = "SELECT     Reports_CellThresholds.*, StringHistoryCellRes.* , (Reports_CellThresholds.CellNumber + 1) AS Cell_Number"
                        + " FROM         Reports_CellThresholds INNER JOIN StringHistoryCellRes ON Reports_CellThresholds.CellNumber = StringHistoryCellRes.CellIndex AND Reports_CellThresholds.String_ID = StringHistoryCellRes.StringID"
                        + " WHERE     StringHistoryCellRes.RecordTime = #" + RecordTimeStr + "#"
                        + " AND StringHistoryCellRes.StringID = " + String_ID.ToString()
                        + " and StringHistoryCellRes.CellIndex >= " + StartingCellNumber.ToString()
                        + " and StringHistoryCellRes.CellIndex <= " + EndingCellNumber.ToString()
                        + " order by Reports_CellThresholds.CellNumber ";
                    break;
                case ReportForm.Report_Type.CellVoltageTrend:
                case ReportForm.Report_Type.CellTemperatureTrend:
                    // Cell trend: every record time for a single cell, matched as CellNumber
                    // StartingCellNumber − 1 (for example, 5 selects CellNumber 4), sorted by time
                    // so the trend line runs in order.
                    this.adp.SelectCommand.CommandText = "SELECT     Reports_CellThresholds.*, StringHistoryCellData.*, "
                        + T_Celcius + " AS CellTemp"
                        + " FROM         Reports_CellThresholds INNER JOIN StringHistoryCellData ON Reports_CellThresholds.CellNumber = StringHistoryCellData.CellIndex AND Reports_CellThresholds.String_ID = StringHistoryCellData.StringID"
                        + " WHERE StringHistoryCellData.StringID = " + String_ID.ToString()
                        + " and Reports_CellThresholds.CellNumber = " + (StartingCellNumber - 1).ToString()
                        + " order by StringHistoryCellData.RecordTime";
                    break;
                case ReportForm.Report_Type.CellResistanceTrend:
                case ReportForm.Report_Type.InterCellresistanceTrend:
                    // Resistance version of the trend query above; it also matches
                    // StartingCellNumber − 1.
                    this.adp.SelectCommand.CommandText = "SELECT     Reports_CellThresholds.*, StringHistoryCellRes.*"
                        + " FROM         Reports_CellThresholds INNER JOIN StringHistoryCellRes ON Reports_CellThresholds.CellNumber = StringHistoryCellRes.CellIndex AND Reports_CellThresholds.String_ID = StringHistoryCellRes.StringID"
                        + " WHERE StringHistoryCellRes.StringID = " + String_ID.ToString()
                        + " and Reports_CellThresholds.CellNumber = " + (StartingCellNumber - 1).ToString()
                        + " order by StringHistoryCellRes.RecordTime";
                   break;
                case ReportForm.Report_Type.OverAllVoltageTrend:
                case ReportForm.Report_Type.StringCurrentTrend:
                case ReportForm.Report_Type.FloatCurrentTrend:
                case ReportForm.Report_Type.RippleCurrentTrend:
                case ReportForm.Report_Type.AmbientTemperature1Trend:
                case ReportForm.Report_Type.AmbientTemperature2Trend:
                    //Correct this Temp_Value_String string...
                    T_Celcius = T_Celcius.Replace("StringHistoryCellData.", "StringHistoryRecords.");
                    string Amb_Temp1_Celcius = T_Celcius.Replace("CellTemperature", "AmbientTemperature1");
                    string Amb_Temp2_Celcius = T_Celcius.Replace("CellTemperature", "AmbientTemperature2");
                    // The join is on string ID alone, so every history record of the string comes
                    // back once for each matching thresholds row, sorted by time.
                    this.adp.SelectCommand.CommandText = "SELECT     Reports_OptionalParmsThresholds.*, StringHistoryRecords.*, "
                        + Amb_Temp1_Celcius +" AS AmbTemp1, "
                        +Amb_Temp2_Celcius + " AS AmbTemp2 "
                        +" FROM         Reports_OptionalParmsThresholds INNER JOIN" 
                        +" StringHistoryRecords ON Reports_OptionalParmsThresholds.String_ID = StringHistoryRecords.StringID WHERE StringHistoryRecords.StringID = "
                        + String_ID.ToString()
                        + " order by StringHistoryRecords.RecordTime";
                    System.Diagnostics.Debug.WriteLine("StringGraph: adp.SelectCommand.CommandText = " + this.adp.SelectCommand.CommandText);
                    break;
            }

            this.adp.Fill(ds);

            //Convert the Sting Information over to the users prefererences
            foreach (System.Data.DataRow Row in ds.Tables[0].Rows)
            {
                // Every DateTime value is marked as UTC and converted to local time. DBNull and
                // other values are skipped, because GetType has to equal DateTime exactly.
                for (int i = 0; i < Row.ItemArray.Length; i++)
                {
                    if (Row[i].GetType() == typeof(System.DateTime))
                    {
                        System.DateTime TheseDates;
                        TheseDates = (System.DateTime)Row[i];
                        TheseDates = System.DateTime.SpecifyKind(TheseDates, System.DateTimeKind.Utc);
                        TheseDates = TheseDates.ToLocalTime();
                        Row[i] = TheseDates;
                    }
                }
            }
             
            // Binding only after the conversion means the chart shows local times.
            ReportGraph.DataBind();

            // Just keeping a count of how many rows were fetched for testing purposes
            if (ds.Tables.Count > 0)
            {
                // it is only the first table that I want to keep a count of
                ReportBaseFull.detailRecordCount += (ulong)ds.Tables[0].Rows.Count;
            }
        }

        #region ActiveReports Designer generated code
        private DataDynamics.ActiveReports.PageHeader PageHeader;
        private DataDynamics.ActiveReports.Detail Detail;
        private DataDynamics.ActiveReports.Picture picChart;
        private DataDynamics.ActiveReports.PageFooter PageFooter;

        /// <summary>
        /// Loads the layout from the embedded resource named in the call, then fetches the sections
        /// by name and picChart as the first control in Detail. Moving controls in the layout
        /// changes what that index returns. It also hooks Detail_Format.
        /// </summary>
        public void InitializeReport() {
            this.LoadLayout(this.GetType(), "BDSUReportGenerator.StringGraph.rpx");
            this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            this.picChart = ((DataDynamics.ActiveReports.Picture)(this.Detail.Controls[0]));
            this.Detail.Format += new System.EventHandler(this.Detail_Format);
        }

		#endregion

    }
}
