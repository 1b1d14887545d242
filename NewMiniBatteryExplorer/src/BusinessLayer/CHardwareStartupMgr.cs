/*
 * Runs three startup wizard modules (install validation, hardware configuration, string
 * validation) and keeps their combined progress as one flags value. The constructor creates the
 * modules, and Initialize initializes each one and then reads its state. Update either loops a
 * menu form or opens one wizard directly. It does this only when the system controller's
 * connection status equals 1, and it marks the application as in the startup wizard while it runs.
 * After the hardware configuration wizard, a full hardware configuration write is posted if that
 * module reports itself dirty. The static LogFileWrite overloads append timestamped lines to a
 * text file, and Dispose drops the module references and disposes the menu form.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using BLayer.HW;
using HardwareStartupConfig = BLayer.HW.HardwareStartupConfig;
using CustomUIControls1;
using NewMiniBatteryExplorer.Controls.Views;
using NewMiniBatteryExplorer.Hardware;

namespace NewMiniBatteryExplorer.BusinessLayer
{
    public class CHardwareStartupMgr
    {
        /// <summary>
        /// Selects what Update shows: enNormal runs the repeating menu loop, and each other value
        /// opens its one wizard and returns.
        /// </summary>
        public enum Enum_OperationMode
        {
            enNormal = 0,
            enShowInstallValidation,
            enShowHardwareConfiguration,
            enShowStringValidation 
        }

        /// <summary>
        /// Each wizard owns three bits, and GetCurrentWizardsState sets one per wizard. Install
        /// validation "not started" is zero, so it is known only by the absence of the other two
        /// install bits. Example: install complete 0x02 | hardware in progress 0x08 | string not
        /// started 0x20 gives 0x2A.
        /// </summary>
        public enum Enum_ProgressState
        {
             enInstallValidationNotStarted         = 0x00000000,
             enInstallValidationInProgress         = 0x00000001,
             enInstallValidationComplete           = 0x00000002,
             enHardwareConfigurationNotStarted     = 0x00000004,
             enHardwareConfigurationInProgress     = 0x00000008,
             enHardwareConfigurationComplete       = 0x00000010,
             enStringValidationNotStarted          = 0x00000020,
             enStringValidationInProgress          = 0x00000040,
             enStringValidationComplete            = 0x00000080
        }

        /// <summary>
        /// Combined progress bits, rebuilt from the three modules by GetCurrentWizardsState.
        /// </summary>
        private Enum_ProgressState m_progressStateFlags;
        /// <summary>
        /// Holds the mode most recently passed to Update.
        /// </summary>
        private Enum_OperationMode m_operationMode;

        private CStartup_InstallValidationMod m_installValidationMod;
        private CStartup_HardwareConfigMod m_hardwareConfigMod;
        private CStartup_StringValidationMod m_stringValidationMod;

        /// <summary>
        /// Menu form from the latest normal-mode pass, kept so Dispose can dispose it; it stays
        /// null if the menu loop never ran.
        /// </summary>
        private Form_StartupWizardsRun frm;

        # region Constructors

        // -------------------------------------------------------------
        // CHardwareStartupMgr()
        // 
        // -------------------------------------------------------------
        public CHardwareStartupMgr()
        {
            // Zero value, so no wizard bits are set until GetCurrentWizardsState runs.
            m_progressStateFlags = Enum_ProgressState.enInstallValidationNotStarted;
            m_operationMode = Enum_OperationMode.enNormal;

            // Create the sub modules of the Hardware Startup Manager
            m_installValidationMod = new CStartup_InstallValidationMod();
            m_hardwareConfigMod = new CStartup_HardwareConfigMod();
            m_stringValidationMod = new CStartup_StringValidationMod();
        }

        # endregion

        # region Properties

        /// <summary>
        /// Read-only; it reflects the module states as of the last Initialize or Update call.
        /// </summary>
        public Enum_ProgressState ProgressStateFlags
        {
            get { return m_progressStateFlags; }
        }
        # endregion

        # region Methods

         // -------------------------------------------------------------
        // Initialize()
        // 
        // -------------------------------------------------------------
        public void Initialize()
        {
            // Initialize the modules.
            m_installValidationMod.Initialize();
            m_hardwareConfigMod.Initialize();
            m_stringValidationMod.Initialize();

            // Runs after every module's Initialize so the flags are read from initialized modules.
            GetCurrentWizardsState();

        }

        // -------------------------------------------------------------
        // GetCurrentWizardsState()
        // 
        // -------------------------------------------------------------
        private void GetCurrentWizardsState()
        {
            // This switch assigns rather than ORs, which clears the bits from an earlier call. It
            // must stay first; the two later switches OR their bits onto it.
            switch (m_installValidationMod.CurrentProgressState)
            {
                case Enum_WizardProgressState.enNotStarted:
                    m_progressStateFlags = Enum_ProgressState.enInstallValidationNotStarted;
                    break;

                case Enum_WizardProgressState.enInProgress:
                    m_progressStateFlags = Enum_ProgressState.enInstallValidationInProgress;
                    break;

                case Enum_WizardProgressState.enComplete:
                    m_progressStateFlags = Enum_ProgressState.enInstallValidationComplete;
                    break;
            }
            switch (m_hardwareConfigMod.CurrentProgressState)
            {
                case Enum_WizardProgressState.enNotStarted:
                    m_progressStateFlags |= Enum_ProgressState.enHardwareConfigurationNotStarted;
                    break;

                case Enum_WizardProgressState.enInProgress:
                    m_progressStateFlags |= Enum_ProgressState.enHardwareConfigurationInProgress;
                    break;

                case Enum_WizardProgressState.enComplete:
                    m_progressStateFlags |= Enum_ProgressState.enHardwareConfigurationComplete;
                    break;
            }
            switch (m_stringValidationMod.CurrentProgressState)
            {
                case Enum_WizardProgressState.enNotStarted:
                    m_progressStateFlags |= Enum_ProgressState.enStringValidationNotStarted;
                    break;

                case Enum_WizardProgressState.enInProgress:
                    m_progressStateFlags |= Enum_ProgressState.enStringValidationInProgress;
                    break;

                case Enum_WizardProgressState.enComplete:
                    m_progressStateFlags |= Enum_ProgressState.enStringValidationComplete;
                    break;
            }
        }

        // -------------------------------------------------------------
        // Update()
        // 
        // -------------------------------------------------------------
        public void Update(Enum_OperationMode operationMode)
        {
            // Stored before the connection check, so a call that is refused still records its
            // mode.
            m_operationMode = operationMode;

            // Continues only when the connection status equals 1. Otherwise normal mode returns
            // silently and every other mode shows a message box.
            if (SystemController.SystemControllerClass.Instance.bHardwareConnectioned != (SystemController.SystemControllerClass.EnumConnectionStatus) 1)
            {
                // Normal mode is left quietly when there is no connection; only an explicit wizard
                // request gets the prompt.
                if (operationMode == Enum_OperationMode.enNormal) return;

                var tmpForm = new Form_ThemeMessageBox
                                  {
                                      BoxType = Form_ThemeMessageBox.MsgBoxType.OK,
                                      StatusText = "Connect to hardware monitor first."
                                  };

                tmpForm.ShowDialog();
            }
            else
            {
                try
                {
                    // Set before any dialog opens; the finally block clears it even when a wizard
                    // throws.
                    MainApplicationForm.currentInstance.ApplicatationStateFlagSet(Enum_ApplicationStateFlgs.InStartupWizard);

                    switch (operationMode)
                    {
                        case Enum_OperationMode.enNormal:
                            bool exit = false;

                            // loop through the main startup wizar's form to display a self diagnostic, hardware setup and array 
                            // validation until the user exits or all wizards have been completed.
                            do
                            {
                                // Refreshed on every pass so the menu shows the result of the
                                // wizard the user just closed.
                                GetCurrentWizardsState();

                                // reset to false when we loop back to show the main form again
                                exit = false;
                                // A new menu form is built on each pass, and the field keeps only
                                // the latest one.
                                frm = new Form_StartupWizardsRun();

                                frm.Initialize(m_progressStateFlags);
                                frm.ShowDialog(MainApplicationForm.currentInstance);

                                // Every selection except enCloseDialog runs its dialog and then
                                // returns to the top of the loop to show the menu again.
                                switch (frm.UserSelection)
                                {
                                    case Form_StartupWizardsRun.Enum_UserSelection.enCloseDialog:
                                        exit = true;
                                        break;

                                    case Form_StartupWizardsRun.Enum_UserSelection.enInstallValidation:
                                        m_installValidationMod.ShowWizard();
                                        break;

                                    case Form_StartupWizardsRun.Enum_UserSelection.enHardwareConfiguration:
                                        // Blocks until the hardware configuration wizard is
                                        // closed, so IsDirty below reflects what the user changed
                                        // in it.
                                        m_hardwareConfigMod.ShowWizard();

                                        // configure the hardware to match the saved configuration
                                        if (m_hardwareConfigMod.IsDirty)
                                        {
                                            // The request asks for the whole saved configuration
                                            // to be written (granularity All). The response object
                                            // is passed by ref but not examined afterward.
                                            var tmpSoftHardwareConfigResponse = new CAbsHWResponse();
                                            var hwConfigRequest = new HardwareStartupConfig.PostHardwareConfigurationTaskReq();
                                            hwConfigRequest.WriteHWGranularity = HardwareStartupConfig.PostHardwareConfigurationTaskReq.WriteHWConfigGranularity.All;
                                            HALSetupMode.Instance.PostHardwareConfigurationTask(hwConfigRequest, ref tmpSoftHardwareConfigResponse);
                                        }
                                        break;

                                    case Form_StartupWizardsRun.Enum_UserSelection.enStringValidation:
                                        m_stringValidationMod.ShowWizard();
                                        break;

                                    // Opens the operational parameters dialog; this choice does
                                    // not come from any wizard module.
                                    case Form_StartupWizardsRun.Enum_UserSelection.enOperationalParameters:
                                        var tmpForm = new Form_OperationalParameters();
                                        tmpForm.ShowDialog(MainApplicationForm.currentInstance);
                                        break;
                                }

                            } while (exit == false);

                            break;

                        case Enum_OperationMode.enShowInstallValidation:
                            m_installValidationMod.ShowWizard();
                            break;

                        case Enum_OperationMode.enShowHardwareConfiguration:
                            m_hardwareConfigMod.ShowWizard();

                            // configure the hardware to match the saved configuration
                            if (m_hardwareConfigMod.IsDirty)
                            {
                                var tmpSoftHardwareConfigResponse = new CAbsHWResponse();
                                var hwConfigRequest = new HardwareStartupConfig.PostHardwareConfigurationTaskReq();
                                hwConfigRequest.WriteHWGranularity = HardwareStartupConfig.PostHardwareConfigurationTaskReq.WriteHWConfigGranularity.All;
                                HALSetupMode.Instance.PostHardwareConfigurationTask(hwConfigRequest, ref tmpSoftHardwareConfigResponse);
                            }
                            break;

                        case Enum_OperationMode.enShowStringValidation:
                            m_stringValidationMod.ShowWizard();
                            break;
                    }

                    // Refresh the statuses when we are done with a wizard.
                    GetCurrentWizardsState();
                }
                catch (Exception ex)
                {
                    // Exceptions from any wizard are written to debug output and not rethrown.
                    // When one is thrown, the status refresh after the switch is skipped, so
                    // ProgressStateFlags keeps its earlier value.
                    Debug.WriteLine(ex.ToString());
                }
                finally
                {
                    // Runs on every path out of the try, so the application never stays flagged as
                    // in the startup wizard.
                    MainApplicationForm.currentInstance.ApplicatationStateFlagClear(Enum_ApplicationStateFlgs.InStartupWizard);
                }
            }
        }

        // -------------------------------------------------------------
        // LogFileWrite()
        // 
        // -------------------------------------------------------------
        public static void LogFileWrite(string str_text)
        {
            // Convenience overload that logs at the informational level.
            LogFileWrite(str_text, Enum_LogLevel.enInformational);
        }

        // -------------------------------------------------------------
        // LogFileWrite()
        // 
        // -------------------------------------------------------------
        public static void LogFileWrite(string str_text, Enum_LogLevel level)
        {
            // The file is opened in append mode and closed again on each call. The relative name
            // resolves against the process's current working directory.
            try
            {
                // Let it auto-close every time instead of leving a file object hanging around
                // as updates are also done from non-UI threads.
                var file = new StreamWriter("HardwareStartupLog.txt", true);
                // Each line holds the local time in the "u" sortable pattern, then the level's
                // enum name, then the text.
                file.WriteLine(string.Format("{0:u} {1}: {2}",
                                              DateTime.Now,
                                              level,
                                              str_text));

                // Closing after each write releases the file, so the next call, possibly from
                // another thread, can open it again.
                file.Close();
            }
            catch (Exception ex)
            {
                // Logging failures go only to debug output and never reach the caller.
                Debug.WriteLine("Exception in LogFileWrite():");
                Debug.WriteLine(ex.ToString());
            }
        }

        #endregion


        # region Dispose logic

        // ----------------------------------------------------------
        // Dispose()
        //
        // ----------------------------------------------------------
        internal void Dispose()
        {
            // Only the references are cleared; the modules are not disposed here.
            m_installValidationMod = null;
            m_hardwareConfigMod = null;
            m_stringValidationMod = null;

            // frm is null if Update never ran the normal-mode loop, so this check avoids a null
            // dereference.
            if (null != frm)
            {
                frm.Dispose();
            }
        }
        #endregion
    }
}
