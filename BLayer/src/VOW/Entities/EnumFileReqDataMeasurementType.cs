/*
 * Each measurement type is its own bit from 1 to 64, though no Flags attribute is declared, and
 * zero specifies no particular type.
 */
namespace BLayer.VOW.Entities
{
    [System.SerializableAttribute()]
    public enum EnumFileReqDataMeasurementType
    {
        NotSpecifiedForAllMeasuements = 0,

        CellVoltage = 1,

        CellTemperature = 2,

        StringOverallVoltage = 4,

        StringCurrent = 8,

        StringAmbientTemp = 16,

        IntertierVoltage = 32,

        InterCellVoltage = 64,
    }
}
