/*
 * Builds an XML data file describing one battery string, with its customer, location, hardware,
 * monitoring modules, cells and alarm settings, for either a commissioning report or, when a
 * checklist is supplied, a preventative maintenance report. GenerateStringValidationReportData
 * stores the string, its parent battery and hardware, and the VOW manager in fields, creates the
 * writer, and calls the private Write methods in a fixed order. Each Write method appends one
 * section through the shared XmlTextWriter, so document order follows call order. Any exception
 * from a section ends the run with a false return, a Trace log and a set LastErrorDescription.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml;
using System.Diagnostics;
using System.Windows.Forms;
using System.Reflection;
using SystemController;
using BEReports;
using DataLayer;
using BLayer;
using BLayer.Misc;
using BLayer.VOW;
using BLayer.VOW.Entities;

namespace NewMiniBatteryExplorer.Controls.Views
{
    /// <summary>
    /// Holds per-run state in fields: the entity fields and writer are assigned at the start of
    /// GenerateStringValidationReportData, read by every Write method, and stay set after the call
    /// returns.
    /// </summary>
    public class CStartup_StringValidationReportMod
    {
        /// <summary>
        /// Parent hardware of the string's battery, reached through BatteryBOParent;
        /// WriteStartupDetails reads its site identifier and WriteLinker reads its serial, model
        /// and firmware data.
        /// </summary>
        private HardwareBO m_vowHardware;
        /// <summary>
        /// The string passed to GenerateStringValidationReportData; every section reads from it,
        /// and WriteStartupDetails and WriteBatteryString also write converted dates back into it.
        /// </summary>
        private StringBO m_vowString;
        private BatteryBO m_vowBattery;
        /// <summary>
        /// Taken from SystemControllerClass.Instance.VOW on each run and used for lookups of
        /// customer, location, cells, SAM, BAMs and discharge data.
        /// </summary>
        private IVOWMgr m_vowMgr;
        /// <summary>
        /// Created fresh for each run and closed either at the end of the normal path or in the
        /// finally block.
        /// </summary>
        private XmlTextWriter m_writer;
        /// <summary>
        /// Empty until a run fails; a later successful run does not clear it, so read it only after
        /// a false return.
        /// </summary>
        private string m_lastErrorDescription;

        public CStartup_StringValidationReportMod()
        {
            m_lastErrorDescription = string.Empty;
        }

        /// <summary>
        /// Holds the message set by the most recent failed run, or empty if no run has failed on
        /// this instance.
        /// </summary>
        public string LastErrorDescription
        {
            get { return m_lastErrorDescription; }
        }

        // this property is used to generate the full file path for the staging data used by CreateReport
        private string m_fullFilePath = ".\\StringValidation.xml";
        /// <summary>
        /// The relative path resolves against the process's current directory, and the writer uses
        /// this same field, so callers read the file from exactly where it was written.
        /// </summary>
        public string DataFilePath
        {
            get { return m_fullFilePath; }
        }


        /// <summary>
        /// Returns true once the whole document is written and closed. A null PMChecklist selects
        /// the commissioning layout; any non-null dictionary, even an empty one, selects the PM
        /// layout and adds a PMCheckList section. A null Memo omits the pmMemo section. A null
        /// vowString fails at the BatteryBOParent lookup, which the catch turns into a false
        /// return.
        /// </summary>
        public bool GenerateStringValidationReportData(StringBO vowString, Dictionary<int, bool> PMChecklist = null, string Memo = null)
        {
            bool retVal = true;
            try
            {
                // These fields are assigned before the file is touched because every Write method
                // reads them instead of taking parameters.
                m_vowString = vowString;
                m_vowBattery = vowString.BatteryBOParent;
                m_vowHardware = m_vowBattery.HardwareBOParent;
                // The manager is fetched again on each run from the controller singleton rather
                // than kept from an earlier run.
                m_vowMgr = SystemControllerClass.Instance.VOW;

                // create or open the file for writing
                if (File.Exists(m_fullFilePath))
                {
                    // Any earlier file at the path is deleted before the writer creates a new one.
                    File.Delete(m_fullFilePath);
                }
                // The XML declaration written by WriteStartDocument names this encoding, so
                // readers decode the file with the same encoding the writer used.
                m_writer = new XmlTextWriter(m_fullFilePath, Encoding.Default);
                // Indented output only affects whitespace between elements; element content is
                // unchanged.
                m_writer.Formatting = Formatting.Indented;

                // Start the xml doc
                m_writer.WriteStartDocument();
                // The nesting is report, batteryStrings, then batteryString; the three
                // WriteEndElement calls after the last section close them in reverse order.
                m_writer.WriteStartElement("report");

                m_writer.WriteStartElement("batteryStrings");
                m_writer.WriteStartElement("batteryString");
                // The string's ID is written as an attribute on batteryString, before any child
                // element, as XmlTextWriter requires.
                m_writer.WriteAttributeString("id", m_vowString.Data.ID.ToString());

                WriteCustomer();
                WriteLocation();
                // The choice of layout rests only on whether a checklist was passed, not on its
                // contents.
                if (null == PMChecklist)
                {
                    // Startup or Commissioning Report
                    WriteStartupDetails();
                }
                else{
                    // Preventative Maintenance Report
                    bool PMChecklistComplete = true;
                    // A single false value marks the checklist incomplete, and the loop stops at
                    // the first one. For example, {0:true, 1:false, 2:true} gives false, while an
                    // empty dictionary leaves the flag true.
                    foreach (KeyValuePair<int, bool> entry in PMChecklist)
                    {
                        if (!entry.Value)
                        {
                            PMChecklistComplete = false;
                            break;
                        }
                    }
                    // Named arguments are used because WriteStartupDetails defaults to
                    // commissioning mode when isPMReport is omitted.
                    WriteStartupDetails(isPMReport : true, PMChecklistComplete: PMChecklistComplete);
                }
                
                // The string, optional-parameter and agent sections follow customer, location and
                // startup details; moving a call here changes element order in the output.
                WriteBatteryString();
                WriteOptionalMeasuredParameters();
                WriteStartupAgent();

                // Installation validation is written in both modes, ahead of the optional memo and
                // checklist.
                WriteInstallationValidation();

                if (null != Memo)
                {
                    // An empty Memo still produces a pmMemo element; only null skips it.
                    WriteParametersUserMemo(Memo);
                }

                // Only write checklist tag to XML if in PM mode
                if (null != PMChecklist) { 
                    // The checklist section is written after any memo, so the two PM-only sections
                    // appear in that order.
                    WriteParametersPMCheckList(PMChecklist);
                }
                // Linker, SAM and BAM sections come before parameterSetup, which groups the
                // logging and alarm sections in the order called below.
                WriteLinker();
                WriteSAM();
                WriteBAMs();
                // The six calls that follow write only child elements, so each assumes this
                // wrapper element is open.
                m_writer.WriteStartElement("parameterSetup");
                WriteParametersLogging();
                WriteParametersFloatAlarms();
                WriteParametersCellAlarms();
                WriteParametersIndividualAlarms();
                WriteParametersThermalRunawayAlarms();
                WriteParametersDischargeAlarms();
                m_writer.WriteEndElement(); // end of parameterSetup tag
                
                // End the tags for the batterystring and batterystrings tags
                m_writer.WriteEndElement();
                // Closes batteryString first, then batteryStrings.
                m_writer.WriteEndElement();

                // End the tags for report and close the file
                m_writer.WriteEndElement();
                // WriteEndDocument closes the root element and any element still open, then Close
                // flushes and releases the file.
                m_writer.WriteEndDocument();
                m_writer.Close();

            }
            catch (Exception ex)
            {
                // Any exception from any section lands here, including null lookups and file
                // errors, so the caller sees only the false result and the generic message.
                retVal = false;
                Trace.WriteLine("Exception error in GenerateStringValidationReportData");
                Trace.WriteLine(ex.Message);
                Trace.WriteLine(ex.ToString());
                // The exception text goes only to Trace; the stored description is a fixed
                // message.
                m_lastErrorDescription = "An internal error has ocurred generating string validation report data.";
            }
            finally
            {
                // On the success path the writer is already closed, so this only closes one left
                // open by an exception. If the writer constructor threw, m_writer is null on a
                // first run or holds the earlier run's closed writer, and both cases skip the
                // Close.
                if (m_writer != null && m_writer.WriteState != WriteState.Closed)
                    m_writer.Close();
            }
            return retVal;
        }

        /// <summary>
        /// Writes the customer returned by FindCustomer with no arguments; a null result throws at
        /// the first Data access and fails the whole run.
        /// </summary>
        private void WriteCustomer()
        {
            CustomerBO vowCust = m_vowMgr.FindCustomer();
            m_writer.WriteStartElement("customerInfo");
            // The eleven child element names here are the same as in locationInfo, and
            // startupAgent reuses most of them.
            m_writer.WriteElementString("name", vowCust.Data.Name);
            m_writer.WriteElementString("streetAddress", vowCust.Data.Address);
            m_writer.WriteElementString("city", vowCust.Data.City);
            m_writer.WriteElementString("state", vowCust.Data.State);
            m_writer.WriteElementString("zipCode", vowCust.Data.Zip);
            m_writer.WriteElementString("contactPerson", vowCust.Data.ContactPerson);
            m_writer.WriteElementString("phoneNumber", vowCust.Data.Phone);
            m_writer.WriteElementString("phoneExt", vowCust.Data.PhoneExt);
            m_writer.WriteElementString("mobileNumber", vowCust.Data.Cell);
            m_writer.WriteElementString("faxNumber", vowCust.Data.Fax);
            m_writer.WriteElementString("email", vowCust.Data.EMail);
            m_writer.WriteEndElement();

        }

        /// <summary>
        /// Same element layout as customerInfo, filled from the location returned by FindLocation.
        /// </summary>
        private void WriteLocation()
        {
            LocationBO vowLoc = m_vowMgr.FindLocation();
            m_writer.WriteStartElement("locationInfo");
            m_writer.WriteElementString("name", vowLoc.Data.Name);
            m_writer.WriteElementString("streetAddress", vowLoc.Data.Address);
            m_writer.WriteElementString("city", vowLoc.Data.City);
            m_writer.WriteElementString("state", vowLoc.Data.State);
            m_writer.WriteElementString("zipCode", vowLoc.Data.Zip);
            m_writer.WriteElementString("contactPerson", vowLoc.Data.ContactPerson);
            m_writer.WriteElementString("phoneNumber", vowLoc.Data.Phone);
            m_writer.WriteElementString("phoneExt", vowLoc.Data.PhoneExt);
            m_writer.WriteElementString("mobileNumber", vowLoc.Data.Cell);
            m_writer.WriteElementString("faxNumber", vowLoc.Data.Fax);
            m_writer.WriteElementString("email", vowLoc.Data.EMail);
            
            m_writer.WriteEndElement();

        }

        /// <summary>
        /// With the default arguments, this writes commissioning status from the string's
        /// commissioned status, where Commissioned means completed. In PM mode the status comes only from
        /// the checklist result.
        /// </summary>
        private void WriteStartupDetails(bool isPMReport = false, bool PMChecklistComplete = false)
        {
            // In both modes the section holds commissioningStatus followed by batteryName,
            // stringName, startupDate, siteID, refNum and BXVersion.
            m_writer.WriteStartElement("startupDetails");

            if (!isPMReport)
            {
                // Normal commissioning report ... Pass/Fail depends on StartupEngineerStatus!!!!
                if (m_vowString.StartupEngineerData.CommissionedStatus == EnumStringCommissionedStatus.Commissioned)
                {
                    // Any commissioned status other than Commissioned, whatever its value, falls
                    // to "Commissioning Not Completed".
                    m_writer.WriteElementString("commissioningStatus", "Commissioning Completed");
                }
                else
                {
                    m_writer.WriteElementString("commissioningStatus", "Commissioning Not Completed");
                }
            }
            else
            {
                if (PMChecklistComplete){
                    // The date is built as day/month/year from DateTime.Now with no zero padding,
                    // so the fifth day of the third month gives "5/3/" followed by the four-digit
                    // year.
                    m_writer.WriteElementString(
                        "commissioningStatus",
                        "Preventative Maintenance Completed : " + System.DateTime.Now.Day + "/" + System.DateTime.Now.Month + "/" + System.DateTime.Now.Year
                        );
                } else {
                    m_writer.WriteElementString("commissioningStatus", "Preventative Maintenance Not Completed");
                }
            }

            m_writer.WriteElementString("batteryName", m_vowBattery.Data.Name);
            m_writer.WriteElementString("stringName", m_vowString.Data.Name);
            // Debug.WriteLine calls are compiled only into builds that define DEBUG.
            Debug.WriteLine("m_vowString.StartupEngineerData.StartupDateTime=" + m_vowString.StartupEngineerData.StartupDateTime);
            Debug.WriteLine("kind=" + m_vowString.StartupEngineerData.StartupDateTime.Kind);

            // The converted value is written back into StartupEngineerData. A UTC value is
            // converted to local time. An Unspecified value is treated as UTC and converted. A
            // Local value is left unchanged. Because ToLocalTime returns a Local value, a second
            // run on the same string does not shift the time again.
            if (m_vowString.StartupEngineerData.StartupDateTime.Kind == DateTimeKind.Utc)
            {
                m_vowString.StartupEngineerData.StartupDateTime =
                    m_vowString.StartupEngineerData.StartupDateTime.ToLocalTime();
            }
            else if (m_vowString.StartupEngineerData.StartupDateTime.Kind == DateTimeKind.Unspecified)
            {
                m_vowString.StartupEngineerData.StartupDateTime =
                    new DateTime(m_vowString.StartupEngineerData.StartupDateTime.Ticks, DateTimeKind.Utc)
                    .ToLocalTime();
            }

            // ToShortDateString formats with the current culture, so the date's field order
            // depends on the machine's settings.
            m_writer.WriteElementString("startupDate", m_vowString.StartupEngineerData.StartupDateTime.ToShortDateString());

            m_writer.WriteElementString("siteID", m_vowHardware.Data.SiteIdentifier);
            // The PO number from the startup engineer data is written as the report's reference
            // number.
            m_writer.WriteElementString("refNum", m_vowString.StartupEngineerData.PONumber);

            // get the BX version from the executing assembly
            string bxVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            // The version comes from the assembly that contains this class, not from the entry
            // assembly or the hardware firmware.
            m_writer.WriteElementString("BXVersion", bxVersion);

            m_writer.WriteEndElement();
        }

        private void WriteBatteryString()
        {
            // stringInfo mixes stored string properties with one derived count, the number of
            // intertier assignments.
            m_writer.WriteStartElement("stringInfo");

            // Cells are fetched for the string's battery and ID. A cell counts as an intertier
            // assignment when its IntertierID is neither 0 nor Constants.UnavailableFieldValue.
            // For example, 24 cells with two such IDs give a count of 2.
            List<CellBO> vowCellList = m_vowMgr.FindCells(m_vowString.Data.BatteryID, m_vowString.Data.ID);
            int intertierCount = 0;
            foreach (CellBO vowCell in vowCellList)
            {
                if (vowCell.Data.IntertierID != 0 && vowCell.Data.IntertierID != Constants.UnavailableFieldValue)
                {
                    intertierCount++;
                }
            }

            // Same conversion as the startup date: UTC becomes local, Unspecified is treated as
            // UTC, and the result is stored back into the string's Data.
            if (m_vowString.Data.InstallationDate.Kind == DateTimeKind.Utc)
            {
                m_vowString.Data.InstallationDate =
                    m_vowString.Data.InstallationDate.ToLocalTime();
            }
            else if (m_vowString.Data.InstallationDate.Kind == DateTimeKind.Unspecified)
            {
                m_vowString.Data.InstallationDate =
                    new DateTime(m_vowString.Data.InstallationDate.Ticks, DateTimeKind.Utc)
                    .ToLocalTime();
            }

            m_writer.WriteElementString("installationDate", m_vowString.Data.InstallationDate.ToShortDateString());
            m_writer.WriteElementString("cellManufacturer", m_vowString.Data.CellManufacturer);
            m_writer.WriteElementString("cellModelNumber", m_vowString.Data.CellModelNumber);
            // Numeric values use default ToString with the current culture, with no fixed decimal
            // places.
            m_writer.WriteElementString("cellAmpHourRating", m_vowString.Data.CellRating.ToString());
            m_writer.WriteElementString("cellNominalVoltage", m_vowString.Data.CellMonoBlockVoltage.ToString());
            m_writer.WriteElementString("cellBaselineResistance", m_vowString.Data.CellMonoBlockbaseLineResistance.ToString());
            m_writer.WriteElementString("totalMeasPoints", m_vowString.Data.TotalMeasurementPoints.ToString());
            m_writer.WriteElementString("totalIntertierAssignments", intertierCount.ToString());
            // A bool's ToString gives "True" or "False".
            m_writer.WriteElementString("inMaintMode", m_vowString.Data.MaintenanceModeEnabled.ToString());
            m_writer.WriteEndElement();
        }

        private void WriteOptionalMeasuredParameters()
        {
            m_writer.WriteStartElement("optionalMeasuredParameters");
            // Each monitor's enable state is written as its enum name. The CT rating multiplier is
            // appended only when the monitor is Enabled.
            string strValue = m_vowString.Data.Enable_StringCurrentMonitoring.ToString();
            if (m_vowString.Data.Enable_StringCurrentMonitoring == EnumMonitorEnable.Enabled)
            {
                // For example, an enabled monitor with multiplier 500 is written as the enum name
                // followed by " -CT Rating 500".
                strValue += string.Format(" -CT Rating {0}", m_vowString.Data.StringCurrentMultiplier);
            }
            m_writer.WriteElementString("DCStringCurrent", strValue);

            strValue = m_vowString.Data.Enable_RippleCurrentMonitoring.ToString();
            if (m_vowString.Data.Enable_RippleCurrentMonitoring == EnumMonitorEnable.Enabled)
            {
                strValue += string.Format(" -CT Rating {0}", m_vowString.Data.RippleCurrentMultiplier);
            }
            m_writer.WriteElementString("ACRippleCurrent", strValue);

            strValue = m_vowString.Data.Enable_FloatCurrentMonitoring.ToString();
            if (m_vowString.Data.Enable_FloatCurrentMonitoring == EnumMonitorEnable.Enabled)
            {
                strValue += string.Format(" -CT Rating {0}", m_vowString.Data.FloatCurrentMultiplier);
            }
            m_writer.WriteElementString("DCFloatCurrent", strValue);

            // Ambient temperature, intercell and cell temperature write only the enum name, with
            // no multiplier; the probe count is written regardless of the enable state.
            m_writer.WriteElementString("ambientTemp", m_vowString.Data.Enable_AmbientTempMonitoring.ToString());
            m_writer.WriteElementString("ambientTempCount", m_vowString.Data.NumberOfAmbientTemperatureProbes.ToString());
            m_writer.WriteElementString("intercell", m_vowString.Data.Enable_IntercellResistanceMonitoring.ToString());
            m_writer.WriteElementString("cellTemp", m_vowString.Data.Enable_IndividualCellTempMonitoring.ToString());
            m_writer.WriteEndElement();
        }

        private void WriteStartupAgent()
        {
            // Only engineer name, address, city, state, zip, phone and email come from
            // StartupEngineerData. The engineer name fills both engineerName and contactPerson,
            // and the remaining elements are written empty to keep the contact layout used by
            // customerInfo and locationInfo.
            m_writer.WriteStartElement("startupAgent");
            m_writer.WriteElementString("engineerName", m_vowString.StartupEngineerData.EngineerName);
            m_writer.WriteElementString("streetAddress", m_vowString.StartupEngineerData.CompanyAddress);
            m_writer.WriteElementString("city", m_vowString.StartupEngineerData.CompanyCity);
            m_writer.WriteElementString("state", m_vowString.StartupEngineerData.CompanyState);
            m_writer.WriteElementString("zipCode", m_vowString.StartupEngineerData.CompanyZip);
            m_writer.WriteElementString("contactPerson", m_vowString.StartupEngineerData.EngineerName);
            m_writer.WriteElementString("phoneNumber", m_vowString.StartupEngineerData.Phone);
            m_writer.WriteElementString("phoneExt", "");
            m_writer.WriteElementString("mobileNumber", "");
            m_writer.WriteElementString("faxNumber", "");
            m_writer.WriteElementString("email", m_vowString.StartupEngineerData.Email);
            m_writer.WriteElementString("agentNotes", "");
            m_writer.WriteEndElement();
        }

        /// <summary>
        /// The memo text is written as given, followed by a service date built from DateTime.Now in
        /// the same unpadded day/month/year form used for the PM status.
        /// </summary>
        private void WriteParametersUserMemo(string Memo)
        {
            m_writer.WriteStartElement("pmMemo");
            m_writer.WriteElementString("memoTextDataField", Memo);
            string Date = System.DateTime.Now.Day + "/" + System.DateTime.Now.Month + "/" + System.DateTime.Now.Year;
            m_writer.WriteElementString("memoTextPMServiceDate", "PM Service Date: " + Date);
            m_writer.WriteEndElement();
        }

        /// <summary>
        /// Walks indexes 0 to Count-1 and looks each one up by key rather than enumerating the
        /// dictionary. A missing index leaves the answer false and writes "No", and keys at or
        /// above Count are never written. For example, keys {0, 1, 5} give questionOffset_0 and
        /// questionOffset_1 from their values, and questionOffset_2 as "No".
        /// </summary>
        private void WriteParametersPMCheckList(Dictionary<int, bool> PMChecklist)
        {
            bool truthValue = true;
            m_writer.WriteStartElement("PMCheckList");
            for (int questionIndex = 0; questionIndex < PMChecklist.Count; questionIndex++)
            {
                // Element names follow the questionOffset_N pattern also used by
                // installationValidation, so each answer is identified by position only.
                string questionKey = string.Format("questionOffset_{0}", questionIndex);
                bool questionAnswerValue = false;
                PMChecklist.TryGetValue(questionIndex, out questionAnswerValue);
                string questionAnswerValueConverted;
                // A false answer becomes "No" and a true answer becomes "Yes".
                if (questionAnswerValue == false)
                { questionAnswerValueConverted = "No"; }
                else
                {
                    if (questionAnswerValue == truthValue)
                    { questionAnswerValueConverted = "Yes"; }
                    else
                    {
                        questionAnswerValueConverted = "N/A";
                    }
                }
                m_writer.WriteElementString(questionKey, questionAnswerValueConverted);
            }
            m_writer.WriteEndElement();
        }

        /// <summary>
        /// Writes thirteen question elements, questionOffset_0 to questionOffset_12, all with the
        /// same answer taken from one commission state.
        /// </summary>
        private void WriteInstallationValidation()
        {
            string questionKey, questionAnswerValue;
            // Get the HardwareBO in order to find it's current commision state.
            HardwareBO m_HardwareBO = m_vowString.VOWMgr.FindDefaultHardware();
            EnumCommissionState m_HardwareBOCommissionState;
            if (m_HardwareBO != null)
            {
                m_HardwareBOCommissionState = m_HardwareBO.Data.commissionState;
            }
            else
            {
                m_HardwareBOCommissionState = EnumCommissionState.Unchecked;
            }
            m_writer.WriteStartElement("installationValidation");
            for (int i = 0; i < 13; i++)
            {
                questionKey = string.Format("questionOffset_{0}", i);

                // Pass maps to "Yes", Fail to "No", and every other state, Unchecked included, to
                // "N/A".
                switch (m_HardwareBOCommissionState){
                    case EnumCommissionState.Pass:
                        questionAnswerValue = "Yes";
                        break;
                    case EnumCommissionState.Fail:
                        questionAnswerValue = "No";
                        break;
                    default:
                        questionAnswerValue = "N/A";
                        break;
                }
                m_writer.WriteElementString(questionKey, questionAnswerValue);
            }
            m_writer.WriteEndElement();
        }

        private void WriteLinker()
        {
            // Describes the hardware that is the parent of the string's battery, which is the
            // object set in m_vowHardware.
            m_writer.WriteStartElement("linker");
            m_writer.WriteElementString("serialNumber", m_vowHardware.Data.SerialNumber);
            m_writer.WriteElementString("modelNumber", m_vowHardware.Data.ModelNumber);
            m_writer.WriteElementString("tagID", m_vowHardware.Data.EquipmentTagNumber);
            m_writer.WriteElementString("flashFirmwareVersion", m_vowHardware.Data.AppFirmwareVersion);
            m_writer.WriteElementString("bootLoaderFirmwareVersion", m_vowHardware.Data.BootLoaderFirmwareVersion);
            m_writer.WriteElementString("pcbVersion", m_vowHardware.Data.HardwareRevision);
            m_writer.WriteEndElement();

        }

        private void WriteSAM()
        {
            // Finds the SAM assigned to this battery and string. When none is found, a new SAMBO
            // is used, so the sam element is still written from that object's default values
            // instead of being left out.
            SAMBO samBO = m_vowMgr.FindSAMByAssignment(m_vowString.Data.BatteryID, m_vowString.Data.ID);
            if (null == samBO)
                samBO = new SAMBO();

            m_writer.WriteStartElement("sam");
            m_writer.WriteElementString("serialNumber", samBO.Data.SerialNumber);
            m_writer.WriteElementString("modelNumber", samBO.Data.ModelNumber);
            m_writer.WriteElementString("tagID", samBO.Data.EquipmentTagNumber);
            m_writer.WriteElementString("addressID", samBO.Data.SAM_NODE_ID.ToString());
            m_writer.WriteElementString("flashFirmwareVersion", samBO.Data.ApplicationFirmwareVersion);
            m_writer.WriteElementString("bootLoaderFirmwareVersion", samBO.Data.BootloaderFirmwareVersion);
            m_writer.WriteElementString("pcbVersion", samBO.Data.HardwareRevision);
            m_writer.WriteStartElement("validationResults");
            // Each commission value is cast to short and then to Enum_ValidationResult by the
            // overload below, so its enum name is written. A number with no matching member is
            // written as digits.
            m_writer.WriteElementString("stringCurrent", GetValidationResultsText((short)samBO.CommissionData.commissionStringCurrent));
            m_writer.WriteElementString("rippleCurrent", GetValidationResultsText((short)samBO.CommissionData.commissionRippleCurrent));
            m_writer.WriteElementString("floatCurrent", GetValidationResultsText((short)samBO.CommissionData.commissionFloatCurrent));
            m_writer.WriteElementString("ambientTemp1", GetValidationResultsText((short)samBO.CommissionData.commissionAmbientTemp1));
            m_writer.WriteElementString("ambientTemp2", GetValidationResultsText((short)samBO.CommissionData.commissionAmbientTemp2));
            m_writer.WriteEndElement();
            m_writer.WriteEndElement();

        }

        private void WriteBAMs()
        {
            // BAMs are written in the order FindBAMsByAssignment returns them, and the cell ranges
            // below depend on that order.
            List<BAMBO> bamList = m_vowMgr.FindBAMsByAssignment(m_vowString.Data.BatteryID, m_vowString.Data.ID);
            m_writer.WriteStartElement("bams");
            Enum_ValidationResult cellVoltageValidationResult, cellTemperatureValidationResult, intercellVoltageValidationResult, intertierVoltageValidationResult;
            int startingCellIndex, endingCellIndex;
            // Cell numbering starts at 1 and runs on across BAMs. Each BAM covers
            // CellCountMonitored cells, starting just after the previous BAM's last cell.
            startingCellIndex = endingCellIndex = 1;

            foreach (BAMBO bamBO in bamList)
            {
                // For example, BAMs monitoring 8, 8 and 6 cells get the ranges "1-8", "9-16" and
                // "17-22". A BAM with a count of 0 gives a range such as "9-8", and the next BAM
                // still starts at 9.
                endingCellIndex = startingCellIndex + bamBO.Data.CellCountMonitored - 1;
                m_writer.WriteStartElement("bam");
                // The node ID is written both as the id attribute and as the addressID element.
                m_writer.WriteAttributeString("id", bamBO.Data.BAM_NODE_ID.ToString());
                m_writer.WriteElementString("serialNumber", bamBO.Data.SerialNumber);
                m_writer.WriteElementString("modelNumber", bamBO.Data.ModelNumber);
                m_writer.WriteElementString("tagID", bamBO.Data.EquipmentTagNumber);
                m_writer.WriteElementString("addressID", bamBO.Data.BAM_NODE_ID.ToString());
                m_writer.WriteElementString("flashFirmwareVersion", bamBO.Data.ApplicationFirmwareVersion);
                m_writer.WriteElementString("bootLoaderFirmwareVersion", bamBO.Data.BootloaderFirmwareVersion);
                m_writer.WriteElementString("pcbVersion", bamBO.Data.HardwareRevision);
                m_writer.WriteElementString("totalMeasuredPoints", bamBO.Data.CellCountMonitored.ToString());
                m_writer.WriteElementString("actualPointsMonitored", string.Format("{0}-{1}", startingCellIndex, endingCellIndex));
                m_writer.WriteElementString("detectedMeasurementPointVoltage", "n/a");

                // When a cell temperature monitor is present, its fields are trimmed and the BTM
                // sensor count repeats the BAM's CellCountMonitored. When none is present, every
                // BTM field reads "Device Not Present".
                if (bamBO.Data.CellTempMonPresent)
                {
                    m_writer.WriteElementString("BTMSerialNumber", bamBO.Data.BTMSerialNumber.Trim());
                    m_writer.WriteElementString("BTMAppFWVer", bamBO.Data.BTMAppFirmwareVersion.Trim());
                    m_writer.WriteElementString("BTMBootLoaderFWVer", bamBO.Data.BTMBootloaderFirmwareVersion.Trim());
                    m_writer.WriteElementString("BTMHWRevision", bamBO.Data.BTMHardwareRevision.Trim());
                    m_writer.WriteElementString("BTMModelNumber", bamBO.Data.BTMModelNumber.Trim());
                    m_writer.WriteElementString("BTMEquipTagNumber", bamBO.Data.BTMEquipmentTagNumber.Trim());
                    m_writer.WriteElementString("BTMSensorCount", bamBO.Data.CellCountMonitored.ToString().Trim());
                }
                else
                {
                    m_writer.WriteElementString("BTMSerialNumber", "Device Not Present");
                    m_writer.WriteElementString("BTMAppFWVer", "Device Not Present");
                    m_writer.WriteElementString("BTMBootLoaderFWVer", "Device Not Present");
                    m_writer.WriteElementString("BTMHWRevision", "Device Not Present");
                    m_writer.WriteElementString("BTMModelNumber", "Device Not Present");
                    m_writer.WriteElementString("BTMEquipTagNumber", "Device Not Present");
                    m_writer.WriteElementString("BTMSensorCount", "Device Not Present");
                }

                m_writer.WriteStartElement("validationResults");
                // Cell voltage and cell temperature results are cast from the BAM's commission
                // data. Intercell and intertier results are set to Unavailable for every BAM.
                cellVoltageValidationResult = (Enum_ValidationResult)bamBO.CommissionData.commissionCellVoltage;
                cellTemperatureValidationResult = (Enum_ValidationResult)bamBO.CommissionData.commissionCellTemperature;
                intercellVoltageValidationResult = Enum_ValidationResult.Unavailable;
                intertierVoltageValidationResult = Enum_ValidationResult.Unavailable;

                m_writer.WriteElementString("cellVoltage", GetValidationResultsText(cellVoltageValidationResult));
                m_writer.WriteElementString("cellTemperature", GetValidationResultsText(cellTemperatureValidationResult));
                m_writer.WriteElementString("IntercellVoltage", GetValidationResultsText(intercellVoltageValidationResult));
                m_writer.WriteElementString("intertierVoltage", GetValidationResultsText(intertierVoltageValidationResult));

                m_writer.WriteEndElement();
                // The cellSummary for this BAM is nested inside the bam element after
                // validationResults, so it must be written before the bam element is closed.
                WriteCellDetails(bamBO.Data.BAM_NODE_ID);
                m_writer.WriteEndElement();
                // Advances the running start so the next BAM continues numbering from the cell
                // after this one.
                startingCellIndex = endingCellIndex + 1;
            }

            m_writer.WriteEndElement();
        }

        /// <summary>
        /// Lists the cells that FindCellsByBAM returns for this node ID within the current battery
        /// and string; a node with no cells still writes an empty cellSummary element.
        /// </summary>
        private void WriteCellDetails(UInt16 BAM_NODE_ID)
        {
            m_writer.WriteStartElement("cellSummary");
            List<CellBO> vowCellList = m_vowMgr.FindCellsByBAM(m_vowString.Data.BatteryID, m_vowString.Data.ID, BAM_NODE_ID);
            foreach (CellBO vowCell in vowCellList)
            {
                m_writer.WriteStartElement("cell");
                m_writer.WriteAttributeString("num", vowCell.Data.CellNumber.ToString());
                // "F3" gives three decimal places, so 2.1 is written as "2.100", with the current
                // culture's decimal separator.
                m_writer.WriteElementString("voltage", vowCell.Data.Voltage.ToString("F3"));
                m_writer.WriteElementString("internalResistance", vowCell.Data.DiagInternalResistance.ToString());

                // Temperature is written rounded to whole degrees by "F0", so 24.6 becomes "25",
                // and only when the string's individual cell temperature monitoring is enabled;
                // otherwise "N/A".
                if (m_vowString.Data.Enable_IndividualCellTempMonitoring == EnumMonitorEnable.Enabled)
                {
                    m_writer.WriteElementString("temperature", vowCell.Data.Temperature.ToString("F0"));
                }
                else
                {
                    m_writer.WriteElementString("temperature", "N/A");
                }

                // A cell with no intertier assignment (ID 0 or UnavailableFieldValue) shows its
                // intercell value only when intercell monitoring is enabled. A cell with an
                // intertier assignment shows the same DiagIntercellResistance value
                // unconditionally.
                if (vowCell.Data.IntertierID == Constants.UnavailableFieldValue || vowCell.Data.IntertierID == 0)
                {
                    // ITIC is used for the ITIC value
                    if (m_vowString.Data.Enable_IntercellResistanceMonitoring == EnumMonitorEnable.Enabled)
                    {
                        m_writer.WriteElementString("ITICResistance", vowCell.Data.DiagIntercellResistance.ToString());

                    }
                    else
                    {
                        m_writer.WriteElementString("ITICResistance", "N/A");
                    }
                }
                else
                {
                    // ITIC is used for the intertier value
                    m_writer.WriteElementString("ITICResistance", vowCell.Data.DiagIntercellResistance.ToString());
                }
                m_writer.WriteEndElement();
            }

            m_writer.WriteEndElement();
        }

        private void WriteParametersLogging()
        {
            // Both log control values are written by enum name, whatever their value.
            m_writer.WriteStartElement("logging");
            m_writer.WriteElementString("loggingMode", string.Format("Historical: {0} Resistance: {1}", m_vowString.LoggingConfigData.HistoricalLogControl.ToString(), m_vowString.LoggingConfigData.ResistanceTestLogControl.ToString()));
            // Times of day are stored as minutes after midnight. They are added to today's
            // midnight only so ToLongTimeString can format them. For example, 90 formats as
            // 1:30:00 in the current culture's style, and 1500 rolls to the next day and shows as
            // 1:00:00.
            DateTime historicalDateTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
            historicalDateTime = historicalDateTime.AddMinutes(m_vowString.LoggingConfigData.HistoricalLogTimeOfDay);
            DateTime resistanceDateTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
            resistanceDateTime = resistanceDateTime.AddMinutes(m_vowString.LoggingConfigData.ResistanceLogTimeOfDay);
            // Only AbsoluteTime and IntervalTime show details. Any other control value is written as
            // "n/a".
            if (m_vowString.LoggingConfigData.HistoricalLogControl == Enum_StringLogControl.AbsoluteTime)
            {
                m_writer.WriteElementString("historicalLog", string.Format("Day: {0} Time: {1}", m_vowString.LoggingConfigData.HistoricalLogDay, historicalDateTime.ToLongTimeString()));
            }
            else if (m_vowString.LoggingConfigData.HistoricalLogControl == Enum_StringLogControl.IntervalTime)
            {
                m_writer.WriteElementString("historicalLog", string.Format("Interval: {0} Time: {1}", m_vowString.LoggingConfigData.HistoricalLogInterval, historicalDateTime.ToLongTimeString()));
            }
            else
            {
                m_writer.WriteElementString("historicalLog", "n/a");
            }
            if (m_vowString.LoggingConfigData.ResistanceTestLogControl == Enum_StringLogControl.AbsoluteTime)
            {
                m_writer.WriteElementString("resistanceLog", string.Format("Day: {0} Time: {1}", m_vowString.LoggingConfigData.ResistanceLogDay, resistanceDateTime.ToLongTimeString()));
            }
            else if (m_vowString.LoggingConfigData.ResistanceTestLogControl == Enum_StringLogControl.IntervalTime)
            {
                m_writer.WriteElementString("resistanceLog", string.Format("Interval: {0} Time: {1}", m_vowString.LoggingConfigData.ResistanceLogInterval, resistanceDateTime.ToLongTimeString()));
            }
            else
            {
                m_writer.WriteElementString("resistanceLog", "n/a");
            }

            m_writer.WriteEndElement();
        }

        /// <summary>
        /// Writes five fixed rows, each fetched by type from one settings list. A type that is
        /// missing returns null from GetAlarmByType and throws at the first property access, which
        /// fails the whole run.
        /// </summary>
        private void WriteParametersThermalRunawayAlarms()
        {
            try
            {
                CFloatAlarmsMod alarms = new CFloatAlarmsMod();
                List<CFloatAlarmSettings> settings = alarms.GetAlarmSettings(m_vowString);
                m_writer.WriteStartElement("thermalRunawayAlarms");

                // ThermalRunaway
                CFloatAlarmSettings setting = GetAlarmByType(settings, Enum_AlarmType.thThermalRunaway);
                m_writer.WriteStartElement("alarm");
                // The thermal runaway event row writes "N/A" for both the threshold and the
                // charger contact. The other four rows fill the charger contact from
                // SelectedAsTriggerForThermalRunaway.
                m_writer.WriteAttributeString("thermalRunawayName", "Therm.Runaway Evt");
                m_writer.WriteElementString("thermalRunawayThresholds", "N/A");
                // Booleans in this section are written as "True" or "False" by ToString, unlike
                // the "Yes"/"No" used in the cell, float and discharge alarm sections.
                m_writer.WriteElementString("thermalRunawayAlarmEnable", setting.AlarmEnabled.ToString());
                m_writer.WriteElementString("thermalRunawayCriticalContact", setting.CriticalContact.ToString());
                m_writer.WriteElementString("thermalRunawayMaintenanceContact", setting.MaintenanceContact.ToString());
                m_writer.WriteElementString("thermalRunawayLatchEvent", setting.LatchEvent.ToString());
                m_writer.WriteElementString("thermalRunawayChargerContact", "N/A");
                m_writer.WriteEndElement();


                // Cell To Ambient Temp Deviation
                setting = GetAlarmByType(settings, Enum_AlarmType.thCellToAmbientTemperature);
                m_writer.WriteStartElement("alarm");
                m_writer.WriteAttributeString("thermalRunawayName", "Cell To Amb Temp Deviation");
                m_writer.WriteElementString("thermalRunawayThresholds", setting.ThresholdValue.ToString());
                m_writer.WriteElementString("thermalRunawayAlarmEnable", setting.AlarmEnabled.ToString());
                m_writer.WriteElementString("thermalRunawayCriticalContact", setting.CriticalContact.ToString());
                m_writer.WriteElementString("thermalRunawayMaintenanceContact", setting.MaintenanceContact.ToString());
                m_writer.WriteElementString("thermalRunawayLatchEvent", setting.LatchEvent.ToString());
                m_writer.WriteElementString("thermalRunawayChargerContact", setting.SelectedAsTriggerForThermalRunaway.ToString());
                m_writer.WriteEndElement();


                // Cell To Cell Temp Deviation
                setting = GetAlarmByType(settings, Enum_AlarmType.thCellToCellTemperature);
                m_writer.WriteStartElement("alarm");
                m_writer.WriteAttributeString("thermalRunawayName", "Cell To Cell Temp Deviation");
                m_writer.WriteElementString("thermalRunawayThresholds", setting.ThresholdValue.ToString());
                m_writer.WriteElementString("thermalRunawayAlarmEnable", setting.AlarmEnabled.ToString());
                m_writer.WriteElementString("thermalRunawayCriticalContact", setting.CriticalContact.ToString());
                m_writer.WriteElementString("thermalRunawayMaintenanceContact", setting.MaintenanceContact.ToString());
                m_writer.WriteElementString("thermalRunawayLatchEvent", setting.LatchEvent.ToString());
                m_writer.WriteElementString("thermalRunawayChargerContact", setting.SelectedAsTriggerForThermalRunaway.ToString());
                m_writer.WriteEndElement();


                // Charger Current Level 1
                setting = GetAlarmByType(settings, Enum_AlarmType.thChargerCurrentLevel1);
                m_writer.WriteStartElement("alarm");
                m_writer.WriteAttributeString("thermalRunawayName", "Charger Curr Lev 1");
                m_writer.WriteElementString("thermalRunawayThresholds", setting.ThresholdValue.ToString());
                m_writer.WriteElementString("thermalRunawayAlarmEnable", setting.AlarmEnabled.ToString());
                m_writer.WriteElementString("thermalRunawayCriticalContact", setting.CriticalContact.ToString());
                m_writer.WriteElementString("thermalRunawayMaintenanceContact", setting.MaintenanceContact.ToString());
                m_writer.WriteElementString("thermalRunawayLatchEvent", setting.LatchEvent.ToString());
                m_writer.WriteElementString("thermalRunawayChargerContact", setting.SelectedAsTriggerForThermalRunaway.ToString());
                m_writer.WriteEndElement();


                // Charger Current Level 2
                setting = GetAlarmByType(settings, Enum_AlarmType.thChargerCurrentLevel2);
                m_writer.WriteStartElement("alarm");
                m_writer.WriteAttributeString("thermalRunawayName", "Charger Curr Lev 2");
                m_writer.WriteElementString("thermalRunawayThresholds", setting.ThresholdValue.ToString());
                m_writer.WriteElementString("thermalRunawayAlarmEnable", setting.AlarmEnabled.ToString());
                m_writer.WriteElementString("thermalRunawayCriticalContact", setting.CriticalContact.ToString());
                m_writer.WriteElementString("thermalRunawayMaintenanceContact", setting.MaintenanceContact.ToString());
                m_writer.WriteElementString("thermalRunawayLatchEvent", setting.LatchEvent.ToString());
                m_writer.WriteElementString("thermalRunawayChargerContact", setting.SelectedAsTriggerForThermalRunaway.ToString());
                m_writer.WriteEndElement();

                m_writer.WriteEndElement();

            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Linear search that returns the first setting whose AlarmType matches, or null when none
        /// does.
        /// </summary>
        private CFloatAlarmSettings GetAlarmByType(List<CFloatAlarmSettings> alarms, Enum_AlarmType enum_AlarmType)
        {
            foreach (CFloatAlarmSettings _alarm in alarms)
                if (_alarm.AlarmType == enum_AlarmType) return _alarm;

            return null;
        }

        /// <summary>
        /// Builds its own CFloatAlarmsMod and settings list, independent of the other alarm
        /// sections, and keeps only settings whose category is CellAlarm.
        /// </summary>
        private void WriteParametersCellAlarms()
        {
            m_writer.WriteStartElement("cellAlarms");

            CFloatAlarmsMod alarms = new CFloatAlarmsMod();
            List<CFloatAlarmSettings> settings = alarms.GetAlarmSettings(m_vowString);
            foreach (CFloatAlarmSettings setting in settings)
            {
                if (CFloatAlarmSettings.GetAlarmCategory(setting.AlarmType) != CFloatAlarmSettings.Enum_AlarmCategory.CellAlarm)
                {
                    continue;
                }
                m_writer.WriteStartElement("alarm");
                // The alarm's display name comes from the setting's ToString.
                m_writer.WriteAttributeString("cellName", setting.ToString());
                // This call comes before IsDisabled is read, so the check sees whatever state the
                // call leaves on the setting for this string.
                alarms.SetOperationalParameterState(setting, m_vowString);
                if (!setting.IsDisabled)
                {
                    m_writer.WriteElementString("cellThresholds", setting.ThresholdValue.ToString());
                    // Enabled settings write the threshold and five flags as "Yes"/"No"; disabled
                    // ones write "N/A" for all six fields, so every alarm element has the same
                    // children.
                    m_writer.WriteElementString("cellAlarmEnable", (setting.AlarmEnabled) ? "Yes" : "No");
                    m_writer.WriteElementString("cellReportEnable", (setting.ReportEnabled) ? "Yes" : "No");
                    m_writer.WriteElementString("cellCriticalContact", (setting.CriticalContact) ? "Yes" : "No");
                    m_writer.WriteElementString("cellMaintenanceContact", (setting.MaintenanceContact) ? "Yes" : "No");
                    m_writer.WriteElementString("cellLatchEvent", (setting.LatchEvent) ? "Yes" : "No");
                }
                else
                {
                    m_writer.WriteElementString("cellThresholds", "N/A");
                    m_writer.WriteElementString("cellAlarmEnable", "N/A");
                    m_writer.WriteElementString("cellReportEnable", "N/A");
                    m_writer.WriteElementString("cellCriticalContact", "N/A");
                    m_writer.WriteElementString("cellMaintenanceContact", "N/A");
                    m_writer.WriteElementString("cellLatchEvent", "N/A");
                }
                m_writer.WriteEndElement();
            }

            m_writer.WriteEndElement();
        }

        /// <summary>
        /// Same pattern as the cell alarms, but keeps the StringAlarm category and uses different
        /// element names.
        /// </summary>
        private void WriteParametersFloatAlarms()
        {
            m_writer.WriteStartElement("floatAlarms");

            CFloatAlarmsMod alarms = new CFloatAlarmsMod();
            List<CFloatAlarmSettings> settings = alarms.GetAlarmSettings(m_vowString);
            foreach (CFloatAlarmSettings setting in settings)
            {
                if (CFloatAlarmSettings.GetAlarmCategory(setting.AlarmType) != CFloatAlarmSettings.Enum_AlarmCategory.StringAlarm)
                {
                    continue;
                }
                m_writer.WriteStartElement("alarm");
                m_writer.WriteAttributeString("name", setting.ToString());
                alarms.SetOperationalParameterState(setting, m_vowString);
                if (!setting.IsDisabled)
                {
                    // Thermal runaway and offline mode have no threshold to show, so they write
                    // "N/A" even when enabled, while their flags are still written.
                    if ((setting.AlarmType != Enum_AlarmType.thThermalRunaway) && (setting.AlarmType != Enum_AlarmType.OfflineMode))
                    {
                        m_writer.WriteElementString("thresholds", setting.ThresholdValue.ToString());
                    }
                    else
                    {
                        m_writer.WriteElementString("thresholds", "N/A");
                    }
                    m_writer.WriteElementString("alarmEnable", (setting.AlarmEnabled) ? "Yes" : "No");
                    m_writer.WriteElementString("reportEnable", (setting.ReportEnabled) ? "Yes" : "No");
                    m_writer.WriteElementString("criticalContact", (setting.CriticalContact) ? "Yes" : "No");
                    m_writer.WriteElementString("maintenanceContact", (setting.MaintenanceContact) ? "Yes" : "No");
                    m_writer.WriteElementString("latchEvent", (setting.LatchEvent) ? "Yes" : "No");
                }
                else
                {
                    m_writer.WriteElementString("thresholds", "N/A");
                    m_writer.WriteElementString("alarmEnable", "N/A");
                    m_writer.WriteElementString("reportEnable", "N/A");
                    m_writer.WriteElementString("criticalContact", "N/A");
                    m_writer.WriteElementString("maintenanceContact", "N/A");
                    m_writer.WriteElementString("latchEvent", "N/A");
                }
                m_writer.WriteEndElement();
            }

            m_writer.WriteEndElement();
        }

        /// <summary>
        /// Writes one cell element per cell of the string. Each value is the cell's own threshold
        /// when the matching individual-threshold switch is Enabled, and otherwise the string's
        /// global threshold.
        /// </summary>
        private void WriteParametersIndividualAlarms()
        {
            m_writer.WriteStartElement("individualAlarmsThresholds");
            List<CellBO> vowCellList = m_vowMgr.FindCells(m_vowString.Data.BatteryID, m_vowString.Data.ID);
            foreach (CellBO vowCell in vowCellList)
            {
                // Don't treat internal resistance as well as intercell as the same thing.
                // Ortherwise, it could be possible for internal resistance to be disabled
                // and intercell threshholds to still be specific, yet in the absent
                // of internal resistance stuff written would be incorrect
                m_writer.WriteStartElement("cell");
                m_writer.WriteAttributeString("num", vowCell.Data.CellNumber.ToString());

                // Cell Voltages
                if (m_vowString.AlarmData.LowCellVoltageIndividualThresholdEnable == EnumStringAlarmConfigState.Enabled)
                {
                    // Voltages use three decimals ("F3"). Resistances below use "F0". Temperatures
                    // use default formatting.
                    m_writer.WriteElementString("CellVoltLow", vowCell.Data.CellVoltageLowThreshold.ToString("F3"));
                }
                else
                {
                    m_writer.WriteElementString("CellVoltLow", m_vowString.AlarmData.CellVoltageLowGlobalThreshold.ToString("F3"));
                }

                if (m_vowString.AlarmData.HighCellVoltageIndividualThresholdEnable == EnumStringAlarmConfigState.Enabled)
                {
                    m_writer.WriteElementString("CellVoltHigh", vowCell.Data.CellVoltageHighThreshold.ToString("F3"));
                }
                else
                {
                    m_writer.WriteElementString("CellVoltHigh", m_vowString.AlarmData.CellVoltageHighGlobalThreshold.ToString("F3"));
                }

                // Cell Temperatures
                if (m_vowString.Data.Enable_IndividualCellTempMonitoring == EnumMonitorEnable.Enabled)
                {
                    if (m_vowString.AlarmData.LowCellTemperatureIndividualThresholdEnable == EnumStringAlarmConfigState.Enabled)
                    {
                        m_writer.WriteElementString("CellTempLow", vowCell.Data.CellTemperatureLowThreshold.ToString());
                    }
                    else
                    {
                        m_writer.WriteElementString("CellTempLow", m_vowString.AlarmData.CellTemperatureLowGlobalThreshold.ToString());
                    }

                    if (m_vowString.AlarmData.HighCellTemperatureIndividualThresholdEnable == EnumStringAlarmConfigState.Enabled)
                    {
                        m_writer.WriteElementString("CellTempHigh", vowCell.Data.CellTemperatureHighThreshold.ToString());
                    }
                    else
                    {
                        m_writer.WriteElementString("CellTempHigh", m_vowString.AlarmData.CellTemperatureHighGlobalThreshold.ToString());
                    }
                }
                else
                {
                    m_writer.WriteElementString("CellTempLow", "N/A");
                    m_writer.WriteElementString("CellTempHigh", "N/A");
                }

                // Cell Internal Resistances
                if (m_vowString.AlarmData.LowCellResistanceIndividualThresholdEnable == EnumStringAlarmConfigState.Enabled)
                {
                    m_writer.WriteElementString("CellResLow", vowCell.Data.InternalResistanceLowThreshold.ToString("F0"));
                }
                else
                {
                    m_writer.WriteElementString("CellResLow", m_vowString.AlarmData.InternalResistanceLowGlobalThreshold.ToString("F0"));
                }

                if (m_vowString.AlarmData.HighCellResistanceIndividualThresholdEnable == EnumStringAlarmConfigState.Enabled)
                {
                    m_writer.WriteElementString("CellResHigh", vowCell.Data.InternalResistanceHighThreshold.ToString("F0"));
                }
                else
                {
                    m_writer.WriteElementString("CellResHigh", m_vowString.AlarmData.InternalResistanceHighGlobalThreshold.ToString("F0"));
                }

                // Intercell Resistances - This is disabled for the last cell in a string
                if (m_vowString.Data.Enable_IntercellResistanceMonitoring == EnumMonitorEnable.Enabled &&
                    (vowCell.Data.IntertierID == 0 || vowCell.Data.IntertierID == Constants.UnavailableFieldValue))
                {
                    // The cell whose number equals TotalMeasurementPoints is treated as the last
                    // cell; with 24 points, cell 24 gets "N/A".
                    if (vowCell.Data.CellNumber != m_vowString.Data.TotalMeasurementPoints)
                    {
                        if (m_vowString.AlarmData.HighInterCellResistanceIndividualThresholdEnable == EnumStringAlarmConfigState.Enabled)
                        {
                            m_writer.WriteElementString("ICResHigh", vowCell.Data.InterCellResistanceHighThreshold.ToString("F0"));
                        }
                        else
                        {
                            m_writer.WriteElementString("ICResHigh", m_vowString.AlarmData.IntercellResistanceHighGlobalThreshold.ToString("F0"));
                        }
                    }
                    else
                    {
                        m_writer.WriteElementString("ICResHigh", "N/A");
                    }
                }
                else
                {
                    m_writer.WriteElementString("ICResHigh", "N/A");
                }

                // Intertier Resistances - This is disabled for the last cell in a string
                if (m_vowString.AlarmData.HighInterTierResistanceAlarmEnable == EnumStringAlarmConfigState.Enabled && (vowCell.Data.IntertierID != 0 && vowCell.Data.IntertierID != Constants.UnavailableFieldValue))
                {
                    if (vowCell.Data.CellNumber != m_vowString.Data.TotalMeasurementPoints)
                    {
                        if (m_vowString.AlarmData.HighIntertierResistanceIndividualThresholdEnable == EnumStringAlarmConfigState.Enabled)
                        {
                            m_writer.WriteElementString("ITResHigh", vowCell.Data.IntertierResistanceHighThreshold.ToString("F0"));
                        }
                        else
                        {
                            m_writer.WriteElementString("ITResHigh", m_vowString.AlarmData.IntertierResistanceHighGlobalThreshold.ToString("F0"));
                        }
                    }
                    else
                    {
                        m_writer.WriteElementString("ITResHigh", "N/A");
                    }
                }
                else
                {
                    m_writer.WriteElementString("ITResHigh", "N/A");
                }
                m_writer.WriteEndElement();
            }
            m_writer.WriteEndElement();
        }


        private void WriteParametersDischargeAlarms()
        {
            m_writer.WriteStartElement("dischargeAlarms");

            // When the string has no discharge record, a new StringDischargeData is used, so the
            // section is still written from default values.
            StringDischargeBO stringDischargeBO = m_vowMgr.FindStringDischarge(m_vowString.Data.BatteryID, m_vowString.Data.ID);

            StringDischargeData data = new StringDischargeData();
            if (stringDischargeBO != null)
            {
                data = stringDischargeBO.Data;
            }

            CParameters_DischargeAlarmsMod alarms = new CParameters_DischargeAlarmsMod();
            // Each alarm gets a row; IsDischargeAlarmConfigured decides whether its values or
            // "N/A" placeholders are written.
            List<CDischargeAlarmSettings> settings = alarms.GetAlarmSettings(data);
            m_writer.WriteStartElement("alarms");
            foreach (CDischargeAlarmSettings setting in settings)
            {
                m_writer.WriteStartElement("alarm");
                m_writer.WriteAttributeString("name", setting.AlarmType.ToString());
                if (IsDischargeAlarmConfigured(setting.AlarmType, m_vowString))
                {
                    // A discharge event has no threshold, so it writes "N/A" while its flags are
                    // still written.
                    if (setting.AlarmType != Enum_DischargeAlarmType.DischargeEvent)
                    {
                        m_writer.WriteElementString("thresholds", setting.ThresholdValue.ToString());
                    }
                    else
                    {
                        m_writer.WriteElementString("thresholds", "N/A");
                    }
                    m_writer.WriteElementString("alarmEnable", (setting.AlarmEnabled) ? "Yes" : "No");
                    m_writer.WriteElementString("reportEnable", (setting.ReportEnabled) ? "Yes" : "No");
                    m_writer.WriteElementString("criticalContact", (setting.CriticalContact) ? "Yes" : "No");
                    m_writer.WriteElementString("maintenanceContact", (setting.MaintenanceContact) ? "Yes" : "No");
                    m_writer.WriteElementString("latchEvent", (setting.LatchEvent) ? "Yes" : "No");
                }
                else
                {
                    m_writer.WriteElementString("thresholds", "N/A");
                    m_writer.WriteElementString("alarmEnable", "N/A");
                    m_writer.WriteElementString("reportEnable", "N/A");
                    m_writer.WriteElementString("criticalContact", "N/A");
                    m_writer.WriteElementString("maintenanceContact", "N/A");
                    m_writer.WriteElementString("latchEvent", "N/A");
                }
                m_writer.WriteEndElement();
            }
            m_writer.WriteEndElement();

            // These elements are siblings of the alarms element inside dischargeAlarms, written
            // after alarms is closed.
            m_writer.WriteElementString("detectionMethod", data.TriggerForDischarge.ToString());
            // A Current trigger writes the current threshold; any other trigger writes the voltage
            // threshold.
            if (data.TriggerForDischarge == Enum_DischargeTrigger.Current)
            {
                m_writer.WriteElementString("triggerLevel", data.DischThreshold_CurrentTrigger.ToString());
            }
            else
            {
                m_writer.WriteElementString("triggerLevel", data.DischThreshold_VoltageTrigger.ToString());
            }

            m_writer.WriteElementString("peukertNumber", data.PeukertConstant.ToString());

            m_writer.WriteStartElement("deviationStorageThresholds");
            m_writer.WriteElementString("cellVoltage", data.DischThreshold_LowCellVoltage.ToString());
            m_writer.WriteElementString("overallVoltage", data.DischThreshold_LowOverallVoltage.ToString());

            // The high string current threshold is shown only when string current monitoring is
            // enabled, matching the rule used for the HighStringCurrent alarm row.
            if (m_vowString.Data.Enable_StringCurrentMonitoring == EnumMonitorEnable.Enabled)
            {
                m_writer.WriteElementString("stringCurrent", data.DischThreshold_HighStringCurrent.ToString());
            }
            else
            {
                m_writer.WriteElementString("stringCurrent", "N/A");
            }

            // The stored value is written with " min" appended; for example, 120 becomes "120
            // min".
            m_writer.WriteElementString("maxDischargeTime", data.DischThreshold_MaxTimeAllowed.ToString() + " min");
            m_writer.WriteEndElement();

            m_writer.WriteEndElement();
        }

        /// <summary>
        /// Casts the raw value to Enum_ValidationResult and returns its name; a value with no
        /// member gives its digits.
        /// </summary>
        private string GetValidationResultsText(short value)
        {
            Enum_ValidationResult result = (Enum_ValidationResult)value;
            return result.ToString();
        }

        private string GetValidationResultsText(Enum_ValidationResult value)
        {
            return value.ToString();
        }

        /// <summary>
        /// Trims the text and parses it as an Enum_CellReadingType name, case-sensitive; Enum.Parse
        /// also accepts numeric text. Any parse failure is swallowed and Volt is returned. A null
        /// value throws at Trim, which runs before the try.
        /// </summary>
        private Enum_CellReadingType GetReadingType(string value)
        {
            Enum_CellReadingType cellReading = Enum_CellReadingType.Volt;
            value = value.Trim();
            try { cellReading = (Enum_CellReadingType)Enum.Parse(typeof(Enum_CellReadingType), value); }
            catch { }
            return cellReading;
        }

        /// <summary>
        /// Cell voltage, cell resistance and overall voltage alarms return true. Cell temperature,
        /// intercell/intertier, ambient, string current, float current and ripple current alarms
        /// return true only when their matching monitor is Enabled. Types not listed fall through
        /// with true.
        /// </summary>
        private bool IsFloatAlarmConfigured(Enum_AlarmType alarmType, StringBO vowString)
        {
            bool retVal = true;
            switch (alarmType)
            {
                case Enum_AlarmType.LowCellVoltage:
                case Enum_AlarmType.HighCellVoltage:
                    retVal = true;
                    break;

                case Enum_AlarmType.LowCellTemp:
                case Enum_AlarmType.HighCellTemp:
                    retVal = (vowString.Data.Enable_IndividualCellTempMonitoring == EnumMonitorEnable.Enabled);
                    break;

                case Enum_AlarmType.LowCellResistance:
                case Enum_AlarmType.HighCellResistance:
                    retVal = true;
                    break;

                case Enum_AlarmType.HighIntercellResistance:
                case Enum_AlarmType.HighIntertierResistance:
                    retVal = (vowString.Data.Enable_IntercellResistanceMonitoring == EnumMonitorEnable.Enabled);
                    break;

                case Enum_AlarmType.LowAmbientTemperature:
                case Enum_AlarmType.HighAmbientTemperature:
                    retVal = (vowString.Data.Enable_AmbientTempMonitoring == EnumMonitorEnable.Enabled);
                    break;

                case Enum_AlarmType.LowOverallVoltage:
                case Enum_AlarmType.HighOverallVoltage:
                    retVal = true;
                    break;

                case Enum_AlarmType.HighStringCurrent:
                    retVal = (vowString.Data.Enable_StringCurrentMonitoring == EnumMonitorEnable.Enabled);
                    break;

                case Enum_AlarmType.LowFloatCurrent:
                case Enum_AlarmType.HighFloatCurrent:
                    retVal = (vowString.Data.Enable_FloatCurrentMonitoring == EnumMonitorEnable.Enabled);
                    break;

                case Enum_AlarmType.HighRippleCurrent:
                    retVal = (vowString.Data.Enable_RippleCurrentMonitoring == EnumMonitorEnable.Enabled);
                    break;

            }
            return retVal;
        }

        /// <summary>
        /// Only HighStringCurrent depends on configuration, through string current monitoring;
        /// every other type returns true.
        /// </summary>
        private bool IsDischargeAlarmConfigured(Enum_DischargeAlarmType alarmType, StringBO vowString)
        {
            bool retVal = true;
            switch (alarmType)
            {
                case Enum_DischargeAlarmType.DischargeEvent:
                    retVal = true;
                    break;

                case Enum_DischargeAlarmType.LowCellVoltage:
                    retVal = true;
                    break;

                case Enum_DischargeAlarmType.LowOverallVoltage:
                    retVal = true;
                    break;

                case Enum_DischargeAlarmType.HighStringCurrent:
                    retVal = (vowString.Data.Enable_StringCurrentMonitoring == EnumMonitorEnable.Enabled);
                    break;

                case Enum_DischargeAlarmType.MaxDischargeTime:
                    retVal = true;
                    break;

            }
            return retVal;
        }
    }
}
