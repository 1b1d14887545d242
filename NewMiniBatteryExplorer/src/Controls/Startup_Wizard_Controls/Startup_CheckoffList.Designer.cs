namespace NewMiniBatteryExplorer.Controls.Startup_Wizard_Controls
{
    partial class Startup_CheckoffList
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
            this.tblPage = new System.Windows.Forms.TableLayoutPanel();
            this.chk09 = new System.Windows.Forms.CheckBox();
            this.chk08 = new System.Windows.Forms.CheckBox();
            this.chk07 = new System.Windows.Forms.CheckBox();
            this.chk06 = new System.Windows.Forms.CheckBox();
            this.chk05 = new System.Windows.Forms.CheckBox();
            this.chk04 = new System.Windows.Forms.CheckBox();
            this.chk03 = new System.Windows.Forms.CheckBox();
            this.chk02 = new System.Windows.Forms.CheckBox();
            this.chk01 = new System.Windows.Forms.CheckBox();
            this.helpButton1 = new System.Windows.Forms.Button();
            this.helpButton2 = new System.Windows.Forms.Button();
            this.helpButton3 = new System.Windows.Forms.Button();
            this.helpButton4 = new System.Windows.Forms.Button();
            this.helpButton5 = new System.Windows.Forms.Button();
            this.helpButton6 = new System.Windows.Forms.Button();
            this.helpButton7 = new System.Windows.Forms.Button();
            this.helpButton8 = new System.Windows.Forms.Button();
            this.helpButton9 = new System.Windows.Forms.Button();
            this.helpButton10 = new System.Windows.Forms.Button();
            this.helpButton11 = new System.Windows.Forms.Button();
            this.helpButton12 = new System.Windows.Forms.Button();
            this.helpButton13 = new System.Windows.Forms.Button();
            this.chk11 = new System.Windows.Forms.CheckBox();
            this.chk12 = new System.Windows.Forms.CheckBox();
            this.chk13 = new System.Windows.Forms.CheckBox();
            this.chk14 = new System.Windows.Forms.CheckBox();
            this.tblPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // tblPage
            // 
            this.tblPage.ColumnCount = 2;
            this.tblPage.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 89.33002F));
            this.tblPage.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10.66998F));
            this.tblPage.Controls.Add(this.chk09, 0, 8);
            this.tblPage.Controls.Add(this.chk08, 0, 7);
            this.tblPage.Controls.Add(this.chk07, 0, 6);
            this.tblPage.Controls.Add(this.chk06, 0, 5);
            this.tblPage.Controls.Add(this.chk05, 0, 4);
            this.tblPage.Controls.Add(this.chk04, 0, 3);
            this.tblPage.Controls.Add(this.chk03, 0, 2);
            this.tblPage.Controls.Add(this.chk02, 0, 1);
            this.tblPage.Controls.Add(this.chk01, 0, 0);
            this.tblPage.Controls.Add(this.helpButton1, 1, 0);
            this.tblPage.Controls.Add(this.helpButton2, 1, 1);
            this.tblPage.Controls.Add(this.helpButton3, 1, 2);
            this.tblPage.Controls.Add(this.helpButton4, 1, 3);
            this.tblPage.Controls.Add(this.helpButton5, 1, 4);
            this.tblPage.Controls.Add(this.helpButton6, 1, 5);
            this.tblPage.Controls.Add(this.helpButton7, 1, 6);
            this.tblPage.Controls.Add(this.helpButton8, 1, 7);
            this.tblPage.Controls.Add(this.helpButton9, 1, 8);
            this.tblPage.Controls.Add(this.helpButton10, 1, 9);
            this.tblPage.Controls.Add(this.helpButton11, 1, 10);
            this.tblPage.Controls.Add(this.helpButton12, 1, 11);
            this.tblPage.Controls.Add(this.helpButton13, 1, 12);
            this.tblPage.Controls.Add(this.chk11, 0, 9);
            this.tblPage.Controls.Add(this.chk12, 0, 10);
            this.tblPage.Controls.Add(this.chk13, 0, 11);
            this.tblPage.Controls.Add(this.chk14, 0, 12);
            this.tblPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblPage.Location = new System.Drawing.Point(0, 0);
            this.tblPage.Name = "tblPage";
            this.tblPage.RowCount = 15;
            this.tblPage.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tblPage.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tblPage.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tblPage.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tblPage.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tblPage.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tblPage.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tblPage.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tblPage.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tblPage.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tblPage.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tblPage.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tblPage.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tblPage.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tblPage.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tblPage.Size = new System.Drawing.Size(403, 445);
            this.tblPage.TabIndex = 0;
            this.tblPage.Paint += new System.Windows.Forms.PaintEventHandler(this.tblPage_Paint);
            // 
            // chk09
            // 
            this.chk09.AutoSize = true;
            this.chk09.Location = new System.Drawing.Point(3, 243);
            this.chk09.Name = "chk09";
            this.chk09.Size = new System.Drawing.Size(251, 17);
            this.chk09.TabIndex = 8;
            this.chk09.Tag = "9";
            this.chk09.Text = "Install ambient temperature sensor (if applicable)";
            this.chk09.UseVisualStyleBackColor = true;
            // 
            // chk08
            // 
            this.chk08.AutoSize = true;
            this.chk08.Location = new System.Drawing.Point(3, 213);
            this.chk08.Name = "chk08";
            this.chk08.Size = new System.Drawing.Size(230, 17);
            this.chk08.TabIndex = 7;
            this.chk08.Tag = "8";
            this.chk08.Text = "Install float current transducer (if applicable)";
            this.chk08.UseVisualStyleBackColor = true;
            // 
            // chk07
            // 
            this.chk07.AutoSize = true;
            this.chk07.Location = new System.Drawing.Point(3, 183);
            this.chk07.Name = "chk07";
            this.chk07.Size = new System.Drawing.Size(235, 17);
            this.chk07.TabIndex = 6;
            this.chk07.Tag = "7";
            this.chk07.Text = "Install string current transducer (if applicable)";
            this.chk07.UseVisualStyleBackColor = true;
            // 
            // chk06
            // 
            this.chk06.AutoSize = true;
            this.chk06.Location = new System.Drawing.Point(3, 153);
            this.chk06.Name = "chk06";
            this.chk06.Size = new System.Drawing.Size(265, 17);
            this.chk06.TabIndex = 5;
            this.chk06.Tag = "6";
            this.chk06.Text = "Connect fiber optic cable to all system components";
            this.chk06.UseVisualStyleBackColor = true;
            // 
            // chk05
            // 
            this.chk05.AutoSize = true;
            this.chk05.Location = new System.Drawing.Point(3, 123);
            this.chk05.Name = "chk05";
            this.chk05.Size = new System.Drawing.Size(196, 17);
            this.chk05.TabIndex = 4;
            this.chk05.Tag = "5";
            this.chk05.Text = "Install battery sense lead harnessing";
            this.chk05.UseVisualStyleBackColor = true;
            // 
            // chk04
            // 
            this.chk04.AutoSize = true;
            this.chk04.Location = new System.Drawing.Point(3, 93);
            this.chk04.Name = "chk04";
            this.chk04.Size = new System.Drawing.Size(108, 17);
            this.chk04.TabIndex = 3;
            this.chk04.Tag = "4";
            this.chk04.Text = "Mount equipment";
            this.chk04.UseVisualStyleBackColor = true;
            // 
            // chk03
            // 
            this.chk03.AutoSize = true;
            this.chk03.Location = new System.Drawing.Point(3, 63);
            this.chk03.Name = "chk03";
            this.chk03.Size = new System.Drawing.Size(188, 17);
            this.chk03.TabIndex = 2;
            this.chk03.Tag = "3";
            this.chk03.Text = "Identify cell/mono–block number 1";
            this.chk03.UseVisualStyleBackColor = true;
            // 
            // chk02
            // 
            this.chk02.AutoSize = true;
            this.chk02.Location = new System.Drawing.Point(3, 33);
            this.chk02.Name = "chk02";
            this.chk02.Size = new System.Drawing.Size(233, 17);
            this.chk02.TabIndex = 1;
            this.chk02.Tag = "2";
            this.chk02.Text = "Things to consider before system installation";
            this.chk02.UseVisualStyleBackColor = true;
            // 
            // chk01
            // 
            this.chk01.AutoSize = true;
            this.chk01.Location = new System.Drawing.Point(3, 3);
            this.chk01.Name = "chk01";
            this.chk01.Size = new System.Drawing.Size(353, 17);
            this.chk01.TabIndex = 0;
            this.chk01.Tag = "1";
            this.chk01.Text = "Verify hardware configuration is correct for battery string being monitored";
            this.chk01.UseVisualStyleBackColor = true;
            // 
            // helpButton1
            // 
            this.helpButton1.BackColor = System.Drawing.Color.White;
            this.helpButton1.ForeColor = System.Drawing.Color.Black;
            this.helpButton1.Location = new System.Drawing.Point(362, 3);
            this.helpButton1.Name = "helpButton1";
            this.helpButton1.Size = new System.Drawing.Size(37, 23);
            this.helpButton1.TabIndex = 14;
            this.helpButton1.Text = "Help";
            this.helpButton1.UseVisualStyleBackColor = false;
            this.helpButton1.Click += new System.EventHandler(this.helpButton1_Click);
            // 
            // helpButton2
            // 
            this.helpButton2.BackColor = System.Drawing.Color.White;
            this.helpButton2.ForeColor = System.Drawing.Color.Black;
            this.helpButton2.Location = new System.Drawing.Point(362, 33);
            this.helpButton2.Name = "helpButton2";
            this.helpButton2.Size = new System.Drawing.Size(37, 23);
            this.helpButton2.TabIndex = 14;
            this.helpButton2.Text = "Help";
            this.helpButton2.UseVisualStyleBackColor = false;
            this.helpButton2.Click += new System.EventHandler(this.helpButton2_Click);
            // 
            // helpButton3
            // 
            this.helpButton3.BackColor = System.Drawing.Color.White;
            this.helpButton3.ForeColor = System.Drawing.Color.Black;
            this.helpButton3.Location = new System.Drawing.Point(362, 63);
            this.helpButton3.Name = "helpButton3";
            this.helpButton3.Size = new System.Drawing.Size(37, 23);
            this.helpButton3.TabIndex = 14;
            this.helpButton3.Text = "Help";
            this.helpButton3.UseVisualStyleBackColor = false;
            this.helpButton3.Click += new System.EventHandler(this.helpButton3_Click);
            // 
            // helpButton4
            // 
            this.helpButton4.BackColor = System.Drawing.Color.White;
            this.helpButton4.ForeColor = System.Drawing.Color.Black;
            this.helpButton4.Location = new System.Drawing.Point(362, 93);
            this.helpButton4.Name = "helpButton4";
            this.helpButton4.Size = new System.Drawing.Size(37, 23);
            this.helpButton4.TabIndex = 14;
            this.helpButton4.Text = "Help";
            this.helpButton4.UseVisualStyleBackColor = false;
            this.helpButton4.Click += new System.EventHandler(this.helpButton4_Click);
            // 
            // helpButton5
            // 
            this.helpButton5.BackColor = System.Drawing.Color.White;
            this.helpButton5.ForeColor = System.Drawing.Color.Black;
            this.helpButton5.Location = new System.Drawing.Point(362, 123);
            this.helpButton5.Name = "helpButton5";
            this.helpButton5.Size = new System.Drawing.Size(37, 23);
            this.helpButton5.TabIndex = 14;
            this.helpButton5.Text = "Help";
            this.helpButton5.UseVisualStyleBackColor = false;
            this.helpButton5.Click += new System.EventHandler(this.helpButton5_Click);
            // 
            // helpButton6
            // 
            this.helpButton6.BackColor = System.Drawing.Color.White;
            this.helpButton6.ForeColor = System.Drawing.Color.Black;
            this.helpButton6.Location = new System.Drawing.Point(362, 153);
            this.helpButton6.Name = "helpButton6";
            this.helpButton6.Size = new System.Drawing.Size(37, 23);
            this.helpButton6.TabIndex = 14;
            this.helpButton6.Text = "Help";
            this.helpButton6.UseVisualStyleBackColor = false;
            this.helpButton6.Click += new System.EventHandler(this.helpButton6_Click);
            // 
            // helpButton7
            // 
            this.helpButton7.BackColor = System.Drawing.Color.White;
            this.helpButton7.ForeColor = System.Drawing.Color.Black;
            this.helpButton7.Location = new System.Drawing.Point(362, 183);
            this.helpButton7.Name = "helpButton7";
            this.helpButton7.Size = new System.Drawing.Size(37, 23);
            this.helpButton7.TabIndex = 14;
            this.helpButton7.Text = "Help";
            this.helpButton7.UseVisualStyleBackColor = false;
            this.helpButton7.Click += new System.EventHandler(this.helpButton7_Click);
            // 
            // helpButton8
            // 
            this.helpButton8.BackColor = System.Drawing.Color.White;
            this.helpButton8.ForeColor = System.Drawing.Color.Black;
            this.helpButton8.Location = new System.Drawing.Point(362, 213);
            this.helpButton8.Name = "helpButton8";
            this.helpButton8.Size = new System.Drawing.Size(37, 23);
            this.helpButton8.TabIndex = 14;
            this.helpButton8.Text = "Help";
            this.helpButton8.UseVisualStyleBackColor = false;
            this.helpButton8.Click += new System.EventHandler(this.helpButton8_Click);
            // 
            // helpButton9
            // 
            this.helpButton9.BackColor = System.Drawing.Color.White;
            this.helpButton9.ForeColor = System.Drawing.Color.Black;
            this.helpButton9.Location = new System.Drawing.Point(362, 243);
            this.helpButton9.Name = "helpButton9";
            this.helpButton9.Size = new System.Drawing.Size(37, 23);
            this.helpButton9.TabIndex = 14;
            this.helpButton9.Text = "Help";
            this.helpButton9.UseVisualStyleBackColor = false;
            this.helpButton9.Click += new System.EventHandler(this.helpButton9_Click);
            // 
            // helpButton10
            // 
            this.helpButton10.BackColor = System.Drawing.Color.White;
            this.helpButton10.ForeColor = System.Drawing.Color.Black;
            this.helpButton10.Location = new System.Drawing.Point(362, 273);
            this.helpButton10.Name = "helpButton10";
            this.helpButton10.Size = new System.Drawing.Size(37, 23);
            this.helpButton10.TabIndex = 14;
            this.helpButton10.Text = "Help";
            this.helpButton10.UseVisualStyleBackColor = false;
            this.helpButton10.Click += new System.EventHandler(this.helpButton10_Click);
            // 
            // helpButton11
            // 
            this.helpButton11.BackColor = System.Drawing.Color.White;
            this.helpButton11.ForeColor = System.Drawing.Color.Black;
            this.helpButton11.Location = new System.Drawing.Point(362, 303);
            this.helpButton11.Name = "helpButton11";
            this.helpButton11.Size = new System.Drawing.Size(37, 23);
            this.helpButton11.TabIndex = 14;
            this.helpButton11.Text = "Help";
            this.helpButton11.UseVisualStyleBackColor = false;
            this.helpButton11.Click += new System.EventHandler(this.helpButton11_Click);
            // 
            // helpButton12
            // 
            this.helpButton12.BackColor = System.Drawing.Color.White;
            this.helpButton12.ForeColor = System.Drawing.Color.Black;
            this.helpButton12.Location = new System.Drawing.Point(362, 333);
            this.helpButton12.Name = "helpButton12";
            this.helpButton12.Size = new System.Drawing.Size(37, 23);
            this.helpButton12.TabIndex = 14;
            this.helpButton12.Text = "Help";
            this.helpButton12.UseVisualStyleBackColor = false;
            this.helpButton12.Click += new System.EventHandler(this.helpButton12_Click);
            // 
            // helpButton13
            // 
            this.helpButton13.BackColor = System.Drawing.Color.White;
            this.helpButton13.ForeColor = System.Drawing.Color.Black;
            this.helpButton13.Location = new System.Drawing.Point(362, 363);
            this.helpButton13.Name = "helpButton13";
            this.helpButton13.Size = new System.Drawing.Size(37, 23);
            this.helpButton13.TabIndex = 14;
            this.helpButton13.Text = "Help";
            this.helpButton13.UseVisualStyleBackColor = false;
            this.helpButton13.Click += new System.EventHandler(this.helpButton13_Click);
            // 
            // chk11
            // 
            this.chk11.AutoSize = true;
            this.chk11.Location = new System.Drawing.Point(3, 273);
            this.chk11.Name = "chk11";
            this.chk11.Size = new System.Drawing.Size(285, 17);
            this.chk11.TabIndex = 10;
            this.chk11.Tag = "11";
            this.chk11.Text = "Connect remote alarm reset and contacts (if applicable)";
            this.chk11.UseVisualStyleBackColor = true;
            // 
            // chk12
            // 
            this.chk12.AutoSize = true;
            this.chk12.Location = new System.Drawing.Point(3, 303);
            this.chk12.Name = "chk12";
            this.chk12.Size = new System.Drawing.Size(221, 17);
            this.chk12.TabIndex = 11;
            this.chk12.Tag = "12";
            this.chk12.Text = "Install communication cards (if applicable)";
            this.chk12.UseVisualStyleBackColor = true;
            // 
            // chk13
            // 
            this.chk13.AutoSize = true;
            this.chk13.Location = new System.Drawing.Point(3, 333);
            this.chk13.Name = "chk13";
            this.chk13.Size = new System.Drawing.Size(199, 17);
            this.chk13.TabIndex = 12;
            this.chk13.Tag = "13";
            this.chk13.Text = "Connect 24VAC power (if applicable)";
            this.chk13.UseVisualStyleBackColor = true;
            // 
            // chk14
            // 
            this.chk14.AutoSize = true;
            this.chk14.Location = new System.Drawing.Point(3, 363);
            this.chk14.Name = "chk14";
            this.chk14.Size = new System.Drawing.Size(319, 17);
            this.chk14.TabIndex = 13;
            this.chk14.Tag = "14";
            this.chk14.Text = "Place cell number labels on each battery module (if applicable)";
            this.chk14.UseVisualStyleBackColor = true;
            // 
            // Startup_CheckoffList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.Controls.Add(this.tblPage);
            this.ForeColor = System.Drawing.Color.White;
            this.Name = "Startup_CheckoffList";
            this.Size = new System.Drawing.Size(403, 445);
            this.tblPage.ResumeLayout(false);
            this.tblPage.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tblPage;
        private System.Windows.Forms.CheckBox chk09;
        private System.Windows.Forms.CheckBox chk08;
        private System.Windows.Forms.CheckBox chk07;
        private System.Windows.Forms.CheckBox chk06;
        private System.Windows.Forms.CheckBox chk05;
        private System.Windows.Forms.CheckBox chk04;
        private System.Windows.Forms.CheckBox chk03;
        private System.Windows.Forms.CheckBox chk02;
        private System.Windows.Forms.CheckBox chk01;
        private System.Windows.Forms.CheckBox chk11;
        private System.Windows.Forms.CheckBox chk12;
        private System.Windows.Forms.CheckBox chk13;
        private System.Windows.Forms.CheckBox chk14;
        private System.Windows.Forms.Button helpButton2;
        private System.Windows.Forms.Button helpButton3;
        private System.Windows.Forms.Button helpButton4;
        private System.Windows.Forms.Button helpButton5;
        private System.Windows.Forms.Button helpButton6;
        private System.Windows.Forms.Button helpButton7;
        private System.Windows.Forms.Button helpButton8;
        private System.Windows.Forms.Button helpButton9;
        private System.Windows.Forms.Button helpButton10;
        private System.Windows.Forms.Button helpButton11;
        private System.Windows.Forms.Button helpButton12;
        private System.Windows.Forms.Button helpButton13;
        private System.Windows.Forms.Button helpButton1;
    }
}
