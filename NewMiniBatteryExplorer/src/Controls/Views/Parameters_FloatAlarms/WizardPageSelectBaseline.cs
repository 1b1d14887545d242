using System;
using NewMiniBatteryExplorer.Controls.Setup_Config_Area_Controls;

namespace NewMiniBatteryExplorer.Controls.Views.Parameters_FloatAlarms
{
    /// <summary>
    /// Float alarms wizard page holding the baseline selection of the individual thresholds.
    /// </summary>
    public class WizardPageSelectBaseline : WizardPage
    {
        private Setup_FloatAlarms_IndividualSelectBaseline m_view = new Setup_FloatAlarms_IndividualSelectBaseline();

        public WizardPageSelectBaseline()
        {
            ContentPanel.Controls.Add(m_view);
            m_view.DataChangedEvent += new EventHandler(DataChanged);
        }

        public IFloatAlarms_IndividualSelectBaseline View_SelectBaseline
        {
            get { return m_view; }
        }
    }
}
