using System;

namespace BLayer.VOW.Entities
{
    /// <summary>
    /// Custom type class that holds file request for discharge measurements.
    /// </summary>
    [Serializable]
    public class FileRequestData : IVOWNodeData, ICloneable
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public FileRequestData()
        {
            // Both file names default to an empty string rather than null. Callers can then test
            // their length without a null check.
            m_val_bds_dischargeID = 0;
            // A new request defaults to the "not specified" measurement type until a caller picks
            // string, battery or another type.
            m_st_bds_measuredType = EnumFileReqDataMeasurementType.NotSpecifiedForAllMeasuements;
            m_str_bds_tempDischargeFilename = "";

            m_val_bds_stringID = 0;
            m_str_bds_tempStringFilename = "";
        }

        /// <summary>
        /// ID for Discharge
        /// </summary>
        private UInt16 m_val_bds_dischargeID = 0;
        /// <summary>
        /// Index of a Discharge
        /// </summary>
        public UInt16 DisCharID
        {
            get { return m_val_bds_dischargeID; }
            set { m_val_bds_dischargeID = value; }
        }

        /// <summary>
        /// File Name for Temporary Discharge File to Save
        /// </summary>
        private string  m_str_bds_tempDischargeFilename = "";
        /// <summary>
        /// File Name for Temporary Discharge File to Save (with full path)
        /// </summary>
        public string Filename_TempDischarge
        {
            // Holds whatever path the caller assigns. No check is made here that the path exists
            // or is well formed.
            get { return m_str_bds_tempDischargeFilename; }
            set { m_str_bds_tempDischargeFilename = value; }
        }


        /// <summary>
        /// ID for String
        /// </summary>
        private UInt16 m_val_bds_stringID = 0;
        /// <summary>
        /// Index of a String
        /// </summary>
        public UInt16 StringID
        {
            get { return m_val_bds_stringID; }
            set { m_val_bds_stringID = value; }
        }

        /// <summary>
        /// File Name for Temporary String Discharge File to Save
        /// </summary>
        private string  m_str_bds_tempStringFilename = "";
        /// <summary>
        /// File Name for  Temporary String Discharge File to Save (with full path)
        /// </summary>
        public string Filename_TempString
        {
            // Holds whatever path the caller assigns. It is independent of the discharge file name
            // above.
            get { return m_str_bds_tempStringFilename; }
            set { m_str_bds_tempStringFilename = value; }
        }

        /// <summary>
        /// Measurement Type (differentiator for string/battery/etc...)
        /// </summary>
        private EnumFileReqDataMeasurementType  m_st_bds_measuredType;
        /// <summary>
        /// Measurement Type (differentiator for string/battery/etc...)
        /// </summary>
        public EnumFileReqDataMeasurementType MeasurementType
        {
            get { return m_st_bds_measuredType; }
            set { m_st_bds_measuredType = value; }
        }

        #region ICloneable Members

        /// <summary>
        /// returns a deep copy of this class.
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // The members are value types, an enum and strings, which cannot be modified once
            // created. A member-wise copy is therefore independent of the source. New fields must
            // be listed here as well.
            return new FileRequestData()
            {
                m_val_bds_dischargeID = this.m_val_bds_dischargeID,
                m_st_bds_measuredType = this.m_st_bds_measuredType,
                m_str_bds_tempDischargeFilename = this.m_str_bds_tempDischargeFilename,
                m_val_bds_stringID = this.m_val_bds_stringID,
                m_str_bds_tempStringFilename = this.m_str_bds_tempStringFilename
            };
        }

        #endregion
    }


}
