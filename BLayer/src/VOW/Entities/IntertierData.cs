using System;

namespace BLayer.VOW.Entities
{
    /// <summary>
    /// Custom type class that holds all intertier measurement values.
    /// </summary>
    [Serializable]
    public class IntertierData : IVOWNodeData, ICloneable
    {
        /// <summary>
        /// Raw MMX value of the battery node. It is stored as given; no range check is applied.
        /// </summary>
        private UInt16 m_battery_mmx;
        /// <summary>
        /// MMX of a battery node.
        /// </summary>
        public UInt16 Battery_MMX
        {
            get { return m_battery_mmx; }
            set { m_battery_mmx = value; }
        }

        /// <summary>
        /// Raw MMX value of the string node, stored as given.
        /// </summary>
        private UInt16 m_string_mmx;
        /// <summary>
        /// MMX of a string node.
        /// </summary>
        public UInt16 String_MMX
        {
            get { return m_string_mmx; }
            set { m_string_mmx = value; }
        }

        /// <summary>
        /// Raw MMX value of the intertier node, stored as given.
        /// </summary>
        private UInt16 m_intertier_mmx;
        /// <summary>
        /// MMX of an intertier node.
        /// </summary>
        public UInt16 Intertier_MMX
        {
            get { return m_intertier_mmx; }
            set { m_intertier_mmx = value; }
        }

        /// <summary>
        /// ID for Battery.
        /// </summary>
        private UInt16 m_val_it_batteryID = 0;
        /// <summary>
        /// Index of battery
        /// </summary>
        public UInt16 BatteryID
        {
            get { return m_val_it_batteryID; }
            set { m_val_it_batteryID = value; }
        }

        /// <summary>
        /// ID for String.
        /// </summary>
        private UInt16 m_val_it_stringID = 0;
        /// <summary>
        /// Index of a string.
        /// </summary>
        public UInt16 StringID
        {
            get { return m_val_it_stringID; }
            set { m_val_it_stringID = value; }
        }

        /// <summary>
        /// ID for BAM Node.
        /// </summary>
        private UInt16 m_val_it_BAM_NODE_ID = 0;
        /// <summary>
        /// Index of a bam node.
        /// </summary>
        public UInt16 BAM_NODE_ID
        {
            get { return m_val_it_BAM_NODE_ID; }
            set { m_val_it_BAM_NODE_ID = value; }
        }

        /// <summary>
        /// ID for BAM Cell.
        /// </summary>
        private UInt16 m_val_it_BAM_Cell_ID = 0;
        /// <summary>
        /// Index of a bam cell.
        /// </summary>
        public UInt16 BAM_Cell_ID
        {
            get { return m_val_it_BAM_Cell_ID; }
            set { m_val_it_BAM_Cell_ID = value; }
        }

        /// <summary>
        /// ID for InterTier.
        /// </summary>
        private UInt16 m_val_it_InterTierID = 0;
        /// <summary>
        /// Index of an intertier.
        /// </summary>
        public UInt16 InterTierID
        {
            get { return m_val_it_InterTierID; }
            set { m_val_it_InterTierID = value; }
        }


        /// <summary>
        /// Event: High InterTier Resistance.
        /// </summary>
        private UInt16 m_evt_it_highInterTierResistance = 0;
        /// <summary>
        /// Maintenance Event: High InterTier Resistance.
        /// </summary>
        public UInt16 Event_HighInterTierResistance
        {
            get { return m_evt_it_highInterTierResistance; }
            set { m_evt_it_highInterTierResistance = value; }
        }

        /// <summary>
        /// Event: Discharge InterTier Voltage.
        /// </summary>
        private UInt16 m_evt_it_dischargeInterTierVoltage = 0;
        /// <summary>
        /// Maintenance Event: Discharge InterTier Voltage.
        /// </summary>
        public UInt16 Event_DischargeInterTierVoltage
        {
            get { return m_evt_it_dischargeInterTierVoltage; }
            set { m_evt_it_dischargeInterTierVoltage = value; }
        }    

        /// <summary>
        /// Threshold: InterTier Resistance High Threshold.
        /// </summary>
        private UInt16 m_val_it_interTierResistanceHighThreshold = 0;
        /// <summary>
        /// Warning Threshold: InterTier Resistance High Threshold.
        /// </summary>
        public UInt16 InterTierResistanceHighThreshold
        {
            get { return m_val_it_interTierResistanceHighThreshold; }
            set { m_val_it_interTierResistanceHighThreshold = value; }
        
        }

