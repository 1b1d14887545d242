/*
 * Loads battery cell models from an XML resource file and derives default alarm thresholds from
 * them. Initialize reads each CellResistance element through LoadXMLFile into a "Models"
 * DataTable, which is kept in a shared instance reachable through Instance. GetTable filters that
 * table, and a caller passes one of its rows to GetDefaultGlobalThresholdValues. That method
 * combines the row with the deserialized DefaultValues entries and the caller's measurement count,
 * capacity and transducer ratio to fill a DefaultGlobalThresholds struct. Every parse failure
 * turns into a zero value rather than an error.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;
using System.Xml.Schema;
using System.IO;
using System.Diagnostics;
using System.Xml.XPath;
using System.Globalization;

namespace NewMiniBatteryExplorer.BusinessLayer
{
    /// <summary>
    /// Plain value holder for one set of alarm thresholds, filled by
    /// GetDefaultGlobalThresholdValues; any field that method does not reach stays at its default
    /// of 0 (or null for FileVersion).
    /// </summary>
    public struct DefaultGlobalThresholds
    {
        /// <summary>
        /// Taken as-is from the "LowAmbientTemp" default entry; the temperature fields keep
        /// whatever unit that entry uses.
        /// </summary>
        public float LowAmbientTemperatureFarenheit;
        public float HighAmbientTemperatureFarenheit;
        public float LowCellTemperatureFarenheit;
        public float HighCellTemperatureFarenheit;
        /// <summary>
        /// Per-cell LowCellVoltage times the number of measurements, e.g. 24 measurements × 10.8 =
        /// 259.2; the default entry only triggers the calculation.
        /// </summary>
        public float LowOverallVoltage;
        public float HighOverallVoltage;
        /// <summary>
        /// Whole numbers parsed with the current culture; a value with a decimal part fails to
        /// parse and becomes 0.
        /// </summary>
        public int HighIntercellResistance;
        public int HighIntertierResistance;
        public float HighFloatCurrent;
        public float LowFloatCurrent;
        public float HighRippleCurrent;
        public float HighStringCurrent;
        /// <summary>
        /// Half the model's nominal voltage, truncated to an integer, times the model's cell
        /// threshold factor; see GetDefaultGlobalThresholdValues for a worked case.
        /// </summary>
        public float LowCellVoltage;
        public float HighCellVoltage;
        public float LowCellResistance;
        public float HighCellResistance;
        public float DischargeCellLowVoltage;
        public float DischargeOverallVoltage;
        public float DischargeHighStringCurrent;
        /// <summary>
        /// From the "DischargeAlarmMaxTimeInMin" entry.
        /// </summary>
        public float DischargeMaxTimeAllowed;
        /// <summary>
        /// Percentage of the string transducer ratio, e.g. ratio 500 and 10 percent gives 50.
        /// </summary>
        public float DischargeDetectCurrentMode;
        /// <summary>
        /// Nominal voltage times number of measurements, e.g. 12 × 24 = 288.
        /// </summary>
        public float DischargeDetectVoltageMode;
        public float DischargePeukert;
        /// <summary>
        /// One of three discharge deviation thresholds, chosen by the model's nominal voltage.
        /// </summary>
        public float DischargeDevCellVoltage;
        public float DischargeDevOverallVoltage;
        public float DischargeDevStringCurrent;
        public float CellToCellTemperature;
        public float CellToAmbientTemperature;
        /// <summary>
        /// The four thermal runaway values and the two temperature-difference values above them are
        /// fixed constants or capacity-based, not read from any file.
        /// </summary>
        public float ThermalRunaway_CellToCellTemperature;
        public float ThermalRunaway_CellToAmbientTemperature;
        public float ThermalRunaway_ChargerCurrentLevel1;
        public float ThermalRunaway_ChargerCurrentLevel2;

        /// <summary>
        /// Always set to the constant 2.33.
        /// </summary>
        public float EqualizeModeVoltage;

        /// <summary>
        /// Raw string of the "FileVersion" default entry, separate from the XML file version held
        /// by BatteryConfigurations.
        /// </summary>
        public string FileVersion;

        /// <summary>
        /// Lists only the first sixteen threshold fields and FileVersion; discharge,
        /// temperature-difference, thermal runaway and equalize values are not printed. Used for
        /// the debug trace at the end of the threshold calculation.
        /// </summary>
        public override string ToString()
        {
            String strRes = String.Format(
@"
                 LowAmbientTemperatureFarenheit = {0} 
                HighAmbientTemperatureFarenheit = {1} 
                    LowCellTemperatureFarenheit = {2} 
                   HighCellTemperatureFarenheit = {3} 
                              LowOverallVoltage = {4} 
                             HighOverallVoltage = {5} 
                        HighIntercellResistance = {6} 
                        HighIntertierResistance = {7} 
                               HighFloatCurrent = {8} 
                                LowFloatCurrent = {9} 
                              HighRippleCurrent = {10} 
                              HighStringCurrent = {11} 
                              LowCellVoltage = {12} 
                              HighCellVoltage = {13} 
                              LowCellResistance = {14}
                              HighCellResitance = {15}
                              File Version = {16} ",
                LowAmbientTemperatureFarenheit,
                HighAmbientTemperatureFarenheit,
                LowCellTemperatureFarenheit,
                HighCellTemperatureFarenheit,
                LowOverallVoltage,
                HighOverallVoltage,
                HighIntercellResistance,
                HighIntertierResistance,
                HighFloatCurrent,
                LowFloatCurrent,
                HighRippleCurrent,
                HighStringCurrent,
                LowCellVoltage,
                HighCellVoltage,
                LowCellResistance,
                HighCellResistance,
                FileVersion
                );

            return strRes;
        }

    }

    /// <summary>
    /// Singleton class to load the data from 
    ///     CellResistance.xml file
    /// 
    /// Elements: 
    ///     Manufacturer
    ///     CellModel
    ///     UnitResistance
    ///     AH8hrRate
    ///     UnitNomVoltage
    ///     LowUnitResistanceThreshold
    ///     HighUnitResistanceThreshold
    ///     LowUnitVoltageThreshold
    ///     HighUnitVoltageThreshold
    ///     LowCellResistanceThreshold
    ///     HighCellResistanceThreshold
    ///     LowCellVoltageThreshold
    ///     HighCellVoltageThreshold
    /// </summary>
    public class BatteryConfigurations
    {

        /// <summary>
        /// Public and writable, so code elsewhere can replace or clear the shared instance;
        /// Instance only creates one when this is null.
        /// </summary>
        public static BatteryConfigurations instance = null;
        /// <summary>
        /// Null until Initialize runs; after that it always holds a table, possibly with no rows.
        /// </summary>
        private DataTable datasource = null;
        /// <summary>
        /// Relative paths, so they resolve against the process's current working directory rather
        /// than the executable's folder.
        /// </summary>
        private string m_filePath = @".\Resource Files\CellResistance.xml";
        private string m_sxdFilePath = @".\Resource Files\CellResistance.xsd";
        /// <summary>
        /// Stays "&lt;Unknown&gt;" until a load gets past reading the document; then it becomes the
        /// root's FileVersion attribute or "" when the attribute is absent.
        /// </summary>
        private string m_fileVersion = "<Unknown>";

        /// <summary>
        /// Constructor is public, so separate instances with their own tables can exist beside the
        /// shared one.
        /// </summary>
        public BatteryConfigurations()
        {
            datasource = null;
        }


        /// <summary>
        /// Creates the shared instance on first access without loading data; callers must still
        /// call Initialize before GetTable returns anything.
        /// </summary>
        public static BatteryConfigurations Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new BatteryConfigurations();
                }
                return instance;
            }
        }

        /// <summary>
        /// Version string recorded by the most recent LoadXMLFile call that read the document.
        /// </summary>
        public String FileVersionLoaded
        {
            get
            {
                return m_fileVersion;
            }
        }

        /// <summary>
        /// Builds thresholds from one "Models" row (columns Voltage, LowVoltageCellThreshold,
        /// HighVoltageCellThreshold, LowResistanceCellThreshold, HighResistanceCellThreshold) plus
        /// the DefaultValues entries. Any exception, including a null row or a missing column, is
        /// only logged, and the struct is returned with whatever fields were set before the
        /// failure.
        /// </summary>
        public DefaultGlobalThresholds GetDefaultGlobalThresholdValues(
            UInt16 numberofMeasurement,
            UInt16 cellCapacity,
            UInt16 stringTransducerRatio,
            UInt16 floatTransducerRaito,
            UInt16 rippleTransducerRatio,
            DataRow resistanceDataRecord
            )
        {
            DefaultGlobalThresholds dgt = new DefaultGlobalThresholds();
            try
            {
                // Default entries are matched by FieldName below; unknown names are ignored, and a
                // repeated name is overwritten by its last occurrence.
                DefaultValues defaultValues = DefaultValues.ObjectDeserialize();
                //Get the voltage value setpoint from the xml file for LowCellVoltageThreshold and HighCellVoltageThreshold
                int voltage = 0;
                // A DBNull Voltage formats as an empty string, fails to parse and leaves voltage
                // at 0, which zeroes every value scaled by it.
                int.TryParse(String.Format("{0}", resistanceDataRecord["Voltage"]), out voltage);
                float fValue = 0.0f;
                float discDevThreshold1 = 0.0f;
                float discDevThreshold2 = 0.0f;
                float discDevThreshold3 = 0.0f;
                int intValue = 0;
                //parse the threshold level files from the xml file

                fValue = 0.0f;
                // Cell voltages must be computed before the loop, because the overall-voltage
                // cases inside it multiply these results.
                float.TryParse(String.Format("{0}", resistanceDataRecord["LowVoltageCellThreshold"]), out fValue);
                //use the setpoint from file to decide the value of the cell
                dgt.LowCellVoltage = voltage / 2 * fValue;

                fValue = 0.0f;
                float.TryParse(String.Format("{0}", resistanceDataRecord["HighVoltageCellThreshold"]), out fValue);
                dgt.HighCellVoltage = voltage / 2 * fValue;

                foreach (DefaultValue drv in defaultValues.DefaultValue)
                {
                    switch (drv.FieldName)
                    {
                        // Temperature entries are parsed with the invariant culture, so a decimal
                        // point is expected regardless of the machine's locale.
                        case "LowCellTemp":
                            fValue = 0.0f;
                            float.TryParse(drv.Values, NumberStyles.Float, CultureInfo.InvariantCulture, out fValue);
                            dgt.LowCellTemperatureFarenheit = fValue;
                            break;
                        case "HighCellTemp":
                            fValue = 0.0f;
                            float.TryParse(drv.Values, NumberStyles.Float, CultureInfo.InvariantCulture, out fValue);
                            dgt.HighCellTemperatureFarenheit = fValue;
                            break;
                        case "LowOverallVoltage":
                            fValue = 0.0f;
                            // This entry and its High counterpart parse with the current culture,
                            // but the result comes from the per-cell voltage computed above.
                            float.TryParse(drv.Values, out fValue);
                            dgt.LowOverallVoltage = numberofMeasurement * dgt.LowCellVoltage;
                            break;
                        case "HighOverallVoltage":
                            fValue = 0.0f;
                            float.TryParse(drv.Values, out fValue);
                            dgt.HighOverallVoltage = numberofMeasurement * dgt.HighCellVoltage;
                            break;
                        case "HighIntercellResistance":
                            intValue = 0;
                            int.TryParse(drv.Values, out intValue);
                            dgt.HighIntercellResistance = intValue;
                            break;
                        case "HighIntertierResistance":
                            intValue = 0;
                            int.TryParse(drv.Values, out intValue);
                            dgt.HighIntertierResistance = intValue;
                            break;
                        case "LowAmbientTemp":
                            fValue = 0.0f;
                            float.TryParse(drv.Values, NumberStyles.Float, CultureInfo.InvariantCulture, out fValue);
                            dgt.LowAmbientTemperatureFarenheit = fValue;
                            break;
                        case "HighAmbientTemp":
                            fValue = 0.0f;
                            float.TryParse(drv.Values, NumberStyles.Float, CultureInfo.InvariantCulture, out fValue);
                            dgt.HighAmbientTemperatureFarenheit = fValue;
                            break;
                        case "LowFloatCurrentPercent":
                            // Both float current limits depend only on cellCapacity, e.g. capacity
                            // 100 gives 50 and 150; the entry's own text is not read.
                            dgt.LowFloatCurrent = 0.5f * cellCapacity;
                            break;
                        case "HighFloatCurrentPercent":
                            dgt.HighFloatCurrent = 1.5f * cellCapacity;
                            break;
                        case "HighRippleCurrent":
                            fValue = 0.0f;
                            float.TryParse(drv.Values, NumberStyles.Float, CultureInfo.InvariantCulture, out fValue);
                            dgt.HighRippleCurrent = fValue;
                            break;
                        case "DischargeLowVoltage":
                            fValue = 0.0f;
                            float.TryParse(drv.Values, NumberStyles.Float, CultureInfo.InvariantCulture, out fValue);
                            // Same truncated-half scaling as the cell voltage, e.g. 12 V and 1.75
                            // gives 10.5.
                            dgt.DischargeCellLowVoltage = voltage / 2 * fValue;
                            break;
                        case "DischargeOverallVoltage":
                            fValue = 0.0f;
                            float.TryParse(drv.Values, NumberStyles.Float, CultureInfo.InvariantCulture, out fValue);
                            // Unlike the low-voltage case, this uses the file value per
                            // measurement directly, e.g. 1.75 × 24 = 42.
                            dgt.DischargeOverallVoltage = numberofMeasurement * fValue;
                            break;
                        case "DischargeStringCurrent":
                            fValue = 0.0f;
                            float.TryParse(drv.Values, NumberStyles.Float, CultureInfo.InvariantCulture, out fValue);
                            dgt.DischargeDevStringCurrent = fValue;
                            break;
                        case "DischargePeukert":
                            fValue = 0.0f;
                            float.TryParse(drv.Values, NumberStyles.Float, CultureInfo.InvariantCulture, out fValue);
                            dgt.DischargePeukert = fValue;
                            break;
                        case "DischargeHighStringCurrent":
                            fValue = 0.0f;
                            float.TryParse(drv.Values, NumberStyles.Float, CultureInfo.InvariantCulture, out fValue);
                            dgt.DischargeHighStringCurrent = fValue;
                            break;
                        case "DischargeAlarmMaxTimeInMin":
                            fValue = 0.0f;
                            float.TryParse(drv.Values, NumberStyles.Float, CultureInfo.InvariantCulture, out fValue);
                            dgt.DischargeMaxTimeAllowed = fValue;
                            break;
                        case "DischargeCurrentModeInPercent":
                            fValue = 0.0f;
                            float.TryParse(drv.Values, NumberStyles.Float, CultureInfo.InvariantCulture, out fValue);
                            dgt.DischargeDetectCurrentMode = stringTransducerRatio * (fValue * 0.01f);
                            break;
                        case "DischargeDevThreshold1":
                            // The three deviation thresholds are only stored here; the voltage
                            // switch after the loop picks one of them.
                            float.TryParse(drv.Values, NumberStyles.Float, CultureInfo.InvariantCulture, out discDevThreshold1);
                            break;
                        case "DischargeDevThreshold2":
                            float.TryParse(drv.Values, NumberStyles.Float, CultureInfo.InvariantCulture, out discDevThreshold2);
                            break;
                        case "DischargeDevThreshold3":
                            float.TryParse(drv.Values, NumberStyles.Float, CultureInfo.InvariantCulture, out discDevThreshold3);
                            break;
                        case "DischargeDevOverallVoltage":
                            fValue = 0.0f;
                            float.TryParse(drv.Values, NumberStyles.Float, CultureInfo.InvariantCulture, out fValue);
                            dgt.DischargeDevOverallVoltage = fValue;
                            break;
                        case "FileVersion":
                            fValue = 0.0f;
                            float.TryParse(drv.Values, out fValue);
                            dgt.FileVersion = drv.Values;
                            break;
                    }
                }

                //use the setpoint from file to decide the value of the cell
                fValue = 0.0f;
                // Resistance thresholds come from integer columns but use the same truncated
                // voltage/2 scaling as the voltages.
                float.TryParse(String.Format("{0}", resistanceDataRecord["LowResistanceCellThreshold"]), out fValue);
                dgt.LowCellResistance = voltage / 2 * fValue;

                fValue = 0.0f;
                float.TryParse(String.Format("{0}", resistanceDataRecord["HighResistanceCellThreshold"]), out fValue);
                dgt.HighCellResistance = voltage / 2 * fValue;

                // The full transducer ratio is the string current limit.
                dgt.HighStringCurrent = stringTransducerRatio;// unit: Arm
                dgt.DischargeDetectVoltageMode = voltage * numberofMeasurement;// unit: V

                // 2 or 4 V models use threshold 1, 6 or 8 V use threshold 2, 12 or 16 V use
                // threshold 3; any other voltage, including the explicit 3, 5 and 7 cases, leaves
                // DischargeDevCellVoltage at 0.
                switch (voltage)
                {
                    case 2:
                    case 4:
                        dgt.DischargeDevCellVoltage = discDevThreshold1;
                        break;
                    case 6:
                    case 8:
                        {
                            dgt.DischargeDevCellVoltage = discDevThreshold2;
                            break;
                        }
                    case 12:
                    case 16:
                        {
                            dgt.DischargeDevCellVoltage = discDevThreshold3;
                            break;
                        }
                    case 3:
                        {
                            break;
                        }
                    case 5:
                        {
                            break;
                        }
                    case 7:
                        {
                            break;
                        }
                }
                dgt.EqualizeModeVoltage = 2.33f;
                dgt.CellToCellTemperature = 3.0f;
                dgt.CellToAmbientTemperature = 3.0f;
                dgt.ThermalRunaway_CellToCellTemperature = 6.0f;
                dgt.ThermalRunaway_CellToAmbientTemperature = 10.0f;
                // Capacity in thousandths: capacity 100 gives 0.2 for level 1 and 0.5 for level 2;
                // the float divisor keeps small capacities from truncating to 0.
                dgt.ThermalRunaway_ChargerCurrentLevel1 = 2.0f * (cellCapacity / 1000.0f);
                dgt.ThermalRunaway_ChargerCurrentLevel2 = 5.0f * (cellCapacity / 1000.0f);

                Debug.WriteLine(String.Format("Cal defaultValues: {0}", dgt));

            }
            catch (Exception e)
            {
                Debug.WriteLine("Error on GetDefaultGlobalThresholdValues(,,,)" + e.Message);
            }
            return dgt;
        }
        /// <summary>
        /// Builds a fresh table each call, one row per CellResistance element, and returns it even
        /// on failure. When an XSD path is given, a schema violation throws while the document
        /// loads, so the table comes back with no rows and m_fileVersion keeps its previous value.
        /// </summary>
        private DataTable LoadXMLFile(string strXMLFilePath, string strXSDFilePath)
        {
            string manufacturer = Path.GetFileNameWithoutExtension(strXMLFilePath);
            string sValue;
            int nValue;
            float fValue;
            DataRow newRow;

            #region Create Table Schema
            // This local table shadows the field; only Initialize stores the result.
            DataTable datasource = new DataTable("Models");
            datasource.Columns.Add("Manufacturer", typeof(string));
            datasource.Columns.Add("CellModel", typeof(string));
            datasource.Columns.Add("BaselineResistance", typeof(int));
            datasource.Columns.Add("Capacity", typeof(int));
            datasource.Columns.Add("Voltage", typeof(int));
            datasource.Columns.Add("LowResistanceGlobalThreshold", typeof(int));
            datasource.Columns.Add("HighResistanceGlobalThreshold", typeof(int));
            datasource.Columns.Add("LowVoltageGlobalThreshold", typeof(float));
            datasource.Columns.Add("HighVoltageGlobalThreshold", typeof(float));
            datasource.Columns.Add("LowResistanceCellThreshold", typeof(int));
            datasource.Columns.Add("HighResistanceCellThreshold", typeof(int));
            datasource.Columns.Add("LowVoltageCellThreshold", typeof(float));
            datasource.Columns.Add("HighVoltageCellThreshold", typeof(float));
            #endregion


            try
            {
                XmlReaderSettings rs = new XmlReaderSettings();
                if (strXSDFilePath.Length > 0)
                {
                    // Empty namespace: the schema must describe elements without a target
                    // namespace.
                    rs.Schemas.Add("", strXSDFilePath);
                    rs.ValidationType = ValidationType.Schema;
                }
                XmlReader xr = XmlReader.Create(strXMLFilePath, rs);

                XPathDocument xpDoc = new XPathDocument(xr);
                XPathNavigator xpNav = xpDoc.CreateNavigator();

                // Get File Version
                m_fileVersion = "";
                // Selects the root only when it has a FileVersion attribute, so a file without it
                // records an empty version string.
                XPathNavigator verNode = xpNav.SelectSingleNode("/CellResistances[@FileVersion]");
                if (verNode != null)
                {
                    m_fileVersion = verNode.GetAttribute("FileVersion", "");
                }

                XPathNodeIterator itr1 = xpNav.Select("/CellResistances/CellResistance");
                while ((null != itr1) && (itr1.MoveNext()))
                {
                    // Each child element is matched by name; unrecognized children are skipped,
                    // and columns with no matching child stay DBNull.
                    XPathNodeIterator itr2 = itr1.Current.SelectChildren("", "");

                    newRow = datasource.NewRow();

                    while ((null != itr2) && (itr2.MoveNext()))
                    {
                        // Value is the concatenated text of the element, including any
                        // descendants.
                        sValue = itr2.Current.Value;

                        if (itr2.Current.Name.Equals("Manufacturer"))
                        {
                            newRow["Manufacturer"] = sValue;
                        }
                        else if (itr2.Current.Name.Equals("CellModel"))
                        {
                            newRow["CellModel"] = sValue;
                        }
                        else if (itr2.Current.Name.Equals("UnitResistance"))
                        {
                            nValue = 0;
                            // Integer columns parse with the current culture and become 0 on
                            // failure; float columns below use the invariant culture.
                            int.TryParse(sValue, out nValue);
                            newRow["BaselineResistance"] = nValue;
                        }
                        else if (itr2.Current.Name.Equals("AH8hrRate"))
                        {
                            nValue = 0;
                            int.TryParse(sValue, out nValue);
                            newRow["Capacity"] = nValue;
                        }
                        else if (itr2.Current.Name.Equals("UnitNomVoltage"))
                        {
                            // Accepts values like "12V" by stripping one trailing V before
                            // parsing, giving 12; a lowercase v is not removed and the parse
                            // yields 0.
                            if (sValue.EndsWith("V"))
                            {
                                sValue = sValue.Remove(sValue.Length - 1, 1);
                            }
                            nValue = 0;
                            int.TryParse(sValue, out nValue);
                            newRow["Voltage"] = nValue;
                        }
                        else if (itr2.Current.Name.Equals("LowUnitResistanceThreshold"))
                        {
                            nValue = 0;
                            int.TryParse(sValue, out nValue);
                            newRow["LowResistanceGlobalThreshold"] = nValue;
                        }
                        else if (itr2.Current.Name.Equals("HighUnitResistanceThreshold"))
                        {
                            nValue = 0;
                            int.TryParse(sValue, out nValue);
                            newRow["HighResistanceGlobalThreshold"] = nValue;
                        }
                        else if (itr2.Current.Name.Equals("LowUnitVoltageThreshold"))
                        {
                            fValue = 0.0f;
                            float.TryParse(sValue, NumberStyles.Float, CultureInfo.InvariantCulture, out fValue);
                            newRow["LowVoltageGlobalThreshold"] = fValue;
                        }
                        else if (itr2.Current.Name.Equals("HighUnitVoltageThreshold"))
                        {
                            fValue = 0.0f;
                            float.TryParse(sValue, NumberStyles.Float, CultureInfo.InvariantCulture, out fValue);
                            newRow["HighVoltageGlobalThreshold"] = fValue;
                        }
                        else if (itr2.Current.Name.Equals("LowCellResistanceThreshold"))
                        {
                            nValue = 0;
                            int.TryParse(sValue, out nValue);
                            newRow["LowResistanceCellThreshold"] = nValue;
                        }
                        else if (itr2.Current.Name.Equals("HighCellResistanceThreshold"))
                        {
                            nValue = 0;
                            int.TryParse(sValue, out nValue);
                            newRow["HighResistanceCellThreshold"] = nValue;
                        }
                        else if (itr2.Current.Name.Equals("LowCellVoltageThreshold"))
                        {
                            fValue = 0.0f;
                            float.TryParse(sValue, NumberStyles.Float, CultureInfo.InvariantCulture, out fValue);
                            newRow["LowVoltageCellThreshold"] = fValue;
                        }
                        else if (itr2.Current.Name.Equals("HighCellVoltageThreshold"))
                        {
                            fValue = 0.0f;
                            float.TryParse(sValue, NumberStyles.Float, CultureInfo.InvariantCulture, out fValue);
                            newRow["HighVoltageCellThreshold"] = fValue;
                        }
                    }
                    // A row is added for every CellResistance element, even one with no recognized
                    // children.
                    datasource.Rows.Add(newRow);
                }// END OF XPathNodeIterator

                xr.Close();
            }//try
            catch (Exception ex)
            {
                Debug.WriteLine(String.Format("Error parsing resistance data file: {0}", strXMLFilePath));
                Debug.WriteLine(ex.ToString());
            }


            return datasource;
        }

        /// <summary>
        /// Loads only when no table exists or the current one is empty, so a successful load is
        /// reused and an empty one is retried on every call. Returns true only if at least one
        /// model row is available.
        /// </summary>
        public bool Initialize()
        {
            bool bRes = false;
            if (datasource == null || datasource.Rows.Count < 1)
            {
                datasource = LoadXMLFile(m_filePath, m_sxdFilePath);
            }
            if (datasource.Rows.Count > 0)
                bRes = true;

            return bRes;

        }

        /// <summary>
        /// Returns the shared table itself, so changes made by the caller affect later lookups;
        /// null before Initialize.
        /// </summary>
        public DataTable GetTable()
        {
            return datasource;
        }

        /// <summary>
        /// Returns a copy of the model rows whose columnname equals value, sorted ascending by that
        /// column; a null or empty value returns all rows. columnname must name an existing column,
        /// as Select throws otherwise and nothing here catches it.
        /// </summary>
        public DataTable GetTable(string name,
            string columnname, string value)
        {
            string strSelectClause = String.Empty;
            DataTable dtTabRes = new DataTable(name);

            if (!String.IsNullOrEmpty(value))
            {
                // Single quotes are doubled for the filter expression, so value "A'B" becomes
                // Manufacturer = 'A''B'.
                strSelectClause = columnname + " = '" + value.Replace("'", "''") + "'";
            }
            string strOrderClause = columnname;
            // With no loaded data the result is an empty table with the requested name but no
            // columns.
            if (datasource != null && datasource.Rows.Count > 0)
            {

                DataRow[] rows = datasource.Select(strSelectClause, strOrderClause);
                // Clone copies only the schema, so the returned rows are new copies independent of
                // the shared table.
                dtTabRes = datasource.Clone();
                dtTabRes.TableName = name;
                if (rows != null && rows.Length > 0)
                {
                    for (int i = 0; i < rows.Length; i++)
                    {
                        dtTabRes.Rows.Add(rows[i].ItemArray);
                    }

                }
            }


            return dtTabRes;
        }
    }
}
