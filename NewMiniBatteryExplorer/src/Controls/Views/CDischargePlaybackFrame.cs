/*
 * Holds one frame of discharge playback: per-cell voltage and temperature readings, the min, max
 * and average of each with the cell numbers where the extremes occur, and string-level readings.
 * The constructor builds both cell arrays with numbered cells and a fresh string-data object.
 * Every other member is a plain get/set accessor that stores values as given, without range checks
 * or recalculation of the summaries.
 */
using DataLayer;

namespace NewMiniBatteryExplorer.Controls.Views
{
    public class CDischargePlaybackFrame
    {
        private CStringData m_stringData;
        private CCellDataPoint[] m_cellVoltageData;
        private CCellDataPoint[] m_cellTemperatureData;
        private float m_cellVoltMin;
        private float m_cellVoltMax;
        private float m_cellVoltAvg;
        private float m_cellTempMin;
        private float m_cellTempMax;
        private float m_cellTempAvg;
        private ushort m_cellNumberVoltMin;
        private ushort m_cellNumberVoltMax;
        private ushort m_cellNumberTempMin;
        private ushort m_cellNumberTempMax;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="numCells">Number of cells.</param>
        public CDischargePlaybackFrame(int numCells)
        {
            // Both arrays are sized from the same count, so a voltage entry and a temperature
            // entry at the same index carry the same cell number.
            InitCellArray(numCells, out m_cellVoltageData);
            InitCellArray(numCells, out m_cellTemperatureData);
            m_stringData = new CStringData();
        }

        /// <summary>
        /// Always yields at least one element: a numCells of zero or below gives a one-entry array,
        /// so indexing element zero still works. Cell numbers are one-based, so with numCells = 3
        /// the cells are numbered 1, 2 and 3.
        /// </summary>
        private void InitCellArray(int numCells, out CCellDataPoint[] cellArray)
        {
            if (numCells > 0)
            {
                cellArray = new CCellDataPoint[numCells];
            }
            else
            {
                cellArray = new CCellDataPoint[1];
            }

            CCellDataPoint cell;
            for (int i = 0; i < cellArray.Length; i++)
            {
                cell = new CCellDataPoint();
                cell.CellNumber = (ushort)(i + 1);
                cellArray[i] = cell;
            }
        }

        public CStringData StringData
        {
            get { return m_stringData; }
            set { m_stringData = value; }
        }

        /// <summary>
        /// The setter swaps in the caller's array as a whole, so its length need not match the
        /// count given to the constructor.
        /// </summary>
        public CCellDataPoint[] CellVoltageData
        {
            get { return m_cellVoltageData; }
            set { m_cellVoltageData = value; }
        }

        public CCellDataPoint[] CellTemperatureData
        {
            get { return m_cellTemperatureData; }
            set { m_cellTemperatureData = value; }
        }

        /// <summary>
        /// Stays 0 until set; InitCellArray numbers cells from 1.
        /// </summary>
        public ushort CellNumberVoltMin
        {
            get { return m_cellNumberVoltMin; }
            set { m_cellNumberVoltMin = value; }
        }

        public ushort CellNumberVoltMax
        {
            get { return m_cellNumberVoltMax; }
            set { m_cellNumberVoltMax = value; }
        }

        public float CellVoltMin
        {
            get { return m_cellVoltMin; }
            set { m_cellVoltMin = value; }
        }

        public float CellVoltMax
        {
            get { return m_cellVoltMax; }
            set { m_cellVoltMax = value; }
        }

        public float CellVoltAvg
        {
            get { return m_cellVoltAvg; }
            set { m_cellVoltAvg = value; }
        }

        public ushort CellNumberTempMin
        {
            get { return m_cellNumberTempMin; }
            set { m_cellNumberTempMin = value; }
        }

        public ushort CellNumberTempMax
        {
            get { return m_cellNumberTempMax; }
            set { m_cellNumberTempMax = value; }
        }

        public float CellTempMin
        {
            get { return m_cellTempMin; }
            set { m_cellTempMin = value; }
        }

        public float CellTempMax
        {
            get { return m_cellTempMax; }
            set { m_cellTempMax = value; }
        }

        public float CellTempAvg
        {
            get { return m_cellTempAvg; }
            set { m_cellTempAvg = value; }
        }

        /// <summary>
        /// Readings for the string as a whole rather than per cell; every field starts at zero.
        /// </summary>
        public class CStringData
        {
            public float m_floatCurrent = 0;
            public float m_overallVoltage = 0;
            public float m_ambientTemp1 = 0;
            public float m_ambientTemp2 = 0;
        }
    }
}
