using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using NewMiniBatteryExplorer.Controls.Views;

namespace NewMiniBatteryExplorer.Controls.Setup_Config_Area_Controls
{
    /// <summary>
    /// The discharge node's setup panel (IDischargeSummary): the playback, graph scaling and
    /// analysis settings with their Apply button, and the list of the string's recorded discharges
    /// with each one's download state. The action button downloads the selected discharge's detail.
    /// </summary>
    public class Setup_DischargesPanel1 : UserControl, IDischargeSummary
    {
        private CDischargeSettings m_settings = new CDischargeSettings();
        private DataLayer.Entities.dsStringDischargeSummary.StringDischargeSummaryDataTable m_summaryTable;
        private List<DischargeSummaryRowState> m_recordsState = new List<DischargeSummaryRowState>();
        private int m_selectedIndex = -1;
        private bool m_isDirty;
        private bool m_eventsEnabled = true;

        private GroupBox grpPlayback;
        private RadioButton radTime;
        private RadioButton radOVDeviation;
        private NumericUpDown numHours;
        private NumericUpDown numMinutes;
        private NumericUpDown numSeconds;
        private NumericUpDown numOVDeviation;
        private GroupBox grpScaling;
        private RadioButton radAuto;
        private RadioButton radManual;
        private NumericUpDown numScaleMin;
        private NumericUpDown numScaleMax;
        private GroupBox grpAnalysis;
        private RadioButton radUsePreset;
        private RadioButton radOverridePreset;
        private NumericUpDown numLowCell;
        private NumericUpDown numLowOV;
        private Button btnApply;
        private ListView lstDischarges;
        private Button btnGridAction;

        public Setup_DischargesPanel1()
        {
            InitializeComponent();
            this.Load += new EventHandler(Setup_DischargesPanel1_Load);
            this.Leave += new EventHandler(Setup_DischargesPanel1_Leave);
        }

