/*
 * Declares the enumerations the GUI code shares. Task and message codes are cast to int and sent
 * through WorkerThread.ReportProgress. The file also holds hardware update outcomes and the states
 * of the UI state machine. All four are nested in GuiEnums, so callers write names such as
 * GuiEnums.EnumStateMachineGuiUpdateTask.UI_LoadMenuItems.
 */
namespace NewMiniBatteryExplorer
{
    public class GuiEnums
    {
        /// <summary>
        /// Values run from 0 (UI_None) to 12 (UI_LoadRecentCfgFiles), so these codes stay below the
        /// 100 where GuiMessageType starts.
        /// </summary>
        public enum EnumStateMachineGuiUpdateTask
        {

            UI_None,
            UI_State_AppStartup_StateEnterEvent,
            UI_State_AppStartup_StateSetupEvent,
            UI_MenuItem_Enable,
            UI_MenuItem_DisableNodeSpecificItems,
            UI_State_StartupWizard_Setup,
            UI_StatusBarTextUpdate,
            UI_LoadMenuItems,
            UI_PopulateTreeNodes,
            UI_UpdateTreeFromVOW,
            UI_SetVelocityLimits,
            UI_UpdateGuiIdleState,
            UI_LoadRecentCfgFiles,
        };

        /// <summary>
        /// Also sent through the worker's ReportProgress; numbered from 100 so the one
        /// ProgressChanged switch tells them apart from EnumStateMachineGuiUpdateTask.
        /// </summary>
        public enum GuiMessageType
        {
            Clear = 100,
            DoWizard,
            LoadCfgFiles,
            UpdateWhileIdle,
            PopulateTree,
            SetVelocity,
            UpdateCtrlStatus,
        };

        /// <summary>
        /// Numbering starts at 1, so Unknown is 1 and Failure is 5; a default-initialized field
        /// holds 0, which matches no member.
        /// </summary>
        public enum HardwareUpdateStatus
        {
            Unknown = 1,
            Connected,
            Updating,
            Success,
            Failure,

        };

        /// <summary>
        /// State_Start is 0, so it is what an unassigned field of this type holds.
        /// </summary>
        public enum UIStateMachineStates
        {
            State_Start,
            State_Idle,
            State_Wizard_Setup,
            State_Wizard_Startup,
            State_WirelessDiscovery,
            State_LoadConfigFile,
            State_DisconnectFromHardware,
            State_Setup_ExplorerRoot,
            State_Setup_Customer,
            State_Setup_Location,
            State_Setup_BDSU,
            State_Setup_Battery,
            State_Setup_BatteryString

        };


    }

}
