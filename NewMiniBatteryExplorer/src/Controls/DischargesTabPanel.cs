/*
 * Holds the discharge playback state and summary readings that a caller pushes in through the
 * IDischargePlaybackView properties, and draws them into one of two DischargesContainer panels,
 * voltage or temperature, chosen by the selected tab. A caller sets the properties and then calls
 * UpdateView. UpdateView turns the event flag off, writes the times, the trackbar and the summary
 * labels, and asks that panel's chart to redraw. Going the other way, toolbar clicks are raised as
 * the On...Selected events. A trackbar move marks the view dirty and raises DataChangedEvent,
 * after which the caller can call UpdateData to read the chosen frame back. ResetView(numCells)
 * sets up both charts for a cell count and is meant to run before data is shown.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using BLayer.VOW;
using BLayer.VOW.Entities;
using CustomUIControls1;
using BLayer.Misc;

using NewMiniBatteryExplorer.Controls.Views;
using NewMiniBatteryExplorer.User_Interface;

namespace NewMiniBatteryExplorer.Controls
{
    public partial class DischargesTabPanel : UserControl, IDischargePlaybackView
    {
        /// <summary>
        /// Playback state set by the caller and only read back out during UpdateView and
        /// UpdateData; the control never advances the frame or time itself.
        /// </summary>
        private int m_playbackSpeed;
        private DateTime m_playbackActualTime;
        private TimeSpan m_playbackElapsedTime;
        /// <summary>
        /// Zero means no playback data is loaded: UpdateView then disables the summary groups and
        /// uses the current frame as the trackbar maximum.
        /// </summary>
        private int m_playbackTotalNumFrames;
        private int m_playbackCurrentFrame;

        /// <summary>
        /// Per-cell summaries for each chart. The constructor and ClearViewControls replace them
        /// with fresh objects, so UpdateView_StringSummary can read their fields without a null
        /// check.
        /// </summary>
        private CCellSummaryData m_cellVoltageSummary;
        private CCellSummaryData m_cellTemperatureSummary;
        /// <summary>
        /// String-level readings and alarm settings. Only the readings are zeroed by
        /// ClearViewControls; the threshold and enable fields keep whatever the caller last set.
        /// </summary>
        private float m_stringSummaryOverallVoltage;
        private float m_stringSummaryOverallVoltageAlarmThresholdLow;
        private bool m_stringSummaryOverallVoltageAlarmEnabled;
        private float m_stringSummaryCurrent;
        private float m_stringSummaryStringCurrentAlarmThresholdHigh;
        private bool m_stringSummaryStringCurrentAlarmEnabled;
        private float m_stringSummaryAmbientTemp1;
        private float m_stringSummaryAmbientTemp1ThresholdHigh;
        private float m_stringSummaryAmbientTemp1ThresholdLow;
        private bool m_stringSummaryAmbientTemp1ThresholdHighEnabled;
        private bool m_stringSummaryAmbientTemp1ThresholdLowEnabled;

        private float m_stringSummaryAmbientTemp2;
        private float m_stringSummaryAmbientTemp2ThresholdHigh;
        private float m_stringSummaryAmbientTemp2ThresholdLow;
        private bool m_stringSummaryAmbientTemp2ThresholdHighEnabled;
        private bool m_stringSummaryAmbientTemp2ThresholdLowEnabled;
        /// <summary>
        /// Set by DoDataChanged when the trackbar moves; cleared by UpdateView and
        /// ClearViewControls.
        /// </summary>
        private bool m_isDirty;
        /// <summary>
        /// Checked by trackBarTimeFrame_ValueChanged. UpdateView turns it off while it moves the
        /// trackbar itself, so those moves do not count as user changes.
        /// </summary>
        private bool m_eventsEnabled;

        #region IView methods


        /// <summary>
        /// Hidden keeps the Windows Forms designer from writing this runtime-only value into
        /// InitializeComponent; the same attribute sits on each view property below.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int playbackSpeed
        {
            get
            {
                return m_playbackSpeed;
            }
            set
            {
                m_playbackSpeed = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateTime playbackActualTime
        {
            get
            {
                return m_playbackActualTime;
            }
            set
            {
                m_playbackActualTime = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TimeSpan playbackElapsedTime
        {
            get
            {
                return m_playbackElapsedTime;
            }
            set
            {
                m_playbackElapsedTime = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int playbackTotalNumFrames
        {
            get
            {
                return m_playbackTotalNumFrames;
            }
            set
            {
                m_playbackTotalNumFrames = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int playbackCurrentFrame
        {
            get
            {
                return m_playbackCurrentFrame;
            }
            set
            {
                m_playbackCurrentFrame = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CCellSummaryData cellVoltageSummary
        {
            get
            {
                return m_cellVoltageSummary;
            }
            set
            {
                m_cellVoltageSummary = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CCellSummaryData cellTemperatureSummary
        {
            get
            {
                return m_cellTemperatureSummary;
            }
            set
            {
                m_cellTemperatureSummary = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public float stringSummaryOverallVoltage
        {
            get
            {
                return m_stringSummaryOverallVoltage;
            }
            set
            {
                m_stringSummaryOverallVoltage = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public float stringSummaryOverallVoltageAlarmThresholdLow
        {
            get
            {
                return m_stringSummaryOverallVoltageAlarmThresholdLow;
            }
            set
            {
                m_stringSummaryOverallVoltageAlarmThresholdLow = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool stringSummaryOverallVoltageAlarmEnabled
        {
            get
            {
                return m_stringSummaryOverallVoltageAlarmEnabled;
            }
            set
            {
                m_stringSummaryOverallVoltageAlarmEnabled = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public float stringSummaryStringCurrent
        {
            get
            {
                return m_stringSummaryCurrent;
            }
            set
            {
                m_stringSummaryCurrent = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public float stringSummaryStringCurrentAlarmThresholdHigh
        {
            get
            {
                return m_stringSummaryStringCurrentAlarmThresholdHigh;
            }
            set
            {
                m_stringSummaryStringCurrentAlarmThresholdHigh = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool stringSummaryStringCurrentAlarmEnabled
        {
            get
            {
                return m_stringSummaryStringCurrentAlarmEnabled;
            }
            set
            {
                m_stringSummaryStringCurrentAlarmEnabled = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public float stringSummaryAmbientTemp1
        {
            get
            {
                return m_stringSummaryAmbientTemp1;
            }
            set
            {
                m_stringSummaryAmbientTemp1 = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public float stringSummaryAmbientTemp1ThresholdHigh
        {
            get
            {
                return m_stringSummaryAmbientTemp1ThresholdHigh;
            }
            set
            {
                m_stringSummaryAmbientTemp1ThresholdHigh = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public float stringSummaryAmbientTemp1ThresholdLow
        {
            get
            {
                return m_stringSummaryAmbientTemp1ThresholdLow;
            }
            set
            {
                m_stringSummaryAmbientTemp1ThresholdLow = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool stringSummaryAmbientTemp1ThresholdHighEnabled
        {
            get
            {
                return m_stringSummaryAmbientTemp1ThresholdHighEnabled;
            }
            set
            {
                m_stringSummaryAmbientTemp1ThresholdHighEnabled = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool stringSummaryAmbientTemp1ThresholdLowEnabled
        {
            get
            {
                return m_stringSummaryAmbientTemp1ThresholdLowEnabled;
            }
            set
            {
                m_stringSummaryAmbientTemp1ThresholdLowEnabled = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public float stringSummaryAmbientTemp2
        {
            get
            {
                return m_stringSummaryAmbientTemp2;
            }
            set
            {
                m_stringSummaryAmbientTemp2 = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public float stringSummaryAmbientTemp2ThresholdHigh
        {
            get
            {
                return m_stringSummaryAmbientTemp2ThresholdHigh;
            }
            set
            {
                m_stringSummaryAmbientTemp2ThresholdHigh = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public float stringSummaryAmbientTemp2ThresholdLow
        {
            get
            {
                return m_stringSummaryAmbientTemp2ThresholdLow;
            }
            set
            {
                m_stringSummaryAmbientTemp2ThresholdLow = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool stringSummaryAmbientTemp2ThresholdHighEnabled
        {
            get
            {
                return m_stringSummaryAmbientTemp2ThresholdHighEnabled;
            }
            set
            {
                m_stringSummaryAmbientTemp2ThresholdHighEnabled = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool stringSummaryAmbientTemp2ThresholdLowEnabled
        {
            get
            {
                return m_stringSummaryAmbientTemp2ThresholdLowEnabled;
            }
            set
            {
                m_stringSummaryAmbientTemp2ThresholdLowEnabled = value;
            }
        }

        /// <summary>
        /// Hands out the chart inside the voltage panel, so callers drive the chart through
        /// IBarChartView without reaching into the container.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IBarChartView cellVoltageView
        {
            get
            {
                return dischargesContainerVoltage.ChartCtrl_Discharge;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IBarChartView cellTemperatureView
        {
            get
            {
                return dischargesContainerTemperature.ChartCtrl_Discharge;
            }
        }

        /// <summary>
        /// Resets the readings and times to defaults and detaches cell data from both charts. A
        /// default DateTime has year 1, which UpdateView shows as "N/A". SelectedCellIdx -1 leaves
        /// no cell selected.
        /// </summary>
        public void ClearViewControls()
        {
            m_playbackSpeed = 0;
            m_playbackActualTime = new DateTime();
            m_playbackElapsedTime = new TimeSpan();
            m_playbackTotalNumFrames = 0;
            m_playbackCurrentFrame = 0;
            m_cellVoltageSummary = new CCellSummaryData();
            m_cellTemperatureSummary = new CCellSummaryData();
            m_stringSummaryOverallVoltage = 0.0f;
            m_stringSummaryCurrent = 0.0f;
            m_stringSummaryAmbientTemp1 = 0.0f;
            m_stringSummaryAmbientTemp2 = 0.0f;

            cellVoltageView.CellData = null;
            cellTemperatureView.CellData = null;
            cellVoltageView.SelectedCellIdx = -1;
            cellTemperatureView.SelectedCellIdx = -1;
            m_isDirty = false;
        }

        /// <summary>
        /// ClearViewControls runs first so no old cell data is left attached when the charts are
        /// set up for the new cell count. Any exception is only traced, so a failed setup leaves
        /// the charts as they were and the caller is not told.
        /// </summary>
        public void ResetView(int numCells)
        {
            try
            {
                // Clear all data
                ClearViewControls();

                // Initialize the charts
                dischargesContainerVoltage.ChartCtrl_Discharge.InitializeChartSettings(Enum_BarChartViewType.VoltageDischarge, numCells);
                dischargesContainerTemperature.ChartCtrl_Discharge.InitializeChartSettings(Enum_BarChartViewType.TemperatureDischarge, numCells);
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.ToString());
            }
        }

        /// <summary>
        /// Maps each playback control value to its toolbar button. A value with no case is ignored
        /// and changes nothing.
        /// </summary>
        public void EnableViewControl(Enum_DischargePlaybackControls ctrl, bool isEnabled)
        {
            switch (ctrl)
            {
                case Enum_DischargePlaybackControls.enPlay:
                    this.toolStripButton_Play.Enabled = isEnabled;
                    break;
                case Enum_DischargePlaybackControls.enStop:
                    toolStripButton_Stop.Enabled = isEnabled;
                    break;
                case Enum_DischargePlaybackControls.enForwardOneFrame:
                    toolStripButton_Step.Enabled = isEnabled;
                    break;
                case Enum_DischargePlaybackControls.enBackOneFrame:
                    toolStripButton_Step2.Enabled = isEnabled;
                    break;
                case Enum_DischargePlaybackControls.enDownloadHistory:
                    toolStripButton_downloadHistory.Enabled = isEnabled;
                    break;
            }
        }

        /// <summary>
        /// Raised from the toolbar click handlers only when a subscriber is attached; each is sent
        /// with this control as sender and empty arguments.
        /// </summary>
        public event EventHandler OnGetSummaryHistory;

        public event EventHandler OnPlaySelected;

        public event EventHandler OnStopSelected;

        public event EventHandler OnPlayStepForwardSelected;

        public event EventHandler OnPlayStepBackSelected;

        /// <summary>
        /// Raised from the control's Load event.
        /// </summary>
        public event EventHandler LoadEvent;

        /// <summary>
        /// Raised from the control's Leave event, that is when focus moves out of this control, not
        /// when it is disposed.
        /// </summary>
        public event EventHandler UnloadEvent;

        /// <summary>
        /// Returns the control itself, so a caller holding only the interface can place it in a
        /// container.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public System.Windows.Forms.Control ViewControl
        {
            get
            {
                return this;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsDirty
        {
            get
            {
                return m_isDirty;
            }
            set
            {
                m_isDirty = value;
            }
        }

        /// <summary>
        /// Raised by DoDataChanged after a trackbar move while events are enabled.
        /// </summary>
        public event EventHandler DataChangedEvent;

        /// <summary>
        /// Refreshes only the panel of the selected tab; index 0 is voltage and 1 is temperature.
        /// The other panel keeps its old values until its tab is chosen, which fires
        /// SelectedIndexChanged and runs this method again.
        /// </summary>
        public void UpdateView()
        {
            System.Diagnostics.Trace.WriteLine("Entering IDischargePlaybackView::UpdateView()...");
            try
            {
                // Events are off while the trackbar Value is written below, so the ValueChanged
                // handler returns early and no DataChangedEvent comes back to the caller from its
                // own refresh.
                EnableEvents(false);
                m_isDirty = false;

                if (0 == tabControl1.SelectedIndex)
                {
                    UpdateView_Voltage();
                }
                else if (1 == tabControl1.SelectedIndex)
                {
                    UpdateView_Temperature();
                }
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(e.ToString());
            }
            finally
            {
                // The flag is restored in finally, so an exception during drawing cannot leave
                // trackbar changes ignored for good.
                try
                {
                    EnableEvents(true);
                }
                catch
                {
                }
            }
            System.Diagnostics.Trace.WriteLine("...Leaving IDischargePlaybackView::UpdateView()");
        }

        /// <summary>
        /// Safe to call from a worker thread. If the call is off the UI thread, BeginInvoke posts
        /// the same call to the UI thread and returns at once, before the colour has changed.
        /// </summary>
        public void SetDischargeRecoveryToolStripLableForeColor(Color color)
        {
            if (toolStrip_Discharges.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(delegate()
                {
                    this.SetDischargeRecoveryToolStripLableForeColor(color);
                }));
            }
            else
            {
                // Invalidate makes the label repaint with the new colour at once.
                RecoveryIndicatorDischargeToolsStripLabel.ForeColor = color;
                RecoveryIndicatorDischargeToolsStripLabel.Invalidate();
                
            }
        }

        /// <summary>
        /// Uses the same thread handoff as the colour setter. The label was sized 0 by 22 in the
        /// designer, and setting text here is what makes it show.
        /// </summary>
        public void UpdateRecoveryIndicatorDischargeToolStripLabel(string text)
        {
            if (toolStrip_Discharges.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(delegate()
                {
                    this.UpdateRecoveryIndicatorDischargeToolStripLabel(text);
                }));
            }
            else
            {
                RecoveryIndicatorDischargeToolsStripLabel.Text = text;
                RecoveryIndicatorDischargeToolsStripLabel.Invalidate();
            }
        }

        /// <summary>
        /// Fills the string summary labels, then the cell summary labels, of the given panel. Each
        /// half has its own try, so a failure in the string part still lets the cell labels and the
        /// chart refresh.
        /// </summary>
        private void UpdateView_StringSummary(DischargesContainer dp)
        {
            string unitsStr;

            try
            {
                // String current is always shown in this fixed unit; the other labels take their
                // units from UserPreferences.
                unitsStr = "A, DC";

                //Current
                if (App.Instance.UserSessions.CurrentString.Data.Enable_StringCurrentMonitoring == EnumMonitorEnable.Enabled)
                {
                    // "F0" rounds to a whole number, so 12.6 shows as "13 A, DC".
                    dp.lblStringCurrent.Text = m_stringSummaryCurrent.ToString("F0") + " " + unitsStr;
                    SetAlarmColorStringCurrent(dp.lblStringCurrent, m_stringSummaryCurrent, m_stringSummaryStringCurrentAlarmThresholdHigh, m_stringSummaryStringCurrentAlarmEnabled);
                }
                else
                {
                    SetNoAlarmColor(dp.lblStringCurrent);
                    dp.lblStringCurrent.Text = "N/A " + unitsStr;
                }

                // This flag decides whether the ambient temperatures and the overall string
                // voltage are shown. When it is off, only the two temperature labels are reset to
                // "N/A" and the voltage label keeps its last text and colour.
                if (App.Instance.UserSessions.CurrentString.Data.Enable_AmbientTempMonitoring == EnumMonitorEnable.Enabled)
                {
                    //String Voltage
                    unitsStr = UserPreferences.Instance.GetUnitsStringSymbol(EnumDataViewTypeEx.OverallVoltage);
                    dp.lblOveralVoltage.Text = m_stringSummaryOverallVoltage.ToString("F1") + " " + unitsStr;
                    // High threshold 0 with high check disabled, so only the low threshold can
                    // turn this label yellow.
                    SetAlarmColor(dp.lblOveralVoltage, m_stringSummaryOverallVoltage, 0.0f, false, m_stringSummaryOverallVoltageAlarmThresholdLow, m_stringSummaryOverallVoltageAlarmEnabled);

                    //Temperatures Unit
                    unitsStr = UserPreferences.Instance.GetTempUnitsString(EnumDataViewType.Temperature);

                    // Readings above 10000 are shown as "N/A". The alarm colour below is still
                    // worked out from the raw reading.
                    if (m_stringSummaryAmbientTemp1 > 10000.0f)
                    {
                        dp.lblAmbientTemp1.Text = string.Format("N/A {0}", unitsStr);
                    }
                    else
                    {
                        // One decimal place: 23.46 shows as "23.5" followed by the unit.
                        dp.lblAmbientTemp1.Text = string.Format("{0:0.0} {1}", m_stringSummaryAmbientTemp1, unitsStr);
                    }
                    SetAlarmColor(dp.lblAmbientTemp1, m_stringSummaryAmbientTemp1, m_stringSummaryAmbientTemp1ThresholdHigh, m_stringSummaryAmbientTemp1ThresholdHighEnabled, m_stringSummaryAmbientTemp1ThresholdLow, m_stringSummaryAmbientTemp1ThresholdLowEnabled);

                    if (m_stringSummaryAmbientTemp2 > 10000.0f)
                    {
                        dp.lblAmbientTemp2.Text = string.Format("N/A {0}", unitsStr);
                    }
                    else
                    {
                        dp.lblAmbientTemp2.Text = string.Format("{0:0.0} {1}", m_stringSummaryAmbientTemp2, unitsStr);
                    }

                    SetAlarmColor(dp.lblAmbientTemp2, m_stringSummaryAmbientTemp2, m_stringSummaryAmbientTemp2ThresholdHigh, m_stringSummaryAmbientTemp2ThresholdHighEnabled, m_stringSummaryAmbientTemp2ThresholdLow, m_stringSummaryAmbientTemp2ThresholdLowEnabled);
                }
                else
                {
                    SetNoAlarmColor(dp.lblAmbientTemp1);
                    SetNoAlarmColor(dp.lblAmbientTemp2);
                    unitsStr = UserPreferences.Instance.GetTempUnitsString(EnumDataViewType.Temperature);
                    dp.lblAmbientTemp1.Text = string.Format("N/A {0}", unitsStr);
                    dp.lblAmbientTemp2.Text = string.Format("N/A {0}", unitsStr);
                }
            }
            catch (System.Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }

            try
            {
                // Picks the summary by the selected tab, not by which panel was passed in. The two
                // callers always pass the panel that matches the tab.
                if (0 == tabControl1.SelectedIndex)
                {
                    unitsStr = UserPreferences.Instance.GetTempUnitsString(EnumDataViewType.Voltage);
                    // Cell numbers of 0 or less show as a blank, giving "Cell ( )". Values use two
                    // decimals, so 2.134 shows "2.13".
                    dp.labelCell.Text = string.Format("Cell ({0})", m_cellVoltageSummary.cellNumberSelected > 0 ? m_cellVoltageSummary.cellNumberSelected.ToString() : " ");
                    dp.lblCellNum.Text = string.Format("{0:0.00} {1}", m_cellVoltageSummary.cellValueSelected, unitsStr);
                    dp.lblCellAvg.Text = string.Format("{0:0.00} {1}", m_cellVoltageSummary.cellValueAvg, unitsStr);
                    dp.labelHigh.Text = string.Format("High ({0})", m_cellVoltageSummary.cellNumberHigh > 0 ? m_cellVoltageSummary.cellNumberHigh.ToString() : " ");
                    dp.lblCellHigh.Text = string.Format("{0:0.00} {1}", m_cellVoltageSummary.cellValueHigh, unitsStr);
                    dp.labelLow.Text = string.Format("Low ({0})", m_cellVoltageSummary.cellNumberLow > 0 ? m_cellVoltageSummary.cellNumberLow.ToString() : " ");
                    dp.lblCellLow.Text = string.Format("{0:0.00} {1}", m_cellVoltageSummary.cellValueLow, unitsStr);
                }
                else
                {
                    unitsStr = UserPreferences.Instance.GetTempUnitsString(EnumDataViewType.Temperature);
                    dp.labelCell.Text = string.Format("Cell ({0})", m_cellTemperatureSummary.cellNumberSelected > 0 ? m_cellTemperatureSummary.cellNumberSelected.ToString() : " ");
                    dp.lblCellNum.Text = string.Format("{0:0.00} {1}", m_cellTemperatureSummary.cellValueSelected, unitsStr);
                    dp.lblCellAvg.Text = string.Format("{0:0.00} {1}", m_cellTemperatureSummary.cellValueAvg, unitsStr);
                    dp.labelHigh.Text = string.Format("High ({0})", m_cellTemperatureSummary.cellNumberHigh > 0 ? m_cellTemperatureSummary.cellNumberHigh.ToString() : " ");
                    dp.lblCellHigh.Text = string.Format("{0:0.00} {1}", m_cellTemperatureSummary.cellValueHigh, unitsStr);
                    dp.labelLow.Text = string.Format("Low ({0})", m_cellTemperatureSummary.cellNumberLow > 0 ? m_cellTemperatureSummary.cellNumberLow.ToString() : " ");
                    dp.lblCellLow.Text = string.Format("{0:0.00} {1}", m_cellTemperatureSummary.cellValueLow, unitsStr);
                }
                // Redraws the chart of the given panel; for the voltage tab this is its only chart
                // refresh.
                dp.ChartCtrl_Discharge.UpdateView();
            }
            catch (System.Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }
        /// <summary>
        /// Writes the time fields and trackbar of the voltage panel, then the summaries, then
        /// enables or disables the groups according to whether frames exist.
        /// </summary>
        private void UpdateView_Voltage()
        {
            DischargesContainer dp = dischargesContainerVoltage;
            // True only when at least one frame is loaded; drives the Enabled state of the three
            // groups at the end.
            bool b_playbackDataAvailable = (m_playbackTotalNumFrames > 0 ? true : false);
            try
            {
                // A default DateTime has year 1 and stands for no time, which is shown as "N/A"
                // instead of a date.
                DateTime localActualTime = m_playbackActualTime.ToLocalTime();
                if (localActualTime.Year != 1)
                {
                    dp.txtActualTime.Text = string.Format("{0} {1}", localActualTime.ToShortDateString(), localActualTime.ToLongTimeString());
                }
                else
                {
                    dp.txtActualTime.Text = "N/A";
                }
               
                // No zero padding, and TimeSpan.Hours leaves out whole days: 1 h 5 min 3 s shows
                // "1:5:3" and 25 h shows "1:0:0".
                dp.txtElapsedTime.Text = string.Format("{0}:{1}:{2}", m_playbackElapsedTime.Hours, m_playbackElapsedTime.Minutes, m_playbackElapsedTime.Seconds);
                // Minimum and Maximum are set before Value because TrackBar throws when Value is
                // outside the range. With 120 frames the range is 0..119. With no frames the range
                // ends at the current frame, so writing that frame stays in range.
                dp.trackBarTimeFrame.Minimum = 0;

                if (m_playbackTotalNumFrames > 0)
                {
                    dp.trackBarTimeFrame.Maximum = m_playbackTotalNumFrames - 1;
                }
                else
                {
                    dp.trackBarTimeFrame.Maximum = m_playbackCurrentFrame;
                }

                dp.trackBarTimeFrame.Value = m_playbackCurrentFrame;
            }
            catch (System.Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }

            // Update the string summary
            UpdateView_StringSummary(dp);


            try
            {
                dp.grpElapsedTime.Enabled = b_playbackDataAvailable;
                dp.grpCellSummary.Enabled = b_playbackDataAvailable;
                dp.grpStringSummary.Enabled = b_playbackDataAvailable;
            }
            catch (System.Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// The threshold is made negative before comparing, so the alarm fires on current at or
        /// below it. With threshold 50 enabled, a reading of -60 gives -60 &lt;= -50, red; a
        /// reading of +60 does not.
        /// </summary>
        private void SetAlarmColorStringCurrent(Control uiCtrl, float reading, float thHigh, bool thHighEnabled)
        {
            if (thHigh > 0.0f)
            {
                thHigh = -thHigh;
            }
            if (thHighEnabled && (reading <= thHigh))
            {
                uiCtrl.BackColor = Color.Red;
                uiCtrl.ForeColor = Color.White;
            }
            else
            {
                uiCtrl.BackColor = Color.Transparent;
                uiCtrl.ForeColor = Color.White;
            }
        }

        /// <summary>
        /// The high check runs first and wins. With high 40 and low 5 both enabled, 42 turns the
        /// label red on white, 3 turns it yellow with black text, and 20 leaves it transparent.
        /// When neither check fires, the default colours are written twice, with the same result.
        /// </summary>
        private void SetAlarmColor(Control uiCtrl, float reading, float thHigh, bool thHighEnabled, float thLow, bool thLowEnabled)
        {
            bool isAlarmed = false;
            if ( thHighEnabled && reading >= thHigh)
            {
                uiCtrl.BackColor = Color.Red;
                uiCtrl.ForeColor = Color.White;
                isAlarmed = true;
            }
            else
            {
                uiCtrl.BackColor = Color.Transparent;
                uiCtrl.ForeColor = Color.White;
            }

            if (!isAlarmed)
            {
                if ( thLowEnabled && reading <= thLow)
                {
                    uiCtrl.BackColor = Color.Yellow;
                    uiCtrl.ForeColor = Color.Black;
                }
                else
                {
                    uiCtrl.BackColor = Color.Transparent;
                    uiCtrl.ForeColor = Color.White;
                }
            }
        }

        /// <summary>
        /// Default look for a label with no alarm: transparent background and white text.
        /// </summary>
        private void SetNoAlarmColor(Control uiCtrl)
        {
            uiCtrl.BackColor = Color.Transparent;
            uiCtrl.ForeColor = Color.White;
        }

        /// <summary>
        /// Same steps as UpdateView_Voltage for the temperature panel. It also enables or disables
        /// the time boxes and trackbar by data availability, and refreshes the chart again after
        /// the summary.
        /// </summary>
        private void UpdateView_Temperature()
        {
            DischargesContainer dp = dischargesContainerTemperature;
            bool b_playbackDataAvailable = (m_playbackTotalNumFrames > 0 ? true : false);
            
            try
            {
                DateTime localActualTime = m_playbackActualTime.ToLocalTime();
                if (localActualTime.Year != 1)
                {
                    dp.txtActualTime.Text = string.Format("{0} {1}", localActualTime.ToShortDateString(), localActualTime.ToLongTimeString());
                }
                else
                {
                    dp.txtActualTime.Text = "N/A";
                }

                dp.txtElapsedTime.Text = string.Format("{0}:{1}:{2}", m_playbackElapsedTime.Hours, m_playbackElapsedTime.Minutes, m_playbackElapsedTime.Seconds);
                dp.trackBarTimeFrame.Minimum = 0;

                if (m_playbackTotalNumFrames > 0)
                {
                    dp.trackBarTimeFrame.Maximum = m_playbackTotalNumFrames - 1;
                }
                else
                {
                    dp.trackBarTimeFrame.Maximum = m_playbackCurrentFrame;
                }

                dp.trackBarTimeFrame.Value = m_playbackCurrentFrame;
                // These three lines are in the same try as the trackbar writes, so an out-of-range
                // frame that throws above also leaves these Enabled states unchanged.
                dp.txtActualTime.Enabled = b_playbackDataAvailable;
                dp.txtElapsedTime.Enabled = b_playbackDataAvailable;
                dp.trackBarTimeFrame.Enabled = b_playbackDataAvailable;
            }
            catch (System.Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }

            // Update the string summary
            UpdateView_StringSummary(dp);

            try
            {
                dp.ChartCtrl_Discharge.UpdateView();
            }
            catch (System.Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }

            try
            {
                dp.grpElapsedTime.Enabled = b_playbackDataAvailable;
                dp.grpCellSummary.Enabled = b_playbackDataAvailable;
                dp.grpStringSummary.Enabled = b_playbackDataAvailable;
            }
            catch (System.Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Reads the user's frame choice back from the visible panel's trackbar into
        /// playbackCurrentFrame. Any index other than 1 reads the voltage panel. Both charts then
        /// update their own data whichever tab is showing.
        /// </summary>
        public void UpdateData()
        {
            try
            {
                Trace.WriteLine("Entering IDischargePlaybackView::UpdateData()...");

                DischargesContainer dp = dischargesContainerVoltage;
                if (1 == tabControl1.SelectedIndex)
                {
                    dp = dischargesContainerTemperature;
                }

                playbackCurrentFrame = dp.trackBarTimeFrame.Value;
                cellTemperatureView.UpdateData();
                cellVoltageView.UpdateData();
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.ToString());
            }
            finally
            {
                Trace.WriteLine("...Leaving IDischargePlaybackView::UpdateData()");
            }
        }

        /// <summary>
        /// No checks are made here; the result is always enPassed with empty texts.
        /// </summary>
        public ViewValidationResult ValidateUserInput()
        {
            ViewValidationResult result = new ViewValidationResult(ViewValidationResult.ResultEnum.enPassed, "", "");
            return result;
        }

        /// <summary>
        /// Only sets the flag. The overload taking a DischargesContainer is the one that attaches
        /// or removes the trackbar handler.
        /// </summary>
        public void EnableEvents(bool b_enabled)
        {
            m_eventsEnabled = b_enabled;
        }

        #endregion

        /// <summary>
        /// Applies the custom tab look to tabControl1 in the constructor; the tab control was set
        /// to owner-draw in InitializeComponent.
        /// </summary>
        private TabTheme theme = new TabTheme();

        /// <summary>
        /// After InitializeComponent, returns early at design time so the designer does not run
        /// theme loading, help setup or event wiring.
        /// </summary>
        public DischargesTabPanel()
        {
            InitializeComponent();

            // HACK: we hve to stop here if we are in designer mode
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
                return;

            try
            {
                // The summaries are created here so UpdateView has objects to read before the
                // caller sets any.
                m_cellVoltageSummary = new CCellSummaryData();
                m_cellTemperatureSummary = new CCellSummaryData();
                theme.CustomizeTabControl(ref this.tabControl1);
                IntializeDischargesToolbar();

                // F1 on this control opens the named topic in the help file found in the
                // application start folder.
                helpProvider1 = new HelpProvider();
                helpProvider1.HelpNamespace = Path.Combine(Application.StartupPath, "BatteryExplorer.chm");
                helpProvider1.SetHelpKeyword(this, "BEH_SETUP_BAT_STRING_DISCHARG_VIEW.htm");
                helpProvider1.SetHelpNavigator(this, HelpNavigator.Topic);

                // Switching tabs redraws the newly visible panel from the stored state.
                this.tabControl1.SelectedIndexChanged += new EventHandler(tabControl1_SelectedIndexChanged);

                this.Load += new EventHandler(DischargesTabPanel_Load);
                this.Leave += new System.EventHandler(this.DischargesTabPanel_Leave);
                // Each panel's trackbar gets one ValueChanged handler here, once per control.
                // Calling this overload again with true would add a second handler and raise
                // DataChangedEvent twice per move.
                EnableEvents(true, dischargesContainerVoltage);
                EnableEvents(true, dischargesContainerTemperature);
            }
            catch(System.Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Forwards the Load event as LoadEvent.
        /// </summary>
        void DischargesTabPanel_Load(object sender, EventArgs e)
        {
            if (LoadEvent != null)
            {
                LoadEvent(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Forwards Leave as UnloadEvent, so it fires each time focus leaves this control and may
        /// fire many times.
        /// </summary>
        private void DischargesTabPanel_Leave(object sender, EventArgs e)
        {
            if (UnloadEvent != null)
            {
                UnloadEvent(this, EventArgs.Empty);
            }
        }

        void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateView();
        }

        #region IDischargePlaybackView methods

        /// <summary>
        /// Empty bodies that meet the interface.
        /// </summary>
        public void SetVowRebuiltDelegate()
        {
            // not used
        }

        public void SetCellEntitiesLoadedDelegate()
        {
            // not used
        }

        /// <summary>
        /// Replaces the designer images with theme images and wires the click and hover handlers.
        /// Each call adds handlers again, so it runs once from the constructor.
        /// </summary>
        void IntializeDischargesToolbar()
        {
            /***** R3.8 New Theme colors  **************************************************************************** *****/
            if (DesignMode) return;
            this.toolStrip_Discharges.GripStyle = ToolStripGripStyle.Hidden;
            // Theme colours and background override the flat grey set in InitializeComponent.
            this.toolStrip_Discharges.BackgroundImage = CustomTheme.GetToolBarBackgroundImage();
            this.toolStrip_Discharges.BackgroundImageLayout = ImageLayout.Stretch;
            this.toolStrip_Discharges.ForeColor = CustomTheme.GetCurrentFontColor();
            this.toolStrip_Discharges.Margin = new Padding(0);
            this.toolStrip_Discharges.Padding = new Padding(0);

            if ((this.toolStripButton_Stop != null))
            {
                toolStripButton_Stop.BackgroundImageLayout = ImageLayout.Stretch;

                // Update image
                toolStripButton_Stop.Image = (Image)CustomTheme.GetDischargeToolbarImage(CustomTheme.EnumGetDischargeToolbarImage.Stop);

                // add event handler
                toolStripButton_Stop.Click += new EventHandler(toolStripButton_Stop_Click);
            }

            if ((this.toolStripButton_Play != null))
            {
                toolStripButton_Play.BackgroundImageLayout = ImageLayout.Stretch;

                // Loads images at runtime
                toolStripButton_Play.Image = (Image)CustomTheme.GetDischargeToolbarImage(CustomTheme.EnumGetDischargeToolbarImage.Play);

                // Add event handler
                toolStripButton_Play.Click += new EventHandler(toolStripButton_Play_Click);
            }

            if ((this.toolStripButton_Step != null))
            {
                toolStripButton_Step.BackgroundImageLayout = ImageLayout.Stretch;

                // Load images at run time
                toolStripButton_Step.Image = (Image)CustomTheme.GetDischargeToolbarImage(CustomTheme.EnumGetDischargeToolbarImage.StepPlus);

                // add event handler
                toolStripButton_Step.Click += new EventHandler(toolStripButton_Step_Click);
            }

            if ((this.toolStripButton_Step2 != null))
            {
                toolStripButton_Step2.BackgroundImageLayout = ImageLayout.Stretch;

                // Update image
                toolStripButton_Step2.Image = (Image)CustomTheme.GetDischargeToolbarImage(CustomTheme.EnumGetDischargeToolbarImage.StepMinus);

                // add event handler
                toolStripButton_Step2.Click += new EventHandler(toolStripButton_Step2_Click);
            }

            // The history button gets a click handler only; it has no theme image and no hover
            // colour change.
            if ((this.toolStripButton_downloadHistory != null))
            {
                toolStripButton_downloadHistory.Click += new EventHandler(toolStripButton_downloadHistory_Click);
            }


            // Hover text turns black and returns to the theme font colour on leave, for the four
            // playback buttons.
            toolStripButton_Play.MouseEnter += new EventHandler(toolStripButton_MouseEnter);
            toolStripButton_Stop.MouseEnter += new EventHandler(toolStripButton_MouseEnter);
            toolStripButton_Step.MouseEnter += new EventHandler(toolStripButton_MouseEnter);
            toolStripButton_Step2.MouseEnter += new EventHandler(toolStripButton_MouseEnter);


            toolStripButton_Play.MouseLeave += new EventHandler(toolStripButton_MouseLeave);
            toolStripButton_Stop.MouseLeave += new EventHandler(toolStripButton_MouseLeave);
            toolStripButton_Step.MouseLeave += new EventHandler(toolStripButton_MouseLeave);
            toolStripButton_Step2.MouseLeave += new EventHandler(toolStripButton_MouseLeave);
        }

        
        /// <summary>
        /// Shared hover handler; the sender cast assumes it is only attached to ToolStripButtons.
        /// </summary>
        void toolStripButton_MouseEnter(object sender, EventArgs e)
        {
            ToolStripButton toolStripButton = (ToolStripButton)sender;
            toolStripButton.ForeColor = Color.Black;
        }
        void toolStripButton_MouseLeave(object sender, EventArgs e)
        {
            ToolStripButton toolStripButton = (ToolStripButton)sender;
            toolStripButton.ForeColor = CustomTheme.GetCurrentFontColor();
        }
                
        /// <summary>
        /// Same behaviour as the shared leave handler above, for a single button.
        /// </summary>
        void toolStripButton_Step_MouseLeave(object sender, EventArgs e)
        {
            
            ToolStripButton toolStripButton = (ToolStripButton)sender;
            toolStripButton.ForeColor = CustomTheme.GetCurrentFontColor();
        }

        void toolStripButton_Stop_MouseLeave(object sender, EventArgs e)
        {
            ToolStripButton toolStripButton = (ToolStripButton)sender;
            toolStripButton.ForeColor = CustomTheme.GetCurrentFontColor();
        }

        void toolStripButton_Play_MouseLeave(object sender, EventArgs e)
        {
            ToolStripButton toolStripButton = (ToolStripButton)sender;
            toolStripButton.ForeColor = CustomTheme.GetCurrentFontColor();
        }

        /// <summary>
        /// Same behaviour as the shared enter handler above, for a single button.
        /// </summary>
        void toolStripButton_Step_MouseEnter(object sender, EventArgs e)
        {
            ToolStripButton toolStripButton = (ToolStripButton)sender;
            toolStripButton.ForeColor = Color.Black;
        }

        void toolStripButton_Stop_MouseEnter(object sender, EventArgs e)
        {
            ToolStripButton toolStripButton = (ToolStripButton)sender;
            toolStripButton.ForeColor = Color.Black;
        }

        void toolStripButton_Play_MouseEnter(object sender, EventArgs e)
        {
            ToolStripButton toolStripButton = (ToolStripButton)sender;
            toolStripButton.ForeColor = Color.Black;
        }

        /// <summary>
        /// Each click handler raises its event only when something is subscribed; the control
        /// itself does nothing else on a click.
        /// </summary>
        void toolStripButton_Play_Click(object sender, EventArgs e)
        {
            if (OnPlaySelected != null)
            {
                OnPlaySelected(this, EventArgs.Empty);
            }
        }

        void toolStripButton_Stop_Click(object sender, EventArgs e)
        {
            if (OnStopSelected != null)
            {
                OnStopSelected(this, EventArgs.Empty);
            }
        }

        void toolStripButton_Step_Click(object sender, EventArgs e)
        {
            if (OnPlayStepForwardSelected != null)
            {
                OnPlayStepForwardSelected(this, EventArgs.Empty);
            }
        }

        void toolStripButton_Step2_Click(object sender, EventArgs e)
        {
            if (OnPlayStepBackSelected != null)
            {
                OnPlayStepBackSelected(this, EventArgs.Empty);
            }
        }

        void toolStripButton_downloadHistory_Click(object sender, EventArgs e)
        {
            if (OnGetSummaryHistory != null)
            {
                OnGetSummaryHistory(this, EventArgs.Empty);
            }
        }
        #endregion

        /// <summary>
        /// Returns early while UpdateView is writing the trackbar, so only moves made while events
        /// are enabled mark the view dirty.
        /// </summary>
        private void trackBarTimeFrame_ValueChanged(object sender, EventArgs e)
        {
            if (!m_eventsEnabled)
                return;
            DoDataChanged();
        }

        /// <summary>
        /// Adds or removes the ValueChanged handler on one panel's trackbar. Removal matches the
        /// earlier handler by target and method, so a fresh delegate works.
        /// </summary>
        private void EnableEvents(bool b_enabled, DischargesContainer dp)
        {
            if (b_enabled)
            {
                dp.trackBarTimeFrame.ValueChanged += new EventHandler(trackBarTimeFrame_ValueChanged);
            }
            else
            {
                dp.trackBarTimeFrame.ValueChanged -= new EventHandler(trackBarTimeFrame_ValueChanged);
            }
        }


        /// <summary>
        /// Marks the view dirty before telling listeners, so a handler that reads IsDirty sees
        /// true.
        /// </summary>
        private void DoDataChanged()
        {
            m_isDirty = true;
            if (DataChangedEvent != null)
            {
                DataChangedEvent(this, EventArgs.Empty);
            }
        }
    }
}
