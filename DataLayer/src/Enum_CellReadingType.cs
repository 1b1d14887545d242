/*
 * Kinds of cell reading; Unknown is zero, so an unset or default value reads as Unknown.
 */
namespace DataLayer
{
    public enum Enum_CellReadingType
    {
        Unknown = 0,
        Volt = 1,
        Temp = 2,
        ICVol = 3,
        ITVol = 4,
    }
}
