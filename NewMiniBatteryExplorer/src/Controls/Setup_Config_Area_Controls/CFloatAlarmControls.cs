using NewMiniBatteryExplorer.Controls.Views;
using System.Windows.Forms;

namespace NewMiniBatteryExplorer.Controls.Setup_Config_Area_Controls
{
    // a class which will utilize the available alarms which have unique threshold set points as well as Enable controllers
    public class CFloatAlarmControls
    {
        /// <summary>
        /// Alarm type shared by every control below; its integer value becomes each control's Tag.
        /// </summary>
        public Enum_AlarmType m_alarmType;
        public Label m_unitsLabel = null;
        public NumericUpDown m_threshold = null;
        public CheckBox m_alarmEnable = null;
        public CheckBox m_reportEnable = null;
        public CheckBox m_criticalContact = null;
        public CheckBox m_maintenanceContact = null;
        public CheckBox m_latchEvent = null;
        public CheckBox m_individualThresholdAssign = null;
        public PictureBox m_AssignButton = null;
        // constructor, it takes all the control inputs necessary to make an alarm
        public CFloatAlarmControls(Enum_AlarmType alarmType, Label unitsLabel, NumericUpDown threshold, CheckBox alarmEnable, CheckBox reportEnable, CheckBox criticalContact, CheckBox maintenanceContact, CheckBox latchEvent, CheckBox individualThresholdAssign, PictureBox AssignButton)
        {
            // Fields keep the caller's control instances, so changes made through this object
            // appear directly on the form.
            m_alarmType = alarmType;
            m_unitsLabel = unitsLabel;
            m_threshold = threshold;
            m_alarmEnable = alarmEnable;
            m_reportEnable = reportEnable;
            m_criticalContact = criticalContact;
            m_maintenanceContact = maintenanceContact;
            m_latchEvent = latchEvent;
            m_individualThresholdAssign = individualThresholdAssign;
            m_AssignButton = AssignButton;

            // store the unique enumerated alarm type for each control with the control so we can retrieve it on a control change
            // the control and enum tag form a unique combination making updates to the alarm definition easier in the alarm setup area of the program
            m_unitsLabel.Tag = string.Format("{0}", (int)alarmType);
            // Tag is the alarm type's integer as a string, so a handler must parse it back before
            // casting to Enum_AlarmType.
            m_threshold.Tag = string.Format("{0}", (int)alarmType);
            m_alarmEnable.Tag = string.Format("{0}", (int)alarmType);
            // The report checkbox is tagged like the others even though it is hidden below, so
            // handlers that read its Tag still work.
            m_reportEnable.Tag = string.Format("{0}", (int)alarmType);
            m_criticalContact.Tag = string.Format("{0}", (int)alarmType);
            m_maintenanceContact.Tag = string.Format("{0}", (int)alarmType);
            m_latchEvent.Tag = string.Format("{0}", (int)alarmType);
            // Only these two controls may be null; every other control is dereferenced here and
            // must be supplied or construction throws.
            if (m_individualThresholdAssign != null) m_individualThresholdAssign.Tag = string.Format("{0}", (int)alarmType);
            if (m_AssignButton != null) m_AssignButton.Tag = string.Format("{0}", (int)alarmType);
            // this control is currently not in use.
            m_reportEnable.Visible = false;
        }
    } // end class CFloatAlarmControls
} // end namespace NewMiniBatteryExplorer.Controls.Setup_Config_Area_Controls
