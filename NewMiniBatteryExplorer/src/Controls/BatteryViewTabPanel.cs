/*
 * Shows one selected battery across tabbed views: cell voltage, cell temperature, cell resistance,
 * intercell resistance, alarms and a summary. Work is driven by a polled state machine that a 200
 * ms WinForms timer advances. Battery selection and cell-loading callbacks only request
 * transitions. On a selection, the panels are bound to the battery, string controls are mapped and
 * thresholds are applied. The idle state then refreshes data, the summary and the optional tabs on
 * every tick. _currentBattery, _currentBatteryID and the bStringNodeSelected and
 * bCellsHaveBeenLoaded flags are shared between the handlers and the state functions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using System.IO;
using System.Threading;

using BLayer;
using BLayer.VOW;
using BLayer.VOW.Entities;
using BLayer.Misc;

using SystemController;
using NewMiniBatteryExplorer;

namespace NewMiniBatteryExplorer.Controls
{
    public partial class BatteryViewTabPanel : UserControl
    {
        #region Private Enum
        /// <summary>
        /// Values are cast to ushort and used as state IDs in Add_State and TransitionTo. Only
        /// InitControl, RunIdle, ReloadCells and BatteryNodeSelected get a handler in the
        /// constructor.
        /// </summary>
        private enum BatteryViewTabPanelStates
        {
            State_InitControl = 0,
            State_RunIdle = 1,
            State_rePopulateSeaUrchins = 2,
            State_UpdateSeaUrchins = 3,
            State_ReloadCells = 4,
            State_BatteryNodeSelected = 5,
        };

        /// <summary>
        /// Selects which per-string monitoring flag IsOptionalParameterSet tests: individual cell
        /// temperature or intercell resistance.
        /// </summary>
        private enum Enum_OptionalParameter
        {
            enCellTemperature = 0,
            enICResistance = 1,
        };
        #endregion

        #region Private Properties

        /// <summary>
        /// Filled from the battery's COV counters at the end of each RunIdle run event.
        /// </summary>
        private uint oldCOV_CellDataCounter = 0;
        private uint oldCOV_StringDataCounter = 0;

        /// <summary>
        /// Holds an EnumFileDownloadStatus value as an int. DoNodeSelection moves the previous
        /// value into _bHistoryFilesPresentOld before overwriting it.
        /// </summary>
        private int _bHistoryFilesPresent = 0;  //no info about history file
        private int _bHistoryFilesPresentOld = 0;
        private bool bCellsHaveBeenLoaded = false;

        /// <summary>
        /// Set at the end of the BatteryNodeSelected enter step and cleared in ReloadCells when the
        /// hardware is not connected. While it is true, ReloadCells returns to BatteryNodeSelected
        /// so the panels are rebuilt.
        /// </summary>
        private bool bStringNodeSelected = false;
        public int NumberOfBatteryStrings = 0;

        /// <summary>
        /// Written by UpdateSeaUrchinControlsForPanel for each mapped string. After a call it holds
        /// the name of the last string that was mapped.
        /// </summary>
        private String CurrentStringName = "";

        private StateMachine machine = new StateMachine("BatteryViewTabPanel.cs"); //for updating status display LED

        /// <summary>
        /// Copied from the selected battery's Data.ID. SetThresholds uses it with the hardware
        /// parent to look up each string's cells.
        /// </summary>
        private ushort _currentBatteryID=0;
        /// <summary>
        /// Held by SetThresholds so that two threshold passes never interleave their per-string
        /// writes to a panel.
        /// </summary>
        private object _lock = new object();

        private bool bStartTimers = true;

        /// <summary>
        /// Applies custom drawing to the tab control. This needs the OwnerDrawFixed draw mode set
        /// before CustomizeTabControl runs.
        /// </summary>
        private User_Interface.TabTheme theme = new User_Interface.TabTheme();
        /// <summary>
        /// The battery every panel and state function works on. It is null until
        /// OnMainBatteryNodeSelected succeeds, so several paths check it before use.
        /// </summary>
        private BatteryBO _currentBattery = null;
        #endregion

        #region Constructor
        /// <summary>
        /// Builds the designer layout, then adds only the runtime wiring: themed tabs, state
        /// handlers, per-panel view types, string controls, default thresholds, help topic, tab
        /// widths and the 200 ms state timer.
        /// </summary>
        public BatteryViewTabPanel()
        {
            InitializeComponent(); 

            // In the Visual Studio designer the rest is skipped, so no timer, state machine or
            // help file is set up on the design surface.
            if (LicenseManager.UsageMode != LicenseUsageMode.Runtime) return;

            BatteryTabPanel_Container.DrawMode = TabDrawMode.OwnerDrawFixed;
            SummaryPanel.Resize += new EventHandler(OnResize);

            // The field is passed by reference, so CustomizeTabControl works on the same
            // TabControl the designer placed.
            theme.CustomizeTabControl(ref BatteryTabPanel_Container);

            machine.Add_State((ushort)BatteryViewTabPanelStates.State_InitControl, State_InitControl);
            machine.Add_State((ushort)BatteryViewTabPanelStates.State_RunIdle, State_RunIdle);
            machine.Add_State((ushort)BatteryViewTabPanelStates.State_ReloadCells, State_ReloadCells);
            machine.Add_State((ushort)BatteryViewTabPanelStates.State_BatteryNodeSelected, State_BatteryNodeSelected);

            // These view types replace the designer values, which set every panel to
            // Temperature. SetThresholds and UpdateSeaUrchinControlsForPanel branch on
            // viewParameterType, so it must be correct before either runs.
            graphicalStringPanelVoltage.viewParameterType = EnumDataViewType.Voltage;
            // The view type decides which threshold fields SetThresholds reads and whether
            // UpdateSeaUrchinControlsForPanel shows a string's control.
            graphicalStringPanelTemperature.viewParameterType = EnumDataViewType.Temperature;
            graphicalStringPanelCellResistance.viewParameterType = EnumDataViewType.CellResistance;
            graphicalStringPanelInterCellResistance.viewParameterType = EnumDataViewType.InterCellResistance;

            // One control per possible string is created up front. UpdateSeaUrchinControlsForPanel
            // later hides the ones with no matching string in the selected battery.
            graphicalStringPanelVoltage.CreateSeaUrchinInstances(Constants.MaxStringsPerBattery, false);
            graphicalStringPanelTemperature.CreateSeaUrchinInstances(Constants.MaxStringsPerBattery, false);
            graphicalStringPanelCellResistance.CreateSeaUrchinInstances(Constants.MaxStringsPerBattery, false);
            graphicalStringPanelInterCellResistance.CreateSeaUrchinInstances(Constants.MaxStringsPerBattery, false);

            graphicalStringPanelVoltage.bShowLegendBox = true;
            graphicalStringPanelVoltage.bShowSystemSummaryBox = true;
            graphicalStringPanelVoltage.bShowCellThresholdsBox = true;
            graphicalStringPanelVoltage.bShowStringSummaryBox = true;

            graphicalStringPanelTemperature.bShowLegendBox = true;
            graphicalStringPanelTemperature.bShowSystemSummaryBox = true;
            graphicalStringPanelTemperature.bShowCellThresholdsBox = true;
            graphicalStringPanelTemperature.bShowStringSummaryBox = true;
            //default thresholds
            graphicalStringPanelVoltage.GlobalHighThreshold(24);
            // These one-argument calls set a panel-wide starting point: 24 and 15 for voltage, 55
            // and 30 for temperature. SetThresholds replaces them per string once a battery with
            // cells is selected.
            graphicalStringPanelVoltage.GlobalLowThreshold(15);
            graphicalStringPanelTemperature.GlobalHighThreshold(55);
            graphicalStringPanelTemperature.GlobalLowThreshold(30);

            graphicalStringPanelCellResistance.bShowLegendBox = true;
            graphicalStringPanelCellResistance.bShowStringSummaryBox = true;
            graphicalStringPanelCellResistance.bShowSystemSummaryBox = true;
            graphicalStringPanelCellResistance.bShowCellThresholdsBox = true;

            graphicalStringPanelInterCellResistance.bShowLegendBox = true;
            graphicalStringPanelInterCellResistance.bShowStringSummaryBox = true;
            graphicalStringPanelInterCellResistance.bShowSystemSummaryBox = true;
            graphicalStringPanelInterCellResistance.bShowCellThresholdsBox = true;

            // Help provider
            helpProvider1 = new HelpProvider();
            // The compiled help file is looked up next to the executable, and the battery info
            // topic is tied to this control.
            helpProvider1.HelpNamespace = Path.Combine(Application.StartupPath, "BatteryExplorer.chm");
            helpProvider1.SetHelpKeyword(this, "BEH_VIEW_MOD_BAT_INFO.htm");
            helpProvider1.SetHelpNavigator(this, HelpNavigator.Topic);

            // Adjusting tab page width 
            Size stringSize;
            // Tabs whose caption has 20 or more characters get 10 % more width. With the designer
            // captions only "Intercell Resistance" (exactly 20 characters) qualifies. Its width
            // goes from 886 to 886 + (int)88.6 = 974.
            foreach (System.Windows.Forms.TabPage iTemp in BatteryTabPanel_Container.TabPages)
            {
                if (iTemp.Text.Length >= 20)
                {
                    stringSize = iTemp.Size;
                    stringSize.Width = stringSize.Width + (int)(0.1 * stringSize.Width);
                    iTemp.Size = stringSize;
                    iTemp.Invalidate();
                }
            }
            BatteryTabPanel_Container.Invalidate();
            BatteryTabPanel_Container.Update();

            // Start the timer
            timerGui = new System.Windows.Forms.Timer();
            // The machine advances only through OnGuiTimer1, about five times a second.
            // Transitions requested from event handlers take effect on a later tick.
            timerGui.Interval = 200;
            timerGui.Tick += new EventHandler(OnGuiTimer1);
            timerGui.Enabled = true;
            timerGui.Start();

        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Copies each string's alarm thresholds onto the panel, indexed by string position, which
        /// is also the index of that string's control. Strings whose cell lookup gives null or no
        /// cells are skipped. Each shown caller passes _currentBattery as battery, so the count
        /// check and the loop refer to the same object.
        /// </summary>
        private void SetThresholds(ref GraphicalStringPanel panel, BatteryBO battery)
        {
            if (panel == null) return;
            if (battery == null) return;

            // The cell lookup needs the hardware parent together with _currentBatteryID and the
            // string's ID.
            HardwareBO hardware = battery.HardwareBOParent;
            if (battery.Strings.Count == 0) return;

            // The whole per-string pass runs under _lock.
            lock (_lock)
            {
                StringBO iStrinBO = null;
                ushort iStringBOID = 0;

                for (int jCounter = 0; jCounter < _currentBattery.Strings.Count; jCounter++)
                {
                    iStrinBO = _currentBattery.Strings[jCounter];
                    iStringBOID = iStrinBO.Data.ID;
                    // Cells come from the system controller's VOW model for this battery and
                    // string, not from the StringBO itself.
                    List<CellBO> cells = SystemControllerClass.Instance.VOW.FindCells(hardware, _currentBatteryID, iStringBOID);
                    if (cells == null || cells.Count == 0) continue;

                    // hi/lo cell voltage
                    EnumStringAlarmConfigState enum_StringCellVoltageHighThresholdEnable = iStrinBO.AlarmData.HighCellVoltageIndividualThresholdEnable;
                    // Both voltage and temperature enable states are read for every string. The
                    // panel's view type decides which pair is used below.
                    EnumStringAlarmConfigState enum_StringCellVoltageLowThresholdEnable = iStrinBO.AlarmData.LowCellVoltageIndividualThresholdEnable;
                    // hi/lo cell temperature
                    EnumStringAlarmConfigState enum_StringCellTempHighThresholdEnable = iStrinBO.AlarmData.HighCellTemperatureIndividualThresholdEnable;
                    EnumStringAlarmConfigState enum_StringCellTempLowThresholdEnable = iStrinBO.AlarmData.LowCellTemperatureIndividualThresholdEnable;

                    // enable/disable panel thresholds
                    if (panel.viewParameterType == EnumDataViewType.Voltage)
                    {
                        // A string uses per-cell thresholds only when its individual setting is
                        // "Enabled". Any other state falls back to the string's global threshold.
                        if (enum_StringCellVoltageHighThresholdEnable == EnumStringAlarmConfigState.Enabled)
                            panel.LocalHighThresholdEnable(jCounter, true);
                        else
                            panel.LocalHighThresholdEnable(jCounter, false);

                        // The low threshold is enabled or disabled independently of the high one.
                        // A string can use per-cell high limits with a global low limit, or the
                        // other way round.
                        if (enum_StringCellVoltageLowThresholdEnable == EnumStringAlarmConfigState.Enabled)
                            panel.LocalLowThresholdEnable(jCounter, true);
                        else
                            panel.LocalLowThresholdEnable(jCounter, false);
                    }
                    else
                    {
                        // Every panel that is not Voltage takes the temperature settings, because
                        // only the voltage and temperature panels are passed here.
                        if (enum_StringCellTempHighThresholdEnable == EnumStringAlarmConfigState.Enabled)
                            panel.LocalHighThresholdEnable(jCounter, true);
                        else
                            panel.LocalHighThresholdEnable(jCounter, false);

                        if (enum_StringCellTempLowThresholdEnable == EnumStringAlarmConfigState.Enabled)
                            panel.LocalLowThresholdEnable(jCounter, true);
                        else
                            panel.LocalLowThresholdEnable(jCounter, false);
                    }


                    // set panel thresholds:
                    // globals: 
                    float iGHV = iStrinBO.AlarmData.CellVoltageHighGlobalThreshold;
                    // The string-wide values. They are used for every cell of the string when its
                    // individual setting is not Enabled.
                    float iGLV = iStrinBO.AlarmData.CellVoltageLowGlobalThreshold;
                    float iGHT = iStrinBO.AlarmData.CellTemperatureHighGlobalThreshold;
                    float iGLT = iStrinBO.AlarmData.CellTemperatureLowGlobalThreshold;

                    float fValue1 = 0;
                    float fValue2 = 0;

                    // The summary panel keeps one set of thresholds and is overwritten once per
                    // string that has cells. With three such strings it ends up with the third
                    // string's values.
                    if (battery_SummaryPanel1 != null)
                    {
                        battery_SummaryPanel1.OverVoltageLowThreshold = iStrinBO.AlarmData.BatteryStringOverallVoltageLowThreshold;
                        battery_SummaryPanel1.OverVoltageHighThreshold = iStrinBO.AlarmData.BatteryStringOverallVoltageHighThreshold;
                        battery_SummaryPanel1.StringCurrentHighThreshold = iStrinBO.AlarmData.BatteryStringCurrentHighThreshold;
                        battery_SummaryPanel1.FloatCurrentLowThreshold = iStrinBO.AlarmData.BatteryStringFloatCurrentLowThreshold;
                        battery_SummaryPanel1.FloatCurrentHighThreshold = iStrinBO.AlarmData.BatteryStringFloatCurrentHighThreshold;
                        battery_SummaryPanel1.RippleCurrentHighThreshold = iStrinBO.AlarmData.BatteryStringRippleCurrentHighThreshold;
                        battery_SummaryPanel1.Temp1LowThreshold = iStrinBO.AlarmData.LowAmbientTemperatureIndividualThreshold1;
                        battery_SummaryPanel1.Temp1HighThreshold = iStrinBO.AlarmData.HighAmbientTemperatureIndividualThreshold1;
                        battery_SummaryPanel1.Temp2LowThreshold = iStrinBO.AlarmData.LowAmbientTemperatureIndividualThreshold2;
                        battery_SummaryPanel1.Temp2HighThreshold = iStrinBO.AlarmData.HighAmbientTemperatureIndividualThreshold2;
                    }

                    // Cell position iCount is used as the cell index within string jCounter on the
                    // panel.
                    int nCount = cells.Count;

                    panel.FindLowestHighThesholds();

                    // For each cell, the three-argument call records the chosen value with its
                    // threshold type. The two-argument call is then made for every cell with the
                    // same value. After the loop it holds the last cell's individual value if
                    // individual thresholds are Enabled, or the string global otherwise.
                    for (int iCount = 0; iCount < nCount; iCount++)
                    {
                        // individual cell high/low thresholds
                        if (panel.viewParameterType == EnumDataViewType.Voltage)
                        {
                            // Example: if the high setting is Enabled and a cell's
                            // CellVoltageHighThreshold is 2.4, the panel gets 2.4 tagged IHV for
                            // that cell. Otherwise every cell gets iGHV tagged GHV.
                            if (enum_StringCellVoltageHighThresholdEnable == EnumStringAlarmConfigState.Enabled)
                            {
                                // Individual Cell HZT defined
                                fValue1 = cells[iCount].Data.CellVoltageHighThreshold;
                                panel.LocalHighThreshold(jCounter, iCount, fValue1, EnumThresholdType.IHV);
                            }
                            else
                            {
                                // Using Global HZT
                                fValue1 = iGHV;
                                panel.GlobalHighThreshold(jCounter, fValue1, EnumThresholdType.GHV);
                            }

                            // Made on both branches, so the string-level high value always follows
                            // the value just chosen for this cell.
                            panel.GlobalHighThreshold(jCounter, fValue1);

                            if (enum_StringCellVoltageLowThresholdEnable == EnumStringAlarmConfigState.Enabled)
                            {
                                // Individual Cell HZT defined
                                fValue2 = cells[iCount].Data.CellVoltageLowThreshold;
                                panel.LocalLowThreshold(jCounter, iCount, fValue2, EnumThresholdType.ILV);
                            }
                            else
                            {
                                // Using Global HZT
                                fValue2 = iGLV;
                                panel.GlobalLowThreshold(jCounter, fValue2, EnumThresholdType.GLV);
                            }

                            // Low-side counterpart of the string-level call above, again made on
                            // both branches.
                            panel.GlobalLowThreshold(jCounter, fValue2);
                        }
                        else
                        {
                            if (enum_StringCellTempHighThresholdEnable == EnumStringAlarmConfigState.Enabled)
                            {
                                fValue1 = cells[iCount].Data.CellTemperatureHighThreshold;
                                panel.LocalHighThreshold(jCounter, iCount, fValue1, EnumThresholdType.IHT);
                            }
                            else
                            {
                                // Using Global HZT
                                fValue1 = iGHT;
                                panel.GlobalHighThreshold(jCounter, fValue1, EnumThresholdType.GHT);
                            }

                            // The temperature path follows the same pattern, using the IHT/GHT and
                            // ILT/GLT types.
                            panel.GlobalHighThreshold(jCounter, fValue1);

                            if (enum_StringCellTempLowThresholdEnable == EnumStringAlarmConfigState.Enabled)
                            {
                                // Individual Cell HZT defined
                                fValue2 = cells[iCount].Data.CellTemperatureLowThreshold;
                                panel.LocalLowThreshold(jCounter, iCount, fValue2, EnumThresholdType.ILT);
                            }
                            else
                            {
                                // Using Global HZT
                                fValue2 = iGLT;
                                panel.GlobalLowThreshold(jCounter, fValue2, EnumThresholdType.GLT);
                            }

                            panel.GlobalLowThreshold(jCounter, fValue2);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Shows or hides the first N string controls of a panel, where N is the selected battery's
        /// string count. Controls past N are left as they are. _currentBattery must be set before
        /// calling.
        /// </summary>
        private void SetAllUrchinOfPanelVisibleStatus(ref GraphicalStringPanel panel, bool bShow)
        {
            int nCount = _currentBattery.Strings.Count;
            for (int index = 0; index < nCount; index++)
            {
                panel.SetSeaUrchinVisibility(index, bShow);

            }
        }
        #endregion

        #region EVENT HANDLERS
        /// <summary>
        /// Rebinds the two resistance panels to the current battery and shows all their string
        /// controls. It also marks history files as downloaded and keeps the previous status.
        /// </summary>
        private void DoNodeSelection(object sender, EventArgs e)
        {
            _bHistoryFilesPresentOld = _bHistoryFilesPresent;
            _bHistoryFilesPresent = (int) EnumFileDownloadStatus.Downloaded;

            // The second argument is false for cell resistance and true for intercell resistance.
            // BatteryNodeSelected uses the same pairing.
            graphicalStringPanelCellResistance.SetVowBattery(_currentBattery, false);
            graphicalStringPanelInterCellResistance.SetVowBattery(_currentBattery, true);
            SetAllUrchinOfPanelVisibleStatus(ref graphicalStringPanelCellResistance, true);
            SetAllUrchinOfPanelVisibleStatus(ref graphicalStringPanelInterCellResistance, true);
        }

        private void OnLoad(object sender, EventArgs e)
        {
            // Attaches DoNodeSelection to the private _DoNodeSelection delegate once the control
            // has loaded.
            _DoNodeSelection += new EventHandler(DoNodeSelection);
        }
        /// <summary>
        /// Each tick lets the state machine run the current state's handler and any pending
        /// transition.
        /// </summary>
        private void OnGuiTimer1(object sender, EventArgs e)
        {
            machine.ProcessStates();
        }

        /// <summary>
        /// Called through the system controller's cell-entities-loaded registration made in
        /// InitControl. It only requests ReloadCells. The work happens on later ticks.
        /// </summary>
        private void OnCellEntitiesLoaded(object sender, EventArgs e)
        {
            machine.TransitionTo((ushort)BatteryViewTabPanelStates.State_ReloadCells);
        }

        /// <summary>
        /// Registered with GuiStateMachineDelegates in InitControl. It stores the selected battery
        /// and its ID, then requests BatteryNodeSelected so the panels are rebuilt on the timer.
        /// </summary>
        public void OnMainBatteryNodeSelected(object sender, MainBatteryEventArgs args)
        {
            try
            {
                // If args.Battery is null, reading Data.ID throws. The catch then leaves
                // _currentBattery null and no transition is requested.
                _currentBattery = null;
                _currentBattery = args.Battery;

                _currentBatteryID = _currentBattery.Data.ID;

                machine.TransitionTo((ushort)BatteryViewTabPanelStates.State_BatteryNodeSelected);
            }
            catch (Exception ex)
            {
                // Failures are only written to the console, so a bad selection leaves the previous
                // state running.
                Console.WriteLine(ex.Message);
            }
        }
        #endregion


        #region VOW - GraphicalStringPanel integration

        /// <summary>
        /// Maps the battery's strings onto a panel's string controls by position. Control j gets
        /// string j's name and slice count. Controls past the last string are hidden. It returns
        /// true when at least one string was mapped. With 3 strings and 5 controls, controls 0 to 2
        /// are set up and 3 and 4 are hidden.
        /// </summary>
        private bool UpdateSeaUrchinControlsForPanel(ref GraphicalStringPanel panel, BLayer.VOW.Entities.BatteryBO battery)
        {
            // The cast requires every control in FlowLayout1 to be a SeaUrchin1. Any other control
            // type makes this method throw InvalidCastException before anything is changed.
            foreach (Control iControl in panel.FlowLayout1.Controls)
            {
                SeaUrchin1 iUrchin = (SeaUrchin1)iControl;
                String item = iUrchin.Name;
            }

            bool bDataPresent = false;
            CSynchronizedList<StringBO> vowBatStrings = battery.Strings;
            if (vowBatStrings != null)
            {
                try
                {
                    // The loop runs over the controls, not the strings, so every control is
                    // visited even when the battery has fewer strings.
                    int nControlCount = panel.FlowLayout1.Controls.Count;
                    for (int jCounter = 0; jCounter < nControlCount; jCounter++)
                    {
                        if (jCounter < vowBatStrings.Count)
                        {
                            CurrentStringName = vowBatStrings[jCounter].Data.Name;
                            // Only voltage and temperature panels are made visible here. The
                            // resistance panels are made visible by
                            // SetAllUrchinOfPanelVisibleStatus after this call.
                            if ((panel.viewParameterType == EnumDataViewType.Temperature)
                                || (panel.viewParameterType == EnumDataViewType.Voltage))
                            {
                                panel.SetSeaUrchinVisibility(jCounter, true);
                            }

                            // The string name is handed to the panel to size that control's
                            // slices.
                            panel.SetNumberOfSlices(jCounter, CurrentStringName);
                            bDataPresent = true;
                        }
                        else
                        {
                            panel.SetSeaUrchinVisibility(jCounter, false);
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
            // A null Strings list, or one with no entries, returns false without changing
            // visibility.
            return bDataPresent;
        }
        #endregion

        #region Battery View Panel FSM functions

        /// <summary>
        /// Entry step of the machine. On enter it registers for battery selection and cell loading.
        /// While no transition has been requested, each tick rescales and repaints all four panels.
        /// </summary>
        private void State_InitControl(Object src, StateMachine.StateMachineEventArgs mea)
        {
            switch (mea._StateEvent)
            {
                case SystemController.StateMachine.StateMachineEvents.StateEnterEvent:
                    {
                        // The summary panel's update handler is added once, on entering this
                        // state.
                        battery_SummaryPanel1.AddUpdateHandler();

                        // After these registrations, selection and cell-loading callbacks can move
                        // the machine out of this state.
                        GuiStateMachineDelegates.BatterySelectedEventHandlerRegister(OnMainBatteryNodeSelected);
                        SystemControllerClass.Instance.Register_CellEntitiesLoaded(OnCellEntitiesLoaded);
                    }
                    break;
                case SystemController.StateMachine.StateMachineEvents.StateRunEvent:
                    {
                        // Force update at timer tick
                        graphicalStringPanelVoltage.ScaleSeaUrchins();
                        // Scaling comes before invalidation, so each repaint uses the current
                        // panel size.
                        graphicalStringPanelTemperature.ScaleSeaUrchins();
                        graphicalStringPanelCellResistance.ScaleSeaUrchins();
                        graphicalStringPanelInterCellResistance.ScaleSeaUrchins();
                        graphicalStringPanelVoltage.InvalidateSeaUrchins();
                        graphicalStringPanelTemperature.InvalidateSeaUrchins();
                        graphicalStringPanelCellResistance.InvalidateSeaUrchins();
                        graphicalStringPanelInterCellResistance.InvalidateSeaUrchins();
                    }
                    break;
            }
        }

        /// <summary>
        /// Entered when cell entities have been loaded. If the hardware is disconnected, it clears
        /// both flags and waits here. If a battery was already selected, it goes back to
        /// BatteryNodeSelected to rebuild the panels with the new cells.
        /// </summary>
        private void State_ReloadCells(Object src, StateMachine.StateMachineEventArgs mea)
        {
            switch (mea._StateEvent)
            {
                case SystemController.StateMachine.StateMachineEvents.StateEnterEvent:
                    {
                        // Marks the reload. RunIdle clears this flag again on its run event.
                        bCellsHaveBeenLoaded = true;
                    }
                    break;
                case SystemController.StateMachine.StateMachineEvents.StateRunEvent:
                    {
                        // The connection is checked on every tick, so a later connection change is
                        // seen while the machine waits in this state.
                        if(SystemControllerClass.Instance.bHardwareConnectioned != SystemControllerClass.EnumConnectionStatus.Connected)
                        {
                            bCellsHaveBeenLoaded = false;
                            bStringNodeSelected = false;
                        }
                        else if (bStringNodeSelected)
                            mea.Machine.TransitionTo((ushort)BatteryViewTabPanelStates.State_BatteryNodeSelected);
                    }
                    break;
            }
        }

        /// <summary>
        /// Rebuilds all four graph panels for _currentBattery on enter, then hands over to RunIdle
        /// on its run event.
        /// </summary>
        private void State_BatteryNodeSelected(Object src, StateMachine.StateMachineEventArgs mea)
        {
            switch (mea._StateEvent)
            {
                case SystemController.StateMachine.StateMachineEvents.StateEnterEvent:
                    {
                        // View types are set again before any threshold or mapping work, because
                        // both branch on them.
                        graphicalStringPanelVoltage.viewParameterType = EnumDataViewType.Voltage;
                        graphicalStringPanelTemperature.viewParameterType = EnumDataViewType.Temperature;
                        graphicalStringPanelCellResistance.viewParameterType = EnumDataViewType.CellResistance;
                        graphicalStringPanelInterCellResistance.viewParameterType = EnumDataViewType.InterCellResistance;

                        // Each panel must be bound to the battery before its controls are mapped
                        // and its thresholds set.
                        graphicalStringPanelVoltage.SetVowBattery(_currentBattery, false);
                        graphicalStringPanelTemperature.SetVowBattery(_currentBattery, false);

                        #region Update Urchins and Thresholds for Cell Voltage & Cell Temp
                        // Both return values are ignored. With no strings, the controls simply
                        // stay hidden.
                        UpdateSeaUrchinControlsForPanel(ref graphicalStringPanelVoltage, _currentBattery);
                        UpdateSeaUrchinControlsForPanel(ref graphicalStringPanelTemperature, _currentBattery);

                        // Thresholds are applied only to the voltage and temperature panels. The
                        // resistance panels get GlobalThresholdEnable instead.
                        SetThresholds(ref graphicalStringPanelVoltage, _currentBattery);
                        SetThresholds(ref graphicalStringPanelTemperature, _currentBattery);
                        #endregion

                        graphicalStringPanelCellResistance.GlobalThresholdEnable = true;
                        graphicalStringPanelInterCellResistance.GlobalThresholdEnable = true;

                        // The resistance panels are bound after the voltage and temperature panels
                        // have their thresholds, using the same false/true pairing as
                        // DoNodeSelection.
                        graphicalStringPanelCellResistance.SetVowBattery(_currentBattery, false);
                        graphicalStringPanelInterCellResistance.SetVowBattery(_currentBattery, true);
                        UpdateSeaUrchinControlsForPanel(ref graphicalStringPanelCellResistance, _currentBattery);
                        UpdateSeaUrchinControlsForPanel(ref graphicalStringPanelInterCellResistance, _currentBattery);

                        // Resistance string controls are made visible here, because
                        // UpdateSeaUrchinControlsForPanel only shows voltage and temperature ones.
                        SetAllUrchinOfPanelVisibleStatus(ref graphicalStringPanelCellResistance, true);
                        SetAllUrchinOfPanelVisibleStatus(ref graphicalStringPanelInterCellResistance, true);

                        graphicalStringPanelVoltage.ScaleSeaUrchins();
                        graphicalStringPanelTemperature.ScaleSeaUrchins();
                        graphicalStringPanelCellResistance.ScaleSeaUrchins();
                        graphicalStringPanelInterCellResistance.ScaleSeaUrchins();
                        // Live voltage and temperature data are pulled only while connected.
                        // Resistance data are updated whether or not a connection is present.
                        if (SystemControllerClass.Instance.bHardwareConnectioned == SystemControllerClass.EnumConnectionStatus.Connected)
                        {
                            graphicalStringPanelVoltage.UpdateCellData();
                            graphicalStringPanelTemperature.UpdateCellData();
                        }
                        graphicalStringPanelVoltage.InvalidateSeaUrchins();
                        graphicalStringPanelTemperature.InvalidateSeaUrchins();
                        graphicalStringPanelCellResistance.UpdateCellData();
                        graphicalStringPanelInterCellResistance.UpdateCellData();
                        graphicalStringPanelCellResistance.InvalidateSeaUrchins();
                        graphicalStringPanelInterCellResistance.InvalidateSeaUrchins();

                        // Set last, so ReloadCells only returns here once a full rebuild has
                        // completed.
                        bStringNodeSelected = true; 
                    }
                    break;
                case SystemController.StateMachine.StateMachineEvents.StateRunEvent:
                    {
                        // The rebuild happens once, on enter. The next run event moves straight to
                        // idle.
                        mea.Machine.TransitionTo((ushort)BatteryViewTabPanelStates.State_RunIdle);
                    }
                    break;
            }
        }

        /// <summary>
        /// Steady state. Each run event refreshes the tabs, the summary and all four panels, then
        /// records the COV counters. A user event reapplies voltage and temperature thresholds and
        /// data.
        /// </summary>
        private void State_RunIdle(Object src, StateMachine.StateMachineEventArgs mea)
        {
            switch (mea._StateEvent)
            {
                case SystemController.StateMachine.StateMachineEvents.StateUserEvent:
                    {
                        // Nothing is done on a user event until a battery has been selected.
                        if (_currentBattery != null)
                        {
                            SetThresholds(ref graphicalStringPanelVoltage, _currentBattery);
                            SetThresholds(ref graphicalStringPanelTemperature, _currentBattery);
                            graphicalStringPanelVoltage.UpdateCellData();
                            graphicalStringPanelTemperature.UpdateCellData();
                        }
                    }
                    break;

                case SystemController.StateMachine.StateMachineEvents.StateRunEvent:
                    {
                        try
                        {
                            // The reload flag set by ReloadCells is consumed here.
                            if (bCellsHaveBeenLoaded)
                            {
                                bCellsHaveBeenLoaded = false;
                            }

                            // Refreshing waits until the VOW model reports that it is populated,
                            // so no panel reads data mid-load.
                            if (SystemControllerClass.Instance.bVowIsPopulated)
                            {
                                if (_currentBattery != null)
                                {
                                    // Tab visibility is recomputed on every tick, so changes to a
                                    // string's monitoring options show or hide tabs without a new
                                    // selection.
                                    ShowingTabPages(_currentBattery.Strings);

                                    battery_SummaryPanel1.UpdateRealtimeData();

                                    graphicalStringPanelVoltage.UpdateCellData();
                                    graphicalStringPanelVoltage.InvalidateSeaUrchins();

                                    graphicalStringPanelTemperature.UpdateCellData();
                                    graphicalStringPanelTemperature.InvalidateSeaUrchins();

                                    graphicalStringPanelCellResistance.UpdateCellData();
                                    graphicalStringPanelCellResistance.InvalidateSeaUrchins();

                                    graphicalStringPanelInterCellResistance.UpdateCellData();
                                    graphicalStringPanelInterCellResistance.InvalidateSeaUrchins();
                                }
                            }

                            // Counters are recorded whenever a battery is selected, even on ticks
                            // where the VOW is not yet populated.
                            if (_currentBattery != null) oldCOV_CellDataCounter = _currentBattery.COV_CellDataCounter;
                            if (_currentBattery != null) oldCOV_StringDataCounter = _currentBattery.COV_StringDataCounter;
                        }
                        catch (NullReferenceException ex)
                        {
                            // A null reference during the refresh is logged with the machine's
                            // current state and event ID. The machine stays in RunIdle and tries
                            // again next tick.
                            String item = String.Format("BatteryViewTabPanel - CURRENT STATE: [{0}] ID[{1}]", mea._currentState, mea._EventID);
                            Console.WriteLine(item);
                            item = String.Format("BatteryViewTabPanel - [{0}]", ex.Message);
                            Console.WriteLine(item);
                        }
                    }
                    break;
            }
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Disposes the designer component container, if one exists, before the base UserControl
        /// cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region EVENT HANDLERS
        /// <summary>
        /// Hooked to SummaryPanel.Resize. It flushes pending paints first, then marks the control
        /// for a full repaint at the new size.
        /// </summary>
        private void OnResize(object sender, EventArgs e)
        {
            this.Update();
            this.Invalidate();
        }

        private void OnMouseEnterEvent(object sender, EventArgs e)
        {
            UpdateCursor();
        }

        private void OnMouseLeaveEvent(object sender, EventArgs e)
        {
            UpdateCursor();
        }

        /// <summary>
        /// Called on mouse enter and leave of the tab control. The cursor only changes on those
        /// events, not when VOW population starts or ends.
        /// </summary>
        private void UpdateCursor()
        {
            if (StatusUpdateClass.Instance.VowPopulationInProgress)
            {
                this.Cursor = Cursors.AppStarting;
            }
            else
            {
                this.Cursor = Cursors.Default;
            }
        }



        #endregion

        /// <summary>
        /// The designer hooks this to the voltage panel's Enter event. Focusing that panel sets the
        /// help keyword back to the battery info topic.
        /// </summary>
        private void graphicalStringPanel2_Enter(object sender, EventArgs e)
        {
            helpProvider1.SetHelpKeyword(this, "BEH_VIEW_MOD_BAT_INFO.htm");
        }


        #region private Function
        /**
         * \brief It is used to set whether Cell Temperature or IC Resistance tab page present or not dependent on user selection 
         *        for individual string.
         *        
         * \param vowBatStrings contains information for individual string.
         * \param param Cell Temperature or IC Resistance
         * 
         * \return Bool It returns True if for any string user enables the option Cell temperature or IC Resistance 
         *         else it returns false.
         */
        private bool IsOptionalParameterSet(BLayer.VOW.CSynchronizedList<BLayer.VOW.Entities.StringBO> vowBatStrings, Enum_OptionalParameter param)
        {
            // An empty list leaves bIsPresent false, so an empty battery shows neither optional
            // tab.
            bool bIsPresent = false, bIsEnabled;

            // The loop stops at the first string with the chosen monitoring Enabled.
            for (int i = 0; i < vowBatStrings.Count; i++)
            {
                bIsEnabled = false;
                switch (param)
                {
                    case Enum_OptionalParameter.enCellTemperature:
                        bIsEnabled = vowBatStrings[i].Data.Enable_IndividualCellTempMonitoring == EnumMonitorEnable.Enabled;
                        break;
                    case Enum_OptionalParameter.enICResistance:
                        bIsEnabled = vowBatStrings[i].Data.Enable_IntercellResistanceMonitoring == EnumMonitorEnable.Enabled;
                        break;
                }
                if (bIsEnabled)
                {
                    bIsPresent = true;
                    break;
                }
            }
            return bIsPresent;
        }

        /**
         * \brief It is used to show or hide the Cell Temperature or IC Resistance tab dependent on user selection in "Select 
         *        battery parameters to store" dialog box..
         *        
         *  \param vowBatStrings Contains information about strings present in the selected battery. It provides information 
         *         for Cell Temperature or IC Resistance
         */
        private void ShowingTabPages(CSynchronizedList<StringBO> vowBatStrings)
        {
            // Hidden tab pages are removed from TabPages, not destroyed. The page fields keep
            // them, so they can be inserted again later.
            bool bParamPresent = false;
            // Nothing changes while this control is not visible. Tab membership is brought up to
            // date on the first tick after it becomes visible.
            if (this.Visible)
            {
                bParamPresent = IsOptionalParameterSet(vowBatStrings, Enum_OptionalParameter.enCellTemperature);

                if ((vowBatStrings.Count > 0) && bParamPresent)
                {
                    if (BatteryTabPanel_Container.TabPages.Contains(CellTempPage) == false)
                    {
                        // The temperature tab goes straight after Cell Voltage. Starting from
                        // Voltage, CellRes, ICRes, Alarms, Summary, Voltage is at 0, so Cell
                        // Temperature is inserted at 1.
                        int index = BatteryTabPanel_Container.TabPages.IndexOf(CellVoltagePage);
                        index++;
                        BatteryTabPanel_Container.TabPages.Insert(index, CellTempPage);
                    }
                }
                else
                {
                    if (BatteryTabPanel_Container.TabPages.Contains(CellTempPage) == true)
                    {
                        // Removed when no string has individual cell temperature monitoring
                        // enabled, or when there are no strings.
                        BatteryTabPanel_Container.TabPages.Remove(CellTempPage);
                    }
                }


                bParamPresent = IsOptionalParameterSet(vowBatStrings, Enum_OptionalParameter.enICResistance);

                if ((vowBatStrings.Count > 0) && bParamPresent)
                {
                    if (BatteryTabPanel_Container.TabPages.Contains(ICResistancePage) == false)
                    {
                        // Inserting at Alarms' own index puts the intercell tab just before Alarms
                        // and pushes Alarms one place right.
                        int index = BatteryTabPanel_Container.TabPages.IndexOf(AlarmsPage);
                        BatteryTabPanel_Container.TabPages.Insert(index, ICResistancePage);
                    }
                }
                else
                {
                    if (BatteryTabPanel_Container.TabPages.Contains(ICResistancePage) == true)
                    {
                        // Removed when no string has intercell resistance monitoring enabled.
                        BatteryTabPanel_Container.TabPages.Remove(ICResistancePage);
                    }
                }
            }
        }

        #endregion

    }
}
