/*
 * Holds one hardware configuration entry read from XML: a description, a Config string that serves
 * as the sort key, and a ConfigNumber that is 0 when its text is empty.
 */
namespace BLayer.HW
{
    public class HardwareConfiguration
    {
        string _Description;
        string _Config;
        uint _configurationNumber;

        #region Public Properties
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        public string Config
        {
            get { return _Config; }
            set { _Config = value; }
        }

        public uint ConfigNumber
        {
            get { return _configurationNumber; }
            set { _configurationNumber = value; }
        } 
        #endregion
    }
}
