/*
 * Shows and edits eight cell alarm settings, one table row per alarm type, each row holding a
 * numeric threshold and a set of checkboxes. A caller stores settings with SetAlarm. UpdateView
 * then applies the connection lock, per-type ranges and per-row enable rules, and copies the
 * values into the controls. User edits set the dirty flag and raise DataChangedEvent, and
 * UpdateData writes the controls back into those same settings objects. Controls are tied to rows
 * through m_tableControls, filled once in the constructor, and event handlers find their row by
 * parsing a control's numeric Tag. Apply and Assign clicks only raise events for the caller to act
 * on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using NewMiniBatteryExplorer.Controls.Views;

using BLUI = BLayer.UI;


namespace NewMiniBatteryExplorer.Controls.Setup_Config_Area_Controls
{
    /// <summary>
    /// Implements IFloatAlarmsCellView over eight fixed rows. Each row is a CFloatAlarmControls
    /// bundle, and all row-level work goes through the alarm type key rather than through the
    /// control fields directly.
    /// </summary>
    public class Setup_FloatAlarms_Cell : UserControl, IFloatAlarmsCellView
    {
        /// <summary>
        /// Set by any user edit through OnDataChanged. Cleared after UpdateView or UpdateData.
        /// </summary>
        private bool m_isDirty;
        /// <summary>
        /// Settings supplied by SetAlarm, one per alarm type. UpdateData writes into these same
        /// objects.
        /// </summary>
        private Dictionary<Enum_AlarmType, CFloatAlarmSettings> m_alarms;

        /// <summary>
        /// One entry per table row, keyed by alarm type. Filled once in InitializeTableControls.
        /// </summary>
        private Dictionary<Enum_AlarmType, CFloatAlarmControls> m_tableControls;

        /// <summary>
        /// Last alarm type whose Assign button was clicked. Also settable from outside.
        /// </summary>
        private Enum_AlarmType m_selectedAlarmType;

        /// <summary>
        /// InitializeComponent builds one provider and sets a keyword on it. The constructor then
        /// assigns a new instance to this field, so the field ends up holding only the provider
        /// configured in the constructor.
        /// </summary>
        HelpProvider helpProvider1;

        // events
        public event EventHandler OnCommitSelected;
        /// <summary>
        /// Raised from Individual_Click with the alarm type parsed from the clicked Assign box's
        /// Tag. That type is None when the Tag does not parse.
        /// </summary>
        public event EventHandler<CIndividualAlarmSelectedEventArgs> OnIndividualSelected;

        private Label label5;
        private PictureBox picCommit;
        private GroupBox groupBox1;
        /// <summary>
        /// Column 4 of this table is collapsed to zero width at startup. Every Label placed in the
        /// table follows the enabled state chosen by EnableUIFeatures.
        /// </summary>
        public TableLayoutPanel tableLayoutPanel1;
        public NumericUpDown AlarmThreshold1;
        public PictureBox Individual8;
        public PictureBox Individual6;
        public PictureBox Individual5;
        public NumericUpDown AlarmThreshold3;
        public Label UnitsLabel2;
        public Label UnitsLabel1;
        public Label label9;
        public NumericUpDown AlarmThreshold8;
        public Label label8;
        public Label label7;
        public Label label6;
        public PictureBox Individual4;
        public Label label4;
        public Label label3;
        public PictureBox Individual3;
        public Label label1;
        public Label lblUnits;
        public NumericUpDown AlarmThreshold7;
        public Label label2;
        public NumericUpDown AlarmThreshold6;
        public NumericUpDown AlarmThreshold5;
        public NumericUpDown AlarmThreshold4;
        public PictureBox Individual2;
        /// <summary>
        /// Row controls share one naming scheme: the trailing digit is the row number and matches
        /// the Tag string set in InitializeComponent. That match is what lets the click handlers
        /// find their row.
        /// </summary>
        public CheckBox AlarmEnable1;
        public CheckBox ReportEnable1;
        public PictureBox Individual1;
        public CheckBox Critical1;
        public CheckBox Maint1;
        public CheckBox Latch1;
        public NumericUpDown AlarmThreshold2;
        /// <summary>
        /// The Setting checkboxes sit in column 8, under the Individual Thresholds Assign header.
        /// </summary>
        public CheckBox Setting6;
        public CheckBox Setting1;
        public CheckBox AlarmEnable2;
        public CheckBox Setting5;
        public CheckBox ReportEnable2;
        public CheckBox Critical2;
        public CheckBox Maint2;
        public CheckBox Latch2;
        public CheckBox Setting4;
        public CheckBox Latch6;
        public CheckBox Setting2;
        public CheckBox AlarmEnable3;
        public CheckBox ReportEnable3;
        public CheckBox Maint3;
        public CheckBox Latch5;
        public CheckBox Setting3;
        public CheckBox Latch3;
        public CheckBox AlarmEnable4;
        public CheckBox ReportEnable4;
        public CheckBox Critical4;
        public CheckBox Latch4;
        public CheckBox Maint4;
        public CheckBox AlarmEnable5;
        public CheckBox ReportEnable5;
        public CheckBox Critical5;
        public CheckBox Maint5;
        public CheckBox AlarmEnable6;
        public CheckBox ReportEnable6;
        public CheckBox Critical6;
        public CheckBox Maint6;
        public CheckBox AlarmEnable7;
        public CheckBox ReportEnable7;
        public CheckBox Critical7;
        public CheckBox Latch7;
        public CheckBox Setting7;
        public CheckBox AlarmEnable8;
        public CheckBox ReportEnable8;
        public CheckBox Critical8;
        public CheckBox Maint8;
        public CheckBox Latch8;
        public CheckBox Setting8;
        public PictureBox Individual7;
        public Label lblAlarmName;
        public CheckBox Critical3;
        public Label AlarmLabel2;
        public Label AlarmLabel1;
        public Label AlarmLabel3;
        public Label AlarmLabel4;
        public Label AlarmLabel5;
        public Label AlarmLabel6;
        public Label AlarmLabel7;
        public Label AlarmLabel8;
        public Label UnitsLabel3;
        public Label UnitsLabel4;
        public Label UnitsLabel5;
        public Label UnitsLabel6;
        public Label UnitsLabel7;
        public Label UnitsLabel8;
        public CheckBox Maint7;
        private IContainer components = null;

        /// <summary>
        /// Holds None until an Assign button is clicked, unless a caller sets it.
        /// </summary>
        public Enum_AlarmType SelectedAlarmType { get { return m_selectedAlarmType; } set { m_selectedAlarmType = value; } }

        /// <summary>
        /// Order matters here. The controls must exist before SetupThemeColors and
        /// InitializeTableControls use them, and both dictionaries must exist before
        /// InitializeTableControls fills m_tableControls.
        /// </summary>
        public Setup_FloatAlarms_Cell()
        {
            // Creates every control and the first help provider. All later steps in the
            // constructor use these fields.
            InitializeComponent();

            helpProvider1 = new HelpProvider();
            // The help file is resolved next to the executable. The keyword set here replaces the
            // one assigned in InitializeComponent, because this runs afterwards.
            helpProvider1.HelpNamespace = System.IO.Path.Combine(Application.StartupPath, "BatteryExplorer.chm");
            helpProvider1.SetHelpKeyword(this, "BEH_MOD_CELL_FLOAT_ALARM_THRES_INFO.htm");
            // Topic navigation opens the keyword as a page in the help file when help is requested
            // on this control.
            helpProvider1.SetHelpNavigator(this, HelpNavigator.Topic);

            // member variables
            m_isDirty = false;
            // Stays empty until SetAlarm is called. UpdateView and UpdateData skip every row whose
            // type has no entry here.
            m_alarms = new Dictionary<Enum_AlarmType, CFloatAlarmSettings>();
            m_tableControls = new Dictionary<Enum_AlarmType, CFloatAlarmControls>();

            // events
            picCommit.Click += new EventHandler(picCommit_Click);

            // Runs in the designer as well, unlike the table setup below.
            SetupThemeColors();

            // don't initialize the tables when in the desiner
            if (null == this.GetService(typeof(System.ComponentModel.Design.IDesignerHost)))
            {
                // Must come before EnableEvents, which walks m_tableControls. If the dictionary
                // were still empty, no handler would be attached.
                InitializeTableControls();
                // Handlers are attached once here. Another EnableEvents(true) without a matching
                // false adds a second copy of each handler, and every edit then raises
                // DataChangedEvent twice.
                EnableEvents(true);
            }
        }

        /// <summary>
        /// Wraps the Apply button and the eight Assign picture boxes in ThemeButton with their
        /// captions. The returned objects are not kept.
        /// </summary>
        private void SetupThemeColors()
        {
            CustomUIControls1.ThemeButton oTheme = null;
            oTheme = new CustomUIControls1.ThemeButton(picCommit, "Apply");
            oTheme = new CustomUIControls1.ThemeButton(Individual1, "Assign");
            oTheme = new CustomUIControls1.ThemeButton(Individual2, "Assign");
            oTheme = new CustomUIControls1.ThemeButton(Individual3, "Assign");
            oTheme = new CustomUIControls1.ThemeButton(Individual4, "Assign");
            oTheme = new CustomUIControls1.ThemeButton(Individual5, "Assign");
            oTheme = new CustomUIControls1.ThemeButton(Individual6, "Assign");
            oTheme = new CustomUIControls1.ThemeButton(Individual7, "Assign");
            oTheme = new CustomUIControls1.ThemeButton(Individual8, "Assign");
        }

        /// <summary>
        /// Registers one CFloatAlarmControls per table row, keyed by alarm type. Every later lookup
        /// goes through m_tableControls, so a row left out here is never populated, read back or
        /// wired to events.
        /// </summary>
        private void InitializeTableControls()
        {
            // Row 2 - Low Cell Voltage
            CFloatAlarmControls lowCellVoltageControls = new CFloatAlarmControls(Enum_AlarmType.LowCellVoltage,
                UnitsLabel1, AlarmThreshold1, AlarmEnable1, ReportEnable1, Critical1, Maint1, Latch1, Setting1, Individual1);
            // The indexer replaces any earlier entry, so registering the same alarm type twice
            // leaves only the later row reachable.
            m_tableControls[lowCellVoltageControls.m_alarmType] = lowCellVoltageControls;

            // Row 3 - High Cell Voltage
            CFloatAlarmControls highCellVoltageControls = new CFloatAlarmControls(Enum_AlarmType.HighCellVoltage,
                UnitsLabel2, AlarmThreshold2, AlarmEnable2, ReportEnable2, Critical2, Maint2, Latch2, Setting2, Individual2);
            m_tableControls[highCellVoltageControls.m_alarmType] = highCellVoltageControls;

            // Row 4 - Low Cell Temperature
            CFloatAlarmControls lowCellTempControls = new CFloatAlarmControls(Enum_AlarmType.LowCellTemp,
                UnitsLabel3, AlarmThreshold3, AlarmEnable3, ReportEnable3, Critical3, Maint3, Latch3, Setting3, Individual3);
            m_tableControls[lowCellTempControls.m_alarmType] = lowCellTempControls;

            // Row 5 - High Cell Temperature
            CFloatAlarmControls highCellTempControls = new CFloatAlarmControls(Enum_AlarmType.HighCellTemp,
                UnitsLabel4, AlarmThreshold4, AlarmEnable4, ReportEnable4, Critical4, Maint4, Latch4, Setting4, Individual4);
            m_tableControls[highCellTempControls.m_alarmType] = highCellTempControls;

            // Row 6 - Low Cell Resistance
            CFloatAlarmControls lowCellResistanceControls = new CFloatAlarmControls(Enum_AlarmType.LowCellResistance,
                UnitsLabel5, AlarmThreshold5, AlarmEnable5, ReportEnable5, Critical5, Maint5, Latch5, Setting5, Individual5);
            m_tableControls[lowCellResistanceControls.m_alarmType] = lowCellResistanceControls;

            // Row 7 - High Cell Resistance
            CFloatAlarmControls highCellResistanceControls = new CFloatAlarmControls(Enum_AlarmType.HighCellResistance,
                UnitsLabel6, AlarmThreshold6, AlarmEnable6, ReportEnable6, Critical6, Maint6, Latch6, Setting6, Individual6);
            m_tableControls[highCellResistanceControls.m_alarmType] = highCellResistanceControls;

            // Row 8 - High InterCell Resistance
            CFloatAlarmControls highInterCellResistanceControls = new CFloatAlarmControls(Enum_AlarmType.HighIntercellResistance,
                UnitsLabel7, AlarmThreshold7, AlarmEnable7, ReportEnable7, Critical7, Maint7, Latch7, Setting7, Individual7);
            m_tableControls[highInterCellResistanceControls.m_alarmType] = highInterCellResistanceControls;

            // Row 9 - High InterTier Resistance
            CFloatAlarmControls highInterTierResistanceControls = new CFloatAlarmControls(Enum_AlarmType.HighIntertierResistance,
                UnitsLabel8, AlarmThreshold8, AlarmEnable8, ReportEnable8, Critical8, Maint8, Latch8, Setting8, Individual8);
            m_tableControls[highInterTierResistanceControls.m_alarmType] = highInterTierResistanceControls;

            // Set the width of the report enable column to 0 so it is hidden for the cells module.
            tableLayoutPanel1.ColumnStyles[4].Width = 0;
        }

        /// <summary>
        /// Apply only raises OnCommitSelected. Copying values back into the settings is done by
        /// UpdateData when the caller invokes it.
        /// </summary>
        void picCommit_Click(object sender, EventArgs e)
        {
            // notify commit
            if (OnCommitSelected != null) { OnCommitSelected(this, EventArgs.Empty); }
        }

        /// <summary>
        /// Builds a new settings object from the current control state. An unknown alarm type, or a
        /// row without a threshold control, returns a setting whose AlarmType is None.
        /// </summary>
        public CFloatAlarmSettings GetAlarm(Enum_AlarmType alarmType)
        {
            // Starts as None so that both early returns below hand back an object the caller can
            // recognise as empty, rather than null.
            CFloatAlarmSettings softwareAlarm = new CFloatAlarmSettings(Enum_AlarmType.None);
            
            CFloatAlarmControls alarmControls = null;
            // TryGetValue leaves alarmControls null when the type is not registered, and the next
            // line checks for that.
            m_tableControls.TryGetValue(alarmType, out alarmControls);

            // For example, asking for None or any type outside the eight registered rows returns
            // the fresh object with AlarmType still None.
            if (null == alarmControls) { return softwareAlarm; }
            if (null == alarmControls.m_threshold) { return softwareAlarm; }
            softwareAlarm.AlarmType = alarmType;
            // Narrowing decimal to float changes some values. For example, 2.1 on screen becomes
            // the nearest float, about 2.0999999.
            softwareAlarm.ThresholdValue = (float) alarmControls.m_threshold.Value;
            // The remaining controls are read without null checks, so a registered row is expected
            // to supply all of them.
            softwareAlarm.AlarmEnabled = alarmControls.m_alarmEnable.Checked;
            softwareAlarm.ReportEnabled = alarmControls.m_reportEnable.Checked;
            softwareAlarm.CriticalContact = alarmControls.m_criticalContact.Checked;
            softwareAlarm.MaintenanceContact = alarmControls.m_maintenanceContact.Checked;
            softwareAlarm.LatchEvent = alarmControls.m_latchEvent.Checked;
            // 17512 - making the settings's assigned value optional as Minis dont use it.
            if (alarmControls.m_individualThresholdAssign != null)
            {
                softwareAlarm.IndividualThresholdAssigned = alarmControls.m_individualThresholdAssign.Checked;
            }
            else
            {
                // Rows without an assign checkbox always report no individual threshold.
                softwareAlarm.IndividualThresholdAssigned = false;
            }
            return softwareAlarm;
        }

        /// <summary>
        /// Stores the setting by its AlarmType and replaces any earlier one for that type. Nothing
        /// is shown until UpdateView runs.
        /// </summary>
        public void SetAlarm(CFloatAlarmSettings alarmSetting) { m_alarms[alarmSetting.AlarmType] = alarmSetting; }

        /// <summary>
        /// Raised by OnDataChanged. Because ValueChanged does not tell user edits from code, it
        /// also fires when a threshold is changed in code.
        /// </summary>
        public event EventHandler DataChangedEvent;
        /// <summary>
        /// True from a user edit until the next UpdateView or UpdateData.
        /// </summary>
        public bool IsDirty { get { return m_isDirty; } }

        /// <summary>
        /// Pushes the stored settings into the controls. The order matters. EnableUIFeatures may
        /// mark every setting IsDisabled before CheckRowDisabledState reads that flag. The ranges
        /// are set before values are populated so each value is placed against the current Minimum
        /// and Maximum. Dirty is cleared last because populating thresholds raises ValueChanged,
        /// which marks the view dirty.
        /// </summary>
        public void UpdateView()
        {
            try
            {
                EnableUIFeatures();

                // set the min/max values
                SetMinMaxInputRanges();

                foreach (CFloatAlarmControls alarmControls in m_tableControls.Values)
                {
                    // The loop stops at the first row missing a control, so the rows after it are
                    // not populated in this pass.
                    if (null == alarmControls) { break; }
                    // Every row the loop reaches gets its unit text, including rows with no stored
                    // setting.
                    alarmControls.m_unitsLabel.Text = CFloatAlarmSettings.GetThresholdUnitsText(alarmControls.m_alarmType);

                    if (null == alarmControls.m_alarmEnable) { break; }
                    if (null == alarmControls.m_threshold) { break; }

                    CFloatAlarmSettings alarmSettings = null;
                    m_alarms.TryGetValue(alarmControls.m_alarmType, out alarmSettings);
                    // Rows with no stored setting keep whatever the controls already show.
                    if (null == alarmSettings) { continue; }

                    // Returns true only when the setting was flagged IsDisabled, for example by
                    // EnableUIFeatures on an offline-database connection.
                    bool rowDisabled = CheckRowDisabledState(alarmControls, alarmSettings);

                    // Uses the helper rather than assigning Value directly. NumericUpDown throws
                    // when Value is outside Minimum..Maximum.
                    BLUI.UIHelper.PopulateCtrlWithinMinMaxRange(alarmControls.m_threshold, alarmSettings.ThresholdValue);
                    // Setting Checked in code raises no Click, so none of the click handlers run
                    // here. The critical/maintenance pairing is not enforced, both contact boxes
                    // show exactly what the setting holds, and these lines do not mark the view
                    // dirty.
                    alarmControls.m_alarmEnable.Checked = alarmSettings.AlarmEnabled;
                    alarmControls.m_reportEnable.Checked = alarmSettings.ReportEnabled;
                    alarmControls.m_criticalContact.Checked = alarmSettings.CriticalContact;
                    alarmControls.m_maintenanceContact.Checked = alarmSettings.MaintenanceContact;
                    alarmControls.m_latchEvent.Checked = alarmSettings.LatchEvent;
                    // 17512 - making the settings's assigned value optional as Minis dont use it.
                    if (alarmControls.m_individualThresholdAssign != null)
                    {
                        alarmControls.m_individualThresholdAssign.Checked = alarmSettings.IndividualThresholdAssigned;
                        // The Assign button is enabled only while its row's assign checkbox is
                        // checked.
                        alarmControls.m_AssignButton.Enabled = alarmControls.m_individualThresholdAssign.Checked;
                    }

                    // Disabled rows keep every control disabled. Running the enable rules on them
                    // would re-enable controls based on the Alarm Enable state.
                    if (false == rowDisabled) { ApplyEnableDisableRules(alarmControls.m_alarmEnable); }
                }


                // Programmatic changes above raise ValueChanged and mark the view dirty. Clearing
                // the flag here means a freshly loaded view is not reported as modified.
                m_isDirty = false;
            }
            catch (Exception exc)
            {
                // An exception ends the whole pass. Rows already populated keep their new values,
                // the rest are untouched, and the dirty flag is not cleared.
                Debug.WriteLine("Exception in Setup_FloatAlarms::UpdateView():");
                Debug.WriteLine(exc.Message);
            }
        }


        /// <summary>
        /// On an OLM connection, the whole table, its labels and the Apply button are disabled.
        /// Every stored setting is also flagged IsDisabled, so CheckRowDisabledState later shows
        /// each row as N/A.
        /// </summary>
        private void EnableUIFeatures()
        {
            // Failures go to Trace and leave the controls in whatever state they had reached.
            try
            {
                // The connection type of the shared controller's current session decides the lock
                // state for the whole panel.
                SystemController.SystemControllerClass sysController = SystemController.SystemControllerClass.Instance;
                // The controls are enabled exactly when the connection type is anything other than
                // OLM.
                bool enableControls = false == (sysController.ActiveSessionInfo.ConnectionType == BLayer.VOW.Entities.ConnectionTypeEnum.OfflineDatabase);

                // Assign buttons are not touched here. Their enabled state comes from UpdateView,
                // CheckRowDisabledState and ApplyEnableDisableRules.
                foreach (CFloatAlarmControls alarmControls in m_tableControls.Values)
                {
                    // Every input gets the same flag here. Per-row IsDisabled handling comes
                    // later, in CheckRowDisabledState.
                    alarmControls.m_alarmEnable.Enabled = enableControls;
                    alarmControls.m_criticalContact.Enabled = enableControls;
                    alarmControls.m_latchEvent.Enabled = enableControls;
                    alarmControls.m_maintenanceContact.Enabled = enableControls;
                    alarmControls.m_reportEnable.Enabled = enableControls;
                    alarmControls.m_threshold.Enabled = enableControls;

                    // 17512 -make this control optional - as it is not available on Minis
                    if (alarmControls.m_individualThresholdAssign != null)
                    {
                        alarmControls.m_individualThresholdAssign.Enabled = enableControls;
                    }
                    
                }

                // Header, name and unit labels follow the same enabled state as the inputs.
                foreach (Control ctrl in tableLayoutPanel1.Controls)  { if (ctrl is Label) { ctrl.Enabled = enableControls; } }

                // The Apply box is disabled together with the inputs, so a disabled box receives
                // no clicks and OnCommitSelected is not raised while the panel is locked.
                picCommit.Enabled = enableControls;

                if (false == enableControls)
                {
                    // Only ever sets IsDisabled to true. Leaving OLM does not clear the flag here.
                    foreach (CFloatAlarmSettings alarmSettings in m_alarms.Values) { alarmSettings.IsDisabled = false == enableControls; }
                }
            }
            catch (Exception exc) { Trace.WriteLine(exc.ToString()); }
        }

        /// <summary>
        /// Sets the allowed threshold range by alarm type. Voltage rows accept -20 to 1000,
        /// resistance rows 0 to 65000. Temperature rows accept 0 to 200 passed through the user's
        /// temperature preference, so their bounds follow the display unit. The cases for ambient,
        /// overall voltage and current types cover alarm types that have no row in this panel's
        /// table.
        /// </summary>
        private void SetMinMaxInputRanges()
        {
            // Errors are only written to Debug output. Rows after the failing one keep their
            // earlier range.
            try
            {
                foreach (CFloatAlarmControls alarmControls in m_tableControls.Values)
                {
                    // Alarm types with no case below keep the Minimum and Maximum they already
                    // had.
                    switch (alarmControls.m_alarmType)
                    {
                        case Enum_AlarmType.LowCellVoltage:
                            {
                                // Voltage bounds match the designer values, where the decimal bits
                                // with the sign flag mean -20.
                                alarmControls.m_threshold.Minimum = -20.0m;
                                alarmControls.m_threshold.Maximum = 1000.0m;
                                break;
                            }
                        case Enum_AlarmType.HighCellVoltage:
                            {
                                alarmControls.m_threshold.Minimum = -20.0m;
                                alarmControls.m_threshold.Maximum = 1000.0m;
                                break;
                            }
                        // When a new Minimum is above the current Value, NumericUpDown raises
                        // Value to the Minimum and fires ValueChanged, which marks the view dirty.
                        // UpdateView clears the flag afterwards.
                        case Enum_AlarmType.LowCellTemp:
                            {
                                // The bounds are converted, so the same 0..200 range appears in
                                // whatever unit UserPreferences is set to.
                                alarmControls.m_threshold.Minimum = (decimal)BLayer.Misc.UserPreferences.Instance.GetConvertedTemperature(0.0, false);
                                alarmControls.m_threshold.Maximum = (decimal)BLayer.Misc.UserPreferences.Instance.GetConvertedTemperature(200.0, false);
                                break;
                            }
                        case Enum_AlarmType.HighCellTemp:
                            {
                                alarmControls.m_threshold.Minimum = (decimal)BLayer.Misc.UserPreferences.Instance.GetConvertedTemperature(0.0, false);
                                alarmControls.m_threshold.Maximum = (decimal)BLayer.Misc.UserPreferences.Instance.GetConvertedTemperature(200.0, false);
                                break;
                            }
                        // Resistance rows already have a maximum of 65000 from the designer. This
                        // runtime value is the one that counts, because it is applied again on
                        // every UpdateView.
                        case Enum_AlarmType.LowCellResistance:
                            {
                                alarmControls.m_threshold.Minimum = new decimal(0);
                                alarmControls.m_threshold.Maximum = new decimal(65000);
                                break;
                            }
                        case Enum_AlarmType.HighCellResistance:
                            {
                                alarmControls.m_threshold.Minimum = new decimal(0);
                                alarmControls.m_threshold.Maximum = new decimal(65000);
                                break;
                            }
                        case Enum_AlarmType.HighIntercellResistance:
                            {
                                alarmControls.m_threshold.Minimum = new decimal(0);
                                alarmControls.m_threshold.Maximum = new decimal(65000);
                                break;
                            }
                        case Enum_AlarmType.HighIntertierResistance:
                            {
                                alarmControls.m_threshold.Minimum = new decimal(0);
                                alarmControls.m_threshold.Maximum = new decimal(65000);
                                break;
                            }
                        case Enum_AlarmType.LowAmbientTemperature:
                        case Enum_AlarmType.LowAmbientTemperature2:
                            {
                                alarmControls.m_threshold.Minimum = (decimal)BLayer.Misc.UserPreferences.Instance.GetConvertedTemperature(0.0, false);
                                alarmControls.m_threshold.Maximum = (decimal)BLayer.Misc.UserPreferences.Instance.GetConvertedTemperature(200.0, false);
                                break;
                            }
                        case Enum_AlarmType.HighAmbientTemperature:
                        case Enum_AlarmType.HighAmbientTemperature2:
                            {
                                alarmControls.m_threshold.Minimum = (decimal)BLayer.Misc.UserPreferences.Instance.GetConvertedTemperature(0.0, false);
                                alarmControls.m_threshold.Maximum = (decimal)BLayer.Misc.UserPreferences.Instance.GetConvertedTemperature(200.0, false);
                                break;
                            }
                        case Enum_AlarmType.LowOverallVoltage:
                            {
                                alarmControls.m_threshold.Minimum = new decimal(0);
                                alarmControls.m_threshold.Maximum = new decimal(1000);
                                break;
                            }
                        case Enum_AlarmType.HighOverallVoltage:
                            {
                                alarmControls.m_threshold.Minimum = new decimal(0);
                                alarmControls.m_threshold.Maximum = new decimal(1000);
                                break;
                            }
                        case Enum_AlarmType.HighStringCurrent:
                            {
                                alarmControls.m_threshold.Minimum = new decimal(-40000);
                                alarmControls.m_threshold.Maximum = new decimal(40000);
                                break;
                            }
                        case Enum_AlarmType.LowFloatCurrent:
                            {
                                alarmControls.m_threshold.Minimum = new decimal(-5000);
                                alarmControls.m_threshold.Maximum = new decimal(5000);
                                break;
                            }
                        case Enum_AlarmType.HighFloatCurrent:
                            {
                                alarmControls.m_threshold.Minimum = new decimal(0);
                                alarmControls.m_threshold.Maximum = new decimal(5000);
                                break;
                            }
                        case Enum_AlarmType.HighRippleCurrent:
                            {
                                alarmControls.m_threshold.Minimum = new decimal(0);
                                alarmControls.m_threshold.Maximum = new decimal(4000);
                                break;
                            }
                    }
                }
            }
            catch (Exception exc)
            {
                Debug.WriteLine("Exception in Setup_FloatAlarms::SetMinMaxInputRanges():");
                Debug.WriteLine(exc.Message);
            }
        }

        /// <summary>
        /// Enables or disables every control in a row from alarmSettings.IsDisabled and returns
        /// true when the row is disabled. A disabled row shows "N/A" as its unit text in place of
        /// the units text set just before.
        /// </summary>
        private bool CheckRowDisabledState(CFloatAlarmControls row, CFloatAlarmSettings alarmSettings)
        {
            // rowEnabled is the inverse of IsDisabled, so a setting whose flag was never set gets
            // an editable row.
            bool rowEnabled = !alarmSettings.IsDisabled;
            row.m_threshold.Enabled = rowEnabled;
            row.m_alarmEnable.Enabled = rowEnabled;
            row.m_reportEnable.Enabled = rowEnabled;
            row.m_criticalContact.Enabled = rowEnabled;
            row.m_maintenanceContact.Enabled = rowEnabled;
            row.m_latchEvent.Enabled = rowEnabled;
            
            // 17512 -make this control optional. Applies to only older type Plus panels 
            if (row.m_individualThresholdAssign != null)
            {
                row.m_individualThresholdAssign.Enabled = rowEnabled;
            }

            // The Assign button is optional, like the assign checkbox, and gets the same enabled
            // state when present.
            if (row.m_AssignButton != null)
            {
                row.m_AssignButton.Enabled = rowEnabled;
            }

            row.m_unitsLabel.Enabled = rowEnabled;
            if (false == rowEnabled)
            {
                // Overwrites the unit text set earlier in UpdateView for this row.
                row.m_unitsLabel.Text = "N/A";
            }

            // For example, IsDisabled true gives rowEnabled false: every control is disabled, the
            // unit text becomes N/A, and true is returned so UpdateView skips the enable rules.
            return !rowEnabled;
        }


        /// <summary>
        /// Copies the control state back into the settings objects held in m_alarms. These are the
        /// same instances passed to SetAlarm, so callers holding them see the new values. Alarm
        /// types with no stored setting are skipped. The dirty flag is cleared afterwards.
        /// </summary>
        public void UpdateData()
        {
            CFloatAlarmSettings alarmSettings;

            foreach (CFloatAlarmControls alarmControls in m_tableControls.Values)
            {
                // A null entry ends the copy and leaves the remaining settings unchanged. The
                // dirty flag is still cleared below.
                if (null == alarmControls) { break; }

                alarmSettings = null;
                m_alarms.TryGetValue(alarmControls.m_alarmType, out alarmSettings);
                // Types with no stored setting are skipped, so UpdateData never adds entries to
                // m_alarms.
                if (null == alarmSettings) { continue; }

                // The decimal threshold is narrowed to float, so very fine decimal values can
                // round.
                alarmSettings.ThresholdValue = (float) alarmControls.m_threshold.Value;
                alarmSettings.AlarmEnabled = alarmControls.m_alarmEnable.Checked;
                alarmSettings.ReportEnabled = alarmControls.m_reportEnable.Checked;
                alarmSettings.CriticalContact = alarmControls.m_criticalContact.Checked;
                alarmSettings.MaintenanceContact = alarmControls.m_maintenanceContact.Checked;
                alarmSettings.LatchEvent = alarmControls.m_latchEvent.Checked;
                // 17512 - making the settings's assigned value optional as Minis dont use it.
                if (alarmControls.m_individualThresholdAssign != null)
                {
                    // For a row without an assign checkbox, the setting keeps its previous
                    // IndividualThresholdAssigned. GetAlarm reports false for such rows instead.
                    alarmSettings.IndividualThresholdAssigned = alarmControls.m_individualThresholdAssign.Checked;
                }
            }

            // Cleared even when no row was copied, for example before any SetAlarm call.
            m_isDirty = false;
        }

        /// <summary>
        /// Always returns Passed. Range limits are enforced only by the NumericUpDown Minimum and
        /// Maximum.
        /// </summary>
        public ViewValidationResult ValidateUserInput()
        {
            ViewValidationResult result = new ViewValidationResult(ViewValidationResult.ResultEnum.enPassed, "", "");
            return result;
        }

        /// <summary>
        /// Attaches or detaches the change handlers for every row. The constructor attaches them
        /// once, outside the designer.
        /// </summary>
        public void EnableEvents(bool b_enabled)
        {
            CFloatAlarmControls alarmControl;
            // true attaches and false detaches. Both branches walk the same rows, so one false
            // call undoes exactly one earlier true call.
            if (b_enabled)
            {
                foreach (CFloatAlarmControls alarmControls in m_tableControls.Values)
                {
                    alarmControl = alarmControls;

                    // A null entry stops the attach for all remaining rows.
                    if (null == alarmControl) { break; }

                    // Unlike Click, ValueChanged also fires when code sets Value, so threshold
                    // writes and range clamping in UpdateView reach OnDataChanged.
                    alarmControl.m_threshold.ValueChanged += new EventHandler(m_threshold_ValueChanged);
                    // Checkboxes listen to Click, so Checked changes made in code stay silent.
                    alarmControl.m_alarmEnable.Click += new EventHandler(m_alarmEnable_Click);
                    alarmControl.m_reportEnable.Click += new EventHandler(m_reportEnable_Click);
                    alarmControl.m_criticalContact.Click += new EventHandler(m_criticalContact_Click);
                    alarmControl.m_maintenanceContact.Click += new EventHandler(m_maintenanceContact_Click);
                    alarmControl.m_latchEvent.Click += new EventHandler(m_latchEvent_Click);

                    // 17512 - making the AssignButton optional. 
                    if (alarmControl.m_individualThresholdAssign != null)
                    {
                        alarmControl.m_individualThresholdAssign.Click += new EventHandler(m_individualThresholdAssign_Click);
                    }

                    // 17512 - making the AssignButton optional. 
                    if (alarmControl.m_AssignButton != null)
                    {
                        alarmControl.m_AssignButton.Click += new EventHandler(Individual_Click);
                    }
                }
            }
            else
            {
                foreach (CFloatAlarmControls alarmControls in m_tableControls.Values)
                {
                    alarmControl = alarmControls;

                    if (null == alarmControl) { break; }

                    // A new delegate over the same method and target compares equal, so -= removes
                    // one matching subscription added by +=.
                    alarmControl.m_threshold.ValueChanged -= new EventHandler(m_threshold_ValueChanged);
                    alarmControl.m_alarmEnable.Click -= new EventHandler(m_alarmEnable_Click);
                    alarmControl.m_reportEnable.Click -= new EventHandler(m_reportEnable_Click);
                    alarmControl.m_criticalContact.Click -= new EventHandler(m_criticalContact_Click);
                    alarmControl.m_maintenanceContact.Click -= new EventHandler(m_maintenanceContact_Click);
                    alarmControl.m_latchEvent.Click -= new EventHandler(m_latchEvent_Click);

                    // 17512 - making the AssignButton optional. 
                    if (alarmControl.m_individualThresholdAssign != null)
                    {
                        alarmControl.m_individualThresholdAssign.Click -= new EventHandler(m_individualThresholdAssign_Click);
                    }

                    // 17512 - making the AssignButton optional. 
                    if (alarmControl.m_AssignButton != null)
                    {
                        alarmControl.m_AssignButton.Click -= new EventHandler(Individual_Click);
                    }
                }
            }
        }

        /// <summary>
        /// Every user edit goes through here. It sets the dirty flag and raises DataChangedEvent.
        /// </summary>
        private void OnDataChanged()
        {
            // The flag is set before the event is raised, so handlers already see IsDirty as true.
            m_isDirty = true;
            if (DataChangedEvent != null) { DataChangedEvent(this, EventArgs.Empty); }
        }

        /// <summary>
        /// Toggling the assign checkbox switches the row between its global and individual
        /// thresholds, so the enable rules run before the change is reported.
        /// </summary>
        void m_individualThresholdAssign_Click(object sender, EventArgs e)
        {
            // For example, checking the assign box disables the row's global threshold, and
            // unchecking it re-enables the threshold.
            ApplyEnableDisableRules(sender);

            OnDataChanged();
        }

        /// <summary>
        /// Latch, report and threshold edits only mark the view dirty and have no other side
        /// effects.
        /// </summary>
        void m_latchEvent_Click(object sender, EventArgs e) { OnDataChanged(); }

        /// <summary>
        /// Maps a control to its alarm row by parsing its Tag as an integer and casting it to
        /// Enum_AlarmType. A Tag of "3" yields the enum member whose value is 3. A missing or
        /// non-numeric Tag yields None, and callers then find no row and return. This lookup only
        /// works while the Tag strings set in InitializeComponent match the enum values of the
        /// alarm types registered in InitializeTableControls.
        /// </summary>
        private Enum_AlarmType GetAlarmTypeFromCtrlTag(Control ctrl)
        {
            // None is the result for any control whose Tag is missing or does not parse.
            Enum_AlarmType alarmType = Enum_AlarmType.None;
            int alarmIntValue = -1;
            if (ctrl.Tag != null)
            {
                // For example, a Tag of "abc" fails to parse and None is returned, while a Tag of
                // "42" parses to 42.
                if (int.TryParse(ctrl.Tag.ToString(), out alarmIntValue))
                {
                    // The cast accepts any integer, even one with no named enum member. Such a
                    // value finds no row in m_tableControls.
                    alarmType = (Enum_AlarmType)alarmIntValue;
                }
            }
            return alarmType;
        }
        
        // Text="Maintenance\r\nContact", checking this clears Critical, unchecking it checks Critical.
        void m_maintenanceContact_Click(object sender, EventArgs e)
        {
            CheckBox ctrl = sender as CheckBox;
            if (null == ctrl){return;}
            // All controls in a row carry the same Tag, so the contact box leads to the row that
            // holds its partner.
            Enum_AlarmType alarmType = this.GetAlarmTypeFromCtrlTag(ctrl);
            CFloatAlarmControls alarmControls = null;
            m_tableControls.TryGetValue(alarmType, out alarmControls);
            if (null == alarmControls){return;}

            // Click comes from user clicks only and is raised after the CheckBox has toggled, so
            // ctrl.Checked is already the new state.
            if (true == ctrl.Checked)
            {
                // Setting the partner's Checked in code raises no Click on it, so the two contact
                // handlers never call each other.
                alarmControls.m_criticalContact.Checked = false;
            }
            else
            {
                alarmControls.m_criticalContact.Checked = true;
            }
            // For example, with Critical checked and Maintenance unchecked, the user checks
            // Maintenance: Critical is cleared and one change is reported.
            OnDataChanged();
        }

        // Text="Critical\r\nContact", checking this clears Maintenance, unchecking it checks Maintenance.
        void m_criticalContact_Click(object sender, EventArgs e)
        {
            CheckBox ctrl = sender as CheckBox;
            if (null == ctrl) { return; }
            Enum_AlarmType alarmType = this.GetAlarmTypeFromCtrlTag( ctrl);
            CFloatAlarmControls alarmControls = null;
            m_tableControls.TryGetValue(alarmType, out alarmControls);
            if (null == alarmControls) { return; }

            // For example, unchecking Critical checks Maintenance, so this click never leaves the
            // row with both contacts cleared.
            if (true == ctrl.Checked)
            {
                alarmControls.m_maintenanceContact.Checked = false;
            }
            else
            {
                alarmControls.m_maintenanceContact.Checked = true;
            }
            OnDataChanged();
        }

        void m_reportEnable_Click(object sender, EventArgs e) { OnDataChanged(); }

        /// <summary>
        /// Re-applies the row's enable rules so the dependent checkboxes follow Alarm Enable, then
        /// marks the view dirty.
        /// </summary>
        void m_alarmEnable_Click(object sender, EventArgs e)
        {
            ApplyEnableDisableRules(sender);
            OnDataChanged();
        }

        /// <summary>
        /// Also fires for Value changes made in code, including clamping when a range is set.
        /// </summary>
        void m_threshold_ValueChanged(object sender, EventArgs e) { OnDataChanged(); }

        /// <summary>
        /// Records which row's Assign button was clicked and raises OnIndividualSelected for that
        /// alarm type. Nothing in this panel is changed and it is not marked dirty.
        /// </summary>
        void Individual_Click(object sender, EventArgs e)
        {
            // Only PictureBox senders are handled. Any other sender returns without changing the
            // selection.
            PictureBox ctrl = sender as PictureBox;
            if (null == ctrl) { return; }

            Enum_AlarmType alarmType = this.GetAlarmTypeFromCtrlTag(ctrl);
            // Recorded even when the Tag does not parse, so the selection can become None, and the
            // event below still fires with None.
            m_selectedAlarmType = alarmType;

            if (OnIndividualSelected != null) { OnIndividualSelected(this, new CIndividualAlarmSelectedEventArgs(alarmType)); }
        }




        /// <summary>
        /// Derives the enabled state of a row from its Alarm Enable and assign checkboxes. Report,
        /// critical, maintenance and latch follow Alarm Enable. The global threshold is disabled
        /// while an individual threshold is assigned. The Assign button needs both Alarm Enable and
        /// the assign checkbox to be checked.
        /// </summary>
        private void ApplyEnableDisableRules(object sender)
        {
            // Works from any checkbox in the row, because all of them carry the same Tag.
            // UpdateView passes the Alarm Enable box.
            CheckBox ctrl = sender as CheckBox;
            if (null == ctrl) { return; }
            Enum_AlarmType alarmType = this.GetAlarmTypeFromCtrlTag(ctrl);
            CFloatAlarmControls alarmControlsControl = null;
            m_tableControls.TryGetValue(alarmType, out alarmControlsControl);
            if (null == alarmControlsControl) { return; }

            alarmControlsControl.m_reportEnable.Enabled = alarmControlsControl.m_alarmEnable.Checked;
            alarmControlsControl.m_criticalContact.Enabled = alarmControlsControl.m_alarmEnable.Checked;
            alarmControlsControl.m_maintenanceContact.Enabled = alarmControlsControl.m_alarmEnable.Checked;
            alarmControlsControl.m_latchEvent.Enabled = alarmControlsControl.m_alarmEnable.Checked;
            // 17512, making m_individualThresholdAssign optional. 
            if (alarmControlsControl.m_individualThresholdAssign != null)
            {
                alarmControlsControl.m_individualThresholdAssign.Enabled = alarmControlsControl.m_alarmEnable.Checked;
                // Depends only on the assign checkbox, not on Alarm Enable. For example, Alarm
                // Enable off with assign checked leaves the threshold disabled, while both off
                // leaves it enabled.
                alarmControlsControl.m_threshold.Enabled = !alarmControlsControl.m_individualThresholdAssign.Checked;
            }
            // For example, Alarm Enable on and assign on enables the Assign button, and either one
            // off disables it.
            if (alarmControlsControl.m_AssignButton != null)
            {
                alarmControlsControl.m_AssignButton.Enabled = alarmControlsControl.m_alarmEnable.Checked && alarmControlsControl.m_individualThresholdAssign.Checked;
            }
        }

        /// <summary>
        /// Disposes components only on an explicit dispose and only when it exists. The base call
        /// then releases the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a 10 by 10 table. Row 0 holds headers and rows 1 to 8 hold one alarm each. Column
        /// 0 shows names, 1 units, 2 the threshold, 3 to 8 checkboxes and 9 the Assign boxes. Each
        /// input, unit label and Assign box has a Tag equal to its row number. The designer gives
        /// the temperature rows a maximum of 500 and the voltage rows three decimal places.
        /// SetMinMaxInputRanges replaces these ranges at runtime.
        /// </summary>
        private void InitializeComponent()
        {
            this.label5 = new Label();
            this.picCommit = new PictureBox();
            this.groupBox1 = new GroupBox();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.AlarmThreshold1 = new NumericUpDown();
            this.Individual8 = new PictureBox();
            this.Individual6 = new PictureBox();
            this.Individual5 = new PictureBox();
            this.AlarmThreshold3 = new NumericUpDown();
            this.UnitsLabel2 = new Label();
            this.UnitsLabel1 = new Label();
            this.label9 = new Label();
            this.AlarmThreshold8 = new NumericUpDown();
            this.label8 = new Label();
            this.label7 = new Label();
            this.label6 = new Label();
            this.Individual4 = new PictureBox();
            this.label4 = new Label();
            this.label3 = new Label();
            this.Individual3 = new PictureBox();
            this.label1 = new Label();
            this.lblUnits = new Label();
            this.AlarmThreshold7 = new NumericUpDown();
            this.label2 = new Label();
            this.AlarmThreshold6 = new NumericUpDown();
            this.AlarmThreshold5 = new NumericUpDown();
            this.AlarmThreshold4 = new NumericUpDown();
            this.Individual2 = new PictureBox();
            this.AlarmEnable1 = new CheckBox();
            this.ReportEnable1 = new CheckBox();
            this.Individual1 = new PictureBox();
            this.Critical1 = new CheckBox();
            this.Maint1 = new CheckBox();
            this.Latch1 = new CheckBox();
            this.AlarmThreshold2 = new NumericUpDown();
            this.Setting6 = new CheckBox();
            this.Setting1 = new CheckBox();
            this.AlarmEnable2 = new CheckBox();
            this.Setting5 = new CheckBox();
            this.ReportEnable2 = new CheckBox();
            this.Critical2 = new CheckBox();
            this.Maint2 = new CheckBox();
            this.Latch2 = new CheckBox();
            this.Setting4 = new CheckBox();
            this.Latch6 = new CheckBox();
            this.Setting2 = new CheckBox();
            this.AlarmEnable3 = new CheckBox();
            this.ReportEnable3 = new CheckBox();
            this.Maint3 = new CheckBox();
            this.Latch5 = new CheckBox();
            this.Setting3 = new CheckBox();
            this.Latch3 = new CheckBox();
            this.AlarmEnable4 = new CheckBox();
            this.ReportEnable4 = new CheckBox();
            this.Critical4 = new CheckBox();
            this.Latch4 = new CheckBox();
            this.Maint4 = new CheckBox();
            this.AlarmEnable5 = new CheckBox();
            this.ReportEnable5 = new CheckBox();
            this.Critical5 = new CheckBox();
            this.Maint5 = new CheckBox();
            this.AlarmEnable6 = new CheckBox();
            this.ReportEnable6 = new CheckBox();
            this.Critical6 = new CheckBox();
            this.Maint6 = new CheckBox();
            this.AlarmEnable7 = new CheckBox();
            this.ReportEnable7 = new CheckBox();
            this.Critical7 = new CheckBox();
            this.Latch7 = new CheckBox();
            this.Setting7 = new CheckBox();
            this.AlarmEnable8 = new CheckBox();
            this.ReportEnable8 = new CheckBox();
            this.Critical8 = new CheckBox();
            this.Maint8 = new CheckBox();
            this.Latch8 = new CheckBox();
            this.Setting8 = new CheckBox();
            this.Individual7 = new PictureBox();
            this.lblAlarmName = new Label();
            this.Critical3 = new CheckBox();
            this.AlarmLabel2 = new Label();
            this.AlarmLabel1 = new Label();
            this.AlarmLabel3 = new Label();
            this.AlarmLabel4 = new Label();
            this.AlarmLabel5 = new Label();
            this.AlarmLabel6 = new Label();
            this.AlarmLabel7 = new Label();
            this.AlarmLabel8 = new Label();
            this.UnitsLabel3 = new Label();
            this.UnitsLabel4 = new Label();
            this.UnitsLabel5 = new Label();
            this.UnitsLabel6 = new Label();
            this.UnitsLabel7 = new Label();
            this.UnitsLabel8 = new Label();
            this.Maint7 = new CheckBox();
            this.helpProvider1 = new HelpProvider();
            ((ISupportInitialize)(this.picCommit)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)(this.AlarmThreshold1)).BeginInit();
            ((ISupportInitialize)(this.Individual8)).BeginInit();
            ((ISupportInitialize)(this.Individual6)).BeginInit();
            ((ISupportInitialize)(this.Individual5)).BeginInit();
            ((ISupportInitialize)(this.AlarmThreshold3)).BeginInit();
            ((ISupportInitialize)(this.AlarmThreshold8)).BeginInit();
            ((ISupportInitialize)(this.Individual4)).BeginInit();
            ((ISupportInitialize)(this.Individual3)).BeginInit();
            ((ISupportInitialize)(this.AlarmThreshold7)).BeginInit();
            ((ISupportInitialize)(this.AlarmThreshold6)).BeginInit();
            ((ISupportInitialize)(this.AlarmThreshold5)).BeginInit();
            ((ISupportInitialize)(this.AlarmThreshold4)).BeginInit();
            ((ISupportInitialize)(this.Individual2)).BeginInit();
            ((ISupportInitialize)(this.Individual1)).BeginInit();
            ((ISupportInitialize)(this.AlarmThreshold2)).BeginInit();
            ((ISupportInitialize)(this.Individual7)).BeginInit();
            this.SuspendLayout();
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new Font("Verdana", 20F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = Color.White;
            this.label5.Location = new Point(24, 15);
            this.label5.Name = "label5";
            this.label5.Size = new Size(383, 32);
            this.label5.TabIndex = 100;
            this.label5.Text = "Cell Alarm Thresholds View";
            // 
            // picCommit
            // 
            this.picCommit.Location = new Point(541, 15);
            this.picCommit.Name = "picCommit";
            this.picCommit.Size = new Size(122, 34);
            this.picCommit.TabIndex = 99;
            this.picCommit.TabStop = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tableLayoutPanel1);
            this.groupBox1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.ForeColor = Color.White;
            this.groupBox1.Location = new Point(30, 75);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(833, 324);
            this.groupBox1.TabIndex = 98;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Alarm Thresholds";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoScroll = true;
            this.tableLayoutPanel1.ColumnCount = 10;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 144F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 90F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 95F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 74F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 85F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 65F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 91F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 65F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 84F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.AlarmThreshold1, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.Individual8, 9, 8);
            this.tableLayoutPanel1.Controls.Add(this.Individual6, 9, 6);
            this.tableLayoutPanel1.Controls.Add(this.Individual5, 9, 5);
            this.tableLayoutPanel1.Controls.Add(this.AlarmThreshold3, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.UnitsLabel2, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.UnitsLabel1, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.label9, 9, 0);
            this.tableLayoutPanel1.Controls.Add(this.AlarmThreshold8, 2, 8);
            this.tableLayoutPanel1.Controls.Add(this.label8, 8, 0);
            this.tableLayoutPanel1.Controls.Add(this.label7, 7, 0);
            this.tableLayoutPanel1.Controls.Add(this.label6, 6, 0);
            this.tableLayoutPanel1.Controls.Add(this.Individual4, 9, 4);
            this.tableLayoutPanel1.Controls.Add(this.label4, 5, 0);
            this.tableLayoutPanel1.Controls.Add(this.label3, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.Individual3, 9, 3);
            this.tableLayoutPanel1.Controls.Add(this.label1, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblUnits, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.AlarmThreshold7, 2, 7);
            this.tableLayoutPanel1.Controls.Add(this.label2, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.AlarmThreshold6, 2, 6);
            this.tableLayoutPanel1.Controls.Add(this.AlarmThreshold5, 2, 5);
            this.tableLayoutPanel1.Controls.Add(this.AlarmThreshold4, 2, 4);
            this.tableLayoutPanel1.Controls.Add(this.Individual2, 9, 2);
            this.tableLayoutPanel1.Controls.Add(this.AlarmEnable1, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.ReportEnable1, 4, 1);
            this.tableLayoutPanel1.Controls.Add(this.Individual1, 9, 1);
            this.tableLayoutPanel1.Controls.Add(this.Critical1, 5, 1);
            this.tableLayoutPanel1.Controls.Add(this.Maint1, 6, 1);
            this.tableLayoutPanel1.Controls.Add(this.Latch1, 7, 1);
            this.tableLayoutPanel1.Controls.Add(this.AlarmThreshold2, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.Setting6, 8, 6);
            this.tableLayoutPanel1.Controls.Add(this.Setting1, 8, 1);
            this.tableLayoutPanel1.Controls.Add(this.AlarmEnable2, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this.Setting5, 8, 5);
            this.tableLayoutPanel1.Controls.Add(this.ReportEnable2, 4, 2);
            this.tableLayoutPanel1.Controls.Add(this.Critical2, 5, 2);
            this.tableLayoutPanel1.Controls.Add(this.Maint2, 6, 2);
            this.tableLayoutPanel1.Controls.Add(this.Latch2, 7, 2);
            this.tableLayoutPanel1.Controls.Add(this.Setting4, 8, 4);
            this.tableLayoutPanel1.Controls.Add(this.Latch6, 7, 6);
            this.tableLayoutPanel1.Controls.Add(this.Setting2, 8, 2);
            this.tableLayoutPanel1.Controls.Add(this.AlarmEnable3, 3, 3);
            this.tableLayoutPanel1.Controls.Add(this.ReportEnable3, 4, 3);
            this.tableLayoutPanel1.Controls.Add(this.Maint3, 6, 3);
            this.tableLayoutPanel1.Controls.Add(this.Latch5, 7, 5);
            this.tableLayoutPanel1.Controls.Add(this.Setting3, 8, 3);
            this.tableLayoutPanel1.Controls.Add(this.Latch3, 7, 3);
            this.tableLayoutPanel1.Controls.Add(this.AlarmEnable4, 3, 4);
            this.tableLayoutPanel1.Controls.Add(this.ReportEnable4, 4, 4);
            this.tableLayoutPanel1.Controls.Add(this.Critical4, 5, 4);
            this.tableLayoutPanel1.Controls.Add(this.Latch4, 7, 4);
            this.tableLayoutPanel1.Controls.Add(this.Maint4, 6, 4);
            this.tableLayoutPanel1.Controls.Add(this.AlarmEnable5, 3, 5);
            this.tableLayoutPanel1.Controls.Add(this.ReportEnable5, 4, 5);
            this.tableLayoutPanel1.Controls.Add(this.Critical5, 5, 5);
            this.tableLayoutPanel1.Controls.Add(this.Maint5, 6, 5);
            this.tableLayoutPanel1.Controls.Add(this.AlarmEnable6, 3, 6);
            this.tableLayoutPanel1.Controls.Add(this.ReportEnable6, 4, 6);
            this.tableLayoutPanel1.Controls.Add(this.Critical6, 5, 6);
            this.tableLayoutPanel1.Controls.Add(this.Maint6, 6, 6);
            this.tableLayoutPanel1.Controls.Add(this.AlarmEnable7, 3, 7);
            this.tableLayoutPanel1.Controls.Add(this.ReportEnable7, 4, 7);
            this.tableLayoutPanel1.Controls.Add(this.Critical7, 5, 7);
            this.tableLayoutPanel1.Controls.Add(this.Latch7, 7, 7);
            this.tableLayoutPanel1.Controls.Add(this.Setting7, 8, 7);
            this.tableLayoutPanel1.Controls.Add(this.AlarmEnable8, 3, 8);
            this.tableLayoutPanel1.Controls.Add(this.ReportEnable8, 4, 8);
            this.tableLayoutPanel1.Controls.Add(this.Critical8, 5, 8);
            this.tableLayoutPanel1.Controls.Add(this.Maint8, 6, 8);
            this.tableLayoutPanel1.Controls.Add(this.Latch8, 7, 8);
            this.tableLayoutPanel1.Controls.Add(this.Setting8, 8, 8);
            this.tableLayoutPanel1.Controls.Add(this.Individual7, 9, 7);
            this.tableLayoutPanel1.Controls.Add(this.lblAlarmName, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.Critical3, 5, 3);
            this.tableLayoutPanel1.Controls.Add(this.AlarmLabel2, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.AlarmLabel1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.AlarmLabel3, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.AlarmLabel4, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.AlarmLabel5, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.AlarmLabel6, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.AlarmLabel7, 0, 7);
            this.tableLayoutPanel1.Controls.Add(this.AlarmLabel8, 0, 8);
            this.tableLayoutPanel1.Controls.Add(this.UnitsLabel3, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.UnitsLabel4, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.UnitsLabel5, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.UnitsLabel6, 1, 6);
            this.tableLayoutPanel1.Controls.Add(this.UnitsLabel7, 1, 7);
            this.tableLayoutPanel1.Controls.Add(this.UnitsLabel8, 1, 8);
            this.tableLayoutPanel1.Controls.Add(this.Maint7, 6, 7);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.GrowStyle = TableLayoutPanelGrowStyle.FixedSize;
            this.tableLayoutPanel1.Location = new Point(3, 16);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new Padding(5);
            this.tableLayoutPanel1.RowCount = 10;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 60F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 26F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 26F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 26F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 26F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 26F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 26F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 26F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 26F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 26F));
            this.tableLayoutPanel1.Size = new Size(827, 305);
            this.tableLayoutPanel1.TabIndex = 6;
            this.tableLayoutPanel1.TabStop = true;
            // 
            // AlarmThreshold1
            // 
            this.AlarmThreshold1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.AlarmThreshold1.DecimalPlaces = 3;
            this.AlarmThreshold1.Increment = new decimal(new int[] { 50, 0, 0, 131072 });
            this.AlarmThreshold1.Location = new Point(242, 68);
            this.AlarmThreshold1.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.AlarmThreshold1.Minimum = new decimal(new int[] { 20, 0, 0, -2147483648 });
            this.AlarmThreshold1.Name = "AlarmThreshold1";
            this.AlarmThreshold1.Size = new Size(89, 20);
            this.AlarmThreshold1.TabIndex = 11;
            this.AlarmThreshold1.Tag = "1";
            this.AlarmThreshold1.TextAlign = HorizontalAlignment.Right;
            // 
            // Individual8
            // 
            this.Individual8.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.Individual8.Location = new Point(799, 248);
            this.Individual8.Margin = new Padding(1);
            this.Individual8.MaximumSize = new Size(90, 24);
            this.Individual8.MinimumSize = new Size(90, 24);
            this.Individual8.Name = "Individual8";
            this.Individual8.Size = new Size(90, 24);
            this.Individual8.TabIndex = 163;
            this.Individual8.TabStop = false;
            this.Individual8.Tag = "8";
            // 
            // Individual6
            // 
            this.Individual6.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.Individual6.Location = new Point(799, 196);
            this.Individual6.Margin = new Padding(1);
            this.Individual6.MaximumSize = new Size(90, 24);
            this.Individual6.MinimumSize = new Size(90, 24);
            this.Individual6.Name = "Individual6";
            this.Individual6.Size = new Size(90, 24);
            this.Individual6.TabIndex = 153;
            this.Individual6.TabStop = false;
            this.Individual6.Tag = "6";
            // 
            // Individual5
            // 
            this.Individual5.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.Individual5.Location = new Point(799, 170);
            this.Individual5.Margin = new Padding(1);
            this.Individual5.MaximumSize = new Size(90, 24);
            this.Individual5.MinimumSize = new Size(90, 24);
            this.Individual5.Name = "Individual5";
            this.Individual5.Size = new Size(90, 24);
            this.Individual5.TabIndex = 131;
            this.Individual5.TabStop = false;
            this.Individual5.Tag = "5";
            // 
            // AlarmThreshold3
            // 
            this.AlarmThreshold3.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.AlarmThreshold3.Increment = new decimal(new int[] { 50, 0, 0, 131072 });
            this.AlarmThreshold3.Location = new Point(242, 120);
            this.AlarmThreshold3.Maximum = new decimal(new int[] { 500, 0, 0, 0 });
            this.AlarmThreshold3.Name = "AlarmThreshold3";
            this.AlarmThreshold3.Size = new Size(89, 20);
            this.AlarmThreshold3.TabIndex = 126;
            this.AlarmThreshold3.Tag = "3";
            this.AlarmThreshold3.TextAlign = HorizontalAlignment.Right;
            // 
            // UnitsLabel2
            // 
            this.UnitsLabel2.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.UnitsLabel2.ForeColor = Color.White;
            this.UnitsLabel2.Location = new Point(152, 91);
            this.UnitsLabel2.Name = "UnitsLabel2";
            this.UnitsLabel2.Size = new Size(84, 26);
            this.UnitsLabel2.TabIndex = 102;
            this.UnitsLabel2.Tag = "2";
            this.UnitsLabel2.Text = "(Volts)";
            this.UnitsLabel2.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // UnitsLabel1
            // 
            this.UnitsLabel1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.UnitsLabel1.ForeColor = Color.White;
            this.UnitsLabel1.Location = new Point(152, 65);
            this.UnitsLabel1.Name = "UnitsLabel1";
            this.UnitsLabel1.Size = new Size(84, 26);
            this.UnitsLabel1.TabIndex = 11;
            this.UnitsLabel1.Tag = "1";
            this.UnitsLabel1.Text = "(Volts)";
            this.UnitsLabel1.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label9
            // 
            this.label9.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left)));
            this.label9.BackColor = Color.Transparent;
            this.label9.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label9.ForeColor = Color.White;
            this.label9.Location = new Point(801, 5);
            this.label9.Name = "label9";
            this.label9.Size = new Size(93, 60);
            this.label9.TabIndex = 9;
            this.label9.Text = "Individual Thresholds";
            this.label9.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // AlarmThreshold8
            // 
            this.AlarmThreshold8.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.AlarmThreshold8.Increment = new decimal(new int[] { 10, 0, 0, 0 });
            this.AlarmThreshold8.Location = new Point(242, 250);
            this.AlarmThreshold8.Maximum = new decimal(new int[] { 65000, 0, 0, 0 });
            this.AlarmThreshold8.Name = "AlarmThreshold8";
            this.AlarmThreshold8.Size = new Size(89, 20);
            this.AlarmThreshold8.TabIndex = 55;
            this.AlarmThreshold8.Tag = "8";
            this.AlarmThreshold8.TextAlign = HorizontalAlignment.Right;
            // 
            // label8
            // 
            this.label8.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.label8.BackColor = Color.Transparent;
            this.label8.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label8.ForeColor = Color.White;
            this.label8.Location = new Point(717, 5);
            this.label8.Name = "label8";
            this.label8.Size = new Size(78, 60);
            this.label8.TabIndex = 8;
            this.label8.Text = "Individual Thresholds Assign";
            this.label8.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label7
            // 
            this.label7.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.label7.BackColor = Color.Transparent;
            this.label7.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label7.ForeColor = Color.White;
            this.label7.Location = new Point(652, 5);
            this.label7.Name = "label7";
            this.label7.Size = new Size(59, 60);
            this.label7.TabIndex = 7;
            this.label7.Text = "Latch Event";
            this.label7.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label6
            // 
            this.label6.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.label6.BackColor = Color.Transparent;
            this.label6.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label6.ForeColor = Color.White;
            this.label6.Location = new Point(561, 5);
            this.label6.Name = "label6";
            this.label6.Size = new Size(85, 60);
            this.label6.TabIndex = 6;
            this.label6.Text = "Maintenance Contact";
            this.label6.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // Individual4
            // 
            this.Individual4.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.Individual4.Location = new Point(799, 144);
            this.Individual4.Margin = new Padding(1);
            this.Individual4.MaximumSize = new Size(90, 24);
            this.Individual4.MinimumSize = new Size(90, 24);
            this.Individual4.Name = "Individual4";
            this.Individual4.Size = new Size(90, 24);
            this.Individual4.TabIndex = 125;
            this.Individual4.TabStop = false;
            this.Individual4.Tag = "4";
            // 
            // label4
            // 
            this.label4.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.label4.BackColor = Color.Transparent;
            this.label4.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = Color.White;
            this.label4.Location = new Point(496, 5);
            this.label4.Name = "label4";
            this.label4.Size = new Size(59, 60);
            this.label4.TabIndex = 5;
            this.label4.Text = "Critical Contact";
            this.label4.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label3
            // 
            this.label3.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.label3.BackColor = Color.Transparent;
            this.label3.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = Color.White;
            this.label3.Location = new Point(411, 5);
            this.label3.Name = "label3";
            this.label3.Size = new Size(79, 60);
            this.label3.TabIndex = 4;
            this.label3.Text = "Report Enable";
            this.label3.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // Individual3
            // 
            this.Individual3.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.Individual3.Location = new Point(799, 118);
            this.Individual3.Margin = new Padding(1);
            this.Individual3.MaximumSize = new Size(90, 24);
            this.Individual3.MinimumSize = new Size(90, 24);
            this.Individual3.Name = "Individual3";
            this.Individual3.Size = new Size(90, 24);
            this.Individual3.TabIndex = 124;
            this.Individual3.TabStop = false;
            this.Individual3.Tag = "3";
            // 
            // label1
            // 
            this.label1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.label1.BackColor = Color.Transparent;
            this.label1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = Color.White;
            this.label1.Location = new Point(242, 5);
            this.label1.Name = "label1";
            this.label1.Size = new Size(89, 60);
            this.label1.TabIndex = 2;
            this.label1.Text = "Global\r\nThresholds";
            this.label1.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lblUnits
            // 
            this.lblUnits.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.lblUnits.BackColor = Color.Transparent;
            this.lblUnits.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblUnits.ForeColor = Color.White;
            this.lblUnits.Location = new Point(152, 5);
            this.lblUnits.Name = "lblUnits";
            this.lblUnits.Size = new Size(84, 60);
            this.lblUnits.TabIndex = 1;
            this.lblUnits.Text = "Units";
            this.lblUnits.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // AlarmThreshold7
            // 
            this.AlarmThreshold7.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.AlarmThreshold7.Increment = new decimal(new int[] { 10, 0, 0, 0 });
            this.AlarmThreshold7.Location = new Point(242, 224);
            this.AlarmThreshold7.Maximum = new decimal(new int[] { 65000, 0, 0, 0 });
            this.AlarmThreshold7.Name = "AlarmThreshold7";
            this.AlarmThreshold7.Size = new Size(89, 20);
            this.AlarmThreshold7.TabIndex = 27;
            this.AlarmThreshold7.Tag = "7";
            this.AlarmThreshold7.TextAlign = HorizontalAlignment.Right;
            // 
            // label2
            // 
            this.label2.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.label2.BackColor = Color.Transparent;
            this.label2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = Color.White;
            this.label2.Location = new Point(337, 5);
            this.label2.Name = "label2";
            this.label2.Size = new Size(68, 60);
            this.label2.TabIndex = 3;
            this.label2.Text = "Alarm Enable";
            this.label2.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // AlarmThreshold6
            // 
            this.AlarmThreshold6.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.AlarmThreshold6.Increment = new decimal(new int[] { 100, 0, 0, 0 });
            this.AlarmThreshold6.Location = new Point(242, 198);
            this.AlarmThreshold6.Maximum = new decimal(new int[] { 65000, 0, 0, 0 });
            this.AlarmThreshold6.Name = "AlarmThreshold6";
            this.AlarmThreshold6.Size = new Size(89, 20);
            this.AlarmThreshold6.TabIndex = 26;
            this.AlarmThreshold6.Tag = "6";
            this.AlarmThreshold6.TextAlign = HorizontalAlignment.Right;
            // 
            // AlarmThreshold5
            // 
            this.AlarmThreshold5.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.AlarmThreshold5.Increment = new decimal(new int[] { 100, 0, 0, 0 });
            this.AlarmThreshold5.Location = new Point(242, 172);
            this.AlarmThreshold5.Maximum = new decimal(new int[] { 65000, 0, 0, 0 });
            this.AlarmThreshold5.Name = "AlarmThreshold5";
            this.AlarmThreshold5.Size = new Size(89, 20);
            this.AlarmThreshold5.TabIndex = 25;
            this.AlarmThreshold5.Tag = "5";
            this.AlarmThreshold5.TextAlign = HorizontalAlignment.Right;
            // 
            // AlarmThreshold4
            // 
            this.AlarmThreshold4.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.AlarmThreshold4.Increment = new decimal(new int[] { 50, 0, 0, 131072 });
            this.AlarmThreshold4.Location = new Point(242, 146);
            this.AlarmThreshold4.Maximum = new decimal(new int[] { 500, 0, 0, 0 });
            this.AlarmThreshold4.Name = "AlarmThreshold4";
            this.AlarmThreshold4.Size = new Size(89, 20);
            this.AlarmThreshold4.TabIndex = 24;
            this.AlarmThreshold4.Tag = "4";
            this.AlarmThreshold4.TextAlign = HorizontalAlignment.Right;
            // 
            // Individual2
            // 
            this.Individual2.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.Individual2.Location = new Point(799, 92);
            this.Individual2.Margin = new Padding(1);
            this.Individual2.MaximumSize = new Size(90, 24);
            this.Individual2.MinimumSize = new Size(90, 24);
            this.Individual2.Name = "Individual2";
            this.Individual2.Size = new Size(90, 24);
            this.Individual2.TabIndex = 123;
            this.Individual2.TabStop = false;
            this.Individual2.Tag = "2";
            // 
            // AlarmEnable1
            // 
            this.AlarmEnable1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.AlarmEnable1.AutoSize = true;
            this.AlarmEnable1.CheckAlign = ContentAlignment.MiddleCenter;
            this.AlarmEnable1.Location = new Point(337, 68);
            this.AlarmEnable1.Name = "AlarmEnable1";
            this.AlarmEnable1.Size = new Size(68, 20);
            this.AlarmEnable1.TabIndex = 25;
            this.AlarmEnable1.Tag = "1";
            this.AlarmEnable1.TextAlign = ContentAlignment.MiddleCenter;
            this.AlarmEnable1.UseVisualStyleBackColor = true;
            // 
            // ReportEnable1
            // 
            this.ReportEnable1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.ReportEnable1.AutoSize = true;
            this.ReportEnable1.CheckAlign = ContentAlignment.MiddleCenter;
            this.ReportEnable1.Location = new Point(411, 68);
            this.ReportEnable1.Name = "ReportEnable1";
            this.ReportEnable1.Size = new Size(79, 20);
            this.ReportEnable1.TabIndex = 26;
            this.ReportEnable1.Tag = "1";
            this.ReportEnable1.UseVisualStyleBackColor = true;
            // 
            // Individual1
            // 
            this.Individual1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.Individual1.Location = new Point(799, 66);
            this.Individual1.Margin = new Padding(1);
            this.Individual1.MaximumSize = new Size(90, 24);
            this.Individual1.MinimumSize = new Size(90, 24);
            this.Individual1.Name = "Individual1";
            this.Individual1.Size = new Size(90, 24);
            this.Individual1.TabIndex = 95;
            this.Individual1.TabStop = false;
            this.Individual1.Tag = "1";
            // 
            // Critical1
            // 
            this.Critical1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.Critical1.AutoSize = true;
            this.Critical1.CheckAlign = ContentAlignment.MiddleCenter;
            this.Critical1.Location = new Point(496, 68);
            this.Critical1.Name = "Critical1";
            this.Critical1.Size = new Size(59, 20);
            this.Critical1.TabIndex = 27;
            this.Critical1.Tag = "1";
            this.Critical1.TextAlign = ContentAlignment.MiddleCenter;
            this.Critical1.UseVisualStyleBackColor = true;
            // 
            // Maint1
            // 
            this.Maint1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.Maint1.AutoSize = true;
            this.Maint1.CheckAlign = ContentAlignment.MiddleCenter;
            this.Maint1.Location = new Point(561, 68);
            this.Maint1.Name = "Maint1";
            this.Maint1.Size = new Size(85, 20);
            this.Maint1.TabIndex = 28;
            this.Maint1.Tag = "1";
            this.Maint1.UseVisualStyleBackColor = true;
            // 
            // Latch1
            // 
            this.Latch1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.Latch1.AutoSize = true;
            this.Latch1.CheckAlign = ContentAlignment.MiddleCenter;
            this.Latch1.Location = new Point(652, 68);
            this.Latch1.Name = "Latch1";
            this.Latch1.Size = new Size(59, 20);
            this.Latch1.TabIndex = 82;
            this.Latch1.Tag = "1";
            this.Latch1.UseVisualStyleBackColor = true;
            // 
            // AlarmThreshold2
            // 
            this.AlarmThreshold2.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.AlarmThreshold2.DecimalPlaces = 3;
            this.AlarmThreshold2.Increment = new decimal(new int[] { 50, 0, 0, 131072 });
            this.AlarmThreshold2.Location = new Point(242, 94);
            this.AlarmThreshold2.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.AlarmThreshold2.Minimum = new decimal(new int[] { 20, 0, 0, -2147483648 });
            this.AlarmThreshold2.Name = "AlarmThreshold2";
            this.AlarmThreshold2.Size = new Size(89, 20);
            this.AlarmThreshold2.TabIndex = 23;
            this.AlarmThreshold2.Tag = "2";
            this.AlarmThreshold2.TextAlign = HorizontalAlignment.Right;
            // 
            // Setting6
            // 
            this.Setting6.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.Setting6.AutoSize = true;
            this.Setting6.CheckAlign = ContentAlignment.MiddleCenter;
            this.Setting6.Location = new Point(717, 198);
            this.Setting6.Name = "Setting6";
            this.Setting6.Size = new Size(78, 20);
            this.Setting6.TabIndex = 102;
            this.Setting6.Tag = "6";
            this.Setting6.UseVisualStyleBackColor = true;
            // 
            // Setting1
            // 
            this.Setting1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.Setting1.AutoSize = true;
            this.Setting1.CheckAlign = ContentAlignment.MiddleCenter;
            this.Setting1.Location = new Point(717, 68);
            this.Setting1.Name = "Setting1";
            this.Setting1.Size = new Size(78, 20);
            this.Setting1.TabIndex = 97;
            this.Setting1.Tag = "1";
            this.Setting1.UseVisualStyleBackColor = true;
            // 
            // AlarmEnable2
            // 
            this.AlarmEnable2.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.AlarmEnable2.AutoSize = true;
            this.AlarmEnable2.CheckAlign = ContentAlignment.MiddleCenter;
            this.AlarmEnable2.Location = new Point(337, 94);
            this.AlarmEnable2.Name = "AlarmEnable2";
            this.AlarmEnable2.Size = new Size(68, 20);
            this.AlarmEnable2.TabIndex = 29;
            this.AlarmEnable2.Tag = "2";
            this.AlarmEnable2.UseVisualStyleBackColor = true;
            // 
            // Setting5
            // 
            this.Setting5.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.Setting5.AutoSize = true;
            this.Setting5.CheckAlign = ContentAlignment.MiddleCenter;
            this.Setting5.Location = new Point(717, 172);
            this.Setting5.Name = "Setting5";
            this.Setting5.Size = new Size(78, 20);
            this.Setting5.TabIndex = 101;
            this.Setting5.Tag = "5";
            this.Setting5.UseVisualStyleBackColor = true;
            // 
            // ReportEnable2
            // 
            this.ReportEnable2.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.ReportEnable2.AutoSize = true;
            this.ReportEnable2.CheckAlign = ContentAlignment.MiddleCenter;
            this.ReportEnable2.Location = new Point(411, 94);
            this.ReportEnable2.Name = "ReportEnable2";
            this.ReportEnable2.Size = new Size(79, 20);
            this.ReportEnable2.TabIndex = 30;
            this.ReportEnable2.Tag = "2";
            this.ReportEnable2.UseVisualStyleBackColor = true;
            // 
            // Critical2
            // 
            this.Critical2.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.Critical2.AutoSize = true;
            this.Critical2.CheckAlign = ContentAlignment.MiddleCenter;
            this.Critical2.Location = new Point(496, 94);
            this.Critical2.Name = "Critical2";
            this.Critical2.Size = new Size(59, 20);
            this.Critical2.TabIndex = 31;
            this.Critical2.Tag = "2";
            this.Critical2.UseVisualStyleBackColor = true;
            // 
            // Maint2
            // 
            this.Maint2.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.Maint2.AutoSize = true;
            this.Maint2.CheckAlign = ContentAlignment.MiddleCenter;
            this.Maint2.Location = new Point(561, 94);
            this.Maint2.Name = "Maint2";
            this.Maint2.Size = new Size(85, 20);
            this.Maint2.TabIndex = 32;
            this.Maint2.Tag = "2";
            this.Maint2.UseVisualStyleBackColor = true;
            // 
            // Latch2
            // 
            this.Latch2.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.Latch2.AutoSize = true;
            this.Latch2.CheckAlign = ContentAlignment.MiddleCenter;
            this.Latch2.Location = new Point(652, 94);
            this.Latch2.Name = "Latch2";
            this.Latch2.Size = new Size(59, 20);
            this.Latch2.TabIndex = 83;
            this.Latch2.Tag = "2";
            this.Latch2.UseVisualStyleBackColor = true;
            // 
            // Setting4
            // 
            this.Setting4.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.Setting4.AutoSize = true;
            this.Setting4.CheckAlign = ContentAlignment.MiddleCenter;
            this.Setting4.Location = new Point(717, 146);
            this.Setting4.Name = "Setting4";
            this.Setting4.Size = new Size(78, 20);
            this.Setting4.TabIndex = 100;
            this.Setting4.Tag = "4";
            this.Setting4.UseVisualStyleBackColor = true;
            // 
            // Latch6
            // 
            this.Latch6.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.Latch6.AutoSize = true;
            this.Latch6.CheckAlign = ContentAlignment.MiddleCenter;
            this.Latch6.Location = new Point(652, 198);
            this.Latch6.Name = "Latch6";
            this.Latch6.Size = new Size(59, 20);
            this.Latch6.TabIndex = 87;
            this.Latch6.Tag = "6";
            this.Latch6.UseVisualStyleBackColor = true;
            // 
            // Setting2
            // 
            this.Setting2.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.Setting2.AutoSize = true;
            this.Setting2.CheckAlign = ContentAlignment.MiddleCenter;
            this.Setting2.Location = new Point(717, 94);
            this.Setting2.Name = "Setting2";
            this.Setting2.Size = new Size(78, 20);
            this.Setting2.TabIndex = 98;
            this.Setting2.Tag = "2";
            this.Setting2.UseVisualStyleBackColor = true;
            // 
            // AlarmEnable3
            // 
            this.AlarmEnable3.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.AlarmEnable3.AutoSize = true;
            this.AlarmEnable3.CheckAlign = ContentAlignment.MiddleCenter;
            this.AlarmEnable3.Location = new Point(337, 120);
            this.AlarmEnable3.Name = "AlarmEnable3";
            this.AlarmEnable3.Size = new Size(68, 20);
            this.AlarmEnable3.TabIndex = 33;
            this.AlarmEnable3.Tag = "3";
            this.AlarmEnable3.UseVisualStyleBackColor = true;
            // 
            // ReportEnable3
            // 
            this.ReportEnable3.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.ReportEnable3.AutoSize = true;
            this.ReportEnable3.CheckAlign = ContentAlignment.MiddleCenter;
            this.ReportEnable3.Location = new Point(411, 120);
            this.ReportEnable3.Name = "ReportEnable3";
            this.ReportEnable3.Size = new Size(79, 20);
            this.ReportEnable3.TabIndex = 34;
            this.ReportEnable3.Tag = "3";
            this.ReportEnable3.UseVisualStyleBackColor = true;
            // 
            // Maint3
            // 
            this.Maint3.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.Maint3.AutoSize = true;
            this.Maint3.CheckAlign = ContentAlignment.MiddleCenter;
            this.Maint3.Location = new Point(561, 120);
            this.Maint3.Name = "Maint3";
            this.Maint3.Size = new Size(85, 20);
            this.Maint3.TabIndex = 36;
            this.Maint3.Tag = "3";
            this.Maint3.UseVisualStyleBackColor = true;
            // 
            // Latch5
            // 
            this.Latch5.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.Latch5.AutoSize = true;
            this.Latch5.CheckAlign = ContentAlignment.MiddleCenter;
            this.Latch5.Location = new Point(652, 172);
            this.Latch5.Name = "Latch5";
            this.Latch5.Size = new Size(59, 20);
            this.Latch5.TabIndex = 86;
            this.Latch5.Tag = "5";
            this.Latch5.UseVisualStyleBackColor = true;
            // 
            // Setting3
            // 
            this.Setting3.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.Setting3.AutoSize = true;
            this.Setting3.CheckAlign = ContentAlignment.MiddleCenter;
            this.Setting3.Location = new Point(717, 120);
            this.Setting3.Name = "Setting3";
            this.Setting3.Size = new Size(78, 20);
            this.Setting3.TabIndex = 99;
            this.Setting3.Tag = "3";
            this.Setting3.UseVisualStyleBackColor = true;
            // 
            // Latch3
            // 
            this.Latch3.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.Latch3.AutoSize = true;
            this.Latch3.CheckAlign = ContentAlignment.MiddleCenter;
            this.Latch3.Location = new Point(652, 120);
            this.Latch3.Name = "Latch3";
            this.Latch3.Size = new Size(59, 20);
            this.Latch3.TabIndex = 84;
            this.Latch3.Tag = "3";
            this.Latch3.UseVisualStyleBackColor = true;
            // 
            // AlarmEnable4
            // 
            this.AlarmEnable4.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.AlarmEnable4.AutoSize = true;
            this.AlarmEnable4.CheckAlign = ContentAlignment.MiddleCenter;
            this.AlarmEnable4.Location = new Point(337, 146);
            this.AlarmEnable4.Name = "AlarmEnable4";
            this.AlarmEnable4.Size = new Size(68, 20);
            this.AlarmEnable4.TabIndex = 37;
            this.AlarmEnable4.Tag = "4";
            this.AlarmEnable4.UseVisualStyleBackColor = true;
            // 
            // ReportEnable4
            // 
            this.ReportEnable4.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.ReportEnable4.AutoSize = true;
            this.ReportEnable4.CheckAlign = ContentAlignment.MiddleCenter;
            this.ReportEnable4.Location = new Point(411, 146);
            this.ReportEnable4.Name = "ReportEnable4";
            this.ReportEnable4.Size = new Size(79, 20);
            this.ReportEnable4.TabIndex = 38;
            this.ReportEnable4.Tag = "4";
            this.ReportEnable4.UseVisualStyleBackColor = true;
            // 
            // Critical4
            // 
            this.Critical4.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.Critical4.AutoSize = true;
            this.Critical4.CheckAlign = ContentAlignment.MiddleCenter;
            this.Critical4.Location = new Point(496, 146);
            this.Critical4.Name = "Critical4";
            this.Critical4.Size = new Size(59, 20);
            this.Critical4.TabIndex = 39;
            this.Critical4.Tag = "4";
            this.Critical4.UseVisualStyleBackColor = true;
            // 
            // Latch4
            // 
            this.Latch4.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.Latch4.AutoSize = true;
            this.Latch4.CheckAlign = ContentAlignment.MiddleCenter;
            this.Latch4.Location = new Point(652, 146);
            this.Latch4.Name = "Latch4";
            this.Latch4.Size = new Size(59, 20);
            this.Latch4.TabIndex = 85;
            this.Latch4.Tag = "4";
            this.Latch4.UseVisualStyleBackColor = true;
            // 
            // Maint4
            // 
            this.Maint4.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.Maint4.AutoSize = true;
            this.Maint4.CheckAlign = ContentAlignment.MiddleCenter;
            this.Maint4.Location = new Point(561, 146);
            this.Maint4.Name = "Maint4";
            this.Maint4.Size = new Size(85, 20);
            this.Maint4.TabIndex = 40;
            this.Maint4.Tag = "4";
            this.Maint4.UseVisualStyleBackColor = true;
            // 
            // AlarmEnable5
            // 
            this.AlarmEnable5.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.AlarmEnable5.AutoSize = true;
            this.AlarmEnable5.CheckAlign = ContentAlignment.MiddleCenter;
            this.AlarmEnable5.Location = new Point(337, 172);
            this.AlarmEnable5.Name = "AlarmEnable5";
            this.AlarmEnable5.Size = new Size(68, 20);
            this.AlarmEnable5.TabIndex = 41;
            this.AlarmEnable5.Tag = "5";
            this.AlarmEnable5.UseVisualStyleBackColor = true;
            // 
            // ReportEnable5
            // 
            this.ReportEnable5.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.ReportEnable5.AutoSize = true;
            this.ReportEnable5.CheckAlign = ContentAlignment.MiddleCenter;
            this.ReportEnable5.Location = new Point(411, 172);
            this.ReportEnable5.Name = "ReportEnable5";
            this.ReportEnable5.Size = new Size(79, 20);
            this.ReportEnable5.TabIndex = 42;
            this.ReportEnable5.Tag = "5";
            this.ReportEnable5.UseVisualStyleBackColor = true;
            // 
            // Critical5
            // 
            this.Critical5.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.Critical5.AutoSize = true;
            this.Critical5.CheckAlign = ContentAlignment.MiddleCenter;
            this.Critical5.Location = new Point(496, 172);
            this.Critical5.Name = "Critical5";
            this.Critical5.Size = new Size(59, 20);
            this.Critical5.TabIndex = 43;
            this.Critical5.Tag = "5";
            this.Critical5.UseVisualStyleBackColor = true;
            // 
            // Maint5
            // 
            this.Maint5.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.Maint5.AutoSize = true;
            this.Maint5.CheckAlign = ContentAlignment.MiddleCenter;
            this.Maint5.Location = new Point(561, 172);
            this.Maint5.Name = "Maint5";
            this.Maint5.Size = new Size(85, 20);
            this.Maint5.TabIndex = 44;
            this.Maint5.Tag = "5";
            this.Maint5.UseVisualStyleBackColor = true;
            // 
            // AlarmEnable6
            // 
            this.AlarmEnable6.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.AlarmEnable6.AutoSize = true;
            this.AlarmEnable6.CheckAlign = ContentAlignment.MiddleCenter;
            this.AlarmEnable6.Location = new Point(337, 198);
            this.AlarmEnable6.Name = "AlarmEnable6";
            this.AlarmEnable6.Size = new Size(68, 20);
            this.AlarmEnable6.TabIndex = 45;
            this.AlarmEnable6.Tag = "6";
            this.AlarmEnable6.UseVisualStyleBackColor = true;
            // 
            // ReportEnable6
            // 
            this.ReportEnable6.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.ReportEnable6.AutoSize = true;
            this.ReportEnable6.CheckAlign = ContentAlignment.MiddleCenter;
            this.ReportEnable6.Location = new Point(411, 198);
            this.ReportEnable6.Name = "ReportEnable6";
            this.ReportEnable6.Size = new Size(79, 20);
            this.ReportEnable6.TabIndex = 46;
            this.ReportEnable6.Tag = "6";
            this.ReportEnable6.UseVisualStyleBackColor = true;
            // 
            // Critical6
            // 
            this.Critical6.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.Critical6.AutoSize = true;
            this.Critical6.CheckAlign = ContentAlignment.MiddleCenter;
            this.Critical6.Location = new Point(496, 198);
            this.Critical6.Name = "Critical6";
            this.Critical6.Size = new Size(59, 20);
            this.Critical6.TabIndex = 47;
            this.Critical6.Tag = "6";
            this.Critical6.UseVisualStyleBackColor = true;
            // 
            // Maint6
            // 
            this.Maint6.AllowDrop = true;
            this.Maint6.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.Maint6.AutoSize = true;
            this.Maint6.CheckAlign = ContentAlignment.MiddleCenter;
            this.Maint6.Location = new Point(561, 198);
            this.Maint6.Name = "Maint6";
            this.Maint6.Size = new Size(85, 20);
            this.Maint6.TabIndex = 48;
            this.Maint6.Tag = "6";
            this.Maint6.UseVisualStyleBackColor = true;
            // 
            // AlarmEnable7
            // 
            this.AlarmEnable7.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.AlarmEnable7.AutoSize = true;
            this.AlarmEnable7.CheckAlign = ContentAlignment.MiddleCenter;
            this.AlarmEnable7.Location = new Point(337, 224);
            this.AlarmEnable7.Name = "AlarmEnable7";
            this.AlarmEnable7.Size = new Size(68, 20);
            this.AlarmEnable7.TabIndex = 137;
            this.AlarmEnable7.Tag = "7";
            this.AlarmEnable7.UseVisualStyleBackColor = true;
            // 
            // ReportEnable7
            // 
            this.ReportEnable7.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.ReportEnable7.AutoSize = true;
            this.ReportEnable7.CheckAlign = ContentAlignment.MiddleCenter;
            this.ReportEnable7.Location = new Point(411, 224);
            this.ReportEnable7.Name = "ReportEnable7";
            this.ReportEnable7.Size = new Size(79, 20);
            this.ReportEnable7.TabIndex = 138;
            this.ReportEnable7.Tag = "7";
            this.ReportEnable7.UseVisualStyleBackColor = true;
            // 
            // Critical7
            // 
            this.Critical7.AllowDrop = true;
            this.Critical7.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.Critical7.AutoSize = true;
            this.Critical7.CheckAlign = ContentAlignment.MiddleCenter;
            this.Critical7.Location = new Point(496, 224);
            this.Critical7.Name = "Critical7";
            this.Critical7.Size = new Size(59, 20);
            this.Critical7.TabIndex = 139;
            this.Critical7.Tag = "7";
            this.Critical7.UseVisualStyleBackColor = true;
            // 
            // Latch7
            // 
            this.Latch7.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.Latch7.AutoSize = true;
            this.Latch7.CheckAlign = ContentAlignment.MiddleCenter;
            this.Latch7.Location = new Point(652, 224);
            this.Latch7.Name = "Latch7";
            this.Latch7.Size = new Size(59, 20);
            this.Latch7.TabIndex = 141;
            this.Latch7.Tag = "7";
            this.Latch7.UseVisualStyleBackColor = true;
            // 
            // Setting7
            // 
            this.Setting7.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.Setting7.AutoSize = true;
            this.Setting7.CheckAlign = ContentAlignment.MiddleCenter;
            this.Setting7.Location = new Point(717, 224);
            this.Setting7.Name = "Setting7";
            this.Setting7.Size = new Size(78, 20);
            this.Setting7.TabIndex = 142;
            this.Setting7.Tag = "7";
            this.Setting7.UseVisualStyleBackColor = true;
            // 
            // AlarmEnable8
            // 
            this.AlarmEnable8.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.AlarmEnable8.AutoSize = true;
            this.AlarmEnable8.CheckAlign = ContentAlignment.MiddleCenter;
            this.AlarmEnable8.Location = new Point(337, 250);
            this.AlarmEnable8.Name = "AlarmEnable8";
            this.AlarmEnable8.Size = new Size(68, 20);
            this.AlarmEnable8.TabIndex = 145;
            this.AlarmEnable8.Tag = "8";
            this.AlarmEnable8.UseVisualStyleBackColor = true;
            // 
            // ReportEnable8
            // 
            this.ReportEnable8.AccessibleRole = AccessibleRole.None;
            this.ReportEnable8.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.ReportEnable8.AutoSize = true;
            this.ReportEnable8.CheckAlign = ContentAlignment.MiddleCenter;
            this.ReportEnable8.Location = new Point(411, 250);
            this.ReportEnable8.Name = "ReportEnable8";
            this.ReportEnable8.Size = new Size(79, 20);
            this.ReportEnable8.TabIndex = 146;
            this.ReportEnable8.Tag = "8";
            this.ReportEnable8.UseVisualStyleBackColor = true;
            // 
            // Critical8
            // 
            this.Critical8.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.Critical8.AutoSize = true;
            this.Critical8.CheckAlign = ContentAlignment.MiddleCenter;
            this.Critical8.Location = new Point(496, 250);
            this.Critical8.Name = "Critical8";
            this.Critical8.Size = new Size(59, 20);
            this.Critical8.TabIndex = 147;
            this.Critical8.Tag = "8";
            this.Critical8.UseVisualStyleBackColor = true;
            // 
            // Maint8
            // 
            this.Maint8.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.Maint8.AutoSize = true;
            this.Maint8.CheckAlign = ContentAlignment.MiddleCenter;
            this.Maint8.Location = new Point(561, 250);
            this.Maint8.Name = "Maint8";
            this.Maint8.Size = new Size(85, 20);
            this.Maint8.TabIndex = 148;
            this.Maint8.Tag = "8";
            this.Maint8.UseVisualStyleBackColor = true;
            // 
            // Latch8
            // 
            this.Latch8.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.Latch8.AutoSize = true;
            this.Latch8.CheckAlign = ContentAlignment.MiddleCenter;
            this.Latch8.Location = new Point(652, 250);
            this.Latch8.Name = "Latch8";
            this.Latch8.Size = new Size(59, 20);
            this.Latch8.TabIndex = 149;
            this.Latch8.Tag = "8";
            this.Latch8.UseVisualStyleBackColor = true;
            // 
            // Setting8
            // 
            this.Setting8.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.Setting8.AutoSize = true;
            this.Setting8.CheckAlign = ContentAlignment.MiddleCenter;
            this.Setting8.Location = new Point(717, 250);
            this.Setting8.Name = "Setting8";
            this.Setting8.Size = new Size(78, 20);
            this.Setting8.TabIndex = 150;
            this.Setting8.Tag = "8";
            this.Setting8.UseVisualStyleBackColor = true;
            // 
            // Individual7
            // 
            this.Individual7.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.Individual7.Location = new Point(799, 222);
            this.Individual7.Margin = new Padding(1);
            this.Individual7.MaximumSize = new Size(90, 24);
            this.Individual7.MinimumSize = new Size(90, 24);
            this.Individual7.Name = "Individual7";
            this.Individual7.Size = new Size(90, 24);
            this.Individual7.TabIndex = 154;
            this.Individual7.TabStop = false;
            this.Individual7.Tag = "7";
            // 
            // lblAlarmName
            // 
            this.lblAlarmName.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.lblAlarmName.BackColor = Color.Transparent;
            this.lblAlarmName.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblAlarmName.ForeColor = Color.White;
            this.lblAlarmName.Location = new Point(8, 5);
            this.lblAlarmName.Name = "lblAlarmName";
            this.lblAlarmName.Size = new Size(138, 60);
            this.lblAlarmName.TabIndex = 0;
            this.lblAlarmName.Text = "Alarm Name";
            this.lblAlarmName.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // Critical3
            // 
            this.Critical3.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.Critical3.AutoSize = true;
            this.Critical3.CheckAlign = ContentAlignment.MiddleCenter;
            this.Critical3.Location = new Point(496, 120);
            this.Critical3.Name = "Critical3";
            this.Critical3.Size = new Size(59, 20);
            this.Critical3.TabIndex = 35;
            this.Critical3.Tag = "3";
            this.Critical3.UseVisualStyleBackColor = true;
            // 
            // AlarmLabel2
            // 
            this.AlarmLabel2.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.AlarmLabel2.ForeColor = Color.White;
            this.AlarmLabel2.Location = new Point(8, 91);
            this.AlarmLabel2.Name = "AlarmLabel2";
            this.AlarmLabel2.Size = new Size(138, 26);
            this.AlarmLabel2.TabIndex = 10;
            this.AlarmLabel2.Text = "High Cell Voltage";
            this.AlarmLabel2.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // AlarmLabel1
            // 
            this.AlarmLabel1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.AlarmLabel1.ForeColor = Color.White;
            this.AlarmLabel1.Location = new Point(8, 65);
            this.AlarmLabel1.Name = "AlarmLabel1";
            this.AlarmLabel1.Size = new Size(138, 26);
            this.AlarmLabel1.TabIndex = 98;
            this.AlarmLabel1.Text = "Low Cell Voltage";
            this.AlarmLabel1.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // AlarmLabel3
            // 
            this.AlarmLabel3.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.AlarmLabel3.ForeColor = Color.White;
            this.AlarmLabel3.Location = new Point(8, 117);
            this.AlarmLabel3.Name = "AlarmLabel3";
            this.AlarmLabel3.Size = new Size(138, 26);
            this.AlarmLabel3.TabIndex = 132;
            this.AlarmLabel3.Text = "Low Cell Temperature";
            this.AlarmLabel3.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // AlarmLabel4
            // 
            this.AlarmLabel4.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.AlarmLabel4.ForeColor = Color.White;
            this.AlarmLabel4.Location = new Point(8, 143);
            this.AlarmLabel4.Name = "AlarmLabel4";
            this.AlarmLabel4.Size = new Size(138, 26);
            this.AlarmLabel4.TabIndex = 129;
            this.AlarmLabel4.Text = "High Cell Temperature";
            this.AlarmLabel4.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // AlarmLabel5
            // 
            this.AlarmLabel5.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.AlarmLabel5.ForeColor = Color.White;
            this.AlarmLabel5.Location = new Point(8, 169);
            this.AlarmLabel5.Name = "AlarmLabel5";
            this.AlarmLabel5.Size = new Size(138, 26);
            this.AlarmLabel5.TabIndex = 204;
            this.AlarmLabel5.Text = "Low Cell Resistance";
            this.AlarmLabel5.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // AlarmLabel6
            // 
            this.AlarmLabel6.AccessibleRole = AccessibleRole.None;
            this.AlarmLabel6.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.AlarmLabel6.ForeColor = Color.White;
            this.AlarmLabel6.Location = new Point(8, 195);
            this.AlarmLabel6.Name = "AlarmLabel6";
            this.AlarmLabel6.Size = new Size(138, 26);
            this.AlarmLabel6.TabIndex = 175;
            this.AlarmLabel6.Text = "High Cell Resistance";
            this.AlarmLabel6.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // AlarmLabel7
            // 
            this.AlarmLabel7.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.AlarmLabel7.ForeColor = Color.White;
            this.AlarmLabel7.Location = new Point(8, 221);
            this.AlarmLabel7.Name = "AlarmLabel7";
            this.AlarmLabel7.Size = new Size(138, 26);
            this.AlarmLabel7.TabIndex = 173;
            this.AlarmLabel7.Text = "High Intercell Resistance ";
            this.AlarmLabel7.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // AlarmLabel8
            // 
            this.AlarmLabel8.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.AlarmLabel8.ForeColor = Color.White;
            this.AlarmLabel8.Location = new Point(8, 247);
            this.AlarmLabel8.Name = "AlarmLabel8";
            this.AlarmLabel8.Size = new Size(138, 26);
            this.AlarmLabel8.TabIndex = 174;
            this.AlarmLabel8.Text = "High Intertier Resistance";
            this.AlarmLabel8.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // UnitsLabel3
            // 
            this.UnitsLabel3.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.UnitsLabel3.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.UnitsLabel3.ForeColor = Color.White;
            this.UnitsLabel3.Location = new Point(152, 117);
            this.UnitsLabel3.Name = "UnitsLabel3";
            this.UnitsLabel3.Size = new Size(84, 26);
            this.UnitsLabel3.TabIndex = 130;
            this.UnitsLabel3.Tag = "3";
            this.UnitsLabel3.Text = "(degrees C)";
            this.UnitsLabel3.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // UnitsLabel4
            // 
            this.UnitsLabel4.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.UnitsLabel4.ForeColor = Color.White;
            this.UnitsLabel4.Location = new Point(152, 143);
            this.UnitsLabel4.Name = "UnitsLabel4";
            this.UnitsLabel4.Size = new Size(84, 26);
            this.UnitsLabel4.TabIndex = 133;
            this.UnitsLabel4.Tag = "4";
            this.UnitsLabel4.Text = "(degrees C)";
            this.UnitsLabel4.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // UnitsLabel5
            // 
            this.UnitsLabel5.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.UnitsLabel5.ForeColor = Color.White;
            this.UnitsLabel5.Location = new Point(152, 169);
            this.UnitsLabel5.Name = "UnitsLabel5";
            this.UnitsLabel5.Size = new Size(84, 26);
            this.UnitsLabel5.TabIndex = 176;
            this.UnitsLabel5.Tag = "5";
            this.UnitsLabel5.Text = "(micro-Ohms)";
            this.UnitsLabel5.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // UnitsLabel6
            // 
            this.UnitsLabel6.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.UnitsLabel6.ForeColor = Color.White;
            this.UnitsLabel6.Location = new Point(152, 195);
            this.UnitsLabel6.Name = "UnitsLabel6";
            this.UnitsLabel6.Size = new Size(84, 26);
            this.UnitsLabel6.TabIndex = 177;
            this.UnitsLabel6.Tag = "6";
            this.UnitsLabel6.Text = "(micro-Ohms)";
            this.UnitsLabel6.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // UnitsLabel7
            // 
            this.UnitsLabel7.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.UnitsLabel7.ForeColor = Color.White;
            this.UnitsLabel7.Location = new Point(152, 221);
            this.UnitsLabel7.Name = "UnitsLabel7";
            this.UnitsLabel7.Size = new Size(84, 26);
            this.UnitsLabel7.TabIndex = 178;
            this.UnitsLabel7.Tag = "7";
            this.UnitsLabel7.Text = "(micro-Ohms)";
            this.UnitsLabel7.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // UnitsLabel8
            // 
            this.UnitsLabel8.AllowDrop = true;
            this.UnitsLabel8.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.UnitsLabel8.ForeColor = Color.White;
            this.UnitsLabel8.Location = new Point(152, 247);
            this.UnitsLabel8.Name = "UnitsLabel8";
            this.UnitsLabel8.Size = new Size(84, 26);
            this.UnitsLabel8.TabIndex = 205;
            this.UnitsLabel8.Tag = "8";
            this.UnitsLabel8.Text = "(micro-Ohms)";
            this.UnitsLabel8.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // Maint7
            // 
            this.Maint7.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.Maint7.AutoSize = true;
            this.Maint7.CheckAlign = ContentAlignment.MiddleCenter;
            this.Maint7.Location = new Point(561, 224);
            this.Maint7.Name = "Maint7";
            this.Maint7.Size = new Size(85, 20);
            this.Maint7.TabIndex = 140;
            this.Maint7.Tag = "7";
            this.Maint7.UseVisualStyleBackColor = true;
            // 
            // Setup_FloatAlarms_Cell
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.Controls.Add(this.label5);
            this.Controls.Add(this.picCommit);
            this.Controls.Add(this.groupBox1);
            this.ForeColor = Color.White;
            this.helpProvider1.SetHelpKeyword(this, "BEH_MOD_FLOAT_ALARM_THRES_INFO.htm");
            this.helpProvider1.SetHelpNavigator(this, HelpNavigator.Topic);
            this.Name = "Setup_FloatAlarms_Cell";
            this.helpProvider1.SetShowHelp(this, true);
            this.Size = new Size(964, 418);
            ((ISupportInitialize)(this.picCommit)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((ISupportInitialize)(this.AlarmThreshold1)).EndInit();
            ((ISupportInitialize)(this.Individual8)).EndInit();
            ((ISupportInitialize)(this.Individual6)).EndInit();
            ((ISupportInitialize)(this.Individual5)).EndInit();
            ((ISupportInitialize)(this.AlarmThreshold3)).EndInit();
            ((ISupportInitialize)(this.AlarmThreshold8)).EndInit();
            ((ISupportInitialize)(this.Individual4)).EndInit();
            ((ISupportInitialize)(this.Individual3)).EndInit();
            ((ISupportInitialize)(this.AlarmThreshold7)).EndInit();
            ((ISupportInitialize)(this.AlarmThreshold6)).EndInit();
            ((ISupportInitialize)(this.AlarmThreshold5)).EndInit();
            ((ISupportInitialize)(this.AlarmThreshold4)).EndInit();
            ((ISupportInitialize)(this.Individual2)).EndInit();
            ((ISupportInitialize)(this.Individual1)).EndInit();
            ((ISupportInitialize)(this.AlarmThreshold2)).EndInit();
            ((ISupportInitialize)(this.Individual7)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
