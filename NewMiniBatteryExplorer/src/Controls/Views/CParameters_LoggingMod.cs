/*
 * Drives a five-page modal wizard for logging and resistance-test scheduling. ShowWizard creates
 * the form, binds a CLoggingMod to the form's logging sub-view, hooks the view's events and blocks
 * in ShowDialog; everything after that happens in the handlers. Back and Next step through the
 * pages in the order Home, SelectBattery, HistoricalLog, ResistanceLog, Finish, and Next on
 * SelectBattery only advances once a battery with at least one string is found. Any edit in the
 * logging sub-view disables Next and enables Commit until a commit succeeds; Close and Finish both
 * just close the form.
 */
using System;
using System.Collections.Generic;
using BLayer.VOW.Entities;
using SystemController;
using System.Windows.Forms;
using BLayer.HW;
using CustomUIControls1;

namespace NewMiniBatteryExplorer.Controls.Views
{
    #region CParameters_LoggingMod

    public class CParameters_LoggingMod
    {
        /// <summary>
        /// Recreated by each ShowWizard call; CloseWizard checks IsDisposed because the form may
        /// already be gone.
        /// </summary>
        private Form_OperationalParametersLogging m_frm;
        private Parameters_Logging.IParameters_Logging m_view;
        
        /// <summary>
        /// Set by Next on the SelectBattery page from a fresh lookup by ID; it stays null until
        /// then.
        /// </summary>
        private BatteryBO m_selectedBattery;
        /// <summary>
        /// The battery's first string, handed to the logging module whenever the history or
        /// resistance page opens; it is null until the SelectBattery step succeeds.
        /// </summary>
        private StringBO m_selectedString;

        /// <summary>
        /// Shared by both scheduling pages, so each commit and each refresh goes through the same
        /// instance.
        /// </summary>
        private CLoggingMod m_loggingMod;

        public CParameters_LoggingMod()
        {

        }

        #region Public Methods

        #region ShowWizard

        /// <summary>
        /// Handlers are attached before ShowDialog because ShowDialog does not return until the
        /// form closes, so anything hooked afterwards would miss the whole session.
        /// </summary>
        public void ShowWizard()
        {
            m_frm = new Form_OperationalParametersLogging();
            m_view = m_frm.GetView();

            m_loggingMod = new CLoggingMod(m_view.View_Logging, Enum_WriteType.enEntireBattery);

            m_view.LoadEvent += new EventHandler(m_view_LoadEvent);
            m_view.UnloadEvent += new EventHandler(m_view_UnloadEvent);
            m_view.DataChangedEvent += new EventHandler(m_view_DataChangedEvent);

            m_view.OnWizardPage_Activated += new EventHandler(m_view_OnWizardPage_Activated);
            m_view.OnButtonPress_Back += new EventHandler(m_view_OnButtonPress_Back);
            m_view.OnButtonPress_Next += new EventHandler(m_view_OnButtonPress_Next);
            m_view.OnButtonPress_Close += new EventHandler(m_view_OnButtonPress_Close);
            m_view.OnButtonPress_Commit += new EventHandler(m_view_OnButtonPress_Commit);
            m_view.OnButtonPress_Finish += new EventHandler(m_view_OnButtonPress_Finish);

            // The sub-view's edits are the ones that gate Commit; the handler for the outer view's
            // DataChangedEvent is empty.
            m_view.View_Logging.DataChangedEvent += new EventHandler(View_Logging_DataChangedEvent);

            m_frm.ShowDialog(MainApplicationForm.currentInstance);
        }

        #endregion ShowWizard

        #endregion Public Methods

        #region Private Methods

        #region CloseWizard

        /// <summary>
        /// The IsDisposed check lets Close and Finish both call this without Close being run on a
        /// form that is already disposed.
        /// </summary>
        private void CloseWizard()
        {
            if (m_frm != null && !m_frm.IsDisposed)
            {
                m_frm.Close();
            }
        }

