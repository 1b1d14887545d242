/*
 * Configuration action switch: zero is disabled, one is enabled.
 */
namespace BLayer.VOW.Entities
{
    [System.SerializableAttribute()]
    public enum EnumSamCfgAction
    {
        Disabled = 0,

        Enabled = 1,
    }
}
