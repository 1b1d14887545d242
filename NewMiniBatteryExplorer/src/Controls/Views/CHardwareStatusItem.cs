using System;

namespace NewMiniBatteryExplorer.Controls.Views
{
    /// <summary>
    /// One line of a hardware status list: the text shown, its pass/fail rating and the key of
    /// the icon in the list's image list.
    /// </summary>
    public class CHardwareStatusItem
    {
        private string m_parameterName;
        private Enum_HardwareStatus m_status;
        private string m_imageKey;

        public CHardwareStatusItem(string parameterName, Enum_HardwareStatus status)
        {
            m_parameterName = parameterName;
            m_status = status;
            m_imageKey = string.Empty;
        }

        public string ParameterName
        {
            get { return m_parameterName; }
        }

        public string ImageKey
        {
            get { return m_imageKey; }
            set { m_imageKey = value; }
        }
    }
}
