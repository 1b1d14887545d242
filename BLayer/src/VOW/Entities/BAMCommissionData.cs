/*
 * Holds the commissioning results for one BAM node: six EnumCommissionState flags, two cell
 * numbers and two readings, each exposed through a get/set property. The cell temperature reading
 * is stored unconverted. The commissionReadingCellTemperature property converts it through
 * UserPreferences on every read and write, while commissionReadingCellTemperature_Hw reads and
 * writes the stored value as is. Clone copies every field into a new instance.
 */
using System;
using BLayer.Misc;

namespace BLayer.VOW.Entities
{
    /// <summary>
    /// Serializable lets the runtime serializers write every private field, including the
    /// unconverted temperature, and the class can be passed wherever an IVOWNodeData is expected.
    /// </summary>
    [Serializable]
    public class BAMCommissionData:IVOWNodeData,ICloneable
    {
        EnumCommissionState m_commissionState;
        EnumCommissionState m_commissionTotalCellCount;
        EnumCommissionState m_commissionCellsMonitored;
        EnumCommissionState m_commissionLastResistanceTestResults;
        EnumCommissionState m_commissionCellVoltage;
        EnumCommissionState m_commissionCellTemperature;
        ushort m_commissionCellNumberVoltage;
        ushort m_commissionCellNumberTemperature;
        float m_commissionReadingCellVoltage;
        float m_commissionReadingCellTemperature;
        
        /// <summary>
        /// Only the overall state is set here; the other five state fields keep the enum's default
        /// value and the numeric fields start at zero.
        /// </summary>
        public BAMCommissionData()
        {
            // initial state is UNCHECKED
            m_commissionState = EnumCommissionState.Unchecked;
        }

        public EnumCommissionState commissionState
        {
            get { return m_commissionState; }
            set { m_commissionState = value; }
        }

        public EnumCommissionState commissionTotalCellCount
        {
            get { return m_commissionTotalCellCount; }
            set { m_commissionTotalCellCount = value; }
        }

        public EnumCommissionState commissionLastResistanceTestResults
        {
            get { return m_commissionLastResistanceTestResults; }
            set { m_commissionLastResistanceTestResults = value; }
        }

        public EnumCommissionState commissionCellsMonitored
        {
            get { return m_commissionCellsMonitored; }
            set { m_commissionCellsMonitored = value; }
        }

        public EnumCommissionState commissionCellVoltage
        {
            get { return m_commissionCellVoltage; }
            set { m_commissionCellVoltage = value; }
        }

        public EnumCommissionState commissionCellTemperature
        {
            get { return m_commissionCellTemperature; }
            set { m_commissionCellTemperature = value; }
        }

        public ushort commissionCellNumberVoltage
        {
            get { return m_commissionCellNumberVoltage; }
            set { m_commissionCellNumberVoltage = value; }
        }

        public ushort commissionCellNumberTemperature
        {
            get { return m_commissionCellNumberTemperature; }
            set { m_commissionCellNumberTemperature = value; }
        }

        public float commissionReadingCellVoltage
        {
            get { return m_commissionReadingCellVoltage; }
            set { m_commissionReadingCellVoltage = value; }
        }

        /// <summary>
        /// Reads pass the stored field to GetConvertedTemperature and writes store the result of
        /// SetConvertedTemperature, both with false as the second argument. Code that already holds
        /// an unconverted value should use commissionReadingCellTemperature_Hw so it is not
        /// converted twice.
        /// </summary>
        public float commissionReadingCellTemperature
        {
            get { return (float)BLayer.Misc.UserPreferences.Instance.GetConvertedTemperature(m_commissionReadingCellTemperature, false); }
            set { m_commissionReadingCellTemperature = (float)BLayer.Misc.UserPreferences.Instance.SetConvertedTemperature(value, false); }
        }

        /// <summary>
        /// Reads and writes the stored temperature with no unit conversion.
        /// </summary>
        public float commissionReadingCellTemperature_Hw
        {
            get { return m_commissionReadingCellTemperature; }
            set { m_commissionReadingCellTemperature = value; }
        }


        /// <summary>
        /// The object initializer runs after the constructor, so this instance's state replaces the
        /// Unchecked value set there. The temperature is copied as its field, so no conversion
        /// takes place.
        /// </summary>
        public object Clone()
        {
            return new BAMCommissionData()
            {
                m_commissionState=m_commissionState,
                m_commissionTotalCellCount=m_commissionTotalCellCount,
                m_commissionCellsMonitored=m_commissionCellsMonitored,
                m_commissionLastResistanceTestResults=m_commissionLastResistanceTestResults,
                m_commissionCellVoltage=m_commissionCellVoltage,
                m_commissionCellTemperature=m_commissionCellTemperature,
                m_commissionCellNumberVoltage=m_commissionCellNumberVoltage,
                m_commissionCellNumberTemperature=m_commissionCellNumberTemperature,
                m_commissionReadingCellVoltage=m_commissionReadingCellVoltage,
                m_commissionReadingCellTemperature=m_commissionReadingCellTemperature
            };
        }
    }

}
