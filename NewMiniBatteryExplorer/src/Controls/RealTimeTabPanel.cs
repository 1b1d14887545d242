/*
 * Shows live readings for one selected battery string: five bar-chart tabs (cell voltage, cell
 * temperature, cell resistance, intercell and intertier resistance) and a summary tab with
 * string-level values and a trend chart. A 200 ms Windows Forms timer drives a state machine.
 * String-selection events store the chosen string and request the StringNodeSelected state. On a
 * later tick, that state pauses the charts, resizes them to the string's measurement point count,
 * restarts them, refreshes the summary labels and tab visibility, and applies the default
 * overall-voltage trend. Between selections, the idle state refreshes the summary about every
 * second tick while the controller data is populated and the hardware is connected. Download
 * callbacks record each history file's status, load its dates from the database onto the string,
 * pass them to the bar charts through OnAllHistoryRecordsLoaded, and reapply the default view on
 * the UI thread.
 */
#region USING_DIRECTIVES
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using BLayer.Misc;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Timers;
using BLayer.VOW.Entities;
using CustomUIControls1;
using BLayer.VOW;
using JetOleDb;
using System.ComponentModel;
using System.Globalization;
using System.Xml.Serialization;
using System.IO;
using DLHelper;
using NewMiniBatteryExplorer.User_Interface;
using Gigasoft.ProEssentials.Enums;
using NewMiniBatteryExplorer.Controls;


using SystemController;
#endregion

namespace NewMiniBatteryExplorer.Controls
{
    /// <summary>
    /// User control that owns the tab pages, the five bar charts and the summary trend panel. The
    /// fields below are shared between the timer-driven state handlers, the selection callbacks and
    /// the download callback, and _currentString is the value most of them read.
    /// </summary>
    public class RealTimeTabPanel : UserControl
    {

        #region VARIABLES
        /// <summary>
        /// This lock object was added to prevent callbacks to the
        /// GUI layout while dynamic resizing of the panel is in process
        /// </summary>
        private object m_LayoutLock;


        /// <summary>
        /// Built in the constructor, so F1 on this control opens a topic in the help file beside
        /// the executable.
        /// </summary>
        HelpProvider helpProvider1;


		/// <summary>
		/// Backing field for DlHelper. It stays null until the getter is first read.
		/// </summary>
		RawSqlDataHelperClass _DlHelper = null;
		/// <summary>
		/// Creates the helper on first read and hands back that same instance afterwards.
		/// </summary>
		public RawSqlDataHelperClass DlHelper
		{
			get 
			{
				if (null == _DlHelper)
				{
					_DlHelper = new RawSqlDataHelperClass();
				}//end if

				return _DlHelper;
			}//end get
		}//end prop
	
        /// <summary>
        /// Multicast handler list. The constructor adds the OnAllHistoryRecordsLoaded method of
        /// each of the five bar charts, so one invoke reaches all of them. It is invoked directly
        /// without a null check, which depends on those five handlers having been added.
        /// </summary>
        EventHandler<RawSqlDataHelperClass.HistoryDatesArgs> OnAllHistoryRecordsLoaded = null;




        /// <summary>
        /// A Windows Forms timer raises Tick on the UI thread. Every state handler it drives can
        /// therefore touch controls without marshalling.
        /// </summary>
        private System.Windows.Forms.Timer timerGui;
        /// <summary>
        /// Used twice: as the timer interval in milliseconds, and as the step TimerCounter grows by
        /// on each idle tick.
        /// </summary>
        private int _TimerIncrement = 200;

		
		/// <summary>
		/// Applied once in the constructor to style tabControl1.
		/// </summary>
		TabTheme theme = new TabTheme();

		/// <summary>
		/// Dispatches setup, enter, run and exit events to the handler registered for the current
		/// state. State ids are RealTimeTabPanelStates values cast to ushort.
		/// </summary>
		SystemController.StateMachine machine = new SystemController.StateMachine("RealtimeTabPanel.cs");
		
		/// <summary>
		/// Milliseconds added up in State_RunIdle since the last refresh. At 200 ms per tick, the
		/// first tick reaches 200, which is below 400, and returns. The second tick reaches 400,
		/// refreshes, and resets the counter to 0, so the summary updates about every 400 ms.
		/// </summary>
		private int TimerCounter = 0;
		/// <summary>
		/// Values are cast to ushort to serve as the state machine's state keys.
		/// </summary>
		enum RealTimeTabPanelStates
		{
			State_InitControl,
			State_RunIdle,
			State_StringNodeSelected,
			State_rePopulateCells,
			State_UpdateCells,
		}


		private Color MouseOverColor = Color.Orange;
		/// <summary>
		/// Holds the measurement point count of the most recently selected string, set by
		/// OnBatteryStringNodeSelectedHandler.
		/// </summary>
		private int _CellCount = 0;
		private List<CellBO> _cells = null;
        /// <summary>
        /// Hidden from designer serialization, so the designer never writes the cell list into
        /// InitializeComponent.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<CellBO> Cells
		{
			get
			{
				return _cells;
				
			}
			set
			{
				_cells = null;
				_cells = value;
				
			}
		}
        /// <summary>
        /// Copied from _currentString when State_StringNodeSelected runs its setup step.
        /// </summary>
        private ushort _currentBatteryID = 0;
        private ushort _currentStringID = 0;
        /// <summary>
        /// The string whose data the panel shows. It is set by OnBatteryStringNodeSelected and read
        /// by the state handlers, UpdateRealtimeData, CheckITTabEnable and SelectTrend, which all
        /// return early while it is null.
        /// </summary>
        private StringBO _currentString = null;

		private object _lock = new object();
		/// <summary>
		/// Set by AddUpdateHandler after it registers the selection handler.
		/// </summary>
		private bool bRegistered = false;
        /// <summary>
        /// Measurement point count of the current string, compared against MaxCellsInSystem before
        /// the charts are resized.
        /// </summary>
        private uint _numcells = 0;
        /// <summary>
        /// True until StartTimers has run once.
        /// </summary>
        private bool bStartTimer = true;
        /// <summary>
        /// Source of the random offsets in InitializeChartData.
        /// </summary>
        private Random random = new Random();

        /// <summary>
        /// Parameterless delegate used to run SetDefaultView through Invoke when a download
        /// callback arrives off the UI thread.
        /// </summary>
        private delegate void UpdaterFnc();

        /// <summary>
        /// InitializeComponent has to come first, because every control field used below is created
        /// there. The layout lock is created before any timer tick can run UpdateRealtimeData,
        /// which locks on it.
        /// </summary>
        public RealTimeTabPanel()
        {
            InitializeComponent();
            m_LayoutLock = new object();

            // The summary readings sit over a stretched background image taken from the project
            // resources.
            SummaryPanel.BackgroundImage = NewMiniBatteryExplorer.Properties.Resources.gel_box1;
            SummaryPanel.BackgroundImageLayout = ImageLayout.Stretch;
            // The tab control is passed by ref, so the theme could replace the instance and not
            // just restyle it.
            theme.CustomizeTabControl(ref tabControl1);

            // Overrides the SplineGraph series type set in InitializeComponent.
            overallParametersTrendPanel3.SeriesType = OverallParametersTrendPanel.EnumSplineType.LineGraph;
            // _currentString is still null at this point. The trend panel receives the real string
            // once a string node has been selected.
            overallParametersTrendPanel3.CurrentString = _currentString;

            // The designer sets the three box flags to false on every chart, and these lines
            // switch them on for all five charts.
            this.rtBarChartContrainerVoltage.bShowSystemSummaryBox = true;
            this.rtBarChartCellContrainerTemperature.bShowSystemSummaryBox = true;
            this.rtBarChartCellContrainerCellResistance.bShowSystemSummaryBox = true;
            this.rtBarChartCellContrainerIC.bShowSystemSummaryBox = true;
            this.rtBarChartContainerInterTier.bShowSystemSummaryBox = true;

            this.rtBarChartContrainerVoltage.bShowCellThresholdsBox = true;
            this.rtBarChartCellContrainerTemperature.bShowCellThresholdsBox = true;
            this.rtBarChartCellContrainerCellResistance.bShowCellThresholdsBox = true;
            this.rtBarChartCellContrainerIC.bShowCellThresholdsBox = true;
            this.rtBarChartContainerInterTier.bShowCellThresholdsBox = true;

            this.rtBarChartContrainerVoltage.bShowStringSummaryBox = true;
            this.rtBarChartCellContrainerTemperature.bShowStringSummaryBox = true;
            this.rtBarChartCellContrainerCellResistance.bShowStringSummaryBox = true;
            this.rtBarChartCellContrainerIC.bShowStringSummaryBox = true;
            this.rtBarChartContainerInterTier.bShowStringSummaryBox = true;

            // InitializeComponent gives the cell resistance and intercell charts the Temperature
            // view type. These lines give each chart the view type of its own tab, and
            // State_StringNodeSelected sets them again on every rebuild.
            this.rtBarChartContrainerVoltage.ViewType = EnumDataViewType.Voltage;
            this.rtBarChartCellContrainerTemperature.ViewType = EnumDataViewType.Temperature;
            this.rtBarChartCellContrainerCellResistance.ViewType = EnumDataViewType.CellResistance;
            this.rtBarChartCellContrainerIC.ViewType = EnumDataViewType.InterCellResistance;
            this.rtBarChartContainerInterTier.ViewType = EnumDataViewType.InterTierResistance;

            // History-loaded notifications go to all five bar charts, whichever tab is currently
            // showing.
            OnAllHistoryRecordsLoaded += new EventHandler<RawSqlDataHelperClass.HistoryDatesArgs>(this.rtBarChartContrainerVoltage.OnAllHistoryRecordsLoaded);
            // Each handler is added once here. Adding any of them again would deliver each history
            // event to that chart twice.
            OnAllHistoryRecordsLoaded += new EventHandler<RawSqlDataHelperClass.HistoryDatesArgs>(this.rtBarChartCellContrainerTemperature.OnAllHistoryRecordsLoaded);
            OnAllHistoryRecordsLoaded += new EventHandler<RawSqlDataHelperClass.HistoryDatesArgs>(this.rtBarChartCellContrainerCellResistance.OnAllHistoryRecordsLoaded);
            OnAllHistoryRecordsLoaded += new EventHandler<RawSqlDataHelperClass.HistoryDatesArgs>(this.rtBarChartCellContrainerIC.OnAllHistoryRecordsLoaded);
            OnAllHistoryRecordsLoaded += new EventHandler<RawSqlDataHelperClass.HistoryDatesArgs>(this.rtBarChartContainerInterTier.OnAllHistoryRecordsLoaded);

            // Replaces the RtBarChartControl2 sibling type set in InitializeComponent.
            this.rtBarChartContrainerVoltage.SiblingPanelType = EnumSiblingPanelType.GraphicalStringPanel;
            this.rtBarChartCellContrainerTemperature.SiblingPanelType = EnumSiblingPanelType.GraphicalStringPanel;
            this.rtBarChartCellContrainerCellResistance.SiblingPanelType = EnumSiblingPanelType.GraphicalStringPanel;
            this.rtBarChartCellContrainerIC.SiblingPanelType = EnumSiblingPanelType.GraphicalStringPanel;
            this.rtBarChartContainerInterTier.SiblingPanelType = EnumSiblingPanelType.GraphicalStringPanel;

            // Only three states are registered. The rePopulateCells and UpdateCells handlers are
            // never added to the machine.
            machine.Add_State((ushort)RealTimeTabPanelStates.State_InitControl, new EventHandler<SystemController.StateMachine.StateMachineEventArgs>(State_InitControl));
            // RunIdle is where the machine rests between selections. StringNodeSelected runs the
            // chart rebuild and then moves back to it.
            machine.Add_State((ushort)RealTimeTabPanelStates.State_RunIdle, new EventHandler<SystemController.StateMachine.StateMachineEventArgs>(State_RunIdle));
            machine.Add_State((ushort)RealTimeTabPanelStates.State_StringNodeSelected, new EventHandler<SystemController.StateMachine.StateMachineEventArgs>(State_StringNodeSelected));

            // Created in code rather than in the designer, so it is not held in the components
            // container.
            timerGui = new System.Windows.Forms.Timer();
            // 200 ms between ticks. The same value sets how often State_RunIdle refreshes the
            // summary.
            timerGui.Interval = _TimerIncrement;
            timerGui.Tick += new EventHandler(OnGuiTimer1);
            // The timer starts running here, before Load and StartTimers, so state processing
            // starts as soon as the panel is built.
            timerGui.Enabled = true;

            // SetView only calls SetDefaultView. Routing through this handler lets
            // OnBatteryStringNodeSelectedHandler and the string-selected state trigger the default
            // view without calling it directly.
            _SetDefaultView += new EventHandler(SetView);

            helpProvider1 = new HelpProvider();
            // The help file is looked up next to the running executable.
            helpProvider1.HelpNamespace = Path.Combine(Application.StartupPath, "BatteryExplorer.chm");
            helpProvider1.SetHelpKeyword(this, "BEH_VIEW_MOD_BAT_STRING_INFO.htm");
            helpProvider1.SetHelpNavigator(this, HelpNavigator.Topic);

            // Applies the trend panel's title style, then marks the Overall Voltage link orange,
            // matching the overall voltage trend that SetDefaultView selects.
            SetTitleStyle();
            SetLinkLabelColors(lnkOverallVoltage);
        }

