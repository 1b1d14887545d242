using System.Windows.Forms;

namespace NewMiniBatteryExplorer.Controls.Views.Parameters_DischargeAlarms
{
    /// <summary>
    /// Time-to-go page: the Peukert number used in the discharge time calculation.
    /// </summary>
    public class WizardPageTimeToGo : WizardPage
    {
        private float m_peukertNumber;
        private NumericUpDown m_peukert;

        public WizardPageTimeToGo()
        {
            m_peukert = AddRow("Peukert number:", NewNumber(0, 10, 2));
        }

        public float PeukertNumber
        {
            get { return m_peukertNumber; }
            set { m_peukertNumber = value; }
        }

        protected override void OnUpdateView()
        {
            BLayer.UI.UIHelper.PopulateCtrlWithinMinMaxRange(m_peukert, m_peukertNumber);
        }

        protected override void OnUpdateData()
        {
            m_peukertNumber = (float)m_peukert.Value;
        }
    }
}
