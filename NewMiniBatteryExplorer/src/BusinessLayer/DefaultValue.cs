using System;

namespace NewMiniBatteryExplorer.BusinessLayer
{
    /// <summary>
    /// XmlSerializer ignores this attribute. It needs the public parameterless constructor below
    /// and the public read/write properties.
    /// </summary>
    [Serializable]
    public class DefaultValue
    {
        private string fieldName = string.Empty;
        /// <summary>
        /// Every value is kept as text, e.g. "2.1". Callers parse it to the numeric type they need.
        /// </summary>
        private string values = string.Empty;
        private string fileVersion = "1.0.0";
        /// <summary>
        /// Initializes a instance of the DefaultValue object.
        /// </summary>
        public DefaultValue()
        {
        }
        /// <summary>
        /// Initializes a instance of the DefaultValue object.
        /// </summary>
        public DefaultValue(string fldname, string val)
        {
            fieldName = fldname;
            values = val;
        }
        /// <summary>
        /// Gets and sets the field name.
        /// </summary>
        public string FieldName
        {
            get
            {
                return fieldName;
            }
            set
            {
                fieldName = value;
            }
        }
        /// <summary>
        /// Gets and sets the values.
        /// </summary>
        public string Values
        {
            get
            {
                return values;
            }
            set
            {
                values = value;
            }
        }
    }
}
