using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CustomUIControls1;
using NewMiniBatteryExplorer.Controls.Views;
using NewMiniBatteryExplorer.Controls.Views.Parameters_DischargeAlarms;

namespace NewMiniBatteryExplorer.Controls.Setup_Config_Area_Controls
{
    /// <summary>
    /// View of a string's discharge alarm settings (IDischargeAlarmsView, driven by
    /// CDischargeAlarmsMod): the alarm, detection method, time-to-go and deviation storage
    /// sections of the discharge alarms wizard on one panel, with an Apply button.
    /// </summary>
    public class Setup_DischargeAlarms : UserControl, IDischargeAlarmsView
    {
        public event EventHandler OnApplySelected;
        public event EventHandler DataChangedEvent;
        public event EventHandler LoadEvent;
        public event EventHandler UnloadEvent;

        private WizardPageAlarmType m_alarms = new WizardPageAlarmType() { WizardPageTitle = "Discharge Alarms" };
        private WizardPageDischargeDetectionMethod m_detectionMethod = new WizardPageDischargeDetectionMethod() { WizardPageTitle = "Discharge Detection Method" };
        private WizardPageTimeToGo m_timeToGo = new WizardPageTimeToGo() { WizardPageTitle = "Time To Go" };
        private WizardPageDeviationStorageThresholds m_deviation = new WizardPageDeviationStorageThresholds() { WizardPageTitle = "Deviation Storage Thresholds" };
        private bool m_isDirty;

        public Setup_DischargeAlarms()
        {
            AutoScroll = true;
            BackColor = CustomTheme.GetCurrentThemebackgroundColor();
            ForeColor = CustomTheme.GetCurrentFontColor();
            PictureBox picCommit = new PictureBox() { Size = new Size(90, 32), Dock = DockStyle.Top };
            new ThemeButton(picCommit, "Apply");
            picCommit.Click += delegate(object sender, EventArgs e) { if (OnApplySelected != null) OnApplySelected(this, EventArgs.Empty); };
            // Docked sections added later sit higher up.
            Controls.Add(picCommit);
            AddSection(m_deviation, 160);
            AddSection(m_timeToGo, 90);
            AddSection(m_detectionMethod, 150);
            AddSection(m_alarms, 250);
        }

        private void AddSection(WizardPage section, int height)
        {
            section.Dock = DockStyle.Top;
            section.Height = height;
            section.OnWizardPage_DataChanged += delegate(object sender, EventArgs e)
            {
                m_isDirty = true;
                if (DataChangedEvent != null) DataChangedEvent(this, EventArgs.Empty);
            };
            Controls.Add(section);
        }

        public List<CDischargeAlarmSettings> AlarmSettings
        {
            get { return m_alarms.AlarmSettings; }
            set { m_alarms.AlarmSettings.Clear(); m_alarms.AlarmSettings.AddRange(value); }
        }

        /// <summary>
        /// The two detection method enums list the same methods in the same order.
        /// </summary>
        public Enum_DischargeDetectionMethod DischargeDetectionMethod
        {
            get { return (Enum_DischargeDetectionMethod)m_detectionMethod.DischargeDetectionMethod; }
            set { m_detectionMethod.DischargeDetectionMethod = (WizardPageDischargeDetectionMethod.Enum_DischargeDetectionMethod)value; }
        }

        public float LevelAmps
        {
            get { return m_detectionMethod.LevelAmps; }
            set { m_detectionMethod.LevelAmps = value; }
        }

        public float PeukertNumber
        {
            get { return m_timeToGo.PeukertNumber; }
            set { m_timeToGo.PeukertNumber = value; }
        }

        public float CellVoltage
        {
            get { return m_deviation.CellVoltage; }
            set { m_deviation.CellVoltage = value; }
        }

        public float OverallVoltage
        {
            get { return m_deviation.OverallVoltage; }
            set { m_deviation.OverallVoltage = value; }
        }

        public float StringCurrent
        {
            get { return m_deviation.StringCurrent; }
            set { m_deviation.StringCurrent = value; }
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
            m_alarms.UpdateView();
            m_detectionMethod.UpdateView();
            m_timeToGo.UpdateView();
            m_deviation.UpdateView();
            m_isDirty = false;
        }

        public void UpdateData()
        {
            m_alarms.UpdateData();
            m_detectionMethod.UpdateData();
            m_timeToGo.UpdateData();
            m_deviation.UpdateData();
        }

        public ViewValidationResult ValidateUserInput()
        {
            return new ViewValidationResult(ViewValidationResult.ResultEnum.enPassed, "", "");
        }

        public void EnableEvents(bool b_enabled)
        {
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
