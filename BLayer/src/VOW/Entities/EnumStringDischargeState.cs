/*
 * Discharge state starts at 1, so a default value of 0 matches no member.
 */
namespace BLayer.VOW.Entities
{
    [System.SerializableAttribute()]
    public enum EnumStringDischargeState
    {
        NoInProgress = 1,

        InProgress = 2,
    }
}
