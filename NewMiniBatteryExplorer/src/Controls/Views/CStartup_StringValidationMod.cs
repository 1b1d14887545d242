using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using BLayer.HW;
using BLayer.HW.HardwareStartupConfig;
using BLayer.Misc;
using BLayer.VOW;
using BLayer.VOW.Entities;
using BDSUReportGenerator;
using CustomUIControls1;
using CustomUIControls1.utils;
using NewMiniBatteryExplorer.BusinessLayer;
using NewMiniBatteryExplorer.DefaultSettings;
using NewMiniBatteryExplorer.Hardware;
using Enum_HardwareType = CustomUIControls1.utils.CDataAcquisitionTerminal.Enum_HardwareType;

namespace NewMiniBatteryExplorer.Controls.Views
{
    /// <summary>
    /// Presenter of the string validation (commissioning) wizard: the engineer picks a string,
    /// enters the startup agent's details, checks the string's SAM readings and each BAM's cells
    /// against measurements, and the string is written to the monitor as commissioned when every
    /// device passed. The checks are stored on the devices through HALSetupMode.
    /// </summary>
    public class CStartup_StringValidationMod
    {
        #region--------- Private Member Vars ---------

        private Enum_WizardProgressState m_progress;

        private IStartup_StringValidationView m_view;

        private CVOWState m_vowState;

        private DeviceReadingsValidation m_readingsValidation;

        private ushort m_initialBatteryID;
        private ushort m_initialStringID;

        private StringBO m_vowString;
        private SAMBO m_vowSAM;
        private List<BAMBO> m_vowBAMs;
        private int m_bamIndex;

        #endregion

        public CStartup_StringValidationMod()
        {
            m_progress = Enum_WizardProgressState.enNotStarted;
            m_vowState = new CVOWState();
            m_vowBAMs = new List<BAMBO>();
        }

        /// <summary>
        /// The wizard starts with no string picked.
        /// </summary>
        public void Initialize()
        {
            Initialize(0, 0);
        }

        /// <summary>
        /// The wizard starts with the given string picked on its string page.
        /// </summary>
        public void Initialize(ushort batteryID, ushort stringID)
        {
            m_initialBatteryID = batteryID;
            m_initialStringID = stringID;
            m_readingsValidation = new DeviceReadingsValidation();
            m_readingsValidation.LoadRules();
        }

        public Enum_WizardProgressState CurrentProgressState
        {
            // Read from the monitor's configuration state; with no monitor the last value stays.
            get
            {
                HardwareBO hw = SystemController.SystemControllerClass.Instance.VOW.FindDefaultHardware();
                if (null != hw)
                {
                    if (hw.Data.LinkerConfigurationState >= EnumLinkerConfigurationState.StringValidationComplete)
                        m_progress = Enum_WizardProgressState.enComplete;
                    else
                        m_progress = Enum_WizardProgressState.enInProgress;
                }
                return m_progress;
            }
        }

        public void ShowWizard()
        {
            try
            {
                CHardwareStartupMgr.LogFileWrite("===Entering String Validation Wizard...===");

                if (null == m_readingsValidation)
                    Initialize();

                m_view = new Form_StartupStringValidation();

                m_view.OnHomePage_Load += new EventHandler(m_view_OnHomePage_Load);
                m_view.OnHomePage_CloseSelected += new EventHandler(m_view_CloseSelected);
                m_view.OnHomePage_NextSelected += new EventHandler(m_view_OnHomePage_NextSelected);

                m_view.OnSelectStringPage_Load += new EventHandler(m_view_OnSelectStringPage_Load);
                m_view.OnSelectStringPage_CloseSelected += new EventHandler(m_view_CloseSelected);
                m_view.OnSelectStringPage_BackSelected += new EventHandler(m_view_OnSelectStringPage_BackSelected);
                m_view.OnSelectStringPage_NextSelected += new EventHandler(m_view_OnSelectStringPage_NextSelected);

                m_view.OnAgentInfoPage_Load += new EventHandler(m_view_OnAgentInfoPage_Load);
                m_view.OnAgentInfoPage_CloseSelected += new EventHandler(m_view_CloseSelected);
                m_view.OnAgentInfoPage_BackSelected += new EventHandler(m_view_OnAgentInfoPage_BackSelected);
                m_view.OnAgentInfoPage_NextSelected += new EventHandler(m_view_OnAgentInfoPage_NextSelected);
                m_view.OnAgentInfoPage_CommitSelected += new EventHandler(m_view_OnAgentInfoPage_CommitSelected);

                m_view.OnSAMPage_Load += new EventHandler(m_view_OnSAMPage_Load);
                m_view.OnSAMPage_CloseSelected += new EventHandler(m_view_CloseSelected);
                m_view.OnSAMPage_BackSelected += new EventHandler(m_view_OnSAMPage_BackSelected);
                m_view.OnSAMPage_NextSelected += new EventHandler(m_view_OnSAMPage_NextSelected);
                m_view.OnSAMPage_CommitSelected += new EventHandler(m_view_OnSAMPage_CommitSelected);

                m_view.OnBAMPage_Load += new EventHandler(m_view_OnBAMPage_Load);
                m_view.OnBAMPage_CloseSelected += new EventHandler(m_view_CloseSelected);
                m_view.OnBAMPage_BackSelected += new EventHandler(m_view_OnBAMPage_BackSelected);
                m_view.OnBAMPage_NextSelected += new EventHandler(m_view_OnBAMPage_NextSelected);
                m_view.OnBAMPage_CommitSelected += new EventHandler(m_view_OnBAMPage_CommitSelected);

                m_view.OnStringCompletePage_Load += new EventHandler(m_view_OnStringCompletePage_Load);
                m_view.OnStringCompletePage_CloseSelected += new EventHandler(m_view_CloseSelected);
                m_view.OnStringCompletePage_BackSelected += new EventHandler(m_view_OnStringCompletePage_BackSelected);
                m_view.OnStringCompletePage_NextSelected += new EventHandler(m_view_OnStringCompletePage_NextSelected);
                m_view.OnStringCompletePage_FinishSelected += new EventHandler(m_view_OnStringCompletePage_FinishSelected);
                m_view.OnStringCompletePage_SendReportSelected += new EventHandler(m_view_OnStringCompletePage_SendReportSelected);
                m_view.OnStringCompletePage_ViewReportSelected += new EventHandler(m_view_OnStringCompletePage_ViewReportSelected);

                m_view.ValidationEngineerView.DataChangedEvent += new EventHandler(EditablePage_DataChangedEvent);
                m_view.SAMValidationView.DataChangedEvent += new EventHandler(EditablePage_DataChangedEvent);
                m_view.BAMValidationView.DataChangedEvent += new EventHandler(EditablePage_DataChangedEvent);

                m_view.SAMValidationView.OnStringCurrentUserApply += new EventHandler(SAMValidationView_OnUserApply);
                m_view.SAMValidationView.OnRippleCurrentUserApply += new EventHandler(SAMValidationView_OnUserApply);
                m_view.SAMValidationView.OnFloatCurrentUserApply += new EventHandler(SAMValidationView_OnUserApply);
                m_view.SAMValidationView.OnAmbientTemperature1UserApply += new EventHandler(SAMValidationView_OnUserApply);
                m_view.SAMValidationView.OnAmbientTemperature2UserApply += new EventHandler(SAMValidationView_OnUserApply);

                m_view.BAMValidationView.OnCellVoltageUserApply += new EventHandler(BAMValidationView_OnUserApply);
                m_view.BAMValidationView.OnCellTemperatureUserApply += new EventHandler(BAMValidationView_OnUserApply);
                m_view.BAMValidationView.OnITCellVoltageUserApply += new EventHandler(BAMValidationView_OnUserApply);
                m_view.BAMValidationView.OnICCellVoltageUserApply += new EventHandler(BAMValidationView_OnUserApply);

                m_view.HardwareMap.SelectionMode = Enum_HWViewSelectionMode.SelectSingleNode;
                m_view.HardwareMap.OnSelectedHardwareNodeIDChanged += new EventHandler(HardwareMap_OnSelectedHardwareNodeIDChanged);

                m_view.SAMValidationView.SetPopulateImageListCallback(new fnPopulateImageListCallback(m_vowState.PopulateSAMImageList));
                m_view.SAMValidationView.InitializeView();
                m_view.BAMValidationView.SetPopulateImageListCallback(new fnPopulateImageListCallback(m_vowState.PopulateBAMImageList));
                m_view.BAMValidationView.InitializeView();

                m_view.ShowView();

                m_view.SAMValidationView.CleanupView();
                m_view.BAMValidationView.CleanupView();

                CHardwareStartupMgr.LogFileWrite("===...Leaving String Validation Wizard===");
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.ToString());
            }
        }

