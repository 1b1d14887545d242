/*
 * Edits the per-cell or per-ambient-probe alarm thresholds of one selected string and writes them
 * to the hardware. UpdateView stores the selected string and alarm type, resets the offset to 25
 * percent and fills the view's Thresholds rows. Ambient temperature types fill the rows from the
 * string's alarm data, and every other type fills them from the cells that the VOW lookup returns.
 * Apply recomputes each row's threshold as its reading plus or minus the view's offset, and Reset
 * reloads the rows from the stored selection. DoCommit reads the view's edits back and sends
 * either a per-cell batch or one string-level batch, so UpdateView must have run before Apply,
 * Reset or DoCommit.
 */
using System;
using System.Collections.Generic;

using BLayer.VOW.Entities;
using BLayer.HW;
using HardwareStartupConfig = BLayer.HW.HardwareStartupConfig;
using BLayer.Misc;


namespace NewMiniBatteryExplorer.Controls.Views
{
    public class CIndividualAlarmSettings_ThresholdsMod
    {
        /// <summary>
        /// The view that owns the Thresholds rows, the offset settings and the cell readings chart,
        /// which this class reads and rewrites.
        /// </summary>
        IFloatAlarms_IndividualThresholds m_view;
        /// <summary>
        /// The selection from the last UpdateView call, read again by Reset, Apply and DoCommit.
        /// </summary>
        Enum_AlarmType m_selectedAlarmType;
        BLayer.VOW.Entities.StringBO m_selectedString;

        /// <summary>
        /// Passed as WriteType on every write request. It keeps the enum's default value until the
        /// CommitMode setter is called.
        /// </summary>
        Enum_WriteType m_commitMode;

        /// <summary>
        /// Replaced on each cell population by the result of FindCells, which may be null.
        /// </summary>
        List<CellBO> m_vowCells;


        /// <summary>
        /// Subscribes to the view's Apply and Reset events, so the view's buttons drive this class.
        /// </summary>
        public CIndividualAlarmSettings_ThresholdsMod(IFloatAlarms_IndividualThresholds view)
        {
            m_vowCells = new List<CellBO>();
            m_view = view;
            m_view.OnApplySelected += new EventHandler(m_view_OnApplySelected);
            m_view.OnResetSelected += new EventHandler(m_view_OnResetSelected);
        }

        /// <summary>
        /// Pulls the user's edits into Thresholds, recomputes the thresholds and pushes them back
        /// to the view.
        /// </summary>
        void m_view_OnApplySelected(object sender, EventArgs e)
        {
            m_view.UpdateData();

            // If we have a chart to pull the current readings from, use those to 
            // calculate the thresholds - (the reading inside the Thresholds list will be ignored)
            if (m_view.View_CellReadings.DataPoints.Count > 0)
            {
                // Each chart point updates only the row whose ThresholdNumber equals its
                // CellNumber. Rows with no matching point keep their threshold, and points with no
                // matching row are ignored.
                foreach (CCellDataPoint dataPoint in m_view.View_CellReadings.DataPoints)
                {
                    foreach (CIndividualAlarmThresholdValue threshold in m_view.Thresholds)
                    {
                        if (threshold.ThresholdNumber == dataPoint.CellNumber)
                        {
                            // For example, with a 25 percent offset and HighCellTemp, a reading of
                            // 40 gives an offset of 10 and a threshold of 50.
                            threshold.Threshold = GetThresholdValueValueBasedOnRule(dataPoint.Value);
                            break;
                        }
                    }
                }
            }
            else // Otherwise just use what we have in the Thresholds list
            {
                foreach (CIndividualAlarmThresholdValue threshold in m_view.Thresholds)
                {
                    // With no chart data, the base is each row's CurrentReading.
                    threshold.Threshold = GetThresholdValueValueBasedOnRule(threshold.CurrentReading);
                }
            }

            m_view.UpdateView();
        }

        /// <summary>
        /// Reloads the rows from the stored values. Because UpdateView resets the offset to 25
        /// percent, any offset the user typed is discarded. The chart is not refreshed, since the
        /// two-argument overload is used.
        /// </summary>
        void m_view_OnResetSelected(object sender, EventArgs e)
        {
            UpdateView(m_selectedString, m_selectedAlarmType);
        }


