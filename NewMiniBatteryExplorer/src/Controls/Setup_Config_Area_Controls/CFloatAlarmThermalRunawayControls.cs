/*
 * Groups the controls that make up one alarm row and labels each with its alarm type. The
 * constructor stores the controls and writes the alarm type's integer value, as a decimal string,
 * into every control's Tag, so code that holds only a control can read back which alarm it belongs
 * to. The report checkbox is stored but hidden.
 */
using System;
using System.Windows.Forms;

namespace NewMiniBatteryExplorer.Controls.Setup_Config_Area_Controls
{
    class CFloatAlarmThermalRunawayControls
    {
        public Views.Enum_AlarmType m_alarmType;
        public Label m_unitsLabel;
        public NumericUpDown m_threshold;
        public CheckBox m_alarmEnable;
        public CheckBox m_reportEnable;
        public CheckBox m_criticalContact;
        public CheckBox m_maintenanceContact;
        public CheckBox m_latchEvent;
        public CheckBox m_isSelectedAsTrigger;

        /// <summary>
        /// The threshold and the trigger checkbox may be null and are then skipped. The units label
        /// and the other five checkboxes are dereferenced, so passing null for any of them throws
        /// NullReferenceException.
        /// </summary>
        public CFloatAlarmThermalRunawayControls(Views.Enum_AlarmType alarmType,
                                                 Label unitsLabel,
                                                 NumericUpDown threshold,
                                                 CheckBox alarmEnable,
                                                 CheckBox reportEnable,
                                                 CheckBox criticalContact,
                                                 CheckBox maintenanceContact,
                                                 CheckBox latchEvent,
                                                 CheckBox isSelectedAsTrigger)
        {
            m_alarmType = alarmType;
            m_unitsLabel = unitsLabel;
            m_threshold = threshold;
            m_alarmEnable = alarmEnable;
            m_reportEnable = reportEnable;
            m_criticalContact = criticalContact;
            m_maintenanceContact = maintenanceContact;
            m_latchEvent = latchEvent;
            m_isSelectedAsTrigger = isSelectedAsTrigger;

            // Example: an alarm type whose integer value is 7 gives every Tag the string "7", not
            // a boxed enum or int.
            m_unitsLabel.Tag = String.Format("{0}", (int)alarmType);
            if (m_threshold != null)
                m_threshold.Tag = String.Format("{0}", (int)alarmType);
            m_alarmEnable.Tag = String.Format("{0}", (int)alarmType);
            m_reportEnable.Tag = String.Format("{0}", (int)alarmType);
            m_criticalContact.Tag = String.Format("{0}", (int)alarmType);
            m_maintenanceContact.Tag = String.Format("{0}", (int)alarmType);
            m_latchEvent.Tag = String.Format("{0}", (int)alarmType);
            if( m_isSelectedAsTrigger != null )
                m_isSelectedAsTrigger.Tag = String.Format("{0}", (int)alarmType);
            m_reportEnable.Visible = false;
        }
    }
}
