/*
 * Request describing a string resistance test: the action, the test frequency, and the string ID,
 * string MMX and battery ID. The parameterless constructor leaves every field at its default, so
 * both enums hold their zero value. The five-argument constructor fills all fields through the
 * property setters.
 */
using System;
using BLayer.VOW.Entities;

namespace BLayer.HW.HardwareStartupConfig
{
    public class StringResistanceTestReq : CAbsHWRequest
    {
        #region Member Variables

        private Enum_StringResistanceTestAction m_rTestAction;
        private Enum_StringResistanceTestFrequency m_rTestFrequency;
        private UInt16 m_stringID;
        private UInt16 m_stringMMX;
        private UInt16 m_batteryID;

        #endregion
        #region Constructors

        /// <summary>
        /// Default Constructor
        /// </summary>
        public StringResistanceTestReq()
        {
           
        }
        /// <summary>
        /// Test constructor
        /// </summary>
        public StringResistanceTestReq(Enum_StringResistanceTestAction testAction,
       Enum_StringResistanceTestFrequency testFreq,
       UInt16 stringID, UInt16 stringMMX, UInt16 batteryID)
        {
            // The parameter order is action, frequency, string ID, string MMX, battery ID. The
            // three UInt16 arguments can be swapped at a call site without a compile error, so
            // check their order there. The setters only store values, so the order of these
            // assignments has no effect.
            BatteryID = batteryID;
            StringID = stringID;
            StringMMX = stringMMX;
            ResistanceTestAction = testAction;
            ResistanceTestFrequency = testFreq;
        }
        #endregion

        #region Property Definitions

        public UInt16 BatteryID
        {
            get { return m_batteryID; }
            set { m_batteryID = value; }
        }
        public UInt16 StringID
        {
            get { return m_stringID; }
            set { m_stringID = value; }
        }
        public UInt16 StringMMX
        {
            get { return m_stringMMX; }
            set { m_stringMMX = value; }
        }
        public Enum_StringResistanceTestAction ResistanceTestAction
        {
            get { return m_rTestAction; }
            set { m_rTestAction = value; }
        }
        public Enum_StringResistanceTestFrequency ResistanceTestFrequency
        {
            get { return m_rTestFrequency; }
            set { m_rTestFrequency = value; }
        }
        #endregion
    }

    
}
