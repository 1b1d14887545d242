/*
 * Event data for a finished discharge-detail download, naming its serial number, battery, string
 * and discharge; CDischargeMod uses the three IDs to mark that row downloaded. Neither constructor
 * sets m_downloadSuccess, so it stays false unless assigned.
 */
using System;

namespace NewMiniBatteryExplorer.Controls.Views
{
    public class DischargeDetailDownloadCompleteEventArgs : EventArgs
    {
        public bool m_downloadSuccess;

        public string m_serialNum;
        public ushort m_batteryID;
        public ushort m_stringID;
        public ushort m_dischargeID;

        public DischargeDetailDownloadCompleteEventArgs()
        {
        }

        public DischargeDetailDownloadCompleteEventArgs(string serialNum, ushort batteryID, ushort stringID, ushort dischargeID)
        {
            m_serialNum = serialNum;
            m_batteryID = batteryID;
            m_stringID = stringID;
            m_dischargeID = dischargeID;
        }
    }
}
