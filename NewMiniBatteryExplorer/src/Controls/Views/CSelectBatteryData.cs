using System;

namespace NewMiniBatteryExplorer.Controls.Views
{
    /// <summary>
    /// One entry of the battery list on the select-battery page of the operational parameter wizards.
    /// </summary>
    public class CSelectBatteryData
    {
        private ushort m_batteryID;
        private string m_batteryName = string.Empty;

        public ushort BatteryID
        {
            get { return m_batteryID; }
            set { m_batteryID = value; }
        }

        public string BatteryName
        {
            get { return m_batteryName; }
            set { m_batteryName = value; }
        }

        /// <summary>
        /// The text shown in the battery drop-down list.
        /// </summary>
        public override string ToString()
        {
            return m_batteryName;
        }
    }
}
