namespace NewMiniBatteryExplorer.Controls.Startup_Wizard_Controls
{
    partial class Startup_ResistanceTest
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem("High ambient temperature detected");
            System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem("Temperature sensor failed");
            System.Windows.Forms.ListViewItem listViewItem3 = new System.Windows.Forms.ListViewItem("Wrong hardware configuration detected");
            System.Windows.Forms.ListViewItem listViewItem4 = new System.Windows.Forms.ListViewItem("High voltage detected");
            System.Windows.Forms.ListViewItem listViewItem5 = new System.Windows.Forms.ListViewItem("Low voltage detected");
            System.Windows.Forms.ListViewItem listViewItem6 = new System.Windows.Forms.ListViewItem("High test current detected");
            System.Windows.Forms.ListViewItem listViewItem7 = new System.Windows.Forms.ListViewItem("Low test current detected");
            System.Windows.Forms.ListViewItem listViewItem8 = new System.Windows.Forms.ListViewItem("");
            System.Windows.Forms.ListViewItem listViewItem9 = new System.Windows.Forms.ListViewItem("...OR");
            System.Windows.Forms.ListViewItem listViewItem10 = new System.Windows.Forms.ListViewItem("");
            System.Windows.Forms.ListViewItem listViewItem11 = new System.Windows.Forms.ListViewItem("Resistance test verification okay");
            this.lstResistanceTestData = new System.Windows.Forms.ListView();
            this.colChannel = new System.Windows.Forms.ColumnHeader();
            this.colCellNum = new System.Windows.Forms.ColumnHeader();
            this.colVoltage = new System.Windows.Forms.ColumnHeader();
            this.colTemperature = new System.Windows.Forms.ColumnHeader();
            this.colResistance = new System.Windows.Forms.ColumnHeader();
            this.colICResistance = new System.Windows.Forms.ColumnHeader();
            this.colITResistance = new System.Windows.Forms.ColumnHeader();
            this.colTestCurrent = new System.Windows.Forms.ColumnHeader();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lstHardwareStatus = new System.Windows.Forms.ListView();
            this.colParameter = new System.Windows.Forms.ColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lstResistanceTestData
            // 
            this.lstResistanceTestData.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colChannel,
            this.colCellNum,
            this.colVoltage,
            this.colTemperature,
            this.colResistance,
            this.colICResistance,
            this.colITResistance,
            this.colTestCurrent});
            this.lstResistanceTestData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstResistanceTestData.FullRowSelect = true;
            this.lstResistanceTestData.GridLines = true;
            this.lstResistanceTestData.HideSelection = false;
            this.lstResistanceTestData.Location = new System.Drawing.Point(223, 3);
            this.lstResistanceTestData.Name = "lstResistanceTestData";
            this.lstResistanceTestData.Size = new System.Drawing.Size(555, 262);
            this.lstResistanceTestData.TabIndex = 12;
            this.lstResistanceTestData.UseCompatibleStateImageBehavior = false;
            this.lstResistanceTestData.View = System.Windows.Forms.View.Details;
            // 
            // colChannel
            // 
            this.colChannel.Text = "Channel";
            // 
            // colCellNum
            // 
            this.colCellNum.Text = "Cell/Jar #";
            // 
            // colVoltage
            // 
            this.colVoltage.Text = "Voltage";
            // 
            // colTemperature
            // 
            this.colTemperature.Text = "Temperature";
            // 
            // colResistance
            // 
            this.colResistance.Text = "Resistance";
            this.colResistance.Width = 78;
            // 
            // colICResistance
            // 
            this.colICResistance.Text = "IC Resistance";
            this.colICResistance.Width = 69;
            // 
            // colITResistance
            // 
            this.colITResistance.Text = "IT Resistance";
            this.colITResistance.Width = 71;
            // 
            // colTestCurrent
            // 
            this.colTestCurrent.Text = "Test Current";
            this.colTestCurrent.Width = 80;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 220F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.lstResistanceTestData, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.groupBox1, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(781, 268);
            this.tableLayoutPanel1.TabIndex = 13;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lstHardwareStatus);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.ForeColor = System.Drawing.Color.White;
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(214, 262);
            this.groupBox1.TabIndex = 13;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Resistance Test Results";
            // 
            // lstHardwareStatus
            // 
            this.lstHardwareStatus.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.lstHardwareStatus.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lstHardwareStatus.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colParameter});
            this.lstHardwareStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstHardwareStatus.ForeColor = System.Drawing.Color.White;
            this.lstHardwareStatus.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lstHardwareStatus.HideSelection = false;
            this.lstHardwareStatus.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1,
            listViewItem2,
            listViewItem3,
            listViewItem4,
            listViewItem5,
            listViewItem6,
            listViewItem7,
            listViewItem8,
            listViewItem9,
            listViewItem10,
            listViewItem11});
            this.lstHardwareStatus.Location = new System.Drawing.Point(3, 16);
            this.lstHardwareStatus.MultiSelect = false;
            this.lstHardwareStatus.Name = "lstHardwareStatus";
            this.lstHardwareStatus.Size = new System.Drawing.Size(208, 243);
            this.lstHardwareStatus.TabIndex = 15;
            this.lstHardwareStatus.UseCompatibleStateImageBehavior = false;
            this.lstHardwareStatus.View = System.Windows.Forms.View.Details;
            // 
            // colParameter
            // 
            this.colParameter.Text = "Resistance Test Results";
            this.colParameter.Width = 160;
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // Startup_ResistanceTest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.Controls.Add(this.tableLayoutPanel1);
            this.ForeColor = System.Drawing.Color.White;
            this.Name = "Startup_ResistanceTest";
            this.Size = new System.Drawing.Size(781, 268);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListView lstResistanceTestData;
        private System.Windows.Forms.ColumnHeader colChannel;
        private System.Windows.Forms.ColumnHeader colCellNum;
        private System.Windows.Forms.ColumnHeader colVoltage;
        private System.Windows.Forms.ColumnHeader colTemperature;
        private System.Windows.Forms.ColumnHeader colResistance;
        private System.Windows.Forms.ColumnHeader colICResistance;
        private System.Windows.Forms.ColumnHeader colITResistance;
        private System.Windows.Forms.ColumnHeader colTestCurrent;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ListView lstHardwareStatus;
        private System.Windows.Forms.ColumnHeader colParameter;
        private System.Windows.Forms.ImageList imageList1;
    }
}
