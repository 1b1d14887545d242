namespace NewMiniBatteryExplorer.Controls.Setup_Config_Area_Controls
{
    partial class Setup_BdsuPanel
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.Label label1;
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem(new string[] {
            "Flash Checksums",
            "Pass"}, -1);
            System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem(new string[] {
            "Boot Checksums",
            "Pass"}, -1);
            System.Windows.Forms.ListViewItem listViewItem3 = new System.Windows.Forms.ListViewItem(new string[] {
            "Test Current",
            "Pass"}, -1);
            System.Windows.Forms.ListViewItem listViewItem4 = new System.Windows.Forms.ListViewItem(new string[] {
            "Flash Checksums",
            "Pass"}, -1);
            System.Windows.Forms.ListViewItem listViewItem5 = new System.Windows.Forms.ListViewItem(new string[] {
            "Boot Checksums",
            "Pass"}, -1);
            System.Windows.Forms.ListViewItem listViewItem6 = new System.Windows.Forms.ListViewItem(new string[] {
            "Test Current",
            "Pass"}, -1);
            this.label5 = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.grpDeviceInformation = new System.Windows.Forms.GroupBox();
            this.lblConfigValue = new System.Windows.Forms.Label();
            this.lblFreqValue = new System.Windows.Forms.Label();
            this.lblConfig = new System.Windows.Forms.Label();
            this.lblFreq = new System.Windows.Forms.Label();
            this.btnGetDeviceTimeFromPCTime = new System.Windows.Forms.Button();
            this.btnSetDeviceTimeFromPCTime = new System.Windows.Forms.Button();
            this.lblTagID = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.lblAddressID = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.lblFlashFirmwareVer = new System.Windows.Forms.Label();
            this.lblModelNum = new System.Windows.Forms.Label();
            this.lblHardwareRevision = new System.Windows.Forms.Label();
            this.lblSerialNum = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.lblBootFirmwareVer = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.grpHardwareStatus = new System.Windows.Forms.GroupBox();
            this.lstHardwareStatus = new System.Windows.Forms.ListView();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.grpUXCTHardwareStatus = new System.Windows.Forms.GroupBox();
            this.lstUXCTHardwareStatus = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.lblUXCTTagID = new System.Windows.Forms.Label();
            this.blUXCTSerialNum = new System.Windows.Forms.Label();
            this.lblUXCTModelNumber = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.lblUXCTAppFirmwareVer = new System.Windows.Forms.Label();
            this.lblUXCTBootFirmwareVer = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.lblUXCTHardwareRevision = new System.Windows.Forms.Label();
            this.imageList_HardwareStatus = new System.Windows.Forms.ImageList(this.components);
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.startup_HWView1 = new NewMiniBatteryExplorer.Controls.Startup_Wizard_Controls.Startup_HWView();
            label1 = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.grpDeviceInformation.SuspendLayout();
            this.grpHardwareStatus.SuspendLayout();
            this.grpUXCTHardwareStatus.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(66, 209);
            label1.Name = "label1";
            label1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            label1.Size = new System.Drawing.Size(64, 13);
            label1.TabIndex = 5;
            label1.Text = "Date/Time :";
            label1.Click += new System.EventHandler(this.label1_Click);
            // 
            // label5
            // 
            this.label5.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label5.Font = new System.Drawing.Font("Verdana", 20F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.Color.White;
            this.label5.Location = new System.Drawing.Point(3, 6);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(238, 37);
            this.label5.TabIndex = 18;
            this.label5.Text = "Hardware View";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.label5, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.startup_HWView1, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpProvider1.SetHelpKeyword(this.tableLayoutPanel1, "BEH_VIEW_MOD_HARDWARE_INFO.htm");
            this.helpProvider1.SetHelpNavigator(this.tableLayoutPanel1, System.Windows.Forms.HelpNavigator.Topic);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 250F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.helpProvider1.SetShowHelp(this.tableLayoutPanel1, true);
            this.tableLayoutPanel1.Size = new System.Drawing.Size(744, 497);
            this.tableLayoutPanel1.TabIndex = 19;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.grpDeviceInformation);
            this.flowLayoutPanel1.Controls.Add(this.grpHardwareStatus);
            this.flowLayoutPanel1.Controls.Add(this.grpUXCTHardwareStatus);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(3, 53);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(738, 244);
            this.flowLayoutPanel1.TabIndex = 20;
            // 
            // grpDeviceInformation
            // 
            this.grpDeviceInformation.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.grpDeviceInformation.Controls.Add(this.lblConfigValue);
            this.grpDeviceInformation.Controls.Add(this.lblFreqValue);
            this.grpDeviceInformation.Controls.Add(this.lblConfig);
            this.grpDeviceInformation.Controls.Add(this.lblFreq);
            this.grpDeviceInformation.Controls.Add(this.btnGetDeviceTimeFromPCTime);
            this.grpDeviceInformation.Controls.Add(this.btnSetDeviceTimeFromPCTime);
            this.grpDeviceInformation.Controls.Add(label1);
            this.grpDeviceInformation.Controls.Add(this.lblTagID);
            this.grpDeviceInformation.Controls.Add(this.label6);
            this.grpDeviceInformation.Controls.Add(this.label14);
            this.grpDeviceInformation.Controls.Add(this.label13);
            this.grpDeviceInformation.Controls.Add(this.label10);
            this.grpDeviceInformation.Controls.Add(this.lblAddressID);
            this.grpDeviceInformation.Controls.Add(this.label20);
            this.grpDeviceInformation.Controls.Add(this.lblFlashFirmwareVer);
            this.grpDeviceInformation.Controls.Add(this.lblModelNum);
            this.grpDeviceInformation.Controls.Add(this.lblHardwareRevision);
            this.grpDeviceInformation.Controls.Add(this.lblSerialNum);
            this.grpDeviceInformation.Controls.Add(this.label25);
            this.grpDeviceInformation.Controls.Add(this.lblBootFirmwareVer);
            this.grpDeviceInformation.Controls.Add(this.label27);
            this.grpDeviceInformation.Controls.Add(this.label28);
            this.grpDeviceInformation.Controls.Add(this.label29);
            this.grpDeviceInformation.ForeColor = System.Drawing.Color.White;
            this.grpDeviceInformation.Location = new System.Drawing.Point(3, 3);
            this.grpDeviceInformation.Name = "grpDeviceInformation";
            this.grpDeviceInformation.Size = new System.Drawing.Size(291, 241);
            this.grpDeviceInformation.TabIndex = 2;
            this.grpDeviceInformation.TabStop = false;
            this.grpDeviceInformation.Text = "Device Information";
            // 
            // lblConfigValue
            // 
            this.lblConfigValue.AutoSize = true;
            this.lblConfigValue.Location = new System.Drawing.Point(136, 58);
            this.lblConfigValue.Name = "lblConfigValue";
            this.lblConfigValue.Size = new System.Drawing.Size(53, 13);
            this.lblConfigValue.TabIndex = 65;
            this.lblConfigValue.Text = "12x12x12";
            // 
            // lblFreqValue
            // 
            this.lblFreqValue.AutoSize = true;
            this.lblFreqValue.Location = new System.Drawing.Point(136, 71);
            this.lblFreqValue.Name = "lblFreqValue";
            this.lblFreqValue.Size = new System.Drawing.Size(32, 13);
            this.lblFreqValue.TabIndex = 65;
            this.lblFreqValue.Text = "??Hz";
            // 
            // lblConfig
            // 
            this.lblConfig.AutoSize = true;
            this.lblConfig.Location = new System.Drawing.Point(90, 58);
            this.lblConfig.Name = "lblConfig";
            this.lblConfig.Size = new System.Drawing.Size(40, 13);
            this.lblConfig.TabIndex = 65;
            this.lblConfig.Text = "Config:";
            // 
            // lblFreq
            // 
            this.lblFreq.AutoSize = true;
            this.lblFreq.Location = new System.Drawing.Point(99, 71);
            this.lblFreq.Name = "lblFreq";
            this.lblFreq.Size = new System.Drawing.Size(31, 13);
            this.lblFreq.TabIndex = 65;
            this.lblFreq.Text = "Freq:";
            // 
            // btnGetDeviceTimeFromPCTime
            // 
            this.btnGetDeviceTimeFromPCTime.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.btnGetDeviceTimeFromPCTime.ForeColor = System.Drawing.Color.Black;
            this.btnGetDeviceTimeFromPCTime.Location = new System.Drawing.Point(205, 205);
            this.btnGetDeviceTimeFromPCTime.Name = "btnGetDeviceTimeFromPCTime";
            this.btnGetDeviceTimeFromPCTime.Size = new System.Drawing.Size(51, 21);
            this.btnGetDeviceTimeFromPCTime.TabIndex = 4;
            this.btnGetDeviceTimeFromPCTime.Text = "Get";
            this.btnGetDeviceTimeFromPCTime.UseVisualStyleBackColor = false;
            this.btnGetDeviceTimeFromPCTime.Click += new System.EventHandler(this.btnGetLinkerTime_Click);
            // 
            // btnSetDeviceTimeFromPCTime
            // 
            this.btnSetDeviceTimeFromPCTime.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.btnSetDeviceTimeFromPCTime.ForeColor = System.Drawing.Color.Black;
            this.btnSetDeviceTimeFromPCTime.Location = new System.Drawing.Point(139, 205);
            this.btnSetDeviceTimeFromPCTime.Name = "btnSetDeviceTimeFromPCTime";
            this.btnSetDeviceTimeFromPCTime.Size = new System.Drawing.Size(51, 21);
            this.btnSetDeviceTimeFromPCTime.TabIndex = 4;
            this.btnSetDeviceTimeFromPCTime.Text = "Set";
            this.btnSetDeviceTimeFromPCTime.UseVisualStyleBackColor = false;
            this.btnSetDeviceTimeFromPCTime.Click += new System.EventHandler(this.btnSetDeviceTimeFromPCTime_Click);
            // 
            // lblTagID
            // 
            this.lblTagID.AutoSize = true;
            this.lblTagID.BackColor = System.Drawing.Color.Transparent;
            this.lblTagID.Location = new System.Drawing.Point(136, 178);
            this.lblTagID.Name = "lblTagID";
            this.lblTagID.Size = new System.Drawing.Size(23, 13);
            this.lblTagID.TabIndex = 64;
            this.lblTagID.Text = "5-A";
            // 
            // label6
            // 
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.ForeColor = System.Drawing.Color.White;
            this.label6.Location = new System.Drawing.Point(6, 178);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(124, 13);
            this.label6.TabIndex = 63;
            this.label6.Text = "Tag ID:";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(350, 184);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(62, 13);
            this.label14.TabIndex = 18;
            this.label14.Text = "Not Verified";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(350, 162);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(62, 13);
            this.label13.TabIndex = 17;
            this.label13.Text = "Not Verified";
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(6, 38);
            this.label10.Margin = new System.Windows.Forms.Padding(3);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(124, 13);
            this.label10.TabIndex = 1;
            this.label10.Text = "Serial #:";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblAddressID
            // 
            this.lblAddressID.AutoSize = true;
            this.lblAddressID.BackColor = System.Drawing.Color.Transparent;
            this.lblAddressID.Location = new System.Drawing.Point(136, 139);
            this.lblAddressID.Name = "lblAddressID";
            this.lblAddressID.Size = new System.Drawing.Size(13, 13);
            this.lblAddressID.TabIndex = 11;
            this.lblAddressID.Text = "1";
            // 
            // label20
            // 
            this.label20.Location = new System.Drawing.Point(6, 22);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(124, 13);
            this.label20.TabIndex = 0;
            this.label20.Text = "Model #:";
            this.label20.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblFlashFirmwareVer
            // 
            this.lblFlashFirmwareVer.AutoSize = true;
            this.lblFlashFirmwareVer.BackColor = System.Drawing.Color.Transparent;
            this.lblFlashFirmwareVer.Location = new System.Drawing.Point(136, 111);
            this.lblFlashFirmwareVer.Name = "lblFlashFirmwareVer";
            this.lblFlashFirmwareVer.Size = new System.Drawing.Size(22, 13);
            this.lblFlashFirmwareVer.TabIndex = 10;
            this.lblFlashFirmwareVer.Text = "5.0";
            // 
            // lblModelNum
            // 
            this.lblModelNum.AutoSize = true;
            this.lblModelNum.BackColor = System.Drawing.Color.Transparent;
            this.lblModelNum.Location = new System.Drawing.Point(136, 22);
            this.lblModelNum.Name = "lblModelNum";
            this.lblModelNum.Size = new System.Drawing.Size(38, 13);
            this.lblModelNum.TabIndex = 6;
            this.lblModelNum.Text = "5987P";
            // 
            // lblHardwareRevision
            // 
            this.lblHardwareRevision.AutoSize = true;
            this.lblHardwareRevision.BackColor = System.Drawing.Color.Transparent;
            this.lblHardwareRevision.Location = new System.Drawing.Point(136, 152);
            this.lblHardwareRevision.Name = "lblHardwareRevision";
            this.lblHardwareRevision.Size = new System.Drawing.Size(22, 13);
            this.lblHardwareRevision.TabIndex = 9;
            this.lblHardwareRevision.Text = "2.1";
            // 
            // lblSerialNum
            // 
            this.lblSerialNum.AutoSize = true;
            this.lblSerialNum.BackColor = System.Drawing.Color.Transparent;
            this.lblSerialNum.Location = new System.Drawing.Point(136, 38);
            this.lblSerialNum.Name = "lblSerialNum";
            this.lblSerialNum.Size = new System.Drawing.Size(76, 13);
            this.lblSerialNum.TabIndex = 7;
            this.lblSerialNum.Text = "123-456-789-0";
            // 
            // label25
            // 
            this.label25.Location = new System.Drawing.Point(6, 139);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(124, 13);
            this.label25.TabIndex = 5;
            this.label25.Text = "Address ID:";
            this.label25.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblBootFirmwareVer
            // 
            this.lblBootFirmwareVer.AutoSize = true;
            this.lblBootFirmwareVer.BackColor = System.Drawing.Color.Transparent;
            this.lblBootFirmwareVer.Location = new System.Drawing.Point(136, 98);
            this.lblBootFirmwareVer.Name = "lblBootFirmwareVer";
            this.lblBootFirmwareVer.Size = new System.Drawing.Size(31, 13);
            this.lblBootFirmwareVer.TabIndex = 8;
            this.lblBootFirmwareVer.Text = "1.2.3";
            // 
            // label27
            // 
            this.label27.Location = new System.Drawing.Point(6, 111);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(124, 13);
            this.label27.TabIndex = 4;
            this.label27.Text = "App. Firmware Version:";
            this.label27.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label28
            // 
            this.label28.Location = new System.Drawing.Point(6, 152);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(124, 13);
            this.label28.TabIndex = 3;
            this.label28.Text = "Hardware Revision:";
            this.label28.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label29
            // 
            this.label29.Location = new System.Drawing.Point(6, 98);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(124, 13);
            this.label29.TabIndex = 2;
            this.label29.Text = "Boot Firmware Version:";
            this.label29.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // grpHardwareStatus
            // 
            this.grpHardwareStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.grpHardwareStatus.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.grpHardwareStatus.Controls.Add(this.lstHardwareStatus);
            this.grpHardwareStatus.ForeColor = System.Drawing.Color.White;
            this.grpHardwareStatus.Location = new System.Drawing.Point(300, 3);
            this.grpHardwareStatus.Name = "grpHardwareStatus";
            this.grpHardwareStatus.Size = new System.Drawing.Size(212, 241);
            this.grpHardwareStatus.TabIndex = 4;
            this.grpHardwareStatus.TabStop = false;
            this.grpHardwareStatus.Text = "Hardware Status";
            // 
            // lstHardwareStatus
            // 
            this.lstHardwareStatus.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.lstHardwareStatus.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lstHardwareStatus.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader3});
            this.lstHardwareStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstHardwareStatus.ForeColor = System.Drawing.Color.White;
            this.lstHardwareStatus.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lstHardwareStatus.HoverSelection = true;
            this.lstHardwareStatus.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1,
            listViewItem2,
            listViewItem3});
            this.lstHardwareStatus.Location = new System.Drawing.Point(3, 16);
            this.lstHardwareStatus.Name = "lstHardwareStatus";
            this.lstHardwareStatus.Size = new System.Drawing.Size(206, 222);
            this.lstHardwareStatus.TabIndex = 0;
            this.lstHardwareStatus.UseCompatibleStateImageBehavior = false;
            this.lstHardwareStatus.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Parameter";
            this.columnHeader3.Width = 200;
            // 
            // grpUXCTHardwareStatus
            // 
            this.grpUXCTHardwareStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.grpUXCTHardwareStatus.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.grpUXCTHardwareStatus.Controls.Add(this.lstUXCTHardwareStatus);
            this.grpUXCTHardwareStatus.Controls.Add(this.label2);
            this.grpUXCTHardwareStatus.Controls.Add(this.label3);
            this.grpUXCTHardwareStatus.Controls.Add(this.label7);
            this.grpUXCTHardwareStatus.Controls.Add(this.lblUXCTTagID);
            this.grpUXCTHardwareStatus.Controls.Add(this.blUXCTSerialNum);
            this.grpUXCTHardwareStatus.Controls.Add(this.lblUXCTModelNumber);
            this.grpUXCTHardwareStatus.Controls.Add(this.label4);
            this.grpUXCTHardwareStatus.Controls.Add(this.label8);
            this.grpUXCTHardwareStatus.Controls.Add(this.label9);
            this.grpUXCTHardwareStatus.Controls.Add(this.lblUXCTAppFirmwareVer);
            this.grpUXCTHardwareStatus.Controls.Add(this.lblUXCTBootFirmwareVer);
            this.grpUXCTHardwareStatus.Controls.Add(this.label11);
            this.grpUXCTHardwareStatus.Controls.Add(this.lblUXCTHardwareRevision);
            this.grpUXCTHardwareStatus.ForeColor = System.Drawing.Color.White;
            this.grpUXCTHardwareStatus.Location = new System.Drawing.Point(518, 3);
            this.grpUXCTHardwareStatus.Name = "grpUXCTHardwareStatus";
            this.grpUXCTHardwareStatus.Size = new System.Drawing.Size(208, 241);
            this.grpUXCTHardwareStatus.TabIndex = 4;
            this.grpUXCTHardwareStatus.TabStop = false;
            this.grpUXCTHardwareStatus.Text = "UXCT Info And Status";
            // 
            // lstUXCTHardwareStatus
            // 
            this.lstUXCTHardwareStatus.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.lstUXCTHardwareStatus.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lstUXCTHardwareStatus.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.lstUXCTHardwareStatus.ForeColor = System.Drawing.Color.White;
            this.lstUXCTHardwareStatus.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lstUXCTHardwareStatus.HoverSelection = true;
            this.lstUXCTHardwareStatus.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem4,
            listViewItem5,
            listViewItem6});
            this.lstUXCTHardwareStatus.Location = new System.Drawing.Point(31, 169);
            this.lstUXCTHardwareStatus.Name = "lstUXCTHardwareStatus";
            this.lstUXCTHardwareStatus.Scrollable = false;
            this.lstUXCTHardwareStatus.Size = new System.Drawing.Size(154, 66);
            this.lstUXCTHardwareStatus.TabIndex = 0;
            this.lstUXCTHardwareStatus.UseCompatibleStateImageBehavior = false;
            this.lstUXCTHardwareStatus.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Parameter";
            this.columnHeader1.Width = 200;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(15, 152);
            this.label2.Margin = new System.Windows.Forms.Padding(3);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(69, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Status:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(6, 57);
            this.label3.Margin = new System.Windows.Forms.Padding(3);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(69, 13);
            this.label3.TabIndex = 1;
            this.label3.Text = "Tag ID:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(6, 38);
            this.label7.Margin = new System.Windows.Forms.Padding(3);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(69, 13);
            this.label7.TabIndex = 1;
            this.label7.Text = "Serial #:";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblUXCTTagID
            // 
            this.lblUXCTTagID.AutoSize = true;
            this.lblUXCTTagID.BackColor = System.Drawing.Color.Transparent;
            this.lblUXCTTagID.Location = new System.Drawing.Point(81, 57);
            this.lblUXCTTagID.Name = "lblUXCTTagID";
            this.lblUXCTTagID.Size = new System.Drawing.Size(23, 13);
            this.lblUXCTTagID.TabIndex = 7;
            this.lblUXCTTagID.Text = "5-A";
            // 
            // blUXCTSerialNum
            // 
            this.blUXCTSerialNum.AutoSize = true;
            this.blUXCTSerialNum.BackColor = System.Drawing.Color.Transparent;
            this.blUXCTSerialNum.Location = new System.Drawing.Point(81, 38);
            this.blUXCTSerialNum.Name = "blUXCTSerialNum";
            this.blUXCTSerialNum.Size = new System.Drawing.Size(76, 13);
            this.blUXCTSerialNum.TabIndex = 7;
            this.blUXCTSerialNum.Text = "123-456-789-0";
            // 
            // lblUXCTModelNumber
            // 
            this.lblUXCTModelNumber.AutoSize = true;
            this.lblUXCTModelNumber.BackColor = System.Drawing.Color.Transparent;
            this.lblUXCTModelNumber.Location = new System.Drawing.Point(81, 22);
            this.lblUXCTModelNumber.Name = "lblUXCTModelNumber";
            this.lblUXCTModelNumber.Size = new System.Drawing.Size(38, 13);
            this.lblUXCTModelNumber.TabIndex = 6;
            this.lblUXCTModelNumber.Text = "5987P";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(6, 22);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(69, 13);
            this.label4.TabIndex = 0;
            this.label4.Text = "Model #:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(6, 82);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(124, 13);
            this.label8.TabIndex = 2;
            this.label8.Text = "Boot Firmware Version:";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(6, 95);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(124, 13);
            this.label9.TabIndex = 4;
            this.label9.Text = "App. Firmware Version:";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblUXCTAppFirmwareVer
            // 
            this.lblUXCTAppFirmwareVer.AutoSize = true;
            this.lblUXCTAppFirmwareVer.BackColor = System.Drawing.Color.Transparent;
            this.lblUXCTAppFirmwareVer.Location = new System.Drawing.Point(136, 95);
            this.lblUXCTAppFirmwareVer.Name = "lblUXCTAppFirmwareVer";
            this.lblUXCTAppFirmwareVer.Size = new System.Drawing.Size(31, 13);
            this.lblUXCTAppFirmwareVer.TabIndex = 8;
            this.lblUXCTAppFirmwareVer.Text = "1.2.3";
            // 
            // lblUXCTBootFirmwareVer
            // 
            this.lblUXCTBootFirmwareVer.AutoSize = true;
            this.lblUXCTBootFirmwareVer.BackColor = System.Drawing.Color.Transparent;
            this.lblUXCTBootFirmwareVer.Location = new System.Drawing.Point(136, 82);
            this.lblUXCTBootFirmwareVer.Name = "lblUXCTBootFirmwareVer";
            this.lblUXCTBootFirmwareVer.Size = new System.Drawing.Size(31, 13);
            this.lblUXCTBootFirmwareVer.TabIndex = 8;
            this.lblUXCTBootFirmwareVer.Text = "1.2.3";
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(6, 127);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(124, 13);
            this.label11.TabIndex = 3;
            this.label11.Text = "Hardware Revision:";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblUXCTHardwareRevision
            // 
            this.lblUXCTHardwareRevision.AutoSize = true;
            this.lblUXCTHardwareRevision.BackColor = System.Drawing.Color.Transparent;
            this.lblUXCTHardwareRevision.Location = new System.Drawing.Point(136, 127);
            this.lblUXCTHardwareRevision.Name = "lblUXCTHardwareRevision";
            this.lblUXCTHardwareRevision.Size = new System.Drawing.Size(22, 13);
            this.lblUXCTHardwareRevision.TabIndex = 9;
            this.lblUXCTHardwareRevision.Text = "2.1";
            // 
            // imageList_HardwareStatus
            // 
            this.imageList_HardwareStatus.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.imageList_HardwareStatus.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList_HardwareStatus.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // startup_HWView1
            // 
            this.startup_HWView1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.startup_HWView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.startup_HWView1.ForeColor = System.Drawing.Color.White;
            this.startup_HWView1.Location = new System.Drawing.Point(3, 303);
            this.startup_HWView1.Name = "startup_HWView1";
            this.startup_HWView1.Padding = new System.Windows.Forms.Padding(7);
            this.startup_HWView1.Size = new System.Drawing.Size(738, 238);
            this.startup_HWView1.TabIndex = 19;
            this.startup_HWView1.Load += new System.EventHandler(this.Setup_BdsuPanel_Load);
            // 
            // Setup_BdsuPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "Setup_BdsuPanel";
            this.Size = new System.Drawing.Size(744, 497);
            this.Enter += new System.EventHandler(this.Setup_BdsuPanel_Enter);
            this.Leave += new System.EventHandler(this.Setup_BdsuPanel_Leave);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.grpDeviceInformation.ResumeLayout(false);
            this.grpDeviceInformation.PerformLayout();
            this.grpHardwareStatus.ResumeLayout(false);
            this.grpUXCTHardwareStatus.ResumeLayout(false);
            this.grpUXCTHardwareStatus.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private NewMiniBatteryExplorer.Controls.Startup_Wizard_Controls.Startup_HWView startup_HWView1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.GroupBox grpDeviceInformation;
        private System.Windows.Forms.Label lblTagID;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label lblAddressID;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label lblFlashFirmwareVer;
        private System.Windows.Forms.Label lblModelNum;
        private System.Windows.Forms.Label lblHardwareRevision;
        private System.Windows.Forms.Label lblSerialNum;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label lblBootFirmwareVer;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.GroupBox grpHardwareStatus;
        private System.Windows.Forms.ListView lstHardwareStatus;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ImageList imageList_HardwareStatus;
        private System.Windows.Forms.ImageList imageList_UXCTHardwareStatus;
        private System.Windows.Forms.Button btnSetDeviceTimeFromPCTime;
        private System.Windows.Forms.HelpProvider helpProvider1;
        private System.Windows.Forms.Button btnGetDeviceTimeFromPCTime;
        private System.Windows.Forms.Label lblConfigValue;
        private System.Windows.Forms.Label lblFreqValue;
        private System.Windows.Forms.Label lblConfig;
        private System.Windows.Forms.Label lblFreq;
        private System.Windows.Forms.GroupBox grpUXCTHardwareStatus;
        private System.Windows.Forms.ListView lstUXCTHardwareStatus;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label lblUXCTTagID;
        private System.Windows.Forms.Label blUXCTSerialNum;
        private System.Windows.Forms.Label lblUXCTModelNumber;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label lblUXCTAppFirmwareVer;
        private System.Windows.Forms.Label lblUXCTBootFirmwareVer;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label lblUXCTHardwareRevision;
    }
}
