using System;

namespace NewMiniBatteryExplorer.Controls
{
    /// <summary>
    /// Asks the host of a bar chart to open its cell watch list with the given cell (0-based).
    /// </summary>
    public class ExpandListViewPanelArgs : EventArgs
    {
        private int _CellIndex;

        public ExpandListViewPanelArgs(int CellIndex)
        {
            _CellIndex = CellIndex;
        }

        public int CellIndex
        {
            get { return _CellIndex; }
        }
    }
}
