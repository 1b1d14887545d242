/*
 * Runs the startup hardware configuration wizard. It creates the wizard form and attaches handlers
 * to its pages and embedded views. It turns user actions into HALSetupMode requests, then mirrors
 * the results into the view lists, the hardware map nodes and the in-memory VOW records.
 * PopulateAssignedAndUnassignedStringLists rebuilds the string lists and the map rows from the
 * VOW, both on page loads and when the SAM/BAM tables finish loading. Next and Back handlers move
 * between pages by assigning CurrentPage. Fields hold the state the handlers share: the view, the
 * cell list for the intertier editor, the measurement point counts and the dirty flag.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Windows.Forms;
using CustomUIControls1;
using CustomUIControls1.utils;
using System.Threading;
using NewMiniBatteryExplorer.BusinessLayer;
using NewMiniBatteryExplorer.Controls.Startup_Wizard_Controls;
using NewMiniBatteryExplorer.Hardware;

using BLayer.HW;
using BLayer.VOW;
using BLayer.VOW.Entities;
using BLayer.Misc;
using BLayer.HW.HardwareStartupConfig;
using Enum_HardwareType = CustomUIControls1.utils.CDataAcquisitionTerminal.Enum_HardwareType;

namespace NewMiniBatteryExplorer.Controls.Views
{
	/// <summary>
	/// One instance serves whichever wizard was shown last. Every handler reads and writes through
	/// m_hardwareConfigWizardView, so a Show method must run before any handler fires.
	/// </summary>
	public class CStartup_HardwareConfigMod
	{
		/// <summary>
		/// Cached progress value. CurrentProgressState overwrites it from the default hardware on
		/// every read, and falls back to whatever it last held when no default hardware exists.
		/// </summary>
		private Enum_WizardProgressState m_progress;
		
		/// <summary>
		/// The wizard form seen through its view interface. It is null until ShowWizard or
		/// ShowWizard_AssignIntertiersOnly runs, and the handlers assume it is set.
		/// </summary>
		private IStartup_HardwareConfigWizardView m_hardwareConfigWizardView;
		
		/// <summary>
		/// Report module bound to the view. Only ShowWizard creates it; the intertier-only path
		/// subscribes no summary page events and creates none.
		/// </summary>
		private CStartup_HardwareConfigReportMod m_reportMod;

        /// <summary>
        /// Intertier editor built around the view's AssignIntertiersView. It receives cellBOList
        /// through CellList before each UpdateView call.
        /// </summary>
        private CStartup_AssignIntertierMod m_assignIntertierMod;

        /// <summary>
        /// Concrete form stored by ShowWizard. The intertier-only path keeps its form in a local
        /// variable and leaves this field as it was.
        /// </summary>
        private Form_StartupHardwareConfig frm;

		/// <summary>
		/// Result of the last Rebuild Network request. While it is true, the Auto Configuration
		/// page no longer shows the hint that no strings are assigned.
		/// </summary>
		private bool m_networkIsRebuilt;
		
		/// <summary>
		/// Set to true by Add New Hardware, Rebuild Network, assign and unassign. Each sets it
		/// before its confirmation or validation, so a cancelled attempt still leaves the flag set.
		/// Each Show method clears it just before the form is displayed.
		/// </summary>
		private bool m_isDirty;

        /// <summary>
        /// Taken only by PopulateAssignedAndUnassignedStringLists, around its rebuild of the view
        /// lists and the map rows.
        /// </summary>
        private object m_rwLock;

        /// <summary>
        /// Filled by CountMeasurementPoints with the BAMs found under the requested SAM node.
        /// PopulateAssignedAndUnassignedStringLists declares a local of the same name, so its BAM
        /// lookups leave this field alone.
        /// </summary>
        private List<BAMBO> bams;

        /// <summary>
        /// Sum of CellCountMonitored over the BAMs of the SAM being assigned.
        /// CountMeasurementPoints resets it to zero before summing.
        /// </summary>
        private int n_allBAMsMeasPointsOnString;

        /// <summary>
        /// MeasurementPoints of the selected available string. It keeps its previous value when
        /// CountMeasurementPoints finds no valid selection.
        /// </summary>
        private int n_stringMeasPoints;

        /// <summary>
        /// Cells handed to the intertier editor. List population sets it to the cells of the last
        /// assigned SAM in sequence order. Map selection changes on the intertier page and
        /// UpdateCellTable replace it afterwards.
        /// </summary>
        List<CellBO> cellBOList = null;

        /// <summary>
        /// While false, loading the intertier page posts a cell table task first. It starts false.
        /// </summary>
        private bool LoadedCells = false;
		
		/// <summary>
		/// constructor
		/// </summary>
		public CStartup_HardwareConfigMod()
		{
			// Starts with no view attached and progress marked as not started. The lock object and
			// an empty cell list exist before any wizard is shown, so the first intertier load has
			// a list to pass on even if no cells were found.
			m_progress = Enum_WizardProgressState.enNotStarted;
			m_hardwareConfigWizardView = null;
			m_networkIsRebuilt = false;
			m_isDirty = false;
            m_rwLock = new object();
            cellBOList = new List<CellBO>();
		}

		/// <summary>
		/// Empty body; construction alone prepares the instance.
		/// </summary>
		public void Initialize()
		{
		}

		/// <summary>
		/// Derives progress from the linker configuration state of the default hardware. A state at
		/// or above HardwareConfigurationComplete reads as enComplete, anything lower as
		/// enInProgress. PromptUserToCloseWizard reads this on every close request.
		/// </summary>
		public Enum_WizardProgressState CurrentProgressState
		{
			get
			{
				CVOWMgr vow = SystemController.SystemControllerClass.Instance.VOW;
				HardwareBO hw = vow.FindDefaultHardware();
				// With no default hardware, the cached value is returned unchanged, which is
				// enNotStarted if no earlier read found hardware.
				if (null != hw)
				{
					if (hw.Data.LinkerConfigurationState >= EnumLinkerConfigurationState.HardwareConfigurationComplete)
					{
						m_progress = Enum_WizardProgressState.enComplete;
					}
					else
					{
						m_progress = Enum_WizardProgressState.enInProgress;
					}
				}

				return m_progress;
			}
		}

		/// <summary>
		/// Builds a fresh form in normal mode and attaches handlers for the Home, Auto
		/// Configuration, Hardware Configuration, String Assignment, Intertier and Summary Report
		/// pages, the assign string view, the change configuration view and the hardware map. All
		/// of this happens before ShowView, so events raised once the form is visible find their
		/// handlers. The linker state update runs after ShowView returns.
		/// </summary>
		public void ShowWizard()
		{
			try
			{

                // The entering and leaving log lines bracket the whole wizard session, including
                // the time spent inside ShowView.
                CHardwareStartupMgr.LogFileWrite("===Entering Hardware Configuration Wizard...===");

                frm = new Form_StartupHardwareConfig();

                m_hardwareConfigWizardView = frm;
								
				//  Subscribe to events...
				m_hardwareConfigWizardView.WizardMode = Enum_HardwareConfigWizardMode.enNormal;

				// summary report view
				m_hardwareConfigWizardView.OnSummaryReportPage_BackSelected += new EventHandler(m_hardwareConfigWizardView_OnSummaryReportPage_BackSelected);
				m_hardwareConfigWizardView.OnSummaryReportPage_CloseSelected += new EventHandler(m_hardwareConfigWizardView_OnSummaryReportPage_CloseSelected);
				m_hardwareConfigWizardView.OnSummaryReportPage_FinishSelected += new EventHandler(m_hardwareConfigWizardView_OnSummaryReportPage_FinishSelected);
				m_hardwareConfigWizardView.OnSummaryReportPage_Load += new EventHandler(m_hardwareConfigWizardView_OnSummaryReportPage_Load);
				m_hardwareConfigWizardView.OnSummaryReportPage_ViewReportSelected += new EventHandler(m_hardwareConfigWizardView_OnSummaryReportPage_ViewReportSelected);

				// Assign battery string page
				m_hardwareConfigWizardView.OnAssignStringPage_BackSelected += new EventHandler(m_hardwareConfigWizardView_OnAssignStringPage_BackSelected);
				m_hardwareConfigWizardView.OnAssignStringPage_CloseSelected += new EventHandler(m_hardwareConfigWizardView_OnAssignStringPage_CloseSelected);
				m_hardwareConfigWizardView.OnAssignStringPage_CommitSelected += new EventHandler(m_hardwareConfigWizardView_OnAssignStringPage_CommitSelected);
				m_hardwareConfigWizardView.OnAssignStringPage_Load += new EventHandler(m_hardwareConfigWizardView_OnAssignStringPage_Load);
				m_hardwareConfigWizardView.OnAssignStringPage_NextSelected += new EventHandler(m_hardwareConfigWizardView_OnAssignStringPage_NextSelected);

                // Assign Intertiers
                m_hardwareConfigWizardView.OnAssignIntertier_Load += new EventHandler(m_hardwareConfigWizardView_OnAssignIntertier_Load);
                m_hardwareConfigWizardView.OnAssignIntertier_NextSelected += new EventHandler(m_hardwareConfigWizardView_OnAssignIntertier_NextSelected);
                m_hardwareConfigWizardView.OnAssignIntertier_BackSelected += new EventHandler(m_hardwareConfigWizardView_OnAssignIntertier_BackSelected);
                m_hardwareConfigWizardView.OnAssignIntertier_CommitSelected += new EventHandler(m_hardwareConfigWizardView_OnAssignIntertier_CommitSelected);
                m_hardwareConfigWizardView.OnAssignIntertier_CloseSelected += new EventHandler(m_hardwareConfigWizardView_OnAssignIntertier_CloseSelected);

				// auto configure start page
				m_hardwareConfigWizardView.OnAutoConfigStartPage_BackSelected += new EventHandler(m_hardwareConfigWizardView_OnAutoConfigStartPage_BackSelected);
				m_hardwareConfigWizardView.OnAutoConfigStartPage_CloseSelected += new EventHandler(m_hardwareConfigWizardView_OnAutoConfigStartPage_CloseSelected);
				m_hardwareConfigWizardView.OnAutoConfigStartPage_Load += new EventHandler(m_hardwareConfigWizardView_OnAutoConfigStartPage_Load);
				m_hardwareConfigWizardView.OnAutoConfigStartPage_ResetSelected += new EventHandler(m_hardwareConfigWizardView_OnAutoConfigStartPage_ResetSelected);
				m_hardwareConfigWizardView.OnAutoConfigStartPage_AddNewHardwareSelected += new EventHandler(m_hardwareConfigWizardView_OnAutoConfigStartPage_AddNewHardwareSelected);
				m_hardwareConfigWizardView.OnAutoConfigStartPage_NextSelected += new EventHandler(m_hardwareConfigWizardView_OnAutoConfigStartPage_NextSelected);

				// Home page
				m_hardwareConfigWizardView.OnHomePage_CloseSelected += new EventHandler(m_hardwareConfigWizardView_OnHomePage_CloseSelected);
				m_hardwareConfigWizardView.OnHomePage_Load += new EventHandler(m_hardwareConfigWizardView_OnHomePage_Load);
				m_hardwareConfigWizardView.OnHomePage_NextSelected += new EventHandler(m_hardwareConfigWizardView_OnHomePage_NextSelected);

				// Assign string states
				m_hardwareConfigWizardView.AssignStringView.DataChangedEvent += new EventHandler(AssignStringView_DataChangedEvent);
				m_hardwareConfigWizardView.AssignStringView.OnAssignSelected += new EventHandler(AssignStringView_OnAssignSelected);
				m_hardwareConfigWizardView.AssignStringView.OnUnassignSelected += new EventHandler(AssignStringView_OnUnassignSelected);
				m_hardwareConfigWizardView.AssignStringView.OnStringsAssignedSelected += new EventHandler(AssignStringView_OnStringsAssignedSelected);
				m_hardwareConfigWizardView.AssignStringView.OnStringsAvailableSelected += new EventHandler(AssignStringView_OnStringsAvailableSelected);

                //hardware config
                m_hardwareConfigWizardView.OnConfigHWPage_NextSelected += new EventHandler(m_hardwareConfigWizardView_OnConfigHWPage_NextSelected);
                m_hardwareConfigWizardView.OnConfigHWPage_Load += new EventHandler(m_hardwareConfigWizardView_OnConfigHWPage_Load);
                m_hardwareConfigWizardView.OnConfigHWPage_BackSelected += new EventHandler(m_hardwareConfigWizardView_OnConfigHWPage_BackSelected);
                m_hardwareConfigWizardView.OnConfigHWPage_CloseSelected += new EventHandler(m_hardwareConfigWizardView_OnConfigHWPage_CloseSelected);

                //change hardware configuration
                m_hardwareConfigWizardView.ChangeHWConfigView.OnApplyConfigChanges += new EventHandler(ChangeHWConfigView_OnApplyConfigChanges);
                m_hardwareConfigWizardView.ChangeHWConfigView.OnRediscoverUXCT += new EventHandler(ChangeHWConfigView_OnUXCTRediscover);
                m_hardwareConfigWizardView.ChangeHWConfigView.OnChangeConfigIndexOfNode += new EventHandler(ChangeHWConfigView_OnChangeConfigIndexOfNode);
                m_hardwareConfigWizardView.ChangeHWConfigView.OnChangeChargerFrequencyOfNode += new EventHandler(ChangeHWConfigView_OnChangeChargerFrequencyOfNode);

				// hardware map
				m_hardwareConfigWizardView.HardwareMapView.HWViewNodeMouseClick += new EventHandler<HWViewNodeMouseClickEventArgs>(HardwareMapView__HWViewNodeMouseClick);
				m_hardwareConfigWizardView.HardwareMapView.OnSelectedHardwareNodeIDChanged += new EventHandler(HardwareMapView_OnSelectedHardwareNodeIDChanged);
                m_hardwareConfigWizardView.HardwareConfigView.OnSelectedHardwareNodeIDChanged += new EventHandler(HardwareConfigView_OnSelectedHardwareNodeIDChanged);
                m_hardwareConfigWizardView.HardwareConfigView.OnNodeConfigIndexChangedByUser += new EventHandler(HardwareConfigView_OnNodeConfigIndexChangedByUser);
                // The intertier module is created only after the view exists. Its data-change
                // handler, attached next, toggles Next and Commit on the form.
                m_assignIntertierMod = new CStartup_AssignIntertierMod(m_hardwareConfigWizardView.AssignIntertiersView);
                m_hardwareConfigWizardView.AssignIntertiersView.DataChangedEvent +=new EventHandler(m_hardwareConfigWizardView_AssignIntertiersView_DataChangedEvent);
				
				// While the VOW is still being populated the lists stay empty;
				// OnSAMBAMTablesLoaded fills them once the tables arrive.
				if (!StatusUpdateClass.Instance.VowPopulationInProgress)
				{
				    PopulateAssignedAndUnassignedStringLists();
				}


				// The loaded notification can fire after the form is already visible. The handler
				// marshals onto the form's thread before touching any view.
				SystemController.SystemControllerClass.Instance.Register_SAMBAMTablesLoaded(new EventHandler(OnSAMBAMTablesLoaded));
				
				// Needs the view already assigned, because it is bound to it at construction.
				m_reportMod = new CStartup_HardwareConfigReportMod(m_hardwareConfigWizardView);
				
				// Cleared just before display, so IsDirty reflects only actions taken while this
				// form was open.
				m_isDirty = false;
								
				// show wizard view
				m_hardwareConfigWizardView.ShowView();

                // Skipped while VOW population runs. In that case the lists were never filled, and
                // IsWizardComplete would see an empty available list and report completion.
                if (!StatusUpdateClass.Instance.VowPopulationInProgress)
                {
                    UpdateHardwareConfigState();
                }

                CHardwareStartupMgr.LogFileWrite("===...Leaving Hardware Configuration Wizard===");
			
			}
			catch (System.Exception ex)
			{
				// Any exception from setup or from inside ShowView goes to debug output and is
				// swallowed, so the caller always sees a normal return.
				System.Diagnostics.Debug.WriteLine(ex.ToString());
			}
		}

        /// <summary>
        /// Opens the same form in intertier-only mode. It attaches just the intertier page
        /// handlers, the map selection handler and the intertier data-change handler. No report
        /// module is created and the linker state is not updated afterwards.
        /// </summary>
        public void ShowWizard_AssignIntertiersOnly()
        {
            try
            {

                CHardwareStartupMgr.LogFileWrite("===Entering Hardware Configuration Wizard (Intertiers Only)...===");
                
                Form_StartupHardwareConfig format = new Form_StartupHardwareConfig();

                // From here on, handlers read this form through the view field exactly as in
                // normal mode.
                m_hardwareConfigWizardView = format; ;

                //  Subscribe to events...
                m_hardwareConfigWizardView.WizardMode = Enum_HardwareConfigWizardMode.enAssignIntertiers;
                
                // Assign Intertiers
                m_hardwareConfigWizardView.OnAssignIntertier_Load += new EventHandler(m_hardwareConfigWizardView_OnAssignIntertier_Load);
                m_hardwareConfigWizardView.OnAssignIntertier_NextSelected += new EventHandler(m_hardwareConfigWizardView_OnAssignIntertier_NextSelected);
                m_hardwareConfigWizardView.OnAssignIntertier_BackSelected += new EventHandler(m_hardwareConfigWizardView_OnAssignIntertier_BackSelected);
                m_hardwareConfigWizardView.OnAssignIntertier_CommitSelected += new EventHandler(m_hardwareConfigWizardView_OnAssignIntertier_CommitSelected);
                m_hardwareConfigWizardView.OnAssignIntertier_CloseSelected += new EventHandler(m_hardwareConfigWizardView_OnAssignIntertier_CloseSelected);

                // hardware map
                m_hardwareConfigWizardView.HardwareMapView.OnSelectedHardwareNodeIDChanged += new EventHandler(HardwareMapView_OnSelectedHardwareNodeIDChanged);
                // Built after the view exists, as in ShowWizard; the map selection handler uses it
                // to refresh cells on the intertier page.
                m_assignIntertierMod = new CStartup_AssignIntertierMod(m_hardwareConfigWizardView.AssignIntertiersView);
                m_hardwareConfigWizardView.AssignIntertiersView.DataChangedEvent += new EventHandler(m_hardwareConfigWizardView_AssignIntertiersView_DataChangedEvent);

                // Same rule as ShowWizard: an empty map while the VOW loads, filled later by the
                // tables-loaded callback.
                if (!StatusUpdateClass.Instance.VowPopulationInProgress)
                {
                    PopulateAssignedAndUnassignedStringLists();
                }


                SystemController.SystemControllerClass.Instance.Register_SAMBAMTablesLoaded(new EventHandler(OnSAMBAMTablesLoaded));

                // Cleared before display, so the dirty flag covers only this session.
                m_isDirty = false;

                // show wizard view
                m_hardwareConfigWizardView.ShowView();

                CHardwareStartupMgr.LogFileWrite("===...Leaving Hardware Configuration Wizard (Intertiers Only)===");

            }
            catch (System.Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// True after any assign, unassign, Add New Hardware or Rebuild attempt since the last Show
        /// method, including attempts the user cancelled.
        /// </summary>
        public bool IsDirty
        {
            get
            {
                return m_isDirty;
            }
        }

		/// <summary>
		/// Rebuilds three things from the default hardware in the VOW: the assigned string list,
		/// the available string list and the hardware map rows. SAMs are sorted and grouped into
		/// rows. Each SAM with valid battery and string IDs adds an assigned entry, and every
		/// string not among those becomes available. Returns early, leaving the view untouched,
		/// when the VOW or the default hardware is missing.
		/// </summary>
		private void PopulateAssignedAndUnassignedStringLists()
		{
			
			
			// A missing VOW or default hardware only writes a debug message; the lists keep their
			// previous contents.
			CVOWMgr vow = SystemController.SystemControllerClass.Instance.VOW;
			if (null == vow)
			{
				System.Diagnostics.Debug.WriteLine("Internal ERROR, VOW is NULL");
				return;
			}
			
			HardwareBO hw = vow.FindDefaultHardware();
			if (null == hw)
			{
				System.Diagnostics.Debug.WriteLine("Internal ERROR, HardwareBO is NULL");
				return;
			}

			List<BAMBO> bams = new List<BAMBO>();

            try
			{
				// The wait cursor is set before the lock is taken and cleared in finally, so it is
				// restored even when the rebuild throws.
				System.Windows.Forms.Application.UseWaitCursor = true;
                lock (m_rwLock)
                {

                    // Clearing first makes repeated calls rebuild rather than append. This method
                    // runs on every String Assignment page load and on every tables-loaded
                    // callback.
                    m_hardwareConfigWizardView.AssignStringView.StringsAssigned.Clear();
                    m_hardwareConfigWizardView.AssignStringView.StringsAvailable.Clear();
                    m_hardwareConfigWizardView.HardwareMapView.Rows.Clear();

                    // Sorts hw.SAMS itself in place. The row grouping below depends on this order,
                    // because a new row starts whenever neighbouring SAMs differ in device type.
                    hw.SAMS.Sort(new CVOWMgr.CompareSAMBySequenceNumber());

                    // Starting at FDM_NOTDEFINED forces the first SAM to open a new row, unless a
                    // SAM itself reports that type.
                    EnumSamDeviceType lastDeviceType = EnumSamDeviceType.FDM_NOTDEFINED;
                    HWViewRow currentRow = null;
                    // Recomputed for each SAM. It drives the node state, independently of whether
                    // the string lookup succeeds.
                    bool foundStringAssignment = false;
                    foreach (SAMBO sam in hw.SAMS)
                    {

                        // If no strings or batteries are assigned, make sure they're clean for later..
                        ushort batteryID = 0;
                        // Both IDs stay 0 unless the SAM has a valid assignment. Unassigned map
                        // nodes therefore carry zero IDs, the same values unassign writes back.
                        ushort stringID = 0;

                        // Check for valid StringID and BatteryIDs first, then look up the string...

                        if
                        (
                            (sam.Data.AssignedBatteryID != Constants.UnavailableFieldValue && sam.Data.AssignedBatteryID != 0)
                            &&
                            (sam.Data.AssignedStringID != Constants.UnavailableFieldValue && sam.Data.AssignedStringID != 0)
                        )
                        {
                            // A SAM counts as assigned only when both IDs are neither 0 nor
                            // UnavailableFieldValue. The map node is marked assigned even when the
                            // battery or string lookup below fails and no list entry is made.
                            foundStringAssignment = true;
                            batteryID = sam.Data.AssignedBatteryID;
                            stringID = sam.Data.AssignedStringID;

                            StringBO str = vow.FindBatteryString
                            (
                                sam.Data.AssignedBatteryID,
                                sam.Data.AssignedStringID
                            );

                            // Both the string record and the battery record are needed: the entry
                            // takes the battery name from the battery and everything else from the
                            // string.
                            BatteryBO bat = vow.FindBatteryByID(sam.Data.AssignedBatteryID);

                            // When either lookup returns null, the node still shows as assigned
                            // but no assigned entry exists. That string then lands in the
                            // available list, because the duplicate check below finds no matching
                            // pair.
                            if (null != str && null != bat)
                            {


                                //  Keep track of previously assigned strings in a special section (allow re-assignment to change equipment)
                                Startup_BatteryStringData bs = new Startup_BatteryStringData();
                                bs.BatteryID = str.Data.BatteryID;
                                bs.BatteryName = bat.Data.Name;
                                bs.StringID = str.Data.ID;
                                bs.StringName = str.Data.Name;
                                bs.SamNodeIDAssigned = sam.Data.SAM_NODE_ID;
                                bs.SamDeviceType = sam.Data.SAMDeviceType;
                                bs.CellCapacity = str.Data.CellRating;
                                bs.CellManufacturer = str.Data.CellManufacturer;
                                bs.CellModelNumber = str.Data.CellModelNumber;
                                bs.CellResistance = str.Data.CellMonoBlockbaseLineResistance;
                                bs.MeasurementPoints = str.Data.TotalMeasurementPoints;
                                bs.VoltageAtMeasurementPoints = str.Data.CellMonoBlockVoltage;
                                m_hardwareConfigWizardView.AssignStringView.StringsAssigned.Add(bs);

                                // Overwritten for each assigned SAM, so after the loop cellBOList
                                // holds the cells of the last assigned SAM in sequence order.
                                cellBOList = GetListCellBO(sam.Data.AssignedBatteryID, sam.Data.AssignedStringID);

                            }
                            else
                            {
                                // Lists the UXSM node and the battery and string IDs whose records
                                // were not found in the VOW.
                                System.Diagnostics.Debug.WriteLine(string.Format("Internal ERROR, wrong String assignment. UXSM ID {0} -> Battery ID {1}:String ID {2}.", sam.Data.SAM_NODE_ID, sam.Data.AssignedBatteryID, sam.Data.AssignedStringID));
                            }
                        }
                        else
                        {
                            // Reset for every SAM, so the flag describes only the current one.
                            foundStringAssignment = false;
                        }

                        // The label starts with the enum name, for example UXSM, followed by the
                        // node ID text.
                        string devName = sam.Data.SAMDeviceType.ToString();
                        string nodeIDstr = sam.Data.SAM_NODE_ID.ToString().Trim();

                        // UXCT node IDs are labelled as low byte, colon, high byte. For node ID
                        // 0x0203 (515), lo is 3 and hi is 2, so the label reads enUXCT: 3:2.
                        if (sam.Data.SAMDeviceType == EnumSamDeviceType.enUXCT)
                        {
                            UInt16 num = sam.Data.SAM_NODE_ID;
                            UInt16 lo = (UInt16)(num & 0x00FF);
                            UInt16 hi = (UInt16)((num & 0xFF00) >> 8);
                            nodeIDstr = lo.ToString().Trim() + ":" + hi.ToString().Trim();
                        }

                        // The HWViewNode is built with the SAM hardware type and the SAM's node
                        // ID, and is never marked as having temperature monitoring.
                        HWViewNode hwNode =
                            new HWViewNode(Enum_HardwareType.enSAM, sam.Data.SAM_NODE_ID, devName + string.Format(": {0}", nodeIDstr), sam.Data.SAMDeviceType, false);

                        hwNode.StringID = stringID;
                        hwNode.BatteryID = batteryID;
                        // The Tag keeps the SAMBO, so click handling and GetSelectedString can
                        // reach the VOW record behind the node.
                        hwNode.Tag = sam;
                        hwNode.SAMDeviceType = sam.Data.SAMDeviceType;

                        // The state shown on the map follows the ID check above, not the lookup
                        // result.
                        if (foundStringAssignment)
                            hwNode.State = HWViewNode.Enum_State.enAssigned;
                        else
                            hwNode.State = HWViewNode.Enum_State.enUnassigned;

                        // Add the existing hw view Row?
                        if ((lastDeviceType != sam.Data.SAMDeviceType) || (sam.Data.SAMDeviceType == EnumSamDeviceType.UXSM))
                        {
                            // A new row starts when the device type changes or the SAM is a UXSM.
                            // Every UXSM therefore gets its own row, while consecutive SAMs of
                            // another type share one. Types UXSM, UXSM, UXCT, UXCT, UXBM50 give
                            // four rows, with the two UXCTs together.
                            if (null != currentRow)
                            {
                                // The finished row is added before currentRow is replaced by the
                                // new one.
                                AddHWRowCheckForDups(currentRow);
                            }

                            lastDeviceType = sam.Data.SAMDeviceType;
                            currentRow = new HWViewRow();
                        }

                        // The SAM node joins whichever row is current: a fresh row after a type
                        // change or a UXSM, otherwise the shared row.
                        currentRow.SAMNodes.Add(hwNode);
                        if (sam.Data.SAMDeviceType == EnumSamDeviceType.UXSM && null != currentRow)
                        {
                            // Only UXSM rows get BAM nodes, looked up in the VOW by the SAM node
                            // ID. BAM nodes carry no Tag and a not-defined device type, and they
                            // pass the BAM's CellTempMonPresent flag to the node.
                            bams = vow.FindBAMsBySAMNodeID(sam.Data.SAM_NODE_ID);

                            // Add BAM nodes
                            foreach (BAMBO b in bams)
                            {
                                currentRow.BAMNodes.Add(new HWViewNode(Enum_HardwareType.enBAM, b.Data.BAM_NODE_ID, string.Format("UXBM: {0}", b.Data.BAM_NODE_ID), EnumSamDeviceType.FDM_NOTDEFINED, b.Data.CellTempMonPresent));
                            }
                        }
                    }

                    // Also, the last one done needs to go in...
                    if (null != currentRow)
                    {
                        // The loop adds a row only when the next one starts, so the final row is
                        // added here.
                        AddHWRowCheckForDups(currentRow);
                    }

                    // Selecting row 0 gives the map a default selection whenever any hardware was
                    // found; an empty map keeps its old index.
                    if (m_hardwareConfigWizardView.HardwareMapView.Rows.Count > 0)
                    {
                        m_hardwareConfigWizardView.HardwareMapView.SelectedRowIndex = 0;
                    }

                    // add strings to available list
                    foreach (BatteryBO battery in hw.Batteries)
                    {
                        foreach (var str in battery.Strings)
                        {
                            // make sure not already assigned the string and bo in the list
                            bool found = false;
                            // A string counts as already assigned only when an assigned entry
                            // matches both its battery ID and its string ID, not the string ID
                            // alone.
                            foreach (Startup_BatteryStringData bs in m_hardwareConfigWizardView.AssignStringView.StringsAssigned)
                            {
                                if (bs.BatteryID == str.Data.BatteryID && (bs.StringID == str.Data.ID))
                                {
                                    found = true;
                                    break;
                                }
                            }

                            // Available entries leave SamNodeIDAssigned and SamDeviceType unset,
                            // unlike assigned ones.
                            if (!found)
                            {
                                Startup_BatteryStringData bs = new Startup_BatteryStringData();
                                bs.BatteryID = str.Data.BatteryID;
                                bs.BatteryName = battery.Data.Name;
                                bs.StringID = str.Data.ID;
                                bs.StringName = str.Data.Name;
                                bs.CellCapacity = str.Data.CellRating;
                                bs.CellManufacturer = str.Data.CellManufacturer;
                                bs.CellModelNumber = str.Data.CellModelNumber;
                                bs.CellResistance = str.Data.CellMonoBlockbaseLineResistance;
                                bs.MeasurementPoints = str.Data.TotalMeasurementPoints;
                                bs.VoltageAtMeasurementPoints = str.Data.CellMonoBlockVoltage;
                                m_hardwareConfigWizardView.AssignStringView.StringsAvailable.Add(bs);
                            }
                        }
                    }
                }
				
			}
			catch( System.Exception ex)
			{
                // Failures anywhere in the rebuild are logged and swallowed. The lists may then be
                // partly rebuilt, with the remaining entries missing.
                System.Diagnostics.Debug.WriteLine("Exception in PopulateAssignedAndUnassignedStringLists():");
                System.Diagnostics.Debug.WriteLine(ex.ToString());
			}
			finally
			{
                // Runs whether the rebuild finished or threw.
                System.Windows.Forms.Application.UseWaitCursor = false;
			}

		}


		/// <summary>
		/// Runs on the form's thread after the SAM/BAM tables load. It repopulates the lists and
		/// refreshes the assign, map and configuration views. If the user is still on the Home
		/// page, where loading kept Next disabled, it sets the status to ready and re-enables Next.
		/// </summary>
		private void OnSAMBAMTablesLoadedCallback(object sender, EventArgs e)
		{
			
			// Set certain buttons enable...
			PopulateAssignedAndUnassignedStringLists();
			m_hardwareConfigWizardView.AssignStringView.UpdateView();
			m_hardwareConfigWizardView.HardwareMapView.UpdateView();
			m_hardwareConfigWizardView.HardwareConfigView.UpdateView();
			if (m_hardwareConfigWizardView.CurrentPage == Enum_StartupHardwareConfigWizardPage.enHome)
			{
				m_hardwareConfigWizardView.SetStatusText("ready");
				m_hardwareConfigWizardView.SetButtonEnable(Enum_StartupHardwareConfigWizardButtons.enNext, true);
			}
		}

		/// <summary>
		/// The notification can arrive on another thread. The form is taken from the view field,
		/// and the callback is either queued with BeginInvoke or run directly when already on the
		/// form's thread.
		/// </summary>
		private void OnSAMBAMTablesLoaded(object sender, EventArgs e)
		{
            // The view field is cast back to the form because marshalling needs InvokeRequired and
            // BeginInvoke, which the view interface does not provide.
            Form_StartupHardwareConfig form = m_hardwareConfigWizardView as Form_StartupHardwareConfig;

			if (form.InvokeRequired)
			{
                // Mono destroys the handle of a closed wizard (the handler stays registered), and
                // BeginInvoke on it throws inside the controller's request; a closed wizard has
                // nothing left to show.
                if (form.IsHandleCreated)
                    form.BeginInvoke
				    (
					    new EventHandler(OnSAMBAMTablesLoadedCallback),
					    new object[] { sender, e }
				    );
			}
			else
			{
				// Already on the form's thread, so the callback runs synchronously inside the
				// notification.
				OnSAMBAMTablesLoadedCallback(sender, e);
			}
			
		}
		
		/// <summary>
		/// Writes a one-line caption for the map's selected node: the battery and string names when
		/// assigned, otherwise the device type followed by Unassigned. With no selection the
		/// caption is emptied.
		/// </summary>
		private void UpdateStringAssignmentTitle()
		{
			// The null check comes before the VOW check, so the caption is cleared even when the
			// VOW is missing.
			HWViewNode selectedNode = m_hardwareConfigWizardView.HardwareMapView.SelectedHardwareNode;
			if (null == selectedNode)
			{
				m_hardwareConfigWizardView.HardwareMapView.Text = "";
				return;
			}

			string strTitle;
			CVOWMgr vow = SystemController.SystemControllerClass.Instance.VOW;
			if (null == vow)
			{
				System.Diagnostics.Debug.WriteLine("Internal ERROR, VOW is NULL");
				return;
			}

			// SAMDeviceType.ToString gives the enum member name, such as UXSM, which is placed in
			// the caption.
			string polledDeviceType = selectedNode.SAMDeviceType.ToString();
			// Counts the BAMs whose assignment matches the node's battery and string IDs.
			int foundBams = vow.FindBAMsByAssignment(selectedNode.BatteryID, selectedNode.StringID).Count;

			if (selectedNode.State == HWViewNode.Enum_State.enAssigned)
			{
				// Missing battery or string records are replaced by default-constructed objects,
				// so the name lookups still run. The caption then shows whatever names those
				// defaults carry.
				BatteryBO bat = vow.FindBatteryByID(selectedNode.BatteryID);
				if (null == bat)
					bat = new BatteryBO();

				StringBO str = vow.FindBatteryString(selectedNode.BatteryID, selectedNode.StringID);
				if (null == str)
					str = new StringBO();

				// For a UXSM assigned to battery B1, string S2, the caption reads: 1 UXSM Assigned
				// to Battery B1' String 'S2'.
				strTitle = string.Format("1 " + polledDeviceType + " Assigned to Battery {0}' String '{1}'", bat.Data.Name, str.Data.Name);
			}
			else
			{
				// For an unassigned UXCT node the caption reads: 1 enUXCT Unassigned.
				strTitle = string.Format("1 " + polledDeviceType + " Unassigned.", foundBams);
			}


			m_hardwareConfigWizardView.HardwareMapView.Text = strTitle;

		}

		/// <summary>
		/// Left clicks on a SAM node only check that its Tag holds a SAMBO. Selection changes
		/// themselves arrive through OnSelectedHardwareNodeIDChanged, not through this handler.
		/// </summary>
		private void HardwareMapView__HWViewNodeMouseClick(object sender, HWViewNodeMouseClickEventArgs e)
		{
            // Right clicks return before the VOW is even looked up.
            if (e.Button == MouseButtons.Right) return;

			CVOWMgr vow = SystemController.SystemControllerClass.Instance.VOW;
			if (null == vow)
			{
				System.Diagnostics.Debug.WriteLine("Internal ERROR, VOW is NULL");
				return;
			}
			
			SAMBO s = null;
			
			// Only SAM nodes carry a SAMBO in Tag. BAM clicks are ignored.
			switch (e.HWViewNode.HardwareType)
			{
				// BAM nodes are built without a Tag, so there is no SAMBO to reach from them.
				case Enum_HardwareType.enBAM:
                    return;

				case Enum_HardwareType.enSAM:
					s = e.HWViewNode.Tag as SAMBO;
					break;
				
                default:
					return;
			}
			
			// A SAM node without a SAMBO Tag is only reported to debug output; nothing else
			// depends on s here.
			if (null == s)
			{
				System.Diagnostics.Debug.WriteLine("Internal ERROR, SAM is NULL");
			}

		}

        /// <summary>
        /// Event handler for Node Configuration Index change. Not used now.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HardwareConfigView_OnNodeConfigIndexChangedByUser(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Copies the configuration view's selection into the change view and refreshes it. A null
        /// selection leaves the change view showing its previous node.
        /// </summary>
        private void HardwareConfigView_OnSelectedHardwareNodeIDChanged(object sender, EventArgs e)
        {
            HWViewNode seletedNode = m_hardwareConfigWizardView.HardwareConfigView.SelectedHardwareNode;
            if (seletedNode == null) return;
            m_hardwareConfigWizardView.ChangeHWConfigView.SelectedNode = seletedNode;
            m_hardwareConfigWizardView.ChangeHWConfigView.UpdateView();
        }

		/// <summary>
		/// Ignores null and unassigned selections. For an assigned node it selects the first
		/// assigned entry whose StringID matches, comparing string IDs only. On the intertier page
		/// it also reloads the cells for the node's battery and string and refreshes the intertier
		/// editor.
		/// </summary>
		private void HardwareMapView_OnSelectedHardwareNodeIDChanged(object sender, EventArgs e)
		{
			HWViewNode selectedNode = m_hardwareConfigWizardView.HardwareMapView.SelectedHardwareNode;
            if (null == selectedNode || selectedNode.State == HWViewNode.Enum_State.enUnassigned) return;
			
			// Only the string ID is compared. Two batteries each having a string with the same ID
			// select whichever assigned entry comes first.
			UInt16 sId = selectedNode.StringID;
			for (int i = 0; i < m_hardwareConfigWizardView.AssignStringView.StringsAssigned.Count; i++)
			{
				if (m_hardwareConfigWizardView.AssignStringView.StringsAssigned[i].StringID == sId)
				{
					m_hardwareConfigWizardView.AssignStringView.StringsAssignedSelectedIdx = i;
					m_hardwareConfigWizardView.AssignStringView.UpdateView();
					break;
				}
			}
            // The cell list follows the map selection only on the intertier page; on other pages
            // cellBOList keeps its previous value.
            if (m_hardwareConfigWizardView.CurrentPage == Enum_StartupHardwareConfigWizardPage.enAssignIntertier)
            {
                // The node's own battery and string IDs are used here; GetSelectedString instead
                // reads the VOW record in the Tag.
                cellBOList = GetListCellBO(selectedNode.BatteryID, selectedNode.StringID);
                m_assignIntertierMod.CellList = cellBOList;
                m_assignIntertierMod.UpdateView();
            }
		}
		
		/// <summary>
		/// Removes the hardware assignment of the selected assigned string. The hardware request
		/// goes first. Only on success do the map nodes, both view lists and the VOW records
		/// change, so a failed request leaves everything as it was and only shows an error status.
		/// </summary>
		private void AssignStringView_OnUnassignSelected(object sender, EventArgs e)
		{

			// Set before validation, so even a press with nothing selected marks the wizard dirty.
			m_isDirty = true;
			
			// Both views push their state before the selected index is read below.
			m_hardwareConfigWizardView.AssignStringView.UpdateData();
			m_hardwareConfigWizardView.HardwareMapView.UpdateData();

			int assignedIdx = m_hardwareConfigWizardView.AssignStringView.StringsAssignedSelectedIdx;
			// A negative index means nothing is selected. The message then depends on whether any
			// assigned strings exist at all.
			if (assignedIdx < 0)
			{
				Form_ThemeMessageBox frmMsg = new Form_ThemeMessageBox();
				frmMsg.BoxType = Form_ThemeMessageBox.MsgBoxType.OK;
				
				if (m_hardwareConfigWizardView.AssignStringView.StringsAssigned.Count > 0)
				{
					frmMsg.StatusText = "Select the Battery String to remove UXSM/UXBM assignment.";                
				}
				else
				{
					frmMsg.StatusText = "No Battery Strings have been assigned, yet.";
				}
				frmMsg.ShowDialog();
                return;
			}

			// The request takes battery, string and node IDs from the selected entry before
			// anything is modified, so the VOW update below still has the original node ID.
			StringAssignmentReq req = new StringAssignmentReq();
			req.BatteryID = m_hardwareConfigWizardView.AssignStringView.StringsAssigned[assignedIdx].BatteryID;
            req.StringID = m_hardwareConfigWizardView.AssignStringView.StringsAssigned[assignedIdx].StringID;
			req.SamNodeID = m_hardwareConfigWizardView.AssignStringView.StringsAssigned[assignedIdx].SamNodeIDAssigned;
			
			StringAssignmentRsp rsp = new StringAssignmentRsp();
			// Only the request's success flag decides the outcome; rsp is used just for the error
			// text.
			bool rc = HALSetupMode.Instance.StringAssignmentRemove(req, ref rsp);
			if (rc)
			{
				// Move up
                if (assignedIdx >= 0 && assignedIdx < m_hardwareConfigWizardView.AssignStringView.StringsAssigned.Count)
                {
                    // Clearing the node link before the entry moves back to the available list
                    // leaves no stale UXSM node on an available string.
                    m_hardwareConfigWizardView.AssignStringView.StringsAssigned[assignedIdx].SamNodeIDAssigned = 0;
                }

				// Unassign equipment...
				for (int i = 0; i < m_hardwareConfigWizardView.HardwareMapView.Rows.Count; i++)
				{
					// Map SAM nodes are matched by battery and string ID. The break leaves only
					// the inner loop, so each row clears at most one matching node but every row
					// is scanned.
					for (int j = 0; j < m_hardwareConfigWizardView.HardwareMapView.Rows[i].SAMNodes.Count; j++)
					{
						if 
							(
								(m_hardwareConfigWizardView.HardwareMapView.Rows[i].SAMNodes[j].BatteryID == req.BatteryID)
									&&
								(m_hardwareConfigWizardView.HardwareMapView.Rows[i].SAMNodes[j].StringID == req.StringID)
							)
						{
							m_hardwareConfigWizardView.HardwareMapView.Rows[i].SAMNodes[j].State = HWViewNode.Enum_State.enUnassigned;
                            m_hardwareConfigWizardView.HardwareMapView.Rows[i].SAMNodes[j].BatteryID = 0;
                            m_hardwareConfigWizardView.HardwareMapView.Rows[i].SAMNodes[j].StringID = 0;
							break;
						}
					}

				}
				
				// The entry is appended to the available list before RemoveAt, since both read the
				// same index. The new available selection is the last slot: with 3 available
				// entries before, the index becomes 3.
				m_hardwareConfigWizardView.AssignStringView.StringsAvailable.Add(m_hardwareConfigWizardView.AssignStringView.StringsAssigned[assignedIdx]);
                m_hardwareConfigWizardView.AssignStringView.StringsAvailableSelectedIdx = m_hardwareConfigWizardView.AssignStringView.StringsAvailable.Count - 1;
				m_hardwareConfigWizardView.AssignStringView.StringsAssigned.RemoveAt(assignedIdx);
				
				
				// Sets the VOW SAM, and for a UXSM the BAMs in its row, to IDs 0 and marks the map
				// node unassigned. The lookup uses req.SamNodeID, captured before the entry's node
				// ID was zeroed.
				VOWUpdateStringAssignment(req.BatteryID, req.StringID, req.SamNodeID, false);
				
				UpdateStringAssignmentTitle();
				m_hardwareConfigWizardView.AssignStringView.UpdateView();
				m_hardwareConfigWizardView.HardwareMapView.UpdateView();

                // The success text goes to both the status bar and the log at warning level.
                string strInfo = string.Format("OK, removed assignment for Battery ID: '{0}' String ID: '{1}' UXSM Node ID: '{2}'", req.BatteryID, req.StringID, req.SamNodeID);
                m_hardwareConfigWizardView.SetStatusText(strInfo);
                CHardwareStartupMgr.LogFileWrite(strInfo, Enum_LogLevel.enWarning);
			}
			else
			{
				string strErr = string.Format("Removal of string assignment failed. i/o error: {0}", rsp.ToString());
				m_hardwareConfigWizardView.SetStatusText(strErr);
                CHardwareStartupMgr.LogFileWrite(strErr, Enum_LogLevel.enError);
			}

		}

		/// <summary>
		/// Assigns the selected available string to the selected SAM node. Four checks run in
		/// order: a string is selected, a SAM node is selected, a map row is selected, and the node
		/// is not already assigned. Each failure shows a message and returns. Measurement points
		/// are then compared, with a reconfiguration dialog and a confirmation on mismatch, before
		/// the hardware request is sent.
		/// </summary>
		private void AssignStringView_OnAssignSelected(object sender, EventArgs e)
		{

			// Set before any check, so a press that fails validation or is declined still marks
			// the wizard dirty.
			m_isDirty = true;
			
			m_hardwareConfigWizardView.AssignStringView.UpdateData();
			m_hardwareConfigWizardView.HardwareMapView.UpdateData();

			// Read after UpdateData, so it reflects the user's current choice in the available
			// list.
			int strIdx = m_hardwareConfigWizardView.AssignStringView.StringsAvailableSelectedIdx;
            if (strIdx < 0)
            {
                Form_ThemeMessageBox frm1 = new Form_ThemeMessageBox();
                frm1.BoxType = Form_ThemeMessageBox.MsgBoxType.OK;
                frm1.StatusText = "Select the Battery String you want to assign";
                frm1.ShowDialog();
                return;
            }

            StringAssignmentReq req = new StringAssignmentReq();
			req.BatteryID = m_hardwareConfigWizardView.AssignStringView.StringsAvailable[strIdx].BatteryID;
			req.StringID = m_hardwareConfigWizardView.AssignStringView.StringsAvailable[strIdx].StringID;

			// Clicking a BAM or having no selection fails here, before the row index is checked.
			if (m_hardwareConfigWizardView.HardwareMapView.SelectedHardwareType != Enum_HardwareType.enSAM)
			{
				Form_ThemeMessageBox frm = new Form_ThemeMessageBox();
				frm.BoxType = Form_ThemeMessageBox.MsgBoxType.OK;
                frm.StatusText = "Select the hardware devices you want the Battery String assigned to." + Environment.NewLine + "If you do not see the correct hardware nodes go back to the previous wizard page to re-configure.";
				frm.ShowDialog();
                return;
			}
			
			// A negative row index means no map row is selected. The message then depends on
			// whether any hardware rows exist at all.
			int selNodeRowIdx = m_hardwareConfigWizardView.HardwareMapView.SelectedRowIndex;
			if (selNodeRowIdx < 0)
			{
				Form_ThemeMessageBox frm = new Form_ThemeMessageBox();
				frm.BoxType = Form_ThemeMessageBox.MsgBoxType.OK;
				if (m_hardwareConfigWizardView.HardwareMapView.Rows.Count > 0)
				{
                    frm.StatusText = "Select the UXSM/UXBMs devices you want the Battery String assigned to." + Environment.NewLine + "If you do not see the correct hardware nodes go back to the previous wizard page to re-configure.";
				}
				else
				{
                    frm.StatusText = "No UXSM/UXBM devices have been discovered, yet." + Environment.NewLine + "Go back to the previous wizard page to re-configure the network.";
				}
				frm.ShowDialog();
                return;
			}

            // A node already carrying an assignment must be unassigned first; its current battery
            // and string IDs are shown in the message.
            if (m_hardwareConfigWizardView.HardwareMapView.SelectedHardwareNode.State == HWViewNode.Enum_State.enAssigned)
			{
                Form_ThemeMessageBox frm = new Form_ThemeMessageBox();
                frm.BoxType = Form_ThemeMessageBox.MsgBoxType.OK;
                frm.StatusText = 
                    string.Format
                    (
                      "The selected device(s) have already been assigned to Battery ID '{0}' String ID '{1}'",
                      m_hardwareConfigWizardView.HardwareMapView.SelectedHardwareNode.BatteryID,
                      m_hardwareConfigWizardView.HardwareMapView.SelectedHardwareNode.StringID
                    );                
				frm.ShowDialog();
                return;
			}
            

            // The request targets the selected SAM node. For a UXSM, the BAMs hanging under it
            // supply the count of monitored cells.
            req.SamNodeID = m_hardwareConfigWizardView.HardwareMapView.SelectedHardwareNode.NodeID;

            // For example, BAMs monitoring 12, 12 and 6 cells give a required count of 30, which
            // is compared against a string set up with 24 measurement points.
            CountMeasurementPoints(req, selNodeRowIdx);

            // On a mismatch the user can reconfigure the node's BAMs in a modal dialog, after
            // which both counts are taken again from the VOW and the view.
            if (n_allBAMsMeasPointsOnString != n_stringMeasPoints)
            {
                
                string devName = m_hardwareConfigWizardView.HardwareMapView.SelectedHardwareNode.SAMDeviceType.ToString();
                // The dialog is told whether the node is a UXSM or UXBM50, as opposed to other
                // device types such as UXCT.
                bool isUXSM_UXBM = (m_hardwareConfigWizardView.HardwareMapView.SelectedHardwareNode.SAMDeviceType == EnumSamDeviceType.UXBM50 || m_hardwareConfigWizardView.HardwareMapView.SelectedHardwareNode.SAMDeviceType == EnumSamDeviceType.UXSM);
                Form_ReconfigBAMSDuringDiscovery bamReconfig = new Form_ReconfigBAMSDuringDiscovery(req.SamNodeID, devName.Trim(), isUXSM_UXBM);  // UXSM with id
                bamReconfig.ShowDialog();
                CountMeasurementPoints(req, selNodeRowIdx);
                
            }

            string strQ;
            // A mismatch that survives reconfiguration asks Yes or No in both directions with the
            // same text. Any answer other than Yes abandons the assignment without a hardware
            // request. With 30 required and 24 set up, the second branch asks.
            if (n_allBAMsMeasPointsOnString < n_stringMeasPoints)
            {
                Form_ThemeMessageBox frmMsgBox = new Form_ThemeMessageBox();
                frmMsgBox.BoxType = Form_ThemeMessageBox.MsgBoxType.YES_NO;
                frmMsgBox.ICON = Form_ThemeMessageBox.IconEnum.ICON_OK;
                // The box and its text area each grow by a fifth to fit the two-line question; for
                // example, a 200-pixel box becomes 240.
                frmMsgBox.Height += (int)(0.2 * frmMsgBox.Height);
                frmMsgBox.StatusTextBoxHeight += (int)(0.2 * frmMsgBox.StatusTextBoxHeight);
                strQ = "The Battery String you want to assign is setup with ";
                strQ += n_stringMeasPoints;
                strQ += " measurement points but the selected configuration requires ";
                strQ += n_allBAMsMeasPointsOnString;
                strQ += " measurement points.";
                strQ += Environment.NewLine;
                strQ += "Continue anyway?";
                frmMsgBox.StatusText = strQ;
                DialogResult result = frmMsgBox.ShowDialog();


                // Declining leaves the lists, the map and the VOW untouched, apart from the dirty
                // flag set earlier.
                if (result != DialogResult.Yes)
                {
                    return;
                }
            }
            else if (n_allBAMsMeasPointsOnString > n_stringMeasPoints)
            {
                Form_ThemeMessageBox frmMsgBox = new Form_ThemeMessageBox();
                frmMsgBox.BoxType = Form_ThemeMessageBox.MsgBoxType.YES_NO;
                frmMsgBox.ICON = Form_ThemeMessageBox.IconEnum.ICON_OK;
                frmMsgBox.Height += (int)(0.2 * frmMsgBox.Height);
                frmMsgBox.StatusTextBoxHeight += (int)(0.2 * frmMsgBox.StatusTextBoxHeight);
                strQ = "The Battery String you want to assign is setup with ";
                strQ += n_stringMeasPoints;
                strQ += " measurement points but the selected configuration requires ";
                strQ += n_allBAMsMeasPointsOnString;
                strQ += " measurement points.";
                strQ += Environment.NewLine;
                strQ += "Continue anyway?";
                frmMsgBox.StatusText = strQ;
                DialogResult result = frmMsgBox.ShowDialog();


                if (result != DialogResult.Yes)
                {
                    return;
                }
            }
            
			// The hardware is asked first. The view lists, the map node and the VOW change only
			// after it reports success.
			StringAssignmentRsp rsp = new StringAssignmentRsp();
			bool rc = HALSetupMode.Instance.StringAssignment(req, ref rsp);
			if (rc)
			{
                // The entry records its node before moving to the assigned list, so selecting it
                // there later can highlight that node on the map.
                m_hardwareConfigWizardView.AssignStringView.StringsAvailable[strIdx].SamNodeIDAssigned = req.SamNodeID;
                m_hardwareConfigWizardView.HardwareMapView.SelectedHardwareNode.NodeID = req.SamNodeID;
                m_hardwareConfigWizardView.HardwareMapView.SelectedHardwareNode.State = HWViewNode.Enum_State.enAssigned;
                m_hardwareConfigWizardView.HardwareMapView.SelectedHardwareNode.BatteryID = req.BatteryID;
				m_hardwareConfigWizardView.HardwareMapView.SelectedHardwareNode.StringID = req.StringID;
				
				// The entry is added to the assigned list before RemoveAt on the available list,
				// because both use the same entry. The assigned selection moves to the appended
				// last slot.
				m_hardwareConfigWizardView.AssignStringView.StringsAssigned.Add(m_hardwareConfigWizardView.AssignStringView.StringsAvailable[strIdx]);
				m_hardwareConfigWizardView.AssignStringView.StringsAssignedSelectedIdx = m_hardwareConfigWizardView.AssignStringView.StringsAssigned.Count - 1;
				m_hardwareConfigWizardView.AssignStringView.StringsAvailable.RemoveAt(strIdx);
				
				// Writes the battery and string IDs into the VOW SAM and, for a UXSM, into every
				// BAM in the same map row.
				VOWUpdateStringAssignment(req.BatteryID, req.StringID, req.SamNodeID, true);

				UpdateStringAssignmentTitle();
				m_hardwareConfigWizardView.AssignStringView.UpdateView();
				m_hardwareConfigWizardView.HardwareMapView.UpdateView();

                string strInfo = string.Format("Success. Assignment for Battery ID: '{0}' String ID: '{1}' UXSM Node ID: '{2}'", req.BatteryID, req.StringID, req.SamNodeID);
                m_hardwareConfigWizardView.SetStatusText(strInfo);
                CHardwareStartupMgr.LogFileWrite(strInfo, Enum_LogLevel.enWarning);
			}
			else
			{
				string strErr = string.Format("String assignment failed. i/o error: {0}", rsp.ToString());
				m_hardwareConfigWizardView.SetStatusText(strErr);
                CHardwareStartupMgr.LogFileWrite(strErr, Enum_LogLevel.enError);
			}
		}

        /// <summary>
        /// Sums CellCountMonitored over the VOW BAMs found for req.SamNodeID into
        /// n_allBAMsMeasPointsOnString. It also reads the selected available string's
        /// MeasurementPoints into n_stringMeasPoints. The idxStr argument is replaced by the view's
        /// available-string selection before it is used.
        /// </summary>
        private void CountMeasurementPoints(StringAssignmentReq req, int  idxStr)
        {
            try
            {
                // Reset before the lookup, so a null BAM list leaves the required count at 0.
                n_allBAMsMeasPointsOnString = 0;
                // Stored in the shared bams field, replacing the list from any earlier count.
                bams = SystemController.SystemControllerClass.Instance.VOW.FindBAMsBySAMNodeID(req.SamNodeID);
                if (bams != null)
                {
                    foreach (BAMBO b in bams)
                    {
                        n_allBAMsMeasPointsOnString += b.Data.CellCountMonitored;
                    }
                }

                // An index outside the available list leaves n_stringMeasPoints at its value from
                // the previous call.
                idxStr = m_hardwareConfigWizardView.AssignStringView.StringsAvailableSelectedIdx;
                if (idxStr >= 0 && idxStr < m_hardwareConfigWizardView.AssignStringView.StringsAvailable.Count)
                {
                    n_stringMeasPoints = m_hardwareConfigWizardView.AssignStringView.StringsAvailable[idxStr].MeasurementPoints;
                }
            }
            catch (Exception ex)
            {
                // An exception leaves whatever partial sum and string count had been reached when
                // it was thrown.
                Trace.WriteLine(ex.ToString());
            }
        }

		/// <summary>
		/// Empty body; data changes in the assign string view trigger nothing here.
		/// </summary>
		private void AssignStringView_DataChangedEvent(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Empty body; selecting an available string only matters when Assign is pressed.
		/// </summary>
		private void AssignStringView_OnStringsAvailableSelected(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Highlights on the map the SAM node recorded in the selected assigned entry. The break
		/// leaves only the inner loop, so later rows are still searched; if several nodes share
		/// that node ID, the last one found stays selected.
		/// </summary>
		private void AssignStringView_OnStringsAssignedSelected(object sender, EventArgs e)
		{
			int idxAssigned, idxRow, i;
            Startup_BatteryStringData bsd = null;
			HWViewRow hwRow;

			// Minus one means no assigned entry is selected, and the map is left as it is.
			idxAssigned = m_hardwareConfigWizardView.AssignStringView.StringsAssignedSelectedIdx;
			if (idxAssigned > -1)
			{
                bsd = m_hardwareConfigWizardView.AssignStringView.StringsAssigned[idxAssigned];

				// Locate and Highlight the target table row...
				
				// select row
				for (idxRow = 0; idxRow < m_hardwareConfigWizardView.HardwareMapView.Rows.Count; idxRow++)
				{
					hwRow = m_hardwareConfigWizardView.HardwareMapView.Rows[idxRow];
					for (i = 0; i < hwRow.SAMNodes.Count; i++)
					{
						// An entry whose SamNodeIDAssigned matches no node leaves the map
						// selection unchanged.
						if (hwRow.SAMNodes[i].NodeID == bsd.SamNodeIDAssigned)
						{
							m_hardwareConfigWizardView.HardwareMapView.SelectedHardwareNode = hwRow.SAMNodes[i];
							m_hardwareConfigWizardView.HardwareMapView.SelectedHardwareNode.NodeID = hwRow.SAMNodes[i].NodeID;
							m_hardwareConfigWizardView.HardwareMapView.SelectedHardwareNodeID = hwRow.SAMNodes[i].NodeID;
							m_hardwareConfigWizardView.HardwareMapView.SelectedHardwareType = Enum_HardwareType.enSAM;
							m_hardwareConfigWizardView.HardwareMapView.UpdateView();
							break;
						}
					}

				}
			}

		}

		/// <summary>
		/// Sets the page help first, then chooses between a ready page and a loading page depending
		/// on whether VOW population is running.
		/// </summary>
		private void m_hardwareConfigWizardView_OnHomePage_Load(object sender, EventArgs e)
		{
			LoadHelpTextForCurrentWizardPage();
			
			// While population runs, Next stays disabled with a loading status; the tables-loaded
			// callback later enables it if this page is still shown.
			if (!StatusUpdateClass.Instance.VowPopulationInProgress)
			{
				m_hardwareConfigWizardView.SetWizardPageTitle("Welcome");
				m_hardwareConfigWizardView.SetStatusText("ready");
				m_hardwareConfigWizardView.SetButtonEnable(Enum_StartupHardwareConfigWizardButtons.enNext, true);
				
				string strTitle;
			
				strTitle = "Hardware Configuration\n\n";
                strTitle += "The startup wizard resets the hardware configuration setup, verifies the hardware components and sets up other user settings for the battery monitor operation.\n\n";
				strTitle += "To begin, click Next.\n\n";
				

				// Replaces the help just set by LoadHelpTextForCurrentWizardPage with the same
				// wording, using single newline breaks.
				m_hardwareConfigWizardView.SetWizardPageHelp(strTitle, false);
				
				m_hardwareConfigWizardView.AssignStringView.UpdateView();
				
			}
			else
			{
				m_hardwareConfigWizardView.SetStatusText("loading data, please wait...");
				m_hardwareConfigWizardView.SetButtonEnable(Enum_StartupHardwareConfigWizardButtons.enNext, false);
			}
		}

        /// <summary>
        /// Leaving the hardware configuration page with pending config index changes brings up an
        /// Apply prompt. No discards them; any other answer applies them through
        /// ChangeHWConfigView_OnApplyConfigChanges. The page then moves to string assignment in
        /// every case.
        /// </summary>
        void m_hardwareConfigWizardView_OnConfigHWPage_NextSelected(object sender, EventArgs e)
        {
            // Only config index changes are counted here; pending frequency changes alone produce
            // no prompt.
            if (0 != m_hardwareConfigWizardView.ChangeHWConfigView.NodeConfigIndexChanges.GetNodeConfigChangeData().Count)
            {
                Form_ThemeMessageBox messageBox = new Form_ThemeMessageBox();
                messageBox.BoxType = Form_ThemeMessageBox.MsgBoxType.YES_NO;
                messageBox.ICON = Form_ThemeMessageBox.IconEnum.ICON_OK;
                messageBox.StatusText = "Apply changes?";
                DialogResult drslt = messageBox.ShowDialog();
                // Discarding clears the pending changes and refreshes the change view, so its
                // highlights disappear.
                if (drslt == DialogResult.No)
                {
                    m_hardwareConfigWizardView.ChangeHWConfigView.NodeConfigIndexChanges.ClearNodeConfigChanges();
                    m_hardwareConfigWizardView.ChangeHWConfigView.UpdateView();
                }
                else
                {
                    ChangeHWConfigView_OnApplyConfigChanges(this, null);
                }
            }

            // Reached even when some applied changes failed; those stay pending in the change
            // view.
            m_hardwareConfigWizardView.CurrentPage = Enum_StartupHardwareConfigWizardPage.enAssignString;
        }

        /// <summary>
        /// Rebuilds the highlight list from the full set of pending config index changes on every
        /// event, so it always matches what is pending. Each SAMNodeID is narrowed to ushort.
        /// </summary>
        public void ChangeHWConfigView_OnChangeConfigIndexOfNode(object sender, EventArgs e)
        {
            // A new list replaces the old one, so nodes whose changes were removed stop being
            // highlighted.
            m_hardwareConfigWizardView.HardwareConfigView.ChangedNodeHWNodeIDList = new List<ushort>();
            List<NodeConfigNumberChangeData> nodeList = m_hardwareConfigWizardView.ChangeHWConfigView.NodeConfigIndexChanges.GetNodeConfigChangeData();
            foreach(NodeConfigNumberChangeData node in nodeList)
            {
                m_hardwareConfigWizardView.HardwareConfigView.ChangedNodeHWNodeIDList.Add((ushort)node.SAMNodeID);
            }
            m_hardwareConfigWizardView.HardwareConfigView.UpdateView();
        }

        /// <summary>
        /// Same rebuild as for config index changes, but fed from the pending frequency changes
        /// into the frequency highlight list.
        /// </summary>
        public void ChangeHWConfigView_OnChangeChargerFrequencyOfNode(object sender, EventArgs e)
        {
            m_hardwareConfigWizardView.HardwareConfigView.ChangedFrequencyNodeIDList = new List<ushort>();
            List<NodeFrequencyChangeData> nodeList = m_hardwareConfigWizardView.ChangeHWConfigView.NodeConfigIndexChanges.GetNodeFrequencyChangeData();
            foreach (NodeFrequencyChangeData node in nodeList)
            {
                m_hardwareConfigWizardView.HardwareConfigView.ChangedFrequencyNodeIDList.Add((ushort)node.SAMNodeID);
            }
            m_hardwareConfigWizardView.HardwareConfigView.UpdateView();
        }

        /// <summary>
        /// Rediscover the selected UXCT node.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void ChangeHWConfigView_OnUXCTRediscover(object sender, EventArgs e)
        {
            // RediscoverUXCT receives the node's MMX address.
            // The one-second sleep blocks the UI thread before the views refresh.
            uint nodeMMX = m_hardwareConfigWizardView.ChangeHWConfigView.SelectedNode.HardwareNodeMMX;
            // The request is addressed by MMX, which is why the node ID read here plays no part.
            uint nodeID = m_hardwareConfigWizardView.ChangeHWConfigView.SelectedNode.NodeID;
            bool commitOk = RediscoverUXCT(nodeMMX);
            Thread.Sleep(1000);

            // Both views refresh after the pause, whatever the rediscovery returned.
            m_hardwareConfigWizardView.ChangeHWConfigView.UpdateView();
            m_hardwareConfigWizardView.HardwareConfigView.UpdateView();
        }

        /// <summary>
        /// Commit changes from Change Hardware Configuration page to the hardware.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void ChangeHWConfigView_OnApplyConfigChanges(object sender, EventArgs e)
        {
            // Both pending sets are read once at the start; changes queued while the requests run
            // are not part of this apply.
            List<NodeConfigNumberChangeData> nodeConfigIndexChanges = m_hardwareConfigWizardView.ChangeHWConfigView.NodeConfigIndexChanges.GetNodeConfigChangeData();
            List<NodeFrequencyChangeData> nodeFreqChanges = m_hardwareConfigWizardView.ChangeHWConfigView.NodeConfigIndexChanges.GetNodeFrequencyChangeData();

            // With nothing pending, no request is sent and the views are not refreshed.
            if (nodeConfigIndexChanges.Count == 0 && 0 == nodeFreqChanges.Count) return;
            
            int failureCount = 0;
            bool isChargerModuleInvolved = false;
            bool isSAMModuleInvolved = false;
            List<int> configUpdatedNodeIDList = new List<int>();
            List<int> configUpdateSAMIDList = new List<int>();
            List<int> freqUpdateSAMIDList = new List<int>();
            List<uint> configUpdatedNodeMMXList = new List<uint>();
            List<uint> freqUpdatedNodeMMXList = new List<uint>();
            CVOWMgr vow = SystemController.SystemControllerClass.Instance.VOW;
            // Each config index change is sent to the MMX of the SAM found in the VOW by node ID.
            // Successes are recorded by MMX and SAM ID, failures are counted, and non-UXCT
            // successes are listed for a configuration read-back.
            foreach (NodeConfigNumberChangeData node in nodeConfigIndexChanges)
            {
                uint nodeID = vow.FindSAMByNodeID((UInt16)node.SAMNodeID).Data.SAM_NODE_ID;
                uint nodeMMX = vow.FindSAMByNodeID((UInt16)node.SAMNodeID).Data.MMX;
                // CommitHWConfigChanges passes only the low 16 bits of both the MMX and the new
                // index.
                bool commitOK = CommitHWConfigChanges(nodeMMX, node.NewConfigNumber);
                if (!commitOK) failureCount++;
                else
                {
                    configUpdatedNodeMMXList.Add(nodeMMX);
                    configUpdateSAMIDList.Add((int)nodeID);
                    // UXCT nodes are kept out of the read-back list; every other device type with
                    // a successful change is read back below.
                    if (node.SamDeviceType == EnumSamDeviceType.enUXCT) isChargerModuleInvolved = true;
                    else
                    {
                        configUpdatedNodeIDList.Add((int)nodeID);
                    }
                }
            }

            // Frequency changes follow the same pattern, also addressed by MMX, with each success
            // recorded under its SAM ID.
            foreach (NodeFrequencyChangeData node in nodeFreqChanges)
            {
                uint nodeMMX = vow.FindSAMByNodeID((UInt16)node.SAMNodeID).Data.MMX;
                uint nodeID = vow.FindSAMByNodeID((UInt16)node.SAMNodeID).Data.SAM_NODE_ID;
                bool commitOK = CommitHWFrequencyChanges(nodeMMX, (int)node.NewFrequency);
                if (!commitOK) failureCount++;
                else
                {
                    freqUpdatedNodeMMXList.Add(nodeMMX);
                    isSAMModuleInvolved = true;
                    freqUpdateSAMIDList.Add((int)nodeID);
                }
            }

            // Only successful changes leave the pending sets. Failed ones stay highlighted and are
            // sent again on the next Apply or Next.
            m_hardwareConfigWizardView.ChangeHWConfigView.NodeConfigIndexChanges.RemoveConfigChanges(configUpdateSAMIDList);
            m_hardwareConfigWizardView.ChangeHWConfigView.NodeConfigIndexChanges.RemoveFreqChanges(freqUpdateSAMIDList);



            // Each non-UXCT node whose config index changed is read back from the hardware,
            // followed by every BAM the VOW lists under it.
            if (configUpdatedNodeIDList.Count > 0 || isSAMModuleInvolved)
            {
                foreach (int samID in configUpdatedNodeIDList)
                {
                    // The VOW SAM and BAM records supply the MMX addresses for the read requests.
                    SAMBO vowSAM = vow.FindSAMByNodeID((UInt16)samID);
                    List<BAMBO> vowBAMs = vow.FindBAMsBySAMNodeID((UInt16)samID);
                    bool isSuccess = ReadSAMFullConfiguration(vowSAM);
                    foreach (BAMBO vowBAM in vowBAMs)
                    {
                        isSuccess = ReadBAMFullConfiguration(vowBAM);
                    }
                }
            }
            // Refreshing both views after removal clears the highlights of the changes that were
            // applied.
            m_hardwareConfigWizardView.ChangeHWConfigView.UpdateView();
            m_hardwareConfigWizardView.HardwareConfigView.UpdateView();
        }


		/// <summary>
		/// Next on Home always goes to Auto Configuration; this page needs no data.
		/// </summary>
		private void m_hardwareConfigWizardView_OnHomePage_NextSelected(object sender, EventArgs e)
		{
            // Back handlers each step one page toward Home. Add New Hardware success instead jumps
            // straight to string assignment.
            m_hardwareConfigWizardView.CurrentPage = Enum_StartupHardwareConfigWizardPage.enAutoConfigStart;
		}

		/// <summary>
		/// Closes only when PromptUserToCloseWizard agrees; every page's Close handler follows this
		/// pattern.
		/// </summary>
		private void m_hardwareConfigWizardView_OnHomePage_CloseSelected(object sender, EventArgs e)
		{
			
			//  Prompt user if close before done...
			bool closeOK = PromptUserToCloseWizard();

			// Close the wizard form...
			if (closeOK)
			{
				m_hardwareConfigWizardView.CloseView();
			}
			
		}

        private void m_hardwareConfigWizardView_OnConfigHWPage_CloseSelected(object sender, EventArgs e)
        {

            //  Prompt user if close before done...
            bool closeOK = PromptUserToCloseWizard();

            // Close the wizard form...
            if (closeOK)
            {
                m_hardwareConfigWizardView.CloseView();
            }

        }

		/// <summary>
		/// Sends an add-new-hardware request. Success moves directly to string assignment, skipping
		/// the hardware configuration page that Next and Rebuild lead to. On failure the page stays
		/// and the response appears in the status bar and the log.
		/// </summary>
		private void m_hardwareConfigWizardView_OnAutoConfigStartPage_AddNewHardwareSelected(object sender, EventArgs e)
		{
			// Required on Add New Hardware
			m_isDirty = true;
			
			// Add new hardware..
			CAbsHWResponse response = new CAbsHWResponse();
			string strInfo;
						
			// The response object is filled by the call and used only for the failure text.
			bool rc = HALSetupMode.Instance.AddNewHardware(ref response);
			System.Diagnostics.Debug.WriteLine("rc="+rc);
			if (rc)
			{
                strInfo = "Add Hardware request has been sent";
                m_hardwareConfigWizardView.SetStatusText(strInfo);
                CHardwareStartupMgr.LogFileWrite(strInfo, Enum_LogLevel.enWarning);
                // String assignment then repopulates its lists from the VOW on load.
                m_hardwareConfigWizardView.CurrentPage = Enum_StartupHardwareConfigWizardPage.enAssignString;
			}
			else
			{
				strInfo = string.Format("Hardware configuration reset failed. i/o error: {0}", response.ToString());
				m_hardwareConfigWizardView.SetStatusText(strInfo);
                CHardwareStartupMgr.LogFileWrite(strInfo, Enum_LogLevel.enError);
			}
		}

		/// <summary>
		/// Rebuild Network: after a Yes to the data-loss warning, it asks the hardware to reset its
		/// configuration and records the outcome in m_networkIsRebuilt. Success moves on to the
		/// hardware configuration page.
		/// </summary>
		private void m_hardwareConfigWizardView_OnAutoConfigStartPage_ResetSelected(object sender, EventArgs e)
		{
				
			// Required on Rebuild
			m_isDirty = true;
				
			ResetConfigRsp rsp = new ResetConfigRsp();
            string strInfo;
			Form_ThemeMessageBox frmMsg = new Form_ThemeMessageBox();
			frmMsg.BoxType = Form_ThemeMessageBox.MsgBoxType.YES_NO;
			frmMsg.ICON = Form_ThemeMessageBox.IconEnum.ICON_EXCLAMATION;
			frmMsg.StatusText = "Warning:  All battery string related historical data will be deleted.  Additionally, any existing Battery String assignments will be removed.  " +
                            "Are you sure?";
			// Declining returns before the request, leaving the buttons as they were; the dirty
			// flag is already set.
			if (DialogResult.Yes != frmMsg.ShowDialog())
			{
				return;
			}
			
			
			// The reset request is sent to the hardware only after the user confirmed the warning.
			bool rc = HALSetupMode.Instance.ResetHardwareConfiguration(ref rsp);
            // A failed reset also sets the flag back to false, so the Auto Configuration hint can
            // reappear.
            m_networkIsRebuilt = rc;
            System.Diagnostics.Debug.WriteLine("rc=" + rc);
            if (rc)
            {
                strInfo = "Hardware configuration has been reset";
                m_hardwareConfigWizardView.SetStatusText(strInfo);
                CHardwareStartupMgr.LogFileWrite(strInfo, Enum_LogLevel.enWarning);
				
				// Move on to next step..
				m_hardwareConfigWizardView.CurrentPage = Enum_StartupHardwareConfigWizardPage.enHardwareConfig;
			}
			else
			{
				strInfo = string.Format("Hardware configuration reset failed. i/o error: {0}", rsp.ToString());
				m_hardwareConfigWizardView.SetStatusText(strInfo);
                CHardwareStartupMgr.LogFileWrite(strInfo, Enum_LogLevel.enError);
			}

			// Next and Add New Hardware are re-enabled after a reset attempt whether it succeeded
			// or failed.
			m_hardwareConfigWizardView.SetButtonEnable(Enum_StartupHardwareConfigWizardButtons.enNext, true);
			m_hardwareConfigWizardView.SetButtonEnable(Enum_StartupHardwareConfigWizardButtons.enAddNewHardware, true);

		}

        /// <summary>
        /// Sets the title and status, then hides Commit and loads this page's help.
        /// </summary>
        void m_hardwareConfigWizardView_OnConfigHWPage_Load(object sender, EventArgs e)
        {
            m_hardwareConfigWizardView.SetWizardPageTitle("Hardware Configurations");
            m_hardwareConfigWizardView.SetStatusText("ready");
            // Commit is both hidden and disabled here; the intertier page later enables it after
            // edits.
            m_hardwareConfigWizardView.SetButtonVisible(Enum_StartupHardwareConfigWizardButtons.enCommit, false);
            m_hardwareConfigWizardView.SetButtonEnable(Enum_StartupHardwareConfigWizardButtons.enCommit, false);
            LoadHelpTextForCurrentWizardPage();
        }

		/// <summary>
		/// Sets title, status and help, then enables Next and Add New Hardware.
		/// </summary>
		private void m_hardwareConfigWizardView_OnAutoConfigStartPage_Load(object sender, EventArgs e)
		{
			
			m_hardwareConfigWizardView.SetWizardPageTitle("Auto Configuration");
			m_hardwareConfigWizardView.SetStatusText("ready");
            LoadHelpTextForCurrentWizardPage();

            // The hint appears only while no strings are assigned and no rebuild has succeeded in
            // this instance.
            if (m_hardwareConfigWizardView.AssignStringView.StringsAssigned.Count < 1 && !m_networkIsRebuilt)
            {
                m_hardwareConfigWizardView.SetStatusText("No Strings have been assigned, press Rebuild Network.");
            }
            m_hardwareConfigWizardView.SetButtonEnable(Enum_StartupHardwareConfigWizardButtons.enNext, true);
            m_hardwareConfigWizardView.SetButtonEnable(Enum_StartupHardwareConfigWizardButtons.enAddNewHardware, true);

		}

		/// <summary>
		/// Next goes to hardware configuration, the same page a successful rebuild opens.
		/// </summary>
		private void m_hardwareConfigWizardView_OnAutoConfigStartPage_NextSelected(object sender, EventArgs e)
		{
            m_hardwareConfigWizardView.CurrentPage = Enum_StartupHardwareConfigWizardPage.enHardwareConfig;
		}

		private void m_hardwareConfigWizardView_OnAutoConfigStartPage_CloseSelected(object sender, EventArgs e)
		{
			
			//  Prompt user if close before done...
			bool closeOK = PromptUserToCloseWizard();

			// Close the wizard form...
			if (closeOK)
			{
				m_hardwareConfigWizardView.CloseView();
			}
		}

		private void m_hardwareConfigWizardView_OnAutoConfigStartPage_BackSelected(object sender, EventArgs e)
		{
			m_hardwareConfigWizardView.CurrentPage = Enum_StartupHardwareConfigWizardPage.enHome;
		}

		/// <summary>
		/// Every visit rebuilds both lists and the map from the VOW. Assign and unassign write the
		/// VOW first, so their effects reappear, while selections fall back to the first map row.
		/// </summary>
		private void m_hardwareConfigWizardView_OnAssignStringPage_Load(object sender, EventArgs e)
		{

			m_hardwareConfigWizardView.SetWizardPageTitle("Battery String Assignment");
			m_hardwareConfigWizardView.SetStatusText("ready");
            LoadHelpTextForCurrentWizardPage();

			// restore lists, we really only need one set
			PopulateAssignedAndUnassignedStringLists();
			
			m_hardwareConfigWizardView.AssignStringView.UpdateView();
			m_hardwareConfigWizardView.HardwareMapView.UpdateView();

		}

		/// <summary>
		/// Next goes to intertier assignment, whose load selects the first map node and reloads
		/// cells.
		/// </summary>
		private void m_hardwareConfigWizardView_OnAssignStringPage_NextSelected(object sender, EventArgs e)
		{
            m_hardwareConfigWizardView.CurrentPage = Enum_StartupHardwareConfigWizardPage.enAssignIntertier;
		}

        void m_hardwareConfigWizardView_OnAssignIntertier_CloseSelected(object sender, EventArgs e)
        { 
            //  Prompt user if close before done...
            bool closeOK = PromptUserToCloseWizard();

            // Close the wizard form...
            if (closeOK)
            {
                m_hardwareConfigWizardView.CloseView();
            }
        }

        /// <summary>
        /// Writes the intertier edits to the hardware. On success Commit is disabled and, outside
        /// intertier-only mode, Next is re-enabled. On failure both buttons stay as the data-change
        /// handler left them.
        /// </summary>
        void m_hardwareConfigWizardView_OnAssignIntertier_CommitSelected(object sender, EventArgs e)
        {
            bool ok = m_assignIntertierMod.WriteIntertiersToHardware();
            if (ok)
            {
                m_hardwareConfigWizardView.SetButtonEnable(Enum_StartupHardwareConfigWizardButtons.enCommit, false);
                // In intertier-only mode Next stays disabled after a successful commit.
                if (!(m_hardwareConfigWizardView.WizardMode == Enum_HardwareConfigWizardMode.enAssignIntertiers))
                {
                    m_hardwareConfigWizardView.SetButtonEnable(Enum_StartupHardwareConfigWizardButtons.enNext, true);
                }
            }
        }
        
        /// <summary>
        /// Back returns to string assignment, which rebuilds its lists on load.
        /// </summary>
        void m_hardwareConfigWizardView_OnAssignIntertier_BackSelected(object sender, EventArgs e)
        {
            m_hardwareConfigWizardView.CurrentPage = Enum_StartupHardwareConfigWizardPage.enAssignString;
        }

        void m_hardwareConfigWizardView_OnConfigHWPage_BackSelected(object sender, EventArgs e)
        {
            m_hardwareConfigWizardView.CurrentPage = Enum_StartupHardwareConfigWizardPage.enAutoConfigStart;
        }
        
        void m_hardwareConfigWizardView_OnAssignIntertier_NextSelected(object sender, EventArgs e)
        {
            m_hardwareConfigWizardView.CurrentPage = Enum_StartupHardwareConfigWizardPage.enSummaryReport;
        }

        /// <summary>
        /// Selects the first SAM node of the first map row and updates the caption. When
        /// LoadedCells is false, it also posts the cell table task and loads cells for that node's
        /// string. The intertier editor then receives cellBOList.
        /// </summary>
        void m_hardwareConfigWizardView_OnAssignIntertier_Load(object sender, EventArgs e)
        {

            m_hardwareConfigWizardView.SetWizardPageTitle("Battery Intertier Assignment");
            m_hardwareConfigWizardView.SetStatusText("ready");
            LoadHelpTextForCurrentWizardPage();

            // With an empty map nothing is selected and the caption is left as it was.
            if (m_hardwareConfigWizardView.HardwareMapView.Rows.Count > 0)
            {
                if (m_hardwareConfigWizardView.HardwareMapView.Rows[0].SAMNodes.Count > 0)
                {
                    m_hardwareConfigWizardView.HardwareMapView.SelectedHardwareNode = m_hardwareConfigWizardView.HardwareMapView.Rows[0].SAMNodes[0];
                    m_hardwareConfigWizardView.HardwareMapView.SelectedHardwareNodeID = m_hardwareConfigWizardView.HardwareMapView.SelectedHardwareNode.NodeID;
                    m_hardwareConfigWizardView.HardwareMapView.SelectedHardwareType = Enum_HardwareType.enSAM;
                }
                UpdateStringAssignmentTitle();

                m_hardwareConfigWizardView.HardwareMapView.UpdateView();
            }
            
            // If UpdateCellTable fails or finds no string, cellBOList keeps whatever the list
            // rebuild or an earlier selection left in it.
            if (!LoadedCells)
            {
                UpdateCellTable();
            }
            
            // The editor is refreshed with the current list even when the cell table update
            // failed.
            m_assignIntertierMod.CellList = cellBOList;
            m_assignIntertierMod.UpdateView();

            // Next starts enabled and Commit disabled; the first edit swaps them through the
            // data-change handler.
            m_hardwareConfigWizardView.SetButtonEnable(Enum_StartupHardwareConfigWizardButtons.enNext, true);
            m_hardwareConfigWizardView.SetButtonEnable(Enum_StartupHardwareConfigWizardButtons.enCommit, false);
        }

        /// <summary>
        /// Finds the string through the SAMBO in the selected node's Tag, using the VOW record's
        /// assigned IDs rather than the IDs stored on the map node. Returns null when nothing is
        /// selected, when the Tag holds no SAMBO, or when no matching string exists.
        /// </summary>
        private StringBO GetSelectedString()
        {
            StringBO stringBO = null;
            CVOWMgr VOW = SystemController.SystemControllerClass.Instance.VOW;

            if (null != m_hardwareConfigWizardView.HardwareMapView.SelectedHardwareNode)
            {
                // BAM nodes carry no Tag, so a selected BAM yields null here.
                SAMBO sam = m_hardwareConfigWizardView.HardwareMapView.SelectedHardwareNode.Tag as SAMBO;
                if (null != sam)
                    stringBO = VOW.FindBatteryString(sam.Data.AssignedBatteryID, sam.Data.AssignedStringID);
            }

            return stringBO;
        }


        /// <summary>
        /// Sends a configuration index change to one node and returns only the success flag; the
        /// response is discarded.
        /// </summary>
        private bool CommitHWConfigChanges(uint MMX, int NewConfigIndex)
        {
            CAbsHWResponse rsp = new CAbsHWResponse();
            ChangeSAMConfigurationReq req = new ChangeSAMConfigurationReq();
            // The MMX and the index are narrowed to 16 bits, so an MMX of 0x10005 would be sent as
            // 5.
            req.MMX = (UInt16)MMX;
            req.ConfigNumber = (UInt16)NewConfigIndex;     
            bool rslt = HALSetupMode.Instance.ChangeSAMConfigurationTask(req, ref rsp);
            return rslt;
        }

        /// <summary>
        /// Asks the hardware to rediscover a UXCT at the given MMX, narrowed to 16 bits like the
        /// other requests; the response is discarded.
        /// </summary>
        private bool RediscoverUXCT(uint MMX)
        {
            CAbsHWResponse rsp = new CAbsHWResponse();
            RediscoverUXCTReq req = new RediscoverUXCTReq();
            req.MMX = (UInt16)MMX;
            bool rslt = HALSetupMode.Instance.RediscoverUXCT(req, ref rsp);
            return rslt;
        }

        /// <summary>
        /// Sends a frequency index change to one node, addressed by MMX narrowed to 16 bits, and
        /// returns only the success flag.
        /// </summary>
        private bool CommitHWFrequencyChanges(uint MMX, int NewFrequencyIndex)
        {
            CAbsHWResponse rsp = new CAbsHWResponse();
            ChangeSAMFrequencyReq req = new ChangeSAMFrequencyReq();
            req.MMX = (UInt16)MMX;
            req.FrequencyIndex = (UInt16)NewFrequencyIndex;
            bool rslt = HALSetupMode.Instance.ChangeSAMFrequencyTask(req, ref rsp);
            return rslt;
        }

        /// <summary>
        /// Reads back a SAM's full configuration using the MMX from its VOW record. A null SAMBO
        /// would throw here, before any request is sent.
        /// </summary>
        private bool ReadSAMFullConfiguration(SAMBO SAM)
        {
            CAbsHWResponse rsp = new CAbsHWResponse();
            ReadSAMConfigurationReq req = new ReadSAMConfigurationReq();
            req.MMX = SAM.Data.MMX;
            bool rslt = HALSetupMode.Instance.ReadSAMConfiguration(req, ref rsp);
            return rslt;
        }

        /// <summary>
        /// Same read-back addressed directly by MMX.
        /// </summary>
        private bool ReadSAMFullConfiguration(UInt16 MMX)
        {
            CAbsHWResponse rsp = new CAbsHWResponse();
            ReadSAMConfigurationReq req = new ReadSAMConfigurationReq();
            req.MMX = MMX;
            bool rslt = HALSetupMode.Instance.ReadSAMConfiguration(req, ref rsp);
            return rslt;
        }

        /// <summary>
        /// Reads back a BAM's full configuration using the MMX from its VOW record; only the
        /// success flag is returned.
        /// </summary>
        private bool ReadBAMFullConfiguration(BAMBO BAM)
        {
            CAbsHWResponse rsp = new CAbsHWResponse();
            ReadBAMConfigurationReq req = new ReadBAMConfigurationReq();
            req.MMX = BAM.Data.MMX;
            bool rslt = HALSetupMode.Instance.ReadBAMConfiguration(req, ref rsp);
            return rslt;
        }

        /// <summary>
        /// Same BAM read-back addressed directly by MMX.
        /// </summary>
        private bool ReadBAMFullConfiguration(UInt16 MMX)
        {
            CAbsHWResponse rsp = new CAbsHWResponse();
            ReadBAMConfigurationReq req = new ReadBAMConfigurationReq();
            req.MMX = MMX;
            bool rslt = HALSetupMode.Instance.ReadBAMConfiguration(req, ref rsp);
            return rslt;
        }

        /// <summary>
        /// Posts a hardware configuration task limited to the cell table. On success it loads the
        /// cells of the string behind the selected map node into cellBOList. Returns false when the
        /// task fails, when the VOW is missing or when no string is selected.
        /// </summary>
        private bool UpdateCellTable()
        {
            bool succeeded = false;
            CAbsHWResponse rsp = new CAbsHWResponse();
            PostHardwareConfigurationTaskReq req = new PostHardwareConfigurationTaskReq();
            // The granularity limits the task to the cell table.
            req.WriteHWGranularity = PostHardwareConfigurationTaskReq.WriteHWConfigGranularity.CellTable;
            succeeded = HALSetupMode.Instance.PostHardwareConfigurationTask(req, ref rsp);
            if (succeeded)
            {
                CVOWMgr vow = SystemController.SystemControllerClass.Instance.VOW;
                if (null == vow)
                {
                    System.Diagnostics.Debug.WriteLine("Internal ERROR, VOW is NULL");
                    succeeded = false;
                }
                else
                {
                    StringBO strBO = GetSelectedString();
                    if (null != strBO)
                    {
                        // cellBOList is replaced only on this path; every failure leaves the
                        // previous list in place.
                        cellBOList = vow.FindCells(strBO.Data.BatteryID, strBO.Data.ID);
                        succeeded = true;
                    }
                    else
                    {
                        succeeded = false;
                    }
                }
            }
            else
            {
                // A failed task shows the response's return code description in the status bar.
                m_hardwareConfigWizardView.SetStatusText(string.Format( "Update Cell table error: '{0}'", rsp.ReturnCodeDescription) );
            }
            return succeeded;
        }

        /// <summary>
        /// Any intertier edit disables Next and enables Commit, so the user commits before moving
        /// on; a successful commit restores Next except in intertier-only mode.
        /// </summary>
        void m_hardwareConfigWizardView_AssignIntertiersView_DataChangedEvent(object sender, EventArgs e)
        {
            m_hardwareConfigWizardView.SetButtonEnable(Enum_StartupHardwareConfigWizardButtons.enNext, false);
            m_hardwareConfigWizardView.SetButtonEnable(Enum_StartupHardwareConfigWizardButtons.enCommit, true);
        }

		/// <summary>
		/// Empty body; assignments are committed one at a time by the Assign and Unassign handlers.
		/// </summary>
		private void m_hardwareConfigWizardView_OnAssignStringPage_CommitSelected(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Same confirmation rule as the other Close handlers.
		/// </summary>
		private void m_hardwareConfigWizardView_OnAssignStringPage_CloseSelected(object sender, EventArgs e)
		{
			//  Prompt user if close before done...
			bool closeOK = PromptUserToCloseWizard();

			// Close the wizard form...
			if (closeOK)
			{
				m_hardwareConfigWizardView.CloseView();
			}

		}

		private void m_hardwareConfigWizardView_OnAssignStringPage_BackSelected(object sender, EventArgs e)
		{
            m_hardwareConfigWizardView.CurrentPage = Enum_StartupHardwareConfigWizardPage.enHardwareConfig;
		}

		/// <summary>
		/// Populate summary report text based on determination of remaining strings...
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_hardwareConfigWizardView_OnSummaryReportPage_Load(object sender, EventArgs e)
		{
			// Title, status and help are set before the completion text is chosen.
			m_hardwareConfigWizardView.SetWizardPageTitle("Auto Configuration Summary Report");
			m_hardwareConfigWizardView.SetStatusText("ready");
            LoadHelpTextForCurrentWizardPage();
			
			// Update text, etc...
			if (m_hardwareConfigWizardView.AssignStringView.StringsAvailable.Count < 1 && m_hardwareConfigWizardView.AssignStringView.StringsAssigned.Count > 0)
			{
				// Complete is reported only when the available list is empty and the assigned list
				// has at least one entry. Zero strings in both lists gives the not-complete text.
				m_hardwareConfigWizardView.SetSummaryPageText("Hardware Configuration is Complete." + Environment.NewLine + "There are no more available battery strings to assign.");
			}
			else
			{
				m_hardwareConfigWizardView.SetSummaryPageText("Hardware Configuration is NOT Complete." + Environment.NewLine + "There are additional battery strings to assign.");
			}
			
		}

        /// <summary>
        /// Finish closes without the confirmation the Close handlers ask for.
        /// </summary>
        private void m_hardwareConfigWizardView_OnSummaryReportPage_FinishSelected(object sender, EventArgs e)
		{
			// Close the wizard form...
			m_hardwareConfigWizardView.CloseView();
			
		}

		private void m_hardwareConfigWizardView_OnSummaryReportPage_CloseSelected(object sender, EventArgs e)
		{
			//  Prompt user if close before done...
			bool closeOK = PromptUserToCloseWizard();

			// Close the wizard form...
			if (closeOK)
			{
				m_hardwareConfigWizardView.CloseView();
			}

		}

		private void m_hardwareConfigWizardView_OnSummaryReportPage_BackSelected(object sender, EventArgs e)
		{
            m_hardwareConfigWizardView.CurrentPage = Enum_StartupHardwareConfigWizardPage.enAssignIntertier;
		}

		/// <summary>
		/// Builds and shows the configuration report through the report module created in
		/// ShowWizard.
		/// </summary>
		private void m_hardwareConfigWizardView_OnSummaryReportPage_ViewReportSelected(object sender, EventArgs e)
		{
			
			CVOWMgr vow = SystemController.SystemControllerClass.Instance.VOW;
			// The report loads from the VOW, and its page is drawn only when the load returns
			// Success; any other code leaves the page unchanged.
			Enum_StringValidationReturnCodes rc = m_reportMod.Load(vow);
			if (rc == Enum_StringValidationReturnCodes.Success)
			{
				//  this will trigger the paint routine and all...
				m_reportMod.LoadPage();
			}
		}

		/// <summary>
		/// Appends the row to the map unconditionally and returns true; the callers ignore the
		/// result.
		/// </summary>
		private bool AddHWRowCheckForDups(HWViewRow row)
		{
			m_hardwareConfigWizardView.HardwareMapView.Rows.Add(row);
			return true;
		}

		/// <summary>
		/// Returns true when the wizard may close.
		/// </summary>
		private bool PromptUserToCloseWizard()
		{
			bool continueClose = true;
			
            // The intertier-only mode closes without asking. Otherwise the prompt appears only
            // while the linker state is below HardwareConfigurationComplete.
            if (!(m_hardwareConfigWizardView.WizardMode == Enum_HardwareConfigWizardMode.enAssignIntertiers))
            {
                Form_ThemeMessageBox frmMsg = new Form_ThemeMessageBox();
                frmMsg.BoxType = Form_ThemeMessageBox.MsgBoxType.YES_NO;
                frmMsg.StatusText = "Are you sure you want to close this wizard without finishing the Hardware Configuration process?";
                // CurrentProgressState queries the VOW on each call, so the prompt is skipped once
                // the default hardware's state has reached HardwareConfigurationComplete.
                if (CurrentProgressState != Enum_WizardProgressState.enComplete)
                {
                    DialogResult dr = frmMsg.ShowDialog();
                    continueClose = (dr == DialogResult.Yes);
                }
            }

			return continueClose;
		}

		/// <summary>
		/// Mirrors an assignment change into the in-memory VOW. The SAM with the given node ID gets
		/// the battery and string IDs, or 0 and 0 when unassigning, and for a UXSM so does each BAM
		/// in the same map row. The map node's state is set to match. No hardware request is made
		/// here; callers run it only after HALSetupMode reported success.
		/// </summary>
		private void VOWUpdateStringAssignment(UInt16 n_batteryID, UInt16 n_stringID, UInt16 m_SAM_NODE_ID, bool b_assign)
		{
			SAMBO sam;
			BAMBO bam;

			CVOWMgr VOW = SystemController.SystemControllerClass.Instance.VOW;

			// Update assigned/not assigned...
			foreach (HWViewRow r in m_hardwareConfigWizardView.HardwareMapView.Rows)
			{
				foreach (HWViewNode n in r.SAMNodes)
				{
					// The break leaves only the inner loop, so every row is checked for a node
					// with this ID.
					if (n.NodeID == m_SAM_NODE_ID)
					{
						sam = VOW.FindSAMByNodeID(m_SAM_NODE_ID);
                        if (null != sam)
                        {
							sam.Data.AssignedBatteryID = b_assign ? n_batteryID : (UInt16)0;
							sam.Data.AssignedStringID = b_assign ? n_stringID : (UInt16)0;
                               
                        }
						
						// Only UXSM rows hold BAM nodes, because
						// PopulateAssignedAndUnassignedStringLists adds BAMs to UXSM rows alone.
						if (n.SAMDeviceType == EnumSamDeviceType.UXSM)
						{
							foreach (HWViewNode bn in r.BAMNodes)
							{
								bam = VOW.FindBAMByNodeID(bn.NodeID);
								if (null != bam)
								{
									bam.Data.AssignedBatteryID = b_assign ? n_batteryID : (UInt16)0;
									bam.Data.AssignedStringID = b_assign ? n_stringID : (UInt16)0;
                                
								}
							}
						}

						// Keeps the node state in step with the VOW change, even if the SAM record
						// was not found.
						n.State = b_assign ? HWViewNode.Enum_State.enAssigned : HWViewNode.Enum_State.enUnassigned;
						break;
					}
				}
			}

		}

		/// <summary>
		/// True when no strings remain available, which also holds when the hardware has no strings
		/// at all.
		/// </summary>
		private bool IsWizardComplete()
		{
			bool rc = (m_hardwareConfigWizardView.AssignStringView.StringsAvailable.Count < 1);
			return rc;
		}

        /// <summary>
        /// Moves the default hardware's linker state to match whether any strings remain available.
        /// At most one branch sends a request: the first needs every string assigned, the second
        /// needs some left over. Returns true when no change is needed, false without default
        /// hardware, and otherwise the hardware's answer.
        /// </summary>
        private bool UpdateHardwareConfigState()
        {
            bool ok = true;

            CVOWMgr VOW = SystemController.SystemControllerClass.Instance.VOW;
            HardwareBO hw = VOW.FindDefaultHardware();
            // Without default hardware, neither request is sent.
            if (null == hw) return false;

            // Computed once, so both branch conditions see the same answer even after the first
            // branch changes the state.
            bool wizardComplete = IsWizardComplete();
            // Linker state moves to HardwareConfigurationComplete when all strings are assigned. It drops back to
            // InstallValidationComplete when strings are left over. The local copy changes only
            // after the hardware accepts.
            if (
                   (hw.Data.LinkerConfigurationState < EnumLinkerConfigurationState.HardwareConfigurationComplete) &&
                   (wizardComplete)
                )
            {
                // Example: with the state below complete and an empty available list,
                // HardwareConfigurationComplete is requested.
                SetLinkerConfigStateReq reqLinkerConfigState = new SetLinkerConfigStateReq();
                SetLinkerConfigStateRsp rspLinkerConfigState = new SetLinkerConfigStateRsp();
                reqLinkerConfigState.ConfigurationState = EnumLinkerConfigurationState.HardwareConfigurationComplete;
                ok = HALSetupMode.Instance.SetLinkerConfigState(reqLinkerConfigState, rspLinkerConfigState);
                if (ok)
                {
                    hw.Data.LinkerConfigurationState = EnumLinkerConfigurationState.HardwareConfigurationComplete;
                }
            }
            
            
            if (
                  (hw.Data.LinkerConfigurationState >= EnumLinkerConfigurationState.HardwareConfigurationComplete) &&
                  (!wizardComplete)
               )
            {
                // Example: with the state already complete but two strings still available, the
                // state is set back to InstallValidationComplete.
                SetLinkerConfigStateReq reqLinkerConfigState = new SetLinkerConfigStateReq();
                SetLinkerConfigStateRsp rspLinkerConfigState = new SetLinkerConfigStateRsp();
                reqLinkerConfigState.ConfigurationState = EnumLinkerConfigurationState.InstallValidationComplete;
                ok = HALSetupMode.Instance.SetLinkerConfigState(reqLinkerConfigState, rspLinkerConfigState);
                if (ok)
                {
                    hw.Data.LinkerConfigurationState = EnumLinkerConfigurationState.InstallValidationComplete;
                }

            }

            // Reports the result of the request that was sent, or true when neither condition
            // held.
            return ok;
        }

        /// <summary>
        /// Chooses the help text by the form's current page and hands it to the view.
        /// </summary>
        private void LoadHelpTextForCurrentWizardPage()
        {
            string HelpText = string.Empty;
            // Pages without a case here, such as the intertier page, get empty help text.
            switch (m_hardwareConfigWizardView.CurrentPage)
            {
                case Enum_StartupHardwareConfigWizardPage.enHome:
                    HelpText = "Hardware Configuration\r\n"
                                  + "\r\n"
                                  + "The startup wizard resets the hardware configuration setup, verifies the hardware components and sets up other user settings for the battery monitor operation.\r\n"
                                  + "\r\n"
                                  + "To begin, click Next.\r\n";
					break;
                case Enum_StartupHardwareConfigWizardPage.enAutoConfigStart:
                    HelpText = "Auto Configuration\n"
                                  + "\n"
                                  + "The Auto Configuration rebuilds and detects the network.\n"
                                  + "\n"
                                  + "•  Rebuild Network clears all battery/string assignments to hardware and identifies any new hardware and reassigns any new network ID's identified. "
                                  + "Click Rebuild Network to start a new hardware monitor configuration.\n"
                                  + "\n"
                                  + "Note: Rebuilding a Network should only be done if configuring a new system.\n"
                                  + "\n"
                                  + "•  Detect Network is used to discover network changes to the battery monitor devices. Detect Network is useful when adding a new string consisting of battery monitoring devices. "
                                  + "This does not clear out any existing string assignments like Rebuild Network does. "
                                  + "Click Detect Network to find hardware in the system configuration.\n"
                                  + "\n"
                                  + "Click Next to continue.";
                    break;
                case Enum_StartupHardwareConfigWizardPage.enAssignString:
                    HelpText = "On the equipment graphic below, click on the first string in the \"Available Battery Strings\" list.  Select the hardware configuration units from the \n"
                                  + "configurations appearing in the window below and click \"Assign>>\". Repeat these steps until all strings are assigned in the \"Battery Strings Already Assigned\" list.\n";
                    break;
                case Enum_StartupHardwareConfigWizardPage.enSummaryReport:
                    HelpText = "Auto Configuration Summary Report\r\n"
                                  + "\r\n"
                                  + "Click View Report to view the Hardware Configuration Summary Report. "
                                  + "Use this report to confirm all hardware appears in the report and validate the hardware has been configured correctly.\r\n"
                                  + "\r\n"
                                  + "After reviewing the report, close the file by clicking on the X in the upper right hand corner of the window. "
                                  + "Click Finish when all hardware appears in the configuration report correctly. "
                                  + "If any hardware is missing, click Back to configure any missed hardware.\r\n"
                                  + "\r\n"
                                  + "Note: It is recommended to print out the report for future reference.";
                    break;
                case Enum_StartupHardwareConfigWizardPage.enHardwareConfig:
                    HelpText = "Hardware Configuration\r\r\n"
                                  + "\r\r\n"
                                  + "The Hardware Configurations window allows you to select and assign a configuration type to a hardware module.\r\r\n"
                                  + "\r\r\n"
                                  + "To view Hardware Configuration information, select a device in the lower pane of the window.\r\r\n"
                                  + "\r\r\n"
                                  + "You may modify the module configuration by selecting a specific module in the pane below and selecting another configuration setting " 
                                  + "in the provided Configuration dropdown list. \r\r\n"
                                  + "\r\r\n"
                                  + "All modules may be modified at any time while in the Startup Hardware Configuration wizard.\r\r\n"
                                  + "\r\r\n"
                                  + "\r\r\n"
                                  + "To modify the hardware configuration for a device:\r\r\n"
                                  + "\r\r\n"
                                  + "•  In the Hardware Configuration area, take note of the node number and hardware type and configuration. In the Configuration drop down menu, all hardware types are available for selection.\r\r\n"
                                  + "\r\r\n"
                                  + "•  If a hardware configuration change is required, highlight the device in the low pane and select another configuration. When the configuration type is changed the configuration type will be highlighted in yellow.\r\r\n"
                                  + "\r\r\n"
                                  + "•  Click Apply to make the configuration change. The yellow highlight will disappear and the configuration will be added to the highlighted device type in the lower pane.\r\r\n"
                                  + "\r\r\n"
                                  + "•  Repeat the previous steps until all available modules have the correct configurations assigned.\r\r\n"
                                  + "\r\r\n"
                                  + "•  Click Next to proceed to the Battery String Assignment window.\r\r\n"
                                  +"";
                    break;
            }
            m_hardwareConfigWizardView.SetWizardPageHelp(HelpText, false);
        }

        /// <summary>
        /// Returns the list FindCells gives for the battery and string pair.
        /// </summary>
        private List<CellBO> GetListCellBO(UInt16 batteryId, UInt16 stringId)
        {
            List<CellBO> cellList = new List<CellBO>();
            CVOWMgr vow = SystemController.SystemControllerClass.Instance.VOW;
            // The list created above is replaced by the lookup result, so callers receive exactly
            // what FindCells returns.
            return cellList = vow.FindCells(batteryId, stringId);
        }
	}
}
