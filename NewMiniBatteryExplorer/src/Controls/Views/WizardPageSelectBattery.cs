using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace NewMiniBatteryExplorer.Controls.Views
{
    /// <summary>
    /// Battery selection page of the operational parameter wizards: a drop-down list of Batteries;
    /// SelectedBatteryIdx is its index, -1 for none.
    /// </summary>
    public class WizardPageSelectBattery : WizardPage
    {
        private List<CSelectBatteryData> m_batteries = new List<CSelectBatteryData>();
        private int m_selectedBatteryIdx = -1;
        private ComboBox m_cboBattery;

        public WizardPageSelectBattery()
        {
            m_cboBattery = AddRow("Battery:", new ComboBox() { DropDownStyle = ComboBoxStyle.DropDownList, Width = 300 });
            m_cboBattery.SelectedIndexChanged += new EventHandler(DataChanged);
        }

        public List<CSelectBatteryData> Batteries
        {
            get { return m_batteries; }
            set { m_batteries = value; }
        }

        public int SelectedBatteryIdx
        {
            get { return m_selectedBatteryIdx; }
            set { m_selectedBatteryIdx = value; }
        }

        protected override void OnUpdateView()
        {
            m_cboBattery.Items.Clear();
            foreach (CSelectBatteryData battery in m_batteries)
            {
                m_cboBattery.Items.Add(battery);
            }
            m_cboBattery.SelectedIndex = (m_selectedBatteryIdx < m_batteries.Count) ? m_selectedBatteryIdx : -1;
        }

        protected override void OnUpdateData()
        {
            m_selectedBatteryIdx = m_cboBattery.SelectedIndex;
        }
    }
}
