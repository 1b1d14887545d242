using System;
using System.Drawing;
using System.Windows.Forms;
using Dundas.Charting.WinControl;

using System.Diagnostics;

namespace BDSUReportGenerator
{
    /// <summary>
    /// Splits cell readings across stacked chart areas of at most 80 points each, so long battery
    /// strings stay readable in one image.
    /// </summary>
    public class CellReadingsChartMaker : ChartMakerBase
    {
        private const int m_maxCellsPerChartArea = 80;

        private Chart m_chartControl = null;
        
        public CellReadingsChartMaker(string strChartName) : base(strChartName)
        {
        }

        public override void Initialize(Control chartControl)
        {
            // The control must be a Dundas Chart; any other Control throws InvalidCastException
            // here.
            m_chartControl = (Chart)chartControl;

            // Debugging: log a tag here so that we know for sure that we are referring to the correct chart when retrieving the image later on
            m_chartControl.Tag = "This is m_chartControl.";
        }

        /// <summary>
        /// Keeps the designer-made first series and area as templates for later copies, clearing
        /// only their points.
        /// </summary>
        public override void ResetChart()
        {
            // Remove all series and chart areas except the first ones
            for (int i = m_chartControl.Series.Count - 1; i > 0; i--)
            {
                m_chartControl.Series.RemoveAt(i);
            }

            // Clear data points on the remaining series
            if (m_chartControl.Series.Count > 0)
            {
                m_chartControl.Series[0].Points.Clear();
            }

            for (int i = m_chartControl.ChartAreas.Count - 1; i > 0; i--)
            {
                m_chartControl.ChartAreas.RemoveAt(i);
            }
        }

        /// <summary>
        /// The area count is computed from the points already present, before this point is added.
        /// For example, with 81 points stored, ceil(81 / 80) = 2 areas, so the 82nd point goes to
        /// the second area.
        /// </summary>
        public override void AddChartDataPoint<X, Y>(string seriesName, X x_val, Y y_val)
        {
            // Find total number of cells we need to represent
            int nTotalCells = 0;
            foreach (Series s in m_chartControl.Series)
            {
                nTotalCells += s.Points.Count;
            }
            
            // Generate chart areas/series if required
            int nReqChartAreas;
            if (nTotalCells > m_maxCellsPerChartArea)
            {
                nReqChartAreas = (int)Math.Ceiling((float)nTotalCells / (float)m_maxCellsPerChartArea);
            }
            else
            {
                nReqChartAreas = 1;
            }

            // The new dynamically generated chart areas/series will be appended to the the series at index 0.
            // Thus, use the the charts at index 0's version of ChartArea/Series objects as a template from which 
            // all new dynamically generated chart areas can copy from
            ChartArea ca_Template = m_chartControl.ChartAreas[0];
            // Throws if the chart has no series or area, since index 0 is always used as the
            // template.
            Series s_Template = m_chartControl.Series[0];

            // Start generating additional chart areas
            for (int i = m_chartControl.ChartAreas.Count; i < nReqChartAreas; i++ )
            {
                // ====== NEW CHARTAREA =========
                ChartArea ca = new ChartArea();
                ca.Name = string.Format("ChartArea_{0}", (i + 1));
                ca.Position.Auto = false;
                // Each extra area is 25% of the chart height, stacked down by its index. The first
                // area's own size is not changed, and from the fifth area on the areas extend past
                // the visible chart.
                ca.Position.Height = 25;
                ca.Position.Width = 100;
                ca.Position.X = 0;
                ca.Position.Y = i * 25;
                ca.AlignOrientation = AreaAlignOrientation.Vertical;
                // Aligns with the previous area so the X axes line up vertically.
                ca.AlignWithChartArea = m_chartControl.ChartAreas[i - 1].Name;

				ChartHelper.CopyChartAreaTemplate(ca_Template, ca);

				m_chartControl.ChartAreas.Add(ca);

                // ====== NEW SERIES =========
                Series s = new Series();
                s.Name = string.Format("Series_{0}", (i + 1));
                s.ChartArea = ca.Name;

                ChartHelper.CopySeriesTemplate(s_Template, s);
                
				m_chartControl.Series.Add(s);
			}


            // New cell readings get added to the last series
            Series sLast = m_chartControl.Series[m_chartControl.Series.Count - 1];
            // Points always go to the newest series, so the values must arrive in cell order.
            sLast.Points.AddXY(x_val, y_val);
        }

        /// <summary>
        /// Returns null if rendering fails; the error is only traced, so callers must check for
        /// null.
        /// </summary>
        public override Bitmap GetImage()
        {
            Bitmap bmp = null;
            
            // Get image
            try
            {
                bmp = GetChartImage(m_chartControl, 200, 200);                
            }
            catch (Exception exp)
            {
                Trace.WriteLine("Error generating chart image for report");
                Trace.WriteLine(exp.ToString());
            }

            return bmp;
        }

        /// <summary>
        /// Scales the on-screen size to the requested DPI. For example, a 600 px wide chart on a 96
        /// DPI screen at 200 DPI gives 600 * 200 / 96 = 1250 px.
        /// </summary>
        private Bitmap GetChartImage(Chart chartObj, int dpiX, int dpiY)
        {
            Bitmap chartImg = null;
            int imgWidth = 0;
            int imgHeight = 0;

            // This only logs; the call to CreateGraphics below still throws on a disposed control,
            // and GetImage catches that.
            if (chartObj.IsDisposed)
            {
                Debug.WriteLine("CellReadingChartmaker.GetChartImage: ERROR! chartObj is disposed");
            }

            using (Graphics chartGraphics = chartObj.CreateGraphics())
            {
                imgWidth = (int)((chartObj.Width * dpiX) / chartGraphics.DpiX);
                imgHeight = (int)((chartObj.Height * dpiY) / chartGraphics.DpiY);

                chartImg = new Bitmap(imgWidth, imgHeight,
                    System.Drawing.Imaging.PixelFormat.Format32bppArgb);

                // Adjust resolution
                chartImg.SetResolution(dpiX, dpiY);

                using (Graphics g = System.Drawing.Graphics.FromImage(chartImg))
                {
                    chartObj.Printing.PrintPaint(g, new System.Drawing.Rectangle(0, 0, chartImg.Width, chartImg.Height));
                }
            }

            return chartImg;
        }
    }
}