        #endregion CloseWizard

        #region EventHandlers

        /// <summary>
        /// Fills the title and help arrays by index, where indices 0 to 4 follow the same page
        /// order that Back and Next use, then opens the home page.
        /// </summary>
        private void m_view_LoadEvent(object sender, EventArgs e)
        {
            string temp = "Welcome";
            m_view.WizardPage_Titles[0] = temp;

            temp = "Select Battery";
            m_view.WizardPage_Titles[1] = temp;

            temp = "Historical Log Scheduling Configuration";
            m_view.WizardPage_Titles[2] = temp;

            temp = "Resistance Test Scheduling Configuration";
            m_view.WizardPage_Titles[3] = temp;

            temp = "Finish";
            m_view.WizardPage_Titles[4] = temp;

            temp = "Logging and Test Scheduling Parameter Setup\r\n\r\nThe battery string logging and test scheduling parameters can be setup separately for both historical logging and resistance test.\r\n\r\nClick Next to begin.";
            m_view.WizardPage_Help[0] = temp;


            temp = "Select Battery\r\n\r\nFrom the select battery drop-down list, select a battery to view or modify the historical log scheduling, and resistance scheduling of an existing battery.\r\n\r\nAfter making your battery selection, click Next.";
            m_view.WizardPage_Help[1] = temp;

            temp = "Historical Log Scheduling Configuration\r\n\r\nHistorical logging of data on the battery string can be specified for the following:\r\n•   Disabled\r\n•   Absolute date and time of a specific \r\n     day and time of the month\r\n•   Time or at regular time intervals the\r\n     day logging is to occur and how \r\n     often the logging can occur \r\n     during a set time.\r\n•   Logging can occur between 1 to 28\r\n     intervals each day (specified in\r\n     days and at a specific time.)\r\nThis data shows the historical log information which will assist in troubleshooting battery issues.\r\n\r\nMake selections click Apply, then click Next to update the battery string.";
            m_view.WizardPage_Help[2] = temp;

            temp = "Resistance Test Scheduling Configuration\r\n\r\nResistance test scheduling on the battery string can be specified for the following:\r\n•   Disabled\r\n•   Absolute date and time of a specific \r\n     day and time of the month\r\n•   Time or at regular time intervals \r\n     the day a resistance test \r\n     is to occur and how often \r\n     the resistance test can occur \r\n     during a set time\r\n•   Testing can occur between 1 to 28\r\n     intervals each day (specified in\r\n     days and at a specific time.)\r\n\r\nThis data shows the resistance test information which will assist in troubleshooting battery issues.\r\n\r\nMake selections click Apply, then click Next to update the battery string.";
            m_view.WizardPage_Help[3] = temp;

            temp = "Historical Logging and Resistance Test Setup\r\n\r\nThe historical logging and resistance test is now setup with all the required information. Click Continue to create more historical logging or resistance test setup parameters. \r\n\r\nWhen done, click Apply, then click Finish to close the window when complete.";
            m_view.WizardPage_Help[4] = temp;

            m_view.CurrentWizardPage = Parameters_Logging.Enum_WizardPage.enHome;
        }

        private void m_view_UnloadEvent(object sender, EventArgs e)
        {
        }

        private void m_view_DataChangedEvent(object sender, EventArgs e)
        {
        }

        private void View_Logging_DataChangedEvent(object sender, EventArgs e)
        {
            OnWizardPage_DataChanged();
        }

        #endregion EventHandlers

        #region OnWizardPage_DataChanged

        /// <summary>
        /// Forces a commit before leaving a page with edits. Next stays off until the Commit
        /// handler succeeds or the page is activated again, since activation turns Next back on.
        /// </summary>
        private void OnWizardPage_DataChanged()
        {
            m_view.SetButtonEnable(Enum_WizardButton.enNext, false);
            m_view.SetButtonEnable(Enum_WizardButton.enCommit, true);
        }