        public Enum_WriteType CommitMode
        {
            get { return m_commitMode; }
            set { m_commitMode = value; }
        }


        public IFloatAlarms_IndividualThresholds View
        {
            get { return m_view; }
        }

        /// <summary>
        /// Both population methods read m_selectedString, so a null string would fail when the rows
        /// are built.
        /// </summary>
        public void UpdateView(BLayer.VOW.Entities.StringBO selectedString, Enum_AlarmType selectedAlarmType)
        {
            m_selectedString = selectedString;
            m_selectedAlarmType = selectedAlarmType;

            // The offset is reset on each call, so Apply defaults to plus or minus 25 percent of
            // each reading.
            m_view.ChangeOffsetAmountType = Enum_ChangeOffsetAmountType.enPercentageValue;
            m_view.OffsetAmount = 25;
            
            // Ambient temperature alarms are per string, with one value per probe, while every
            // other type is per cell. DoCommit splits the types the same way, so the rows and the
            // write request always match.
            if (m_selectedAlarmType == Enum_AlarmType.HighAmbientTemperature ||
                m_selectedAlarmType == Enum_AlarmType.LowAmbientTemperature)
            {
                PopulateThresholdsForIndividualStringTemperatures();
            }
            else
            {
                PopulateThresholdsForIndividualCells();
            }

            m_view.UpdateView();
        }

        /// <summary>
        /// Fills the rows first, then copies the caller's chart title, axis titles, data points and
        /// dirty flag into the view's own chart. From then on, Apply bases its thresholds on those
        /// data points instead of on each row's CurrentReading.
        /// </summary>
        public void UpdateView(BLayer.VOW.Entities.StringBO selectedString, Enum_AlarmType selectedAlarmType, 
            IFloatAlarms_CellReadingsChart chartView)
        {
            UpdateView(selectedString, selectedAlarmType);

            IFloatAlarms_CellReadingsChart chart = m_view.View_CellReadings;
            chart.ChartTitle = chartView.ChartTitle;
            chart.ChartXAxisTitle = chartView.ChartXAxisTitle;
            chart.ChartYAxisTitle = chartView.ChartYAxisTitle;
            chart.DataPoints = chartView.DataPoints;
            chart.IsDirty = chartView.IsDirty;
            chart.Title = chartView.Title;
            chart.UpdateView();
        }



