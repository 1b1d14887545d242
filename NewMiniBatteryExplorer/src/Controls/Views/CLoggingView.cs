using System;
using System.Drawing;
using System.Windows.Forms;
using CustomUIControls1;

namespace NewMiniBatteryExplorer.Controls.Views
{
    /// <summary>
    /// View of a string's logging schedules (ILoggingView, driven by CLoggingMod): historical
    /// logging and resistance test, each disabled, on an absolute day of the month or at a daily
    /// interval, at a time of day, with the time left before the next log.
    /// </summary>
    public class CLoggingView : UserControl, ILoggingView
    {
        public event EventHandler OnApplySelected;
        public event EventHandler LoggingModeSelectionChanged;
        public event EventHandler DataChangedEvent;
        public event EventHandler LoadEvent;
        public event EventHandler UnloadEvent;

        /// <summary>
        /// The controls of one schedule.
        /// </summary>
        private class LogControls
        {
            public GroupBox Group;
            public ComboBox Mode;
            public NumericUpDown Day;
            public DateTimePicker Time;
            public Label TimeRemaining;
        }

        private LoggingSetup m_historicalLogSetup = new LoggingSetup() { Day = 1, Time = DateTime.Now };
        private LoggingSetup m_resistanceLogSetup = new LoggingSetup() { Day = 1, Time = DateTime.Now };
        private TimeSpan m_timeRemainingHistorical;
        private TimeSpan m_timeRemainingResistance;
        private LogControls m_historical;
        private LogControls m_resistance;
        private PictureBox picCommit;
        private bool m_isDirty;
        private bool m_eventsEnabled = true;

        public CLoggingView()
        {
            Size = new Size(420, 330);
            BackColor = CustomTheme.GetCurrentThemebackgroundColor();
            ForeColor = CustomTheme.GetCurrentFontColor();
            m_historical = AddLogControls("Historical Log Scheduling", 5);
            m_resistance = AddLogControls("Resistance Test Scheduling", 150);
            picCommit = new PictureBox() { Left = 10, Top = 290, Size = new Size(90, 32) };
            new ThemeButton(picCommit, "Apply");
            picCommit.Click += delegate(object sender, EventArgs e) { if (OnApplySelected != null) OnApplySelected(this, EventArgs.Empty); };
            Controls.Add(picCommit);
        }

        private LogControls AddLogControls(string caption, int top)
        {
            LogControls log = new LogControls();
            log.Group = new GroupBox() { Text = caption, Left = 5, Top = top, Size = new Size(405, 140), ForeColor = ForeColor };
            log.Mode = new ComboBox() { DropDownStyle = ComboBoxStyle.DropDownList, Left = 170, Top = 22, Width = 200 };
            // In Enum_LoggingMode order, with the names LoggingSetup gives them.
            foreach (Enum_LoggingMode mode in Enum.GetValues(typeof(Enum_LoggingMode)))
            {
                log.Mode.Items.Add(new LoggingSetup() { LoggingMode = mode }.ToString());
            }
            log.Day = new NumericUpDown() { Left = 170, Top = 52, Width = 70, Minimum = 1, Maximum = 28 };
            log.Time = new DateTimePicker() { Left = 170, Top = 82, Width = 110, Format = DateTimePickerFormat.Time, ShowUpDown = true };
            log.TimeRemaining = new Label() { Left = 10, Top = 112, Width = 380 };
            log.Group.Controls.Add(new Label() { Text = "Logging mode:", Left = 10, Top = 25, Width = 155 });
            log.Group.Controls.Add(new Label() { Text = "Day / interval (days):", Left = 10, Top = 55, Width = 155 });
            log.Group.Controls.Add(new Label() { Text = "Time of day:", Left = 10, Top = 85, Width = 155 });
            log.Group.Controls.AddRange(new Control[] { log.Mode, log.Day, log.Time, log.TimeRemaining });
            log.Mode.SelectedIndexChanged += new EventHandler(Mode_SelectedIndexChanged);
            log.Day.ValueChanged += new EventHandler(Control_DataChanged);
            log.Time.ValueChanged += new EventHandler(Control_DataChanged);
            Controls.Add(log.Group);
            return log;
        }

