/*
 * Drives a WinForms wizard that lets the user pick a battery and edit its string discharge alarm
 * settings. Each applied page is written to the hardware and then mirrored into the VOW database.
 * ShowWizard builds the form, attaches a handler to every page event and shows the form modally.
 * Page activation handlers fill each page from m_stringDischargeData, which the select-battery
 * Next handler loads from the battery's first string. Apply buttons call DoCommit, which needs
 * m_selectedBattery, writes every string of that battery in one request and then refreshes the
 * cache. DoCommit_DischargeAlarmsOnBattery and GetAlarmSettings work on the records passed to them
 * rather than on wizard state.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using NordeTra;
using SystemController;
using BLayer.VOW;
using BLayer.VOW.Entities;
using BLayer.HW;
using CustomUIControls1;
using StringDischargeWriteReq = BLayer.HW.HardwareStartupConfig.StringDischargeWriteReq;
namespace NewMiniBatteryExplorer.Controls.Views
{
    /// <summary>
    /// Controller for the discharge alarm wizard. It draws nothing itself: all display goes through
    /// m_view, and the per-battery state sits in m_selectedBattery and m_stringDischargeData
    /// between page events. The page handlers are private and are reached only through the event
    /// wiring in ShowWizard, so a maintainer adding a page must add both the handlers and their
    /// wiring there. Navigation is hard-coded per handler by setting CurrentWizardPage, not derived
    /// from a page order.
    /// </summary>
    public class CParameters_DischargeAlarmsMod
    {
        /// <summary>
        /// Form created by ShowWizard and closed by CloseWizard. It stays null until ShowWizard
        /// runs, so CloseWizard and the close validation path depend on ShowWizard having been
        /// called first.
        /// </summary>
        Form_OperationalParametersDischargeAlarms m_frm;
        /// <summary>
        /// Page interface that every handler reads and writes. ShowWizard replaces any view given
        /// to the constructor with the one taken from the new form, so handlers always work against
        /// the form actually shown.
        /// </summary>
        Parameters_DischargeAlarms.IParameters_DischargeAlarmsView m_view;
        /// <summary>
        /// Battery chosen on the select-battery page. It stays null until that page's Next passes
        /// all its checks. DoCommit reads its ID to find the strings and its HardwareBOParent to
        /// create missing discharge records.
        /// </summary>
        BatteryBO m_selectedBattery = null;
        /// <summary>
        /// Working copy of one string's discharge record, shared by the page handlers. The
        /// select-battery Next handler loads it, and every activation handler reads from it.
        /// DoCommit clones it as the base record for each string and afterwards replaces it with
        /// the first record it sent.
        /// </summary>
        StringDischargeData m_stringDischargeData;
    
        /// <summary>
        /// The view is created later in ShowWizard. This constructor only guarantees a non-null
        /// cache for the page activation handlers.
        /// </summary>
        public CParameters_DischargeAlarmsMod()
        {
            m_stringDischargeData = new StringDischargeData();
        }
        /// <summary>
        /// This constructor leaves m_stringDischargeData null, so the page activation handlers need
        /// it set before they run.
        /// </summary>
        public CParameters_DischargeAlarmsMod(Parameters_DischargeAlarms.IParameters_DischargeAlarmsView view)
        {
            m_view = view;
        }

        /// <summary>
        /// Builds a new form and view on each call and attaches all handlers before showing the
        /// form. The buttons wired differ by page: home has no Back, select battery has no Apply,
        /// and finish has Finish in place of Next and Apply. A page event with no handler attached
        /// here simply does nothing.
        /// </summary>
        public void ShowWizard()
        {
          m_frm = new Form_OperationalParametersDischargeAlarms();
          m_view = m_frm.GetView();
          // The load handler fills titles and help text once for every page. The unload handler is
          // attached but empty, so nothing in this controller is reset when the form goes away.
          m_view.OnWizard_Load += new EventHandler(m_view_OnWizard_Load);
          m_view.OnWizard_Unload += new EventHandler(m_view_OnWizard_Unload);

          m_view.WizardPage_Home.OnWizardPage_Activated += new EventHandler(WizardPage_Home_OnWizardPage_Activated);
          m_view.WizardPage_Home.OnWizardPage_DataChanged += new EventHandler(WizardPage_Home_OnWizardPage_DataChanged);
          m_view.WizardPage_Home.OnButtonPress_Close += new EventHandler(WizardPage_Home_OnButtonPress_Close);
          m_view.WizardPage_Home.OnButtonPress_Next += new EventHandler(WizardPage_Home_OnButtonPress_Next);

          m_view.WizardPage_SelectBattery.OnWizardPage_Activated += new EventHandler(WizardPage_SelectBattery_OnWizardPage_Activated);
          m_view.WizardPage_SelectBattery.OnWizardPage_DataChanged += new EventHandler(WizardPage_SelectBattery_OnWizardPage_DataChanged);
          m_view.WizardPage_SelectBattery.OnButtonPress_Back += new EventHandler(WizardPage_SelectBattery_OnButtonPress_Back);
          m_view.WizardPage_SelectBattery.OnButtonPress_Close += new EventHandler(WizardPage_SelectBattery_OnButtonPress_Close);
          m_view.WizardPage_SelectBattery.OnButtonPress_Next += new EventHandler(WizardPage_SelectBattery_OnButtonPress_Next);

          // The four editable pages share one pattern. DataChanged disables Next and enables
          // Apply, and Apply commits through DoCommit and re-enables Next on success. Back offers
          // to save when the page is dirty, and Close runs the common close path.
          m_view.WizardPage_AlarmType.OnWizardPage_Activated += new EventHandler(WizardPage_AlarmType_OnWizardPage_Activated);
          m_view.WizardPage_AlarmType.OnWizardPage_DataChanged += new EventHandler(WizardPage_AlarmType_OnWizardPage_DataChanged);
          m_view.WizardPage_AlarmType.OnButtonPress_Back += new EventHandler(WizardPage_AlarmType_OnButtonPress_Back);
          m_view.WizardPage_AlarmType.OnButtonPress_Close += new EventHandler(WizardPage_AlarmType_OnButtonPress_Close);
          m_view.WizardPage_AlarmType.OnButtonPress_Commit += new EventHandler(WizardPage_AlarmType_OnButtonPress_Commit);
          m_view.WizardPage_AlarmType.OnButtonPress_Next += new EventHandler(WizardPage_AlarmType_OnButtonPress_Next);

          m_view.WizardPage_DischargeDetectionMethod.OnWizardPage_Activated += new EventHandler(WizardPage_DischargeDetectionMethod_OnWizardPage_Activated);
          m_view.WizardPage_DischargeDetectionMethod.OnWizardPage_DataChanged += new EventHandler(WizardPage_DischargeDetectionMethod_OnWizardPage_DataChanged);
          m_view.WizardPage_DischargeDetectionMethod.OnButtonPress_Back += new EventHandler(WizardPage_DischargeDetectionMethod_OnButtonPress_Back);
          m_view.WizardPage_DischargeDetectionMethod.OnButtonPress_Close += new EventHandler(WizardPage_DischargeDetectionMethod_OnButtonPress_Close);
          m_view.WizardPage_DischargeDetectionMethod.OnButtonPress_Commit += new EventHandler(WizardPage_DischargeDetectionMethod_OnButtonPress_Commit);
          m_view.WizardPage_DischargeDetectionMethod.OnButtonPress_Next += new EventHandler(WizardPage_DischargeDetectionMethod_OnButtonPress_Next);

          m_view.WizardPage_TimeToGo.OnWizardPage_Activated += new EventHandler(WizardPage_TimeToGo_OnWizardPage_Activated);
          m_view.WizardPage_TimeToGo.OnWizardPage_DataChanged += new EventHandler(WizardPage_TimeToGo_OnWizardPage_DataChanged);
          m_view.WizardPage_TimeToGo.OnButtonPress_Back += new EventHandler(WizardPage_TimeToGo_OnButtonPress_Back);
          m_view.WizardPage_TimeToGo.OnButtonPress_Close += new EventHandler(WizardPage_TimeToGo_OnButtonPress_Close);
          m_view.WizardPage_TimeToGo.OnButtonPress_Commit += new EventHandler(WizardPage_TimeToGo_OnButtonPress_Commit);
          m_view.WizardPage_TimeToGo.OnButtonPress_Next += new EventHandler(WizardPage_TimeToGo_OnButtonPress_Next);

          m_view.WizardPage_DeviationStorageThresholds.OnWizardPage_Activated += new EventHandler(WizardPage_DeviationStorageThresholds_OnWizardPage_Activated);
          m_view.WizardPage_DeviationStorageThresholds.OnWizardPage_DataChanged += new EventHandler(WizardPage_DeviationStorageThresholds_OnWizardPage_DataChanged);
          m_view.WizardPage_DeviationStorageThresholds.OnButtonPress_Back += new EventHandler(WizardPage_DeviationStorageThresholds_OnButtonPress_Back);
          m_view.WizardPage_DeviationStorageThresholds.OnButtonPress_Close += new EventHandler(WizardPage_DeviationStorageThresholds_OnButtonPress_Close);
          m_view.WizardPage_DeviationStorageThresholds.OnButtonPress_Commit += new EventHandler(WizardPage_DeviationStorageThresholds_OnButtonPress_Commit);
          m_view.WizardPage_DeviationStorageThresholds.OnButtonPress_Next += new EventHandler(WizardPage_DeviationStorageThresholds_OnButtonPress_Next);

          m_view.WizardPage_Finish.OnWizardPage_Activated += new EventHandler(WizardPage_Finish_OnWizardPage_Activated);
          m_view.WizardPage_Finish.OnWizardPage_DataChanged += new EventHandler(WizardPage_Finish_OnWizardPage_DataChanged);
          m_view.WizardPage_Finish.OnButtonPress_Back += new EventHandler(WizardPage_Finish_OnButtonPress_Back);
          m_view.WizardPage_Finish.OnButtonPress_Close += new EventHandler(WizardPage_Finish_OnButtonPress_Close);
          m_view.WizardPage_Finish.OnButtonPress_Finish += new EventHandler(WizardPage_Finish_OnButtonPress_Finish);

          // This is a modal call, so it returns only after the form closes. All handlers above
          // must be attached before this point.
          m_frm.ShowDialog(MainApplicationForm.currentInstance);
        }

        /// <summary>
        /// Sets only static titles and help text. Subtitles start empty here. The select-battery
        /// Next handler fills them once a battery is chosen, so any subtitle given here for those
        /// pages would be overwritten then.
        /// </summary>
        private void m_view_OnWizard_Load(object sender, EventArgs e)
        {
            #region Init Welcome Page
            m_view.WizardPage_Home.WizardPageTitle = "Welcome";
            m_view.WizardPage_Home.WizardPageSubTitle = "";
            m_view.WizardPage_Home.WizardPageHelp = "Parameter Discharge Setup\r\n\r\n" +
              "The Discharge Parameter Setup wizard displays all the discharge settings information for Battery Xplorer.\r\n\r\n" +
              "Click Next to begin.";
            #endregion

            #region Init Select Battery Page
            m_view.WizardPage_SelectBattery.WizardPageTitle = "Select Battery";
            m_view.WizardPage_SelectBattery.WizardPageSubTitle = "";
            m_view.WizardPage_SelectBattery.WizardPageHelp = "Select Battery\r\n\r\n" +
              "Select to view or modify an existing battery in the drop-down list. \r\n\r\nAfter making your battery selection, " +
              "click Next.";
            #endregion

            #region Init Discharge Alarm Settings Page
            m_view.WizardPage_AlarmType.WizardPageTitle = "Alarm Type";
            m_view.WizardPage_AlarmType.WizardPageSubTitle = "";
            m_view.WizardPage_AlarmType.WizardPageHelp = "Battery Discharge Parameter Setup\r\n\r\n" +
              "The battery discharge alarms will alert you if the application detects high or low levels in overall voltage, string current, " +
              "and discharge time. If any of these thresholds are out of range, alarms are displayed. The application bases the alerts on " +
              "the percentage and absolute baseline off set values. The alarms assist in troubleshooting battery issues.\r\n\r\n" +
              "Select the Alarm type and view or modify the settings (critical contact, maintenance contact, and latch event) for each alarm.\r\n\r\n" +
              "After settings are modified, click Apply, then Next.";
            #endregion

            #region Init Record Detection Method Page
            m_view.WizardPage_DischargeDetectionMethod.WizardPageTitle = "Discharge Detection Method";
            m_view.WizardPage_DischargeDetectionMethod.WizardPageSubTitle = "";
            m_view.WizardPage_DischargeDetectionMethod.WizardPageHelp = "Discharge Detection Method Setup\r\n\r\n" +
              "Discharge detection method allows the option to use Current or Voltage mode threshold information for the Battery Xplorer user. " +
              "Current and voltage level threshold changes can be made in this window.\r\n\r\n" +
              "After selections are made, click Apply, then Next to update the battery string.";
            #endregion

            #region Init Time To Go Page
            m_view.WizardPage_TimeToGo.WizardPageTitle = "Time To Go";
            m_view.WizardPage_TimeToGo.WizardPageSubTitle = "";
            // The time-to-go page is the one page left with an empty help text.
            m_view.WizardPage_TimeToGo.WizardPageHelp = "";
            #endregion

            #region Init Deviation Storage Thresholds Page
            m_view.WizardPage_DeviationStorageThresholds.WizardPageTitle = "Deviation Storage Thresholds";
            m_view.WizardPage_DeviationStorageThresholds.WizardPageSubTitle = "";
            m_view.WizardPage_DeviationStorageThresholds.WizardPageHelp = "Deviation Storage Thresholds allows the option to modify the " +
              "cell voltage, overall voltage and string current threshold information for the Battery Xplorer user. " +
              "Voltage and string current level threshold changes can be made in this window.\r\n\r\n" +
              "In the Deviation Storage Thresholds area, select the following options:\r\n" +
              "•  Cell Voltage - select the cell voltage level in (mV). \r\n" +
              "•  Overall Voltage - select the overall voltage level in (mV).\r\n" +
              "•  String Current - select the string current voltage level in (Amps DC). \r\n\r\n" +
              "After selections are made, click Apply, then Next to update the battery string.";
            #endregion

            #region Init Finish Page
            m_view.WizardPage_Finish.WizardPageTitle = "Wizard Complete";
            m_view.WizardPage_Finish.WizardPageSubTitle = "";
            m_view.WizardPage_Finish.WizardPageHelp = "Discharge Parameter Setup Complete\r\n\r\n" +
              "When the discharge parameter setup is complete with all the required information click " +
              "Finish to close the window. The discharge parameter setup is complete.";
            #endregion
        }
        /// <summary>
        /// Runs on unload but does no work. m_selectedBattery and m_stringDischargeData keep their
        /// last values, which matters only if the same controller shows the wizard again.
        /// </summary>
        private void m_view_OnWizard_Unload(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Closes the form, which ends the modal ShowDialog call in ShowWizard. It needs m_frm set
        /// by ShowWizard; every Close and Finish button reaches it through DoWizardCloseValidation.
        /// </summary>
        public void CloseWizard()
        {
            m_frm.Close();
        }
        /// <summary>
        /// Shared by every Close and Finish button on every page. It shows the save prompt only
        /// when the current page is dirty, then closes the form through CloseWizard.
        /// </summary>
        private void DoWizardCloseValidation()
        {
            bool close = true;
            if (WantToSaveAnyChanges("Save changes before closing?") == true)
            {
            }
            if (close == true)
            {
                CloseWizard();
            }
        }

        /// <summary>
        /// The dialog is shown only when the current page is dirty. Otherwise the method returns
        /// false without asking.
        /// </summary>
        private bool WantToSaveAnyChanges(string msg)
        {
            // Starts false, so a page with no unsaved changes returns false without any dialog
            // being shown.
            bool ret_val = false;

            // Dirtiness is checked only for the page currently shown. Edits left on other pages
            // are not considered, because activation reloads those pages from the cache anyway.
            bool dataChanged = HasDataChangedForCurrentPage();
            if (dataChanged == true)
            {
                Form_ThemeMessageBox msg_box = new Form_ThemeMessageBox();
                msg_box.StatusText = msg;
                msg_box.ICON = Form_ThemeMessageBox.IconEnum.ICON_EXCLAMATION;
                msg_box.BoxType = Form_ThemeMessageBox.MsgBoxType.YES_NO;
                // Shown modally over the main application form. Only a Yes answer makes the method
                // return true; No or any other result gives false, the same as a clean page.
                DialogResult dr = msg_box.ShowDialog(MainApplicationForm.currentInstance);
                ret_val = (dr == DialogResult.Yes);
            }
            return ret_val;
        }

        /// <summary>
        /// Only the four editable pages can report unsaved changes. Home, finish and pages not
        /// listed always report false.
        /// </summary>
        private bool HasDataChangedForCurrentPage()
        {
            bool ret_val = false;
            // Keyed on the page currently shown, so the result concerns that page alone. Select
            // battery is not listed and falls through with false, as does any other page value
            // that no case matches.
            switch (m_view.CurrentWizardPage)
            {
                case Parameters_DischargeAlarms.Enum_WizardPage.enHome:
                    break;
                case Parameters_DischargeAlarms.Enum_WizardPage.enAlarmType:
                    ret_val = m_view.WizardPage_AlarmType.IsDirty;
                    break;
                case Parameters_DischargeAlarms.Enum_WizardPage.enDischargeDetectionMethod:
                    ret_val = m_view.WizardPage_DischargeDetectionMethod.IsDirty;
                    break;
                case Parameters_DischargeAlarms.Enum_WizardPage.enTimeToGo:
                    ret_val = m_view.WizardPage_TimeToGo.IsDirty;
                    break;
                case Parameters_DischargeAlarms.Enum_WizardPage.enDeviationStorageThresholds:
                    ret_val = m_view.WizardPage_DeviationStorageThresholds.IsDirty;
                    break;
                case Parameters_DischargeAlarms.Enum_WizardPage.enFinish:
                    break;
            }
            return ret_val;
        }

        /// <summary>
        /// Builds one write request for the given page across every string of the selected battery.
        /// It sends the request to the hardware, then mirrors it into the database. This requires
        /// m_selectedBattery to be set by the select-battery page first.
        /// </summary>
        private bool DoCommit(Parameters_DischargeAlarms.Enum_WizardPage wizardPage)
        {
            // The initial true never reaches the caller as is: it is overwritten by the request
            // count, the hardware result or the catch block before the return.
            bool ret_val = true;
            // One request collects one record per string. Granularity is assigned inside the loop
            // with the same value on every pass, so it ends as the granularity of the page being
            // committed, or stays unset for home and finish.
            StringDischargeWriteReq request = new StringDischargeWriteReq();
            CAbsHWResponse response = new CAbsHWResponse();
            StringDischargeData baseStrDscData;
            StringDischargeBO dbStrDscBO;
            // The strings are looked up again at commit time rather than reused from battery
            // selection, so strings added since then are included.
            List<StringBO> strings = SystemControllerClass.Instance.VOW.FindStrings(m_selectedBattery.Data.ID);
            // Any exception inside, whether from reading the pages, the hardware call or the
            // database lookups, turns into a false return with the exception text sent to debug
            // output. The status line is not updated on that path.
            try
            {
                foreach (StringBO str in strings)
                {
                    // Each string starts from a clone of the cached first-string data, so fields
                    // outside the active page's granularity are sent with that string's cached
                    // values. Only the IDs and MMX values below are per string.
                    baseStrDscData = (StringDischargeData)m_stringDischargeData.Clone();
                    // Only these four identity fields differ between strings. Example: a battery
                    // with strings 11 and 12 yields two records with StringID 11 and 12 but the
                    // same alarm and threshold values.
                    baseStrDscData.BatteryID = str.Data.BatteryID;
                    baseStrDscData.BatteryMMX = str.Data.BatteryMMX;
                    baseStrDscData.StringID = str.Data.ID;
                    baseStrDscData.StringMMX = str.Data.MMX;
                    // Each editable case re-reads its page, sets the granularity and adds the
                    // record for this string. Home and finish add nothing, which leaves the
                    // request empty and makes the commit report failure.
                    switch (wizardPage)
                    {
                        case Parameters_DischargeAlarms.Enum_WizardPage.enHome:
                            break;
                        case Parameters_DischargeAlarms.Enum_WizardPage.enAlarmType:
                            {
                                // UpdateData is called once per string inside the loop, so the
                                // page re-reads its controls for every string before its values
                                // are copied.
                                m_view.WizardPage_AlarmType.UpdateData();
                                // The granularity tells the hardware layer which group of fields
                                // this request carries; here it is the alarm enables group.
                                request.Granularity = StringDischargeWriteReq.EnumWriteRequestGranularity.OperationalParams_AlarmThresholdEnables;
                                // Rows are matched by AlarmType, so their order on the page does
                                // not matter. A row whose type matches none of the five cases
                                // changes nothing, and a type with no row keeps its cloned values.
                                foreach (CDischargeAlarmSettings setting in m_view.WizardPage_AlarmType.AlarmSettings)
                                {
                                    switch (setting.AlarmType)
                                    {
                                        // The discharge event alarm carries no threshold, which
                                        // matches GetAlarmSettings reporting its ThresholdValue as
                                        // 0.
                                        case Enum_DischargeAlarmType.DischargeEvent:
                                            {
                                                if (setting.AlarmEnabled == true)
                                                {
                                                    baseStrDscData.DischAlarmEnable_DischargeDetected = Enum_DischargeEnableDisable.Enabled;
                                                }
                                                else
                                                {
                                                    baseStrDscData.DischAlarmEnable_DischargeDetected = Enum_DischargeEnableDisable.Disabled;
                                                }
                                                if (setting.ReportEnabled == true)
                                                {
                                                    baseStrDscData.DischAlarmReporting_DischargeDetected = Enum_DischargeEnableDisable.Enabled;
                                                }
                                                else
                                                {
                                                    baseStrDscData.DischAlarmReporting_DischargeDetected = Enum_DischargeEnableDisable.Disabled;
                                                }
                                                // When both CriticalContact and MaintenanceContact
                                                // are set, Maintenance wins because it is assigned
                                                // last. When neither is set, the contact keeps the
                                                // value cloned from the cached data.
                                                if (setting.CriticalContact == true)
                                                {
                                                    baseStrDscData.DischAlarmContact_DischargeDetected = Enum_DischargeContactType.Critical;
                                                }
                                                if (setting.MaintenanceContact == true)
                                                {
                                                    baseStrDscData.DischAlarmContact_DischargeDetected = Enum_DischargeContactType.Maintenance;
                                                }
                                                if (setting.LatchEvent == true)
                                                {
                                                    baseStrDscData.DischAlarmLatch_DischargeDetected = Enum_DischargeLatchingType.Latched;
                                                }
                                                else
                                                {
                                                    baseStrDscData.DischAlarmLatch_DischargeDetected = Enum_DischargeLatchingType.Unlatched;
                                                }
                                            }
                                            break;
                                        case Enum_DischargeAlarmType.LowCellVoltage:
                                            {
                                                 // Same mapping as the discharge event row, plus this
                                                 // row's threshold. Enable, report and latch are
                                                 // written both ways, while the contact keeps its
                                                 // cloned value when neither contact box is ticked.
                                                 if (setting.AlarmEnabled == true)
                                                 {
                                                     baseStrDscData.DischAlarmEnable_LowCellVoltage = Enum_DischargeEnableDisable.Enabled;
                                                 }
                                                 else
                                                 {
                                                     baseStrDscData.DischAlarmEnable_LowCellVoltage = Enum_DischargeEnableDisable.Disabled;
                                                 }
                                                 if (setting.ReportEnabled == true)
                                                 {
                                                     baseStrDscData.DischAlarmReporting_LowCellVoltage = Enum_DischargeEnableDisable.Enabled;
                                                 }
                                                 else
                                                 {
                                                     baseStrDscData.DischAlarmReporting_LowCellVoltage = Enum_DischargeEnableDisable.Disabled;
                                                 }
                                                 if (setting.CriticalContact == true)
                                                 {
                                                     baseStrDscData.DischAlarmContact_LowCellVoltage = Enum_DischargeContactType.Critical;
                                                 }
                                                 if (setting.MaintenanceContact == true)
                                                 {
                                                     baseStrDscData.DischAlarmContact_LowCellVoltage = Enum_DischargeContactType.Maintenance;
                                                 }
                                                 if (setting.LatchEvent == true)
                                                 {
                                                     baseStrDscData.DischAlarmLatch_LowCellVoltage = Enum_DischargeLatchingType.Latched;
                                                 }
                                                 else
                                                 {
                                                     baseStrDscData.DischAlarmLatch_LowCellVoltage = Enum_DischargeLatchingType.Unlatched;
                                                 }
                                                 // The threshold is copied exactly as the row holds
                                                 // it; no range check or unit conversion is done
                                                 // here.
                                                 baseStrDscData.DischThreshold_LowCellVoltage = setting.ThresholdValue;
                                            }
                                            break;
                                        case Enum_DischargeAlarmType.LowOverallVoltage:
                                            {
                                                if (setting.AlarmEnabled == true)
                                                {
                                                    baseStrDscData.DischAlarmEnable_LowOverallVoltage = Enum_DischargeEnableDisable.Enabled;
                                                }
                                                else
                                                {
                                                    baseStrDscData.DischAlarmEnable_LowOverallVoltage = Enum_DischargeEnableDisable.Disabled;
                                                }
                                                if (setting.ReportEnabled == true)
                                                {
                                                    baseStrDscData.DischAlarmReporting_LowOverallVoltage = Enum_DischargeEnableDisable.Enabled;
                                                }
                                                else
                                                {
                                                    baseStrDscData.DischAlarmReporting_LowOverallVoltage = Enum_DischargeEnableDisable.Disabled;
                                                }
                                                if (setting.CriticalContact == true)
                                                {
                                                    baseStrDscData.DischAlarmContact_LowOverallVoltage = Enum_DischargeContactType.Critical;
                                                }
                                                if (setting.MaintenanceContact == true)
                                                {
                                                    baseStrDscData.DischAlarmContact_LowOverallVoltage = Enum_DischargeContactType.Maintenance;
                                                }
                                                if (setting.LatchEvent == true)
                                                {
                                                    baseStrDscData.DischAlarmLatch_LowOverallVoltage = Enum_DischargeLatchingType.Latched;
                                                }
                                                else
                                                {
                                                    baseStrDscData.DischAlarmLatch_LowOverallVoltage = Enum_DischargeLatchingType.Unlatched;
                                                }
                                                // The overall voltage threshold is likewise taken
                                                // straight from the row.
                                                baseStrDscData.DischThreshold_LowOverallVoltage = setting.ThresholdValue;
                                            }
                                            break;

                                        case Enum_DischargeAlarmType.HighStringCurrent:
                                            {
                                                if (setting.AlarmEnabled == true)
                                                {
                                                    baseStrDscData.DischAlarmEnable_HighStringCurrent = Enum_DischargeEnableDisable.Enabled;
                                                }
                                                else
                                                {
                                                    baseStrDscData.DischAlarmEnable_HighStringCurrent = Enum_DischargeEnableDisable.Disabled;
                                                }
                                                if (setting.ReportEnabled == true)
                                                {
                                                    baseStrDscData.DischAlarmReporting_HighStringCurrent = Enum_DischargeEnableDisable.Enabled;
                                                }
                                                else
                                                {
                                                    baseStrDscData.DischAlarmReporting_HighStringCurrent = Enum_DischargeEnableDisable.Disabled;
                                                }
                                                if (setting.CriticalContact == true)
                                                {
                                                    baseStrDscData.DischAlarmContact_HighStringCurrent = Enum_DischargeContactType.Critical;
                                                }
                                                if (setting.MaintenanceContact == true)
                                                {
                                                    baseStrDscData.DischAlarmContact_HighStringCurrent = Enum_DischargeContactType.Maintenance;
                                                }
                                                if (setting.LatchEvent == true)
                                                {
                                                    baseStrDscData.DischAlarmLatch_HighStringCurrent = Enum_DischargeLatchingType.Latched;
                                                }
                                                else
                                                {
                                                    baseStrDscData.DischAlarmLatch_HighStringCurrent = Enum_DischargeLatchingType.Unlatched;
                                                }
                                                baseStrDscData.DischThreshold_HighStringCurrent = setting.ThresholdValue;
                                            }
                                            break;
                                        // Max discharge time maps to the MaxTimeExceeded flags and
                                        // the MaxTimeAllowed threshold, the one case whose field
                                        // names differ from its alarm type.
                                        case Enum_DischargeAlarmType.MaxDischargeTime:
                                            {
                                                if (setting.AlarmEnabled == true)
                                                {
                                                    baseStrDscData.DischAlarmEnable_MaxTimeExceeded = Enum_DischargeEnableDisable.Enabled;
                                                }
                                                else
                                                {
                                                    baseStrDscData.DischAlarmEnable_MaxTimeExceeded = Enum_DischargeEnableDisable.Disabled;
                                                }
                                                if (setting.ReportEnabled == true)
                                                {
                                                    baseStrDscData.DischAlarmReporting_MaxTimeExceeded = Enum_DischargeEnableDisable.Enabled;
                                                }
                                                else
                                                {
                                                    baseStrDscData.DischAlarmReporting_MaxTimeExceeded = Enum_DischargeEnableDisable.Disabled;
                                                }
                                                if (setting.CriticalContact == true)
                                                {
                                                    baseStrDscData.DischAlarmContact_MaxTimeExceeded = Enum_DischargeContactType.Critical;
                                                }
                                                if (setting.MaintenanceContact == true)
                                                {
                                                    baseStrDscData.DischAlarmContact_MaxTimeExceeded = Enum_DischargeContactType.Maintenance;
                                                }
                                                if (setting.LatchEvent == true)
                                                {
                                                    baseStrDscData.DischAlarmLatch_MaxTimeExceeded = Enum_DischargeLatchingType.Latched;
                                                }
                                                else
                                                {
                                                    baseStrDscData.DischAlarmLatch_MaxTimeExceeded = Enum_DischargeLatchingType.Unlatched;
                                                }
                                                baseStrDscData.DischThreshold_MaxTimeAllowed = setting.ThresholdValue;
                                            }
                                            break;
                                    }// switch
                                }
                                // One entry per string is added, so a battery with 3 strings sends
                                // 3 StringDischargeData records in a single hardware request.
                                request.Data.Add(baseStrDscData);
                            }
                            break;
                        case Parameters_DischargeAlarms.Enum_WizardPage.enDischargeDetectionMethod:
                            // Pulls the chosen mode and level from the controls into the page
                            // properties, so the values read below are the ones on screen.
                            m_view.WizardPage_DischargeDetectionMethod.UpdateData();
                            request.Granularity = StringDischargeWriteReq.EnumWriteRequestGranularity.OperationalParams_DischargeDetectionMethod;
                            // Any method other than current mode, including an unknown one, is
                            // written as voltage mode. The single LevelAmps value feeds whichever
                            // trigger threshold matches the chosen mode.
                            if (m_view.WizardPage_DischargeDetectionMethod.DischargeDetectionMethod == Parameters_DischargeAlarms.WizardPageDischargeDetectionMethod.Enum_DischargeDetectionMethod.enCurrentMode)
                            {
                                // Only the threshold for the chosen mode is replaced; the other
                                // trigger threshold keeps its cached value. Example: choosing
                                // current mode with level 5 sets DischThreshold_CurrentTrigger to
                                // 5 and leaves DischThreshold_VoltageTrigger as it was in the
                                // cache.
                                baseStrDscData.TriggerForDischarge = Enum_DischargeTrigger.Current;
                                baseStrDscData.DischThreshold_CurrentTrigger = m_view.WizardPage_DischargeDetectionMethod.LevelAmps;
                            }
                            else
                            {
                                baseStrDscData.TriggerForDischarge = Enum_DischargeTrigger.Voltage;
                                baseStrDscData.DischThreshold_VoltageTrigger = m_view.WizardPage_DischargeDetectionMethod.LevelAmps;
                            }
                            request.Data.Add(baseStrDscData);
                            break;
                        case Parameters_DischargeAlarms.Enum_WizardPage.enTimeToGo:
                            // The Peukert constant is the only field this page changes; everything
                            // else in the record keeps its cached value.
                            m_view.WizardPage_TimeToGo.UpdateData();
                            request.Granularity = StringDischargeWriteReq.EnumWriteRequestGranularity.OperationalParams_TimeToGo;
                            baseStrDscData.PeukertConstant = m_view.WizardPage_TimeToGo.PeukertNumber;
                            request.Data.Add(baseStrDscData);
                            break;
                        case Parameters_DischargeAlarms.Enum_WizardPage.enDeviationStorageThresholds:
                            // The three deviation logging thresholds are taken together from the
                            // page. All alarm flags, triggers and the Peukert constant keep their
                            // cached values.
                            m_view.WizardPage_DeviationStorageThresholds.UpdateData();
                            request.Granularity = StringDischargeWriteReq.EnumWriteRequestGranularity.OperationalParams_DeviationStorageThresholds;
                            baseStrDscData.DischThreshold_CellVoltageLog = m_view.WizardPage_DeviationStorageThresholds.CellVoltage;
                            baseStrDscData.DischThreshold_OverallVoltageLog = m_view.WizardPage_DeviationStorageThresholds.OverallVoltage;
                            baseStrDscData.DischThreshold_StringCurrentLog = m_view.WizardPage_DeviationStorageThresholds.StringCurrent;
                            request.Data.Add(baseStrDscData);
                            break;
                        // Finish has nothing to save, so it adds no record and the request stays
                        // empty.
                        case Parameters_DischargeAlarms.Enum_WizardPage.enFinish:
                            break;
                    }//switch
                }
                // An empty request means either the battery has no strings or the page has no
                // commit case (home and finish). The hardware is never called in that case, and
                // the commit reports failure.
                ret_val = (request.Data.Count > 0);
                if (ret_val == true)
                {
                    // The hardware write comes first. The database is touched only when it returns
                    // true, so a failed write leaves the stored values unchanged.
                    ret_val = Hardware.HALSetupMode.Instance.StringDischargeAlarms_Write(request, response);
                }
                // If request / response successful, update DB
                if (ret_val == true)
                {
                    // Walks the records that were sent rather than the string list, so the
                    // database receives exactly the records the hardware accepted.
                    foreach (StringDischargeData data in request.Data)
                    {
                        // Update the database with the changes.
                        dbStrDscBO = SystemControllerClass.Instance.VOW.FindStringDischarge(data.BatteryID, data.StringID);
                        // A string with no stored discharge record gets a new one under the
                        // battery's hardware parent before the written data is assigned to it.
                        if (dbStrDscBO == null)
                        {
                            dbStrDscBO = SystemControllerClass.Instance.VOW.CreateStringDischarge(m_selectedBattery.HardwareBOParent);
                        }
                        // The stored business object's data is replaced by the whole record,
                        // including the fields cloned from the cache that the page did not edit.
                        dbStrDscBO.Data = data;
                    }
                }

                // This runs whether or not the hardware write succeeded. The cache then holds the
                // values the user tried to apply.
                if (request.Data.Count > 0)
                {
                    // Only the first record is cached, which belongs to the first string returned
                    // by FindStrings. Pages opened after this show its values, matching how the
                    // select-battery page seeded the cache from the first string.
                    m_stringDischargeData = (StringDischargeData)request.Data[0].Clone();
                }

                if (ret_val == true)
                {
                    // The status text is set here rather than in the page handlers, so every
                    // commit path reports its result the same way.
                    m_view.SetStatusText("Hardware update was successful");
                }
                else
                {
                    // The failure text appends the response's string form, so the user sees
                    // whatever the hardware layer reported back. An empty request also lands here,
                    // with the response untouched by any hardware call.
                    m_view.SetStatusText("Hardware update failed. " + response.ToString());
                }
            }//try
            catch (Exception ex)
            {
                ret_val = false;
                // The full exception text, stack trace included, goes to debug output only; no
                // message box is shown for this path.
                Debug.WriteLine(ex.ToString());
            }
            return ret_val;
        }

        /// <summary>
        /// Applies the given alarm flags to every string of the battery. Every threshold, the
        /// trigger mode and the Peukert constant come from defVals rather than from the settings.
        /// The whole record is written with granularity All.
        /// </summary>
        public bool DoCommit_DischargeAlarmsOnBattery(IVOWMgr vowMgr, BatteryBO vowBattery, List<CDischargeAlarmSettings> settings, BusinessLayer.DefaultGlobalThresholds defVals, bool writeToHardware)
        {
            // Starts false. It becomes true only from a successful hardware call or from a request
            // with no records.
            bool ret_val = false;
            CAbsHWResponse response = new CAbsHWResponse();
            StringDischargeData stringDischargeData;
            StringDischargeBO dbStrDscBO;
            StringDischargeWriteReq request = new StringDischargeWriteReq();
            // Unlike DoCommit, the request uses granularity All, because every record built below
            // has its alarm flags, thresholds, trigger and Peukert constant filled in.
            request.Granularity = StringDischargeWriteReq.EnumWriteRequestGranularity.All;
            // Strings come from the battery object passed in rather than from a fresh VOW lookup.
            // All database access below goes through the vowMgr argument, not through the
            // SystemControllerClass instance.
            List<StringBO> strings = vowBattery.Strings;
            try
            {
                foreach (StringBO str in strings)
                {
                    // Starts from the stored record when one exists so that fields not set below
                    // keep their database values. Otherwise it starts from a fresh default record.
                    dbStrDscBO = vowMgr.FindStringDischarge(str.Data.BatteryID, str.Data.ID);
                    if (dbStrDscBO != null)
                    {
                        stringDischargeData = (StringDischargeData)dbStrDscBO.Data.Clone();
                    }
                    else
                    {
                        stringDischargeData = new StringDischargeData();
                    }
                    // Identity fields are set from the string even when a stored record was
                    // cloned, so each record matches the string it is written for.
                    stringDischargeData.BatteryID = str.Data.BatteryID;
                    stringDischargeData.BatteryMMX = str.Data.BatteryMMX;
                    stringDischargeData.StringID = str.Data.ID;
                    stringDischargeData.StringMMX = str.Data.MMX;

                    // Rows are applied in list order, so if two rows share an AlarmType the later
                    // one wins. Alarm types with no row keep the stored or default values for
                    // their flags.
                    foreach (CDischargeAlarmSettings setting in settings)
                    {
                        switch (setting.AlarmType)
                        {
                            case Enum_DischargeAlarmType.DischargeEvent:
                                {
                                    if (setting.AlarmEnabled == true)
                                    {
                                        stringDischargeData.DischAlarmEnable_DischargeDetected = Enum_DischargeEnableDisable.Enabled;
                                    }
                                    else
                                    {
                                        stringDischargeData.DischAlarmEnable_DischargeDetected = Enum_DischargeEnableDisable.Disabled;
                                    }
                                    if (setting.ReportEnabled == true)
                                    {
                                        stringDischargeData.DischAlarmReporting_DischargeDetected = Enum_DischargeEnableDisable.Enabled;
                                    }
                                    else
                                    {
                                        stringDischargeData.DischAlarmReporting_DischargeDetected = Enum_DischargeEnableDisable.Disabled;
                                    }
                                    // Contact precedence matches DoCommit: Maintenance overrides
                                    // Critical when both are set, and when neither is set the
                                    // starting value stays.
                                    if (setting.CriticalContact == true)
                                    {
                                        stringDischargeData.DischAlarmContact_DischargeDetected = Enum_DischargeContactType.Critical;
                                    }
                                    if (setting.MaintenanceContact == true)
                                    {
                                        stringDischargeData.DischAlarmContact_DischargeDetected = Enum_DischargeContactType.Maintenance;
                                    }
                                    if (setting.LatchEvent == true)
                                    {
                                        stringDischargeData.DischAlarmLatch_DischargeDetected = Enum_DischargeLatchingType.Latched;
                                    }
                                    else
                                    {
                                        stringDischargeData.DischAlarmLatch_DischargeDetected = Enum_DischargeLatchingType.Unlatched;
                                    }
                                }
                                break;
                            case Enum_DischargeAlarmType.LowCellVoltage:
                                {
                                    if (setting.AlarmEnabled == true)
                                    {
                                        stringDischargeData.DischAlarmEnable_LowCellVoltage = Enum_DischargeEnableDisable.Enabled;
                                    }
                                    else
                                    {
                                        stringDischargeData.DischAlarmEnable_LowCellVoltage = Enum_DischargeEnableDisable.Disabled;
                                    }
                                    if (setting.ReportEnabled == true)
                                    {
                                        stringDischargeData.DischAlarmReporting_LowCellVoltage = Enum_DischargeEnableDisable.Enabled;
                                    }
                                    else
                                    {
                                        stringDischargeData.DischAlarmReporting_LowCellVoltage = Enum_DischargeEnableDisable.Disabled;
                                    }
                                    if (setting.CriticalContact == true)
                                    {
                                        stringDischargeData.DischAlarmContact_LowCellVoltage = Enum_DischargeContactType.Critical;
                                    }
                                    if (setting.MaintenanceContact == true)
                                    {
                                        stringDischargeData.DischAlarmContact_LowCellVoltage = Enum_DischargeContactType.Maintenance;
                                    }
                                    if (setting.LatchEvent == true)
                                    {
                                        stringDischargeData.DischAlarmLatch_LowCellVoltage = Enum_DischargeLatchingType.Latched;
                                    }
                                    else
                                    {
                                        stringDischargeData.DischAlarmLatch_LowCellVoltage = Enum_DischargeLatchingType.Unlatched;
                                    }
                                    // The row's ThresholdValue is not read here; the low cell
                                    // voltage limit comes from defVals, as do the other alarm
                                    // thresholds below.
                                    stringDischargeData.DischThreshold_LowCellVoltage = defVals.DischargeCellLowVoltage;
                                }
                                break;
                            case Enum_DischargeAlarmType.LowOverallVoltage:
                                {
                                    if (setting.AlarmEnabled == true)
                                    {
                                        stringDischargeData.DischAlarmEnable_LowOverallVoltage = Enum_DischargeEnableDisable.Enabled;
                                    }
                                    else
                                    {
                                        stringDischargeData.DischAlarmEnable_LowOverallVoltage = Enum_DischargeEnableDisable.Disabled;
                                    }
                                    if (setting.ReportEnabled == true)
                                    {
                                        stringDischargeData.DischAlarmReporting_LowOverallVoltage = Enum_DischargeEnableDisable.Enabled;
                                    }
                                    else
                                    {
                                        stringDischargeData.DischAlarmReporting_LowOverallVoltage = Enum_DischargeEnableDisable.Disabled;
                                    }
                                    if (setting.CriticalContact == true)
                                    {
                                        stringDischargeData.DischAlarmContact_LowOverallVoltage = Enum_DischargeContactType.Critical;
                                    }
                                    if (setting.MaintenanceContact == true)
                                    {
                                        stringDischargeData.DischAlarmContact_LowOverallVoltage = Enum_DischargeContactType.Maintenance;
                                    }
                                    if (setting.LatchEvent == true)
                                    {
                                        stringDischargeData.DischAlarmLatch_LowOverallVoltage = Enum_DischargeLatchingType.Latched;
                                    }
                                    else
                                    {
                                        stringDischargeData.DischAlarmLatch_LowOverallVoltage = Enum_DischargeLatchingType.Unlatched;
                                    }
                                    stringDischargeData.DischThreshold_LowOverallVoltage = defVals.DischargeOverallVoltage;
                                }
                                break;

                            case Enum_DischargeAlarmType.HighStringCurrent:
                                {
                                    if (setting.AlarmEnabled == true)
                                    {
                                        stringDischargeData.DischAlarmEnable_HighStringCurrent = Enum_DischargeEnableDisable.Enabled;
                                    }
                                    else
                                    {
                                        stringDischargeData.DischAlarmEnable_HighStringCurrent = Enum_DischargeEnableDisable.Disabled;
                                    }
                                    if (setting.ReportEnabled == true)
                                    {
                                        stringDischargeData.DischAlarmReporting_HighStringCurrent = Enum_DischargeEnableDisable.Enabled;
                                    }
                                    else
                                    {
                                        stringDischargeData.DischAlarmReporting_HighStringCurrent = Enum_DischargeEnableDisable.Disabled;
                                    }
                                    if (setting.CriticalContact == true)
                                    {
                                        stringDischargeData.DischAlarmContact_HighStringCurrent = Enum_DischargeContactType.Critical;
                                    }
                                    if (setting.MaintenanceContact == true)
                                    {
                                        stringDischargeData.DischAlarmContact_HighStringCurrent = Enum_DischargeContactType.Maintenance;
                                    }
                                    if (setting.LatchEvent == true)
                                    {
                                        stringDischargeData.DischAlarmLatch_HighStringCurrent = Enum_DischargeLatchingType.Latched;
                                    }
                                    else
                                    {
                                        stringDischargeData.DischAlarmLatch_HighStringCurrent = Enum_DischargeLatchingType.Unlatched;
                                    }
                                    stringDischargeData.DischThreshold_HighStringCurrent = defVals.DischargeHighStringCurrent;
                                }
                                break;
                            case Enum_DischargeAlarmType.MaxDischargeTime:
                                {
                                    if (setting.AlarmEnabled == true)
                                    {
                                        stringDischargeData.DischAlarmEnable_MaxTimeExceeded = Enum_DischargeEnableDisable.Enabled;
                                    }
                                    else
                                    {
                                        stringDischargeData.DischAlarmEnable_MaxTimeExceeded = Enum_DischargeEnableDisable.Disabled;
                                    }
                                    if (setting.ReportEnabled == true)
                                    {
                                        stringDischargeData.DischAlarmReporting_MaxTimeExceeded = Enum_DischargeEnableDisable.Enabled;
                                    }
                                    else
                                    {
                                        stringDischargeData.DischAlarmReporting_MaxTimeExceeded = Enum_DischargeEnableDisable.Disabled;
                                    }
                                    if (setting.CriticalContact == true)
                                    {
                                        stringDischargeData.DischAlarmContact_MaxTimeExceeded = Enum_DischargeContactType.Critical;
                                    }
                                    if (setting.MaintenanceContact == true)
                                    {
                                        stringDischargeData.DischAlarmContact_MaxTimeExceeded = Enum_DischargeContactType.Maintenance;
                                    }
                                    if (setting.LatchEvent == true)
                                    {
                                        stringDischargeData.DischAlarmLatch_MaxTimeExceeded = Enum_DischargeLatchingType.Latched;
                                    }
                                    else
                                    {
                                        stringDischargeData.DischAlarmLatch_MaxTimeExceeded = Enum_DischargeLatchingType.Unlatched;
                                    }
                                    // The max time threshold also comes from defVals, so the only
                                    // values the settings list controls are the enable, report,
                                    // contact and latch flags of each alarm.
                                    stringDischargeData.DischThreshold_MaxTimeAllowed = defVals.DischargeMaxTimeAllowed;
                                }
                                break;
                        }// switch
                    }//foreach enum
                    // The detection mode is always reset to voltage mode here. Both trigger
                    // thresholds are still stored, so switching modes later keeps a sensible
                    // level.
                    stringDischargeData.TriggerForDischarge = Enum_DischargeTrigger.Voltage;
                    // Example: if defVals holds 10 for current mode and 2000 for voltage mode,
                    // every string gets voltage as its trigger with both 10 and 2000 stored,
                    // whatever trigger the stored record had before.
                    stringDischargeData.DischThreshold_CurrentTrigger = defVals.DischargeDetectCurrentMode;
                    stringDischargeData.DischThreshold_VoltageTrigger = defVals.DischargeDetectVoltageMode;
                    // The three deviation logging thresholds and the Peukert constant are
                    // overwritten with defaults on every string, replacing whatever the stored
                    // record held.
                    stringDischargeData.DischThreshold_CellVoltageLog = defVals.DischargeDevCellVoltage;
                    stringDischargeData.DischThreshold_OverallVoltageLog = defVals.DischargeDevOverallVoltage;
                    stringDischargeData.DischThreshold_StringCurrentLog = defVals.DischargeDevStringCurrent;
                    stringDischargeData.PeukertConstant = defVals.DischargePeukert;
                    // With writeToHardware false nothing is queued, so the method returns true
                    // without touching either the hardware or the database.
                    if (writeToHardware == true)
                    {
                        request.Data.Add(stringDischargeData);
                    }
                }

                // An empty request counts as success here, unlike in DoCommit where it counts as
                // failure.
                bool reqIsValidToCallDrv = (request.Data.Count > 0);
                if (reqIsValidToCallDrv == true)
                {
                    // One hardware call carries the records for every string of the battery.
                    ret_val = Hardware.HALSetupMode.Instance.StringDischargeAlarms_Write(request, response);
                }//if
                else
                {
                    ret_val = true;
                }
                // If request / response successful, update DB
                if ((ret_val == true) && (reqIsValidToCallDrv == true))
                {
                    foreach (StringDischargeData data in request.Data)
                    {
                        // Update the database with the changes.
                        dbStrDscBO = vowMgr.FindStringDischarge(data.BatteryID, data.StringID);
                        if (dbStrDscBO == null)
                        {
                            // A string with no stored record gets a new one under the battery's
                            // hardware parent, the same way DoCommit handles it.
                            dbStrDscBO = vowMgr.CreateStringDischarge(vowBattery.HardwareBOParent);
                        }
                        dbStrDscBO.Data = data;
                    }
                }
            }//try
            catch (Exception ex)
            {
                ret_val = false;
                // Only the exception message is logged here, whereas DoCommit logs the full
                // exception text.
                Debug.WriteLine(ex.Message);
            }
            return ret_val;
        }


        /// <summary>
        /// Builds a subtitle from the string's battery and string names. The battery part is left
        /// out when the battery is no longer found.
        /// </summary>
        private void SetSelectedStringText(StringBO str)
        {
            // Uses a VOW lookup by the string's own BatteryID rather than m_selectedBattery.
            // Example: battery 'North' and string 'S2' give "Selected Battery: 'North' Selected
            // String: 'S2'"; if the battery is not found, only the string part remains.
            BatteryBO bat = null;
            string subTitle = string.Empty;
            bat = SystemControllerClass.Instance.VOW.FindBatteryByID(str.Data.BatteryID);
            if (bat != null)
            {
                subTitle = string.Format("Selected Battery: '{0}' ", bat.Data.Name);
            }
            // The string part is always added, and only the four editable pages receive the
            // subtitle; the finish page's subtitle is left as it was.
            subTitle += string.Format("Selected String: '{0}'", str.Data.Name);
            m_view.WizardPage_AlarmType.WizardPageSubTitle = subTitle;
            m_view.WizardPage_DeviationStorageThresholds.WizardPageSubTitle = subTitle;
            m_view.WizardPage_DischargeDetectionMethod.WizardPageSubTitle = subTitle;
            m_view.WizardPage_TimeToGo.WizardPageSubTitle = subTitle;
        }

        /// <summary>
        /// Finish takes the same close path as Close, so it prompts only if the finish page counts
        /// as dirty, which HasDataChangedForCurrentPage never reports.
        /// </summary>
        private void WizardPage_Finish_OnButtonPress_Finish(object sender, EventArgs e)
        {
            DoWizardCloseValidation();
        }
        private void WizardPage_Finish_OnButtonPress_Close(object sender, EventArgs e)
        {
            DoWizardCloseValidation();
        }
        /// <summary>
        /// Back from finish goes to the detection method page. This mirrors Next on that page,
        /// which skips time-to-go and deviation thresholds.
        /// </summary>
        private void WizardPage_Finish_OnButtonPress_Back(object sender, EventArgs e)
        {
            m_view.CurrentWizardPage = Parameters_DischargeAlarms.Enum_WizardPage.enDischargeDetectionMethod;
        }
        private void WizardPage_Finish_OnWizardPage_Activated(object sender, EventArgs e)
        {
        }
        private void WizardPage_Finish_OnWizardPage_DataChanged(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// The forward path from deviation thresholds ends at the finish page.
        /// </summary>
        private void WizardPage_DeviationStorageThresholds_OnButtonPress_Next(object sender, EventArgs e)
        {
            m_view.CurrentWizardPage = Parameters_DischargeAlarms.Enum_WizardPage.enFinish;
        }
        /// <summary>
        /// Next is re-enabled and Apply disabled only after a successful commit. On failure the
        /// page stays dirty so the user can retry.
        /// </summary>
        private void WizardPage_DeviationStorageThresholds_OnButtonPress_Commit(object sender, EventArgs e)
        {
            bool ret_val = true;
            // DoCommit already sets the status text, so this handler only updates the dirty flag
            // and the button states.
            ret_val = DoCommit(Parameters_DischargeAlarms.Enum_WizardPage.enDeviationStorageThresholds);
            if (ret_val == true)
                m_view.WizardPage_DeviationStorageThresholds.IsDirty = false;

            // Clearing dirty before Next is re-enabled means a later Back or Close does not prompt
            // again for values just written.
            if (ret_val == true)
            {
                m_view.SetButtonEnable(Enum_WizardButton.enNext, true);
                m_view.SetButtonEnable(Enum_WizardButton.enCommit, false);
            }
        }
        private void WizardPage_DeviationStorageThresholds_OnButtonPress_Close(object sender, EventArgs e)
        {
            DoWizardCloseValidation();
        }
        private void WizardPage_DeviationStorageThresholds_OnButtonPress_Back(object sender, EventArgs e)
        {
            // Declining to save re-renders the page from the view's own values and clears dirty.
            // Saving moves back only if the commit succeeds.
            bool okToGoToNextPage = true;
            // WantToSaveAnyChanges returns false for a clean page, so a clean page also takes the
            // else branch and is re-rendered before leaving.
            if (WantToSaveAnyChanges("Save deviation storage thresholds changes?") == true)
            {
                // A failed save keeps okToGoToNextPage false, leaving the user on this page with
                // the edits still shown.
                okToGoToNextPage = DoCommit(Parameters_DischargeAlarms.Enum_WizardPage.enDeviationStorageThresholds);
            }
            else
            {
                m_view.WizardPage_DeviationStorageThresholds.UpdateView();
                m_view.WizardPage_DeviationStorageThresholds.IsDirty = false;
            }
            if (okToGoToNextPage == true)
            {
                // Back goes to the detection method page, not to time-to-go.
                m_view.CurrentWizardPage = Parameters_DischargeAlarms.Enum_WizardPage.enDischargeDetectionMethod;
            }
        }
        private void WizardPage_DeviationStorageThresholds_OnWizardPage_Activated(object sender, EventArgs e)
        {
            // Activation reloads all three values from the cache each time, so values applied on
            // this page reappear after leaving and returning, while unapplied edits do not.
            m_view.WizardPage_DeviationStorageThresholds.CellVoltage = m_stringDischargeData.DischThreshold_CellVoltageLog;
            m_view.WizardPage_DeviationStorageThresholds.OverallVoltage = m_stringDischargeData.DischThreshold_OverallVoltageLog;
            m_view.WizardPage_DeviationStorageThresholds.StringCurrent = m_stringDischargeData.DischThreshold_StringCurrentLog;
            m_view.WizardPage_DeviationStorageThresholds.UpdateView();
        }
        /// <summary>
        /// Any edit disables Next until the change is applied, so the user cannot leave with
        /// unapplied values by that button.
        /// </summary>
        private void WizardPage_DeviationStorageThresholds_OnWizardPage_DataChanged(object sender, EventArgs e)
        {
            m_view.SetButtonEnable(Enum_WizardButton.enNext, false);
            m_view.SetButtonEnable(Enum_WizardButton.enCommit, true);
        }
        /// <summary>
        /// Time-to-go leads forward to deviation thresholds.
        /// </summary>
        private void WizardPage_TimeToGo_OnButtonPress_Next(object sender, EventArgs e)
        {
            m_view.CurrentWizardPage = Parameters_DischargeAlarms.Enum_WizardPage.enDeviationStorageThresholds;
        }
        private void WizardPage_TimeToGo_OnButtonPress_Commit(object sender, EventArgs e)
        {
            bool ret_val = true;
            // Same commit pattern as the deviation page, with the time-to-go granularity, so only
            // the Peukert constant changes in the hardware request.
            ret_val = DoCommit(Parameters_DischargeAlarms.Enum_WizardPage.enTimeToGo);
            if (ret_val == true)
                m_view.WizardPage_TimeToGo.IsDirty = false;

            if (ret_val == true)
            {
                m_view.SetButtonEnable(Enum_WizardButton.enNext, true);
                m_view.SetButtonEnable(Enum_WizardButton.enCommit, false);
            }
        }
        private void WizardPage_TimeToGo_OnButtonPress_Close(object sender, EventArgs e)
        {
            DoWizardCloseValidation();
        }
        private void WizardPage_TimeToGo_OnButtonPress_Back(object sender, EventArgs e)
        {
            bool okToGoToNextPage = true;
            // Prompting, saving or reverting, and navigation work as on the deviation page.
            if (WantToSaveAnyChanges("Save time-to-go changes?") == true)
            {
                okToGoToNextPage = DoCommit(Parameters_DischargeAlarms.Enum_WizardPage.enTimeToGo);
            }
            else
            {
                m_view.WizardPage_TimeToGo.UpdateView();
                m_view.WizardPage_TimeToGo.IsDirty = false;
            }

            if (okToGoToNextPage == true)
            {
                // Back from time-to-go returns to the detection method page.
                m_view.CurrentWizardPage = Parameters_DischargeAlarms.Enum_WizardPage.enDischargeDetectionMethod;
            }
        }
        private void WizardPage_TimeToGo_OnWizardPage_Activated(object sender, EventArgs e)
        {
            // The Peukert constant is the only value shown here and is read from the cache on each
            // activation.
            m_view.WizardPage_TimeToGo.PeukertNumber = m_stringDischargeData.PeukertConstant;
            m_view.WizardPage_TimeToGo.UpdateView();
        }
        private void WizardPage_TimeToGo_OnWizardPage_DataChanged(object sender, EventArgs e)
        {
            m_view.SetButtonEnable(Enum_WizardButton.enNext, false);
            m_view.SetButtonEnable(Enum_WizardButton.enCommit, true);
        }
        /// <summary>
        /// Next from here goes straight to finish. The time-to-go and deviation pages are not on
        /// this forward path.
        /// </summary>
        private void WizardPage_DischargeDetectionMethod_OnButtonPress_Next(object sender, EventArgs e)
        {
            m_view.CurrentWizardPage = Parameters_DischargeAlarms.Enum_WizardPage.enFinish;
        }
        private void WizardPage_DischargeDetectionMethod_OnButtonPress_Commit(object sender, EventArgs e)
        {
            bool ret_val = true;
            // Writes the trigger mode and one level for every string of the selected battery; on
            // success the page is marked clean and Next is enabled again.
            ret_val = DoCommit(Parameters_DischargeAlarms.Enum_WizardPage.enDischargeDetectionMethod);
            if (ret_val == true)
                m_view.WizardPage_DischargeDetectionMethod.IsDirty = false;

            if (ret_val == true)
            {
                m_view.SetButtonEnable(Enum_WizardButton.enNext, true);
                m_view.SetButtonEnable(Enum_WizardButton.enCommit, false);
            }
        }
        private void WizardPage_DischargeDetectionMethod_OnButtonPress_Close(object sender, EventArgs e)
        {
            DoWizardCloseValidation();
        }
        private void WizardPage_DischargeDetectionMethod_OnButtonPress_Back(object sender, EventArgs e)
        {
            bool okToGoToNextPage = true;
            if (WantToSaveAnyChanges("Save discharge detection method changes?") == true)
            {
                okToGoToNextPage = DoCommit(Parameters_DischargeAlarms.Enum_WizardPage.enDischargeDetectionMethod);
            }
            else
            {
                m_view.WizardPage_DischargeDetectionMethod.UpdateView();
                m_view.WizardPage_DischargeDetectionMethod.IsDirty = false;
            }
            if (okToGoToNextPage == true)
            {
                // Back from the detection method page returns to alarm type, whose activation
                // rebuilds its rows from the cache.
                m_view.CurrentWizardPage = Parameters_DischargeAlarms.Enum_WizardPage.enAlarmType;
            }        
        }        
        private void WizardPage_DischargeDetectionMethod_OnWizardPage_Activated(object sender, EventArgs e)
        {
          // The cached trigger decides both the radio choice and which stored threshold is shown.
          // Any other trigger value shows unknown with a level of 0.
          switch (m_stringDischargeData.TriggerForDischarge)
          {
            case Enum_DischargeTrigger.Current:
            m_view.WizardPage_DischargeDetectionMethod.DischargeDetectionMethod = Parameters_DischargeAlarms.WizardPageDischargeDetectionMethod.Enum_DischargeDetectionMethod.enCurrentMode;
            m_view.WizardPage_DischargeDetectionMethod.LevelAmps = m_stringDischargeData.DischThreshold_CurrentTrigger;
              break;
          case Enum_DischargeTrigger.Voltage:
            m_view.WizardPage_DischargeDetectionMethod.DischargeDetectionMethod = Parameters_DischargeAlarms.WizardPageDischargeDetectionMethod.Enum_DischargeDetectionMethod.enVoltageMode;
            m_view.WizardPage_DischargeDetectionMethod.LevelAmps = m_stringDischargeData.DischThreshold_VoltageTrigger;
              break;
          default:
            m_view.WizardPage_DischargeDetectionMethod.DischargeDetectionMethod = Parameters_DischargeAlarms.WizardPageDischargeDetectionMethod.Enum_DischargeDetectionMethod.enUnknown;
            m_view.WizardPage_DischargeDetectionMethod.LevelAmps = 0;
              break;
          }
          // Called after the properties are set so the controls show the mode and level chosen
          // above.
          m_view.WizardPage_DischargeDetectionMethod.UpdateView();
        }
        private void WizardPage_DischargeDetectionMethod_OnWizardPage_DataChanged(object sender, EventArgs e)
        {
            m_view.SetButtonEnable(Enum_WizardButton.enNext, false);
            m_view.SetButtonEnable(Enum_WizardButton.enCommit, true);
        }
        private void WizardPage_AlarmType_OnButtonPress_Next(object sender, EventArgs e)
        {
            // Next from alarm type leads to the detection method page.
            m_view.CurrentWizardPage = Parameters_DischargeAlarms.Enum_WizardPage.enDischargeDetectionMethod;
        }

        private void WizardPage_AlarmType_OnButtonPress_Commit(object sender, EventArgs e)
        {
            bool ret_val = true;
            // The alarm type commit writes the flags and thresholds of all five rows to every
            // string in one hardware request.
            ret_val = DoCommit(Parameters_DischargeAlarms.Enum_WizardPage.enAlarmType);
            if (ret_val == true)
                m_view.WizardPage_AlarmType.IsDirty = false;

            if (ret_val == true)
            {
                m_view.SetButtonEnable(Enum_WizardButton.enNext, true);
                m_view.SetButtonEnable(Enum_WizardButton.enCommit, false);
            }
        }
        private void WizardPage_AlarmType_OnButtonPress_Close(object sender, EventArgs e)
        {
            DoWizardCloseValidation();
        }
        private void WizardPage_AlarmType_OnButtonPress_Back(object sender, EventArgs e)
        {
            bool okToGoToNextPage = true;
            if (WantToSaveAnyChanges("Save alarm type changes?") == true)
            {
                okToGoToNextPage = DoCommit(Parameters_DischargeAlarms.Enum_WizardPage.enAlarmType);
            }
            else
            {
                m_view.WizardPage_AlarmType.UpdateView();
                m_view.WizardPage_AlarmType.IsDirty = false;
            }
            if (okToGoToNextPage == true)
            {
                // Back from alarm type returns to battery selection, whose activation rebuilds the
                // battery list and resets the choice.
                m_view.CurrentWizardPage = Parameters_DischargeAlarms.Enum_WizardPage.enSelectBattery;
            }
        }

        /// <summary>
        /// Converts one string's discharge record into five alarm rows in a fixed order: discharge
        /// event, low cell voltage, low overall voltage, high string current, max discharge time.
        /// The alarm page and DoCommit match rows by AlarmType, not by position.
        /// </summary>
        public List<CDischargeAlarmSettings> GetAlarmSettings(StringDischargeData stringDischargeData)
        {
            // Every call builds a new list and new row objects; the record passed in is only read,
            // never written.
            List<CDischargeAlarmSettings> settings = new List<CDischargeAlarmSettings>();
            CDischargeAlarmSettings s = new CDischargeAlarmSettings(Enum_DischargeAlarmType.DischargeEvent);
            s.AlarmEnabled = (stringDischargeData.DischAlarmEnable_DischargeDetected == Enum_DischargeEnableDisable.Enabled);
            s.ReportEnabled = (stringDischargeData.DischAlarmReporting_DischargeDetected == Enum_DischargeEnableDisable.Enabled);
            // Critical and maintenance are read from the single contact field, so at most one of
            // them is true for a row.
            s.CriticalContact = (stringDischargeData.DischAlarmContact_DischargeDetected == Enum_DischargeContactType.Critical);
            s.MaintenanceContact = (stringDischargeData.DischAlarmContact_DischargeDetected == Enum_DischargeContactType.Maintenance);
            s.LatchEvent = (stringDischargeData.DischAlarmLatch_DischargeDetected == Enum_DischargeLatchingType.Latched);
            s.ReportEnabled = (stringDischargeData.DischAlarmReporting_DischargeDetected == Enum_DischargeEnableDisable.Enabled);
            // Discharge event rows always carry 0, and DoCommit never writes a threshold back for
            // that type.
            s.ThresholdValue = 0;
            settings.Add(s);
            s = new CDischargeAlarmSettings(Enum_DischargeAlarmType.LowCellVoltage);
            s.AlarmEnabled = (stringDischargeData.DischAlarmEnable_LowCellVoltage == Enum_DischargeEnableDisable.Enabled);
            s.ReportEnabled = (stringDischargeData.DischAlarmReporting_LowCellVoltage == Enum_DischargeEnableDisable.Enabled);
            s.CriticalContact = (stringDischargeData.DischAlarmContact_LowCellVoltage == Enum_DischargeContactType.Critical);
            s.MaintenanceContact = (stringDischargeData.DischAlarmContact_LowCellVoltage == Enum_DischargeContactType.Maintenance);
            s.LatchEvent = (stringDischargeData.DischAlarmLatch_LowCellVoltage == Enum_DischargeLatchingType.Latched);
            s.ReportEnabled = (stringDischargeData.DischAlarmReporting_LowCellVoltage == Enum_DischargeEnableDisable.Enabled);
            // Each threshold row maps to its own record field; the max time row reads
            // DischThreshold_MaxTimeAllowed.
            s.ThresholdValue = stringDischargeData.DischThreshold_LowCellVoltage;
            settings.Add(s);
            s = new CDischargeAlarmSettings(Enum_DischargeAlarmType.LowOverallVoltage);
            s.AlarmEnabled = (stringDischargeData.DischAlarmEnable_LowOverallVoltage == Enum_DischargeEnableDisable.Enabled);
            s.ReportEnabled = (stringDischargeData.DischAlarmReporting_LowOverallVoltage == Enum_DischargeEnableDisable.Enabled);
            s.CriticalContact = (stringDischargeData.DischAlarmContact_LowOverallVoltage == Enum_DischargeContactType.Critical);
            s.MaintenanceContact = (stringDischargeData.DischAlarmContact_LowOverallVoltage == Enum_DischargeContactType.Maintenance);
            s.LatchEvent = (stringDischargeData.DischAlarmLatch_LowOverallVoltage == Enum_DischargeLatchingType.Latched);
            s.ReportEnabled = (stringDischargeData.DischAlarmReporting_LowOverallVoltage == Enum_DischargeEnableDisable.Enabled);
            s.ThresholdValue = stringDischargeData.DischThreshold_LowOverallVoltage;
            settings.Add(s);
            s = new CDischargeAlarmSettings(Enum_DischargeAlarmType.HighStringCurrent);
            s.AlarmEnabled = (stringDischargeData.DischAlarmEnable_HighStringCurrent == Enum_DischargeEnableDisable.Enabled);
            s.ReportEnabled = (stringDischargeData.DischAlarmReporting_HighStringCurrent == Enum_DischargeEnableDisable.Enabled);
            s.CriticalContact = (stringDischargeData.DischAlarmContact_HighStringCurrent == Enum_DischargeContactType.Critical);
            s.MaintenanceContact = (stringDischargeData.DischAlarmContact_HighStringCurrent == Enum_DischargeContactType.Maintenance);
            s.LatchEvent = (stringDischargeData.DischAlarmLatch_HighStringCurrent == Enum_DischargeLatchingType.Latched);
            s.ReportEnabled = (stringDischargeData.DischAlarmReporting_HighStringCurrent == Enum_DischargeEnableDisable.Enabled);
            s.ThresholdValue = stringDischargeData.DischThreshold_HighStringCurrent;
            settings.Add(s);
            s = new CDischargeAlarmSettings(Enum_DischargeAlarmType.MaxDischargeTime);
            s.AlarmEnabled = (stringDischargeData.DischAlarmEnable_MaxTimeExceeded == Enum_DischargeEnableDisable.Enabled);
            s.ReportEnabled = (stringDischargeData.DischAlarmReporting_MaxTimeExceeded == Enum_DischargeEnableDisable.Enabled);
            s.CriticalContact = (stringDischargeData.DischAlarmContact_MaxTimeExceeded == Enum_DischargeContactType.Critical);
            s.MaintenanceContact = (stringDischargeData.DischAlarmContact_MaxTimeExceeded == Enum_DischargeContactType.Maintenance);
            s.LatchEvent = (stringDischargeData.DischAlarmLatch_MaxTimeExceeded == Enum_DischargeLatchingType.Latched);
            s.ReportEnabled = (stringDischargeData.DischAlarmReporting_MaxTimeExceeded == Enum_DischargeEnableDisable.Enabled);
            s.ThresholdValue = stringDischargeData.DischThreshold_MaxTimeAllowed; 
            settings.Add(s);
            return settings;
        }

        private void WizardPage_AlarmType_OnWizardPage_Activated(object sender, EventArgs e)
        {
            // The list is cleared and refilled from the cache on every activation, so unapplied
            // edits are lost when leaving and returning to this page.
            m_view.WizardPage_AlarmType.AlarmSettings.Clear();
            // Rows come from the cache, so after a commit they show the values sent for the first
            // string.
            List<CDischargeAlarmSettings> settings = GetAlarmSettings(m_stringDischargeData);            
            foreach (CDischargeAlarmSettings s in settings)
            {
                m_view.WizardPage_AlarmType.AlarmSettings.Add(s);
            }
            // Called after the rows are replaced so the page displays the new list.
            m_view.WizardPage_AlarmType.UpdateView();
        }
        private void WizardPage_AlarmType_OnWizardPage_DataChanged(object sender, EventArgs e)
        {
            // Same Next and Apply toggle as the other editable pages; a successful Apply reverses
            // it.
            m_view.SetButtonEnable(Enum_WizardButton.enNext, false);
            m_view.SetButtonEnable(Enum_WizardButton.enCommit, true);
        }
        private void WizardPage_SelectBattery_OnButtonPress_Next(object sender, EventArgs e)
        {
            Form_ThemeMessageBox msg_box = new Form_ThemeMessageBox();
            //=======================
            // Parse out user's selection and continue
            //-------------------------
            m_view.WizardPage_SelectBattery.UpdateData();
            // UpdateData runs first so SelectedBatteryIdx reflects the drop-down rather than the
            // -1 set on activation.
            int batIdx = m_view.WizardPage_SelectBattery.SelectedBatteryIdx;
            // A missing selection arrives as -1, which was set on activation. An index past the
            // end can follow a list refresh; both cases stop here.
            if ((batIdx < 0) || (batIdx > (m_view.WizardPage_SelectBattery.Batteries.Count - 1)))
            {
                msg_box = new CustomUIControls1.Form_ThemeMessageBox();
                msg_box.StatusText = "Select a Battery first";
                msg_box.ICON = CustomUIControls1.Form_ThemeMessageBox.IconEnum.ICON_EXCLAMATION;
                msg_box.BoxType = CustomUIControls1.Form_ThemeMessageBox.MsgBoxType.OK;
                DialogResult dr = msg_box.ShowDialog(MainApplicationForm.currentInstance);
                return;
            }
            // Example: with three batteries listed and index 2, the third entry's BatteryID is
            // used for the lookup below.
            CSelectBatteryData batSelData = m_view.WizardPage_SelectBattery.Batteries[batIdx];
            // The battery is looked up again by ID because the list shown may be stale. A battery
            // deleted in the meantime is caught here.
            m_selectedBattery = SystemControllerClass.Instance.VOW.FindBatteryByID(batSelData.BatteryID);
            if (m_selectedBattery == null)
            {
                msg_box = new CustomUIControls1.Form_ThemeMessageBox();
                msg_box.StatusText = "Selected Battery no longer exists.";
                msg_box.ICON = CustomUIControls1.Form_ThemeMessageBox.IconEnum.ICON_ERROR;
                msg_box.BoxType = CustomUIControls1.Form_ThemeMessageBox.MsgBoxType.OK;
                DialogResult dr = msg_box.ShowDialog(MainApplicationForm.currentInstance);
                return;
            }
            //-------
            // strings
            //---------
            StringBO tempStringBO = null;
            StringDischargeBO tempStrDscBO = null;
            List<StringBO> strings = SystemControllerClass.Instance.VOW.FindStrings(m_selectedBattery.Data.ID);
            // Committing requires at least one string, so the wizard cannot move on without one.
            if (strings == null || strings.Count < 1)
            {
                msg_box = new CustomUIControls1.Form_ThemeMessageBox();
                msg_box.StatusText = "The selected battery has no strings assigned.";
                msg_box.ICON = CustomUIControls1.Form_ThemeMessageBox.IconEnum.ICON_ERROR;
                msg_box.BoxType = CustomUIControls1.Form_ThemeMessageBox.MsgBoxType.OK;
                DialogResult dr = msg_box.ShowDialog(MainApplicationForm.currentInstance);
                return;
            }
            // Only the first string's stored discharge record seeds the pages. Its values are what
            // the user sees and what every string is built from on commit.
            tempStringBO = strings[0];
            if (tempStringBO != null)
            {
                tempStrDscBO = SystemControllerClass.Instance.VOW.FindStringDischarge(m_selectedBattery.Data.ID, tempStringBO.Data.ID);
            }
            if (tempStrDscBO != null)
            {
                m_stringDischargeData = (StringDischargeData)tempStrDscBO.Data.Clone();
            }
            else
            {
                // With no stored record the pages show the defaults of a new StringDischargeData.
                m_stringDischargeData = new StringDischargeData();
            }

            // The same subtitle goes to every page after battery selection, so all of them show
            // the battery being edited.
            string subTitle = string.Format("Selected Battery Name: '{0}' ID: '{1}'", m_selectedBattery.Data.Name, m_selectedBattery.Data.ID);
            // Example: battery 'Main' with ID 7 gives "Selected Battery Name: 'Main' ID: '7'".
            // Unlike SetSelectedStringText, this also sets the finish page's subtitle.
            m_view.WizardPage_AlarmType.WizardPageSubTitle = subTitle;
            m_view.WizardPage_DeviationStorageThresholds.WizardPageSubTitle = subTitle;
            m_view.WizardPage_DischargeDetectionMethod.WizardPageSubTitle = subTitle;
            m_view.WizardPage_TimeToGo.WizardPageSubTitle = subTitle;
            m_view.WizardPage_Finish.WizardPageSubTitle = subTitle;

            // Only a fully checked selection reaches this line; every failure above returns early
            // with the user still on the select-battery page.
            m_view.CurrentWizardPage = Parameters_DischargeAlarms.Enum_WizardPage.enAlarmType;
        }
        private void WizardPage_SelectBattery_OnButtonPress_Close(object sender, EventArgs e)
        {
            DoWizardCloseValidation();
        }
        private void WizardPage_SelectBattery_OnButtonPress_Back(object sender, EventArgs e)
        {
            // Back from battery selection goes home without prompting, because this page never
            // reports unsaved changes.
            m_view.CurrentWizardPage = Parameters_DischargeAlarms.Enum_WizardPage.enHome;
        }

        private void WizardPage_SelectBattery_OnWizardPage_Activated(object sender, EventArgs e)
        {
            //=======
            //Select Battery Page
            m_view.WizardPage_SelectBattery.Batteries.Clear();
            // Resetting to -1 forces a fresh choice each time the page is shown.
            m_view.WizardPage_SelectBattery.SelectedBatteryIdx = -1;
            CSelectBatteryData selBat;
            // If no default hardware is found, the list stays empty, so any Next press ends at the
            // "Select a Battery first" message.
            HardwareBO dbHardware = SystemControllerClass.Instance.VOW.FindDefaultHardware();
            if (dbHardware != null)
            {
              try
              {
                // The VOW lock is held only while the battery collection is walked, and finally
                // releases it even if filling the list throws.
                SystemControllerClass.Instance.VOW.Lock();
                foreach (BatteryBO bat in dbHardware.Batteries)
                {
                    selBat = new CSelectBatteryData();
                    selBat.BatteryID = bat.Data.ID;
                    selBat.BatteryName = bat.Data.Name;
                    // Only ID and name are kept for the list; the battery object itself is looked
                    // up again by ID when Next is pressed.
                    m_view.WizardPage_SelectBattery.Batteries.Add(selBat);
                }
              }
              finally
              {
                SystemControllerClass.Instance.VOW.Unlock();
              }
            }
            // Called after the list is rebuilt so the drop-down shows the fresh entries with
            // nothing selected.
            m_view.WizardPage_SelectBattery.UpdateView();
        }
        /// <summary>
        /// Changing the drop-down does nothing here; the choice is read only when Next calls
        /// UpdateData.
        /// </summary>
        private void WizardPage_SelectBattery_OnWizardPage_DataChanged(object sender, EventArgs e)
        {

        }

        private void WizardPage_Home_OnButtonPress_Close(object sender, EventArgs e)
        {
            DoWizardCloseValidation();
        }

        private void WizardPage_Home_OnButtonPress_Next(object sender, EventArgs e)
        {
            // Home has only Next and Close, and Next always goes to battery selection.
            m_view.CurrentWizardPage = Parameters_DischargeAlarms.Enum_WizardPage.enSelectBattery;
        }

        private void WizardPage_Home_OnWizardPage_Activated(object sender, EventArgs e)
        {
        }

        private void WizardPage_Home_OnWizardPage_DataChanged(object sender, EventArgs e)
        {
        }
    }//class
}//namespace