        #endregion OnWizardPage_DataChanged

        #region OnWizardPage_Activated

        /// <summary>
        /// Every page starts with Next and Back on, Commit off and status "ready", then each case
        /// adjusts the buttons or loads its data; Home turns Back off and Finish keeps the
        /// defaults.
        /// </summary>
        private void m_view_OnWizardPage_Activated(object sender, EventArgs e)
        {
            m_view.SetButtonEnable(Enum_WizardButton.enNext, true);
            m_view.SetButtonEnable(Enum_WizardButton.enCommit, false);
            m_view.SetButtonEnable(Enum_WizardButton.enBack, true);
            m_view.SetStatusText("ready");

            switch (m_view.CurrentWizardPage)
            {
                case Parameters_Logging.Enum_WizardPage.enHome:
                    m_view.SetButtonEnable(Enum_WizardButton.enBack, false);
                    break;

                case Parameters_Logging.Enum_WizardPage.enSelectBattery:
                    OnWizardPage_SelectBattery_Activated();
                    break;

                case Parameters_Logging.Enum_WizardPage.enHistoricalLog:
                    OnWizardPage_HistoricalLog_Activated();
                    break;

                case Parameters_Logging.Enum_WizardPage.enResistanceLog:
                    OnWizardPage_ResistanceLog_Activated();
                    break;

                case Parameters_Logging.Enum_WizardPage.enFinish:
                    break;
            }
        }

        #endregion OnWizardPage_Activated

        #region OnWizardPage_ButtonPress

        #region enBack

        /// <summary>
        /// Moves one page back; on Home there is nowhere to go, so nothing changes.
        /// </summary>
        private void m_view_OnButtonPress_Back(object sender, EventArgs e)
        {
            switch (m_view.CurrentWizardPage)
            {
                case Parameters_Logging.Enum_WizardPage.enHome:
                    break;

                case Parameters_Logging.Enum_WizardPage.enSelectBattery:
                    m_view.CurrentWizardPage = Parameters_Logging.Enum_WizardPage.enHome;
                    break;

                case Parameters_Logging.Enum_WizardPage.enHistoricalLog:
                    m_view.CurrentWizardPage = Parameters_Logging.Enum_WizardPage.enSelectBattery;
                    break;

                case Parameters_Logging.Enum_WizardPage.enResistanceLog:
                    m_view.CurrentWizardPage = Parameters_Logging.Enum_WizardPage.enHistoricalLog;
                    break;

                case Parameters_Logging.Enum_WizardPage.enFinish:
                    m_view.CurrentWizardPage = Parameters_Logging.Enum_WizardPage.enResistanceLog;
                    break;
            }
        }

        #endregion enBack

        #region enNext

        /// <summary>
        /// Moves one page forward, except on SelectBattery, where the move depends on the
        /// validation in OnButtonPress_SelectBattery_Next, and on Finish, where nothing happens.
        /// </summary>
        private void m_view_OnButtonPress_Next(object sender, EventArgs e)
        {
            switch (m_view.CurrentWizardPage)
            {
                case Parameters_Logging.Enum_WizardPage.enHome:
                    m_view.CurrentWizardPage = Parameters_Logging.Enum_WizardPage.enSelectBattery;
                    break;

                case Parameters_Logging.Enum_WizardPage.enSelectBattery:
                    OnButtonPress_SelectBattery_Next();
                    break;

                case Parameters_Logging.Enum_WizardPage.enHistoricalLog:
                    m_view.CurrentWizardPage = Parameters_Logging.Enum_WizardPage.enResistanceLog;
                    break;

                case Parameters_Logging.Enum_WizardPage.enResistanceLog:
                    m_view.CurrentWizardPage = Parameters_Logging.Enum_WizardPage.enFinish;
                    break;

                case Parameters_Logging.Enum_WizardPage.enFinish:
                    break;
            }
        }

