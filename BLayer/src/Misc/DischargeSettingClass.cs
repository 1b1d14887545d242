/*
 * Holds the discharge playback state and settings used by the screens, and relays their UI events.
 * Most numeric and enum settings are pass-through properties onto a SerializedUserDataSettings
 * object. That object is swapped with the user preferences store under a lock in
 * LoadFromUserPreferences and SaveToUserPreferences. Each event is kept as a single delegate field
 * and raised by a matching Fire method, which does nothing when no handler is set. The playback
 * data lists and the history date list are held here for callers to read and replace.
 */
using System;
using System.Collections.Generic;

namespace BLayer.Misc
{
    public class DischargeSettingClass
    {
        /// <summary>
        /// Guards only the exchange of _SerialData with the preferences store. The pass-through
        /// property getters and setters do not take this lock.
        /// </summary>
        private object _Lock = new object();
        private EnumToolBarPlayback _ToolbarAction = EnumToolBarPlayback.Stop;
        private SerializedUserDataSettings _SerialData = new SerializedUserDataSettings();
        private List<DischargeEventsDataSets> _EventsDataSets = new List<DischargeEventsDataSets>();
        private List<DischargePlaybackData> _PlaybackData = new List<DischargePlaybackData>();
        /// <summary>
        /// Starts as null, and this same list reference is placed into the date picker event
        /// arguments when they are raised.
        /// </summary>
        private List<DateTime> _NewStringHistoryDateTimes = null;
        /// <summary>
        /// A public field, unlike the other handlers. FireForceSpeedUpdate raises it with the
        /// current playback speed.
        /// </summary>
        public EventHandler UpdateSpeed = null;

        private EventHandler<ToolbarButtonEvents> _ToolbarActionButtonHandler = null;
        private EventHandler<ForcedUpdateEvents> _ForceUpdate = null;
        private EventHandler<DateTimeToolbarPickerLoadArgs> _ToolbarStringDatesLoadedHandler = null;
        private EventHandler _ApplyButtonHandler = null;

        public DischargeSettingClass()
        {
            _EventsDataSets.Clear();

        }

        private void FireUpdateHistoryDatesToolbarUpdate(UInt32 BatteryID, UInt32 StringID)
        {
            // The arguments are built only when a handler exists, so nothing is allocated when no
            // one listens.
            DateTimeToolbarPickerLoadArgs arg = null;
            if (this._ToolbarStringDatesLoadedHandler != null)
            {
                arg = new DateTimeToolbarPickerLoadArgs(BatteryID, StringID, this._NewStringHistoryDateTimes);
                _ToolbarStringDatesLoadedHandler(this, arg);
            }
        }

        #region Properties

        public List<DateTime> HistoryDateTimes_Discharge
        {
            get { return _NewStringHistoryDateTimes; }
            set { _NewStringHistoryDateTimes = value; }
        }

        /// <summary>
        /// Setting this to null makes every pass-through property below throw
        /// NullReferenceException, and it also makes ToString return an empty string.
        /// </summary>
        public SerializedUserDataSettings SerialXmlData
        {
            get { return _SerialData; }
            set { _SerialData = value; }
        }

        public EnumToolBarPlayback ToolbarAction
        {
            get { return this._ToolbarAction; }
            set { this._ToolbarAction = value; }
        }

        public List<DischargeEventsDataSets> EventsDataSets
        {
            get { return _EventsDataSets; }
            set { _EventsDataSets = value; }
        }

        public List<DischargePlaybackData> PlaybackData
        {
            get { return _PlaybackData; }
            set { _PlaybackData = value; }
        }

        /// <summary>
        /// Like the properties that follow, this reads and writes _SerialData directly. Replacing
        /// SerialXmlData or calling LoadFromUserPreferences therefore changes all of these values
        /// at once.
        /// </summary>
        public float PlaybackSpeed
        {
            get { return this._SerialData.PlaybackSpeed; }
            set { this._SerialData.PlaybackSpeed = value; }
        }

        public EnumAnalysis Analysis
        {
            get { return this._SerialData.Analysis; }
            set { this._SerialData.Analysis = value; }
        }

        public EnumPlaybackIntervalType PlaybackInterval
        {
            get { return this._SerialData.PlaybackInterval; }
            set { this._SerialData.PlaybackInterval = value; }
        }

        public EnumGraphSettings GraphSettings
        {
            get { return this._SerialData.GraphSettings; }
            set { this._SerialData.GraphSettings = value; }
        }

        public Int32 Hours
        {
            get { return this._SerialData.Hours; }
            set { this._SerialData.Hours = value; }
        }

        public Int32 Minutes
        {
            get { return this._SerialData.Minutes; }
            set { this._SerialData.Minutes = value; }
        }

        public Int32 Seconds
        {
            get { return this._SerialData.Seconds; }
            set { this._SerialData.Seconds = value; }
        }

        public float OV_Deviation
        {
            get { return this._SerialData.OV_Deviation; }
            set { this._SerialData.OV_Deviation = value; }
        }

