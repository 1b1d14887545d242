namespace NewMiniBatteryExplorer.Controls.Startup_Wizard_Controls
{
    partial class Startup_AssignIntertiers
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
            this.CellListPanel = new System.Windows.Forms.Panel();
            this.CellListView = new CustomUIControls1.ListViewEx();
            this.CellNumber = new System.Windows.Forms.ColumnHeader();
            this.InterTierNumber = new System.Windows.Forms.ColumnHeader();
            this.AssignInter = new System.Windows.Forms.ColumnHeader();
            this.CellListPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // CellListPanel
            // 
            this.CellListPanel.Controls.Add(this.CellListView);
            this.CellListPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CellListPanel.Location = new System.Drawing.Point(0, 0);
            this.CellListPanel.Name = "CellListPanel";
            this.CellListPanel.Size = new System.Drawing.Size(627, 158);
            this.CellListPanel.TabIndex = 0;
            // 
            // CellListView
            // 
            this.CellListView.BackColor = System.Drawing.Color.White;
            this.CellListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.CellNumber,
            this.InterTierNumber,
            this.AssignInter});
            this.CellListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CellListView.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CellListView.ForeColor = System.Drawing.Color.Black;
            this.CellListView.GridLines = true;
            this.CellListView.Location = new System.Drawing.Point(0, 0);
            this.CellListView.Name = "CellListView";
            this.CellListView.Size = new System.Drawing.Size(627, 158);
            this.CellListView.TabIndex = 0;
            this.CellListView.UseCompatibleStateImageBehavior = false;
            this.CellListView.View = System.Windows.Forms.View.Details;
            // 
            // CellNumber
            // 
            this.CellNumber.Text = "Cell Number";
            this.CellNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.CellNumber.Width = 100;
            // 
            // InterTierNumber
            // 
            this.InterTierNumber.Text = "InterTier Number";
            this.InterTierNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.InterTierNumber.Width = 150;
            // 
            // AssignInter
            // 
            this.AssignInter.Text = "Assign InterTier";
            this.AssignInter.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.AssignInter.Width = 150;
            // 
            // Startup_AssignIntertiers
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.Controls.Add(this.CellListPanel);
            this.ForeColor = System.Drawing.Color.White;
            this.Name = "Startup_AssignIntertiers";
            this.Size = new System.Drawing.Size(627, 158);
            this.Load += new System.EventHandler(this.Startup_AssignIntertiers_Load);
            this.CellListPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel CellListPanel;
        private CustomUIControls1.ListViewEx CellListView;
        private System.Windows.Forms.ColumnHeader CellNumber;
        private System.Windows.Forms.ColumnHeader InterTierNumber;
        private System.Windows.Forms.ColumnHeader AssignInter;
    }
}
