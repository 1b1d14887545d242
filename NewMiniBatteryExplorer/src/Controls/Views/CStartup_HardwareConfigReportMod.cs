using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Xml;
using BDSUReportGenerator;
using BLayer.Misc;
using BLayer.VOW;
using BLayer.VOW.Entities;

namespace NewMiniBatteryExplorer.Controls.Views
{
    /// <summary>
    /// The hardware configuration summary report: Load writes the monitor and, per SAM, the
    /// battery string it is assigned to, its cell count and its BAMs to an XML file (one
    /// BatteryString element each, as the report layout rptHardwareConfig reads them); LoadPage
    /// shows the report. The wizard view, when there is one, gets the status text.
    /// </summary>
    public class CStartup_HardwareConfigReportMod
    {
        private IStartup_HardwareConfigWizardView m_view;

        private string m_dataFilePath = "HardwareConfiguration.xml";

        public CStartup_HardwareConfigReportMod(IStartup_HardwareConfigWizardView view)
        {
            m_view = view;
        }

        public string DataFilePath
        {
            get { return m_dataFilePath; }
        }

        public Enum_StringValidationReturnCodes Load(CVOWMgr vow)
        {
            Enum_StringValidationReturnCodes rc = Enum_StringValidationReturnCodes.Success;
            try
            {
                HardwareBO hw = (null != vow) ? vow.FindDefaultHardware() : null;
                if (null == hw)
                {
                    rc = Enum_StringValidationReturnCodes.NoLinkerFound;
                }
                else if (hw.SAMS.Count == 0)
                {
                    rc = Enum_StringValidationReturnCodes.NoSAMsFound;
                }
                else
                {
                    WriteReportData(vow, hw);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
                rc = Enum_StringValidationReturnCodes.ExceptionThrown;
            }

            if (rc != Enum_StringValidationReturnCodes.Success && null != m_view)
            {
                m_view.SetStatusText(string.Format("The hardware configuration report cannot be made: {0}", rc));
            }
            return rc;
        }

        /// <summary>
        /// One BatteryString per SAM in sequence order; a SAM with no string shows n/a and the
        /// BAMs on its node.
        /// </summary>
        private void WriteReportData(CVOWMgr vow, HardwareBO hw)
        {
            List<SAMBO> sams = new List<SAMBO>(hw.SAMS);
            sams.Sort(new CVOWMgr.CompareSAMBySequenceNumber());

            using (XmlTextWriter writer = new XmlTextWriter(m_dataFilePath, Encoding.UTF8))
            {
                writer.Formatting = Formatting.Indented;
                writer.WriteStartDocument();
                writer.WriteStartElement("HardwareConfiguration");
                foreach (SAMBO sam in sams)
                {
                    ushort batteryID = sam.Data.AssignedBatteryID;
                    ushort stringID = sam.Data.AssignedStringID;
                    StringBO str = vow.FindBatteryString(batteryID, stringID);
                    BatteryBO bat = vow.FindBatteryByID(batteryID);
                    List<BAMBO> bams = (null != str) ? vow.FindBAMsByAssignment(batteryID, stringID) : vow.FindBAMsBySAMNodeID(sam.Data.SAM_NODE_ID);

                    writer.WriteStartElement("BatteryString");
                    writer.WriteElementString("BatteryName", (null != bat && null != str) ? bat.Data.Name : "n/a");
                    writer.WriteElementString("StringName", (null != str) ? str.Data.Name : "n/a");
                    writer.WriteElementString("SerialNumber", hw.Data.SerialNumber);
                    writer.WriteElementString("ModelNumber", hw.Data.ModelNumber);
                    writer.WriteElementString("FirmwareVersion", hw.Data.AppFirmwareVersion);
                    writer.WriteElementString("SAMSerialNumber", sam.Data.SerialNumber);
                    writer.WriteElementString("CellCount", (null != str) ? vow.FindCells(batteryID, stringID).Count.ToString() : "n/a");
                    foreach (BAMBO bam in bams)
                    {
                        writer.WriteStartElement("BAM");
                        writer.WriteElementString("SerialNumber", bam.Data.SerialNumber);
                        writer.WriteElementString("MonitoredPoints", bam.Data.CellCountMonitored.ToString());
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
                writer.WriteEndDocument();
            }
        }

        /// <summary>
        /// Shows the report of the data written by the last Load.
        /// </summary>
        public void LoadPage()
        {
            new ReportForm(ReportForm.Report_Type.HardwareConfiguration, Path.GetFullPath(m_dataFilePath), "Hardware Configuration Report").Show(MainApplicationForm.currentInstance);
        }
    }
}
