namespace NewMiniBatteryExplorer.Controls
{
    partial class AlarmTabPanel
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
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.ActiveAlarmsPage = new System.Windows.Forms.TabPage();
            this.alarms_Panel_ActiveAlarms = new Alarms_Panel();
            this.GraphicalPage = new System.Windows.Forms.TabPage();
            this.TabularPage = new System.Windows.Forms.TabPage();
            this.alarms_Panel_TabularHistory = new Alarms_Panel();
            this.alarmsGraphicalHistory_Panel1 = new AlarmsGraphicalHistory_Panel();
            this.tabControl1.SuspendLayout();
            this.ActiveAlarmsPage.SuspendLayout();
            this.GraphicalPage.SuspendLayout();
            this.TabularPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.ActiveAlarmsPage);
            this.tabControl1.Controls.Add(this.GraphicalPage);
            this.tabControl1.Controls.Add(this.TabularPage);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Margin = new System.Windows.Forms.Padding(0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(1056, 570);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.Tag = "HistoricalGraph";
            // 
            // ActiveAlarmsPage
            // 
            this.ActiveAlarmsPage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.ActiveAlarmsPage.Controls.Add(this.alarms_Panel_ActiveAlarms);
            this.ActiveAlarmsPage.Location = new System.Drawing.Point(4, 22);
            this.ActiveAlarmsPage.Name = "ActiveAlarmsPage";
            this.ActiveAlarmsPage.Size = new System.Drawing.Size(1048, 544);
            this.ActiveAlarmsPage.TabIndex = 6;
            this.ActiveAlarmsPage.Text = "Active Alarms";
            this.ActiveAlarmsPage.ToolTipText = "Active Alarms";
            this.ActiveAlarmsPage.UseVisualStyleBackColor = true;
            // 
            // alarms_Panel_ActiveAlarms
            // 
            this.alarms_Panel_ActiveAlarms.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.alarms_Panel_ActiveAlarms.Dock = System.Windows.Forms.DockStyle.Fill;
            this.alarms_Panel_ActiveAlarms.ForeColor = System.Drawing.Color.White;
            this.alarms_Panel_ActiveAlarms.Location = new System.Drawing.Point(0, 0);
            this.alarms_Panel_ActiveAlarms.Name = "alarms_Panel_ActiveAlarms";
            this.alarms_Panel_ActiveAlarms.Size = new System.Drawing.Size(1048, 544);
            this.alarms_Panel_ActiveAlarms.TabIndex = 0;
            // 
            // GraphicalPage
            // 
            this.GraphicalPage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.GraphicalPage.Controls.Add(this.alarmsGraphicalHistory_Panel1);
            this.GraphicalPage.Location = new System.Drawing.Point(4, 22);
            this.GraphicalPage.Margin = new System.Windows.Forms.Padding(0);
            this.GraphicalPage.Name = "GraphicalPage";
            this.GraphicalPage.Size = new System.Drawing.Size(1048, 544);
            this.GraphicalPage.TabIndex = 2;
            this.GraphicalPage.Text = "Graphical History";
            this.GraphicalPage.ToolTipText = "Historical (Graphical)";
            this.GraphicalPage.UseVisualStyleBackColor = true;
            // 
            // TabularPage
            // 
            this.TabularPage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.TabularPage.Controls.Add(this.alarms_Panel_TabularHistory);
            this.TabularPage.Location = new System.Drawing.Point(4, 22);
            this.TabularPage.Margin = new System.Windows.Forms.Padding(0);
            this.TabularPage.Name = "TabularPage";
            this.TabularPage.Size = new System.Drawing.Size(1048, 544);
            this.TabularPage.TabIndex = 3;
            this.TabularPage.Text = "Tabular History";
            this.TabularPage.ToolTipText = "Historical (Tabular)";
            this.TabularPage.UseVisualStyleBackColor = true;
            // 
            // alarms_Panel_TabularHistory
            // 
            this.alarms_Panel_TabularHistory.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.alarms_Panel_TabularHistory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.alarms_Panel_TabularHistory.ForeColor = System.Drawing.Color.White;
            this.alarms_Panel_TabularHistory.Location = new System.Drawing.Point(0, 0);
            this.alarms_Panel_TabularHistory.Name = "alarms_Panel_TabularHistory";
            this.alarms_Panel_TabularHistory.Size = new System.Drawing.Size(1048, 544);
            this.alarms_Panel_TabularHistory.TabIndex = 0;
            // 
            // alarmsGraphicalHistory_Panel1
            // 
            this.alarmsGraphicalHistory_Panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.alarmsGraphicalHistory_Panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.alarmsGraphicalHistory_Panel1.ForeColor = System.Drawing.Color.White;
            this.alarmsGraphicalHistory_Panel1.Location = new System.Drawing.Point(0, 0);
            this.alarmsGraphicalHistory_Panel1.Name = "alarmsGraphicalHistory_Panel1";
            this.alarmsGraphicalHistory_Panel1.Size = new System.Drawing.Size(1048, 544);
            this.alarmsGraphicalHistory_Panel1.TabIndex = 0;
            // 
            // AlarmTabPanel
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.Controls.Add(this.tabControl1);
            this.Name = "AlarmTabPanel";
            this.Size = new System.Drawing.Size(1056, 570);
            this.tabControl1.ResumeLayout(false);
            this.ActiveAlarmsPage.ResumeLayout(false);
            this.GraphicalPage.ResumeLayout(false);
            this.TabularPage.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.HelpProvider HelpProvider1;
        private NewMiniBatteryExplorer.User_Interface.TabTheme theme = new NewMiniBatteryExplorer.User_Interface.TabTheme();
        private System.Drawing.Color MouseOverColor = System.Drawing.Color.Orange;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage GraphicalPage;
        private System.Windows.Forms.TabPage TabularPage;
        private System.Windows.Forms.TabPage ActiveAlarmsPage;
        private Alarms_Panel alarms_Panel_ActiveAlarms;
        private Alarms_Panel alarms_Panel_TabularHistory;
        private AlarmsGraphicalHistory_Panel alarmsGraphicalHistory_Panel1;
    }
}
