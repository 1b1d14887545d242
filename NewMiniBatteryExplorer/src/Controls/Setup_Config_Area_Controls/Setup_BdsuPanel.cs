/*
 * Shows a map of the connected hardware and a detail pane for whichever node is selected in it,
 * and sends device commands from that map's context menus. LoadView rebuilds the map from
 * m_vowLinker whenever SAMBAM tables load, the location monitor selects hardware or the VOW is
 * cleared. RefreshHWMapView then fills the Device Information, Hardware Status and UXCT boxes for
 * the node the view reports as selected. A post-animation callback from the embedded view runs
 * UpdateBDSUNode at most once every two seconds to refresh node state images and the boxes for the
 * selected node. Right-clicking a node builds a themed menu for its hardware type; its handlers
 * act on m_HWView.SelectedHardwareNode and send requests through HALSetupMode or
 * CLinker_UpdateResetMod, and several read the device address back from lblAddressID, so a
 * selection must have filled it first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;

using BLayer.Misc;
using BLayer.HW;
using BLayer.HW.HardwareSetup;
using BLayer.HW.HardwareStartupConfig;
using BLayer.VOW;
using BLayer.VOW.Entities;

using CustomUIControls1;
using CustomUIControls1.utils;

using NewMiniBatteryExplorer.Controls.Views;
using NewMiniBatteryExplorer.Hardware;

using Enum_HardwareType = CustomUIControls1.utils.CDataAcquisitionTerminal.Enum_HardwareType;
using Enum_HardwareState = CustomUIControls1.utils.CDataAcquisitionTerminal.Enum_HardwareState;

namespace NewMiniBatteryExplorer.Controls.Setup_Config_Area_Controls
{
    public partial class Setup_BdsuPanel : UserControl
    {
        #region PRIVATE_MEMBERS
        /// <summary>
        /// Hardware root whose VOW feeds the map. OnSAMBAMTablesLoaded and OnTreeNodeSelected set
        /// it, and OnVOWCleared resets it to null. UpdateBDSUNode compares the selected node's Tag
        /// with it by reference to tell when the linker node is selected.
        /// </summary>
        private HardwareBO m_vowLinker = null;

        /// <summary>
        /// The embedded startup_HWView1, seen through its interface and set in the constructor.
        /// Every map operation in this class goes through this field: rows, root, selection, header
        /// text and context menu.
        /// </summary>
        private NewMiniBatteryExplorer.Controls.Views.IStartup_HWView m_HWView = null;
        private NewMiniBatteryExplorer.Controls.Views.IStartup_HWConfigView m_HWConfigView = null;
      

        /// <summary>
        /// One instance per panel. It supplies the status item lists, the state image keys and the
        /// contents of the status image lists for BAMs, SAMs, UXCTs and the linker.
        /// </summary>
        CVOWState m_vowState;
        #endregion PRIVATE_MEMBERS

        #region ASYNC_RECEIPT_BOOKKEEPING
        /// <summary>
        /// Time of the last refresh attempt in PostAnimationTick. PostAnimationTick skips any tick
        /// that comes less than two seconds after it.
        /// </summary>
        private DateTime m_prevTime;
        #endregion ASYNC_RECEIPT_BOOKKEEPING

        #region CONSTRUCTOR
        /// <summary>
        /// Wires the view before any data arrives. The map selects one node at a time, and its node
        /// clicks go to m_HWView_HWViewNodeMouseClick. m_prevTime starts at construction, so the
        /// first post-animation refresh waits at least two seconds.
        /// </summary>
        public Setup_BdsuPanel()
        {
            InitializeComponent();

            // Keeps the three group boxes sized to the panel width each time the panel is resized.
            this.Resize += new EventHandler(Setup_BdsuPanel_Resize);

            m_HWView = startup_HWView1;
            m_HWView.SelectionMode = NewMiniBatteryExplorer.Controls.Views.Enum_HWViewSelectionMode.SelectSingleNode;
            m_HWView.HWViewNodeMouseClick += new EventHandler<HWViewNodeMouseClickEventArgs>(m_HWView_HWViewNodeMouseClick);

            // Async Receipt Bookkeeping
            m_prevTime = DateTime.Now;

            // Created here, but its image lists are filled only when the embedded view loads at
            // runtime.
            m_vowState = new CVOWState();
            //--Help Button Support--
            helpProvider1.HelpNamespace = Path.Combine(Application.StartupPath, "BatteryExplorer.chm");
        }

        /// <summary>
        /// Wired in the designer to the embedded view's Load event, not the panel's. The guard
        /// skips all runtime wiring when the control is hosted by the designer, so a design surface
        /// never subscribes to the system controller or the scene manager. Each image list is
        /// attached to its ListView before it is populated. SAM, BAM and linker images share
        /// imageList_HardwareStatus, so one list can show the status of any node type.
        /// </summary>
        private void Setup_BdsuPanel_Load(object sender, EventArgs e)
        {
            if (null == this.GetService(typeof(System.ComponentModel.Design.IDesignerHost)) && LicenseManager.UsageMode == LicenseUsageMode.Runtime)
            {
                SystemController.SystemControllerClass.Instance.Register_SAMBAMTablesLoaded(
                                                                    new EventHandler(OnSAMBAMTablesLoaded));

                // Register PostAnimation tick so we can update Smart Battery LEDs when data is loaded
                m_HWView.SetPostAnimationCallback(new CustomUIControls1.utils.CSceneMgr.fnPostAnimationFrame(PostAnimationTick));

                // Ensure all charts, indicators etc are cleared
                ClearFormInfo();

                // Set up Hardware Status Image Lists
                lstHardwareStatus.SmallImageList = imageList_HardwareStatus;
                lstHardwareStatus.View = System.Windows.Forms.View.Details;

                // Set up Images To Use For Hardware Status
                m_vowState.PopulateBAMImageList(ref imageList_HardwareStatus, false);
                // UXCT images go into a separate list, which is attached to lstUXCTHardwareStatus
                // two lines below.
                m_vowState.PopulateUXCTImageList(ref imageList_UXCTHardwareStatus, false);
                m_vowState.PopulateSAMImageList(ref imageList_HardwareStatus, false);
                m_vowState.PopulateLinkerImageList(ref imageList_HardwareStatus, false);

                lstUXCTHardwareStatus.SmallImageList = imageList_UXCTHardwareStatus;
                lstUXCTHardwareStatus.View = System.Windows.Forms.View.Details;
            }
        }

        /// <summary>
        /// Splits the width left over after the fixed Device Information box: 70 percent goes to
        /// Hardware Status and 30 percent to the UXCT box, each less 10 pixels. For example, a
        /// 744-pixel client with a 291-pixel info box leaves 453. That gives (int)317.1 - 10 = 307
        /// and (int)135.9 - 10 = 125. The status list's single column then spans its client width
        /// less 10.
        /// </summary>
        private void Setup_BdsuPanel_Resize(object sender, EventArgs e)
        {           
            try
            {
                flowLayoutPanel1.Width = this.ClientSize.Width;
                int widthGroupBoxes = flowLayoutPanel1.Width - grpDeviceInformation.Width;

                grpHardwareStatus.Width = (int)(0.7 * widthGroupBoxes) - 10;
                grpUXCTHardwareStatus.Width = (int)(0.3 * widthGroupBoxes) - 10;

                // Lists Are Inside Hardware Status Group Boxes, Sow We Need To Resize
                // The Internal List Column Widths
                lstHardwareStatus.Columns[0].Width = lstHardwareStatus.ClientSize.Width - 10;

            }
            catch (Exception ex)
            {
                // Layout errors are traced and swallowed. The group boxes keep whatever widths
                // were already assigned before the failure.
                Trace.TraceError(ex.ToString());
            }

        }

        #endregion CONSTRUCTOR

        #region PUBLIC_METHODS

        /// <summary>
        /// Routes Tools menu commands from the main application to the same handlers the context
        /// menus use, acting on the selected map node. Diagnostics, and any option without a case,
        /// does nothing here.
        /// </summary>
        public void OnMainAppMenuClick_Tools(Enum_ToolsMenuItem menuOption)
        {
            switch (menuOption)
            {
                case Enum_ToolsMenuItem.Calibrate:
                    OnCtxMenuClick_Recalibrate(this, EventArgs.Empty);
                    break;
                case Enum_ToolsMenuItem.Diagnostics:
                    break;
                case Enum_ToolsMenuItem.UpgradeDevice:
                    // A SAMBO selection is tested first. If the selected node holds neither a
                    // SAMBO nor a BAMBO, UpgradeDevice does nothing. Both upgrade handlers read
                    // the device address from lblAddressID.
                    if (m_HWView.SelectedHardwareNode.Tag is SAMBO)
                        OnUpgradeSAMFirmwareClick(this, EventArgs.Empty);
                    else if (m_HWView.SelectedHardwareNode.Tag is BAMBO)
                        OnUpgradeBAMFirmwareClick(this, EventArgs.Empty);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// With m_vowLinker null, LoadView clears every row and returns early. If the selected node
        /// then falls to the default branch of RefreshHWMapView, OnNodeSelected_Linker(null) leaves
        /// every field at n/a.
        /// </summary>
        public void OnVOWCleared()
        {
            m_vowLinker = null;
            RefreshHWMapView();
        }

        #endregion PUBLIC_METHODS

        #region PRIVATE_METHODS

        #region EVENT_HANDLERS
        /// <summary>
        /// This event handler gets called when we have loaded a 
        /// new set of SAMBAM data into the VOW.
        /// </summary>
        private void OnSAMBAMTablesLoaded(object sender, EventArgs e)
        {
            Control ctrl = this as Control;
            // The event can arrive off the UI thread. BeginInvoke queues this same handler on the
            // UI thread with the same arguments and returns at once, so the lookup and the control
            // updates below run only on the UI thread.
            if (ctrl.InvokeRequired)
            {
                ctrl.BeginInvoke(new EventHandler(OnSAMBAMTablesLoaded), new object[] { sender, e });
                return;
            }

            // Only one Linker OR one device per system is supported currently
            m_vowLinker = SystemController.SystemControllerClass.Instance.VOW.FindDefaultHardware();
            // Rebuilds the map from the default hardware just read from the system VOW, then
            // refreshes the detail boxes.
            RefreshHWMapView();
        }


        /// <summary>
        /// Rebuilds the map, lets the view apply the new rows, and then fills the detail boxes for
        /// whichever node the view now reports as selected. BAM and SAM nodes pass their own Tag.
        /// Every other type, the linker root included, fills the box from m_vowLinker rather than
        /// from the node's Tag. Invalidate(true) repaints the child controls as well.
        /// </summary>
        private void RefreshHWMapView()
        {
            LoadView(m_vowLinker);
            m_HWView.UpdateView();

            switch (m_HWView.SelectedHardwareNode.HardwareType)
            {
                case Enum_HardwareType.enBAM:
                    OnNodeSelected_BAM(m_HWView.SelectedHardwareNode.Tag as BAMBO);
                    break;
                case Enum_HardwareType.enSAM:
                    OnNodeSelected_SAM(m_HWView.SelectedHardwareNode.Tag as SAMBO);
                    break;
                default:
                    OnNodeSelected_Linker(m_vowLinker);
                    break;
            }

            Invalidate(true);
        }

        /// <summary>
        /// Guards AddUpdateHandler, so OnTreeNodeSelected is registered with
        /// GuiStateMachineDelegates at most once per panel however often AddUpdateHandler is
        /// called.
        /// </summary>
        bool bRegistered = false;
        public void AddUpdateHandler()
        {
            if (!bRegistered)
            {
                GuiStateMachineDelegates.LocationMonitorSelectedEventHandlerRegister(
                             new OnLocationMonitorNodeSelectedHandler(OnTreeNodeSelected));
                bRegistered = true;
            }
        }

        #endregion EVENT_HANDLERS

        #region INTERFACE_METHODS

        /// <summary>
        /// Given a SAM node, retrieve the correct BAM
        /// </summary>
        public BAMBO GetBAMOfSAM(SAMBO SAMBo)
        {
            // Searches the SAM's own VOW for BAMs with its SAM node ID and returns the first in
            // the order FindBAMsBySAMNodeID gives. Returns null when no BAM matches.
            IVOWMgr vow = SAMBo.VOWMgr;
            List<BAMBO> bams = vow.FindBAMsBySAMNodeID(SAMBo.Data.SAM_NODE_ID);
            if (bams.Count != 0)
                return bams[0];

            return null;
        }

        /// <summary>
        /// Update hardware status box for SAM, UXBM or Linker
        /// </summary>
        public void UpdateHardwareStatusBoxFromVOW(
            IVOWMgr vowMgr,
            BLayer.HW.HardwareStartupConfig.HardwareType hwType)
        {
            
            // Refreshes only the application firmware label. It finds the node in vowMgr by the
            // address currently shown in lblAddressID and by the type given. A null vowMgr, a node
            // that isn't found, or a linker whose bIsBdsuLinker is false leaves the label
            // unchanged. Exceptions are written to the debug output and the label keeps its text.
            try
            {
                if (vowMgr == null)
                {
                    return;
                }
               
                ushort nodeId = 0xFFFF;
                // When parsing fails, TryParse writes 0 to nodeId. Text such as "n/a" therefore
                // looks up node 0, not 0xFFFF.
                ushort.TryParse(lblAddressID.Text.Trim(), out nodeId);

                // first task is to get the firmware version label populated.
                // this is done by looking up the node in the vow based on the hwType.
                if (hwType == HardwareType.BAM)
                {
                    BAMBO bam = vowMgr.FindBAMByNodeID(nodeId);
                    if (bam == null)
                        return;
                    lblFlashFirmwareVer.Text = bam.Data.ApplicationFirmwareVersion;
                }
                else if (hwType == HardwareType.SAM)
                {
                    SAMBO sam = vowMgr.FindSAMByNodeID(nodeId);
                    if (sam == null)
                        return;

                    lblFlashFirmwareVer.Text = sam.Data.ApplicationFirmwareVersion;
                }
                else
                {
                    // must be linker
                    HardwareBO linker = vowMgr.FindDefaultHardware();
                    if (linker.Data.bIsBdsuLinker)
                    {
                        lblFlashFirmwareVer.Text = linker.Data.AppFirmwareVersion;
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }
        }

        #endregion INTERFACE_METHODS

        /// <summary>
        /// clear out forms information
        /// </summary>
        private void ClearFormInfo()
        {
            // Resets every detail field to "n/a" and empties both status lists, which also removes
            // the placeholder Pass rows built by InitializeComponent. Each OnNodeSelected_ method
            // calls this first, so any field a node type doesn't fill still reads n/a.
            lblModelNum.Text = "n/a";
            lblSerialNum.Text = "n/a";
            lblFreqValue.Text = "n/a";
            lblConfigValue.Text = "n/a";
            lblBootFirmwareVer.Text = "n/a";
            lblFlashFirmwareVer.Text = "n/a";
            lblAddressID.Text = "n/a";
            lblHardwareRevision.Text = "n/a";
            lblTagID.Text = "n/a";
            lstHardwareStatus.Items.Clear();
            //--
            lstUXCTHardwareStatus.Items.Clear();
            lblUXCTModelNumber.Text = "n/a";
            blUXCTSerialNum.Text = "n/a";
            lblUXCTTagID.Text = "n/a";
            lblUXCTBootFirmwareVer.Text = "n/a";
            lblUXCTAppFirmwareVer.Text = "n/a";
            lblUXCTHardwareRevision.Text = "n/a";
        }

        /// <summary>
        /// Gets called when user selects a node in the Location monitor
        /// tree view. 
        /// </summary>
        private void OnTreeNodeSelected(object sender, LocationMonitorEventArgs args) 
        {
            // The hardware selected in the location monitor replaces m_vowLinker, so the map
            // follows the tree. A null args.Hardware empties the map.
            m_vowLinker = args.Hardware;

            RefreshHWMapView();
        }
 
        /// <summary>
        /// Given valid data load up our View Map
        /// </summary>
        private void LoadView(HardwareBO hw)
        {
            // Builds the map in three passes over the hardware's VOW. The first two passes fill a
            // catch-all row, viewRow, with every SAM in the VOW and every UXBM whose SAM is a
            // UXSM. The third pass builds grouped rows from hw.SAMS and adds each one through
            // AddHWRowCheckForDups. viewRow is then cropped to nodes of the allowed types that
            // aren't already shown, and is appended last only if anything is left. An exception is
            // logged and leaves the map with whatever rows were added before it.
            try
            {
                // Old rows are cleared and their node Tags released first, so a null hw yields an
                // empty map instead of the previous system's.
                ClearViewData();
                if (null == hw)
                {
                    //Nothing to load
                    return;
                }
                // The time buttons follow the connection type each time a non-null system is
                // loaded.
                EnableUIFeatures();

                HWViewNode HWNode;
                HWViewRow viewRow;

                IVOWMgr vow = hw.VOWMgr;
                // The root node carries the hardware itself. Right-clicks on a linker node and the
                // status refresh both read this Tag.
                m_HWView.Root.Tag = hw;

                // Populate HWView Data
                List<SAMBO> sams = vow.FindAllSAMs(true);
                List<BAMBO> bams = vow.FindAllBAMs(true);

                // viewRow starts with empty SAM and BAM lists. In this method it only receives
                // nodes in BAMNodes, and never in SAMNodes.
                viewRow = new HWViewRow();
                viewRow.SAMNodes = new List<HWViewNode>();
                viewRow.BAMNodes = new List<HWViewNode>();

                // must sort the sams by sequence number so it is clear which are which when looking at the smart battery numbers
                sams.Sort(new CVOWMgr.CompareSAMBySequenceNumber());

                // Each SAM becomes a node labelled with a leading dash, its device type and its
                // node ID; type UXIM with ID 12 gives "-UXIM: 12". hasCTM is true only when the
                // SAM's first BAM exists and reports a cell temperature monitor.
                foreach (SAMBO sam in sams)
                {
                    SAMBO samb = sam;
                    string strSAMDeviceType = samb.Data.SAMDeviceType.ToString();

                    bool hasCTM = false;
                    BAMBO bam = GetBAMOfSAM(samb);
                    if (bam != null && bam.Data.CellTempMonPresent)
                        hasCTM = true;
                    
                    HWNode = new HWViewNode(Enum_HardwareType.enSAM,
                                            samb.Data.SAM_NODE_ID,
                                            string.Format("-" + strSAMDeviceType + ": {0}", samb.Data.SAM_NODE_ID),
                                            samb.Data.SAMDeviceType,
                                            hasCTM);// having the Cell Temp Module
                    HWNode.Tag = samb;
                    HWNode.State = HWViewNode.Enum_State.enNotAvailable;

                    viewRow.BAMNodes.Add(HWNode);
                }

                // A BAM is added to the catch-all row only when its SAM is found and is a UXSM.
                // The node is keyed by the BAM's sequence number but labelled with its BAM node
                // ID.
                foreach (BAMBO bam in bams)
                {
                    BAMBO bamb = bam;

                    SAMBO sam = bamb.VOWMgr.FindSAMByNodeID(bamb.Data.SAM_NODE_ID);

                    if (sam != null)
                    {
                        if (sam.Data.SAMDeviceType == EnumSamDeviceType.UXSM)
                        {
                            HWNode = new HWViewNode(Enum_HardwareType.enBAM,
                                                    bamb.Data.SequenceNumber,
                                                    string.Format("-UXBM: {0}", bamb.Data.BAM_NODE_ID),
                                                    EnumSamDeviceType.FDM_NOTDEFINED,
                                                    bamb.Data.CellTempMonPresent);

                            // A BAM node ID of 0xFFFF brings up a modal warning, owned by the main
                            // form, that prints the ID in hex as "FFFF". The node is still added
                            // after the warning is closed.
                            if (bamb.Data.BAM_NODE_ID == 0xFFFF)
                            {
                                Form_ThemeMessageBox err_msg = new Form_ThemeMessageBox();
                                err_msg.BoxType = Form_ThemeMessageBox.MsgBoxType.OK;
                                err_msg.ICON = Form_ThemeMessageBox.IconEnum.ICON_EXCLAMATION;
                                err_msg.StatusText = "Warning: Invalid UXBM NODE ID:" + bamb.Data.BAM_NODE_ID.ToString("X");
                                err_msg.ShowDialog(MainApplicationForm.currentInstance);
                            }

                            HWNode.Tag = bamb;
                            viewRow.BAMNodes.Add(HWNode);
                        }
                    }
                }

                // curSamDeviceType and curViewRow carry the open group from one SAM to the next,
                // in the order hw.SAMS yields them. The same row object is offered to
                // AddHWRowCheckForDups after every SAM. Once that row is in the view, its first
                // SAM node matches itself by NodeID, so later offers add nothing, while the nodes
                // added to its BAMNodes still appear because the row object is shared.
                EnumSamDeviceType curSamDeviceType = EnumSamDeviceType.FDM_NOTDEFINED;
                HWViewRow curViewRow = null;

                foreach (SAMBO sam in hw.SAMS)
                {
                    SAMBO samb = sam;

                    string strDevice = samb.Data.SAMDeviceType.ToString();
                    string strSN = samb.Data.SAM_NODE_ID.ToString().Trim();

                    bool hasCTM = false;
                    BAMBO bam = GetBAMOfSAM(samb);
                    if (bam != null && bam.Data.CellTempMonPresent)
                        hasCTM = true;

                    // Grouped-row labels have no leading dash: type UXIM with ID 12 gives "UXIM:
                    // 12".
                    HWNode = new HWViewNode(Enum_HardwareType.enSAM,
                                            samb.Data.SAM_NODE_ID,
                                            string.Format(strDevice + ": {0}", strSN),
                                            samb.Data.SAMDeviceType,
                                            hasCTM);// having the Cell Temp Module
                    HWNode.Tag = samb;
                    HWNode.State = HWViewNode.Enum_State.enNotAvailable;

                    // A new row opens for the first SAM, whenever the device type differs from the
                    // previous SAM's, and for every UXSM. Each UXSM therefore heads its own row.
                    // Types UXIM, UXIM, UXSM, UXSM give rows [UXIM with one UXIM follower],
                    // [UXSM], [UXSM]. The opening SAM is the row's only SAM node; later SAMs of
                    // the same type join its BAMNodes.
                    if (curViewRow == null || curSamDeviceType != samb.Data.SAMDeviceType || samb.Data.SAMDeviceType == EnumSamDeviceType.UXSM)
                    {
                        curSamDeviceType = samb.Data.SAMDeviceType;

                        // The title starts with both IDs as n/a. It is replaced below once a SAM
                        // in the row has both assignments.
                        curViewRow = new HWViewRow(string.Format("Battery ID: '{0}' String ID: '{1}'", "n/a", "n/a")
                                                    , 0
                                                    , 0);

                        curViewRow.SAMNodes.Add(HWNode);
                    }
                    else
                    {
                        // A UXTM follower joins the row only when bits 8 to 15 of its node ID are
                        // zero. Node 0x0005 gives idLower 0 and is added; node 0x0203 gives 2 and
                        // is left out of the row.
                        if (curSamDeviceType == EnumSamDeviceType.UXTM)
                        {
                            ushort idLower = (ushort)((samb.Data.SAM_NODE_ID & 0xFF00) >> 8);

                            if (idLower == 0)
                                curViewRow.BAMNodes.Add(HWNode);
                        }
                        else
                            curViewRow.BAMNodes.Add(HWNode);
                    }

                    // The node gets battery and string IDs, and the row its title, only when
                    // neither assignment equals Constants.UnavailableFieldValue. A later SAM in
                    // the same row that has assignments overwrites the title.
                    if (samb.Data.AssignedBatteryID != Constants.UnavailableFieldValue && samb.Data.AssignedStringID != Constants.UnavailableFieldValue)
                    {
                        HWNode.BatteryID = samb.Data.AssignedBatteryID;
                        HWNode.StringID = samb.Data.AssignedStringID;
                        curViewRow.Text = string.Format("Battery ID: '{0}' String ID: '{1}'", samb.Data.AssignedBatteryID, samb.Data.AssignedStringID);
                    }

                    // Get UXBM associated witht the the SAM
                    if (samb.Data.SAMDeviceType == EnumSamDeviceType.UXSM)
                    {
                        // Each UXBM under a UXSM joins that UXSM's row and is keyed and labelled
                        // by its BAM node ID: node 7 gives "UXBM: 7".
                        List<BAMBO> bmsList = samb.VOWMgr.FindBAMsBySAMNodeID(samb.Data.SAM_NODE_ID);
               
                        foreach (BAMBO bamb in bmsList)
                        {
                            HWNode = new HWViewNode(Enum_HardwareType.enBAM,
                                                    bamb.Data.BAM_NODE_ID,
                                                    string.Format("UXBM: {0}", bamb.Data.BAM_NODE_ID),
                                                    EnumSamDeviceType.FDM_NOTDEFINED,
                                                    bamb.Data.CellTempMonPresent);

                            HWNode.Tag = bamb;
                            curViewRow.BAMNodes.Add(HWNode);
                        }
                    }

                    // Add To X Y Plane
                    AddHWRowCheckForDups(curViewRow);
                }


                // Walks viewRow.BAMNodes from the end, so RemoveAt never shifts a node that is
                // still to be visited. A node is dropped when its SAMDeviceType is neither UXBM50
                // nor UXSM. It is also dropped when its Tag is already the Tag of a SAM node in
                // any row in the view, or of a node in curViewRow's BAMNodes. hasDupRows is reset
                // only for nodes that pass the type test.
                bool isSunfish = false;
                bool hasDupRows = false;
                // Crop off UXBM without SAM
                for (int bamIndex = viewRow.BAMNodes.Count - 1; bamIndex >= 0; bamIndex--)
                {
                    HWNode = viewRow.BAMNodes[bamIndex];

                    if (HWNode.SAMDeviceType != EnumSamDeviceType.UXBM50 && HWNode.SAMDeviceType != EnumSamDeviceType.UXSM)
                        isSunfish = true;
                    else
                        isSunfish = false;

                    if (!isSunfish)
                    {
                        hasDupRows = false;
                        foreach (HWViewRow dbvRow in m_HWView.Rows)
                        {
                            foreach (HWViewNode samNode in dbvRow.SAMNodes)
                            {
                                // Tags are compared by reference, so a match means the same
                                // business object already sits on the map.
                                if (samNode.Tag == HWNode.Tag)
                                {
                                    hasDupRows = true;
                                    break;
                                }
                            }

                            if (hasDupRows) { break; }

                            foreach (HWViewNode bamNode in curViewRow.BAMNodes)
                            {
                                if (HWNode.Tag == bamNode.Tag)
                                {
                                    hasDupRows = true;
                                    break;
                                }
                            }

                            if (hasDupRows) { break; }
                        }
                    }

                    if (hasDupRows || isSunfish)
                    {
                        viewRow.BAMNodes.RemoveAt(bamIndex);
                    }
                }
              
                // The catch-all row is appended after the grouped rows, and only if at least one
                // node survived the crop.
                if (viewRow.BAMNodes.Count > 0)
                {
                    // Add the main row
                    m_HWView.Rows.Add(viewRow);
                }
            }
            
            catch (Exception ex)
            {
                Debug.WriteLine("Exception in Setup_BdsuPanel::LoadView(...):");
                Debug.WriteLine(ex.ToString());
            }
        }


        /// <summary>
        /// Enable the device time buttons depending on current connection type
        /// </summary>
        private void EnableUIFeatures()
        {
            try
            {
                // After the firmwarewizard kills any current connections, it will 
                // instruct the client to reconnect. For most connections the client
                // only reloads the vow. OfflineDatabase is an exception and this flag is 
                // used controll the controls that are only available over an active
                // connection.
                bool enable = SystemController.SystemControllerClass.Instance.ActiveSessionInfo.ConnectionType 
                                    != ConnectionTypeEnum.OfflineDatabase;

                btnSetDeviceTimeFromPCTime.Enabled = enable;
                btnGetDeviceTimeFromPCTime.Enabled = enable;
            }
            catch (Exception ex)
            {
                // If the session info can't be read, the error is traced and both buttons keep
                // their previous Enabled state.
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Completely clear our View Map and Associated Data
        /// </summary>
        private void ClearViewData()
        {
            // Returns without touching anything when the view or its row list is null.
            if (m_HWView == null || m_HWView.Rows == null) return;
            // Each node's Tag is set to null before its list is cleared, so no node keeps a SAMBO,
            // BAMBO or HardwareBO reference after the rows are dropped.
            foreach (HWViewRow viewRow in m_HWView.Rows)
            {
                //-----SAMS
                if (viewRow.SAMNodes != null)
                {
                    foreach (HWViewNode HWNode in viewRow.SAMNodes)
                    {
                        if (HWNode != null)
                        {
                            HWNode.Tag = null;
                        }
                    }
                    viewRow.SAMNodes.Clear();
                }
                //-----
                //-----BAMS
                if (viewRow.BAMNodes != null)
                {
                    foreach (HWViewNode HWNode in viewRow.BAMNodes)
                    {
                        if (HWNode != null)
                        {
                            HWNode.Tag = null;
                        }
                    }
                    viewRow.BAMNodes.Clear();
                }
                //-----
            }
            m_HWView.Rows.Clear();
        }

        /// <summary>
        /// Appends row unless one of its SAM node IDs equals a SAM node ID in a row already in the
        /// view, and returns whether it was added. Only SAMNodes are compared, so BAM nodes never
        /// cause a rejection. A row whose SAM node has NodeID 12 is rejected when any existing row
        /// holds a SAM node with NodeID 12, including the same row object offered again.
        /// </summary>
        private bool AddHWRowCheckForDups(HWViewRow row)
        {
            bool bDup;
            bool bAdded = false;

            bDup = false;
            for (int index = 0; index < m_HWView.Rows.Count; index++)
            {
                HWViewRow dbvRow = m_HWView.Rows[index];

                foreach (HWViewNode samNode in dbvRow.SAMNodes)
                {
                    foreach (HWViewNode samNodeNew in row.SAMNodes)
                    {
                        if (samNodeNew.NodeID == samNode.NodeID)
                        {
                            bDup = true;
                            break;
                        }
                    }

                    // Each break leaves one loop level; bDup carries the match out through both
                    // enclosing loops.
                    if (bDup)
                    {
                        break;
                    }
                }

                if (bDup)
                {
                    break;
                }
            }

            if (!bDup)
            {
                m_HWView.Rows.Add(row);
                bAdded = true;
            }
            else
            {
                bAdded = false;
            }

            return bAdded;
        }

        /// <summary>
        /// Handle Right Click Context Menu Actions
        /// </summary>
        private void m_HWView_HWViewNodeMouseClick(object sender, HWViewNodeMouseClickEventArgs e)
        {
            // Left and right clicks both fill the detail boxes for the clicked node and blank the
            // header above the map. Only a right click then builds and shows a menu. The view's
            // menu is cleared first, so a node type with no menu shows none. Exceptions go to the
            // debug output and leave the boxes as far as they were filled.
            try
            {
                m_HWView.ContextMenuStrip = null;
                switch (e.HWViewNode.HardwareType)
                {
                    case Enum_HardwareType.enBAM:
                        m_HWView.Text = "";
                        OnNodeSelected_BAM(e.HWViewNode.Tag as BAMBO);
                        break;
                    case Enum_HardwareType.enSAM:
                        m_HWView.Text = "";
                        OnNodeSelected_SAM(e.HWViewNode.Tag as SAMBO);
                        break;
                    case Enum_HardwareType.enLinker:
                        m_HWView.Text = "";
                        OnNodeSelected_Linker(e.HWViewNode.Tag as HardwareBO);
                        break;
                    default:
                        m_HWView.Text = "";
                        // Unknown node types only clear the detail boxes; their Tag is passed but
                        // not read.
                        OnNodeSelected_Generic(e.HWViewNode.Tag);
                        break;
                }
                if (e.Button == MouseButtons.Right)
                {
                    ContextMenuStrip ctxStrip = null;
                    switch (e.HWViewNode.HardwareType)
                    {
                        case Enum_HardwareType.enBAM:
                            ctxStrip = GetContextMenuStripBAM(e.HWViewNode.Tag as BAMBO);
                            break;
                        case Enum_HardwareType.enSAM:
                            ctxStrip = GetContextMenuStripSAM(e.HWViewNode.Tag as SAMBO);
                            break;
                        case Enum_HardwareType.enLinker:
                            // A right click on the linker node with both Shift and Control held
                            // opens the login flow instead of a menu. With only one of the two
                            // held, the masked value doesn't equal both bits and the normal linker
                            // menu appears.
                            if ((ModifierKeys & (Keys.Shift | Keys.Control)) == (Keys.Shift | Keys.Control))
                            {
                                OnLinkerNodeSecretKeypress(e.HWViewNode.Tag as HardwareBO);
                            }
                            else
                            {
                                ctxStrip = GetContextMenuStripLinker(e.HWViewNode.Tag as HardwareBO);
                            }
                            break;
                    }
                    // The menu is stored on the view before it is shown, so menuStrip_Closed can
                    // detach it again. It opens at the click point in the sender's coordinates.
                    m_HWView.ContextMenuStrip = ctxStrip;
                    if (m_HWView.ContextMenuStrip != null)
                    {
                        m_HWView.ContextMenuStrip.Show(sender as Control, e.Location);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }
        }

        #region CONTEXT_MENU_STRIP
        private ContextMenuStrip GetContextMenuStripBAM(BAMBO bamNode)
        {
            // Built fresh on every right click, so the Start or Stop choice reflects the BAM's
            // operating state at that moment.
            ContextMenuStrip ctxMenu = new ContextMenuStrip();

            // The menu offers Stop only while the ResistanceTestInProgress bit is set in the
            // operating state, and Start otherwise, so a test is never offered both ways at once.
            if ((bamNode.Data.BamOperatingState & EnumBamOperatingState.ResistanceTestInProgress) == EnumBamOperatingState.ResistanceTestInProgress)
                ctxMenu.Items.Add("Stop Resistance Test", null, OnCtxMenuClick_ResistanceTestStop);
            else
                ctxMenu.Items.Add("Start Resistance Test", null, OnCtxMenuClick_ResistanceTestStart);
            // The string resistance tests have no other opener.
            ctxMenu.Items.Add("String Resistance Tests...", null, (s, e) => { using (Form_RTestListStrings frm = new Form_RTestListStrings(SystemController.SystemControllerClass.Instance.VOW)) frm.ShowDialog(this); });

            ctxMenu.Items.Add("Auto-Calibrate", null, OnCtxMenuClick_Recalibrate);
            ctxMenu.Items.Add("Replace UXBM", null, OnCtxMenuClick_Generic);
            ctxMenu.Items.Add("Upgrade Firmware", null, OnUpgradeBAMFirmwareClick);
            ctxMenu.Items.Add("Upgrade Firmware on all UXBMs", null, OnUpgradeAllBAMFirmwareClick);

            // The theme is applied once all items exist, and Closed is hooked so the menu is
            // detached from the view after use.
            SetupMenuTheme(ctxMenu);
            ctxMenu.Closed += new ToolStripDropDownClosedEventHandler(menuStrip_Closed);

            // This runs last, so on a OfflineDatabase connection it disables every item, including ones
            // enabled or disabled above.
            EnableUIFeatures(ctxMenu);
            return ctxMenu;
        }

        /// <summary>
        /// Enable commands depending on current connection type
        /// </summary>
        private void EnableUIFeatures(ContextMenuStrip menuStrip)
        {
            try
            {
                // After the firmwarewizard kills any current connections, it will 
                // instruct the client to reconnect. For most connections the client
                // only reloads the vow. OfflineDatabase is an exception and this flag is 
                // used controll the controls that are only available over an active
                // connection.
                bool enable = SystemController.SystemControllerClass.Instance.ActiveSessionInfo.ConnectionType 
                                != ConnectionTypeEnum.OfflineDatabase;

                // Only top-level items are set. The entries inside the linker's Diagnostics
                // submenu keep their own state, but their parent item follows the same rule.
                foreach (ToolStripItem item in menuStrip.Items)
                {
                    item.Enabled = enable;
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Setup for MenuThemeEx by passing in the menu object
        /// </summary>
        private void SetupMenuTheme(ContextMenuStrip menu)
        {

            try
            {
                // The MenuThemeEx instance is created for its effect on menu and isn't kept here.
                // A failure is logged, and the caller still gets its menu back.
                MenuThemeEx theme = new MenuThemeEx(menu);
            }
            catch (Exception ex)
            {
                Debug.WriteLine("==SetupMenuThemes EXEPTION BEGIN==");
                Debug.WriteLine(ex.ToString());
                Debug.WriteLine("==SetupMenuThemes EXEPTION END==");
            }
        }

        /// <summary>
        /// Build the context menu for the selected sam
        /// </summary>
        private ContextMenuStrip GetContextMenuStripSAM(SAMBO samNode)
        {
            // Five items are built fresh on every right click. The two upgrade items pass the
            // selected SAM's device type to the upgrade dialog, and Override Normalization writes
            // for the SAM's assigned battery and string.
            ContextMenuStrip ctxMenu = new ContextMenuStrip();

            ctxMenu.Items.Add("Auto-Calibrate", null, OnCtxMenuClick_Recalibrate);
            ctxMenu.Items.Add("Replace Device", null, OnCtxMenuClick_Generic);
            ctxMenu.Items.Add("Upgrade Firmware", null, OnUpgradeSAMFirmwareClick);
            ctxMenu.Items.Add("Upgrade Firmware On All Devices Of This Type", null, OnUpgradeAllSAMFirmwareClick);
            ctxMenu.Items.Add("Override Normalization", null, OnCtxMenuClick_OverrideNormalization);

            // The string is found by the SAM's assigned battery and string IDs. When no string
            // matches, the item below is disabled, just as it is for a string in neither
            // normalization mode.
            StringBO stringBo = samNode.VOWMgr.FindBatteryString(samNode.Data.AssignedBatteryID, samNode.Data.AssignedStringID);

            if (stringBo != null)
            { 
                if (stringBo.Data.StringOperatingMode.IsInDischargeNormalizationMode || stringBo.Data.StringOperatingMode.IsInResistanceTestNormalizationMode)
                {
                    ctxMenu.Items[3].Enabled = true;
                }
                else
                {
                    ctxMenu.Items[3].Enabled = false;
                }
            }
            else
            {
                ctxMenu.Items[3].Enabled = false;
            }

            SetupMenuTheme(ctxMenu);
            ctxMenu.Closed += new ToolStripDropDownClosedEventHandler(menuStrip_Closed);

            // This runs last, so on an OfflineDatabase session every item is disabled, whatever
            // the normalization check above set.
            EnableUIFeatures(ctxMenu);
            return ctxMenu;
        }

        private ContextMenuStrip GetContextMenuStripLinker(HardwareBO hwNode)
        {
            // Firmware and reboot go to the main form, and the log download goes to
            // CLinker_UpdateResetMod. The Diagnostics submenu holds six tests, each labelled
            // through GetDiagnosticTestContextMenuText and each handled by DoDiagnosticsTest.
            ContextMenuStrip ctxMenu = new ContextMenuStrip();

            ctxMenu.Items.Add("Upgrade Firmware", null, OnCtxMenuClick_LinkerUpgradeFirmware);
            ctxMenu.Items.Add("Reboot", null, OnCtxMenuClick_LinkerReboot);
            ToolStripMenuItem ctxMenuDiagnostics = new ToolStripMenuItem("Diagnostics");
            ctxMenuDiagnostics.DropDownItems.Add(
                GetDiagnosticTestContextMenuText(hwNode, EnumDiagnostics_TestType.CriticalRelay), null,
                OnCtxMenuClick_LinkerDiagnostics_CriticalRelay);
            ctxMenuDiagnostics.DropDownItems.Add(
                GetDiagnosticTestContextMenuText(hwNode, EnumDiagnostics_TestType.MaintenanceRelay), null,
                OnCtxMenuClick_LinkerDiagnostics_MaintRelay);
            ctxMenuDiagnostics.DropDownItems.Add(
                GetDiagnosticTestContextMenuText(hwNode, EnumDiagnostics_TestType.HWFailureRelay), null,
                OnCtxMenuClick_LinkerDiagnostics_HWFailureRelay);
            ctxMenuDiagnostics.DropDownItems.Add(
                GetDiagnosticTestContextMenuText(hwNode, EnumDiagnostics_TestType.LEDTest), null,
                OnCtxMenuClick_LinkerDiagnostics_LEDs);

            ctxMenuDiagnostics.DropDownItems.Add(
                GetDiagnosticTestContextMenuText(hwNode, EnumDiagnostics_TestType.InitiateNetworkCheck), null,
                OnCtxMenuClick_LinkerDiagnostics_NetworkCheckStart);

            ctxMenuDiagnostics.DropDownItems.Add(
                GetDiagnosticTestContextMenuText(hwNode, EnumDiagnostics_TestType.TerminateNetworkCheck), null,
                OnCtxMenuClick_LinkerDiagnostics_NetworkCheckStop);

            ctxMenu.Items.Add(ctxMenuDiagnostics);
            ctxMenu.Items.Add("Download and View Log File", null, OnCtxMenuClick_LinkerGetDebugFile);

            SetupMenuTheme(ctxMenu);
            ctxMenu.Closed += new ToolStripDropDownClosedEventHandler(menuStrip_Closed);

            EnableUIFeatures(ctxMenu);
            return ctxMenu;
        }

        /// <summary>
        /// A null hardware node gives an empty label. Otherwise the label depends only on the test
        /// type and not on the node.
        /// </summary>
        private string GetDiagnosticTestContextMenuText(HardwareBO hwNode, EnumDiagnostics_TestType testType)
        {
            string s = string.Empty;

            if (hwNode == null)
                return s;

            s = HardwareData.DiagnosticTestTypeText(testType);

            return s;
        }

        /// <summary>
        /// Detaches the closed menu, so the view carries no menu until the next right click sets
        /// one.
        /// </summary>
        private void menuStrip_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            if (m_HWView.ContextMenuStrip != null)
            {
                m_HWView.ContextMenuStrip = null;
            }
        }

        /// <summary>
        /// Shows a login dialog owned by the main form. OK creates the hardware serial number form
        /// and hands it this hardware through UpdateView. No shows an invalid-credentials box. Any
        /// other result, such as Cancel, does nothing.
        /// </summary>
        private void OnLinkerNodeSecretKeypress(HardwareBO hw)
        {
            Form_LogIn login = new Form_LogIn();
            DialogResult dr = login.ShowDialog(MainApplicationForm.currentInstance);
            
            if (dr == DialogResult.OK)
            {
                Form_HardwareSerialNumber form = new Form_HardwareSerialNumber();                   
                form.UpdateView(hw);
            }
            else if(dr == DialogResult.No)
            {
                new Form_ThemeMessageBox() 
                { 
                    BoxType = Form_ThemeMessageBox.MsgBoxType.OK, 
                    ICON=Form_ThemeMessageBox.IconEnum.ICON_EXCLAMATION,
                    StatusText = "Invalid user name or password" }.ShowDialog(MainApplicationForm.currentInstance);
            }
        }

        private void OnCtxMenuClick_Generic(object sender, EventArgs e)
        {
            new Form_ThemeMessageBox() { BoxType = Form_ThemeMessageBox.MsgBoxType.OK, StatusText = "This feature is not implemented, yet." }.ShowDialog(MainApplicationForm.currentInstance);
        }

        /// <summary>
        /// Fills the Device Information box from the BAM itself and the status list from
        /// m_vowState. Freq and Config stay n/a, because only PopulateDeviceInformationBox sets
        /// them. A null BAM leaves everything cleared.
        /// </summary>
        private void OnNodeSelected_BAM(BAMBO bam)
        {
            ClearFormInfo();

            if (null == bam)
            {
                return;
            }

            lblModelNum.Text = bam.Data.ModelNumber;
            lblSerialNum.Text = bam.Data.SerialNumber;
            lblBootFirmwareVer.Text = bam.Data.BootloaderFirmwareVersion;
            lblFlashFirmwareVer.Text = bam.Data.ApplicationFirmwareVersion;
            // Address shows the BAM node ID. The BAM upgrade handlers read this label back as the
            // device address.
            lblAddressID.Text = bam.Data.BAM_NODE_ID.ToString();
            lblHardwareRevision.Text = bam.Data.HardwareRevision;
            lblTagID.Text = bam.Data.EquipmentTagNumber;

            List<CHardwareStatusItem> statusPix = m_vowState.GetBAMStatus(bam);
            PopulateHardwareStatusBox(statusPix);
        }


        /// <summary>
        /// Fills the info box through PopulateDeviceInformationBox, then chooses where status comes
        /// from, then sets the header above the map. A null SAM leaves everything cleared and the
        /// header untouched.
        /// </summary>
        private void OnNodeSelected_SAM(SAMBO sam)
        {
            ClearFormInfo();

            if (null == sam)
            {
                return;
            }

            List<CHardwareStatusItem> statusPix = new List<CHardwareStatusItem>();
            List<CHardwareStatusItem> btmStatusPix = new List<CHardwareStatusItem>();

            PopulateDeviceInformationBox(sam);

            // A non-UXSM SAM shows its linked BAM's status. When that BAM reports a cell
            // temperature monitor, the UXCT box shows the BTM fields and status trimmed of spaces.
            // A UXSM shows its own SAM status.
            if (sam.Data.SAMDeviceType != EnumSamDeviceType.UXSM)
            {
                BAMBO bam = GetBAMOfSAM(sam);
                statusPix = m_vowState.GetBAMStatus(bam);

                if (bam.Data.CellTempMonPresent)
                {
                    lblUXCTModelNumber.Text = bam.Data.BTMModelNumber.Trim();
                    blUXCTSerialNum.Text = bam.Data.BTMSerialNumber.Trim();
                    lblUXCTTagID.Text = bam.Data.BTMEquipmentTagNumber.Trim();

                    lblUXCTBootFirmwareVer.Text = bam.Data.BTMBootloaderFirmwareVersion.Trim();
                    lblUXCTAppFirmwareVer.Text = bam.Data.BTMAppFirmwareVersion.Trim();
                    lblUXCTHardwareRevision.Text = bam.Data.BTMHardwareRevision.Trim();

                    btmStatusPix = m_vowState.GetBAMBTMStatus(bam);
                    PopulateUXCTHardwareStatusBox(btmStatusPix);
                }
                else
                {
                    // Without a monitor only three UXCT labels are blanked. The two firmware
                    // labels and the revision label keep the n/a from ClearFormInfo, and the UXCT
                    // list is emptied.
                    lblUXCTModelNumber.Text = string.Empty;
                    blUXCTSerialNum.Text = string.Empty;
                    lblUXCTTagID.Text = string.Empty; 
                    btmStatusPix.Clear();
                    PopulateUXCTHardwareStatusBox(btmStatusPix);
                }
                           
            }
            else
                statusPix = m_vowState.GetSAMStatus(sam);

            PopulateHardwareStatusBox(statusPix);

            // The header names the battery and string only when both the string and its battery
            // are found; otherwise it is blanked.
            StringBO stringBo = sam.VOWMgr.FindBatteryString(sam.Data.AssignedBatteryID, sam.Data.AssignedStringID);
            BatteryBO batteryBo = null;
            
            if (stringBo != null)
            {
                batteryBo = stringBo.VOWMgr.FindBatteryByID(stringBo.Data.BatteryID);
            }

            if ((stringBo != null) && (batteryBo != null))
            {
                m_HWView.Text = string.Format("Assigned to Battery '{0}' String '{1}'", batteryBo.Data.Name, stringBo.Data.Name);
            }
            else
            {
                m_HWView.Text = "";
            }
        }

        /// <summary>
        /// Public, so code outside the panel can show a linker's details. The address reads n/a for
        /// a linker, and a null linker leaves the cleared fields.
        /// </summary>
        public void OnNodeSelected_Linker(HardwareBO hw)
        {
            ClearFormInfo();
            if (null == hw)
            {
                return;
            }
            lblModelNum.Text = hw.Data.ModelNumber;
            lblSerialNum.Text = hw.Data.SerialNumber;
            lblBootFirmwareVer.Text = hw.Data.BootLoaderFirmwareVersion;
            lblFlashFirmwareVer.Text = hw.Data.AppFirmwareVersion;
            lblAddressID.Text = "n/a";
            lblHardwareRevision.Text = hw.Data.HardwareRevision;
            lblTagID.Text = hw.Data.EquipmentTagNumber;

            List<CHardwareStatusItem> statusPix = m_vowState.GetLinkerStatus(hw);
            PopulateHardwareStatusBox(statusPix);
        }

        /// <summary>
        /// Clears the boxes only; the tag is not read.
        /// </summary>
        private void OnNodeSelected_Generic(object nodeTag)
        {
            ClearFormInfo();
        }

        /// <summary>
        /// Call from vow when there is a animation operation in HWView
        /// using event delegates
        /// </summary>
        private void UpdateBDSUNode()
        {
            // Returns at once when no system is loaded or the panel is hidden, so a panel out of
            // view does no status work on animation ticks.
            if (m_vowLinker == null || !this.Visible)
            {
                return;
            }
            try
            {
                // The status list shows the linker only while the node whose Tag is m_vowLinker
                // itself is selected.
                if (m_HWView.SelectedHardwareNode != null &&
                    m_HWView.SelectedHardwareNode.Tag == m_vowLinker)
                {
                    // Update Display with Linker status

                    List<CHardwareStatusItem> statusPix = m_vowState.GetLinkerStatus(m_vowLinker);
                    PopulateHardwareStatusBox(statusPix);
                }

                // Update Root
               m_HWView.Root.HardwareState = m_vowState.GetDeviceStateImageKey(m_vowLinker);

                // Every SAM node in a row gets a fresh state image. The detail boxes are redrawn
                // only for the selected node, so an unselected node changes only its icon.
                foreach (HWViewRow vowRow in m_HWView.Rows)
                {
                    foreach (HWViewNode samNode in vowRow.SAMNodes)
                    {
                        SAMBO sam = samNode.Tag as SAMBO;

                        if (sam != null)
                        {
                            List<CHardwareStatusItem> statusPix;
                            Enum_HardwareState hsImg = Enum_HardwareState.enUnknown;
                            // The status source depends on device type. A UXSM reports for itself.
                            // A UXTM reports through the SAM found by its SAM_NODE_ID_LowerByte.
                            // Every other type reports through its linked BAM.
                            if (sam.Data.SAMDeviceType == EnumSamDeviceType.UXSM)
                            {

                                statusPix = m_vowState.GetSAMStatus(sam);
                                hsImg = m_vowState.GetDeviceStateImageKey(sam);
                            }
                            else if (sam.Data.SAMDeviceType == EnumSamDeviceType.UXTM)
                            {
                                SAMBO samBo = sam.VOWMgr.FindSAMByNodeID(sam.Data.SAM_NODE_ID_LowerByte);
                                statusPix = m_vowState.GetSAMStatus(samBo);
                                hsImg = m_vowState.GetDeviceStateImageKey(samBo);
                            }
                            else
                            {
                                BAMBO bam = GetBAMOfSAM(sam);
                                statusPix = m_vowState.GetBAMStatus(bam);
                                hsImg = m_vowState.GetDeviceStateImageKey(bam);
                            }
                            
                          
                            
                            if (samNode == m_HWView.SelectedHardwareNode)
                            {
                                PopulateHardwareStatusBox(statusPix);
                                PopulateDeviceInformationBox(sam);
                            }
                            samNode.HardwareState = hsImg;
                        } // end (SAMBO sam = samNode.Tag as SAMBO) - MainModule

                        // Ancillary Boards
                        if (samNode.SAMDeviceType == EnumSamDeviceType.UXSM)
                        {
                            // Under a UXSM, the row's BAMNodes hold BAMBO tags. Each node takes
                            // its state image from its own BAM, and the selected one also
                            // refreshes the status list.
                            foreach (HWViewNode bamNode in vowRow.BAMNodes)
                            {
                                BAMBO bam = bamNode.Tag as BAMBO;

                                if (bam == null)
                                    continue;

                                                          
                                if (bamNode == m_HWView.SelectedHardwareNode)
                                {
                                    List<CHardwareStatusItem> statusPix = m_vowState.GetBAMStatus(bam);
                                    PopulateHardwareStatusBox(statusPix);
                                }     

                                Enum_HardwareState hsImg = m_vowState.GetDeviceStateImageKey(bam);                     
                                bamNode.HardwareState = hsImg;                               
                            }
                        }                    
                        else // it's the sunflower 
                        {
                            // Otherwise the row's BAMNodes hold the SAMs grouped after the row's
                            // opening SAM. Each takes its status and state from its linked BAM,
                            // and nodes whose Tag is not a SAMBO are skipped.
                            foreach (HWViewNode sfNode in vowRow.BAMNodes)
                            {
                                SAMBO sfSam = sfNode.Tag as SAMBO;

                                if (sfSam == null)
                                    continue;

                                    BAMBO bam = GetBAMOfSAM(sfSam);
                                    List<CHardwareStatusItem> statusPix = m_vowState.GetBAMStatus(bam);
                                    Enum_HardwareState hsImg = m_vowState.GetDeviceStateImageKey(bam);
                                
                                    if (sfNode == m_HWView.SelectedHardwareNode)
                                    {
                                        PopulateHardwareStatusBox(statusPix);
                                        PopulateDeviceInformationBox(sfSam);
                                    }
                                
                                    sfNode.HardwareState = hsImg;
                                
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception ends this pass. Nodes not yet reached keep the previous pass's
                // images until the next run.
                Debug.WriteLine("Exception in Setup_BdsuPanel::PostAnimationTick");
                Debug.WriteLine(ex.ToString());
            }
        }
        /// <summary>
        /// Call from vow when there is a animation operation in HWView
        /// using event delegates
        /// </summary>
        private void PostAnimationTick()
        {
            // Called by the view's scene manager after each animation frame. It returns at once
            // until two seconds have passed since the last attempt; with frames every 0.5 seconds,
            // about every fourth frame does the work.
            if ((DateTime.Now - m_prevTime).TotalSeconds < 2)
            {
                return;
            }

            
            // The two steps have separate try blocks, so a failure while refreshing this panel
            // still lets the main form's setup panels refresh, and the other way round.
            try
            {
                UpdateBDSUNode();
            }
            catch (Exception ex)
            {
                Trace.TraceError(ex.ToString());
            }
            //--
            try
            {
                MainApplicationForm.currentInstance.ThreePanePanel.UpdateRealtimeData_SetupPanels();
            }
            catch (Exception ex)
            {
                Trace.TraceError(ex.ToString());
            }
          
            // The timestamp moves only after both steps ran, so the early return above never
            // pushes the next refresh later.
            m_prevTime = DateTime.Now;
        }

        /// <summary>
        /// Start Resistance Test
        /// </summary>
        private void OnCtxMenuClick_ResistanceTestStart(object sender, EventArgs e)
        {
            // Start and Stop act on the selected node through DoResistanceTestCtrl, which ignores
            // any node that doesn't hold a BAMBO.
            DoResistanceTestCtrl(EnumBamResistanceTest.Start);
        }


        private void OnCtxMenuClick_ResistanceTestStop(object sender, EventArgs e)
        {
            DoResistanceTestCtrl(EnumBamResistanceTest.Stop);
        }

        private void OnCtxMenuClick_Recalibrate(object sender, EventArgs e)
        {
            // Shared by the Auto-Calibrate items of both node menus and by the Tools Calibrate
            // command; DoManageDevicesCtrl resolves the node ID from the selection.
            DoManageDevicesCtrl(EnumManageDevice.CalibrateDevice);
        }

        private void OnUpgradeSAMFirmwareClick(object sender, EventArgs e)
        {
            // Only a SAM selection goes on. The address passed to the upgrade dialog is the text
            // in lblAddressID; for a non-UXSM SAM, that text is the SAM node ID copied from its
            // linked BAM. The false flag goes with the single-device menu item.
            SAMBO sam = null;
            if (m_HWView.SelectedHardwareNode.Tag is SAMBO)
            {
                sam = m_HWView.SelectedHardwareNode.Tag as SAMBO;
            }

            if (null == sam) return;

            string deviceAddress = lblAddressID.Text.Trim();
            // Bring up the SAM/BAM upgrade dialog
            MainApplicationForm.currentInstance.UpgradeBAMSAM(
                HardwareType.SAM,
                sam.Data.SAMDeviceType,
                false,
                deviceAddress);


        }

        private void OnUpgradeAllSAMFirmwareClick(object sender, EventArgs e)
        {
            // Same lookup and address as the single-SAM handler, but it passes true to match the
            // all-devices-of-this-type menu item.
            SAMBO sam = null;
            if (m_HWView.SelectedHardwareNode.Tag is SAMBO)
            {
                sam = m_HWView.SelectedHardwareNode.Tag as SAMBO;
            }

            if (null == sam) return;

            string deviceAddress = lblAddressID.Text.Trim();

            // Bring up the SAM/BAM upgrade dialog
            MainApplicationForm.currentInstance.UpgradeBAMSAM(
                HardwareType.SAM,
                sam.Data.SAMDeviceType,
                true,
                deviceAddress);

        }

        /// <summary>
        /// Sends an OverrideNormalization write, through HALSetupMode, for the battery and string
        /// assigned to the selected SAM. The result is reported in a modeless box owned by this
        /// panel. A non-SAM selection does nothing, and exceptions are traced without a message.
        /// </summary>
        private void OnCtxMenuClick_OverrideNormalization(object sender, EventArgs e)
        {
            try
            {

                SAMBO sam = null;
                if (m_HWView.SelectedHardwareNode.Tag is SAMBO)
                {
                    sam = m_HWView.SelectedHardwareNode.Tag as SAMBO;
                }

                if (null == sam) return;


                bool SAMDeviceIsAPatryMonitor = false;

                if (sam.Data.SAMDeviceType == EnumSamDeviceType.UXIM || sam.Data.SAMDeviceType == EnumSamDeviceType.UXTM)
                {
                    SAMDeviceIsAPatryMonitor = true;
                }

                List<StringBO> stringListForTheSunflowerAndSunspot = new List<StringBO>();
                List<StringBO> allStringsInTheSystem;

                if (SAMDeviceIsAPatryMonitor)
                {
                    // This SAM device is either a Sunflower or a Sunspot so grab all the strings in the system
                    allStringsInTheSystem = SystemController.SystemControllerClass.Instance.VOW.FindAllStrings(false);

                    // Iterate through the strings and find the strings assigned to this Sunflower and Sunspot
                    foreach (StringBO stringBo in allStringsInTheSystem)
                    {
                        SAMBO samBo = SystemController.SystemControllerClass.Instance.VOW.FindSAMByAssignment(stringBo.Data.BatteryID, stringBo.Data.ID);

                                // Check if SAM is assigned to sunspot or sunflower with SAM Node ID we are overriding normalization for...
                        if (samBo != null && samBo.Data.SAM_NODE_ID_LowerByte == sam.Data.SAM_NODE_ID)
                            stringListForTheSunflowerAndSunspot.Add(stringBo);
                    }
                }

                BLayer.HW.HardwareSetup.OverrideNormalization_WriteReq req = new BLayer.HW.HardwareSetup.OverrideNormalization_WriteReq();
                BLayer.HW.CAbsHWResponse resp = new BLayer.HW.CAbsHWResponse();

                req.batteryID = sam.Data.AssignedBatteryID;
                req.stringID = sam.Data.AssignedStringID;

                // Success and failure are told apart only by the returned bool; resp isn't read
                // here.
                bool status = HALSetupMode.Instance.Write_Req<OverrideNormalization_WriteReq, CAbsHWResponse>(req, resp);

                if (status)
                {
                    Form_ThemeMessageBox err_msg = new Form_ThemeMessageBox();

                    err_msg.BoxType = Form_ThemeMessageBox.MsgBoxType.OK;
                    err_msg.ICON = Form_ThemeMessageBox.IconEnum.ICON_INFORMATION;
                    err_msg.StatusText = "Normalization override request successfully sent";
                        
                    err_msg.Show(this);
                }
                else
                {
                    Form_ThemeMessageBox err_msg = new Form_ThemeMessageBox();

                    err_msg.BoxType = Form_ThemeMessageBox.MsgBoxType.OK;
                    err_msg.ICON = Form_ThemeMessageBox.IconEnum.ICON_EXCLAMATION;
                    err_msg.StatusText = "Failed to send normalization override request";

                    err_msg.Show(this);
                }
            }
            catch (Exception ex)
            {
                Trace.TraceError(ex.ToString());
            }
        }

        /// <summary>
        /// The address is whatever lblAddressID currently shows, such as the BAM node ID written by
        /// OnNodeSelected_BAM. FDM_NOTDEFINED is passed as the SAM device type for BAM upgrades.
        /// </summary>
        private void OnUpgradeBAMFirmwareClick(object sender, EventArgs e)
        {
            string deviceAddress = lblAddressID.Text.Trim();

            // Bring up the SAM/BAM upgrade dialog
                MainApplicationForm.currentInstance.UpgradeBAMSAM(
                    HardwareType.BAM,
                    EnumSamDeviceType.FDM_NOTDEFINED,
                    false,
                    deviceAddress);
        }

        /// <summary>
        /// Same address as the single-BAM handler, but passes true to match the all-UXBMs menu
        /// item.
        /// </summary>
        private void OnUpgradeAllBAMFirmwareClick(object sender, EventArgs e)
        {
            string deviceAddress = lblAddressID.Text.Trim();

            // Bring up the SAM/BAM upgrade dialog
                MainApplicationForm.currentInstance.UpgradeBAMSAM(
                    HardwareType.BAM,
                    EnumSamDeviceType.FDM_NOTDEFINED,
                    true,
                    deviceAddress);
        }

        /// <summary>
        /// Forwarded to the main form with the menu item as sender.
        /// </summary>
        private void OnCtxMenuClick_LinkerUpgradeFirmware(object sender, EventArgs e)
        {
            MainApplicationForm.currentInstance.OnUpgradeLinker(sender, e);
        }


        private void OnCtxMenuClick_LinkerReboot(object sender, EventArgs e)
        {
            MainApplicationForm.currentInstance.OnResetLinker(sender, e);
        }


        /// <summary>
        /// Each diagnostics item maps to one EnumDiagnostics_TestType and runs through
        /// DoDiagnosticsTest against the selected linker.
        /// </summary>
        private void OnCtxMenuClick_LinkerDiagnostics_CriticalRelay(object sender, EventArgs e)
        {
            DoDiagnosticsTest(EnumDiagnostics_TestType.CriticalRelay);
        }


        private void OnCtxMenuClick_LinkerDiagnostics_MaintRelay(object sender, EventArgs e)
        {
            DoDiagnosticsTest(EnumDiagnostics_TestType.MaintenanceRelay);
        }


        private void OnCtxMenuClick_LinkerDiagnostics_HWFailureRelay(object sender, EventArgs e)
        {
            // The warning is modal and offers only OK, so the test is sent as soon as it is
            // dismissed.
            string msg = "WARNING: The hardware failure relay test will cause the relay and notification LED to turn on and latch. The system must have the power down for at least 10 seconds to reset this back to a normal state.";

            new Form_ThemeMessageBox() { BoxType = Form_ThemeMessageBox.MsgBoxType.OK, ICON = Form_ThemeMessageBox.IconEnum.ICON_EXCLAMATION, StatusText = msg }.ShowDialog(this);

            DoDiagnosticsTest(EnumDiagnostics_TestType.HWFailureRelay);
        }


        private void OnCtxMenuClick_LinkerDiagnostics_LEDs(object sender, EventArgs e)
        {
            DoDiagnosticsTest(EnumDiagnostics_TestType.LEDTest);
        }


        private void OnCtxMenuClick_LinkerDiagnostics_NetworkCheckStart(object sender, EventArgs e)
        {
            DoDiagnosticsTest(EnumDiagnostics_TestType.InitiateNetworkCheck);
        }


        private void OnCtxMenuClick_LinkerDiagnostics_NetworkCheckStop(object sender, EventArgs e)
        {
            DoDiagnosticsTest(EnumDiagnostics_TestType.TerminateNetworkCheck);
        }


        /// <summary>
        /// Needs the linker node selected; any other selection returns silently. GetDebugFile fills
        /// fname by reference, and Process.Start opens the file with the shell's default
        /// application for its type. A false return and any exception each show a modeless box
        /// owned by this panel.
        /// </summary>
        private void OnCtxMenuClick_LinkerGetDebugFile(object sender, EventArgs e)
        {
            try
            {
                // create new linker object
                CLinker_UpdateResetMod CLinker_UpdateResetModLinker = new CLinker_UpdateResetMod();

                // initialize get debug file objects fname
                string fname = string.Empty;

                // verify linker node has been selected
                HardwareBO hw = null;
                if (m_HWView.SelectedHardwareNode.Tag is HardwareBO)
                {
                    hw = m_HWView.SelectedHardwareNode.Tag as HardwareBO;
                }

                if (hw == null) return;

                bool ret = CLinker_UpdateResetModLinker.GetDebugFile(hw, ref fname);

                if (ret == true)
                {
                    // linker returned debug file, open it with default text app
                    Process.Start(fname);
                }
                else
                {
                    new Form_ThemeMessageBox() { BoxType = Form_ThemeMessageBox.MsgBoxType.OK, ICON = Form_ThemeMessageBox.IconEnum.ICON_EXCLAMATION, StatusText = "Failed to download debug file from hardware monitor" }.Show(this);
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
                new Form_ThemeMessageBox() { BoxType = Form_ThemeMessageBox.MsgBoxType.OK, ICON = Form_ThemeMessageBox.IconEnum.ICON_EXCLAMATION, StatusText = ex.Message }.Show(this);
            }
        }

        #endregion CONTEXT_MENU_STRIP

        #region OPERATIONS
        /// <summary>
        /// This function will be used by handlers of ContextMenuStrip StripMenu events
        /// </summary>
        /// <param name="manageDevice">Function Argument For This Command</param>
        private bool DoManageDevicesCtrl(EnumManageDevice manageDevice)
        {
            // Sends a ManageDevices request for the selected node: a BAM uses its BAM node ID, a
            // SAM its SAM node ID. Any other selection shows a modal prompt and returns false.
            // Exceptions, a null selection among them, are logged and return false.
            bool result = false;

            BLayer.HW.HardwareStartupConfig.ManageDevicesReq req;
            BLayer.HW.CAbsHWResponse resp;

            ushort nodeId = 0;

            BAMBO bam = null;
            SAMBO sam = null;
            try
            {
                // Verify we know what sort of object we are retrieving data for,
                // by seeing what type of object the selected node is holding as its Tag
                //
                if (m_HWView.SelectedHardwareNode.Tag is BAMBO)
                {
                    bam = m_HWView.SelectedHardwareNode.Tag as BAMBO;
                    if (bam != null)
                    {
                        nodeId = bam.Data.BAM_NODE_ID;
                    }
                }
                else if (m_HWView.SelectedHardwareNode.Tag is SAMBO)
                {

                    sam = m_HWView.SelectedHardwareNode.Tag as SAMBO;
                    if (sam != null)
                    {
                        nodeId = sam.Data.SAM_NODE_ID;
                    }
                }
                else // m_HWView.SelectedHardwareNode.Tag is neither BAMBO nor SAMBO
                {
                    new Form_ThemeMessageBox() { BoxType = Form_ThemeMessageBox.MsgBoxType.OK, ICON = Form_ThemeMessageBox.IconEnum.ICON_EXCLAMATION, StatusText = "Please select a UXBM or UXSM device from the hardware map view." }.ShowDialog(MainApplicationForm.currentInstance);
                    return false;
                }

                // Create HAL request with HardwareStartup.hal structures 
                req = new BLayer.HW.HardwareStartupConfig.ManageDevicesReq(manageDevice, nodeId);

                resp = new CAbsHWResponse();

                // The result is the HAL call's return value.
                result = HALSetupMode.Instance.ManageDevices(req, resp);
            }
            catch (Exception ex)
            {
                result = false;
                Debug.WriteLine("Exception in Setup_BdsuPanel::DoManageDevicesCtrl");
                Debug.WriteLine(ex.ToString());
            }
            return result;
        }
        /// <summary>
        /// This function will be used by handlers of ContextMenuStrip StripMenu events
        /// </summary>
        /// <param name="ctrl">Function Argument For This Command</param>
        private bool DoResistanceTestCtrl(EnumBamResistanceTest ctrl)
        {
            // Returns false when the selection isn't a BAM. Otherwise it sends the start or stop
            // command for the BAM node ID and returns the HAL result. The braces after the check
            // only open a scope.
            bool result = false;

            BLayer.HW.HardwareStartupConfig.BAMResistanceTestReq req;
            BLayer.HW.CAbsHWResponse resp;

            BAMBO bam = m_HWView.SelectedHardwareNode.Tag as BAMBO;
            if (bam == null) return false;
            {
                req = new BLayer.HW.HardwareStartupConfig.BAMResistanceTestReq(bam.Data.BAM_NODE_ID, ctrl);

                resp = new CAbsHWResponse();

                result = HALSetupMode.Instance.BAMResistanceTest(req, resp);
                return result;
            }
        }

        /// <summary>
        /// This function Populates the Device Information Box
        /// </summary>
        private void PopulateDeviceInformationBox(SAMBO sam)
        {
            // Update Ripple Frequency from SMB or SMI
            switch (sam.Data.RippleFrequencyIndex)
            {
                // RippleFrequencyIndex 0 shows 60Hz and 1 shows 50Hz; any other value shows N/A.
                case 0:
                    lblFreqValue.Text = "60Hz";
                    break;
                case 1:
                    lblFreqValue.Text = "50Hz";
                    break;
                default:
                    lblFreqValue.Text = "N/A";
                    break;
            }
            // Config starts at N/A. It stays N/A for device types without a configuration list,
            // such as UXSM, and when no entry matches.
            lblConfigValue.Text = "N/A";
            BLayer.HW.HWConfigurations HWconfigs = new BLayer.HW.HWConfigurations();
            List<BLayer.HW.HardwareConfiguration> configList = null;
            switch (sam.Data.SAMDeviceType)
            {
                case EnumSamDeviceType.UXBM50:
                    configList = HWconfigs.UXBM50Configurations;
                    break;
                case EnumSamDeviceType.UXIM:
                    configList = HWconfigs.UXIMConfigurations;
                    break;
                case EnumSamDeviceType.UXTM:
                    configList = HWconfigs.UXTMConfigurations;
                    break;
            }

            if (null != configList)
            {
                foreach (BLayer.HW.HardwareConfiguration HWConfig in configList)
                {
                    // The first entry whose ConfigNumber equals the device's
                    // DeviceConfigurationType wins. The label joins its Config and Description
                    // with a space.
                    if (HWConfig.ConfigNumber == sam.Data.DeviceConfigurationType)
                    {
                        lblConfigValue.Text = HWConfig.Config + " " + HWConfig.Description;
                        break;
                    }
                }
            }


            BAMBO bam;
            // A non-UXSM SAM shows the identity fields of its linked BAM, with the address taken
            // from the BAM's SAM node ID. A UXSM shows its own fields.
            if (sam.Data.SAMDeviceType != EnumSamDeviceType.UXSM)
            {
                bam = GetBAMOfSAM(sam);
                lblModelNum.Text = bam.Data.ModelNumber;
                lblSerialNum.Text = bam.Data.SerialNumber;
                lblBootFirmwareVer.Text = bam.Data.BootloaderFirmwareVersion;
                lblFlashFirmwareVer.Text = bam.Data.ApplicationFirmwareVersion;
                lblAddressID.Text = bam.Data.SAM_NODE_ID.ToString();
                lblHardwareRevision.Text = bam.Data.HardwareRevision;
                lblTagID.Text = bam.Data.EquipmentTagNumber;
            }
            else
            {
                lblModelNum.Text = sam.Data.ModelNumber;
                lblSerialNum.Text = sam.Data.SerialNumber;
                lblBootFirmwareVer.Text = sam.Data.BootloaderFirmwareVersion;
                lblFlashFirmwareVer.Text = sam.Data.ApplicationFirmwareVersion;
                lblAddressID.Text = sam.Data.SAM_NODE_ID.ToString();
                lblHardwareRevision.Text = sam.Data.HardwareRevision;
                lblTagID.Text = sam.Data.EquipmentTagNumber;
            }
        }

        private void PopulateUXCTHardwareStatusBox(List<CHardwareStatusItem> statusPix)
        {
            // Items are rebuilt only when the count differs, so ticks with an unchanged count
            // update text and icons in place. With 3 items and 5 statuses, the list is cleared and
            // 5 blank items are added before filling. An empty status list empties the ListView.
            if (lstUXCTHardwareStatus.Items.Count != statusPix.Count)
            {
                lstUXCTHardwareStatus.Items.Clear();
                string[] columns = { "" };
                for (int i = 0; i < statusPix.Count; i++)
                    lstUXCTHardwareStatus.Items.Add(new ListViewItem(columns));
            }

            for (int index = 0; index < statusPix.Count; index++)
            {
                CHardwareStatusItem status = statusPix[index];
                ListViewItem lvi = lstUXCTHardwareStatus.Items[index];
                if (status.ParameterName != lvi.Text)
                {
                    lvi.Text = status.ParameterName;
                }
                lvi.ImageKey = status.ImageKey;
            }
        }

        private void PopulateHardwareStatusBox(List<CHardwareStatusItem> statusPix)
        {
            // Same rule as the UXCT list: a count mismatch rebuilds the items, an equal count
            // updates them in place. ImageKey names an image in imageList_HardwareStatus.
            if (lstHardwareStatus.Items.Count != statusPix.Count)
            {
                lstHardwareStatus.Items.Clear();
                string[] columns = { "" };
                for (int i = 0; i < statusPix.Count; i++)
                    lstHardwareStatus.Items.Add(new ListViewItem(columns));
            }

            for (int index = 0; index < statusPix.Count; index++)
            {
                CHardwareStatusItem status = statusPix[index];
                ListViewItem lvi = lstHardwareStatus.Items[index];
                // The text is set only when the name changes; the image key on every pass, so an
                // item that keeps its name shows its new icon.
                if (status.ParameterName != lvi.Text)
                {
                    lvi.Text = status.ParameterName;
                }
                lvi.ImageKey = status.ImageKey;
            }
        }

        /// <summary>
        /// This function starts and stops linker diagnostics tests
        /// </summary>
        private void DoDiagnosticsTest(EnumDiagnostics_TestType testType)
        {
            // Needs the linker node selected; other selections return silently. A failed request
            // shows a modeless box only when LastErrorDescription has text, so a failure with an
            // empty description shows nothing. Exceptions show their message.
            try
            {
                CLinker_UpdateResetMod CLinker_UpdateResetModLinker = new CLinker_UpdateResetMod();

                // linker node selected?
                HardwareBO hw = null;
                //--
                if (m_HWView.SelectedHardwareNode.Tag is HardwareBO)
                {
                    hw = m_HWView.SelectedHardwareNode.Tag as HardwareBO;
                }

                if (hw == null) return;

                // send HAL request
                bool result = CLinker_UpdateResetModLinker.LinkerDiagnostics(hw, testType);

                if (result == false)
                {
                    //report error 
                    if (CLinker_UpdateResetModLinker.LastErrorDescription.Length > 0)
                    {
                        new Form_ThemeMessageBox() { BoxType = Form_ThemeMessageBox.MsgBoxType.OK, ICON = Form_ThemeMessageBox.IconEnum.ICON_EXCLAMATION, StatusText = CLinker_UpdateResetModLinker.LastErrorDescription }.Show(this);
                    }
                }

            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
                new Form_ThemeMessageBox() { BoxType = Form_ThemeMessageBox.MsgBoxType.OK, ICON = Form_ThemeMessageBox.IconEnum.ICON_EXCLAMATION, StatusText = ex.Message }.Show(this);
            }
        }

        /// <summary>
        /// Wired to the Get button. RequestDeviceTime reports its own failure, so a failed request
        /// shows two boxes. On success the box shows the default hardware's LinkerDateTime
        /// converted with ToLocalTime. A missing default hardware also gives the failure box. The
        /// box is modeless and has no owner.
        /// </summary>
        private void btnGetLinkerTime_Click(object sender, EventArgs e)
        {
            bool status = RequestDeviceTime();

            Form_ThemeMessageBox msgBox = new Form_ThemeMessageBox();
          
            HardwareBO linker = SystemController.SystemControllerClass.Instance.VOW.FindDefaultHardware();

            if (!status || linker == null)
            {
                msgBox.ICON = Form_ThemeMessageBox.IconEnum.ICON_EXCLAMATION;
                msgBox.StatusText = "Failed to update BDSU time.";
            }
            else
            {
                msgBox.BoxType = Form_ThemeMessageBox.MsgBoxType.OK;
                msgBox.StatusText = "The UXCM time is " + String.Format("{0}", linker.Data.LinkerDateTime.ToLocalTime());
            }
            msgBox.Show();
        }

        private void btnSetDeviceTimeFromPCTime_Click(object sender, EventArgs e)
        {
            SetDeviceTime();
        }

        private bool RequestDeviceTime()
        {
            // Sends the time request through CLinker_UpdateResetMod. On failure it shows its own
            // modeless box and returns false; otherwise it returns true.
            LinkerGetSystemTimeReq req = new LinkerGetSystemTimeReq();

            CLinker_UpdateResetMod bdsuMod = new CLinker_UpdateResetMod();

            bool status = bdsuMod.SendGetSystemTimeReq(req);

            if (!status)
            {
                Form_ThemeMessageBox msgBox = new Form_ThemeMessageBox();
                msgBox.BoxType = Form_ThemeMessageBox.MsgBoxType.OK;
                msgBox.ICON = Form_ThemeMessageBox.IconEnum.ICON_EXCLAMATION;
                msgBox.StatusText = "Failed to request time from BDSU.";
                msgBox.Show();

                return false;
            }

            return true;
        }

        private bool SetDeviceTime()
        {
            // Asks the linker to set its clock from the PC. On success the message shows the PC's
            // current time plus the default hardware's DeltaDateTime; a delta of +5 seconds shows
            // a time five seconds ahead of the PC clock. On failure a modeless box reports it and
            // false is returned.
            CLinker_UpdateResetMod bdsuMod = new CLinker_UpdateResetMod();
            LinkerUpdateTimeReq req = new LinkerUpdateTimeReq();
            req.SetFromPCTime = true;

            Form_ThemeMessageBox msgBox = new Form_ThemeMessageBox();
            msgBox.BoxType = Form_ThemeMessageBox.MsgBoxType.OK;

            bool status = bdsuMod.UpdateLinkerTime(req);
           

            if (!status)
            {
                msgBox.ICON = Form_ThemeMessageBox.IconEnum.ICON_EXCLAMATION;
                msgBox.StatusText = "Failed to update BDSU time.";
                msgBox.Show();

                return status;
            }
            else
            {
                
                HardwareBO linker = SystemController.SystemControllerClass.Instance.VOW.FindDefaultHardware();

                if (linker != null && linker.Data.DeltaDateTime != null)
                {
                    Debug.WriteLine("SetDeviceTime: hw.Data.DeltaDateTime=" + linker.Data.DeltaDateTime);
                    DateTime theBdsuTime = DateTime.Now + linker.Data.DeltaDateTime;
                    Debug.WriteLine("SetDeviceTime: bdsuTime.Kind = " + theBdsuTime.Kind);
                    msgBox.StatusText = "Successfully updated UXCM time to " + theBdsuTime.ToLocalTime() + " (Local)";
                }
                else
                {
                    // With no default hardware this throws instead of reporting. No box is shown,
                    // and the exception leaves the Set button's click handler.
                    throw new Exception("Cannot access VOW");
                }                
                msgBox.ICON = Form_ThemeMessageBox.IconEnum.ICON_INFORMATION;
                msgBox.Show();

                return status;
            }
        }
        #endregion OPERATIONS

        #endregion PRIVATE_METHODS

        private void label1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Focus tracing only; the designer wires this to the panel's Enter event and the next
        /// method to Leave.
        /// </summary>
        private void Setup_BdsuPanel_Enter(object sender, EventArgs e)
        {
            Debug.WriteLine("Setup_BdsuPanel: Entered Focus");
        }

        private void Setup_BdsuPanel_Leave(object sender, EventArgs e)
        {
            Debug.WriteLine("Setup_BdsuPanel: Left Focus");
        }
    }
}
