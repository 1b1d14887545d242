namespace NewMiniBatteryExplorer
{
    partial class Form_ReconfigBAMSDuringDiscovery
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_ReconfigBAMSDuringDiscovery));
            this.UXBMListViewEx = new CustomUIControls1.ListViewEx();
            this.IconColumn = new System.Windows.Forms.ColumnHeader();
            this.UXBMColumn = new System.Windows.Forms.ColumnHeader();
            this.MeasurementPointsColumn = new System.Windows.Forms.ColumnHeader();
            this.HelpRTF = new System.Windows.Forms.RichTextBox();
            this.picReconfig = new System.Windows.Forms.PictureBox();
            this.picDone = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.TotalCountlbl = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.picReconfig)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDone)).BeginInit();
            this.SuspendLayout();
            // 
            // UXBMListViewEx
            // 
            this.UXBMListViewEx.BackColor = System.Drawing.Color.Gainsboro;
            this.UXBMListViewEx.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.UXBMListViewEx.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.IconColumn,
            this.UXBMColumn,
            this.MeasurementPointsColumn});
            this.UXBMListViewEx.ForeColor = System.Drawing.Color.Black;
            this.UXBMListViewEx.GridLines = true;
            this.UXBMListViewEx.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.UXBMListViewEx.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.UXBMListViewEx.Location = new System.Drawing.Point(12, 23);
            this.UXBMListViewEx.MultiSelect = false;
            this.UXBMListViewEx.Name = "UXBMListViewEx";
            this.UXBMListViewEx.ShowGroups = false;
            this.UXBMListViewEx.Size = new System.Drawing.Size(157, 457);
            this.UXBMListViewEx.TabIndex = 1;
            this.UXBMListViewEx.UseCompatibleStateImageBehavior = false;
            this.UXBMListViewEx.View = System.Windows.Forms.View.Details;
            this.UXBMListViewEx.SelectedIndexChanged += new System.EventHandler(this.UXBMListViewEx_SelectedIndexChanged);
            // 
            // IconColumn
            // 
            this.IconColumn.Width = 13;
            // 
            // UXBMColumn
            // 
            this.UXBMColumn.Text = "Module";
            this.UXBMColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.UXBMColumn.Width = 48;
            // 
            // MeasurementPointsColumn
            // 
            this.MeasurementPointsColumn.Text = "Meas. Points";
            this.MeasurementPointsColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.MeasurementPointsColumn.Width = 84;
            // 
            // HelpRTF
            // 
            this.HelpRTF.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.HelpRTF.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.HelpRTF.Location = new System.Drawing.Point(181, 23);
            this.HelpRTF.Name = "HelpRTF";
            this.HelpRTF.ReadOnly = true;
            this.HelpRTF.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.HelpRTF.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.HelpRTF.Size = new System.Drawing.Size(260, 330);
            this.HelpRTF.TabIndex = 2;
            // 
            // picReconfig
            // 
            this.picReconfig.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.picReconfig.Location = new System.Drawing.Point(322, 368);
            this.picReconfig.Name = "picReconfig";
            this.picReconfig.Size = new System.Drawing.Size(116, 38);
            this.picReconfig.TabIndex = 5;
            this.picReconfig.TabStop = false;
            this.picReconfig.Click += new System.EventHandler(this.picReconfig_Click);
            // 
            // picDone
            // 
            this.picDone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.picDone.Location = new System.Drawing.Point(322, 435);
            this.picDone.Name = "picDone";
            this.picDone.Size = new System.Drawing.Size(116, 38);
            this.picDone.TabIndex = 5;
            this.picDone.TabStop = false;
            this.picDone.Click += new System.EventHandler(this.picDone_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(178, 368);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "Total Modules:";
            // 
            // TotalCountlbl
            // 
            this.TotalCountlbl.AutoSize = true;
            this.TotalCountlbl.ForeColor = System.Drawing.Color.White;
            this.TotalCountlbl.Location = new System.Drawing.Point(248, 368);
            this.TotalCountlbl.Name = "TotalCountlbl";
            this.TotalCountlbl.Size = new System.Drawing.Size(0, 13);
            this.TotalCountlbl.TabIndex = 7;
            // 
            // Form_ReconfigBAMSDuringDiscovery
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.ClientSize = new System.Drawing.Size(453, 497);
            this.Controls.Add(this.TotalCountlbl);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.picDone);
            this.Controls.Add(this.picReconfig);
            this.Controls.Add(this.HelpRTF);
            this.Controls.Add(this.UXBMListViewEx);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Form_ReconfigBAMSDuringDiscovery";
            this.Text = "Battery Measurement Module Reconfiguration";
            ((System.ComponentModel.ISupportInitialize)(this.picReconfig)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDone)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private CustomUIControls1.ListViewEx UXBMListViewEx;
        private System.Windows.Forms.ColumnHeader IconColumn;
        private System.Windows.Forms.ColumnHeader UXBMColumn;
        private System.Windows.Forms.ColumnHeader MeasurementPointsColumn;
        private System.Windows.Forms.RichTextBox HelpRTF;
        private System.Windows.Forms.PictureBox picReconfig;
        private System.Windows.Forms.PictureBox picDone;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label TotalCountlbl;
    }
}
