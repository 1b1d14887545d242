/*
 * Commissioning status: zero is not commissioned, one is commissioned.
 */
namespace BLayer.VOW.Entities
{
    [System.SerializableAttribute()]
    public enum EnumStringCommissionedStatus
    {
        NotCommissioned = 0,

        Commissioned = 1,
    }
}
