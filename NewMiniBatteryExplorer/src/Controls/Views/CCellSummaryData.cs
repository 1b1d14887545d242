/*
 * Holds one summary of cell readings: the numbers of the selected, highest and lowest cells, a
 * float value for each of them, and an average value, all exposed as plain read/write properties
 * with no checks or logic.
 */
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using NewMiniBatteryExplorer;

namespace NewMiniBatteryExplorer.Controls.Views {
    public class CCellSummaryData {
        private int m_cellNumberSelected;
        private int m_cellNumberHigh;
        private int m_cellNumberLow;
        private float m_cellValueSelected;
        private float m_cellValueAvg;
        private float m_cellValueHigh;
        private float m_cellValueLow;

        /// <summary>
        /// Cell numbers start at -1 and every value starts at 0.0, so a number stays -1 until a
        /// caller sets it.
        /// </summary>
        public CCellSummaryData() {
            m_cellNumberSelected = -1;
            m_cellNumberHigh = -1;
            m_cellNumberLow = -1;
            m_cellValueSelected = 0.0f;
            m_cellValueAvg = 0.0f;
            m_cellValueHigh = 0.0f;
            m_cellValueLow = 0.0f;
        }

        public int cellNumberSelected {
            get { return m_cellNumberSelected; }
            set { m_cellNumberSelected = value; }
        }

        public int cellNumberHigh {
            get { return m_cellNumberHigh; }
            set { m_cellNumberHigh = value; }
        }

        public int cellNumberLow {
            get { return m_cellNumberLow; }
            set { m_cellNumberLow = value; }
        }

        public float cellValueSelected {
            get { return m_cellValueSelected; }
            set { m_cellValueSelected = value; }
        }

        /// <summary>
        /// The average is stored as given, not computed from the high and low values; nothing here
        /// keeps the fields consistent with each other.
        /// </summary>
        public float cellValueAvg {
            get { return m_cellValueAvg; }
            set { m_cellValueAvg = value; }
        }

        public float cellValueHigh {
            get { return m_cellValueHigh; }
            set { m_cellValueHigh = value; }
        }

        public float cellValueLow {
            get { return m_cellValueLow; }
            set { m_cellValueLow = value; }
        }
    }
}
