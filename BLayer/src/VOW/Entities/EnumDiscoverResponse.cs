/*
 * Discovery request outcomes: zero is complete, then active, error and timeout in order.
 */
namespace BLayer.VOW.Entities
{
    [System.SerializableAttribute()]
    public enum EnumDiscoverResponse
    {
        RequestComplete = 0,

        RequestActive = 1,

        RequestError = 2,

        RequestTimeout = 3,
    }
}