		/// <summary>
		/// Called by StartTimers. It can be called any number of times, but it registers the
		/// handler only once.
		/// </summary>
		public void AddUpdateHandler()
		{
			// The flag stops the selection handler from being registered twice when StartTimers is
			// called more than once.
			if (!bRegistered)
			{
				// Adds OnBatteryStringNodeSelected to the selection event. State_InitControl adds
				// OnBatteryStringNodeSelectedHandler to the same event, so a single selection runs
				// both.
				GuiStateMachineDelegates.BatteryStringSelectedEventHandlerRegister(new OnBatteryStringNodeSelectedHandler(OnBatteryStringNodeSelected));
				bRegistered = true;
			}
		}

        /// <summary>
        /// Called for each string node selection. It stores the string, subscribes to its
        /// resistance test status changes, and for the resistance, voltage and temperature views
        /// resends the history IDs and the view type. It then asks the state machine to rebuild the
        /// charts on a later tick.
        /// </summary>
        public void OnBatteryStringNodeSelected(object sender, BatteryStringEventArgs args)
        {
            // The argument is stored before the null check. A selection with no string therefore
            // clears _currentString, and later refreshes and trend selections return early.
            _currentString = args.BatteryString;
            if (null == _currentString)
                return;

            // The handler is added each time a string node is selected. Whether repeats are
            // ignored depends on the subscribe method.
            _currentString.Data.StringOperatingMode.SubscribeToResistanceTestStatusChangeEvent(ResistanceTestStartStopHandler);

            // Only the resistance, voltage and temperature views push history dates to the charts
            // and raise the view-type change again. Any other view only moves the state machine.
            if (BLayer.Misc.App.Instance.ViewType == EnumDataViewType.CellResistance)
            {
                // Resistance history is chosen for the cell resistance view, and string history
                // for voltage and temperature below.
                SetDateTimePickerHistoryDatesToCurrentString(EnumFileToDownload.ResistanceHistory);

                ViewTypeChangedArgs vArgs = new ViewTypeChangedArgs();
                // Carries the unchanged view type, so listeners of the view-type change apply the
                // current view again for the newly selected string.
                vArgs.ViewType = BLayer.Misc.App.Instance.ViewType;
                BLayer.Misc.App.Instance.OnViewTypeChanged(sender, vArgs);
            }
            else if (BLayer.Misc.App.Instance.ViewType == EnumDataViewType.Voltage || BLayer.Misc.App.Instance.ViewType == EnumDataViewType.Temperature)
            {
                SetDateTimePickerHistoryDatesToCurrentString(EnumFileToDownload.StringHistory);

                ViewTypeChangedArgs vArgs = new ViewTypeChangedArgs();
                vArgs.ViewType = BLayer.Misc.App.Instance.ViewType;
                BLayer.Misc.App.Instance.OnViewTypeChanged(sender, vArgs);
            }

            // The charts are rebuilt later, on a timer tick, when the state machine runs
            // State_StringNodeSelected. Nothing is rebuilt directly in this handler.
            machine.TransitionTo((ushort)RealTimeTabPanelStates.State_StringNodeSelected);
        }

        /// <summary>
        /// Subscribed on each selected string's operating mode. When a resistance test starts or
        /// stops on the string held in the user session, every subscriber of the static
        /// DateTimePickerNeedsUpdateEvent is told to refresh.
        /// </summary>
        private void ResistanceTestStartStopHandler(object sender, StringData.ResistanceTestStatusChangeArgs args)
        {
            // The IDs come from the session's current string, not from _currentString.
            uint StringID = App.Instance.UserSessions.CurrentString.Data.ID;
            uint BatteryID = App.Instance.UserSessions.CurrentString.BatteryBOParent.Data.ID;

            // Status changes for any string other than the one selected in the session are
            // ignored.
            if (args.Battery != BatteryID || args.String != StringID)
                return;

            Debug.WriteLine("RealTimeTabPanel: received ResistanceTestStatusChangeEvent: " + args.TestContact);
            // The static event is null until SubscribeToDateTimePickerNeedsUpdateEvent has added a
            // handler, and raising it without this check would throw.
            if (null != DateTimePickerNeedsUpdateEvent)
            {
                // Raised with null event args, so handlers must not rely on the args.
                DateTimePickerNeedsUpdateEvent(this, null);
            }
        }


        /// <summary>
        /// Sends the session string's battery and string IDs to all five charts. The args carry
        /// only the IDs, so the charts get no date list from this call.
        /// </summary>
        private void SetDateTimePickerHistoryDatesToCurrentString(EnumFileToDownload fileType)
        {
            uint StringID = App.Instance.UserSessions.CurrentString.Data.ID;
            uint BatteryID = App.Instance.UserSessions.CurrentString.BatteryBOParent.Data.ID;
            // Filled with IDs only. HistoryDates stays at its default.
            RawSqlDataHelperClass.HistoryDatesArgs args = new RawSqlDataHelperClass.HistoryDatesArgs();
            args.BatteryID = BatteryID;
            args.StringID = StringID;

            // The null check comes after the IDs are read from the same current string, so it does
            // not guard those reads.
            StringBO bo = BLayer.Misc.App.Instance.UserSessions.CurrentString;
            if (null == bo)
                return;

            // Both file types raise the same event with args carrying only the IDs. The
            // HistoryDates and HistType fields are left unset here.
            if (fileType == EnumFileToDownload.StringHistory)
            {
                OnAllHistoryRecordsLoaded(this, args);

            }
            else if (fileType == EnumFileToDownload.ResistanceHistory)
            {
                OnAllHistoryRecordsLoaded(this, args);

            }
        }

        /// <summary>
        /// Looks up a string entity by battery and string ID. It asks the controller's VOW for that
        /// battery's strings and compares each string's Data.ID in turn.
        /// </summary>
        private BLayer.VOW.Entities.StringBO GetString(ushort BatteryID, ushort StringID)
        {
            BLayer.VOW.CVOWMgr vow = SystemController.SystemControllerClass.Instance.VOW;

            // The battery ID narrows the list, and the loop below matches the string ID inside it.
            List<BLayer.VOW.Entities.StringBO> listString = vow.FindStrings(BatteryID);
            foreach (BLayer.VOW.Entities.StringBO entity in listString)
            {
                if (entity.Data.ID == StringID)
                {
                    // Returns the first string with a matching ID.
                    return entity;
                }
            }

            // No string of that battery has the requested ID.
            return null;
            
        }

        /// <summary>
        /// Registered with the system controller in State_InitControl. For string history and
        /// resistance history files it records the download status, loads the history dates from
        /// the database onto the matching string, and forwards them to the bar charts when that
        /// string is the selected one. It then reapplies the default trend view.
        /// </summary>
        private void OnFileDownLoadStatusChanged(object Sender, BLayer.Misc.DownloadedFileEventArgs args)
        {
            string msg = "RealTimeTabPanel: OnFileDownLoadStatusChanged";
            // The same text goes to both the console and the debug output.
            System.Console.WriteLine(msg);
            Debug.WriteLine(msg);
            System.Console.WriteLine(args.DownLoadInfo.ToString());
            // A new helper is created on each callback instead of using the DlHelper property.
            RawSqlDataHelperClass RawSqlHelper = new RawSqlDataHelperClass();


            // Downloads for a battery and string pair the controller cannot find are dropped
            // before any status is recorded.
            StringBO bo = GetString(args.DownLoadInfo.FileFilterInfo.BatteryID, args.DownLoadInfo.FileFilterInfo.StringID);
            if (null == bo)
                return;

			try
			{
                // With no selected string in the session, the handler returns inside the try. No
                // status is recorded and SetDefaultView is not reached.
                if (null == BLayer.Misc.App.Instance.UserSessions.CurrentString)
                    return;
                
                // Only the two history types are handled. Any other file type records nothing and
                // goes straight on to SetDefaultView.
                switch(args.DownLoadInfo.FileToDownload)
				{
					case EnumFileToDownload.StringHistory:
						
						// The status is saved before the dates are queried, so the Summary link
						// clicks can check it once the download completes.
						BLayer.Misc.FileDownloadStatusClass.Instance.Status_StringHistory = args.DownLoadInfo.FileDownloadStatus;

						List<DateTime> datesSH = null;
						// The IDs are read from the entity found by GetString, not from the
						// session, so the query and the stored dates refer to the downloaded
						// string.
						uint sID = bo.Data.ID;
						uint bID = bo.BatteryBOParent.Data.ID;
						// Dates are queried for the string named in the download info and stored
						// on that same string, even when the selection has changed since.
						int countSH = RawSqlHelper.StringHistory.SelectStringHistoryCellDataTimes(0, bID, sID, out datesSH);
                        
                        // Stored on the entity, so the dates remain available on the string after
                        // the selection changes.
                        bo.StringHistoryDates = datesSH;

						RawSqlDataHelperClass.HistoryDatesArgs heargsSH = new RawSqlDataHelperClass.HistoryDatesArgs();
						heargsSH.BatteryID = bID;
						heargsSH.StringID = sID;
							heargsSH.HistoryDates =datesSH;
						// String history dates are labelled CellHistory, and resistance history
						// dates below are labelled CellResistance.
						heargsSH.HistType = RawSqlDataHelperClass.HistoryType.CellHistory;
						// The charts show the current string, so only its own dates are sent to them.
						if (bo == BLayer.Misc.App.Instance.UserSessions.CurrentString)
							OnAllHistoryRecordsLoaded(this, heargsSH);

						break;
 
					case EnumFileToDownload.ResistanceHistory:
						
						// Recorded before the query, in the same way as the string history case.
						BLayer.Misc.FileDownloadStatusClass.Instance.Status_ResistanceHistory = args.DownLoadInfo.FileDownloadStatus;

                        System.Diagnostics.Debug.WriteLine("Got Resistance History File");
						List<DateTime> datesRH = null;
						sID = bo.Data.ID;
						bID = bo.BatteryBOParent.Data.ID;
						// Same query pattern as the string history case, run against the
						// resistance history table.
						int countRH = RawSqlHelper.ResistanceHistory.SelectResistanceHistoryCellDataTimes(0, bID, sID, out datesRH);
                        // Resistance dates are kept in a separate property from the string history
                        // dates.
                        bo.StringResistanceHistoryDates = datesRH;
						RawSqlDataHelperClass.HistoryDatesArgs heargsRH = new RawSqlDataHelperClass.HistoryDatesArgs();
						heargsRH.HistoryDates = datesRH;
						heargsRH.BatteryID = bID;
						heargsRH.StringID = sID;
						heargsRH.HistType = RawSqlDataHelperClass.HistoryType.CellResistance;
						// Reference comparison. The charts receive the dates only when the
						// downloaded string is the very object selected in the session.
						if (bo == BLayer.Misc.App.Instance.UserSessions.CurrentString)
							OnAllHistoryRecordsLoaded(this, heargsRH);

                        break;
 				}//end switch



                // Download callbacks can arrive off the UI thread, so the default view is
                // marshalled onto the control's thread first.
                if (this.InvokeRequired)
                {
                    // Invoke is synchronous. The download thread waits until SetDefaultView has
                    // finished on the UI thread.
                    UpdaterFnc f = new UpdaterFnc(SetDefaultView);
                    this.Invoke(f);
                }
                else
                {
                    SetDefaultView();
                }

                }//end try
			catch(Exception ex)
			{
                // Any exception in the handler is written to the debug output and swallowed, so
                // the download callback always returns normally.
                Debug.WriteLine("==CRASH in RealtimeTabPanel::OnFileDownLoadStatusChanged==");
                Debug.WriteLine(ex.Message);
                Debug.WriteLine(ex.StackTrace);

            }//end catch
        }


        


