// Stand-in for the Gigasoft.ProEssentials polar chart control Pepso, a commercial renderer that
// can't be had. Written from its one caller, NewMiniBatteryExplorer's Controls/SeaUrchin1.cs, with only the members
// that it calls. It draws, with System.Drawing, a polar chart: angle = X in degrees, turned by
// ZeroDegreeOffset and running clockwise when the X axis is inverted; radius = Y between ManualMinY
// and ManualMaxY. On it the graph annotations, as SeaUrchin1 uses them:
//   74 starts a shape, 75 adds a corner, 76 closes it and fills it (a cell bar),
//   77 ends it as a line (a threshold mark);
//   84 starts a text pointer, 85 adds a point, 86 ends it: the texts of the group are written at
//   its end point (the scale labels, the hovered cell's value); 0 is an unused slot.
// The point labels sit around the ring, label k at k * 360 / Points degrees counter-clockwise
// from the offset, so that with the inverted axis SeaUrchin1's backwards-filled labels rise with
// the bars. ConvPixelToGraph inverts the same mapping; GetRectGraph is the square around the ring.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Gigasoft.ProEssentials.Enums;

namespace Gigasoft.ProEssentials
{
    public class Pepso : Control
    {
        public Pepso()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint |
                ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            PeFunction = new Functions(this);
            ResetSettings();
        }

        public Annotations PeAnnotation { get; private set; }
        public Colors PeColor { get; private set; }
        public Configuration PeConfigure { get; private set; }
        public PlotData PeData { get; private set; }
        public Fonts PeFont { get; private set; }
        public Functions PeFunction { get; private set; }
        public GridSettings PeGrid { get; private set; }
        public LegendSettings PeLegend { get; private set; }
        public PlotSettings PePlot { get; private set; }
        public Strings PeString { get; private set; }
        public UserInterface PeUserInterface { get; private set; }

        private void ResetSettings()
        {
            PeAnnotation = new Annotations();
            PeColor = new Colors();
            PeConfigure = new Configuration();
            PeData = new PlotData();
            PeFont = new Fonts();
            PeGrid = new GridSettings();
            PeLegend = new LegendSettings();
            PePlot = new PlotSettings();
            PeString = new Strings();
            PeUserInterface = new UserInterface();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            PeUserInterface.Cursor.LastMouseMove = e.Location;
            base.OnMouseMove(e);
        }

        private Font MakeFont(float scale, FontStyle style)
        {
            float size = (PeFont.FontSize == FontSize.Small ? 7f : 8.5f) * PeFont.SizeGlobalCntl * scale;
            return new Font(Font.FontFamily, Math.Max(size, 4f), style);
        }

        private Rectangle GraphRectangle()
        {
            int top = 0;
            if (!string.IsNullOrEmpty(PeString.MainTitle))
            {
                using (Font title = MakeFont(PeFont.SizeTitleCntl, FontStyle.Bold))
                {
                    top = title.Height + 2;
                }
            }
            int margin;
            using (Font labels = MakeFont(PeFont.SizeGridNumberCntl, FontStyle.Regular))
            {
                margin = labels.Height * 3 / 2 + 2;
            }
            int side = Math.Max(2, Math.Min(ClientSize.Width, ClientSize.Height - top) - 2 * margin);
            return new Rectangle((ClientSize.Width - side) / 2, top + (ClientSize.Height - top - side) / 2, side, side);
        }

        private double ScreenAngle(double x)
        {
            return PeGrid.Option.InvertedXAxis ? PeGrid.Configure.ZeroDegreeOffset - x : PeGrid.Configure.ZeroDegreeOffset + x;
        }

        private double RangeY()
        {
            double range = PeGrid.Configure.ManualMaxY - PeGrid.Configure.ManualMinY;
            return range == 0 ? 1 : range;
        }

        /// <summary>The pixel at graph point (x degrees, y); values below the scale sit at the centre.</summary>
        private PointF GraphToPixel(Rectangle graph, double x, double y)
        {
            double radius = Math.Max(0, (y - PeGrid.Configure.ManualMinY) / RangeY()) * graph.Width / 2;
            return PolarPoint(graph, ScreenAngle(x), radius);
        }

        private static PointF PolarPoint(Rectangle graph, double degrees, double radius)
        {
            double a = degrees * Math.PI / 180;
            return new PointF((float)(graph.X + graph.Width / 2f + radius * Math.Cos(a)),
                (float)(graph.Y + graph.Height / 2f - radius * Math.Sin(a)));
        }