        /// <summary>
        /// Builds one row per cell, numbered by BamCellID. Each row's starting value is the cell's
        /// stored threshold for the selected alarm type.
        /// </summary>
        void PopulateThresholdsForIndividualCells()
        {
            m_view.SetReadingCaptions("Cell #", "Threshold");
            // Clearing first keeps rows from an earlier selection from being mixed with the new
            // ones.
            m_view.Thresholds.Clear();

            m_vowCells = SystemController.SystemControllerClass.Instance.VOW.FindCells(
                m_selectedString.Data.BatteryID, m_selectedString.Data.ID);

            // Populate view with thresholds using currently selected Alarm Threshold type
            if (m_vowCells != null)
            {
                CIndividualAlarmThresholdValue threshold;
                int cellCount = m_vowCells.Count;

                if (m_selectedAlarmType == Enum_AlarmType.HighIntercellResistance)
                {
                    // With an empty cell list, cellCount becomes -1 and the loop does not run, so
                    // no row is added.
                    cellCount--; // skip the last cell as it does not factor into an Intercell Measurement
                }

                for (int count = 0; count < cellCount; count++)
                {
                    // Reset on each pass so that a cell that matches no case is not added with the
                    // previous cell's row.
                    threshold = null;
                    switch (m_selectedAlarmType)
                    {
                        case Enum_AlarmType.LowCellVoltage:
                            threshold = new CIndividualAlarmThresholdValue(
                                m_vowCells[count].Data.BamCellID,
                                m_vowCells[count].Data.CellVoltageLowThreshold);
                            break;

                        case Enum_AlarmType.HighCellVoltage:
                            threshold = new CIndividualAlarmThresholdValue(
                                m_vowCells[count].Data.BamCellID,
                                m_vowCells[count].Data.CellVoltageHighThreshold);
                            break;

                        case Enum_AlarmType.LowCellTemp:
                            threshold = new CIndividualAlarmThresholdValue(
                                m_vowCells[count].Data.BamCellID,
                                m_vowCells[count].Data.CellTemperatureLowThreshold);
                            break;

                        case Enum_AlarmType.HighCellTemp:
                            threshold = new CIndividualAlarmThresholdValue(
                                m_vowCells[count].Data.BamCellID,
                                m_vowCells[count].Data.CellTemperatureHighThreshold);
                            break;

                        case Enum_AlarmType.LowCellResistance:
                            threshold = new CIndividualAlarmThresholdValue(
                                m_vowCells[count].Data.BamCellID,
                                m_vowCells[count].Data.InternalResistanceLowThreshold);
                            break;

                        case Enum_AlarmType.HighCellResistance:
                            threshold = new CIndividualAlarmThresholdValue(
                                m_vowCells[count].Data.BamCellID,
                                m_vowCells[count].Data.InternalResistanceHighThreshold);
                            break;

                        case Enum_AlarmType.HighIntercellResistance:
                            threshold = new CIndividualAlarmThresholdValue(
                                m_vowCells[count].Data.BamCellID,
                                m_vowCells[count].Data.InterCellResistanceHighThreshold);
                            break;

                        case Enum_AlarmType.HighIntertierResistance:
                            // A cell whose IntertierID is 0 or UnavailableFieldValue leaves
                            // threshold null, so it gets no row and no value is written for it.
                            if (m_vowCells[count].Data.IntertierID != 0 &&
                                m_vowCells[count].Data.IntertierID != Constants.UnavailableFieldValue)
                            {
                                // Intertier only applies to the second cell in a Tier
                                threshold = new CIndividualAlarmThresholdValue(
                                    m_vowCells[count].Data.BamCellID,
                                    m_vowCells[count].Data.IntertierResistanceHighThreshold);
                            }

                            break;
                    }


                    // Alarm types that have no case here also leave threshold null, so the view
                    // ends up with no rows.
                    if (threshold != null)
                    {
                        // The reading goes into CurrentReading, which Apply uses as the base when
                        // the chart has no data points.
                        threshold.CurrentReading = GetCurrentReading(m_vowCells[count], m_selectedAlarmType);

                        threshold.AlarmType = m_selectedAlarmType;
                        m_view.Thresholds.Add(threshold);
                    }
                }
            }
        }

        /// <summary>
        /// Picks the live value on the cell that matches the alarm type. Types without a case
        /// return NaN, and any threshold Apply derives from NaN is also NaN.
        /// </summary>
        float GetCurrentReading(CellBO cell, Enum_AlarmType selectedAlarmType)
        {
            float val = float.NaN;

            switch (selectedAlarmType)
            {
                case Enum_AlarmType.LowCellVoltage:
                case Enum_AlarmType.HighCellVoltage:
                    val = cell.Data.Voltage;
                    break;

                case Enum_AlarmType.LowCellTemp:
                case Enum_AlarmType.HighCellTemp:
                    val = cell.Data.Temperature;
                    break;

                case Enum_AlarmType.LowCellResistance:
                case Enum_AlarmType.HighCellResistance:
                    val = cell.Data.DiagInternalResistance;
                    break;

                case Enum_AlarmType.HighIntercellResistance:
                    // This is the reverse of the intertier test, so for each cell exactly one of
                    // the two resistance types gets a non-zero base.
                    if (cell.Data.IntertierID == 0 || cell.Data.IntertierID == Constants.UnavailableFieldValue)
                    {
                        // not the last cell in a fixed intertier, so we need to handle it
                        val = cell.Data.DiagIntercellResistance;
                    }
                    else
                    {
                        // It is the last cell in a fixed intertier, ignore it
                        val = 0.0f;
                    }
                    break;

                case Enum_AlarmType.HighIntertierResistance:
                    // For the intertier type, the base comes from DiagIntercellResistance on the
                    // cells that have an intertier ID. Other cells get 0, and Apply turns a 0 base
                    // into an offset of 0 when the offset is a percentage.
                    if (cell.Data.IntertierID != 0 &&
                        cell.Data.IntertierID != Constants.UnavailableFieldValue)
                    {
                        // Intertier only applies to the second cell in a Tier
                        val = cell.Data.DiagIntercellResistance;

                    }
                    else
                    {
                        // Not an intertier applicable cell, Skip it
                        val = 0.0f;
                    }
                    break;
            }

            return val;
        }

