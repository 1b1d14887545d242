/*
 * Monitor switch: zero is disabled, one is enabled.
 */
namespace BLayer.VOW.Entities
{
    [System.SerializableAttribute()]
    public enum EnumMonitorEnable
    {
        Disabled = 0,

        Enabled = 1,
    }
}