        internal void PixelToGraph(int px, int py, out double x, out double y)
        {
            Rectangle graph = GraphRectangle();
            double dx = px - (graph.X + graph.Width / 2.0);
            double dy = (graph.Y + graph.Height / 2.0) - py;
            double degrees = Math.Atan2(dy, dx) * 180 / Math.PI;
            x = PeGrid.Option.InvertedXAxis ? PeGrid.Configure.ZeroDegreeOffset - degrees : degrees - PeGrid.Configure.ZeroDegreeOffset;
            x = ((x % 360) + 360) % 360;
            y = PeGrid.Configure.ManualMinY + Math.Sqrt(dx * dx + dy * dy) / (graph.Width / 2.0) * RangeY();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            Rectangle graph = GraphRectangle();
            using (Font title = MakeFont(PeFont.SizeTitleCntl, FontStyle.Bold))
            using (Font labels = MakeFont(PeFont.SizeGridNumberCntl, FontStyle.Regular))
            using (Font notes = MakeFont(PeFont.GraphAnnotationTextSize / 150f, FontStyle.Regular))
            using (Brush text = new SolidBrush(PeColor.Text))
            using (Brush background = new SolidBrush(PeColor.GraphBackground))
            using (Pen foreground = new Pen(PeColor.GraphForeground))
            {
                StringFormat centred = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
                if (!string.IsNullOrEmpty(PeString.MainTitle))
                {
                    g.DrawString(PeString.MainTitle, title, text, new RectangleF(0, 0, ClientSize.Width, title.Height + 2), centred);
                }
                g.FillEllipse(background, graph);
                g.DrawEllipse(foreground, graph);
                float spoke = PeGrid.Configure.ManualXAxisLine;
                for (double a = 0; spoke > 0 && a < 360 - 1e-3; a += spoke)
                {
                    g.DrawLine(foreground, PolarPoint(graph, 0, 0), PolarPoint(graph, PeGrid.Configure.ZeroDegreeOffset + a, graph.Width / 2.0));
                }
                for (int k = 0; k < PeData.Points; k++)
                {
                    PointF at = PolarPoint(graph, PeGrid.Configure.ZeroDegreeOffset + k * 360.0 / PeData.Points, graph.Width / 2.0 + labels.Height * 0.8);
                    g.DrawString(PeString.PointLabels[k] ?? string.Empty, labels, text, at, centred);
                }
                for (int s = 0; s < PeData.Subsets; s++)
                {
                    for (int p = 0; p < PeData.Points; p++)
                    {
                        double y = PeData.Y[s, p];
                        if (y >= PeGrid.Configure.ManualMinY && y <= PeGrid.Configure.ManualMaxY)
                        {
                            PointF at = GraphToPixel(graph, PeData.X[s, p], y);
                            g.FillEllipse(text, at.X - 2, at.Y - 2, 4, 4);
                        }
                    }
                }
                if (PeAnnotation.Show && PeAnnotation.Graph.Show)
                {
                    DrawAnnotations(g, graph, notes);
                }
            }
        }

        private void DrawAnnotations(Graphics g, Rectangle graph, Font font)
        {
            GraphAnnotations notes = PeAnnotation.Graph;
            List<PointF> shape = new List<PointF>();
            string label = string.Empty;
            for (int i = 0; i < notes.Type.Count; i++)
            {
                int type = notes.Type[i];
                if (type < 74 || (type > 77 && type < 84) || type > 86)
                {
                    continue;
                }
                if (type == 74 || type == 84)
                {
                    shape.Clear();
                    label = string.Empty;
                }
                shape.Add(GraphToPixel(graph, notes.X[i], notes.Y[i]));
                label += notes.Text[i] ?? string.Empty;
                System.Drawing.Color color = notes.Color[i];
                if (type == 76 && shape.Count > 2)
                {
                    using (Brush fill = new SolidBrush(color))
                    {
                        g.FillPolygon(fill, shape.ToArray());
                    }
                }
                else if (type == 77 && shape.Count > 1)
                {
                    using (Pen line = new Pen(color, 2))
                    {
                        g.DrawLines(line, shape.ToArray());
                    }
                }
                else if (type == 86 && label.Trim().Length > 0)
                {
                    using (Brush ink = new SolidBrush(color))
                    {
                        g.DrawString(label.TrimEnd('\n'), font, ink, shape[shape.Count - 1]);
                    }
                }
            }
        }

        /// <summary>An indexed list that grows when a slot past its end is set.</summary>
        public class Slots<T>
        {
            private readonly List<T> m_items = new List<T>();

            public int Count { get { return m_items.Count; } }

            public T this[int index]
            {
                get { return index < m_items.Count ? m_items[index] : default(T); }
                set
                {
                    while (m_items.Count <= index)
                    {
                        m_items.Add(default(T));
                    }
                    m_items[index] = value;
                }
            }
        }

        /// <summary>Values indexed by subset and point.</summary>
        public class Table
        {
            private readonly Dictionary<long, double> m_values = new Dictionary<long, double>();

            public double this[int subset, int point]
            {
                get { double v; return m_values.TryGetValue(((long)subset << 32) + point, out v) ? v : 0; }
                set { m_values[((long)subset << 32) + point] = value; }
            }
        }