        #region IDischargeSummary
        public event EventHandler OnGridButtonActionSelected;
        public event EventHandler OnApplySettings;
        public event EventHandler OnSelectedDischargeSummaryIndexChanged;
        public event EventHandler LoadEvent;
        public event EventHandler UnloadEvent;
        public event EventHandler DataChangedEvent;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CDischargeSettings Settings
        {
            get { return m_settings; }
            set { m_settings = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DataLayer.Entities.dsStringDischargeSummary.StringDischargeSummaryDataTable StringDischargeSummaryDataTable
        {
            get { return m_summaryTable; }
            set { m_summaryTable = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<DischargeSummaryRowState> StringDischargeSummaryRecordsState
        {
            get { return m_recordsState; }
            set { m_recordsState = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int SelectedDischargeSummaryIndex
        {
            get { return m_selectedIndex; }
            set { m_selectedIndex = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Control ViewControl
        {
            get { return this; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsDirty
        {
            get { return m_isDirty; }
            set { m_isDirty = value; }
        }

        /// <summary>
        /// Shows the settings and rebuilds the discharge list; the selection stays on the same
        /// row where there still is one.
        /// </summary>
        public void UpdateView()
        {
            EnableEvents(false);
            try
            {
                radTime.Checked = (m_settings.playbackIntervalSelection == CDischargeSettings.Enum_PlaybackInterval.enTime);
                radOVDeviation.Checked = !radTime.Checked;
                SetValue(numHours, m_settings.playbackIntervalTime.Hours);
                SetValue(numMinutes, m_settings.playbackIntervalTime.Minutes);
                SetValue(numSeconds, m_settings.playbackIntervalTime.Seconds);
                SetValue(numOVDeviation, m_settings.playbackIntervalOVDeviation);
                radAuto.Checked = (m_settings.graphScalingSelection == CDischargeSettings.Enum_GraphScaling.enAuto);
                radManual.Checked = !radAuto.Checked;
                SetValue(numScaleMin, m_settings.graphScalingMin);
                SetValue(numScaleMax, m_settings.graphScalingMax);
                radUsePreset.Checked = (m_settings.analysisSelection == CDischargeSettings.Enum_Analysis.enUsePreset);
                radOverridePreset.Checked = !radUsePreset.Checked;
                SetValue(numLowCell, m_settings.analysisLowCellThreshold);
                SetValue(numLowOV, m_settings.analysisLowOVThreshold);

                lstDischarges.BeginUpdate();
                lstDischarges.Items.Clear();
                if (null != m_summaryTable)
                {
                    foreach (System.Data.DataRow row in m_summaryTable.Rows)
                    {
                        DateTime start = ((DateTime)row["StartTime"]).ToLocalTime();
                        ListViewItem item = new ListViewItem(row["DischargeID"].ToString());
                        item.SubItems.Add(string.Format("{0} {1}", start.ToShortDateString(), start.ToLongTimeString()));
                        item.SubItems.Add(TimeSpan.FromSeconds(Convert.ToDouble(row["Duration"])).ToString());
                        item.SubItems.Add(string.Format("{0:0.0}", row["LowestOverallVoltage"]));
                        item.SubItems.Add(string.Format("{0:0.0}", row["HighestStringCurrent"]));
                        item.SubItems.Add(string.Format("{0:0.000}", row["LowestCellVoltage"]));
                        item.SubItems.Add(string.Empty);
                        lstDischarges.Items.Add(item);
                    }
                }
                if (m_selectedIndex >= lstDischarges.Items.Count)
                    m_selectedIndex = -1;
                if (m_selectedIndex < 0 && lstDischarges.Items.Count > 0)
                    m_selectedIndex = 0;
                if (m_selectedIndex >= 0)
                    lstDischarges.Items[m_selectedIndex].Selected = true;
                lstDischarges.EndUpdate();
                ResetSummaryGridButtonsState();
                m_isDirty = false;
            }
            finally
            {
                EnableEvents(true);
            }
        }

        /// <summary>
        /// Reads the settings controls into Settings and the list selection into
        /// SelectedDischargeSummaryIndex.
        /// </summary>
        public void UpdateData()
        {
            m_settings.playbackIntervalSelection = radTime.Checked ? CDischargeSettings.Enum_PlaybackInterval.enTime : CDischargeSettings.Enum_PlaybackInterval.enOVDeviation;
            m_settings.playbackIntervalTime = new TimeSpan((int)numHours.Value, (int)numMinutes.Value, (int)numSeconds.Value);
            m_settings.playbackIntervalOVDeviation = (float)numOVDeviation.Value;
            m_settings.graphScalingSelection = radAuto.Checked ? CDischargeSettings.Enum_GraphScaling.enAuto : CDischargeSettings.Enum_GraphScaling.enManual;
            m_settings.graphScalingMin = (float)numScaleMin.Value;
            m_settings.graphScalingMax = (float)numScaleMax.Value;
            m_settings.analysisSelection = radUsePreset.Checked ? CDischargeSettings.Enum_Analysis.enUsePreset : CDischargeSettings.Enum_Analysis.enOverridePreset;
            m_settings.analysisLowCellThreshold = (float)numLowCell.Value;
            m_settings.analysisLowOVThreshold = (float)numLowOV.Value;
            if (lstDischarges.SelectedIndices.Count > 0)
                m_selectedIndex = lstDischarges.SelectedIndices[0];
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
        /// Writes each row's download state into its Status column, and sets the action button by
        /// the selected row: only a row ready to download can be downloaded.
        /// </summary>
        public void ResetSummaryGridButtonsState()
        {
            for (int i = 0; i < lstDischarges.Items.Count; i++)
            {
                Enum_DischargeSummaryRowState state = (i < m_recordsState.Count) ? m_recordsState[i].m_state : Enum_DischargeSummaryRowState.enUnknown;
                lstDischarges.Items[i].SubItems[6].Text = StateText(state);
            }
            Enum_DischargeSummaryRowState selected = (m_selectedIndex >= 0 && m_selectedIndex < m_recordsState.Count)
                ? m_recordsState[m_selectedIndex].m_state : Enum_DischargeSummaryRowState.enUnknown;
            btnGridAction.Text = (selected == Enum_DischargeSummaryRowState.enReadyToDownload) ? "Download" : StateText(selected);
            btnGridAction.Enabled = (selected == Enum_DischargeSummaryRowState.enReadyToDownload);
        }
        #endregion

        private static string StateText(Enum_DischargeSummaryRowState state)
        {
            switch (state)
            {
                case Enum_DischargeSummaryRowState.enReadyToDownload: return "Not downloaded";
                case Enum_DischargeSummaryRowState.enDownloading: return "Downloading...";
                case Enum_DischargeSummaryRowState.enDownloaded: return "Downloaded";
                case Enum_DischargeSummaryRowState.enView: return "View";
                default: return string.Empty;
            }
        }

        private static void SetValue(NumericUpDown control, float value)
        {
            decimal number = float.IsNaN(value) ? 0m : (decimal)value;
            control.Value = Math.Max(control.Minimum, Math.Min(control.Maximum, number));
        }

        #region Event handlers
        private void Setup_DischargesPanel1_Load(object sender, EventArgs e)
        {
            if (null != LoadEvent)
                LoadEvent(this, EventArgs.Empty);
        }

        private void Setup_DischargesPanel1_Leave(object sender, EventArgs e)
        {
            if (null != UnloadEvent)
                UnloadEvent(this, EventArgs.Empty);
        }

        private void OnSettingChanged(object sender, EventArgs e)
        {
            if (!m_eventsEnabled)
                return;
            m_isDirty = true;
            if (null != DataChangedEvent)
                DataChangedEvent(this, EventArgs.Empty);
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            if (null != OnApplySettings)
                OnApplySettings(this, EventArgs.Empty);
        }

        private void lstDischarges_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!m_eventsEnabled || lstDischarges.SelectedIndices.Count == 0)
                return;
            m_selectedIndex = lstDischarges.SelectedIndices[0];
            ResetSummaryGridButtonsState();
            if (null != OnSelectedDischargeSummaryIndexChanged)
                OnSelectedDischargeSummaryIndexChanged(this, EventArgs.Empty);
        }

        private void btnGridAction_Click(object sender, EventArgs e)
        {
            if (null != OnGridButtonActionSelected)
                OnGridButtonActionSelected(this, EventArgs.Empty);
        }
        #endregion

        #region Layout
        private NumericUpDown Number(Control parent, int x, int y, decimal max, int decimals)
        {
            NumericUpDown number = new NumericUpDown();
            number.Location = new Point(x, y);
            number.Size = new Size(60, 20);
            number.Maximum = max;
            number.DecimalPlaces = decimals;
            number.Increment = (decimals > 0) ? 0.1m : 1m;
            number.ValueChanged += new EventHandler(OnSettingChanged);
            parent.Controls.Add(number);
            return number;
        }

        private RadioButton Radio(Control parent, string text, int x, int y)
        {
            RadioButton radio = new RadioButton();
            radio.Text = text;
            radio.Location = new Point(x, y);
            radio.AutoSize = true;
            radio.CheckedChanged += new EventHandler(OnSettingChanged);
            parent.Controls.Add(radio);
            return radio;
        }

        private GroupBox Group(string text, int x)
        {
            GroupBox group = new GroupBox();
            group.Text = text;
            group.ForeColor = Color.White;
            group.Location = new Point(x, 4);
            group.Size = new Size(210, 100);
            this.Controls.Add(group);
            return group;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.grpPlayback = Group("Playback Interval", 4);
            this.radTime = Radio(this.grpPlayback, "Time (h:m:s)", 8, 20);
            this.numHours = Number(this.grpPlayback, 8, 44, 23, 0);
            this.numMinutes = Number(this.grpPlayback, 72, 44, 59, 0);
            this.numSeconds = Number(this.grpPlayback, 136, 44, 59, 0);
            this.radOVDeviation = Radio(this.grpPlayback, "Overall voltage change", 8, 72);
            this.numOVDeviation = Number(this.grpPlayback, 150, 72, 100, 1);
            this.numOVDeviation.Size = new Size(52, 20);

            this.grpScaling = Group("Graph Scaling", 218);
            this.radAuto = Radio(this.grpScaling, "Auto", 8, 20);
            this.radManual = Radio(this.grpScaling, "Manual (min / max V)", 8, 44);
            this.numScaleMin = Number(this.grpScaling, 8, 70, 1000, 2);
            this.numScaleMax = Number(this.grpScaling, 72, 70, 1000, 2);

            this.grpAnalysis = Group("Analysis", 432);
            this.radUsePreset = Radio(this.grpAnalysis, "Use presets", 8, 20);
            this.radOverridePreset = Radio(this.grpAnalysis, "Override (cell / overall V)", 8, 44);
            this.numLowCell = Number(this.grpAnalysis, 8, 70, 1000, 2);
            this.numLowOV = Number(this.grpAnalysis, 72, 70, 1000, 1);

            this.btnApply = new Button();
            this.btnApply.Text = "Apply";
            this.btnApply.Location = new Point(646, 80);
            this.btnApply.Size = new Size(75, 24);
            this.btnApply.ForeColor = Color.Black;
            this.btnApply.BackColor = SystemColors.Control;
            this.btnApply.Click += new EventHandler(btnApply_Click);
            this.Controls.Add(this.btnApply);

            this.lstDischarges = new ListView();
            this.lstDischarges.Name = "lstDischarges";
            this.lstDischarges.View = View.Details;
            this.lstDischarges.FullRowSelect = true;
            this.lstDischarges.HideSelection = false;
            this.lstDischarges.MultiSelect = false;
            this.lstDischarges.Location = new Point(4, 110);
            this.lstDischarges.Size = new Size(717, 200);
            this.lstDischarges.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
            this.lstDischarges.Columns.Add("ID", 40);
            this.lstDischarges.Columns.Add("Start", 150);
            this.lstDischarges.Columns.Add("Duration", 80);
            this.lstDischarges.Columns.Add("Lowest Overall V", 110);
            this.lstDischarges.Columns.Add("Highest Current A", 110);
            this.lstDischarges.Columns.Add("Lowest Cell V", 100);
            this.lstDischarges.Columns.Add("Status", 110);
            this.lstDischarges.SelectedIndexChanged += new EventHandler(lstDischarges_SelectedIndexChanged);
            this.Controls.Add(this.lstDischarges);

            this.btnGridAction = new Button();
            this.btnGridAction.Name = "btnGridAction";
            this.btnGridAction.Text = "Download";
            this.btnGridAction.Location = new Point(4, 316);
            this.btnGridAction.Size = new Size(120, 24);
            this.btnGridAction.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
            this.btnGridAction.ForeColor = Color.Black;
            this.btnGridAction.BackColor = SystemColors.Control;
            this.btnGridAction.Enabled = false;
            this.btnGridAction.Click += new EventHandler(btnGridAction_Click);
            this.Controls.Add(this.btnGridAction);

            this.BackColor = Color.FromArgb(77, 77, 77);
            this.ForeColor = Color.White;
            this.Name = "Setup_DischargesPanel1";
            this.Size = new Size(725, 345);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