        #region Layout in the logging wizard

        public bool ShowHistoricalLog
        {
            set { m_historical.Group.Visible = value; }
        }

        public bool ShowResistanceLog
        {
            set { m_resistance.Group.Visible = value; }
        }

        public bool ShowApplyButton
        {
            set { picCommit.Visible = value; }
        }

        #endregion

        #region ILoggingView

        public LoggingSetup HistoricalLogSetup
        {
            get { return m_historicalLogSetup; }
            set { m_historicalLogSetup = value; }
        }

        public LoggingSetup ResistanceLogSetup
        {
            get { return m_resistanceLogSetup; }
            set { m_resistanceLogSetup = value; }
        }

        public TimeSpan TimeRemainingBeforeLogHistorical
        {
            get { return m_timeRemainingHistorical; }
            set { m_timeRemainingHistorical = value; }
        }

        public TimeSpan TimeRemainingBeforeLogResistance
        {
            get { return m_timeRemainingResistance; }
            set { m_timeRemainingResistance = value; }
        }

        public Control ViewControl
        {
            get { return this; }
        }

        public bool IsDirty
        {
            get { return m_isDirty; }
            set { m_isDirty = value; }
        }

        public void UpdateView()
        {
            bool eventsEnabled = m_eventsEnabled;
            m_eventsEnabled = false;
            ShowLogSetup(m_historical, m_historicalLogSetup, m_timeRemainingHistorical);
            ShowLogSetup(m_resistance, m_resistanceLogSetup, m_timeRemainingResistance);
            m_eventsEnabled = eventsEnabled;
        }

        public void UpdateData()
        {
            ReadLogSetup(m_historical, m_historicalLogSetup);
            ReadLogSetup(m_resistance, m_resistanceLogSetup);
        }

        public ViewValidationResult ValidateUserInput()
        {
            return new ViewValidationResult(ViewValidationResult.ResultEnum.enPassed, "", "");
        }

        public void EnableEvents(bool b_enabled)
        {
            m_eventsEnabled = b_enabled;
        }

        #endregion

        private static void ShowLogSetup(LogControls log, LoggingSetup setup, TimeSpan timeRemaining)
        {
            log.Mode.SelectedIndex = (int)setup.LoggingMode;
            BLayer.UI.UIHelper.PopulateCtrlWithinMinMaxRange(log.Day, setup.Day);
            BLayer.UI.UIHelper.PopulateCtrlWithinMinMaxRange(log.Time, setup.Time);
            log.TimeRemaining.Text = string.Format("Time remaining before next log: {0} h {1:00} min", (int)timeRemaining.TotalHours, timeRemaining.Minutes);
            EnableLogControls(log);
        }

        private static void ReadLogSetup(LogControls log, LoggingSetup setup)
        {
            if (log.Mode.SelectedIndex >= 0) setup.LoggingMode = (Enum_LoggingMode)log.Mode.SelectedIndex;
            setup.Day = (ushort)log.Day.Value;
            setup.Time = log.Time.Value;
        }

        /// <summary>
        /// Day and time apply only while the schedule is not disabled.
        /// </summary>
        private static void EnableLogControls(LogControls log)
        {
            bool enabled = log.Mode.SelectedIndex != (int)Enum_LoggingMode.enDisabled;
            log.Day.Enabled = enabled;
            log.Time.Enabled = enabled;
        }

        private void Mode_SelectedIndexChanged(object sender, EventArgs e)
        {
            EnableLogControls(sender == m_historical.Mode ? m_historical : m_resistance);
            if (!m_eventsEnabled) return;
            if (LoggingModeSelectionChanged != null) LoggingModeSelectionChanged(this, EventArgs.Empty);
            Control_DataChanged(sender, e);
        }

        private void Control_DataChanged(object sender, EventArgs e)
        {
            if (!m_eventsEnabled) return;
            m_isDirty = true;
            if (DataChangedEvent != null) DataChangedEvent(this, EventArgs.Empty);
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
