/*
 * Feeds a view with the historical alarms of one selected battery string and keeps the view's
 * chart and grid titles in step with that data. The constructor puts the view into historical
 * string mode and subscribes to its events. UpdateView then pulls the alarm list from the shared
 * CAlarms_Mod, pushes the list and both titles into the view and asks it to redraw. A null string
 * clears the view instead. Changing the alarm type in the view rewrites only the grid title, not
 * the data.
 */
using System;
using System.Collections.Generic;
using BLayer.VOW.Entities;
using System.Diagnostics;

namespace NewMiniBatteryExplorer.Controls.Views
{
  /// <summary>
  /// Mod class that controls the functionality of the CAlarms_TabularHistory customization.
  /// </summary>
  public class CAlarms_TabularHistoryMod
  {
    #region Member Data

    //Our one display view
    IAlarms_Active m_view;

    /// <summary>
    /// The string last passed to UpdateView, or null once the view has been cleared; its name goes
    /// into the chart title.
    /// </summary>
    private StringBO m_selectedString;

    private CAlarms_Mod m_alarmsMod;

    #endregion

    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="CAlarms_TabularHistoryMod"/> class.
    /// </summary>
    /// <param name="view">The view.</param>
    public CAlarms_TabularHistoryMod(IAlarms_Active view, CAlarms_Mod alarmsMod)
    {
      m_view = view;
      m_alarmsMod = alarmsMod;
      // The view is switched to historical mode through the parameter before the event handlers
      // are hooked up below.
      view.ViewMode = Enum_AlarmsViewMode.HistoricalStringAlarms;

      m_view.OnSelectedAlarmType += new EventHandler(m_view_OnSelectedAlarmType);
      m_view.OnViewTrend += new EventHandler(m_view_OnViewTrend);
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets the view.
    /// </summary>
    /// <value>The view.</value>
    public IAlarms_Active View
    {
      get { return m_view; }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Updates the view.
    /// </summary>
    /// <param name="selectedString">The selected string.</param>
    public void UpdateView(StringBO selectedString)
    {
      try
      {
        m_selectedString = selectedString;
        if (selectedString == null)
        {
          ClearViewData();
          return;
        }

        // The list must be assigned to the view before the titles are built, because both the
        // chart title and SetAlarmsGridTitle read AlarmsInfo.Count from the view.
        List<CAlarmInfo> alarms = m_alarmsMod.GetHistoricalAlarmsForView(selectedString);

        m_view.AlarmsInfo = alarms;

        // For a string named A1 with 3 alarms this reads "Battery String: A1 Total Alarms: 3".
        m_view.ChartTitle = string.Format("Battery String: {0} Total Alarms: {1}", this.m_selectedString.Data.Name, m_view.AlarmsInfo.Count);
        SetAlarmsGridTitle();
        m_view.UpdateView();
      }
      catch (Exception exp)
      {
        Trace.WriteLine("Exception in CAlarms_TabularHistoryMod::UpdateView()");
        Trace.WriteLine(exp.Message);
      }

    }

    private void ClearViewData()
    {
      m_selectedString = null;
      // The view's list is emptied in place, so the grid title set next sees a count of 0 and
      // becomes "no alarms".
      m_view.AlarmsInfo.Clear();
      m_view.ChartTitle = "";
      SetAlarmsGridTitle();
      m_view.UpdateView();
    }

    void m_view_OnSelectedAlarmType(object sender, EventArgs e)
    {
      //update the title
      SetAlarmsGridTitle();
    }
    void m_view_OnViewTrend(object sender, EventArgs e)
    {

    }

    private void SetAlarmsGridTitle() 
    {
      // An empty list gives "no alarms" whatever type is selected; otherwise the title names the
      // selected type, or all alarms.
      if (m_view.AlarmsInfo.Count > 0)
      {
        if (this.m_view.SelectedAlarmType == Enum_EventIdentifier.AllAlarms)
        {
          m_view.GridTitle = "All alarms";
        }
        else
        {
          m_view.GridTitle = string.Format("Alarm type: {0}", CAlarmInfo.GetAlarmTypeText(this.m_view.SelectedAlarmType));
        }
      }
      else
      {
        m_view.GridTitle = "no alarms";
      }
    }
    #endregion
  }
}
