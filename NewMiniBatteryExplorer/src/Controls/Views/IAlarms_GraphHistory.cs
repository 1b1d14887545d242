/*
 * Contract for a view that charts a list of alarm records under a title.
 */
using System.Collections.Generic;
using BLayer.VOW.Entities;

namespace NewMiniBatteryExplorer.Controls.Views
{
    public interface IAlarms_GraphHistory : IViewEx
    {
        List<CAlarmInfo> AlarmsInfo { get; set; }

        string ChartTitle { get; set; }
    }
}
