/*
 * Fills a cell readings chart view for one string and alarm type. UpdateView keeps the selection,
 * hands the data points to the chart view and drops the last point for intercell resistance. It
 * then sets the title and axis titles by alarm type, appends units from CFloatAlarmSettings and
 * adds a baseline suffix, then asks the view to redraw. The baseline view is read only for its
 * "date not available" flag, so the chart shows nothing new until a caller runs UpdateView.
 */
using System;
using System.Collections.Generic;
using BLayer.VOW.Entities;
using System.Diagnostics;
using System.Windows.Forms;
using Gigasoft.ProEssentials.Enums;
using BLayer;
using DataLayer;
using Gigasoft.ProEssentials;

namespace NewMiniBatteryExplorer.Controls.Views
{
    /// <summary>
    /// Mediator class handling screen updates for the individual alarm
    /// settings readings chart of the selected string and alarm type
    /// </summary>
    public class CIndividualAlarmSettings_ReadingsChartMod
    {
        //concrete view types owned by this mediator
        private IFloatAlarms_CellReadingsChart m_view;
        /// <summary>
        /// Set on every UpdateView call and used to pick titles in the switch below.
        /// </summary>
        private Enum_AlarmType m_selectedAlarmType;
        private StringBO m_selectedString;
        /// <summary>
        /// Read only for BaselineDateNotAvailableFlag, which tells a real baseline date apart from
        /// the current/latest readings.
        /// </summary>
        private IFloatAlarms_IndividualSelectBaseline m_viewBaseline;        

        /// <summary>
        /// Class constructor
        /// </summary>
        public CIndividualAlarmSettings_ReadingsChartMod(IFloatAlarms_CellReadingsChart view, IFloatAlarms_IndividualSelectBaseline viewBaseline)
        {
            m_view = view;
            m_viewBaseline = viewBaseline;
        }

        /// <summary>
        /// Gets the float alarms cell readings chart display
        /// </summary>
        public IFloatAlarms_CellReadingsChart View { get { return m_view; } }

        /// <summary>
        /// Writes each point as "!!cellNumber:value" between two separator lines to the debug
        /// output, so the values can be checked against what the chart plots.
        /// </summary>
        private void DumpDataPointToDebug(List<CCellDataPoint> cellDataList)
        {
            //*** defect #47 debug ***
            System.Diagnostics.Debug.WriteLine("!!---------------------------");
            foreach (CCellDataPoint dp in cellDataList)
            {
                System.Diagnostics.Debug.WriteLine("!!" + dp.CellNumber + ":" + dp.Value);
            }
            System.Diagnostics.Debug.WriteLine("!!---------------------------");
            //*** end ... defect #47 debug ***
        }

