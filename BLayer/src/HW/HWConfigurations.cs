/*
 * Loads hardware configuration entries from an XML file into three lists, one per module type, and
 * exposes each list as a property. The first getter that finds its list empty calls
 * ReadHWConfigurations. That method walks the XML once, fills all three lists, sorts each one by
 * Config and sets the shared read flag. The constructor assigns through the setters, not the
 * getters, so creating the object reads nothing from disk.
 */
using System.Collections.Generic;
using System.Linq;

namespace BLayer.HW
{
    public class HWConfigurations
    {
        #region Private members

        private List<HardwareConfiguration> _UXTMConfigurations;
        private List<HardwareConfiguration> _UXIMConfigurations;
        private List<HardwareConfiguration> _UXBM50Configurations;
        /// <summary>
        /// Set only after a read completes. If the XML read throws, the flag stays false and the
        /// next getter that finds its list empty tries the read again.
        /// </summary>
        private bool _configurationsRead;
        #endregion

        #region Public Properties
        public List<HardwareConfiguration> UXTMConfigurations
        {
            get
            {
                // An empty list triggers a read, and each read appends to all three lists. The
                // file is read only once, so a type with no entries does not trigger re-reads.
                if (_UXTMConfigurations.Count == 0 && !_configurationsRead)
                {
                    ReadHWConfigurations();
                }
                return _UXTMConfigurations;
            }
            // A list assigned here before the first read is the one the read appends into, because
            // ReadHWConfigurations works on the backing fields.
            set { _UXTMConfigurations = value; }
        }

        public List<HardwareConfiguration> UXIMConfigurations
        {
            get
            {
                if (_UXIMConfigurations.Count == 0 && !_configurationsRead)
                {
                    ReadHWConfigurations();
                }
                return _UXIMConfigurations;
            }
            set { _UXIMConfigurations = value; }
        }

        public List<HardwareConfiguration> UXBM50Configurations
        {
            get
            {
                if (_UXBM50Configurations.Count == 0 && !_configurationsRead)
                {
                    ReadHWConfigurations();
                }
                return _UXBM50Configurations;
            }
            set { _UXBM50Configurations = value; }
        } 
        #endregion

        #region Constructors


        public HWConfigurations()
        {
            UXTMConfigurations = new List<HardwareConfiguration>();
            UXBM50Configurations = new List<HardwareConfiguration>();
            UXIMConfigurations = new List<HardwareConfiguration>();
        } 
        #endregion

        #region Private Methods
        /// <summary>
        /// Streams the XML as a small state machine. A UXIM, UXTM or UXBM50 start element selects
        /// the target list. Each Configuration element starts a new item, and Description, Config
        /// and ConfigNumber fill that item. A finished item is added to a list only when the next
        /// group or Configuration begins, or after the loop ends.
        /// </summary>
        private void ReadHWConfigurations()
        {
         
                // Current is the list that the next finished item goes to; confItem is the item
                // still being filled.
                List<HardwareConfiguration> Current = null;
                HardwareConfiguration confItem = null;

                using (System.Xml.XmlReader xmlReadeder = System.Xml.XmlReader.Create(@"HW\HWConfigurations.xml"))
                {
                    while (xmlReadeder.Read())
                    {
                        if (xmlReadeder.IsStartElement())
                        {
                            switch (xmlReadeder.Name)
                            {
                                case "UXIM":
                                    // Flushes the item built under the previous group before
                                    // switching lists, so that item lands in its own group's list
                                    // and not the new one.
                                    if (null != confItem)
                                        Current.Add(confItem);
                                    confItem = null;
                                    Current = _UXIMConfigurations;
                                    break;

                                case "UXTM":
                                    if (null != confItem)
                                        Current.Add(confItem);
                                    confItem = null;
                                    Current = _UXTMConfigurations;
                                    break;

                                case "UXBM50":
                                    if (null != confItem)
                                        Current.Add(confItem);
                                    confItem = null;
                                    Current = _UXBM50Configurations;
                                    break;

                                case "Configuration":
                                    if (null != confItem)
                                        Current.Add(confItem);
                                    confItem = new HardwareConfiguration();
                                    break;
                                case "Description":
                                    // Read advances from the start tag to the element's text node,
                                    // whose Value is the element text.
                                    xmlReadeder.Read();
                                    confItem.Description = xmlReadeder.Value;
                                    break;
                                case "Config":
                                    xmlReadeder.Read();
                                    confItem.Config = xmlReadeder.Value;
                                    break;
                                case "ConfigNumber":
                                    xmlReadeder.Read();
                                    // Empty text gives 0. Any other text must parse as an unsigned
                                    // integer, for example "12" gives 12; otherwise uint.Parse
                                    // throws out through the getter that started the read.
                                    if (string.Empty != xmlReadeder.Value)
                                        confItem.ConfigNumber = uint.Parse(xmlReadeder.Value);
                                    else
                                        confItem.ConfigNumber = 0;
                                    break;
                            }
                        }
                    }
                    // The last Configuration has no later element to flush it, so it is added
                    // here.
                    if (null != confItem)
                        Current.Add(confItem);
                }
                // OrderBy compares Config strings with the default string comparer, not
                // numerically, so "A10" sorts before "A2". Each field then holds a new list
                // instance.
                _UXIMConfigurations = _UXIMConfigurations.OrderBy(o => o.Config).ToList();
                _UXTMConfigurations = _UXTMConfigurations.OrderBy(o => o.Config).ToList();
                _UXBM50Configurations = _UXBM50Configurations.OrderBy(o => o.Config).ToList();
                _configurationsRead = true;
           
        }
        #endregion
    }
}