        #region ---------- Home and Select String Pages -------------

        void m_view_OnHomePage_Load(object sender, EventArgs e)
        {
            m_view.SetButtonEnable(Enum_StartupStringValidationWizardButtons.enClose, true);
            m_view.SetButtonEnable(Enum_StartupStringValidationWizardButtons.enBack, false);
            m_view.SetButtonEnable(Enum_StartupStringValidationWizardButtons.enNext, true);
            m_view.SetStatusText("ready");
        }

        void m_view_OnHomePage_NextSelected(object sender, EventArgs e)
        {
            m_view.CurrentPage = Enum_StartupStringValidationWizardPage.enSelectString;
        }

        /// <summary>
        /// Lists every string of the monitor with its commissioning state. The string picked last
        /// (or the one given to Initialize) stays picked.
        /// </summary>
        void m_view_OnSelectStringPage_Load(object sender, EventArgs e)
        {
            CVOWMgr vow = SystemController.SystemControllerClass.Instance.VOW;
            ushort batteryID = (null != m_vowString) ? m_vowString.Data.BatteryID : m_initialBatteryID;
            ushort stringID = (null != m_vowString) ? m_vowString.Data.ID : m_initialStringID;

            m_view.SelectStringView.Strings.Clear();
            m_view.SelectStringView.SelectedStringIdx = -1;
            foreach (StringBO str in vow.FindAllStrings(true))
            {
                CSelectStringData data = new CSelectStringData();
                data.BatteryID = str.Data.BatteryID;
                BatteryBO bat = vow.FindBatteryByID(str.Data.BatteryID);
                data.BatteryName = (null != bat) ? bat.Data.Name : "n/a";
                data.StringID = str.Data.ID;
                data.StringName = str.Data.Name;
                data.Status = (str.StartupEngineerData.CommissionedStatus == EnumStringCommissionedStatus.Commissioned)
                                  ? CSelectStringData.Enum_Status.enComplete
                                  : CSelectStringData.Enum_Status.enNotComplete;
                if (data.BatteryID == batteryID && data.StringID == stringID)
                {
                    m_view.SelectStringView.SelectedStringIdx = m_view.SelectStringView.Strings.Count;
                }
                m_view.SelectStringView.Strings.Add(data);
            }
            m_view.SelectStringView.UpdateView();

            m_view.SetButtonEnable(Enum_StartupStringValidationWizardButtons.enBack, true);
            m_view.SetButtonEnable(Enum_StartupStringValidationWizardButtons.enNext, m_view.SelectStringView.Strings.Count > 0);
            m_view.SetStatusText(m_view.SelectStringView.Strings.Count > 0 ? "Select the battery string to validate." : "No battery strings found. Run the System Setup wizard first.");
        }

        void m_view_OnSelectStringPage_BackSelected(object sender, EventArgs e)
        {
            m_view.CurrentPage = Enum_StartupStringValidationWizardPage.enHome;
        }

