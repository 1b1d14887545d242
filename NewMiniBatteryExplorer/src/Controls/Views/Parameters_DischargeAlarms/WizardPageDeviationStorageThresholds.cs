using System.Windows.Forms;

namespace NewMiniBatteryExplorer.Controls.Views.Parameters_DischargeAlarms
{
    /// <summary>
    /// Deviation storage thresholds page: the changes in cell voltage, overall voltage and string
    /// current that make the monitor store a discharge reading.
    /// </summary>
    public class WizardPageDeviationStorageThresholds : WizardPage
    {
        private float m_cellVoltage;
        private float m_overallVoltage;
        private float m_stringCurrent;
        private NumericUpDown m_cellVoltageCtrl;
        private NumericUpDown m_overallVoltageCtrl;
        private NumericUpDown m_stringCurrentCtrl;

        public WizardPageDeviationStorageThresholds()
        {
            m_cellVoltageCtrl = AddRow("Cell Voltage (mV):", NewNumber(0, 65535, 1));
            m_overallVoltageCtrl = AddRow("Overall Voltage (mV):", NewNumber(0, 65535, 1));
            m_stringCurrentCtrl = AddRow("String Current (Amps DC):", NewNumber(0, 65535, 1));
        }

        public float CellVoltage
        {
            get { return m_cellVoltage; }
            set { m_cellVoltage = value; }
        }

        public float OverallVoltage
        {
            get { return m_overallVoltage; }
            set { m_overallVoltage = value; }
        }

        public float StringCurrent
        {
            get { return m_stringCurrent; }
            set { m_stringCurrent = value; }
        }

        protected override void OnUpdateView()
        {
            BLayer.UI.UIHelper.PopulateCtrlWithinMinMaxRange(m_cellVoltageCtrl, m_cellVoltage);
            BLayer.UI.UIHelper.PopulateCtrlWithinMinMaxRange(m_overallVoltageCtrl, m_overallVoltage);
            BLayer.UI.UIHelper.PopulateCtrlWithinMinMaxRange(m_stringCurrentCtrl, m_stringCurrent);
        }

        protected override void OnUpdateData()
        {
            m_cellVoltage = (float)m_cellVoltageCtrl.Value;
            m_overallVoltage = (float)m_overallVoltageCtrl.Value;
            m_stringCurrent = (float)m_stringCurrentCtrl.Value;
        }
    }
}
