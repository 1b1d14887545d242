using System;
using System.Windows.Forms;

namespace NewMiniBatteryExplorer.Controls.Views.Parameters_DischargeAlarms
{
    /// <summary>
    /// Discharge detection method page: current mode or voltage mode, with the trigger level of the
    /// chosen mode.
    /// </summary>
    public class WizardPageDischargeDetectionMethod : WizardPage
    {
        /// <summary>
        /// enUnknown leaves both choices unchecked.
        /// </summary>
        public enum Enum_DischargeDetectionMethod
        {
            enUnknown,
            enCurrentMode,
            enVoltageMode
        }

        private Enum_DischargeDetectionMethod m_method = Enum_DischargeDetectionMethod.enUnknown;
        private float m_levelAmps;
        private RadioButton m_rbCurrentMode;
        private RadioButton m_rbVoltageMode;
        private NumericUpDown m_level;

        public WizardPageDischargeDetectionMethod()
        {
            m_rbCurrentMode = AddRow("Detection method:", new RadioButton() { Text = "Current mode", Width = 150 });
            m_rbVoltageMode = AddRow(string.Empty, new RadioButton() { Text = "Voltage mode", Width = 150 });
            m_level = AddRow("Level:", NewNumber(0, 65535, 2));
            m_rbCurrentMode.CheckedChanged += new EventHandler(DataChanged);
            m_rbVoltageMode.CheckedChanged += new EventHandler(DataChanged);
        }

        public Enum_DischargeDetectionMethod DischargeDetectionMethod
        {
            get { return m_method; }
            set { m_method = value; }
        }

        /// <summary>
        /// Trigger level of the chosen method.
        /// </summary>
        public float LevelAmps
        {
            get { return m_levelAmps; }
            set { m_levelAmps = value; }
        }

        protected override void OnUpdateView()
        {
            m_rbCurrentMode.Checked = (m_method == Enum_DischargeDetectionMethod.enCurrentMode);
            m_rbVoltageMode.Checked = (m_method == Enum_DischargeDetectionMethod.enVoltageMode);
            BLayer.UI.UIHelper.PopulateCtrlWithinMinMaxRange(m_level, m_levelAmps);
        }

        protected override void OnUpdateData()
        {
            if (m_rbCurrentMode.Checked) m_method = Enum_DischargeDetectionMethod.enCurrentMode;
            else if (m_rbVoltageMode.Checked) m_method = Enum_DischargeDetectionMethod.enVoltageMode;
            else m_method = Enum_DischargeDetectionMethod.enUnknown;
            m_levelAmps = (float)m_level.Value;
        }
    }
}