        void m_view_OnSelectStringPage_NextSelected(object sender, EventArgs e)
        {
            m_view.SelectStringView.UpdateData();
            int idx = m_view.SelectStringView.SelectedStringIdx;
            if (idx < 0 || idx >= m_view.SelectStringView.Strings.Count)
            {
                m_view.SetStatusText("Select the battery string to validate.");
                return;
            }

            CSelectStringData data = m_view.SelectStringView.Strings[idx];
            CVOWMgr vow = SystemController.SystemControllerClass.Instance.VOW;
            m_vowString = vow.FindBatteryString(data.BatteryID, data.StringID);
            if (null == m_vowString)
            {
                m_view.SetStatusText("The selected battery string no longer exists.");
                return;
            }

            m_vowSAM = vow.FindSAMByAssignment(data.BatteryID, data.StringID);
            m_vowBAMs = vow.FindBAMsByAssignment(data.BatteryID, data.StringID);
            m_bamIndex = 0;
            m_progress = Enum_WizardProgressState.enInProgress;

            CHardwareStartupMgr.LogFileWrite(string.Format("String validation of Battery '{0}' String '{1}'", data.BatteryName, data.StringName));
            m_view.CurrentPage = Enum_StartupStringValidationWizardPage.enAgentInfo;
        }

        #endregion

        #region ---------- Agent Info Page -------------

        void m_view_OnAgentInfoPage_Load(object sender, EventArgs e)
        {
            SetSubTitle();
            StringStartupEngineerData info = m_vowString.StartupEngineerData;
            IStartup_ValidationEngineerInfoView view = m_view.ValidationEngineerView;
            view.EngineerName = info.EngineerName;
            view.CompanyName = info.CompanyName;
            view.CompanyAddress = info.CompanyAddress;
            view.CompanyCity = info.CompanyCity;
            view.CompanyState = info.CompanyState;
            view.CompanyZip = info.CompanyZip;
            view.Phone = info.Phone;
            view.Email = info.Email;
            view.PONumber = info.PONumber;
            view.UpdateView();

            // Next is open when the stored details are complete; any edit closes it until Apply.
            bool complete = (view.ValidateUserInput().ResultCode == ViewValidationResult.ResultEnum.enPassed);
            m_view.SetButtonEnable(Enum_StartupStringValidationWizardButtons.enBack, true);
            m_view.SetButtonEnable(Enum_StartupStringValidationWizardButtons.enNext, complete);
            m_view.SetButtonEnable(Enum_StartupStringValidationWizardButtons.enCommit, false);
            m_view.SetStatusText(complete ? "ready" : "Enter the startup agent information, then click Apply.");
        }

        /// <summary>
        /// Writes the startup agent's details, stamped with today's date, to the string.
        /// </summary>
        void m_view_OnAgentInfoPage_CommitSelected(object sender, EventArgs e)
        {
            IStartup_ValidationEngineerInfoView view = m_view.ValidationEngineerView;
            ViewValidationResult valid = view.ValidateUserInput();
            if (valid.ResultCode != ViewValidationResult.ResultEnum.enPassed)
            {
                m_view.SetStatusText(valid.Reason);
                return;
            }
            view.UpdateData();

            SetStartupEngineerInfoReq req = new SetStartupEngineerInfoReq();
            CAbsHWResponse rsp = new CAbsHWResponse();
            req.StringMMX = m_vowString.Data.MMX;
            req.EngineerInfo = (StringStartupEngineerData)m_vowString.StartupEngineerData.Clone();
            req.EngineerInfo.EngineerName = view.EngineerName;
            req.EngineerInfo.CompanyName = view.CompanyName;
            req.EngineerInfo.CompanyAddress = view.CompanyAddress;
            req.EngineerInfo.CompanyCity = view.CompanyCity;
            req.EngineerInfo.CompanyState = view.CompanyState;
            req.EngineerInfo.CompanyZip = view.CompanyZip;
            req.EngineerInfo.Phone = view.Phone;
            req.EngineerInfo.Email = view.Email;
            req.EngineerInfo.PONumber = view.PONumber;
            req.EngineerInfo.StartupDateTime = DateTime.Now;

            if (HALSetupMode.Instance.SetStartupEngineerInfo(req, rsp))
            {
                m_vowString.StartupEngineerData = req.EngineerInfo;
                CommitSucceeded("Agent Info");
            }
            else
            {
                CommitFailed("Agent Info", rsp);
            }
        }

        void m_view_OnAgentInfoPage_BackSelected(object sender, EventArgs e)
        {
            m_view.CurrentPage = Enum_StartupStringValidationWizardPage.enSelectString;
        }

        void m_view_OnAgentInfoPage_NextSelected(object sender, EventArgs e)
        {
            m_view.CurrentPage = Enum_StartupStringValidationWizardPage.enValidateSAM;
        }

        #endregion

        #region ---------- SAM Page -------------

