using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BLayer.VOW.Entities;
using DataLayer.Entities;
using DataLayer.Entities.dsSettings_AlarmFiltersTableAdapters;
using DataLayer;
using System.Diagnostics;

namespace NewMiniBatteryExplorer.Controls.Views
{
    /// <summary>
    /// CLASS: CAlarms_SettingsMod.cs
    /// -----------------------------
    /// Architecture: MVC
    /// View      : CAlarms_SettingsView.cs
    /// Model     : StringBO.cs
    /// 
    /// The model exposes a single method, UpdateView(), which updates the data passed into it, and the instructs
    /// the UpdateView() method of the view to update itself. This method has to get both the available events, and
    /// the pre-selected events. 
    /// 
    /// The way this class works is pure composition, and the way the data is assembled is with two lists: an empty
    /// list of all possible events, and a list of pre-selected events. During the UpdateView() method, this class
    /// iterates through the preselected list, and removes them while building up the available list. As the 
    /// pre-selected list is being assembled, the class modification is being persisted in the database table.
    /// </summary>
    public class CAlarms_SettingsMod
    {
        private IAlarms_Settings m_view;
        private StringBO m_selectedString;
        
        public CAlarms_SettingsMod( IAlarms_Settings view )
        {
            m_selectedString = new StringBO();
            m_view = view;
            m_view.OnApply += new EventHandler( m_view_OnApply );
            m_view.OnRestore += new EventHandler( m_view_OnRestore );
            m_view.OnSave += new EventHandler( m_view_OnSave );
        }

        /// <summary>
        /// Access to the view for this class.
        /// </summary>
        public IAlarms_Settings View
        {
            get { return m_view; }
        }

        /// <summary>
        /// This method takes in only the StringBO object. It contains all of the information this class will
        /// use to query the database, store data, and configure the view itself.
        /// </summary>
        /// <param name="selectedString"></param>        
        public void UpdateView( StringBO selectedString )
        {
            try
            {
                m_selectedString = selectedString;
                // m_selectedString is already null at this point, which ClearViewData also sets.
                if( null == selectedString )
                {
                    ClearViewData();
                    return;
                }

                // We need the available events, and preselected events, and one day range list.
                Enum_EventIdentifier requestedEventID = Enum_EventIdentifier.Unknown;
                Enum_AnalysisPeriod selectedDateRange = Enum_AnalysisPeriod.All;
                string[] splitArray;
                int integerValue;

                // Need the Hardware SerialNumber...HardwareBO Object -- test for null
                string serialNumber = string.Empty;
                HardwareBO hwmgr = selectedString.VOWMgr.FindDefaultHardware();
                if( null != hwmgr )
                {
                    serialNumber = hwmgr.Data.SerialNumber;
                }

                // set up the list of available items, sans "Unknown."
                m_view.Available.Clear();
                for( Enum_EventIdentifier eventID = Enum_EventIdentifier.Unknown + 1; 
                    eventID < Enum_EventIdentifier.MaxCount; eventID += 1 )
                {                    
                    EventIdentifier id = new EventIdentifier( eventID );
                    m_view.Available.Add( id );
                }

                // load the settings table adapter, and create a data table.
                System.Data.Common.DbConnection connection = CDB.Instance.OpenNewConnection();
                Settings_AlarmFiltersTableAdapter tableAdapter = CHardwareStartup.CreateAdapter_Settings_AlarmFiltersTableAdapter( connection );
                dsSettings_AlarmFilters.Settings_AlarmFiltersDataTable dataTable =
                    tableAdapter.GetData( serialNumber, 
                    (short?)m_selectedString.Data.BatteryID, 
                    (short?)m_selectedString.Data.ID );

                // Get the existing "selected" alarms from the storage, and add
                // it to the list of "selected" alarms.                
                m_view.Selected.Clear();
                foreach( dsSettings_AlarmFilters.Settings_AlarmFiltersRow row in dataTable.Rows )
                {
                    // Every row overwrites the date range and period, so with several rows the
                    // last one wins; the period is passed to the view after the loop.
                    selectedDateRange = (Enum_AnalysisPeriod)row.AnalysisPeriod;
                    m_view.DateRangeFrom = row.DateRangeFrom;
                    m_view.DateRangeTo = row.DateRangeTo;

                    // Stored as comma-separated integer event IDs, for example "3,7,12", as
                    // written by the save handler.
                    splitArray = row.SelectedAlarms.Split( new char[] { ',' }  );

                    if( null == splitArray ) continue;
                    foreach( string eventString in splitArray )
                    {
                        if( eventString.Length < 1 ) continue;
                        integerValue = 0;
                        // Text that does not parse gives 0 and is kept only if 0 is not
                        // Unknown; duplicates are added twice.
                        int.TryParse( eventString, out integerValue );
                        requestedEventID = (Enum_EventIdentifier)integerValue;

                        // this test would allow for multiple Unknown events to exist in the "selected" list.
                        if( requestedEventID != Enum_EventIdentifier.Unknown )
                            m_view.Selected.Add( new EventIdentifier( requestedEventID ) );
                    }
                }
                m_view.AnalysisPeriod = selectedDateRange;
                // Any exception before this line skips the close, leaving the connection open.
                connection.Close();

                // remove the entities in "selected" list from the "available" list
                foreach( EventIdentifier id in m_view.Selected  )
                {
                    // Removes only the first match, so a duplicate in Selected removes nothing
                    // more from Available.
                    for( int index = m_view.Available.Count - 1; index >= 0; index-- )
                    {
                        if( m_view.Available[ index ].EventID == id.EventID )
                        {
                            m_view.Available.RemoveAt( index );
                            break;
                        }
                    }
                }

                // if there are zero "preselected" entities, then we need to set all
                // of the available entities as selected. At the end, we update the view.
                EnsureAllAlarmsArePreselected();

                // update view
                m_view.UpdateView();
            }
            catch( Exception ex )
            {
                Trace.WriteLine( "Exception in CAlarm_SettingsMod::UpdateView()" );
                Trace.WriteLine( ex.ToString() );
            }
        }

