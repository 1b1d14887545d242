using System;
using NewMiniBatteryExplorer.Controls.Setup_Config_Area_Controls;

namespace NewMiniBatteryExplorer.Controls.Views.Parameters_FloatAlarms
{
    /// <summary>
    /// Float alarms wizard page holding the individual thresholds of the selected alarm type.
    /// </summary>
    public class WizardPageIndividualThresholds : WizardPage
    {
        private Setup_FloatAlarms_IndividualThresholds m_view = new Setup_FloatAlarms_IndividualThresholds();

        public WizardPageIndividualThresholds()
        {
            ContentPanel.Controls.Add(m_view);
            m_view.DataChangedEvent += new EventHandler(DataChanged);
        }

        public IFloatAlarms_IndividualThresholds View_IndividualThresholds
        {
            get { return m_view; }
        }
    }
}
