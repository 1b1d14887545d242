namespace NewMiniBatteryExplorer.Controls.Setup_Config_Area_Controls
{
    partial class Setup_AlarmsPanel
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
            this.PicApply = new System.Windows.Forms.PictureBox();
            this.listAvailable = new System.Windows.Forms.ListBox();
            this.PicBoxLeft = new System.Windows.Forms.PictureBox();
            this.PicRemoveAll = new System.Windows.Forms.PictureBox();
            this.PicBoxRight = new System.Windows.Forms.PictureBox();
            this.PicAddAll = new System.Windows.Forms.PictureBox();
            this.cbCloneAllStrings = new System.Windows.Forms.CheckBox();
            this.radioButtonLast24Hrs = new System.Windows.Forms.RadioButton();
            this.radioButtonLastWeek = new System.Windows.Forms.RadioButton();
            this.radioButtonLastMonth = new System.Windows.Forms.RadioButton();
            this.radioButtonSpecificDateRange = new System.Windows.Forms.RadioButton();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.StartDate = new System.Windows.Forms.DateTimePicker();
            this.EndDate = new System.Windows.Forms.DateTimePicker();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radioButtonLastYear = new System.Windows.Forms.RadioButton();
            this.radioButtonLast6Months = new System.Windows.Forms.RadioButton();
            this.radioButtonAll = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.listSelected = new System.Windows.Forms.ListBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            ((System.ComponentModel.ISupportInitialize)(this.PicApply)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PicRemoveAll)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PicAddAll)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // PicApply
            // 
            this.PicApply.Enabled = false;
            this.PicApply.Location = new System.Drawing.Point(533, 13);
            this.PicApply.Name = "PicApply";
            this.PicApply.Size = new System.Drawing.Size(122, 34);
            this.PicApply.TabIndex = 35;
            this.PicApply.TabStop = false;
            this.PicApply.Click += new System.EventHandler(this.PicApply_Click);
            // 
            // listAvailable
            // 
            this.listAvailable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listAvailable.FormattingEnabled = true;
            this.listAvailable.Items.AddRange(new object[] {
            "Cell Voltage",
            "Cell Temperature",
            "Cell Resistance",
            "Intercell Resistance",
            "Intertier Resistance",
            "Ambient Temperature",
            "Overall Voltage",
            "String Current",
            "Float Current",
            "Ripple Current"});
            this.listAvailable.Location = new System.Drawing.Point(3, 16);
            this.listAvailable.Name = "listAvailable";
            this.listAvailable.Size = new System.Drawing.Size(233, 237);
            this.listAvailable.TabIndex = 1;
            // 
            // PicBoxLeft
            // 
            this.PicBoxLeft.Location = new System.Drawing.Point(266, 144);
            this.PicBoxLeft.Name = "PicBoxLeft";
            this.PicBoxLeft.Size = new System.Drawing.Size(76, 34);
            this.PicBoxLeft.TabIndex = 39;
            this.PicBoxLeft.TabStop = false;
            this.PicBoxLeft.Click += new System.EventHandler(this.PicBoxLeft_Click);
            // 
            // PicRemoveAll
            // 
            this.PicRemoveAll.Location = new System.Drawing.Point(266, 251);
            this.PicRemoveAll.Name = "PicRemoveAll";
            this.PicRemoveAll.Size = new System.Drawing.Size(76, 34);
            this.PicRemoveAll.TabIndex = 41;
            this.PicRemoveAll.TabStop = false;
            this.PicRemoveAll.Click += new System.EventHandler(this.PicRemoveAll_Click);
            // 
            // PicBoxRight
            // 
            this.PicBoxRight.Location = new System.Drawing.Point(266, 92);
            this.PicBoxRight.Name = "PicBoxRight";
            this.PicBoxRight.Size = new System.Drawing.Size(76, 34);
            this.PicBoxRight.TabIndex = 38;
            this.PicBoxRight.TabStop = false;
            this.PicBoxRight.Click += new System.EventHandler(this.PicBoxRight_Click);
            // 
            // PicAddAll
            // 
            this.PicAddAll.Location = new System.Drawing.Point(266, 202);
            this.PicAddAll.Name = "PicAddAll";
            this.PicAddAll.Size = new System.Drawing.Size(76, 34);
            this.PicAddAll.TabIndex = 40;
            this.PicAddAll.TabStop = false;
            this.PicAddAll.Click += new System.EventHandler(this.PicAddAll_Click);
            // 
            // cbCloneAllStrings
            // 
            this.cbCloneAllStrings.AutoSize = true;
            this.cbCloneAllStrings.ForeColor = System.Drawing.Color.White;
            this.cbCloneAllStrings.Location = new System.Drawing.Point(6, 51);
            this.cbCloneAllStrings.Name = "cbCloneAllStrings";
            this.cbCloneAllStrings.Size = new System.Drawing.Size(133, 17);
            this.cbCloneAllStrings.TabIndex = 9;
            this.cbCloneAllStrings.Text = "Clone All Filter Settings";
            this.cbCloneAllStrings.UseVisualStyleBackColor = true;
            this.cbCloneAllStrings.CheckedChanged += new System.EventHandler(this.OnCloneCheckChanged);
            // 
            // radioButtonLast24Hrs
            // 
            this.radioButtonLast24Hrs.AutoSize = true;
            this.radioButtonLast24Hrs.Location = new System.Drawing.Point(30, 51);
            this.radioButtonLast24Hrs.Name = "radioButtonLast24Hrs";
            this.radioButtonLast24Hrs.Size = new System.Drawing.Size(77, 17);
            this.radioButtonLast24Hrs.TabIndex = 3;
            this.radioButtonLast24Hrs.TabStop = true;
            this.radioButtonLast24Hrs.Text = "Last 24 hrs";
            this.radioButtonLast24Hrs.UseVisualStyleBackColor = true;
            this.radioButtonLast24Hrs.CheckedChanged += new System.EventHandler(this.OnFixedIntervalClicked);
            // 
            // radioButtonLastWeek
            // 
            this.radioButtonLastWeek.AutoSize = true;
            this.radioButtonLastWeek.Location = new System.Drawing.Point(30, 74);
            this.radioButtonLastWeek.Name = "radioButtonLastWeek";
            this.radioButtonLastWeek.Size = new System.Drawing.Size(77, 17);
            this.radioButtonLastWeek.TabIndex = 4;
            this.radioButtonLastWeek.TabStop = true;
            this.radioButtonLastWeek.Text = "Last Week";
            this.radioButtonLastWeek.UseVisualStyleBackColor = true;
            this.radioButtonLastWeek.CheckedChanged += new System.EventHandler(this.OnFixedIntervalClicked);
            // 
            // radioButtonLastMonth
            // 
            this.radioButtonLastMonth.AutoSize = true;
            this.radioButtonLastMonth.Location = new System.Drawing.Point(163, 28);
            this.radioButtonLastMonth.Name = "radioButtonLastMonth";
            this.radioButtonLastMonth.Size = new System.Drawing.Size(78, 17);
            this.radioButtonLastMonth.TabIndex = 5;
            this.radioButtonLastMonth.TabStop = true;
            this.radioButtonLastMonth.Text = "Last Month";
            this.radioButtonLastMonth.UseVisualStyleBackColor = true;
            this.radioButtonLastMonth.CheckedChanged += new System.EventHandler(this.OnFixedIntervalClicked);
            // 
            // radioButtonSpecificDateRange
            // 
            this.radioButtonSpecificDateRange.AutoSize = true;
            this.radioButtonSpecificDateRange.Location = new System.Drawing.Point(294, 24);
            this.radioButtonSpecificDateRange.Name = "radioButtonSpecificDateRange";
            this.radioButtonSpecificDateRange.Size = new System.Drawing.Size(100, 17);
            this.radioButtonSpecificDateRange.TabIndex = 6;
            this.radioButtonSpecificDateRange.TabStop = true;
            this.radioButtonSpecificDateRange.Text = "Specific Dates :";
            this.radioButtonSpecificDateRange.UseVisualStyleBackColor = true;
            this.radioButtonSpecificDateRange.CheckedChanged += new System.EventHandler(this.CustomRad_CheckedChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(291, 51);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(61, 13);
            this.label4.TabIndex = 5;
            this.label4.Text = "Start Date :";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(297, 78);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(55, 13);
            this.label5.TabIndex = 6;
            this.label5.Text = "End Date:";
            // 
            // StartDate
            // 
            this.StartDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.StartDate.Location = new System.Drawing.Point(358, 46);
            this.StartDate.Name = "StartDate";
            this.StartDate.Size = new System.Drawing.Size(88, 20);
            this.StartDate.TabIndex = 7;
            this.StartDate.Value = new System.DateTime(2007, 12, 16, 0, 0, 0, 0);
            // 
            // EndDate
            // 
            this.EndDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.EndDate.Location = new System.Drawing.Point(358, 74);
            this.EndDate.Name = "EndDate";
            this.EndDate.Size = new System.Drawing.Size(88, 20);
            this.EndDate.TabIndex = 8;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.radioButtonLastYear);
            this.groupBox1.Controls.Add(this.radioButtonLast6Months);
            this.groupBox1.Controls.Add(this.radioButtonAll);
            this.groupBox1.Controls.Add(this.radioButtonLast24Hrs);
            this.groupBox1.Controls.Add(this.radioButtonLastWeek);
            this.groupBox1.Controls.Add(this.EndDate);
            this.groupBox1.Controls.Add(this.radioButtonLastMonth);
            this.groupBox1.Controls.Add(this.StartDate);
            this.groupBox1.Controls.Add(this.radioButtonSpecificDateRange);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.ForeColor = System.Drawing.Color.White;
            this.groupBox1.Location = new System.Drawing.Point(14, 321);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(473, 115);
            this.groupBox1.TabIndex = 37;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Analysis Period";
            // 
            // radioButtonLastYear
            // 
            this.radioButtonLastYear.AutoSize = true;
            this.radioButtonLastYear.Location = new System.Drawing.Point(163, 74);
            this.radioButtonLastYear.Name = "radioButtonLastYear";
            this.radioButtonLastYear.Size = new System.Drawing.Size(70, 17);
            this.radioButtonLastYear.TabIndex = 11;
            this.radioButtonLastYear.TabStop = true;
            this.radioButtonLastYear.Text = "Last Year";
            this.radioButtonLastYear.UseVisualStyleBackColor = true;
            this.radioButtonLastYear.CheckedChanged += new System.EventHandler(this.OnFixedIntervalClicked);
            // 
            // radioButtonLast6Months
            // 
            this.radioButtonLast6Months.AutoSize = true;
            this.radioButtonLast6Months.Location = new System.Drawing.Point(163, 51);
            this.radioButtonLast6Months.Name = "radioButtonLast6Months";
            this.radioButtonLast6Months.Size = new System.Drawing.Size(92, 17);
            this.radioButtonLast6Months.TabIndex = 10;
            this.radioButtonLast6Months.TabStop = true;
            this.radioButtonLast6Months.Text = "Last 6 Months";
            this.radioButtonLast6Months.UseVisualStyleBackColor = true;
            this.radioButtonLast6Months.CheckedChanged += new System.EventHandler(this.OnFixedIntervalClicked);
            // 
            // radioButtonAll
            // 
            this.radioButtonAll.AutoSize = true;
            this.radioButtonAll.Location = new System.Drawing.Point(30, 28);
            this.radioButtonAll.Name = "radioButtonAll";
            this.radioButtonAll.Size = new System.Drawing.Size(36, 17);
            this.radioButtonAll.TabIndex = 9;
            this.radioButtonAll.TabStop = true;
            this.radioButtonAll.Text = "All";
            this.radioButtonAll.UseVisualStyleBackColor = true;
            this.radioButtonAll.CheckedChanged += new System.EventHandler(this.OnFixedIntervalClicked);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Verdana", 20F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.White;
            this.label3.Location = new System.Drawing.Point(14, 13);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(501, 32);
            this.label3.TabIndex = 42;
            this.label3.Text = "Historical Alarm Filter Settings View";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.listAvailable);
            this.groupBox2.ForeColor = System.Drawing.Color.White;
            this.groupBox2.Location = new System.Drawing.Point(14, 59);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(239, 256);
            this.groupBox2.TabIndex = 43;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Available Alarm Types";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.listSelected);
            this.groupBox3.ForeColor = System.Drawing.Color.White;
            this.groupBox3.Location = new System.Drawing.Point(357, 59);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(239, 256);
            this.groupBox3.TabIndex = 44;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Selected Alarms";
            // 
            // listSelected
            // 
            this.listSelected.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listSelected.FormattingEnabled = true;
            this.listSelected.Location = new System.Drawing.Point(3, 16);
            this.listSelected.Name = "listSelected";
            this.listSelected.Size = new System.Drawing.Size(233, 237);
            this.listSelected.TabIndex = 2;
            // 
            // groupBox4
            // 
            this.groupBox4.BackColor = System.Drawing.Color.Transparent;
            this.groupBox4.Controls.Add(this.cbCloneAllStrings);
            this.groupBox4.ForeColor = System.Drawing.Color.White;
            this.groupBox4.Location = new System.Drawing.Point(517, 321);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(138, 115);
            this.groupBox4.TabIndex = 46;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Clone Setting";
            // 
            // Setup_AlarmsPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.PicBoxRight);
            this.Controls.Add(this.PicBoxLeft);
            this.Controls.Add(this.PicRemoveAll);
            this.Controls.Add(this.PicAddAll);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.PicApply);
            this.Name = "Setup_AlarmsPanel";
            this.Size = new System.Drawing.Size(668, 450);
            ((System.ComponentModel.ISupportInitialize)(this.PicApply)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PicRemoveAll)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PicAddAll)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox PicApply;
        private System.Windows.Forms.ListBox listAvailable;
        private System.Windows.Forms.PictureBox PicRemoveAll;
        private System.Windows.Forms.PictureBox PicAddAll;
        private System.Windows.Forms.PictureBox PicBoxLeft;
        private System.Windows.Forms.PictureBox PicBoxRight;
        private System.Windows.Forms.DateTimePicker EndDate;
        private System.Windows.Forms.DateTimePicker StartDate;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.RadioButton radioButtonSpecificDateRange;
        private System.Windows.Forms.RadioButton radioButtonLastMonth;
        private System.Windows.Forms.RadioButton radioButtonLastWeek;
        private System.Windows.Forms.RadioButton radioButtonLast24Hrs;
        private System.Windows.Forms.CheckBox cbCloneAllStrings;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.RadioButton radioButtonAll;
        private System.Windows.Forms.RadioButton radioButtonLast6Months;
        private System.Windows.Forms.RadioButton radioButtonLastYear;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.HelpProvider helpProvider1;
        private System.Windows.Forms.ListBox listSelected;
    }
}
