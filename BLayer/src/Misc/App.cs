/*
 * Provides one process-wide App object that holds shared UI state for the battery views: logging
 * and discharge settings, progress trackers, the current session and playback, and the current
 * view type and historical flag. Instance creates the object on first access under a lock and
 * returns the same one afterward. Setting ViewType or HistoricalView stores the value and then
 * calls the matching Fire method, which invokes whatever handler is assigned to the delegate field
 * and writes any exception to Trace. The date-change notification has no backing property and is
 * raised only by calling its Fire method.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;

namespace BLayer.Misc
{
    #region Event Handler Args
    /// <summary>
    /// Carries a battery and string ID with a list of times; the list is held by reference, not
    /// copied.
    /// </summary>
    public class DateTimeToolbarPickerLoadArgs : EventArgs
    {
        public DateTimeToolbarPickerLoadArgs(uint batteryID, uint stringID, List<DateTime> newTimes)
        {
            BatteryID = batteryID;
            StringID = stringID;
            NewTimes = newTimes;
        }

        /// <summary>
        /// Leaves BatteryID and StringID at 0 and View at StringHistoryDateTimeRecords, the zero
        /// member.
        /// </summary>
        public DateTimeToolbarPickerLoadArgs(List<DateTime> newTimes)
        {
            NewTimes = newTimes;
        }

        public uint BatteryID;
        public uint StringID;
        public List<DateTime> NewTimes;
        /// <summary>
        /// Neither constructor sets View; callers assign it after construction.
        /// </summary>
        public RecordView View;
    }
    public class ViewTypeChangedArgs : EventArgs
    {
        public EnumDataViewType ViewType = EnumDataViewType.Voltage;
    }
    public class HistoricalViewChangedArgs : EventArgs
    {
        public bool bHistoricalView = false;
    }
    public class HistoricalDateChangedArgs : EventArgs
    {
        public DateTime HistoryDate;
    }
    #endregion
    /// <summary>
    /// Singleton: the constructor is private, so the only way to get an App is Instance.
    /// </summary>
    public class App
    {
        #region Delegate

        /// <summary>
        /// Public delegate fields, not events, so any code can invoke or overwrite them; assigning
        /// with = removes earlier handlers.
        /// </summary>
        public EventHandler<ViewTypeChangedArgs> OnViewTypeChanged;
        public EventHandler<HistoricalViewChangedArgs> OnHistoricalViewChanged;
        public EventHandler<HistoricalDateChangedArgs> OnDateToolbarArrowKeysDateChanged;

        #endregion
        #region Ctr
        private App() 
        {
            Init();
        }

        private void Init()
        {

        }

        private static object _Lock = new object();
        private static App _Instance = null;
        public static App Instance
        {
            get
            {
                // The lock makes concurrent first calls create one App; later calls still take the
                // lock before returning it.
                lock (_Lock)
                {
                    //Set for singleton
                    if (_Instance == null)
                        _Instance = new App();
                }
                return _Instance;
            }
        }

        #endregion
        #region Fields
        
        /// <summary>
        /// Created together with the App, so LoggingHistRes is never null.
        /// </summary>
        StringSetupLoggingClass _LoggingHistRes = new StringSetupLoggingClass();
        #endregion
        #region Mem Vars

        DischargeSettingClass _DischargeSettings = new DischargeSettingClass();

        private bool _bHistoricalView = false; //flag to tell if data view is current or historical
        private bool _bLatestOrRealTimeView = false; //flag to tell if data view is latest view or real-time/play the data recorded in timeframe data type(true) or complete history type (false)

        #endregion

        #region Properties

        public StringSetupLoggingClass LoggingHistRes
        {
            get
            {
                return _LoggingHistRes;
            }
        }
        /// <summary>
        /// To set the Discharge settings
        /// </summary>
        public DischargeSettingClass DischargeSettings
        {
            get
            {
                return _DischargeSettings;
            }
        }

        RTestProgress _RTest = new RTestProgress();
        public RTestProgress RTest
        {
            get
            {
                return _RTest;
            }
        }

        FileDownloadProgress _FileDownloadProgress = new FileDownloadProgress();
        public FileDownloadProgress fileDownloadProgress
        {
            get
            {
                return _FileDownloadProgress;
            }
        }

        FileUploadProgress _FileUploadProgress = new FileUploadProgress();
        public FileUploadProgress fileUploadProgress
        {
            get
            {
                return _FileUploadProgress;
            }
        }

        SessionsClass _UserSessions = new SessionsClass();
        public SessionsClass UserSessions
        {
            get
            {
                return _UserSessions;
            }
        }

        HistoryPlaybackClass _HistoryPlayback = new HistoryPlaybackClass();
        /// <summary>
        /// Unlike the other members, this one has a setter, so the playback object can be swapped
        /// wholesale.
        /// </summary>
        public HistoryPlaybackClass HistoryPlayback
        {
            get
            {
                return _HistoryPlayback;
            }
            set
            {
                _HistoryPlayback = value;
            }
        }

        EnumDataViewType _ViewType = EnumDataViewType.Voltage;
        public EnumDataViewType ViewType
        {
            get
            {
                return _ViewType;
            }
            // Fires on every assignment, including one that repeats the current value.
            set
            {
                _ViewType = value;
                ViewTypeChangedArgs args = new ViewTypeChangedArgs();
                args.ViewType = _ViewType;
                FireOnViewTypeChanged(this, args);
            }
        }
        /// <summary>
        /// Handler exceptions go to Trace instead of propagating to the setter; in a multicast
        /// chain, handlers after the throwing one do not run.
        /// </summary>
        public void FireOnViewTypeChanged(object Sender, ViewTypeChangedArgs args)
        {
            try
            {
                if (OnViewTypeChanged != null)
                {
                    OnViewTypeChanged(Sender, args);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }
        public bool HistoricalView
        {
            get
            {
                return _bHistoricalView;
            }
            set
            {
                // Same pattern as ViewType: store, then notify with the new value.
                _bHistoricalView = value;
                HistoricalViewChangedArgs args = new HistoricalViewChangedArgs();
                args.bHistoricalView = _bHistoricalView;
                FireOnHistoricalViewChanged(this, args);
            }
        }
        public void FireOnHistoricalViewChanged(object Sender, HistoricalViewChangedArgs args)
        {
            try
            {
                if (OnHistoricalViewChanged != null)
                {
                    OnHistoricalViewChanged(Sender, args);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }
        /// <summary>
        /// No property backs this event; code raising it passes its own sender and date.
        /// </summary>
        public void FireOnDateToolbarArrowKeysDateChanged(object Sender, HistoricalDateChangedArgs args)
        {
            try
            {
                if (OnDateToolbarArrowKeysDateChanged != null)
                {
                    OnDateToolbarArrowKeysDateChanged(Sender, args);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        #endregion
    }
}
