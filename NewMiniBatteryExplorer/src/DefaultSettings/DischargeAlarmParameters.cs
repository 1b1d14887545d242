/*
 * Loads default discharge alarm settings from an XML file into a list of CDischargeAlarmSettings,
 * with XSD validation. Each DischargeAlarmParameters element under the root
 * DischargeAlarmParameters element becomes one settings object, filled field by field from its
 * child elements by element name. The root's FileVersion attribute is kept for FileVersionLoaded.
 * Errors are not thrown to the caller: they are written to the console and debug output, and the
 * entries parsed before the error are returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.XPath;
using System.Globalization;
using DLHelper;
using System.Diagnostics;
using NewMiniBatteryExplorer.Controls.Views;

namespace NewMiniBatteryExplorer.DefaultSettings
{
    public class DischargeAlarmParameters
    {
        /// <summary>
        /// Default paths, used when the caller passes an empty string. They are relative, so they
        /// resolve against the process's current directory.
        /// </summary>
        private string m_xmlfilePath = @".\Resource Files\DischargeAlarmParameters.xml";
        private string m_xsdFilePath = @".\Resource Files\DischargeAlarmParameters.xsd";
        /// <summary>
        /// Holds this placeholder until a load reaches the version lookup. It is then reset to
        /// empty and stays empty when the root has no FileVersion attribute.
        /// </summary>
        private string m_fileVersion = "<Unknown>";

        /// <summary>
        /// class constructor
        /// </summary>
        public DischargeAlarmParameters()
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
        /// Populate the administrator string discharge parameters to a list of parameter data type.
        /// </summary>
        public List<CDischargeAlarmSettings> PopulateDischargeParameters(string xmlFilePath, string xsdFilePath)
        {
            // validate default path parameter if missing
            if (xmlFilePath.Equals(string.Empty))
            {
                xmlFilePath = m_xmlfilePath;
            }
            if (xsdFilePath.Equals(string.Empty))
            {
                xsdFilePath = m_xsdFilePath;
            }

            string fileType = System.IO.Path.GetFileNameWithoutExtension(xmlFilePath);
            string currentValue = string.Empty;
            bool successFlag = false;
            List<CDischargeAlarmSettings> paramList = new List<CDischargeAlarmSettings>();

            try
            {
                // Instantiates XmlSchemaSet and add the target namespace and file location.  
                XmlReaderSettings settings = new XmlReaderSettings();
                // An empty XSD path was already replaced by the default above, so this condition
                // holds and schema validation is enabled.
                if (xsdFilePath.Length > 0)
                {
                    settings.Schemas.Add("", xsdFilePath);
                    settings.ValidationType = ValidationType.Schema;
                }

                XmlReader reader = XmlReader.Create(xmlFilePath, settings);

                // The whole document is read and validated here. A schema error therefore throws
                // before any parameter is parsed, and the method returns an empty list.
                XPathDocument docNav = new XPathDocument(reader);
                XPathNavigator navigator = docNav.CreateNavigator();

                // get file version at parent element
                m_fileVersion = "";
                // The predicate matches the root only when it carries FileVersion; otherwise
                // m_fileVersion keeps the empty string set just above.
                XPathNavigator selectFileVersion = navigator.SelectSingleNode("/DischargeAlarmParameters[@FileVersion]");
                if (selectFileVersion != null)
                {
                    m_fileVersion = selectFileVersion.GetAttribute("FileVersion", "");
                    Debug.WriteLine(string.Format("Reading file: [{0}] version: [{1}]", xmlFilePath, m_fileVersion));
                }

                // get the parameters
                XPathNodeIterator selectParameters = navigator.Select("/DischargeAlarmParameters/DischargeAlarmParameters");
                Debug.WriteLine("================= Reading Discharge Alarm Parameters =====================");
                // Each matched element adds exactly one entry. If none of its children are
                // recognised, that entry keeps CDischargeAlarmSettings' default values.
                while (selectParameters != null && selectParameters.MoveNext())
                {
                    XPathNodeIterator dischargeElements = selectParameters.Current.SelectChildren("", "");
                    NewMiniBatteryExplorer.Controls.Views.CDischargeAlarmSettings dischargeAlarmSettings = new NewMiniBatteryExplorer.Controls.Views.CDischargeAlarmSettings();
                    while (dischargeElements != null && dischargeElements.MoveNext())
                    {
                        currentValue = dischargeElements.Current.Value;

                        // Children are matched by Name. Names not listed here are ignored, and a
                        // repeated name overwrites the value set earlier.
                        switch (dischargeElements.Current.Name)
                        {
                            case "AlarmType":
                                    // Enum.Parse throws on text that is not an
                                    // Enum_DischargeAlarmType member name or number. That ends the
                                    // whole load: the entry being built is dropped, and only
                                    // earlier entries are returned.
                                    NewMiniBatteryExplorer.Controls.Views.Enum_DischargeAlarmType alarmtype = (NewMiniBatteryExplorer.Controls.Views.Enum_DischargeAlarmType)Enum.Parse(typeof(NewMiniBatteryExplorer.Controls.Views.Enum_DischargeAlarmType), currentValue);
                                    dischargeAlarmSettings.AlarmType = alarmtype;
                                    Console.Out.WriteLine(string.Format("Alarm Type: {0}", currentValue));
                                break;
                            case "AlarmEnable":
                                    successFlag = false;
                                    // TryParse accepts "true" or "false" in any letter case. Any
                                    // other text yields false, so an unreadable value turns the
                                    // flag off instead of failing the load.
                                    Boolean.TryParse(currentValue, out successFlag);
                                    dischargeAlarmSettings.AlarmEnabled = successFlag;
                                    Console.Out.WriteLine(string.Format("Alarm enable value: {0}", successFlag));
                                break;
                            case "Threshold":
                                    float thresholdValue = 0.0f;
                                    // Parsed with the invariant culture, so "1.75" reads as 1.75
                                    // on every locale. Text that fails to parse, such as "1,75",
                                    // leaves the threshold at 0.
                                    float.TryParse(currentValue, NumberStyles.Float, CultureInfo.InvariantCulture, out thresholdValue);
                                    dischargeAlarmSettings.ThresholdValue = thresholdValue;
                                break;
                            case "Report":
                                    successFlag = false;
                                    Boolean.TryParse(currentValue, out successFlag);
                                    Console.Out.WriteLine(string.Format("Report value: {0}", successFlag));
                                    dischargeAlarmSettings.ReportEnabled = successFlag;
                                break;
                            case "Critical":
                                    successFlag = false;
                                    Boolean.TryParse(currentValue, out successFlag);
                                    Console.Out.WriteLine(string.Format("Critical: {0}", successFlag));
                                    dischargeAlarmSettings.CriticalContact = successFlag;
                                break;
                            case "Maintenance":
                                    successFlag = false;
                                    Boolean.TryParse(currentValue, out successFlag);
                                    Console.Out.WriteLine(string.Format("Maintenance: {0}", successFlag));
                                    dischargeAlarmSettings.MaintenanceContact = successFlag;
                                break;
                            case "Latch":
                                    successFlag = false;
                                    Boolean.TryParse(currentValue, out successFlag);
                                    Console.Out.WriteLine(string.Format("Latch: {0}", successFlag));
                                    dischargeAlarmSettings.LatchEvent = successFlag;
                                break;
                        }
                    }
                    paramList.Add(dischargeAlarmSettings);
                    Debug.WriteLine(string.Format("Total items in the discharge parameters list: {0}", paramList.Count));
                }

                reader.Close();
            }
            catch (Exception xcp)
            {
                Console.WriteLine(String.Format("Error parsing file: [{0}]" +
                      " - error: {1}", xmlFilePath, xcp.Message));
                Debug.WriteLine(String.Format("Error parsing file: [{0}]" +
                      " - error: {1}", xmlFilePath, xcp.Message));
            }

            // After an error, the list holds only the entries completed before the exception.
            return paramList;
        }

    }
}//eof namespace
