/*
 * Alarm latching choice: zero is unlatched, one is latched.
 */
namespace BLayer.VOW.Entities
{
    [System.SerializableAttribute()]
    public enum EnumStringAlarmConfigLatching
    {
        UnLatched = 0,
        
        Latched = 1,
    }
}