        /// <summary>
        /// Check to see if there are any "selected" alarms. If not set available to selected, and select those.
        /// The effect is that this database table always contains the necessary entry to allow it to get populated
        /// into the reporting filters.
        /// </summary>
        private void EnsureAllAlarmsArePreselected()
        {
            try
            {
                // Only an empty selection is filled; any stored selection, however small, is kept
                // as it is.
                if( m_view.Selected.Count > 0 ) return;
                m_view.Selected.AddRange( m_view.Available );
                m_view.Available.Clear();
                m_view.UpdateView();

                // save needs that m_view and m_selectedString to exist; those are
                // both setup in the UpdateView().
                if( null != m_selectedString )
                {
                    // Writes the full selection so the table always has a row for this string
                    // after its first display.
                    m_view_OnSave( this, EventArgs.Empty );
                }
            }
            catch( Exception ex )
            {
                Trace.WriteLine( "Exception in CAlarm_SettingsMod::EnsureAllAlarmsArePreselected()" );
                Trace.WriteLine( ex.ToString() );
                return;
            }
        }

        /// <summary>
        /// For invalid requests of UpdateView, clear the selected Available, and Selected columns.
        /// </summary>
        private void ClearViewData()
        {
            // Clearing the string here also stops EnsureAllAlarmsArePreselected from saving until
            // a new string is given.
            m_selectedString = null;
            m_view.Available.Clear();
            m_view.Selected.Clear();
            m_view.UpdateView();
        }

