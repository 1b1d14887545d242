namespace NewMiniBatteryExplorer.Controls {
    partial class RtBarChartCellContrainerControl {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.rt4BarChartControl1 = new NewMiniBatteryExplorer.Controls.RtBarChartControl2();
            this.rtCellWatchControl1 = new NewMiniBatteryExplorer.Controls.RtCellWatchControl();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.rt4BarChartControl1);
            this.splitContainer1.Panel2.Controls.Add(this.rtCellWatchControl1);
            this.splitContainer1.Size = new System.Drawing.Size(809, 608);
            this.splitContainer1.SplitterDistance = 664;
            this.splitContainer1.TabIndex = 0;
            // 
            // rt4BarChartControl1
            // 
            this.rt4BarChartControl1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.rt4BarChartControl1.bOpenedFromDialogBox = false;
            this.rt4BarChartControl1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.rt4BarChartControl1.bShowCellThresholdsBox = false;
            this.rt4BarChartControl1.bShowLegendBox = true;
            this.rt4BarChartControl1.bShowRealTimeView = NewMiniBatteryExplorer.Controls.EnumHistoryView.REALTIME_VIEW;
            this.rt4BarChartControl1.bShowStringSummaryBox = true;
            this.rt4BarChartControl1.bShowSystemSummaryBox = true;
            this.rt4BarChartControl1.Cursor = System.Windows.Forms.Cursors.Default;
            this.rt4BarChartControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rt4BarChartControl1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rt4BarChartControl1.Location = new System.Drawing.Point(0, 0);
            this.rt4BarChartControl1.Name = "rt4BarChartControl1";
            this.rt4BarChartControl1.SiblingPanelType = NewMiniBatteryExplorer.Controls.EnumSiblingPanelType.RtBarChartControl2;
            this.rt4BarChartControl1.Size = new System.Drawing.Size(664, 608);
            this.rt4BarChartControl1.TabIndex = 0;
            // 
            // rtCellWatchControl1
            // 
            this.rtCellWatchControl1.CellBoList = null;
            this.rtCellWatchControl1.CurrentString = null;
            this.rtCellWatchControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtCellWatchControl1.Location = new System.Drawing.Point(0, 0);
            this.rtCellWatchControl1.Name = "rtCellWatchControl1";
            this.rtCellWatchControl1.Padding = new System.Windows.Forms.Padding(5);
            this.rtCellWatchControl1.Size = new System.Drawing.Size(141, 608);
            this.rtCellWatchControl1.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(200, 100);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // timer1
            // 
            this.timer1.Interval = 400;
            // 
            // RtBarChartCellContrainerControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.splitContainer1);
            this.Name = "RtBarChartCellContrainerControl";
            this.Size = new System.Drawing.Size(809, 608);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
        private System.Windows.Forms.SplitContainer splitContainer1;
        private RtCellWatchControl rtCellWatchControl1;
        private RtBarChartControl2 rt4BarChartControl1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Timer timer1;

    }
}
