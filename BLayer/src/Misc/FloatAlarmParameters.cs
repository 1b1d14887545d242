/*
 * Loads float-alarm settings from an XML file, validated against an XSD, into a DataTable with one
 * row per alarm entry. Empty path arguments fall back to the default files. The root element's
 * FileVersion attribute is kept for FileVersionLoaded. Any load or parse error is written to debug
 * output rather than thrown, and the table built so far is returned.
 */
using System;
using System.Linq;
using System.IO;
using System.Data;
using System.Xml;
using System.Xml.XPath;
using System.Diagnostics;

namespace BLayer.Misc
{
	/// <summary>
	/// FileName: FloatAlarmParameters.cs
	/// </summary>
	public class FloatAlarmParameters
	{
        /// <summary>
        /// Default File Name.
        /// </summary>
        private string m_filePath = ".\\Resource Files\\FloatAlarmParameters.xml";

        /// <summary>
        /// Default XSD File Name.
        /// </summary>
        private string m_xsdFilePath = ".\\Resource Files\\FloatAlarmParameters.xsd";

        /// <summary>
        /// File Version Inside XML.
        /// </summary>
        private string m_fileVersion = "<Unknown>";
        /// <summary>
        /// Returns the File Version Loaded.
        /// </summary>
        public string FileVersionLoaded
        {
            // Holds "<Unknown>" until a read gets past document loading. A read that fails while
            // opening or validating the file leaves the previous value in place.
            get { return m_fileVersion; }
        }

		/// <summary>
		/// Default Constructor
		/// </summary>
		public FloatAlarmParameters()
		{

		}

        /// <summary>
        /// Read settings into datatable.
        /// </summary>
        /// <param name="strXMLFilePath"></param>
        /// <param name="strXSDFilePath"></param>
        /// <returns></returns>
        public DataTable ReadFloatAlarmParametersFrmXml(string strXMLFilePath, string strXSDFilePath)
        {
            // Callers ask for the default file by passing string.Empty. A null argument throws
            // here, because Equals is called on it before the try block.
            if (strXMLFilePath.Equals(string.Empty))
            {
                strXMLFilePath = this.m_filePath;
            }

            if (strXSDFilePath.Equals(string.Empty))
            {
                strXSDFilePath = this.m_xsdFilePath;
            }

            string rowValue = string.Empty;
            bool bool_rowValue = false;

            DataRow dRow;
            // The columns are defined before parsing, so a failed read still returns a table with
            // the full schema and zero rows.
            DataTable dTable = new DataTable("FloatAlarmParameters");
            dTable.Columns.Add("AlarmType", typeof(string));
            dTable.Columns.Add("AlarmEnable", typeof(bool));
            dTable.Columns.Add("Report", typeof(bool));
            dTable.Columns.Add("Critical", typeof(bool));
            dTable.Columns.Add("Maintenance", typeof(bool));
            dTable.Columns.Add("Latch", typeof(bool));
            dTable.Columns.Add("Individual", typeof(bool));

            try
            {
                XmlReaderSettings settings = new XmlReaderSettings();
                // This check is always true once the default has been applied, so the reader
                // validates the document against the schema.
                if (strXSDFilePath.Length > 0)
                {
                    // The schema file is loaded at this point. A missing or malformed XSD throws
                    // here and lands in the catch below.
                    settings.Schemas.Add("", strXSDFilePath);                    
                    settings.ValidationType = ValidationType.Schema;
                }
                XmlReader reader = XmlReader.Create(strXMLFilePath, settings);
                // The whole document is read and validated here, before any row is built. A
                // validation error therefore leaves the table empty instead of partly filled.
                XPathDocument XPathDoc = new XPathDocument(reader);
                XPathNavigator navigator = XPathDoc.CreateNavigator();

                //read versioning.
                m_fileVersion = "";
                // Matches the root element only when it carries FileVersion; otherwise the result
                // is null and the version stays empty.
                XPathNavigator node_version = navigator.SelectSingleNode("/FloatAlarmParameter[@FileVersion]");
                if (node_version != null)
                {
                    m_fileVersion = node_version.GetAttribute("FileVersion", "");
                }


                // Each nested FloatAlarmParameter element under the root becomes exactly one row.
                XPathNodeIterator nav_fa_iterator = navigator.Select("/FloatAlarmParameter/FloatAlarmParameter");


                while ((nav_fa_iterator != null) && (nav_fa_iterator.MoveNext()))
                {
                    XPathNodeIterator nav_fa_child_iterator = nav_fa_iterator.Current.SelectChildren("", "");
                    // Columns whose child element is absent stay DBNull in the row, not false.
                    dRow = dTable.NewRow();

                    while ((nav_fa_child_iterator != null) && (nav_fa_child_iterator.MoveNext()))
                    {
                        // Value is the element's text, so a nested element's text would be
                        // concatenated.
                        rowValue = nav_fa_child_iterator.Current.Value;

                        // Child names that match no case are ignored. If a name appears twice, the
                        // later value overwrites the earlier one.
                        switch (nav_fa_child_iterator.Current.Name)
                        {
                            case "AlarmType":
                                dRow["AlarmType"] = rowValue;
                                break;
                            case "AlarmEnable":
                                {
                                    bool_rowValue = false;
                                    // TryParse accepts only "true"/"false" in any letter case,
                                    // with surrounding whitespace. Input such as "1" or "yes"
                                    // fails and stores false.
                                    bool.TryParse(rowValue, out bool_rowValue);
                                    dRow["AlarmEnable"] = bool_rowValue;                                                                        
                                }
                                break;
                            case "Report":
                                {
                                    bool_rowValue = false;
                                    bool.TryParse(rowValue, out bool_rowValue);
                                    dRow["Report"] = bool_rowValue;
                                }
                                break;
                            case "Critical":
                                {
                                    bool_rowValue = false;
                                    bool.TryParse(rowValue, out bool_rowValue);
                                    dRow["Critical"] = bool_rowValue;
                                }
                                break;
                            case "Maintenance":
                                {
                                    bool_rowValue = false;
                                    bool.TryParse(rowValue, out bool_rowValue);
                                    dRow["Maintenance"] = bool_rowValue;

                                }
                                break;
                            case "Latch":
                                {
                                    bool_rowValue = false;
                                    bool.TryParse(rowValue, out bool_rowValue);
                                    dRow["Latch"] = bool_rowValue;

                                }
                                break;

                            case "Individual":
                                {
                                    bool_rowValue = false;
                                    bool.TryParse(rowValue, out bool_rowValue);
                                    dRow["Individual"] = bool_rowValue;

                                }
                                break;
                        }
                    }
                    // The row is added even if none of its children matched, giving a row of
                    // DBNull values.
                    dTable.Rows.Add(dRow);
                }

                reader.Close();
            }
            catch (Exception ex)
            {
                // The exception is swallowed. Callers cannot tell a failed read from an empty
                // file, except by the zero-row table and the version value.
                Debug.WriteLine(string.Format("Error parsing file: [{0}] - error: {1}", strXMLFilePath, ex.Message));
            }
            return dTable;
        }
    }
}