        /// <summary>
        /// Shows the string's SAM with its readings next to what was entered and judged before.
        /// A reading whose monitoring is off is Unavailable.
        /// </summary>
        void m_view_OnSAMPage_Load(object sender, EventArgs e)
        {
            SetSubTitle();
            PopulateHardwareMap(Enum_HardwareType.enSAM, (null != m_vowSAM) ? m_vowSAM.Data.SAM_NODE_ID : (ushort)0);
            m_view.SetButtonEnable(Enum_StartupStringValidationWizardButtons.enBack, true);
            m_view.SetButtonEnable(Enum_StartupStringValidationWizardButtons.enNext, true);
            m_view.SetButtonEnable(Enum_StartupStringValidationWizardButtons.enCommit, false);

            if (null == m_vowSAM)
            {
                m_view.SetWizardPageTitle("UXSM Validation");
                m_view.SetStatusText("No UXSM is assigned to this battery string. Run the Hardware Configuration wizard.");
                return;
            }

            m_view.SetWizardPageTitle(string.Format("{0} 1 of 1 Validation", m_vowSAM.Data.SAMDeviceType));

            IStartup_ValidateSAMView view = m_view.SAMValidationView;
            SAMData sam = m_vowSAM.Data;
            SAMCommissionData cd = m_vowSAM.CommissionData;
            StringData str = m_vowString.Data;

            view.ModelNumber = sam.ModelNumber;
            view.SerialNumber = sam.SerialNumber;
            view.BootFirmwareVersion = sam.BootloaderFirmwareVersion;
            view.FlashFirmwareVersion = sam.ApplicationFirmwareVersion;
            view.AddressID = sam.SAM_NODE_ID.ToString();
            view.HardwareRevision = sam.HardwareRevision;
            view.TagID = sam.EquipmentTagNumber;
            view.IsVirtualNode = false;
            view.HardwareStatus = m_vowState.GetSAMStatus(m_vowSAM);

            view.StringCurrentFromDevice = str.StringCurrent;
            view.StringCurrentUser = cd.commissionReadingStringCurrent;
            view.StringCurrentResult = ReadingResult(str.Enable_StringCurrentMonitoring == EnumMonitorEnable.Enabled, cd.commissionStringCurrent);
            view.RippleCurrentFromDevice = str.RippleCurrent;
            view.RippleCurrentUser = cd.commissionReadingRippleCurrent;
            view.RippleCurrentResult = ReadingResult(str.Enable_RippleCurrentMonitoring == EnumMonitorEnable.Enabled, cd.commissionRippleCurrent);
            view.FloatCurrentFromDevice = str.FloatCurrent;
            view.FloatCurrentUser = cd.commissionReadingFloatCurrent;
            view.FloatCurrentResult = ReadingResult(str.Enable_FloatCurrentMonitoring == EnumMonitorEnable.Enabled, cd.commissionFloatCurrent);
            bool ambient = (str.Enable_AmbientTempMonitoring == EnumMonitorEnable.Enabled);
            view.AmbientTemperature1FromDevice = str.AmbientTemp1;
            view.AmbientTemperature1User = cd.commissionReadingAmbientTemp1;
            view.AmbientTemperature1Result = ReadingResult(ambient && str.NumberOfAmbientTemperatureProbes >= 1, cd.commissionAmbientTemp1);
            view.AmbientTemperature2FromDevice = str.AmbientTemp2;
            view.AmbientTemperature2User = cd.commissionReadingAmbientTemp2;
            view.AmbientTemperature2Result = ReadingResult(ambient && str.NumberOfAmbientTemperatureProbes >= 2, cd.commissionAmbientTemp2);
            view.FrequencyIndexFromDevice = sam.RippleFrequencyIndex;
            view.UpdateView(true);

            m_view.SetStatusText(string.Format("Validation state: {0}", cd.commissionState));
        }

        /// <summary>
        /// Compares every SAM reading the engineer entered with the device's reading.
        /// </summary>
        void SAMValidationView_OnUserApply(object sender, EventArgs e)
        {
            IStartup_ValidateSAMView view = m_view.SAMValidationView;
            view.UpdateData();
            if (view.StringCurrentResult != Enum_ValidationResult.Unavailable)
                view.StringCurrentResult = m_readingsValidation.ValidateStringCurrent(view.StringCurrentFromDevice, view.StringCurrentUser);
            if (view.RippleCurrentResult != Enum_ValidationResult.Unavailable)
                view.RippleCurrentResult = m_readingsValidation.ValidateRippleCurrent(view.RippleCurrentFromDevice, view.RippleCurrentUser);
            if (view.FloatCurrentResult != Enum_ValidationResult.Unavailable)
                view.FloatCurrentResult = m_readingsValidation.ValidateFloatCurrent(view.FloatCurrentFromDevice, view.FloatCurrentUser);
            if (view.AmbientTemperature1Result != Enum_ValidationResult.Unavailable)
                view.AmbientTemperature1Result = m_readingsValidation.ValidateAmbientTemperature(1, view.AmbientTemperature1FromDevice, view.AmbientTemperature1User);
            if (view.AmbientTemperature2Result != Enum_ValidationResult.Unavailable)
                view.AmbientTemperature2Result = m_readingsValidation.ValidateAmbientTemperature(2, view.AmbientTemperature2FromDevice, view.AmbientTemperature2User);
            view.UpdateView(false);
        }

        /// <summary>
        /// Writes the judged readings and the tag to the SAM. The SAM passes when every reading
        /// passed or is unavailable.
        /// </summary>
        void m_view_OnSAMPage_CommitSelected(object sender, EventArgs e)
        {
            if (null == m_vowSAM)
                return;

            IStartup_ValidateSAMView view = m_view.SAMValidationView;
            ViewValidationResult valid = view.ValidateUserInput();
            if (valid.ResultCode != ViewValidationResult.ResultEnum.enPassed)
            {
                m_view.SetStatusText(valid.Reason);
                return;
            }
            SAMValidationView_OnUserApply(this, EventArgs.Empty);

            SAMCommission_WriteReq req = new SAMCommission_WriteReq();
            CAbsHWResponse rsp = new CAbsHWResponse();
            req.SAM_NODE_ID = m_vowSAM.Data.SAM_NODE_ID;
            req.TagID = view.TagID;
            req.UpdateTagID = (view.TagID != m_vowSAM.Data.EquipmentTagNumber);
            SAMCommissionData cd = req.CommissionData;
            cd.commissionStringCurrent = (EnumCommissionState)view.StringCurrentResult;
            cd.commissionRippleCurrent = (EnumCommissionState)view.RippleCurrentResult;
            cd.commissionFloatCurrent = (EnumCommissionState)view.FloatCurrentResult;
            cd.commissionAmbientTemp1 = (EnumCommissionState)view.AmbientTemperature1Result;
            cd.commissionAmbientTemp2 = (EnumCommissionState)view.AmbientTemperature2Result;
            cd.commissionReadingStringCurrent = view.StringCurrentUser;
            cd.commissionReadingRippleCurrent = view.RippleCurrentUser;
            cd.commissionReadingFloatCurrent = view.FloatCurrentUser;
            cd.commissionReadingAmbientTemp1 = view.AmbientTemperature1User;
            cd.commissionReadingAmbientTemp2 = view.AmbientTemperature2User;
            cd.commissionState = OverallState(view.StringCurrentResult, view.RippleCurrentResult, view.FloatCurrentResult,
                                              view.AmbientTemperature1Result, view.AmbientTemperature2Result);

            if (HALSetupMode.Instance.Write_Req<SAMCommission_WriteReq, CAbsHWResponse>(req, rsp))
            {
                CommitSucceeded(string.Format("UXSM {0} ({1})", req.SAM_NODE_ID, cd.commissionState));
            }
            else
            {
                CommitFailed("UXSM", rsp);
            }
        }