        /// <summary>
        /// Adapts SetDefaultView to the EventHandler signature so it can hang on _SetDefaultView.
        /// </summary>
        private void SetView(object sender, EventArgs e)
        {
            SetDefaultView();
        }

        /// <summary>
        /// Handler for the control's Load event. The constructor has already enabled the timer, so
        /// Start keeps it running.
        /// </summary>
        private void OnLoadRealTimePanel(object sender, EventArgs e)
        {
            timerGui.Start();
        }

		#region STATE_MACHINE
		/// <summary>
		/// The event is static, so a resistance test change on one panel notifies subscribers of
		/// every instance.
		/// </summary>
		private static event DateTimePickerNeedsUpdateHandler DateTimePickerNeedsUpdateEvent;
		/// <summary>
		/// Signature for DateTimePickerNeedsUpdateEvent handlers.
		/// </summary>
		public delegate void DateTimePickerNeedsUpdateHandler(object sender, EventArgs e);
		/// <summary>
		/// Because the event is static, a handler subscribed through any panel instance receives
		/// notifications raised by every instance.
		/// </summary>
		public void SubscribeToDateTimePickerNeedsUpdateEvent(DateTimePickerNeedsUpdateHandler handler)
		{
			//first make sure we're not already subscribed
			DateTimePickerNeedsUpdateEvent -= handler;

			//now, subscribe to the event
			DateTimePickerNeedsUpdateEvent += handler;
		}


        /// <summary>
        /// Refreshes the summary values and shows or hides the
        /// tabs according to what the current string monitors
        /// </summary>
        private void UpdateRealtimeData()
        {
            // Before any string has been selected, none of the summary labels or tabs change.
            if (null == _currentString)
                return;

            // Formatted with one decimal place, for example 52.345 becomes "52.3 V".
            ValueOverAllVoltage.Text = string.Format("{0:F1} V", _currentString.Data.OverVoltage);
            // Update repaints the label right away instead of waiting for the next paint message.
            // Each label below is updated the same way.
            ValueOverAllVoltage.Update();

            // The first reading needs ambient monitoring switched on and at least one probe. The
            // second reading below needs two.
            ValueAmbientTemp1.Enabled = _currentString.Data.Enable_AmbientTempMonitoring == EnumMonitorEnable.Enabled &&
                                        _currentString.Data.NumberOfAmbientTemperatureProbes >= 1;
            lnkAmbientTemp1.Enabled = ValueAmbientTemp1.Enabled;
            // Shared by both ambient readings. With F0, 23.6 becomes "24", and the unit string
            // from UserPreferences is appended after a space.
            string temperature;
            if (ValueAmbientTemp1.Enabled)
            {
                // Formatted with the current culture and no decimals.
                temperature = _currentString.Data.AmbientTemp1.ToString("F0");
                // A NaN reading shows as "N/A" followed by the unit text. The {0:F0} here has no
                // effect because the value is already a string.
                if (float.IsNaN(_currentString.Data.AmbientTemp1))
                {
                    temperature = "N/A";
                }
                // The same unit lookup is used for both probes, so both readings show the user's
                // temperature unit.
                ValueAmbientTemp1.Text = string.Format("{0:F0} {1}", temperature, UserPreferences.Instance.GetTempUnitsString(EnumDataViewType.Temperature));
            }
            else
            {
                // Monitoring off or no probe present: the label reads "N/A" with no unit, unlike
                // the NaN case above.
                ValueAmbientTemp1.Text = "N/A";
            }
            ValueAmbientTemp1.Update();

            // Needs monitoring on and at least two probes. A string with one probe shows the first
            // reading and "N/A" here.
            ValueAmbientTemp2.Enabled = _currentString.Data.Enable_AmbientTempMonitoring == EnumMonitorEnable.Enabled &&
                                        _currentString.Data.NumberOfAmbientTemperatureProbes >= 2;
            // Each link follows its value label, so a disabled reading also disables its trend
            // link.
            lnkAmbientTemp2.Enabled = ValueAmbientTemp2.Enabled;
            if (ValueAmbientTemp2.Enabled)
            {
                temperature = _currentString.Data.AmbientTemp2.ToString("F0");
                if (float.IsNaN(_currentString.Data.AmbientTemp2))
                {
                    temperature = "N/A";
                }
                ValueAmbientTemp2.Text = string.Format("{0:F0} {1}", temperature, UserPreferences.Instance.GetTempUnitsString(EnumDataViewType.Temperature));
            }
            else
            {
                ValueAmbientTemp2.Text = "N/A";
            }
            ValueAmbientTemp2.Update();

            // Float current is shown only when float current monitoring is enabled for the string.
            ValueFloatCurrent.Enabled = _currentString.Data.Enable_FloatCurrentMonitoring == EnumMonitorEnable.Enabled;
            lnkFloatCurrent.Enabled = ValueFloatCurrent.Enabled;
            string floatCurrent;
            if (ValueFloatCurrent.Enabled)
            {
                // Readings above 5000 mA are capped in the text as ">5000 mA, DC". Exactly 5000
                // still shows the number.
                if (_currentString.Data.FloatCurrent > 5000f)
                {
                    floatCurrent = ">5000 mA, DC";
                }
                else
                {
                    // Rounded to whole milliamps, for example 1234.56 becomes "1235 mA, DC".
                    floatCurrent = string.Format("{0:F0} mA, DC", _currentString.Data.FloatCurrent);
                }
                ValueFloatCurrent.Text = floatCurrent;
            }
            else
            {
                ValueFloatCurrent.Text = "N/A";
            }
            ValueFloatCurrent.Update();

            // Ripple current is shown when ripple monitoring is enabled.
            ValueRippleCurrent.Enabled = _currentString.Data.Enable_RippleCurrentMonitoring == EnumMonitorEnable.Enabled;
            lnkRippleCurrent.Enabled = ValueRippleCurrent.Enabled;
            if (ValueRippleCurrent.Enabled)
            {
                // Whole amps with an AC suffix, for example 3.4 becomes "3 A, AC".
                ValueRippleCurrent.Text = string.Format("{0:F0} A, AC", _currentString.Data.RippleCurrent);
            }
            else
            {
                ValueRippleCurrent.Text = "N/A";
            }
            ValueRippleCurrent.Update();

            // String current is shown when string current monitoring is enabled.
            ValueSummaryCurrent.Enabled = _currentString.Data.Enable_StringCurrentMonitoring == EnumMonitorEnable.Enabled;
            lnkStringCurrent.Enabled = ValueSummaryCurrent.Enabled;
            if (ValueSummaryCurrent.Enabled)
            {
                // Whole amps with a DC suffix, for example 12.6 becomes "13 A, DC".
                ValueSummaryCurrent.Text = string.Format("{0:F0} A, DC", _currentString.Data.StringCurrent);
            }
            else
            {
                ValueSummaryCurrent.Text = "N/A";
            }
            ValueSummaryCurrent.Update();

            // The lock is shared with layout callbacks, so that tab pages are not added or removed
            // while the panel is being resized.
            lock (m_LayoutLock)
            {
                // Pages are removed and re-inserted rather than hidden, so each IndexOf is read
                // fresh from the current tab collection. A result below zero means the page is not
                // in the control right now.
                int pageIndex = tabControl1.TabPages.IndexOf(CellTempPage);
                // The temperature page goes right after the voltage page. If the voltage page were
                // missing, IndexOf returns -1 and the insert position becomes 0.
                int insertIndex = tabControl1.TabPages.IndexOf(CellVoltagePage) + 1;
                // Inserts only when the page is absent and removes only when it is present, so
                // refreshing every 400 ms with unchanged settings leaves the tabs alone.
                if (_currentString.Data.Enable_IndividualCellTempMonitoring == EnumMonitorEnable.Enabled)
                {
                    if (pageIndex < 0)
                    {
                        tabControl1.TabPages.Insert(insertIndex, CellTempPage);
                    }
                }
                else if (pageIndex >= 0)
                {
                    // The index was read just above, and nothing between changes the collection,
                    // so it still points at the temperature page.
                    tabControl1.TabPages.RemoveAt(pageIndex);
                }

                pageIndex = tabControl1.TabPages.IndexOf(IcPage);
                // The intercell page goes right after the cell resistance page. It is handled
                // before CheckITTabEnable, because that method anchors the intertier page on
                // wherever the intercell page now sits.
                insertIndex = tabControl1.TabPages.IndexOf(CellPage) + 1;
                // Same insert and remove rule as the temperature page, controlled by intercell
                // resistance monitoring.
                if (_currentString.Data.Enable_IntercellResistanceMonitoring == EnumMonitorEnable.Enabled)
                {
                    if (pageIndex < 0)
                    {
                        tabControl1.TabPages.Insert(insertIndex, IcPage);
                    }
                }
                else if (pageIndex >= 0)
                {
                    tabControl1.TabPages.RemoveAt(pageIndex);
                }

                // This call stays inside the layout lock, so that all three tab pages change
                // together.
                CheckITTabEnable();
            }
        }

        /// <summary>
        /// Shows the intertier tab only when the current string has intertier cells
        /// </summary>
        private void CheckITTabEnable()
        {
            if (null == _currentString)
                return;

            // The intertier page depends on whether the controller holds intertier cells for this
            // battery and string, not on a monitoring flag.
            List<CellBO> intertierCells = SystemController.SystemControllerClass.Instance.VOW.FindIntertierCells(
                _currentString.Data.BatteryID,
                _currentString.Data.ID);

            // Both values are replaced below before they are used.
            int insertIndex = 0;
            int pageIndex = 0;
            // With intercell monitoring on, the intertier page follows the intercell page.
            // Otherwise it follows the cell resistance page, so the tab order stays voltage,
            // temperature, cell, intercell, intertier, summary.
            if (_currentString.Data.Enable_IntercellResistanceMonitoring == EnumMonitorEnable.Enabled)
            {
                // UpdateRealtimeData has just inserted IcPage when intercell monitoring is on, so
                // this index finds it. For example, with all five chart pages present, IcPage is
                // at 3 and the intertier page goes to 4.
                insertIndex = tabControl1.TabPages.IndexOf(IcPage) + 1;
            }
            else
            {
                insertIndex = tabControl1.TabPages.IndexOf(CellPage) + 1;
            }

            // Read after the intercell page has been placed, so the index matches the current
            // collection.
            pageIndex = tabControl1.TabPages.IndexOf(IntertierPage);
            // An empty intertier cell list hides the page. The count is read without a null check,
            // so FindIntertierCells has to return a list here.
            if (intertierCells.Count > 0)
            {
                if (pageIndex < 0)
                {
                    // Inserted only if absent, so repeated refreshes keep a single intertier tab.
                    tabControl1.TabPages.Insert(insertIndex, IntertierPage);
                }
            }
            else if (pageIndex >= 0)
            {
                tabControl1.TabPages.RemoveAt(pageIndex);
            }
        }

        /// <summary>
        /// Returns the string's total measurement points. BatteryString is used without a null
        /// check.
        /// </summary>
        private int GetCellCountPerCurrentString(BatteryStringEventArgs args)
        {
            int numcells = args.BatteryString.Data.TotalMeasurementPoints;
            return numcells;
        }

