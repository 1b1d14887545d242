using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CustomUIControls1;
using NewMiniBatteryExplorer.Controls.Views;

namespace NewMiniBatteryExplorer.Controls.Setup_Config_Area_Controls
{
    /// <summary>
    /// Individual thresholds of one alarm type (IFloatAlarms_IndividualThresholds, driven by
    /// CIndividualAlarmSettings_ThresholdsMod): a grid of number, current reading and threshold,
    /// the offset (percentage or absolute) from which Calculate sets the thresholds, Reset, and the
    /// chart of the baseline readings.
    /// </summary>
    public class Setup_FloatAlarms_IndividualThresholds : UserControl, IFloatAlarms_IndividualThresholds
    {
        public event EventHandler OnApplySelected;
        public event EventHandler OnResetSelected;
        public event EventHandler DataChangedEvent;
        public event EventHandler LoadEvent;
        public event EventHandler UnloadEvent;

        private List<CIndividualAlarmThresholdValue> m_thresholds = new List<CIndividualAlarmThresholdValue>();
        private Enum_ChangeOffsetAmountType m_offsetType = Enum_ChangeOffsetAmountType.enPercentageValue;
        private float m_offsetAmount;
        private bool m_isDirty;
        private bool m_eventsEnabled = true;
        private Label m_title;
        private DataGridView m_grid;
        private RadioButton m_rbPercentage;
        private RadioButton m_rbAbsolute;
        private NumericUpDown m_offset;
        private PictureBox picCalculate;
        private PictureBox picReset;
        private Setup_FloatAlarms_CellReadingsChart m_chart;

        public Setup_FloatAlarms_IndividualThresholds()
        {
            Dock = DockStyle.Fill;
            Panel top = new Panel() { Dock = DockStyle.Top, Height = 70 };
            m_title = new Label() { Left = 5, Top = 5, Width = 500, Font = new Font(Font, FontStyle.Bold) };
            m_rbPercentage = new RadioButton() { Text = "Percentage", Left = 5, Top = 35, Width = 95 };
            m_rbAbsolute = new RadioButton() { Text = "Absolute", Left = 100, Top = 35, Width = 85 };
            m_offset = new NumericUpDown() { Left = 190, Top = 35, Width = 80, DecimalPlaces = 3, Maximum = 100000 };
            picCalculate = new PictureBox() { Name = "picCalculate", Left = 285, Top = 30, Size = new Size(90, 30) };
            picReset = new PictureBox() { Name = "picReset", Left = 385, Top = 30, Size = new Size(90, 30) };
            new ThemeButton(picCalculate, "Calculate");
            new ThemeButton(picReset, "Reset");
            top.Controls.AddRange(new Control[] { m_title, m_rbPercentage, m_rbAbsolute, m_offset, picCalculate, picReset });

            m_grid = new DataGridView() { Dock = DockStyle.Left, Width = 330, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false };
            m_grid.Columns.Add("Number", "#");
            m_grid.Columns.Add("Reading", "Reading");
            m_grid.Columns.Add("Threshold", "Threshold");
            m_grid.Columns[0].ReadOnly = true;
            m_grid.Columns[1].ReadOnly = true;
            m_chart = new Setup_FloatAlarms_CellReadingsChart() { Dock = DockStyle.Fill };
            Controls.Add(m_chart);
            Controls.Add(m_grid);
            Controls.Add(top);

            picCalculate.Click += delegate(object sender, EventArgs e) { if (OnApplySelected != null) OnApplySelected(this, EventArgs.Empty); OnDataChanged(); };
            picReset.Click += delegate(object sender, EventArgs e) { if (OnResetSelected != null) OnResetSelected(this, EventArgs.Empty); };
            m_grid.CellValueChanged += delegate(object sender, DataGridViewCellEventArgs e) { OnDataChanged(); };
        }

        public string Title
        {
            get { return m_title.Text; }
            set { m_title.Text = value; }
        }

        public void SetReadingCaptions(string readingNumber, string readingValue)
        {
            m_grid.Columns[0].HeaderText = readingNumber;
            m_grid.Columns[2].HeaderText = readingValue;
        }

        public List<CIndividualAlarmThresholdValue> Thresholds
        {
            get { return m_thresholds; }
            set { m_thresholds = value; }
        }

        public Enum_ChangeOffsetAmountType ChangeOffsetAmountType
        {
            get { return m_offsetType; }
            set { m_offsetType = value; }
        }

        public float OffsetAmount
        {
            get { return m_offsetAmount; }
            set { m_offsetAmount = value; }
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
            m_grid.Rows.Clear();
            foreach (CIndividualAlarmThresholdValue threshold in m_thresholds)
            {
                m_grid.Rows.Add(threshold.ThresholdNumber, threshold.CurrentReading, threshold.Threshold);
            }
            m_rbPercentage.Checked = (m_offsetType == Enum_ChangeOffsetAmountType.enPercentageValue);
            m_rbAbsolute.Checked = (m_offsetType == Enum_ChangeOffsetAmountType.enAbsoluteValue);
            BLayer.UI.UIHelper.PopulateCtrlWithinMinMaxRange(m_offset, m_offsetAmount);
            m_chart.UpdateView();
            m_eventsEnabled = eventsEnabled;
        }

        /// <summary>
        /// Reads the offset and the thresholds of the grid; a cell that is not a number keeps the
        /// threshold it had.
        /// </summary>
        public void UpdateData()
        {
            m_offsetType = m_rbAbsolute.Checked ? Enum_ChangeOffsetAmountType.enAbsoluteValue : Enum_ChangeOffsetAmountType.enPercentageValue;
            m_offsetAmount = (float)m_offset.Value;
            for (int i = 0; i < m_thresholds.Count && i < m_grid.Rows.Count; i++)
            {
                float value;
                if (float.TryParse(Convert.ToString(m_grid.Rows[i].Cells[2].Value), out value))
                {
                    m_thresholds[i].Threshold = value;
                }
            }
        }

        public ViewValidationResult ValidateUserInput()
        {
            return new ViewValidationResult(ViewValidationResult.ResultEnum.enPassed, "", "");
        }

        public void EnableEvents(bool b_enabled)
        {
            m_eventsEnabled = b_enabled;
        }

        private void OnDataChanged()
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