        /// <summary>
        /// Builds one or two rows, numbered 1 and 2 after the probe slots, from the string's
        /// individual ambient thresholds. Their current readings come from AmbientTemp1 and
        /// AmbientTemp2.
        /// </summary>
        void PopulateThresholdsForIndividualStringTemperatures()
        {
            m_view.SetReadingCaptions("Temperature #", "Threshold");
            m_view.Thresholds.Clear();

            int maxTempProbes;
            CIndividualAlarmThresholdValue threshold;

            // Get a current reading to update the current threshold offsets
            float currReading1 = m_selectedString.Data.AmbientTemp1;
            float currReading2 = m_selectedString.Data.AmbientTemp2;

            // Probe 1 always gets a row, even when the reported probe count is 0. Probe 2 gets a
            // row only when the count is greater than 1.
            maxTempProbes = m_selectedString.Data.NumberOfAmbientTemperatureProbes;

            // Populate view with thresholds using currently selected Alarm Threshold type
            switch (m_selectedAlarmType)
            {
                case Enum_AlarmType.HighAmbientTemperature:
                    threshold = new CIndividualAlarmThresholdValue((ushort)1, m_selectedString.AlarmData.HighAmbientTemperatureIndividualThreshold1);
                    threshold.CurrentReading = currReading1;
                    m_view.Thresholds.Add(threshold);

                    if (maxTempProbes > 1)
                    {
                        threshold = new CIndividualAlarmThresholdValue((ushort)2, m_selectedString.AlarmData.HighAmbientTemperatureIndividualThreshold2);
                        threshold.CurrentReading = currReading2;
                        m_view.Thresholds.Add(threshold);
                    }
                    break;

                case Enum_AlarmType.LowAmbientTemperature:
                    threshold = new CIndividualAlarmThresholdValue((ushort)1, m_selectedString.AlarmData.LowAmbientTemperatureIndividualThreshold1);
                    threshold.CurrentReading = currReading1;
                    m_view.Thresholds.Add(threshold);

                    if (maxTempProbes > 1)
                    {
                        threshold = new CIndividualAlarmThresholdValue((ushort)2, m_selectedString.AlarmData.LowAmbientTemperatureIndividualThreshold2);
                        threshold.CurrentReading = currReading2;
                        m_view.Thresholds.Add(threshold);
                    }
                    break;
            }
        }

        /// <summary>
        /// Returns true only when something was queued and the hardware write reported success. An
        /// empty row list returns false without calling the hardware.
        /// </summary>
        public bool DoCommit()
        {
            // get values from GUI
            m_view.UpdateData();

            bool commitSuccessful = false;

            if (m_selectedAlarmType != Enum_AlarmType.HighAmbientTemperature &&
                m_selectedAlarmType != Enum_AlarmType.LowAmbientTemperature)
            {
                commitSuccessful = SaveDataForCellThresholds();
            }
            else
            {
                commitSuccessful = SaveDataForStringThresholds();
            }

            return commitSuccessful;
        }

