// Stand-in for the Dundas chart control (namespace Dundas.Charting.WinControl; a commercial renderer that can't be had),
// written from its callers in BDSUReportGenerator (chart makers and reports) and NewMiniBatteryExplorer (Alarms_Panel,
// CustomizeChartsTheme). It draws its chart areas simply with System.Drawing: columns and lines,
// axis titles and labels (format, interval, angle), minimum and maximum, grid lines, point colours
// and gradients, titles and the frame; areas stack by their Position in percent and line up with
// AlignWithChartArea. The same drawing serves the screen, Printing.PrintPaint and SaveImage (the
// reports' chart images). DataBind fills each series from the DataSource's first table through its
// ValueMembersY (and ValueMemberX) columns. HitTest finds the point, or the X label of the point,
// under the mouse, and the chart shows each point's ToolTip.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace Dundas.Charting.WinControl
{
    public class Chart : Control, ISupportInitialize
    {
        private static readonly Color[] s_palette =
        {
            Color.SteelBlue, Color.DarkOrange, Color.SeaGreen, Color.Firebrick, Color.SlateBlue, Color.Goldenrod
        };

        private ToolTip m_toolTip;
        private string m_toolTipText = string.Empty;

        public Chart()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint |
                ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
            BackColor = Color.White;
            ChartAreas.Changed = Invalidate;
            Series.Changed = Invalidate;
            Titles.Changed = Invalidate;
            Printing = new PrintingManager(this);
        }

        public ChartElementCollection<ChartArea> ChartAreas { get; } = new ChartElementCollection<ChartArea>();
        public ChartElementCollection<Series> Series { get; } = new ChartElementCollection<Series>();
        public ChartElementCollection<Legend> Legends { get; } = new ChartElementCollection<Legend>();
        public ChartElementCollection<string> Titles { get; } = new ChartElementCollection<string>();
        public ChartColorPalette Palette { get; set; }
        public bool AlwaysRecreateHotregions { get; set; }
        /// <summary>A DataSet (its first table) or a DataTable, read by DataBind.</summary>
        public object DataSource { get; set; }
        public Color BackGradientEndColor { get; set; }
        public GradientType BackGradientType { get; set; }
        public Color BackImageTranspColor { get; set; }
        public Color BorderLineColor { get; set; }
        public ChartDashStyle BorderLineStyle { get; set; }
        public int BorderLineWidth { get; set; } = 1;
        public BorderSkin BorderSkin { get; } = new BorderSkin();
        public PrintingManager Printing { get; private set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>
        /// Refills every series that names ValueMembersY with one point per row of the data source.
        /// </summary>
        public void DataBind()
        {
            DataTable table = DataSource as DataTable;
            DataSet set = DataSource as DataSet;
            if (set != null && set.Tables.Count > 0)
            {
                table = set.Tables[0];
            }
            if (table == null)
            {
                return;
            }
            foreach (Series series in Series)
            {
                if (string.IsNullOrEmpty(series.ValueMembersY))
                {
                    continue;
                }
                string[] columns = series.ValueMembersY.Split(',');
                series.Points.Clear();
                foreach (DataRow row in table.Rows)
                {
                    DataPoint point = new DataPoint();
                    point.YValues = columns.Select(column => ToDouble(row[column.Trim()])).ToArray();
                    if (string.IsNullOrEmpty(series.ValueMemberX))
                    {
                        point.X = series.Points.Count + 1;
                    }
                    else
                    {
                        object x = row[series.ValueMemberX];
                        series.XIsDate |= x is DateTime;
                        point.X = ToDouble(x);
                    }
                    series.Points.Add(point);
                }
            }
        }

        internal static double ToDouble(object value)
        {
            if (value is DateTime)
            {
                return ((DateTime)value).ToOADate();
            }
            return value == null || value is DBNull ? double.NaN : Convert.ToDouble(value, CultureInfo.InvariantCulture);
        }

        /// <summary>The data point, or the X label of a point, at (x, y) in the control.</summary>
        public HitTestResult HitTest(int x, int y)
        {
            List<KeyValuePair<RectangleF, HitTestResult>> regions = new List<KeyValuePair<RectangleF, HitTestResult>>();
            using (Bitmap scratch = new Bitmap(Math.Max(1, Width), Math.Max(1, Height)))
            using (Graphics g = Graphics.FromImage(scratch))
            {
                Draw(g, new Rectangle(0, 0, Width, Height), regions);
            }
            for (int i = regions.Count - 1; i >= 0; i--)
            {
                if (regions[i].Key.Contains(x, y))
                {
                    return regions[i].Value;
                }
            }
            return new HitTestResult(ChartElementType.Nothing, null, -1);
        }

        /// <summary>Writes the chart, at its size, as an image file.</summary>
        public void SaveImage(string fileName, ImageFormat format)
        {
            using (Bitmap image = new Bitmap(Math.Max(1, Width), Math.Max(1, Height)))
            {
                using (Graphics g = Graphics.FromImage(image))
                {
                    Draw(g, new Rectangle(0, 0, image.Width, image.Height), null);
                }
                image.Save(fileName, format);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Draw(e.Graphics, ClientRectangle, null);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            HitTestResult result = HitTest(e.X, e.Y);
            string text = result.ChartElementType == ChartElementType.DataPoint ? result.Series.Points[result.PointIndex].ToolTip : string.Empty;
            if (text != m_toolTipText)
            {
                if (m_toolTip == null)
                {
                    m_toolTip = new ToolTip();
                }
                m_toolTip.SetToolTip(this, text);
                m_toolTipText = text;
            }
        }

        /// <summary>Repaints after the Click handlers, which may have changed the points.</summary>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && m_toolTip != null)
            {
                m_toolTip.Dispose();
                m_toolTip = null;
            }
            base.Dispose(disposing);
        }

        internal Color SeriesColor(Series series)
        {
            if (!series.Color.IsEmpty)
            {
                return series.Color;
            }
            Color color = s_palette[Math.Max(0, Series.IndexOf(series)) % s_palette.Length];
            return Palette == ChartColorPalette.SemiTransparent ? Color.FromArgb(160, color) : color;
        }

        /// <summary>
        /// Draws the whole chart into bounds. Sizes in pixels are for 96 dpi and scale with the
        /// graphics' resolution, so a 200 dpi image looks like the screen. When regions is given,
        /// it receives the place of every point and X label, for HitTest.
        /// </summary>
        internal void Draw(Graphics g, Rectangle bounds, List<KeyValuePair<RectangleF, HitTestResult>> regions)
        {
            float scale = g.DpiX / 96f;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.TextRenderingHint = TextRenderingHint.AntiAlias;
            RectangleF content = bounds;
            if (BorderSkin.SkinStyle != BorderSkinStyle.None)
            {
                FillBackground(g, content, BorderSkin.PageColor, Color.Empty, GradientType.None);
                RectangleF frame = RectangleF.Inflate(content, -2 * scale, -2 * scale);
                FillBackground(g, frame, BorderSkin.FrameBackColor, BorderSkin.FrameBackGradientEndColor, GradientType.TopBottom);
                if (BorderSkin.FrameBorderWidth > 0 && !BorderSkin.FrameBorderColor.IsEmpty)
                {
                    using (Pen pen = new Pen(BorderSkin.FrameBorderColor, BorderSkin.FrameBorderWidth * scale))
                    {
                        g.DrawRectangle(pen, frame.X, frame.Y, frame.Width, frame.Height);
                    }
                }
                content = RectangleF.Inflate(frame, -6 * scale, -6 * scale);
            }
            FillBackground(g, content, BackColor, BackGradientEndColor, BackGradientType);
            if (BorderLineStyle != ChartDashStyle.NotSet && BorderLineWidth > 0 && !BorderLineColor.IsEmpty)
            {
                using (Pen pen = MakePen(BorderLineColor, BorderLineWidth * scale, BorderLineStyle))
                {
                    g.DrawRectangle(pen, content.X, content.Y, content.Width, content.Height);
                }
            }
            content = RectangleF.Inflate(content, -4 * scale, -4 * scale);
            using (Font titleFont = new Font(Font.FontFamily, Font.SizeInPoints * 1.3f, FontStyle.Bold))
            using (Brush ink = new SolidBrush(ForeColor))
            {
                foreach (string title in Titles)
                {
                    float height = g.MeasureString(title, titleFont).Height;
                    g.DrawString(title, titleFont, ink, new RectangleF(content.X, content.Y, content.Width, height), Centred);
                    content.Y += height;
                    content.Height -= height;
                }
            }

            List<ChartArea> shown = ChartAreas.Where(area => area.Visible).ToList();
            int autoCount = shown.Count(area => area.Position.Auto);
            int autoIndex = 0;
            List<AreaLayout> layouts = new List<AreaLayout>();
            foreach (ChartArea area in shown)
            {
                RectangleF outer;
                if (area.Position.Auto)
                {
                    outer = new RectangleF(content.X, content.Y + content.Height * autoIndex / autoCount, content.Width, content.Height / autoCount);
                    autoIndex++;
                }
                else
                {
                    outer = new RectangleF(content.X + content.Width * area.Position.X / 100, content.Y + content.Height * area.Position.Y / 100,
                        content.Width * area.Position.Width / 100, content.Height * area.Position.Height / 100);
                }
                layouts.Add(new AreaLayout(this, area, g, outer, scale));
            }
            for (int pass = 0; pass < 2; pass++)
            {
                foreach (AreaLayout layout in layouts)
                {
                    AreaLayout other = layouts.Find(o => o != layout && !string.IsNullOrEmpty(layout.Area.AlignWithChartArea) &&
                        o.Area.Name == layout.Area.AlignWithChartArea);
                    if (other != null)
                    {
                        float left = Math.Max(layout.Plot.Left, other.Plot.Left);
                        float right = Math.Min(layout.Plot.Right, other.Plot.Right);
                        layout.SetLeftRight(left, right);
                        other.SetLeftRight(left, right);
                    }
                }
            }
            foreach (AreaLayout layout in layouts)
            {
                layout.Draw(g, regions);
            }
        }

        private static readonly StringFormat Centred = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };

        internal static void FillBackground(Graphics g, RectangleF rect, Color color, Color endColor, GradientType gradient)
        {
            if (color.IsEmpty || rect.Width <= 0 || rect.Height <= 0)
            {
                return;
            }
            if (gradient == GradientType.None || endColor.IsEmpty)
            {
                using (Brush brush = new SolidBrush(color))
                {
                    g.FillRectangle(brush, rect);
                }
                return;
            }
            LinearGradientMode mode = gradient == GradientType.TopBottom ? LinearGradientMode.Vertical : LinearGradientMode.Horizontal;
            using (LinearGradientBrush brush = new LinearGradientBrush(RectangleF.Inflate(rect, 1, 1), color, endColor, mode))
            {
                if (gradient != GradientType.TopBottom)
                {
                    brush.SetBlendTriangularShape(0.5f);
                }
                g.FillRectangle(brush, rect);
            }
        }

        internal static Pen MakePen(Color color, float width, ChartDashStyle style)
        {
            return new Pen(color, Math.Max(width, 0.5f)) { DashStyle = style == ChartDashStyle.Dash ? DashStyle.Dash : DashStyle.Solid };
        }

        /// <summary>One chart area: its scales, its plot rectangle and its drawing.</summary>
        private sealed class AreaLayout
        {
            private readonly Chart m_chart;
            private readonly float m_scale;
            private readonly RectangleF m_outer;
            private readonly List<Series> m_series = new List<Series>();
            private readonly Dictionary<Series, double[]> m_x = new Dictionary<Series, double[]>();
            private readonly List<double> m_yTicks = new List<double>();
            private readonly List<KeyValuePair<Series, int>> m_xLabels = new List<KeyValuePair<Series, int>>();
            private readonly Font m_fontX;
            private readonly Font m_fontY;
            private readonly Font m_titleFontX;
            private readonly Font m_titleFontY;
            private double m_xMin;
            private double m_xMax;
            private double m_yMin;
            private double m_yMax;
            private double m_gap = 1;

            public AreaLayout(Chart chart, ChartArea area, Graphics g, RectangleF outer, float scale)
            {
                m_chart = chart;
                Area = area;
                m_outer = outer;
                m_scale = scale;
                m_fontX = area.AxisX.LabelStyle.Font ?? chart.Font;
                m_fontY = area.AxisY.LabelStyle.Font ?? chart.Font;
                m_titleFontX = area.AxisX.TitleFont ?? chart.Font;
                m_titleFontY = area.AxisY.TitleFont ?? chart.Font;
                foreach (Series series in chart.Series)
                {
                    bool inArea = string.IsNullOrEmpty(series.ChartArea) ? chart.ChartAreas.IndexOf(area) == 0 : series.ChartArea == area.Name;
                    if (inArea)
                    {
                        m_series.Add(series);
                        bool indexed = series.Points.All(p => p.X == 0);
                        m_x[series] = series.Points.Select((p, i) => indexed ? i + 1 : p.X).ToArray();
                    }
                }
                ScaleX();
                ScaleY();
                PlaceLabelsX(g);

                float tick = 4 * scale;
                float left = 4 * scale;
                if (area.AxisY.Enabled == AxisEnabled.True)
                {
                    left += tick + 2 * scale;
                    if (area.AxisY.LabelStyle.Enabled && m_yTicks.Count > 0)
                    {
                        left += m_yTicks.Max(v => g.MeasureString(LabelY(v), m_fontY).Width);
                    }
                    if (!string.IsNullOrEmpty(area.AxisY.Title))
                    {
                        left += g.MeasureString(area.AxisY.Title, m_titleFontY).Height;
                    }
                }
                float bottom = 4 * scale + (area.AxisX.Enabled == AxisEnabled.True ? tick + 2 * scale + LabelBandX(g) : 0);
                if (!string.IsNullOrEmpty(area.AxisX.Title))
                {
                    bottom += g.MeasureString(area.AxisX.Title, m_titleFontX).Height;
                }
                float top = Math.Max(6 * scale, m_fontY.GetHeight(g) / 2);
                if (m_series.Any(s => s.ShowLabelAsValue))
                {
                    top += m_fontX.GetHeight(g);
                }
                Plot = new RectangleF(outer.X + left, outer.Y + top, Math.Max(1, outer.Width - left - 10 * scale), Math.Max(1, outer.Height - top - bottom));
            }

            public ChartArea Area { get; private set; }
            public RectangleF Plot { get; private set; }

            public void SetLeftRight(float left, float right)
            {
                Plot = new RectangleF(left, Plot.Y, Math.Max(1, right - left), Plot.Height);
            }

            private bool HasColumns
            {
                get { return m_series.Any(s => s.Type == SeriesChartType.Column && s.Points.Count > 0); }
            }

            private void ScaleX()
            {
                double[] all = m_x.Values.SelectMany(x => x).Distinct().OrderBy(x => x).ToArray();
                for (int i = 1; i < all.Length; i++)
                {
                    m_gap = i == 1 ? all[1] - all[0] : Math.Min(m_gap, all[i] - all[i - 1]);
                }
                m_xMin = all.Length > 0 ? all[0] : 0;
                m_xMax = all.Length > 0 ? all[all.Length - 1] : 1;
                if (HasColumns || m_xMax == m_xMin)
                {
                    m_xMin -= m_gap / 2;
                    m_xMax += m_gap / 2;
                }
                if (!double.IsNaN(Area.AxisX.Minimum))
                {
                    m_xMin = Area.AxisX.Minimum;
                }
                if (!double.IsNaN(Area.AxisX.Maximum))
                {
                    m_xMax = Area.AxisX.Maximum;
                }
                if (m_xMax == m_xMin)
                {
                    m_xMax = m_xMin + 1;
                }
            }

            private void ScaleY()
            {
                Axis axis = Area.AxisY;
                double[] values = m_series.SelectMany(s => s.Points).Where(p => p.YValues.Length > 0 && !double.IsNaN(p.YValues[0]))
                    .Select(p => p.YValues[0]).ToArray();
                double low = values.Length > 0 ? values.Min() : 0;
                double high = values.Length > 0 ? values.Max() : 1;
                if (axis.StartFromZero)
                {
                    low = Math.Min(low, 0);
                    high = Math.Max(high, 0);
                }
                if (high == low)
                {
                    high = low + 1;
                }
                double step = NiceStep(high - low);
                m_yMin = double.IsNaN(axis.Minimum) ? Math.Floor(low / step) * step : axis.Minimum;
                m_yMax = double.IsNaN(axis.Maximum) ? Math.Ceiling(high / step) * step : axis.Maximum;
                if (m_yMax == m_yMin)
                {
                    m_yMax = m_yMin + 1;
                }

                double from = Math.Min(m_yMin, m_yMax);
                double to = Math.Max(m_yMin, m_yMax);
                double interval = axis.LabelStyle.Interval > 0 ? axis.LabelStyle.Interval : axis.Interval > 0 ? axis.Interval : NiceStep(to - from);
                if ((to - from) / interval > 100)
                {
                    interval = NiceStep(to - from);
                }
                for (double v = Math.Ceiling(from / interval - 1e-9) * interval; v <= to + interval * 1e-9; v += interval)
                {
                    m_yTicks.Add(Math.Round(v, 10));
                }
                if (axis.LabelStyle.ShowEndLabels && (m_yTicks.Count == 0 || m_yTicks[0] - from > interval / 3))
                {
                    m_yTicks.Insert(0, from);
                }
                if (axis.LabelStyle.ShowEndLabels && m_yTicks.Count > 0 && to - m_yTicks[m_yTicks.Count - 1] > interval / 3)
                {
                    m_yTicks.Add(to);
                }
            }

            private static double NiceStep(double range)
            {
                if (range <= 0 || double.IsNaN(range) || double.IsInfinity(range))
                {
                    return 1;
                }
                double raw = range / 5;
                double magnitude = Math.Pow(10, Math.Floor(Math.Log10(raw)));
                double n = raw / magnitude;
                return (n <= 1 ? 1 : n <= 2 ? 2 : n <= 5 ? 5 : 10) * magnitude;
            }

            /// <summary>Labels every n-th point of the fullest series: n is the labels' or the axis' interval, else what fits.</summary>
            private void PlaceLabelsX(Graphics g)
            {
                Series series = m_series.OrderByDescending(s => s.Points.Count).FirstOrDefault();
                if (series == null || series.Points.Count == 0)
                {
                    return;
                }
                Axis axis = Area.AxisX;
                double interval = axis.LabelStyle.Interval > 0 ? axis.LabelStyle.Interval : axis.Interval;
                int step = (int)Math.Round(interval);
                if (step < 1)
                {
                    float extent = axis.LabelStyle.FontAngle != 0 ? m_fontX.GetHeight(g)
                        : Enumerable.Range(0, series.Points.Count).Max(i => g.MeasureString(LabelX(series, i), m_fontX).Width);
                    step = Math.Max(1, (int)Math.Ceiling(series.Points.Count * (extent + 4 * m_scale) / (m_outer.Width * 0.85)));
                }
                for (int i = 0; i < series.Points.Count; i += step)
                {
                    m_xLabels.Add(new KeyValuePair<Series, int>(series, i));
                }
            }

            private float LabelBandX(Graphics g)
            {
                if (!Area.AxisX.LabelStyle.Enabled || m_xLabels.Count == 0)
                {
                    return 0;
                }
                double angle = Area.AxisX.LabelStyle.FontAngle * Math.PI / 180;
                float band = m_xLabels.Max(label =>
                {
                    SizeF size = g.MeasureString(LabelX(label.Key, label.Value), m_fontX);
                    return (float)(Math.Abs(size.Width * Math.Sin(angle)) + Math.Abs(size.Height * Math.Cos(angle)));
                });
                return Math.Min(band, m_outer.Height * 0.4f);
            }

            private string LabelX(Series series, int index)
            {
                DataPoint point = series.Points[index];
                if (!string.IsNullOrEmpty(point.AxisLabel))
                {
                    return point.AxisLabel;
                }
                double x = m_x[series][index];
                string format = Area.AxisX.LabelStyle.Format;
                if (series.XIsDate || series.XValueType == ChartValueTypes.DateTime)
                {
                    return DateTime.FromOADate(x).ToString(string.IsNullOrEmpty(format) ? "g" : format);
                }
                return x.ToString(string.IsNullOrEmpty(format) ? "G" : format);
            }

            private string LabelY(double y)
            {
                string format = Area.AxisY.LabelStyle.Format;
                return y.ToString(string.IsNullOrEmpty(format) ? "G" : format);
            }

            private float PixelX(double x)
            {
                double px = Plot.Left + (x - m_xMin) / (m_xMax - m_xMin) * Plot.Width;
                return (float)Math.Max(Plot.Left - 10 * Plot.Width, Math.Min(Plot.Right + 10 * Plot.Width, px));
            }

            private float PixelY(double y)
            {
                double py = Plot.Bottom - (y - m_yMin) / (m_yMax - m_yMin) * Plot.Height;
                return (float)Math.Max(Plot.Top - 10 * Plot.Height, Math.Min(Plot.Bottom + 10 * Plot.Height, py));
            }

            public void Draw(Graphics g, List<KeyValuePair<RectangleF, HitTestResult>> regions)
            {
                Axis axisX = Area.AxisX;
                Axis axisY = Area.AxisY;
                float s = m_scale;
                FillBackground(g, Plot, Area.BackColor, Color.Empty, GradientType.None);
                if (axisY.MajorGrid.Enabled)
                {
                    using (Pen pen = MakePen(axisY.MajorGrid.LineColor, s, axisY.MajorGrid.LineStyle))
                    {
                        foreach (double y in m_yTicks)
                        {
                            g.DrawLine(pen, Plot.Left, PixelY(y), Plot.Right, PixelY(y));
                        }
                    }
                }
                if (axisX.MajorGrid.Enabled)
                {
                    using (Pen pen = MakePen(axisX.MajorGrid.LineColor, s, axisX.MajorGrid.LineStyle))
                    {
                        foreach (KeyValuePair<Series, int> label in m_xLabels)
                        {
                            float x = PixelX(m_x[label.Key][label.Value]);
                            g.DrawLine(pen, x, Plot.Top, x, Plot.Bottom);
                        }
                    }
                }

                GraphicsState state = g.Save();
                g.SetClip(RectangleF.Inflate(Plot, 1, 1), CombineMode.Intersect);
                List<Series> columns = m_series.Where(c => c.Type == SeriesChartType.Column && c.Points.Count > 0).ToList();
                foreach (Series series in m_series)
                {
                    if (series.Type == SeriesChartType.Line)
                    {
                        DrawLine(g, series, regions);
                    }
                    else
                    {
                        DrawColumns(g, series, columns.IndexOf(series), columns.Count, regions);
                    }
                }
                g.Restore(state);

                using (Brush inkX = new SolidBrush(axisX.LabelStyle.FontColor.IsEmpty ? m_chart.ForeColor : axisX.LabelStyle.FontColor))
                using (Brush inkY = new SolidBrush(axisY.LabelStyle.FontColor.IsEmpty ? m_chart.ForeColor : axisY.LabelStyle.FontColor))
                using (Brush titleInk = new SolidBrush(m_chart.ForeColor))
                {
                    float tick = 4 * s;
                    if (axisY.Enabled == AxisEnabled.True)
                    {
                        using (Pen line = MakePen(axisY.LineColor, s, ChartDashStyle.Solid))
                        {
                            g.DrawLine(line, Plot.Left, Plot.Top, Plot.Left, Plot.Bottom);
                            StringFormat right = new StringFormat { Alignment = StringAlignment.Far, LineAlignment = StringAlignment.Center };
                            foreach (double y in m_yTicks)
                            {
                                float py = PixelY(y);
                                if (axisY.MajorTickMark.Enabled)
                                {
                                    g.DrawLine(line, Plot.Left - tick, py, Plot.Left, py);
                                }
                                if (axisY.LabelStyle.Enabled)
                                {
                                    g.DrawString(LabelY(y), m_fontY, inkY, Plot.Left - tick - 2 * s, py, right);
                                }
                            }
                        }
                        if (!string.IsNullOrEmpty(axisY.Title))
                        {
                            DrawTurned(g, axisY.Title, m_titleFontY, titleInk, m_outer.Left + 2 * s, Plot.Top + Plot.Height / 2, 90, Centred, true);
                        }
                    }
                    if (axisX.Enabled == AxisEnabled.True)
                    {
                        float band = LabelBandX(g);
                        using (Pen line = MakePen(axisX.LineColor, s, ChartDashStyle.Solid))
                        {
                            g.DrawLine(line, Plot.Left, Plot.Bottom, Plot.Right, Plot.Bottom);
                            foreach (KeyValuePair<Series, int> label in m_xLabels)
                            {
                                float px = PixelX(m_x[label.Key][label.Value]);
                                if (axisX.MajorTickMark.Enabled)
                                {
                                    g.DrawLine(line, px, Plot.Bottom, px, Plot.Bottom + tick);
                                }
                                if (axisX.LabelStyle.Enabled)
                                {
                                    string text = LabelX(label.Key, label.Value);
                                    DrawTurned(g, text, m_fontX, inkX, px, Plot.Bottom + tick + 2 * s, axisX.LabelStyle.FontAngle, null, false);
                                    float width = m_fontX.GetHeight(g);
                                    regions?.Add(new KeyValuePair<RectangleF, HitTestResult>(new RectangleF(px - width / 2, Plot.Bottom, width, tick + band),
                                        new HitTestResult(ChartElementType.TickMarks, label.Key, label.Value)));
                                }
                            }
                        }
                        if (!string.IsNullOrEmpty(axisX.Title))
                        {
                            float height = g.MeasureString(axisX.Title, m_titleFontX).Height;
                            g.DrawString(axisX.Title, m_titleFontX, titleInk, new RectangleF(Plot.Left, Plot.Bottom + tick + 2 * s + band, Plot.Width, height), Centred);
                        }
                    }
                }
                if (!Area.BorderColor.IsEmpty && Area.BorderColor.A > 0)
                {
                    using (Pen pen = new Pen(Area.BorderColor, s))
                    {
                        g.DrawRectangle(pen, Plot.X, Plot.Y, Plot.Width, Plot.Height);
                    }
                }
            }

            /// <summary>
            /// Writes text turned by angle degrees (counter-clockwise). An axis title is centred on
            /// (x, y) after turning; an X label hangs below (x, y), its end at the axis.
            /// </summary>
            private static void DrawTurned(Graphics g, string text, Font font, Brush ink, float x, float y, int angle, StringFormat format, bool title)
            {
                SizeF size = g.MeasureString(text, font);
                GraphicsState state = g.Save();
                if (title)
                {
                    g.TranslateTransform(x + size.Height / 2, y);
                    g.RotateTransform(-angle);
                    g.DrawString(text, font, ink, 0, 0, format);
                }
                else if (angle == 0)
                {
                    g.DrawString(text, font, ink, x - size.Width / 2, y);
                }
                else
                {
                    g.TranslateTransform(x, y);
                    g.RotateTransform(-angle);
                    g.DrawString(text, font, ink, -size.Width, -size.Height / 2);
                }
                g.Restore(state);
            }

            private void DrawColumns(Graphics g, Series series, int slot, int slots, List<KeyValuePair<RectangleF, HitTestResult>> regions)
            {
                float s = m_scale;
                float width = (float)(m_gap / (m_xMax - m_xMin) * Plot.Width * 0.8 / Math.Max(1, slots));
                double baseline = Math.Max(Math.Min(m_yMin, m_yMax), Math.Min(0, Math.Max(m_yMin, m_yMax)));
                double[] xs = m_x[series];
                Color seriesColor = m_chart.SeriesColor(series);
                for (int i = 0; i < series.Points.Count; i++)
                {
                    DataPoint point = series.Points[i];
                    double y = point.YValues.Length > 0 ? point.YValues[0] : double.NaN;
                    if (double.IsNaN(y))
                    {
                        continue;
                    }
                    float centre = PixelX(xs[i]) + (slot - (slots - 1) / 2f) * width;
                    float top = Math.Min(PixelY(y), PixelY(baseline));
                    float height = Math.Max(Math.Abs(PixelY(y) - PixelY(baseline)), 0.5f * s);
                    RectangleF bar = new RectangleF(centre - width / 2, top, width, height);
                    GradientType gradient = point.BackGradientType != GradientType.None ? point.BackGradientType : series.BackGradientType;
                    Color endColor = point.BackGradientEndColor.IsEmpty ? series.BackGradientEndColor : point.BackGradientEndColor;
                    FillBackground(g, bar, point.Color.IsEmpty ? seriesColor : point.Color, endColor, gradient);
                    Color border = point.BorderColor.IsEmpty ? series.BorderColor : point.BorderColor;
                    if (!border.IsEmpty && series.BorderStyle != ChartDashStyle.NotSet && series.BorderWidth > 0)
                    {
                        using (Pen pen = MakePen(border, series.BorderWidth * s, series.BorderStyle))
                        {
                            g.DrawRectangle(pen, bar.X, bar.Y, bar.Width, bar.Height);
                        }
                    }
                    ValueLabel(g, series, y, centre, top);
                    regions?.Add(new KeyValuePair<RectangleF, HitTestResult>(RectangleF.Inflate(bar, 0, Math.Max(0, 3 * s - height) / 2),
                        new HitTestResult(ChartElementType.DataPoint, series, i)));
                }
            }

            private void DrawLine(Graphics g, Series series, List<KeyValuePair<RectangleF, HitTestResult>> regions)
            {
                float s = m_scale;
                double[] xs = m_x[series];
                Color color = m_chart.SeriesColor(series);
                List<PointF> run = new List<PointF>();
                using (Pen pen = MakePen(color, series.BorderWidth * s, series.BorderStyle))
                {
                    for (int i = 0; i <= series.Points.Count; i++)
                    {
                        double y = i < series.Points.Count && series.Points[i].YValues.Length > 0 ? series.Points[i].YValues[0] : double.NaN;
                        if (!double.IsNaN(y))
                        {
                            run.Add(new PointF(PixelX(xs[i]), PixelY(y)));
                            continue;
                        }
                        if (run.Count > 1)
                        {
                            g.DrawLines(pen, run.ToArray());
                        }
                        run.Clear();
                    }
                }
                float size = series.MarkerSize * s;
                for (int i = 0; i < series.Points.Count; i++)
                {
                    DataPoint point = series.Points[i];
                    double y = point.YValues.Length > 0 ? point.YValues[0] : double.NaN;
                    if (double.IsNaN(y))
                    {
                        continue;
                    }
                    PointF at = new PointF(PixelX(xs[i]), PixelY(y));
                    RectangleF marker = new RectangleF(at.X - size / 2, at.Y - size / 2, size, size);
                    if (series.MarkerStyle == MarkerStyle.Circle)
                    {
                        Color fill = !point.Color.IsEmpty ? point.Color : !series.MarkerColor.IsEmpty ? series.MarkerColor : color;
                        using (Brush brush = new SolidBrush(fill))
                        {
                            g.FillEllipse(brush, marker);
                        }
                        if (!series.MarkerBorderColor.IsEmpty && series.MarkerBorderWidth > 0)
                        {
                            using (Pen pen = new Pen(series.MarkerBorderColor, series.MarkerBorderWidth * s))
                            {
                                g.DrawEllipse(pen, marker);
                            }
                        }
                    }
                    else if (!point.Color.IsEmpty)
                    {
                        using (Brush brush = new SolidBrush(point.Color))
                        {
                            g.FillEllipse(brush, at.X - 2 * s, at.Y - 2 * s, 4 * s, 4 * s);
                        }
                    }
                    ValueLabel(g, series, y, at.X, at.Y - size / 2);
                    float hit = Math.Max(size, 8 * s);
                    regions?.Add(new KeyValuePair<RectangleF, HitTestResult>(new RectangleF(at.X - hit / 2, at.Y - hit / 2, hit, hit),
                        new HitTestResult(ChartElementType.DataPoint, series, i)));
                }
            }

            private void ValueLabel(Graphics g, Series series, double y, float x, float top)
            {
                if (!series.ShowLabelAsValue)
                {
                    return;
                }
                string text = LabelY(y);
                SizeF size = g.MeasureString(text, m_fontX);
                using (Brush ink = new SolidBrush(m_chart.ForeColor))
                {
                    g.DrawString(text, m_fontX, ink, x - size.Width / 2, top - size.Height);
                }
            }
        }
    }
}
