/*
 * Numbers alarm severities with explicit values, Critical at 1 through Normal at 4.
 */
namespace BLayer.Misc
{
    public enum AlarmSeverity
    {
        Critical = 1,
        Major = 2,
        Minor = 3,
        Normal = 4
    }
}
