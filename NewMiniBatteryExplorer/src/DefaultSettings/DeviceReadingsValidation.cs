/*
 * Decides whether a reading the user typed agrees with the matching device reading, within a
 * tolerance that depends on the kind of reading. The constructor fills m_rules with one built-in
 * rule per type index, and LoadRules can then swap the whole list for rules read from a
 * schema-checked XML file. Each public Validate method fixes a reading type and calls the private
 * Validate, which takes the first rule of that type from m_rules. It computes the tolerance as
 * |device × percent / 100 + fixed amount| and passes the reading when |device − user| is within
 * it. LoadRules is optional; without it the built-in values apply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NewMiniBatteryExplorer.Controls.Views;
using System.Diagnostics;
using System.Xml;
using System.Xml.Schema;
using System.IO;
using System.Xml.XPath;
using System.Globalization;

namespace NewMiniBatteryExplorer.DefaultSettings
{
    /// <summary>
    /// This class give calculates a deviation percentage based on a deviceReading that
    /// is passed-in.
    /// </summary>
    public class DeviceReadingsValidation
    {
        #region Class Constants

        /// <summary>
        /// Sets both the list's starting capacity and the number of built-in rules the constructor
        /// creates, one for each index 0 to 9.
        /// </summary>
        private const int VALIDATION_TYPE_COUNT = 10;

        #endregion

        #region Class Properties

        /// <summary>
        /// Searched front to back by Validate, so when two rules share a type the earlier one wins.
        /// </summary>
        List<DeviceReadingValidationRule> m_rules;      

        // XML file with readings validation values
        private string m_xmlfilePath = @".\Resource Files\StringValidationRules.xml";

        // XML schema for the XML file
        private string m_xsdFilePath = @".\Resource Files\StringValidationRules.xsd";

        // The file version to check
        private string m_fileVersion = "";

        #endregion

        /// <summary>
        /// Constructor: Create default rules, but also read-in the
        /// external XML which holds the validation rules
        /// </summary>
        public DeviceReadingsValidation()
        {
            // prepare list
            m_rules = new List<DeviceReadingValidationRule>(DeviceReadingsValidation.VALIDATION_TYPE_COUNT);

            //
            //  P E R C E N T A G E   --   V A L U E S
            //
            DeviceReadingValidationRule rule;

            // materialize values
            for (int index = 0; index < VALIDATION_TYPE_COUNT; index++)
            {
                // Get values

                rule = new DeviceReadingValidationRule();
                // Each index becomes one rule, so the list holds the rules in index order. An
                // index that matches no case below keeps the rule's own default deltas.
                rule.m_validationType = (ReadingValidationTypeEnum)index;

                switch (rule.m_validationType)
                {
                    case ReadingValidationTypeEnum.enNone:
                        break;

                    case ReadingValidationTypeEnum.enStringCurrent:
                        {
                            // The percent is divided by 100 in Validate, so 0.10 means 0.1%. A 100
                            // reading gets 0.1 + 1 = 1.1 of tolerance.
                            rule.m_mainDeltaPercent = 0.10f;
                            rule.m_secondaryDeltaAmount = 1f;
                        }
                        break;
                    case ReadingValidationTypeEnum.enRippleCurrent:
                        {
                            rule.m_mainDeltaPercent = 0.10f;
                            rule.m_secondaryDeltaAmount = 2f;
                        }
                        break;
                    case ReadingValidationTypeEnum.enFloatCurrent:
                        {
                            // With no fixed amount the tolerance is 1% of the reading alone.
                            // Device readings under 0.01 skip this formula and are handled as a
                            // special case in Validate.
                            rule.m_mainDeltaPercent = 1.0f;
                            rule.m_secondaryDeltaAmount = 0f;
                        }
                        break;
                    case ReadingValidationTypeEnum.enAmbientTemp1:
                        {
                            // A zero percent gives a fixed ±1 band at any reading, e.g. device 25
                            // passes user readings from 24 to 26.
                            rule.m_mainDeltaPercent = 0.0f;
                            rule.m_secondaryDeltaAmount = 1f;
                        }
                        break;
                    case ReadingValidationTypeEnum.enAmbientTemp2:
                        {
                            rule.m_mainDeltaPercent = 0.0f;
                            rule.m_secondaryDeltaAmount = 1f;
                        }
                        break;
                    case ReadingValidationTypeEnum.enCellVoltage:
                        {
                            // Example: device 2.10 gives 2.10 × 0.01 + 0.003 = 0.024, so a user
                            // reading of 2.12 passes and 2.13 fails.
                            rule.m_mainDeltaPercent = 1.0f;
                            rule.m_secondaryDeltaAmount = 0.003f;
                        }
                        break;
                    case ReadingValidationTypeEnum.enCellTemp:
                        {
                            rule.m_mainDeltaPercent = 0.0f;
                            rule.m_secondaryDeltaAmount = 1f;
                        }
                        break;
                    case ReadingValidationTypeEnum.enITVoltage:
                        {
                            // Example: device 2000 gives 2000 × 0.0075 + 100 = 115 of tolerance.
                            rule.m_mainDeltaPercent = 0.75f;
                            rule.m_secondaryDeltaAmount = 100f;
                        }
                        break;
                    case ReadingValidationTypeEnum.enICVoltage:
                        {
                            rule.m_mainDeltaPercent = 0.75f;
                            rule.m_secondaryDeltaAmount = 100f;
                        }
                        break;

                    default:
                        break;
                }
                // Add value to list
                m_rules.Add(rule);
            }

        }

        /// <summary>
        /// Call this method to Load the XML that contains the validation rule and parse them.
        /// </summary>
        public void LoadRules()
        {
            try
            {
                // Create the XmlReader object.
                XmlReaderSettings settings = new XmlReaderSettings();
                // The empty namespace argument means the schema is applied to elements that have
                // no namespace. Because ValidationType is Schema, a document that breaks the
                // schema throws while it is being read.
                settings.Schemas.Add("", m_xsdFilePath);
                settings.ValidationType = ValidationType.Schema;
                XmlReader reader = XmlReader.Create(m_xmlfilePath, settings);
                
                // Create the XPathDocument and navigator
                XPathDocument doc = new XPathDocument(reader);
                // XPathDocument reads the whole document in its constructor, so a missing file or
                // a schema error throws before m_rules.Clear below, and the built-in rules stay in
                // place.
                XPathNavigator myNav2 = doc.CreateNavigator();
                
                // Read document version
                m_fileVersion = "";
                // Matches the root element only when it carries a FileVersion attribute. Otherwise
                // m_fileVersion stays empty.
                XPathNavigator versionNav = myNav2.SelectSingleNode("/StringValidationRules[@FileVersion]");
                if (versionNav != null)
                {
                    m_fileVersion = versionNav.GetAttribute("FileVersion", "");
                    Debug.WriteLine(String.Format("Reading file: [{0}] version: [{1}]", m_xmlfilePath, m_fileVersion));
                }
                              

                // Create the node-iterator
                XPathNodeIterator itr2 = myNav2.Select("/StringValidationRules/StringValidationRule");

                // From here the file's rules replace the built-in ones entirely. A type the file
                // does not list has no rule afterwards, so Validate falls back to a freshly built
                // rule for it.
                m_rules.Clear();
                while (itr2 != null && itr2.MoveNext())
                {
                    // Use an iterator for the child elements
                    XPathNodeIterator itr2Children = itr2.Current.SelectChildren("", "");                               

                    // Read all child elements
                    string strValue, strName;      
                    float tempValue;
                    DeviceReadingValidationRule rule;
                    // Each StringValidationRule element yields one new rule. Child elements it
                    // lacks leave that field at the rule's default.
                    rule = new DeviceReadingValidationRule();
                    while (itr2Children != null && itr2Children.MoveNext())
                    {
                        strValue = itr2Children.Current.Value;
                        strName = itr2Children.Current.Name;                            

                        // Child element names are matched by substring, not exact name, and a
                        // later child of the same kind overwrites an earlier one.
                        if (strName.Contains("ParameterType"))
                        {
                            rule.m_validationType = ConvertFromString(strValue);
                        }
                        else if (strName.Contains("MainDeltaPercent"))
                        {                               
                            tempValue = 0f;
                            // The schema has checked the value already. TryParse leaves 0 in the
                            // out value if it fails all the same. Parsing uses the invariant
                            // culture's number format.
                            float.TryParse(strValue, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out tempValue);
                            rule.m_mainDeltaPercent = tempValue;
                        }
                        else if (strName.Contains("SecondaryDeltaAmount"))
                        {                               
                            tempValue = 0f;
                            float.TryParse(strValue, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out tempValue);
                            rule.m_secondaryDeltaAmount = tempValue;
                        }
                    }

                    // Add to collection
                    m_rules.Add(rule);
                }

            }
            catch (Exception exc)
            {
                // The exception is only traced and not rethrown, so callers cannot tell whether
                // the file was applied.
                Trace.WriteLine("An exception has ocurred reading string validation rules:");
                Trace.WriteLine(exc.Message);
            }
        }

        /// <summary>
        /// Helper method to convert from string to ReadingValidationTypeEnum
        /// </summary>
        /// <param name="strValidationType"></param>
        /// <returns></returns>
        private ReadingValidationTypeEnum ConvertFromString(string strValidationType)
        {
            // Checks run in order and the first substring found wins; a string that matches none
            // of them maps to enNone.
            ReadingValidationTypeEnum enValidationType = ReadingValidationTypeEnum.enNone;
            if (strValidationType.Contains("StringCurrent"))
            {
                enValidationType = ReadingValidationTypeEnum.enStringCurrent;
            }
            else if (strValidationType.Contains("RippleCurrent"))
            {
                enValidationType = ReadingValidationTypeEnum.enRippleCurrent;
            }
            else if (strValidationType.Contains("FloatCurrent"))
            {
                enValidationType = ReadingValidationTypeEnum.enFloatCurrent;
            }
            else if (strValidationType.Contains("AmbientTemp1"))
            {
                enValidationType = ReadingValidationTypeEnum.enAmbientTemp1;
            }
            else if (strValidationType.Contains("AmbientTemp2"))
            {
                enValidationType = ReadingValidationTypeEnum.enAmbientTemp2;
            }
            else if (strValidationType.Contains("CellVoltage"))
            {
                enValidationType = ReadingValidationTypeEnum.enCellVoltage;
            }
            else if (strValidationType.Contains("CellTemp"))
            {
                enValidationType = ReadingValidationTypeEnum.enCellTemp;
            }
            else if (strValidationType.Contains("ITVoltage"))
            {
                enValidationType = ReadingValidationTypeEnum.enITVoltage;
            }
            else if (strValidationType.Contains("ICVoltage"))
            {
                enValidationType = ReadingValidationTypeEnum.enICVoltage;
            }

            return enValidationType;
        }

        /// <summary>
        /// This is the main method. It calculated if the passed-in user reading 
        /// is within an acceptable range.
        /// </summary>
        /// <param name="validationType"></param>
        /// <param name="deviceReading"></param>
        /// <param name="userReading"></param>
        /// <returns></returns>
        private Enum_ValidationResult Validate(ReadingValidationTypeEnum validationType,
            float deviceReading, float userReading)
        {            
            // A user reading of exactly 0 counts as "not entered" and returns Unchecked, except
            // for float and ripple current, where 0 is a real value and still gets checked.
            Enum_ValidationResult result = Enum_ValidationResult.Unchecked;

            // Ignore if user reading was not entered
            if (0 == userReading &&
                validationType != ReadingValidationTypeEnum.enFloatCurrent &&
                validationType != ReadingValidationTypeEnum.enRippleCurrent)
            {
                return Enum_ValidationResult.Unchecked;
            }

            // Find validation rule
            DeviceReadingValidationRule rule;
            // Fallback used when m_rules has no rule of this type, for example after an XML file
            // that omits it.
            rule = new DeviceReadingValidationRule();
            foreach (DeviceReadingValidationRule ruleChecking in m_rules)
            {
                if (ruleChecking.m_validationType == validationType)
                {
                    rule = ruleChecking;
                    // Stops at the first match, so duplicate rules after it are ignored.
                    break;
                }
            }

            // Check special case for Float Current
            if (validationType == ReadingValidationTypeEnum.enFloatCurrent && deviceReading < 0.01)
            {              

                // zero-string - if any value was entered, we fail
                if (userReading == 0)
                    result = Enum_ValidationResult.Pass;
                else
                    result = Enum_ValidationResult.Fail;


                // Returning here skips the tolerance formula. With float current's default zero
                // fixed amount, a device reading under 0.01 would give a tolerance under 0.0001,
                // so instead the user must enter exactly 0. For example, device 0.005 with user 0
                // passes, and with user 0.001 it fails.
                return result;
            }
                
            
            // Prepare deltas in necessary units
            float acceptableDeviationAmount = Math.Abs((deviceReading * (rule.m_mainDeltaPercent/100.0f)) + rule.m_secondaryDeltaAmount);

            // Verify 
            float difference = Math.Abs(deviceReading - userReading);
            // The absolute value applies to the sum, so a negative device reading shrinks the
            // tolerance. For intertier voltage, device −50 gives |−0.375 + 100| = 99.625. Equality
            // counts as a pass: device 100 and user 101.1 for string current is within 1.1.
            if (difference <= acceptableDeviationAmount)
            {                
                result = Enum_ValidationResult.Pass;
            }
            else
            {                
                result = Enum_ValidationResult.Fail;
            }          

            return result;
        }

        /// <summary>
        /// Validate String Current
        /// </summary>
        /// <param name="deviceReading"></param>           
        /// <param name="userReading"></param>
        /// <returns></returns>
        public Enum_ValidationResult ValidateStringCurrent(
            float deviceReading,
            float userReading)
        {
            // Each public method fixes the reading type and returns Validate's result unchanged,
            // so the initial Unchecked is always overwritten.
            Enum_ValidationResult result = Enum_ValidationResult.Unchecked;          

            // Verify and set
            result = Validate(ReadingValidationTypeEnum.enStringCurrent, deviceReading, userReading);           

            return result;
        }
        
        /// <summary>
        /// Validate Ripple Current
        /// </summary>
        /// <param name="deviceReading"></param>           
        /// <param name="userReading"></param>
        /// <returns></returns>
        public Enum_ValidationResult ValidateRippleCurrent(
            float deviceReading,
            float userReading)
        {
            // A user reading of 0 is still compared here. With the default rule, device 1.5 allows
            // 1.5 × 0.001 + 2 = 2.0015, so user 0 passes.
            Enum_ValidationResult result = Enum_ValidationResult.Unchecked;           

            // Verify and set
            result = Validate(ReadingValidationTypeEnum.enRippleCurrent, deviceReading, userReading);
            
            return result;
        }

        /// <summary>
        /// Validate Float Current
        /// </summary>        
        /// <param name="deviceReading"></param>           
        /// <param name="userReading"></param>
        /// <returns></returns>
        public Enum_ValidationResult ValidateFloatCurrent(
            float deviceReading,
            float userReading)
        {
            // A device reading under 0.01 goes to the exact-zero special case in Validate instead
            // of the percentage tolerance.
            Enum_ValidationResult result = Enum_ValidationResult.Unchecked;

            // Verify and set
            result = Validate(ReadingValidationTypeEnum.enFloatCurrent, deviceReading, userReading);            

            return result;
        }

        /// <summary>
        /// Validate Ambient Temperature
        /// </summary>
        /// <param name="tempNumber"></param>   
        /// <param name="deviceReading"></param>           
        /// <param name="userReading"></param>
        /// <returns></returns>
        public Enum_ValidationResult ValidateAmbientTemperature(
            int tempNumber, float deviceReading, float userReading)
        {
            Enum_ValidationResult result = Enum_ValidationResult.Unchecked;           

            // Verify and set
            if (1 == tempNumber)
            {
                result = Validate(ReadingValidationTypeEnum.enAmbientTemp1, deviceReading, userReading);                
            }
            else if (2 == tempNumber)
            {
                result = Validate(ReadingValidationTypeEnum.enAmbientTemp2, deviceReading, userReading);                
            }
            else
            {
                // Any tempNumber other than 1 or 2 only writes a debug line, and the method
                // returns Unchecked.
                Debug.WriteLine("ValidateAmbientTemperature(): invalid amb temp was passed-in");
            }

            // Return for further processing
            return result;
        }

        /// <summary>
        /// Validate Cell Voltage
        /// </summary>        
        /// <param name="deviceReading"></param>           
        /// <param name="userReading"></param>
        /// <returns></returns>
        public Enum_ValidationResult ValidateCellVoltage(
            float deviceReading,
            float userReading)
        {
            // A user reading of 0 means "not entered" and returns Unchecked.
            Enum_ValidationResult result = Enum_ValidationResult.Unchecked;

            // Verify and set
            result = Validate(ReadingValidationTypeEnum.enCellVoltage, deviceReading, userReading);

            return result;
        }

        /// <summary>
        /// Validate Cell Temperature
        /// </summary>        
        /// <param name="deviceReading"></param>           
        /// <param name="userReading"></param>
        /// <returns></returns>
        public Enum_ValidationResult ValidateCellTemperature(
            float deviceReading,
            float userReading)
        {
            Enum_ValidationResult result = Enum_ValidationResult.Unchecked;

            // Verify and set
            result = Validate(ReadingValidationTypeEnum.enCellTemp, deviceReading, userReading);

            return result;
        }

        /// <summary>
        /// Validate Intertier Voltage
        /// </summary>        
        /// <param name="deviceReading"></param>           
        /// <param name="userReading"></param>
        /// <returns></returns>
        public Enum_ValidationResult ValidateIntertierVoltage(
            float deviceReading,
            float userReading)
        {
            // Uses the same default deltas as intercell voltage, but the two can differ once rules
            // come from the XML file.
            Enum_ValidationResult result = Enum_ValidationResult.Unchecked;

            // Verify and set
            result = Validate(ReadingValidationTypeEnum.enITVoltage, deviceReading, userReading);

            return result;
        }

        /// <summary>
        /// Validate Intercell Voltage
        /// </summary>        
        /// <param name="deviceReading"></param>           
        /// <param name="userReading"></param>
        /// <returns></returns>
        public Enum_ValidationResult ValidateIntercellVoltage(
            float deviceReading,
            float userReading)
        {
            Enum_ValidationResult result = Enum_ValidationResult.Unchecked;
            

            // Verify and set
            result = Validate(ReadingValidationTypeEnum.enICVoltage, deviceReading, userReading);

            return result;
        }

    }
}