        /// <summary>
		/// This method sets the state of this control panel
		/// </summary>
		public void StartTimers()
		{
			// Only the first call runs. Later calls return right away because the flag is cleared.
			if(bStartTimer)
			{
				// The constructor has already enabled the timer, so this keeps it running.
				timerGui.Enabled = true;
				bStartTimer = false;
				// The selection handler is registered together with the first timer start.
				AddUpdateHandler();

			}

		}

        /// <summary>
        /// Each tick gives the state machine one step, on the UI thread.
        /// </summary>
        private void OnGuiTimer1(object sender, EventArgs e)
        {
            machine.ProcessStates();
        }

		#endregion

		#region New_State_Machine_Routines


        /// <summary>
        /// Registered in State_InitControl. It records the new string's measurement point count in
        /// _CellCount and applies the default trend view right away, separately from the chart
        /// rebuild done by the state machine.
        /// </summary>
        public void OnBatteryStringNodeSelectedHandler(object sender, BatteryStringEventArgs args)
        {
            // For example, a string with 24 measurement points gives 24 here and leaves _CellCount
            // at 24.
            int numcells = GetCellCountPerCurrentString(args);

            int m = numcells;
            int n = numcells;
            // m and n are the same value, so cellCount always equals the string's total
            // measurement points.
            int cellCount = m < n ? m : n;
            _CellCount = cellCount;
            // _SetDefaultView is hooked to SetView in the constructor, so it is never null here.
            _SetDefaultView(this, new EventArgs());
        }

        /// <summary>
        /// Assigned in the constructor. Both the selection handler and State_StringNodeSelected
        /// raise it to reach SetDefaultView.
        /// </summary>
        EventHandler _SetDefaultView = null;



