using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using BDSUReportGenerator;
using BLayer.HW.HardwareStartupConfig;
using BLayer.Misc;
using BLayer.VOW.Entities;
using CustomUIControls1;
using NewMiniBatteryExplorer.BusinessLayer;
using NewMiniBatteryExplorer.BusinessLayer.UI_StateMachine_States;
using NewMiniBatteryExplorer.Controls.SetupWizard_Controls;
using NewMiniBatteryExplorer.Controls.Views;
using NewMiniBatteryExplorer.Hardware;
using SystemController;
using static NewMiniBatteryExplorer.GuiEnums;

namespace NewMiniBatteryExplorer
{
    /// <summary>
    /// The main window: menus, toolbar, the three panes and the status bar. It starts the
    /// controller and the UI state machine, whose GUI work comes back through the worker's
    /// ProgressChanged on this thread, and hands each menu item to the class that does the job.
    /// </summary>
    public partial class MainApplicationForm : Form
    {
        public static MainApplicationForm currentInstance;

        private Enum_ApplicationStateFlgs m_stateFlags = Enum_ApplicationStateFlgs.None;
        private bool m_trending;
        private List<string> m_historyPrompted = new List<string>();

        public MainApplicationForm()
        {
            currentInstance = this;
            InitializeComponent();
            this.helpProvider1.HelpNamespace = Path.Combine(Application.StartupPath, "BatteryExplorer.chm");
            App.Instance.OnViewTypeChanged += PromptAndDownloadHistory;
            App.Instance.HistoryPlayback.ToolbarDateTimesLoadedHandler = (s, a) => this.dateTimeToolbarPicker.LoadDateTimeSelector(a.BatteryID, a.StringID, a.NewTimes, true, true, App.Instance.ViewType);
            this.dateTimeToolbarPicker.OnArrowButtonClick += (s, a) => App.Instance.FireOnDateToolbarArrowKeysDateChanged(s, new HistoricalDateChangedArgs { HistoryDate = a.DateTimeSelected });
        }

        #region Start and close

        private void MainApplicationForm_Load(object sender, EventArgs e)
        {
            SystemControllerClass.Instance.Init();
            SystemControllerClass.Instance.StartSysContoller();
            this.threePanePanel.OnInitializeAfterMainFormLoad();
            TreeNodeFunctions.BindVowMgrEvents();
            new GuiStateMachineDelegates();
            SystemControllerClass.Instance.uiStateMachine.TransitionTo((ushort)UIStateMachineStates.State_Start);
            this.backgroundWorker.RunWorkerAsync();
            this.mainApplicationTimer.Start();
        }

        private void MainApplicationForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.mainApplicationTimer.Stop();
            this.backgroundWorker.CancelAsync();
            TreeNodeFunctions.Dispose();
            SystemControllerClass.Instance.TerminateThreads(SystemControllerClass.threadTerminateTimeout);
        }

        private void mainApplicationTimer_Tick(object sender, EventArgs e)
        {
            SystemControllerClass.Instance.uiStateMachine.ProcessStates();
        }

