using System;
using System.Windows.Forms;

using BLayer.Misc;

namespace NewMiniBatteryExplorer.Controls
{
    partial class BatteryViewTabPanel
    {
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.BatteryTabPanel_Container = new System.Windows.Forms.TabControl();
            this.CellVoltagePage = new System.Windows.Forms.TabPage();
            this.graphicalStringPanelVoltage = new GraphicalStringPanel();
            this.CellTempPage = new System.Windows.Forms.TabPage();
            this.graphicalStringPanelTemperature = new GraphicalStringPanel();
            this.CellResistancesPage = new System.Windows.Forms.TabPage();
            this.graphicalStringPanelCellResistance = new GraphicalStringPanel();
            this.ICResistancePage = new System.Windows.Forms.TabPage();
            this.graphicalStringPanelInterCellResistance = new GraphicalStringPanel();
            this.AlarmsPage = new System.Windows.Forms.TabPage();
            this.Alarms_Panel1 = new Alarms_Panel();
            this.SummaryPage = new System.Windows.Forms.TabPage();
            this.SummaryPanel = new System.Windows.Forms.Panel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.battery_SummaryPanel1 = new Battery_SummaryPanel();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.BatteryTabPanel_Container.SuspendLayout();
            this.CellVoltagePage.SuspendLayout();
            this.CellTempPage.SuspendLayout();
            this.CellResistancesPage.SuspendLayout();
            this.ICResistancePage.SuspendLayout();
            this.AlarmsPage.SuspendLayout();
            this.SummaryPage.SuspendLayout();
            this.SummaryPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripContainer1
            // 
            this.toolStripContainer1.BottomToolStripPanelVisible = false;
            this.toolStripContainer1.ContentPanel.Controls.Add(this.BatteryTabPanel_Container);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(894, 403);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.LeftToolStripPanelVisible = false;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.RightToolStripPanelVisible = false;
            this.toolStripContainer1.Size = new System.Drawing.Size(894, 428);
            this.toolStripContainer1.TabIndex = 2;
            this.toolStripContainer1.Text = "toolStripContainer1";
            // Mono's ToolStripPanel refuses a transparent colour: the panel takes the colour behind it.
            this.toolStripContainer1.TopToolStripPanel.BackColor = System.Drawing.Color.FromArgb(77, 77, 77);
            // 
            // BatteryTabPanel_Container
            // 
            this.BatteryTabPanel_Container.Controls.Add(this.CellVoltagePage);
            this.BatteryTabPanel_Container.Controls.Add(this.CellTempPage);
            this.BatteryTabPanel_Container.Controls.Add(this.CellResistancesPage);
            this.BatteryTabPanel_Container.Controls.Add(this.ICResistancePage);
            this.BatteryTabPanel_Container.Controls.Add(this.AlarmsPage);
            this.BatteryTabPanel_Container.Controls.Add(this.SummaryPage);
            this.BatteryTabPanel_Container.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BatteryTabPanel_Container.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.BatteryTabPanel_Container.Location = new System.Drawing.Point(0, 0);
            this.BatteryTabPanel_Container.Margin = new System.Windows.Forms.Padding(0);
            this.BatteryTabPanel_Container.Name = "BatteryTabPanel_Container";
            this.BatteryTabPanel_Container.Padding = new System.Drawing.Point(6, 6);
            this.BatteryTabPanel_Container.SelectedIndex = 0;
            this.BatteryTabPanel_Container.Size = new System.Drawing.Size(894, 403);
            this.BatteryTabPanel_Container.TabIndex = 1;
            this.BatteryTabPanel_Container.MouseEnter += new System.EventHandler(this.OnMouseEnterEvent);
            this.BatteryTabPanel_Container.MouseLeave += new System.EventHandler(this.OnMouseLeaveEvent);
            // 
            // CellVoltagePage
            // 
            this.CellVoltagePage.BackColor = System.Drawing.Color.FromArgb(77, 77, 77);
            this.CellVoltagePage.Controls.Add(this.graphicalStringPanelVoltage);
            this.CellVoltagePage.Location = new System.Drawing.Point(4, 28);
            this.CellVoltagePage.Name = "CellVoltagePage";
            this.CellVoltagePage.Size = new System.Drawing.Size(886, 371);
            this.CellVoltagePage.TabIndex = 6;
            this.CellVoltagePage.Text = "Cell Voltage";
            // 
            // graphicalStringPanelVoltage
            // 
            this.graphicalStringPanelVoltage.BackColor = System.Drawing.Color.FromArgb(77, 77, 77);
            this.graphicalStringPanelVoltage.bShowCellThresholdsBox = false;
            this.graphicalStringPanelVoltage.bShowLegendBox = true;
            this.graphicalStringPanelVoltage.bShowStringSummaryBox = false;
            this.graphicalStringPanelVoltage.bShowSystemSummaryBox = false;
            this.graphicalStringPanelVoltage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.graphicalStringPanelVoltage.GlobalThresholdEnable = false;
            this.graphicalStringPanelVoltage.Location = new System.Drawing.Point(0, 0);
            this.graphicalStringPanelVoltage.Margin = new System.Windows.Forms.Padding(4);
            this.graphicalStringPanelVoltage.Name = "graphicalStringPanelVoltage";
            this.graphicalStringPanelVoltage.Size = new System.Drawing.Size(886, 371);
            this.graphicalStringPanelVoltage.TabIndex = 1;
            this.graphicalStringPanelVoltage.viewParameterType = EnumDataViewType.Temperature;
            this.graphicalStringPanelVoltage.Enter += new System.EventHandler(this.graphicalStringPanel2_Enter);
            // 
            // CellTempPage
            // 
            this.CellTempPage.BackColor = System.Drawing.Color.FromArgb(77, 77, 77);
            this.CellTempPage.Controls.Add(this.graphicalStringPanelTemperature);
            this.CellTempPage.Location = new System.Drawing.Point(4, 28);
            this.CellTempPage.Margin = new System.Windows.Forms.Padding(0);
            this.CellTempPage.Name = "CellTempPage";
            this.CellTempPage.Size = new System.Drawing.Size(886, 371);
            this.CellTempPage.TabIndex = 4;
            this.CellTempPage.Text = "Cell Temperature";
            this.CellTempPage.UseVisualStyleBackColor = true;
            // 
            // graphicalStringPanelTemperature
            // 
            this.graphicalStringPanelTemperature.BackColor = System.Drawing.Color.FromArgb(77, 77, 77);
            this.graphicalStringPanelTemperature.bShowCellThresholdsBox = false;
            this.graphicalStringPanelTemperature.bShowLegendBox = true;
            this.graphicalStringPanelTemperature.bShowStringSummaryBox = false;
            this.graphicalStringPanelTemperature.bShowSystemSummaryBox = false;
            this.graphicalStringPanelTemperature.Dock = System.Windows.Forms.DockStyle.Fill;
            this.graphicalStringPanelTemperature.GlobalThresholdEnable = false;
            this.graphicalStringPanelTemperature.Location = new System.Drawing.Point(0, 0);
            this.graphicalStringPanelTemperature.Margin = new System.Windows.Forms.Padding(4);
            this.graphicalStringPanelTemperature.Name = "graphicalStringPanelTemperature";
            this.graphicalStringPanelTemperature.Size = new System.Drawing.Size(886, 371);
            this.graphicalStringPanelTemperature.TabIndex = 1;
            this.graphicalStringPanelTemperature.viewParameterType = EnumDataViewType.Temperature;
            // 
            // CellResistancesPage
            // 
            this.CellResistancesPage.BackColor = System.Drawing.Color.FromArgb(77, 77, 77);
            this.CellResistancesPage.Controls.Add(this.graphicalStringPanelCellResistance);
            this.CellResistancesPage.Location = new System.Drawing.Point(4, 28);
            this.CellResistancesPage.Margin = new System.Windows.Forms.Padding(0);
            this.CellResistancesPage.Name = "CellResistancesPage";
            this.CellResistancesPage.Size = new System.Drawing.Size(886, 371);
            this.CellResistancesPage.TabIndex = 2;
            this.CellResistancesPage.Text = "Cell Resistance";
            // 
            // graphicalStringPanelCellResistance
            // 
            this.graphicalStringPanelCellResistance.BackColor = System.Drawing.Color.FromArgb(77, 77, 77);
            this.graphicalStringPanelCellResistance.bShowCellThresholdsBox = false;
            this.graphicalStringPanelCellResistance.bShowLegendBox = true;
            this.graphicalStringPanelCellResistance.bShowStringSummaryBox = false;
            this.graphicalStringPanelCellResistance.bShowSystemSummaryBox = false;
            this.graphicalStringPanelCellResistance.Dock = System.Windows.Forms.DockStyle.Fill;
            this.graphicalStringPanelCellResistance.GlobalThresholdEnable = false;
            this.graphicalStringPanelCellResistance.Location = new System.Drawing.Point(0, 0);
            this.graphicalStringPanelCellResistance.Margin = new System.Windows.Forms.Padding(4);
            this.graphicalStringPanelCellResistance.Name = "graphicalStringPanelCellResistance";
            this.graphicalStringPanelCellResistance.Size = new System.Drawing.Size(886, 371);
            this.graphicalStringPanelCellResistance.TabIndex = 1;
            this.graphicalStringPanelCellResistance.viewParameterType = EnumDataViewType.Temperature;
            // 
            // ICResistancePage
            // 
            this.ICResistancePage.BackColor = System.Drawing.Color.FromArgb(77, 77, 77);
            this.ICResistancePage.Controls.Add(this.graphicalStringPanelInterCellResistance);
            this.ICResistancePage.Location = new System.Drawing.Point(4, 28);
            this.ICResistancePage.Margin = new System.Windows.Forms.Padding(0);
            this.ICResistancePage.Name = "ICResistancePage";
            this.ICResistancePage.Size = new System.Drawing.Size(886, 371);
            this.ICResistancePage.TabIndex = 3;
            this.ICResistancePage.Text = "Intercell Resistance";
            this.ICResistancePage.UseVisualStyleBackColor = true;
            // 
            // graphicalStringPanelInterCellResistance
            // 
            this.graphicalStringPanelInterCellResistance.BackColor = System.Drawing.Color.FromArgb(77, 77, 77);
            this.graphicalStringPanelInterCellResistance.bShowCellThresholdsBox = false;
            this.graphicalStringPanelInterCellResistance.bShowLegendBox = true;
            this.graphicalStringPanelInterCellResistance.bShowStringSummaryBox = false;
            this.graphicalStringPanelInterCellResistance.bShowSystemSummaryBox = false;
            this.graphicalStringPanelInterCellResistance.Dock = System.Windows.Forms.DockStyle.Fill;
            this.graphicalStringPanelInterCellResistance.GlobalThresholdEnable = false;
            this.graphicalStringPanelInterCellResistance.Location = new System.Drawing.Point(0, 0);
            this.graphicalStringPanelInterCellResistance.Margin = new System.Windows.Forms.Padding(4);
            this.graphicalStringPanelInterCellResistance.Name = "graphicalStringPanelInterCellResistance";
            this.graphicalStringPanelInterCellResistance.Size = new System.Drawing.Size(886, 371);
            this.graphicalStringPanelInterCellResistance.TabIndex = 1;
            this.graphicalStringPanelInterCellResistance.viewParameterType = EnumDataViewType.Temperature;
            // 
            // AlarmsPage
            // 
            this.AlarmsPage.Controls.Add(this.Alarms_Panel1);
            this.AlarmsPage.Location = new System.Drawing.Point(4, 28);
            this.AlarmsPage.Margin = new System.Windows.Forms.Padding(0);
            this.AlarmsPage.Name = "AlarmsPage";
            this.AlarmsPage.Size = new System.Drawing.Size(886, 371);
            this.AlarmsPage.TabIndex = 7;
            this.AlarmsPage.Text = "Alarms";
            this.AlarmsPage.UseVisualStyleBackColor = true;
            // 
            // Alarms_Panel1
            // 
            this.Alarms_Panel1.BackColor = System.Drawing.Color.FromArgb(77, 77, 77);
            this.Alarms_Panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Alarms_Panel1.ForeColor = System.Drawing.Color.White;
            this.Alarms_Panel1.Location = new System.Drawing.Point(0, 0);
            this.Alarms_Panel1.Margin = new System.Windows.Forms.Padding(4);
            this.Alarms_Panel1.Name = "Alarms_Panel1";
            this.Alarms_Panel1.Size = new System.Drawing.Size(886, 371);
            this.Alarms_Panel1.TabIndex = 0;
            // 
            // SummaryPage
            // 
            this.SummaryPage.BackColor = System.Drawing.Color.FromArgb(77, 77, 77);
            this.SummaryPage.Controls.Add(this.SummaryPanel);
            this.SummaryPage.Location = new System.Drawing.Point(4, 28);
            this.SummaryPage.Name = "SummaryPage";
            this.SummaryPage.Size = new System.Drawing.Size(886, 371);
            this.SummaryPage.TabIndex = 0;
            this.SummaryPage.Text = "Battery Summary";
            this.SummaryPage.UseVisualStyleBackColor = true;
            // 
            // SummaryPanel
            // 
            this.SummaryPanel.Controls.Add(this.splitContainer1);
            this.SummaryPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SummaryPanel.Location = new System.Drawing.Point(0, 0);
            this.SummaryPanel.Name = "SummaryPanel";
            this.SummaryPanel.Size = new System.Drawing.Size(886, 371);
            this.SummaryPanel.TabIndex = 0;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.AutoScroll = true;
            this.splitContainer1.Panel1.Controls.Add(this.battery_SummaryPanel1);
            this.splitContainer1.Panel2Collapsed = true;
            this.splitContainer1.Size = new System.Drawing.Size(886, 371);
            this.splitContainer1.SplitterDistance = 295;
            this.splitContainer1.TabIndex = 0;
            // 
            // battery_SummaryPanel1
            // 
            this.battery_SummaryPanel1.AutoSize = true;
            this.battery_SummaryPanel1.BackColor = System.Drawing.Color.FromArgb(77, 77, 77);
            this.battery_SummaryPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.battery_SummaryPanel1.FloatCurrentHighThreshold = 0F;
            this.battery_SummaryPanel1.FloatCurrentLowThreshold = 0F;
            this.battery_SummaryPanel1.Location = new System.Drawing.Point(0, 0);
            this.battery_SummaryPanel1.Margin = new System.Windows.Forms.Padding(4);
            this.battery_SummaryPanel1.Name = "battery_SummaryPanel1";
            this.battery_SummaryPanel1.OverVoltageHighThreshold = 0F;
            this.battery_SummaryPanel1.OverVoltageLowThreshold = 0F;
            this.battery_SummaryPanel1.RippleCurrentHighThreshold = 0F;
            this.battery_SummaryPanel1.Size = new System.Drawing.Size(886, 371);
            this.battery_SummaryPanel1.StringCurrentHighThreshold = 0F;
            this.battery_SummaryPanel1.TabIndex = 1;
            this.battery_SummaryPanel1.Temp1HighThreshold = 0F;
            this.battery_SummaryPanel1.Temp1LowThreshold = 0F;
            this.battery_SummaryPanel1.Temp2HighThreshold = 0F;
            this.battery_SummaryPanel1.Temp2LowThreshold = 0F;
            // 
            // BatteryViewTabPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(77, 77, 77);
            this.Controls.Add(this.toolStripContainer1);
            this.Name = "BatteryViewTabPanel";
            this.Size = new System.Drawing.Size(894, 428);
            this.Load += new System.EventHandler(this.OnLoad);
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.BatteryTabPanel_Container.ResumeLayout(false);
            this.CellVoltagePage.ResumeLayout(false);
            this.CellTempPage.ResumeLayout(false);
            this.CellResistancesPage.ResumeLayout(false);
            this.ICResistancePage.ResumeLayout(false);
            this.AlarmsPage.ResumeLayout(false);
            this.SummaryPage.ResumeLayout(false);
            this.SummaryPanel.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        public System.Windows.Forms.TabControl BatteryTabPanel_Container;
        public System.Windows.Forms.TabPage SummaryPage;
        public System.Windows.Forms.TabPage CellVoltagePage;
        public System.Windows.Forms.TabPage CellTempPage;
        public System.Windows.Forms.TabPage CellResistancesPage;
        public System.Windows.Forms.TabPage ICResistancePage;
        public System.Windows.Forms.TabPage AlarmsPage;
        public System.Windows.Forms.Panel SummaryPanel;
        public GraphicalStringPanel graphicalStringPanelVoltage;
        public GraphicalStringPanel graphicalStringPanelTemperature;
        public GraphicalStringPanel graphicalStringPanelInterCellResistance;
        public GraphicalStringPanel graphicalStringPanelCellResistance;
        private System.Windows.Forms.SplitContainer splitContainer1;
        public Battery_SummaryPanel battery_SummaryPanel1;
        public Alarms_Panel Alarms_Panel1;
        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private System.EventHandler _DoNodeSelection;
        private System.Windows.Forms.HelpProvider helpProvider1;
        private System.Windows.Forms.Timer timerGui;
    }
}
