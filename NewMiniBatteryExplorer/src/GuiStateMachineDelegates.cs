/*
 * Registers the startup, idle and config-file-load handlers on the UI state machine that
 * SystemControllerClass holds, and supplies the static helpers the rest of the GUI calls for
 * connecting, disconnecting, loading and saving configuration files and subscribing to tree-node
 * selection. Each handler is invoked with one state-machine event at a time (enter, setup, run,
 * user, exit) and switches on it. Startup does its one-time setup on entry and moves to Idle on
 * its first run event. A load goes from Idle, through SaveCurrentState and a transition carrying
 * the file path, into the load state, which counts run ticks with TimerCounter and then returns to
 * the saved state. Many helpers do no UI work themselves but post a GuiMessageType code through
 * the main form's WorkerThread.ReportProgress, and the idle tick and other UseGUI callers share
 * one static mutex.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Configuration;

using SystemController;
using CustomUIControls1;
using BLayer.VOW.Entities;
using NewMiniBatteryExplorer.Hardware;
using NewMiniBatteryExplorer.Controls.Views;
using static SystemController.StateMachine;
using static NewMiniBatteryExplorer.GuiEnums;
using NewMiniBatteryExplorer.Controls;

namespace NewMiniBatteryExplorer
{
    public class GuiStateMachineDelegates
    {
        /// <summary>
        /// Counts run events while the config-file load state is active; the enter event resets it
        /// to zero, and the run handler compares it with fixed tick numbers to space out the load
        /// steps.
        /// </summary>
        public static ushort TimerCounter = 0;       // used to time the states

        /// <summary>
        /// Fixed display strings for the kinds of node in the explorer tree, gathered as constants
        /// so callers share one spelling.
        /// </summary>
        public class NodeNameTypeStrings
        {
            public const string MiniBatteryExplorer = "Battery Explorer";
            public const string Region = "Region";
            public const string Location = "Location";
            public const string Hardware = "Hardware";
            public const string Battery = "Battery";
        };
        

        #region data member

        public static BaseBO<LocationData> location = null;
        public static BaseBO<CustomerData> region = null;
        public static BaseBO<BatteryData> battery = null;
        public static BaseBO<StringData> batterystring = null;
        /// <summary>
        /// Connection type chosen during the latest ConnectToMonitor call; it is reset to the enum
        /// default at the start of each call and then set on each pass through the connect loop.
        /// </summary>
        public static BLayer.VOW.Entities.ConnectionTypeEnum ConnType;
        /// <summary>
        /// Backing store for the status text: UpdateStatusBar writes it before posting
        /// UpdateCtrlStatus, and it is read back through NewStatusText.
        /// </summary>
        private static string _NewStatusText = "";
        public static object command = null;
        public static object commandstatus = null;
        public static GuiEnums.HardwareUpdateStatus HW_Status;
        /// <summary>
        /// Created without an initial owner and shared by UseGUI and ReleaseGUI; a Mutex is owned
        /// by the thread that acquired it, so ReleaseMutex must run on that same thread.
        /// </summary>
        private static System.Threading.Mutex m_mutex = new System.Threading.Mutex();
        #endregion

        #region State Machine -- UI_State_AppStartup

        /// <summary>
        /// Handler for the startup state: the enter event loads user preferences and settles the
        /// initial menus, tree and status bar, and the run event hands over to the wizard and moves
        /// to Idle.
        /// </summary>
        private static void UI_State_AppStartup(object src, StateMachineEventArgs mea)
        {
            switch (mea._StateEvent)
            {
                case StateMachineEvents.StateEnterEvent:
                    // Preferences are loaded first because the next two lines read the logging
                    // flag and the discharge settings out of them; run any earlier, they would see
                    // values that had not been loaded.
                    BLayer.Misc.UserPreferences.Instance.LoadPreferences();
                    SystemControllerClass.Instance.bVerboseDebugLogging = BLayer.Misc.UserPreferences.Instance.UserPreference.bEnableVClientLogging;  // set the vclient debug logging flag 
                    BLayer.Misc.App.Instance.DischargeSettings.LoadFromUserPreferences();
                    // PopulateTreeNodes, SetVelocityLimits and LoadRecentCfgFiles only post a
                    // GuiMessageType code through WorkerThread.ReportProgress, so the work they
                    // name is handed to the form's progress handling rather than done before this
                    // case returns.
                    PopulateTreeNodes();
                    SetVelocityLimits();
                    MenuFunctionsClass.LoadMainMenuItems();
                    MenuFunctionsClass.EnableAllMenuItems(true);
                    LoadRecentCfgFiles();
                    // Clear is posted before UpdateStatusBar("") posts its own UpdateCtrlStatus
                    // message, so the two requests are queued in that order.
                    MainApplicationForm.currentInstance.WorkerThread.ReportProgress((int)GuiMessageType.Clear);
                    UpdateStatusBar("");
                    break;
                case StateMachineEvents.StateRunEvent:
                    // The first run event posts DoWizard and leaves for Idle at once, so the
                    // startup run work happens once per entry into this state.
                    MainApplicationForm.currentInstance.WorkerThread.ReportProgress((int)GuiMessageType.DoWizard);
                    mea.Machine.TransitionTo((ushort)UIStateMachineStates.State_Idle);
                    break;
                case StateMachineEvents.StateUserEvent:
                    break;
                case StateMachineEvents.StateExitEvent:
                    break;

            }
            // Runs after the switch, so every event is logged, including the user and exit events
            // that do nothing, together with the number of events still queued.
            string str = string.Format("CURRENT STATE: UI_State_AppStartup [{0}] Event[{1}]  Num Event is fifo={2}", mea._currentState, mea._StateEvent, mea.Machine.NumberEventInFifo);
            Console.WriteLine(str);
        }
        #endregion

        #region Connect to monitor utility functions.

        /// <summary>
        /// Connects to monitor hardware in a loop that lasts while the controller reports
        /// NotConnected. Each pass picks an address, either the last saved connection or one chosen
        /// in the discovery dialog, builds a HardwareBO from it and hands it to
        /// Form_HardwareConnect. A result other than Cancel from that form ends the loop. The
        /// return value is whether that form's state is PASSED, and the menus are refreshed
        /// whatever the outcome.
        /// </summary>
        public static bool ConnectToMonitor(bool b_show_discovery, bool b_wait_for_vow_data)
        {
            bool bret = false;
            // Resetting here keeps a previous call's connection type from carrying into this one
            // when the user cancels before anything is selected.
            ConnType = default(BLayer.VOW.Entities.ConnectionTypeEnum);

            BLayer.Misc.DiscoveryInfo NewIp;
            // Both forms are created once and reused on every pass, so the completion handler is
            // attached once per call rather than once per attempt.
            Form_DiscoveryConnect FormDiscover = new Form_DiscoveryConnect();
            Form_HardwareConnect FormHwConnect = new Form_HardwareConnect();
            FormHwConnect.WaitForAllVOWDataFlg = b_wait_for_vow_data;
            FormHwConnect.OnConnectionComplete += new EventHandler<Form_HardwareConnect.CConnectionCompleteEventArgs>(FormHwConnect_OnConnectionComplete);

            while (SystemControllerClass.EnumConnectionStatus.NotConnected == SystemControllerClass.Instance.bHardwareConnectioned)
            {
                NewIp = BLayer.Misc.UserPreferences.Instance.UserPreference.GetLastIpConnection();
                // Discovery is shown when the caller asks for it or when no last connection is
                // saved; otherwise the saved address is reused without asking.
                if (b_show_discovery || (null == NewIp))
                {
                    FormDiscover.ShowDialog((IWin32Window)MainApplicationForm.currentInstance);

                    // Cancelling discovery leaves the loop without a connect attempt; the return
                    // value then comes from the state FormHwConnect already holds.
                    if (DialogResult.Cancel == FormDiscover.DialogResult)
                        break;

                    NewIp = FormDiscover.SelectedNode;
                    ConnType = FormDiscover.Connection;
                }
                else
                {
                    // With a saved address the dialog is not shown, and the connection type is
                    // read from the discovery form's Connection property as it stands.
                    ConnType = FormDiscover.Connection;
                }

                // The same address, network number and MAC address are written both to the stored
                // hardware data and to the current session info, so both describe the connection
                // being attempted.
                HardwareBO newNode = new HardwareBO();
                newNode.Data.ConnectionType = ConnType;
                newNode.Data.NetworkAddress = NewIp.IpString;
                newNode.Data.NetworkNumber = NewIp.NetworkNumber;
                newNode.Data.MacAddress = NewIp.MacAddress;
                newNode.CurrentSessionInfo.ConnectionType = ConnType;
                newNode.CurrentSessionInfo.NetworkAddress = NewIp.IpString;
                newNode.CurrentSessionInfo.NetworkNumber = NewIp.NetworkNumber;
                newNode.CurrentSessionInfo.MacAddress = NewIp.MacAddress;

                // For an offline database the Description of the selection becomes the host
                // database name and the session's network address is cleared, because no network
                // device is contacted.
                if (ConnType == BLayer.VOW.Entities.ConnectionTypeEnum.OfflineDatabase)
                {
                    newNode.CurrentSessionInfo.HostDatabaseName = NewIp.Description;
                    newNode.CurrentSessionInfo.NetworkAddress = string.Empty;
                }



                FormHwConnect.ConnectionType = ConnType;

                switch (ConnType)
                {
                    case BLayer.VOW.Entities.ConnectionTypeEnum.Network:
                        FormHwConnect.TextExtraTitleInfo = ": " + newNode.Data.NetworkAddress;
                        break;
                    case BLayer.VOW.Entities.ConnectionTypeEnum.USB:
                        FormHwConnect.TextExtraTitleInfo = ": By USB";
                        break;
                    case BLayer.VOW.Entities.ConnectionTypeEnum.OfflineDatabase:
                        FormHwConnect.TextExtraTitleInfo = ": To Database";
                        break;
                }

                // Display, status strip and status text are reset before each attempt so an
                // earlier pass does not show through.
                FormHwConnect.Display = Form_HardwareConnect.DisplayType.NONE;
                MainApplicationForm.currentInstance.StatusStripText = "Connecting...";
                FormHwConnect.TxtNewStatus = "";

                FormHwConnect.ConnectToMonitor(newNode);

                // Any dialog result other than Cancel ends the loop, whether or not the attempt
                // succeeded; success is judged afterwards from the form's State.
                if (DialogResult.Cancel != FormHwConnect.DialogResult)
                    break;

                // After a cancelled attempt the connecting flag is cleared, and discovery is
                // forced on the next pass while the controller is still not connected, so the
                // saved address is not retried automatically.
                SystemControllerClass.Instance.SetClientConnecting(false);
                b_show_discovery = SystemControllerClass.EnumConnectionStatus.NotConnected == SystemControllerClass.Instance.bHardwareConnectioned;
            }

            // True only when the connect form reached PASSED; a cancelled discovery, a failed
            // attempt or any other state gives false.
            bret = (FormHwConnect.State == NewMiniBatteryExplorer.Controls.ProgressConnectionState.PASSED);
            UpdateUIForCurrentConnectionState();

            return bret;
        }


        /// <summary>
        /// Attached to each Form_HardwareConnect that ConnectToMonitor creates; any exception
        /// raised inside is written to the trace output.
        /// </summary>
        static void FormHwConnect_OnConnectionComplete(object sender, Form_HardwareConnect.CConnectionCompleteEventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Convenience overload that connects without making the connect form wait for all VOW
        /// data.
        /// </summary>
        public static bool ConnectToMonitor(bool b_show_discovery)
        {
            bool bret = false;

            bret = ConnectToMonitor(b_show_discovery, false);

            return (bret);

        }


        /// <summary>
        /// Returns true only when the controller was Connected and HALSetupMode accepted the
        /// Disconnect call; when nothing is connected it does nothing and returns false, which the
        /// configuration-load paths treat as a reason to stop.
        /// </summary>
        public static bool DisconnectFromMonitor()
        {
            bool bret = false;

            if (SystemControllerClass.Instance.bHardwareConnectioned == SystemControllerClass.EnumConnectionStatus.Connected)
            {
                // Set before Disconnect so that the hardware-ready check, which would otherwise
                // report the hardware as not ready, does not block the disconnect command.
                HALSetupMode.Instance.OverrideHardwareIsReadyCheck = true;  // override false condition of connected hardware

                // issue the disconnect command
                bret = HALSetupMode.Instance.Disconnect();

                // transition to disconnected only if we successfully issued the Disconnect() command to hardware
                if (bret)
                {
                    // Menus and tree are only reset after a successful disconnect, so a failed one
                    // leaves the UI showing the connected state.
                    UpdateUIForCurrentConnectionState();
                    MainApplicationForm.currentInstance.TreeCtrlAdapter.ClearTreeNodes();
                }
            }
            return (bret);
        }

        /// <summary>
        /// Brings the File menu and the other menu options into line with the controller's
        /// connection status, which is read once and then used for the File menu label.
        /// </summary>
        private static void UpdateUIForCurrentConnectionState()
        {
            SystemControllerClass.EnumConnectionStatus nConnectionStatus;
            nConnectionStatus = SystemControllerClass.Instance.bHardwareConnectioned;
            if (nConnectionStatus == SystemControllerClass.EnumConnectionStatus.Connected)
            {
                // The connect item is looked up by its original text "Connect To Monitor" in both
                // branches; only the new label differs, reading "Disconnect From Monitor" while
                // connected.
                MainApplicationForm.currentInstance.CurrentMenuTheme.RenameMenuItemText("File", "Connect To Monitor", "Disconnect From Monitor");
            }
            else
            {
                MainApplicationForm.currentInstance.CurrentMenuTheme.RenameMenuItemText("File", "Connect To Monitor", "Connect To Monitor");
            }

            // get the database hardware
            BLayer.VOW.Entities.HardwareBO hw = SystemControllerClass.Instance.VOW.FindDefaultHardware();
            // Menu options follow the default hardware's session connection type when there is
            // one, and fall back to the controller's active session info otherwise, for example in
            // an offline session with no default hardware.
            if (hw != null)
            {
                MenuFunctionsClass.SetupMenuOptions(hw.CurrentSessionInfo.ConnectionType, SystemControllerClass.Instance.bHardwareConnectioned);
            }
            else
            {
                MenuFunctionsClass.SetupMenuOptions(SystemControllerClass.Instance.ActiveSessionInfo.ConnectionType, SystemControllerClass.Instance.bHardwareConnectioned);
            }
        }

        #endregion Connect to monitor utility functions.

        #region Linker Recovery.
        /// <summary>
        /// Try the linker restore utility.
        /// </summary>
        internal static void DoLinkerDBRestore()
        {
            // get the current hardware
            BLayer.Misc.DiscoveryInfo NewIp = BLayer.Misc.UserPreferences.Instance.UserPreference.GetLastIpConnection();
            // The MAC address string is filled from the Description of the saved connection, not
            // from its MacAddress field, and stays empty when no connection is saved.
            String MacAddr = string.Empty;
            if (null != NewIp)
            {
                MacAddr = NewIp.Description;
            }

            // The restore helper is created up front; its LinkerRestore is only called when a MAC
            // address string is available.
            CLinker_UpdateResetMod hand = new CLinker_UpdateResetMod();
            bool bret = false;

            // if we have a mac -- restore the Linker
            if (MacAddr.Length > 0)
            {
                // get the current hardware
                HardwareBO hw = SystemControllerClass.Instance.VOW.FindDefaultHardware();
                HALSetupMode.Instance.OverrideHardwareIsReadyCheck = true;
                bret = hand.LinkerRestore(hw, MacAddr);
            }
            else
            {
                // With no saved connection or an empty Description, nothing is restored and the
                // result counts as success, so no error box is shown.
                bret = true;  // vory important to silently FAIL.
            }

            // The error box appears only when LinkerRestore itself returned false, pointing the
            // user to the manual restore in the Tools menu.
            if (false == bret)
            {
                Form_ThemeMessageBox msg = new Form_ThemeMessageBox();
                msg.BoxType = Form_ThemeMessageBox.MsgBoxType.OK;
                msg.ICON = Form_ThemeMessageBox.IconEnum.ICON_ERROR;
                msg.StatusText = "Try restoring the UXCM database using the menu option Tools->Restore.";
                msg.ShowDialog(MainApplicationForm.currentInstance);
            }
        }

        #endregion Linker restore function.
        #region StateMachineFunctions

        /// <summary>
		/// Load config file state machine
		/// </summary>
        private static void UI_State_MenuLoadConfigFile(object src, SystemController.StateMachine.StateMachineEventArgs mea)
		{
			// The handler runs once per state-machine event; the message string is reused for the
			// entry log, the user-event log and the closing debug line.
			string message;
			string filenameonly = "";

			message = string.Format("CURRENT STATE: UI_State_MenuLoadConfigFile [{0}] ID[{1}]", mea._currentState, mea._EventID);
			Console.WriteLine(message);

			switch (mea._StateEvent)
			{
				case SystemController.StateMachine.StateMachineEvents.StateEnterEvent:
					MainApplicationForm.currentInstance.StatusStripText = "Loading Configuration File...";
					// Resetting the counter on entry makes each load start its tick schedule from
					// zero, even if an earlier load left the counter at a high value.
					TimerCounter = 0;
					break;
									
				case SystemController.StateMachine.StateMachineEvents.StateSetupEvent:
					// The payload is the full path passed to TransitionTo by
					// LoadConfigurationFile_Raw. The file name and the directory are stored
					// separately, and VOW.Open is given the full path.
					string strpath = (string)mea._payload;
					// Only the file name goes into IniFileFilename and the directory goes into
					// IniFileFilePath, while VOW.Open receives the full path from the payload.
					filenameonly = BLayer.Misc.ConfigFile_IO.GetFilenameFromPath(strpath, false);
					SystemControllerClass.Instance.ConfigFile.IniFileFilename = filenameonly;
					string dir = BLayer.Misc.ConfigFile_IO.GetDirectoryFromFullPath(strpath);
					SystemControllerClass.Instance.ConfigFile.IniFileFilePath = dir;
					SystemControllerClass.Instance.VOW.Open(strpath); // load data from open path a new one
					break;
					 
				  
				// Each run event advances TimerCounter by one, and fixed ticks trigger the steps
				// in order: at 15 the status text names the file, at 20 the layout turns vertical
				// and the tree is cleared, at 25 the tree is repopulated, and at 45 the user event
				// is queued. How long this takes depends on how often the machine delivers run
				// events.
				case SystemController.StateMachine.StateMachineEvents.StateRunEvent:
					if (TimerCounter == 15)
					{
                        MainApplicationForm.currentInstance.StatusStripText = string.Format("Loading \"{0}\", Please Wait", SystemControllerClass.Instance.ConfigFile.IniFileFilename);
					}

                    if (TimerCounter == 20)
                    { 
                       // first button select tree conversions set to vertical layout
                        MainApplicationForm.currentInstance.ThreePanePanel.SetLayout(PanelLayout.Layout_vertical); // vertical conversion
                        MainApplicationForm.currentInstance.TreeCtrlAdapter.ClearTreeNodes();
                    }

                    if (TimerCounter == 25)
                    {
                        // populate
                        TreeNodeFunctions.PopulateConfigurationTree();
                    }

                    if (TimerCounter == 45)
                    {
                        
                        // NewEvent queues a user event instead of transitioning here, so leaving
                        // the state happens through the StateUserEvent case below; the counter
                        // keeps rising until that event is handled.
                        mea.Machine.NewEvent(StateMachineEvents.StateUserEvent);
                    }
					TimerCounter++;
					break;

				case SystemController.StateMachine.StateMachineEvents.StateUserEvent:
					// Returns to the state stored by SaveCurrentState in
					// LoadConfigurationFile_Raw, which is Idle on that path because that method
					// only starts a load from Idle.
					mea.Machine.TransitionTo(mea.Machine.GetSavedState());
					message = ("Fired a USER event in CURRENT STATE: [" + mea._currentState.ToString() + "]");
					Console.WriteLine(message);
					break;

				case SystemController.StateMachine.StateMachineEvents.StateExitEvent:
                    // The exit event sets the final status text, replacing the "Please Wait"
                    // message from tick 15.
                    MainApplicationForm.currentInstance.StatusStripText = "Done.";
					break;
			}
	
			// Debug.WriteLine only writes in builds that define DEBUG, unlike the Console output
			// at the top of the handler.
			message = string.Format("CURRENT STATE: UI_State_MenuLoadConfigFile [{0}] Event[{1}]  Num Event is fifo={2}", mea._currentState, mea._StateEvent, mea.Machine.NumberEventInFifo);
            System.Diagnostics.Debug.WriteLine(message);
		}

        #endregion  State machine functions.

        #region Gui state Manual delegates -- load states.

        /// <summary>
        /// Constructing an instance is what registers the handlers, so the UI state machine has no
        /// startup, idle or load handler until this runs.
        /// </summary>
        public  GuiStateMachineDelegates()
        {
            Load_UI_StateMachineStates();
        }

        private void Load_UI_StateMachineStates()
        {
            // The State_LoadConfigFile ID is registered to the config-file loading handler. Code
            // that checks for that state is checking for a load in progress.
            SystemControllerClass.Instance.uiStateMachine.Add_State((ushort)UIStateMachineStates.State_Start, new EventHandler<StateMachineEventArgs>(UI_State_AppStartup));
            // Idle is registered alongside Start because the startup run event transitions
            // straight to it.
            SystemControllerClass.Instance.uiStateMachine.Add_State((ushort)UIStateMachineStates.State_Idle, new EventHandler<StateMachineEventArgs>(UI_State_IdleNormal));
            SystemControllerClass.Instance.uiStateMachine.Add_State((ushort)UIStateMachineStates.State_LoadConfigFile, new EventHandler<StateMachineEventArgs>(UI_State_MenuLoadConfigFile));

        }
        #endregion  Register the state machines.

        #region static functions
        
        /// <summary>
        /// Does nothing when the main form has no timer yet, so it is safe to call before the timer
        /// is created.
        /// </summary>
        public static void StartStopMainAppTimer(bool enable)
        {
            if (MainApplicationForm.currentInstance.MainApplicationTimer == null)
                return;
            if (enable)
                MainApplicationForm.currentInstance.MainApplicationTimer.Start();
            else
                MainApplicationForm.currentInstance.MainApplicationTimer.Stop();
        }

        /// <summary>
        /// True while the UI is in Start, WirelessDiscovery, Wizard_Setup or Wizard_Startup, and
        /// false for every other state, Idle included.
        /// </summary>
        public static bool bStateStartup()
        {
            bool bret = false;
            ushort state = SystemControllerClass.Instance.uiStateMachine.CurrentState;
            switch ((GuiEnums.UIStateMachineStates)state)
            {
                case UIStateMachineStates.State_Start:
                    bret = true;
                    break;
                 case UIStateMachineStates.State_WirelessDiscovery:
                    bret = true;
                    break;
                 case UIStateMachineStates.State_Wizard_Setup:
                    bret = true;
                    break;
                 case UIStateMachineStates.State_Wizard_Startup:
                    bret = true;
                    break;

            }
            return bret;
        }

        /// <summary>
        /// This and the next three helpers post one GuiMessageType code each and return at once,
        /// with no result and no wait for the posted work to finish.
        /// </summary>
        public static void LoadRecentCfgFiles()
        {
            MainApplicationForm.currentInstance.WorkerThread.ReportProgress((int)GuiMessageType.LoadCfgFiles);
        }

        public static void UpdateGuiIdleState()
        {
            MainApplicationForm.currentInstance.WorkerThread.ReportProgress((int)GuiMessageType.UpdateWhileIdle);
        }

        public static void PopulateTreeNodes()
        {
            MainApplicationForm.currentInstance.WorkerThread.ReportProgress((int)GuiMessageType.PopulateTree);
        }

        public static void SetVelocityLimits()
        {
            MainApplicationForm.currentInstance.WorkerThread.ReportProgress((int)GuiMessageType.SetVelocity);
        }


        #region static functions -- subscription

        /// <summary>
        /// The subscription helpers add or remove the given handler on one ThreePanePanel selection
        /// event; removing works only with a delegate equal to the one added, meaning the same
        /// method on the same target.
        /// </summary>
        public static void BatterySelectedEventHandlerRegister(OnMainBatteryNodeSelectedHandler target)
        {
            MainApplicationForm.currentInstance.ThreePanePanel.OnMainBatteryNodeSelected += target;
        }

        public static void BatterySelectedEventHandlerUnregister(OnMainBatteryNodeSelectedHandler target)
        {
            MainApplicationForm.currentInstance.ThreePanePanel.OnMainBatteryNodeSelected -= target;
        }

        public static void BatteryStringSelectedEventHandlerRegister(OnBatteryStringNodeSelectedHandler target)
        {
            MainApplicationForm.currentInstance.ThreePanePanel.OnBatteryStringNodeSelected += target;
        }

        public static void BatteryStringSelectedEventHandlerUnregister(OnBatteryStringNodeSelectedHandler target)
        {
            MainApplicationForm.currentInstance.ThreePanePanel.OnBatteryStringNodeSelected -= target;
        }



        public static void LocationMonitorSelectedEventHandlerRegister(OnLocationMonitorNodeSelectedHandler target)
        {
            MainApplicationForm.currentInstance.ThreePanePanel.OnLocationMonitorNodeSelected += target;
        }

        public static void LocationMonitorSelectedEventHandlerUnregister(OnLocationMonitorNodeSelectedHandler target)
        {
            MainApplicationForm.currentInstance.ThreePanePanel.OnLocationMonitorNodeSelected -= target;
        }



        public static void CustomerRegionSelectedEventHandlerRegister(OnCustomerRegionNodeSelectedHandler target)
        {
            MainApplicationForm.currentInstance.ThreePanePanel.OnCustomerRegionNodeSelected += target;
        }

        public static void CustomerRegionSelectedEventHandlerUnregister(OnCustomerRegionNodeSelectedHandler target)
        {
            MainApplicationForm.currentInstance.ThreePanePanel.OnCustomerRegionNodeSelected -= target;
        }



        public static void RegionLocationSelectedEventHandlerRegister(OnRegionLocationNodeSelectedHandler target)
        {
            MainApplicationForm.currentInstance.ThreePanePanel.OnRegionLocationNodeSelected += target;
        }

        public static void RegionLocationSelectedEventHandlerUnregister(OnRegionLocationNodeSelectedHandler target)
        {
            MainApplicationForm.currentInstance.ThreePanePanel.OnRegionLocationNodeSelected -= target;
        }


        public static void StringAlarmSelectedEventHandlerRegister(OnStringAlarmNodeSelectedHandler target)
        {
            MainApplicationForm.currentInstance.ThreePanePanel.OnStringAlarmNodeSelected += target;
        }


        public static void StringAlarmSelectedEventHandlerUnregister(OnStringAlarmNodeSelectedHandler target)
        {
            MainApplicationForm.currentInstance.ThreePanePanel.OnStringAlarmNodeSelected -= target;
        }

        /// <summary>
        /// Discharge selection has a register helper only, so a handler added here stays on the
        /// event until it is removed directly on ThreePanePanel.
        /// </summary>
        public static void StringDischargeEventHandlerRegister(OnStringDischargesSelectedHandler target)
        {
            MainApplicationForm.currentInstance.ThreePanePanel.OnStringDischargesNodeSelected += target;
        }



        #endregion static functions -- subscription





        /// <summary>
        /// True only while the UI is in one of the six configuration setup states, from the
        /// explorer root down to the battery string.
        /// </summary>
        public static bool IsConfigurationSetupState()
        {
            bool bret= false;
            ushort state = SystemControllerClass.Instance.uiStateMachine.CurrentState;
            switch ((GuiEnums.UIStateMachineStates)state)
            {
                case UIStateMachineStates.State_Setup_ExplorerRoot:
                case UIStateMachineStates.State_Setup_Customer:
                case UIStateMachineStates.State_Setup_Location:
                case UIStateMachineStates.State_Setup_BDSU:
                case UIStateMachineStates.State_Setup_Battery:
                case UIStateMachineStates.State_Setup_BatteryString:
                    bret = true;
                    break;

            }
            return bret;
        }


        #region IO Messages

        #region Status strip functions

        /// <summary>
        /// The text is stored before the message is posted so the handler for UpdateCtrlStatus can
        /// read it through NewStatusText; only one text is held, so a second call before the first
        /// message is handled replaces it.
        /// </summary>
        public static void UpdateStatusBar(string text)
        {
            _NewStatusText = text;
            MainApplicationForm.currentInstance.WorkerThread.ReportProgress((int)GuiMessageType.UpdateCtrlStatus);
        }

        public static string NewStatusText
        {
            get
            {
                return _NewStatusText;
            }
            set
            {
                _NewStatusText = value;
            }
        }

        #endregion
        /// <summary>
        /// The clicked menu item's Name is the key into the recent-file list; if the name is not
        /// found, nothing happens.
        /// </summary>
        public static void OnLoadUserConfigFile(Object sender, EventArgs e)
        {
            ToolStripMenuItem MenuItem = (ToolStripMenuItem)sender;
            bool ConfigExistInList = SystemControllerClass.Instance.ConfigFile.CfgFileList.List.ContainsKey(MenuItem.Name);
            if (ConfigExistInList == true)
            {
                // The user is offered a save of the current configuration before the stored path
                // is handed to LoadConfigurationFile_Raw.
                CheckCfgFileSave();
                BLayer.Misc.ConfigFileList_Data MenuInfo = new BLayer.Misc.ConfigFileList_Data();
                SystemControllerClass.Instance.ConfigFile.CfgFileList.List.TryGetValue(MenuItem.Name, out MenuInfo);
                GuiStateMachineDelegates.LoadConfigurationFile_Raw(MenuInfo._path);
            }
        }

        /// <summary>
        /// Starts a load of the file at fullpath through the state machine. It refuses while a load
        /// or either wizard state is active, asks to disconnect when connected, and then starts
        /// only from Idle: it saves Idle and transitions to the load state with the full path as
        /// the payload that the setup event reads. From any other state it returns without loading
        /// and without a message.
        /// </summary>
        public static void LoadConfigurationFile_Raw(string fullpath)
        {
            // make sure we are not in menu state
            if (SystemControllerClass.Instance.uiStateMachine.CurrentState == (ushort)UIStateMachineStates.State_LoadConfigFile)
            {
                MessageBox.Show("Currently Opening Configuration file. Please wait.");
                return;
            }
            else if (SystemControllerClass.Instance.uiStateMachine.CurrentState == (ushort)UIStateMachineStates.State_Wizard_Startup)
            {
                // do nothing just return...
                return;
            }
            else if (SystemControllerClass.Instance.uiStateMachine.CurrentState == (ushort)UIStateMachineStates.State_Wizard_Setup)
            {
                return;
            }

            // The disconnect question comes after the state checks, so a load that is already
            // running or a wizard state returns before the user is asked anything.
            if (SystemControllerClass.Instance.bHardwareConnectioned == SystemControllerClass.EnumConnectionStatus.Connected)
            {
                Form_ThemeMessageBox msgBox = new Form_ThemeMessageBox();

                msgBox.BoxType = Form_ThemeMessageBox.MsgBoxType.CANCEL_OK;
                msgBox.StatusText = "You are currently connected to hardware.";
                msgBox.StatusText = "Select OK to Disconnect from hardware and open Configuration file.";
                msgBox.StatusText = " ";
                msgBox.StatusText = "Opening a Configuration can only be done if you disconnect from the current hardware device.";
                // Only Cancel stops the load. Any other result from the dialog disconnects, and
                // the load goes on once the disconnect has been issued.
                if (msgBox.ShowDialog() == DialogResult.Cancel || !DisconnectFromMonitor())
                {
                    return;
                }
            }

            // save the state machine before we transition
            if (SystemControllerClass.Instance.uiStateMachine.CurrentState == ((ushort)UIStateMachineStates.State_Idle))
            {
                // Saving Idle here is what lets the load state's user event transition back to it
                // once the tree has been repopulated.
                SystemControllerClass.Instance.uiStateMachine.SaveCurrentState();
                SystemControllerClass.Instance.uiStateMachine.TransitionTo((ushort)UIStateMachineStates.State_LoadConfigFile, fullpath);
            }
        }

        /// <summary>
        /// Interactive wrapper
        /// </summary>
        public static void OpenConfigurationFile()
        {
            // Opens a file chosen by the user directly with VOW.Open, without going through the
            // load state; unlike LoadConfigurationFile_Raw, it asks about disconnecting before it
            // checks the state and it stores the full path in IniFileFilename.
            OpenFileDialog openFileDialog = new OpenFileDialog();

            if (SystemControllerClass.Instance.bHardwareConnectioned == SystemControllerClass.EnumConnectionStatus.Connected)
            {
                Form_ThemeMessageBox msgBox = new Form_ThemeMessageBox();

                msgBox.BoxType = Form_ThemeMessageBox.MsgBoxType.CANCEL_OK;
                msgBox.StatusText = "You are currently connected to hardware.";
                msgBox.StatusText = "Select OK to Disconnect from hardware and open Configuration file.";
                msgBox.StatusText = " ";
                msgBox.StatusText = "Opening a Configuration can only be done if you disconnect from the current hardware device.";
                if (msgBox.ShowDialog() == DialogResult.Cancel || !DisconnectFromMonitor())
                {
                    return;
                }
            }

            if (SystemControllerClass.Instance.uiStateMachine.CurrentState == (ushort)UIStateMachineStates.State_LoadConfigFile)
            {
                MessageBox.Show("Currently Opening Configuration file. Please wait.");
                return;
            }
            else if (SystemControllerClass.Instance.uiStateMachine.CurrentState == (ushort)UIStateMachineStates.State_Wizard_Startup)
            {
                // do nothing just return...
                return;
            }
            else if (SystemControllerClass.Instance.uiStateMachine.CurrentState == (ushort)UIStateMachineStates.State_Wizard_Setup)
            {
                return;
            }

            // The dialog accepts only existing files and paths and starts in the application's
            // base directory, showing *.mcfg files.
            openFileDialog.CheckFileExists = true;
            openFileDialog.CheckPathExists = true;
            openFileDialog.DefaultExt = "mcfg";
            openFileDialog.DefaultExt = "txt";
            openFileDialog.Filter = "Configuration Files (*.mcfg)|*.mcfg";
            openFileDialog.Title = "Load Configuration File";
            openFileDialog.InitialDirectory = AppDomain.CurrentDomain.BaseDirectory;
            openFileDialog.RestoreDirectory = true;

            // Cancel leaves the current configuration and IniFileFilename unchanged.
            DialogResult result = openFileDialog.ShowDialog();
            if (result == DialogResult.Cancel)
                return;

            string filename = openFileDialog.FileName;
            SystemControllerClass.Instance.ConfigFile.IniFileFilename = filename;
            SystemControllerClass.Instance.VOW.Open(filename); // load data from open path a new one
            // Call Notify to resynchronize RetriveAll data after we complete the actual library rebuild..
            SystemControllerClass.Instance.VOW.NotifyVOWRebuilt();
        }

        /// <summary>
        /// Offers to save the configuration to IniFileFilename. Because bModified is set to true
        /// before the test, the prompt appears whenever ConfigFilePreviouslySaved is false,
        /// whatever ConfigFilePreviouslyModified held.
        /// </summary>
        public static void CheckCfgFileSave()
        {
            bool bModified = SystemControllerClass.Instance.ConfigFile.ConfigFilePreviouslyModified;
            bool bSaved = SystemControllerClass.Instance.ConfigFile.ConfigFilePreviouslySaved;
            bModified = true;
            if ((!bSaved) && (bModified))
            {
                Form_ThemeMessageBox msgBox = new Form_ThemeMessageBox();
                msgBox.ICON = Form_ThemeMessageBox.IconEnum.ICON_EXCLAMATION;
                msgBox.StatusText = "Changes have been made to the Configuration file\r\n";
                msgBox.StatusText = "Do you want to save the Configuration file, prior to connecting to hardware?";
                msgBox.BoxType = Form_ThemeMessageBox.MsgBoxType.YES_NO;
                // Yes saves under the current IniFileFilename; any other answer only reports "Save
                // Canceled" in the status strip.
                if (msgBox.ShowDialog() == DialogResult.Yes)
                 {
                     SystemControllerClass.Instance.VOW.Save(SystemControllerClass.Instance.ConfigFile.IniFileFilename);
                     MainApplicationForm.currentInstance.StatusStripText = "File Saved: " + SystemControllerClass.Instance.ConfigFile.IniFileFilename;
                }
                else
                {
                    MainApplicationForm.currentInstance.StatusStripText = "Save Canceled";
                }
            }
        }

        /// <summary>
        /// Save configuration file
        /// </summary>
        public static void OnSaveConfigFile()
        {
            // Saves to the current IniFileFilename after a confirmation box; any result other than
            // Cancel counts as confirmation.
            Form_ThemeMessageBox msgBox = new Form_ThemeMessageBox();
            msgBox.StatusText = "Saving Confile file: " + SystemControllerClass.Instance.ConfigFile.IniFileFilename;
            msgBox.ICON = Form_ThemeMessageBox.IconEnum.ICON_ERROR;
            DialogResult result = msgBox.ShowDialog();
            if (result != DialogResult.Cancel) 
            {
                MainApplicationForm.currentInstance.StatusStripText = "Saving" + SystemControllerClass.Instance.ConfigFile.IniFileFilename;
                string cur_file_name = SystemControllerClass.Instance.ConfigFile.IniFileFilename;
                SystemControllerClass.Instance.VOW.Save(cur_file_name);
                MainApplicationForm.currentInstance.StatusStripText = "File Saved: " + SystemControllerClass.Instance.ConfigFile.IniFileFilename;
            }
            else
            {
                MainApplicationForm.currentInstance.StatusStripText = "Canceled.";
            }
        }

        /// <summary>
        /// Save As....
        /// </summary>
        public static void OnSaveAsConfigFile()
        {
            // Saves under a new name chosen by the user and then refreshes the recent-file menu.
            // The same state guards as the load paths come first, so nothing is asked while a load
            // or a wizard state is active.
            SaveFileDialog SaveFile = new SaveFileDialog();

            if (SystemControllerClass.Instance.uiStateMachine.CurrentState == (ushort)UIStateMachineStates.State_LoadConfigFile)
            {
                MessageBox.Show("Currently Opening Configuration file. Please wait.");
                return;
            }
            else if (SystemControllerClass.Instance.uiStateMachine.CurrentState == (ushort)UIStateMachineStates.State_Wizard_Startup)
            {
                // do nothing just return...
                return;
            }
            else if (SystemControllerClass.Instance.uiStateMachine.CurrentState == (ushort)UIStateMachineStates.State_Wizard_Setup)
            {
                return;
            }

            SaveFile.CheckPathExists = true;
            SaveFile.DefaultExt = "mcfg";
            SaveFile.Filter = "Configuration Files (*.mcfg)|*.mcfg";
            SaveFile.Title = "Save Configuration File";
            SaveFile.InitialDirectory = AppDomain.CurrentDomain.BaseDirectory;
            DialogResult result = SaveFile.ShowDialog();
            if (result == DialogResult.Cancel)
                return;
            
            SaveFile.RestoreDirectory = true;
            
            string strFileName = SaveFile.FileName;
            // Takes the last segment after a backslash, for example "C:\cfg\site.mcfg" gives
            // "site.mcfg".
            string[] p = strFileName.Split('\\');
            int i = p.GetLength(0);
            string newfilename = p[i - 1];
            
            // The save happens before the menu refresh, so the new file already exists when
            // FindCfgFiles searches the base directory for it.
            SystemControllerClass.Instance.VOW.Save(strFileName);

            // insert into menu list -- up to 10 in list
            string[] CfgFileList = SystemControllerClass.Instance.ConfigFile.FindCfgFiles(10, AppDomain.CurrentDomain.BaseDirectory);
            string[] ShortName = null;

            // A null result means no configuration files were found, and an empty array skips the
            // loop, so in both cases the menu is left unchanged.
            if (CfgFileList == null) // no configs
                return;
            int NumCfgFiles = CfgFileList.GetLength(0);
            if (NumCfgFiles > 0)
            {
                ShortName = new string[NumCfgFiles];
                for (int itemindex = 0; itemindex < NumCfgFiles; itemindex++)
                {
                    string filenameonly = BLayer.Misc.ConfigFile_IO.GetFilenameFromPath(CfgFileList[itemindex],false);
                    string filenameshort = BLayer.Misc.ConfigFile_IO.GetFilenameFromPath(CfgFileList[itemindex], true);
                    ShortName[itemindex] = filenameshort;
                    // CompareTo is a case-sensitive comparison, so only the entry whose path
                    // matches the saved path exactly, case included, is added. For example, saving
                    // "C:\App\site.mcfg" adds the menu child "site" if FindCfgFiles returned that
                    // same string; the loop then stops after adding that one entry.
                    if (strFileName.CompareTo(CfgFileList[itemindex]) == 0)
                    {
                        SystemControllerClass.Instance.ConfigFile.AddCfgFileToList(CfgFileList[itemindex], filenameshort);
                        string msgtext = string.Format("Load Cfg. File In Menu = Filepath[{0}] Menu Name [{1}] Creation Time[{2}]",CfgFileList[itemindex],filenameshort,File.GetCreationTime(CfgFileList[itemindex]));
                        Console.WriteLine(msgtext);
                   
                        MainApplicationForm.currentInstance.CurrentMenuTheme.AddMenuChildrenItems("Show_Files", ShortName[itemindex], ShortName[itemindex]);
                        break;
                    }
                }
            }
         }
        #endregion Logging Messages.

        #region Timer handling

        /// <summary>
        /// Returns true when the mutex was acquired within ts and false when the wait timed out;
        /// only a true result must be paired with ReleaseGUI, on the same thread, once for each
        /// successful wait.
        /// </summary>
        public static bool UseGUI(TimeSpan ts)
        {
            bool result = m_mutex.WaitOne(ts, false);
            return result;
        }

        public static void ReleaseGUI()
        {
            m_mutex.ReleaseMutex();
        }
         
        #endregion Timer handling.
        #endregion



        #region State Machine -- UI_State_IdleNormal
        /// <summary>
        /// Counts idle run ticks between posted idle updates; it is static, so the count carries
        /// over when Idle is left and later re-entered.
        /// </summary>
        static int updatecounter = 0;
   
        /// <summary>
        /// Handler for the idle state: only the run event does work, posting a periodic idle update
        /// while holding the shared GUI mutex, and the user event is only logged.
        /// </summary>
        private static void UI_State_IdleNormal(object src, SystemController.StateMachine.StateMachineEventArgs mea)
        {
            string message;
            switch (mea._StateEvent)
            {
                case SystemController.StateMachine.StateMachineEvents.StateEnterEvent:
                    break;
                case SystemController.StateMachine.StateMachineEvents.StateSetupEvent:
                    break;

                case SystemController.StateMachine.StateMachineEvents.StateRunEvent:
					bool ownsGui = false;
	                try
					{           
						// The idle tick waits up to three minutes for the shared GUI mutex. Other
						// code that calls UseGUI waits on the same mutex, so the idle update and
						// that code never run at the same time.
						ownsGui = UseGUI(new TimeSpan(0, 3, 0));
						// Post-increment compares the old value: calls where it holds 0 through 8
						// only count, and the tenth call sees 9, resets the counter and posts
						// UpdateWhileIdle. With the 100 ms sleep on each tick, posted updates are
						// at least one second apart, and the counter advances even when the wait
						// timed out.
						if (updatecounter++ >= 9 )
						{
							updatecounter = 0;
							UpdateGuiIdleState();
						}
						// The sleep happens while the mutex is still held, so other UseGUI callers
						// wait out this pause as well.
						Thread.Sleep(100);
					}
					catch (Exception ex)
					{
						// Exceptions are written to the console and the tick ends normally, so the
						// state machine keeps running.
						Console.WriteLine(ex.Message);
					}
					finally
					{
						// The release is in finally so the mutex is handed back even when the idle
						// update throws, and only when the wait got it.
						if (ownsGui)
							ReleaseGUI();
					}
                    break;

				case SystemController.StateMachine.StateMachineEvents.StateUserEvent:
						// User events in Idle are only logged; no transition is made from here.
						message = ("Fired a USER event in CURRENT STATE: [" + mea._currentState.ToString() + "]");
						Console.WriteLine(message);
                    break;

                case SystemController.StateMachine.StateMachineEvents.StateExitEvent:
                    break;
            }
        }

        #endregion  State machien functions

    }
}
