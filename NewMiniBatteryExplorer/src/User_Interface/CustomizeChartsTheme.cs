/*
 * Provides static styling helpers for Dundas charts: an outer frame theme, white chart-area
 * backgrounds, rotated X-axis labels, zoom, cursor and scrollbar settings, series and point colors
 * keyed by CustomTheme.SeriesColors, ready-made column and line series, area positioning, and
 * alarm-based colors. The class holds no fields, so each call changes only the chart objects
 * passed to it. Some methods chain: SetChartBackgroundTheme ends with SetChartAreaBackColors,
 * CreateSeries uses SetSeriesColor, CreateLineSeries uses SetLineSeriesColor, and both alarm
 * setters share GetColorForAlarm. CreateLineSeries removes every series already on the chart, so
 * it must run before any other series is added.
 */
using System;
using System.Drawing;

using Dundas.Charting.WinControl;
using CustomUIControls1;
using BLayer.VOW.Entities;

using Gigasoft.ProEssentials;
using Gigasoft.ProEssentials.Enums;


namespace NewMiniBatteryExplorer.User_Interface
{
    /// <summary>
    /// Static helpers only, with no state kept between calls.
    /// </summary>
    class CustomizeChartsTheme
    {
        /// <summary>
        /// Only chart areas that exist when this runs get the white background, because the area
        /// loop runs once at the end.
        /// </summary>
        public static void SetChartBackgroundTheme(Chart chart)
        {
            // An opaque dark gray (RGB 77, 77, 77) fills the whole chart surface behind the areas.
            chart.BackColor = Color.FromArgb(77, 77, 77); 
            chart.BorderLineColor = Color.LightSlateGray;
            chart.BorderLineStyle = ChartDashStyle.Solid;
            chart.BorderSkin.FrameBackColor = Color.SteelBlue;
            chart.BorderSkin.FrameBackGradientEndColor = Color.LightBlue;
            // An alpha of 100 out of 255 makes the frame border a semi-transparent black.
            chart.BorderSkin.FrameBorderColor = Color.FromArgb(100, 0, 0, 0);
            chart.BorderSkin.FrameBorderWidth = 2; 
            chart.BorderSkin.PageColor = Color.DimGray;
            SetChartAreaBackColors(chart);
        }

        /// <summary>
        /// Loops over every area; a chart with no areas is left unchanged.
        /// </summary>
        public static void SetChartAreaBackColors(Chart chart)
        {
            for (Int32 i = 0; i < chart.ChartAreas.Count; i++)
            {
                ChartArea chartArea = chart.ChartAreas[i];
                chartArea.BackColor = Color.White; 
            }
        }

        /// <summary>
        /// Only the points are removed; the series objects keep their names, colors and chart-area
        /// assignments.
        /// </summary>
        public static void ClearAllSeriesPoints(Chart chart)
        {
            Int32 numSeries = 0;
            for (numSeries = 0; numSeries < chart.Series.Count; numSeries++)
            {
                chart.Series[numSeries].Points.Clear(); 
            }
            for (numSeries = 0; numSeries < chart.Series.Count; numSeries++)
            {
                chart.Series[numSeries].Points.Clear(); 
            }
        }

        /// <summary>
        /// With auto-fit off and an interval of 1 on a numeric interval type, every whole X value
        /// gets its own label, turned 90 degrees and drawn in an 8.25-point bold font.
        /// </summary>
        public static void SetupXAxisLabels(Chart chart)
        {
            for (Int32 i = 0; i < chart.ChartAreas.Count; i++)
            {
                chart.ChartAreas[i].AxisX.LabelsAutoFit = false;
                chart.ChartAreas[i].AxisX.LabelStyle.OffsetLabels = false;
                chart.ChartAreas[i].AxisX.LabelStyle.Interval = 1;
                chart.ChartAreas[i].AxisX.LabelStyle.IntervalType = DateTimeIntervalType.Number;
                chart.ChartAreas[i].AxisX.LabelStyle.Enabled = true;
                chart.ChartAreas[i].AxisX.LabelStyle.FontAngle = 90; 
                chart.ChartAreas[i].AxisX.LabelStyle.Font = new Font("Trebuchet MS",8.25F,FontStyle.Bold);  
            }
        }

