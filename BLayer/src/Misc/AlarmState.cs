/*
 * Names the alarm event states: start, acknowledge, reset and normal, numbered 0 to 3.
 */
namespace BLayer.Misc
{
    public enum AlarmState
    {
        EVENT_START,
        EVENT_ACKNOWLEDGE,
        EVENT_RESET,
        EVENT_NORMAL 
    }
}