        /// <summary>
        /// Refreshes displays readings display for selected string, alarm type, and baseline date.
        /// </summary>
        public void UpdateView(StringBO selectedString,Enum_AlarmType selectedAlarmType,DateTime selectedBaselineDate,List<CCellDataPoint> dataPoints)
        {

            m_selectedString = selectedString;
            m_selectedAlarmType = selectedAlarmType;
            // The intercell trim and the empty-data check below both read back through
            // m_view.DataPoints, so they act on the list the view holds after this assignment.
            m_view.DataPoints = dataPoints;

            //hack:  remove last intercell value from display - it's invalid - should be removed in baseline masks
            if (selectedAlarmType == Enum_AlarmType.HighIntercellResistance)
                if (m_view.DataPoints.Count > 0)
                    m_view.DataPoints.RemoveAt(m_view.DataPoints.Count - 1);  //last intercell value is invalid

            //set title to reflect chart's alarm type
            string yAxisTitle = "<Unknown Reading Type>";
            // Every branch assigns Title afresh, so the baseline suffix appended later never piles
            // up across calls. Cell alarm types label the X axis "Cell #", while ambient types use
            // "String Temperature #".
            switch (m_selectedAlarmType)
            {
                case Enum_AlarmType.LowCellVoltage:
                    m_view.Title = "Low Cell Voltage";
                    yAxisTitle = "Cell Voltage";
                    m_view.ChartXAxisTitle = "Cell #";
                    break;

                case Enum_AlarmType.HighCellVoltage:
                    m_view.Title = "High Cell Voltage";
                    yAxisTitle = "Cell Voltage";
                    m_view.ChartXAxisTitle = "Cell #";
                    break;

                case Enum_AlarmType.LowCellTemp:
                    m_view.Title = "Low Cell Temperature";
                    yAxisTitle = "Cell Temperature";
                    m_view.ChartXAxisTitle = "Cell #";
                    break;

                case Enum_AlarmType.HighCellTemp:
                    m_view.Title = "High Cell Temperature";
                    yAxisTitle = "Cell Temperature";
                    m_view.ChartXAxisTitle = "Cell #";
                    break;

                case Enum_AlarmType.LowCellResistance:
                    m_view.Title = "Low Cell Resistance";
                    yAxisTitle = "Cell Resistance";
                    m_view.ChartXAxisTitle = "Cell #";
                    break;

                case Enum_AlarmType.HighCellResistance:
                    m_view.Title = "High Cell Resistance";
                    yAxisTitle = "Cell Resistance";
                    m_view.ChartXAxisTitle = "Cell #";
                    break;

                case Enum_AlarmType.HighIntercellResistance:
                    m_view.Title = "High Intercell Resistance";
                    yAxisTitle = "Intercell Resistance";
                    m_view.ChartXAxisTitle = "Cell #";
                    break;

                case Enum_AlarmType.HighIntertierResistance:
                    m_view.Title = "High Intertier Resistance";
                    yAxisTitle = "Intertier Resistance";
                    m_view.ChartXAxisTitle = "Cell #";
                    break;

                case Enum_AlarmType.LowAmbientTemperature:
                    m_view.Title = "Low Ambient Temperature";
                    yAxisTitle = "Ambient Temperature";
                    m_view.ChartXAxisTitle = "String Temperature #";
                    break;

                case Enum_AlarmType.HighAmbientTemperature:
                    m_view.Title = "High Ambient Temperature";
                    yAxisTitle = "Ambient Temperature";
                    m_view.ChartXAxisTitle = "String Temperature #";
                    break;

                // Only this branch sets ChartTitle. The X axis title keeps its previous value, and
                // the Y axis becomes "<Unknown Reading Type>" plus units.
                default:
                    m_view.Title = "<Error: unknown alarm type>";
                    m_view.ChartTitle = "<Error: unknown alarm type>";
                    break;
            }

            string units = string.Empty;
            units = CFloatAlarmSettings.GetThresholdUnitsText(selectedAlarmType);

            // The units text is joined with one space; for example, HighCellTemp with units text U
            // gives "Cell Temperature U".
            yAxisTitle += " " + units;
            m_view.ChartYAxisTitle = yAxisTitle;

            string baselineType = string.Empty;
            // The count is taken after the intercell trim, so a HighIntercellResistance list with
            // a single point also ends up here as "no baseline data found", whatever date was
            // chosen.
            if (m_view.DataPoints.Count < 1)
            {
                baselineType = " (no baseline data found)";
            }
            else
            {
                // A real baseline date shows as the short date plus long time in the current
                // culture, e.g. " (date time)". The flag value means the readings are
                // current/latest.
                if (selectedBaselineDate != m_viewBaseline.BaselineDateNotAvailableFlag)
                {
                    baselineType = string.Format(" ({0} {1})", selectedBaselineDate.ToShortDateString(), selectedBaselineDate.ToLongTimeString());
                }
                else
                {
                    baselineType = " (current/latest)";
                }
            }
            // The suffix is appended to the title the switch set, giving e.g. "Low Cell Voltage
            // (current/latest)".
            m_view.Title += baselineType;

            // Runs last, so the view redraws with the final data, titles and axis labels.
            m_view.UpdateView();

        }//end..function UpdateView
    }
}
