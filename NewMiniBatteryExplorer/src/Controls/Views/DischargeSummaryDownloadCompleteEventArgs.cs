/*
 * Event data for a finished discharge-summary download of one battery string; CDischargeMod
 * compares its battery and string IDs with the current selection before redrawing. Neither
 * constructor sets m_downloadSuccess.
 */
using System;

namespace NewMiniBatteryExplorer.Controls.Views
{
    public class DischargeSummaryDownloadCompleteEventArgs : EventArgs
    {
        public bool m_downloadSuccess;

        public string m_serialNum;
        public ushort m_batteryID;
        public ushort m_stringID;

        public DischargeSummaryDownloadCompleteEventArgs()
        {
        }

        public DischargeSummaryDownloadCompleteEventArgs(string serialNum, ushort batteryID, ushort stringID)
        {
            m_serialNum = serialNum;
            m_batteryID = batteryID;
            m_stringID = stringID;
        }
    }
}
