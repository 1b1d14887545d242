using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CustomUIControls1;
using NewMiniBatteryExplorer.Controls;

namespace NewMiniBatteryExplorer
{
    partial class MainApplicationForm
    {
        private IContainer components = null;
        private ThemedMenuPanel themedMenuPanel;
        private ToolStrip toolStripStrings;
        private ToolStripControlHost toolStripDateTimeHost;
        private DateTimeToolbarPicker dateTimeToolbarPicker;
        private Controls.ThreePanePanel threePanePanel;
        private StatusStrip statusStrip;
        private ToolStripStatusLabel statusLabelText;
        private ToolStripStatusLabel statusLabelConnection;
        private BackgroundWorker backgroundWorker;
        private Timer mainApplicationTimer;
        public HelpProvider helpProvider1;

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
            this.components = new Container();
            this.themedMenuPanel = new ThemedMenuPanel();
            this.dateTimeToolbarPicker = new DateTimeToolbarPicker();
            this.toolStripDateTimeHost = new ToolStripControlHost(this.dateTimeToolbarPicker);
            this.toolStripStrings = new ToolStrip();
            this.threePanePanel = new Controls.ThreePanePanel();
            this.statusStrip = new StatusStrip();
            this.statusLabelText = new ToolStripStatusLabel();
            this.statusLabelConnection = new ToolStripStatusLabel();
            this.backgroundWorker = new BackgroundWorker();
            this.mainApplicationTimer = new Timer(this.components);
            this.helpProvider1 = new HelpProvider();
            this.toolStripStrings.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // themedMenuPanel
            // 
            this.themedMenuPanel.Dock = DockStyle.Top;
            this.themedMenuPanel.Name = "themedMenuPanel";
            this.themedMenuPanel.Size = new Size(1008, 24);
            // 
            // toolStripStrings
            // 
            this.toolStripStrings.Dock = DockStyle.Top;
            this.toolStripStrings.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStripStrings.Items.AddRange(new ToolStripItem[] { this.toolStripDateTimeHost });
            this.toolStripStrings.Name = "toolStripStrings";
            this.toolStripStrings.Visible = false;
            // 
            // threePanePanel
            // 
            this.threePanePanel.Dock = DockStyle.Fill;
            this.threePanePanel.Name = "threePanePanel";
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new ToolStripItem[] { this.statusLabelText, this.statusLabelConnection });
            this.statusStrip.Name = "statusStrip";
            this.statusLabelText.Name = "statusLabelText";
            this.statusLabelText.Spring = true;
            this.statusLabelText.TextAlign = ContentAlignment.MiddleLeft;
            this.statusLabelConnection.Name = "statusLabelConnection";
            // 
            // backgroundWorker
            // 
            this.backgroundWorker.WorkerReportsProgress = true;
            this.backgroundWorker.WorkerSupportsCancellation = true;
            this.backgroundWorker.DoWork += new DoWorkEventHandler(this.backgroundWorker_DoWork);
            this.backgroundWorker.ProgressChanged += new ProgressChangedEventHandler(this.backgroundWorker_ProgressChanged);
            // 
            // mainApplicationTimer
            // 
            this.mainApplicationTimer.Interval = 500;
            this.mainApplicationTimer.Tick += new System.EventHandler(this.mainApplicationTimer_Tick);
            // 
            // MainApplicationForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(77, 77, 77);
            this.ClientSize = new Size(1008, 730);
            this.Controls.Add(this.threePanePanel);
            this.Controls.Add(this.toolStripStrings);
            this.Controls.Add(this.themedMenuPanel);
            this.Controls.Add(this.statusStrip);
            this.Name = "MainApplicationForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Battery Explorer";
            this.Load += new System.EventHandler(this.MainApplicationForm_Load);
            this.FormClosing += new FormClosingEventHandler(this.MainApplicationForm_FormClosing);
            this.toolStripStrings.ResumeLayout(false);
            this.toolStripStrings.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
