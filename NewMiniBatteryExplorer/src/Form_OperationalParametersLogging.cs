using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NewMiniBatteryExplorer.Controls.Views;
using NewMiniBatteryExplorer.Controls.Views.Parameters_Logging;

namespace NewMiniBatteryExplorer
{
    /// <summary>
    /// Logging wizard (operational parameters), driven by CParameters_LoggingMod through
    /// IParameters_Logging: home, battery selection, historical log and resistance test schedules
    /// (both on one logging view), finish. Button presses and page activation are raised as the
    /// form's own events; titles, subtitles and help come from the per-page lists.
    /// </summary>
    public class Form_OperationalParametersLogging : Form_OperationalParametersWizard, IParameters_Logging
    {
        public event EventHandler OnButtonPress_Close;
        public event EventHandler OnButtonPress_Back;
        public event EventHandler OnButtonPress_Next;
        public event EventHandler OnButtonPress_Commit;
        public event EventHandler OnButtonPress_Finish;
        public event EventHandler OnWizardPage_Activated;
        public event EventHandler LoadEvent;
        public event EventHandler UnloadEvent;
        public event EventHandler DataChangedEvent;

        private WizardPageSelectBattery m_pageSelectBattery = new WizardPageSelectBattery();
        private CLoggingView m_loggingView = new CLoggingView();
        private List<string> m_titles = new List<string>();
        private List<string> m_subtitles = new List<string>();
        private List<string> m_help = new List<string>();
        private bool m_isDirty;

        public Form_OperationalParametersLogging()
        {
            Text = "Operational Parameters - Logging";
            for (int i = 0; i < (int)Enum_WizardPage.enCounterFlag; i++)
            {
                m_titles.Add(string.Empty);
                m_subtitles.Add(string.Empty);
                m_help.Add(string.Empty);
            }
            m_loggingView.ShowApplyButton = false;
            m_pageSelectBattery.OnWizardPage_DataChanged += delegate(object sender, EventArgs e)
            {
                m_isDirty = true;
                if (DataChangedEvent != null) DataChangedEvent(this, EventArgs.Empty);
            };
            // In Enum_WizardPage order; the two schedule pages have Apply.
            SetPages(new WizardPage[] { new WizardPageHome(), m_pageSelectBattery, new WizardPage(), new WizardPage(), new WizardPageFinish() },
                     new bool[] { false, false, true, true, false });
        }

        public IParameters_Logging GetView()
        {
            return this;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (LoadEvent != null) LoadEvent(this, EventArgs.Empty);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (UnloadEvent != null) UnloadEvent(this, EventArgs.Empty);
            base.OnFormClosed(e);
        }

        /// <summary>
        /// Fills the page's texts from the lists and puts the logging view, showing the page's
        /// schedule, on the two schedule pages.
        /// </summary>
        protected override void OnPageShown(WizardPage page)
        {
            int index = CurrentPageIndex;
            page.WizardPageTitle = m_titles[index];
            page.WizardPageSubTitle = m_subtitles[index];
            page.WizardPageHelp = m_help[index];
            if (index == (int)Enum_WizardPage.enHistoricalLog || index == (int)Enum_WizardPage.enResistanceLog)
            {
                m_loggingView.ShowHistoricalLog = (index == (int)Enum_WizardPage.enHistoricalLog);
                m_loggingView.ShowResistanceLog = (index == (int)Enum_WizardPage.enResistanceLog);
                page.ContentPanel.Controls.Add(m_loggingView);
            }
            if (OnWizardPage_Activated != null) OnWizardPage_Activated(this, EventArgs.Empty);
        }

        protected override void OnButtonPress(Enum_WizardButton button)
        {
            EventHandler handler = null;
            switch (button)
            {
                case Enum_WizardButton.enClose: handler = OnButtonPress_Close; break;
                case Enum_WizardButton.enBack: handler = OnButtonPress_Back; break;
                case Enum_WizardButton.enNext: handler = OnButtonPress_Next; break;
                case Enum_WizardButton.enCommit: handler = OnButtonPress_Commit; break;
                case Enum_WizardButton.enFinish: handler = OnButtonPress_Finish; break;
            }
            if (handler != null) handler(this, EventArgs.Empty);
        }

        public Enum_WizardPage CurrentWizardPage
        {
            get { return (Enum_WizardPage)CurrentPageIndex; }
            set { ShowPage((int)value); }
        }

        public List<string> WizardPage_Titles
        {
            get { return m_titles; }
            set { m_titles = value; }
        }

        public List<string> WizardPage_Subtitles
        {
            get { return m_subtitles; }
            set { m_subtitles = value; }
        }

        public List<string> WizardPage_Help
        {
            get { return m_help; }
            set { m_help = value; }
        }

        public List<CSelectBatteryData> Batteries
        {
            get { return m_pageSelectBattery.Batteries; }
            set { m_pageSelectBattery.Batteries = value; }
        }

        public int SelectedBatteryIdx
        {
            get { return m_pageSelectBattery.SelectedBatteryIdx; }
            set { m_pageSelectBattery.SelectedBatteryIdx = value; }
        }

        public ILoggingView View_Logging
        {
            get { return m_loggingView; }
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
            m_pageSelectBattery.UpdateView();
            m_isDirty = false;
        }

        public void UpdateData()
        {
            m_pageSelectBattery.UpdateData();
        }

        public ViewValidationResult ValidateUserInput()
        {
            return new ViewValidationResult(ViewValidationResult.ResultEnum.enPassed, "", "");
        }

        public void EnableEvents(bool b_enabled)
        {
            m_loggingView.EnableEvents(b_enabled);
        }
    }
}
