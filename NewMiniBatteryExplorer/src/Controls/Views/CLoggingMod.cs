using System;
using System.Linq;
using BLayer.VOW.Entities;
using System.Diagnostics;
using NewMiniBatteryExplorer.Hardware;
using BLayer.HW;
using BLayer.HW.HardwareStartupConfig;

namespace NewMiniBatteryExplorer.Controls.Views
{
    /// <summary>
    /// CLASS    : CLoggingMod.cs
    /// ----------------------------------------
    /// Architecture: MVC
    /// View      : CLoggingView.cs
    /// Model     : StringBO.cs
    /// 
    /// This class acts not only as the controller, but as a transition as well. During
    /// commits, commit mode changes to enable one time commits. The WriteType is set
    /// in the request data. 
    /// </summary>
    public class CLoggingMod
    {
        private ILoggingView    m_view;
        /// <summary>
        /// Stays at the last mode passed to DoCommit(Enum_WriteType), so a one-off commit mode
        /// carries over to later plain DoCommit calls.
        /// </summary>
        private Enum_WriteType  m_commitMode;
        private StringBO        m_selectedString;
        private string          m_lastErrorDesc;

        /// <summary>
        /// Use this method to allow the mod to register itself for events with the view.
        /// </summary>
        /// <param name="view"></param>
        /// <param name="commitMode"></param>
        public CLoggingMod(ILoggingView view, Enum_WriteType commitMode)
        {
            m_selectedString = new StringBO();
            m_view = view;
            m_commitMode = commitMode;
            // Apply in the view always commits with the current m_commitMode through DoCommit().
            m_view.OnApplySelected += new EventHandler(m_view_OnApplySelected);     // at this point, the mod is plugging itself into the view events.
        }

        /// <summary>
        /// Do the commit.
        /// </summary>
        void m_view_OnApplySelected(object sender, System.EventArgs e)
        {
            DoCommit();
        }

        /// <summary>
        /// Use this property to access the ILoggingView object.
        /// </summary>
        public ILoggingView View
        {
            get { return m_view; }
        }

        /// <summary>
        /// Use this property to set the hardware commit mode. Other settings are
        /// Enum_WriteType.enWriteToFlash or  Enum_WriteType.enWriteToMem
        /// </summary>
        public Enum_WriteType CommitMode
        {
            get { return m_commitMode; }
            set { m_commitMode = value; }
        }

