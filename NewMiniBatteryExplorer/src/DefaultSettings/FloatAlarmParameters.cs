using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using NewMiniBatteryExplorer.Controls.Views;

namespace NewMiniBatteryExplorer.DefaultSettings
{
    /// <summary>
    /// Default float alarm settings (FloatAlarmParameters.xml) as a list of alarm settings; the
    /// counterpart of DischargeAlarmParameters. The file is read by BLayer.Misc.FloatAlarmParameters.
    /// </summary>
    public class FloatAlarmParameters
    {
        private string m_fileVersion = "<Unknown>";

        public FloatAlarmParameters()
        {
        }

        /// <summary>
        /// File version read from the last loaded file
        /// </summary>
        public string FileVersionLoaded
        {
            get { return m_fileVersion; }
        }

        /// <summary>
        /// Reads the default float alarm settings. Empty paths select the default files. An entry
        /// whose alarm type is unknown is skipped; flags missing from an entry read as false.
        /// </summary>
        public List<CFloatAlarmSettings> PopulateFloatAlarmParametersFrmXml(string xmlFilePath, string xsdFilePath)
        {
            List<CFloatAlarmSettings> paramList = new List<CFloatAlarmSettings>();
            BLayer.Misc.FloatAlarmParameters reader = new BLayer.Misc.FloatAlarmParameters();
            DataTable table = reader.ReadFloatAlarmParametersFrmXml(xmlFilePath, xsdFilePath);
            m_fileVersion = reader.FileVersionLoaded;

            foreach (DataRow row in table.Rows)
            {
                Enum_AlarmType alarmType;
                if (!Enum.TryParse(Convert.ToString(row["AlarmType"]), out alarmType))
                {
                    Debug.WriteLine(string.Format("Unknown float alarm type: {0}", row["AlarmType"]));
                    continue;
                }
                CFloatAlarmSettings settings = new CFloatAlarmSettings(alarmType);
                settings.AlarmEnabled = ReadFlag(row, "AlarmEnable");
                settings.ReportEnabled = ReadFlag(row, "Report");
                settings.CriticalContact = ReadFlag(row, "Critical");
                settings.MaintenanceContact = ReadFlag(row, "Maintenance");
                settings.LatchEvent = ReadFlag(row, "Latch");
                settings.IndividualThresholdAssigned = ReadFlag(row, "Individual");
                paramList.Add(settings);
            }
            return paramList;
        }

        private static bool ReadFlag(DataRow row, string column)
        {
            return (row[column] != DBNull.Value) && (bool)row[column];
        }
    }
}
