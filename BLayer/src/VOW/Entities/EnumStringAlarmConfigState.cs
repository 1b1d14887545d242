/*
 * Alarm enable state: zero is disabled, one is enabled.
 */
namespace BLayer.VOW.Entities
{
    [System.SerializableAttribute()]
    public enum EnumStringAlarmConfigState 
    {
        Disabled = 0,
        
        Enabled = 1,
    }
}
