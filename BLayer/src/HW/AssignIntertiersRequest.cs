/*
 * Request object holding two lists of cells, those selected and those deselected, for the hardware
 * layer to act on.
 */
using System.Collections.Generic;
using BLayer.VOW.Entities;

namespace BLayer.HW
{
    namespace HardwareStartupConfig
    {
        public class AssignIntertiersRequest : CAbsHWRequest
        {
            /// <summary>
            /// The constructor creates neither list, so both stay null until a caller assigns them,
            /// and readers must check for null.
            /// </summary>
            private List<CellBO> m_cellSelected;
            private List<CellBO> m_cellDeSelected;

            public AssignIntertiersRequest()
                : base()
            {
            }

            public List<CellBO> CellSelected
            {
                get { return m_cellSelected; }
                set { m_cellSelected = value; }
            }

            public List<CellBO> CellDeSelected
            {
                get { return m_cellDeSelected; }
                set { m_cellDeSelected = value; }
            }
        } // end class
    } // end namespace
} // end BLayer
