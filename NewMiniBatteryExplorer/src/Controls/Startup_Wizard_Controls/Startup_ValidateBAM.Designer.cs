namespace NewMiniBatteryExplorer.Controls.Startup_Wizard_Controls
{
    partial class Startup_ValidateBAM
    {
        private System.ComponentModel.IContainer components = null;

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
            this.grpBAMInformation = new System.Windows.Forms.GroupBox();
            this.txtTagID = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label32 = new System.Windows.Forms.Label();
            this.lblModelNum = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.lblSerialNum = new System.Windows.Forms.Label();
            this.label41 = new System.Windows.Forms.Label();
            this.lblBootFirmwareVer = new System.Windows.Forms.Label();
            this.label39 = new System.Windows.Forms.Label();
            this.lblFlashFirmwareVer = new System.Windows.Forms.Label();
            this.label37 = new System.Windows.Forms.Label();
            this.lblAddressID = new System.Windows.Forms.Label();
            this.label40 = new System.Windows.Forms.Label();
            this.lblHardwareRevision = new System.Windows.Forms.Label();
            this.grpCellValidation = new System.Windows.Forms.GroupBox();
            this.chkActualCellsMonitored = new System.Windows.Forms.CheckBox();
            this.chkTotalCellCount = new System.Windows.Forms.CheckBox();
            this.chkDetectedCellVoltage = new System.Windows.Forms.CheckBox();
            this.chkLastResistanceTestResults = new System.Windows.Forms.CheckBox();
            this.grpReadings = new System.Windows.Forms.GroupBox();
            this.lblHeadParameter = new System.Windows.Forms.Label();
            this.lblHeadCell = new System.Windows.Forms.Label();
            this.lblHeadReading = new System.Windows.Forms.Label();
            this.lblHeadUser = new System.Windows.Forms.Label();
            this.lblHeadResult = new System.Windows.Forms.Label();
            this.lblCellVoltageTitle = new System.Windows.Forms.Label();
            this.cboCellVoltage = new System.Windows.Forms.ComboBox();
            this.lblCellVoltage = new System.Windows.Forms.Label();
            this.txtCellVoltage = new System.Windows.Forms.TextBox();
            this.lblCellVoltageResult = new System.Windows.Forms.Label();
            this.lblCellTemperatureTitle = new System.Windows.Forms.Label();
            this.cboCellTemperature = new System.Windows.Forms.ComboBox();
            this.lblCellTemperature = new System.Windows.Forms.Label();
            this.txtCellTemperature = new System.Windows.Forms.TextBox();
            this.lblCellTemperatureResult = new System.Windows.Forms.Label();
            this.lblITVoltageTitle = new System.Windows.Forms.Label();
            this.cboITVoltage = new System.Windows.Forms.ComboBox();
            this.lblITVoltage = new System.Windows.Forms.Label();
            this.txtITVoltage = new System.Windows.Forms.TextBox();
            this.lblITVoltageResult = new System.Windows.Forms.Label();
            this.lblICVoltageTitle = new System.Windows.Forms.Label();
            this.cboICVoltage = new System.Windows.Forms.ComboBox();
            this.lblICVoltage = new System.Windows.Forms.Label();
            this.txtICVoltage = new System.Windows.Forms.TextBox();
            this.lblICVoltageResult = new System.Windows.Forms.Label();
            this.startup_ResistanceTest1 = new NewMiniBatteryExplorer.Controls.Startup_Wizard_Controls.Startup_ResistanceTest();
            this.grpBAMInformation.SuspendLayout();
            this.grpCellValidation.SuspendLayout();
            this.grpReadings.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpBAMInformation
            // 
            this.grpBAMInformation.Controls.Add(this.label32);
            this.grpBAMInformation.Controls.Add(this.lblModelNum);
            this.grpBAMInformation.Controls.Add(this.label18);
            this.grpBAMInformation.Controls.Add(this.lblSerialNum);
            this.grpBAMInformation.Controls.Add(this.label41);
            this.grpBAMInformation.Controls.Add(this.lblBootFirmwareVer);
            this.grpBAMInformation.Controls.Add(this.label39);
            this.grpBAMInformation.Controls.Add(this.lblFlashFirmwareVer);
            this.grpBAMInformation.Controls.Add(this.label37);
            this.grpBAMInformation.Controls.Add(this.lblAddressID);
            this.grpBAMInformation.Controls.Add(this.label40);
            this.grpBAMInformation.Controls.Add(this.lblHardwareRevision);
            this.grpBAMInformation.Controls.Add(this.label3);
            this.grpBAMInformation.Controls.Add(this.txtTagID);
            this.grpBAMInformation.ForeColor = System.Drawing.Color.White;
            this.grpBAMInformation.Location = new System.Drawing.Point(0, 0);
            this.grpBAMInformation.Name = "grpBAMInformation";
            this.grpBAMInformation.Size = new System.Drawing.Size(259, 151);
            this.grpBAMInformation.TabStop = false;
            this.grpBAMInformation.Text = "Device Information";
            // 
            // label32
            // 
            this.label32.Location = new System.Drawing.Point(6, 22);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(124, 13);
            this.label32.Text = "Model #:";
            // 
            // lblModelNum
            // 
            this.lblModelNum.Location = new System.Drawing.Point(134, 22);
            this.lblModelNum.Name = "lblModelNum";
            this.lblModelNum.Size = new System.Drawing.Size(120, 13);
            this.lblModelNum.Text = "###";
            // 
            // label18
            // 
            this.label18.Location = new System.Drawing.Point(6, 38);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(124, 13);
            this.label18.Text = "Serial #:";
            // 
            // lblSerialNum
            // 
            this.lblSerialNum.Location = new System.Drawing.Point(134, 38);
            this.lblSerialNum.Name = "lblSerialNum";
            this.lblSerialNum.Size = new System.Drawing.Size(120, 13);
            this.lblSerialNum.Text = "###";
            // 
            // label41
            // 
            this.label41.Location = new System.Drawing.Point(6, 54);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(124, 13);
            this.label41.Text = "Boot Firmware Version:";
            // 
            // lblBootFirmwareVer
            // 
            this.lblBootFirmwareVer.Location = new System.Drawing.Point(134, 54);
            this.lblBootFirmwareVer.Name = "lblBootFirmwareVer";
            this.lblBootFirmwareVer.Size = new System.Drawing.Size(120, 13);
            this.lblBootFirmwareVer.Text = "###";
            // 
            // label39
            // 
            this.label39.Location = new System.Drawing.Point(6, 70);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(124, 13);
            this.label39.Text = "Flash Firmware Version:";
            // 
            // lblFlashFirmwareVer
            // 
            this.lblFlashFirmwareVer.Location = new System.Drawing.Point(134, 70);
            this.lblFlashFirmwareVer.Name = "lblFlashFirmwareVer";
            this.lblFlashFirmwareVer.Size = new System.Drawing.Size(120, 13);
            this.lblFlashFirmwareVer.Text = "###";
            // 
            // label37
            // 
            this.label37.Location = new System.Drawing.Point(6, 86);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(124, 13);
            this.label37.Text = "Address ID:";
            // 
            // lblAddressID
            // 
            this.lblAddressID.Location = new System.Drawing.Point(134, 86);
            this.lblAddressID.Name = "lblAddressID";
            this.lblAddressID.Size = new System.Drawing.Size(120, 13);
            this.lblAddressID.Text = "###";
            // 
            // label40
            // 
            this.label40.Location = new System.Drawing.Point(6, 102);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(124, 13);
            this.label40.Text = "Hardware Revision:";
            // 
            // lblHardwareRevision
            // 
            this.lblHardwareRevision.Location = new System.Drawing.Point(134, 102);
            this.lblHardwareRevision.Name = "lblHardwareRevision";
            this.lblHardwareRevision.Size = new System.Drawing.Size(120, 13);
            this.lblHardwareRevision.Text = "###";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(6, 123);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(124, 13);
            this.label3.Text = "Tag ID:";
            // 
            // txtTagID
            // 
            this.txtTagID.Location = new System.Drawing.Point(138, 119);
            this.txtTagID.Name = "txtTagID";
            this.txtTagID.Size = new System.Drawing.Size(112, 20);
            this.txtTagID.TabIndex = 1;
            // 
            // grpCellValidation
            // 
            this.grpCellValidation.Controls.Add(this.chkActualCellsMonitored);
            this.grpCellValidation.Controls.Add(this.chkTotalCellCount);
            this.grpCellValidation.Controls.Add(this.chkDetectedCellVoltage);
            this.grpCellValidation.Controls.Add(this.chkLastResistanceTestResults);
            this.grpCellValidation.ForeColor = System.Drawing.Color.White;
            this.grpCellValidation.Location = new System.Drawing.Point(0, 155);
            this.grpCellValidation.Name = "grpCellValidation";
            this.grpCellValidation.Size = new System.Drawing.Size(259, 125);
            this.grpCellValidation.TabStop = false;
            this.grpCellValidation.Text = "Cell Validation";
            // 
            // chkActualCellsMonitored
            // 
            this.chkActualCellsMonitored.Location = new System.Drawing.Point(8, 20);
            this.chkActualCellsMonitored.Name = "chkActualCellsMonitored";
            this.chkActualCellsMonitored.Size = new System.Drawing.Size(245, 20);
            this.chkActualCellsMonitored.TabIndex = 2;
            this.chkActualCellsMonitored.Text = "Actual cells/jars monitored";
            // 
            // chkTotalCellCount
            // 
            this.chkTotalCellCount.Location = new System.Drawing.Point(8, 45);
            this.chkTotalCellCount.Name = "chkTotalCellCount";
            this.chkTotalCellCount.Size = new System.Drawing.Size(245, 20);
            this.chkTotalCellCount.TabIndex = 3;
            this.chkTotalCellCount.Text = "Total cell/jar count";
            // 
            // chkDetectedCellVoltage
            // 
            this.chkDetectedCellVoltage.Location = new System.Drawing.Point(8, 70);
            this.chkDetectedCellVoltage.Name = "chkDetectedCellVoltage";
            this.chkDetectedCellVoltage.Size = new System.Drawing.Size(245, 20);
            this.chkDetectedCellVoltage.TabIndex = 4;
            this.chkDetectedCellVoltage.Text = "Detected cell/jar voltage";
            // 
            // chkLastResistanceTestResults
            // 
            this.chkLastResistanceTestResults.Location = new System.Drawing.Point(8, 95);
            this.chkLastResistanceTestResults.Name = "chkLastResistanceTestResults";
            this.chkLastResistanceTestResults.Size = new System.Drawing.Size(245, 20);
            this.chkLastResistanceTestResults.TabIndex = 5;
            this.chkLastResistanceTestResults.Text = "Last resistance test results verified";
            // 
            // grpReadings
            // 
            this.grpReadings.Controls.Add(this.lblHeadParameter);
            this.grpReadings.Controls.Add(this.lblHeadCell);
            this.grpReadings.Controls.Add(this.lblHeadReading);
            this.grpReadings.Controls.Add(this.lblHeadUser);
            this.grpReadings.Controls.Add(this.lblHeadResult);
            this.grpReadings.Controls.Add(this.lblCellVoltageTitle);
            this.grpReadings.Controls.Add(this.cboCellVoltage);
            this.grpReadings.Controls.Add(this.lblCellVoltage);
            this.grpReadings.Controls.Add(this.txtCellVoltage);
            this.grpReadings.Controls.Add(this.lblCellVoltageResult);
            this.grpReadings.Controls.Add(this.lblCellTemperatureTitle);
            this.grpReadings.Controls.Add(this.cboCellTemperature);
            this.grpReadings.Controls.Add(this.lblCellTemperature);
            this.grpReadings.Controls.Add(this.txtCellTemperature);
            this.grpReadings.Controls.Add(this.lblCellTemperatureResult);
            this.grpReadings.Controls.Add(this.lblITVoltageTitle);
            this.grpReadings.Controls.Add(this.cboITVoltage);
            this.grpReadings.Controls.Add(this.lblITVoltage);
            this.grpReadings.Controls.Add(this.txtITVoltage);
            this.grpReadings.Controls.Add(this.lblITVoltageResult);
            this.grpReadings.Controls.Add(this.lblICVoltageTitle);
            this.grpReadings.Controls.Add(this.cboICVoltage);
            this.grpReadings.Controls.Add(this.lblICVoltage);
            this.grpReadings.Controls.Add(this.txtICVoltage);
            this.grpReadings.Controls.Add(this.lblICVoltageResult);
            this.grpReadings.ForeColor = System.Drawing.Color.White;
            this.grpReadings.Location = new System.Drawing.Point(265, 0);
            this.grpReadings.Name = "grpReadings";
            this.grpReadings.Size = new System.Drawing.Size(570, 140);
            this.grpReadings.TabStop = false;
            this.grpReadings.Text = "Readings Validation";
            // 
            // lblHeadParameter
            // 
            this.lblHeadParameter.Location = new System.Drawing.Point(6, 18);
            this.lblHeadParameter.Name = "lblHeadParameter";
            this.lblHeadParameter.Size = new System.Drawing.Size(90, 13);
            this.lblHeadParameter.Text = "Parameter";
            // 
            // lblHeadCell
            // 
            this.lblHeadCell.Location = new System.Drawing.Point(150, 18);
            this.lblHeadCell.Name = "lblHeadCell";
            this.lblHeadCell.Size = new System.Drawing.Size(90, 13);
            this.lblHeadCell.Text = "Cell/Jar #";
            // 
            // lblHeadReading
            // 
            this.lblHeadReading.Location = new System.Drawing.Point(230, 18);
            this.lblHeadReading.Name = "lblHeadReading";
            this.lblHeadReading.Size = new System.Drawing.Size(90, 13);
            this.lblHeadReading.Text = "Reading";
            // 
            // lblHeadUser
            // 
            this.lblHeadUser.Location = new System.Drawing.Point(340, 18);
            this.lblHeadUser.Name = "lblHeadUser";
            this.lblHeadUser.Size = new System.Drawing.Size(90, 13);
            this.lblHeadUser.Text = "Actual Input";
            // 
            // lblHeadResult
            // 
            this.lblHeadResult.Location = new System.Drawing.Point(440, 18);
            this.lblHeadResult.Name = "lblHeadResult";
            this.lblHeadResult.Size = new System.Drawing.Size(90, 13);
            this.lblHeadResult.Text = "Result";
            // 
            // lblCellVoltageTitle
            // 
            this.lblCellVoltageTitle.Location = new System.Drawing.Point(6, 39);
            this.lblCellVoltageTitle.Name = "lblCellVoltageTitle";
            this.lblCellVoltageTitle.Size = new System.Drawing.Size(140, 13);
            this.lblCellVoltageTitle.Text = "Cell/Jar Voltage";
            // 
            // cboCellVoltage
            // 
            this.cboCellVoltage.Location = new System.Drawing.Point(150, 36);
            this.cboCellVoltage.Name = "cboCellVoltage";
            this.cboCellVoltage.Size = new System.Drawing.Size(70, 21);
            this.cboCellVoltage.TabIndex = 10;
            this.cboCellVoltage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // lblCellVoltage
            // 
            this.lblCellVoltage.Location = new System.Drawing.Point(230, 39);
            this.lblCellVoltage.Name = "lblCellVoltage";
            this.lblCellVoltage.Size = new System.Drawing.Size(105, 13);
            this.lblCellVoltage.Text = "###";
            // 
            // txtCellVoltage
            // 
            this.txtCellVoltage.Location = new System.Drawing.Point(340, 36);
            this.txtCellVoltage.Name = "txtCellVoltage";
            this.txtCellVoltage.Size = new System.Drawing.Size(90, 20);
            this.txtCellVoltage.TabIndex = 11;
            // 
            // lblCellVoltageResult
            // 
            this.lblCellVoltageResult.Location = new System.Drawing.Point(440, 39);
            this.lblCellVoltageResult.Name = "lblCellVoltageResult";
            this.lblCellVoltageResult.Size = new System.Drawing.Size(100, 13);
            this.lblCellVoltageResult.Text = "Unchecked";
            // 
            // lblCellTemperatureTitle
            // 
            this.lblCellTemperatureTitle.Location = new System.Drawing.Point(6, 64);
            this.lblCellTemperatureTitle.Name = "lblCellTemperatureTitle";
            this.lblCellTemperatureTitle.Size = new System.Drawing.Size(140, 13);
            this.lblCellTemperatureTitle.Text = "Cell/Jar Temperature";
            // 
            // cboCellTemperature
            // 
            this.cboCellTemperature.Location = new System.Drawing.Point(150, 61);
            this.cboCellTemperature.Name = "cboCellTemperature";
            this.cboCellTemperature.Size = new System.Drawing.Size(70, 21);
            this.cboCellTemperature.TabIndex = 12;
            this.cboCellTemperature.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // lblCellTemperature
            // 
            this.lblCellTemperature.Location = new System.Drawing.Point(230, 64);
            this.lblCellTemperature.Name = "lblCellTemperature";
            this.lblCellTemperature.Size = new System.Drawing.Size(105, 13);
            this.lblCellTemperature.Text = "###";
            // 
            // txtCellTemperature
            // 
            this.txtCellTemperature.Location = new System.Drawing.Point(340, 61);
            this.txtCellTemperature.Name = "txtCellTemperature";
            this.txtCellTemperature.Size = new System.Drawing.Size(90, 20);
            this.txtCellTemperature.TabIndex = 13;
            // 
            // lblCellTemperatureResult
            // 
            this.lblCellTemperatureResult.Location = new System.Drawing.Point(440, 64);
            this.lblCellTemperatureResult.Name = "lblCellTemperatureResult";
            this.lblCellTemperatureResult.Size = new System.Drawing.Size(100, 13);
            this.lblCellTemperatureResult.Text = "Unchecked";
            // 
            // lblITVoltageTitle
            // 
            this.lblITVoltageTitle.Location = new System.Drawing.Point(6, 89);
            this.lblITVoltageTitle.Name = "lblITVoltageTitle";
            this.lblITVoltageTitle.Size = new System.Drawing.Size(140, 13);
            this.lblITVoltageTitle.Text = "Intertier Voltage";
            // 
            // cboITVoltage
            // 
            this.cboITVoltage.Location = new System.Drawing.Point(150, 86);
            this.cboITVoltage.Name = "cboITVoltage";
            this.cboITVoltage.Size = new System.Drawing.Size(70, 21);
            this.cboITVoltage.TabIndex = 14;
            this.cboITVoltage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // lblITVoltage
            // 
            this.lblITVoltage.Location = new System.Drawing.Point(230, 89);
            this.lblITVoltage.Name = "lblITVoltage";
            this.lblITVoltage.Size = new System.Drawing.Size(105, 13);
            this.lblITVoltage.Text = "###";
            // 
            // txtITVoltage
            // 
            this.txtITVoltage.Location = new System.Drawing.Point(340, 86);
            this.txtITVoltage.Name = "txtITVoltage";
            this.txtITVoltage.Size = new System.Drawing.Size(90, 20);
            this.txtITVoltage.TabIndex = 15;
            // 
            // lblITVoltageResult
            // 
            this.lblITVoltageResult.Location = new System.Drawing.Point(440, 89);
            this.lblITVoltageResult.Name = "lblITVoltageResult";
            this.lblITVoltageResult.Size = new System.Drawing.Size(100, 13);
            this.lblITVoltageResult.Text = "Unchecked";
            // 
            // lblICVoltageTitle
            // 
            this.lblICVoltageTitle.Location = new System.Drawing.Point(6, 114);
            this.lblICVoltageTitle.Name = "lblICVoltageTitle";
            this.lblICVoltageTitle.Size = new System.Drawing.Size(140, 13);
            this.lblICVoltageTitle.Text = "Intercell Voltage";
            // 
            // cboICVoltage
            // 
            this.cboICVoltage.Location = new System.Drawing.Point(150, 111);
            this.cboICVoltage.Name = "cboICVoltage";
            this.cboICVoltage.Size = new System.Drawing.Size(70, 21);
            this.cboICVoltage.TabIndex = 16;
            this.cboICVoltage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // lblICVoltage
            // 
            this.lblICVoltage.Location = new System.Drawing.Point(230, 114);
            this.lblICVoltage.Name = "lblICVoltage";
            this.lblICVoltage.Size = new System.Drawing.Size(105, 13);
            this.lblICVoltage.Text = "###";
            // 
            // txtICVoltage
            // 
            this.txtICVoltage.Location = new System.Drawing.Point(340, 111);
            this.txtICVoltage.Name = "txtICVoltage";
            this.txtICVoltage.Size = new System.Drawing.Size(90, 20);
            this.txtICVoltage.TabIndex = 17;
            // 
            // lblICVoltageResult
            // 
            this.lblICVoltageResult.Location = new System.Drawing.Point(440, 114);
            this.lblICVoltageResult.Name = "lblICVoltageResult";
            this.lblICVoltageResult.Size = new System.Drawing.Size(100, 13);
            this.lblICVoltageResult.Text = "Unchecked";
            // 
            // startup_ResistanceTest1
            // 
            this.startup_ResistanceTest1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.startup_ResistanceTest1.ForeColor = System.Drawing.Color.White;
            this.startup_ResistanceTest1.Location = new System.Drawing.Point(265, 145);
            this.startup_ResistanceTest1.Name = "startup_ResistanceTest1";
            this.startup_ResistanceTest1.Size = new System.Drawing.Size(570, 222);
            this.startup_ResistanceTest1.TabIndex = 20;
            // 
            // Startup_ValidateBAM
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.Controls.Add(this.grpBAMInformation);
            this.Controls.Add(this.grpCellValidation);
            this.Controls.Add(this.grpReadings);
            this.Controls.Add(this.startup_ResistanceTest1);
            this.ForeColor = System.Drawing.Color.White;
            this.Name = "Startup_ValidateBAM";
            this.Size = new System.Drawing.Size(840, 372);
            this.grpBAMInformation.ResumeLayout(false);
            this.grpBAMInformation.PerformLayout();
            this.grpCellValidation.ResumeLayout(false);
            this.grpCellValidation.PerformLayout();
            this.grpReadings.ResumeLayout(false);
            this.grpReadings.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox grpBAMInformation;
        private System.Windows.Forms.TextBox txtTagID;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.Label lblModelNum;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label lblSerialNum;
        private System.Windows.Forms.Label label41;
        private System.Windows.Forms.Label lblBootFirmwareVer;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.Label lblFlashFirmwareVer;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.Label lblAddressID;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.Label lblHardwareRevision;
        private System.Windows.Forms.GroupBox grpCellValidation;
        private System.Windows.Forms.CheckBox chkActualCellsMonitored;
        private System.Windows.Forms.CheckBox chkTotalCellCount;
        private System.Windows.Forms.CheckBox chkDetectedCellVoltage;
        private System.Windows.Forms.CheckBox chkLastResistanceTestResults;
        private System.Windows.Forms.GroupBox grpReadings;
        private System.Windows.Forms.Label lblHeadParameter;
        private System.Windows.Forms.Label lblHeadCell;
        private System.Windows.Forms.Label lblHeadReading;
        private System.Windows.Forms.Label lblHeadUser;
        private System.Windows.Forms.Label lblHeadResult;
        private System.Windows.Forms.Label lblCellVoltageTitle;
        private System.Windows.Forms.ComboBox cboCellVoltage;
        private System.Windows.Forms.Label lblCellVoltage;
        private System.Windows.Forms.TextBox txtCellVoltage;
        private System.Windows.Forms.Label lblCellVoltageResult;
        private System.Windows.Forms.Label lblCellTemperatureTitle;
        private System.Windows.Forms.ComboBox cboCellTemperature;
        private System.Windows.Forms.Label lblCellTemperature;
        private System.Windows.Forms.TextBox txtCellTemperature;
        private System.Windows.Forms.Label lblCellTemperatureResult;
        private System.Windows.Forms.Label lblITVoltageTitle;
        private System.Windows.Forms.ComboBox cboITVoltage;
        private System.Windows.Forms.Label lblITVoltage;
        private System.Windows.Forms.TextBox txtITVoltage;
        private System.Windows.Forms.Label lblITVoltageResult;
        private System.Windows.Forms.Label lblICVoltageTitle;
        private System.Windows.Forms.ComboBox cboICVoltage;
        private System.Windows.Forms.Label lblICVoltage;
        private System.Windows.Forms.TextBox txtICVoltage;
        private System.Windows.Forms.Label lblICVoltageResult;
        private NewMiniBatteryExplorer.Controls.Startup_Wizard_Controls.Startup_ResistanceTest startup_ResistanceTest1;
    }
}
