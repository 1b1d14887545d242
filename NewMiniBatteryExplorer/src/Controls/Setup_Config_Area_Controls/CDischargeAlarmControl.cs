/*
 * Holds references to existing WinForms controls for one alarm row, so other code can reach them
 * through one object. These are a units label and its text, a threshold spinner, and five option
 * checkboxes.
 */
using System.Windows.Forms;

namespace NewMiniBatteryExplorer.Controls.Setup_Config_Area_Controls
{
	/// <summary>
	/// CDischargeAlarmControl groups the controls of one discharge alarm
	/// </summary>
	public class CDischargeAlarmControl
	{
		public Label m_units;
		public string m_unitsText;		// to dynamically initialize
		public NumericUpDown m_threshold;
		public CheckBox m_alarmEnable;
		public CheckBox m_reportEnable;
		public CheckBox m_criticalContact;
		public CheckBox m_maintenanceContact;
		public CheckBox m_latchEvent;

		/// <summary>
		/// The constructor creates no controls. It stores each argument exactly as passed, so a
		/// null argument leaves that field null.
		/// </summary>
		public CDischargeAlarmControl(Label Units, string UnitsText, NumericUpDown Threshold,CheckBox AlarmEnable,CheckBox ReportEnable,CheckBox CriticalContact,CheckBox MaintenanceContact, CheckBox LatchEvent)
		{
			m_units = Units;
			m_unitsText = UnitsText;
			m_threshold = Threshold;
			m_alarmEnable = AlarmEnable;
			m_reportEnable = ReportEnable;
			m_criticalContact = CriticalContact;
			m_maintenanceContact = MaintenanceContact;
			m_latchEvent = LatchEvent;
		}
	}
}