        #endregion enNext

        #region enClose

        private void m_view_OnButtonPress_Close(object sender, EventArgs e)
        {
            CloseWizard();
        }

        #endregion enClose

        #region enCommit

        /// <summary>
        /// Starts as success, so pages with nothing to commit just reset the buttons and the dirty
        /// flag.
        /// </summary>
        private void m_view_OnButtonPress_Commit(object sender, EventArgs e)
        {
            bool success = true;

            switch (m_view.CurrentWizardPage)
            {
                case Parameters_Logging.Enum_WizardPage.enHome:
                    break;

                case Parameters_Logging.Enum_WizardPage.enSelectBattery:
                    break;

                // Both scheduling pages commit through the same module.
                case Parameters_Logging.Enum_WizardPage.enHistoricalLog:
                    success = m_loggingMod.DoCommit();
                    break;

                case Parameters_Logging.Enum_WizardPage.enResistanceLog:
                    success = m_loggingMod.DoCommit();
                    break;

                case Parameters_Logging.Enum_WizardPage.enFinish:
                    break;
            }

            // On failure Next stays off, Commit stays on and the view keeps its dirty flag, so the
            // user can correct and retry; the module's error text goes to the status bar.
            if (success)
            {
                m_view.SetButtonEnable(Enum_WizardButton.enNext, true);
                m_view.SetButtonEnable(Enum_WizardButton.enCommit, false);

                // Cleared only on success, so the sub-view no longer counts as changed once its
                // data is written.
                m_loggingMod.View.IsDirty = false;
            }
            else
            {
                m_view.SetStatusText(m_loggingMod.LastErrorDescription);
            }
        }

        #endregion enCommit

        #region enFinish

        private void m_view_OnButtonPress_Finish(object sender, EventArgs e)
        {
            CloseWizard();
        }

        #endregion enFinish

        #endregion OnWizardPage_ButtonPress

        #region OnWizardPage_SelectBattery (events and data exchange)

        /// <summary>
        /// The old index is read before the list is cleared so it can be restored after the
        /// rebuild. If no default hardware exists, the list stays empty.
        /// </summary>
        private void OnWizardPage_SelectBattery_Activated()
        {
            CSelectBatteryData selectBatteryData;
            int selectedBatteryIdx = m_view.SelectedBatteryIdx;
            m_view.Batteries.Clear();

            HardwareBO hw = SystemControllerClass.Instance.VOW.FindDefaultHardware();
            if (hw != null)
            {
                try
                {
                    // Lock and Unlock bracket the walk over hw.Batteries, and the finally block
                    // makes sure Unlock runs even if reading a battery throws.
                    SystemControllerClass.Instance.VOW.Lock();

                    foreach (BatteryBO battery in hw.Batteries)
                    {
                        selectBatteryData = new CSelectBatteryData();
                        selectBatteryData.BatteryID = battery.Data.ID;
                        selectBatteryData.BatteryName = battery.Data.Name;
                        m_view.Batteries.Add(selectBatteryData);
                    }
                }
                finally
                {
                    SystemControllerClass.Instance.VOW.Unlock();
                }
            }

            // Example: index 2 with only two batteries now listed fails the check, so the stored
            // selection is not written back; an index of -1 passes and is written back as is.
            if (selectedBatteryIdx < m_view.Batteries.Count)
            {
                m_view.SelectedBatteryIdx = selectedBatteryIdx;
            }

            m_view.UpdateView();
        }