        /// <summary>
        /// Threshold: InterTier Voltage Discharge Threshold.
        /// </summary>
        private UInt16 m_val_it_ep_interTierVoltageDischargeThreshold = 0;
        /// <summary>
        /// Warning Threshold: InterTier Voltage Discharge Threshold.
        /// </summary>
        public UInt16 InterTierVoltageDischargeThreshold
        {
            get { return m_val_it_ep_interTierVoltageDischargeThreshold; }
            set { m_val_it_ep_interTierVoltageDischargeThreshold = value; }
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public IntertierData()
        {
            // Every member already starts at zero from its field initializer. Resetting them here
            // keeps the defaults in one visible place, so a maintainer who changes an initializer
            // should change this list too.
            m_battery_mmx = 0;
            m_string_mmx = 0;
            m_intertier_mmx = 0;
            
            m_val_it_batteryID = 0;
            m_val_it_stringID = 0;
            m_val_it_BAM_NODE_ID = 0;
            m_val_it_BAM_Cell_ID = 0;
            m_val_it_InterTierID = 0;
           
            // Event flags and thresholds start at zero. Until they are set, a new instance reports
            // no events and has zero thresholds.
            m_evt_it_highInterTierResistance = 0;
            m_evt_it_dischargeInterTierVoltage = 0;
            m_val_it_interTierResistanceHighThreshold = 0;
            m_val_it_ep_interTierVoltageDischargeThreshold = 0;

            // The diagnostic voltage is the only float in this class. Every other measurement and
            // threshold is held as an unsigned 16-bit value in the range 0..65535.
            m_Diag_IT_Voltage = 0;
            m_Diag_IT_Resistance = 0;

        }

        /// <summary>
        /// Discharge voltage kept as a float. Unlike the UInt16 members it can hold fractional and
        /// negative values.
        /// </summary>
        private float m_Diag_IT_Voltage = 0;

        /// <summary>
        /// Discharge Test measurement - InterTier Voltage
        /// </summary>
        public float Diag_IT_Voltage
        {
            get { return m_Diag_IT_Voltage; }
            set { m_Diag_IT_Voltage = value; }
        }
	
        /// <summary>
        /// Discharge resistance is an unsigned 16-bit integer, so a value above 65535 cannot be
        /// stored here.
        /// </summary>
        private UInt16 m_Diag_IT_Resistance = 0;

        /// <summary>
        /// Discharge Test measurement - InterTier Resistance
        /// </summary>
        public UInt16 Diag_IT_Resistance
        {
            get { return m_Diag_IT_Resistance; }
            set { m_Diag_IT_Resistance = value; }
        }


        #region ICloneable Members

        /// <summary>
        /// return a clone data (deep copy).
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // Every field is a UInt16, float or value-type ID, so copying them one by one gives a
            // copy that shares nothing with the source. A field added to the class must also be
            // added here, or clones will silently carry its default value.
            return new IntertierData()
            {
                m_intertier_mmx = this.m_intertier_mmx,                
                m_battery_mmx = this.m_battery_mmx,
                m_string_mmx = this.m_string_mmx,
                m_val_it_batteryID  = this.m_val_it_batteryID,
                m_val_it_stringID  = this.m_val_it_stringID,
                m_val_it_BAM_NODE_ID  = this.m_val_it_BAM_NODE_ID,
                m_val_it_BAM_Cell_ID  = this.m_val_it_BAM_Cell_ID,
                m_val_it_InterTierID  = this.m_val_it_InterTierID,
                m_evt_it_highInterTierResistance = this.m_evt_it_highInterTierResistance,             
                m_evt_it_dischargeInterTierVoltage  = this.m_evt_it_dischargeInterTierVoltage,                 
                m_val_it_interTierResistanceHighThreshold  = this.m_val_it_interTierResistanceHighThreshold,               
                m_val_it_ep_interTierVoltageDischargeThreshold  = this.m_val_it_ep_interTierVoltageDischargeThreshold,
                m_Diag_IT_Voltage = this.m_Diag_IT_Voltage,
                m_Diag_IT_Resistance = this.m_Diag_IT_Resistance
            };
        }

        #endregion
    }



}
