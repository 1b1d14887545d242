/*
 * Numbers alarm and event kinds with explicit values from 1 to 19, covering ambient, string and
 * cell measurements and discharge.
 */
namespace BLayer.Misc
{
    public enum AlarmEventIdentifier
    {
        /// <summary>
        /// Zero is the default of an unset field, so NA is what an uninitialized identifier reads
        /// as.
        /// </summary>
        NA = 0,
        LOW_AMBIENT_TEMPERATURE1 = 1,
        LOW_AMBIENT_TEMPERATURE2 = 2,
        HIGH_AMBIENT_TEMPERATURE1 = 3,
        HIGH_AMBIENT_TEMPERATURE2 = 4,
        LOW_OVERALL_VOLTAGE = 5,
        HIGH_OVERALL_VOLTAGE = 6,
        HIGH_STRING_CURRENT = 7,
        LOW_FLOAT_CURRENT = 8,
        HIGH_FLOAT_CURRENT = 9,
        HIGH_RIPPLE_CURRENT = 10,
        HIGH_INTERTIER_RESISTANCE = 11,
        LOW_CELL_VOLTAGE = 12,
        HIGH_CELL_VOLTAGE = 13,
        LOW_CELL_TEMPERATURE = 14,
        HIGH_CELL_TEMPERATURE = 15,
        LOW_CELL_RESISTANCE = 16,
        HIGH_CELL_RESISTANCE = 17,
        HIGH_INTER_CELL_RESISTANCE = 18,
        DISCHARGE_DETECTED = 19,


    }
}
