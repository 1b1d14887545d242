using System;
using System.Drawing;
using System.Windows.Forms;

namespace NewMiniBatteryExplorer.Controls
{
    partial class ThemedMenuPanel
    {
        private MenuStrip MainMenuStrip;
        private ToolStripMenuItem contentsToolStripMenuItem;
        private ToolStripMenuItem indexToolStripMenuItem;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.MainMenuStrip = new MenuStrip();
            this.contentsToolStripMenuItem = new ToolStripMenuItem();
            this.indexToolStripMenuItem = new ToolStripMenuItem();
            this.SuspendLayout();
            // 
            // MainMenuStrip
            // 
            this.MainMenuStrip.Location = new Point(0, 0);
            this.MainMenuStrip.Name = "MainMenuStrip";
            this.MainMenuStrip.Padding = new Padding(6, 1, 0, 1);
            this.MainMenuStrip.Size = new Size(776, 24);
            this.MainMenuStrip.TabIndex = 0;
            this.MainMenuStrip.Text = "menuStrip1";
            // 
            // contentsToolStripMenuItem
            // 
            this.contentsToolStripMenuItem.Name = "contentsToolStripMenuItem";
            this.contentsToolStripMenuItem.Size = new Size(32, 19);
            // 
            // indexToolStripMenuItem
            // 
            this.indexToolStripMenuItem.Name = "indexToolStripMenuItem";
            this.indexToolStripMenuItem.Size = new Size(32, 19);
            // 
            // ThemedMenuPanel
            // 
            this.Controls.Add(this.MainMenuStrip);
            this.Name = "ThemedMenuPanel";
            this.Size = new Size(776, 35);
            this.Load += new EventHandler(this.OnLoad);
            this.Resize += new EventHandler(this.OnResize);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