        /// <summary>
        /// Registers for the system controller callbacks
        /// and then moves on to the idle state
        /// </summary>
        /// <param name="src"></param>
        /// <param name="mea"></param>
        private void State_InitControl(object src, SystemController.StateMachine.StateMachineEventArgs mea)
        {

            // Each state handler receives one call per lifecycle event and chooses its work by the
            // event kind.
            switch (mea._StateEvent)
            {


                case SystemController.StateMachine.StateMachineEvents.StateSetupEvent:
                    break;

                case SystemController.StateMachine.StateMachineEvents.StateEnterEvent:

                    // Controller callbacks are registered on entering the init state. Init is
                    // passed on the next Execute, so each of these is registered once for each
                    // pass through this state.
                    SystemController.SystemControllerClass.Instance.Register_CellEntitiesLoaded(this.OnCellEntitiesLoaded);
                    // Registered each time this state is entered. A second entry would register
                    // the handler again.
                    SystemController.SystemControllerClass.Instance.Register_FileDownLoadStatusChanged(this.OnFileDownLoadStatusChanged);
                    // The constructor-time handler is added here. AddUpdateHandler adds
                    // OnBatteryStringNodeSelected separately, and both run for each selection.
                    GuiStateMachineDelegates.BatteryStringSelectedEventHandlerRegister(new OnBatteryStringNodeSelectedHandler(this.OnBatteryStringNodeSelectedHandler));

                    break;

                case SystemController.StateMachine.StateMachineEvents.StateRunEvent:
                    // Once the run event arrives, the panel moves straight to idle.
                    mea.Machine.TransitionTo((ushort)RealTimeTabPanelStates.State_RunIdle);
                    break;

                case SystemController.StateMachine.StateMachineEvents.StateExitEvent:
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Entered after a string node is selected or the controller reports cell entities loaded.
        /// The setup step rebuilds all five charts for the current string and refreshes the
        /// summary, and the run step hands control back to the idle state.
        /// </summary>
        private void State_StringNodeSelected(object src, SystemController.StateMachine.StateMachineEventArgs mea)
        {

            switch (mea._StateEvent)
            {

                //this state void will be entered if a string node is 
                //selected. This will get the _currentBatteryID and 
                //_currentStringID and put it into a global variable

                case SystemController.StateMachine.StateMachineEvents.StateSetupEvent:
                    // Nothing has been selected yet, so returning here keeps the previous string's
                    // charts on screen.
                    if (null == _currentString)
                        return;
                    // The trend panel receives the same string the bar charts are rebuilt for.
                    overallParametersTrendPanel3.CurrentString = _currentString;
                    _currentBatteryID = _currentString.Data.BatteryID;
                    _currentStringID = _currentString.Data.ID;
                    // The count that every per-cell chart is resized to.
                    _numcells = _currentString.Data.TotalMeasurementPoints;
                    System.Console.WriteLine(String.Format("State_StringNodeSelected New Num Cells = [{0}]", _numcells));

                    // A cell count above MaxCellsInSystem leaves the charts as they are and skips
                    // the whole rebuild, including the summary refresh.
                    if (_numcells > BLayer.Misc.Constants.MaxCellsInSystem)
                        return;

                    this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                    // Chart updates are stopped before the view type and cell count change, and
                    // started again only after every chart has been resized. Both steps follow the
                    // same order for all five charts.
                    this.rtBarChartContrainerVoltage.StopUpdates();
                    this.rtBarChartCellContrainerTemperature.StopUpdates();
                    this.rtBarChartCellContrainerCellResistance.StopUpdates();
                    this.rtBarChartCellContrainerIC.StopUpdates();
                    this.rtBarChartContainerInterTier.StopUpdates();
                    
                    this.rtBarChartContrainerVoltage.ViewType = EnumDataViewType.Voltage;
                    this.rtBarChartCellContrainerTemperature.ViewType = EnumDataViewType.Temperature;
                    this.rtBarChartCellContrainerCellResistance.ViewType = EnumDataViewType.CellResistance;
                    this.rtBarChartCellContrainerIC.ViewType = EnumDataViewType.InterCellResistance;
                    this.rtBarChartContainerInterTier.ViewType = EnumDataViewType.InterTierResistance;
                    
                    // The cast is in range because counts above MaxCellsInSystem returned earlier.
                    // For example, a 24-point string gives 24 bars in each of the four per-cell
                    // charts.
                    this.rtBarChartContrainerVoltage.ChangeCellCount((int)_numcells, _currentString);
                    this.rtBarChartCellContrainerTemperature.ChangeCellCount((int)_numcells, _currentString);
                    this.rtBarChartCellContrainerCellResistance.ChangeCellCount((int)_numcells, _currentString);
                    this.rtBarChartCellContrainerIC.ChangeCellCount((int)_numcells, _currentString);
                    // The intertier chart is always built with one point, whatever the string's
                    // cell count.
                    this.rtBarChartContainerInterTier.ChangeCellCount(1, _currentString);
                    this.rtBarChartContrainerVoltage.StartUpdates();
                    this.rtBarChartCellContrainerTemperature.StartUpdates();
                    this.rtBarChartCellContrainerCellResistance.StartUpdates();
                    this.rtBarChartCellContrainerIC.StartUpdates();
                    this.rtBarChartContainerInterTier.StartUpdates();

                    this.Cursor = System.Windows.Forms.Cursors.Default;

                    // Refreshes the readings and the tab set for the new string, then reapplies
                    // the default trend.
                    UpdateRealtimeData();
                    _SetDefaultView(this, new EventArgs());

                    break;

                case SystemController.StateMachine.StateMachineEvents.StateEnterEvent:
                    break;

                case SystemController.StateMachine.StateMachineEvents.StateRunEvent:
                    // After the rebuild, the machine returns to idle, so periodic refreshes start
                    // again.
                    mea.Machine.TransitionTo((ushort)RealTimeTabPanelStates.State_RunIdle);
                    break;

                case SystemController.StateMachine.StateMachineEvents.StateExitEvent:
                    break;

                default:
                    break;
            }
        }





       
        /// <summary>
        /// the idle state where the timer is running;
        /// the realtime data is refreshed at a fixed
        /// frequency while the hardware is connected
        /// </summary>
        /// <param name="src"></param>
        /// <param name="mea"></param>
        private void State_RunIdle(object src, SystemController.StateMachine.StateMachineEventArgs mea)
        {

            // In the designer there is no live controller to read from, so the idle state does
            // nothing unless the program is actually running.
            if (LicenseManager.UsageMode != LicenseUsageMode.Runtime) return;
            // Setup, enter and exit do nothing here. All the work is in the run event.
            switch (mea._StateEvent)
            {

                case SystemController.StateMachine.StateMachineEvents.StateSetupEvent:
                    break;

                case SystemController.StateMachine.StateMachineEvents.StateEnterEvent:
                    break;

                case SystemController.StateMachine.StateMachineEvents.StateRunEvent:

                    //only update at a certain frequency
                    if ((TimerCounter = TimerCounter + _TimerIncrement) < _TimerIncrement * 2)
                    {
                        return;
                    }

                    // The refresh runs only once the controller reports its data populated. The
                    // counter below is reset either way.
                    if (SystemController.SystemControllerClass.Instance.bVowIsPopulated)
                    {
                        try
                        {
                            // Readings are refreshed only while the hardware connection status is
                            // Connected.
                            if (SystemController.SystemControllerClass.Instance.bHardwareConnectioned == SystemController.SystemControllerClass.EnumConnectionStatus.Connected)
                            {
                                UpdateRealtimeData();

                            }//end if

                        }//end try
                        catch (Exception)
                        {
                        }

                    }//end if

                    // The counter is reset only after a pass that got through, so the skipped
                    // ticks keep adding up until the next one passes.
                    TimerCounter = 0;
                    break;

                case SystemController.StateMachine.StateMachineEvents.StateExitEvent:
                    break;

                default:
                    break;
            }

        }


        /// <summary>
        /// Registered in State_InitControl. Once the controller has loaded cell entities, the
        /// charts are rebuilt for the current string through the same state as a node selection.
        /// </summary>
        private void OnCellEntitiesLoaded(object sender, EventArgs e)
        {
            machine.TransitionTo((ushort)RealTimeTabPanelStates.State_StringNodeSelected);
        }


        /// <summary>
        /// This state only reports that it was entered.
        /// </summary>
        private void State_rePopulateCells(object src, SystemController.StateMachine.StateMachineEventArgs mea)
        {
            // Only the enter event does anything in this state, and it just writes the state id to
            // the console.
            switch (mea._StateEvent)
            {
                case SystemController.StateMachine.StateMachineEvents.StateSetupEvent:
                    break;

                case SystemController.StateMachine.StateMachineEvents.StateEnterEvent:
                    // The current state number is written to the console.
                    string buf = string.Format("*** RePopulateSeaUrchinsForPanel *** STATE: [{0}]", mea._currentState);
                    System.Console.WriteLine(buf);
                    break;

                case SystemController.StateMachine.StateMachineEvents.StateRunEvent:
                    break;

                case SystemController.StateMachine.StateMachineEvents.StateExitEvent:
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// This state transitions back to the state_runidle
        /// once the hardware is connected
        /// </summary>
        /// <param name="src"></param>
        /// <param name="mea"></param>
        private void State_UpdateCells(object src, SystemController.StateMachine.StateMachineEventArgs mea)
        {
            // On entry it logs the state, and if the hardware is connected it moves to idle.
            // Otherwise it stays in this state.
            switch (mea._StateEvent)
            {
                case SystemController.StateMachine.StateMachineEvents.StateSetupEvent:
                    break;

                case SystemController.StateMachine.StateMachineEvents.StateEnterEvent:
                    string buf = string.Format("*** RePopulateSeaUrchinsForPanel *** STATE: [{0}]", mea._currentState);
                    System.Console.WriteLine(buf);

                    // Without a connection, no transition is requested and the machine stays here.
                    if (SystemController.SystemControllerClass.Instance.bHardwareConnectioned == SystemController.SystemControllerClass.EnumConnectionStatus.Connected)
                    {
                        mea.Machine.TransitionTo((ushort)RealTimeTabPanelStates.State_RunIdle);
                    }
                    break;

                case SystemController.StateMachine.StateMachineEvents.StateRunEvent:
                    break;

                case SystemController.StateMachine.StateMachineEvents.StateExitEvent:
                    break;

                default:
                    break;
            }

        }

        #endregion

        #endregion


        /// <summary>
        /// Builds noPoints sample values spread one day apart starting now, scattered around Value
        /// by up to Dev. It tracks the earliest and latest dates. The arrays and date bounds are
        /// local variables.
        /// </summary>
        protected void InitializeChartData(int noPoints, string YAxisTitle, double Value, double Dev)
        {
            DateTime LowestDate = DateTime.Now; //left edge of Graph (X-Axis)
            DateTime HighestDate = DateTime.Now; //right edge of Graph (X-Axis)
            int Sign = 1;
            DateTime FirstDate = DateTime.Now;
            DateTime LastDate = DateTime.Now;
            System.Globalization.DateTimeFormatInfo dateformat = new System.Globalization.DateTimeFormatInfo();

            // Array sizes follow noPoints. Zero gives empty arrays and skips the loop.
            DateTime[] dateArray = new DateTime[noPoints];
            double[] valueArray = new double[noPoints];
            double currentValue = 0;
            // The dates run one day apart starting from now. Each value lies in Value ± Dev with a
            // random sign and is rounded to three decimal places, for example Value 2.1 and Dev
            // 0.05 give a value in 2.05–2.15.
            for (int i = 0; i < noPoints; i++)
            {
                // With noPoints 3, the dates are now, now plus 1 day and now plus 2 days, so
                // LowestDate stays at now and HighestDate ends at now plus 2 days.
                dateArray[i] = FirstDate.AddDays(i);
                
                // NextDouble is below 1, so values above 0.5 give +1 and the rest give -1, about
                // half each.
                Sign = random.NextDouble() > 0.5 ? 1 : -1;
                currentValue = Value + (random.NextDouble() * Dev * Sign);
                // Three decimals, with midpoints rounded away from zero, for example 2.12345
                // becomes 2.123.
                currentValue = Math.Round(currentValue, 3, MidpointRounding.AwayFromZero);
                valueArray[i] = currentValue;
                // The first point seeds both bounds, and later points only widen them.
                if (i == 0)
                {
                    LowestDate = dateArray[i];
                    HighestDate = dateArray[i];
                }//end if

                if (dateArray[i] < LowestDate)
                    LowestDate = dateArray[i];
                if (dateArray[i] > HighestDate)
                    HighestDate = dateArray[i];

                // The 20 ms pause on every point makes this block the calling thread for about
                // noPoints × 20 ms.
                Thread.Sleep(20);

            } //end for
        }//end method


		#region Get_Set_Methods
		/// <summary>
		/// The title style is held by the trend panel. This method passes the call on.
		/// </summary>
		private void SetTitleStyle()
		{
			this.overallParametersTrendPanel3.SetTitleStyle();
		}
		#endregion //Get_Set_Methods

		#region Event_Methods
		/// <summary>
		/// Resets the trend panel to the overall voltage chart. It is reached from the constructor
		/// handler, the download callback, the string-selected state and the Overall Voltage link.
		/// It does not change the link colours itself.
		/// </summary>
		private void SetDefaultView()
		{
			// The title and view type change even before the download completes, so the panel
			// labels are ready when the data arrives.
			overallParametersTrendPanel3.TitleChartArea = "Overall Voltage";
            overallParametersTrendPanel3.ViewType = EnumDataViewType.Voltage;
            

            // The trend is drawn only after the string history has fully downloaded. Until then
            // the title and view type change but nothing is plotted.
            if(FileDownloadStatusClass.Instance.Status_StringHistory == EnumFileDownloadStatus.Downloaded)
                SelectTrend(EnumSelectSystemParameter.OverallVoltage);
			
		}



        /// <summary>
        /// Each link handler below follows the same steps: check the download status, set the trend
        /// title and view type, select the matching trend, and mark its own link orange.
        /// </summary>
        private void OnClick_OverallVoltage(object sender, EventArgs e)
		{
			// The summary links do nothing until the string history has finished downloading. Each
			// click handler rechecks this, and SelectTrend checks it again.
			if(FileDownloadStatusClass.Instance.Status_StringHistory != EnumFileDownloadStatus.Downloaded)
				return;
			SetDefaultView();
			SetLinkLabelColors(lnkOverallVoltage);
		}

        private void OnClick_SummaryCurrent(object sender, EventArgs e)
		{
			if(FileDownloadStatusClass.Instance.Status_StringHistory != EnumFileDownloadStatus.Downloaded)
				return;
			// String current is plotted in amps.
			this.overallParametersTrendPanel3.TitleChartArea = "String Current";
            this.overallParametersTrendPanel3.ViewType = EnumDataViewType.CurrentAmps;
			SelectTrend(EnumSelectSystemParameter.SummaryCurrent);
			SetLinkLabelColors(lnkStringCurrent);
		}

        private void OnClick_FloatCurrent(object sender, EventArgs e)
		{
			if(FileDownloadStatusClass.Instance.Status_StringHistory != EnumFileDownloadStatus.Downloaded)
				return;
			this.overallParametersTrendPanel3.TitleChartArea = "Float Current";
			// Float current is plotted in milliamps, matching the mA units in the summary label.
			this.overallParametersTrendPanel3.ViewType = EnumDataViewType.CurrentMilliAmps;
			SelectTrend(EnumSelectSystemParameter.FloatCurrent);
			SetLinkLabelColors(lnkFloatCurrent);
		}

        private void OnClick_RippleCurrent(object sender, EventArgs e)
		{
			if(FileDownloadStatusClass.Instance.Status_StringHistory != EnumFileDownloadStatus.Downloaded)
				return;
			this.overallParametersTrendPanel3.TitleChartArea = "Ripple Current";
			// The ripple trend uses the CurrentAmps view type. Only the parameter passed to
			// SelectTrend separates it from string current.
			this.overallParametersTrendPanel3.ViewType = EnumDataViewType.CurrentAmps;
			SelectTrend(EnumSelectSystemParameter.RippleCurrent);
			SetLinkLabelColors(lnkRippleCurrent);
		}

        private void OnClick_AmbientTemp1(object sender, EventArgs e)
		{
			if(FileDownloadStatusClass.Instance.Status_StringHistory != EnumFileDownloadStatus.Downloaded)
				return;
			this.overallParametersTrendPanel3.TitleChartArea = "Ambient Temperature (1)";
			// Both ambient probes share the Temperature view type, and only the selected parameter
			// tells them apart.
			this.overallParametersTrendPanel3.ViewType = EnumDataViewType.Temperature;
			SelectTrend(EnumSelectSystemParameter.AmbientTemp1);
			SetLinkLabelColors(lnkAmbientTemp1);
		}

        private void OnClick_AmbientTemp2(object sender, EventArgs e)
		{
			if(FileDownloadStatusClass.Instance.Status_StringHistory != EnumFileDownloadStatus.Downloaded)
				return;
			this.overallParametersTrendPanel3.TitleChartArea = "Ambient Temperature (2)";
			this.overallParametersTrendPanel3.ViewType = EnumDataViewType.Temperature;
			SelectTrend(EnumSelectSystemParameter.AmbientTemp2);
			SetLinkLabelColors(lnkAmbientTemp2);
		}

		/// <summary>
		/// Exactly one link is orange after each call. The constructor calls it with the Overall
		/// Voltage link, matching the default view.
		/// </summary>
		private void SetLinkLabelColors(LinkLabel selectedLinkLabel)
		{
			lnkOverallVoltage.LinkColor = Color.White;
			lnkStringCurrent.LinkColor = Color.White;
			lnkFloatCurrent.LinkColor = Color.White;
			lnkRippleCurrent.LinkColor = Color.White;		
			lnkAmbientTemp1.LinkColor = Color.White;
			lnkAmbientTemp2.LinkColor = Color.White;
			// Every link is reset to white first, so only the chosen link ends up orange.
			selectedLinkLabel.LinkColor = Color.Orange;
		}

		private void InvalidateChart()
		{
		}

		/// <summary>
		/// Asks the trend panel to plot one string parameter once the string history has finished
		/// downloading. With no current string, or before the download completes, nothing is
		/// plotted.
		/// </summary>
		private void SelectTrend(EnumSelectSystemParameter index)
		{
			if (null == _currentString)
				return;

			// Each case repeats the download check and passes its own parameter to
			// PopulateParameterTrendOnLoad.
			switch(index)
			{
				// An unknown parameter falls back to the overall voltage trend.
				default:
					if(FileDownloadStatusClass.Instance.Status_StringHistory == EnumFileDownloadStatus.Downloaded)
						this.overallParametersTrendPanel3.PopulateParameterTrendOnLoad(EnumSelectSystemParameter.OverallVoltage);
					break;
				case EnumSelectSystemParameter.OverallVoltage:
					if(FileDownloadStatusClass.Instance.Status_StringHistory == EnumFileDownloadStatus.Downloaded)
						this.overallParametersTrendPanel3.PopulateParameterTrendOnLoad(EnumSelectSystemParameter.OverallVoltage);
					break;
				case EnumSelectSystemParameter.SummaryCurrent:
					if(FileDownloadStatusClass.Instance.Status_StringHistory == EnumFileDownloadStatus.Downloaded)
						this.overallParametersTrendPanel3.PopulateParameterTrendOnLoad(EnumSelectSystemParameter.SummaryCurrent);
					break;
                case EnumSelectSystemParameter.FloatCurrent:
					if(FileDownloadStatusClass.Instance.Status_StringHistory == EnumFileDownloadStatus.Downloaded)
						this.overallParametersTrendPanel3.PopulateParameterTrendOnLoad(EnumSelectSystemParameter.FloatCurrent);
					break;
                case EnumSelectSystemParameter.RippleCurrent:
					if(FileDownloadStatusClass.Instance.Status_StringHistory == EnumFileDownloadStatus.Downloaded)
						this.overallParametersTrendPanel3.PopulateParameterTrendOnLoad(EnumSelectSystemParameter.RippleCurrent);
					break;
				case EnumSelectSystemParameter.AmbientTemp1:
					if(FileDownloadStatusClass.Instance.Status_StringHistory == EnumFileDownloadStatus.Downloaded)
						this.overallParametersTrendPanel3.PopulateParameterTrendOnLoad(EnumSelectSystemParameter.AmbientTemp1);
					break;
				case EnumSelectSystemParameter.AmbientTemp2:
					if(FileDownloadStatusClass.Instance.Status_StringHistory == EnumFileDownloadStatus.Downloaded)
						this.overallParametersTrendPanel3.PopulateParameterTrendOnLoad(EnumSelectSystemParameter.AmbientTemp2);
					break;
			}//end switch
		}


		/// <summary>
		/// Entering and leaving the tab control both recompute the cursor from the controller's
		/// population state.
		/// </summary>
		private void OnMouseEnterEvent(object sender, EventArgs e)
		{
			UpdateCursor();
		}//end method

		private void OnMouseLeaveEvent(object sender, EventArgs e)
		{
			UpdateCursor();
		}//end method

        /// <summary>
        /// Shared by the mouse enter and leave handlers.
        /// </summary>
        private void UpdateCursor()
        {
            // The AppStarting cursor shows while the controller data is still being populated.
            if (StatusUpdateClass.Instance.VowPopulationInProgress)
            {
                this.Cursor = System.Windows.Forms.Cursors.AppStarting;
            }
            else
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }//end method
		#endregion //Event_Methods

		#region public_methods


		/// <summary>
		/// Index into the tabs currently present. Removed pages shift the numbers, so with the
		/// temperature page hidden the Cell Resistance tab has index 1 instead of 2.
		/// </summary>
		public int SelectedTabIndex
		{
			get
			{
				return tabControl1.SelectedIndex;
			}
		}
        /// <summary>
        /// Safe to read from any thread only in the sense that GetSelectedTabName moves the read
        /// onto the UI thread. The value is the tab page's Name, not its caption.
        /// </summary>
        public string SelectedTabName
        {
            get
            {
                return GetSelectedTabName();
            }
        }

        private delegate string InvokeGetSelectedTabName();
        /// <summary>
        /// On the UI thread it returns the selected page's Name directly. From another thread it
        /// posts itself to the UI thread, where InvokeRequired is false, and waits for that result.
        /// </summary>
        private string GetSelectedTabName()
        {
            // From a worker thread, the call is posted to the UI thread and polled every 100 ms.
            // The result is then read through EndInvoke. If the UI thread is blocked waiting on
            // this caller, the loop never finishes.
            if (tabControl1.InvokeRequired)
            {
                // The posted call runs this same method on the UI thread and takes the direct
                // branch there.
                IAsyncResult result = tabControl1.BeginInvoke(new InvokeGetSelectedTabName(GetSelectedTabName));
                while (!result.IsCompleted)
                {
                    Thread.Sleep(100);
                }

                //get the result of the method
                object obj = tabControl1.EndInvoke(result);
                // EndInvoke returns the name as an object, and ToString gives back the string.
                return obj.ToString();
            }
            else
                return tabControl1.SelectedTab.Name;
        }
		

		#endregion

		#region private_methods
	    
		#endregion
		/// <summary>
		/// These fields are created in InitializeComponent.
		/// </summary>
		PictureBox SummaryPictureBox1;
		Panel SummaryPanel;
		TabControl tabControl1;
		TabPage SummaryPage;
		/// <summary>
		/// Holds the cell resistance chart. UpdateRealtimeData and CheckITTabEnable use its
		/// position as an insertion anchor.
		/// </summary>
		TabPage CellPage;
		/// <summary>
		/// Holds the intercell chart. It is removed and re-inserted according to intercell
		/// resistance monitoring.
		/// </summary>
		TabPage IcPage;

        TabPage CellTempPage;
		
        SplitContainer splitContainer_Summary;
		Label label7;
		Label ValueAmbientTemp2;
		Label ValueAmbientTemp1;
		Label ValueRippleCurrent;
		Label ValueFloatCurrent;
		Label ValueSummaryCurrent;
		Label ValueOverAllVoltage;

        /// <summary>
        /// Trend chart on the right of the summary tab. SetDefaultView and the link handlers set
        /// its title, view type and plotted parameter.
        /// </summary>
        OverallParametersTrendPanel overallParametersTrendPanel3;
		TabPage CellVoltagePage;

		System.ComponentModel.IContainer components = null;
        TabPage CellResistancePage;

		private ToolStripContainer toolStripContainer1;
        private LinkLabel lnkAmbientTemp2;
        private LinkLabel lnkAmbientTemp1;
        private LinkLabel lnkRippleCurrent;
        private LinkLabel lnkFloatCurrent;
        private LinkLabel lnkStringCurrent;
        private LinkLabel lnkOverallVoltage;
        /// <summary>
        /// Shown only when the controller has intertier cells for the current string.
        /// </summary>
        private TabPage IntertierPage;
        private RtBarChartControl2 rtBarChartContrainerVoltage;
        private RtBarChartControl2 rtBarChartCellContrainerTemperature;
        private RtBarChartControl2 rtBarChartCellContrainerCellResistance;
        private RtBarChartControl2 rtBarChartCellContrainerIC;
        private RtBarChartControl2 rtBarChartContainerInterTier;

		#region WINDOWS_FORM_DESIGNER
		
		/// <summary>
		/// Disposes the components container when disposing, then lets the base class dispose the
		/// child controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}


		/// <summary>
		/// Creates every control, adds the six tab pages in voltage, temperature, cell resistance,
		/// intercell, intertier and summary order, and wires the tab, page, link and Load events.
		/// The constructor then overrides several of the chart settings made here.
		/// </summary>
		private void InitializeComponent()
		{
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.CellVoltagePage = new System.Windows.Forms.TabPage();
            this.rtBarChartContrainerVoltage = new NewMiniBatteryExplorer.Controls.RtBarChartControl2();
            this.CellTempPage = new System.Windows.Forms.TabPage();
            this.rtBarChartCellContrainerTemperature = new NewMiniBatteryExplorer.Controls.RtBarChartControl2();
            this.CellPage = new System.Windows.Forms.TabPage();
            this.rtBarChartCellContrainerCellResistance = new NewMiniBatteryExplorer.Controls.RtBarChartControl2();
            this.IcPage = new System.Windows.Forms.TabPage();
            this.rtBarChartCellContrainerIC = new NewMiniBatteryExplorer.Controls.RtBarChartControl2();
            this.IntertierPage = new System.Windows.Forms.TabPage();
            this.rtBarChartContainerInterTier = new NewMiniBatteryExplorer.Controls.RtBarChartControl2();
            this.SummaryPage = new System.Windows.Forms.TabPage();
            this.splitContainer_Summary = new System.Windows.Forms.SplitContainer();
            this.SummaryPanel = new System.Windows.Forms.Panel();
            this.lnkAmbientTemp2 = new System.Windows.Forms.LinkLabel();
            this.lnkAmbientTemp1 = new System.Windows.Forms.LinkLabel();
            this.lnkRippleCurrent = new System.Windows.Forms.LinkLabel();
            this.lnkFloatCurrent = new System.Windows.Forms.LinkLabel();
            this.lnkStringCurrent = new System.Windows.Forms.LinkLabel();
            this.lnkOverallVoltage = new System.Windows.Forms.LinkLabel();
            this.ValueAmbientTemp2 = new System.Windows.Forms.Label();
            this.ValueAmbientTemp1 = new System.Windows.Forms.Label();
            this.ValueRippleCurrent = new System.Windows.Forms.Label();
            this.ValueFloatCurrent = new System.Windows.Forms.Label();
            this.ValueSummaryCurrent = new System.Windows.Forms.Label();
            this.ValueOverAllVoltage = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.SummaryPictureBox1 = new System.Windows.Forms.PictureBox();
            this.overallParametersTrendPanel3 = new NewMiniBatteryExplorer.Controls.OverallParametersTrendPanel();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.CellVoltagePage.SuspendLayout();
            this.CellTempPage.SuspendLayout();
            this.CellPage.SuspendLayout();
            this.IcPage.SuspendLayout();
            this.IntertierPage.SuspendLayout();
            this.SummaryPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer_Summary)).BeginInit();
            this.splitContainer_Summary.Panel1.SuspendLayout();
            this.splitContainer_Summary.Panel2.SuspendLayout();
            this.splitContainer_Summary.SuspendLayout();
            this.SummaryPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SummaryPictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStripContainer1
            // 
            this.toolStripContainer1.BottomToolStripPanelVisible = false;
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.toolStripContainer1.ContentPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.toolStripContainer1.ContentPanel.Controls.Add(this.tabControl1);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(1056, 458);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.LeftToolStripPanelVisible = false;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.RightToolStripPanelVisible = false;
            this.toolStripContainer1.Size = new System.Drawing.Size(1056, 483);
            this.toolStripContainer1.TabIndex = 1;
            this.toolStripContainer1.Text = "toolStripContainer1";
            // 
            // toolStripContainer1.TopToolStripPanel
            // 
            // Mono's ToolStripPanel refuses a transparent colour: the panel takes the colour behind it.
            this.toolStripContainer1.TopToolStripPanel.BackColor = System.Drawing.Color.FromArgb(77, 77, 77);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.CellVoltagePage);
            this.tabControl1.Controls.Add(this.CellTempPage);
            this.tabControl1.Controls.Add(this.CellPage);
            this.tabControl1.Controls.Add(this.IcPage);
            this.tabControl1.Controls.Add(this.IntertierPage);
            this.tabControl1.Controls.Add(this.SummaryPage);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Margin = new System.Windows.Forms.Padding(0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(1056, 458);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            this.tabControl1.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabControl1_Selected);
            this.tabControl1.MouseEnter += new System.EventHandler(this.OnMouseEnterEvent);
            this.tabControl1.MouseLeave += new System.EventHandler(this.OnMouseLeaveEvent);
            // 
            // CellVoltagePage
            // 
            this.CellVoltagePage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.CellVoltagePage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.CellVoltagePage.Controls.Add(this.rtBarChartContrainerVoltage);
            this.CellVoltagePage.Location = new System.Drawing.Point(4, 22);
            this.CellVoltagePage.Name = "CellVoltagePage";
            this.CellVoltagePage.Size = new System.Drawing.Size(1048, 432);
            this.CellVoltagePage.TabIndex = 6;
            this.CellVoltagePage.Text = "Cell Voltage";
            this.CellVoltagePage.Enter += new System.EventHandler(this.CellVoltagePage_Enter);
            // 
            // rtBarChartContrainerVoltage
            // 
            this.rtBarChartContrainerVoltage.AutoSize = true;
            this.rtBarChartContrainerVoltage.BackColor = System.Drawing.Color.Transparent;
            this.rtBarChartContrainerVoltage.bOpenedFromDialogBox = false;
            this.rtBarChartContrainerVoltage.bShowCellThresholdsBox = false;
            this.rtBarChartContrainerVoltage.bShowLegendBox = true;
            this.rtBarChartContrainerVoltage.bShowRealTimeView = NewMiniBatteryExplorer.Controls.EnumHistoryView.REALTIME_VIEW;
            this.rtBarChartContrainerVoltage.bShowStringSummaryBox = false;
            this.rtBarChartContrainerVoltage.bShowSystemSummaryBox = false;
            this.rtBarChartContrainerVoltage.Cursor = System.Windows.Forms.Cursors.Default;
            this.rtBarChartContrainerVoltage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtBarChartContrainerVoltage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rtBarChartContrainerVoltage.Location = new System.Drawing.Point(0, 0);
            this.rtBarChartContrainerVoltage.Name = "rtBarChartContrainerVoltage";
            this.rtBarChartContrainerVoltage.SiblingPanelType = NewMiniBatteryExplorer.Controls.EnumSiblingPanelType.RtBarChartControl2;
            this.rtBarChartContrainerVoltage.Size = new System.Drawing.Size(1046, 430);
            this.rtBarChartContrainerVoltage.TabIndex = 0;
            this.rtBarChartContrainerVoltage.ViewType = BLayer.Misc.EnumDataViewType.Voltage;
            // 
            // CellTempPage
            // 
            this.CellTempPage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.CellTempPage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.CellTempPage.Controls.Add(this.rtBarChartCellContrainerTemperature);
            this.CellTempPage.Location = new System.Drawing.Point(4, 22);
            this.CellTempPage.Margin = new System.Windows.Forms.Padding(0);
            this.CellTempPage.Name = "CellTempPage";
            this.CellTempPage.Size = new System.Drawing.Size(1048, 432);
            this.CellTempPage.TabIndex = 4;
            this.CellTempPage.Text = "Cell Temperature";
            this.CellTempPage.Enter += new System.EventHandler(this.CellTempPage_Enter);
            // 
            // rtBarChartCellContrainerTemperature
            // 
            this.rtBarChartCellContrainerTemperature.AutoSize = true;
            this.rtBarChartCellContrainerTemperature.BackColor = System.Drawing.Color.Transparent;
            this.rtBarChartCellContrainerTemperature.bOpenedFromDialogBox = false;
            this.rtBarChartCellContrainerTemperature.bShowCellThresholdsBox = false;
            this.rtBarChartCellContrainerTemperature.bShowLegendBox = true;
            this.rtBarChartCellContrainerTemperature.bShowRealTimeView = NewMiniBatteryExplorer.Controls.EnumHistoryView.REALTIME_VIEW;
            this.rtBarChartCellContrainerTemperature.bShowStringSummaryBox = false;
            this.rtBarChartCellContrainerTemperature.bShowSystemSummaryBox = false;
            this.rtBarChartCellContrainerTemperature.Cursor = System.Windows.Forms.Cursors.Default;
            this.rtBarChartCellContrainerTemperature.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtBarChartCellContrainerTemperature.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rtBarChartCellContrainerTemperature.Location = new System.Drawing.Point(0, 0);
            this.rtBarChartCellContrainerTemperature.Name = "rtBarChartCellContrainerTemperature";
            this.rtBarChartCellContrainerTemperature.SiblingPanelType = NewMiniBatteryExplorer.Controls.EnumSiblingPanelType.RtBarChartControl2;
            this.rtBarChartCellContrainerTemperature.Size = new System.Drawing.Size(1046, 430);
            this.rtBarChartCellContrainerTemperature.TabIndex = 1;
            this.rtBarChartCellContrainerTemperature.ViewType = BLayer.Misc.EnumDataViewType.Temperature;
            // 
            // CellPage
            // 
            this.CellPage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.CellPage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.CellPage.Controls.Add(this.rtBarChartCellContrainerCellResistance);
            this.CellPage.Location = new System.Drawing.Point(4, 22);
            this.CellPage.Margin = new System.Windows.Forms.Padding(0);
            this.CellPage.Name = "CellPage";
            this.CellPage.Size = new System.Drawing.Size(1048, 432);
            this.CellPage.TabIndex = 2;
            this.CellPage.Text = "Cell Resistance";
            this.CellPage.UseVisualStyleBackColor = true;
            this.CellPage.Enter += new System.EventHandler(this.CellPage_Enter);
            // 
            // rtBarChartCellContrainerCellResistance
            // 
            this.rtBarChartCellContrainerCellResistance.AutoSize = true;
            this.rtBarChartCellContrainerCellResistance.BackColor = System.Drawing.Color.Transparent;
            this.rtBarChartCellContrainerCellResistance.bOpenedFromDialogBox = false;
            this.rtBarChartCellContrainerCellResistance.bShowCellThresholdsBox = false;
            this.rtBarChartCellContrainerCellResistance.bShowLegendBox = true;
            this.rtBarChartCellContrainerCellResistance.bShowRealTimeView = NewMiniBatteryExplorer.Controls.EnumHistoryView.REALTIME_VIEW;
            this.rtBarChartCellContrainerCellResistance.bShowStringSummaryBox = false;
            this.rtBarChartCellContrainerCellResistance.bShowSystemSummaryBox = false;
            this.rtBarChartCellContrainerCellResistance.Cursor = System.Windows.Forms.Cursors.Default;
            this.rtBarChartCellContrainerCellResistance.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtBarChartCellContrainerCellResistance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rtBarChartCellContrainerCellResistance.Location = new System.Drawing.Point(0, 0);
            this.rtBarChartCellContrainerCellResistance.Name = "rtBarChartCellContrainerCellResistance";
            this.rtBarChartCellContrainerCellResistance.SiblingPanelType = NewMiniBatteryExplorer.Controls.EnumSiblingPanelType.RtBarChartControl2;
            this.rtBarChartCellContrainerCellResistance.Size = new System.Drawing.Size(1046, 430);
            this.rtBarChartCellContrainerCellResistance.TabIndex = 2;
            this.rtBarChartCellContrainerCellResistance.ViewType = BLayer.Misc.EnumDataViewType.Temperature;
            // 
            // IcPage
            // 
            this.IcPage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.IcPage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.IcPage.Controls.Add(this.rtBarChartCellContrainerIC);
            this.IcPage.Location = new System.Drawing.Point(4, 22);
            this.IcPage.Margin = new System.Windows.Forms.Padding(0);
            this.IcPage.Name = "IcPage";
            this.IcPage.Size = new System.Drawing.Size(1048, 432);
            this.IcPage.TabIndex = 3;
            this.IcPage.Text = "Intercell Resistance";
            this.IcPage.UseVisualStyleBackColor = true;
            this.IcPage.Enter += new System.EventHandler(this.IcPage_Enter);
            // 
            // rtBarChartCellContrainerIC
            // 
            this.rtBarChartCellContrainerIC.AutoSize = true;
            this.rtBarChartCellContrainerIC.BackColor = System.Drawing.Color.Transparent;
            this.rtBarChartCellContrainerIC.bOpenedFromDialogBox = false;
            this.rtBarChartCellContrainerIC.bShowCellThresholdsBox = false;
            this.rtBarChartCellContrainerIC.bShowLegendBox = true;
            this.rtBarChartCellContrainerIC.bShowRealTimeView = NewMiniBatteryExplorer.Controls.EnumHistoryView.REALTIME_VIEW;
            this.rtBarChartCellContrainerIC.bShowStringSummaryBox = false;
            this.rtBarChartCellContrainerIC.bShowSystemSummaryBox = false;
            this.rtBarChartCellContrainerIC.Cursor = System.Windows.Forms.Cursors.Default;
            this.rtBarChartCellContrainerIC.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtBarChartCellContrainerIC.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rtBarChartCellContrainerIC.Location = new System.Drawing.Point(0, 0);
            this.rtBarChartCellContrainerIC.Name = "rtBarChartCellContrainerIC";
            this.rtBarChartCellContrainerIC.SiblingPanelType = NewMiniBatteryExplorer.Controls.EnumSiblingPanelType.RtBarChartControl2;
            this.rtBarChartCellContrainerIC.Size = new System.Drawing.Size(1046, 430);
            this.rtBarChartCellContrainerIC.TabIndex = 3;
            this.rtBarChartCellContrainerIC.ViewType = BLayer.Misc.EnumDataViewType.Temperature;
            // 
            // IntertierPage
            // 
            this.IntertierPage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.IntertierPage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.IntertierPage.Controls.Add(this.rtBarChartContainerInterTier);
            this.IntertierPage.Location = new System.Drawing.Point(4, 22);
            this.IntertierPage.Name = "IntertierPage";
            this.IntertierPage.Size = new System.Drawing.Size(1048, 432);
            this.IntertierPage.TabIndex = 7;
            this.IntertierPage.Text = "Intertier Resistance";
            this.IntertierPage.UseVisualStyleBackColor = true;
            this.IntertierPage.Enter += new System.EventHandler(this.IntertierPage_Enter);
            // 
            // rtBarChartContainerInterTier
            // 
            this.rtBarChartContainerInterTier.AutoSize = true;
            this.rtBarChartContainerInterTier.BackColor = System.Drawing.Color.Transparent;
            this.rtBarChartContainerInterTier.bOpenedFromDialogBox = false;
            this.rtBarChartContainerInterTier.bShowCellThresholdsBox = false;
            this.rtBarChartContainerInterTier.bShowLegendBox = true;
            this.rtBarChartContainerInterTier.bShowRealTimeView = NewMiniBatteryExplorer.Controls.EnumHistoryView.REALTIME_VIEW;
            this.rtBarChartContainerInterTier.bShowStringSummaryBox = false;
            this.rtBarChartContainerInterTier.bShowSystemSummaryBox = false;
            this.rtBarChartContainerInterTier.Cursor = System.Windows.Forms.Cursors.Default;
            this.rtBarChartContainerInterTier.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtBarChartContainerInterTier.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rtBarChartContainerInterTier.Location = new System.Drawing.Point(0, 0);
            this.rtBarChartContainerInterTier.Name = "rtBarChartContainerInterTier";
            this.rtBarChartContainerInterTier.SiblingPanelType = NewMiniBatteryExplorer.Controls.EnumSiblingPanelType.RtBarChartControl2;
            this.rtBarChartContainerInterTier.Size = new System.Drawing.Size(1046, 430);
            this.rtBarChartContainerInterTier.TabIndex = 4;
            this.rtBarChartContainerInterTier.ViewType = BLayer.Misc.EnumDataViewType.InterTierResistance;
            // 
            // SummaryPage
            // 
            this.SummaryPage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.SummaryPage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.SummaryPage.Controls.Add(this.splitContainer_Summary);
            this.SummaryPage.Location = new System.Drawing.Point(4, 22);
            this.SummaryPage.Name = "SummaryPage";
            this.SummaryPage.Size = new System.Drawing.Size(1048, 432);
            this.SummaryPage.TabIndex = 0;
            this.SummaryPage.Text = "Summary";
            this.SummaryPage.UseVisualStyleBackColor = true;
            this.SummaryPage.Enter += new System.EventHandler(this.SummaryPage_Enter);
            // 
            // splitContainer_Summary
            // 
            this.splitContainer_Summary.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer_Summary.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer_Summary.IsSplitterFixed = true;
            this.splitContainer_Summary.Location = new System.Drawing.Point(0, 0);
            this.splitContainer_Summary.Name = "splitContainer_Summary";
            // 
            // splitContainer_Summary.Panel1
            // 
            this.splitContainer_Summary.Panel1.Controls.Add(this.SummaryPanel);
            this.splitContainer_Summary.Panel1.Controls.Add(this.SummaryPictureBox1);
            // 
            // splitContainer_Summary.Panel2
            // 
            this.splitContainer_Summary.Panel2.Controls.Add(this.overallParametersTrendPanel3);
            this.splitContainer_Summary.Size = new System.Drawing.Size(1046, 430);
            this.splitContainer_Summary.SplitterDistance = 225;
            this.splitContainer_Summary.SplitterWidth = 2;
            this.splitContainer_Summary.TabIndex = 0;
            // 
            // SummaryPanel
            // 
            this.SummaryPanel.Controls.Add(this.lnkAmbientTemp2);
            this.SummaryPanel.Controls.Add(this.lnkAmbientTemp1);
            this.SummaryPanel.Controls.Add(this.lnkRippleCurrent);
            this.SummaryPanel.Controls.Add(this.lnkFloatCurrent);
            this.SummaryPanel.Controls.Add(this.lnkStringCurrent);
            this.SummaryPanel.Controls.Add(this.lnkOverallVoltage);
            this.SummaryPanel.Controls.Add(this.ValueAmbientTemp2);
            this.SummaryPanel.Controls.Add(this.ValueAmbientTemp1);
            this.SummaryPanel.Controls.Add(this.ValueRippleCurrent);
            this.SummaryPanel.Controls.Add(this.ValueFloatCurrent);
            this.SummaryPanel.Controls.Add(this.ValueSummaryCurrent);
            this.SummaryPanel.Controls.Add(this.ValueOverAllVoltage);
            this.SummaryPanel.Controls.Add(this.label7);
            this.SummaryPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.SummaryPanel.Location = new System.Drawing.Point(0, 0);
            this.SummaryPanel.Name = "SummaryPanel";
            this.SummaryPanel.Size = new System.Drawing.Size(225, 301);
            this.SummaryPanel.TabIndex = 1;
            // 
            // lnkAmbientTemp2
            // 
            this.lnkAmbientTemp2.AutoSize = true;
            this.lnkAmbientTemp2.LinkColor = System.Drawing.Color.White;
            this.lnkAmbientTemp2.Location = new System.Drawing.Point(49, 257);
            this.lnkAmbientTemp2.Name = "lnkAmbientTemp2";
            this.lnkAmbientTemp2.Size = new System.Drawing.Size(81, 13);
            this.lnkAmbientTemp2.TabIndex = 20;
            this.lnkAmbientTemp2.TabStop = true;
            this.lnkAmbientTemp2.Text = "Ambient Temp2";
            this.lnkAmbientTemp2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lnkAmbientTemp2.Click += new System.EventHandler(this.OnClick_AmbientTemp2);
            // 
            // lnkAmbientTemp1
            // 
            this.lnkAmbientTemp1.AutoSize = true;
            this.lnkAmbientTemp1.LinkColor = System.Drawing.Color.White;
            this.lnkAmbientTemp1.Location = new System.Drawing.Point(49, 223);
            this.lnkAmbientTemp1.Name = "lnkAmbientTemp1";
            this.lnkAmbientTemp1.Size = new System.Drawing.Size(81, 13);
            this.lnkAmbientTemp1.TabIndex = 19;
            this.lnkAmbientTemp1.TabStop = true;
            this.lnkAmbientTemp1.Text = "Ambient Temp1";
            this.lnkAmbientTemp1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lnkAmbientTemp1.Click += new System.EventHandler(this.OnClick_AmbientTemp1);
            // 
            // lnkRippleCurrent
            // 
            this.lnkRippleCurrent.AutoSize = true;
            this.lnkRippleCurrent.LinkColor = System.Drawing.Color.White;
            this.lnkRippleCurrent.Location = new System.Drawing.Point(56, 186);
            this.lnkRippleCurrent.Name = "lnkRippleCurrent";
            this.lnkRippleCurrent.Size = new System.Drawing.Size(74, 13);
            this.lnkRippleCurrent.TabIndex = 18;
            this.lnkRippleCurrent.TabStop = true;
            this.lnkRippleCurrent.Text = "Ripple Current";
            this.lnkRippleCurrent.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lnkRippleCurrent.Click += new System.EventHandler(this.OnClick_RippleCurrent);
            // 
            // lnkFloatCurrent
            // 
            this.lnkFloatCurrent.AutoSize = true;
            this.lnkFloatCurrent.LinkColor = System.Drawing.Color.White;
            this.lnkFloatCurrent.Location = new System.Drawing.Point(63, 152);
            this.lnkFloatCurrent.Name = "lnkFloatCurrent";
            this.lnkFloatCurrent.Size = new System.Drawing.Size(67, 13);
            this.lnkFloatCurrent.TabIndex = 17;
            this.lnkFloatCurrent.TabStop = true;
            this.lnkFloatCurrent.Text = "Float Current";
            this.lnkFloatCurrent.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lnkFloatCurrent.Click += new System.EventHandler(this.OnClick_FloatCurrent);
            // 
            // lnkStringCurrent
            // 
            this.lnkStringCurrent.AutoSize = true;
            this.lnkStringCurrent.LinkColor = System.Drawing.Color.White;
            this.lnkStringCurrent.Location = new System.Drawing.Point(59, 120);
            this.lnkStringCurrent.Name = "lnkStringCurrent";
            this.lnkStringCurrent.Size = new System.Drawing.Size(71, 13);
            this.lnkStringCurrent.TabIndex = 16;
            this.lnkStringCurrent.TabStop = true;
            this.lnkStringCurrent.Text = "String Current";
            this.lnkStringCurrent.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lnkStringCurrent.Click += new System.EventHandler(this.OnClick_SummaryCurrent);
            // 
            // lnkOverallVoltage
            // 
            this.lnkOverallVoltage.AutoSize = true;
            this.lnkOverallVoltage.LinkColor = System.Drawing.Color.White;
            this.lnkOverallVoltage.Location = new System.Drawing.Point(51, 86);
            this.lnkOverallVoltage.Name = "lnkOverallVoltage";
            this.lnkOverallVoltage.Size = new System.Drawing.Size(79, 13);
            this.lnkOverallVoltage.TabIndex = 15;
            this.lnkOverallVoltage.TabStop = true;
            this.lnkOverallVoltage.Text = "Overall Voltage";
            this.lnkOverallVoltage.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lnkOverallVoltage.Click += new System.EventHandler(this.OnClick_OverallVoltage);
            // 
            // ValueAmbientTemp2
            // 
            this.ValueAmbientTemp2.AutoSize = true;
            this.ValueAmbientTemp2.BackColor = System.Drawing.Color.Transparent;
            this.ValueAmbientTemp2.ForeColor = System.Drawing.Color.White;
            this.ValueAmbientTemp2.Location = new System.Drawing.Point(146, 257);
            this.ValueAmbientTemp2.Name = "ValueAmbientTemp2";
            this.ValueAmbientTemp2.Size = new System.Drawing.Size(33, 13);
            this.ValueAmbientTemp2.TabIndex = 12;
            this.ValueAmbientTemp2.Text = "value";
            // 
            // ValueAmbientTemp1
            // 
            this.ValueAmbientTemp1.AutoSize = true;
            this.ValueAmbientTemp1.BackColor = System.Drawing.Color.Transparent;
            this.ValueAmbientTemp1.ForeColor = System.Drawing.Color.White;
            this.ValueAmbientTemp1.Location = new System.Drawing.Point(146, 223);
            this.ValueAmbientTemp1.Name = "ValueAmbientTemp1";
            this.ValueAmbientTemp1.Size = new System.Drawing.Size(33, 13);
            this.ValueAmbientTemp1.TabIndex = 11;
            this.ValueAmbientTemp1.Text = "value";
            // 
            // ValueRippleCurrent
            // 
            this.ValueRippleCurrent.AutoSize = true;
            this.ValueRippleCurrent.BackColor = System.Drawing.Color.Transparent;
            this.ValueRippleCurrent.ForeColor = System.Drawing.Color.White;
            this.ValueRippleCurrent.Location = new System.Drawing.Point(146, 186);
            this.ValueRippleCurrent.Name = "ValueRippleCurrent";
            this.ValueRippleCurrent.Size = new System.Drawing.Size(33, 13);
            this.ValueRippleCurrent.TabIndex = 10;
            this.ValueRippleCurrent.Text = "value";
            // 
            // ValueFloatCurrent
            // 
            this.ValueFloatCurrent.AutoSize = true;
            this.ValueFloatCurrent.BackColor = System.Drawing.Color.Transparent;
            this.ValueFloatCurrent.ForeColor = System.Drawing.Color.White;
            this.ValueFloatCurrent.Location = new System.Drawing.Point(146, 152);
            this.ValueFloatCurrent.Name = "ValueFloatCurrent";
            this.ValueFloatCurrent.Size = new System.Drawing.Size(33, 13);
            this.ValueFloatCurrent.TabIndex = 9;
            this.ValueFloatCurrent.Text = "value";
            // 
            // ValueSummaryCurrent
            // 
            this.ValueSummaryCurrent.AutoSize = true;
            this.ValueSummaryCurrent.BackColor = System.Drawing.Color.Transparent;
            this.ValueSummaryCurrent.ForeColor = System.Drawing.Color.White;
            this.ValueSummaryCurrent.Location = new System.Drawing.Point(146, 120);
            this.ValueSummaryCurrent.Name = "ValueSummaryCurrent";
            this.ValueSummaryCurrent.Size = new System.Drawing.Size(33, 13);
            this.ValueSummaryCurrent.TabIndex = 8;
            this.ValueSummaryCurrent.Text = "value";
            // 
            // ValueOverAllVoltage
            // 
            this.ValueOverAllVoltage.AutoSize = true;
            this.ValueOverAllVoltage.BackColor = System.Drawing.Color.Transparent;
            this.ValueOverAllVoltage.ForeColor = System.Drawing.Color.White;
            this.ValueOverAllVoltage.Location = new System.Drawing.Point(146, 86);
            this.ValueOverAllVoltage.Name = "ValueOverAllVoltage";
            this.ValueOverAllVoltage.Size = new System.Drawing.Size(33, 13);
            this.ValueOverAllVoltage.TabIndex = 7;
            this.ValueOverAllVoltage.Text = "value";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.Font = new System.Drawing.Font("Verdana", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.ForeColor = System.Drawing.Color.White;
            this.label7.Location = new System.Drawing.Point(7, 14);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(191, 18);
            this.label7.TabIndex = 6;
            this.label7.Text = "Summary Information";
            // 
            // SummaryPictureBox1
            // 
            this.SummaryPictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.SummaryPictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SummaryPictureBox1.Location = new System.Drawing.Point(0, 0);
            this.SummaryPictureBox1.Name = "SummaryPictureBox1";
            this.SummaryPictureBox1.Size = new System.Drawing.Size(225, 430);
            this.SummaryPictureBox1.TabIndex = 0;
            this.SummaryPictureBox1.TabStop = false;
            // 
            // overallParametersTrendPanel3
            // 
            this.overallParametersTrendPanel3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.overallParametersTrendPanel3.DateTimeFormat = NewMiniBatteryExplorer.Controls.OverallParametersTrendPanel.EnumDateTimeFormat.CustomDateTimePattern;
            this.overallParametersTrendPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.overallParametersTrendPanel3.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.overallParametersTrendPanel3.Location = new System.Drawing.Point(0, 0);
            this.overallParametersTrendPanel3.Name = "overallParametersTrendPanel3";
            this.overallParametersTrendPanel3.SeriesType = NewMiniBatteryExplorer.Controls.OverallParametersTrendPanel.EnumSplineType.SplineGraph;
            this.overallParametersTrendPanel3.Size = new System.Drawing.Size(819, 430);
            this.overallParametersTrendPanel3.TabIndex = 0;
            // 
            // RealTimeTabPanel
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.Controls.Add(this.toolStripContainer1);
            this.Name = "RealTimeTabPanel";
            this.Size = new System.Drawing.Size(1056, 483);
            this.Load += new System.EventHandler(this.OnLoadRealTimePanel);
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.CellVoltagePage.ResumeLayout(false);
            this.CellVoltagePage.PerformLayout();
            this.CellTempPage.ResumeLayout(false);
            this.CellTempPage.PerformLayout();
            this.CellPage.ResumeLayout(false);
            this.CellPage.PerformLayout();
            this.IcPage.ResumeLayout(false);
            this.IcPage.PerformLayout();
            this.IntertierPage.ResumeLayout(false);
            this.IntertierPage.PerformLayout();
            this.SummaryPage.ResumeLayout(false);
            this.splitContainer_Summary.Panel1.ResumeLayout(false);
            this.splitContainer_Summary.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer_Summary)).EndInit();
            this.splitContainer_Summary.ResumeLayout(false);
            this.SummaryPanel.ResumeLayout(false);
            this.SummaryPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SummaryPictureBox1)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Handles tab selection. Choosing the summary tab may prompt once to download cell history
        /// for the session's current string.
        /// </summary>
        private void tabControl1_Selected(object sender, TabControlEventArgs e)
        {
            // The history prompt appears at most once for each panel instance, and only when the
            // summary tab is picked, startup loading has finished, and no cell history exists yet.
            if (tabControl1.TabPages.IndexOf(SummaryPage) == e.TabPageIndex)
            {
                // Without a current string there are no IDs to check, so no prompt is shown.
                if (null == App.Instance.UserSessions.CurrentString)
                    return;
                // Converted to strings for the cell history lookup in the data layer.
                string STRING_ID = App.Instance.UserSessions.CurrentString.Data.ID.ToString();
                string BATTERY_ID = App.Instance.UserSessions.CurrentString.BatteryBOParent.Data.ID.ToString();

                // All three conditions must hold: the application has finished loading startup
                // data, this panel has not prompted before, and the data layer reports no cell
                // history for this battery and string.
                if (MainApplicationForm.currentInstance.IsSystemDoneLoadingStartupDataNoMessage() &&
                    !PromptedForHistoryDownload_Summary &&
                    !DataLayer.DataTableMethods.HasCellHistoryBeenDownloaded(BATTERY_ID, STRING_ID))
                {
                    ViewTypeChangedArgs vArgs = new ViewTypeChangedArgs();
                    vArgs.ViewType = EnumDataViewType.Summary;
                    // The prompt is raised with the Summary view type, so the main form knows
                    // which view asked for the history.
                    MainApplicationForm.currentInstance.PromptAndDownloadHistory(sender, vArgs);
                    PromptedForHistoryDownload_Summary = true;
                }
            }
        }
        /// <summary>
        /// This flag is never cleared, so choosing a different string does not bring the prompt
        /// back.
        /// </summary>
        bool PromptedForHistoryDownload_Summary = false;