        /// <summary>
        /// Applies the same settings as SetupXAxisLabels, except that the font is a smaller 7-point
        /// regular one.
        /// </summary>
        public static void SetupXAxisLabelsForText(Chart chart)
        {
            for (Int32 i = 0; i < chart.ChartAreas.Count; i++)
            {
                chart.ChartAreas[i].AxisX.LabelsAutoFit = false;
                chart.ChartAreas[i].AxisX.LabelStyle.OffsetLabels = false;
                chart.ChartAreas[i].AxisX.LabelStyle.Interval = 1;
                chart.ChartAreas[i].AxisX.LabelStyle.IntervalType = DateTimeIntervalType.Number;
                chart.ChartAreas[i].AxisX.LabelStyle.Enabled = true;
                chart.ChartAreas[i].AxisX.LabelStyle.FontAngle = 90; 
                chart.ChartAreas[i].AxisX.LabelStyle.Font = new Font("Trebuchet MS", 7F,FontStyle.Regular);  
            }
        }

        /// <summary>
        /// One flag switches cursor interaction, range selection and zoomability on both axes of
        /// every area.
        /// </summary>
        public static void SetupZooming(Chart chart, bool bEnabled)
        {
            for (Int32 i = 0; i < chart.ChartAreas.Count; i++)
            {
                // The zoom is reset before the flags change, so a view zoomed while zooming was on
                // returns to full range when zooming is turned off.
                ChartArea chartArea = chart.ChartAreas[i];      
                //set X axis
                chartArea.AxisX.View.ZoomReset();
                chartArea.CursorX.UserEnabled = bEnabled;
                chartArea.CursorX.UserSelection = bEnabled;
                chartArea.AxisX.View.Zoomable = bEnabled;
                // SetupScrollbars also sets this, so the scrollbar stays inside the plot whichever
                // method runs last.
                chartArea.AxisX.ScrollBar.PositionInside = true;             
                //set Y axis
                chartArea.AxisY.View.ZoomReset();
                chartArea.CursorY.UserEnabled = bEnabled; 
                chartArea.CursorY.UserSelection = bEnabled; 
                chartArea.AxisY.View.Zoomable = bEnabled;
                chartArea.AxisY.ScrollBar.PositionInside = true;
            }
        }

        /// <summary>
        /// Sets only the look of both cursors: a 1-pixel red line and a yellow selection.
        /// SetupZooming decides whether the user can drive them.
        /// </summary>
        public static void SetupCursors(Chart chart)
        {
            for (Int32 i = 0; i < chart.ChartAreas.Count; i++)
            {
                // Reused for the Y cursor and then the X cursor of the same area.
                Cursor cur = null;                
                ChartArea chartArea = chart.ChartAreas[i];                 
                //set Y axis
                cur = chartArea.CursorY;
                cur.LineWidth = 1;
                cur.LineStyle = ChartDashStyle.NotSet;
                cur.LineColor = Color.Red;
                cur.SelectionColor = Color.Yellow;
                //set X axis
                cur = chartArea.CursorX;
                cur.LineWidth = 1;
                cur.LineStyle = ChartDashStyle.NotSet;
                cur.LineColor = Color.Red;
                cur.SelectionColor = Color.Yellow;
            }
        }

        /// <summary>
        /// Gives both axes of every area the same 10-unit scrollbar in gray tones with black lines.
        /// </summary>
        public static void SetupScrollbars(Chart chart)
        {
            for (Int32 i = 0; i < chart.ChartAreas.Count; i++)
            {
                ChartArea chartArea = chart.ChartAreas[i];                 
                //setup X axis scrollbar (horizontal one)
                chartArea.AxisX.ScrollBar.Size = 10;
                // The flags are combined with a bitwise OR, so each bar shows both the
                // small-scroll and the reset-zoom buttons.
                chartArea.AxisX.ScrollBar.Buttons = ScrollBarButtonStyle.SmallScroll | ScrollBarButtonStyle.ResetZoom;
                chartArea.AxisX.ScrollBar.PositionInside = true;
                chartArea.AxisX.ScrollBar.BackColor = Color.LightGray;
                chartArea.AxisX.ScrollBar.ButtonColor = Color.Gray;
                chartArea.AxisX.ScrollBar.LineColor = Color.Black;                
                //setup Y axis scrollbar (vertical one)
                chartArea.AxisY.ScrollBar.Size = 10;
                chartArea.AxisY.ScrollBar.Buttons = ScrollBarButtonStyle.SmallScroll | ScrollBarButtonStyle.ResetZoom;
                chartArea.AxisY.ScrollBar.PositionInside = true;
                chartArea.AxisY.ScrollBar.BackColor = Color.LightGray;
                chartArea.AxisY.ScrollBar.ButtonColor = Color.Gray;
                chartArea.AxisY.ScrollBar.LineColor = Color.Black; 
            }
        }

