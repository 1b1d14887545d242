// Stand-in for the Dundas chart object model (namespace Dundas.Charting.WinControl; a commercial renderer that can't be had):
// the chart areas, axes, series, points and the settings that BDSUReportGenerator's chart makers and NewMiniBatteryExplorer's
// Alarms_Panel and CustomizeChartsTheme set, written from those callers with only the members they
// use. Chart.cs draws them. Settings that the simple drawing does not show (3D, scroll bars, zoom,
// cursors, legends, custom attributes) are only held.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;

namespace Dundas.Charting.WinControl
{
    /// <summary>A list that tells its chart when it changes, so that the chart repaints.</summary>
    public class ChartElementCollection<T> : Collection<T>
    {
        internal Action Changed;

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            Attach(item);
            Changed?.Invoke();
        }

        protected override void SetItem(int index, T item)
        {
            base.SetItem(index, item);
            Attach(item);
            Changed?.Invoke();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            Changed?.Invoke();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            Changed?.Invoke();
        }

        private void Attach(T item)
        {
            if (item is Series series)
            {
                series.Points.Changed = Changed;
            }
        }
    }

    public class DataPointCollection : ChartElementCollection<DataPoint>
    {
        private readonly Series m_series;

        internal DataPointCollection(Series series)
        {
            m_series = series;
        }

        public int AddXY(object xValue, params object[] yValues)
        {
            DataPoint point = new DataPoint();
            if (xValue is DateTime)
            {
                m_series.XIsDate = true;
            }
            point.X = Chart.ToDouble(xValue);
            point.YValues = Array.ConvertAll(yValues, Chart.ToDouble);
            Add(point);
            return Count - 1;
        }
    }

    public class ChartArea
    {
        public string Name { get; set; } = string.Empty;
        public Axis AxisX { get; } = new Axis();
        public Axis AxisX2 { get; } = new Axis();
        public Axis AxisY { get; } = new Axis();
        public Axis AxisY2 { get; } = new Axis();
        public ElementPosition Position { get; } = new ElementPosition();
        public ChartArea3DStyle Area3DStyle { get; } = new ChartArea3DStyle();
        public AreaAlignOrientation AlignOrientation { get; set; }
        /// <summary>The area whose plot this one lines up with (left and right edges).</summary>
        public string AlignWithChartArea { get; set; }
        public Color BackColor { get; set; }
        public Color BackGradientEndColor { get; set; }
        public Color BorderColor { get; set; }
        public bool Visible { get; set; } = true;
        public bool EquallySizedAxesFont { get; set; }
        public Cursor CursorX { get; } = new Cursor();
        public Cursor CursorY { get; } = new Cursor();
    }

    /// <summary>An area's place in percent of the chart. Setting any edge turns Auto off.</summary>
    public class ElementPosition
    {
        private float m_x;
        private float m_y;
        private float m_width = 100;
        private float m_height = 100;

        public bool Auto { get; set; } = true;
        public float X { get { return m_x; } set { m_x = value; Auto = false; } }
        public float Y { get { return m_y; } set { m_y = value; Auto = false; } }
        public float Width { get { return m_width; } set { m_width = value; Auto = false; } }
        public float Height { get { return m_height; } set { m_height = value; Auto = false; } }
    }

    public class ChartArea3DStyle
    {
        public bool Enable3D { get; set; }
        public LightStyle Light { get; set; }
        public int WallWidth { get; set; }
    }

    public class Cursor
    {
        public bool UserEnabled { get; set; }
        public bool UserSelection { get; set; }
        public Color LineColor { get; set; }
        public ChartDashStyle LineStyle { get; set; }
        public int LineWidth { get; set; }
        public Color SelectionColor { get; set; }
    }

    /// <summary>The scale of an axis; NaN minimum or maximum means it follows the data.</summary>
    public class AxisScale
    {
        public double Minimum { get; set; } = double.NaN;
        public double Maximum { get; set; } = double.NaN;
        public double Interval { get; set; }
        public DateTimeIntervalType IntervalType { get; set; }
        public IntervalAutoMode IntervalAutoMode { get; set; }
        public AxisScaleView View { get; } = new AxisScaleView();
        public AxisScrollBar ScrollBar { get; } = new AxisScrollBar();
    }

    public class AxisLabels : AxisScale
    {
        public LabelStyle LabelStyle { get; } = new LabelStyle();
    }

    public class Axis : AxisLabels
    {
        public string Title { get; set; } = string.Empty;
        public Font TitleFont { get; set; }
        public Grid MajorGrid { get; } = new Grid(true);
        public Grid MinorGrid { get; } = new Grid(false);
        public TickMark MajorTickMark { get; } = new TickMark(true);
        public TickMark MinorTickMark { get; } = new TickMark(false);
        public bool StartFromZero { get; set; } = true;
        public bool LabelsAutoFit { get; set; } = true;
        public int LabelsAutoFitMaxFontSize { get; set; } = 10;
        public int LabelsAutoFitMinFontSize { get; set; } = 6;
        public LabelsAutoFitStyle LabelsAutoFitStyle { get; set; }
        public AxisEnabled Enabled { get; set; }
        public Color LineColor { get; set; } = Color.Black;
    }

    /// <summary>The chart is never zoomed, so ZoomReset leaves the view as it is.</summary>
    public class AxisScaleView
    {
        public bool Zoomable { get; set; }

        public void ZoomReset()
        {
        }
    }

    public class AxisScrollBar
    {
        public Color BackColor { get; set; }
        public Color ButtonColor { get; set; }
        public ScrollBarButtonStyle Buttons { get; set; }
        public Color LineColor { get; set; }
        public bool PositionInside { get; set; }
        public double Size { get; set; }
    }

    public class LabelStyle
    {
        public bool Enabled { get; set; } = true;
        public Font Font { get; set; }
        public int FontAngle { get; set; }
        public Color FontColor { get; set; }
        public string Format { get; set; } = string.Empty;
        public double Interval { get; set; }
        public double IntervalOffset { get; set; }
        public DateTimeIntervalType IntervalOffsetType { get; set; }
        public DateTimeIntervalType IntervalType { get; set; }
        public bool OffsetLabels { get; set; }
        public bool ShowEndLabels { get; set; } = true;
        public bool TruncatedLabels { get; set; }
    }

    public class Grid
    {
        internal Grid(bool enabled)
        {
            Enabled = enabled;
        }

        public bool Enabled { get; set; }
        public double Interval { get; set; }
        public double IntervalOffset { get; set; }
        public DateTimeIntervalType IntervalOffsetType { get; set; }
        public DateTimeIntervalType IntervalType { get; set; }
        public Color LineColor { get; set; } = Color.Gray;
        public ChartDashStyle LineStyle { get; set; } = ChartDashStyle.Solid;
    }

    public class TickMark : Grid
    {
        internal TickMark(bool enabled) : base(enabled)
        {
        }

        public float Size { get; set; } = 1;
    }

    public class Series
    {
        public Series()
        {
            Points = new DataPointCollection(this);
        }

        public Series(string name) : this()
        {
            Name = name;
        }

        public string Name { get; set; } = string.Empty;
        /// <summary>The area's name; empty means the chart's first area.</summary>
        public string ChartArea { get; set; } = string.Empty;
        public SeriesChartType Type { get; set; }
        public Color Color { get; set; }
        public Color BackGradientEndColor { get; set; }
        public GradientType BackGradientType { get; set; }
        public Color BorderColor { get; set; }
        public ChartDashStyle BorderStyle { get; set; } = ChartDashStyle.Solid;
        /// <summary>The border of a column, or the thickness of a line.</summary>
        public int BorderWidth { get; set; } = 1;
        public string CustomAttributes { get; set; } = string.Empty;
        public Color[] PaletteCustomColors { get; set; } = new Color[0];
        public int ShadowOffset { get; set; }
        public Color ShadowColor { get; set; }
        public MarkerStyle MarkerStyle { get; set; }
        public int MarkerSize { get; set; } = 5;
        public Color MarkerColor { get; set; }
        public Color MarkerBorderColor { get; set; }
        public int MarkerBorderWidth { get; set; } = 1;
        /// <summary>Writes each point's value above it.</summary>
        public bool ShowLabelAsValue { get; set; }
        public ChartValueTypes XValueType { get; set; }
        public ChartValueTypes YValueType { get; set; }
        /// <summary>The DataSource column that DataBind reads the X values from; empty numbers the rows 1, 2, ...</summary>
        public string ValueMemberX { get; set; } = string.Empty;
        /// <summary>The DataSource column (or columns, comma separated) that DataBind reads the Y values from.</summary>
        public string ValueMembersY { get; set; } = string.Empty;
        public DataPointCollection Points { get; private set; }
        internal bool XIsDate { get; set; }
    }

    public class DataPoint
    {
        private readonly Dictionary<string, string> m_attributes = new Dictionary<string, string>();

        public DataPoint()
        {
            YValues = new double[] { 0 };
        }

        public DataPoint(double xValue, double yValue)
        {
            X = xValue;
            YValues = new double[] { yValue };
        }

        internal double X { get; set; }
        public double[] YValues { get; set; }
        public Color Color { get; set; }
        public Color BorderColor { get; set; }
        public Color BackGradientEndColor { get; set; }
        public GradientType BackGradientType { get; set; }
        public string AxisLabel { get; set; } = string.Empty;
        public string ToolTip { get; set; } = string.Empty;

        public void SetAttribute(string name, string value)
        {
            m_attributes[name] = value;
        }

        /// <summary>The value set under this name, or an empty string.</summary>
        public string GetAttribute(string name)
        {
            string value;
            return m_attributes.TryGetValue(name, out value) ? value : string.Empty;
        }
    }

    public class Legend
    {
        public bool Enabled { get; set; } = true;
        public string Name { get; set; } = string.Empty;
        public Color BackColor { get; set; }
        public Color BackGradientEndColor { get; set; }
        public GradientType BackGradientType { get; set; }
        public Color BorderColor { get; set; }
        public LegendStyle LegendStyle { get; set; }
        public int ShadowOffset { get; set; }
    }

    public class BorderSkin
    {
        public BorderSkinStyle SkinStyle { get; set; }
        public Color FrameBackColor { get; set; }
        public Color FrameBackGradientEndColor { get; set; }
        public Color FrameBackImageTranspColor { get; set; }
        public Color FrameBorderColor { get; set; }
        public int FrameBorderWidth { get; set; } = 1;
        public Color PageColor { get; set; }
    }

    public class HitTestResult
    {
        internal HitTestResult(ChartElementType type, Series series, int pointIndex)
        {
            ChartElementType = type;
            Series = series;
            PointIndex = pointIndex;
        }

        public ChartElementType ChartElementType { get; private set; }
        public Series Series { get; private set; }
        public int PointIndex { get; private set; }
    }

    public class PrintingManager
    {
        private readonly Chart m_chart;

        internal PrintingManager(Chart chart)
        {
            m_chart = chart;
        }

        /// <summary>Draws the chart into the rectangle, scaled to the graphics' resolution.</summary>
        public void PrintPaint(Graphics graphics, Rectangle position)
        {
            m_chart.Draw(graphics, position, null);
        }
    }

    public enum AreaAlignOrientation { Vertical }
    public enum AxisEnabled { True, False }
    public enum BorderSkinStyle { None, Emboss }
    public enum ChartColorPalette { None, SemiTransparent }
    public enum ChartDashStyle { NotSet, Dash, Solid }
    public enum ChartElementType { Nothing, DataPoint, TickMarks }
    public enum ChartValueTypes { Auto, DateTime, Int, Single }
    public enum DateTimeIntervalType { Auto, Number }
    public enum GradientType { None, TopBottom, VerticalCenter, Center }
    public enum IntervalAutoMode { VariableCount }
    [Flags] public enum LabelsAutoFitStyle { None = 0 }
    public enum LegendStyle { Column }
    public enum LightStyle { Realistic }
    public enum MarkerStyle { None, Circle }
    [Flags] public enum ScrollBarButtonStyle { SmallScroll = 1, ResetZoom = 2 }
    public enum SeriesChartType { Column, Line }
}