        /// <summary>
        /// Each chart page turns the main form's toolbar items on when entered, and only the
        /// summary page turns them off.
        /// </summary>
        private void CellVoltagePage_Enter(object sender, EventArgs e)
        {
            MainApplicationForm.currentInstance.EnableToolBarItems(true);
        }

        private void CellTempPage_Enter(object sender, EventArgs e)
        {
            MainApplicationForm.currentInstance.EnableToolBarItems(true);
        }

        private void CellPage_Enter(object sender, EventArgs e)
        {
            MainApplicationForm.currentInstance.EnableToolBarItems(true);
        }

        private void IcPage_Enter(object sender, EventArgs e)
        {
            MainApplicationForm.currentInstance.EnableToolBarItems(true);
        }

        private void IntertierPage_Enter(object sender, EventArgs e)
        {
            MainApplicationForm.currentInstance.EnableToolBarItems(true);
        }

        /// <summary>
        /// Leaving the chart pages for the summary page disables the toolbar items that apply to
        /// the charts.
        /// </summary>
        private void SummaryPage_Enter(object sender, EventArgs e)
        {
            // The toolbar is turned off on the summary page and turned on for every chart page.
            MainApplicationForm.currentInstance.EnableToolBarItems(false);
            // A set visited flag on the main form is cleared whenever the summary page is entered.
            if (MainApplicationForm.currentInstance.DateTimeToolbarPickerVisited)
            {
                MainApplicationForm.currentInstance.DateTimeToolbarPickerVisited = false;
            }
        }

        /// <summary>
        /// Wired in InitializeComponent but has an empty body. Tab changes are handled by
        /// tabControl1_Selected and the page Enter handlers.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
    }//end class
}//end namespace
