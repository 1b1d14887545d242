namespace NewMiniBatteryExplorer.Controls.Startup_Wizard_Controls
{
    partial class Startup_ValidateSAM
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem(new string[] {
            "Flash Checksums",
            "Pass"}, -1);
            System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem(new string[] {
            "Boot Checksums",
            "Pass"}, -1);
            System.Windows.Forms.ListViewItem listViewItem3 = new System.Windows.Forms.ListViewItem(new string[] {
            "Test Current",
            "Pass"}, -1);
            this.grpSAMInformation = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.txtTagID = new System.Windows.Forms.TextBox();
            this.lblAddressID = new System.Windows.Forms.Label();
            this.label32 = new System.Windows.Forms.Label();
            this.lblFlashFirmwareVer = new System.Windows.Forms.Label();
            this.lblModelNum = new System.Windows.Forms.Label();
            this.lblHardwareRevision = new System.Windows.Forms.Label();
            this.lblSerialNum = new System.Windows.Forms.Label();
            this.label37 = new System.Windows.Forms.Label();
            this.lblBootFirmwareVer = new System.Windows.Forms.Label();
            this.label39 = new System.Windows.Forms.Label();
            this.label40 = new System.Windows.Forms.Label();
            this.label41 = new System.Windows.Forms.Label();
            this.grpHardwareStatus = new System.Windows.Forms.GroupBox();
            this.lstHardwareStatus = new System.Windows.Forms.ListView();
            this.columnHeader3 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.grpReadings = new System.Windows.Forms.GroupBox();
            this.txtAmbientTemperature2 = new System.Windows.Forms.TextBox();
            this.txtAmbientTemperature1 = new System.Windows.Forms.TextBox();
            this.txtFloatCurrent = new System.Windows.Forms.TextBox();
            this.txtRippleCurrent = new System.Windows.Forms.TextBox();
            this.txtStringCurrent = new System.Windows.Forms.TextBox();
            this.lblAmbientTemperature2Result = new System.Windows.Forms.Label();
            this.lblAmbientTemperature2 = new System.Windows.Forms.Label();
            this.lblAmbientTemperature2Title = new System.Windows.Forms.Label();
            this.lblAmbientTemperature1Result = new System.Windows.Forms.Label();
            this.lblFloatCurrentResult = new System.Windows.Forms.Label();
            this.lblRippleCurrentResult = new System.Windows.Forms.Label();
            this.lblStringCurrentResult = new System.Windows.Forms.Label();
            this.lblAmbientTemperature1 = new System.Windows.Forms.Label();
            this.lblFloatCurrent = new System.Windows.Forms.Label();
            this.lblRippleCurrent = new System.Windows.Forms.Label();
            this.lblStringCurrent = new System.Windows.Forms.Label();
            this.lblAmbientTemperature1Title = new System.Windows.Forms.Label();
            this.lblFloatCurrentTitle = new System.Windows.Forms.Label();
            this.lblRippleCurrentTitle = new System.Windows.Forms.Label();
            this.lblStringCurrentTitle = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.splitContainerInfoAndReadings = new System.Windows.Forms.SplitContainer();
            this.splitContainerInfoAndStatus = new System.Windows.Forms.SplitContainer();
            this.grpSAMInformation.SuspendLayout();
            this.grpHardwareStatus.SuspendLayout();
            this.grpReadings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerInfoAndReadings)).BeginInit();
            this.splitContainerInfoAndReadings.Panel1.SuspendLayout();
            this.splitContainerInfoAndReadings.Panel2.SuspendLayout();
            this.splitContainerInfoAndReadings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerInfoAndStatus)).BeginInit();
            this.splitContainerInfoAndStatus.Panel1.SuspendLayout();
            this.splitContainerInfoAndStatus.Panel2.SuspendLayout();
            this.splitContainerInfoAndStatus.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpSAMInformation
            // 
            this.grpSAMInformation.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.grpSAMInformation.Controls.Add(this.label3);
            this.grpSAMInformation.Controls.Add(this.label5);
            this.grpSAMInformation.Controls.Add(this.label11);
            this.grpSAMInformation.Controls.Add(this.label18);
            this.grpSAMInformation.Controls.Add(this.txtTagID);
            this.grpSAMInformation.Controls.Add(this.lblAddressID);
            this.grpSAMInformation.Controls.Add(this.label32);
            this.grpSAMInformation.Controls.Add(this.lblFlashFirmwareVer);
            this.grpSAMInformation.Controls.Add(this.lblModelNum);
            this.grpSAMInformation.Controls.Add(this.lblHardwareRevision);
            this.grpSAMInformation.Controls.Add(this.lblSerialNum);
            this.grpSAMInformation.Controls.Add(this.label37);
            this.grpSAMInformation.Controls.Add(this.lblBootFirmwareVer);
            this.grpSAMInformation.Controls.Add(this.label39);
            this.grpSAMInformation.Controls.Add(this.label40);
            this.grpSAMInformation.Controls.Add(this.label41);
            this.grpSAMInformation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpSAMInformation.ForeColor = System.Drawing.Color.White;
            this.grpSAMInformation.Location = new System.Drawing.Point(0, 0);
            this.grpSAMInformation.Name = "grpSAMInformation";
            this.grpSAMInformation.Size = new System.Drawing.Size(259, 151);
            this.grpSAMInformation.TabIndex = 0;
            this.grpSAMInformation.TabStop = false;
            this.grpSAMInformation.Text = "Device Information";
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.ForeColor = System.Drawing.Color.White;
            this.label3.Location = new System.Drawing.Point(6, 123);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(124, 13);
            this.label3.TabIndex = 63;
            this.label3.Text = "Tag ID:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(350, 184);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(62, 13);
            this.label5.TabIndex = 18;
            this.label5.Text = "Not Verified";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(350, 162);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(62, 13);
            this.label11.TabIndex = 17;
            this.label11.Text = "Not Verified";
            // 
            // label18
            // 
            this.label18.Location = new System.Drawing.Point(6, 38);
            this.label18.Margin = new System.Windows.Forms.Padding(3);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(124, 13);
            this.label18.TabIndex = 1;
            this.label18.Text = "Serial #:";
            this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtTagID
            // 
            this.txtTagID.Location = new System.Drawing.Point(138, 119);
            this.txtTagID.MaxLength = 30;
            this.txtTagID.Name = "txtTagID";
            this.txtTagID.Size = new System.Drawing.Size(112, 20);
            this.txtTagID.TabIndex = 0;
            // 
            // lblAddressID
            // 
            this.lblAddressID.AutoSize = true;
            this.lblAddressID.BackColor = System.Drawing.Color.Transparent;
            this.lblAddressID.Location = new System.Drawing.Point(134, 87);
            this.lblAddressID.Name = "lblAddressID";
            this.lblAddressID.Size = new System.Drawing.Size(28, 13);
            this.lblAddressID.TabIndex = 11;
            this.lblAddressID.Text = "###";
            // 
            // label32
            // 
            this.label32.Location = new System.Drawing.Point(6, 22);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(124, 13);
            this.label32.TabIndex = 0;
            this.label32.Text = "Model #:";
            this.label32.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblFlashFirmwareVer
            // 
            this.lblFlashFirmwareVer.AutoSize = true;
            this.lblFlashFirmwareVer.BackColor = System.Drawing.Color.Transparent;
            this.lblFlashFirmwareVer.Location = new System.Drawing.Point(134, 71);
            this.lblFlashFirmwareVer.Name = "lblFlashFirmwareVer";
            this.lblFlashFirmwareVer.Size = new System.Drawing.Size(28, 13);
            this.lblFlashFirmwareVer.TabIndex = 10;
            this.lblFlashFirmwareVer.Text = "###";
            // 
            // lblModelNum
            // 
            this.lblModelNum.AutoSize = true;
            this.lblModelNum.BackColor = System.Drawing.Color.Transparent;
            this.lblModelNum.Location = new System.Drawing.Point(134, 23);
            this.lblModelNum.Name = "lblModelNum";
            this.lblModelNum.Size = new System.Drawing.Size(28, 13);
            this.lblModelNum.TabIndex = 6;
            this.lblModelNum.Text = "###";
            // 
            // lblHardwareRevision
            // 
            this.lblHardwareRevision.AutoSize = true;
            this.lblHardwareRevision.BackColor = System.Drawing.Color.Transparent;
            this.lblHardwareRevision.Location = new System.Drawing.Point(134, 103);
            this.lblHardwareRevision.Name = "lblHardwareRevision";
            this.lblHardwareRevision.Size = new System.Drawing.Size(28, 13);
            this.lblHardwareRevision.TabIndex = 9;
            this.lblHardwareRevision.Text = "###";
            // 
            // lblSerialNum
            // 
            this.lblSerialNum.AutoSize = true;
            this.lblSerialNum.BackColor = System.Drawing.Color.Transparent;
            this.lblSerialNum.Location = new System.Drawing.Point(134, 39);
            this.lblSerialNum.Name = "lblSerialNum";
            this.lblSerialNum.Size = new System.Drawing.Size(28, 13);
            this.lblSerialNum.TabIndex = 7;
            this.lblSerialNum.Text = "###";
            // 
            // label37
            // 
            this.label37.Location = new System.Drawing.Point(6, 86);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(124, 13);
            this.label37.TabIndex = 5;
            this.label37.Text = "Address ID:";
            this.label37.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblBootFirmwareVer
            // 
            this.lblBootFirmwareVer.AutoSize = true;
            this.lblBootFirmwareVer.BackColor = System.Drawing.Color.Transparent;
            this.lblBootFirmwareVer.Location = new System.Drawing.Point(134, 55);
            this.lblBootFirmwareVer.Name = "lblBootFirmwareVer";
            this.lblBootFirmwareVer.Size = new System.Drawing.Size(28, 13);
            this.lblBootFirmwareVer.TabIndex = 8;
            this.lblBootFirmwareVer.Text = "###";
            // 
            // label39
            // 
            this.label39.Location = new System.Drawing.Point(6, 70);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(124, 13);
            this.label39.TabIndex = 4;
            this.label39.Text = "Flash Firmware Version:";
            this.label39.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label40
            // 
            this.label40.Location = new System.Drawing.Point(6, 102);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(124, 13);
            this.label40.TabIndex = 3;
            this.label40.Text = "Hardware Revision:";
            this.label40.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label41
            // 
            this.label41.Location = new System.Drawing.Point(6, 54);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(124, 13);
            this.label41.TabIndex = 2;
            this.label41.Text = "Boot Firmware Version:";
            this.label41.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // grpHardwareStatus
            // 
            this.grpHardwareStatus.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.grpHardwareStatus.Controls.Add(this.lstHardwareStatus);
            this.grpHardwareStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpHardwareStatus.ForeColor = System.Drawing.Color.White;
            this.grpHardwareStatus.Location = new System.Drawing.Point(0, 0);
            this.grpHardwareStatus.Name = "grpHardwareStatus";
            this.grpHardwareStatus.Size = new System.Drawing.Size(259, 157);
            this.grpHardwareStatus.TabIndex = 1;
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
            this.lstHardwareStatus.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1,
            listViewItem2,
            listViewItem3});
            this.lstHardwareStatus.Location = new System.Drawing.Point(3, 16);
            this.lstHardwareStatus.Name = "lstHardwareStatus";
            this.lstHardwareStatus.Size = new System.Drawing.Size(253, 138);
            this.lstHardwareStatus.TabIndex = 1;
            this.lstHardwareStatus.UseCompatibleStateImageBehavior = false;
            this.lstHardwareStatus.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Parameter";
            this.columnHeader3.Width = 101;
            // 
            // grpReadings
            // 
            this.grpReadings.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.grpReadings.Controls.Add(this.txtAmbientTemperature2);
            this.grpReadings.Controls.Add(this.txtAmbientTemperature1);
            this.grpReadings.Controls.Add(this.txtFloatCurrent);
            this.grpReadings.Controls.Add(this.txtRippleCurrent);
            this.grpReadings.Controls.Add(this.txtStringCurrent);
            this.grpReadings.Controls.Add(this.lblAmbientTemperature2Result);
            this.grpReadings.Controls.Add(this.lblAmbientTemperature2);
            this.grpReadings.Controls.Add(this.lblAmbientTemperature2Title);
            this.grpReadings.Controls.Add(this.lblAmbientTemperature1Result);
            this.grpReadings.Controls.Add(this.lblFloatCurrentResult);
            this.grpReadings.Controls.Add(this.lblRippleCurrentResult);
            this.grpReadings.Controls.Add(this.lblStringCurrentResult);
            this.grpReadings.Controls.Add(this.lblAmbientTemperature1);
            this.grpReadings.Controls.Add(this.lblFloatCurrent);
            this.grpReadings.Controls.Add(this.lblRippleCurrent);
            this.grpReadings.Controls.Add(this.lblStringCurrent);
            this.grpReadings.Controls.Add(this.lblAmbientTemperature1Title);
            this.grpReadings.Controls.Add(this.lblFloatCurrentTitle);
            this.grpReadings.Controls.Add(this.lblRippleCurrentTitle);
            this.grpReadings.Controls.Add(this.lblStringCurrentTitle);
            this.grpReadings.Controls.Add(this.label4);
            this.grpReadings.Controls.Add(this.label2);
            this.grpReadings.Controls.Add(this.label6);
            this.grpReadings.Controls.Add(this.label7);
            this.grpReadings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpReadings.ForeColor = System.Drawing.Color.White;
            this.grpReadings.Location = new System.Drawing.Point(0, 0);
            this.grpReadings.Name = "grpReadings";
            this.grpReadings.Size = new System.Drawing.Size(487, 312);
            this.grpReadings.TabIndex = 2;
            this.grpReadings.TabStop = false;
            this.grpReadings.Text = "Readings Validation";
            // 
            // txtAmbientTemperature2
            // 
            this.txtAmbientTemperature2.Location = new System.Drawing.Point(308, 172);
            this.txtAmbientTemperature2.MaxLength = 4;
            this.txtAmbientTemperature2.Name = "txtAmbientTemperature2";
            this.txtAmbientTemperature2.Size = new System.Drawing.Size(81, 20);
            this.txtAmbientTemperature2.TabIndex = 7;
            // 
            // txtAmbientTemperature1
            // 
            this.txtAmbientTemperature1.Location = new System.Drawing.Point(308, 146);
            this.txtAmbientTemperature1.MaxLength = 4;
            this.txtAmbientTemperature1.Name = "txtAmbientTemperature1";
            this.txtAmbientTemperature1.Size = new System.Drawing.Size(81, 20);
            this.txtAmbientTemperature1.TabIndex = 6;
            // 
            // txtFloatCurrent
            // 
            this.txtFloatCurrent.Location = new System.Drawing.Point(308, 120);
            this.txtFloatCurrent.MaxLength = 7;
            this.txtFloatCurrent.Name = "txtFloatCurrent";
            this.txtFloatCurrent.Size = new System.Drawing.Size(81, 20);
            this.txtFloatCurrent.TabIndex = 5;
            // 
            // txtRippleCurrent
            // 
            this.txtRippleCurrent.Location = new System.Drawing.Point(308, 94);
            this.txtRippleCurrent.MaxLength = 7;
            this.txtRippleCurrent.Name = "txtRippleCurrent";
            this.txtRippleCurrent.Size = new System.Drawing.Size(81, 20);
            this.txtRippleCurrent.TabIndex = 3;
            // 
            // txtStringCurrent
            // 
            this.txtStringCurrent.Location = new System.Drawing.Point(308, 68);
            this.txtStringCurrent.MaxLength = 7;
            this.txtStringCurrent.Name = "txtStringCurrent";
            this.txtStringCurrent.Size = new System.Drawing.Size(81, 20);
            this.txtStringCurrent.TabIndex = 1;
            // 
            // lblAmbientTemperature2Result
            // 
            this.lblAmbientTemperature2Result.BackColor = System.Drawing.Color.Transparent;
            this.lblAmbientTemperature2Result.Location = new System.Drawing.Point(395, 170);
            this.lblAmbientTemperature2Result.Name = "lblAmbientTemperature2Result";
            this.lblAmbientTemperature2Result.Size = new System.Drawing.Size(81, 22);
            this.lblAmbientTemperature2Result.TabIndex = 141;
            this.lblAmbientTemperature2Result.Text = "Unchecked";
            this.lblAmbientTemperature2Result.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblAmbientTemperature2
            // 
            this.lblAmbientTemperature2.BackColor = System.Drawing.Color.Transparent;
            this.lblAmbientTemperature2.Location = new System.Drawing.Point(200, 170);
            this.lblAmbientTemperature2.Name = "lblAmbientTemperature2";
            this.lblAmbientTemperature2.Size = new System.Drawing.Size(81, 22);
            this.lblAmbientTemperature2.TabIndex = 140;
            this.lblAmbientTemperature2.Text = "0";
            this.lblAmbientTemperature2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblAmbientTemperature2Title
            // 
            this.lblAmbientTemperature2Title.BackColor = System.Drawing.Color.Transparent;
            this.lblAmbientTemperature2Title.Location = new System.Drawing.Point(-11, 170);
            this.lblAmbientTemperature2Title.Name = "lblAmbientTemperature2Title";
            this.lblAmbientTemperature2Title.Size = new System.Drawing.Size(205, 22);
            this.lblAmbientTemperature2Title.TabIndex = 139;
            this.lblAmbientTemperature2Title.Text = "Ambient Temperature #2:";
            this.lblAmbientTemperature2Title.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblAmbientTemperature1Result
            // 
            this.lblAmbientTemperature1Result.BackColor = System.Drawing.Color.Transparent;
            this.lblAmbientTemperature1Result.Location = new System.Drawing.Point(395, 144);
            this.lblAmbientTemperature1Result.Name = "lblAmbientTemperature1Result";
            this.lblAmbientTemperature1Result.Size = new System.Drawing.Size(81, 22);
            this.lblAmbientTemperature1Result.TabIndex = 134;
            this.lblAmbientTemperature1Result.Text = "Unchecked";
            this.lblAmbientTemperature1Result.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblFloatCurrentResult
            // 
            this.lblFloatCurrentResult.BackColor = System.Drawing.Color.Transparent;
            this.lblFloatCurrentResult.Location = new System.Drawing.Point(395, 121);
            this.lblFloatCurrentResult.Name = "lblFloatCurrentResult";
            this.lblFloatCurrentResult.Size = new System.Drawing.Size(81, 22);
            this.lblFloatCurrentResult.TabIndex = 133;
            this.lblFloatCurrentResult.Text = "Unchecked";
            this.lblFloatCurrentResult.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblRippleCurrentResult
            // 
            this.lblRippleCurrentResult.BackColor = System.Drawing.Color.Transparent;
            this.lblRippleCurrentResult.Location = new System.Drawing.Point(395, 95);
            this.lblRippleCurrentResult.Name = "lblRippleCurrentResult";
            this.lblRippleCurrentResult.Size = new System.Drawing.Size(81, 22);
            this.lblRippleCurrentResult.TabIndex = 132;
            this.lblRippleCurrentResult.Text = "Fail";
            this.lblRippleCurrentResult.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblStringCurrentResult
            // 
            this.lblStringCurrentResult.BackColor = System.Drawing.Color.Transparent;
            this.lblStringCurrentResult.Location = new System.Drawing.Point(395, 69);
            this.lblStringCurrentResult.Name = "lblStringCurrentResult";
            this.lblStringCurrentResult.Size = new System.Drawing.Size(81, 22);
            this.lblStringCurrentResult.TabIndex = 131;
            this.lblStringCurrentResult.Text = "Pass";
            this.lblStringCurrentResult.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblAmbientTemperature1
            // 
            this.lblAmbientTemperature1.BackColor = System.Drawing.Color.Transparent;
            this.lblAmbientTemperature1.Location = new System.Drawing.Point(200, 144);
            this.lblAmbientTemperature1.Name = "lblAmbientTemperature1";
            this.lblAmbientTemperature1.Size = new System.Drawing.Size(81, 22);
            this.lblAmbientTemperature1.TabIndex = 130;
            this.lblAmbientTemperature1.Text = "0";
            this.lblAmbientTemperature1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblFloatCurrent
            // 
            this.lblFloatCurrent.BackColor = System.Drawing.Color.Transparent;
            this.lblFloatCurrent.Location = new System.Drawing.Point(200, 121);
            this.lblFloatCurrent.Name = "lblFloatCurrent";
            this.lblFloatCurrent.Size = new System.Drawing.Size(81, 22);
            this.lblFloatCurrent.TabIndex = 129;
            this.lblFloatCurrent.Text = "0 mA DC";
            this.lblFloatCurrent.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblRippleCurrent
            // 
            this.lblRippleCurrent.BackColor = System.Drawing.Color.Transparent;
            this.lblRippleCurrent.Location = new System.Drawing.Point(200, 95);
            this.lblRippleCurrent.Name = "lblRippleCurrent";
            this.lblRippleCurrent.Size = new System.Drawing.Size(81, 22);
            this.lblRippleCurrent.TabIndex = 128;
            this.lblRippleCurrent.Text = "0 Amps AC";
            this.lblRippleCurrent.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblStringCurrent
            // 
            this.lblStringCurrent.BackColor = System.Drawing.Color.Transparent;
            this.lblStringCurrent.Location = new System.Drawing.Point(200, 69);
            this.lblStringCurrent.Name = "lblStringCurrent";
            this.lblStringCurrent.Size = new System.Drawing.Size(81, 22);
            this.lblStringCurrent.TabIndex = 127;
            this.lblStringCurrent.Text = "0 Amps DC";
            this.lblStringCurrent.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblAmbientTemperature1Title
            // 
            this.lblAmbientTemperature1Title.BackColor = System.Drawing.Color.Transparent;
            this.lblAmbientTemperature1Title.Location = new System.Drawing.Point(-11, 144);
            this.lblAmbientTemperature1Title.Name = "lblAmbientTemperature1Title";
            this.lblAmbientTemperature1Title.Size = new System.Drawing.Size(205, 22);
            this.lblAmbientTemperature1Title.TabIndex = 119;
            this.lblAmbientTemperature1Title.Text = "Ambient Temperature #1:";
            this.lblAmbientTemperature1Title.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblFloatCurrentTitle
            // 
            this.lblFloatCurrentTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblFloatCurrentTitle.Location = new System.Drawing.Point(-12, 119);
            this.lblFloatCurrentTitle.Name = "lblFloatCurrentTitle";
            this.lblFloatCurrentTitle.Size = new System.Drawing.Size(205, 22);
            this.lblFloatCurrentTitle.TabIndex = 118;
            this.lblFloatCurrentTitle.Text = "Float Current:";
            this.lblFloatCurrentTitle.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblRippleCurrentTitle
            // 
            this.lblRippleCurrentTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblRippleCurrentTitle.Location = new System.Drawing.Point(-11, 92);
            this.lblRippleCurrentTitle.Name = "lblRippleCurrentTitle";
            this.lblRippleCurrentTitle.Size = new System.Drawing.Size(205, 22);
            this.lblRippleCurrentTitle.TabIndex = 117;
            this.lblRippleCurrentTitle.Text = "Ripple Current:";
            this.lblRippleCurrentTitle.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblStringCurrentTitle
            // 
            this.lblStringCurrentTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblStringCurrentTitle.Location = new System.Drawing.Point(-12, 68);
            this.lblStringCurrentTitle.Name = "lblStringCurrentTitle";
            this.lblStringCurrentTitle.Size = new System.Drawing.Size(205, 22);
            this.lblStringCurrentTitle.TabIndex = 116;
            this.lblStringCurrentTitle.Text = "String Current:";
            this.lblStringCurrentTitle.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.Gray;
            this.label4.ForeColor = System.Drawing.Color.White;
            this.label4.Location = new System.Drawing.Point(395, 22);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(81, 35);
            this.label4.TabIndex = 113;
            this.label4.Text = "Validation\r\nResults";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Gray;
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(308, 22);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(81, 35);
            this.label2.TabIndex = 112;
            this.label2.Text = "Actual Input to Device";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label6
            // 
            this.label6.BackColor = System.Drawing.Color.Gray;
            this.label6.ForeColor = System.Drawing.Color.White;
            this.label6.Location = new System.Drawing.Point(200, 22);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(102, 35);
            this.label6.TabIndex = 111;
            this.label6.Text = "System Parameter Readings";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label7
            // 
            this.label7.BackColor = System.Drawing.Color.Gray;
            this.label7.ForeColor = System.Drawing.Color.White;
            this.label7.Location = new System.Drawing.Point(8, 22);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(186, 35);
            this.label7.TabIndex = 110;
            this.label7.Text = "Parameter";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // splitContainerInfoAndReadings
            // 
            this.splitContainerInfoAndReadings.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.splitContainerInfoAndReadings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerInfoAndReadings.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainerInfoAndReadings.Location = new System.Drawing.Point(0, 0);
            this.splitContainerInfoAndReadings.Name = "splitContainerInfoAndReadings";
            // 
            // splitContainerInfoAndReadings.Panel1
            // 
            this.splitContainerInfoAndReadings.Panel1.Controls.Add(this.splitContainerInfoAndStatus);
            // 
            // splitContainerInfoAndReadings.Panel2
            // 
            this.splitContainerInfoAndReadings.Panel2.Controls.Add(this.grpReadings);
            this.splitContainerInfoAndReadings.Size = new System.Drawing.Size(750, 312);
            this.splitContainerInfoAndReadings.SplitterDistance = 259;
            this.splitContainerInfoAndReadings.TabIndex = 3;
            // 
            // splitContainerInfoAndStatus
            // 
            this.splitContainerInfoAndStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerInfoAndStatus.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainerInfoAndStatus.Location = new System.Drawing.Point(0, 0);
            this.splitContainerInfoAndStatus.Name = "splitContainerInfoAndStatus";
            this.splitContainerInfoAndStatus.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainerInfoAndStatus.Panel1
            // 
            this.splitContainerInfoAndStatus.Panel1.Controls.Add(this.grpSAMInformation);
            // 
            // splitContainerInfoAndStatus.Panel2
            // 
            this.splitContainerInfoAndStatus.Panel2.Controls.Add(this.grpHardwareStatus);
            this.splitContainerInfoAndStatus.Size = new System.Drawing.Size(259, 312);
            this.splitContainerInfoAndStatus.SplitterDistance = 151;
            this.splitContainerInfoAndStatus.TabIndex = 0;
            // 
            // Startup_ValidateSAM
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.Controls.Add(this.splitContainerInfoAndReadings);
            this.ForeColor = System.Drawing.Color.White;
            this.Name = "Startup_ValidateSAM";
            this.Size = new System.Drawing.Size(750, 312);
            this.grpSAMInformation.ResumeLayout(false);
            this.grpSAMInformation.PerformLayout();
            this.grpHardwareStatus.ResumeLayout(false);
            this.grpReadings.ResumeLayout(false);
            this.grpReadings.PerformLayout();
            this.splitContainerInfoAndReadings.Panel1.ResumeLayout(false);
            this.splitContainerInfoAndReadings.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerInfoAndReadings)).EndInit();
            this.splitContainerInfoAndReadings.ResumeLayout(false);
            this.splitContainerInfoAndStatus.Panel1.ResumeLayout(false);
            this.splitContainerInfoAndStatus.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerInfoAndStatus)).EndInit();
            this.splitContainerInfoAndStatus.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox grpSAMInformation;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TextBox txtTagID;
        private System.Windows.Forms.Label lblAddressID;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.Label lblFlashFirmwareVer;
        private System.Windows.Forms.Label lblModelNum;
        private System.Windows.Forms.Label lblHardwareRevision;
        private System.Windows.Forms.Label lblSerialNum;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.Label lblBootFirmwareVer;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.Label label41;
        private System.Windows.Forms.GroupBox grpHardwareStatus;
        private System.Windows.Forms.GroupBox grpReadings;
        private System.Windows.Forms.Label lblAmbientTemperature1Result;
        private System.Windows.Forms.Label lblFloatCurrentResult;
        private System.Windows.Forms.Label lblRippleCurrentResult;
        private System.Windows.Forms.Label lblStringCurrentResult;
        private System.Windows.Forms.Label lblAmbientTemperature1;
        private System.Windows.Forms.Label lblFloatCurrent;
        private System.Windows.Forms.Label lblRippleCurrent;
        private System.Windows.Forms.Label lblStringCurrent;
        private System.Windows.Forms.Label lblAmbientTemperature1Title;
        private System.Windows.Forms.Label lblFloatCurrentTitle;
        private System.Windows.Forms.Label lblRippleCurrentTitle;
        private System.Windows.Forms.Label lblStringCurrentTitle;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label lblAmbientTemperature2Result;
        private System.Windows.Forms.Label lblAmbientTemperature2;
        private System.Windows.Forms.Label lblAmbientTemperature2Title;
        private System.Windows.Forms.TextBox txtAmbientTemperature2;
        private System.Windows.Forms.TextBox txtAmbientTemperature1;
        private System.Windows.Forms.TextBox txtFloatCurrent;
        private System.Windows.Forms.TextBox txtRippleCurrent;
        private System.Windows.Forms.TextBox txtStringCurrent;
        private System.Windows.Forms.ListView lstHardwareStatus;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.SplitContainer splitContainerInfoAndReadings;
        private System.Windows.Forms.SplitContainer splitContainerInfoAndStatus;
    }
}