        /// <summary>
        /// Colors a single point. Each case sets a base color and a gradient end color, centered
        /// vertically, except Turquoise, which uses a Center gradient. Colors with no case leave
        /// the point unchanged.
        /// </summary>
        public static void SetSeriesPointsColor(Series series, Int32 index, CustomTheme.SeriesColors BarColor)
        {
            // An index at or past Points.Count is ignored: with 3 points, index 3 does nothing. A
            // negative index is not checked here.
            if (index < series.Points.Count)
            {
                switch (BarColor)
                {
                    case CustomTheme.SeriesColors.Red:
                        //bars                    
                        series.Points[index].Color = Color.Brown;
                        series.Points[index].BackGradientEndColor = Color.Tomato;
                        series.Points[index].BackGradientType = GradientType.VerticalCenter;
                        break;
                    case CustomTheme.SeriesColors.Green:
                        //bars
                        series.Points[index].Color = Color.DimGray;
                        series.Points[index].BackGradientEndColor = Color.LimeGreen;
                        series.Points[index].BackGradientType = GradientType.VerticalCenter;
                        break;
                    case CustomTheme.SeriesColors.Yellow:
                        //bars
                        series.Points[index].Color = Color.Brown;
                        series.Points[index].BackGradientEndColor = Color.Yellow;
                        series.Points[index].BackGradientType = GradientType.VerticalCenter;
                        break;
                    case CustomTheme.SeriesColors.Purple:                
                        //bars                    
                        series.Points[index].Color = Color.Purple;
                        series.Points[index].BackGradientEndColor = Color.Lavender;
                        series.Points[index].BackGradientType = GradientType.VerticalCenter;
                        break;
                    // LAST_BLACK gives a black-to-white gradient on the point.
                    case CustomTheme.SeriesColors.LAST_BLACK:                
                        //bars
                        series.Points[index].Color = Color.Black;
                        series.Points[index].BackGradientEndColor = Color.White;
                        series.Points[index].BackGradientType = GradientType.VerticalCenter;
                        break;
                    case CustomTheme.SeriesColors.Turquoise:                
                        //bars
                        series.Points[index].Color = Color.Cyan;
                        series.Points[index].BackGradientEndColor = Color.DarkGreen;
                        series.Points[index].BackGradientType = GradientType.Center;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Sets only Color and BackGradientEndColor. Whether the gradient shows depends on the
        /// series' BackGradientType, which CreateSeries sets to None. Here Turquoise maps to
        /// black-to-white. LAST_BLACK has no case, so it falls to default and leaves the series
        /// colors as they were.
        /// </summary>
        public static void SetSeriesColor(Series series, CustomTheme.SeriesColors BarColor)
        {
            switch (BarColor)
            {
                case CustomTheme.SeriesColors.Red:
                    //bars                    
                    series.Color = Color.Brown;
                    series.BackGradientEndColor = Color.Tomato;                    
                    break;
                case CustomTheme.SeriesColors.Green:
                    //bars
                    series.Color = Color.DimGray;
                    series.BackGradientEndColor = Color.LimeGreen;                    
                    break;
                case CustomTheme.SeriesColors.Yellow:
                    //bars
                    series.Color = Color.Brown;
                    series.BackGradientEndColor = Color.Yellow;                    
                    break;
                case CustomTheme.SeriesColors.Purple:                
                    //bars                    
                    series.Color = Color.Purple;
                    series.BackGradientEndColor = Color.Lavender;                    
                    break;
                case CustomTheme.SeriesColors.Turquoise:                
                    //bars
                    series.Color = Color.Black;
                    series.BackGradientEndColor = Color.White;                    
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Builds a column series but does not add it to a chart. The caller adds it, and
        /// ChartAreaName must match an existing area's name.
        /// </summary>
        public static Series CreateSeries(string SeriesName, string ChartAreaName, CustomTheme.SeriesColors BarColor)
        {
            Series series = new Series(SeriesName);       
            // The series starts with one point at X 0, Y 3.3 rather than empty.
            DataPoint dp = new DataPoint(0, 3.3);
            series.Points.Add(dp);
            // Colors are set before the other properties. BackGradientType is set to None further
            // down, so only the base color is visible unless the gradient type is changed later.
            SetSeriesColor(series, BarColor);
            series.Type = SeriesChartType.Column;
            series.ShadowOffset = 1;
            series.BorderWidth = 1;
            series.ChartArea = ChartAreaName;
            // An empty custom palette, so the series colors come from Color and the gradient
            // settings.
            series.PaletteCustomColors = new Color[] { };
            series.XValueType = ChartValueTypes.Int;
            series.YValueType = ChartValueTypes.Single;
            series.BackGradientType = GradientType.None;
            series.BorderStyle = ChartDashStyle.Solid;
            // Draws each column as a cylinder through the chart's custom attribute string.
            series.CustomAttributes = "DrawingStyle=Cylinder";
            // This overrides the ShadowOffset of 1 set above, so the column series ends up with no
            // shadow.
            series.ShadowOffset = 0;
            series.BorderColor = Color.FromArgb(180, 26, 59, 105);

            return series;
        }


        /// <summary>
        /// ColorIn is cast to the enum without a range check, so any integer reaches
        /// CustomTheme.GetColor. All existing series are removed first, leaving this one as the
        /// only series on the chart. The area name is fixed as "Chart Area 1", so the chart needs
        /// an area with that name.
        /// </summary>
        public static Series CreateLineSeries(Chart chart, string SeriesName, Int32 ColorIn)
        {
            CustomTheme.SeriesColors BarColor = (CustomTheme.SeriesColors)ColorIn;  

            chart.Series.Clear(); 

            Series series = new Series(SeriesName);

            SetLineSeriesColor(series, BarColor);

            series.Type = SeriesChartType.Line;
            series.ShadowOffset = 1;
            series.BorderWidth = 1;
            series.ChartArea = "Chart Area 1";
            series.PaletteCustomColors = new Color[] { };
            // X values are treated as dates and times, and Y values as single-precision numbers.
            series.XValueType = ChartValueTypes.DateTime;
            series.YValueType = ChartValueTypes.Single;
            series.BackGradientType = GradientType.VerticalCenter;
            series.BorderStyle = ChartDashStyle.Solid;
            // Sets the dark-blue shadow again, after SetLineSeriesColor already did.
            series.ShadowColor = CustomTheme.GetColor(CustomTheme.SeriesColors.DarkBlue);
            series.BorderColor = Color.FromArgb(180, 26, 59, 105);
            series.MarkerStyle = MarkerStyle.Circle;
            series.MarkerSize = 6;
            // The markers share the line's color, with a dim gray 1-pixel outline.
            series.MarkerColor = CustomTheme.GetColor(BarColor);
            series.MarkerBorderColor = Color.DimGray;
            series.MarkerBorderWidth = 1;
            
            series.Points.Clear(); 

            // The series is returned empty but already attached to the chart, so points the caller
            // adds to the returned reference appear on this chart.
            chart.Series.Add(series);
        
            series.Points.Clear();

            return series;
        }

        /// <summary>
        /// Takes the line color from CustomTheme.GetColor and adds a 1-pixel dark-blue shadow. No
        /// gradient or marker is set here.
        /// </summary>
        public static void SetLineSeriesColor(Series series, CustomTheme.SeriesColors BarColor)
        {
            series.Color = CustomTheme.GetColor(BarColor);
            series.ShadowOffset = 1;
            series.ShadowColor = CustomTheme.GetColor(CustomTheme.SeriesColors.DarkBlue);
        }

        /// <summary>
        /// Positions one area in chart percentages. X 2 plus width 80 ends at 82, and Y 5 plus
        /// height 90 ends at 95, which leaves 18 percent on the right and 5 percent at the bottom.
        /// The area is also made visible.
        /// </summary>
        public static void Alignment(ChartArea area)
        {
            const float edge = 5f; //chart edge (full chart) values
            const float width = 80f;
            const float height = 90f;
            const float pointEdge = 2f;

            // Shows the X labels without major tick marks, keeps the primary Y axis and hides the
            // secondary Y axis.
            area.Visible = true;
            area.AxisX.LabelStyle.Enabled = true;
            area.AxisX.MajorTickMark.Enabled = false;
            // VariableCount lets the number of X intervals change with the area's size instead of
            // staying fixed.
            area.AxisX.IntervalAutoMode = IntervalAutoMode.VariableCount; 
            area.AxisY.Enabled = AxisEnabled.True;
            area.AxisY.LabelStyle.ShowEndLabels = true;
            area.AxisY2.Enabled = AxisEnabled.False;

            area.Position.X = pointEdge;
            area.Position.Y = edge;
            area.Position.Width = width;
            area.Position.Height = height;         
            // The X and Y axes use the same font size.
            area.EquallySizedAxesFont = true;
        }

        /// <summary>
        /// Applies the same axis settings as Alignment to every area, with the width and height
        /// supplied by the caller. Visible is not set here. All areas get the same rectangle, so
        /// several areas overlap. For example, widthPercent 70 and heightPercent 85 span X 2 to 72
        /// and Y 5 to 90. The caller must keep 2 plus the width, and 5 plus the height, at 100 or
        /// less.
        /// </summary>
        public static void AlignmentEx(Chart chart, float widthPercent, float heightPercent)
        {
            const float edge = 5f; //chart edge (full chart) values
            float width = widthPercent;
            float height = heightPercent;
            const float pointEdge = 2f;

            foreach (ChartArea area in chart.ChartAreas)
            {
                area.AxisX.LabelStyle.Enabled = true;
                area.AxisX.MajorTickMark.Enabled = false;
                area.AxisX.IntervalAutoMode = IntervalAutoMode.VariableCount;
                area.AxisY.Enabled = AxisEnabled.True;
                area.AxisY.LabelStyle.ShowEndLabels = true;
                area.AxisY2.Enabled = AxisEnabled.False;

                area.Position.X = pointEdge;
                area.Position.Y = edge;
                area.Position.Width = width;
                area.Position.Height = height;
                area.EquallySizedAxesFont = true;
            }
        }

        /// <summary>
        /// Fetches the color pair for the alarm type and applies it to the whole series.
        /// </summary>
        public static void SetSeriesColorForAlarm(Series series, Enum_EventIdentifier alarmType)
        {
            Color color;
            Color backGradientColor;

            GetColorForAlarm(alarmType, out color, out backGradientColor);

            series.Color = color;
            series.BackGradientEndColor = backGradientColor;
        }

        /// <summary>
        /// Same lookup as SetSeriesColorForAlarm, applied to one data point.
        /// </summary>
        public static void SetDataPointColorForAlarm(DataPoint dataPoint, Enum_EventIdentifier alarmType)
        {
            Color color;
            Color backGradientColor;

            GetColorForAlarm(alarmType, out color, out backGradientColor);

            dataPoint.Color = color;
            dataPoint.BackGradientEndColor = backGradientColor;
        }

        /// <summary>
        /// Starts from black with a light gray gradient end. Only LowCellVoltage changes the main
        /// color, to orange, and its gradient end stays light gray. Every other alarm type keeps
        /// the defaults.
        /// </summary>
        private static void GetColorForAlarm(Enum_EventIdentifier alarmType, out Color color, out Color backGradientColor)
        {
            //default
            backGradientColor = Color.LightGray;
            color = Color.Black;
            switch (alarmType)
            {
                //Orange
                case Enum_EventIdentifier.LowCellVoltage: //Low Cell Voltage
                    color = CustomTheme.GetColor(CustomTheme.SeriesColors.Orange);
                    break;                
                default:
                    break;
            }
        }
    }
}