        /// <summary>
        /// Use this method to get the selected date range if one day or cumulative are selected. If date
        /// range is selected, then the "from" and "to" variables are populated, along with a true return.
        /// 
        /// A false return indicates to the caller that the selected reports were selected with some other
        /// date range controller, or the Date range is selected, and user chows to specify the dates by
        /// the date range controller.
        /// </summary>
        /// <param name="from"></param>
        /// <param name="to"></param>
        /// <returns></returns>
        public bool GetSelectedDateRange( out DateTime from, out DateTime to )
        {
            bool retVal = true;            
            TimeSpan interval = new TimeSpan();
            from = new DateTime();
            to = new DateTime();

            // Returns true with from and to filled for a fixed period or a specific range; All and
            // unknown values return false with both left at DateTime's default.
            switch( m_view.AnalysisPeriod )
            {
                case Enum_AnalysisPeriod.All:
                    retVal = false;
                    break;

                case Enum_AnalysisPeriod.Last24Hrs:
                    to = DateTime.Now;
                    interval = new TimeSpan( 1, 0, 0, 0 );
                    from = to.Subtract( interval );
                    break;

                case Enum_AnalysisPeriod.LastWeek:
                    to = DateTime.Now;
                    interval = new TimeSpan( 7, 0, 0, 0 );
                    from = to.Subtract( interval );
                    break;

                case Enum_AnalysisPeriod.LastMonth:
                    to = DateTime.Now;
                    // A month is taken as 30 days, six months as 180 and a year as 360, not
                    // calendar lengths.
                    interval = new TimeSpan( 30, 0, 0, 0 );
                    from = to.Subtract( interval );
                    break;

                case Enum_AnalysisPeriod.Last6Months:
                    to = DateTime.Now;
                    interval = new TimeSpan( 180, 0, 0, 0 );
                    from = to.Subtract( interval );
                    break;

                case Enum_AnalysisPeriod.LastYear:
                    to = DateTime.Now;
                    interval = new TimeSpan( 360, 0, 0, 0 );
                    from = to.Subtract( interval );
                    break;

                case Enum_AnalysisPeriod.SpecificDateRange:
                    from = m_view.DateRangeFrom;
                    to = m_view.DateRangeTo;
                    break;

                default:
                    retVal = false;
                    break;
            }

            return retVal;
        }
        /// <summary>
        /// Event model for the view requesting the command "Save". This will commit all state information to the
        /// database, including the Available filters, Selected filters, and the AnalysisPeriod.
        /// </summary>
        private void m_view_OnSave( object sender, EventArgs e )
        {
            try
            {
                // get the data from view
                m_view.UpdateData();

                string serialNumber = string.Empty;
                List<StringBO> stringsForClone = new List<StringBO>();

                // Need both the serial number of the linker, the list of available strings,
                // and the list of selected strings, We're going to iterate through the
                // available strings, assuming that is the reference list in the case of 
                // count mismatch.
                HardwareBO hwmgr = m_selectedString.VOWMgr.FindDefaultHardware();
                if( null != hwmgr )
                {
                    serialNumber = hwmgr.Data.SerialNumber;
                }

                // cloned ? entire battery string : just this string
                stringsForClone = new List<StringBO>();
                // With clone checked every string of the battery gets the same selection, period
                // and dates; if the battery is not found nothing is saved.
                if( m_view.IsCloneChecked )
                {
                    BatteryBO bobj = m_selectedString.VOWMgr.FindBatteryByID( m_selectedString.Data.BatteryID );
                    if( null != bobj )
                    {
                        stringsForClone = bobj.Strings;
                    }
                }
                else
                {
                    stringsForClone.Add( m_selectedString );
                }
                
                System.Data.Common.DbConnection connection = CDB.Instance.OpenNewConnection();
                Settings_AlarmFiltersTableAdapter tableAdapter = CHardwareStartup.CreateAdapter_Settings_AlarmFiltersTableAdapter( connection );
                dsSettings_AlarmFilters.Settings_AlarmFiltersDataTable dataTable;
                dsSettings_AlarmFilters.Settings_AlarmFiltersRow row;
                // Each string has at most one row, keyed by serial number, battery and string; an
                // existing first row is edited, otherwise a new one is added.
                foreach( StringBO socket in stringsForClone )
                {
                    // make the new row
                    dataTable = tableAdapter.GetData( serialNumber,
                        (short?)socket.Data.BatteryID,
                        (short?)socket.Data.ID );
                    row = null;
                    if( dataTable.Rows.Count > 0 )
                    {
                        row = dataTable.Rows[ 0 ] as dsSettings_AlarmFilters.Settings_AlarmFiltersRow;
                        row.BeginEdit();
                    }
                    else
                    {
                        row = dataTable.NewSettings_AlarmFiltersRow();
                        row.LinkerSerialNumber = serialNumber;
                        row.BatteryID = (short)socket.Data.BatteryID;
                        row.StringID = (short)socket.Data.ID;
                    }                    
                       

                    // cycle through the list of selected alarms, and conver to the underlying int storage
                    StringBuilder builder = new StringBuilder();
                    foreach( EventIdentifier id in m_view.Selected )
                    {
                        builder.AppendFormat( "{0},", (int)id.EventID );
                    }
                    // Removes the trailing comma; an empty selection is stored as an empty string.
                    if( builder.Length > 0 ) builder.Remove( builder.Length - 1, 1 );
                    row.SelectedAlarms = builder.ToString();

                    // set properties
                    row.AnalysisPeriod = (short)(int)m_view.AnalysisPeriod;
                    row.DateRangeFrom = m_view.DateRangeFrom;
                    row.DateRangeTo = m_view.DateRangeTo;
                    row.RowUpdDateTime = System.DateTime.Now;
                    row.RowUpdUser = System.Environment.UserName;

                    // update the row
                    if( dataTable.Rows.Count > 0 )
                    {
                        row.EndEdit();
                    }
                    else
                    {
                        dataTable.AddSettings_AlarmFiltersRow( row );
                    }
                    // The return count is not checked, so a save that changes no rows goes
                    // unreported.
                    int rows = tableAdapter.Update( row );
                }

                connection.Close();
            }
            catch(Exception ex )
            {
                Trace.WriteLine( "Exception in CAlarm_SettingsMod::UpdateView()" );
                Trace.WriteLine( ex.ToString() );
                return;
            }
        }

        /// <summary>
        /// Event model for the view requesting the command "Restore".
        /// </summary>
        private void m_view_OnRestore( object sender, EventArgs e )
        {
            // Restore simply reloads from the database, dropping unsaved changes in the view.
            UpdateView( m_selectedString );
        }

        /// <summary>
        /// Event model for the view requesting the command "Apply".
        /// </summary>
        private void m_view_OnApply( object sender, EventArgs e )
        {
            // The save handler calls UpdateData again, so the view is read twice on Apply.
            m_view.UpdateData();
            m_view_OnSave( sender, e );
        }        
    }
}
