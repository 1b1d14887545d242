namespace NewMiniBatteryExplorer.Controls
{
    partial class DischargesTabPanel
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DischargesTabPanel));
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPageTemps = new System.Windows.Forms.TabPage();
            this.toolStrip_Discharges = new System.Windows.Forms.ToolStrip();
            this.toolStripButton_Play = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton_Stop = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton_Step = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton_Step2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton_downloadHistory = new System.Windows.Forms.ToolStripButton();
            this.RecoveryIndicatorDischargeToolsStripLabel = new System.Windows.Forms.ToolStripLabel();
            this.dischargesContainerVoltage = new NewMiniBatteryExplorer.Controls.DischargesContainer();
            this.dischargesContainerTemperature = new NewMiniBatteryExplorer.Controls.DischargesContainer();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPageTemps.SuspendLayout();
            this.toolStrip_Discharges.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripContainer1
            // 
            this.toolStripContainer1.BottomToolStripPanelVisible = false;
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.toolStripContainer1.ContentPanel.Controls.Add(this.tabControl1);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(746, 462);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.LeftToolStripPanelVisible = false;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.RightToolStripPanelVisible = false;
            this.toolStripContainer1.Size = new System.Drawing.Size(746, 487);
            this.toolStripContainer1.TabIndex = 1;
            this.toolStripContainer1.Text = "toolStripContainer1";
            // 
            // toolStripContainer1.TopToolStripPanel
            // 
            // Mono's ToolStripPanel refuses a transparent colour: the panel takes the colour behind it.
            this.toolStripContainer1.TopToolStripPanel.BackColor = System.Drawing.Color.FromArgb(77, 77, 77);
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStrip_Discharges);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPageTemps);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Margin = new System.Windows.Forms.Padding(0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.Padding = new System.Drawing.Point(0, 0);
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(746, 462);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.tabPage1.Controls.Add(this.dischargesContainerVoltage);
            this.tabPage1.ForeColor = System.Drawing.Color.White;
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Margin = new System.Windows.Forms.Padding(0);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(738, 436);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Cell Voltage";
            // 
            // tabPageTemps
            // 
            this.tabPageTemps.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.tabPageTemps.Controls.Add(this.dischargesContainerTemperature);
            this.tabPageTemps.ForeColor = System.Drawing.Color.White;
            this.tabPageTemps.Location = new System.Drawing.Point(4, 22);
            this.tabPageTemps.Name = "tabPageTemps";
            this.tabPageTemps.Size = new System.Drawing.Size(738, 436);
            this.tabPageTemps.TabIndex = 0;
            this.tabPageTemps.Text = "Cell Temperature";
            // 
            // toolStrip_Discharges
            // 
            this.toolStrip_Discharges.AllowMerge = false;
            this.toolStrip_Discharges.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.toolStrip_Discharges.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip_Discharges.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip_Discharges.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton_Play,
            this.toolStripSeparator3,
            this.toolStripButton_Stop,
            this.toolStripSeparator4,
            this.toolStripButton_Step,
            this.toolStripSeparator5,
            this.toolStripButton_Step2,
            this.toolStripSeparator6,
            this.toolStripButton_downloadHistory,
            this.RecoveryIndicatorDischargeToolsStripLabel});
            this.toolStrip_Discharges.Location = new System.Drawing.Point(0, 0);
            this.toolStrip_Discharges.Name = "toolStrip_Discharges";
            this.toolStrip_Discharges.Size = new System.Drawing.Size(746, 25);
            this.toolStrip_Discharges.Stretch = true;
            this.toolStrip_Discharges.TabIndex = 4;
            this.toolStrip_Discharges.TabStop = true;
            // 
            // toolStripButton_Play
            // 
            this.toolStripButton_Play.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_Play.Image")));
            this.toolStripButton_Play.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_Play.Name = "toolStripButton_Play";
            this.toolStripButton_Play.Size = new System.Drawing.Size(47, 22);
            this.toolStripButton_Play.Text = "Play";
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButton_Stop
            // 
            this.toolStripButton_Stop.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_Stop.Image")));
            this.toolStripButton_Stop.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_Stop.Name = "toolStripButton_Stop";
            this.toolStripButton_Stop.Size = new System.Drawing.Size(49, 22);
            this.toolStripButton_Stop.Text = "Stop";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButton_Step
            // 
            this.toolStripButton_Step.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_Step.Image")));
            this.toolStripButton_Step.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_Step.Name = "toolStripButton_Step";
            this.toolStripButton_Step.Size = new System.Drawing.Size(49, 22);
            this.toolStripButton_Step.Text = "Step";
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButton_Step2
            // 
            this.toolStripButton_Step2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_Step2.Image")));
            this.toolStripButton_Step2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_Step2.Name = "toolStripButton_Step2";
            this.toolStripButton_Step2.Size = new System.Drawing.Size(49, 22);
            this.toolStripButton_Step2.Text = "Step";
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButton_downloadHistory
            // 
            this.toolStripButton_downloadHistory.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton_downloadHistory.ForeColor = System.Drawing.Color.White;
            this.toolStripButton_downloadHistory.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_downloadHistory.Image")));
            this.toolStripButton_downloadHistory.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_downloadHistory.Name = "toolStripButton_downloadHistory";
            this.toolStripButton_downloadHistory.Size = new System.Drawing.Size(112, 22);
            this.toolStripButton_downloadHistory.Text = "Get Summary History";
            // 
            // RecoveryIndicatorDischargeToolsStripLabel
            // 
            this.RecoveryIndicatorDischargeToolsStripLabel.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.RecoveryIndicatorDischargeToolsStripLabel.Name = "RecoveryIndicatorDischargeToolsStripLabel";
            this.RecoveryIndicatorDischargeToolsStripLabel.Size = new System.Drawing.Size(0, 22);
            // 
            // dischargesContainerVoltage
            // 
            this.dischargesContainerVoltage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dischargesContainerVoltage.Location = new System.Drawing.Point(0, 0);
            this.dischargesContainerVoltage.Name = "dischargesContainerVoltage";
            this.dischargesContainerVoltage.Size = new System.Drawing.Size(738, 436);
            this.dischargesContainerVoltage.TabIndex = 0;
            // 
            // dischargesContainerTemperature
            // 
            this.dischargesContainerTemperature.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dischargesContainerTemperature.Location = new System.Drawing.Point(0, 0);
            this.dischargesContainerTemperature.Name = "dischargesContainerTemperature";
            this.dischargesContainerTemperature.Size = new System.Drawing.Size(738, 436);
            this.dischargesContainerTemperature.TabIndex = 0;
            // 
            // DischargesTabPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.Controls.Add(this.toolStripContainer1);
            this.Name = "DischargesTabPanel";
            this.Size = new System.Drawing.Size(746, 487);
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPageTemps.ResumeLayout(false);
            this.toolStrip_Discharges.ResumeLayout(false);
            this.toolStrip_Discharges.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPageTemps;
        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private System.Windows.Forms.ToolStrip toolStrip_Discharges;
        private System.Windows.Forms.ToolStripButton toolStripButton_Play;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton toolStripButton_Stop;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton toolStripButton_Step;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton toolStripButton_Step2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private DischargesContainer dischargesContainerVoltage;
        private DischargesContainer dischargesContainerTemperature;
        private System.Windows.Forms.ToolStripButton toolStripButton_downloadHistory;
        private System.Windows.Forms.ToolStripLabel RecoveryIndicatorDischargeToolsStripLabel;
        private System.Windows.Forms.HelpProvider helpProvider1;



    }
}