        public float GraphSettingsMaxVolts
        {
            get { return this._SerialData.GraphSettingsMaxVolts; }
            set { this._SerialData.GraphSettingsMaxVolts = value; }
        }

        public float GraphSettingsMinVolts
        {
            get { return this._SerialData.GraphSettingsMinVolts; }
            set { this._SerialData.GraphSettingsMinVolts = value; }
        }

        public float AnalysisLowCellThreshold
        {
            get { return this._SerialData.AnalysisLowCellThreshold; }
            set { this._SerialData.AnalysisLowCellThreshold = value; }
        }

        public float AnalysisLowOvThreshold
        {
            get { return this._SerialData.AnalysisLowOvThreshold; }
            set { this._SerialData.AnalysisLowOvThreshold = value; }
        }

        #endregion

        #region Event Handlers methods

        /// <summary>
        /// These setters assign and do not combine delegates, so setting one replaces any handler
        /// set earlier.
        /// </summary>
        public EventHandler ApplyButtonHandler
        {
            get { return _ApplyButtonHandler; }
            set { _ApplyButtonHandler = value; }
        }

        public EventHandler<ToolbarButtonEvents> ToolbarActionButtonHandler
        {
            get { return _ToolbarActionButtonHandler; }
            set { _ToolbarActionButtonHandler = value; }
        }

        public EventHandler<ForcedUpdateEvents> ForcedUpdateHandler
        {
            get { return _ForceUpdate; }
            set { _ForceUpdate = value; }
        }

        public EventHandler<DateTimeToolbarPickerLoadArgs> ToolbarStringDatesLoadedHandler
        {
            get { return _ToolbarStringDatesLoadedHandler; }
            set { _ToolbarStringDatesLoadedHandler = value; }
        }

        #endregion

        #region Methods

        public void FireApplyButton()
        {
            if (this._ApplyButtonHandler != null)
                _ApplyButtonHandler(this, new EventArgs());
        }

        public void FireToolBarButton(EnumToolBarPlayback PlaybackAction)
        {
            if (this._ToolbarActionButtonHandler != null)
                _ToolbarActionButtonHandler(this, new ToolbarButtonEvents(PlaybackAction));
        }

        public void FireForceUpdate(ForcedUpdateEvents.EnumUpdateType UpdateType)
        {
            if (this._ForceUpdate != null)
                _ForceUpdate(this, new ForcedUpdateEvents(UpdateType));
        }

        public void FireForceSpeedUpdate()
        {
            //speed changed
            if (this.UpdateSpeed != null)
                UpdateSpeed(this, new ToolbarButtonEvents(this.PlaybackSpeed));
            return;
        }

        public override string ToString()
        {
            string s = string.Empty;
            string sTmp = string.Empty;
            // Any exception while formatting is swallowed, and the method then returns the empty
            // string that s started with.
            try
            {
                // For example, the default settings of 0 hours, 0 minutes and 10 seconds produce
                // "H:0 M:0 S:10", which fills placeholder {5} in the text below.
                sTmp = String.Format("H:{0} M:{1} S:{2}", this.Hours, this.Minutes, this.Seconds);
                s = string.Format("\n" + 
                    "PlaybackSpeed=[{0}%]\n" +
                    "Analysis=[{1}]\n" +
                    "ToolbarAction=[{2}]\n" +
                    "PlaybackInterval=[{3}]\n" +
                    "GraphSettings=[{4}]\n" +
                    "{5}\n" + 
                    "OV_Deviation=[{6}]\n" +
                    "GraphSettingsMaxVolts=[{7}]\n" +
                    "GraphSettingsMinVolts=[{8}]\n" +
                    "AnalysisLowCellThreshold=[{9}]\n" +
                    "AnalysisLowOvThreshold=[{10}]\n",
                    this.PlaybackSpeed,
                    this.Analysis.ToString(),
                    this.ToolbarAction.ToString(),
                    this.PlaybackInterval.ToString(),
                    this.GraphSettings.ToString(),
                    sTmp,
                    this.OV_Deviation,
                    this.GraphSettingsMaxVolts,
                    this.GraphSettingsMinVolts,
                    this.AnalysisLowCellThreshold,
                    this.AnalysisLowOvThreshold);

            }
            catch { }
            return s;
        }

        #endregion

        #region UserPreferences

        public void LoadFromUserPreferences()
        {
            lock (_Lock)
            {
                // After this assignment, _SerialData is whatever object DischargeSettingsData
                // returns, so later property sets on this class write into that object.
                _SerialData = UserPreferences.Instance.UserPreference.DischargeSettingsData;
            }//Lock
        }

        public void SaveToUserPreferences()
        {
            lock (_Lock)
            {
                UserPreferences.Instance.UserPreference.DischargeSettingsData = _SerialData;
            }//Lock
            // The save runs after the lock is released, once the settings object has been handed
            // back to the preferences store.
            UserPreferences.Instance.SavePreferences(false);
        }

        #endregion
    }
}
