/*
 * Fills a historical-alarms chart view for one battery string. UpdateView stores the string and
 * asks the alarms module for its historical alarms. It hands those to the view with a title built
 * from the string name and alarm count, then tells the view to redraw. A null string clears the
 * view's alarms and title instead. Any exception is written to trace output and swallowed, so the
 * view may be left partly updated.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Gigasoft.ProEssentials.Enums;
using BLayer.VOW.Entities;
using BLayer.Misc;

namespace NewMiniBatteryExplorer.Controls.Views
{
    public class CAlarms_GraphHistoryMod
    {
        IAlarms_GraphHistory m_view;
        CAlarms_Mod m_alarmsMod;

        StringBO m_selectedString;

        public CAlarms_GraphHistoryMod(IAlarms_GraphHistory view, CAlarms_Mod alarmsMod)
        {
            m_view = view;
            m_alarmsMod = alarmsMod;
        }
        public IAlarms_GraphHistory View { get => m_view; }

        public void UpdateView(StringBO selectedString)
        {
            try
            {
                m_selectedString = selectedString;

                if (null == selectedString)
                {
                    // nothing can be done without proper data.
                    ClearViewData();
                    return;
                }


                List<CAlarmInfo> alarms = m_alarmsMod.GetHistoricalAlarmsForView(selectedString);

                m_view.AlarmsInfo = alarms;
                // The count is read back from the view after assignment, giving for example
                // "Battery String: <name> Total Alarms: 3".
                m_view.ChartTitle = String.Format("Battery String: {0} Total Alarms: {1}",
                                                    m_selectedString.Data.Name,
                                                    m_view.AlarmsInfo.Count);

                m_view.UpdateView();
            }
            catch (System.Exception e)
            {
                // log our exception and move on
                System.Diagnostics.Trace.WriteLine("Exception in CAlarms_GraphicalHistoryMod::UpdateView()");
                System.Diagnostics.Trace.WriteLine(e.Message);
            }
        }

        private void ClearViewData()
        {
            m_selectedString = null;
            // Empties whatever list the view holds in place rather than replacing it, so this
            // needs AlarmsInfo to be non-null.
            m_view.AlarmsInfo.Clear();
            m_view.ChartTitle = "";
            
            m_view.UpdateView();
        }
    }
}
