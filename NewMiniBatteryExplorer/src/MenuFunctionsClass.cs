/*
 * Builds and maintains the main window's menu bar through
 * MainApplicationForm.currentInstance.CurrentMenuTheme. LoadMenuItems first creates the whole item
 * tree, giving each item a parent id, its own id and a caption. It then binds click handlers by id
 * to methods on the main form. The other methods either change enables directly or post a task
 * code through WorkerThread.ReportProgress so the work happens where that code is handled; the
 * code in LoadMainMenuItems notes this is for the UI thread. The posted int carries only the task
 * code, so the enable flag for UI_MenuItem_Enable travels separately in _bUpdateMenus, readable
 * through bUpdateMenus. Every method reaches the form through the static currentInstance, so that
 * instance must be set before any of them is called.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using BLayer;
using BLayer.VOW.Entities;
using SystemController;

namespace NewMiniBatteryExplorer
{
    /// <summary>
    /// Has only static members; its shared state is the _bUpdateMenus flag and the _upLock object.
    /// </summary>
    public class MenuFunctionsClass
    {
        /// <summary>
        /// One value for the whole process; EnableAllMenuItems(bool) writes it and the bUpdateMenus
        /// property reads and writes it.
        /// </summary>
        private static bool _bUpdateMenus = false;
        /// <summary>
        /// Only UpdateTreeFromVOW locks on this object.
        /// </summary>
        private static object _upLock = new object();

        /// <summary>
        /// Works in two passes. All items are added first, parents before their children: Wizards
        /// goes under Setup before Setup_ and Startup go under Wizards, and Linker is in place
        /// before Firmware and Reboot are added under it. Click handlers are then bound by id, so
        /// each id in the second pass must match one created in the first. This method touches the
        /// menu controls directly.
        /// </summary>
        public static void LoadMenuItems()
        {
            // Add the main items
            MainApplicationForm.currentInstance.CurrentMenuTheme.AddMenuChildrenItems("File", "Connect To Monitor", "Connect To Monitor");
            MainApplicationForm.currentInstance.CurrentMenuTheme.AddMenuChildrenItems("File", "New System Config File", "New System Config File");
            MainApplicationForm.currentInstance.CurrentMenuTheme.AddMenuChildrenItems("File", "Open System Config File", "Open System Config File");
            MainApplicationForm.currentInstance.CurrentMenuTheme.AddMenuChildrenItems("File", "Exit", "Exit");
            MainApplicationForm.currentInstance.CurrentMenuTheme.AddMenuTopItems("Setup", "Setup");
            MainApplicationForm.currentInstance.CurrentMenuTheme.AddMenuChildrenItems("Setup", "Preferences", "Preferences");
            MainApplicationForm.currentInstance.CurrentMenuTheme.AddMenuChildrenItems("Setup", "Wizards", "Wizards");
            // The id Setup_ differs from the top item id Setup only by its trailing underscore.
            // Handlers and SetupMenuOptions refer to Setup_, while its caption reads System
            // Setup_.
            MainApplicationForm.currentInstance.CurrentMenuTheme.AddMenuChildrenItems("Wizards", "Setup_", "System Setup_");
            MainApplicationForm.currentInstance.CurrentMenuTheme.AddMenuChildrenItems("Wizards", "Startup", "System Startup");

            // Main_Window is only a grouping node. Its three children are bound further down to
            // ViewLayout_TopBottom, ViewLayout_SideBySide and ViewLayout_DataOnly.
            MainApplicationForm.currentInstance.CurrentMenuTheme.AddMenuTopItems("View", "View");
            MainApplicationForm.currentInstance.CurrentMenuTheme.AddMenuChildrenItems("View", "Main_Window", "Main_Window");
            MainApplicationForm.currentInstance.CurrentMenuTheme.AddMenuChildrenItems("Main_Window", "Top_Bottom", "Top_Bottom");
            MainApplicationForm.currentInstance.CurrentMenuTheme.AddMenuChildrenItems("Main_Window", "Side_Side", "Side_Side");
            MainApplicationForm.currentInstance.CurrentMenuTheme.AddMenuChildrenItems("Main_Window", "Data_Only", "Data_Only");

            // Reports nests a further level. Details and Trend each group per-measurement items
            // whose captions repeat between them (Cell Voltage appears under both), so only the
            // ids, ending in Details or Trend, tell them apart for the handler bindings.
            MainApplicationForm.currentInstance.CurrentMenuTheme.AddMenuTopItems("Reports", "Reports");
            MainApplicationForm.currentInstance.CurrentMenuTheme.AddMenuChildrenItems("Reports", "Details", "Details");
            MainApplicationForm.currentInstance.CurrentMenuTheme.AddMenuChildrenItems("Details", "CellVoltageDetails", "Cell Voltage");
            MainApplicationForm.currentInstance.CurrentMenuTheme.AddMenuChildrenItems("Details", "CellResistanceDetails", "Cell Resistance");
            MainApplicationForm.currentInstance.CurrentMenuTheme.AddMenuChildrenItems("Details", "InterCellResistanceDetails", "Intercell Resistance");
            MainApplicationForm.currentInstance.CurrentMenuTheme.AddMenuChildrenItems("Details", "CellTemperatureDetails", "Cell Temperature");

            // Trend holds ten items: the four cell measurements also found under Details, plus
            // overall voltage, three currents and two ambient temperatures.
            MainApplicationForm.currentInstance.CurrentMenuTheme.AddMenuChildrenItems("Reports", "Trend", "Trend");
            MainApplicationForm.currentInstance.CurrentMenuTheme.AddMenuChildrenItems("Trend", "CellVoltageTrend", "Cell Voltage");
            MainApplicationForm.currentInstance.CurrentMenuTheme.AddMenuChildrenItems("Trend", "CellResistanceTrend", "Cell Resistance");
            MainApplicationForm.currentInstance.CurrentMenuTheme.AddMenuChildrenItems("Trend", "InterCellResistanceTrend", "Intercell Resistance");
            MainApplicationForm.currentInstance.CurrentMenuTheme.AddMenuChildrenItems("Trend", "CellTemperatureTrend", "Cell Temperature");
            MainApplicationForm.currentInstance.CurrentMenuTheme.AddMenuChildrenItems("Trend", "OverAllVoltageTrend", "Overall Voltage");
            MainApplicationForm.currentInstance.CurrentMenuTheme.AddMenuChildrenItems("Trend", "StringCurrentTrend", "String Current");
            MainApplicationForm.currentInstance.CurrentMenuTheme.AddMenuChildrenItems("Trend", "FloatCurrentTrend", "Float Current");
            MainApplicationForm.currentInstance.CurrentMenuTheme.AddMenuChildrenItems("Trend", "RippleCurrentTrend", "Ripple Current");
            MainApplicationForm.currentInstance.CurrentMenuTheme.AddMenuChildrenItems("Trend", "AmbientTemperature1Trend", "Ambient Temperature 1");
            MainApplicationForm.currentInstance.CurrentMenuTheme.AddMenuChildrenItems("Trend", "AmbientTemperature2Trend", "Ambient Temperature 2");

            // Summary and Discharge hang directly off Reports with no children, so each is bound
            // straight to its own handler.
            MainApplicationForm.currentInstance.CurrentMenuTheme.AddMenuChildrenItems("Reports", "Summary", "Summary");
            MainApplicationForm.currentInstance.CurrentMenuTheme.AddMenuChildrenItems("Reports", "Discharge", "Discharge");

            // The id is HardwareConfiguration, but its handler is
            // OnLoadHardwareConfigurationReport rather than one named after the id.
            MainApplicationForm.currentInstance.CurrentMenuTheme.AddMenuChildrenItems("Reports", "HardwareConfiguration", "Hardware Configuration");

            // PreventativeMaintenance gets a single View child, while Commissioning below gets
            // View and Send; only those leaf ids receive handlers.
            MainApplicationForm.currentInstance.CurrentMenuTheme.AddMenuChildrenItems("Reports", "PreventativeMaintenance", "Preventative Maintenance");
            MainApplicationForm.currentInstance.CurrentMenuTheme.AddMenuChildrenItems("PreventativeMaintenance", "PreventativeMaintenance_View", "View");

            MainApplicationForm.currentInstance.CurrentMenuTheme.AddMenuChildrenItems("Reports", "Commissioning", "Commissioning");
            MainApplicationForm.currentInstance.CurrentMenuTheme.AddMenuChildrenItems("Commissioning", "Commissioning_View", "View");
            MainApplicationForm.currentInstance.CurrentMenuTheme.AddMenuChildrenItems("Commissioning", "Commissioning_Send", "Send");

            // Backup and Restore are captions only; the ids LinkerBackup and LinkerRestore are
            // what the handler bindings use.
            MainApplicationForm.currentInstance.CurrentMenuTheme.AddMenuTopItems("Tools", "Tools");
            MainApplicationForm.currentInstance.CurrentMenuTheme.AddMenuChildrenItems("Tools", "LinkerBackup", "Backup");
            MainApplicationForm.currentInstance.CurrentMenuTheme.AddMenuChildrenItems("Tools", "LinkerRestore", "Restore");

            // Firmware_Upgrade has two branches: Linker, captioned UXCM, and OtherDevices.
            // Linker's own children, Firmware and Reboot, are added after the three OtherDevices
            // choices.
            MainApplicationForm.currentInstance.CurrentMenuTheme.AddMenuChildrenItems("Tools", "Firmware_Upgrade", "Firmware_Upgrade");
            MainApplicationForm.currentInstance.CurrentMenuTheme.AddMenuChildrenItems("Firmware_Upgrade", "Linker", "UXCM");
            MainApplicationForm.currentInstance.CurrentMenuTheme.AddMenuChildrenItems("Firmware_Upgrade", "OtherDevices", "Other Devices");

            MainApplicationForm.currentInstance.CurrentMenuTheme.AddMenuChildrenItems("OtherDevices", "AllOtherDevices", "All Devices");
            MainApplicationForm.currentInstance.CurrentMenuTheme.AddMenuChildrenItems("OtherDevices", "AllUXBM50s", "All UXBM50s");
            MainApplicationForm.currentInstance.CurrentMenuTheme.AddMenuChildrenItems("OtherDevices", "IndividualDevices", "Individual Device");
            MainApplicationForm.currentInstance.CurrentMenuTheme.AddMenuChildrenItems("Linker", "Firmware", "Firmware");
            MainApplicationForm.currentInstance.CurrentMenuTheme.AddMenuChildrenItems("Linker", "Reboot", "Reboot");

            // Calibration sits directly under Tools. Help then takes the help, documents, online
            // and about items, with Documents holding one nested guide.
            MainApplicationForm.currentInstance.CurrentMenuTheme.AddMenuChildrenItems("Tools", "Calibration", "Calibration");
            MainApplicationForm.currentInstance.CurrentMenuTheme.AddMenuTopItems("Help", "Help");
            MainApplicationForm.currentInstance.CurrentMenuTheme.AddMenuChildrenItems("Help", "Battery_Explorer_Help", "Battery_Explorer_Help");
            MainApplicationForm.currentInstance.CurrentMenuTheme.AddMenuChildrenItems("Help", "Documents", "Documents");
            MainApplicationForm.currentInstance.CurrentMenuTheme.AddMenuChildrenItems("Documents", "Getting_Started_Guide", "System Startup Guide");
            // The id and the caption differ; handlers are wired by the id "Calnorix_Online".
            MainApplicationForm.currentInstance.CurrentMenuTheme.AddMenuChildrenItems("Help", "Calnorix_Online", "Altaria_Online");
            // The About binding below uses this id, not the caption About_Battery_Explorer.
            MainApplicationForm.currentInstance.CurrentMenuTheme.AddMenuChildrenItems("Help", "About_Mini_Battery_Explorer", "About_Battery_Explorer");


            // Exit item
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItemClickHandler_Add("Exit", new System.EventHandler(MainApplicationForm.currentInstance.OnMainMenuExit));
            // New System Config File item
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItemClickHandler_Add("New System Config File", new System.EventHandler(MainApplicationForm.currentInstance.OnNewConfigFile));
            // Open System Config File item
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItemClickHandler_Add("Open System Config File", new System.EventHandler(MainApplicationForm.currentInstance.OnOpenConfigFile));
            // Open Hardware item
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItemClickHandler_Add("Connect To Monitor", new System.EventHandler(MainApplicationForm.currentInstance.OnOpenMenuConnectToHardware));

            // User Preferences item
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItemClickHandler_Add("Preferences", new System.EventHandler(MainApplicationForm.currentInstance.OnUserPreferences));
            // Wizards Setup_ item
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItemClickHandler_Add("Setup_", new System.EventHandler(MainApplicationForm.currentInstance.OnMainMenuWizardsSetup));
            // Wizards Startup item
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItemClickHandler_Add("Startup", new System.EventHandler(MainApplicationForm.currentInstance.OnMainMenuWizardsStartup));

            // View: Top_Bottom item
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItemClickHandler_Add("Top_Bottom", new System.EventHandler(MainApplicationForm.currentInstance.ViewLayout_TopBottom));
            // View: Side_Side item
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItemClickHandler_Add("Side_Side", new System.EventHandler(MainApplicationForm.currentInstance.ViewLayout_SideBySide));
            // View: Data_Only item
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItemClickHandler_Add("Data_Only", new System.EventHandler(MainApplicationForm.currentInstance.ViewLayout_DataOnly));

            // About item
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItemClickHandler_Add("About_Mini_Battery_Explorer", new System.EventHandler(MainApplicationForm.currentInstance.OnAboutBox));

            // Calnorix_Online 
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItemClickHandler_Add("Calnorix_Online", new System.EventHandler(MainApplicationForm.currentInstance.OnCalnorixOnline));

            // Calnorix_More 
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItemClickHandler_Add("Calnorix_More", new System.EventHandler(MainApplicationForm.currentInstance.OnCalnorixMore));

            // Help Menu
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItemClickHandler_Add("Battery_Explorer_Help", new System.EventHandler(MainApplicationForm.currentInstance.OnHelp));
            // This item sits two levels down, under Help > Documents, and is bound by id like
            // every other item.
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItemClickHandler_Add("Getting_Started_Guide", new System.EventHandler(MainApplicationForm.currentInstance.OnGettingStartedGuide));

            // Reports Menu
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItemClickHandler_Add("CellVoltageDetails", new System.EventHandler(MainApplicationForm.currentInstance.OnLoadReportsCellVoltageDetails));
            // Each Details id has its own OnLoadReports handler on the main form, named after the
            // id.
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItemClickHandler_Add("CellResistanceDetails", new System.EventHandler(MainApplicationForm.currentInstance.OnLoadReportsCellResistanceDetails));
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItemClickHandler_Add("InterCellResistanceDetails", new System.EventHandler(MainApplicationForm.currentInstance.OnLoadReportsInterCellResistanceDetails));
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItemClickHandler_Add("CellTemperatureDetails", new System.EventHandler(MainApplicationForm.currentInstance.OnLoadReportsCellTemperatureDetails));

            // The Trend ids follow the same pattern. A new report item needs both an
            // AddMenuChildrenItems entry above and a binding here, using the same id.
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItemClickHandler_Add("CellVoltageTrend", new System.EventHandler(MainApplicationForm.currentInstance.OnLoadReportsCellVoltageTrend));
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItemClickHandler_Add("CellResistanceTrend", new System.EventHandler(MainApplicationForm.currentInstance.OnLoadReportsCellResistanceTrend));
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItemClickHandler_Add("InterCellResistanceTrend", new System.EventHandler(MainApplicationForm.currentInstance.OnLoadReportsInterCellResistanceTrend));
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItemClickHandler_Add("CellTemperatureTrend", new System.EventHandler(MainApplicationForm.currentInstance.OnLoadReportsCellTemperatureTrend));
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItemClickHandler_Add("OverAllVoltageTrend", new System.EventHandler(MainApplicationForm.currentInstance.OnLoadReportsOverAllVoltageTrend));
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItemClickHandler_Add("StringCurrentTrend", new System.EventHandler(MainApplicationForm.currentInstance.OnLoadReportsStringCurrentTrend));
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItemClickHandler_Add("FloatCurrentTrend", new System.EventHandler(MainApplicationForm.currentInstance.OnLoadReportsFloatCurrentTrend));
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItemClickHandler_Add("RippleCurrentTrend", new System.EventHandler(MainApplicationForm.currentInstance.OnLoadReportsRippleCurrentTrend));
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItemClickHandler_Add("AmbientTemperature1Trend", new System.EventHandler(MainApplicationForm.currentInstance.OnLoadReportsAmbientTemperature1Trend));
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItemClickHandler_Add("AmbientTemperature2Trend", new System.EventHandler(MainApplicationForm.currentInstance.OnLoadReportsAmbientTemperature2Trend));

            // These bindings map the remaining leaf report items. The parent ids
            // PreventativeMaintenance and Commissioning get no handler; only their View and Send
            // children do.
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItemClickHandler_Add("Summary", new System.EventHandler(MainApplicationForm.currentInstance.OnLoadReportsSummary));
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItemClickHandler_Add("Discharge", new System.EventHandler(MainApplicationForm.currentInstance.OnLoadReportsDischarge));
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItemClickHandler_Add("HardwareConfiguration", new System.EventHandler(MainApplicationForm.currentInstance.OnLoadHardwareConfigurationReport));
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItemClickHandler_Add("Commissioning_View", new System.EventHandler(MainApplicationForm.currentInstance.OnLoadCommissioningReportView));
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItemClickHandler_Add("Commissioning_Send", new System.EventHandler(MainApplicationForm.currentInstance.OnLoadCommissioningReportSend));
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItemClickHandler_Add("PreventativeMaintenance_View", new System.EventHandler(MainApplicationForm.currentInstance.OnLoadPMReportView));


            // Tools Menu

            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItemClickHandler_Add("Firmware", new System.EventHandler(MainApplicationForm.currentInstance.OnUpgradeLinker));
            // Firmware and Reboot are Linker's children, going to OnUpgradeLinker and
            // OnResetLinker. SetupMenuOptions also enables or disables these two ids.
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItemClickHandler_Add("Reboot", new System.EventHandler(MainApplicationForm.currentInstance.OnResetLinker));

            // Each of the three OtherDevices choices has its own handler; OtherDevices itself has
            // none.
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItemClickHandler_Add("AllOtherDevices", new System.EventHandler(MainApplicationForm.currentInstance.OnAllOtherDevice));
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItemClickHandler_Add("IndividualDevices", new System.EventHandler(MainApplicationForm.currentInstance.OnIndivOtherDevice));
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItemClickHandler_Add("AllUXBM50s", new System.EventHandler(MainApplicationForm.currentInstance.OnAllUXBM50s));

            // Calibration is bound directly under Tools.
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItemClickHandler_Add("Calibration", new System.EventHandler(MainApplicationForm.currentInstance.OnCalibration));

            // These are the Tools > Backup and Restore items, bound by their Linker-prefixed ids.
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItemClickHandler_Add("LinkerBackup", new System.EventHandler(MainApplicationForm.currentInstance.OnLinkerBackup));
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItemClickHandler_Add("LinkerRestore", new System.EventHandler(MainApplicationForm.currentInstance.OnLinkerRestore));
        } // LoadMenuItems()

        /// <summary>
        /// Reads and writes the same static field that EnableAllMenuItems(bool) sets. There is no
        /// locking, so the last writer wins.
        /// </summary>
        public static bool bUpdateMenus
        {
            get
            {
                return _bUpdateMenus;
            }
            set
            {
                _bUpdateMenus = value;
            }
        }

        /// <summary>
        /// Stores the requested state before posting UI_MenuItem_Enable. The order matters because
        /// the posted int carries only the task code, so the requested state can only be read back
        /// from _bUpdateMenus. This overload touches no controls itself.
        /// </summary>
        public static void EnableAllMenuItems(Boolean bEnabled)
        {
            _bUpdateMenus = bEnabled;
            MainApplicationForm.currentInstance.WorkerThread.ReportProgress((int)GuiEnums.EnumStateMachineGuiUpdateTask.UI_MenuItem_Enable);
        }       
        /// <summary>
        /// Only posts the task code; it builds no menu items itself.
        /// </summary>
        public static void LoadMainMenuItems()
        {
            // need to use this to allow loading of menu items in UI thread
            MainApplicationForm.currentInstance.WorkerThread.ReportProgress((int)GuiEnums.EnumStateMachineGuiUpdateTask.UI_LoadMenuItems);
        }        
        /// <summary>
        /// Sets Enabled on each top-level item of menutheme._menu; nested items are not visited by
        /// this loop. Because it touches the controls directly, it belongs on the UI thread. An
        /// empty Items collection skips the loop and only repaints.
        /// </summary>
        public static void EnableAllMenuItems(CustomUIControls1.MenuTheme menutheme, Boolean bEnabled)
        {
            // count is read once up front; that holds because the loop body neither adds nor
            // removes items.
            for (int i = 0, count = menutheme._menu.Items.Count; i < count; i++)
            {
                menutheme._menu.Items[i].Enabled = bEnabled;
            }
            // Invalidate(true) also invalidates the menu's child controls, so every changed item
            // is redrawn.
            menutheme._menu.Invalidate(true);
        } // EnableAllMenuItems(bEnabled)

        /// <summary>
        /// Holds _upLock only around the post, so callers on different threads post the tree-update
        /// code one at a time.
        /// </summary>
        public static void UpdateTreeFromVOW()
        {
            lock (_upLock)
            {
                MainApplicationForm.currentInstance.WorkerThread.ReportProgress((int)GuiEnums.EnumStateMachineGuiUpdateTask.UI_UpdateTreeFromVOW);
            } // lock
        }

        /// <summary>
        /// Items stay enabled unless the connection type is OfflineDatabase and the status is
        /// something other than NotConnected. For example, OfflineDatabase with NotConnected gives
        /// true, OfflineDatabase with any other status gives false, and any other type gives true
        /// whatever the status.
        /// </summary>
        public static void SetupMenuOptions(ConnectionTypeEnum connectionType, SystemControllerClass.EnumConnectionStatus connectionState)
        {
            System.Diagnostics.Trace.WriteLine(String.Format("Entering SetupMenuOptions({0})...", connectionType));

            bool bMenuItemsEnabled = (connectionType != ConnectionTypeEnum.OfflineDatabase);
            // NotConnected overrides the connection type and forces the flag on.
            if (connectionState == SystemControllerClass.EnumConnectionStatus.NotConnected)
            {
                bMenuItemsEnabled = true;
            }

            // Permanently update the enables for the menu items
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItem_EnablePermanent("New System Config File", bMenuItemsEnabled);
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItem_EnablePermanent("Open System Config File", bMenuItemsEnabled);
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItem_EnablePermanent("Wizards", bMenuItemsEnabled);
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItem_EnablePermanent("Setup_", bMenuItemsEnabled);
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItem_EnablePermanent("Startup", bMenuItemsEnabled);

            // Linker is the Firmware_Upgrade branch holding Firmware and Reboot, which get the
            // same flag further down.
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItem_EnablePermanent("Linker", bMenuItemsEnabled);

            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItem_EnablePermanent("SAM", bMenuItemsEnabled);
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItem_EnablePermanent("BAM", bMenuItemsEnabled);
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItem_EnablePermanent("ALLBAMS",bMenuItemsEnabled);
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItem_EnablePermanent("IBAM", bMenuItemsEnabled);
            
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItem_EnablePermanent("ALLSAMS", bMenuItemsEnabled);
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItem_EnablePermanent("ISAM", bMenuItemsEnabled);
           
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItem_EnablePermanent("Firmware", bMenuItemsEnabled);
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItem_EnablePermanent("Reboot", bMenuItemsEnabled);

            // The main form applies its own session-dependent enables after this method's, with
            // the same type and status passed through.
            MainApplicationForm.currentInstance.EnableSessionPermanentMenuOptions(connectionType, connectionState);

            System.Diagnostics.Trace.WriteLine("...Leaving SetupMenuOptions()");
        } // SetupMenuOptions()



    } // class MenuFunctionsClass
}
