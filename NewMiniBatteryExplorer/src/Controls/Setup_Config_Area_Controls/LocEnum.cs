/*
 * Two location kinds: a location, or a customer or region.
 */
namespace NewMiniBatteryExplorer.Controls.Setup_Config_Area_Controls
{
    public enum LocEnum
    {
        LOCATION,
        CUSTOMER_OR_REGION
    }  
}
