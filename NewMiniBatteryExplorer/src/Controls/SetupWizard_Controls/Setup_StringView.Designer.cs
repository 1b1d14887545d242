namespace NewMiniBatteryExplorer.Controls.SetupWizard_Controls
{
	partial class Setup_StringView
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
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.cbVoltageMeasurementPoint = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.lblDataFileVersion = new System.Windows.Forms.Label();
			this.cboCellModelNumber = new System.Windows.Forms.ComboBox();
			this.cboCellManufacturer = new System.Windows.Forms.ComboBox();
			this.txtCellResistance = new System.Windows.Forms.TextBox();
			this.txtCellCapacity = new System.Windows.Forms.TextBox();
			this.label82 = new System.Windows.Forms.Label();
			this.label36 = new System.Windows.Forms.Label();
			this.label34 = new System.Windows.Forms.Label();
			this.txtNumMeasurementPoints = new System.Windows.Forms.TextBox();
			this.textBox39 = new System.Windows.Forms.TextBox();
			this.label72 = new System.Windows.Forms.Label();
			this.label73 = new System.Windows.Forms.Label();
			this.dteInstallationDate = new System.Windows.Forms.DateTimePicker();
			this.label75 = new System.Windows.Forms.Label();
			this.txtStringName = new System.Windows.Forms.TextBox();
			this.label76 = new System.Windows.Forms.Label();
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.groupBox5.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.cbVoltageMeasurementPoint);
			this.groupBox5.Controls.Add(this.label3);
			this.groupBox5.Controls.Add(this.label1);
			this.groupBox5.Controls.Add(this.label2);
			this.groupBox5.Controls.Add(this.label10);
			this.groupBox5.Controls.Add(this.lblDataFileVersion);
			this.groupBox5.Controls.Add(this.cboCellModelNumber);
			this.groupBox5.Controls.Add(this.cboCellManufacturer);
			this.groupBox5.Controls.Add(this.txtCellResistance);
			this.groupBox5.Controls.Add(this.txtCellCapacity);
			this.groupBox5.Controls.Add(this.label82);
			this.groupBox5.Controls.Add(this.label36);
			this.groupBox5.Controls.Add(this.label34);
			this.groupBox5.Controls.Add(this.txtNumMeasurementPoints);
			this.groupBox5.Controls.Add(this.textBox39);
			this.groupBox5.Controls.Add(this.label72);
			this.groupBox5.Controls.Add(this.label73);
			this.groupBox5.Controls.Add(this.dteInstallationDate);
			this.groupBox5.Controls.Add(this.label75);
			this.groupBox5.Controls.Add(this.txtStringName);
			this.groupBox5.Controls.Add(this.label76);
			this.groupBox5.ForeColor = System.Drawing.Color.White;
			this.groupBox5.Location = new System.Drawing.Point(13, 15);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(386, 371);
			this.groupBox5.TabIndex = 54;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "String Configuration";
			// 
			// cbVoltageMeasurementPoint
			// 
			this.cbVoltageMeasurementPoint.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbVoltageMeasurementPoint.FormattingEnabled = true;
			this.cbVoltageMeasurementPoint.Items.AddRange(new object[] {
			"2",
			"4",
			"6",
			"8",
			"12",
			"16"});
			this.cbVoltageMeasurementPoint.Location = new System.Drawing.Point(145, 295);
			this.cbVoltageMeasurementPoint.Name = "cbVoltageMeasurementPoint";
			this.cbVoltageMeasurementPoint.Size = new System.Drawing.Size(66, 21);
			this.cbVoltageMeasurementPoint.TabIndex = 47;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label3.ForeColor = System.Drawing.Color.White;
			this.label3.Location = new System.Drawing.Point(217, 298);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(30, 13);
			this.label3.TabIndex = 46;
			this.label3.Text = "Volts";
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.ForeColor = System.Drawing.Color.White;
			this.label1.Location = new System.Drawing.Point(217, 329);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(164, 18);
			this.label1.TabIndex = 42;
			this.label1.Text = "Resistance Data File Version:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label2.ForeColor = System.Drawing.Color.White;
			this.label2.Location = new System.Drawing.Point(217, 219);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(62, 13);
			this.label2.TabIndex = 45;
			this.label2.Text = "micro-Ohms";
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label10.ForeColor = System.Drawing.Color.White;
			this.label10.Location = new System.Drawing.Point(216, 181);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(47, 13);
			this.label10.TabIndex = 44;
			this.label10.Text = "Amp-Hrs";
			// 
			// lblDataFileVersion
			// 
			this.lblDataFileVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblDataFileVersion.ForeColor = System.Drawing.Color.White;
			this.lblDataFileVersion.Location = new System.Drawing.Point(253, 347);
			this.lblDataFileVersion.Name = "lblDataFileVersion";
			this.lblDataFileVersion.Size = new System.Drawing.Size(127, 16);
			this.lblDataFileVersion.TabIndex = 43;
			this.lblDataFileVersion.Text = "<unknown>";
			this.lblDataFileVersion.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cboCellModelNumber
			// 
			this.cboCellModelNumber.FormattingEnabled = true;
			this.cboCellModelNumber.Location = new System.Drawing.Point(145, 136);
			this.cboCellModelNumber.Margin = new System.Windows.Forms.Padding(2);
			this.cboCellModelNumber.MaxLength = 24;
			this.cboCellModelNumber.Name = "cboCellModelNumber";
			this.cboCellModelNumber.Size = new System.Drawing.Size(224, 21);
			this.cboCellModelNumber.TabIndex = 3;
			this.cboCellModelNumber.Text = "<edit>";
			// 
			// cboCellManufacturer
			// 
			this.cboCellManufacturer.FormattingEnabled = true;
			this.cboCellManufacturer.Location = new System.Drawing.Point(144, 99);
			this.cboCellManufacturer.Margin = new System.Windows.Forms.Padding(2);
			this.cboCellManufacturer.MaxLength = 24;
			this.cboCellManufacturer.Name = "cboCellManufacturer";
			this.cboCellManufacturer.Size = new System.Drawing.Size(224, 21);
			this.cboCellManufacturer.TabIndex = 2;
			this.cboCellManufacturer.Text = "<edit>";
			// 
			// txtCellResistance
			// 
			this.txtCellResistance.Location = new System.Drawing.Point(145, 216);
			this.txtCellResistance.MaxLength = 6;
			this.txtCellResistance.Name = "txtCellResistance";
			this.txtCellResistance.Size = new System.Drawing.Size(66, 20);
			this.txtCellResistance.TabIndex = 5;
			this.txtCellResistance.Tag = "Integer";
			// 
			// txtCellCapacity
			// 
			this.txtCellCapacity.Location = new System.Drawing.Point(144, 178);
			this.txtCellCapacity.MaxLength = 5;
			this.txtCellCapacity.Name = "txtCellCapacity";
			this.txtCellCapacity.Size = new System.Drawing.Size(66, 20);
			this.txtCellCapacity.TabIndex = 4;
			this.txtCellCapacity.Tag = "Integer";
			// 
			// label82
			// 
			this.label82.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label82.ForeColor = System.Drawing.Color.White;
			this.label82.Location = new System.Drawing.Point(19, 284);
			this.label82.Name = "label82";
			this.label82.Size = new System.Drawing.Size(119, 36);
			this.label82.TabIndex = 41;
			this.label82.Text = "Voltage of Measurement Point";
			// 
			// label36
			// 
			this.label36.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label36.ForeColor = System.Drawing.Color.White;
			this.label36.Location = new System.Drawing.Point(19, 206);
			this.label36.Name = "label36";
			this.label36.Size = new System.Drawing.Size(104, 37);
			this.label36.TabIndex = 40;
			this.label36.Text = "Cell / Jar Baseline Resistance";
			// 
			// label34
			// 
			this.label34.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label34.ForeColor = System.Drawing.Color.White;
			this.label34.Location = new System.Drawing.Point(19, 180);
			this.label34.Name = "label34";
			this.label34.Size = new System.Drawing.Size(119, 18);
			this.label34.TabIndex = 39;
			this.label34.Text = "Cell / Jar Capacity";
			// 
			// txtNumMeasurementPoints
			// 
			this.txtNumMeasurementPoints.Location = new System.Drawing.Point(144, 256);
			this.txtNumMeasurementPoints.MaxLength = 4;
			this.txtNumMeasurementPoints.Name = "txtNumMeasurementPoints";
			this.txtNumMeasurementPoints.Size = new System.Drawing.Size(66, 20);
			this.txtNumMeasurementPoints.TabIndex = 6;
			this.txtNumMeasurementPoints.Tag = "Integer";
			// 
			// textBox39
			// 
			this.textBox39.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
			this.textBox39.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBox39.ForeColor = System.Drawing.Color.White;
			this.textBox39.Location = new System.Drawing.Point(21, 249);
			this.textBox39.Multiline = true;
			this.textBox39.Name = "textBox39";
			this.textBox39.Size = new System.Drawing.Size(117, 32);
			this.textBox39.TabIndex = 6;
			this.textBox39.TabStop = false;
			this.textBox39.Text = "Number of\r\nMeasurement Points";
			// 
			// label72
			// 
			this.label72.AutoSize = true;
			this.label72.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label72.ForeColor = System.Drawing.Color.White;
			this.label72.Location = new System.Drawing.Point(19, 105);
			this.label72.Name = "label72";
			this.label72.Size = new System.Drawing.Size(115, 13);
			this.label72.TabIndex = 0;
			this.label72.Text = "Cell / Jar Manufacturer";
			// 
			// label73
			// 
			this.label73.AutoSize = true;
			this.label73.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label73.ForeColor = System.Drawing.Color.White;
			this.label73.Location = new System.Drawing.Point(19, 141);
			this.label73.Name = "label73";
			this.label73.Size = new System.Drawing.Size(121, 13);
			this.label73.TabIndex = 0;
			this.label73.Text = "Cell / Jar Model Number";
			// 
			// dteInstallationDate
			// 
			this.dteInstallationDate.CalendarForeColor = System.Drawing.SystemColors.WindowText;
			this.dteInstallationDate.CalendarTitleBackColor = System.Drawing.SystemColors.Window;
			this.dteInstallationDate.CalendarTitleForeColor = System.Drawing.SystemColors.WindowText;
			this.dteInstallationDate.CalendarTrailingForeColor = System.Drawing.SystemColors.WindowText;
			this.dteInstallationDate.Location = new System.Drawing.Point(145, 64);
			this.dteInstallationDate.MaxDate = new System.DateTime(2020, 12, 31, 0, 0, 0, 0);
			this.dteInstallationDate.MinDate = new System.DateTime(2008, 1, 1, 0, 0, 0, 0);
			this.dteInstallationDate.Name = "dteInstallationDate";
			this.dteInstallationDate.Size = new System.Drawing.Size(224, 20);
			this.dteInstallationDate.TabIndex = 1;
			this.dteInstallationDate.Value = new System.DateTime(2009, 1, 15, 0, 0, 0, 0);
			// 
			// label75
			// 
			this.label75.AutoSize = true;
			this.label75.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label75.ForeColor = System.Drawing.Color.White;
			this.label75.Location = new System.Drawing.Point(19, 68);
			this.label75.Name = "label75";
			this.label75.Size = new System.Drawing.Size(83, 13);
			this.label75.TabIndex = 0;
			this.label75.Text = "Installation Date";
			// 
			// txtStringName
			// 
			this.txtStringName.Location = new System.Drawing.Point(145, 29);
			this.txtStringName.MaxLength = 20;
			this.txtStringName.Name = "txtStringName";
			this.txtStringName.Size = new System.Drawing.Size(224, 20);
			this.txtStringName.TabIndex = 0;
			this.txtStringName.Text = "<<Multiple Strings>>";
			// 
			// label76
			// 
			this.label76.AutoSize = true;
			this.label76.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label76.ForeColor = System.Drawing.Color.White;
			this.label76.Location = new System.Drawing.Point(19, 33);
			this.label76.Name = "label76";
			this.label76.Size = new System.Drawing.Size(65, 13);
			this.label76.TabIndex = 0;
			this.label76.Text = "String Name";
			// 
			// Setup_StringView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
			this.Controls.Add(this.groupBox5);
			this.ForeColor = System.Drawing.Color.Transparent;
			this.helpProvider1.SetHelpKeyword(this, "BEH_NEW_OR_EDIT_CONF.htm");
			this.helpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.Margin = new System.Windows.Forms.Padding(2);
			this.Name = "Setup_StringView";
			this.helpProvider1.SetShowHelp(this, true);
			this.Size = new System.Drawing.Size(413, 400);
			this.Load += new System.EventHandler(this.Setup_StringView_Load);
			this.groupBox5.ResumeLayout(false);
			this.groupBox5.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.TextBox txtCellResistance;
		private System.Windows.Forms.TextBox txtCellCapacity;
		private System.Windows.Forms.Label label82;
		private System.Windows.Forms.Label label36;
		private System.Windows.Forms.Label label34;
		private System.Windows.Forms.TextBox txtNumMeasurementPoints;
		private System.Windows.Forms.TextBox textBox39;
		private System.Windows.Forms.Label label72;
		private System.Windows.Forms.Label label73;
		private System.Windows.Forms.DateTimePicker dteInstallationDate;
		private System.Windows.Forms.Label label75;
		private System.Windows.Forms.TextBox txtStringName;
		private System.Windows.Forms.Label label76;
		private System.Windows.Forms.ComboBox cboCellModelNumber;
		private System.Windows.Forms.ComboBox cboCellManufacturer;
		private System.Windows.Forms.Label lblDataFileVersion;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.HelpProvider helpProvider1;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox cbVoltageMeasurementPoint;
	}
}
