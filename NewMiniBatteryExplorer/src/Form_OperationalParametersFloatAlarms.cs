using System;
using System.Drawing;
using NewMiniBatteryExplorer.Controls.Views;
using NewMiniBatteryExplorer.Controls.Views.Parameters_FloatAlarms;

namespace NewMiniBatteryExplorer
{
    /// <summary>
    /// Float alarms wizard (operational parameters), driven by CFloatAlarmsMod through
    /// IParameters_FloatAlarmsView: home, battery selection, alarm settings, baseline selection and
    /// individual thresholds of one alarm, finish. The alarm settings of the view are those of the
    /// alarm settings page.
    /// </summary>
    public class Form_OperationalParametersFloatAlarms : Form_OperationalParametersWizard, IParameters_FloatAlarmsView
    {
        public event EventHandler OnWizard_Load;
        public event EventHandler OnWizard_Unload;
        public event EventHandler DataChangedEvent;

        private WizardPageHome m_pageHome = new WizardPageHome();
        private WizardPageSelectBattery m_pageSelectBattery = new WizardPageSelectBattery();
        private WizardPageAlarmSettings m_pageAlarmSettings = new WizardPageAlarmSettings();
        private WizardPageSelectBaseline m_pageSelectBaseline = new WizardPageSelectBaseline();
        private WizardPageIndividualThresholds m_pageIndividualThresholds = new WizardPageIndividualThresholds();
        private WizardPageFinish m_pageFinish = new WizardPageFinish();
        private Enum_WizardMode m_wizardMode = Enum_WizardMode.CompleteFlow;

        public Form_OperationalParametersFloatAlarms()
        {
            Text = "Operational Parameters - Float Alarms";
            Size = new Size(1280, 760);
            // In Enum_WizardPage order; the settings, baseline and thresholds pages have Apply.
            SetPages(new WizardPage[] { m_pageHome, m_pageSelectBattery, m_pageAlarmSettings, m_pageSelectBaseline, m_pageIndividualThresholds, m_pageFinish },
                     new bool[] { false, false, true, true, true, false });
            m_pageAlarmSettings.OnWizardPage_DataChanged += delegate(object sender, EventArgs e) { if (DataChangedEvent != null) DataChangedEvent(this, e); };
        }

        public IParameters_FloatAlarmsView GetView()
        {
            return this;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (OnWizard_Load != null) OnWizard_Load(this, EventArgs.Empty);
            CurrentWizardPage = Enum_WizardPage.enHome;
        }

        protected override void OnFormClosed(System.Windows.Forms.FormClosedEventArgs e)
        {
            if (OnWizard_Unload != null) OnWizard_Unload(this, EventArgs.Empty);
            base.OnFormClosed(e);
        }

        public Enum_WizardMode WizardMode
        {
            get { return m_wizardMode; }
            set { m_wizardMode = value; }
        }

        public Enum_WizardPage CurrentWizardPage
        {
            get { return (Enum_WizardPage)CurrentPageIndex; }
            set { ShowPage((int)value); }
        }

        public WizardPageHome WizardPage_Home { get { return m_pageHome; } }
        public WizardPageSelectBattery WizardPage_SelectBattery { get { return m_pageSelectBattery; } }
        public WizardPageAlarmSettings WizardPage_AlarmSettings { get { return m_pageAlarmSettings; } }
        public WizardPageSelectBaseline WizardPage_SelectBaseline { get { return m_pageSelectBaseline; } }
        public WizardPageIndividualThresholds WizardPage_IndividualThresholds { get { return m_pageIndividualThresholds; } }
        public WizardPageFinish WizardPage_Finish { get { return m_pageFinish; } }

        public IFloatAlarms_IndividualSelectBaseline View_SelectBaseline
        {
            get { return m_pageSelectBaseline.View_SelectBaseline; }
        }

        public IFloatAlarms_IndividualThresholds View_IndividualThresholds
        {
            get { return m_pageIndividualThresholds.View_IndividualThresholds; }
        }

        #region IFloatAlarmsView (the alarm settings page)

        public event EventHandler OnCommitSelected
        {
            add { m_pageAlarmSettings.OnCommitSelected += value; }
            remove { m_pageAlarmSettings.OnCommitSelected -= value; }
        }

        public event EventHandler<CIndividualAlarmSelectedEventArgs> OnIndividualSelected
        {
            add { m_pageAlarmSettings.OnIndividualSelected += value; }
            remove { m_pageAlarmSettings.OnIndividualSelected -= value; }
        }

        public Enum_AlarmType SelectedAlarmType
        {
            get { return m_pageAlarmSettings.SelectedAlarmType; }
            set { m_pageAlarmSettings.SelectedAlarmType = value; }
        }

        public CFloatAlarmSettings GetAlarm(Enum_AlarmType alarmType)
        {
            return m_pageAlarmSettings.GetAlarm(alarmType);
        }

        public void SetAlarm(CFloatAlarmSettings alarmSetting)
        {
            m_pageAlarmSettings.SetAlarm(alarmSetting);
        }

        public bool IsDirty
        {
            get { return m_pageAlarmSettings.IsDirty; }
        }

        public void UpdateView()
        {
            m_pageAlarmSettings.UpdateView();
        }

        public void UpdateData()
        {
            m_pageAlarmSettings.UpdateData();
        }

        public ViewValidationResult ValidateUserInput()
        {
            return new ViewValidationResult(ViewValidationResult.ResultEnum.enPassed, "", "");
        }

        public void EnableEvents(bool b_enabled)
        {
        }

        #endregion
    }
}