        /// <summary>The worker only lives so that ReportProgress reaches this thread.</summary>
        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            while (!this.backgroundWorker.CancellationPending)
            {
                Thread.Sleep(100);
            }
        }

        private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            switch (e.ProgressPercentage)
            {
                case (int)EnumStateMachineGuiUpdateTask.UI_MenuItem_Enable:
                    MenuFunctionsClass.EnableAllMenuItems(CurrentMenuTheme, MenuFunctionsClass.bUpdateMenus);
                    break;
                case (int)EnumStateMachineGuiUpdateTask.UI_LoadMenuItems:
                    MenuFunctionsClass.LoadMenuItems();
                    break;
                case (int)GuiMessageType.Clear:
                    this.statusLabelText.Text = string.Empty;
                    break;
                case (int)GuiMessageType.PopulateTree:
                    // The root stands for the site model itself; the monitor's site hangs below
                    // it once the model is rebuilt.
                    CTreeControlNodeBatteryExplorer root = new CTreeControlNodeBatteryExplorer(SystemControllerClass.Instance.VOW.BatteryExplorer);
                    root.Text = GuiStateMachineDelegates.NodeNameTypeStrings.MiniBatteryExplorer;
                    TreeCtrlAdapter.ClearTreeNodes();
                    TreeCtrlAdapter.AddNodeBatteryExplorer(root);
                    break;
                case (int)GuiMessageType.SetVelocity:
                    this.threePanePanel.SetVelocityLimits();
                    break;
                case (int)GuiMessageType.LoadCfgFiles:
                    LoadRecentConfigFiles();
                    break;
                case (int)GuiMessageType.UpdateWhileIdle:
                    UpdateStatusbarConnectionState();
                    break;
                case (int)GuiMessageType.UpdateCtrlStatus:
                    this.statusLabelText.Text = GuiStateMachineDelegates.NewStatusText;
                    break;
            }
        }

        /// <summary>
        /// Lists the config files beside the program, newest first, in the File menu's
        /// Show_Files item, to which a Save As adds the file it saved.
        /// </summary>
        private void LoadRecentConfigFiles()
        {
            CurrentMenuTheme.AddMenuChildrenItems("File", "Show_Files", "Show_Files");
            string[] files = SystemControllerClass.Instance.ConfigFile.FindCfgFiles(10, AppDomain.CurrentDomain.BaseDirectory);
            if (files == null)
                return;
            foreach (string file in files)
            {
                string shortName = ConfigFile_IO.GetFilenameFromPath(file, true);
                SystemControllerClass.Instance.ConfigFile.AddCfgFileToList(file, shortName);
                CurrentMenuTheme.AddMenuChildrenItems("Show_Files", shortName, shortName);
                CurrentMenuTheme.MenuItemClickHandler_Add(shortName, new EventHandler(GuiStateMachineDelegates.OnLoadUserConfigFile));
            }
        }

        #endregion

        #region Members the other classes use

        public Controls.ThreePanePanel ThreePanePanel
        {
            get { return this.threePanePanel; }
        }

        public CTreeControlAdapter TreeCtrlAdapter
        {
            get { return this.threePanePanel.TreeCtrlAdapter; }
        }

        public MenuTheme CurrentMenuTheme
        {
            get { return this.themedMenuPanel.CurrentTheme; }
        }

        public BackgroundWorker WorkerThread
        {
            get { return this.backgroundWorker; }
        }

        public System.Windows.Forms.Timer MainApplicationTimer
        {
            get { return this.mainApplicationTimer; }
        }

        public string StatusStripText
        {
            set
            {
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new Action(() => this.statusLabelText.Text = value));
                }
                else
                {
                    this.statusLabelText.Text = value;
                }
            }
        }

        public void UpdateStatusbarConnectionState()
        {
            if (SystemControllerClass.Instance.bHardwareConnectioned == SystemControllerClass.EnumConnectionStatus.Connected)
            {
                this.statusLabelConnection.Text = "Connected: " + SystemControllerClass.Instance.ActiveSessionInfo.NetworkAddress;
            }
            else
            {
                this.statusLabelConnection.Text = SystemControllerClass.Instance.bHardwareConnectioned.ToString();
            }
        }

        public void ApplicatationStateFlagSet(Enum_ApplicationStateFlgs flag)
        {
            m_stateFlags |= flag;
        }

        public void ApplicatationStateFlagClear(Enum_ApplicationStateFlgs flag)
        {
            m_stateFlags &= ~flag;
        }

        public bool ApplicatationStateFlagCheck(Enum_ApplicationStateFlgs flag)
        {
            return (m_stateFlags & flag) == flag;
        }

        public void EnableToolBarItems(bool enable)
        {
            this.dateTimeToolbarPicker.Enabled = enable;
        }

        public void ToolStripStringVisible(bool visible)
        {
            this.toolStripStrings.Visible = visible;
        }

        public void ClearStringsToolbarDateTimeToolbarPickerEvent()
        {
            this.dateTimeToolbarPicker.ClearDateTimeSelector();
        }

        public bool DateTimeToolbarPickerVisited
        {
            get { return this.dateTimeToolbarPicker.DateTimeToolbarPickerVisited; }
            set { this.dateTimeToolbarPicker.DateTimeToolbarPickerVisited = value; }
        }

        public bool Trending
        {
            get { return m_trending; }
            set { m_trending = value; }
        }

        /// <summary>
        /// The code names no monitor firmware versions that this program does or does not
        /// support, so there is nothing to compare the monitor against.
        /// </summary>
        public void CheckLinkerCompatibility()
        {
        }

        /// <summary>
        /// While connected, the startup data is loaded once the controller has populated the site
        /// model from the monitor.
        /// </summary>
        public bool IsSystemDoneLoadingStartupDataNoMessage()
        {
            return SystemControllerClass.Instance.bHardwareConnectioned != SystemControllerClass.EnumConnectionStatus.Connected
                || SystemControllerClass.Instance.bVowIsPopulated;
        }

        public void DisplayErrorMessage(string message)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<string>(DisplayErrorMessage), message);
                return;
            }
            Form_ThemeMessageBox msgBox = new Form_ThemeMessageBox();
            msgBox.BoxType = Form_ThemeMessageBox.MsgBoxType.OK;
            msgBox.ICON = Form_ThemeMessageBox.IconEnum.ICON_ERROR;
            msgBox.StatusText = message;
            msgBox.ShowDialog(this);
        }

        /// <summary>
        /// Offers, once per string and file, to download the history file that the view shows,
        /// unless it is already in the database or on its way.
        /// </summary>
        public void PromptAndDownloadHistory(object sender, ViewTypeChangedArgs e)
        {
            StringBO str = App.Instance.UserSessions.CurrentString;
            if (str == null || SystemControllerClass.Instance.bHardwareConnectioned != SystemControllerClass.EnumConnectionStatus.Connected)
                return;

            string batteryID = str.Data.BatteryID.ToString();
            string stringID = str.Data.ID.ToString();
            EnumFileToDownload file;
            bool downloaded;
            switch (e.ViewType)
            {
                case EnumDataViewType.Voltage:
                case EnumDataViewType.Temperature:
                case EnumDataViewType.Summary:
                    file = EnumFileToDownload.StringHistory;
                    downloaded = DataLayer.DataTableMethods.HasCellHistoryBeenDownloaded(batteryID, stringID);
                    break;
                case EnumDataViewType.CellResistance:
                case EnumDataViewType.InterCellResistance:
                case EnumDataViewType.InterTierResistance:
                    file = EnumFileToDownload.ResistanceHistory;
                    downloaded = DataLayer.DataTableMethods.HasCellResistanceHistoryBeenDownloaded(batteryID, stringID);
                    break;
                default:
                    return;
            }
            string key = batteryID + "/" + stringID + "/" + file;
            if (downloaded || m_historyPrompted.Contains(key) || SystemControllerClass.Instance.HistoryFiles_AlreadyQueued(file))
                return;
            m_historyPrompted.Add(key);

            Form_ThemeMessageBox msgBox = new Form_ThemeMessageBox();
            msgBox.BoxType = Form_ThemeMessageBox.MsgBoxType.YES_NO;
            msgBox.StatusText = "History file download for the current string will now begin.  Continue?";
            if (msgBox.ShowDialog(this) != DialogResult.Yes)
                return;

            FilterBaseClass filter = new FilterBaseClass();
            filter.StringID = str.Data.ID;
            filter.BatteryID = str.Data.BatteryID;
            SystemControllerClass.Instance.HistoryFiles_Get(file, filter);
        }

        public void SetMainLayoutManually(PanelLayout layout)
        {
            this.threePanePanel.SetLayout(layout);
        }

        /// <summary>
        /// A database session has no monitor behind it, so the monitor tools stay off for it.
        /// </summary>
        public void EnableSessionPermanentMenuOptions(ConnectionTypeEnum connectionType, SystemControllerClass.EnumConnectionStatus connectionState)
        {
            bool enable = connectionType != ConnectionTypeEnum.OfflineDatabase
                || connectionState == SystemControllerClass.EnumConnectionStatus.NotConnected;
            CurrentMenuTheme.MenuItem_EnablePermanent("LinkerBackup", enable);
            CurrentMenuTheme.MenuItem_EnablePermanent("LinkerRestore", enable);
            CurrentMenuTheme.MenuItem_EnablePermanent("OtherDevices", enable);
            CurrentMenuTheme.MenuItem_EnablePermanent("Calibration", enable);
            CurrentMenuTheme.MenuItem_EnablePermanent("Commissioning_Send", enable);
        }

        #endregion

        #region File menu

        public void OnMainMenuExit(object sender, EventArgs e)
        {
            this.Close();
        }

        public void OnOpenMenuConnectToHardware(object sender, EventArgs e)
        {
            if (SystemControllerClass.Instance.bHardwareConnectioned == SystemControllerClass.EnumConnectionStatus.Connected)
            {
                GuiStateMachineDelegates.DisconnectFromMonitor();
            }
            else
            {
                GuiStateMachineDelegates.ConnectToMonitor(true);
            }
            UpdateStatusbarConnectionState();
        }

        /// <summary>Starts the setup wizard on a new, empty configuration file.</summary>
        public void OnNewConfigFile(object sender, EventArgs e)
        {
            string fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ApplicationStartup.GetDefaultNewFileName(AppDomain.CurrentDomain.BaseDirectory, "mcfg"));
            ShowSetupWizard(fileName, SetupWizard_Panel.Enum_ActionMode.enNewConfigFile, SetupWizard_Panel.Enum_SaveMode.enOfflineOnly);
        }

        public void OnOpenConfigFile(object sender, EventArgs e)
        {
            GuiStateMachineDelegates.OpenConfigurationFile();
        }

        #endregion

        #region Setup menu

        /// <summary>
        /// The program holds no preferences form; the preferences are shown in a property grid
        /// and saved when it closes.
        /// </summary>
        public void OnUserPreferences(object sender, EventArgs e)
        {
            using (Form frm = new Form())
            {
                PropertyGrid grid = new PropertyGrid();
                grid.Dock = DockStyle.Fill;
                grid.SelectedObject = UserPreferences.Instance.UserPreference;
                frm.Text = "Preferences";
                frm.StartPosition = FormStartPosition.CenterParent;
                frm.Controls.Add(grid);
                frm.ShowDialog(this);
            }
            UserPreferences.Instance.SavePreferences(false);
        }

        /// <summary>
        /// Online the wizard edits a copy of the connected monitor's site and writes each page to
        /// the monitor, whose site is then read again; offline it edits the open configuration
        /// file, or starts a new one.
        /// </summary>
        public void OnMainMenuWizardsSetup(object sender, EventArgs e)
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            if (SystemControllerClass.Instance.bHardwareConnectioned == SystemControllerClass.EnumConnectionStatus.Connected)
            {
                string fileName = Path.Combine(dir, ApplicationStartup.GetDefaultNewFileName(dir, "mcfg"));
                SystemControllerClass.Instance.VOW.Save(fileName);
                ShowSetupWizard(fileName, SetupWizard_Panel.Enum_ActionMode.enEditConfigFile, SetupWizard_Panel.Enum_SaveMode.enOnlineAndOffline);
                HALSetupMode.Instance.ReloadVOWFromHardware();
            }
            else if (File.Exists(SystemControllerClass.Instance.ConfigFile.IniFileFilename ?? string.Empty))
            {
                ShowSetupWizard(SystemControllerClass.Instance.ConfigFile.IniFileFilename, SetupWizard_Panel.Enum_ActionMode.enEditConfigFile, SetupWizard_Panel.Enum_SaveMode.enOfflineOnly);
            }
            else
            {
                OnNewConfigFile(sender, e);
            }
        }

        private void ShowSetupWizard(string configFileName, SetupWizard_Panel.Enum_ActionMode action, SetupWizard_Panel.Enum_SaveMode saveMode)
        {
            ApplicatationStateFlagSet(Enum_ApplicationStateFlgs.InSetupWizard);
            try
            {
                using (SetupWizardForm frm = new SetupWizardForm())
                {
                    if (frm.Initialize(configFileName, action, saveMode))
                    {
                        frm.ShowDialog(this);
                    }
                }
            }
            finally
            {
                ApplicatationStateFlagClear(Enum_ApplicationStateFlgs.InSetupWizard);
            }
        }

        public void OnMainMenuWizardsStartup(object sender, EventArgs e)
        {
            CHardwareStartupMgr mgr = new CHardwareStartupMgr();
            mgr.Initialize();
            mgr.Update(CHardwareStartupMgr.Enum_OperationMode.enNormal);
            mgr.Dispose();
        }

        #endregion

        #region View menu

        public void ViewLayout_TopBottom(object sender, EventArgs e)
        {
            SetMainLayoutManually(PanelLayout.Layout_3);
        }

        public void ViewLayout_SideBySide(object sender, EventArgs e)
        {
            SetMainLayoutManually(PanelLayout.Layout_vertical);
        }

        public void ViewLayout_DataOnly(object sender, EventArgs e)
        {
            SetMainLayoutManually(PanelLayout.Layout_Fullsize);
        }

        #endregion

        #region Reports menu

        /// <summary>The reports are made for the string selected in the tree.</summary>
        private StringBO GetReportString()
        {
            StringBO str = App.Instance.UserSessions.CurrentString;
            if (str == null)
            {
                DisplayErrorMessage("Select a battery string first.");
            }
            return str;
        }

        private void ShowReportSetup(Func<int, int, Form> createSetup)
        {
            StringBO str = GetReportString();
            if (str != null)
            {
                createSetup(str.Data.BatteryID, str.Data.ID).Show(this);
            }
        }

        public void OnLoadReportsCellVoltageDetails(object sender, EventArgs e) { ShowReportSetup((b, s) => new DetailCellVoltageSetup(b, s)); }
        public void OnLoadReportsCellResistanceDetails(object sender, EventArgs e) { ShowReportSetup((b, s) => new DetailCellResistanceSetup(b, s)); }
        public void OnLoadReportsInterCellResistanceDetails(object sender, EventArgs e) { ShowReportSetup((b, s) => new DetailInterCellResistanceSetup(b, s)); }
        public void OnLoadReportsCellTemperatureDetails(object sender, EventArgs e) { ShowReportSetup((b, s) => new DetailCellTemperatureSetup(b, s)); }
        public void OnLoadReportsCellVoltageTrend(object sender, EventArgs e) { ShowReportSetup((b, s) => new TrendCellVoltageSetup(b, s)); }
        public void OnLoadReportsCellResistanceTrend(object sender, EventArgs e) { ShowReportSetup((b, s) => new TrendCellResistanceSetup(b, s)); }
        public void OnLoadReportsInterCellResistanceTrend(object sender, EventArgs e) { ShowReportSetup((b, s) => new TrendInterCellResistanceSetup(b, s)); }
        public void OnLoadReportsCellTemperatureTrend(object sender, EventArgs e) { ShowReportSetup((b, s) => new TrendCellTemperatureSetup(b, s)); }
        public void OnLoadReportsOverAllVoltageTrend(object sender, EventArgs e) { ShowReportSetup((b, s) => new TrendOverAllVoltageSetup(b, s)); }
        public void OnLoadReportsFloatCurrentTrend(object sender, EventArgs e) { ShowReportSetup((b, s) => new TrendFloatCurrentSetup(b, s)); }
        public void OnLoadReportsAmbientTemperature1Trend(object sender, EventArgs e) { ShowReportSetup((b, s) => new TrendAmbientTemperature1Setup(b, s)); }
        public void OnLoadReportsAmbientTemperature2Trend(object sender, EventArgs e) { ShowReportSetup((b, s) => new TrendAmbientTemperature2Setup(b, s)); }
        public void OnLoadReportsSummary(object sender, EventArgs e) { ShowReportSetup((b, s) => new SummarySetup(b, s)); }
        public void OnLoadReportsStringCurrentTrend(object sender, EventArgs e) { ShowReportSetup((b, s) => new TrendCurrentSetup(b, s, ReportForm.Report_Type.StringCurrentTrend, "String Current")); }
        public void OnLoadReportsRippleCurrentTrend(object sender, EventArgs e) { ShowReportSetup((b, s) => new TrendCurrentSetup(b, s, ReportForm.Report_Type.RippleCurrentTrend, "Ripple Current")); }

        /// <summary>Writes the report tables of the selected string and its downloaded discharge, and shows the discharge report.</summary>
        public void OnLoadReportsDischarge(object sender, EventArgs e)
        {
            StringBO str = GetReportString();
            if (str != null)
            {
                ReportsData reportData = new ReportsData();
                reportData.FillReportTables(str.Data.BatteryID, str.Data.ID);
                reportData.FillDischargeTables(str.Data.BatteryID, str.Data.ID);
                reportData.SetReportHeader("Discharge Report");
                ReportForm reportForm = new ReportForm(str.Data.ID, str.Data.BatteryID, ReportForm.Report_Type.DischargeDetail);
                reportForm.Text = "Discharge Report";
                reportForm.Show(this);
            }
        }

        /// <summary>Writes the monitor's hardware configuration and shows it as a report.</summary>
        public void OnLoadHardwareConfigurationReport(object sender, EventArgs e)
        {
            CStartup_HardwareConfigReportMod reportMod = new CStartup_HardwareConfigReportMod(null);
            if (reportMod.Load(SystemControllerClass.Instance.VOW) == Enum_StringValidationReturnCodes.Success)
            {
                reportMod.LoadPage();
            }
            else
            {
                DisplayErrorMessage("No hardware configuration to report.");
            }
        }

        public void OnLoadCommissioningReportView(object sender, EventArgs e)
        {
            ShowValidationReport(ReportForm.Report_Type.Commissioning, null);
        }

        public void OnLoadPMReportView(object sender, EventArgs e)
        {
            ShowValidationReport(ReportForm.Report_Type.PreventativeMaintenance, new Dictionary<int, bool>());
        }

        /// <summary>
        /// Writes the string validation data of the selected string and shows it as the given
        /// report; a checklist makes it a preventative maintenance report.
        /// </summary>
        private void ShowValidationReport(ReportForm.Report_Type reportType, Dictionary<int, bool> checklist)
        {
            StringBO str = GetReportString();
            if (str == null)
                return;
            CStartup_StringValidationReportMod reportMod = new CStartup_StringValidationReportMod();
            if (!reportMod.GenerateStringValidationReportData(str, checklist, null))
            {
                DisplayErrorMessage(reportMod.LastErrorDescription);
                return;
            }
            new ReportForm(reportType, Path.GetFullPath(reportMod.DataFilePath), str.Data.Name).Show(this);
        }

        public void OnLoadCommissioningReportSend(object sender, EventArgs e)
        {
            using (Form_CommissioningReportEmail frm = new Form_CommissioningReportEmail())
            {
                frm.ShowDialog(this);
            }
        }

        #endregion

        #region Tools menu

        private static void ShowToolError(string message)
        {
            Form_ThemeMessageBox msgBox = new Form_ThemeMessageBox();
            msgBox.StatusText = "ERROR:" + message;
            msgBox.ShowDialog();
        }

        /// <summary>
        /// Unzips the chosen upgrade, sends its files to the monitor and starts the update.
        /// </summary>
        public void OnUpgradeLinker(object sender, EventArgs e)
        {
            try
            {
                List<string> files;
                if (UI_UpgradeFirmware.OpenUpgradeFirmware(out files) != DialogResult.OK || files == null)
                    return;

                LinkerUpdate_WriteReq req = new LinkerUpdate_WriteReq();
                foreach (string file in files)
                {
                    req.FileXferReqList.Add(new FileData(file, file));
                }
                CLinker_UpdateResetMod mod = new CLinker_UpdateResetMod();
                if (mod.SendFilesToLinker(req) == NewMiniBatteryExplorer.Controls.ProgressConnectionState.PASSED)
                {
                    mod.UpdateLinker(req);
                }
            }
            catch (Exception ex)
            {
                ShowToolError(ex.Message);
            }
        }

        public void OnResetLinker(object sender, EventArgs e)
        {
            CLinker_UpdateResetMod mod = new CLinker_UpdateResetMod();
            if (!mod.ResetLinker())
            {
                ShowToolError(mod.LastErrorDescription);
            }
        }

        /// <summary>
        /// Unzips the chosen SAM or BAM firmware, sends it to the monitor and starts the upgrade of
        /// one device (by address) or of all of them.
        /// </summary>
        public void UpgradeBAMSAM(HardwareType hardwareType, EnumSamDeviceType samDeviceType, bool allDevices, string address)
        {
            List<string> files;
            if (UI_UpgradeBAMSAM.OnUpgradeSAMOrBAMExtractFiles(out files, hardwareType, samDeviceType.ToString()) != DialogResult.OK || files == null)
                return;

            BAMSAMFileXfer_WriteReq xfer = new BAMSAMFileXfer_WriteReq();
            foreach (string file in files)
            {
                xfer.FileXferReqList.Add(new FileData(file, file));
            }
            CLinker_UpdateResetMod mod = new CLinker_UpdateResetMod();
            if (!mod.SendBAMSAMFirmware(xfer))
                return;

            BAMSAMUpgrade_WriteReq req = new BAMSAMUpgrade_WriteReq();
            req.AllSAMBAMS = allDevices;
            req.AddressID = address;
            req.HardwareType = hardwareType;
            if (!mod.InitiateBAMSAMUpgrade(req))
            {
                ShowToolError("The firmware upgrade did not complete.");
            }
        }

        public void OnAllOtherDevice(object sender, EventArgs e)
        {
            UpgradeBAMSAM(HardwareType.SAM, EnumSamDeviceType.FDM_NOTDEFINED, true, string.Empty);
        }

        public void OnAllUXBM50s(object sender, EventArgs e)
        {
            UpgradeBAMSAM(HardwareType.BAM, EnumSamDeviceType.FDM_NOTDEFINED, true, string.Empty);
        }

        /// <summary>Upgrades the device selected in the monitor's hardware view.</summary>
        public void OnIndivOtherDevice(object sender, EventArgs e)
        {
            this.threePanePanel.setup_BdsuPanel1.OnMainAppMenuClick_Tools(Enum_ToolsMenuItem.UpgradeDevice);
        }

        public void OnCalibration(object sender, EventArgs e)
        {
            this.threePanePanel.setup_BdsuPanel1.OnMainAppMenuClick_Tools(Enum_ToolsMenuItem.Calibrate);
        }

        public void OnLinkerBackup(object sender, EventArgs e)
        {
            CLinker_UpdateResetMod mod = new CLinker_UpdateResetMod();
            if (!mod.LinkerBackup(SystemControllerClass.Instance.VOW.FindDefaultHardware()))
            {
                ShowToolError(mod.LastErrorDescription);
            }
        }

        /// <summary>The restore shows its own errors.</summary>
        public void OnLinkerRestore(object sender, EventArgs e)
        {
            new CLinker_UpdateResetMod().LinkerRestore(SystemControllerClass.Instance.VOW.FindDefaultHardware());
        }

        #endregion

        #region Help menu

        public void OnHelp(object sender, EventArgs e)
        {
            Help.ShowHelp(this, this.helpProvider1.HelpNamespace);
        }

        public void OnGettingStartedGuide(object sender, EventArgs e)
        {
            Help.ShowHelp(this, this.helpProvider1.HelpNamespace, HelpNavigator.Topic, "BEH_USING_SYS_STARTUP_WIZ.htm");
        }

        /// <summary>The code names no address for the online pages, so nothing is opened.</summary>
        public void OnCalnorixOnline(object sender, EventArgs e)
        {
        }

        public void OnCalnorixMore(object sender, EventArgs e)
        {
        }

        /// <summary>The program holds no About form; the name and version are shown in a box.</summary>
        public void OnAboutBox(object sender, EventArgs e)
        {
            Form_ThemeMessageBox msgBox = new Form_ThemeMessageBox();
            msgBox.BoxType = Form_ThemeMessageBox.MsgBoxType.OK;
            msgBox.ICON = Form_ThemeMessageBox.IconEnum.ICON_INFORMATION;
            msgBox.StatusText = this.Text + " " + Application.ProductVersion;
            msgBox.ShowDialog(this);
        }

        #endregion
    }
}
