namespace NewMiniBatteryExplorer.Controls.Views
{
    /// <summary>
    /// CLASS CCellDataPoint.cs
    /// --------------------------
    /// Represents 1 data point of data being monitored in a Cell chart. Encapsulates the cell number and the 
    /// value that is being monitored. Value is monitored in a General chart in the Individual Cell Monitor.
    /// </summary>
    public class CCellDataPoint
    {
        /// <summary>
        /// The high and low thresholds are never set by a constructor, so they stay 0 until
        /// assigned.
        /// </summary>
        private ushort m_cellNumber;
        private float m_cellValue;
        private float m_individualThresholdHigh;
        private float m_individualThresholdLow;
        /// <summary>
        /// Set only through the Value setter, so a point built with the default constructor reads
        /// as not initialized even though its value is 0.
        /// </summary>
        private bool m_isPointValueInitialized;

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public CCellDataPoint()
        {
            m_cellNumber = 0;
            m_cellValue = 0.0f;
            m_isPointValueInitialized = false;                       
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="cellNumber"></param>
        /// <param name="value"></param>
        public CCellDataPoint(ushort cellNumber, float value) : this()
        {
            m_cellNumber = cellNumber;
            // Assigned through the property, not the field, so the point is flagged as initialized
            // even when value is 0.
            this.Value = value;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Cell number.
        /// </summary>
        public ushort CellNumber
        {
            get { return m_cellNumber; }
            set { m_cellNumber = value; }
        }

        /// <summary>
        /// Cell data value for this cell.
        /// </summary>
        public float Value
        {
            get { return m_cellValue; }
            // Any assignment, including 0, marks the point as initialized; nothing ever clears the
            // flag again.
            set { m_cellValue = value; m_isPointValueInitialized = true; }
        }

        /// <summary>
        /// Whether or not the Value was ever initialized.
        /// </summary>
        public bool IsPointValueInitialized
        {
            get { return m_isPointValueInitialized; }
        }

        /// <summary>
        /// The individual cells high threshold.
        /// </summary>
        public float IndividualThresholdHigh
        {
            get { return m_individualThresholdHigh; }
            set { m_individualThresholdHigh = value; }
        }

        /// <summary>
        /// The individual cells low threshold.
        /// </summary>
        public float IndividualThresholdLow
        {
            get { return m_individualThresholdLow; }
            set { m_individualThresholdLow = value; }
        }
        #endregion
    }
}
