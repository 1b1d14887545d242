/*
 * Tracks the state of one discharge summary row. The row index and state are set by the
 * constructor. The discharge ID and start time stay at 0 and DateTime.MinValue until internal code
 * assigns them.
 */
using BLayer.VOW.Entities;

namespace NewMiniBatteryExplorer.Controls.Views
{
    public class DischargeSummaryRowState
    {
        internal int m_rowIdx;
        internal Enum_DischargeSummaryRowState m_state;
        internal ushort m_dischargeID;
        internal System.DateTime m_currentStartTime;

        internal DischargeSummaryRowState(int rowIdx, Enum_DischargeSummaryRowState state)
        {
            m_rowIdx = rowIdx;
            m_state = state;
        }
    }
}