        /// <summary>
        /// Use this method as a controller stub to assimilate the currently selected
        /// string form the VOW, and give it to the m_viewLoggingView for updates since the
        /// filial view has no knowledge of the VOW level. 
        /// </summary>        
        public void UpdateView(StringBO selectedString)            
        {
            m_selectedString = selectedString;

            // update view for historical logging.
            try
            {
                // The hardware stores the log time as minutes past midnight UTC; it is turned into
                // today's local time here for display.
                switch( m_selectedString.LoggingConfigData.HistoricalLogControl )
                {
                    case Enum_StringLogControl.AbsoluteTime:
                        m_view.HistoricalLogSetup.LoggingMode = Enum_LoggingMode.enAbsolute;
                        m_view.HistoricalLogSetup.Day = m_selectedString.LoggingConfigData.HistoricalLogDay;
                        // Example: a stored value of 90 gives 01:30 UTC today, which ToLocalTime
                        // moves into the machine's time zone.
                        DateTime time = new DateTime( DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0, DateTimeKind.Utc );
                        time = time.AddMinutes( m_selectedString.LoggingConfigData.HistoricalLogTimeOfDay );
                        time = time.ToLocalTime();
                        m_view.HistoricalLogSetup.Time = time;
                        break;
                    case Enum_StringLogControl.IntervalTime:
                        m_view.HistoricalLogSetup.LoggingMode = Enum_LoggingMode.enDailyInterval;
                        // In interval mode the view's Day field carries the interval rather than a
                        // day.
                        m_view.HistoricalLogSetup.Day = m_selectedString.LoggingConfigData.HistoricalLogInterval;
                        time = new DateTime( DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0, DateTimeKind.Utc );
                        time = time.AddMinutes( m_selectedString.LoggingConfigData.HistoricalLogTimeOfDay );
                        time = time.ToLocalTime();
                        m_view.HistoricalLogSetup.Time = time;
                        break;
                    default:
                        // Any control value other than absolute or daily interval shows as
                        // disabled, and Day and Time keep what they held before.
                        m_view.HistoricalLogSetup.LoggingMode = Enum_LoggingMode.enDisabled;
                        break;
                }
            }
            catch( Exception ex )
            {
                // Each section has its own try so a failure in one still lets the later sections
                // refresh.
                Trace.TraceError( ex.Message );
            }

            // update view for resistance test logging.
            try
            {
                switch( m_selectedString.LoggingConfigData.ResistanceTestLogControl )
                {
                    case Enum_StringLogControl.AbsoluteTime:
                        m_view.ResistanceLogSetup.LoggingMode = Enum_LoggingMode.enAbsolute;
                        m_view.ResistanceLogSetup.Day = m_selectedString.LoggingConfigData.ResistanceLogDay;
                        DateTime time = new DateTime( DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0, DateTimeKind.Utc );
                        time = time.AddMinutes( m_selectedString.LoggingConfigData.ResistanceLogTimeOfDay );
                        time = time.ToLocalTime();
                        m_view.ResistanceLogSetup.Time = time;
                        break;
                    case Enum_StringLogControl.IntervalTime:
                        m_view.ResistanceLogSetup.LoggingMode = Enum_LoggingMode.enDailyInterval;
                        m_view.ResistanceLogSetup.Day = m_selectedString.LoggingConfigData.ResistanceLogInterval;
                        time = new DateTime( DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0, DateTimeKind.Utc );
                        time = time.AddMinutes( m_selectedString.LoggingConfigData.ResistanceLogTimeOfDay );
                        time = time.ToLocalTime();
                        m_view.ResistanceLogSetup.Time = time;
                        break;
                    default:
                        m_view.ResistanceLogSetup.LoggingMode = Enum_LoggingMode.enDisabled;
                        break;
                }
            }
            catch( Exception ex )
            {
                Trace.TraceError( ex.Message );
            }

            // update the view for realtime fields
            try
            {
                UpdateRealtimeFields();
            }
            catch( Exception ex )
            {
                Trace.TraceError( ex.Message );
            }

            // update the general view
            try
            {
                m_view.UpdateView();
            }
            catch( Exception ex )
            {
                Trace.TraceError( ex.Message );
            }
        }

        /// <summary>
        /// Update the realtime fields.
        /// </summary>
        private void UpdateRealtimeFields()
        {
            // The hardware gives the remaining time in minutes.
            m_view.TimeRemainingBeforeLogHistorical = TimeSpan.FromMinutes( m_selectedString.LoggingConfigData.HistoricalDataTimeRemaingUntilLog );
            m_view.TimeRemainingBeforeLogResistance = TimeSpan.FromMinutes( m_selectedString.LoggingConfigData.ResistanceDataTimeRemaingUntilLog );
        }

        /// <summary>
        /// Use this method to update the real time fields of the LoggingView.
        /// </summary>
        public void UpdateView_RealtimeData()
        {
            // it is not valid to update with new or null values.
            if( null == m_selectedString )
                return;

            // if not visible, return...otherwise bad exceptions beat the grid
            // data cell to death!
            if( m_view.ViewControl.Visible == false )
                return;

            // get the data from the view
            m_view.UpdateData();

            // update the realtime fields.
            UpdateRealtimeFields();

            // update the view       
            m_view.UpdateView();
        }

        /// <summary>
        /// Use this method to get values from the view, apply them to the selected string, and commit them to the HW.
        /// </summary>
        /// <returns></returns>
        public bool DoCommit()
        {
            bool res = DoCommit( m_commitMode );            
            return res;
        }