        /// <summary>
        /// Sends one BatchInfo per row, pairing the row's cell number with its threshold and with
        /// the write-side threshold type for the alarm.
        /// </summary>
        private bool SaveDataForCellThresholds()
        {
            bool commitSuccessful = false;

            BLayer.HW.HardwareStartupConfig.CellThresholdWriteReq req = new BLayer.HW.HardwareStartupConfig.CellThresholdWriteReq();
            BLayer.HW.CAbsHWResponse resp = new BLayer.HW.CAbsHWResponse();

            // Set up the Write Request object
            req.BatteryID = m_selectedString.Data.BatteryID;
            req.BatteryMMX = m_selectedString.Data.BatteryMMX;
            req.StringID = m_selectedString.Data.ID;
            req.StringMMX = m_selectedString.Data.MMX;
            req.WriteType = m_commitMode; // toggel between current and persistent storage

            //Create Batch 

            for (int count = 0; count < m_view.Thresholds.Count; count++)
            {
                CIndividualAlarmThresholdValue threshold = m_view.Thresholds[count];
                // Stamps each row with the current alarm type before its value is queued.
                threshold.AlarmType = m_selectedAlarmType;

                HardwareStartupConfig.CellThresholdWriteReq.BatchInfo bInfo = new HardwareStartupConfig.CellThresholdWriteReq.BatchInfo();
                bInfo.m_cellNumber = threshold.ThresholdNumber;
                bInfo.m_thresholdValue = threshold.Threshold;
                // Alarm types with no case below keep this default type. DoCommit sends only the
                // non-ambient alarm types here.
                bInfo.m_thresholdType = default(HardwareStartupConfig.CellThresholdWriteReq.Enum_ThresholdType);
                switch (m_selectedAlarmType)
                {
                    case Enum_AlarmType.LowCellVoltage:
                        bInfo.m_thresholdType = HardwareStartupConfig.CellThresholdWriteReq.Enum_ThresholdType.CellVoltageLowThreshold;
                        break;

                    case Enum_AlarmType.HighCellVoltage:
                        bInfo.m_thresholdType = HardwareStartupConfig.CellThresholdWriteReq.Enum_ThresholdType.CellVoltageHighThreshold;
                        break;

                    case Enum_AlarmType.LowCellTemp:
                        bInfo.m_thresholdType = HardwareStartupConfig.CellThresholdWriteReq.Enum_ThresholdType.CellTemperatureLowThreshold;
                        break;

                    case Enum_AlarmType.HighCellTemp:
                        bInfo.m_thresholdType = HardwareStartupConfig.CellThresholdWriteReq.Enum_ThresholdType.CellTemperatureHighThreshold;
                        break;

                    case Enum_AlarmType.LowCellResistance:
                        bInfo.m_thresholdType = HardwareStartupConfig.CellThresholdWriteReq.Enum_ThresholdType.InternalResistanceLowThreshold;
                        break;

                    case Enum_AlarmType.HighCellResistance:
                        bInfo.m_thresholdType = HardwareStartupConfig.CellThresholdWriteReq.Enum_ThresholdType.InternalResistanceHighThreshold;
                        break;

                    case Enum_AlarmType.HighIntercellResistance:
                        bInfo.m_thresholdType = HardwareStartupConfig.CellThresholdWriteReq.Enum_ThresholdType.InterCellResistanceHighThreshold;
                        break;

                    case Enum_AlarmType.HighIntertierResistance:
                        bInfo.m_thresholdType = HardwareStartupConfig.CellThresholdWriteReq.Enum_ThresholdType.IntertierResistanceHighThreshold;
                        break;
                }
                req.Batch.Add(bInfo);
            }

            // Skips the hardware call when there are no rows, for example for a
            // HighIntertierResistance string where no cell has an intertier ID.
            commitSuccessful = req.Batch.Count > 0;
            if (commitSuccessful)
            {
                commitSuccessful = Hardware.HALSetupMode.Instance.UpdateIndividualCellThresholds(req, resp);
            }
            return commitSuccessful;
        }

        /// <summary>
        /// Unlike the cell path, this sends one BatchInfo that holds every probe's value in row
        /// order. The row number is not sent, so position alone tells the probes apart: index 0 is
        /// probe 1 and index 1 is probe 2.
        /// </summary>
        private bool SaveDataForStringThresholds()
        {
            bool commitSuccessful = false;

            BLayer.VOW.Entities.StringAlarmData sad;

            HardwareStartupConfig.StringAlarmIndividualThresholdWriteReq myStringAlarmWriteReq = new HardwareStartupConfig.StringAlarmIndividualThresholdWriteReq();
            BLayer.HW.CAbsHWResponse myAbsHWResponse = new BLayer.HW.CAbsHWResponse();

            myStringAlarmWriteReq.BatteryID = m_selectedString.Data.BatteryID;
            myStringAlarmWriteReq.BatteryMMX = m_selectedString.Data.BatteryMMX;
            myStringAlarmWriteReq.StringID = m_selectedString.Data.ID;
            myStringAlarmWriteReq.StringMMX = m_selectedString.Data.MMX;
            myStringAlarmWriteReq.WriteType = m_commitMode; // toggel between current and persistent storage

            sad = m_selectedString.AlarmData;

            commitSuccessful = false;
            HardwareStartupConfig.StringAlarmIndividualThresholdWriteReq.BatchInfo bInfo = new HardwareStartupConfig.StringAlarmIndividualThresholdWriteReq.BatchInfo();
            // The loop starts at 1, so each row is read at i - 1. The threshold type is set again
            // on every pass to the same value for the selected alarm.
            for (int i = 1; i <= m_view.Thresholds.Count; i++)
            {
                if (m_selectedAlarmType == Enum_AlarmType.HighAmbientTemperature)
                {
                    bInfo.m_thresholdType = HardwareStartupConfig.StringAlarmIndividualThresholdWriteReq.Enum_ThresholdType.HighAmbientTemperature;
                }
                else if (m_selectedAlarmType == Enum_AlarmType.LowAmbientTemperature)
                {
                    bInfo.m_thresholdType = HardwareStartupConfig.StringAlarmIndividualThresholdWriteReq.Enum_ThresholdType.LowAmbientTemperature;
                }

                CIndividualAlarmThresholdValue threshold = m_view.Thresholds[i - 1];

                bInfo.m_thresholdValues.Add(threshold.Threshold);
            }

            // The batch is added only when it holds at least one value, and the write is skipped
            // otherwise.
            commitSuccessful = bInfo.m_thresholdValues.Count > 0;
            if (commitSuccessful)
            {
                myStringAlarmWriteReq.Batch.Add(bInfo);
            }

            if (commitSuccessful)
            {
                commitSuccessful = NewMiniBatteryExplorer.Hardware.HALSetupMode.Instance.Write_Req<HardwareStartupConfig.StringAlarmIndividualThresholdWriteReq, CAbsHWResponse>(myStringAlarmWriteReq, myAbsHWResponse);
            }
            return commitSuccessful;
        }

