namespace NewMiniBatteryExplorer.Controls.Startup_Wizard_Controls
{
    partial class Startup_SelectString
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
            this.components = new System.ComponentModel.Container();
            this.lstStrings = new System.Windows.Forms.ListView();
            this.colStatus = new System.Windows.Forms.ColumnHeader();
            this.colBattery = new System.Windows.Forms.ColumnHeader();
            this.colString = new System.Windows.Forms.ColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // lstStrings
            // 
            this.lstStrings.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colStatus,
            this.colBattery,
            this.colString});
            this.lstStrings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstStrings.FullRowSelect = true;
            this.lstStrings.GridLines = true;
            this.lstStrings.HideSelection = false;
            this.lstStrings.Location = new System.Drawing.Point(0, 0);
            this.lstStrings.Name = "lstStrings";
            this.lstStrings.Size = new System.Drawing.Size(492, 259);
            this.lstStrings.TabIndex = 11;
            this.lstStrings.UseCompatibleStateImageBehavior = false;
            this.lstStrings.View = System.Windows.Forms.View.Details;
            // 
            // colStatus
            // 
            this.colStatus.Text = "Startup Status";
            this.colStatus.Width = 165;
            // 
            // colBattery
            // 
            this.colBattery.Text = "Battery";
            this.colBattery.Width = 174;
            // 
            // colString
            // 
            this.colString.Text = "String";
            this.colString.Width = 137;
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // Startup_SelectString
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(77,77,77);
            this.Controls.Add(this.lstStrings);
            this.ForeColor = System.Drawing.Color.White;
            this.Name = "Startup_SelectString";
            this.Size = new System.Drawing.Size(492, 259);
            this.Load += new System.EventHandler(this.Startup_SelectString_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListView lstStrings;
        private System.Windows.Forms.ColumnHeader colBattery;
        private System.Windows.Forms.ColumnHeader colString;
        private System.Windows.Forms.ColumnHeader colStatus;
        private System.Windows.Forms.ImageList imageList1;


    }
}
