using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CustomUIControls1;
using NewMiniBatteryExplorer.Controls.Views;

namespace NewMiniBatteryExplorer.Controls.Setup_Config_Area_Controls
{
    /// <summary>
    /// Bar chart of one reading per cell (or per ambient probe) for the individual threshold pages
    /// of the float alarms wizard (IFloatAlarms_CellReadingsChart): a bar per data point, from zero
    /// or the lowest value up to the highest, labelled with the cell number.
    /// </summary>
    public class Setup_FloatAlarms_CellReadingsChart : UserControl, IFloatAlarms_CellReadingsChart
    {
        public event EventHandler DataChangedEvent;
        public event EventHandler LoadEvent;
        public event EventHandler UnloadEvent;

        private string m_title = string.Empty;
        private string m_chartTitle = string.Empty;
        private string m_chartXAxisTitle = string.Empty;
        private string m_chartYAxisTitle = string.Empty;
        private List<CCellDataPoint> m_dataPoints = new List<CCellDataPoint>();
        private bool m_isDirty;

        public Setup_FloatAlarms_CellReadingsChart()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            BackColor = CustomTheme.DataAreaBackColor();
            ForeColor = CustomTheme.GetCurrentFontColor();
        }

        public string Title { get { return m_title; } set { m_title = value ?? string.Empty; } }
        public string ChartTitle { get { return m_chartTitle; } set { m_chartTitle = value ?? string.Empty; } }
        public string ChartXAxisTitle { get { return m_chartXAxisTitle; } set { m_chartXAxisTitle = value ?? string.Empty; } }
        public string ChartYAxisTitle { get { return m_chartYAxisTitle; } set { m_chartYAxisTitle = value ?? string.Empty; } }

        public List<CCellDataPoint> DataPoints
        {
            get { return m_dataPoints; }
            set { m_dataPoints = value ?? new List<CCellDataPoint>(); }
        }

        public Control ViewControl { get { return this; } }

        public bool IsDirty
        {
            get { return m_isDirty; }
            set { m_isDirty = value; }
        }

        public void UpdateView()
        {
            Invalidate();
        }

        public void UpdateData()
        {
        }

        public ViewValidationResult ValidateUserInput()
        {
            return new ViewValidationResult(ViewValidationResult.ResultEnum.enPassed, "", "");
        }

        public void EnableEvents(bool b_enabled)
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            using (Brush text = new SolidBrush(ForeColor))
            using (Pen axis = new Pen(ForeColor))
            {
                StringFormat centred = new StringFormat() { Alignment = StringAlignment.Center };
                g.DrawString(m_title.Length > 0 ? m_title : m_chartTitle, Font, text, new RectangleF(0, 2, Width, Font.Height + 2), centred);
                Rectangle plot = new Rectangle(60, Font.Height + 10, Math.Max(10, Width - 70), Math.Max(10, Height - 3 * Font.Height - 20));
                g.DrawString(m_chartYAxisTitle, Font, text, 2, plot.Top - Font.Height - 2);
                g.DrawString(m_chartXAxisTitle, Font, text, new RectangleF(plot.Left, plot.Bottom + Font.Height + 2, plot.Width, Font.Height + 2), centred);
                g.DrawLine(axis, plot.Left, plot.Top, plot.Left, plot.Bottom);
                g.DrawLine(axis, plot.Left, plot.Bottom, plot.Right, plot.Bottom);
                if (m_dataPoints.Count == 0)
                {
                    return;
                }
                float min = 0, max = 0;
                foreach (CCellDataPoint point in m_dataPoints)
                {
                    min = Math.Min(min, point.Value);
                    max = Math.Max(max, point.Value);
                }
                if (max <= min) max = min + 1;
                g.DrawString(max.ToString("G4"), Font, text, 2, plot.Top);
                g.DrawString(min.ToString("G4"), Font, text, 2, plot.Bottom - Font.Height);
                float slot = (float)plot.Width / m_dataPoints.Count;
                int labelEvery = Math.Max(1, (int)Math.Ceiling(Font.Height * 2 / slot));
                using (Brush bar = new SolidBrush(CustomTheme.GetColor(CustomTheme.SeriesColors.DodgerBlue)))
                {
                    for (int i = 0; i < m_dataPoints.Count; i++)
                    {
                        float value = m_dataPoints[i].Value;
                        float y0 = plot.Bottom - (0 - min) / (max - min) * plot.Height;
                        float y1 = plot.Bottom - (value - min) / (max - min) * plot.Height;
                        float x = plot.Left + i * slot;
                        g.FillRectangle(bar, x + slot * 0.15f, Math.Min(y0, y1), Math.Max(1, slot * 0.7f), Math.Max(1, Math.Abs(y1 - y0)));
                        if (i % labelEvery == 0)
                        {
                            g.DrawString(m_dataPoints[i].CellNumber.ToString(), Font, text, new RectangleF(x - slot, plot.Bottom + 2, 3 * slot, Font.Height + 2), centred);
                        }
                    }
                }
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (LoadEvent != null) LoadEvent(this, EventArgs.Empty);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            if (UnloadEvent != null) UnloadEvent(this, EventArgs.Empty);
            base.OnHandleDestroyed(e);
        }
    }
}
