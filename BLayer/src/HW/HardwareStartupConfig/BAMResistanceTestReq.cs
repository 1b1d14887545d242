/*
 * Request carrying a BAM node ID and the resistance test action to apply to it. The one-argument
 * constructor sets the action to EnumBamResistanceTest.Stop, and the two-argument one takes the
 * action from the caller. Both properties stay writable afterwards, so a handler sees whatever
 * values were set last.
 */
using System;
using BLayer.VOW.Entities;

namespace BLayer.HW.HardwareStartupConfig
{
    public class BAMResistanceTestReq : CAbsHWRequest
    {
        #region Member Variables

        private EnumBamResistanceTest m_rTestAction;
        private UInt16 m_BAM_NODE_ID;

        #endregion
        #region Constructors

        /// <summary>
        /// BAMRTestAction Constructor
        /// </summary>
        /// <param name="BAM_NODE_ID"></param>
        /// <remarks>
        ///  Default Action = Stop
        /// </remarks>
        public BAMResistanceTestReq(UInt16 BAM_NODE_ID)
        {
            m_BAM_NODE_ID = BAM_NODE_ID;
            // Stop is the default, so a request built from only a node ID carries the Stop action.
            m_rTestAction = EnumBamResistanceTest.Stop;
        }
        /// <summary>
        /// Takes the action from the caller; neither the node ID nor the action value is checked
        /// here.
        /// </summary>
        public BAMResistanceTestReq(UInt16 BAM_NODE_ID, EnumBamResistanceTest action)
        {
            m_BAM_NODE_ID = BAM_NODE_ID;
            m_rTestAction = action;
        }
        #endregion
        #region Property Definitions

        public EnumBamResistanceTest ResistanceTestAction
        {
            get { return m_rTestAction; }
            set { m_rTestAction = value; }
        }
        public UInt16 BAM_NODE_ID
        {
            get { return m_BAM_NODE_ID; }
            set { m_BAM_NODE_ID = value; }
        }

        #endregion

    }


}
