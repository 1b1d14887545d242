/*
 * Hosts three alarm views in a themed tab control and tells the alarms module which view was
 * picked. Each tab change calls one module method, reached through the main form's current
 * instance, and the read-only properties hand the panels out as view interfaces.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using NewMiniBatteryExplorer.Controls.Views;
using NewMiniBatteryExplorer.User_Interface;

namespace NewMiniBatteryExplorer.Controls
{
    public partial class AlarmTabPanel : UserControl
    {


        public AlarmTabPanel()
        {
            // Must run before theming and handler registration, since it creates tabControl1.
            InitializeComponent();
            this.theme.CustomizeTabControl(ref this.tabControl1);

            this.tabControl1.SelectedIndexChanged += new EventHandler(tabControl1_SelectedIndexChanged);
        }




        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Indices follow the order pages were added in InitializeComponent: active, graphical,
            // tabular. Any other index notifies nothing.
            switch (tabControl1.SelectedIndex)
            {
                case 0:
                    // active alarms
                    MainApplicationForm.currentInstance.ThreePanePanel.AlarmsMod.OnAlarmViewSelected_Active();
                    break;

                case 1:
                    // graph history alarms
                    MainApplicationForm.currentInstance.ThreePanePanel.AlarmsMod.OnAlarmViewSelected_GraphicalHistory();
                    break;

                case 2:
                    // tabular history alarms
                    MainApplicationForm.currentInstance.ThreePanePanel.AlarmsMod.OnAlarmViewSelected_TabularHistory();
                    break;
            }
        }



        /// <summary>
        /// Hidden keeps the designer from writing this runtime-only view into generated code.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IAlarms_Active AlarmsView_Active
        {
            get
            {
                return this.alarms_Panel_ActiveAlarms;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IAlarms_GraphHistory AlarmsView_GraphicalHistory
        {
            get
            {
                return this.alarmsGraphicalHistory_Panel1;
            }
        }

        /// <summary>
        /// Both list panels are Alarms_Panel, so tabular history shares the active view's
        /// interface.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IAlarms_Active AlarmsView_TabularHistory
        {
            get
            {
                return this.alarms_Panel_TabularHistory;
            }
        }

    }
}