        void m_view_OnSAMPage_BackSelected(object sender, EventArgs e)
        {
            m_view.CurrentPage = Enum_StartupStringValidationWizardPage.enAgentInfo;
        }

        void m_view_OnSAMPage_NextSelected(object sender, EventArgs e)
        {
            m_bamIndex = 0;
            m_view.CurrentPage = (m_vowBAMs.Count > 0) ? Enum_StartupStringValidationWizardPage.enValidateBAM
                                                       : Enum_StartupStringValidationWizardPage.enStringComplete;
        }

        #endregion

        #region ---------- BAM Page -------------

        /// <summary>
        /// Shows the BAM at m_bamIndex: its cells (the run after the previous BAMs' cells), one
        /// reading of each kind, and its last resistance test.
        /// </summary>
        void m_view_OnBAMPage_Load(object sender, EventArgs e)
        {
            SetSubTitle();
            BAMBO bam = m_vowBAMs[m_bamIndex];
            PopulateHardwareMap(Enum_HardwareType.enBAM, bam.Data.BAM_NODE_ID);
            m_view.SetWizardPageTitle(string.Format("UXBM {0} of {1} Validation", m_bamIndex + 1, m_vowBAMs.Count));
            m_view.SetButtonEnable(Enum_StartupStringValidationWizardButtons.enBack, true);
            m_view.SetButtonEnable(Enum_StartupStringValidationWizardButtons.enNext, true);
            m_view.SetButtonEnable(Enum_StartupStringValidationWizardButtons.enCommit, false);

            CVOWMgr vow = SystemController.SystemControllerClass.Instance.VOW;
            IStartup_ValidateBAMView view = m_view.BAMValidationView;
            BAMData data = bam.Data;
            BAMCommissionData cd = bam.CommissionData;
            StringData str = m_vowString.Data;

            int firstCell = 1;
            for (int i = 0; i < m_bamIndex; i++)
            {
                firstCell += m_vowBAMs[i].Data.CellCountMonitored;
            }

            view.ModelNumber = data.ModelNumber;
            view.SerialNumber = data.SerialNumber;
            view.BootFirmwareVersion = data.BootloaderFirmwareVersion;
            view.FlashFirmwareVersion = data.ApplicationFirmwareVersion;
            view.AddressID = data.BAM_NODE_ID.ToString();
            view.HardwareRevision = data.HardwareRevision;
            view.TagID = data.EquipmentTagNumber;
            view.IsVirtualNode = false;
            view.HardwareStatus = m_vowState.GetBAMStatus(bam);
            view.ActualCellsMonitoredFrom = firstCell;
            view.ActualCellsMonitoredTo = firstCell + data.CellCountMonitored - 1;
            view.TotalCellCount = str.TotalMeasurementPoints;
            view.ActualCellsMonitoredCheck = (cd.commissionCellsMonitored == EnumCommissionState.Pass);
            view.TotalCellCountCheck = (cd.commissionTotalCellCount == EnumCommissionState.Pass);
            view.LastResistanceTestResultsCheck = (cd.commissionLastResistanceTestResults == EnumCommissionState.Pass);
            view.DetectedCellVoltageCheck = false;

            bool temperature = (str.Enable_IndividualCellTempMonitoring == EnumMonitorEnable.Enabled);
            bool intercell = (str.Enable_IntercellResistanceMonitoring == EnumMonitorEnable.Enabled);
            List<CBAMCellReadingDetail> voltages = new List<CBAMCellReadingDetail>();
            List<CBAMCellReadingDetail> temperatures = new List<CBAMCellReadingDetail>();
            List<CBAMCellReadingDetail> intertiers = new List<CBAMCellReadingDetail>();
            List<CBAMCellReadingDetail> intercells = new List<CBAMCellReadingDetail>();
            List<CBAMResistanceTestData> rtest = new List<CBAMResistanceTestData>();
            float voltageSum = 0.0f;
            List<CellBO> cells = vow.FindCellsByBAM(str.BatteryID, str.ID, data.BAM_NODE_ID);
            foreach (CellBO cell in cells)
            {
                CellData c = cell.Data;
                bool isIntertier = (c.IntertierID != 0 && c.IntertierID != Constants.UnavailableFieldValue);
                voltageSum += c.Voltage;
                voltages.Add(new CBAMCellReadingDetail(c.CellNumber, c.Voltage));
                CBAMCellReadingDetail t = new CBAMCellReadingDetail(c.CellNumber, c.Temperature);
                if (!temperature)
                    t.ValidationResult = Enum_ValidationResult.Unavailable;
                temperatures.Add(t);
                if (isIntertier)
                {
                    intertiers.Add(new CBAMCellReadingDetail(c.CellNumber, c.DiagIntercellVoltage));
                }
                else if (intercell)
                {
                    intercells.Add(new CBAMCellReadingDetail(c.CellNumber, c.DiagIntercellVoltage));
                }

                CBAMResistanceTestData r = new CBAMResistanceTestData();
                r.ChannelNum = rtest.Count + 1;
                r.CellJarNum = c.CellNumber;
                r.Voltage = c.Voltage;
                r.Temperature = c.Temperature;
                r.Resistance = c.DiagInternalResistance;
                r.ICResistance = isIntertier ? 0 : c.DiagIntercellResistance;
                r.ITResistance = isIntertier ? c.DiagIntercellResistance : 0;
                r.TestCurrent = c.DiagInternalTestCurrent;
                rtest.Add(r);
            }
            view.DetectedCellVoltage = (cells.Count > 0) ? voltageSum / cells.Count : 0.0f;

            // The readings judged before come back with the cell they were taken on.
            RestoreReading(voltages, cd.commissionCellNumberVoltage, cd.commissionReadingCellVoltage, cd.commissionCellVoltage);
            RestoreReading(temperatures, cd.commissionCellNumberTemperature, cd.commissionReadingCellTemperature, cd.commissionCellTemperature);
            view.VoltageReadings = voltages;
            view.TemeratureReadings = temperatures;
            view.ITVoltageReadings = intertiers;
            view.ICVoltageReadings = intercells;
            view.SelectedCellNumVoltageReading = cd.commissionCellNumberVoltage;
            view.SelectedCellNumTemperatureReading = cd.commissionCellNumberTemperature;
            view.SelectedITNumVoltageReading = 0;
            view.SelectedICNumVoltageReading = 0;
            view.ResistanceTestData = rtest;
            view.UpdateView(true);

            m_view.SetStatusText(string.Format("Validation state: {0}", cd.commissionState));
        }