        /// <summary>
        /// Validates the selection in three steps and advances only when all pass; each failure
        /// shows a modal message and leaves the wizard on this page.
        /// </summary>
        private void OnButtonPress_SelectBattery_Next()
        {
            // Pulls the UI state into the view's properties so SelectedBatteryIdx reflects the
            // current choice.
            m_view.UpdateData();

            int selectedBattery = m_view.SelectedBatteryIdx;

            // Example: with three batteries listed, valid indices are 0 to 2, so -1 or 3 shows the
            // message.
            if (selectedBattery < 0 || selectedBattery > m_view.Batteries.Count - 1)
            {
                Form_ThemeMessageBox msgBox = new Form_ThemeMessageBox();
                msgBox.StatusText = "Select a Battery first";
                msgBox.ICON = Form_ThemeMessageBox.IconEnum.ICON_EXCLAMATION;
                msgBox.BoxType = Form_ThemeMessageBox.MsgBoxType.OK;
                DialogResult result = msgBox.ShowDialog(MainApplicationForm.currentInstance);
            }
            else
            {
                CSelectBatteryData selectedBatteryData = m_view.Batteries[selectedBattery];
                // The battery is looked up again by ID because the list only holds the IDs and
                // names taken when the page opened.
                m_selectedBattery = SystemControllerClass.Instance.VOW.FindBatteryByID(selectedBatteryData.BatteryID);

                if (null == m_selectedBattery)
                {
                    Form_ThemeMessageBox msgBox = new Form_ThemeMessageBox();
                    msgBox.StatusText = "Selected Battery no longer exists.";
                    msgBox.ICON = Form_ThemeMessageBox.IconEnum.ICON_ERROR;
                    msgBox.BoxType = Form_ThemeMessageBox.MsgBoxType.OK;
                    DialogResult result = msgBox.ShowDialog(MainApplicationForm.currentInstance);
                }
                else
                {
                    List<StringBO> strings = SystemControllerClass.Instance.VOW.FindStrings(m_selectedBattery.Data.ID);
                    
                    if (strings == null || strings.Count < 1)
                    {
                        Form_ThemeMessageBox msgBox = new Form_ThemeMessageBox();
                        msgBox.StatusText = "The selected battery has no strings assigned.";
                        msgBox.ICON = Form_ThemeMessageBox.IconEnum.ICON_ERROR;
                        msgBox.BoxType = Form_ThemeMessageBox.MsgBoxType.OK;
                        DialogResult result = msgBox.ShowDialog(MainApplicationForm.currentInstance);
                    }
                    else
                    {
                        // Only the first string is used; any further strings of the battery are
                        // ignored here.
                        m_selectedString = strings[0];

                        string temp = string.Format("Selected Battery Name: '{0}' ID: '{1}'", m_selectedBattery.Data.Name, m_selectedBattery.Data.ID);
                        // Subtitles 2 to 4 belong to the history, resistance and finish pages, so
                        // all three show the chosen battery.
                        m_view.WizardPage_Subtitles[2] = temp;
                        m_view.WizardPage_Subtitles[3] = temp;
                        m_view.WizardPage_Subtitles[4] = temp;

                        m_view.CurrentWizardPage = Parameters_Logging.Enum_WizardPage.enHistoricalLog;
                    }
                }
            }
        }

        #endregion OnWizardPage_SelectBattery (events and data exchange)

        #region OnWizardPage_HistoricalLog (events and data exchange)

        /// <summary>
        /// Reloads the logging sub-view from the selected string each time this page is entered,
        /// whether by Next or by Back.
        /// </summary>
        private void OnWizardPage_HistoricalLog_Activated()
        {
            m_loggingMod.UpdateView(m_selectedString);
        }

        #endregion OnWizardPage_HistoricalLog (events and data exchange)

        #region OnWizardPage_ResistanceLog (events and data exchange)

        /// <summary>
        /// The resistance page loads from the same string through the same module, so both pages
        /// refresh from one source.
        /// </summary>
        private void OnWizardPage_ResistanceLog_Activated()
        {
            m_loggingMod.UpdateView(m_selectedString);
        }

        #endregion OnWizardPage_ResistanceLog (events and data exchange)

        #endregion Private Methods
    }

    #endregion CParameters_LoggingMod
}
