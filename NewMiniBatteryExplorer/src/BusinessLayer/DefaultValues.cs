/*
 * Keeps a list of named settings as string pairs, fills it with built-in defaults through Init,
 * and stores it as XML in Resource Files\DefaultValues.xml under the current working directory.
 * XmlSerializer works through the public DefaultValue property, so that list is what gets written
 * and read back. Reading returns null when the file is missing or cannot be parsed. Write errors
 * are reported in a message box. Neither path throws to the caller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Diagnostics;
using DataLayer;
using System.Collections.Concurrent;
using System.Linq;

namespace NewMiniBatteryExplorer.BusinessLayer
{
    public class DefaultValues
    {
        private List<DefaultValue> defaultValue = null;
        /// <summary>
        /// Starts with an empty list rather than the defaults, so a deserialized instance holds
        /// only the entries read from the file; call Init to get the built-in set.
        /// </summary>
        public DefaultValues()
        {
            defaultValue = new List<DefaultValue>();
        }
        /// <summary>
        /// Gets and sets the DefaultValue.
        /// </summary>
        public List<DefaultValue> DefaultValue
        {
            get
            {
                return defaultValue;
            }

            set
            {
                defaultValue = value;
            }
        }
        /// <summary>
        /// Initializes the DefaultValues.
        /// </summary>
        public void Init()
        {
            // Init appends without clearing, so calling it twice, or on a loaded instance, leaves
            // duplicate names. LowCellTemp and HighCellTemp must stay first and second, because
            // ObjectDeserialize logs entries 0 and 1 under those names.
            this.defaultValue.Add(new DefaultValue("LowCellTemp", "65"));
            this.defaultValue.Add(new DefaultValue("HighCellTemp", "90"));
            this.defaultValue.Add(new DefaultValue("LowOverallVoltage", "2.1"));
            this.defaultValue.Add(new DefaultValue("HighOverallVoltage", "2.3"));
            this.defaultValue.Add(new DefaultValue("HighIntercellResistance", "20"));
            this.defaultValue.Add(new DefaultValue("HighIntertierResistance", "500")); 
            this.defaultValue.Add(new DefaultValue("LowAmbientTemp", "65"));
            this.defaultValue.Add(new DefaultValue("HighAmbientTemp", "90"));
            this.defaultValue.Add(new DefaultValue("LowFloatCurrentPercent", "20"));
            this.defaultValue.Add(new DefaultValue("HighFloatCurrentPercent", "20")); 
            this.defaultValue.Add(new DefaultValue("HighRippleCurrent", "10"));

            this.defaultValue.Add(new DefaultValue("DischargeLowVoltage", "1.65"));
            this.defaultValue.Add(new DefaultValue("DischargeOverallVoltage", "1.65"));
            this.defaultValue.Add(new DefaultValue("DischargeStringCurrent", "1"));
            this.defaultValue.Add(new DefaultValue("DischargePeukert", "1.0"));
            this.defaultValue.Add(new DefaultValue("DischargeHighStringCurrent", "1000"));
            this.defaultValue.Add(new DefaultValue("DischargeAlarmMaxTimeInMin", "2"));
            this.defaultValue.Add(new DefaultValue("DischargeCurrentModeInPercent", "5"));

            this.defaultValue.Add(new DefaultValue("DischargeDevThreshold1", "5"));
            this.defaultValue.Add(new DefaultValue("DischargeDevThreshold2", "10"));
            this.defaultValue.Add(new DefaultValue("DischargeDevThreshold3", "20"));
            this.defaultValue.Add(new DefaultValue("DischargeDevOverallVoltage", "100")); 
             // The file version is kept as an ordinary name/value pair in the list, like any other
             // setting.
             this.defaultValue.Add(new DefaultValue("FileVersion", "1.0.0"));
        }
       

        /// <summary>
        /// for reading information from xml file
        /// </summary>
        /// <returns></returns>
        public static DefaultValues ObjectDeserialize()
        {
            // The path depends on the working directory at the time of the call, not on where the
            // executable lives.
            return ObjectDeserialize(Path.Combine(Environment.CurrentDirectory, "Resource Files\\DefaultValues.xml"));
        }
        /// <summary>
        /// for reading information from xml file
        /// </summary>
        /// <returns></returns>
        public static DefaultValues ObjectDeserialize(string file)
        {
            FileStream fs = null;
            XmlSerializer serializer = null;
            DefaultValues defv = null;
            try
            {
                Console.WriteLine(string.Format("Xml file path: {0}", file));                
                // A missing file is not an error: nothing is read and null is returned.
                if (File.Exists(file))
                {
                    serializer = new XmlSerializer(typeof(DefaultValues));
                    // Each node or element the serializer cannot map raises a modal message box
                    // during Deserialize, and reading then continues.
                    serializer.UnknownNode += new XmlNodeEventHandler(serializer_UnknownNode);
                    serializer.UnknownElement += new XmlElementEventHandler(serializer_UnknownElement);
                    fs = new FileStream(file, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
                    defv = serializer.Deserialize(fs) as DefaultValues;
                    // Needs at least two entries; with fewer, the index throws, the handler below
                    // logs it, and defv, already set, is still returned.
                    Console.Out.WriteLine(string.Format("deserialize result, lowCellTemp= {0}, HighCellTemp = {1}", defv.DefaultValue[0].Values, defv.DefaultValue[1].Values));
                }
            }
            catch (System.Exception e)
            {
                // Failures are only logged to debug and console output and are swallowed, so
                // callers must check the result for null.
                System.Diagnostics.Debug.WriteLine("Error on ObjectDeserialize DefaultValues: " + e.Message);
                Console.WriteLine("Error on ObjectDeserialize DefaultValues: " + e.Message); 
            }
            finally
            {
                // fs stays null when the file is missing or the serializer could not be built, so
                // it is closed only if it was opened.
                if (fs != null)
                {
                    fs.Close();
                }
            }
            return defv;
        }
       
        /// <summary>
        /// for handling of xml deserilization
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void serializer_UnknownElement(object sender, XmlElementEventArgs e)
        {
            MessageBox.Show(string.Format("UnknownElement: {0}", e.Element));
        }
        /// <summary>
        /// for handling of xml deserilization
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void serializer_UnknownNode(object sender, XmlNodeEventArgs e)
        {
            MessageBox.Show(string.Format("UnknownNode: {0} - {1}", e.Name, e.Text));
        }
        /// <summary>
        /// for writing information into xml file
        /// </summary>
        public void ObjectSerialize()
        {
            // Writes to the same working-directory path that the parameterless ObjectDeserialize
            // reads.
            ObjectSerialize(Path.Combine(Environment.CurrentDirectory, "Resource Files\\DefaultValues.xml"));
        }
        /// <summary>
        /// for writing information into xml file
        /// </summary>
        public void ObjectSerialize(string file)
        {
            TextWriter writer = null;
            XmlSerializer serializer = null;
            try
            {
                string folder = Path.GetDirectoryName(file);
                // The folder is created first because StreamWriter cannot create missing
                // directories.
                MakeSureExistance(folder);
                
                serializer = new XmlSerializer(typeof(DefaultValues));
                // StreamWriter truncates and replaces an existing file. A failure here or during
                // Serialize is written to debug output and shown to the user.
                writer = new StreamWriter(file);
                serializer.Serialize(writer, this);
            }
            catch (System.Exception e)
            {
                System.Diagnostics.Debug.Write("Error on serialize DefaultValues: " + e.Message);
                MessageBox.Show("Error on serialize DefaultValues: " + e.Message);
            }
            finally
            {
                // writer is null if the failure came before the StreamWriter was created.
                if (writer != null)
                {
                    writer.Close();
                }
            }
        }

        /// <summary>
        /// An empty folder, as for a bare file name, means the current directory and is skipped. A
        /// creation failure is shown but not thrown, so the StreamWriter in ObjectSerialize then
        /// fails and reports its own error.
        /// </summary>
        private void MakeSureExistance(string folder)
        {
            if (!string.IsNullOrEmpty(folder))
            {
                if (!Directory.Exists(folder))
                {
                    try
                    {
                        Directory.CreateDirectory(folder);
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show(e.ToString());
                    }
                }
            }
        }
    }
}