        /// <summary>
        /// Compares the selected reading of each kind with the engineer's entry.
        /// </summary>
        void BAMValidationView_OnUserApply(object sender, EventArgs e)
        {
            IStartup_ValidateBAMView view = m_view.BAMValidationView;
            view.UpdateData();
            CBAMCellReadingDetail r = SelectedReading(view.VoltageReadings, view.SelectedCellNumVoltageReading);
            if (null != r)
                r.ValidationResult = m_readingsValidation.ValidateCellVoltage(r.DeviceReading, r.UserReading);
            r = SelectedReading(view.TemeratureReadings, view.SelectedCellNumTemperatureReading);
            if (null != r)
                r.ValidationResult = m_readingsValidation.ValidateCellTemperature(r.DeviceReading, r.UserReading);
            r = SelectedReading(view.ITVoltageReadings, view.SelectedITNumVoltageReading);
            if (null != r)
                r.ValidationResult = m_readingsValidation.ValidateIntertierVoltage(r.DeviceReading, r.UserReading);
            r = SelectedReading(view.ICVoltageReadings, view.SelectedICNumVoltageReading);
            if (null != r)
                r.ValidationResult = m_readingsValidation.ValidateIntercellVoltage(r.DeviceReading, r.UserReading);
            view.UpdateView(false);
        }

        /// <summary>
        /// Writes the BAM's checks and its judged cell voltage and temperature. The last resistance
        /// test counts as confirmed when the engineer checked it, unless the BAM reports a failed
        /// test. The BAM passes when every check and both readings passed (the temperature may be
        /// unavailable).
        /// </summary>
        void m_view_OnBAMPage_CommitSelected(object sender, EventArgs e)
        {
            BAMBO bam = m_vowBAMs[m_bamIndex];
            IStartup_ValidateBAMView view = m_view.BAMValidationView;
            ViewValidationResult valid = view.ValidateUserInput();
            if (valid.ResultCode != ViewValidationResult.ResultEnum.enPassed)
            {
                m_view.SetStatusText(valid.Reason);
                return;
            }
            BAMValidationView_OnUserApply(this, EventArgs.Empty);

            BAMCommission_WriteReq req = new BAMCommission_WriteReq();
            CAbsHWResponse rsp = new CAbsHWResponse();
            req.BAM_NODE_ID = bam.Data.BAM_NODE_ID;
            req.TagID = view.TagID;
            req.UpdateTagID = (view.TagID != bam.Data.EquipmentTagNumber);
            BAMCommissionData cd = req.CommissionData;
            cd.commissionCellsMonitored = view.ActualCellsMonitoredCheck ? EnumCommissionState.Pass : EnumCommissionState.Unchecked;
            cd.commissionTotalCellCount = view.TotalCellCountCheck ? EnumCommissionState.Pass : EnumCommissionState.Unchecked;
            cd.commissionLastResistanceTestResults = !view.LastResistanceTestResultsCheck ? EnumCommissionState.Unchecked
                : (m_vowState.GetLastResistanceTestResult(bam) == Enum_ValidationResult.Fail) ? EnumCommissionState.Fail
                : EnumCommissionState.Pass;

            Enum_ValidationResult voltage = Enum_ValidationResult.Unchecked;
            CBAMCellReadingDetail r = SelectedReading(view.VoltageReadings, view.SelectedCellNumVoltageReading);
            if (null != r)
            {
                voltage = r.ValidationResult;
                cd.commissionCellNumberVoltage = (ushort)r.CellNumber;
                cd.commissionReadingCellVoltage = r.UserReading;
            }
            // With cell temperatures not monitored there is no temperature to judge.
            Enum_ValidationResult temperature = view.TemeratureReadings.Exists(t => t.ValidationResult != Enum_ValidationResult.Unavailable)
                                                    ? Enum_ValidationResult.Unchecked : Enum_ValidationResult.Unavailable;
            r = SelectedReading(view.TemeratureReadings, view.SelectedCellNumTemperatureReading);
            if (null != r)
            {
                temperature = r.ValidationResult;
                cd.commissionCellNumberTemperature = (ushort)r.CellNumber;
                cd.commissionReadingCellTemperature = r.UserReading;
            }
            cd.commissionCellVoltage = (EnumCommissionState)voltage;
            cd.commissionCellTemperature = (EnumCommissionState)temperature;
            cd.commissionState = OverallState((Enum_ValidationResult)cd.commissionCellsMonitored, (Enum_ValidationResult)cd.commissionTotalCellCount,
                                              (Enum_ValidationResult)cd.commissionLastResistanceTestResults, voltage, temperature);

            if (HALSetupMode.Instance.Write_Req<BAMCommission_WriteReq, CAbsHWResponse>(req, rsp))
            {
                CommitSucceeded(string.Format("UXBM {0} ({1})", req.BAM_NODE_ID, cd.commissionState));
            }
            else
            {
                CommitFailed("UXBM", rsp);
            }
        }