        /// <summary>
        /// Use this method to get values from the view, apply them to the selected string, and commit them to the HW. This method should
        /// only be called by the view, no other client should call this method.
        /// </summary>
        /// <returns></returns>
        public bool DoCommit( Enum_WriteType commitMode )
        {
            bool retVal = false;

            try
            {
                // a local reference to the logging config data object, so you don't bark up way too much tree.
                m_commitMode = commitMode;
                // Pulls the user's edits into the view's setup objects before they are read below.
                m_view.UpdateData();
                // This is the selected string's own config object, so its fields change even when
                // the hardware write then fails.
                StringLoggingConfigData logConfigData = m_selectedString.LoggingConfigData;

                // Configure the historical logging for submission
                switch( m_view.HistoricalLogSetup.LoggingMode )
                {
                    case Enum_LoggingMode.enDisabled:
                        logConfigData.HistoricalLogControl = Enum_StringLogControl.Disabled;
                        break;
                    case Enum_LoggingMode.enAbsolute:
                        logConfigData.HistoricalLogControl = Enum_StringLogControl.AbsoluteTime;
                        logConfigData.HistoricalLogDay = m_view.HistoricalLogSetup.Day;
                        break;
                    case Enum_LoggingMode.enDailyInterval:
                        logConfigData.HistoricalLogControl = Enum_StringLogControl.IntervalTime;
                        // The view's Day field is stored as the interval in this mode, matching
                        // how UpdateView reads it.
                        logConfigData.HistoricalLogInterval = m_view.HistoricalLogSetup.Day;
                        break;
                }

                TimeSpan minutesInDay;
                DateTime toTimeConversion;
                DateTime time = m_view.HistoricalLogSetup.Time;
                // Converted to UTC so that the minutes past midnight match what UpdateView expects
                // when it reads the value back.
                time = time.ToUniversalTime();
                toTimeConversion = new DateTime( time.Year, time.Month, time.Day, 0, 0, 0, DateTimeKind.Utc );
                minutesInDay = time - toTimeConversion;
                // Whole minutes past UTC midnight, 0 to 1439; for example 14:45 UTC gives 885.
                // Seconds are dropped.
                logConfigData.HistoricalLogTimeOfDay = (ushort)minutesInDay.TotalMinutes;

                // Configure the resistance logging for submission
                switch( m_view.ResistanceLogSetup.LoggingMode )
                {
                    case Enum_LoggingMode.enDisabled:
                        logConfigData.ResistanceTestLogControl = Enum_StringLogControl.Disabled;
                        break;
                    case Enum_LoggingMode.enAbsolute:
                        logConfigData.ResistanceTestLogControl = Enum_StringLogControl.AbsoluteTime;
                        logConfigData.ResistanceLogDay = m_view.ResistanceLogSetup.Day;
                        break;
                    case Enum_LoggingMode.enDailyInterval:
                        logConfigData.ResistanceTestLogControl = Enum_StringLogControl.IntervalTime;
                        logConfigData.ResistanceLogInterval = m_view.ResistanceLogSetup.Day;
                        break;
                }

                time = m_view.ResistanceLogSetup.Time;
                time = time.ToUniversalTime();
                toTimeConversion = new DateTime( time.Year, time.Month, time.Day, 0, 0, 0, DateTimeKind.Utc );
                minutesInDay = time - toTimeConversion;
                // Same conversion as the historical time: minutes past midnight UTC, truncated to
                // whole minutes.
                logConfigData.ResistanceLogTimeOfDay = (ushort)minutesInDay.TotalMinutes;

                // Create the request, hand it to the hardware, and return.
                StringLoggingConfigWriteReq req = new StringLoggingConfigWriteReq();
                CAbsHWResponse              rsp = new CAbsHWResponse();
                req.BatteryID = m_selectedString.Data.BatteryID;
                req.StringID = m_selectedString.Data.ID;
                // Uses the mode just stored from the argument, so the write type always matches
                // this call.
                req.WriteType = m_commitMode;
                req.LoggingConfigData = logConfigData;

                retVal = HALSetupMode.Instance.StringLoggingConfig_Write( req, rsp );
                // Kept for LastErrorDescription even when the write succeeded.
                m_lastErrorDesc = rsp.ToString();
            }
            catch( Exception ex )
            {
                System.Diagnostics.Debug.WriteLine( ex.ToString() );
                // A failure before the write leaves the config object partly updated with the
                // values already copied from the view.
                m_lastErrorDesc = ex.Message;
                retVal = false;
            }

            return retVal;
        }

        /// <summary>
        /// Use this method to access the last error description of a commit to logging configuration.
        /// </summary>
        public string LastErrorDescription
        {
            get { return m_lastErrorDesc; }
        }
    }
}
