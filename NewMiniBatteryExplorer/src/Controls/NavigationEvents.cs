/*
 * Declares the handler delegates for navigation-tree selections, bar-chart and trend browsing,
 * slice selection, and list-view panel expand and close. Also lists the six system parameters that
 * can be selected.
 */
using System;
using System.Windows.Forms;
using CustomUIControls1;

namespace NewMiniBatteryExplorer.Controls
{
    public delegate void OnMainBatteryNodeSelectedHandler(object sender, MainBatteryEventArgs args);
    public delegate void OnBatteryStringNodeSelectedHandler(object sender, BatteryStringEventArgs args);
    public delegate void OnLocationMonitorNodeSelectedHandler(object sender, LocationMonitorEventArgs args);
    public delegate void OnCustomerRegionNodeSelectedHandler(object sender, CustomerRegionEventArgs args);
    public delegate void OnRegionLocationNodeSelectedHandler(object sender, RegionLocationEventArgs args);
    public delegate void OnStringAlarmNodeSelectedHandler(object sender, StringAlarmEventArgs args);
    /// <summary>
    /// Uses the same BatteryStringEventArgs as the battery-string node handler, so both kinds of
    /// subscriber receive the same argument type.
    /// </summary>
    public delegate void OnStringDischargesSelectedHandler(object sender, BatteryStringEventArgs args);
    public delegate void barChartEventHandler(object sender, BarChartEventArgs args);
    public delegate void SeaUrchinEventHandler(object sender, BrowsingTrendEventArgs args);
    public delegate void SeaUrchinSelSliceHandler(object sender, SelectedSliceArgs args);
    public delegate void ExpandListViewPanel(object sender, ExpandListViewPanelArgs e);
    /// <summary>
    /// Carries no data beyond plain EventArgs, unlike the expand delegate above, which passes its
    /// own args class.
    /// </summary>
    public delegate void ListViewPanelClose(object sender, EventArgs e);

    #region enums
    /// <summary>
    /// Two of the six parameters are ambient temperatures, one for each sensor.
    /// </summary>
    public enum EnumSelectSystemParameter
    {
        OverallVoltage,
        SummaryCurrent,
        FloatCurrent,
        RippleCurrent,
        AmbientTemp1,
        AmbientTemp2
    }
    #endregion
}