        /// <summary>
        /// Derives a threshold from a base reading. The offset is either a percentage of the
        /// reading or the view's absolute amount, and it is subtracted for Low alarms and added for
        /// High alarms. Types without a case return the reading unchanged.
        /// </summary>
        float GetThresholdValueValueBasedOnRule(float f_sourceValue)
        {
            float thresholdValue = 0.0f;
            float offsetAmount = 0.0f;

            // Calculate difference (min / max) for the Threshold
            if (m_view.ChangeOffsetAmountType == Enum_ChangeOffsetAmountType.enPercentageValue)
            {
                // A percentage offset scales with the reading. For example, with 25 percent and
                // LowCellVoltage, a reading of 2.0 gives an offset of 0.5 and a threshold of 1.5.
                offsetAmount = f_sourceValue * (m_view.OffsetAmount / 100.0f);
            }
            else //Absolute value is used
            {
                // An absolute offset ignores the reading's size. For example, an offset of 5 with
                // LowCellTemp and a reading of 3 gives -2, which the check below raises to 0.
                offsetAmount = m_view.OffsetAmount;
            }

            thresholdValue = f_sourceValue;
            // calculate the ThresholdValue based on the AlarmType Rule
            switch (m_selectedAlarmType)
            {
                case Enum_AlarmType.LowCellVoltage:
                    thresholdValue -= offsetAmount;
                    break;

                case Enum_AlarmType.HighCellVoltage:
                    thresholdValue += offsetAmount;
                    break;

                case Enum_AlarmType.LowCellTemp:
                    thresholdValue -= offsetAmount;
                    break;

                case Enum_AlarmType.HighCellTemp:
                    thresholdValue += offsetAmount;
                    break;

                case Enum_AlarmType.LowCellResistance:
                    thresholdValue -= offsetAmount;
                    break;

                case Enum_AlarmType.HighCellResistance:
                    thresholdValue += offsetAmount;
                    break;

                case Enum_AlarmType.HighIntercellResistance:
                    thresholdValue += offsetAmount;
                    break;

                case Enum_AlarmType.HighIntertierResistance:
                    thresholdValue += offsetAmount;
                    break;

                case Enum_AlarmType.LowAmbientTemperature:
                    thresholdValue -= offsetAmount;
                    break;

                case Enum_AlarmType.HighAmbientTemperature:
                    thresholdValue += offsetAmount;
                    break;
            }

            // Checking against 0
            if (thresholdValue < 0)
            {
                // Negative results are raised to 0 for every type except the two cell voltage
                // types, which can return a negative threshold.
                if ((m_selectedAlarmType != Enum_AlarmType.LowCellVoltage) && (m_selectedAlarmType != Enum_AlarmType.HighCellVoltage))
                {
                    thresholdValue = 0.0f;
                }
            }

            return thresholdValue;
        }
    }
}