        void m_view_OnBAMPage_BackSelected(object sender, EventArgs e)
        {
            if (m_bamIndex > 0)
            {
                m_bamIndex--;
                m_view.CurrentPage = Enum_StartupStringValidationWizardPage.enValidateBAM;
            }
            else
            {
                m_view.CurrentPage = Enum_StartupStringValidationWizardPage.enValidateSAM;
            }
        }

        void m_view_OnBAMPage_NextSelected(object sender, EventArgs e)
        {
            if (m_bamIndex < m_vowBAMs.Count - 1)
            {
                m_bamIndex++;
                m_view.CurrentPage = Enum_StartupStringValidationWizardPage.enValidateBAM;
            }
            else
            {
                m_view.CurrentPage = Enum_StartupStringValidationWizardPage.enStringComplete;
            }
        }

        #endregion

        #region ---------- String Complete Page -------------

        /// <summary>
        /// When the SAM and every BAM of the string passed, the string is written as commissioned;
        /// once every string is, the monitor's configuration state moves to string validation
        /// complete.
        /// </summary>
        void m_view_OnStringCompletePage_Load(object sender, EventArgs e)
        {
            SetSubTitle();
            m_view.SetButtonEnable(Enum_StartupStringValidationWizardButtons.enBack, true);
            m_view.SetButtonEnable(Enum_StartupStringValidationWizardButtons.enNext, true);
            m_view.SetButtonEnable(Enum_StartupStringValidationWizardButtons.enFinish, true);

            bool passed = (null != m_vowSAM && m_vowSAM.CommissionData.commissionState == EnumCommissionState.Pass);
            foreach (BAMBO bam in m_vowBAMs)
            {
                passed &= (bam.CommissionData.commissionState == EnumCommissionState.Pass);
            }

            if (!passed)
            {
                m_view.SetStatusText("Not all devices of this string have passed validation. The string is not commissioned.");
                return;
            }

            if (m_vowString.StartupEngineerData.CommissionedStatus != EnumStringCommissionedStatus.Commissioned)
            {
                StringCommissioned_WriteReq req = new StringCommissioned_WriteReq();
                CAbsHWResponse rsp = new CAbsHWResponse();
                req.StringMMX = m_vowString.Data.MMX;
                req.StringCommissionedStatus = EnumStringCommissionedStatus.Commissioned;
                if (!HALSetupMode.Instance.StringCommissioned_Write(req, rsp))
                {
                    CommitFailed("String commissioning status", rsp);
                    return;
                }
                m_vowString.StartupEngineerData.CommissionedStatus = EnumStringCommissionedStatus.Commissioned;
                CHardwareStartupMgr.LogFileWrite(string.Format("String '{0}' commissioned", m_vowString.Data.Name));
            }

            UpdateLinkerConfigState();
            m_view.SetStatusText(string.Format("String '{0}' is commissioned.", m_vowString.Data.Name));
        }

        private bool UpdateLinkerConfigState()
        {
            CVOWMgr vow = SystemController.SystemControllerClass.Instance.VOW;
            HardwareBO hw = vow.FindDefaultHardware();
            if (null == hw || hw.Data.LinkerConfigurationState >= EnumLinkerConfigurationState.StringValidationComplete)
                return true;

            foreach (StringBO str in vow.FindAllStrings(false))
            {
                if (str.StartupEngineerData.CommissionedStatus != EnumStringCommissionedStatus.Commissioned)
                    return true;
            }

            SetLinkerConfigStateReq req = new SetLinkerConfigStateReq();
            SetLinkerConfigStateRsp rsp = new SetLinkerConfigStateRsp();
            req.ConfigurationState = EnumLinkerConfigurationState.StringValidationComplete;
            bool ok = HALSetupMode.Instance.SetLinkerConfigState(req, rsp);
            if (ok)
            {
                hw.Data.LinkerConfigurationState = EnumLinkerConfigurationState.StringValidationComplete;
                m_progress = Enum_WizardProgressState.enComplete;
                CHardwareStartupMgr.LogFileWrite("String Validation Complete");
            }
            return ok;
        }

        void m_view_OnStringCompletePage_BackSelected(object sender, EventArgs e)
        {
            m_view.CurrentPage = (m_vowBAMs.Count > 0) ? Enum_StartupStringValidationWizardPage.enValidateBAM
                                                       : Enum_StartupStringValidationWizardPage.enValidateSAM;
        }

        void m_view_OnStringCompletePage_NextSelected(object sender, EventArgs e)
        {
            m_view.CurrentPage = Enum_StartupStringValidationWizardPage.enSelectString;
        }

        void m_view_OnStringCompletePage_FinishSelected(object sender, EventArgs e)
        {
            m_view.CloseView();
        }

        void m_view_OnStringCompletePage_SendReportSelected(object sender, EventArgs e)
        {
            using (Form_CommissioningReportEmail frm = new Form_CommissioningReportEmail())
            {
                frm.ShowDialog(MainApplicationForm.currentInstance);
            }
        }

        /// <summary>
        /// Writes the string's commissioning report data and shows the report.
        /// </summary>
        void m_view_OnStringCompletePage_ViewReportSelected(object sender, EventArgs e)
        {
            CStartup_StringValidationReportMod reportMod = new CStartup_StringValidationReportMod();
            if (!reportMod.GenerateStringValidationReportData(m_vowString))
            {
                m_view.SetStatusText(reportMod.LastErrorDescription);
                return;
            }
            new ReportForm(ReportForm.Report_Type.Commissioning, Path.GetFullPath(reportMod.DataFilePath), m_vowString.Data.Name).Show(MainApplicationForm.currentInstance);
        }

        #endregion

        #region ---------- Common -------------

