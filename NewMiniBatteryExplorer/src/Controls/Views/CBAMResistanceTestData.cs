/*
 * Holds one resistance test record: two integer identifiers and six float measurements, each set
 * to zero by the constructor and read or written through a property that only wraps its field,
 * with no range checks.
 */
using System;

namespace NewMiniBatteryExplorer.Controls.Views
{
    public class CBAMResistanceTestData
    {
        private int m_ChannelNum;
        private int m_CellJarNum;
        private float m_Voltage;
        private float m_Temperature;
        private float m_Resistance;
        private float m_ICResistance;
        private float m_ITResistance;
        private float m_TestCurrent;

        // constructors 
        public CBAMResistanceTestData() { 
            m_ChannelNum = 0;
            m_CellJarNum = 0;
            m_Voltage = 0.0F;
            m_Temperature = 0.0F;
            m_Resistance = 0.0F;
            m_ICResistance = 0.0F;
            m_ITResistance = 0.0F;
            m_TestCurrent = 0.0F;
            
            return;
        }
        // public methods to set and retrieve member variables
        public int ChannelNum
        {
            get {return m_ChannelNum;}
            set {m_ChannelNum = value;}
        }
        public int CellJarNum
        {
            get { return m_CellJarNum; }
            set { m_CellJarNum = value; }
        }
        /// <summary>
        /// Single is the same type as float, so each Single property reads and writes its float
        /// field directly with no conversion.
        /// </summary>
        public Single Voltage
        {
            get { return m_Voltage; }
            set { m_Voltage = value; }
        }
        public Single Temperature
        {
            get { return m_Temperature; }
            set { m_Temperature = value; }
        }
        public Single Resistance
        {
            get { return m_Resistance; }
            set { m_Resistance = value; }
        }
        public Single ICResistance
        {
            get { return m_ICResistance; }
            set { m_ICResistance = value; }
        }
        public Single ITResistance
        {
            get { return m_ITResistance; }
            set { m_ITResistance = value; }
        }
        public Single TestCurrent
        {
            get { return m_TestCurrent; }
            set { m_TestCurrent = value; }
        }
    }
}
