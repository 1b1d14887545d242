using System;
using NewMiniBatteryExplorer.Controls.Views;
using NewMiniBatteryExplorer.Controls.Views.Parameters_DischargeAlarms;

namespace NewMiniBatteryExplorer
{
    /// <summary>
    /// Discharge alarms wizard (operational parameters): its seven pages, driven by
    /// CParameters_DischargeAlarmsMod through IParameters_DischargeAlarmsView.
    /// </summary>
    public class Form_OperationalParametersDischargeAlarms : Form_OperationalParametersWizard, IParameters_DischargeAlarmsView
    {
        public event EventHandler OnWizard_Load;
        public event EventHandler OnWizard_Unload;

        private WizardPageHome m_pageHome = new WizardPageHome();
        private WizardPageSelectBattery m_pageSelectBattery = new WizardPageSelectBattery();
        private WizardPageAlarmType m_pageAlarmType = new WizardPageAlarmType();
        private WizardPageDischargeDetectionMethod m_pageDetectionMethod = new WizardPageDischargeDetectionMethod();
        private WizardPageTimeToGo m_pageTimeToGo = new WizardPageTimeToGo();
        private WizardPageDeviationStorageThresholds m_pageDeviation = new WizardPageDeviationStorageThresholds();
        private WizardPageFinish m_pageFinish = new WizardPageFinish();

        public Form_OperationalParametersDischargeAlarms()
        {
            Text = "Operational Parameters - Discharge Alarms";
            // In Enum_WizardPage order; the four settings pages have Apply.
            SetPages(new WizardPage[] { m_pageHome, m_pageSelectBattery, m_pageAlarmType, m_pageDetectionMethod, m_pageTimeToGo, m_pageDeviation, m_pageFinish },
                     new bool[] { false, false, true, true, true, true, false });
        }

        public IParameters_DischargeAlarmsView GetView()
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

        public Enum_WizardPage CurrentWizardPage
        {
            get { return (Enum_WizardPage)CurrentPageIndex; }
            set { ShowPage((int)value); }
        }

        public WizardPageHome WizardPage_Home { get { return m_pageHome; } }
        public WizardPageSelectBattery WizardPage_SelectBattery { get { return m_pageSelectBattery; } }
        public WizardPageAlarmType WizardPage_AlarmType { get { return m_pageAlarmType; } }
        public WizardPageDischargeDetectionMethod WizardPage_DischargeDetectionMethod { get { return m_pageDetectionMethod; } }
        public WizardPageTimeToGo WizardPage_TimeToGo { get { return m_pageTimeToGo; } }
        public WizardPageDeviationStorageThresholds WizardPage_DeviationStorageThresholds { get { return m_pageDeviation; } }
        public WizardPageFinish WizardPage_Finish { get { return m_pageFinish; } }
    }
}
