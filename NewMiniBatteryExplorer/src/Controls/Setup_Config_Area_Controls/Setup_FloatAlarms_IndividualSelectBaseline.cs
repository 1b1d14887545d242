using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CustomUIControls1;
using NewMiniBatteryExplorer.Controls.Views;

namespace NewMiniBatteryExplorer.Controls.Setup_Config_Area_Controls
{
    /// <summary>
    /// Baseline selection of the individual thresholds (IFloatAlarms_IndividualSelectBaseline,
    /// driven by CIndividualAlarmSettings_SelectBaselineMod): the baseline dates of the string's
    /// history, the date stored on the monitor, a button that downloads the history, and the chart
    /// of the readings at the chosen date.
    /// </summary>
    public class Setup_FloatAlarms_IndividualSelectBaseline : UserControl, IFloatAlarms_IndividualSelectBaseline
    {
        public event EventHandler OnGetFilesSelected;
        public event EventHandler BaselineDataSelectedIndexChanged;
        public event EventHandler DataChangedEvent;
        public event EventHandler LoadEvent;
        public event EventHandler UnloadEvent;

        private List<DateTime> m_sourceBaselineData = new List<DateTime>();
        private int m_baselineDataSelectedIndex = -1;
        private DateTime m_currentBaselineDate = DateTime.MinValue;
        private bool m_isDirty;
        private bool m_eventsEnabled = true;
        private Label m_title;
        private Label m_currentBaseline;
        private ComboBox m_cboBaseline;
        private PictureBox picGetFiles;
        private Setup_FloatAlarms_CellReadingsChart m_chart;

        public Setup_FloatAlarms_IndividualSelectBaseline()
        {
            Dock = DockStyle.Fill;
            Panel top = new Panel() { Dock = DockStyle.Top, Height = 95 };
            m_title = new Label() { Left = 5, Top = 5, Width = 500, Font = new Font(Font, FontStyle.Bold) };
            m_currentBaseline = new Label() { Left = 5, Top = 30, Width = 500 };
            m_cboBaseline = new ComboBox() { Left = 5, Top = 58, Width = 260, DropDownStyle = ComboBoxStyle.DropDownList };
            picGetFiles = new PictureBox() { Name = "picGetFiles", Left = 280, Top = 55, Size = new Size(90, 30) };
            new ThemeButton(picGetFiles, "Get Files");
            top.Controls.AddRange(new Control[] { m_title, m_currentBaseline, m_cboBaseline, picGetFiles });
            m_chart = new Setup_FloatAlarms_CellReadingsChart() { Dock = DockStyle.Fill };
            Controls.Add(m_chart);
            Controls.Add(top);

            m_cboBaseline.SelectedIndexChanged += new EventHandler(m_cboBaseline_SelectedIndexChanged);
            picGetFiles.Click += delegate(object sender, EventArgs e) { if (OnGetFilesSelected != null) OnGetFilesSelected(this, EventArgs.Empty); };
        }

        public string Title
        {
            get { return m_title.Text; }
            set { m_title.Text = value; }
        }

        /// <summary>
        /// Dates to choose from; the first is BaselineDateNotAvailableFlag (the current readings).
        /// </summary>
        public List<DateTime> SourceBaselineData
        {
            get { return m_sourceBaselineData; }
            set { m_sourceBaselineData = value; }
        }

        public int BaselineDataSelectedIndex
        {
            get { return m_baselineDataSelectedIndex; }
            set { m_baselineDataSelectedIndex = value; }
        }

        public DateTime CurrentBaselineDate
        {
            get { return m_currentBaselineDate; }
            set { m_currentBaselineDate = value; }
        }

        public DateTime BaselineDateNotAvailableFlag
        {
            get { return DateTime.MinValue; }
        }

        public IFloatAlarms_CellReadingsChart View_CellReadings
        {
            get { return m_chart; }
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
            m_cboBaseline.Items.Clear();
            foreach (DateTime date in m_sourceBaselineData)
            {
                m_cboBaseline.Items.Add(DateText(date));
            }
            m_cboBaseline.SelectedIndex = (m_baselineDataSelectedIndex < m_cboBaseline.Items.Count) ? m_baselineDataSelectedIndex : -1;
            m_currentBaseline.Text = "Baseline date on the monitor: " + DateText(m_currentBaselineDate);
            m_chart.UpdateView();
            m_eventsEnabled = eventsEnabled;
            m_isDirty = false;
        }

        public void UpdateData()
        {
            m_baselineDataSelectedIndex = m_cboBaseline.SelectedIndex;
        }

        public ViewValidationResult ValidateUserInput()
        {
            return new ViewValidationResult(ViewValidationResult.ResultEnum.enPassed, "", "");
        }

        public void EnableEvents(bool b_enabled)
        {
            m_eventsEnabled = b_enabled;
        }

        /// <summary>
        /// A date before the monitor's epoch means no baseline.
        /// </summary>
        private string DateText(DateTime date)
        {
            if (date == BaselineDateNotAvailableFlag || date.Year < 1971)
            {
                return "N/A (current readings)";
            }
            return date.ToShortDateString() + " " + date.ToLongTimeString();
        }

        private void m_cboBaseline_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!m_eventsEnabled) return;
            m_isDirty = true;
            if (BaselineDataSelectedIndexChanged != null) BaselineDataSelectedIndexChanged(this, EventArgs.Empty);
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