        public class Annotations
        {
            public bool Show { get; set; }
            public GraphAnnotations Graph { get; } = new GraphAnnotations();
        }

        public class GraphAnnotations
        {
            public bool Show { get; set; }
            public Slots<int> Type { get; } = new Slots<int>();
            public Slots<double> X { get; } = new Slots<double>();
            public Slots<double> Y { get; } = new Slots<double>();
            public Slots<System.Drawing.Color> Color { get; } = new Slots<System.Drawing.Color>();
            public Slots<string> Text { get; } = new Slots<string>();
        }

        public class Colors
        {
            public Color GraphBackground { get; set; } = Color.White;
            public Color GraphForeground { get; set; } = Color.Black;
            public Color Text { get; set; } = Color.Black;
        }

        public class Configuration
        {
            public TABorder BorderTypes { get; set; }
            public bool PrepareImages { get; set; }
        }

        public class PlotData
        {
            public int Points { get; set; }
            public int Subsets { get; set; } = 1;
            public Table X { get; } = new Table();
            public Table Y { get; } = new Table();
        }

        public class Fonts
        {
            public FontSize FontSize { get; set; } = FontSize.Medium;
            public int GraphAnnotationTextSize { get; set; } = 100;
            public float SizeGlobalCntl { get; set; } = 1f;
            public float SizeGridNumberCntl { get; set; } = 1f;
            public float SizeTitleCntl { get; set; } = 1f;
        }

        public class Functions
        {
            private readonly Pepso m_chart;

            internal Functions(Pepso chart)
            {
                m_chart = chart;
            }

            /// <summary>
            /// Turns the pixel (pixelX, pixelY) into the graph's angle (graphX, degrees 0..360) and
            /// radial value (graphY). The first argument and the three flags are not used here.
            /// </summary>
            public void ConvPixelToGraph(ref int unused, ref int pixelX, ref int pixelY, ref double graphX, ref double graphY, bool flag1, bool flag2, bool flag3)
            {
                m_chart.PixelToGraph(pixelX, pixelY, out graphX, out graphY);
            }

            public Rectangle GetRectGraph()
            {
                return m_chart.GraphRectangle();
            }

            public void ReinitializeResetImage()
            {
                m_chart.Invalidate();
            }

            public void Reset()
            {
                m_chart.ResetSettings();
                m_chart.Invalidate();
            }
        }

        public class GridSettings
        {
            public GridConfiguration Configure { get; } = new GridConfiguration();
            public GridOption Option { get; } = new GridOption();
        }

        public class GridConfiguration
        {
            public double ManualMaxY { get; set; } = 1;
            public double ManualMinY { get; set; }
            public ManualScaleControl ManualScaleControlY { get; set; }
            public float ManualXAxisLine { get; set; }
            public float ManualXAxisTick { get; set; }
            public bool ManualXAxisTicknLine { get; set; }
            public double ZeroDegreeOffset { get; set; }
        }

        public class GridOption
        {
            public bool InvertedXAxis { get; set; }
            public ShowAxis ShowYAxis { get; set; }
        }

        public class LegendSettings
        {
            public bool Show { get; set; }
        }

        public class PlotSettings
        {
            public PlotOption Option { get; } = new PlotOption();
            public Slots<int> SubsetForPointColors { get; } = new Slots<int>();
        }

        public class PlotOption
        {
            public AllowDataLabels AllowDataLabels { get; set; }
        }

        public class Strings
        {
            public string MainTitle { get; set; }
            public string SubTitle { get; set; }
            public Slots<string> PointLabels { get; } = new Slots<string>();
        }

        public class UserInterface
        {
            public UserInterfaceAllow Allow { get; } = new UserInterfaceAllow();
            public UserInterfaceCursor Cursor { get; } = new UserInterfaceCursor();
        }

        public class UserInterfaceAllow
        {
            public bool Customization { get; set; }
            public bool Exporting { get; set; }
            public bool Help { get; set; }
            public AllowUserInterface UserInterface { get; set; }
            public AllowZooming Zooming { get; set; }
        }

        public class UserInterfaceCursor
        {
            public int Hand { get; set; }
            public Point LastMouseMove { get; internal set; }
            public bool MouseCursorControl { get; set; }
        }
    }
}

namespace Gigasoft.ProEssentials.Enums
{
    public enum AllowDataLabels { PointLabels }
    public enum AllowUserInterface { All }
    public enum AllowZooming { None }
    public enum FontSize { Small, Medium }
    public enum ManualScaleControl { MinMax }
    public enum ShowAxis { Empty }
    public enum TABorder { DropShadow }
}

namespace Gigasoft.ProEssentials.Style
{
    /// <summary>Declares the namespace that NewMiniBatteryExplorer's CDischargeMod.cs names in a using line.</summary>
    internal static class NamespaceMarker
    {
    }
}
