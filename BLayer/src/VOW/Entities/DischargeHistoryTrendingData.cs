/*
 * Serializable entities for discharge history trending. DischargeHistoryFileData is a single
 * measurement point: the cell number, discharge ID, linker serial number, measurement type,
 * measured value and time of measurement. DischargeHistoryDetailDataSet groups such points under
 * one discharge ID. StringBO keeps a list of these sets for each battery string.
 */
using System;
using System.Collections.Generic;

namespace BLayer.VOW.Entities
{
	/// <summary>
	/// Data entity of a Discharge History Trending file.
	/// </summary>
	[Serializable]
    public class DischargeHistoryFileData
    {
        ushort m_CellNumber;
        ushort m_DischargeID;
        string m_LinkerSerialNumber;
        /// <summary>
        /// Says what kind of measurement MeasuredValue holds, so the two fields should be read
        /// together.
        /// </summary>
        EnumDischargeMeasType m_MeasuredType;
        float m_MeasuredValue;
        /// <summary>
        /// Holds DateTime.MinValue until it is set, because DateTime is a value type whose default
        /// is its minimum.
        /// </summary>
        DateTime m_MeasurementTime;

        public ushort CellNumber
        {
            get
            {
                return m_CellNumber;
            }
            set
            {
                m_CellNumber = value;
            }
        }
        public ushort DischargeID
        {
            get
            {
                return m_DischargeID;
            }
            set
            {
                m_DischargeID = value;
            }
        }
        public string LinkerSerialNumber
        {
            get
            {
                return m_LinkerSerialNumber;
            }
            set
            {
                m_LinkerSerialNumber = value;
            }
        }
        public EnumDischargeMeasType MeasuredType
        {
            get
            {
                return m_MeasuredType;
            }
            set
            {
                m_MeasuredType = value;
            }
        }
        public float MeasuredValue
        {
            get
            {
                return m_MeasuredValue;
            }
            set
            {
               m_MeasuredValue  = value;
            }
        }
        public DateTime MeasurementTime
        {
            get
            {
                return m_MeasurementTime;
            }
            set
            {
                m_MeasurementTime = value;
            }
        }
    }

    [Serializable]
    public class DischargeHistoryDetailDataSet
    {
        /// <summary>
        /// This is an int, while each point's DischargeID is a ushort. Copying a point's ID into it
        /// always widens without loss.
        /// </summary>
        public int DischargeID;
        /// <summary>
        /// No list is created here, so DataPoints returns null until a caller assigns one.
        /// </summary>
        List<DischargeHistoryFileData> m_dataPoints;
        public List<DischargeHistoryFileData> DataPoints
        {
            get
            {
                return m_dataPoints;
            }
            set
            {
                m_dataPoints = value;
            }
        }

    }
}
