/*
 * Alarm class: zero is critical, one is maintenance.
 */
namespace BLayer.VOW.Entities
{
    [System.SerializableAttribute()]
    public enum EnumStringAlarmMaintenance
    {
        Critical = 0,
        
        Maintenance = 1,
    }
}
