/*
 * Lists discharge measurement kinds.
 */
using System;
using System.Xml.Serialization;

namespace BLayer.VOW.Entities
{
    #region Defines

    [Serializable]
    public enum EnumDischargeMeasType
    {
        /// <summary>
        /// Values are single bits without a Flags attribute; 0x03 would mean cell voltage and
        /// temperature together.
        /// </summary>
        NotSpecified = 0x00,
        CellVoltage = 0x01,
        CellTemperature = 0x02,
        StrOverallVoltage = 0x04,
        StringCurrent = 0x08,
        StringAmbTemp = 0x10,
        InterTierVoltage = 0x20,
        InterCellVoltage = 0x40
    }

    #endregion //Defines
}