        void m_view_CloseSelected(object sender, EventArgs e)
        {
            bool close = true;
            if (CurrentProgressState != Enum_WizardProgressState.enComplete)
            {
                Form_ThemeMessageBox msg = new Form_ThemeMessageBox();
                msg.BoxType = Form_ThemeMessageBox.MsgBoxType.YES_NO;
                msg.StatusText = "Are you sure you want to close this wizard without finishing the String Validation process?";
                close = (msg.ShowDialog() == DialogResult.Yes);
            }
            if (close)
            {
                m_view.CloseView();
            }
        }

        /// <summary>
        /// An edit opens Apply and closes Next until the edit is written.
        /// </summary>
        void EditablePage_DataChangedEvent(object sender, EventArgs e)
        {
            m_view.SetButtonEnable(Enum_StartupStringValidationWizardButtons.enCommit, true);
            m_view.SetButtonEnable(Enum_StartupStringValidationWizardButtons.enNext, false);
        }

        /// <summary>
        /// Picking the SAM or a BAM of the string in the map opens its page.
        /// </summary>
        void HardwareMap_OnSelectedHardwareNodeIDChanged(object sender, EventArgs e)
        {
            HWViewNode node = m_view.HardwareMap.SelectedHardwareNode;
            if (node.HardwareType == Enum_HardwareType.enSAM)
            {
                m_view.CurrentPage = Enum_StartupStringValidationWizardPage.enValidateSAM;
            }
            else if (node.HardwareType == Enum_HardwareType.enBAM)
            {
                int idx = m_vowBAMs.FindIndex(b => b.Data.BAM_NODE_ID == node.NodeID);
                if (idx >= 0)
                {
                    m_bamIndex = idx;
                    m_view.CurrentPage = Enum_StartupStringValidationWizardPage.enValidateBAM;
                }
            }
        }

        /// <summary>
        /// The map shows the string's SAM and its BAMs, with the device being validated selected.
        /// </summary>
        private void PopulateHardwareMap(Enum_HardwareType selectedType, ushort selectedNodeID)
        {
            IStartup_HWView map = m_view.HardwareMap;
            HWViewRow row = new HWViewRow(m_vowString.Data.Name, m_vowString.Data.BatteryID, m_vowString.Data.ID);
            if (null != m_vowSAM)
            {
                HWViewNode node = new HWViewNode(Enum_HardwareType.enSAM, m_vowSAM.Data.SAM_NODE_ID,
                                                 string.Format("{0}: {1}", m_vowSAM.Data.SAMDeviceType, m_vowSAM.Data.SAM_NODE_ID),
                                                 m_vowSAM.Data.SAMDeviceType, false);
                node.Tag = m_vowSAM;
                node.State = HWViewNode.Enum_State.enAssigned;
                row.SAMNodes.Add(node);
            }
            foreach (BAMBO bam in m_vowBAMs)
            {
                HWViewNode node = new HWViewNode(Enum_HardwareType.enBAM, bam.Data.BAM_NODE_ID, string.Format("UXBM: {0}", bam.Data.BAM_NODE_ID),
                                                 EnumSamDeviceType.FDM_NOTDEFINED, bam.Data.CellTempMonPresent);
                node.Tag = bam;
                row.BAMNodes.Add(node);
            }
            map.Rows.Clear();
            map.Rows.Add(row);
            map.SelectedRowIndex = 0;
            map.SelectedHardwareType = selectedType;
            map.SelectedHardwareNodeID = selectedNodeID;
            map.Text = string.Format("Battery String '{0}'", m_vowString.Data.Name);
            map.UpdateView();
        }

        private void SetSubTitle()
        {
            if (null != m_vowString)
            {
                BatteryBO bat = m_vowString.BatteryBOParent;
                m_view.SetWizardPageSubTitle(string.Format("Battery Name: {0}    String Name: {1}", (null != bat) ? bat.Data.Name : "n/a", m_vowString.Data.Name));
            }
        }

        /// <summary>
        /// A reading whose monitoring is off is Unavailable; otherwise the stored judgement.
        /// </summary>
        private static Enum_ValidationResult ReadingResult(bool monitored, EnumCommissionState stored)
        {
            return monitored ? (Enum_ValidationResult)stored : Enum_ValidationResult.Unavailable;
        }

        /// <summary>
        /// Pass when every result passed or is unavailable; Fail when one failed; else Unchecked.
        /// </summary>
        private static EnumCommissionState OverallState(params Enum_ValidationResult[] results)
        {
            EnumCommissionState state = EnumCommissionState.Pass;
            foreach (Enum_ValidationResult r in results)
            {
                if (r == Enum_ValidationResult.Fail)
                    return EnumCommissionState.Fail;
                if (r == Enum_ValidationResult.Unchecked)
                    state = EnumCommissionState.Unchecked;
            }
            return state;
        }

        private static CBAMCellReadingDetail SelectedReading(List<CBAMCellReadingDetail> readings, int cellNumber)
        {
            return readings.Find(r => r.CellNumber == cellNumber && r.ValidationResult != Enum_ValidationResult.Unavailable);
        }

        private static void RestoreReading(List<CBAMCellReadingDetail> readings, ushort cellNumber, float user, EnumCommissionState stored)
        {
            CBAMCellReadingDetail r = SelectedReading(readings, cellNumber);
            if (null != r)
            {
                r.UserReading = user;
                r.ValidationResult = (Enum_ValidationResult)stored;
            }
        }

        private void CommitSucceeded(string what)
        {
            m_view.SetButtonEnable(Enum_StartupStringValidationWizardButtons.enCommit, false);
            m_view.SetButtonEnable(Enum_StartupStringValidationWizardButtons.enNext, true);
            m_view.SetStatusText("Commit OK: " + what);
            CHardwareStartupMgr.LogFileWrite("Commit OK on " + what);
        }

        private void CommitFailed(string what, CAbsHWResponse rsp)
        {
            string str = string.Format("Commit failed on {0}: {1}", what, rsp.ToString());
            m_view.SetStatusText(str);
            CHardwareStartupMgr.LogFileWrite(str, Enum_LogLevel.enError);
        }

        #endregion
    }
}
