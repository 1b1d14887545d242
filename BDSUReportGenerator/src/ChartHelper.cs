/*
 * Copies display settings from a template chart area, series or axis onto a newly created one, so
 * that added areas look like the first. CellReadingsChartMaker calls it each time it adds a chart
 * area and series, passing index 0 as the template. Only formatting is copied. Names, positions,
 * chart-area links and data points stay as the caller set them. The area copy works through the X
 * and Y axes, and the series copy covers colour, border and custom attributes.
 */
using System.Drawing;
using Dundas.Charting.WinControl;

namespace BDSUReportGenerator
{
    public static class ChartHelper
    {
        /// <summary>
        /// Area-level settings such as position and alignment are not copied, because the caller
        /// sets them for each new area. Only the X and Y axis formatting is carried over.
        /// </summary>
        public static void CopyChartAreaTemplate(ChartArea source, ChartArea destination)
        {
            CopyAxisTemplate(source.AxisX, destination.AxisX);
            CopyAxisTemplate(source.AxisY, destination.AxisY);
        }

        /// <summary>
        /// The series name, its ChartArea link and its points are left untouched, so a new series
        /// keeps its own target area and starts empty.
        /// </summary>
        public static void CopySeriesTemplate(Series source, Series destination)
        {
            destination.Color = source.Color;
            destination.BorderColor = source.BorderColor;
            destination.BorderStyle = source.BorderStyle;
            destination.BorderWidth = source.BorderWidth;
            destination.CustomAttributes = source.CustomAttributes;
        }

        /// <summary>
        /// Copies title, grid visibility, tick interval, label style and label auto-fit settings,
        /// so new areas show matching axes and labels.
        /// </summary>
        public static void CopyAxisTemplate(Axis source, Axis destination)
        {
            destination.Title = source.Title;
            destination.TitleFont = source.TitleFont;
            destination.MajorGrid.Enabled = source.MajorGrid.Enabled;
            destination.MinorGrid.Enabled = source.MinorGrid.Enabled;
            destination.Interval = source.Interval;
            destination.IntervalType = source.IntervalType;

            destination.LabelStyle.Enabled = source.LabelStyle.Enabled;
            destination.LabelStyle.Font = source.LabelStyle.Font;
            destination.LabelStyle.FontAngle = source.LabelStyle.FontAngle;
            destination.LabelStyle.FontColor = source.LabelStyle.FontColor;
            destination.LabelStyle.Format = source.LabelStyle.Format;
            destination.LabelStyle.Interval = source.LabelStyle.Interval;
            destination.LabelStyle.IntervalOffset = source.LabelStyle.IntervalOffset;
            destination.LabelStyle.IntervalOffsetType = source.LabelStyle.IntervalOffsetType;
            destination.LabelStyle.IntervalType = source.LabelStyle.IntervalType;
            destination.LabelStyle.OffsetLabels = source.LabelStyle.OffsetLabels;
            destination.LabelStyle.ShowEndLabels = source.LabelStyle.ShowEndLabels;
            destination.LabelStyle.TruncatedLabels = source.LabelStyle.TruncatedLabels;



            destination.LabelsAutoFit = source.LabelsAutoFit;
            destination.LabelsAutoFitMaxFontSize = source.LabelsAutoFitMaxFontSize;
            destination.LabelsAutoFitMinFontSize = source.LabelsAutoFitMinFontSize;
            destination.LabelsAutoFitStyle = source.LabelsAutoFitStyle;
        }
    }
}
