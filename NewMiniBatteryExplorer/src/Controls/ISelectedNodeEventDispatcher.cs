/*
 * Lists six node-selection events a dispatcher exposes. Each is typed by a handler delegate
 * declared in this namespace, and each handler has its own event-args class.
 */
namespace NewMiniBatteryExplorer.Controls
{
    public interface ISelectedNodeEventDispatcher
    {
        event OnMainBatteryNodeSelectedHandler OnMainBatteryNodeSelected;
        event OnBatteryStringNodeSelectedHandler OnBatteryStringNodeSelected;
        event OnLocationMonitorNodeSelectedHandler OnLocationMonitorNodeSelected;
        event OnCustomerRegionNodeSelectedHandler OnCustomerRegionNodeSelected;
        event OnRegionLocationNodeSelectedHandler OnRegionLocationNodeSelected;
        event OnStringAlarmNodeSelectedHandler OnStringAlarmNodeSelected;
    }
}
